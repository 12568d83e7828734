/*
 * Data Matrix variant of the 2D element: its constructor replaces the QR set by the base init with
 * Data Matrix.
 */
using System;
using System.Drawing.Drawing2D ;
using System.Drawing.Imaging ;

namespace LabelExpert
{
	[Serializable]
	class DataMatrixElement : Barcode2DElement
	{
		public DataMatrixElement()
		{            
            this.m_utility.CurrentCode = BarcodeType.DATAMATRIX;
		}

        #region Xml Convert
        public override System.Xml.XmlElement ToXmlElement(System.Xml.XmlDocument xd)
        {
            System.Xml.XmlElement ele = base.ToXmlElement(xd);
            // Marks the saved element with the name of its concrete type.
            ele.SetAttribute("type", "DataMatrixElement");
            return ele;
        }
        #endregion	
	}
}
