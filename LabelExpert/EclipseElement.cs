/*
 * Draws an ellipse element that is bordered by default, with a half-millimetre border, and cannot
 * be rotated. Painting runs the base background and outline step and then strokes the ellipse
 * inset by half the pen width; saving tags the base XML with the type name.
 */
namespace LabelExpert
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Xml;

    [Serializable]
    public class EclipseElement : BaseElement
    {
        public EclipseElement()
        {
            m_borderLine = true;
            m_borderLineWidth = 0.5f;
        }

        [Description("旋转角度"), Browsable(false), DisplayName("旋转角度"), Category("边框")]
        public override int Rotation
        {
            get
            {
                return this.m_rotation;
            }
            set
            {
                // Any assignment resets the rotation to 0, so the rotation branch of the Text
                // setter never runs for an ellipse.
                m_rotation = 0;
            }
        }

        [Browsable(true), Category("边框"), DisplayName("宽度"), Description("宽度")]
        public override float BorderLineWidth
        {
            get
            {
                return this.m_borderLineWidth;
            }
            set
            {
                this.m_borderLineWidth = value;
                this.OnPropertyChanged();
            }
        }

        public override void OnPaint(Graphics g, PointF location, SizeF size)
        {
            base.OnPaint(g, location, size);
            RectangleF rectF = new RectangleF(location, size);
            if (this.m_borderLine)
            {
                int width = (int)this.GetPixelByBorderWidth(g, this.m_borderLineWidth);
                Pen pen = new Pen(Brushes.Black, this.GetPixelByBorderWidth(g, this.m_borderLineWidth));
                // Insets the box by half the pen width so the stroke stays inside it. For example,
                // 5.9 pixels truncates to 5, so each side moves in by 2 through integer division
                // and the size shrinks by 5, while the pen keeps 5.9.
                rectF = new RectangleF((float)(rectF.Left + width / 2), rectF.Top + (float)(width / 2), rectF.Width - (float)width, rectF.Height - (float)width);
                g.DrawEllipse(pen, rectF);
                pen.Dispose();
            }
        }

        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement ele = base.ToXmlElement(xd);
            ele.SetAttribute("type", "EclipseElement");
            return ele;
        }
    }
}
