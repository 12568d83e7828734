using System;
using System.Linq;
using ZXing.OneD;

namespace LabelExpert
{
    /// <summary>
    /// Code 128 of the text's ASCII characters, with the code sets and check character chosen by the encoder.
    /// </summary>
    [Serializable]
    public class Code128Element : Barcode1DElement
    {
        public override string Encode()
        {
            string ascii = new string(m_text.Where(c => c < 128).ToArray());
            if (ascii.Length == 0)
                return "";
            return string.Concat(new Code128Writer().encode(ascii).Select(b => b ? "1" : "0"));
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement xe = base.ToXmlElement(xd);
            xe.SetAttribute("type", "Code128Element");
            return xe;
        }
    }
}
