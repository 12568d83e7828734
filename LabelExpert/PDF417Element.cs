/*
 * Specialises the base element for PDF417: the constructor selects that barcode type on the shared
 * m_utility helper, the column count is read and written through m_utility, and XML save and load
 * each extend the base element's handling with one requestcols child.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel; //UITypeEditor
using System.Drawing.Design; //UITypeEditor
using System.Runtime.Serialization.Formatters.Binary;
using Xml = System.Xml;
using System.Xml;
using System.Xml.Schema;

namespace LabelExpert
{
    [Serializable]
    class PDF417Element : Barcode2DElement
    {
        public PDF417Element()
        {
            m_utility.CurrentCode = BarcodeType.PDF417;
        }

        [DefaultValue(-1)]
        [Description("Number of Columns (3-30, -1 for default)")]
        [DisplayName("列数")]
        [Category("条形码")]
        [Browsable(true)]
        public override int RequestCols
        {
            get
            {
                return m_utility.RequestCols;
            }
            set
            {
                // The new value is stored before OnPropertyChanged fires, so listeners read the
                // updated count; no range check happens here.
                m_utility.RequestCols = value;
                OnPropertyChanged();
            }
        }
        public override void FromXmlElement(System.Xml.XmlNode ele)
        {
            base.FromXmlElement(ele);
            // Int32.Parse throws on non-integer text, and a missing node makes SelectSingleNode
            // return null, so InnerText throws.
            m_utility.RequestCols = Int32.Parse(ele.SelectSingleNode("requestcols").InnerText);
        }

        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement eleretn = base.ToXmlElement(xd);
            eleretn.SetAttribute("type", "PDF417Element");

            XmlElement xmlreqcol = xd.CreateElement("requestcols");
            XmlText xmltext3 = xd.CreateTextNode(this.RequestCols.ToString());
            xmlreqcol.AppendChild(xmltext3);
            eleretn.AppendChild(xmlreqcol);
            return eleretn;
        }

    }
}
