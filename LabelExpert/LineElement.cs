using System;
using System.Drawing;
using System.Xml;

namespace LabelExpert
{
    /// <summary>
    /// A straight line as long as the element's width and as thick as its border width, turned
    /// about its centre by the rotation. It is resized from its two ends.
    /// </summary>
    [Serializable]
    public class LineElement : BaseElement
    {
        public LineElement()
        {
            m_borderLine = true;
            m_cornerType = numCornerType.TwoCorner;
        }

        public override void OnPaint(Graphics g, PointF location, SizeF size)
        {
            base.OnPaint(g, location, size);
            System.Drawing.Drawing2D.Matrix oldm = g.Transform;
            g.TranslateTransform(location.X + size.Width / 2, location.Y + size.Height / 2);
            g.RotateTransform(m_rotation);
            float thickness = Math.Max(1f, GetPixelByBorderWidth(g, m_borderLineWidth));
            g.FillRectangle(new SolidBrush(m_foreColor), -size.Width / 2, -thickness / 2, size.Width, thickness);
            g.Transform = oldm;
        }

        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement ele = base.ToXmlElement(xd);
            ele.SetAttribute("type", "LineElement");
            return ele;
        }
    }
}
