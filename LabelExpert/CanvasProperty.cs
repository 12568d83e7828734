/*
 * Adapter that shows a Canvas's settings in a property grid, with Chinese display names and
 * categories set by attributes. Each property reads from and writes to the canvas itself (zoom and
 * margins) or to its document (DPI, label size, grid layout, data source). Most setters then call
 * OnPropertyChanged, which invalidates the canvas so it repaints with the new value. Nothing is
 * stored here except the canvas reference, so every read reflects the canvas's current state.
 */
using System;

namespace LabelExpert
{
    public class CanvasProperty
    {
        /// <summary>
        /// The wrapped canvas, set once in the constructor; every property delegates to it or to
        /// its m_doc.
        /// </summary>
        private Canvas m_cvs;

        public CanvasProperty(Canvas cvs)
        {
            m_cvs = cvs;
        }

        [System.ComponentModel.Description("当前放大倍数")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("参数")]
        [System.ComponentModel.DisplayName("当前放大倍数")]
        public double Zoom
        {
            get
            {
                // Shown as a rounded percentage: an internal zoom of 1.256 reads as 126.
                return Math.Round(m_cvs.Zoom * 100);
            }
            set
            {
                // Values below 100 are ignored, so the grid cannot zoom out below 100 percent.
                if ((float)value < 100.0)
                {
                    return;
                }
                // Converts the percentage back to a factor: entering 150 stores 1.5.
                m_cvs.Zoom = (float)value / 100;
                // Re-centres the label after the zoom change.
                m_cvs.CenterLabel();
            }
        }

        [System.ComponentModel.Description("打印机DPI")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("参数")]
        [System.ComponentModel.DisplayName("打印机DPI")]
        public float DPI
        {
            get
            {
                // Read-only: there is no setter, so the grid displays the document's DPI (600 by
                // default) but cannot change it.
                return m_cvs.m_doc.DPI;
            }
        }

        [System.ComponentModel.Category("边距")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("左边距")]
        [System.ComponentModel.DisplayName("左边距")]
        public float MarginLeft
        {
            get
            {
                // Margins live on the canvas, not on the document, unlike the label size below.
                return m_cvs.m_marginLeft;
            }
            set
            {
                m_cvs.m_marginLeft = value;
                // Invalidates the canvas so the new margin is painted right away.
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("顶边距")]
        [System.ComponentModel.Category("边距")]
        [System.ComponentModel.DisplayName("顶边距")]
        public float MarginTop
        {
            get
            {
                return m_cvs.m_marginTop;
            }
            set
            {
                m_cvs.m_marginTop = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.DisplayName("右边距")]
        [System.ComponentModel.Description("右边距")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("边距")]
        public float MarginRight
        {
            get
            {
                return m_cvs.m_marginRight;
            }
            set
            {
                m_cvs.m_marginRight = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("底边距")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("边距")]
        [System.ComponentModel.DisplayName("底边距")]
        public float MarginBottom
        {
            get
            {
                return m_cvs.m_marginBottom;
            }
            set
            {
                m_cvs.m_marginBottom = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("标签宽度")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("标签大小")]
        [System.ComponentModel.DisplayName("宽度")]
        public float LabelWidth
        {
            get
            {
                return m_cvs.m_doc.Size.Width;
            }
            set
            {
                // SizeF is a struct, so the whole size is replaced with a new value that keeps the
                // old height; setting Width on the returned copy would not reach the document.
                m_cvs.m_doc.Size = new System.Drawing.SizeF(value, m_cvs.m_doc.Size.Height);
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Description("标签高度")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("标签大小")]
        [System.ComponentModel.DisplayName("高度")]
        public float LabelHeight
        {
            get
            {
                return m_cvs.m_doc.Size.Height;
            }
            set
            {
                // Same replacement as LabelWidth, keeping the old width and taking the new height.
                m_cvs.m_doc.Size = new System.Drawing.SizeF(m_cvs.m_doc.Size.Width, value);
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Category("标签大小")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("单页列数")]
        [System.ComponentModel.DisplayName("列数")]
        public int LabelColumns
        {
            get
            {
                return m_cvs.m_doc.LabelColumns;
            }
            set
            {
                // Columns, rows and their spacing describe how labels tile on a page; they are
                // only stored on the document here.
                m_cvs.m_doc.LabelColumns = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("列间距")]
        [System.ComponentModel.Category("标签大小")]
        [System.ComponentModel.DisplayName("列距")]
        public float LabelColumnDistance
        {
            get
            {
                return m_cvs.m_doc.ColumnDistance;
            }
            set
            {
                m_cvs.m_doc.ColumnDistance = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Category("标签大小")]
        [System.ComponentModel.Description("单页行数")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DisplayName("行数")]
        public int LabelRows
        {
            get
            {
                return m_cvs.m_doc.LabelRows;
            }

            set
            {
                m_cvs.m_doc.LabelRows = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Category("标签大小")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("行间距")]
        [System.ComponentModel.DisplayName("行距")]
        public float LabelRowDistance
        {
            get
            {
                return m_cvs.m_doc.RowDistance;
            }
            set
            {
                m_cvs.m_doc.RowDistance = value;
                OnPropertyChanged();
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("数据源名称")]
        [System.ComponentModel.Category("数据")]
        [System.ComponentModel.DisplayName("数据源")]
        public string DataSource
        {
            get
            {
                return m_cvs.m_doc.DataSource;
            }
            set
            {
                // Unlike the other setters, this does not call OnPropertyChanged, so the canvas is
                // not repainted.
                m_cvs.m_doc.DataSource = value;
            }
        }

        private void OnPropertyChanged()
        {
            // Invalidate queues a repaint of the whole canvas and does not redraw at once.
            m_cvs.Invalidate();
        }
    }
}
