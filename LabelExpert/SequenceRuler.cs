/*
 * Holds an ordered list of Sequence parts whose values, joined in list order, make up one
 * element's value. The XML constructor builds each part from a sequence node, sets its extra
 * properties and links the reference sequences found in other elements of the same container.
 * CurrentValue, CurrentText and NextValue concatenate the parts in order. The CurrentValue setter
 * and Parse do the reverse, cutting the input into slices as long as each part's current value.
 * ToString emits the same sequence_ruler root with sr_is_unique and each part's own text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Collections;

namespace LabelExpert
{
    [Serializable]
    public class SequenceRuler
    {

        /// <summary>
        /// Ruler-wide uniqueness flag; stays false unless the rule XML carries an sr_is_unique
        /// node.
        /// </summary>
        private Boolean m_isUnique = false;

        public Boolean IsUnique
        {
            get { return m_isUnique; }
            set { m_isUnique = value; }
        }
        /// <summary>
        /// Owning element, handed to every Sequence built here; the XML constructor also reads its
        /// Container to find referencing sequences.
        /// </summary>
        public BaseElement m_be;
        /// <summary>
        /// Order matters: it fixes both how values are joined and where input text is cut.
        /// </summary>
        private List<Sequence> m_listSN;
        private String m_name="";		///<summary>规则集名称</summary>
        /// <summary>
        /// Leaves m_be null and the list empty; parts can then be added only through AddSequence.
        /// </summary>
        public SequenceRuler()
        {
            m_listSN = new List<Sequence>();
        }
        /// <summary>
        /// ruleStr must be well-formed XML or LoadXml throws. A missing required child node makes
        /// InnerText fail on null, and text that is not a valid Int32 or Boolean makes Parse throw,
        /// so one bad sequence node aborts the whole ruler.
        /// </summary>
        public SequenceRuler(BaseElement baseElement, String name, String ruleStr)
        {
            m_be = baseElement;
            m_name = name;
            m_listSN = new List<Sequence>();
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(ruleStr);
            if (null != xd.SelectSingleNode("sequence_ruler/sr_is_unique"))
            {
                this.m_isUnique = Boolean.Parse(xd.SelectSingleNode("sequence_ruler/sr_is_unique").InnerText);
            }

            // One Sequence is built per sequence child of the root, appended in document order.
            XmlNodeList xnl = xd.SelectNodes("sequence_ruler/sequence");
            for (Int32 i = 0; i < xnl.Count; i++)
            {
                String init_value = xnl[i].SelectSingleNode("init_value").InnerText;
                Int32 data_source_type = Int32.Parse(xnl[i].SelectSingleNode("data_source_type").InnerText);
                String rule_string = xnl[i].SelectSingleNode("rule_string").InnerText;
                Boolean asc = Boolean.Parse(xnl[i].SelectSingleNode("asc").InnerText);
                Int32 increase = Int32.Parse(xnl[i].SelectSingleNode("increase").InnerText);
                Int32 per = Int32.Parse(xnl[i].SelectSingleNode("per").InnerText);
                Boolean reinit = Boolean.Parse(xnl[i].SelectSingleNode("reinit").InnerText);
                String limit = xnl[i].SelectSingleNode("limit").InnerText;
                String reinit_value = xnl[i].SelectSingleNode("reinit_value").InnerText;
                String format_string = xnl[i].SelectSingleNode("format_string").InnerText;
                // Optional nodes (uppercase, min_len, fill_mode, fill_char, csharp_script) fall
                // back to an empty string or 0 when absent.
                String uppercase = "";
                if (xnl[i].SelectSingleNode("uppercase") != null)
                    uppercase = xnl[i].SelectSingleNode("uppercase").InnerText;
                Boolean offset = Boolean.Parse(xnl[i].SelectSingleNode("offset").InnerText);
                Int32 offset_qty = Int32.Parse(xnl[i].SelectSingleNode("offset_qty").InnerText);
                int min_len = 0;
                if (xnl[i].SelectSingleNode("min_len") != null)
                    min_len = Int32.Parse(xnl[i].SelectSingleNode("min_len").InnerText);
                String offset_unit = xnl[i].SelectSingleNode("offset_unit").InnerText;
                String column_name = xnl[i].SelectSingleNode("column_name").InnerText;
                String scope = xnl[i].SelectSingleNode("scope").InnerText;
                String fillMode = "";
                if (xnl[i].SelectSingleNode("fill_mode") != null)
                    fillMode = xnl[i].SelectSingleNode("fill_mode").InnerText;
                String fillChar = "";
                if (xnl[i].SelectSingleNode("fill_char") != null)
                    fillChar = xnl[i].SelectSingleNode("fill_char").InnerText;
                String csharpScript = "";
                if (xnl[i].SelectSingleNode("csharp_script") != null)
                    csharpScript = xnl[i].SelectSingleNode("csharp_script").InnerText;

                String sequence_name = xnl[i].SelectSingleNode("sequence_name").InnerText;
                String sequence_description = xnl[i].SelectSingleNode("sequence_description").InnerText;
                String reference_name = xnl[i].SelectSingleNode("reference_name").InnerText;
                Boolean is_unique = Boolean.Parse(xnl[i].SelectSingleNode("is_unique").InnerText);
                Int32 sequence_number = Int32.Parse(xnl[i].SelectSingleNode("sequence_number").InnerText);
                String pType = xnl[i].SelectSingleNode("parameter_type").InnerText;
                String pName = xnl[i].SelectSingleNode("parameter_name").InnerText;
                String pDisp = xnl[i].SelectSingleNode("parameter_display").InnerText;
                String fBody = xnl[i].SelectSingleNode("function_body").InnerText;

                // When absent, allow_change and allow_ref default to true and force_verify to
                // false.
                bool allowChange;
                if (null != xnl[i].SelectSingleNode("allow_change"))
                {
                    allowChange = Boolean.Parse(xnl[i].SelectSingleNode("allow_change").InnerText);
                }
                else
                {
                    allowChange = true;
                }

                bool allowRef;
                if (null != xnl[i].SelectSingleNode("allow_ref"))
                {
                    allowRef = Boolean.Parse(xnl[i].SelectSingleNode("allow_ref").InnerText);
                }
                else
                {
                    allowRef = true;
                }
                
                bool forceVerify;
                if (null != xnl[i].SelectSingleNode("force_verify"))
                {
                    forceVerify = Boolean.Parse(xnl[i].SelectSingleNode("force_verify").InnerText);
                }
                else
                {
                    forceVerify = false;
                }

                // The constructor takes only the core rule fields, and the rest are assigned as
                // properties below; data_source_type is cast to the enum as read.
                Sequence s = new Sequence(m_be,
                    init_value,
                    (Sequence.DataSourceType)data_source_type,
                    rule_string,
                    asc,
                    increase,
                    per,
                    reinit,
                    limit,
                    reinit_value,
                    format_string,
                    offset,
                    offset_qty,
                    offset_unit,
                    column_name,
                    scope);
                s.SequenceDescription = sequence_description;
                s.SequenceName = sequence_name;
                s.ReferenceName = reference_name;
                s.IsUnique = is_unique;
                s.SequenceNumber = sequence_number;
                s.ParameterDisplay = pDisp;
                s.ParameterName = pName;
                s.ParameterType = pType;
                s.FunctionBody = fBody;
                s.AllowChange = allowChange;
                s.AllowRef = allowRef;
                s.ForceVerify = forceVerify;
                s.Uppercase = uppercase;
                s.MinLen = min_len;
                s.FillMode = fillMode;
                s.FillChar = fillChar;
                s.CSharpScript = csharpScript;

                // baseElement must not be null here. For each element in the container, each part
                // whose DST is Refrence and whose ReferenceName equals this part's SequenceName is
                // stored, keyed by its own SequenceName. Hashtable.Add throws on a repeated key,
                // so two such referencing parts with the same name abort construction.
                if (baseElement.Container != null)
                {
                    s.htRefedSeqs = new Hashtable();
                    List<BaseElement> allElements = baseElement.Container.AllElements;
                    for (Int32 j = 0; j < allElements.Count; j++)
                    {
                        // Each container element must already have a non-null m_sr, or reading
                        // ListSN fails.
                        SequenceRuler sr = allElements[j].m_sr;
                        for (Int32 k = 0; k < sr.ListSN.Count; k++)
                        {
                            Sequence ss = sr.ListSN[k];
                            if (ss.DST == Sequence.DataSourceType.Refrence && ss.ReferenceName.Equals(s.SequenceName))
                            {
                                s.htRefedSeqs.Add(ss.SequenceName, ss);
                            }
                        }
                    }
                }
                this.AddSequence(s);
            }
        }

        /// <summary>
        /// With no parts the result is an empty string rather than an empty root element. m_name is
        /// not written out.
        /// </summary>
        public override String ToString()
        {
            if (1 > m_listSN.Count)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("<sequence_ruler>");
            sb.Append("<sr_is_unique>" + this.m_isUnique + "</sr_is_unique>");
            for (Int32 i = 0; i < m_listSN.Count; i++)
            {
                sb.Append(m_listSN[i].ToString());
            }
            sb.Append("</sequence_ruler>");
            return sb.ToString();
        }

        public void AddSequence(Sequence seq)
        {
            m_listSN.Add(seq);
        }

        /// <summary>
        /// Joins every part's CurrentValue in list order, for example "AB" and "0042" give
        /// "AB0042".
        /// </summary>
        public String CurrentValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (Int32 i = 0; i < m_listSN.Count; i++)
                {
                    sb.Append(m_listSN[i].CurrentValue);
                }
                return sb.ToString();
            }
            set
            {
                // A lone non-reference part takes the whole value, whatever its length.
                if (1 == m_listSN.Count && m_listSN[0].DST != Sequence.DataSourceType.Refrence)
                {
                    m_listSN[0].CurrentValue = value;
                }
                else
                {
                    // Otherwise the value is cut by each part's current length; reference parts
                    // are skipped but their length still moves the offset. With lengths 3
                    // (sequence), 2 (reference) and 4, "ABC12WXYZ" sets "ABC" and "WXYZ" and
                    // leaves the reference part alone.
                    Int32 start = 0;
                    start = 0;
                    for (Int32 i = 0; i < m_listSN.Count; i++)
                    {
                        if (m_listSN[i].DST != Sequence.DataSourceType.Refrence)
                        {
                            // A value shorter than the summed lengths makes Substring throw;
                            // characters past the summed lengths are ignored.
                            m_listSN[i].CurrentValue = value.Substring(start, m_listSN[i].CurrentValue.Length);
                        }
                        start = start + m_listSN[i].CurrentValue.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Same joining as CurrentValue, using each part's CurrentText.
        /// </summary>
        public String CurrentText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                for (Int32 i = 0; i < this.m_listSN.Count; i++)
                {
                    sb.Append(m_listSN[i].CurrentText);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns false after showing a message when the text does not match; otherwise sets every
        /// part, reference parts included, and returns true.
        /// </summary>
        internal bool Parse(String str)
        {
            Int32 start = 0;
            String s = "";
            // check cuts the slices by the current value lengths and refuses text of any other
            // length; one message is shown, whichever part fails.
            Boolean validated = check(str);
            if (!validated)
            {
                XLFunctions.ShowMessage("2.文本值与定义的规则不匹配，请重新输入。\r\nThe value doesn't accord with the predefined rule.");
                return validated;
            }

            // This second pass runs only after check has accepted every slice, so a failing slice
            // leaves no part half updated.
            start = 0;
            for (int i = 0; i < m_listSN.Count; i++)
            {
                // Slices use the lengths from before this loop's assignments; check has already
                // shown that they add up to the input length.
                s = str.Substring(start, m_listSN[i].CurrentValue.Length);
                m_listSN[i].CurrentValue = s;
                start = start + s.Length;
            }

            return true;
        }
        /// <summary>
        /// Accepts the text only if its length equals the sum of the parts' current value lengths
        /// and each slice passes that part's TryParse. With part lengths 3 and 4, only 7-character
        /// text gets to the TryParse calls.
        /// </summary>
        private Boolean check(String str)
        {
            //计算出现在自己消耗的字符个数
            Int32 exist = 0;
            // The total is recomputed on every call because the parts' current value lengths can
            // change between calls.
            for (Int32 i = 0; i < m_listSN.Count; i++)
            {
                exist = exist + m_listSN[i].CurrentValue.Length;
            }
            //看输入的值对不对
            if (exist != str.Length)
            {
                return false;
            }
            else
            {
                Int32 start = 0;
                for (Int32 i = 0; i < m_listSN.Count; i++)
                {
                    String s = str.Substring(start, m_listSN[i].CurrentValue.Length);
                    // The first slice that fails stops the scan with false.
                    if (!m_listSN[i].TryParse(s, false))
                    {
                        return false;
                    }
                    start = start + s.Length;
                }
                return true;
            }
        }

        /// <summary>
        /// 获取下一个值。对于单个SEQUENCE的，对个SEQUNCE来说都是值自增或者顺序变化。
        /// </summary>
        public String NextValue
        {
            // Builds a new full value part by part without writing it into the ruler.
            get
            {
                StringBuilder sb = new StringBuilder();
                for (Int32 i = 0; i < m_listSN.Count; i++)
                {
                    String str = m_listSN[i].CurrentValue;
                    // Parts of type Sequence with RuleString "AUTO" use getAutoNextValue; every
                    // other part, reference parts included, uses getNextValue.
                    if (m_listSN[i].DST == Sequence.DataSourceType.Sequence && m_listSN[i].RuleString.Equals("AUTO"))
                    {
                        str = m_listSN[i].getAutoNextValue();
                    }
                    else
                    {
                        str = m_listSN[i].getNextValue();
                    }
                    sb.Append(str);
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Returns the live list, not a copy, so callers that change it change this ruler; the XML
        /// constructor reads other elements' rulers through it.
        /// </summary>
        public List<Sequence> ListSN{
            get { return m_listSN; }
        }
    }
}
