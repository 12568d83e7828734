using System;

namespace LabelExpert
{
    [Serializable]
    class QRCodeElement : Barcode2DElement
    {
        public QRCodeElement()
        {
            this.m_utility.CurrentCode = BarcodeType.QR;
        }

        #region Xml Convert
        /// <summary>
        /// Tags the saved element with its type so that the loader can create a QRCodeElement
        /// again; the encoding fields come from the base class.
        /// </summary>
        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement ele = base.ToXmlElement(xd);
            ele.SetAttribute("type", "QRCodeElement");
            return ele;
        }
        #endregion
    }
}
