using System;

namespace LabelExpert
{
    /// <summary>
    /// Code 11 of the text's digits and dashes, with the check character C, between start and stop
    /// characters.
    /// </summary>
    [Serializable]
    public class Code11Element : Barcode1DElement
    {
        private const string Code11Index = "0123456789-";

        /// <summary>
        /// Bar, space, bar, space, bar as n/w, in Code11Index order; the last entry is the start and
        /// stop character.
        /// </summary>
        private static string[] Code11Map = new string[] {
                "nnnnw", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn",
                "nwwnn", "nnnww", "wnnwn", "wnnnn", "nnwnn", "nnwwn"
        };

        public override string Encode()
        {
            string text = MaskFilter(m_text, Code11Index);
            // C is the sum of the values weighted 1, 2, ... 10, 1, ... from the right, modulo 11.
            int sum = 0;
            for (int i = 0; i < text.Length; i++)
            {
                sum += (i % 10 + 1) * Code11Index.IndexOf(text[text.Length - 1 - i]);
            }
            string pattern = Code11Map[11] + "n";
            foreach (char c in text + Code11Index[sum % 11])
            {
                pattern += Code11Map[Code11Index.IndexOf(c)] + "n";
            }
            return codeTobinary(pattern + Code11Map[11]);
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement xe = base.ToXmlElement(xd);
            xe.SetAttribute("type", "Code11Element");
            return xe;
        }
    }
}
