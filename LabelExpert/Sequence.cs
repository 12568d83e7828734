/*
 * Holds one value source for a label element and produces, checks and stores its text. A Sequence
 * is a fixed value, a character counter stepped through a rule string, the system date with an
 * optional offset, a referenced value, or the result of a C# script run through the owning
 * element's container. Assignments through CurrentValue do several things in turn: they pad and
 * recase the text, optionally verify it, store it in m_initValue, push it to each sequence in
 * htRefedSeqs and refresh the owning element. getNextValue and getAutoNextValue advance
 * m_initValue directly for the next label. ToString writes all settings as a sequence XML
 * fragment.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Security;
using System.Text;
using System.Collections;
using System.Globalization;
using Microsoft.CSharp;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace LabelExpert
{
    /// <summary>
    /// 序列器类
    /// </summary>
    [Serializable]
    public class Sequence
    {
        /// <summary>
        /// Owning element. The CurrentValue setter checks it for null before refreshing the
        /// element. setRefedSeqsValue and getNextValue reach m_be.Container without a check, so the
        /// script paths need an owner set.
        /// </summary>
        public BaseElement m_be;
        /// <summary>
        /// A private copy of the current culture with English month abbreviations, built in the
        /// constructor. ParseExact calls and formatting with FormatString in this class use its
        /// DateTimeFormat. The exceptions are the plain yyyyMMdd fallback in the getter and the
        /// fallback after a failed date in the setter.
        /// </summary>
        System.Globalization.CultureInfo m_ci;
        /// <summary>
        /// 初始值
        /// </summary>
        public string CurrentValue
        {
            // For a date sequence with Offset on, the value is recomputed from the clock on every
            // read and stored back into m_initValue, so a read changes state. For example, unit
            // "month" with OffsetQty -1 formats the date one month before today. Other sequences,
            // and dates without an offset, return the stored text unchanged.
            get
            {
                //如果是系统日期时间, 则要根据偏移信息获得初始值
                if (m_dataSourceType == DataSourceType.DateTime)
                {
                    System.DateTime dtTemp = System.DateTime.Now;

                    if (m_offset)
                    {
                        // Only "day" and "month" are matched, case-sensitively. Any other non-null
                        // unit, such as "year" or an empty string, adds years.
                        if (m_offsetUnit.Equals("day"))
                        {
                            dtTemp = dtTemp.AddDays(m_offsetQty);
                        }
                        else if (m_offsetUnit.Equals("month"))
                        {
                            dtTemp = dtTemp.AddMonths(m_offsetQty);
                        }
                        else
                        {
                            dtTemp = dtTemp.AddYears(m_offsetQty);
                        }


                        // An empty FormatString falls back to yyyyMMdd, the same fallback used
                        // when parsing in setRefedSeqsValue and TryParse.
                        if (FormatString.Length > 0)
                        {
                            m_initValue = dtTemp.ToString(FormatString, m_ci.DateTimeFormat);
                        }
                        else
                        {
                            // This fallback formats with the thread's current culture, not m_ci.
                            m_initValue = dtTemp.ToString("yyyyMMdd");
                        }
                    }
                }
              
                return m_initValue;
            }
            // On a length mismatch during verification the setter returns before storing, so the
            // old value stays and nothing is propagated. A date that fails to parse is instead
            // replaced by today's date and stored.
            set
            {
                // Padding is applied before case conversion, so fill characters are re-cased as
                // well. With MinLen 6, FillChar "0" and left mode, "42" becomes "000042"; a value
                // as long as MinLen or longer, or fill mode "" or "none", is left as it is. A
                // multi-character fill is repeated whole and can overshoot MinLen.
                if (m_minLen > 0 && m_minLen > value.Length && m_fillChar.Length > 0 && m_fillMode != "" && m_fillMode != "none")
                {
                    int iFillLen = m_minLen - value.Length;
                    string sTemp = m_fillChar;

                    while(sTemp.Length<iFillLen)
                        sTemp += m_fillChar;

                    // Only exactly "left" prepends. Any other mode that passed the check above,
                    // such as "right", appends.
                    if (m_fillMode.Equals("left"))
                    {
                        value = sTemp + value;
                    }
                    else
                        value = value + sTemp;

                }

                // The case rule is matched against two exact Chinese option strings, one for upper
                // case and one for lower case. Any other value, including empty, leaves the case
                // as it is. ToUpper and ToLower use the current culture.
                if (m_uppercase.CompareTo("转换为大写") == 0)
                {
                    value = value.ToUpper();
                }
                else if (m_uppercase.CompareTo("转换为小写") == 0)
                {
                    value = value.ToLower();
                }
                //如果检查标志值为真, 则需要检查输入的合法性
                if (ForceVerify)
                {
                    //如果输入为日期，则还需要检查是合法性
                    if (DST == DataSourceType.DateTime)
                    {
                        // An empty FormatString is replaced permanently on this object, so later
                        // formatting and ToString see yyyyMMdd.
                        if( FormatString.Equals(""))
                            FormatString = "yyyyMMdd";
                        try
                        {
                            // ParseExact only checks the text. The parsed date is discarded, and
                            // the input string is what gets stored.
                            DateTime dtTemp = System.DateTime.ParseExact(value, m_formatString, m_ci.DateTimeFormat);
                        }
                        catch (Exception ex)
                        {
                            XLFunctions.ShowMessage("输入的日期值不符合格式要求, 请检查.");

                            // After the message the value becomes today's date in FormatString,
                            // formatted with the thread's culture rather than m_ci, and processing
                            // goes on to storage and propagation.
                            value = System.DateTime.Now.ToString(FormatString);
                        }
                    }
                    else if (DST == DataSourceType.Refrence)
                    {
                    }
                    else//否则就检查是不是跟初始值的长度相等
                    {
                        // For Sequence, FixedValue and Script types the new text, after padding
                        // and casing, must be exactly as long as the stored value. For example, a
                        // stored "0007" rejects "12" unless MinLen 4 with fill "0" has already
                        // turned it into "0012".
                        if (value.Length != CurrentValue.Length)
                        {
                            XLFunctions.ShowMessage(SequenceName + "["+ SequenceDescription + "]长度与预定义的长度[ " + CurrentValue.Length+","+ CurrentValue + " ]不符，请重新输入。"+
                                "\r\nThe length of " + SequenceName+"["+SequenceDescription + "] is not correct,the corrected length is "+ CurrentValue.Length + " ,please reinput the value。");
                            return;
                        }
                    }
                }
                // Parse, getNextValue and getAutoNextValue also write m_initValue, but they skip
                // this whole pipeline.
                m_initValue = value;

                //把值赋给所有引用序列
                setRefedSeqsValue();

                // After propagation the owning element is refreshed from m_be.m_sr: m_text from
                // its CurrentValue getter and m_display_text from its CurrentText.
                if(m_be!=null)
                {
                    m_be.m_text = m_be.m_sr.CurrentValue;
                    m_be.m_display_text = m_be.FormatDisplayText(m_be.m_sr.CurrentText, m_be.FormatString);
                }
             }
        }

        /// <summary>
        /// 当前文本
        /// </summary>
        public string CurrentText
        {
            // Returns the stored text as is. Unlike CurrentValue it never recomputes an offset
            // date, so for such a sequence it can lag the clock until CurrentValue is read.
            get
            {
                string sTemp = m_initValue;
                return sTemp;
            }
        }
        /// <summary>
        /// 设置引用合法输入序列的值
        /// </summary>
        public void setRefedSeqsValue()
        {
            // Each target is assigned through its own CurrentValue setter, so it pads, recases,
            // verifies and in turn propagates to its own dependents. Hashtable enumeration order
            // is not defined, so targets are updated in no fixed order.
            if (htRefedSeqs == null)
                return;

            // Read through the getter, so an offset date is recomputed first and that fresh text
            // is what dependents receive.
            string sTemp = CurrentValue;
            string sCSharpScriptReturnedValue = null;

            System.DateTime dt = System.DateTime.Now;

            //如果是日期
            if (DST == DataSourceType.DateTime)
            {
                // Parses the date text so each dependent can reformat it. FormatString is used
                // when the lengths match, otherwise yyyyMMdd. A parse failure is swallowed and dt
                // stays at now, so date dependents then get today's date in their own format.
                try
                {
                    if (sTemp.Length == m_formatString.Length)
                    {
                        dt = System.DateTime.ParseExact(sTemp, m_formatString, m_ci.DateTimeFormat);

                    }
                    else
                    {
                        dt = System.DateTime.ParseExact(sTemp, "yyyyMMdd", m_ci.DateTimeFormat);
                    }

                }
                catch (Exception ex)
                {
                }
            }

            foreach (DictionaryEntry de in htRefedSeqs)
            {
                Sequence seqCurrent = (Sequence)de.Value;

                // A dependent with a script gets the result of the container member named after
                // the dependent's SequenceName, called with this sequence's text. A null result
                // leaves that dependent untouched. A script takes priority over date reformatting.
                if (seqCurrent.CSharpScript.Length > 0)
                {
                    sCSharpScriptReturnedValue = m_be.Container.InvokeDynamicMember(seqCurrent.SequenceName, sTemp);

                    if (sCSharpScriptReturnedValue != null)
                        seqCurrent.CurrentValue = sCSharpScriptReturnedValue;
                }
                else if (DST == DataSourceType.DateTime && seqCurrent.FormatString.Length>0)
                {
                    // A date dependent with its own format gets the parsed date reformatted. For
                    // example, a dependent with format MMM gets an English three-letter month
                    // because m_ci is used.
                    seqCurrent.CurrentValue = dt.ToString(seqCurrent.FormatString, m_ci.DateTimeFormat);
                }
                else
                {
                    // Otherwise the text is copied verbatim, and the dependent's own padding and
                    // case rules then apply in its setter.
                    seqCurrent.CurrentValue = sTemp;
                }

            }
        }

        /// <summary>
        /// Values must be Sequence objects, because setRefedSeqsValue casts each one. Null or empty
        /// means assignments propagate nowhere. Keys are not read by this class.
        /// </summary>
        public System.Collections.Hashtable htRefedSeqs = null;

        /// <summary>
        /// 数据序列类型枚举变量
        /// </summary>
        public enum DataSourceType
        {
            /// <summary>
            /// These numbers are written as integers into data_source_type by ToString, so
            /// renumbering changes the serialized form.
            /// </summary>
            FixedValue = 1,	//固定值
            Sequence = 2,	//序列值
            DateTime = 3,	//系统日期
            Refrence = 5,	//引用序列
            /// <summary>
            /// getNextValue invokes the script for Script. The setter length-checks it like a fixed
            /// value, and Parse and TryParse accept any text for it.
            /// </summary>
            Script = 6      //C#脚本
        };

        //成员
        DataSourceType m_dataSourceType;
        /// <summary>
        /// Holds the current value, not only the starting one. Every path that changes the value
        /// writes here.
        /// </summary>
        string m_initValue;
        /// <summary>
        /// The alphabet for Sequence stepping and validation. Its order defines the successor, so
        /// "0123456789" makes '9' the top that wraps. TryParse expands "AUTO", but getNextValue
        /// uses the text literally.
        /// </summary>
        string m_ruleString;
        /// <summary>
        /// True steps forward through the rule string, false steps backward.
        /// </summary>
        bool m_asc;
        /// <summary>
        /// The step applied to the last character. Wrapping past either end carries into or borrows
        /// from earlier positions.
        /// </summary>
        int m_increase;

        int m_per;
        bool m_reinit;
        string m_limit;
        string m_reinitValue;

        string m_formatString;
        bool m_offset;
        int m_offsetQty;
        string m_offsetUnit;

        string m_columnName;
        /// <summary>
        /// Either a range "[low-high]" or a comma-separated list. Only TryParse checks it, and only
        /// for fixed values.
        /// </summary>
        string m_scope;

        string m_sequenceName = "";
        string m_sequenceDescription = "";
        string m_uppercase = "";
        string m_referenceName = "";

        bool m_isUnique = false;

        public bool IsUnique
        {
            get { return m_isUnique; }
            set { m_isUnique = value; }
        }

        int m_sequenceNumber = 0;
        string m_parameterType = "";
        string m_parameterName = "";
        string m_parameterDisplay = "";
        string m_functionBody = "";
        bool m_allowChange = false;
        bool m_allowRef = true;
        bool m_forceVerify = false;
        int m_minLen = 0;
        /// <summary>
        /// "" or "none" disables padding, "left" pads in front, and any other text pads at the end.
        /// </summary>
        string m_fillMode = "";
        string m_fillChar = "";
        /// <summary>
        /// When non-empty, setRefedSeqsValue invokes the script for a dependent and getNextValue
        /// invokes it for a Script-type sequence.
        /// </summary>
        string m_csharpScript = "";

        public int SequenceNumber
        {
            get { return m_sequenceNumber; }
            set { m_sequenceNumber = value; }
        }

        public string ParameterType
        {
            get { return m_parameterType; }
            set { m_parameterType = value; }
        }
        public string ParameterName
        {
            get { return m_parameterName; }
            set { m_parameterName = value; }
        }
        public string ParameterDisplay
        {
            get { return m_parameterDisplay; }
            set { m_parameterDisplay = value; }
        }
        public string FunctionBody
        {
            get { return m_functionBody; }
            set { m_functionBody = value; }
        }
        public bool AllowChange
        {
            get { return m_allowChange; }
            set { m_allowChange = value; }
        }
        public bool AllowRef
        {
            get { return m_allowRef; }
            set { m_allowRef = value; }
        }
        public int MinLen
        {
            // Zero or less disables padding. Text already this long is never shortened.
            get { return m_minLen; }
            set { m_minLen = value; }
        }
        public string FillMode
        {
            get { return m_fillMode; }
            set { m_fillMode = value; }
        }
        public string FillChar
        {
            get { return m_fillChar; }
            set { m_fillChar = value; }
        }
        public string CSharpScript
        {
            get { return m_csharpScript; }
            set { m_csharpScript = value; }
        }
        public bool ForceVerify
        {
            // When on, the CurrentValue setter checks dates against FormatString and other
            // non-reference values against the stored length. When off, any text is stored.
            get { return m_forceVerify; }
            set { m_forceVerify = value; }
        }
        /// <summary>
        /// 引用的序列
        /// </summary>
        public string ReferenceName
        {
            get { return m_referenceName; }
            set { m_referenceName = value; }
        }
        /// <summary>
        /// 序列名
        /// </summary>
        public string SequenceName
        {
            // Also the name of the container member invoked for this sequence's script, so
            // renaming a scripted sequence changes which member runs.
            get { return m_sequenceName; }
            set { m_sequenceName = value; }
        }
        /// <summary>
        /// 序列描述
        /// </summary>
        public string SequenceDescription
        {
            get { return m_sequenceDescription; }
            set { m_sequenceDescription = value; }
        }

        public string Scope
        {
            get { return m_scope; }
            set { m_scope = value; }
        }

        /// <summary>
        /// 是否相对于当前系统时间进行偏移
        /// </summary>
        public bool Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }
        /// <summary>
        /// 相对于当前系统时间的偏移量
        /// </summary>
        public int OffsetQty
        {
            get { return m_offsetQty; }
            set { m_offsetQty = value; }
        }
        /// <summary>
        /// 偏移单位
        /// </summary>
        public string OffsetUnit
        {
            get { return m_offsetUnit; }
            set { m_offsetUnit = value; }
        }
        /// <summary>
        /// 数据源打开时有效, 对应的数据集中列名
        /// </summary>
        public string ColumnName
        {
            get { return m_columnName; }
            set { m_columnName = value; }
        }
        /// <summary>
        /// 字符转格式字符串, 值是系统日期时间有效
        /// </summary>
        public string FormatString
        {
            get { return m_formatString; }
            // Used for date verification, parsing and formatting. The setter replaces an empty
            // value with yyyyMMdd when ForceVerify is on.
            set { m_formatString = value; }
        }
        /// <summary>
        /// 格式化大小写信息
        /// </summary>
        public string Uppercase
        {
            get { return m_uppercase; }
            set { m_uppercase = value; }
        }
        /// <summary>
        /// 每累计该数量, 则随机的重置初始值, 仅对字符序列有效
        /// </summary>
        public int Per
        {
            get { return m_per; }
            set { m_per = value; }
        }
        /// <summary>
        /// 为0表示达到上限后不再重置, 为1表示达到上限后强制重置, 对字符序列有效
        /// </summary>
        public bool Reinit
        {
            get { return m_reinit; }
            set { m_reinit = value; }
        }
        /// <summary>
        /// 重置初始值, 对字符序列有效
        /// </summary>
        public string ReinitValue
        {
            get { return m_reinitValue; }
            set { m_reinitValue = value; }
        }
        /// <summary>
        /// 限制, 如果该字符包含在该限制条件中, 则必须强制重置
        /// </summary>
        public string Limit
        {
            get { return m_limit; }
            set { m_limit = value; }
        }

        /// <summary>
        /// 构造函数
        /// <paramref dst></paramref>数据源类型
        /// <paramref initValue></paramref>初始值
        /// <paramref columnName></paramref>对应数据集中的列名
        /// </summary>
        public Sequence(BaseElement baseElement, string initValue, DataSourceType dst, string ruleString, bool asc, 
            int increase,int per,bool reinit,string limit,string reinitValue,string formatString,
            bool offset,int offsetQty, string offsetUnit,string columnName,string scope)
        {
            // Every argument is stored as given, without checks.
            m_be = baseElement;

            m_initValue = initValue;
            m_dataSourceType = dst;
            m_ruleString = ruleString;
            m_asc = asc;
            m_increase = increase;

            m_per = per;
            m_reinit = reinit;
            m_limit = limit;
            m_reinitValue = reinitValue;

            m_formatString = formatString;
            m_offset = offset;
            m_offsetQty = offsetQty;
            m_offsetUnit = offsetUnit;

            m_columnName = columnName;
            m_scope = scope;

            // The clone is writable, so the month names can be changed without touching the
            // thread's own culture object.
            m_ci = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
            System.Globalization.DateTimeFormatInfo df = m_ci.DateTimeFormat;

            // The array needs thirteen entries; the last is empty, for calendars with a thirteenth
            // month. English abbreviations make MMM in formats and ParseExact read and write Jan
            // to Dec whatever the machine's culture.
            df.AbbreviatedMonthNames = new string[] { "Jan", "Feb", 
                                                 "Mar", "Apr", "May", 
                                                 "Jun", "Jul", "Aug", 
                                                 "Sep", "Oct", "Nov", 
                                                 "Dec", "" };
        }

        /// <summary>
        /// 根据数据源初始化当前值
        /// </summary>
        /// <param name="str">需要设置的初始值</param>
        /// <returns>成功返回true，否则返回false</returns>
        public bool Parse(string str)
        {
            // Sets the value without the setter pipeline: no padding, case rule, verification,
            // propagation or element refresh. Script and other unlisted types fall through with r
            // still true.
            bool r = true;

            //判断格式是否正确
            switch (m_dataSourceType)
            {
                case DataSourceType.FixedValue:
                    r = true;
                    break;

                case DataSourceType.Sequence:

                    // Every character must occur in the rule string. AUTO is not expanded here,
                    // and an empty string passes because the loop never runs.
                    for (int i = 0; i < str.Length; i++)
                    {
                        if (m_ruleString.IndexOf(str[i]) < 0)
                        {
                            r = false;
                            break;
                        }
                    }

                    break;

                case DataSourceType.DateTime:
                    DateTime dt = new DateTime();
                    // Dates use the loose DateTime.TryParse under the current culture, not
                    // FormatString. Text accepted here can still fail the ParseExact checks in
                    // TryParse and in the setter.
                    r = DateTime.TryParse(str, out dt);
                    break;
                case DataSourceType.Refrence:
                    r = true;
                    break;
            }

            if (r)
            {
                m_initValue = str;
            }

            return r;
        }

        #region 合法性验证
        /// <summary>
        /// 合法性验证
        /// </summary>
        /// <param name="str"></param>
        /// <param name="showMessage"></param>
        /// <returns></returns>
        public bool TryParse(string str, bool showMessage)
        {
            // Checks text without storing it. showMessage controls whether the user sees a
            // bilingual message on failure. Script values pass with no check.
            bool r = true;

            string[] strArraySplit;
            bool bTemp;
            string[] strArray;
            int i;

            //判断格式是否正确
            switch (m_dataSourceType)
            {
                case DataSourceType.FixedValue:
                    // An empty scope accepts any value.
                    if (m_scope.Length > 0)
                    {
                        //如果是范围, 且范围段只有两位, 则使用后两位进行对比
                        if (m_scope.StartsWith("[") && m_scope.EndsWith("]") && m_scope.IndexOf("-") > 0)
                        {
                            string strRange = m_scope.Substring(1, m_scope.Length - 2);

                            strArraySplit = strRange.Split('-');
                            // A range with more than one '-' does not split into two parts, and
                            // then no check is made, so the value passes.
                            if (strArraySplit.Length == 2)
                            {
                                if (str.CompareTo(strArraySplit[0]) >= 0 && str.CompareTo(strArraySplit[1]) <= 0)
                                {
                                }
                                else
                                {
                                    r = false;
                                }
                            }
                        }
                        else
                        {
                            //进行范围对比
                            bTemp = false;

                            // The list needs an exact, case-sensitive match with one item. Items
                            // are not trimmed, so "A, B" accepts only "A" and " B".
                            strArray = m_scope.Split(',');
                            for (i = 0; i < strArray.Length; ++i)
                            {
                                if (strArray[i].Equals(str))
                                    bTemp = true;
                            }
                            r = bTemp;

                        }

                    }

                    else
                    {
                        r = true;
                    }

                    if (!r && showMessage)
                    {
                        XLFunctions.ShowMessage(m_sequenceName + "[" + m_sequenceDescription + "]" + "值不在预定义的范围内。\r\nThe value of " + m_sequenceName + "[" + m_sequenceDescription + "] is not in the predefined scope.");
                    }

                    break;

                case DataSourceType.Sequence:

                    // AUTO accepts digits and uppercase letters, the same sets getAutoNextValue
                    // steps through.
                    string scopeString = m_ruleString;

                    if (m_ruleString.Equals("AUTO"))
                        scopeString = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

                    for (i = 0; i < str.Length; i++)
                    {
                        if (scopeString.IndexOf(str[i]) < 0)
                        {
                            r = false;
                            break;
                        }
                    }

                    if (!r && showMessage)
                    {
                        XLFunctions.ShowMessage(m_sequenceName + "[" + m_sequenceDescription + "]" + "值包含了不合法字符。\r\nThe value of " + m_sequenceName + "[" + m_sequenceDescription + "] contains an illegal character.");
                    }

                    break;

                case DataSourceType.DateTime:
                    DateTime dt = DateTime.Now;
                    try
                    {
                        // The same choice as in setRefedSeqsValue: FormatString when the length
                        // matches, otherwise yyyyMMdd, both through m_ci. Any exception marks the
                        // value invalid.
                        if (str.Length == m_formatString.Length)
                        {
                            dt = System.DateTime.ParseExact(str, m_formatString, m_ci.DateTimeFormat);
                        }
                        else
                        {
                            dt = System.DateTime.ParseExact(str, "yyyyMMdd", m_ci.DateTimeFormat);
                        }
                    }
                    catch (Exception ex)
                    {
                        r = false;
                    }
                    finally
                    {
                    }

                    if (!r && showMessage)
                    {
                        XLFunctions.ShowMessage(m_sequenceName + "[" + m_sequenceDescription + "]" + "值格式不正确。\r\nThe format of " + m_sequenceName + "[" + m_sequenceDescription + "] is not corrected.");
                    }


                    break;

                case DataSourceType.Refrence:
                    r = true;
                    break;
            }



            return r;
        }
        #endregion

        /// <summary>
        /// 转换成符合特定格式的XML字符串
        /// </summary>
        /// <returns>XML字符串</returns>
        public override string ToString()
        {
            // Writes one sequence element with a child per setting, in a fixed order. Booleans
            // come out as True or False and numbers in current-culture form. Most string fields go
            // through SecurityElement.Escape.
            StringBuilder sb = new StringBuilder();

            sb.Append(string.Format("<sequence>"));
            // Text fields are entity-escaped, so '<' or '&' in them is read back as it was written.
            sb.Append(string.Format("<init_value>{0}</init_value>", m_initValue.Replace("&", "&amp;").Replace("'", "&apos;").Replace("\"", "&quot;").Replace(">", "&gt;").Replace("<", "&lt;")));
            // The enum is written as its number, so DateTime is written as 3.
            sb.Append(string.Format("<data_source_type>{0}</data_source_type>", (int)m_dataSourceType));
            sb.Append(string.Format("<rule_string>{0}</rule_string>", SecurityElement.Escape(m_ruleString)));
            sb.Append(string.Format("<asc>{0}</asc>", m_asc));
            sb.Append(string.Format("<increase>{0}</increase>", m_increase));

            sb.Append(string.Format("<per>{0}</per>", m_per));
            sb.Append(string.Format("<reinit>{0}</reinit>", m_reinit));
            sb.Append(string.Format("<limit>{0}</limit>", SecurityElement.Escape(m_limit)));
            sb.Append(string.Format("<reinit_value>{0}</reinit_value>", SecurityElement.Escape(m_reinitValue)));

            sb.Append(string.Format("<format_string>{0}</format_string>", SecurityElement.Escape(m_formatString)));
            sb.Append(string.Format("<uppercase>{0}</uppercase>", SecurityElement.Escape(m_uppercase)));
            sb.Append(string.Format("<offset>{0}</offset>", m_offset));
            sb.Append(string.Format("<offset_qty>{0}</offset_qty>", m_offsetQty));
            sb.Append(string.Format("<offset_unit>{0}</offset_unit>", SecurityElement.Escape(m_offsetUnit)));

            sb.Append(string.Format("<column_name>{0}</column_name>", SecurityElement.Escape(m_columnName)));
            sb.Append(string.Format("<scope>{0}</scope>", SecurityElement.Escape(m_scope)));

            sb.Append(string.Format("<sequence_name>{0}</sequence_name>", SecurityElement.Escape(m_sequenceName)));
            sb.Append(string.Format("<sequence_description>{0}</sequence_description>", SecurityElement.Escape(m_sequenceDescription)));
            sb.Append(string.Format("<reference_name>{0}</reference_name>", SecurityElement.Escape(m_referenceName)));
            sb.Append(string.Format("<is_unique>{0}</is_unique>", m_isUnique));

            sb.Append(string.Format("<sequence_number>{0}</sequence_number>", m_sequenceNumber));
            sb.Append(string.Format("<parameter_type>{0}</parameter_type>", SecurityElement.Escape(m_parameterType)));
            sb.Append(string.Format("<parameter_name>{0}</parameter_name>", SecurityElement.Escape(m_parameterName)));
            sb.Append(string.Format("<parameter_display>{0}</parameter_display>", SecurityElement.Escape(m_parameterDisplay)));
            sb.Append(string.Format("<function_body>{0}</function_body>", SecurityElement.Escape(m_functionBody)));
            sb.Append(string.Format("<allow_change>{0}</allow_change>", m_allowChange));
            sb.Append(string.Format("<allow_ref>{0}</allow_ref>", m_allowRef));
            sb.Append(string.Format("<min_len>{0}</min_len>", m_minLen));
            sb.Append(string.Format("<fill_mode>{0}</fill_mode>", SecurityElement.Escape(m_fillMode)));
            sb.Append(string.Format("<fill_char>{0}</fill_char>", SecurityElement.Escape(m_fillChar)));


            // The script goes into CDATA so code characters need no escaping. A "]]>" in it is
            // split across two sections.
            sb.Append(string.Format("<csharp_script><![CDATA[{0}]]></csharp_script>", m_csharpScript.Replace("]]>", "]]]]><![CDATA[>")));

            sb.Append(string.Format("<force_verify>{0}</force_verify>", m_forceVerify));
            sb.Append(string.Format("</sequence>"));

            return sb.ToString();
        }


        //属性

        /// <summary>
        /// 数据源类型
        /// </summary>
        public DataSourceType DST
        {
            get { return m_dataSourceType; }
            set { m_dataSourceType = value; }
        }

        /// <summary>
        /// 序列的规则字符串
        /// </summary>
        public string RuleString
        {
            get { return m_ruleString; }
            set { m_ruleString = value; }
        }

        /// <summary>
        /// 规则字符串顺序或倒序
        /// </summary>
        public bool Asc
        {
            get { return m_asc; }
            set { m_asc = value; }
        }

        /// <summary>
        /// 步长
        /// </summary>
        public int Increase
        {
            get { return m_increase; }
            set { m_increase = value; }
        }
        #region getNextValue
        /// <summary>
        /// 获得下一个值
        /// </summary>
        /// <returns>下一个值</returns>
        internal string getNextValue()
        {
            // Only the Script and Sequence types compute something new here. Every other type
            // rereads CurrentValue, which recomputes an offset date from the clock. The result is
            // written straight to m_initValue, bypassing the CurrentValue setter, so no padding,
            // case rule, verification or propagation happens.
            string result = m_initValue;

            //如果是脚本，则直接调用脚本，获得返回值
            if (m_dataSourceType == DataSourceType.Script)
            {
                if (CSharpScript.Length > 0)
                {
                    // The script's return is stored as the new value. If CSharpScript is empty the
                    // value stays as it is.
                    result = m_be.Container.InvokeDynamicMember(SequenceName, m_initValue);
                }
            }
            //如果是字符串
            else if (m_dataSourceType == DataSourceType.Sequence)
            {
                // Only the last character is stepped directly. An empty value throws here, and a
                // last character missing from the rule string throws below.
                char ch = m_initValue[m_initValue.Length - 1];
                int index = -1;

                for (int i = 0; i < m_ruleString.Length; i++)
                {
                    if (m_ruleString[i] == ch)
                    {
                        index = i;
                        break;
                    }
                }

                if (index == -1)//不存在
                {
                    throw new Exception("规则字符串与初始值不匹配。");
                }

                if (m_asc)
                {
                    // Wrap test: with rule length 10 the top index is 9, so index 7 with increase
                    // 3 wraps (10-7-1 = 2 < 3) and index 6 does not (3 < 3 is false).
                    if (m_ruleString.Length - index - 1  < m_increase)
                    {
                        result = result.Remove(result.Length - 1, 1);
                        // With rule "0123456789" and increase 1, "129" has last index 9. The last
                        // character becomes rule[10 % 10] = '0', and one carry turns '2' into '3',
                        // giving "130".
                        result = result.Insert(result.Length, m_ruleString[(index + m_increase) % m_ruleString.Length].ToString());

                        // The carry is how many times the step passed the end of the rule, so
                        // "19" stepped by 15 carries 2 and gives "34". Each carry walks leftward:
                        // a position holding the last rule character resets to the first one and
                        // the carry moves on. Any other position moves up exactly one step and the
                        // walk stops. If every earlier position is at the top, all of them reset
                        // and the length stays the same, so "99" becomes "00".
                        for (int c = (index + m_increase) / m_ruleString.Length; c > 0; c--)
                        for (int i = m_initValue.Length - 2; i >= 0; i--)
                        {
                            // Each carry pass rereads the running result, so a position reset in
                            // an earlier pass is seen as the first rule character in the next
                            // pass.
                            if (result[i] == m_ruleString[m_ruleString.Length - 1])
                            {
                                result = result.Remove(i, 1);
                                result = result.Insert(i, m_ruleString[0].ToString());
                            }
                            else
                            {
                                ch = result[i];
                                for (int j = 0; j < m_ruleString.Length; j++)
                                {
                                    if (m_ruleString[j] == ch)
                                    {
                                        index = j;
                                        break;
                                    }
                                }
                                result = result.Remove(i, 1);

                                // index here is the position of result[i] in the rule string.
                                result = result.Insert(i, m_ruleString[index + 1].ToString());

                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without a wrap the last character moves exactly increase places, so '3'
                        // with increase 4 becomes '7'.
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Insert(result.Length, m_ruleString[index + m_increase].ToString());
                    }
                }
                else
                {
                    // This is the descending mirror of the branch above. It wraps when the index
                    // is smaller than the step, borrowing once for each time the step passes the
                    // start of the rule. With rule "0123456789" and increase 1, "130" becomes
                    // "129", and "00" becomes "99".
                    if (index < m_increase)
                    {
                        result = result.Remove(result.Length - 1, 1);
                        // The double modulo keeps the index non-negative for any step. Index 0
                        // with increase 12 and length 10 gives ((-12 % 10) + 10) % 10 = 8.
                        result = result.Insert(result.Length, m_ruleString[((index - m_increase) % m_ruleString.Length + m_ruleString.Length) % m_ruleString.Length].ToString());

                        // The borrow count is how many times the step crosses the start. Index 0
                        // with increase 12 and length 10 gives (12 + 9) / 10 = 2 borrows, so "50"
                        // becomes "38".
                        for (int c = (m_increase - index + m_ruleString.Length - 1) / m_ruleString.Length; c > 0; c--)
                        for (int i = m_initValue.Length - 2; i >= 0; i--)
                        {
                            if (result[i] == m_ruleString[0])
                            {
                                result = result.Remove(i, 1);
                                result = result.Insert(i, m_ruleString[m_ruleString.Length - 1].ToString());
                            }
                            else
                            {
                                ch = result[i];
                                for (int j = 0; j < m_ruleString.Length; j++)
                                {
                                    if (m_ruleString[j] == ch)
                                    {
                                        index = j;
                                        break;
                                    }
                                }
                                result = result.Remove(i, 1);

                                result = result.Insert(i, m_ruleString[index - 1].ToString());
                                break;
                            }
                        }
                    }
                    else
                    {
                        result = result.Remove(result.Length - 1, 1);
                        // Without a wrap the last character moves back exactly increase places, so
                        // '7' with increase 4 becomes '3'.
                        result = result.Insert(result.Length, m_ruleString[index - m_increase].ToString());
                    }
                }
            }
            else if (m_dataSourceType == DataSourceType.FixedValue)
            {
                // The non-stepping types reread CurrentValue, not m_initValue, so an offset date
                // gets a fresh reading and that reading is stored.
                result = CurrentValue;
            }
            else if (m_dataSourceType == DataSourceType.DateTime)
            {
                result = CurrentValue;
            }
            else if (m_dataSourceType == DataSourceType.Refrence)
            {
                result = CurrentValue;
            }
            else
            {
                result = CurrentValue;
            }

            m_initValue = result;
            return result;
        }
        #endregion
        #region getAutoNextValue
        /// <summary>
        /// 序列值自动增长（字符为A时，将自动增长到Z）
        /// </summary>
        /// <returns>下一个值</returns>
        internal string getAutoNextValue()
        {
            // AUTO stepping ignores the configured rule string. Each position is stepped within
            // its own set: digits if the character is a digit, otherwise uppercase letters. For
            // example "A9" becomes "B0" and "Z9" becomes "A0". m_ruleString is overwritten while
            // this runs and is put back at the end, or before the mismatch is thrown.
            string ruleStringTemp = m_ruleString;
            string result = m_initValue;
            string NumberCharSets = "0123456789";
            string StringCharSets = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";


            //如果是字符串
            if (m_dataSourceType == DataSourceType.Sequence)
            {
                // The last character picks its set: digits are tried first, then uppercase
                // letters. A lowercase or other character in the last position throws after the
                // rule string is restored.
                char ch = m_initValue[m_initValue.Length - 1];
                int index = -1;
                m_ruleString = NumberCharSets;

                for (int i = 0; i < m_ruleString.Length; i++)
                {
                    if (m_ruleString[i] == ch)
                    {
                        index = i;
                        break;
                    }
                }

                if (index == -1)//判断是否输入的是数字
                {
                    m_ruleString = StringCharSets;//判断是否输入的是字母
                    for (int i = 0; i < m_ruleString.Length; i++)
                    {
                        if (m_ruleString[i] == ch)
                        {
                            index = i;
                            break;
                        }
                    }
                }

                if (index == -1)//不存在
                {
                    m_ruleString = ruleStringTemp;
                    throw new Exception("规则字符串与初始值不匹配。");
                }

                if (m_asc)
                {
                    // Unlike getNextValue there is at most one carry, however large the step. "A9"
                    // stepped by 15 gives "B4", not "C4".
                    if (m_ruleString.Length - index - 1 < m_increase)
                    {
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Insert(result.Length, m_ruleString[(index + m_increase) % m_ruleString.Length].ToString());

                        for (int i = m_initValue.Length - 2; i >= 0; i--)
                        {
                            // Each earlier position is classified from its original m_initValue
                            // character, and m_ruleString is switched to that position's set
                            // before its top is tested. "1Z9" by 1: '9' wraps to '0', 'Z' is the
                            // top of the letters and resets to 'A', then '1' steps to '2', giving
                            // "2A0".
                            ch = m_initValue[i];
                            index = -1;

                            m_ruleString = NumberCharSets;
                            for (int j = 0; j < m_ruleString.Length; j++)
                            {
                                if (m_ruleString[j] == ch)
                                {
                                    index = j;
                                    break;
                                }
                            }

                            if (index == -1)//判断是否输入的是数字
                            {
                                m_ruleString = StringCharSets;
                                for (int j = 0; j < m_ruleString.Length; j++)
                                {
                                    if (m_ruleString[j] == ch)
                                    {
                                        index = j;
                                        break;
                                    }
                                }
                            }

                            if (m_initValue[i] == m_ruleString[m_ruleString.Length - 1])
                            {
                                result = result.Remove(i, 1);
                                result = result.Insert(i, m_ruleString[0].ToString());
                            }
                            else
                            {
                                ch = result[i];
                                for (int j = 0; j < m_ruleString.Length; j++)
                                {
                                    if (m_ruleString[j] == ch)
                                    {
                                        index = j;
                                        break;
                                    }
                                }
                                result = result.Remove(i, 1);
                                result = result.Insert(i, m_ruleString[index + 1].ToString());
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without a wrap the step stays within the last character's own set, so
                        // 'C' with increase 2 gives 'E'.
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Insert(result.Length, m_ruleString[index + m_increase].ToString());
                    }
                }
                else
                {
                    if (index < m_increase)
                    {
                        result = result.Remove(result.Length - 1, 1);
                        // There is no modulo here: the last character becomes rule[index -
                        // increase + length], so '0' with increase 1 in the digits gives '9'. A
                        // single borrow follows, so "B0" becomes "A9".
                        result = result.Insert(result.Length, m_ruleString[index - m_increase + m_ruleString.Length].ToString());

                        for (int i = m_initValue.Length - 2; i >= 0; i--)
                        {
                            ch = m_initValue[i];
                            index = -1;

                            m_ruleString = NumberCharSets;
                            for (int j = 0; j < m_ruleString.Length; j++)
                            {
                                if (m_ruleString[j] == ch)
                                {
                                    index = j;
                                    break;
                                }
                            }

                            if (index == -1)//判断是否输入的是数字
                            {
                                m_ruleString = StringCharSets;
                                for (int j = 0; j < m_ruleString.Length; j++)
                                {
                                    if (m_ruleString[j] == ch)
                                    {
                                        index = j;
                                        break;
                                    }
                                }
                            }

                            // A position at the bottom of its set, '0' or 'A', becomes the top,
                            // '9' or 'Z', and the borrow moves left. Any other position steps down
                            // one and the walk stops.
                            if (m_initValue[i] == m_ruleString[0])
                            {
                                result = result.Remove(i, 1);
                                result = result.Insert(i, m_ruleString[m_ruleString.Length - 1].ToString());
                            }
                            else
                            {
                                ch = result[i];
                                for (int j = 0; j < m_ruleString.Length; j++)
                                {
                                    if (m_ruleString[j] == ch)
                                    {
                                        index = j;
                                        break;
                                    }
                                }
                                result = result.Remove(i, 1);
                                result = result.Insert(i, m_ruleString[index - 1].ToString());
                                break;
                            }
                        }
                    }
                    else
                    {
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Insert(result.Length, m_ruleString[index - m_increase].ToString());
                    }
                }
            }
            else if (m_dataSourceType == DataSourceType.FixedValue)
            {
                result = CurrentValue;
            }
            else if (m_dataSourceType == DataSourceType.DateTime)
            {
                result = CurrentValue;
            }
            else
            {
                // Reference, Script and any other type produce an empty string here, and that
                // empty string is also stored.
                result = "";
            }

            m_initValue = result;
            // Restores the configured rule string, so a normal return leaves m_ruleString as it
            // was before the call.
            m_ruleString = ruleStringTemp;
            return result;
        }
        #endregion
    }

}
