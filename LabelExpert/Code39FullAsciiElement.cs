using System;
using System.Text;

namespace LabelExpert
{
    /// <summary>
    /// Code 39 full ASCII: each character outside the Code 39 set is sent as a pair of Code 39
    /// characters. A copy of the text is mapped, so the text itself stays as typed.
    /// </summary>
    [Serializable]
    public class Code39FullAsciiElement : Code39Element
    {
        public override string Encode()
        {
            StringBuilder mapped = new StringBuilder();
            foreach (char c in m_text)
            {
                mapped.Append(FullAscii(c));
            }
            string copy = mapped.ToString();
            String ss1, ss2, ss3;
            return Code39Encoding(ref copy, m_checkDigit, out ss1, out ss2, out ss3);
        }

        /// <summary>
        /// The Code 39 characters for one ASCII character; "" for characters above 127.
        /// </summary>
        private static string FullAscii(char c)
        {
            if ((c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == ' ' || c == '-' || c == '.')
                return c.ToString();
            if (c == 0) return "%U";
            if (c <= 26) return "$" + (char)('A' + c - 1);
            if (c < ' ') return "%" + (char)('A' + c - 27);
            if (c <= '/') return "/" + (char)('A' + c - '!');
            if (c == ':') return "/Z";
            if (c <= '?') return "%" + (char)('F' + c - ';');
            if (c == '@') return "%V";
            if (c <= '_') return "%" + (char)('K' + c - '[');
            if (c == '`') return "%W";
            if (c <= 'z') return "+" + (char)('A' + c - 'a');
            if (c <= 127) return "%" + (char)('P' + c - '{');
            return "";
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement xe = base.ToXmlElement(xd);
            xe.SetAttribute("type", "Code39FullAsciiElement");
            return xe;
        }
    }
}
