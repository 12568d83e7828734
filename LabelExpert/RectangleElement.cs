/*
 * A text element that draws its border by default: the constructor turns the border on with width
 * 1. Rotation is hidden from the property grid and always stays 0, and the element serializes
 * under its own type name.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace LabelExpert
{
    [Serializable]
    public class RectangleElement : NormalTextElement
    {
        public RectangleElement()
            : base()
        {
            this.m_borderLine = true;
            this.m_borderLineWidth = 1;
        }

        /// <summary>
        /// 图元的旋转角度
        /// </summary>
        [Browsable(false)]
        [Category("边框")]
        [DisplayName("旋转角度")]
        [Description("旋转角度")]
        public override int Rotation
        {
            get
            { return m_rotation; }
            set
            {
                // The assigned value is discarded and rotation is reset to 0, so the rotate step
                // in OnPaint leaves the rectangle axis-aligned.
                this.m_rotation = 0;
            }
        }

        /// <summary>
        /// 边框线宽度
        /// </summary>
        [Description("宽度")]
        [DisplayName("宽度")]
        [Browsable(true)]
        [Category("边框")]
        public override float BorderLineWidth
        {
            get
            {
                return this.m_borderLineWidth;
            }
            set
            {
                // The width is stored as given and listeners are notified, and Browsable(true)
                // keeps it editable in the property grid.
                this.m_borderLineWidth = value;
                OnPropertyChanged();
            }
        }

        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement ele = base.ToXmlElement(xd);
            // This replaces the type written by NormalTextElement while keeping its alignment
            // nodes.
            ele.SetAttribute("type", "RectangleElement");
            return ele;
        }        
    }
}
