/*
 * Paints a ruler scale on the control's background, either horizontal or vertical, with one tick
 * per millimetre or per sixteenth inch. The scale is scaled by Zoom, shifted by StartAxis, and can
 * show a full-length marker at CurrentValue. Setting Zoom, Unit, StartAxis or Vertical stores the
 * value and calls Refresh, which repaints through OnPaintBackground into DrawRuler. Tick spacing
 * follows screen DPI only once Unit has been set; before that, m_scaleLength keeps its initial 5
 * pixels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LabelExpert
{
    public partial class Ruler : UserControl
    {
        //刻尺方向
        private bool m_vertical = false;
        //子刻线之间距
        private float m_scaleLength = 5;
        //卡尺的原点
        private float m_startAxis = -20;
        
        //放大倍数
        private float m_zoom = 1;
        //单位
        private GraphicsUnit m_unit = GraphicsUnit.Millimeter;
        //每几个刻度一标注
        private int m_qtyOfPerUnit = 10;
        //除数。以mm为单位时是1，以Inch为单位时是16
        private int m_rateOfPerUnit = 1;
        /// <summary>
        /// 指针所在位置的值
        /// </summary>
        private float m_currentValue=-1000;
        /// <summary>
        /// The value -1000 means no marker, and DrawRuler skips the marker only for exactly that
        /// value. The setter does not repaint, so callers must Refresh or Invalidate themselves.
        /// </summary>
        public float CurrentValue
        {
            get { return m_currentValue; }
            set { m_currentValue = value; }
        }
        public Ruler()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 放大倍数
        /// </summary>
        public float Zoom
        {
            get
            {
                return m_zoom;
            }
            set
            {
                m_zoom = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 单位
        /// 
        /// </summary>
        public GraphicsUnit Unit
        {
            get
            {
                return m_unit;
            }
            set
            {
                m_unit = value;
                Graphics g = this.CreateGraphics();
                if (m_unit == GraphicsUnit.Millimeter)
                {
                    // Pixels per millimetre, about 3.78 at 96 DPI. Every 10th tick is labelled
                    // with its value divided by 1.
                    m_scaleLength = g.DpiX / 25.4f;
                    m_qtyOfPerUnit = 10;//每10个刻度标一注
                    m_rateOfPerUnit = 1;
                }
                else
                {
                    // Pixels per sixteenth inch, 6 at 96 DPI. Every 16th tick is labelled, and
                    // dividing by 16 turns the tick count into whole inches.
                    m_scaleLength = g.DpiX / 16;
                    m_rateOfPerUnit = 16;
                    m_qtyOfPerUnit = 16;
                }
                g.Dispose();

                this.Refresh();
            }
        }
        /// <summary>
        /// 卡尺原点位置
        /// </summary>
        public float StartAxis
        {
            get
            {
                return m_startAxis;
            }
            set
            {
                m_startAxis = value;
                this.Refresh();
            }
        }
        /// <summary>
        /// 刻尺方向
        /// </summary>
        public bool Vertical
        {
            get
            {
                return m_vertical;
            }
            set
            {
                m_vertical = value;
                this.Refresh();
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            DrawRuler(e.Graphics);
        }
        private void DrawRuler(Graphics g)
        {
            int i = 0;
            int iTmp = 0, tmp;
            // shring is the origin's fractional part converted to pixels at 25.4 per inch. For
            // StartAxis -20.4, this is -20.4 minus -20 = -0.4, about -1.51 pixels at zoom 1 and 96
            // DPI. startval -20 becomes the value of tick 0.
            float shring = m_startAxis - (int)Math.Ceiling(m_startAxis);
            shring = (shring * m_zoom) / 25.4f * g.DpiX;
            int startval = (int)Math.Ceiling(m_startAxis);
            SolidBrush brush = new SolidBrush(this.ForeColor);
            Pen pen = new Pen(this.ForeColor, 1);
            if (!m_vertical)
            {
                // Each pixel column is tested, and tick i lands on the column h where
                // i*m_scaleLength*m_zoom-shring lies between h and h+1; i then advances. At 3.78
                // pixels and shring 0, tick 1 falls on column 3.
                for (int h = 0; h < this.Width; h++)
                {
                    if ((((i * m_scaleLength) * m_zoom - h - shring) >= 0) && (((i * m_scaleLength) * m_zoom - h - shring) <= 1))
                    {
                        // Multiples of m_qtyOfPerUnit get a label centred on the column, and C#
                        // remainder is also 0 for negative multiples. i > 0 leaves tick 0
                        // unlabelled. With startval -20, tick 30 shows 10 through integer
                        // division.
                        if (((i + startval) % m_qtyOfPerUnit) == 0 && i > 0)
                        {
                            iTmp = this.Height - 14;
                            tmp = i + startval;
                            g.DrawString((tmp / m_rateOfPerUnit).ToString(), this.Font, brush, new PointF(h - g.MeasureString((tmp / m_rateOfPerUnit).ToString(), this.Font).Width  / 2, 0));
                        }
                        else if ((i + startval) % 2 == 0)
                        {
                            iTmp = this.Height - 14;
                        }
                        else
                        {
                            iTmp = this.Height - 18;
                        }
                        // Ticks run from y = Height - iTmp down to the bottom, so even and
                        // labelled ticks start at y 14 and odd ones at y 18.
                        g.DrawLine(pen, new Point(h, this.Height - iTmp), new Point(h, this.Height));
                        i++;
                    }
                }
                //绘制当前位置
                if (m_currentValue != -1000)
                {
                    // The marker sits CurrentValue*Zoom millimetres from column 0, without the
                    // StartAxis offset, and spans the full height.
                    shring = (m_currentValue * m_zoom) / 25.4f * g.DpiX;
                    iTmp = this.Height;
                    g.DrawLine(pen, new PointF(shring, this.Height - iTmp), new PointF(shring, this.Height));
                }

            }
            else
            {
                for (int h = 0; h < this.Height; h++)
                {
                    if ((((i * m_scaleLength) * m_zoom - h - shring) >= 0) && (((i * m_scaleLength) * m_zoom - h - shring) <= 1))
                    {
                        if (((i + startval) % m_qtyOfPerUnit) == 0 && i > 0)
                        {
                            tmp = i + startval;
                            iTmp = this.Width - 14;
                            // Rotating 270 degrees makes labels read bottom to top, and x = -(h +
                            // half the text width) centres the text on row h. ResetTransform
                            // restores the frame before the tick line is drawn.
                            g.RotateTransform(270);
                            g.DrawString((tmp / m_rateOfPerUnit).ToString(), this.Font, brush, -(h + g.MeasureString((tmp / m_rateOfPerUnit).ToString(), this.Font).Width / 2), 0);
                            g.ResetTransform();
                        }
                        else if ((i + startval) % 2 == 0)
                        {
                            iTmp = this.Width-14;
                        }
                        else
                        {
                            iTmp = this.Width-18;
                        }
                        g.DrawLine(pen, new Point(this.Width - iTmp, h), new Point(this.Width, h));
                        i++;
                    }
                }
                //绘当前位置
                if (m_currentValue != -1000)
                {
                    shring = (m_currentValue * m_zoom) / 25.4f * g.DpiX;
                    iTmp = this.Width;
                    g.DrawLine(pen, new PointF(this.Width - iTmp, shring), new PointF(this.Width, shring));
                }

            }
            brush.Dispose();
            pen.Dispose();

        }

        /// <summary>
        /// Empty: it is wired to Paint by the designer, and drawing happens in OnPaintBackground.
        /// </summary>
        private void Ruler_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
