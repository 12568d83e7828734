/*
 * Base class for one-dimensional barcode label elements: it sizes, paints and saves a bar pattern
 * that the virtual Encode returns as a string of '1' (bar) and '0' (space) modules, and here
 * Encode returns an empty string. The sizing methods (SetRateHeight, DoAutoSize, CalcMinSize) call
 * Encode and derive m_rate, the width of one module in printer dots at m_dpi, together with the
 * element size and m_barHeight in millimetres. OnPaint reads m_rate and m_dpi to draw the bars
 * into a bitmap at printer resolution, then draws that bitmap and the text onto the device,
 * rotated about the element centre. The 13-digit layout gets its own widths, guard bars and split
 * text throughout. ToXmlElement and FromXmlElement save and restore the shared fields, and
 * FromXmlElement needs several child nodes to be present.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace LabelExpert
{
    /// <summary>
    /// 一维条码元素
    /// </summary>
    [Serializable]
    public class Barcode1DElement : BaseElement
    {
        /// <summary>
        /// 一维条码文本左边距
        /// </summary>
        [DisplayName("文本左边距"), Category("条码参数"), Description("文本左边距（毫米）"), Browsable(true)]
        public float TextLeftMargin
        {
            get { return m_textLeftMargin; }
            // The value is in millimetres; OnPaint converts it with ToPixel and uses it only when
            // TextAlign is Custom.
            set { m_textLeftMargin = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// 一维条码文本对齐方式
        /// </summary>
        [DisplayName("文本对齐"), Category("条码参数"), Description("文本对齐方式"), Editor(typeof(EnumTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), Bindable(true)]
        public numBarcodeTextAlignment TextAlign
        {
            get { return m_textAlign; }
            // Read only by the non-13-digit text path in OnPaint.
            set { m_textAlign = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// 一维条码文本是否显示在上方
        /// </summary>
        [DisplayName("文本显示在上方"), Category("条码参数"), Description("文本显示在上方"), Browsable(true)]
        public bool TextOnTop
        {
            get { return m_textOnTop; }
            // When true, OnPaint draws the text at the top and moves the bar bitmap down by the
            // text height; the 13-digit layout ignores it.
            set { m_textOnTop = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 一维条码高度
        /// </summary>
        [DisplayName("条码高度"), Description("条码高度"), Category("条码参数"), Browsable(true)]
        public virtual float BarHeight
        {
            // m_barHeight is in millimetres and is recomputed by SetRateHeight, DoAutoSize and
            // each OnPaint; it is shown rounded to 0.1 mm.
            get { return (float)Math.Round(m_barHeight, 1); }
        }
        /// <summary>
        /// 一维条码最窄线宽
        /// </summary>
        [DisplayName("最窄线宽"), Description("最窄线宽"),Browsable(true), Category("条码参数")]
        public double Rate
        {
            // Converts m_rate from printer dots to millimetres: m_rate 2 at 300 dpi gives 2 × 25.4
            // / 300 = 0.1693, shown as 0.17.
            get { return (Math.Round(m_rate * 25.4 / m_dpi, 2)); }
        }
        /// <summary>
        /// 设置线条宽度和高度（毫米单位）
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rate"></param>
        /// <param name="height"></param>
        public void SetRateHeight(Graphics g, float rate, float height)
        {
            // Encode runs first because its length is the module count that both the width and the
            // 13-digit checks depend on.
            string t = Encode();

            // Millimetres to dots, rounded to two decimals, then truncated: 0.17 mm at 300 dpi
            // gives 2.0079, then 2.01, then 2 dots. A rate under one dot, such as 0.05 mm (0.59
            // dots), becomes 0.
            m_rate = (int)(Math.Round((rate / 25.4 * m_dpi) * 100, 0) / 100);

            SizeF fsize = g.MeasureString(m_text, m_font);
            if (!m_showText)
                fsize = new SizeF(0, 0);
            // Text height goes from device pixels to printer dots, one dot is added, then it is
            // converted to millimetres: 15 px at 96 dpi with m_dpi 300 gives 46.875 + 1 dots,
            // about 4.05 mm.
            float fontheight = (fsize.Height * m_dpi / g.DpiX + 1) / m_dpi * 25.4f;           

            SizeF size;
            // The 13-digit width counts 10 extra modules, the room OnPaint leaves for the leading
            // digit, and scales dots by g.DpiX / m_dpi. The other width scales dots by 25.4 /
            // m_dpi, into millimetres. Both add 2.
            if (this is Ean13Element)
                size = new SizeF((t.Length + 10) * m_rate * g.DpiX / m_dpi + 2, height + fontheight);
            else
                size = new SizeF(t.Length * m_rate * 25.4f / m_dpi + 2, height + fontheight);

            // Only the 13-digit layout updates m_barHeight here, from the full height, because its
            // guard bars run into the text band.
            if (this is Ean13Element)
                m_barHeight = (size.Height * m_dpi / g.DpiX + 1) / m_dpi * 25.4f;
            // Only the stored size changes; nothing is drawn until OnPaint.
            m_size = size;
        }

        /// <summary>
        /// 一维条码旋转角度
        /// </summary>
        [DisplayName("旋转角度"), Description("旋转角度"), Category("边框"), Browsable(true)]
        public numRotation BarcodeRotation 
        {
            // Shows the hidden Rotation value in the grid as one of the four right angles; both
            // properties write the same m_rotation.
            get { return (numRotation)m_rotation; }
            set { m_rotation = (int)value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 一维条码旋转角度
        /// </summary>
        [DisplayName("旋转角度"), Description("旋转角度"), Category("边框"), Browsable(false)]
        public override int Rotation
        {
            get
            {
                return m_rotation;
            }
            set
            {
                m_rotation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 一维条码是否显示文本
        /// </summary>
        [DisplayName("是否显示文本"), Description("是否显示文本"), Category("条码参数")]
        public bool ShowText
        {
            get { return m_showText; }
            set { m_showText = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// DPI
        /// </summary>
        [Browsable(false)]
        public float DPI
        {
            get { return m_dpi; }
            // Printer dots per inch used by every dot conversion in this class; unlike the other
            // setters it raises no OnPropertyChanged.
            set { m_dpi = value; }
        }
        /// <summary>
        /// Passed to MaskFilter to keep only decimal digits.
        /// </summary>
        protected string CHARSET_NUMERIC = "0123456789";
        protected bool m_showText = true;
        protected bool m_textOnTop = false;
        protected numBarcodeTextAlignment m_textAlign = numBarcodeTextAlignment.Center;
        protected float m_textLeftMargin = 0;
        protected float m_dpi = 300;
        /// <summary>
        /// Width of one module in printer dots; OnPaint uses it as the pen width and the bar
        /// spacing in the bitmap.
        /// </summary>
        private int m_rate = 2;
        protected float m_barHeight = 1;
        /// <summary>
        /// The single-argument codeTobinary uses its integer value as the module count of a wide
        /// element; it is saved as narrowbarwidth.
        /// </summary>
        protected numNarrowRatio m_narrowRatio = numNarrowRatio.N_2;
        /// <summary>
        /// 文本水平对齐方式
        /// </summary>
        public enum numBarcodeTextAlignment
        {
            /// <summary>
            /// 水平居中
            /// </summary>
            [Description("居中对齐")]
            Center,
            /// <summary>
            /// 水平左对齐
            /// </summary>
            [Description("左对齐")]
            Left,
            /// <summary>
            /// 水平右对齐
            /// </summary>
            [Description("右对齐")]
            Right,
            /// <summary>
            /// 自定义
            /// </summary>
            [Description("自定义")]
            Custom
        }
        /// <summary>
        /// 线条宽度比率
        /// </summary>
        public enum numNarrowRatio
        {
            /// <summary>
            /// With the single-argument codeTobinary these values are the wide width in modules, so
            /// N_2 gives 2 and N_5_2 gives 4. The two-argument overload maps only the fractional
            /// names to narrow and wide counts.
            /// </summary>
            N_2 = 2,
            N_3 = 3,
            N_5_2 = 4,
            N_7_3 = 5,
            N_8_3 = 6,
            N_9_4 = 7,
            N_11_4 = 8
        }
        /// <summary>
        /// 一维条码旋转
        /// </summary>
        public enum numRotation
        {
            /// <summary>
            /// Values are degrees, passed straight to RotateTransform in OnPaint.
            /// </summary>
            N_0 = 0,
            N_90 = 90,
            N_180 = 180,
            N_270 = 270
        }

        /// <summary>
        /// Subclasses return the module pattern here; each sizing and painting call encodes afresh
        /// rather than caching it.
        /// </summary>
        public virtual string Encode()
        {
            return "";
        }
        /// <summary>
        /// Keeps the characters of str that occur in charset, in their order: "12-3a" with
        /// CHARSET_NUMERIC gives "123", and an empty input gives "".
        /// </summary>
        protected string MaskFilter(string str, string charset)
        {
            string strout = "";
            for (int i = 0; i < str.Length; i++)
            {
                if (charset.IndexOf(str[i]) >= 0)
                    strout += str[i];
            }
            return strout;
        }
        /// <summary>
        /// Turns a case-insensitive pattern of 'n' (narrow) and 'w' (wide) into modules, with bars
        /// and spaces alternating from a bar. An 'n' is one module and a 'w' is (int)m_narrowRatio
        /// modules: "nwn" with N_2 gives "1001".
        /// </summary>
        protected string codeTobinary(string t)
        {
            string output = "";
            t = t.ToLower();

            for (int i = 0; i < t.Length; i++)
            {
                // True for indexes 0, 2, 4…, which are bars. Any other character adds nothing but
                // still takes up a position in the alternation.
                if ((i + 1) % 2 != 0)
                {
                    if (t[i] == 'n')
                    {
                        output += '1';
                    }
                    else if (t[i] == 'w')
                    {
                        for (int j = 0; j < (int)m_narrowRatio; j++)
                        {
                            output += '1';
                        }
                    }
                }
                else
                {
                    if (t[i] == 'n')
                    {
                        output += '0';
                    }
                    else if (t[i] == 'w')
                    {
                        for (int j = 0; j < (int)m_narrowRatio; j++)
                        {
                            output += '0';
                        }
                    }
                }
            }
            return output;
        }
        /// <summary>
        /// Same alternation and position rule as the overload above, with widths from narrowRate:
        /// "nw" with N_7_3 gives "111" followed by seven '0's.
        /// </summary>
        protected string codeTobinary(string t, numNarrowRatio narrowRate)
        {
            string output = "";
            t = t.ToLower();
            int narrow = 0;
            int wide = 0;
            #region switch 1
            // This overload handles fractional ratios by scaling both widths. For example, N_5_2
            // gives a narrow element of 2 modules and a wide one of 5. N_2 and N_3 are not listed,
            // so narrow and wide stay at 0 and the result is an empty string.
            switch (narrowRate)
            {
                case numNarrowRatio.N_5_2:
                    narrow = 2;
                    wide = 5;
                    break;
                case numNarrowRatio.N_7_3:
                    narrow = 3;
                    wide = 7;
                    break;
                case numNarrowRatio.N_8_3:
                    narrow = 3;
                    wide = 8;
                    break;
                case numNarrowRatio.N_9_4:
                    narrow = 4;
                    wide = 9;
                    break;
                case numNarrowRatio.N_11_4:
                    narrow = 4;
                    wide = 11;
                    break;
            }
            #endregion
            for (int i = 0; i < t.Length; i++)
            {
                if ((i + 1) % 2 != 0)
                {
                    if (t[i] == 'n')
                    {
                        for (int j = 0; j < narrow; j++)
                        {
                            output += "1";
                        }
                    }
                    else if (t[i] == 'w')
                    {
                        for (int j = 0; j < wide; j++)
                        {
                            output += '1';
                        }
                    }
                }
                else
                {
                    if (t[i] == 'n')
                    {
                        for (int j = 0; j < narrow; j++)
                        {
                            output += "0";
                        }
                    }
                    else if (t[i] == 'w')
                    {
                        for (int j = 0; j < wide; j++)
                        {
                            output += '0';
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Expands tilde escapes in the input, copying every other character unchanged.
        /// </summary>
        protected string TildeCodes(string inpara)
        {
            string outpara = "";
            for (int i = 0; i < inpara.Length; i++)
            {
                // A trailing '~' with nothing after it fails this test and is copied as is.
                if (inpara[i] == '~' && i + 1 < inpara.Length)
                {
                    // '~' followed by A–Z becomes the control character 1–26: "~M" gives character
                    // 13. '@' gives 0 and lower-case letters fall outside the range, so they go on
                    // to the next tests.
                    int codepoint = ((int)inpara[i + 1]) - 64;
                    if (codepoint > 0 && codepoint < 27)
                    {
                        outpara += (char)codepoint; i++;
                    }
                    else if ((inpara.Length - i > 3) && Char.IsNumber(inpara[i + 1]) && (Char.IsNumber(inpara[i + 2])) && (Char.IsNumber(inpara[i + 3])) )
                    {
                        // '~' followed by three digits is read as a decimal code, "~065" giving
                        // 'A'. The length test above keeps i + 3 inside the string.
                        codepoint = 100 * ((int)inpara[i + 1] - 48) + 10 * ((int)inpara[i + 2] - 48) + ((int)inpara[i + 3]) - 48;
                        if (codepoint < 256)
                        {
                            outpara += ((char)codepoint);
                            i += 3;
                        }
                        else
                        {
                            // For a code of 256 or more the tilde is dropped and only the first
                            // digit is taken here. The loop then copies the other digits, so
                            // "~300" gives "300".
                            outpara += inpara[i + 1]; i++;
                        }
                    }
                    else if (inpara[i + 1] == '1')
                    {
                        // '~1' without two more digits after it becomes the single character
                        // U+00C8.
                        outpara += '\u00C8'; i++;
                    }
                    else if (inpara[i + 1] == '~')
                    {
                        // "~~" gives one literal tilde.
                        outpara += '~'; i++;
                    }
                    else
                    {
                        // Any other tilde is kept, and the character after it is handled on the
                        // next pass.
                        outpara += '~';
                    }
                }
                else
                {
                    outpara += inpara[i];
                }
            }
            return outpara;
        }

        /// <summary>
        /// Millimetres to device pixels at the horizontal resolution: 5 mm at 96 dpi gives about
        /// 18.9 px.
        /// </summary>
        private float ToPixel(Graphics g, float mm)
        {
            return g.DpiX * mm / 25.4f;
        }
        /// <summary>
        /// 根据尺寸自动设置条码参数的大小
        /// </summary>
        /// <param name="g"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public virtual SizeF DoAutoSize(Graphics g, SizeF size)
        {
            // Finds the largest whole number of dots per module whose bar width still fits
            // size.Width, after converting it from device pixels to printer dots. For 95 modules
            // in a 200 px box at 96 dpi with m_dpi 300, the limit is 625 dots: 6 dots need 570 and
            // 7 dots need 665, so i ends at 6.
            if (m_text.Length > 0)
            {
                string t = Encode();
                int i = 1;
                while (true)
                {
                    if (this is Ean13Element)
                    {
                        if ((t.Length + 10) * i > (size.Width * m_dpi / g.DpiX)) { i--; break; }
                    }
                    else
                    {
                        if ((t.Length * i) > (size.Width * m_dpi / g.DpiX)) { i--; break; }
                    }
                    i++;
                }
                // If even one dot per module is too wide, i reaches 0 and is raised back to 1, so
                // the bars still get drawn.
                if (i < 1) i = 1;
                m_rate = i;
                // The width is recomputed from the chosen i in device pixels plus 2; the height
                // given by the caller is kept.
                if (this is Ean13Element)
                    size = new SizeF((t.Length + 10) * i * g.DpiX / m_dpi + 2, size.Height);
                else
                    size = new SizeF((t.Length * i) * g.DpiX / m_dpi + 2, size.Height);

                SizeF fsize = g.MeasureString(m_text, m_font);
                if (!m_showText)
                    fsize = new SizeF(0, 0);
                // The bar height is the box height minus the text height, converted to dots plus
                // one and then to millimetres. The 13-digit layout then uses the full height
                // instead.
                m_barHeight = ((size.Height - fsize.Height) * m_dpi / g.DpiX + 1) / m_dpi * 25.4f;
                if (this is Ean13Element)
                    m_barHeight = (size.Height * m_dpi / g.DpiX + 1) / m_dpi * 25.4f;
            }
            return size;
        }
        /// <summary>
        /// Minimum size at one dot per module: 95 modules on a 96 dpi device at m_dpi 300 give 95 ×
        /// 0.32 + 2 = 32.4 px. The height is raised to the text height when text is shown, or to 1
        /// when it is not.
        /// </summary>
        public override SizeF CalcMinSize(Graphics g, SizeF size)
        {
            if (m_text.Length > 0)
            {
                string t = Encode();
                int i = 1;
                if (this is Ean13Element)
                    size = new SizeF((t.Length + 10) * i * g.DpiX / m_dpi + 2, size.Height);
                else
                    size = new SizeF((t.Length * i) * g.DpiX / m_dpi + 2, size.Height);
                if (m_showText)
                {
                    SizeF fsize = g.MeasureString(m_text, m_font);
                    if (size.Height <= fsize.Height)
                    {
                        size = new SizeF(size.Width, fsize.Height);
                    }
                }
                else
                {
                    if (size.Height <= 0)
                    {
                        size = new SizeF(size.Width, 1);
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// Draws the bars into an off-screen bitmap at printer resolution, then draws that bitmap
        /// and the text onto g in a coordinate system centred on the element and rotated by
        /// m_rotation.
        /// </summary>
        public override void OnPaint(Graphics g, PointF location, SizeF size)
        {
            base.OnPaint(g, location, size);
            //位图导致分辨率为96.所有打印时候条码变模糊
            //生产条码图片后绘制，绘制方式先保存当前matrix，然后translatetransform到矩形的中心位置，旋转当前绘图坐标系，绘制图象，完毕后在Transform还原到先前状态
            Matrix mtxsave = g.Transform;

            // Centred on the origin because after the translation the origin is the element
            // centre, so the rotation turns about the centre.
            RectangleF r = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
            //移动画布到条码的中心位置
            g.TranslateTransform(location.X + size.Width / 2, location.Y + size.Height / 2);
            g.RotateTransform(m_rotation);
            // With no display text, only the base class drawing is done.
            if (m_display_text.Length > 0)
            {
                string t = Encode();
                SizeF fsize = g.MeasureString(m_display_text, m_font);
                if (!m_showText)
                    fsize = new SizeF(0, 0);
                // The bitmap is drawn at the printer resolution, one pixel per dot, so that the
                // bars stay sharp. It is one pixel wider and taller so the first bar, drawn at x =
                // 1, fits.
                // The 13-digit layout's bars take the whole height, as its guard bars reach into the
                // text band.
                float barsHeight = this is Ean13Element ? size.Height : size.Height - fsize.Height;
                Bitmap bitmap = new Bitmap(t.Length * m_rate + 1, (int)(barsHeight * m_dpi / g.DpiX) + 1);
                // Each paint resets m_barHeight to the bitmap height in millimetres, which
                // replaces any value set by the sizing methods.
                m_barHeight = bitmap.Height / m_dpi * 25.4f;
                bitmap.SetResolution(m_dpi, m_dpi);
                // The bitmap's size on the device; libgdiplus draws a bitmap given only a point
                // one device pixel per bitmap pixel, whatever its resolution.
                SizeF barcodeSize = new SizeF(bitmap.Width * g.DpiX / m_dpi, bitmap.Height * g.DpiY / m_dpi);

                Graphics g2 = Graphics.FromImage(bitmap);
                int h1 = 0;
                // Bars run from the top of the bitmap to h2, the box height minus the text height
                // in dots plus one.
                int h2 = h1 + (int)((size.Height - fsize.Height) * m_dpi / g.DpiX) + 1;

                if (this is Ean13Element)
                {
                    // The pen is m_rate dots wide, so each '1' module becomes a bar one module
                    // wide at x = i × m_rate + 1.
                    Pen pen = new Pen(Brushes.Black, m_rate);                    
                    #region 绘制条码
                    for (int i = 0; i < t.Length; i++)
                    {
                        int w1 = i * (m_rate) + 1;
                        if (t[i] == '1')
                        {
                            // In the 95-module EAN-13 pattern these indexes are the bars of the
                            // start, centre and end guards. They reach half the text height
                            // further down.
                            if (i == 0 || i == 2 || i == 46 || i == 48 || i == 92 || i == 94)
                            {
                                g2.DrawLine(pen, new Point(w1, h1), new Point(w1, h2 + (int)((fsize.Height / 2) * m_dpi / g.DpiX)));
                            }
                            else
                                g2.DrawLine(pen, new Point(w1, h1), new Point(w1, h2));
                        }
                    }
                    #endregion
                    pen.Dispose();
                    // The bitmap is moved right by 10 modules in device pixels, the room in which
                    // the leading digit is drawn.
                    int mystringX = (int)(10 * m_rate * g.DpiX / m_dpi);
                    g.DrawImage(bitmap, new RectangleF(new PointF(r.X + mystringX, r.Y), barcodeSize));
                }
                else
                {
                    Pen pen = new Pen(Brushes.Black, m_rate);                    
                    #region 绘制条码
                    for (int i = 0; i < t.Length; i++)
                    {
                        int w1 = i * (m_rate) + 1;
                        if (t[i] == '1')
                        {
                            g2.DrawLine(pen, new Point(w1, h1), new Point(w1, h2));
                        }
                    }
                    #endregion
                    pen.Dispose();
                }
                #region 绘制文本
                // When text is shown, the non-13-digit bitmap is drawn inside this block, in an
                // order that depends on m_textOnTop.
                if (m_showText)
                {
                    StringFormat sf = new StringFormat();
                    sf.LineAlignment = StringAlignment.Far;
                    sf.Alignment = StringAlignment.Center;
                    if (this is Ean13Element)
                    {
                        // Splits the text into the leading digit, the left six and the rest.
                        // Substring(1, 6) needs at least seven characters.
                        String fstr = m_display_text.Substring(0, 1);
                        String sstr = m_display_text.Substring(1, 6);
                        String lstr = m_display_text.Substring(7);
                        // Offsets in modules, converted to device pixels: 3 for the start guard,
                        // 10 for the leading digit area, 5 for the centre guard and 42 (six digits
                        // of seven modules) for each half. With m_rate 2, 96 dpi and m_dpi 300, 10
                        // modules give 6 px.
                        int spaceX = (int)(3 * m_rate * g.DpiX / m_dpi);
                        int mystringX = (int)(10 * m_rate * g.DpiX / m_dpi);
                        int spaceX2 = (int)(5 * m_rate * g.DpiX / m_dpi);
                        sf.Alignment = StringAlignment.Near;
                        g.DrawString(fstr, this.Font, Brushes.Black, new RectangleF(r.X, r.Y, mystringX, r.Height), sf);
                        sf.Alignment = StringAlignment.Center;
                        g.DrawString(sstr, this.Font, Brushes.Black, new RectangleF(r.X + (mystringX + spaceX), r.Y, 42 * m_rate * g.DpiX / m_dpi, r.Height), sf);
                        g.DrawString(lstr, this.Font, Brushes.Black, new RectangleF(r.X + (mystringX + spaceX) + (spaceX2) + 42 * m_rate * g.DpiX / m_dpi, r.Y, 42 * m_rate * g.DpiX / m_dpi, r.Height), sf);
                    }
                    else
                    {
                        RectangleF rf = r;
                        float leftMargin = 0;
                        #region 设置文本在水平方向的对齐方式
                        // Custom alignment is left alignment shifted right by TextLeftMargin,
                        // converted from millimetres to pixels. The rectangle is narrowed by the
                        // same amount.
                        if (m_textAlign == numBarcodeTextAlignment.Custom)
                        {
                            sf.Alignment = StringAlignment.Near;
                            leftMargin = ToPixel(g, m_textLeftMargin);
                            rf.X = rf.X + leftMargin;
                            rf.Width = rf.Width - leftMargin;
                        }
                        else if (m_textAlign == numBarcodeTextAlignment.Left)
                        {
                            sf.Alignment = StringAlignment.Near;
                        }
                        else if (m_textAlign == numBarcodeTextAlignment.Right)
                        {
                            sf.Alignment = StringAlignment.Far;
                        }
                        #endregion
                        if (m_textOnTop)
                        {
                            sf.LineAlignment = StringAlignment.Near;
                            // The text width is the bar width in device pixels less the margin, so
                            // Center and Right align to the bars rather than to the whole element.
                            g.DrawString(m_display_text, m_font, Brushes.Black,
                                new RectangleF(rf.X, rf.Y, (float)t.Length * m_rate * g.DpiX / m_dpi - leftMargin, rf.Height), sf);
                            // The bars go below the text, moved down by the text height.
                            g.DrawImage(bitmap, new RectangleF(new PointF(r.X, r.Y + fsize.Height), barcodeSize));
                        }
                        else
                        {
                            g.DrawImage(bitmap, new RectangleF(new PointF(r.X, r.Y), barcodeSize));
                            g.DrawString(m_display_text, m_font, Brushes.Black,
                                new RectangleF(rf.X, rf.Y, (float)t.Length * m_rate * g.DpiX / m_dpi - leftMargin, rf.Height), sf);
                        }
                    }
                    sf.Dispose();
                }
                // Without text the bars are drawn here, except the 13-digit layout's, drawn above.
                else if (!(this is Ean13Element))
                    g.DrawImage(bitmap, new RectangleF(new PointF(r.X, r.Y), barcodeSize));
                #endregion
                //画完后释放本地资源
                g2.Dispose();
                bitmap.Dispose();
                bitmap = null;
            }
            // Puts back the transform saved on entry, so the drawing that follows is not
            // translated or rotated.
            g.Transform = mtxsave;
            mtxsave.Dispose();
        }
        /// <summary>
        /// Adds the barcode child nodes after the base element's. The textalign, addcheckdigit,
        /// addcheckdigittotext, bearerbars, textmargin and texttostretch nodes are written as fixed
        /// values. The real alignment goes in text_align as an integer, and m_rotation is written
        /// under "ratio".
        /// </summary>
        public override XmlElement ToXmlElement(XmlDocument xd)
        {
            XmlElement e = base.ToXmlElement(xd);
            XmlElement subele;
            XmlText t;

            //专有
            subele = xd.CreateElement("textalign");
            t = xd.CreateTextNode("Center");
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("addcheckdigit");
            t = xd.CreateTextNode("True");
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("addcheckdigittotext");
            t = xd.CreateTextNode("False");
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("barcodedpi");
            t = xd.CreateTextNode(m_dpi.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("barheight");
            // barheight and symbolheight both come from the element height, not from m_barHeight,
            // which has its own bar_height node.
            t = xd.CreateTextNode(this.Size.Height.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("bearerbars");
            t = xd.CreateTextNode("False");
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("narrowbarwidth");
            t = xd.CreateTextNode(((int)m_narrowRatio).ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("ratio");
            t = xd.CreateTextNode(m_rotation.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("showtext");
            t = xd.CreateTextNode(m_showText.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("symbolheight");
            t = xd.CreateTextNode(this.m_size.Height.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("symbolwidth");
            t = xd.CreateTextNode(m_size.Width.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("textmargin");
            t = xd.CreateTextNode("0");
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("texttostretch");
            t = xd.CreateTextNode("False");
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("rate");
            t = xd.CreateTextNode(m_rate.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("text_on_top");
            t = xd.CreateTextNode(m_textOnTop.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("bar_height");
            t = xd.CreateTextNode(m_barHeight.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("text_align");
            t = xd.CreateTextNode(((int)m_textAlign).ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);

            subele = xd.CreateElement("text_left_margin");
            t = xd.CreateTextNode(m_textLeftMargin.ToString());
            subele.AppendChild(t);
            e.AppendChild(subele);
            return e;

        }
        public override void FromXmlElement(XmlNode ele)
        {
            base.FromXmlElement(ele);
            // narrowbarwidth, showtext, barcodedpi and rate must be present: a missing node makes
            // SelectSingleNode return null, and the InnerText access then throws. Values are
            // parsed with the current culture.
            m_narrowRatio = (numNarrowRatio)int.Parse(ele.SelectSingleNode("narrowbarwidth").InnerText);
            m_showText = bool.Parse(ele.SelectSingleNode("showtext").InnerText);
            m_dpi = float.Parse(ele.SelectSingleNode("barcodedpi").InnerText);
            m_rate = int.Parse(ele.SelectSingleNode("rate").InnerText);
            // text_on_top and bar_height are read as a pair and may both be absent, in which case
            // the defaults are kept.
            if (ele.SelectSingleNode("text_on_top") != null)
            {
                this.m_textOnTop = bool.Parse(ele.SelectSingleNode("text_on_top").InnerText);
                this.m_barHeight = float.Parse(ele.SelectSingleNode("bar_height").InnerText);
            }
            // text_align and text_left_margin are likewise read as an optional pair; text_align is
            // the integer written by ToXmlElement.
            if (ele.SelectSingleNode("text_align") != null)
            {
                this.m_textAlign = (numBarcodeTextAlignment)int.Parse(ele.SelectSingleNode("text_align").InnerText);
                this.m_textLeftMargin = float.Parse(ele.SelectSingleNode("text_left_margin").InnerText);
            }
        }

    }
}
