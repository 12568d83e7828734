/*
 * Turns a label's sequence values into a GS1-128 style bar/space pattern string. Encode reads the
 * element's format string for bracketed application identifiers, pairs each identifier with a
 * sequence value, and pads or cuts values for fixed-length identifiers. It then chooses one of
 * four encoders according to EAN128Type and rewrites m_display_text and m_format_string.
 * Variable-length values are separated by a '非' marker character. Each encoder turns that marker
 * into the value-102 symbol. Every encoder stores its check value in strChecksum, which
 * ToXmlElement saves and FromXmlElement reads back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.Text.RegularExpressions;
using System.Xml;

namespace LabelExpert
{
     /// <summary>
     /// Label element for the 128 barcode family. It keeps the chosen code subset and the last
     /// computed check value on top of what Barcode1DElement provides.
     /// </summary>
     [Serializable]
     public class EAN128Element : Barcode1DElement
    {
         /// <summary>
         /// Auto sends the data to EAN128Encoding, which switches character sets as it goes. The
         /// other three members each use one fixed encoder: Encode_EAN128A, Encode_EAN128B or
         /// Encode_EAN128C.
         /// </summary>
         public enum numEAN128Type
         {
             [Description("Auto")]
             Auto,
             [Description("EAN 128A")]
             EAN128A,
             [Description("EAN 128B")]
             EAN128B,
             [Description("EAN 128C")]
             EAN128C
         }
        /// <summary>
        /// Appended after the check symbol by every encoder. It is not looked up in EAN128MapTable.
        /// </summary>
        private string EAN128Stop = "1100011101011";
        /// <summary>
        /// Character codes that EAN128Encoding looks for in its input. A character equal to 200
        /// becomes symbol value 102, the same value the '非' separator produces.
        /// </summary>
        private const int CODE128_FNC1 = 200;
        private const int CODE128_FNC2 = 201;
        private const int CODE128_FNC3 = 202;
        private const int CODE128_FNC4 = 203;
        /// <summary>
        /// Treated as a control character by EAN128Encoding, so it is encoded through character set
        /// A.
        /// </summary>
        private char NULL_CHAR = '\0';
        public  EAN128Element()
            : base()
        { 
        }
        /// <summary>
        /// Bar/space patterns indexed by symbol value 0 to 105. Every symbol and check value the
        /// encoders emit is looked up here, so an index outside that range throws.
        /// </summary>
        static string[] EAN128MapTable;
        /// <summary>
        /// Maps the first two digits of an application identifier to the total length of identifier
        /// plus data. For example, "01" maps to 16, which leaves 14 data digits after the two
        /// identifier digits.
        /// </summary>
        static Dictionary<string, int> identifier_length;
        /// <summary>
        /// Runs once before the type is first used, so both tables are filled before any Encode
        /// call.
        /// </summary>
        static EAN128Element()
        {
            //EAN 128码映射的优化算法图表
            EAN128MapTable = new string[] {
		    "11011001100",	//00
		    "11001101100",	//01
		    "11001100110",	//02
		    "10010011000",	//03
		    "10010001100",	//04
		    "10001001100",	//05
		    "10011001000",	//06
		    "10011000100",	//07
		    "10001100100",	//08
		    "11001001000",	//09
		    "11001000100",	//10
		    "11000100100",	//11
		    "10110011100",	//12
		    "10011011100",	//13
		    "10011001110",	//14
		    "10111001100",	//15
		    "10011101100",	//16
		    "10011100110",	//17
		    "11001110010",	//18
		    "11001011100",	//19
		    "11001001110",	//20
		    "11011100100",	//21
		    "11001110100",	//22
		    "11101101110",	//23
		    "11101001100",	//24
		    "11100101100",	//25
		    "11100100110",	//26
		    "11101100100",	//27
		    "11100110100",	//28
		    "11100110010",	//29
		    "11011011000",	//30
		    "11011000110",	//31
		    "11000110110",	//32
		    "10100011000",	//33
		    "10001011000",	//34
		    "10001000110",	//35
		    "10110001000",	//36
		    "10001101000",	//37
		    "10001100010",	//38
		    "11010001000",	//39
		    "11000101000",	//40
		    "11000100010",	//41
		    "10110111000",	//42
		    "10110001110",	//43
		    "10001101110",	//44
		    "10111011000",	//45
		    "10111000110",	//46
		    "10001110110",	//47
		    "11101110110",	//48
		    "11010001110",	//49
		    "11000101110",	//50
		    "11011101000",	//51
		    "11011100010",	//52
		    "11011101110",	//53
		    "11101011000",	//54
		    "11101000110",	//55
		    "11100010110",	//56
		    "11101101000",	//57
		    "11101100010",	//58
		    "11100011010",	//59
		    "11101111010",	//60
		    "11001000010",	//61
		    "11110001010",	//62
		    "10100110000",	//63
		    "10100001100",	//64
		    "10010110000",	//65
		    "10010000110",	//66
		    "10000101100",	//67
		    "10000100110",	//68
		    "10110010000",	//69
		    "10110000100",	//70
		    "10011010000",	//71
		    "10011000010",	//72
		    "10000110100",	//73
		    "10000110010",	//74
		    "11000010010",	//75
		    "11001010000",	//76
		    "11110111010",	//77
		    "11000010100",	//78
		    "10001111010",	//79
		    "10100111100",	//80
		    "10010111100",	//81
		    "10010011110",	//82
		    "10111100100",	//83
		    "10011110100",	//84
		    "10011110010",	//85
		    "11110100100",	//86
		    "11110010100",	//87
		    "11110010010",	//88
		    "11011011110",	//89
		    "11011110110",	//90
		    "11110110110",	//91
		    "10101111000",	//92
		    "10100011110",	//93
		    "10001011110",	//94
		    "10111101000",	//95
		    "10111100010",	//96
		    "11110101000",	//97
		    "11110100010",	//98
		    "10111011110",	//99
		    "10111101110",	//100
		    "11101011110",	//101
		    "11110101110",	//102
		    "11010111100",	//103
		    "11010010000",	//104 (B) START
		    "11010011100"	//105 (C) START
		    };
            identifier_length = new Dictionary<string, int>();
            // Identifiers that are absent from this table, other than "23", are treated as
            // variable-length and get a '非' separator after their value.
            identifier_length.Add("00", 20);
            identifier_length.Add("01", 16);
            identifier_length.Add("02", 16);
            identifier_length.Add("03", 16);
            identifier_length.Add("04", 18);

            identifier_length.Add("11", 8);
            identifier_length.Add("12", 8);
            identifier_length.Add("13", 8);
            identifier_length.Add("14", 8);
            identifier_length.Add("15", 8);
            identifier_length.Add("16", 8);
            identifier_length.Add("17", 8);
            identifier_length.Add("18", 8);
            identifier_length.Add("19", 8);

            identifier_length.Add("20", 4);

            // For 31 to 36 the stored length is never applied. dealFixedNoEncode sends these
            // identifiers to getIdentifier_33Data, which always produces six digits.
            identifier_length.Add("31", 10);
            identifier_length.Add("32", 10);
            identifier_length.Add("33", 10);
            identifier_length.Add("34", 10);
            identifier_length.Add("35", 10);
            identifier_length.Add("36", 10);

            identifier_length.Add("41", 16);
        }

        #region text pattern content
        #region content generation
        /// <summary>
        /// Builds the set A lookup string so that a character's index equals its symbol value.
        /// Codes 32 to 95 occupy indexes 0 to 63 and control codes 0 to 31 occupy indexes 64 to 95.
        /// For example, 'A' (65) is at index 33 and code 0 is at index 64.
        /// </summary>
        string Get128CharSetA()
        {
            string strCharSetA = "";

            for (int i = 32; i <= 95; i++)
                strCharSetA += (char)i;
            for (int i = 0; i <= 31; i++)
                strCharSetA += (char)i;
            return strCharSetA;
        }

        /// <summary>
        /// Builds the set B lookup string from codes 32 to 127, so a character's index is its code
        /// minus 32. For example, 'a' (97) is at index 65.
        /// </summary>
        string Get128CharSetB()
        {
            //CODE 128 B 的字符集
            string strCharSetB = "";

            for (int i = 32; i <= 127; i++)
                strCharSetB += (char)i;
            return strCharSetB;
        }
        #endregion

        #endregion

        /// <summary>
        /// Check value from the most recent encoding, as a decimal string. It stays empty until an
        /// encoder runs or FromXmlElement loads a saved value.
        /// </summary>
        string strChecksum = "";
        /// <summary>
        /// Defaults to Auto, which sends the data to the set-switching EAN128Encoding.
        /// </summary>
        numEAN128Type m_ean128Type = numEAN128Type.Auto;

        #region properties


        /// <summary>
        /// The setter raises OnPropertyChanged after storing the value. The new subset takes effect
        /// on the next Encode call.
        /// </summary>
        [Description("条码子类型")]
        [Bindable(true)]
        [Editor(typeof(EnumTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("条码子类型")]
        [Category("条码参数")]
        public numEAN128Type EAN128Type
        {
            get { return m_ean128Type; }
            set { m_ean128Type = value; OnPropertyChanged(); }
        }
        #endregion

        #region override interface
        /// <summary>
        /// Builds the data string and display text from all sequences, then dispatches on
        /// m_ean128Type. As a side effect it overwrites m_display_text and m_format_string. It can
        /// also write padded or cut values back into the sequences and show messages when an
        /// identifier is malformed.
        /// </summary>
        public override string Encode()
        {
            //根据EAN128的编码规则做转换
            string old_display_text = m_display_text;
            List<Sequence> seqs = allSequences;
            string oldFormatString = FormatString;



            string new_combine_format_string = "";//取得序列格式化字符串
            string encodeData = "";				//待编码数据
            string[] matchChild = new string[seqs.Count]; //定义一个matchChild来取得字符串格式化数据

            // Matches bracketed digits with an optional trailing n, such as "(01)", "(3102)" or
            // "(310n)". Brackets that contain other characters are ignored.
            Regex r = new Regex(@"\(\d+n{0,1}\)"); //(100),(11),(5n)进行格式匹配
            if (r.IsMatch(oldFormatString)) //匹配
            {
                MatchCollection mc = r.Matches(oldFormatString);//取得所有的匹配，以便后面字符串匹配
                for (int i = 0; i < matchChild.Length; i++) //把位数不够的字符串添加格式化指定的个数
                {
                    // The i-th match belongs to the i-th sequence. Matches beyond the number of
                    // sequences are dropped.
                    if (i < mc.Count) matchChild[i] = mc[i].Value;
                    else
                    {
                        // When there are fewer matches than sequences, each extra sequence reuses
                        // the identifier before it. With "(01)(10)" and three sequences, the third
                        // sequence gets "10".
                        matchChild[i] = matchChild[i - 1];
                    }
                }
                // Removes the brackets so that only the identifier text remains, for example
                // "(310n)" becomes "310n".
                for (int i = 0; i < matchChild.Length; i++) //取出() 剩余数字都取出来 这儿就变成了 10. 11 5n格式
                {
                    string tmp = "";
                    string str = matchChild[i];
                    for (int j = 0; j < str.Length; j++)
                    {
                        if (str.Substring(j, 1) == "(" || str.Substring(j, 1) == ")") continue;
                        else tmp += str.Substring(j, 1);
                    }
                    matchChild[i] = tmp;
                }
            }
            else //没有匹配上 全部都使用 01 标识码
            {
                // With no bracketed identifier in the format string, every sequence is encoded
                // under "01".
                for (int i = 0; i < matchChild.Length; i++)
                    matchChild[i] = "01";
            }
            new_combine_format_string = ""; //重置new_combine_format_string  为""因为下面还会用到拼这个字符串，在前面已经计算啦这个值，先计算，后面方面计算


            int newlen = 0;//进行格式化操作用的，因为是23n“这类的格式化串只是对字符串进行格式化
            string tmpStr = "";//格式化时用到
            string newMatch = "";
            string cut_value;
            //针对每条序列进行编码，排除非可编码序列
            for (int j = 0; j < seqs.Count; j++)
            {
                // Surrounding whitespace is dropped before any padding or cutting, so it never
                // counts toward a fixed length.
                cut_value = seqs[j].CurrentValue.Trim();
                #region 取得当前序列的格式字符串
                // Every identifier needs at least two characters here. The regex alone admits
                // "(1)", and Substring fails on it.
                string two_identifier = matchChild[j].Substring(0, 2);
                if (two_identifier == "23") //消费单元特例：共和个数量组成
                {
                    // Identifier 23 must be exactly three characters, because its third digit sets
                    // the data length. Any other length is replaced by "239" after a message.
                    if (matchChild[j].Length != 3)
                    {
                        XLFunctions.ShowMessage("应用标识位设置错误,程序重置其为239");
                        matchChild[j] = "239";
                    }
                    string pre_value = matchChild[j].Substring(2, 1);
                    // The third digit d gives a data length of 2*d+1. For example, "234" gives 9.
                    if (pre_value == "1") newlen = 3;
                    else if (pre_value == "2") newlen = 5;
                    else if (pre_value == "3") newlen = 7;
                    else if (pre_value == "4") newlen = 9;
                    else if (pre_value == "5") newlen = 11;
                    else if (pre_value == "6") newlen = 13;
                    else if (pre_value == "7") newlen = 15;
                    else if (pre_value == "8") newlen = 17;
                    else if (pre_value == "9") newlen = 19;
                    // Pads with leading zeros or cuts from the right to reach newlen. With newlen
                    // 9, "12345" becomes "000012345" and "12345678901" becomes "123456789".
                    if (newlen > cut_value.Length)
                    {
                        tmpStr = "";
                        for (int k = 0; k < newlen - cut_value.Length; k++)
                        {
                            tmpStr += "0";
                        }
                        cut_value = cut_value.Insert(0, tmpStr);
                    }
                    else if (newlen < cut_value.Length) cut_value = cut_value.Substring(0, newlen);
                    // The adjusted value is stored back on the sequence, so the next encoding
                    // starts from the already fitted value.
                    seqs[j].CurrentValue = cut_value;

                    new_combine_format_string += "(" + matchChild[j] + ")" + cut_value;
                    encodeData += matchChild[j] + cut_value;
                    continue; //开始下一次line5循环
                }
                // Fixed-length identifiers get no '非' separator, because their length already
                // marks where the next field starts.
                if (identifier_length.ContainsKey(two_identifier))
                {
                    string identifiers = matchChild[j];
                    // matchChild[j] is passed as the full identifier and may be reset to a default
                    // such as "310n". The local identifiers receives the resolved form, where n
                    // has become a digit. That resolved form is what goes into the data and
                    // display, while matchChild keeps the n for the rebuilt format string.
                    cut_value = dealFixedNoEncode(two_identifier, ref matchChild[j], ref identifiers, cut_value);
                    new_combine_format_string += "(" + identifiers + ")" + cut_value;
                    encodeData += identifiers + cut_value;
                    continue;
                }

                #endregion

                //取出有格式的数据数组中进行格式化有值的字符串
                else
                {
                    // Every variable-length value except the last gets a trailing '非'. Each
                    // encoder turns that marker into the value-102 symbol, so the reader can tell
                    // where the field ends.
                    if (j < seqs.Count - 1)
                    {
                        encodeData += matchChild[j] + cut_value + "非";	//把非值住放在序列值的最后(便于截取)所以每条序列的长度可以不同，但是enc128B编码不到这个值
                        new_combine_format_string += "(" + matchChild[j] + ")" + cut_value + "非";
                    }
                    else
                    {
                        encodeData += matchChild[j] + cut_value;
                        new_combine_format_string += "(" + matchChild[j] + ")" + cut_value;
                    }
                }
            }
            string toReturn = "";
            string formatString = "";
            //对序列值进行编码，排除排除格式串匹配的序列值中的非
            if (m_ean128Type == numEAN128Type.EAN128A)
            {
                // The '非' markers are needed only in encodeData. They are removed here so they
                // never appear in the human-readable text.
                m_display_text = new_combine_format_string.Replace("非", "");
                toReturn = Encode_EAN128A(encodeData);

                //重新计算格式化字符串
                for (int j = 0; j < matchChild.Length; j++)
                {
                    // The format string is rebuilt from matchChild, so a default identifier that
                    // replaced a malformed one persists. A trailing n survives, which lets the
                    // decimal count be chosen again from the next value.
                    formatString += "(" + matchChild[j] + ")";
                }
                m_format_string = formatString;

                return toReturn;
            }
            else if (m_ean128Type == numEAN128Type.EAN128B)
            {
                m_display_text = new_combine_format_string.Replace("非", "");
                toReturn = Encode_EAN128B(encodeData);

                //重新计算格式化字符串
                for (int j = 0; j < matchChild.Length; j++)
                {
                    formatString += "(" + matchChild[j] + ")";
                }
                m_format_string = formatString;
                return toReturn;
            }
            else if (m_ean128Type == numEAN128Type.EAN128C)
            {
                // For set C the display text is split at the markers, and any odd-length piece
                // gets a trailing "0". This mirrors Encode_EAN128C, which pads an odd last digit
                // with 0 when there are several segments.
                if (new_combine_format_string.Contains("非"))
                {
                    string[] cutItems = new_combine_format_string.Split(new char[] { '非' });
                    new_combine_format_string = "";
                    for (int i = 0; i < cutItems.Length; i++)
                    {
                        if (cutItems[i].Length % 2 == 0)
                        {
                            new_combine_format_string += cutItems[i];
                        }
                        else
                        {
                            new_combine_format_string += cutItems[i] + "0";
                        }
                    }
                }
                // The unpadded encodeData is passed to the encoder. Encode_EAN128C does its own
                // splitting and odd-digit handling.
                toReturn = Encode_EAN128C(encodeData);
                m_display_text = new_combine_format_string;
                //重新计算格式化字符串
                for (int j = 0; j < matchChild.Length; j++)
                {
                    formatString += "(" + matchChild[j] + ")";
                }
                m_format_string = formatString;
                return toReturn;
            }
            else
            {
                // Auto mode passes the data, markers included, to EAN128Encoding, which chooses
                // sets per character.
                m_display_text = new_combine_format_string.Replace("非", "");
                //把各个子ECN编码后按照ECN拼接规则进行拼接，并返回
                toReturn = EAN128Encoding(encodeData);

                //重新计算格式化字符串
                for (int j = 0; j < matchChild.Length; j++)
                {
                    formatString += "(" + matchChild[j] + ")";
                }
                m_format_string = formatString;
                return toReturn;
            }
        }
        /// <summary>
        /// Produces the symbol values first, then maps each value through EAN128MapTable. The
        /// output is the pattern string with the check symbol and EAN128Stop appended. The start is
        /// always set C, and the encoder switches to B or A as characters require. Characters that
        /// match none of the branches add no symbol.
        /// </summary>
        public String EAN128Encoding(String str)
        {
            int i = 0;
            int checksum = 0;
            string set128A, set128B, set128C, pattern;
            String final = "";

            set128A = Get128CharSetA();
            set128B = Get128CharSetB();
            set128C = CHARSET_NUMERIC;

            // The string that is scanned is the result of TildeCodes, not the raw argument.
            pattern = TildeCodes(str);
            str = pattern;
            System.Collections.ArrayList arrVals = new System.Collections.ArrayList();

            // Set identity is tracked by comparing the set strings themselves. A switch symbol is
            // emitted only when the current set changes.
            string codeSet = set128C;
            int len = pattern.Length;

            // Every symbol begins with value 105, which the table marks as the C start, followed
            // by 102. This is why digit pairs can be packed from the first data character.
            arrVals.Add(105);
            arrVals.Add(102);

            for (i = 0; i < len; i++)
            {
                // The '非' separator from Encode and an explicit FNC1 character both produce value
                // 102.
                if (pattern[i] == '非')
                {
                    arrVals.Add(102);

                }
                else if (pattern[i] == CODE128_FNC1)
                {
                    arrVals.Add(102);
                }
                else if (pattern[i] == CODE128_FNC2)
                {
                    // FNC2 and FNC3 have no set C value, so the encoder switches to B with value
                    // 100 before emitting 97 or 96.
                    if (codeSet == set128C)
                    {
                        arrVals.Add(100);
                        codeSet = set128B;
                    }
                    arrVals.Add(97);
                }
                else if (pattern[i] == CODE128_FNC3)
                {
                    if (codeSet == set128C)
                    {
                        arrVals.Add(100);
                        codeSet = set128B;
                    }
                    arrVals.Add(96);
                }
                else if (pattern[i] == CODE128_FNC4)
                {
                    // From set C this emits 100 twice. The first switches to B and the second is
                    // the FNC4 value in B. Set A uses 101 instead.
                    if (codeSet == set128C)
                    {
                        arrVals.Add(100);
                        codeSet = set128B;
                        arrVals.Add(100);
                    }
                    else if (codeSet == set128B)
                    {
                        arrVals.Add(100);
                    }
                    else
                    {
                        arrVals.Add(101);
                    }
                }
                else if (codeSet == set128C && i < len - 1 &&
                    Char.IsNumber(pattern[i]) && Char.IsNumber(pattern[(i + 1)]))
                {
                    // Already in set C, two digits are packed into one value. For example, "42"
                    // gives weight 4*10+2 = 42, and i advances past both digits.
                    int weight = 10 * (pattern[i] - '0') + pattern[i + 1] - '0';
                    arrVals.Add(weight);
                    i++;
                }
                else if (i <= len - 4 &&
                    Char.IsNumber(pattern[i]) && Char.IsNumber(pattern[(i + 1)]) &&
                    Char.IsNumber(pattern[(i + 2)]) && Char.IsNumber(pattern[(i + 3)]))
                {
                    // Four digits in a row are worth a switch back to C through value 99. Two or
                    // three digits in another set stay in that set.
                    if (codeSet != set128C)
                    {
                        arrVals.Add(99);
                        codeSet = set128C;
                    }
                    int weight = 10 * (pattern[i] - '0') + pattern[i + 1] - '0';
                    arrVals.Add(weight);
                    weight = 10 * (pattern[i + 2] - '0') + pattern[i + 3] - '0';
                    arrVals.Add(weight);
                    i += 3;
                }
                else if (i <= len - 5 &&
                    Char.IsNumber(pattern[i]) && Char.IsNumber(pattern[i + 1]) &&
                    pattern[i + 2] == CODE128_FNC1 &&
                    Char.IsNumber(pattern[(i + 3)]) && Char.IsNumber(pattern[(i + 4)]))
                {
                    // Handles a digit pair, FNC1, then another digit pair, all in set C. For
                    // example, "12", FNC1, "34" gives 12, 102, 34, and i skips all five
                    // characters.
                    if (codeSet != set128C)
                    {
                        arrVals.Add(99);
                        codeSet = set128C;
                    }
                    int weight = 10 * (pattern[i] - '0') + pattern[i + 1] - '0';
                    arrVals.Add(weight);
                    arrVals.Add(102);
                    weight = 10 * (pattern[i + 3] - '0') + pattern[i + 4] - '0';
                    arrVals.Add(weight);
                    i += 4;
                }
                else if (i <= len - 1 &&
                    pattern[i] >= 0x20 && pattern[i] < 0x80)
                {
                    // Printable characters need set B when the encoder is in C. In A, characters
                    // above 0x60 (lowercase and the rest) also force B, because set A does not
                    // contain them.
                    if (codeSet == set128C)
                    {
                        arrVals.Add(100);
                        codeSet = set128B;
                    }
                    else if ((codeSet == set128A) && (pattern[i] > 0x60))
                    {
                        arrVals.Add(100);
                        codeSet = set128B;
                    }
                    // The index in the set string is the symbol value. In B, '5' (53) gives 21, so
                    // a single trailing digit left in set C becomes 100 followed by 21.
                    int index = codeSet.IndexOf(pattern[i]);
                    if (index >= 0)
                    {
                        arrVals.Add(index);
                    }
                }
                else if ((i <= len - 1 &&
                    (pattern[i] < 31 || pattern[i] == NULL_CHAR)) ||
                    (codeSet == set128A &&
                    pattern[i] > ' ' && pattern[i] < '`'))
                {
                    // Control characters switch to set A through value 101. Their index in set A
                    // starts at 64, so code 0 becomes 64.
                    if (codeSet != set128A)
                    {
                        arrVals.Add(101);
                        codeSet = set128A;
                    }
                    int index = codeSet.IndexOf(pattern[i]);
                    if (index >= 0)
                    {
                        arrVals.Add(index);
                    }
                }
            }
            int weights = 0;
            if ((int)arrVals[1] == 100)
            {
                arrVals.RemoveAt(0);
                arrVals.RemoveAt(0);
                arrVals.Insert(0, 104);
                arrVals.Insert(1, 102);
            }
            else if ((int)arrVals[1] == 101)
            {
                arrVals.RemoveAt(0);
                arrVals.RemoveAt(0);
                arrVals.Insert(0, 103);
                arrVals.Insert(1, 102);
            }

            // The two leading values both have weight 1, and each later value has weight equal to
            // its position. For "0112", the values are 105, 102, 1 and 12. The sum is 105 + 102 +
            // 1*2 + 12*3 = 245, and 245 % 103 gives a check value of 39.
            len = arrVals.Count;
            for (i = 0; i < len; i++)
            {
                weights = (int)arrVals[i];
                int weight = i > 1 ? i : 1;
                checksum += weights * weight;
                final += EAN128MapTable[weights];
            }

            // The check value is always between 0 and 102, so it is always a valid table index.
            int checkpoint = checksum % 103;
            final += EAN128MapTable[checkpoint];
            final += EAN128Stop;
            // Kept for ToXmlElement. Only the most recent encoder's check value survives.
            this.strChecksum = checkpoint.ToString();
            return final;
        }


        #endregion

        #region Encoding code
        /// <summary>
        /// Encodes every character through the set B style mapping (code minus 32). A leading strA
        /// and strStop pattern is written first, and each '非' becomes the strStop pattern. Data
        /// characters take weights from 2 upward, because the two leading patterns are already
        /// counted in the checksum seed.
        /// </summary>
        private String Encode_EAN128A(String strText)
        {
            int weight = 0;
            // The seed stands for the two leading patterns. Each data character at index i is
            // added with weight i+2.
            int checksum = 205;
            String strPattern = "";

            String strA = "11010000100";
            String strStop = "11110101110";

            int len = strText.Length;
            string[] arrVal = new string[len];

            char cVal = '1';

            for (int i = 0; i < len; i++)
            {
                // Lowercase input is turned into uppercase before mapping. For example, 'a' is
                // encoded as 'A'.
                strText = strText.ToUpper();
                cVal = Convert.ToChar(strText.Substring(i, 1));

                // Counted as value 102 in the checksum, the same value EAN128Encoding uses for the
                // separator.
                if (cVal == '非')
                {
                    arrVal[i] = strStop;					//use STOP code as FNC1
                    checksum += (i + 2) * 102;	//ADD checksum
                }
                else
                {
                    // For example, 'A' (65) gives 33 and a space gives 0. Only characters whose
                    // code minus 32 falls within 0 to 105 have a table entry.
                    weight = cVal - 32;
                    arrVal[i] = EAN128MapTable[weight];
                    checksum += (i + 2) * weight;
                }
            }
            // For example, "AB" gives 205 + 2*33 + 3*34 = 373, and 373 % 103 = 64.
            checksum %= 103;
            strChecksum = checksum.ToString();

            // The layout is start, then the leading 102 pattern, then the data, then the check
            // symbol, then the stop.
            strPattern =
                strA + strStop +
                String.Concat(arrVal) +
                EAN128MapTable[checksum] +
                EAN128Stop;

            return strPattern;
        }

        /// <summary>
        /// Same scheme as Encode_EAN128A, except that it keeps case and writes strB first. The B
        /// start is value 104 in the table.
        /// </summary>
        private String Encode_EAN128B(String strText)
        {
            int len = strText.Length;
            int weight = 0;
            // 206 is 104 (the B start, per the table) plus 102 for the strStop pattern that
            // follows it, each with weight 1.
            int checksum = 206;
            String strPattern = "";
            String strB = "11010010000";
            String strStop = "11110101110";

            String[] arrVal = new String[len];
            char cVal = '1';

            for (int i = 0; i < len; i++)
            {
                cVal = Convert.ToChar(strText.Substring(i, 1));

                if (cVal == '非')
                {
                    arrVal[i] = strStop;					//use STOP code as FNC1
                    checksum += (i + 2) * 102;	//ADD checksum
                }
                else
                {
                    // For example, 'a' (97) gives 65, so lowercase letters map to their own
                    // symbols.
                    weight = cVal - 32;
                    arrVal[i] = EAN128MapTable[weight];
                    checksum += (i + 2) * weight;
                }
            }
            checksum %= 103;
            strChecksum = checksum.ToString();

            strPattern =
                strB + strStop +
                String.Concat(arrVal) +
                EAN128MapTable[checksum] +
                EAN128Stop;

            return strPattern;
        }

        /// <summary>
        /// Packs digits two at a time after a leading strC and strStart. Segments separated by '非'
        /// are joined with the value-102 pattern. The seed 207 is 105 (the C start) plus 102. The
        /// input is assumed to be digits apart from the markers, because each pair is parsed with
        /// Convert.ToInt32.
        /// </summary>
        private String Encode_EAN128C(String strText)
        {
            int len = strText.Length;
            int checksum = 207;
            String strStop = "10111101110";
            String strPattern = "";
            String strC = "11010011100";
            String strStart = "11110101110";

            // Each '非' splits the input into segments of digits, and a separator symbol is written
            // between segments.
            string[] arrNumbers = strText.Contains("非") == true ? strText.Split(new char[] { '非' }) : new string[] { strText };

            //计算二维数组
            int segmentedSubDataLen = 0;
            // Sizes the output array. Each even segment needs length/2 slots, and each segment
            // except the last needs one extra slot for a separator.
            for (int j = 0; j < arrNumbers.Length; j++)
            {
                if (arrNumbers[j].Length % 2 == 0)
                {
                    segmentedSubDataLen += arrNumbers[j].Length / 2;
                    if (j + 1 < arrNumbers.Length)
                    {
                        segmentedSubDataLen++; //因为有个非也要进行编码处理
                    }
                }
                else
                {
                    // A single odd segment gets room for two extra symbols, a value-100 pattern
                    // and the last digit. The array can end up larger than the slots actually
                    // filled.
                    if (arrNumbers.Length == 1)
                    {
                        segmentedSubDataLen += (arrNumbers[j].Length - 1) / 2;
                        segmentedSubDataLen += 2;
                    }
                    segmentedSubDataLen += (arrNumbers[j].Length + 1) / 2;
                    if (j + 1 < arrNumbers.Length)
                    {
                        segmentedSubDataLen++; //因为有个非也要进行编码处理
                    }
                }
            }

            // Slots that are never written stay null, and String.Concat treats null elements as
            // empty strings.
            String[] arrVal = new String[segmentedSubDataLen]; //每2个数字为一组
            int val = 0;
            int multiplier = 2;
            int z = 0;
            for (int j = 0; j < arrNumbers.Length; j++)
            {
                String strNum = arrNumbers[j];
                int strlen = strNum.Length;
                //假定为偶数数值数据，即小节数值为2的倍数，本列暂不考虑了
                for (int k = 0; k < strlen / 2; k++)
                {
                    // "0123" gives pairs 01 and 23. The checksum is 207 + 2*1 + 3*23 = 278, and
                    // 278 % 103 = 72.
                    val = Convert.ToInt32(strNum.Substring(2 * k, 2));
                    arrVal[z++] = EAN128MapTable[val];
                    checksum += multiplier * val;
                    multiplier++;
                }

                //假定为奇数数值数据则转换为字符子集B来进行编码
                if (strlen % 2 != 0)
                {
                    // With several segments, an odd trailing digit is padded on the right. For
                    // example, "7" becomes 70, which matches the "0" that Encode appends in the
                    // display text.
                    if (arrNumbers.Length > 1)
                    {
                        val = Convert.ToInt32(strNum.Substring(strNum.Length - 1, 1) + "0");
                        arrVal[z++] = EAN128MapTable[val];
                        checksum += multiplier * val;
                        multiplier++;
                    }
                    else //当只有一个序列值的时候
                    {
                        //使用时Cha128字符集B的1
                        arrVal[z++] = strStop;
                        // With one segment, the last digit is not padded. The value-100 pattern
                        // held in strStop is written instead, and the digit is then encoded as a
                        // set B character.
                        checksum += multiplier * 100;
                        multiplier++;

                        // For example, '7' (55) minus 32 gives 23.
                        val = Convert.ToChar(strNum.Substring(strNum.Length - 1, 1)) - 32;
                        arrVal[z++] = EAN128MapTable[val];
                        checksum += multiplier * val;
                        multiplier++;
                    }

                }
                // Written between segments only, so the last segment has no trailing separator.
                if (j < arrNumbers.Length - 1)
                {
                    arrVal[z++] = strStart;
                    checksum += multiplier * 102;
                    multiplier++;
                }

            }

            // Multiplier runs from 2 upward over every emitted symbol, separators included, so the
            // check value depends on their positions.
            checksum %= 103;
            strChecksum = checksum.ToString();

            strPattern =
                strC + strStart +
                String.Concat(arrVal) +
                EAN128MapTable[checksum] +
                EAN128Stop;

            return strPattern;
        }

        #endregion
        #region XML
        /// <summary>
        /// Adds the subset as its integer enum value and the last computed check value to the
        /// element's base XML.
        /// </summary>
        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement toReturn = base.ToXmlElement(xd);
            toReturn.SetAttribute("type", "EAN128Element");
            XmlElement e1 = xd.CreateElement("EAN128Type");
            XmlText t1 = xd.CreateTextNode(((int)m_ean128Type).ToString());
            e1.AppendChild(t1);
            toReturn.AppendChild(e1);
            e1 = xd.CreateElement("checksum");
            t1 = xd.CreateTextNode(strChecksum);
            e1.AppendChild(t1);
            toReturn.AppendChild(e1);
            return toReturn;
        }

        /// <summary>
        /// Restores the subset and the check value. A missing EAN128Type node falls back to Auto,
        /// and a missing checksum leaves strChecksum as it was.
        /// </summary>
        public override void FromXmlElement(XmlNode ele)
        {
            base.FromXmlElement(ele);
            string str = null;
            if (ele.SelectSingleNode("EAN128Type") != null)
            {
                str = ele.SelectSingleNode("EAN128Type").InnerText;
            }
            if (null == str)
            {
                m_ean128Type = numEAN128Type.Auto;
            }
            else
            {
                // Non-numeric text makes int.Parse throw. A number outside the enum is cast
                // without being checked.
                m_ean128Type = (numEAN128Type)int.Parse(str);
            }
            if (ele.SelectSingleNode("checksum") != null)
            {
                strChecksum = ele.SelectSingleNode("checksum").InnerText;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Fits a value to a fixed-length identifier. Identifiers 31 to 36 are sent to
        /// getIdentifier_33Data. Any other identifier has its value zero-padded on the left, or cut
        /// on the right, so that identifier plus data reaches the table length.
        /// </summary>
        private string dealFixedNoEncode(string twoIdentifier, ref string identifiers, ref string dataIdentifier, string value)
        {
            int fixedLen = identifier_length[twoIdentifier];
            string tmpStr;
            // These identifiers return before fixedLen is used. Their six-digit value and resolved
            // identifier both come from getIdentifier_33Data.
            switch (twoIdentifier)
            {
                case "33":
                    return getIdentifier_33Data(ref identifiers, ref dataIdentifier, value);
                case "31":
                    return getIdentifier_33Data(ref identifiers, ref dataIdentifier, value);
                case "32":
                    return getIdentifier_33Data(ref identifiers, ref dataIdentifier, value);
                case "34":
                    return getIdentifier_33Data(ref identifiers, ref dataIdentifier, value);
                case "35":
                    return getIdentifier_33Data(ref identifiers, ref dataIdentifier, value);
                case "36":
                    return getIdentifier_33Data(ref identifiers, ref dataIdentifier, value);
            }
            // For "01" (16) with value "123", the value is padded to 14 digits, "00000000000123".
            // For "20" (4) with "12345", the value is cut to "12".
            if (fixedLen > value.Length + identifiers.Length)
            {
                tmpStr = "";
                for (int k = 0; k < fixedLen - value.Length - identifiers.Length; k++)
                {
                    tmpStr += "0";
                }
                value = value.Insert(0, tmpStr);
            }
            else if (fixedLen < value.Length + identifiers.Length) value = value.Substring(0, fixedLen - identifiers.Length);
            return value;
        }

        /// <summary>
        /// Pads the value with fillChar at the head or the tail up to totalLen. A value that is
        /// already as long or longer comes back unchanged, because filledLen is then zero or
        /// negative and the loop does not run.
        /// </summary>
        private string getFilledString(int totalLen, string value, bool fillHead, char fillChar)
        {
            int filledLen = totalLen - value.Length;
            for (int k = 0; k < filledLen; k++)
            {
                if (fillHead) value = value.Insert(0, fillChar.ToString());
                else value = value.Insert(value.Length, fillChar.ToString());
            }
            return value;
        }

        /// <summary>
        /// Returns a six-digit value for identifiers 31 to 36, whose fourth character gives the
        /// number of decimal places, from 0 to 6 or n. The fourth character of dataIdentifier is
        /// updated when n is resolved. An integer part too long for the chosen decimal count gives
        /// "999999".
        /// </summary>
        private string getIdentifier_33Data(ref string fullIdentifier, ref string dataIdentifier, string value)
        {
            // The identifier must be four characters, such as "3102". Otherwise it is reset to the
            // first two digits plus "0n", for example "31" becomes "310n", and both ref arguments
            // receive the new value.
            if (fullIdentifier.Length != 4)
            {
                XLFunctions.ShowMessage("应用标识" + fullIdentifier + "设置不正确,程序重新初始化为" + fullIdentifier.Substring(0, 2) + "0n");
                fullIdentifier = fullIdentifier.Substring(0, 2) + "0n";
            }
            dataIdentifier = fullIdentifier;
            string deciPoint = dataIdentifier.Substring(3, 1);
            string left_value, allValue;
            Regex r0 = new Regex(@"[^0123456789.]");
            // Only digits and dots are kept, leading zeros are trimmed, and trailing zeros only
            // after a decimal point. For example, "0012.50" becomes "12.5" and "100" stays "100".
            allValue = r0.Replace(value, "").TrimStart('0');
            if (allValue.Contains(".")) allValue = allValue.TrimEnd('0');

            string[] parts;
            string finalValue = "";

            // parts[0] is the integer digits and parts[1] the decimals. Without a dot, the
            // decimals are an empty string.
            if (allValue.Contains("."))
            {
                parts = allValue.Split(new char[] { '.' });
            }
            else
            {
                parts = new string[] { allValue, "" };
            }

            // With 0 decimals, the integer is padded to six digits and any fraction is dropped.
            // For example, "12.7" becomes "000012".
            if (deciPoint == "0")
            {
                if (parts[0].Length > 6) return "999999";
                else
                {
                    return getFilledString(6, parts[0], true, '0');
                }
            }
            else if (deciPoint == "1")
            {
                // The integer part is limited to 5 digits and exactly one decimal digit is kept.
                // For example, "3" becomes "000030".
                if (parts[0].Length > 5) return "999999";
                else
                {
                    if (parts[1].Length == 0) finalValue += "0";
                    else finalValue += parts[1].Substring(0, 1);
                    return getFilledString(5, parts[0], true, '0') + finalValue;
                }
            }
            else if (deciPoint == "2")
            {
                // For example, "12.5" gives integer "0012" and decimals "50", so the result is
                // "001250". A third decimal is cut, not rounded.
                if (parts[0].Length > 4) return "999999";
                else
                {
                    if (parts[1].Length == 0) finalValue += "00";
                    else if (parts[1].Length < 2)
                    {
                        finalValue += getFilledString(2, parts[1], false, '0');
                    }
                    else
                    {
                        finalValue += parts[1].Substring(0, 2);
                    }
                    return getFilledString(4, parts[0], true, '0') + finalValue;
                }
            }
            else if (deciPoint == "3")
            {
                if (parts[0].Length > 3) return "999999";
                else
                {
                    if (parts[1].Length == 0) finalValue += "000";
                    else if (parts[1].Length < 3)
                    {
                        finalValue += getFilledString(3, parts[1], false, '0');
                    }
                    else
                    {
                        finalValue += parts[1].Substring(0, 3);
                    }
                    return getFilledString(3, parts[0], true, '0') + finalValue;
                }
            }
            else if (deciPoint == "4")
            {
                if (parts[0].Length > 2) return "999999";
                else
                {
                    if (parts[1].Length == 0) finalValue += "0000";
                    else if (parts[1].Length < 4)
                    {
                        finalValue += getFilledString(4, parts[1], false, '0');
                    }
                    else
                    {
                        finalValue = parts[1].Substring(0, 4);
                    }
                    return getFilledString(2, parts[0], true, '0') + finalValue;
                }
            }
            else if (deciPoint == "5")
            {
                if (parts[0].Length > 1) return "999999";
                else
                {
                    if (parts[1].Length == 0) finalValue += "00000"; 
                    else if (parts[1].Length < 5)
                    {
                        finalValue += getFilledString(5, parts[1], false, '0');
                    }
                    else
                    {
                        finalValue += parts[1].Substring(0, 5);
                    }
                    return getFilledString(1, parts[0], true, '0') + finalValue;
                }
            }
            else if (deciPoint == "6")
            {
                if (parts[0].Length > 0) return "999999";
                else
                {
                    if (parts[1].Length == 0) finalValue += "000000";
                    else finalValue += getFilledString(6, parts[1], false, '0');
                    return getFilledString(0, parts[0], true, '0') + finalValue;
                }
            }
            else if (deciPoint == "n")
            {
                // With n, the number of decimals is chosen from the value. A value too large to
                // fit turns the n into 0 and gives "999999".
                if (parts[0].Length > 6) //入参进位 自动降级
                {
                    dataIdentifier = dataIdentifier.Replace('n', '0');
                    return "999999";
                }
                else if (parts[0].Length == 6) //整数不进位 自动降级
                {
                    // A six-digit integer fills all six places, so n becomes 0 and the integer is
                    // returned as it is.
                    dataIdentifier = dataIdentifier.Replace('n', '0');
                    return parts[0];
                }
                else if (parts[1].Length >= 6 - parts[0].Length) //增加小数位保留精度
                {
                    // When there are more decimals than room, the precision is 6 minus the integer
                    // length. For example, "12.34567" becomes identifier digit 4 and value
                    // "123456".
                    string newPresion = (6 - parts[0].Length).ToString(); //保留6位精度
                    dataIdentifier = dataIdentifier.Replace("n", newPresion);
                    return parts[0] + parts[1].Substring(0, 6 - parts[0].Length);
                }
                else //99.999 保留3位精度
                {
                    // When the decimals fit, they are all kept. For example, "99.999" becomes
                    // digit 3 and value "099999". Input "0" trims to empty and gives digit 0 and
                    // "000000".
                    string newPresion = parts[1].Length.ToString();
                    dataIdentifier = dataIdentifier.Replace("n", newPresion);
                    return getFilledString(6 - parts[1].Length, parts[0], true, '0') + parts[1];
                }
            }
            else
            {
                // An unknown decimal character is replaced by the "0n" default and the method is
                // called again. Because the fourth character is now n, the second call ends in the
                // n branch.
                XLFunctions.ShowMessage("应用标识" + fullIdentifier + "设置不正确,程序重新初始化为" + fullIdentifier.Substring(0, 2) + "0n");
                fullIdentifier = fullIdentifier.Substring(0, 2) + "0n";
                return getIdentifier_33Data(ref fullIdentifier, ref dataIdentifier, value);
            }
        }
        #endregion
    }
}
