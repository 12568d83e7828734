/*
 * A single-line text element whose box is derived from the measured text. Setting XScale, YScale
 * or Alignment remeasures the text and makes the box the text size times the scales. ReCalcSize
 * goes the other way: it takes a box size and recomputes the scales to match. OnPaint draws the
 * text centred in the box and stretched by those scales, and the XML methods add the scales and
 * alignment to what the base element writes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace LabelExpert
{
    /// <summary>
    /// Single-line text. The box always fits the text: it is measured again after every change
    /// and then stretched by XScale and YScale (per cent, 100 = unscaled).
    /// </summary>
    [Serializable]
    public class NoWrapTextElement : BaseElement
    {
        public enum UserAlignment
        {
            [Description("左对齐")]
            Left,
            [Description("居中对齐")]
            Center,
            [Description("右对齐")]
            Right
        }

        private float m_xScale = 100;
        private float m_yScale = 100;
        private UserAlignment m_alignment = UserAlignment.Left;

        [DisplayName("水平缩放"), Description("水平缩放比例（百分比）"), Category("文本")]
        public float XScale
        {
            get { return m_xScale; }
            set { m_xScale = value; OnPropertyChanged(); }
        }

        [DisplayName("垂直缩放"), Description("垂直缩放比例（百分比）"), Category("文本")]
        public float YScale
        {
            get { return m_yScale; }
            set { m_yScale = value; OnPropertyChanged(); }
        }

        [DisplayName("水平对齐"), Description("文本改变时保持不动的一边"), Category("对齐方式"), Editor(typeof(EnumTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public UserAlignment Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// The unscaled size of the text in millimetres, measured on the canvas.
        /// </summary>
        private SizeF MeasureText()
        {
            Graphics g = m_canvas.m_graphics;
            // A blank is measured in place of empty text so the size never comes out zero, which
            // CalcScale divides by.
            SizeF px = g.MeasureString(m_display_text.Length > 0 ? m_display_text : " ", m_font);
            return new SizeF(ToMM(g.DpiX, px.Width), ToMM(g.DpiX, px.Height));
        }

        /// <summary>
        /// Sets XScale and YScale so that the text fills the current box.
        /// </summary>
        public void CalcScale()
        {
            if (m_canvas == null)
                return;
            SizeF text = MeasureText();
            // Example: a box 30 mm wide around text measuring 20 mm gives an XScale of 150. The
            // fields are set directly, not through the properties, so OnPropertyChanged does not
            // resize the box from the new scales.
            m_xScale = m_size.Width / text.Width * 100;
            m_yScale = m_size.Height / text.Height * 100;
        }

        public override SizeF ReCalcSize(Graphics g, SizeF size)
        {
            // The size must be stored before CalcScale, which reads it; the box keeps the size it
            // was given and the scales absorb the difference.
            m_size = size;
            CalcScale();
            return size;
        }

        internal override void OnPropertyChanged()
        {
            if (m_canvas != null)
            {
                SizeF text = MeasureText();
                // Example: text measuring 20 by 5 mm with XScale 150 and YScale 100 gives a 30 by
                // 5 mm box. Without a canvas the old size is kept.
                m_size = new SizeF(text.Width * m_xScale / 100, text.Height * m_yScale / 100);
            }
            base.OnPropertyChanged();
        }

        public override void OnPaint(Graphics g, PointF location, SizeF size)
        {
            base.OnPaint(g, location, size);
            System.Drawing.Drawing2D.Matrix oldm = g.Transform;
            // Moving the origin to the box centre before rotating turns the text about that
            // centre; the scale comes last, so it stretches along the rotated axes.
            g.TranslateTransform(location.X + size.Width / 2, location.Y + size.Height / 2);
            g.RotateTransform(m_rotation);
            g.ScaleTransform(m_xScale / 100, m_yScale / 100);
            if (m_borderLine)
            {
                Pen pen = new Pen(m_foreColor, GetPixelByBorderWidth(g, m_borderLineWidth));
                // The box size is divided back by the scales because the ScaleTransform above
                // multiplies it again: a 30 mm box at XScale 150 becomes 20 units, drawn 30 wide.
                float w = size.Width * 100 / m_xScale, h = size.Height * 100 / m_yScale;
                g.DrawRectangle(pen, -w / 2, -h / 2, w, h);
            }
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            g.DrawString(m_display_text, m_font, new SolidBrush(m_foreColor), new PointF(0, 0), format);
            g.Transform = oldm;
        }

        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement ele = base.ToXmlElement(xd);
            ele.SetAttribute("type", "NoWrapTextElement");
            AddChild(xd, ele, "xscale", m_xScale.ToString());
            AddChild(xd, ele, "yscale", m_yScale.ToString());
            AddChild(xd, ele, "user_alignment", ((int)m_alignment).ToString());
            return ele;
        }

        private static void AddChild(XmlDocument xd, XmlElement ele, string name, string text)
        {
            XmlElement child = xd.CreateElement(name);
            child.AppendChild(xd.CreateTextNode(text));
            ele.AppendChild(child);
        }

        public override void FromXmlElement(XmlNode ele)
        {
            base.FromXmlElement(ele);
            // Files without xscale keep the defaults of 100 and Left; when it is there, yscale and
            // user_alignment are read without checks. Fields are set directly, so the box is not
            // remeasured here.
            if (ele.SelectSingleNode("xscale") != null)
            {
                m_xScale = float.Parse(ele.SelectSingleNode("xscale").InnerText);
                m_yScale = float.Parse(ele.SelectSingleNode("yscale").InnerText);
                m_alignment = (UserAlignment)int.Parse(ele.SelectSingleNode("user_alignment").InnerText);
            }
        }
    }
}
