/*
 * Draws an optional bitmap into the element's box, rotated about the box centre. The bitmap is
 * stored in the label XML as a base64 PNG in a child named image, and read back when that child is
 * present.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

namespace LabelExpert
{
    /// <summary>
    /// A picture stretched to the element's box. Nothing is drawn while it has no picture. The
    /// picture is kept in the label XML as base64 PNG.
    /// </summary>
    [Serializable]
    public class ImageElement : BaseElement
    {
        private Bitmap m_image = null;

        [DisplayName("显示图片"), Description("显示的图片"), Category("图片")]
        public Bitmap DisplayImage
        {
            get { return m_image; }
            set { m_image = value; OnPropertyChanged(); }
        }

        public override void OnPaint(Graphics g, PointF location, SizeF size)
        {
            base.OnPaint(g, location, size);
            if (m_image == null)
                return;
            // The transform is saved and restored so the shift and rotation do not carry over to
            // what is painted next.
            System.Drawing.Drawing2D.Matrix oldm = g.Transform;
            // Moving the origin to the box centre makes the rotation turn about the centre. The
            // picture is then drawn around that origin.
            g.TranslateTransform(location.X + size.Width / 2, location.Y + size.Height / 2);
            g.RotateTransform(m_rotation);
            g.DrawImage(m_image, new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height));
            g.Transform = oldm;
        }

        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement ele = base.ToXmlElement(xd);
            ele.SetAttribute("type", "ImageElement");
            if (m_image != null)
            {
                MemoryStream ms = new MemoryStream();
                m_image.Save(ms, ImageFormat.Png);
                XmlElement image = xd.CreateElement("image");
                image.AppendChild(xd.CreateTextNode(Convert.ToBase64String(ms.ToArray())));
                ele.AppendChild(image);
            }
            return ele;
        }

        public override void FromXmlElement(XmlNode ele)
        {
            base.FromXmlElement(ele);
            XmlNode image = ele.SelectSingleNode("image");
            if (image != null)
            {
                // GDI+ needs the stream open for the bitmap's lifetime, so it is not disposed.
                // Without an image node, m_image keeps its current value. This path does not call
                // OnPropertyChanged.
                m_image = new Bitmap(new MemoryStream(Convert.FromBase64String(image.InnerText)));
            }
        }
    }
}
