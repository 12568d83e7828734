using System;

namespace LabelExpert
{
    [Serializable ]
    public class Code25Element : Barcode1DElement
    {
        public Code25Element()
        {
        }

        /// <summary>
        /// Ten patterns indexed by digit value, so every character reaching a lookup must be '0' to
        /// '9'.
        /// </summary>
        internal static string[] Code25MapTable = new string[] {
                "nnnnwnwnnn", "wnnnnnnnwn", "nnwnnnnnwn", "wnwnnnnnnn", "nnnnwnnnwn",
                "wnnnwnnnnn", "nnwnwnnnnn", "nnnnnnwnwn", "wnnnnnwnnn", "nnwnnnwnnn"
        };

        /// <summary>
        /// Start and stop are appended as they stand, while table entries go through codeTobinary
        /// first.
        /// </summary>
        private string Code25Start = "11011010";
        private string Code25Stop = "11010110";

        public override string Encode()
        {
            String ss1, ss2, ss3;
            return Code25Encoding(ref  m_text, true, out ss1, out ss2, out ss3);
        }
        public String Code25Encoding(ref String str, bool checkDigit,
                                                   out String checkStr, out String demoStr, out String drawText)
        {
            int mSum = 0;
            char checkChar = '0';

            String decoded = TildeCodes(str);
            String digits = MaskFilter(decoded, CHARSET_NUMERIC);
            String fBuf = Code25Start;


            str = digits;
            demoStr = "Start :" + Code25Start + '\u0080';

            for (int i = 0; i < digits.Length; i++)
            {
                // Weights run from the rightmost digit: 3, 1, 3, and so on. For "12", 2×3 + 1×1 =
                // 7, so the check digit is 3; an empty input or a sum divisible by 10 gives '0'.
                if ((i % 2 == 0))
                {
                    mSum += 3 * (digits[digits.Length - i - 1] - '0');
                }
                else
                {
                    mSum += (digits[digits.Length - i - 1] - '0');
                }

                fBuf += codeTobinary(Code25MapTable[digits[i] - '0']);
                demoStr = demoStr + digits[i] + ":" + codeTobinary(Code25MapTable[digits[i] - '0']) + '\u0080';
            }

            mSum = mSum % 10;

            if (mSum != 0)
            {
                checkChar = (Char)(10 - mSum + '0');
            }
            else
            {
                checkChar = '0';
            }

            checkStr = "" + checkChar;

            if (checkDigit)
            {
                fBuf += codeTobinary(Code25MapTable[checkChar - '0']);
                demoStr = demoStr + "Check Digit " + checkChar + ":" + codeTobinary(Code25MapTable[checkChar - '0']) + '\u0080';
            }

            fBuf += Code25Stop;
            demoStr = demoStr + "Stop :" + Code25Stop + '\u0080';

            // drawText carries the computed check digit even when checkDigit is false.
            drawText = str + checkStr;

            return fBuf;
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement xe = base.ToXmlElement(xd);

            xe.SetAttribute("type", "Code25Element");

            return xe;
        }
    }
}
