/*
 * Holds the state and behaviour that label elements derive from: millimetre position and size,
 * rotation in degrees, border, font, colours, and a text value that comes from a sequence ruler
 * and is shown through a character template. Most editing setters write their field and then call
 * OnPropertyChanged. Once the element sits on a canvas, that call resizes barcodes, records an
 * undo step, repaints and raises the selection event. Painting starts in OnPaint, which rebuilds
 * the hit-test outline with CalcPath and fills the background; OnPaintAtResolution wraps it with a
 * font scaled to the device. FromXmlElement and ToXmlElement read and write the same set of child
 * nodes.
 */
namespace LabelExpert
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    [Serializable]
    public class BaseElement
    {
        /// <summary>
        /// Outline of the element in drawing units, rebuilt by CalcPath on every OnPaint; it is
        /// excluded from serialization and recreated at the next paint.
        /// </summary>
        [NonSerialized]
        protected GraphicsPath m_pixelPath;
        [Description("字体颜色"), Browsable(true), DisplayName("字体颜色"), Category("文本")]
        public System.Drawing.Color ForeColor
        {
            get
            {
                return this.m_foreColor;
            }
            set
            {
                this.m_foreColor = value;
            }
        }

        [DisplayName("背景颜色"), Description("背景颜色"), Category("文本"), Browsable(true)]
        public System.Drawing.Color BackgroundColor
        {
            get
            {
                return this.m_backgroundColor;
            }
            set
            {
                this.m_backgroundColor = value;
            }
        }

        /// <summary>
        /// Read-only name shown in the property grid, fixed once by the constructor from the
        /// runtime type.
        /// </summary>
        [Browsable(true), DisplayName("类型"), Category("文本"), Description("类型")]
        public string ElementType
        {
            get
            {
                return this.m_elementType;
            }
        }

        /// <summary>
        /// Size and location are in millimetres, as the Left, Top, Width and Height descriptions
        /// state; ToPixel converts them for drawing.
        /// </summary>
        protected SizeF m_size = new SizeF(50f, 50f);
        protected PointF m_location = new PointF(0f, 0f);
        /// <summary>
        /// m_text is the raw value taken from the ruler, and m_display_text is that value after
        /// FormatDisplayText has applied m_format_string.
        /// </summary>
        public string m_text = "";
        protected string m_format_string = "";
        public string m_display_text = "";
        protected Font m_font = new Font("Arial", 9f);
        protected bool m_borderLine = false;
        protected float m_borderLineWidth = 1f;
        protected numCornerType m_cornerType = numCornerType.defaultCorner;
        /// <summary>
        /// Rotation in degrees; CalcPath applies it about the centre of the element box.
        /// </summary>
        internal int m_rotation = 0;
        protected bool m_visible = true;
        protected bool m_locked = false;
        protected string m_name = "";
        protected string m_description = "";
        protected string m_column_name = "";
        /// <summary>
        /// Supplies the text values; the constructor gives it one fixed-value sequence.
        /// </summary>
        public SequenceRuler m_sr = new SequenceRuler();
        protected string m_elementType = "";
        protected System.Drawing.Color m_foreColor = System.Drawing.Color.Black;
        protected System.Drawing.Color m_backgroundColor = System.Drawing.Color.White;
        internal bool m_editing = false;
        /// <summary>
        /// Canvas the element is placed on. It stays null until set through Container, and while it
        /// is null, property changes leave every canvas alone.
        /// </summary>
        [NonSerialized]
        protected Canvas m_canvas = null;

        /// <summary>
        /// Each new element gets a fixed-value sequence numbered from the static
        /// XLFunctions.m_share_sn counter, which is then incremented, so each element created in
        /// the process gets its own number and name. Text and display text are taken from that
        /// sequence before any subclass constructor body runs.
        /// </summary>
        public BaseElement()
        {
            Sequence s = new Sequence(this, "12345678", Sequence.DataSourceType.FixedValue, "0123456789", true, 1, 1, false, "10000000", "00000001", "", false, 1, "day", "", "");
            s.SequenceNumber = XLFunctions.m_share_sn;
            s.SequenceName = "共享变量" + XLFunctions.m_share_sn;
            XLFunctions.m_share_sn++;
            m_sr.AddSequence(s);


            m_text = m_sr.CurrentValue;
            m_display_text = this.FormatDisplayText(m_text, m_format_string);

            // Known type names map to display names. Any other name longer than seven characters
            // loses its last seven, the length of "Element", so Barcode1DElement becomes
            // Barcode1D; a name of seven characters or fewer is kept whole.
            switch (this.GetType().Name)
            {
                case "NoWrapTextElement":
                    m_elementType = "单行文本";
                    break;
                case "NormalTextElement":
                    m_elementType = "多行文本";
                    break;
                case "EclipseElement":
                    m_elementType = "椭圆";
                    break;
                case "ImageElement":
                    m_elementType = "图片";
                    break;
                case "LineElement":
                    m_elementType = "直线";
                    break;
                case "RectangleElement":
                    m_elementType = "矩形";
                    break;
                default:
                    m_elementType = this.GetType().Name;
                    if (m_elementType.Length > 7)
                        m_elementType = m_elementType.Substring(0, m_elementType.Length - 7);
                    break;
            }
        }

        /// <summary>
        /// Read-only text form of the ruler. The grid edits it through ButtonTypeEditor, and
        /// ToXmlElement stores the same string under ruler.
        /// </summary>
        [Description("序号规则"), Editor(typeof(ButtonTypeEditor), typeof(UITypeEditor)), Category("文本"), Bindable(true), DisplayName("序号规则")]
        public string SNRule
        {
            get
            {
                return m_sr.ToString();
            }
        }

        [Browsable(false)]
        public Canvas Container
        {
            get
            {
                return this.m_canvas;
            }

            set
            {
                m_canvas = value;
            }
        }

        [Browsable(false)]
        public numCornerType CornerType
        {
            get
            {
                return this.m_cornerType;
            }
        }

        /// <summary>
        /// Any integer is stored as given, so 450 or -90 are kept and the modulo checks in the Text
        /// setter deal with them.
        /// </summary>
        [Description("旋转角度"), Category("边框"), DisplayName("旋转角度"), Browsable(true)]
        public virtual int Rotation
        {
            get
            {
                return this.m_rotation;
            }
            set
            {
                m_rotation = value;
                this.OnPropertyChanged();
            }
        }

        [Category("边框"), Browsable(false), DisplayName("是否显示边框"), Description("是否显示边框")]
        public bool BorderLine
        {
            get
            {
                return this.m_borderLine;
            }
            set
            {
                this.m_borderLine = value;
            }
        }

        [DisplayName("边框宽度"), Description("边框宽度"), Category("边框"), Browsable(false)]
        public virtual float BorderLineWidth
        {
            get
            {
                return this.m_borderLineWidth;
            }
            set
            {
                this.m_borderLineWidth = value;
            }
        }

        [Browsable(false)]
        public SizeF Size
        {
            get
            {
                return this.m_size;
            }
            set
            {
                this.m_size = value;
            }
        }

        [Browsable(false)]
        public PointF Location
        {
            get
            {
                return this.m_location;
            }
            set
            {
                this.m_location = value;
            }
        }

        [Browsable(false)]
        public GraphicsPath PixelPath
        {
            get
            {
                return this.m_pixelPath;
            }
        }

        [Category("文本"), DisplayName("名称"), Description("名称")]
        public virtual string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                this.m_name = value;
            }
        }

        [DisplayName("描述"), Description("描述"), Category("文本")]
        public virtual string Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                this.m_description = value;
            }
        }

        [Description("显示文本"), Editor(typeof(PropertyGridRichText), typeof(UITypeEditor)), Category("文本"), DisplayName("显示文本"), Browsable(true)]
        public virtual string Text
        {
            get
            {
                return this.m_text;
            }
            set
            {
                // Named elements cap their text at 200 bytes in GBK. A longer value shows a
                // message and is dropped, leaving text and ruler unchanged; for example, 101
                // Chinese characters take 202 bytes and are refused.
                if (this.m_name.Length > 0)
                    if (Encoding.GetEncoding("GBK").GetBytes(value).Length > 200)
                    {
                        XLFunctions.ShowMessage("带名称的元素文本长度不能超过200字节。");
                        return;
                    }
                string oldText = m_text;
                // The ruler may not take the value as given. Only when its CurrentValue then
                // equals value are the text, display text and position updated.
                m_sr.CurrentValue = value;
                if (m_sr.CurrentValue.Equals(value))
                {
                    m_text = value;
                    m_display_text = this.FormatDisplayText(m_sr.CurrentText, m_format_string);
                    // For right-aligned single-line text, OnPropertyChanged may change the width,
                    // so X moves by the width change to keep the right edge fixed. For example, X
                    // 10 and width 20 growing to 30 give X 0, and the right edge stays at 30.
                    if (this is NoWrapTextElement)
                    {
                        NoWrapTextElement nwte = (NoWrapTextElement)this;
                        if (nwte.Alignment == NoWrapTextElement.UserAlignment.Right)
                        {
                            float oldWidth = this.Size.Width;
                            this.OnPropertyChanged();

                            float w = this.Size.Width;
                            this.Location = new PointF(this.Location.X - w + oldWidth, this.Location.Y);
                        }
                    }

                    // 旋转
                    // Only runs on a canvas and only when the angle is not a multiple of 360. It
                    // rotates the box centre about the location, then rotates back by the opposite
                    // angle from a corner offset that depends on the quarter turn. This moves
                    // Location so a rotated element stays in place after its text changes.
                    if (m_canvas != null && m_rotation % 360 != 0)
                    {
                        float angle = m_rotation;
                        PointF pointF = Rotate(new PointF(this.Location.X + this.Width / 2f, this.Location.Y + this.Height / 2f), this.Location, angle);
                        // C# % keeps the sign of the dividend, so -180 and 180 both mean a half
                        // turn, and -270 and 90 the same quarter turn. Every other angle,
                        // including 270 and -90, takes the last branch.
                        if (angle % 360f == -180f || angle % 360f == 180f)
                        {
                            pointF = Rotate(new PointF(pointF.X - this.Width / 2f, pointF.Y - this.Height / 2f), pointF, -angle);
                        }
                        else if (angle % 360f == -270f || angle % 360f == 90f)
                        {
                            pointF = Rotate(new PointF(pointF.X - this.Height / 2f, pointF.Y + this.Width / 2f), pointF, -angle);
                        }
                        else
                        {
                            pointF = Rotate(new PointF(pointF.X + this.Height / 2f, pointF.Y - this.Width / 2f), pointF, -angle);
                        }
                        this.Location = pointF;
                    }
                }
            }
        }

        [DisplayName("显示格式(字符模板)"), Category("文本"), Description("文本显示格式，格式示例：(???) ??-???，\n显示效果：(123) 45-678"), Browsable(true)]
        public virtual string FormatString
        {
            get
            {
                return this.m_format_string;
            }
            set
            {
                // A full-width question mark typed in the grid is turned into "?", the only
                // character FormatDisplayText treats as a placeholder.
                this.m_format_string = value.Replace("？", "?");
                this.m_display_text = this.FormatDisplayText(m_text, m_format_string);
                this.OnPropertyChanged();
            }
        }

        [Description("文本显示字体"), DisplayName("字体"), Category("文本")]
        public virtual Font Font
        {
            get
            {
                return this.m_font;
            }
            set
            {
                this.m_font = value;
                this.OnPropertyChanged();
            }
        }

        [Description("字体大小"), Category("文本"), DisplayName("字体大小")]
        public virtual float FontSize
        {
            get
            {
                return this.m_font.Size;
            }
            set
            {
                // Font is immutable, so a new one is built with the same family and style at the
                // new size.
                this.m_font = new Font(this.m_font.FontFamily, value, this.m_font.Style);
                this.OnPropertyChanged();
            }
        }

        [Description("左边距（单位：毫米）"), DisplayName("左边距"), Category("位置大小")]
        public virtual float Left
        {
            get
            {
                // Rounded to one decimal for display only; the setter stores the exact value, and
                // the field keeps full precision.
                return (float)Math.Round(this.m_location.X, 1);
            }
            set
            {
                this.m_location.X = value;
                this.OnPropertyChanged();
            }
        }

        [Category("位置大小"), DisplayName("顶边距"), Description("顶边距（单位：毫米）")]
        public virtual float Top
        {
            get
            {
                return (float)Math.Round(this.m_location.Y, 1);
            }
            set
            {
                this.m_location.Y = value;
                this.OnPropertyChanged();
            }
        }

        [Description("宽度（单位：毫米）"), DisplayName("宽度"), Category("位置大小")]
        public virtual float Width
        {
            get
            {
                // Rounded to two decimals for the grid, while m_size keeps full precision.
                return (float)Math.Round(this.m_size.Width, 2);
            }
            set
            {
                this.m_size.Width = value;
                // QR and Data Matrix codes are kept square, so setting either side sets both.
                if (this is QRCodeElement || this is DataMatrixElement)
                {
                    this.m_size.Height = value;
                }
                this.OnPropertyChanged();
            }
        }

        [Description("高度（单位：毫米）"), Category("位置大小"), DisplayName("高度")]
        public virtual float Height
        {
            get
            {
                return (float)Math.Round(this.m_size.Height, 2);
            }
            set
            {
                this.m_size.Height = value;
                if (this is QRCodeElement || this is DataMatrixElement)
                {
                    this.m_size.Width = value;
                }
                this.OnPropertyChanged();
            }
        }

        [DisplayName("锁定位置"), Description("是否需要锁定元素的位置"), Category("参数")]
        public virtual bool Locked
        {
            get
            {
                return this.m_locked;
            }
            set
            {
                this.m_locked = value;
                this.OnPropertyChanged();
            }
        }

        [Description("是否需要打印的元素"), Category("参数"), DisplayName("打印元素")]
        public virtual bool Visible
        {
            get
            {
                return this.m_visible;
            }
            set
            {
                this.m_visible = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns the ruler's own list, not a copy made here.
        /// </summary>
        public List<Sequence> allSequences
        {
            get
            {
                return m_sr.ListSN;
            }
        }

        /// <summary>
        /// Walks the template, putting the next character of strText at each "?" and copying every
        /// other character as it is. A "?" with no text left is dropped, and any text left after
        /// the template is appended. For example, "??-??" with "123456" gives "12-3456", and with
        /// "12" gives "12-". An empty template returns the text unchanged.
        /// </summary>
        public virtual string FormatDisplayText(string strText, string strFormat)
        {
            int textIndex = 0;
            string display_text = "";
            string cur_ch = "";
            if (strFormat.Length == 0)
                return strText;
            try
            {
                for (int i = 0; i < strFormat.Length; i++)
                {
                    cur_ch = strFormat.Substring(i, 1);
                    if (cur_ch.Equals("?"))
                    {
                        if (textIndex > strText.Length - 1)
                            continue;
                        display_text += strText.Substring(textIndex++, 1);
                    }
                    else
                        display_text += cur_ch;
                }

                if (textIndex < strText.Length)
                    display_text += strText.Substring(textIndex);
            }
            catch (Exception e)
            {
                // On an exception the message is shown and whatever was built so far is returned.
                XLFunctions.ShowMessage(e.Message);
            }
            return display_text;
        }

        /// <summary>
        /// Moves point into center's frame, rotates it with a GDI+ matrix and moves it back. With y
        /// pointing down the turn is clockwise on screen: center (0,0), point (1,0) and 90 degrees
        /// give (0,1).
        /// </summary>
        protected PointF Rotate(PointF center, PointF point, float angleInDegree)
        {
            Matrix matrix = new Matrix();
            matrix.Rotate(angleInDegree);
            PointF[] points = new PointF[] { new PointF(point.X - center.X, point.Y - center.Y) };
            matrix.TransformPoints(points);
            matrix.Dispose();
            return new PointF(center.X + points[0].X, center.Y + points[0].Y);
        }

        /// <summary>
        /// Builds m_pixelPath in the same units as location and size, turned by m_rotation about
        /// the centre of the box.
        /// </summary>
        protected void CalcPath(PointF location, SizeF size, float borderWidth)
        {
            PointF[] fs = new PointF[4];
            // A line can have zero width or height, so its box grows by one unit up and left and
            // by one unit in size, giving the path some area.
            if (this is LineElement)
            {
                location.Y -= 1f;
                size.Height += 1f;
                location.X -= 1f;
                size.Width += 1f;
            }

            float marginPix = 2f;
            PointF centerPointF = new PointF(location.X + size.Width / 2f, location.Y + size.Height / 2f);
            // Rectangles get a ten-point outline. Points 0 to 3 run round the outside, padded by
            // half the border width plus marginPix; points 4 to 9 then step in and run round the
            // inside, so the path covers the border band rather than the whole interior.
            if (this is RectangleElement)
            {
                fs = new PointF[10];
                float marginLine = borderWidth / 2f;
                fs[0] = Rotate(centerPointF, new PointF(location.X - marginLine - marginPix, location.Y - marginLine - marginPix), m_rotation);
                fs[1] = Rotate(centerPointF, new PointF(location.X + size.Width + marginLine + marginPix, location.Y - marginLine - marginPix), m_rotation);
                fs[2] = Rotate(centerPointF, new PointF(location.X + size.Width + marginLine + marginPix, location.Y + size.Height + marginLine + marginPix), m_rotation);
                fs[3] = Rotate(centerPointF, new PointF(location.X - marginLine - marginPix, location.Y + size.Height + marginLine + marginPix), m_rotation);
                fs[4] = Rotate(centerPointF, new PointF(location.X - marginLine - marginPix, location.Y + marginLine + 1f), m_rotation);
                fs[5] = Rotate(centerPointF, new PointF(location.X + marginLine + marginPix, location.Y + marginLine + 1f), m_rotation);
                fs[6] = Rotate(centerPointF, new PointF(location.X + marginLine + marginPix, location.Y + size.Height - marginLine - marginPix), m_rotation);
                fs[7] = Rotate(centerPointF, new PointF(location.X + size.Width - marginLine - marginPix, location.Y + size.Height - marginLine - marginPix), m_rotation);
                fs[8] = Rotate(centerPointF, new PointF(location.X + size.Width - marginLine - marginPix, location.Y + marginLine + marginPix), m_rotation);
                fs[9] = Rotate(centerPointF, new PointF(location.X - marginLine - marginPix, location.Y + marginLine + marginPix), m_rotation);
            }
            else
            {
                fs[0] = Rotate(centerPointF, location, m_rotation);
                fs[1] = Rotate(centerPointF, new PointF(location.X + size.Width, location.Y), m_rotation);
                fs[2] = Rotate(centerPointF, new PointF(location.X + size.Width, location.Y + size.Height), m_rotation);
                fs[3] = Rotate(centerPointF, new PointF(location.X, location.Y + size.Height), m_rotation);
            }
            // The previous path is disposed before it is replaced, because every paint builds a
            // new one.
            if (m_pixelPath != null) m_pixelPath.Dispose();
            m_pixelPath = new GraphicsPath();
            m_pixelPath.AddLines(fs);
        }

        /// <summary>
        /// Does nothing until the element is on a canvas. After that, each call runs AddUndo once,
        /// repaints the canvas and raises its selection event.
        /// </summary>
        internal virtual void OnPropertyChanged()
        {
            if (m_canvas != null)
            {
                if (this is Barcode1DElement)
                {
                    Barcode1DElement barcodeElement = (Barcode1DElement)this;
                    // Barcodes are auto-sized in pixels at the canvas's horizontal DPI, and the
                    // result is converted back to millimetres. 2D codes take both sides, while 1D
                    // codes take only the width and keep their set height. Both axes use DpiX.
                    SizeF bSize = barcodeElement.DoAutoSize(m_canvas.m_graphics, new SizeF(this.ToPixel(m_canvas.m_graphics.DpiX, m_size.Width), this.ToPixel(m_canvas.m_graphics.DpiX, m_size.Height)));
                    if (this is Barcode2DElement)
                        m_size = new SizeF(ToMM(m_canvas.m_graphics.DpiX, bSize.Width), ToMM(m_canvas.m_graphics.DpiX, bSize.Height));
                    else
                        m_size = new SizeF(ToMM(m_canvas.m_graphics.DpiX, bSize.Width), m_size.Height);
                }

                m_canvas.AddUndo();
                m_canvas.Invalidate();
                m_canvas.RaiseElementSelectionEvent();
            }
        }

        /// <summary>
        /// Converts the border width from millimetres to device pixels, rebuilds the hit outline
        /// and fills the background. White counts as no background and is not filled.
        /// EclipseElement calls this first and then draws its shape.
        /// </summary>
        public virtual void OnPaint(Graphics g, PointF location, SizeF size)
        {
            float borderWidth = 0f;
            if (this.BorderLine == true)
            {
                borderWidth = this.ToPixel(g.DpiX, m_borderLineWidth);
            }

            CalcPath(location, size, borderWidth);
            if (m_backgroundColor != Color.White)
            {
                SolidBrush brush = new SolidBrush(m_backgroundColor);
                g.FillRectangle(brush, new RectangleF(location, size));
                brush.Dispose();
            }
        }

        /// <summary>
        /// The font in world units of its size at that resolution. GDI+ and libgdiplus both draw
        /// it at that many device pixels where a world unit is one device pixel; libgdiplus
        /// sizes a font in points at 96 dpi whatever the device.
        /// </summary>
        internal static Font FontAt(Font font, float dpi)
        {
            // For example, a 9 pt font at 300 dpi becomes 37.5 world units.
            return new Font(font.FontFamily, font.SizeInPoints * dpi / 72, font.Style, GraphicsUnit.World);
        }

        /// <summary>
        /// Paints on a printer page or a bitmap at the label's resolution, one world unit a
        /// device pixel, with the font at that resolution.
        /// </summary>
        internal void OnPaintAtResolution(Graphics g, PointF location, SizeF size)
        {
            // m_font is swapped for the scaled font only for the OnPaint call, so painting code
            // that reads m_font gets the scaled size. The original is then restored, so editing
            // and ToXmlElement see the unscaled font.
            Font font = m_font;
            m_font = FontAt(font, g.DpiY);
            OnPaint(g, location, size);
            m_font = font;
        }


        /// <summary>
        /// Advances the ruler and assigns through Text, so the GBK length check and the
        /// right-aligned or rotated repositioning apply to the new value too. The display text is
        /// then rebuilt from CurrentText.
        /// </summary>
        public void ToNextValue()
        {
            Text = m_sr.NextValue;
            m_display_text = this.FormatDisplayText(m_sr.CurrentText, m_format_string);
        }

        /// <summary>
        /// Replaces the ruler with one built from the rule string under the current name, takes its
        /// current value as text and notifies the canvas. The Text setter is bypassed, so no length
        /// check or repositioning happens here.
        /// </summary>
        public void SetSNRuler(string value)
        {
            m_sr = new SequenceRuler(this, m_name, value);
            m_text = m_sr.CurrentValue;
            m_display_text = this.FormatDisplayText(this.m_text, this.m_format_string);
            this.OnPropertyChanged();
        }

        protected SizeF convertSize(float dpi, SizeF size)
        {
            return new SizeF(ToPixel(dpi, size.Width), ToPixel(dpi, size.Height));
        }

        /// <summary>
        /// Millimetres to pixels at 25.4 mm per inch; 10 mm at 300 dpi is about 118.1 pixels. ToMM
        /// below is its inverse.
        /// </summary>
        protected float ToPixel(float dpi, float mm)
        {
            return dpi * mm / 25.4f;
        }

        protected float ToMM(float dpi, float pixel)
        {
            return pixel / dpi * 25.4f;
        }

        /// <summary>
        /// Reads the child nodes that ToXmlElement writes. Every node except formatString must be
        /// present, because SelectSingleNode returns null for a missing one and the InnerText
        /// access then throws. Numbers are parsed with the current culture, the same culture
        /// ToString uses when saving.
        /// </summary>
        public virtual void FromXmlElement(XmlNode ele)
        {
            m_name = ele.SelectSingleNode("name").InnerText;
            // The ruler is built before Text is set, because the Text setter writes into m_sr.
            m_sr = new SequenceRuler(this, m_name, ele.SelectSingleNode("ruler").InnerXml);
            m_size = new SizeF(float.Parse(ele.SelectSingleNode("width").InnerText), float.Parse(ele.SelectSingleNode("height").InnerText));
            m_location = new PointF(float.Parse(ele.SelectSingleNode("left").InnerText), float.Parse(ele.SelectSingleNode("top").InnerText));
            // Booleans are matched against "True", the text that bool.ToString writes.
            m_locked = ele.SelectSingleNode("locked").InnerText.Equals("True");
            m_visible = ele.SelectSingleNode("visible").InnerText.Equals("True");
            m_rotation = int.Parse(ele.SelectSingleNode("rotation").InnerText);
            m_borderLine = bool.Parse(ele.SelectSingleNode("borderstyle").InnerText);
            m_borderLineWidth = float.Parse(ele.SelectSingleNode("borderwidth").InnerText);
            // formatString is optional; when it is absent, the format string already held is kept.
            if (ele.SelectSingleNode("formatString") != null)
            {
                m_format_string = ele.SelectSingleNode("formatString").InnerText ?? "";
            }
            // Set through the property so that the GBK check and the ruler update run. The display
            // text is recomputed right afterwards from the ruler's CurrentText.
            this.Text = ele.SelectSingleNode("text").InnerText;

            m_display_text = this.FormatDisplayText(this.m_sr.CurrentText, this.m_format_string);

            XmlNode fontNode = ele.SelectSingleNode("font");
            FontStyle fontStyle = FontStyle.Regular;
            if (fontNode.SelectSingleNode("bold").InnerText.Equals("True"))
            {
                fontStyle |= FontStyle.Bold;
            }
            if (fontNode.SelectSingleNode("italic").InnerText.Equals("True"))
            {
                fontStyle |= FontStyle.Italic;
            }
            if (fontNode.SelectSingleNode("strikeout").InnerText.Equals("True"))
            {
                fontStyle |= FontStyle.Strikeout;
            }
            if (fontNode.SelectSingleNode("underline").InnerText.Equals("True"))
            {
                fontStyle |= FontStyle.Underline;
            }
            // This Font constructor takes the size in points.
            Font font = new Font(fontNode.SelectSingleNode("name").InnerText, float.Parse(fontNode.SelectSingleNode("size").InnerText), fontStyle);
            this.m_font = font;
            this.m_description = ele.SelectSingleNode("description").InnerText;
            // A bordered line stored as a thin box becomes a horizontal line whose height is the
            // border width. A vertical one, with width below 0.1, becomes a horizontal line as
            // long as the old height and rotated 90 degrees, shifted by half that length so it
            // lands where the vertical line was. For example, a line at (10,0) with height 20
            // becomes location (0,10), width 20 and rotation 90. Location and Width both read the
            // old Height, so these steps must run in this order.
            if (m_borderLine)
            {
                if (this is LineElement)
                {
                    if (Height < 0.1)
                    {
                        Height = this.m_borderLineWidth;
                    }
                    else if (this.Width < 0.1)
                    {
                        Location = new PointF(Location.X - Height / 2, Location.Y + Height / 2);
                        Width = Height;
                        Height = this.m_borderLineWidth;
                        Rotation = 90;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the element as a control node whose children match what FromXmlElement reads;
        /// scaleX and scaleY are always written as 1. EclipseElement calls this and adds a type
        /// attribute.
        /// </summary>
        public virtual XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement configs = xd.CreateElement("control");

            XmlElement config = xd.CreateElement("name");
            XmlText xt = xd.CreateTextNode(m_name.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("left");
            xt = xd.CreateTextNode(m_location.X.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("top");
            xt = xd.CreateTextNode(m_location.Y.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("width");
            xt = xd.CreateTextNode(m_size.Width.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("height");
            xt = xd.CreateTextNode(m_size.Height.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("borderstyle");
            xt = xd.CreateTextNode(m_borderLine.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("borderwidth");
            xt = xd.CreateTextNode(m_borderLineWidth.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("locked");
            xt = xd.CreateTextNode(m_locked.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("scaleX");
            xt = xd.CreateTextNode("1");
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("scaleY");
            xt = xd.CreateTextNode("1");
            config.AppendChild(xt);
            configs.AppendChild(config);

            XmlNode fontConfig = xd.CreateElement("font");

            config = xd.CreateElement("name");
            xt = xd.CreateTextNode(m_font.Name);
            config.AppendChild(xt);
            fontConfig.AppendChild(config);

            config = xd.CreateElement("size");
            xt = xd.CreateTextNode(m_font.Size.ToString());
            config.AppendChild(xt);
            fontConfig.AppendChild(config);

            config = xd.CreateElement("bold");
            xt = xd.CreateTextNode(m_font.Bold.ToString());
            config.AppendChild(xt);
            fontConfig.AppendChild(config);

            config = xd.CreateElement("italic");
            xt = xd.CreateTextNode(m_font.Italic.ToString());
            config.AppendChild(xt);
            fontConfig.AppendChild(config);

            config = xd.CreateElement("strikeout");
            xt = xd.CreateTextNode(m_font.Strikeout.ToString());
            config.AppendChild(xt);
            fontConfig.AppendChild(config);

            config = xd.CreateElement("underline");
            xt = xd.CreateTextNode(m_font.Underline.ToString());
            config.AppendChild(xt);
            fontConfig.AppendChild(config);

            configs.AppendChild(fontConfig);
            config = xd.CreateElement("rotation");
            xt = xd.CreateTextNode(m_rotation.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("text");
            xt = xd.CreateTextNode(m_text.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("formatString");
            xt = xd.CreateTextNode(m_format_string.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("visible");
            xt = xd.CreateTextNode(m_visible.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("description");
            xt = xd.CreateTextNode(m_description.ToString());
            config.AppendChild(xt);
            configs.AppendChild(config);

            config = xd.CreateElement("ruler");
            // The ruler string is inserted as markup rather than text, and FromXmlElement reads it
            // back through InnerXml.
            config.InnerXml = m_sr.ToString();
            configs.AppendChild(config);

            return configs;
        }

        /// <summary>
        /// Converts a border width in millimetres to device pixels at the graphics' horizontal DPI.
        /// </summary>
        internal float GetPixelByBorderWidth(Graphics g, float borderWidth)
        {
            float borderLineWidth = ToPixel(g.DpiX, borderWidth);
            return borderLineWidth;
        }

        /// <summary>
        /// Raises a width below 1 to 1, or else a height below 1 to 1, and returns any other size
        /// unchanged.
        /// </summary>
        public virtual SizeF CalcMinSize(Graphics g, SizeF size)
        {
            if (size.Width < 1f)
                return new SizeF(1f, size.Height);
            else if (size.Height < 1f)
                return new SizeF(size.Width, 1f);

            return size;
        }

        /// <summary>
        /// Base version returns the size unchanged; it is virtual so other element types can adjust
        /// it.
        /// </summary>
        public virtual SizeF ReCalcSize(Graphics g, SizeF size)
        {
            return size;
        }

        public enum numCornerType
        {
            defaultCorner,
            FourCorner,
            TwoCorner
        }
    }
}
