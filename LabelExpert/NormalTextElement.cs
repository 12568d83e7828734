/*
 * Draws an element's text inside its box, with an optional border, and adds horizontal and
 * vertical text alignment settings that are saved to and read back from XML. OnPaint moves the
 * drawing origin to the box centre and rotates by the element's rotation, then restores the
 * previous transform at the end. ToXmlElement and FromXmlElement extend the base element's XML
 * with two child nodes that hold the alignments as the integer values of StringAlignment.
 */
using System;
using System.Drawing;
using System.Xml;
using System.ComponentModel;

namespace LabelExpert
{
    [Serializable]
    public class NormalTextElement:BaseElement
    {
        /// <summary>
        /// Both alignments default to Center, so a new element draws its text in the middle of its
        /// box.
        /// </summary>
        private StringAlignment m_lineAlignment = StringAlignment.Center;

        /// <summary>
        /// 垂直对齐取值
        /// </summary>
        [DisplayName("垂直对齐")]
        [Description("垂直对齐方式")]
        [Category("对齐方式")]
        public StringAlignment LineAlignment
        {
            get { return m_lineAlignment; }
            set 
            {
                m_lineAlignment = value;
                // Listeners are notified only after the field holds the new value.
                OnPropertyChanged();
            }
        }


        private StringAlignment m_alignment = StringAlignment.Center;

        /// <summary>
        /// 水平对齐取值
        /// </summary>
        [Description("水平对齐方式")]
        [Category("对齐方式")]
        [DisplayName("水平对齐")]
        public StringAlignment Alignment
        {
            get { return m_alignment; }
            set 
            {
                m_alignment = value;
                OnPropertyChanged();
            }

        }

        public override void OnPaint(Graphics g, PointF location, SizeF size)
        {
            base.OnPaint(g, location, size);
            
            // The transform is saved so the translate and rotate below can be undone; if it were
            // not restored, later drawing on g would stay offset and rotated.
            System.Drawing.Drawing2D.Matrix oldm = g.Transform;

            // The rectangle is centred on the origin: a 100x40 size gives (-50,-20,100,40), and
            // after translating by location plus (50,20) it covers the element's box while
            // rotation turns it about the box centre.
            RectangleF rect = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
            g.TranslateTransform(location.X + size.Width / 2, location.Y + size.Height / 2);
            // RotateTransform takes degrees, so m_rotation is applied as an angle in degrees.
            g.RotateTransform(this.m_rotation);

            if (m_borderLine)
            {
                float bw = GetPixelByBorderWidth(g, m_borderLineWidth);
                // The pen width is converted through GetPixelByBorderWidth for this Graphics
                // instead of using the stored width directly.
                Pen pen = new Pen(m_foreColor,GetPixelByBorderWidth(g,m_borderLineWidth));
                rect = new RectangleF(rect.Left, 
                    rect.Top,
                    rect.Width ,
                    rect.Height);
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                pen.Dispose();
            }
            if (m_text.Length > 0)
            {
                StringFormat format = new StringFormat();
                format.LineAlignment = m_lineAlignment;
                format.Alignment = m_alignment;
                // A separate Font is built from m_font's name, size, style, unit and charset and
                // is disposed right after drawing.
                Font n = new Font(m_font.Name, m_font.Size, m_font.Style, m_font.Unit, m_font.GdiCharSet);
                SolidBrush brush = new SolidBrush(m_foreColor);
                // Text is wrapped and placed inside rect by the format, so Center on both axes
                // puts it at the box centre.
                g.DrawString(m_text, n, brush,rect, format);
                brush.Dispose();
                n.Dispose();
                format.Dispose();
            }

            g.Transform = oldm;
            oldm.Dispose();
        }

        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement ele = base.ToXmlElement(xd);
            // SetAttribute replaces any type value that the base wrote, so the saved node names
            // this class.
            ele.SetAttribute("type", "NormalTextElement");

            XmlElement el1 = xd.CreateElement("alignment");
            // The enum is written as its integer, for example Near as 0, Center as 1 and Far as 2.
            XmlText et = xd.CreateTextNode(((int)m_alignment).ToString());
            el1.AppendChild(et);
            ele.AppendChild(el1);

            el1 = xd.CreateElement("line_alignment");
            et = xd.CreateTextNode(((int)m_lineAlignment).ToString());
            el1.AppendChild(et);
            ele.AppendChild(el1);
            return ele;
        }

        public override void FromXmlElement(XmlNode ele)
        {
            base.FromXmlElement(ele); 
            // Both alignments are read only when a line_alignment node exists; otherwise the
            // fields keep their current values.
            if (ele.SelectSingleNode("line_alignment") != null)
            {
                this.m_alignment = (StringAlignment)int.Parse(ele.SelectSingleNode("alignment").InnerText);
                this.m_lineAlignment = (StringAlignment)int.Parse(ele.SelectSingleNode("line_alignment").InnerText);

            }
            
        }
    }
}
