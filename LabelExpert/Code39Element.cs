/*
 * Encodes text as a Code 39 barcode by filtering it to the 43 characters of Code39Index and using
 * each character's position to pick a pattern from Code39Map. The same start pattern frames both
 * ends, and an optional check character comes from the sum of the positions. The joined pattern
 * string goes through codeTobinary, which gets the narrow ratio only when it is not N_2 or N_3.
 * The check-digit flag is saved to XML and read back next to the base element's data.
 */
using System;
using System.ComponentModel;
using System.Drawing ;
using System.Drawing.Drawing2D;

namespace LabelExpert
{
    [Serializable ]
    public class Code39Element : Barcode1DElement
    {
        protected bool m_checkDigit =false ;

        public Code39Element()
		{
			// New elements start at N_3, one of the two ratios encoded without passing the ratio
			// to codeTobinary.
			m_narrowRatio = numNarrowRatio.N_3;
		}

		[Category ("条码参数")]
        [Description ("是否带校验位")]
        [Browsable (true)]
        [DisplayName("是否带校验位")]

        public bool CheckDigit
        {
            set
            {
                m_checkDigit = value;
				OnPropertyChanged();
            }
            get
            {
                return m_checkDigit;
            }
        }

		[Description("宽窄比例")]
		[DisplayName("宽窄比例")]
		[Category("条码参数")]
		[Bindable(true)]
		public numNarrowRatio NarrowRatio
		{
			get
			{
				return m_narrowRatio;
			}
			set
			{
				m_narrowRatio = value;
				// With a canvas attached, the size is recomputed for the new ratio in device units
				// at the canvas DpiX and stored back through ToMM; both width and height use DpiX.
				if (m_canvas != null)
				{
					SizeF sf = DoAutoSize(m_canvas.m_graphics, convertSize(m_canvas.m_graphics.DpiX, m_size));
					m_size = new SizeF(ToMM(m_canvas.m_graphics.DpiX, sf.Width), ToMM(m_canvas.m_graphics.DpiX, sf.Height));
				}
				OnPropertyChanged();
			}
		}

        public override string Encode()
        {
            String ss1, ss2, ss3;
            // m_text is passed by ref, so the element's text is replaced by the filtered text.
            return Code39Encoding(ref m_text, m_checkDigit , out ss1, out ss2, out ss3);
        }

        private String Code39Index = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        public String Code39Encoding(ref String str, bool checkDigit, out String checkStr, out String demoStr, out String drawText)
        {
            // This value is overwritten at the end with the filtered text plus any check
            // character.
            drawText = str;
            int mSum = 0;
            char checkChar = '0';

            str = TildeCodes(str);
            str = MaskFilter(str, Code39Index);
            checkStr = "";
            demoStr = "";
            
            String fBuf = code39Start;

            demoStr = "Start *:" + codeTobinary(code39Start) + '\u0080';

            for (int i = 0; i < str.Length; i++)
            {
                char chr = str[i];
                fBuf += Code39Map[Code39Index.IndexOf(chr)];
                demoStr = demoStr + chr + ": " + codeTobinary(Code39Map[Code39Index.IndexOf(chr)]) + '\u0080';
            }

            if (checkDigit)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    char chr = str[i];
                    mSum += Code39Index.IndexOf(chr);
                }
                // The check character is the one at (sum of positions) mod 43; for "AB", 10 + 11 =
                // 21 selects 'L'.
                checkChar = Code39Index[(mSum % 43)];

                fBuf += Code39Map[Code39Index.IndexOf(checkChar)];

                checkStr = "" + checkChar;
                demoStr = demoStr + checkChar + ": " + codeTobinary(Code39Map[Code39Index.IndexOf(checkChar)]) + '\u0080';
            }

            // The stop reuses the start pattern.
            fBuf += code39Start;
            demoStr = demoStr + "Stop *: " + codeTobinary(code39Start) + '\u0080';

            drawText = str + checkStr;

            if (m_narrowRatio == numNarrowRatio.N_2 ||
                    m_narrowRatio == numNarrowRatio.N_3)
            {
                return codeTobinary(fBuf);
            }
            else
            {
                return codeTobinary(fBuf, m_narrowRatio);
            }
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement xe = base.ToXmlElement(xd);

            xe.SetAttribute("type", "Code39Element");

            System.Xml.XmlElement check_digit = xd.CreateElement("check_digit");
            System.Xml.XmlText check_digit_text = xd.CreateTextNode(m_checkDigit.ToString());
            check_digit.AppendChild(check_digit_text);
            xe.AppendChild(check_digit);

            return xe;
        }

        public override void FromXmlElement(System.Xml.XmlNode ele)
        {
            base.FromXmlElement(ele);
            // Reads the node written by ToXmlElement; bool.Parse accepts the "True"/"False" text
            // from bool.ToString, and a missing check_digit node makes InnerText fail on null.
            m_checkDigit = bool.Parse(ele.SelectSingleNode("check_digit").InnerText);
        }

        /// <summary>
        /// 43 patterns, one per Code39Index character and in the same order.
        /// </summary>
        private static string[] Code39Map = new string[] {
                "nnnwwnwnnn", "wnnwnnnnwn", "nnwwnnnnwn", "wnwwnnnnnn", "nnnwwnnnwn",
                "wnnwwnnnnn", "nnwwwnnnnn", "nnnwnnwnwn", "wnnwnnwnnn", "nnwwnnwnnn",
                "wnnnnwnnwn", "nnwnnwnnwn", "wnwnnwnnnn", "nnnnwwnnwn", "wnnnwwnnnn",
                "nnwnwwnnnn", "nnnnnwwnwn", "wnnnnwwnnn", "nnwnnwwnnn", "nnnnwwwnnn",
                "wnnnnnnwwn", "nnwnnnnwwn", "wnwnnnnwnn", "nnnnwnnwwn", "wnnnwnnwnn",
                "nnwnwnnwnn", "nnnnnnwwwn", "wnnnnnwwnn", "nnwnnnwwnn", "nnnnwnwwnn",
                "wwnnnnnnwn", "nwwnnnnnwn", "wwwnnnnnnn", "nwnnwnnnwn", "wwnnwnnnnn",
                "nwwnwnnnnn", "nwnnnnwnwn", "wwnnnnwnnn", "nwwnnnwnnn", "nwnwnwnnnn",
                "nwnwnnnwnn", "nwnnnwnwnn", "nnnwnwnwnn"
        };

        private string code39Start = "nwnnwnwnnn";
    }
}
