using System;
using System.Linq;
using ZXing.OneD;

namespace LabelExpert
{
    /// <summary>
    /// EAN-13: the first twelve digits of the text (zero-filled on the left) and the check digit, 95 modules.
    /// </summary>
    [Serializable]
    public class Ean13Element : Barcode1DElement
    {
        public override string Encode()
        {
            string digits = MaskFilter(m_text, CHARSET_NUMERIC).PadLeft(12, '0');
            return string.Concat(new EAN13Writer().encode(digits.Substring(0, 12)).Select(b => b ? "1" : "0"));
        }

        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement xe = base.ToXmlElement(xd);
            xe.SetAttribute("type", "Ean13Element");
            return xe;
        }
    }
}
