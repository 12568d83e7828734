/*
 * Upper-cases the text, keeps only the characters Code 93 shows directly, and turns the encoder's
 * modules into a string of 1s for dark and 0s for light.
 */
using System;
using System.Linq;
using ZXing.OneD;

namespace LabelExpert
{
    /// <summary>
    /// Code 93 of the text in upper case, with its two check characters.
    /// </summary>
    [Serializable]
    public class Code93Element : Barcode1DElement
    {
        public override string Encode()
        {
            string text = MaskFilter(m_text.ToUpper(), "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%");
            // With nothing left to encode, the result is an empty string and the writer is not
            // called.
            if (text.Length == 0)
                return "";
            return string.Concat(new Code93Writer().encode(text).Select(b => b ? "1" : "0"));
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement xe = base.ToXmlElement(xd);
            xe.SetAttribute("type", "Code93Element");
            return xe;
        }
    }
}
