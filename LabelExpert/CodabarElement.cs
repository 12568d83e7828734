using System;
using System.Linq;
using ZXing.OneD;

namespace LabelExpert
{
    /// <summary>
    /// Codabar of the text's digits and symbols, between the start character A and the stop character B.
    /// </summary>
    [Serializable]
    public class CodabarElement : Barcode1DElement
    {
        public override string Encode()
        {
            string text = MaskFilter(m_text, "0123456789-$:/.+");
            return string.Concat(new CodaBarWriter().encode("A" + text + "B").Select(b => b ? "1" : "0"));
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement xe = base.ToXmlElement(xd);
            xe.SetAttribute("type", "CodabarElement");
            return xe;
        }
    }
}
