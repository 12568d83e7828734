/*
 * A Windows Forms user control, exposed to COM, that edits and prints labels whose elements are
 * measured in millimetres and held in a Document. Mouse and key handlers change the shared m_doc
 * through selection, drag, resize, alignment and clipboard operations. Each completed change
 * pushes a snapshot into the UndoManager and raises CanvasChanged or ElementSelection. Painting
 * converts millimetres to screen pixels with m_graphics.DpiX, adds the pixel offset m_offset and
 * scales by m_zoom. Printing converts the same millimetres to printer dots and walks a PrintInfo
 * job page by page, binding DataTable rows to elements by name and advancing sequences. Labels
 * round-trip through eLabel XML with an MD5 verify value, and sequence scripts are compiled into
 * an in-memory class that is called by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml;
using System.Security.Cryptography;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;
using System.Drawing.Printing;
using System.Collections;

namespace LabelExpert
{
    /// <summary>
    /// The COM attributes expose the control without a generated class interface and name
    /// IClientEvent as the source interface for its COM events; the Guid fixes the class identity
    /// used for COM registration.
    /// </summary>
    [ComSourceInterfaces(typeof(IClientEvent))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("827DF6D2-DD6F-4d97-8C7F-5C19E15CE30D")]
    public class Canvas : UserControl, IDoNetEventInScript
    {
        #region 自定义变量及对象定义部分
        #region 变量、结构、枚举的定义
        /// <summary>
        /// Raised with the document's SelectedElements list after clicks, rubber-band selection,
        /// key presses, Undo, inline editing and programmatic selection.
        /// </summary>
        public delegate void ElementSelectionEventHandler(object sender, ElementSelectionEventArgs e);
        /// <summary>
        /// The explicit accessors forward to the private ElementSelectionEvent field, which the
        /// class invokes directly at each raise site after a null check.
        /// </summary>
        public event ElementSelectionEventHandler ElementSelection
        {
            add { ElementSelectionEvent += value; }
            remove { ElementSelectionEvent -= value; }
        }
        public delegate void CanvasChangedEventHandle(object sender, CanvasEventArgs e);
        /// <summary>
        /// Raised with the current m_offset and m_zoom when the view pans or zooms, and also after
        /// every AddUndo, Copy and Redo, so a host can use it both to follow the view and to learn
        /// that the document changed.
        /// </summary>
        public event CanvasChangedEventHandle CanvasChanged;
        /// <summary>
        /// Backed by PagePrintedEvent; printPage raises it after each page with the page index, the
        /// comma-joined task_data_id values of that page's labels and the demo flag.
        /// </summary>
        public event PagePrintedEventHandle PagePrinted
        {
            add { PagePrintedEvent += value; }
            remove { PagePrintedEvent -= value; }
        }
        /// <summary>
        /// Backed by PrintCompletedEvent; the page handlers raise it once, when the job's label
        /// count has been reached, passing the demo flag.
        /// </summary>
        public event PrintCompletedEventHandle PrintCompleted
        {
            add { PrintCompletedEvent += value; }
            remove { PrintCompletedEvent -= value; }
        }
        #endregion
        #region Controls 定义
        private PictureBox btnZoomOut;
        private PictureBox btnZoomIn;
        private Label lblCount;
        #endregion
        #region 变量、列表的定义

        /// <summary>
        /// Undo history. AddUndo pushes m_doc after each completed edit, and Undo and Redo replace
        /// m_doc wholesale with the Document the manager returns.
        /// </summary>
        private UndoManager undo = new UndoManager(100);
        /// <summary>
        /// Set by AddUndo and cleared by SaveElbFile or through IsDirty; hosts read it to decide
        /// whether to ask before discarding the label.
        /// </summary>
        private bool m_isDirty = false;
        /// <summary>
        /// True until AddUndo runs or LoadXMLDocument succeeds.
        /// </summary>
        private bool m_isBlank = true;
        /// <summary>
        /// Set in KeyDown while Ctrl is held and cleared on any KeyUp; MouseDown reads it so a
        /// Ctrl-click adds to the selection instead of replacing it.
        /// </summary>
        private bool m_controlPressed = false;
        /// <summary>
        /// Screen scale factor; at 1 the label is drawn at its physical size for the Graphics DPI.
        /// Painting, hit testing, panning and the inline editor all multiply or divide by it.
        /// </summary>
        private float m_zoom = 1;
        /// <summary>
        /// The edited label. Canvas_Load, NewLabel, LoadXMLDocument, Undo and Redo replace it with
        /// another instance, so code must read it afresh instead of keeping a reference.
        /// </summary>
        internal Document m_doc = new Document();
        /// <summary>
        /// Position of the label's top-left corner in unzoomed screen pixels. convertLocation adds
        /// it before the zoom transform, so a pan of 10 screen pixels at zoom 2 changes it by 5.
        /// </summary>
        private Point m_offset = new Point(100, 100);
        /// <summary>
        /// Extra offset in millimetres added to the page location when printing and previewing; the
        /// data-table entry points reset it to zero.
        /// </summary>
        private PointF m_printOffset = new PointF(0, 0);
        /// <summary>
        /// Label margins in millimetres. OnPaintBackground paints the area inside them white, and
        /// they are saved to and loaded from the file head.
        /// </summary>
        internal float m_marginLeft = 0;
        internal float m_marginTop = 0;
        internal float m_marginRight = 0;
        internal float m_marginBottom = 0;

        /// <summary>
        /// Set by the host through MovingMode or by a right-button press; while true a press pans
        /// the view instead of selecting. MouseUp always clears it, so it lasts for a single drag.
        /// </summary>
        private bool m_movingMode = false;
        /// <summary>
        /// The four gesture flags are set in MouseDown, read in MouseMove and MouseUp, and all
        /// cleared in MouseUp. A single press sets one of moving, resizing or dragging, and
        /// selecting only when nothing was hit.
        /// </summary>
        private bool m_moving = false;
        private bool m_resizing = false;
        private bool m_draging = false;
        private bool m_selecting = false;
        /// <summary>
        /// Set by SetNoResize and never cleared in this class; it hides the resize handles, turns
        /// off handle hit testing and blocks the inline text editor.
        /// </summary>
        private bool m_noResize = false;
        /// <summary>
        /// Path of the open file; null means SaveElbFile must ask for a name. NewLabel clears it,
        /// and OpenElbFile and the save methods set it.
        /// </summary>
        internal string m_fileName = null;
        internal string m_fileId = null;
        /// <summary>
        /// Printer chosen in the print dialog. Once set, the dialog-based print methods skip the
        /// dialog and reuse it; SetPrinterName sets it directly.
        /// </summary>
        public string PrintName = "";
        /// <summary>
        /// Address and port of the label printer that takes printer commands (PrintOut with a
        /// printer type).
        /// </summary>
        public string PrinterHost = "192.168.1.221";
        /// <summary>
        /// TCP port that getSocket pairs with PrinterHost.
        /// </summary>
        public int PrinterPort = 9100;
        #endregion
        #region Graphics 类对象的定义
        /// <summary>
        /// Graphics used for measuring and for its DPI: ToPixel and ToMM read its DpiX, so every
        /// screen conversion between millimetres and pixels depends on which Graphics it holds.
        /// PreviewByDataTable also draws on it.
        /// </summary>
        internal Graphics m_graphics;
        #endregion
        #region Graphics (Point点,) 类对象的定义
        /// <summary>
        /// m_oPoint is the mouse position of the last processed move in control pixels, so each
        /// MouseMove applies only the change since the previous one. m_startPosition and
        /// m_startCursorPosition anchor the rubber band in client and screen coordinates.
        /// </summary>
        private Point m_oPoint, m_startPosition;
        private Point m_startCursorPosition;
        /// <summary>
        /// Clip rectangle of the most recent paint made while rubber-band selecting.
        /// </summary>
        private Rectangle m_lastRect;
        #endregion
        #region 列表的定义
        /// <summary>
        /// Rebuilt on every paint, so handle hit testing in MouseDown and MouseMove always uses the
        /// handles drawn by the last paint.
        /// </summary>
        private List<Corner> m_corners = new List<Corner>(); // 在工作区空间上显示8个角的坐标和当前坐标、两个角的连线
        #endregion
        #region 元素、变量定义
        /// <summary>
        /// Handle grabbed in MouseDown; its RelationElement is the element resized until MouseUp.
        /// </summary>
        private Corner m_resizeCorner;
        /// <summary>
        /// The element hit by a press when it was not already selected.
        /// </summary>
        private BaseElement m_dragingElement;
        #endregion
        #region “公共”事件处理器
        /// <summary>
        /// Backing delegates of the public event accessors; each is null while nobody subscribes,
        /// and every raise site checks for that.
        /// </summary>
        private ElementSelectionEventHandler ElementSelectionEvent = null;
        private PagePrintedEventHandle PagePrintedEvent = null;
        private PrintCompletedEventHandle PrintCompletedEvent = null;
        #endregion
        #region 对象变量的定义
        /// <summary>
        /// Print job state shared by the page callbacks of one job. Pages advance currentPage here
        /// and StopPrint sets stopPrint on it; a new job replaces it.
        /// </summary>
        PrintInfo m_pi = null;
        /// <summary>
        /// When false, invisible (non-printing) elements are neither painted nor hit by clicks or
        /// rubber-band selection.
        /// </summary>
        private bool m_showNoPrintElement = true;

        #endregion

        #region DataTable 对象的定义
        /// <summary>
        /// Data table for PrintByXDataTable; printDataTablePage reads one row from it per page.
        /// </summary>
        System.Data.DataTable dtbData2 = null;

        private Type typeClass = null;
        private object instanceDynamic = null;
        
        /// <summary>
        /// Command generator for direct printer output, created per PrintOut(string, PrintInfo)
        /// call and used by print; OpenElbFile() clears it.
        /// </summary>
        private LabelElementsCommandGenerator generator = null;


        #endregion
        #endregion
        #region 组件设计器生成的代码
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: two 48-pixel zoom buttons stacked at the top left with a white print
        /// counter under them. It also wires the mouse, key, paint, load and resize handlers the
        /// rest of the class depends on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Canvas));
            this.btnZoomOut = new System.Windows.Forms.PictureBox();
            this.btnZoomIn = new System.Windows.Forms.PictureBox();
            this.lblCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.btnZoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZoomIn)).BeginInit();
            this.SuspendLayout();
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.Location = new System.Drawing.Point(0, 0);
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(0);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(48, 48);
            this.btnZoomOut.TabIndex = 2;
            this.btnZoomOut.TabStop = false;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
            this.btnZoomIn.Location = new System.Drawing.Point(0, 48);
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(0);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(48, 48);
            this.btnZoomIn.TabIndex = 3;
            this.btnZoomIn.TabStop = false;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCount.ForeColor = System.Drawing.Color.White;
            this.lblCount.Location = new System.Drawing.Point(3, 106);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(17, 20);
            this.lblCount.TabIndex = 4;
            this.lblCount.Text = "0";
            // 
            // Canvas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.btnZoomIn);
            this.Controls.Add(this.btnZoomOut);
            this.DoubleBuffered = true;
            this.Name = "Canvas";
            this.Size = new System.Drawing.Size(650, 423);
            this.Load += new System.EventHandler(this.Canvas_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Canvas_Paint);
            this.DoubleClick += new System.EventHandler(this.Canvas_DoubleClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Canvas_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Canvas_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseUp);
            this.Resize += new System.EventHandler(this.Canvas_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.btnZoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnZoomIn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #region 功能函数
        #region Canvas查看者 构造函数
        /// <summary>
        /// Canvas查看者
        /// </summary>
        public Canvas()
        {
            // The screen's graphics until the canvas has its window: a window made here is made
            // anew when the host sets the border, and Mono leaves the first zoom buttons' windows
            // on it, unpainted.
            m_graphics = Graphics.FromHwnd(IntPtr.Zero);
            // The CanvasProperty is created before InitializeComponent, so CP is available as soon
            // as the control exists.
            m_cp = new CanvasProperty(this);
            InitializeComponent();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Once the window exists, m_graphics switches from the screen Graphics to the
            // control's own, so ToPixel and ToMM use the control's DPI from here on.
            m_graphics = this.CreateGraphics();
        }
        #endregion
        #region Canvas查看者 Load事件函数
        /// <summary>
        /// Canvas查看者 Load事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_Load(object sender, EventArgs e)
        {
            // Load discards any document and offset set up before the control was first shown,
            // starting from an empty Document at offset zero; hosts must create or load labels
            // after Load.
            this.BackColor = Color.LightGray;
            m_offset = new Point(0, 0);
            m_doc = new Document();
        }
        #endregion
        #region Canvas查看者 改变大小Resize事件函数
        /// <summary>
        /// Canvas查看者 改变大小Resize事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_Resize(object sender, EventArgs e)
        {

            // Keeps the label centred whenever the control is resized; CenterLabel divides the
            // control size by m_zoom, so this holds at any zoom.
            CenterLabel();
            this.Invalidate();
        }
        #endregion
        #region Canvas查看者 成员函数
        #region Canvas Property object
        private CanvasProperty m_cp;

        /// <summary>
        /// Settings object bound to this canvas; printPage and the label-centre alignments read
        /// LabelWidth and LabelHeight from it.
        /// </summary>
        public CanvasProperty CP
        {
            get
            {
                return m_cp;
            }
            set
            {
                m_cp = value;
            }
        }
        #endregion
        #region Canvas工具条上的变量MovingMode
        /// <summary>
        /// Canvas控件上画布移动方式
        /// </summary>
        public bool MovingMode
        {
            get
            {
                return m_movingMode;
            }
            set
            {
                m_movingMode = value;
            }
        }
        #endregion
        #region CanUndo 能否恢复上一状态
        public bool CanUndo
        {
            get
            {
                return undo.CanUndo;
            }
        }
        #endregion
        #region CanRedo 能否还原当前状态
        public bool CanRedo
        {
            get
            {
                return undo.CanRedo;
            }
        }
        #endregion
        #region 鼠标单击时选择标签中的元素，返回元素列表
        /// <summary>
        /// The document's live selection list; after Undo, Redo or a load it belongs to the new
        /// m_doc.
        /// </summary>
        public List<BaseElement> SelectedElements
        {
            get
            {
                return m_doc.SelectedElements;
            }
        }
        #endregion
        #region 取出全部标签中的元素，返回元素列表
        /// <summary>
        /// 取出全部的元素，结果返回元素列表
        /// </summary>
        public List<BaseElement> AllElements
        {
            get
            {
                return m_doc.AllElements;
            }
        }
        #endregion
        #region 元素信息字符串 以分隔符分隔
        /// <summary>
        /// Lists each named, non-graphic element as its name and uniqueness flag. Entries are
        /// joined with U+0001 and the two fields with U+0002, so elements A (unique) and B give A,
        /// U+0002, 1, U+0001, B, U+0002, 0. Pictures, rectangles, ellipses, lines and unnamed
        /// elements are skipped; with none left the result is empty.
        /// </summary>
        public string getAllElementString()
        {

            string elementStr = "";
            BaseElement be = null;

            for (int i = 0; i < AllElements.Count; i++)
            {
                be = AllElements[i];

                //如果是图片、矩形、椭圆、直线，跳过不处理
                if (be.ElementType.Equals("图片"))
                {
                    continue;
                }
                else if (be.ElementType.Equals("矩形"))
                {
                    continue;
                }
                else if (be.ElementType.Equals("椭圆"))
                {
                    continue;
                }
                else if (be.ElementType.Equals("直线"))
                {
                    continue;
                }

                //如果变量名称没有设置，跳过不处理。
                if (be.Name.Length == 0)
                {
                    continue;
                }

                // Every entry is prefixed with the separator and the leading one is cut off after
                // the loop, so no trailing-separator test is needed.
                elementStr = elementStr + '\u0001' + be.Name + '\u0002' + (be.m_sr.IsUnique ? "1" : "0");//是否唯一
            }
            if (elementStr.Length > 0)
            {
                elementStr = elementStr.Substring(1);
            }
            return elementStr;
        }
        #endregion
        #region 序列值信息字符串
        /// <summary>
        /// Flattens every sequence of each named, non-graphic element into one string. Records are
        /// joined with U+0001, and each record holds seven U+0002-separated fields: element name,
        /// sequence name, current value, change flag, format string, verify flag and data-source
        /// type name. The result is empty when no record qualifies.
        /// </summary>
        public string getAllSequenceString()
        {
            string elementStr = "";
            string strEntityElementAttr = "";
            BaseElement be = null;
            Sequence seq = null;
            for (int i = 0; i < AllElements.Count; i++)
            {
                be = AllElements[i];

                //如果是图片、矩形、椭圆、直线，跳过不处理
                if (be.ElementType.Equals("图片"))
                {
                    continue;
                }
                else if (be.ElementType.Equals("矩形"))
                {
                    continue;
                }
                else if (be.ElementType.Equals("椭圆"))
                {
                    continue;
                }
                else if (be.ElementType.Equals("直线"))
                {
                    continue;
                }

                //如果变量名称没有设置，跳过不处理。
                if (be.Name.Length == 0)
                {
                    continue;
                }

                for (int j = 0; j < be.allSequences.Count; j++)
                {
                    seq = be.allSequences[j];
                    // The owning element's name comes first so a reader can map each sequence back
                    // to its element.
                    strEntityElementAttr = be.Name;//所属元素名称
                    strEntityElementAttr = strEntityElementAttr + '\u0002' + seq.SequenceName;
                    strEntityElementAttr = strEntityElementAttr + '\u0002' + seq.CurrentValue;
                    strEntityElementAttr = strEntityElementAttr + '\u0002' + (seq.AllowChange ? "1" : "0");//序列是否可以输入
                    strEntityElementAttr = strEntityElementAttr + '\u0002' + seq.FormatString;
                    strEntityElementAttr = strEntityElementAttr + '\u0002' + (seq.ForceVerify ? "1" : "0");//是否强制校验
                    strEntityElementAttr = strEntityElementAttr + '\u0002' + seq.DST.ToString();

                    elementStr = elementStr + '\u0001' + strEntityElementAttr;
                }
            }
            if (elementStr.Length > 0)
            {
                elementStr = elementStr.Substring(1);
            }
            return elementStr;
        }
        #endregion

        #region Canvas上的序列变更方法
        /// <summary>
        /// 调用所有元素的 ToNextValue 方法
        /// </summary>
        public void ToNextValues()
        {
            // Advances every element's sequences once, the same step printing takes after each
            // finished label or copy group.
            for (int i = 0; i < AllElements.Count; i++)
            {
                AllElements[i].ToNextValue();
            }
        }
        #endregion
        #region Canvas工具条上的变量IsDirty
        /// <summary>
        /// IsDirty变量 脏检查
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return m_isDirty;
            }
            set
            {
                m_isDirty = value;
            }
        }
        #endregion
        #region Canvas工具条上的变量IsBlank
        /// <summary>
        /// IsBlank变量
        /// </summary>
        public bool IsBlank
        {
            get
            {
                return m_isBlank;
            }
            set
            {
                m_isBlank = value;
            }
        }
        #endregion
        #region Canvas工具条上的变量Zoom
        /// <summary>
        /// Zoom 标签工作区上的标签图片大小和工作区大小比例
        /// </summary>
        public float Zoom
        {
            get
            {
                return m_zoom;
            }
            set
            {
                // The new zoom takes effect at once, but centring and the CanvasChanged notice
                // happen only when someone subscribes; without a subscriber the label keeps its
                // old offset and is no longer centred after the change.
                m_zoom = value;
                if (CanvasChanged != null)
                {
                    CenterLabel();
                    CanvasEventArgs e = new CanvasEventArgs();
                    e.Offset = m_offset;
                    e.Zoom = m_zoom;
                    CanvasChanged(this, e);
                }
                this.Invalidate();
            }
        }
        #endregion
        #region ZoomToFit 缩小画布
        /// <summary>
        /// 缩放画布以适应控件大小
        /// </summary>
        public void ZoomToFit()
        {
            // Steps the zoom up by 0.05 from 0.05 until the label in screen pixels would be wider
            // than the control less 20 pixels or taller than the control, then shrinks that first
            // over-size zoom by 2%. Example: a 50 × 30 mm label at 96 DPI is about 189 × 113
            // pixels; in a 650 × 423 control the width passes 630 first at about 3.35, and 2% less
            // gives about 3.28.
            SizeF size = m_doc.Size;
            //没有标签（大小为0）时无法缩放，否则下面的循环不会结束
            if (size.Width <= 0 || size.Height <= 0)
            {
                return;
            }
            SizeF sizepixel = convertSize(size);
            float zoom = 0.05F;
            while (true)
            {
                if (sizepixel.Width * zoom > this.Width - 20 || sizepixel.Height * zoom > this.Height)
                {
                    break;
                }
                zoom = zoom + 0.05F;
            }
            //缩小2%，留出边距
            float gap = 0.02F * zoom;
            // The loop stops at the first zoom that already overflows, so this 2% cut is what
            // pulls the label back inside the control.
            zoom = zoom - gap;
            if (zoom <= 0)
            {
                zoom = 0.1F;
            }
            // Assigning Zoom already centres and raises CanvasChanged when there is a subscriber,
            // so a subscriber receives CanvasChanged twice for one ZoomToFit.
            Zoom = zoom;
            CenterLabel();
            if (CanvasChanged != null)
            {
                CanvasEventArgs e = new CanvasEventArgs();
                e.Offset = m_offset;
                e.Zoom = zoom;
                CanvasChanged(this, e);
            }
        }
        #endregion
        #region SetPaperSize
        /// <summary>
        /// 设置画布大小，单位毫米
        /// </summary>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        public void SetPaperSize(float width, float height)
        {
            // Unlike SetLabelSize, this records an undo step, marks the document dirty and raises
            // CanvasChanged.
            m_doc.Size = new SizeF(width, height);
            this.AddUndo();
        }
        #endregion
        #region SetDPI
        /// <summary>
        /// 设置 DPI 打印分辨率
        /// </summary>
        /// <param name="dpi">分辨率</param>
        public void SetDPI(float dpi)
        {
            // New barcodes take this DPI in AddElement, and printing and image export use it; no
            // undo step or repaint follows.
            m_doc.DPI = dpi;
        }
        #endregion
        #region SetLabelSize 设置标签大小
        /// <summary>
        /// 设置标签尺寸
        /// </summary>
        /// <param name="width">标签宽度</param>
        /// <param name="height">标签高度</param>
        public void SetLabelSize(float width, float height)
        {
            // Changes the size without an undo step, dirty flag or repaint.
            m_doc.Size = new SizeF(width, height);
        }
        #endregion
        #region SetNoResize 不允许修改大小
        /// <summary>
        /// 不允许修改大小
        /// </summary>
        public void SetNoResize()
        {
            m_noResize = true;
        }
        #endregion
        #region 添加标签内容 AddElement
        /// <summary>
        /// AddElement 
        /// </summary>
        /// <param name="be"></param>
        public void AddElement(BaseElement be)
        {
            // Convenience overload that records an undo step.
            this.AddElement(be, true);
        }
        #endregion        

        #region AddElement 及相关函数
        /// <summary>
        /// 标签内容添加
        /// </summary>
        /// <param name="be"></param>
        /// <param name="addUndo"></param>
        public void AddElement(BaseElement be, bool addUndo)
        {
            // Container is set first so the element is tied to this canvas before it is sized,
            // added and painted.
            be.Container = this;
            // Every added element, pasted and imported ones included, is renamed from the global
            // counter XLFunctions.m_sequence_sn; the counter is saved as maxsequence and restored
            // on load, so names keep increasing across sessions. A name given by the caller is
            // overwritten.
            be.Name = "标签元素" + XLFunctions.m_sequence_sn;
            XLFunctions.m_sequence_sn++;
            if ((be is Barcode1DElement))
            {
                Barcode1DElement b = (Barcode1DElement)be;
                // Barcodes are auto-sized in screen pixels: the size goes from millimetres to
                // pixels, DoAutoSize returns the fitted pixel size, and ToMM brings it back, so
                // the stored size matches what the barcode draws.
                b.DPI = m_doc.DPI; //设置变形后条码的 DPI
                SizeF sa = b.DoAutoSize(m_graphics, new SizeF(this.ToPixel(be.Size.Width), this.ToPixel(be.Size.Height)));
                b.Size = new SizeF(this.ToMM(sa.Width), this.ToMM(sa.Height));

                m_doc.AddElement(b);

                // The new element becomes the only selection, and ElementSelection is raised
                // through AddSelectedElement.
                m_doc.ClearSelectedElements();
                this.AddSelectedElement(b);
            }
            else
            {
                m_doc.AddElement(be);
                m_doc.ClearSelectedElements();
                AddSelectedElement(be);
            }
            this.Invalidate();
            if (addUndo)
            {
                this.AddUndo();
            }
            // Focus lets the arrow-key nudging in Canvas_KeyDown apply to the new element at once.
            this.Focus();
        }

        /// <summary>
        /// Adds to the document's selection without clearing it and raises ElementSelection; the
        /// array and list overloads add every item first and raise once.
        /// </summary>
        protected void AddSelectedElement(BaseElement be)
        {
            m_doc.AddSelectedElement(be);
            if (ElementSelectionEvent != null)
            {
                ElementSelectionEvent(this, new ElementSelectionEventArgs(m_doc.SelectedElements));
            }
        }

        protected void AddSelectedElement(BaseElement[] bes)
        {
            for (int i = 0; i < bes.Length; i++)
            {
                m_doc.AddSelectedElement(bes[i]);
            }
            if (ElementSelectionEvent != null)
            {
                ElementSelectionEvent(this, new ElementSelectionEventArgs(m_doc.SelectedElements));
            }
        }

        protected void AddSelectedElement(List<BaseElement> bes)
        {
            foreach (BaseElement be in bes)
            {
                m_doc.AddSelectedElement(be);
            }
            if (ElementSelectionEvent != null)
            {
                ElementSelectionEvent(this, new ElementSelectionEventArgs(m_doc.SelectedElements));
            }
        }
        #endregion
        #region 线性选择渐变笔刷 GetBrush
        /// <summary>
        /// 线性选择渐变笔刷
        /// </summary>
        /// <param name="r"></param>
        /// <returns>Brush</returns>
        protected virtual Brush GetBrush(Rectangle r)
        {
            Color color1, color2;
            Brush b;
            const int bAlpha = 70;
            // Both gradient stops are the same light blue at alpha 178 (255 × 0.70, truncated), so
            // the gradient brush fills evenly; the rectangle passed to the brush is one pixel
            // larger on each axis.
            color1 = Color.FromArgb((int)(255 * (bAlpha / 100.0F)), Color.LightBlue);
            color2 = Color.FromArgb((int)(255 * (bAlpha / 100.0F)), Color.LightBlue);

            if (color2 == Color.Empty)
                b = new SolidBrush(color1);
            else // Gradient
            {
                Rectangle lgbRect = new Rectangle(r.X, r.Y, r.Width + 1, r.Height + 1); // Bugfix for 1px issue
                b = new System.Drawing.Drawing2D.LinearGradientBrush(lgbRect, color1, color2, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
            }

            return b;
        }
        #endregion
        #region Canvas查看者 画布画方法
        /// <summary>
        /// Canvas查看者 画布画方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            // Paints in three passes: elements under the zoom transform in list order, so later
            // ones cover earlier ones; dashed outlines around selected elements in screen pixels,
            // rotated about each centre; and, for a single selection, the resize handles, which
            // are rebuilt into m_corners. The rubber band is drawn last.
            PointF offsetLocation;
            SizeF sizeFl;
            Graphics g = e.Graphics;
            // With the zoom as a world transform, convertLocation and convertSize give unzoomed
            // pixels and GDI+ scales them.
            g.ScaleTransform(m_zoom, m_zoom);

            BaseElement item;
            for (int i = 0; i < m_doc.AllElements.Count; i++)
            {
                item = (BaseElement)m_doc.AllElements[i];
                // Elements open in the inline TextBox are skipped so a stale copy is not drawn
                // under it; invisible ones are skipped only when m_showNoPrintElement is off.
                if ((m_showNoPrintElement || item.Visible) && !item.m_editing)
                {
                    offsetLocation = convertLocation(item.Location);
                    sizeFl = convertSize(item.Size);
                    item.OnPaint(g, offsetLocation, sizeFl);
                }
            }

            // Outlines and handles use fixed-size screen pixels, so the zoom transform is removed
            // and positions are zoomed by convertLocationWithZoom instead.
            g.ResetTransform();

            int offset = 0;
            int w = 6;
            foreach (BaseElement be in m_doc.SelectedElements)
            {
                SizeF size;
                item = be;
                offsetLocation = convertLocationWithZoom(item.Location);


                if (item is LineElement)
                {
                    // Line outlines get extra height derived from BorderLineWidth, so the box
                    // around a thin line does not collapse onto it.
                    size = convertSizeWithZoom(new System.Drawing.SizeF(item.Size.Width, item.Size.Height + item.BorderLineWidth * 0.3528f / 4));
                }
                else
                {
                    size = convertSizeWithZoom(item.Size);
                }

                g.ResetTransform();
                // The origin moves to the element's centre and turns by its Rotation, so the
                // outline and handles are drawn around (0,0) in the element's own frame and turn
                // with it.
                g.TranslateTransform(offsetLocation.X + size.Width / 2, offsetLocation.Y + size.Height / 2);
                g.RotateTransform(item.Rotation);
                //画边框
                PointF ptl = new System.Drawing.PointF(offsetLocation.X - offset, offsetLocation.Y - offset);
                // The first value is replaced at once; the outline's corner is the element's
                // top-left relative to its centre, grown by offset (zero here) on each side.
                ptl = new PointF(-size.Width / 2 - offset, -size.Height / 2 - offset);
                SizeF size2 = new System.Drawing.SizeF(size.Width + offset * 2, size.Height + offset * 2);
                Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(0, 255, 0), 1);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                // TwoCorner elements get a horizontal line through their middle instead of a box;
                // the other two branches draw the same rectangle.
                if (item.CornerType == BaseElement.numCornerType.TwoCorner)
                {
                    g.DrawLine(pen, new PointF(ptl.X, ptl.Y + size2.Height / 2), new System.Drawing.PointF(ptl.X + size2.Width, ptl.Y + size2.Height / 2));
                }
                else if (item.CornerType == BaseElement.numCornerType.FourCorner)
                {
                    g.DrawRectangle(pen, ptl.X, ptl.Y, size2.Width, size2.Height);//四个角
                }
                else
                {
                    g.DrawRectangle(pen, ptl.X, ptl.Y, size2.Width, size2.Height);
                }
                pen.Dispose();
            }

            // Old handles are dropped on every paint, so hit tests between paints use the handles
            // from the latest one.
            for (int i = 0; i < m_corners.Count; i++)
            {
                m_corners[i] = null;
            }
            m_corners.Clear();
            // Handles appear only for exactly one selected element and when resizing is allowed.
            // There is no ResetTransform before this loop, so they are drawn in the translated and
            // rotated frame the outline loop left for that same element.
            if (m_doc.SelectedElements.Count == 1 && !m_noResize)
            {
                SizeF size;
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    Corner c;
                    PointF pt;
                    item = be;

                    offsetLocation = convertLocationWithZoom(item.Location);
                    size = convertSizeWithZoom(item.Size);
                    // The screen position is overwritten: handles are placed relative to the
                    // element's centre, matching the frame set above.
                    offsetLocation = new PointF(-size.Width / 2, -size.Height / 2);
                    if (item.CornerType == BaseElement.numCornerType.TwoCorner)
                    {
                        c = new Corner(item, Corner.CornerPosition.MiddleLeft);
                        // Each handle point lies w (6) pixels up and left of its anchor, where its
                        // drawing starts. TwoCorner elements get 2 handles, FourCorner elements 4,
                        // and all others 8.
                        pt = new PointF(offsetLocation.X - w, offsetLocation.Y + size.Height / 2 - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.MiddleRight);
                        pt = new PointF(offsetLocation.X + size.Width - w, offsetLocation.Y + size.Height / 2 - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                    }
                    else if (item.CornerType == BaseElement.numCornerType.FourCorner)
                    {
                        c = new Corner(item, Corner.CornerPosition.TopLeft);
                        pt = new PointF(offsetLocation.X - w, offsetLocation.Y - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.BottomRight);
                        pt = new PointF(offsetLocation.X + size.Width - w, offsetLocation.Y + size.Height - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.TopRight);
                        pt = new PointF(offsetLocation.X + size.Width - w, offsetLocation.Y - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.BottomLeft);
                        pt = new PointF(offsetLocation.X - w, offsetLocation.Y + size.Height - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                    }
                    else
                    {
                        c = new Corner(item, Corner.CornerPosition.TopLeft);
                        pt = new PointF(offsetLocation.X - w, offsetLocation.Y - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.TopRight);
                        pt = new PointF(offsetLocation.X + size.Width - w, offsetLocation.Y - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.BottomLeft);
                        pt = new PointF(offsetLocation.X - w, offsetLocation.Y + size.Height - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.BottomRight);
                        pt = new PointF(offsetLocation.X + size.Width - w, offsetLocation.Y + size.Height - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.MiddleLeft);
                        pt = new PointF(offsetLocation.X - w, offsetLocation.Y + size.Height / 2 - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.MiddleRight);
                        pt = new PointF(offsetLocation.X + size.Width - w, offsetLocation.Y + size.Height / 2 - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.TopMiddle);
                        pt = new PointF(offsetLocation.X + size.Width / 2 - w, offsetLocation.Y - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                        c = new Corner(item, Corner.CornerPosition.BottomMiddle);
                        pt = new PointF(offsetLocation.X + size.Width / 2 - w, offsetLocation.Y + size.Height - w);
                        c.OnPaint(g, pt);
                        m_corners.Add(c);
                    }
                }
            }

            // The rubber band runs from the press point by the cursor's screen movement since the
            // press; both are in the same pixel scale, so screen deltas need no conversion.
            // MouseDown cleared the selection before rubber-banding, so no rotation from the
            // outline loop is left on the Graphics.
            if (m_selecting)
            {
                Rectangle rect = new Rectangle(m_startPosition, new System.Drawing.Size(Cursor.Position.X - m_startCursorPosition.X, Cursor.Position.Y - m_startCursorPosition.Y));
                rect = Canvas.GetUnsignedRectangle(rect);
                e.Graphics.FillRectangle(GetBrush(rect), rect);

                // Stores the clip bounds of this paint.
                m_lastRect = e.ClipRectangle;
            }

            g = null;
        }
        #endregion
        #region Canvas 画背景
        /// <summary>
        /// Canvas 画背景
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draws the label area over the control background under the zoom: the full label in
            // light gray, then the part inside the margins in white. Example: a 50 × 30 mm label
            // with 2 mm margins shows a 46 × 26 mm white area inside a 2 mm gray frame.
            base.OnPaintBackground(e);
            PointF location;
            SizeF size;
            PointF location2;
            SizeF size2;
            location = new PointF(0, 0);
            size = m_doc.Size;
            location2 = new PointF(m_marginLeft, m_marginTop);
            size2 = new SizeF(m_doc.Size.Width - m_marginLeft - m_marginRight, m_doc.Size.Height - m_marginTop - m_marginBottom);

            Graphics g = e.Graphics;
            g.ScaleTransform(m_zoom, m_zoom);
            location = convertLocation(location);
            size = convertSize(size);
            g.FillRectangle(new SolidBrush(Color.FromArgb(241, 241, 241)), new RectangleF(location, size));

            location = convertLocation(location2);
            size = convertSize(size2);
            g.FillRectangle(Brushes.White, new RectangleF(location, size));

            g.ResetTransform();
            g = null;
        }
        #endregion
        #region 坐标、大小转换,主要是考虑缩放因素
        /// <summary>
        /// 坐标转换,主要是考虑缩放因素
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        internal Point convertLocationWithZoom(PointF location)
        {
            // Millimetres to screen pixels: ToPixel, add the unzoomed offset, multiply by the zoom
            // and round. Example at 96 DPI, offset 100 and zoom 2: 10 mm gives 37.8 px, then
            // 137.8, then 275.6, rounded to 276.
            PointF pf = new PointF(ToPixel(location.X), ToPixel(location.Y));
            pf.X += m_offset.X;
            pf.Y += m_offset.Y;
            Point op = new Point((int)Math.Round(pf.X * m_zoom, 0), (int)Math.Round(pf.Y * m_zoom, 0));
            return op;
        }

        /// <summary>
        /// Converts millimetres to dots at the given DPI, rounds, and adds the dot offset of the
        /// label on the page; at 300 DPI, 10 mm becomes 118 dots before the offset is added.
        /// </summary>
        private Point convertPrinterLocation(float dpi, Point offset, PointF location)
        {
            Point op = new Point((int)Math.Round(ToPixel(dpi, location.X), 0), (int)Math.Round(ToPixel(dpi, location.Y), 0));
            op.Offset(offset);
            return op;
        }

        /// <summary>
        /// Like convertLocationWithZoom but unrounded and without the zoom, for drawing under the
        /// zoom transform.
        /// </summary>
        private PointF convertLocation(PointF location)
        {
            PointF pf = new PointF(ToPixel(location.X), ToPixel(location.Y));
            pf.X += m_offset.X;
            pf.Y += m_offset.Y;
            return pf;
        }

        /// <summary>
        /// Example: 50 × 30 mm at 203 DPI gives 399.6 × 239.8, rounded to 400 × 240 dots.
        /// </summary>
        private Size convertPrinterSize(float dpi, SizeF size)
        {
            return new Size((int)Math.Round(ToPixel(dpi, size.Width), 0), (int)Math.Round(ToPixel(dpi, size.Height), 0));
        }

        /// <summary>
        /// 大小转换,主要是考虑缩放因素
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        internal Size convertSizeWithZoom(SizeF size)
        {
            // The zoom is applied before converting, which gives the same value as converting
            // first; 20 mm at 96 DPI and zoom 1.5 becomes 30 mm, then 113.4 px, rounded to 113.
            return new Size((int)Math.Round(ToPixel(size.Width * m_zoom), 0), (int)Math.Round(ToPixel(size.Height * m_zoom), 0));
        }

        /// <summary>
        /// Turns a mouse move between two control points into millimetres: each point is unzoomed
        /// and has the offset removed before the difference is taken, so the offset cancels.
        /// Example at zoom 2 and 96 DPI: a 20-pixel move is 10 unzoomed pixels, about 2.65 mm.
        /// </summary>
        private SizeF PixelToMMWithZoom(Point opt, Point npt)
        {
            return new SizeF(ToMM(npt.X / m_zoom - m_offset.X) - ToMM(opt.X / m_zoom - m_offset.X), ToMM(npt.Y / m_zoom - m_offset.Y) - ToMM(opt.Y / m_zoom - m_offset.Y));
        }

        private SizeF convertSize(SizeF size)
        {
            return new SizeF(ToPixel(size.Width), ToPixel(size.Height));
        }
        #endregion
        #region mm--> pixel --> inch
        /// <summary>
        /// 毫米转象素
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        internal float ToPixel(float mm)
        {
            // Uses the DPI of m_graphics, which is the screen's before the window exists and the
            // control's afterwards, with 25.4 mm per inch; at 96 DPI, 25.4 mm gives 96 px.
            return m_graphics.DpiX * mm / 25.4F;
        }
        /// <summary>
        /// 毫米转象素
        /// </summary>
        /// <param name="dpi"></param>
        /// <param name="mm"></param>
        /// <returns></returns>
        private float ToPixel(float dpi, float mm)
        {
            // The same conversion at a caller-given DPI, used for printer dots and image export.
            return dpi * mm / 25.4F;
        }


        /// <summary>
        /// 象素转毫米
        /// </summary>
        /// <param name="pixel"></param>
        /// <returns></returns>
        internal float ToMM(float pixel)
        {
            // Inverse of ToPixel; at 96 DPI, 48 px gives 12.7 mm.
            return pixel / m_graphics.DpiX * 25.4F;
        }

        /// <summary>
        /// 象素转毫米
        /// </summary>
        /// <param name="dpi"></param>
        /// <param name="pixel"></param>
        /// <returns></returns>
        private float ToMM(float dpi, float pixel)
        {
            return pixel / dpi * 25.4F;
        }
        #endregion
        #region GetUnsignedRectangle得用一个矩形
        /// <summary>
        /// 得用一个矩形
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        internal static Rectangle GetUnsignedRectangle(Rectangle rec)
        {
            // Normalises a rectangle drawn backwards: a negative width moves X to the other edge
            // and flips the sign, and height likewise. Example: X 50 with width -30 becomes X 20
            // with width 30; zero and positive sizes pass through unchanged.
            Rectangle r = rec;
            if (rec.Width < 0)
            {
                r.X = rec.X + rec.Width;
                r.Width = -rec.Width;
            }
            if (rec.Height < 0)
            {
                r.Y = rec.Y + rec.Height;
                r.Height = -rec.Height;
            }
            return r;
        }
        /// <summary>
        /// 得用一个矩形
        /// </summary>
        /// <param name="rec"></param>
        /// <returns></returns>
        internal static RectangleF GetUnsignedRectangle(RectangleF rec)
        {
            RectangleF r = rec;
            if (rec.Width < 0)
            {
                r.X = rec.X + rec.Width;
                r.Width = -rec.Width;
            }
            if (rec.Height < 0)
            {
                r.Y = rec.Y + rec.Height;
                r.Height = -rec.Height;
            }
            return r;
        }
        #endregion
        #region 最大矩形
        /// <summary>
        /// 最大矩形
        /// </summary>
        /// <param name="rec1"></param>
        /// <param name="rec2"></param>
        /// <returns></returns>
        internal static Rectangle GetMaxRectangle(Rectangle rec1, Rectangle rec2)
        {
            // Returns the smallest rectangle holding both inputs; (0,0,10,10) and (5,5,10,10) give
            // (0,0,15,15).
            Point pt1 = new Point(rec1.X, rec1.Y);
            Point pt2 = new Point(rec1.X + rec1.Width, rec1.Y + rec1.Height);

            if (rec1.X > rec2.X)
            {
                pt1.X = rec2.X;
            }
            if (rec1.Y > rec2.Y)
            {
                pt1.Y = rec2.Y;
            }
            if ((rec2.X + rec2.Width) > (rec1.X + rec1.Width))
            {
                pt2.X = rec2.X + rec2.Width;
            }
            if ((rec2.Y + rec2.Height) > (rec1.Y + rec1.Height))
            {
                pt2.Y = rec2.Y + rec2.Height;
            }

            Rectangle recTmp = GetUnsignedRectangle(new Rectangle(pt1, new Size(pt2.X - pt1.X, pt2.Y - pt1.Y)));
            return recTmp;
        }
        #endregion
        #region 逆旋转Point
        /// <summary>
        /// 逆旋转Point
        /// </summary>
        /// <param name="center"></param>
        /// <param name="point"></param>
        /// <param name="angleInDegree"></param>
        /// <returns></returns>
        protected PointF UnrotatePoint(PointF center, PointF point, float angleInDegree)
        {
            // Turns point about center by minus the angle: the point is moved to the origin,
            // turned by the matrix and moved back. With the y axis pointing down, a positive GDI+
            // angle turns clockwise on screen, so this turns counter-clockwise.
            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
            m.Rotate(-angleInDegree);
            var pts = new PointF[] { new PointF(point.X - center.X, point.Y - center.Y) };
            m.TransformPoints(pts);
            return new PointF(center.X + pts[0].X, center.Y + pts[0].Y);
        }
        #endregion
        #region 顺旋转Point
        /// <summary>
        /// 顺旋转Point
        /// </summary>
        /// <param name="center"></param>
        /// <param name="point"></param>
        /// <param name="angleInDegree"></param>
        /// <returns></returns>
        protected PointF RotatePoint(PointF center, PointF point, float angleInDegree)
        {
            // Inverse of UnrotatePoint for the same center and angle; center (0,0), point (1,0)
            // and 90 degrees give (0,1).
            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
            m.Rotate(angleInDegree);
            var pts = new PointF[] { new PointF(point.X - center.X, point.Y - center.Y) };
            m.TransformPoints(pts);
            return new PointF(center.X + pts[0].X, center.Y + pts[0].Y);
        }
        #endregion
        #region 鼠标按键事件处理函数 MouseUp
        /// <summary>
        /// 鼠标松开时事件函数  MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            // Finishes the gesture begun in MouseDown. The rubber band is taken into unzoomed
            // pixels, and every element whose PixelPath region overlaps it is added to the
            // selection.
            if (m_selecting)
            {
                Point pt = m_startPosition;
                // The press point and the cursor movement are divided by the zoom so the rectangle
                // is in the same unzoomed pixel space as PixelPath.
                RectangleF rec = new RectangleF(pt.X / m_zoom, pt.Y / m_zoom, (Cursor.Position.X - m_startCursorPosition.X) / m_zoom, (Cursor.Position.Y - m_startCursorPosition.Y) / m_zoom);
                rec = Canvas.GetUnsignedRectangle(rec);

                List<BaseElement> items = new List<BaseElement>();
                foreach (BaseElement be2 in m_doc.AllElements)
                {
                    BaseElement item = be2;

                    if (!m_showNoPrintElement && item.Visible == false)
                    {
                        continue;
                    }

                    // Partial overlap counts: Region.IsVisible is true when any part of the
                    // rectangle lies inside the element's path.
                    Region rg = new Region(item.PixelPath);

                    if (rg.IsVisible(rec))
                    {
                        items.Add(item);
                    }
                }
                // MouseDown cleared the selection before rubber-banding, so the elements found
                // here become the whole selection.
                this.AddSelectedElement(items);
                this.Invalidate();
            }
            else if (m_resizing)
            {
                // After a resize, barcodes are auto-sized again from their final size, and one
                // undo step covers the whole drag.
                BaseElement item = m_resizeCorner.RelationElement;
                //解决拉大条码大小时纠错码重叠的问题
                if (item is Barcode2DElement)
                {
                    SizeF sizePixel = this.convertSize(item.Size);
                    Barcode2DElement be = (Barcode2DElement)item;
                    SizeF s = be.DoAutoSize(m_graphics, sizePixel);
                    item.Size = new SizeF(this.ToMM(s.Width), this.ToMM(s.Height));
                }
                else if (item is Barcode1DElement)
                {
                    SizeF sizePixel = this.convertSize(item.Size);
                    Barcode1DElement be = (Barcode1DElement)item;
                    SizeF s = be.DoAutoSize(m_graphics, sizePixel);
                    item.Size = new SizeF(this.ToMM(s.Width), this.ToMM(s.Height));
                }
                this.AddUndo();
            }
            else if (m_draging)
            {
                // A drag records one undo step at release; the moves in MouseMove record none.
                this.AddUndo();
            }

            // All gesture flags and the host-set MovingMode are cleared, then ElementSelection is
            // raised so panels show the final selection, positions and sizes.
            m_moving = false;
            m_resizing = false;
            m_draging = false;
            m_selecting = false;
            m_movingMode = false;
            if (ElementSelectionEvent != null)
            {
                ElementSelectionEvent(this, new ElementSelectionEventArgs(m_doc.SelectedElements));
            }
        }
        #endregion
        #region 鼠标按键事件处理函数 MouseDown
        /// <summary>
        /// 鼠标按下时事件函数 MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_MouseDown(object sender, MouseEventArgs e)
        {
            // Any open inline editor named txtEdit is committed and removed first by calling its
            // LostFocus handler directly.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is TextBox && this.Controls[i].Name.Equals("txtEdit"))
                {
                    tb_LostFocus(this.Controls[i], null);
                }
            }

            // A right-button press pans, the same as MovingMode.
            if (e.Button == MouseButtons.Right)
            {
                m_movingMode = true;
            }
            if (m_movingMode)
            {
                // Panning records the press point; MouseMove then shifts m_offset by each
                // movement.
                m_moving = true;
                m_oPoint = e.Location;
            }
            else
            {
                m_moving = false;
                bool shouldSelecting = true;

                // Handles are tested first, against the raw control point, because they are drawn
                // in screen pixels; a handle press starts a resize and skips element hit testing.
                if (!m_noResize)
                {
                    for (int i = 0; i < m_corners.Count; i++)
                    {
                        if (m_corners[i].PixelPath.IsVisible(e.Location))
                        {
                            shouldSelecting = false;
                            m_resizing = true;
                            m_resizeCorner = m_corners[i];
                            m_oPoint = e.Location;
                            break;
                        }
                    }
                }

                if (shouldSelecting)
                {
                    // Elements are tested from last to first so the one painted on top wins; their
                    // paths are in unzoomed pixels, so the mouse point is divided by the zoom.
                    for (int i = m_doc.AllElements.Count - 1; i >= 0; i--)
                    {
                        BaseElement item = m_doc.AllElements[i];

                        if (!m_showNoPrintElement && item.Visible == false)
                        {
                            continue;
                        }

                        if (item.PixelPath.IsVisible(new Point((int)(e.X / m_zoom), (int)(e.Y / m_zoom))))
                        {
                            shouldSelecting = false;
                            m_draging = true;
                            // Pressing an element that is already selected keeps the whole
                            // selection so it drags together; pressing an unselected one replaces
                            // the selection, or adds to it while Ctrl is held.
                            bool b = false;
                            foreach (BaseElement bi in m_doc.SelectedElements)
                            {
                                if (bi.Equals(item))
                                {
                                    b = true;
                                    break;
                                }
                            }
                            if (!b)
                            {
                                m_dragingElement = item;
                                if (!m_controlPressed)
                                {
                                    m_doc.ClearSelectedElements();
                                }
                                AddSelectedElement(item);
                            }
                            m_oPoint = e.Location;
                            break;
                        }
                    }
                }

                // A press on empty space clears the selection and starts a rubber band from this
                // point.
                if (shouldSelecting)
                {
                    m_doc.ClearSelectedElements();
                    m_selecting = true;
                    m_startPosition = e.Location;
                    m_startCursorPosition = Cursor.Position;
                }
                m_startPosition = e.Location;
                m_startCursorPosition = Cursor.Position;
            }
            this.Invalidate();
        }
        #endregion
        #region 鼠标移动事件处理函数 MouseMove
        /// <summary>
        /// 鼠标移动时事件函数 MouseMove
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_moving)
            {
                // Panning: the movement is divided by the zoom and added to the unzoomed offset,
                // rounded to whole pixels; at zoom 2 a 15-pixel move adds 7.5, rounded to 8.
                m_offset = new Point(m_offset.X + (int)Math.Round((float)((e.Location.X - m_oPoint.X) / m_zoom), 0),
                                     m_offset.Y + (int)Math.Round((float)((e.Location.Y - m_oPoint.Y) / m_zoom), 0));
                m_oPoint = e.Location;
                if (CanvasChanged != null)
                {
                    CanvasEventArgs eve = new CanvasEventArgs();
                    eve.Offset = m_offset;
                    eve.Zoom = m_zoom;
                    CanvasChanged(this, eve);
                }
            }
            else if (m_resizing)
            {
                // Resize: the mouse movement since the last move, in millimetres, is applied
                // according to the grabbed handle.
                BaseElement be = m_resizeCorner.RelationElement;
                SizeF sizeF = PixelToMMWithZoom(m_oPoint, e.Location);

                //旋转线条的特殊处理
                if (be is LineElement)
                {
                    // For lines the movement is projected on the line's direction: at angles that
                    // are not multiples of 90, and at 0 or 180, the width change is divided by the
                    // cosine; at 90 and 270 the height change is divided by the sine, avoiding a
                    // zero cosine. At 0 degrees a 5 mm drag right gives 5; at 90 a 5 mm drag down
                    // gives 5.
                    float realLength;
                    if (be.Rotation % 90 != 0 || be.Rotation % 180 == 0)
                    {
                        realLength = sizeF.Width / (float)Math.Cos(Math.PI * be.Rotation / 180);
                    }
                    else
                    {
                        realLength = sizeF.Height / (float)Math.Sin(Math.PI * be.Rotation / 180);
                    }
                    PointF ptCenter;
                    PointF ptTemp;
                    switch (m_resizeCorner.CornerType)
                    {
                        // Left handle: the rotated start point moves by the projected length along
                        // the line, the new centre moves half as far, and the point is unrotated
                        // around that centre to give the stored Location; the width shrinks by the
                        // length. At 0 degrees a 5 mm drag left gives -5, so Location.X drops 5
                        // and the width grows 5.
                        case Corner.CornerPosition.MiddleLeft:
                            //左侧中心点旋转后的位置
                            ptCenter=new PointF(be.Location.X + be.Size.Width / 2, be.Location.Y + be.Size.Height / 2);
                            ptTemp = this.RotatePoint(ptCenter, be.Location, be.Rotation);
                            //新的中心点坐标
                            ptCenter = new PointF(be.Location.X + be.Size.Width / 2 + realLength/2 * (float)Math.Cos(Math.PI * be.Rotation / 180),
                                                  be.Location.Y + be.Size.Height / 2 + realLength/2 * (float)Math.Sin(Math.PI * be.Rotation / 180));
                            ptTemp = new PointF(ptTemp.X + realLength * (float)Math.Cos(Math.PI * be.Rotation / 180), ptTemp.Y + realLength * (float)Math.Sin(Math.PI * be.Rotation / 180));
                            ptTemp = this.UnrotatePoint(ptCenter, ptTemp, be.Rotation);
                            be.Location = ptTemp;
                            be.Size = new SizeF(be.Size.Width - realLength, be.Size.Height);
                            break;
                        // Right handle: the width grows by the projected length and Location is
                        // recomputed around the centre moved by half of it, so the start point
                        // stays put on screen. At 0 degrees Location is unchanged and a 5 mm drag
                        // right adds 5 mm.
                        case Corner.CornerPosition.MiddleRight:
                            ptCenter = new PointF(be.Location.X + be.Size.Width / 2, be.Location.Y + be.Size.Height / 2);
                            ptTemp = this.RotatePoint(ptCenter, be.Location, be.Rotation);
                            //新的中心点坐标
                            ptCenter = new PointF(be.Location.X + be.Size.Width / 2 + realLength / 2 * (float)Math.Cos(Math.PI * be.Rotation / 180),
                                                  be.Location.Y + be.Size.Height / 2 + realLength / 2 * (float)Math.Sin(Math.PI * be.Rotation / 180));
                            ptTemp = this.UnrotatePoint(ptCenter, ptTemp, be.Rotation);
                            be.Location = ptTemp;
                            be.Size = new SizeF(be.Size.Width + realLength, be.Size.Height);
                            break;
                    }
                }
                else
                {
                    // Top and left handles move Location by the movement and shrink the size by
                    // it, keeping the opposite edge fixed; bottom and right handles change only
                    // the size. These cases ignore Rotation. Example: TopLeft dragged (2, 1) mm
                    // moves Location by (2, 1) and reduces the size by (2, 1).
                    switch (m_resizeCorner.CornerType)
                    {
                        case Corner.CornerPosition.BottomRight:
                            be.Size = new SizeF(be.Size.Width + sizeF.Width, be.Size.Height + sizeF.Height);
                            break;
                        case Corner.CornerPosition.MiddleRight:
                            be.Size = new SizeF(be.Size.Width + sizeF.Width, be.Size.Height);
                            break;
                        case Corner.CornerPosition.BottomMiddle:
                            be.Size = new SizeF(be.Size.Width, be.Size.Height + sizeF.Height);
                            break;
                        case Corner.CornerPosition.TopLeft:
                            be.Location = new PointF(be.Location.X + sizeF.Width, be.Location.Y + sizeF.Height);
                            be.Size = new SizeF(be.Size.Width - sizeF.Width, be.Size.Height - sizeF.Height);
                            break;
                        case Corner.CornerPosition.TopMiddle:
                            be.Location = new PointF(be.Location.X, be.Location.Y + sizeF.Height);
                            be.Size = new SizeF(be.Size.Width, be.Size.Height - sizeF.Height);
                            break;
                        case Corner.CornerPosition.MiddleLeft:
                            be.Location = new PointF(be.Location.X + sizeF.Width, be.Location.Y);
                            be.Size = new SizeF(be.Size.Width - sizeF.Width, be.Size.Height);
                            break;
                        case Corner.CornerPosition.TopRight:
                            be.Location = new PointF(be.Location.X, be.Location.Y + sizeF.Height);
                            be.Size = new SizeF(be.Size.Width + sizeF.Width, be.Size.Height - sizeF.Height);
                            break;
                        case Corner.CornerPosition.BottomLeft:
                            be.Location = new PointF(be.Location.X + sizeF.Width, be.Location.Y);
                            be.Size = new SizeF(be.Size.Width - sizeF.Width, be.Size.Height + sizeF.Height);
                            break;
                    }
                }
                //do minSize
                if (be is Barcode2DElement)
                {
                    // 2D barcodes are kept at least as wide as their minimum: CalcMinSize gives it
                    // in pixels, and when it is wider than the current size the minimum width and
                    // height replace the size. DoAutoSize is also called, for element types that
                    // resize themselves there.
                    SizeF osizeF = this.convertSize(be.Size);
                    Barcode2DElement be2d = (Barcode2DElement)be;
                    SizeF s = be2d.CalcMinSize(m_graphics, osizeF);
                    
                    //其它DLL的DoAutoSize函数可能包含了resize的处理
                    be2d.DoAutoSize(m_graphics, osizeF);

                    if (s.Width > osizeF.Width)
                    {
                        be.Size = new SizeF(this.ToMM(s.Width), this.ToMM(s.Height));
                    }
                    // m_oPoint advances only after the size is settled, so the next move applies
                    // only the next change.
                    m_oPoint = e.Location;
                }
                else if (be is Barcode1DElement)
                {
                    // 1D barcodes test width and height separately; when both are below their
                    // minimum, the second assignment runs last and sets the minimum height with
                    // the current width.
                    SizeF osizeF = this.convertSize(be.Size);
                    Barcode1DElement be2d = (Barcode1DElement)be;
                    SizeF s = be2d.CalcMinSize(m_graphics, osizeF);
                    be2d.DoAutoSize(m_graphics, osizeF);
                    if (s.Width > osizeF.Width)
                    {
                        be.Size = new SizeF(this.ToMM(s.Width), this.ToMM(osizeF.Height));
                    }
                    if (s.Height > osizeF.Height)
                    {
                        be.Size = new SizeF(this.ToMM(osizeF.Width), this.ToMM(s.Height));
                    }
                    m_oPoint = e.Location;
                }
                else
                {
                    // Other elements always take CalcMinSize's result and then ReCalcSize's, so
                    // each element type decides its final size on every move.
                    SizeF osizeF = this.convertSize(be.Size);
                    SizeF s = be.CalcMinSize(m_graphics, osizeF);
                    {
                        be.Size = new SizeF(this.ToMM(s.Width), this.ToMM(s.Height));
                        be.Size = be.ReCalcSize(m_graphics, be.Size);
                        m_oPoint = e.Location;
                    }
                }
            }
            else if (m_draging)
            {
                // Drag: every unlocked selected element moves by the same millimetre change;
                // locked ones stay where they are but remain selected.
                SizeF sizeF = PixelToMMWithZoom(m_oPoint, e.Location);
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (be.Locked == false)
                    {
                        be.Location = new PointF(be.Location.X + sizeF.Width, be.Location.Y + sizeF.Height);
                    }
                }
                m_oPoint = e.Location;
            }
            else if (m_selecting)
            {
                // Rubber band: the rectangle is recomputed here and the Invalidate below repaints
                // it.
                Rectangle rect = new Rectangle(m_startPosition, new System.Drawing.Size(Cursor.Position.X - m_startCursorPosition.X, Cursor.Position.Y - m_startCursorPosition.Y));
                rect = Canvas.GetUnsignedRectangle(rect);
                if (m_lastRect.Width == 0 && m_lastRect.Height == 0)
                {
                }
                else
                {
                    rect = Canvas.GetMaxRectangle(rect, m_lastRect);
                }
            }
            else
            {
                // No gesture: the cursor shows a resize arrow for the first handle under the
                // mouse, or the default arrow. Corners get diagonal arrows, middle-left and
                // middle-right horizontal ones, top- and bottom-middle vertical ones.
                bool shouldChangeMouseIco = false;
                for (int i = 0; i < m_corners.Count; i++)
                {
                    if (m_corners[i].PixelPath.IsVisible(e.Location))
                    {
                        switch (m_corners[i].CornerType)
                        {
                            case Corner.CornerPosition.TopLeft:
                            case Corner.CornerPosition.BottomRight:
                                this.Cursor = Cursors.SizeNWSE;
                                break;
                            case Corner.CornerPosition.TopRight:
                            case Corner.CornerPosition.BottomLeft:
                                this.Cursor = Cursors.SizeNESW;
                                break;
                            case Corner.CornerPosition.MiddleLeft:
                            case Corner.CornerPosition.MiddleRight:
                                this.Cursor = Cursors.SizeWE;
                                break;
                            case Corner.CornerPosition.TopMiddle:
                            case Corner.CornerPosition.BottomMiddle:
                                this.Cursor = Cursors.SizeNS;
                                break;
                        }
                        shouldChangeMouseIco = true;
                        break;
                    }
                }

                if (!shouldChangeMouseIco)
                {
                    this.Cursor = Cursors.Default;
                }
            }
            // Every move repaints the whole control, plain hovering included.
            this.Invalidate();
        }
        #endregion
        #region Copy 复制元素函数
        /// <summary>
        /// Offset in millimetres for the next paste: Copy resets it to 2 and each Paste adds 2, so
        /// repeated pastes of one copy land 2, 4 and 6 mm away. Being static, it is shared by every
        /// canvas in the process.
        /// </summary>
        private static int m_pasteStep = 2;
        /// <summary>
        /// 复制元素
        /// </summary>
        public void Copy()
        {
            // With nothing selected the clipboard is left untouched.
            if (m_doc.SelectedElements.Count == 0)
            {
                return;
            }

            // Each selected element is written as its own XML element under one eLabel root and
            // put on the clipboard as a string in the registered LabelExpert Element Collection
            // format, which Paste reads back.
            System.Xml.XmlElement[] xes = new XmlElement[m_doc.SelectedElements.Count];

            XmlDocument xd = new XmlDocument();
            System.Xml.XmlElement xe1 = xd.CreateElement("", "eLabel", "");

            for (int i = 0; i < xes.Length; i++)
            {
                System.Xml.XmlElement xeItem;
                xeItem = m_doc.SelectedElements[i].ToXmlElement(xd);
                xe1.AppendChild(xeItem);
            }

            xd.AppendChild(xe1);
            DataObject dob = new DataObject(DataFormats.GetFormat("LabelExpert Element Collection").Name, xd.OuterXml);
            Clipboard.SetDataObject(dob);
            // Copy raises CanvasChanged even though the document itself is unchanged.
            if (CanvasChanged != null)
            {
                CanvasEventArgs e = new CanvasEventArgs();
                e.Offset = m_offset;
                e.Zoom = m_zoom;
                CanvasChanged(this, e);
            }
            m_pasteStep = 2;
        }
        #endregion
        #region Cut 剪切元素函数
        /// <summary>
        /// 剪切元素
        /// </summary>
        public void Cut()
        {
            // Copy runs before the delete so the clipboard holds the elements; one undo step
            // follows.
            this.Copy();
            m_doc.DeleteSelectedElements();
            this.Invalidate();
            this.AddUndo();
        }
        #endregion
        #region Paste 粘贴元素函数

        /// <summary>
        /// 粘贴元素
        /// </summary>
        public void Paste()
        {
            // Two clipboard formats are accepted: the XML written by Copy, and a second, binary
            // format read by GetBartenderElement.
            IDataObject dt = Clipboard.GetDataObject();
            DataFormats.Format format = DataFormats.GetFormat("LabelExpert Element Collection");
            if (dt.GetDataPresent(format.Name))
            {
                string text = (string)dt.GetData(format.Name);
                XmlDocument xdoc = new XmlDocument();
                // With no resolver set, external references in the pasted text are not fetched.
                xdoc.XmlResolver = null;
                xdoc.LoadXml(text);
                XmlNodeList xnlControl = xdoc.SelectNodes("eLabel/control");
                BaseElement[] certainclass = new BaseElement[xnlControl.Count];
                for (int i = 0; i < xnlControl.Count; i++)
                {
                    // The first attribute of each control node holds the class name; LabelExpert
                    // plus that name is created by reflection, so the attribute order written by
                    // ToXmlElement matters. An unknown name makes CreateInstance return null and
                    // the next call throw.
                    string controlName = xnlControl[i].Attributes[0].InnerText;

                    Assembly assembly = Assembly.GetExecutingAssembly();
                    //过程：先加载程序集 --> 然后返回Type --> 创建实例
                    //创建实例的过程：先获取构造器 --> 后构造实例
                    BaseElement baseElement = (BaseElement)assembly.CreateInstance("LabelExpert." + controlName);
                    baseElement.FromXmlElement(xnlControl[i]);
                    baseElement.Container = this;
                    //如果是拷贝过来的，重新指向
                    for (int k = 0; k < baseElement.m_sr.ListSN.Count; k++)
                    {
                        // Sequences whose names already exist in the document, compared ignoring
                        // case, get a fresh number from XLFunctions.m_share_sn and a name made of
                        // a fixed prefix and that number, so pasted sequences get names distinct
                        // from the existing ones.
                        bool isCopySeq = false;
                        for (int l = 0; l < m_doc.AllElements.Count; l++)
                        {
                            for (int m = 0; m < m_doc.AllElements[l].m_sr.ListSN.Count; m++)
                            {
                                if (m_doc.AllElements[l].m_sr.ListSN[m].SequenceName.Equals(baseElement.m_sr.ListSN[k].SequenceName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    isCopySeq = true;
                                    break;
                                }
                            }
                        }
                        if (isCopySeq)
                        {
                            baseElement.m_sr.ListSN[k].SequenceNumber = XLFunctions.m_share_sn;
                            baseElement.m_sr.ListSN[k].SequenceName = "共享变量" + XLFunctions.m_share_sn;
                            XLFunctions.m_share_sn++;
                        }
                    }

                    certainclass[i] = baseElement;
                }
                // Each AddElement call renames the element, clears the selection and selects only
                // that element; AddSelectedElement after the loop selects the whole pasted set.
                m_doc.ClearSelectedElements();
                foreach (BaseElement be in certainclass)
                {
                    // The cascade offset moves every pasted element by the same amount, keeping
                    // their layout.
                    be.Location = new PointF(be.Location.X + m_pasteStep, be.Location.Y + m_pasteStep);
                    // false: a single undo step is recorded for the whole paste below.
                    AddElement(be, false);
                }
                AddSelectedElement(certainclass);
            }
            //标签剪贴
            else if (dt.GetDataPresent("Bar Tender Format"))
            {
                // The clipboard data for this format is cast to a MemoryStream.
                MemoryStream fs = (MemoryStream)Clipboard.GetData("Bar Tender Format");
                GetBartenderElement(fs);
            }
            this.Invalidate();
            // The cascade advances and an undo step is recorded even when the clipboard held
            // neither format.
            m_pasteStep += 2;
            AddUndo();
        }
        #endregion
        #region Delete 删除元素函数
        /// <summary>
        /// 删除选中的元素
        /// </summary>
        public void Delete()
        {
            // Also reached through Delete and Backspace in Canvas_KeyUp.
            m_doc.DeleteSelectedElements();
            this.Invalidate();
            this.AddUndo();
        }
        #endregion



        /// <summary>
        /// Imports elements from a binary clipboard block by fixed offsets and marker searches. It
        /// seeks to a fixed start and reads a 2-byte length and that many bytes as the first
        /// control's type name, then loops once per control, reading position, sequence and font
        /// fields and adding a text element. It returns, keeping what was already added, when a
        /// position is out of range, a font size is not positive or a following type name is
        /// unknown.
        /// </summary>
        private void GetBartenderElement(MemoryStream fs1)
        {
            int find_offset = 250;//一般在此处之后，存在控件信息。
            int pos, len;
            byte[] bytes, strFont, var;
            bool hasSeq = false;
            int type, intValue;
            float value, x;
            string str;
            string name;
            int seqIndex;
            bool isFindBarcode, isFindControl, isCorrectName;
            float logWidth;
            float controlFontsize;
            string controlFontname;
            // Type names accepted for the controls after the first; any other name ends the
            // import.
            string[] controlNames = { "BcC128Data", "BcC39RegularData", "BcC39FullAsciiData", "TextData", "BoxData",
                                      "LineData", "PictureData", "BcC93Data", "BcCodabarData", "BcDatamatrixData",
                                      "BcMaxicodeData", "BcPdf417Data", "BcMicroPdf417Data", "BcQrcodeData", "BcI25Data",
                                      "BcPlesseyData", "BcUPCAData", "BcUPCEData", "BcEAN13Data", "BcEAN8Data",
                                      "BcSup2Data", "BcSup5Data", "BcZipData", "BcAustPostData", "BcKixData", "BcKixData" };
            StringBuilder sb = new StringBuilder();

            // A fixed start position plus 11 bytes places the stream at the first type name's
            // length field.
            fs1.Seek(find_offset, SeekOrigin.Begin);
            fs1.Seek(11, SeekOrigin.Current);

            //控件类型名称
            len = 2;
            bytes = new byte[len];
            pos = fs1.Read(bytes, 0, bytes.Length);
            // A 16-bit length in machine byte order, followed by the name bytes; bytes 08 00 give
            // a length of 8 on a little-endian machine.
            len = BitConverter.ToInt16(bytes, 0);
            bytes = new byte[len];
            fs1.Read(bytes, 0, bytes.Length);
            str = GetString(bytes);
            sb.Append("控件类型：" + str + "\r\n");
            name = str;
            // Every type name maps to the same placeholder element, which this loop fills in and
            // adds.
            BaseElement be = GetElementByBartenderName(name);

            while (true)
            {
                #region 坐标
                //坐标信息，单位为千分之一英寸
                len = 4;
                bytes = new byte[len];
                pos = fs1.Read(bytes, 0, bytes.Length);
                // Position is two 32-bit integers in thousandths of an inch, turned into
                // millimetres, so 1000 gives 25.4 mm. A value outside ±200 mm on either axis ends
                // the import, which is the loop's stop test.
                intValue = BitConverter.ToInt32(bytes, 0);
                value = intValue * 25.4f / 1000.0f;
                sb.Append("坐标（毫米）：" + value);
                x = value;

                len = 4;
                bytes = new byte[len];
                pos = fs1.Read(bytes, 0, bytes.Length);
                intValue = BitConverter.ToInt32(bytes, 0);
                value = intValue * 25.4f / 1000.0f;
                sb.Append("," + value + "\r\n");
                if (value > -200 && value < 200 && x > -200 && x < 200)
                {
                    be.Location = new PointF(x, value);
                }
                else
                {
                    return;
                }
                #endregion

                #region 定位textdata
                // Fixed gaps and length-prefixed fields (SkipOneVar) are read past; the strings
                // read are overwritten and not kept.
                fs1.Seek(12, SeekOrigin.Current);

                //text的变量名
                str = SkipOneVar(fs1);
                //text中实际存储的文本内容
                fs1.Seek(25, SeekOrigin.Current);
                str = SkipOneVar(fs1);
                fs1.Seek(6, SeekOrigin.Current);

                len = 2;
                bytes = new byte[len];
                pos = fs1.Read(bytes, 0, bytes.Length);
                // Two 0xFF bytes here mean 12 more bytes are skipped before the font search.
                if (bytes[0] == 255 && bytes[1] == 255)
                {
                    fs1.Seek(12, SeekOrigin.Current);
                }
                #endregion

                #region 定位font
                // Index into be.m_sr.ListSN for this control's sequence; the code expects an entry
                // at that index to exist.
                seqIndex = 0;
                // Each pass looks for one font block: it reads a 100-byte window, finds the
                // 12-byte marker in it, then seeks back the window length and forward to the
                // marker's end. The same read, search and seek-back pattern is used below with
                // 1024- and 100-byte windows.
                do
                {
                    len = 100;
                    bytes = new byte[len];
                    fs1.Read(bytes, 0, bytes.Length);
                    //0x01、“1”、0x07、“1”、“000000”、0x01、“1”
                    var = new byte[] {(byte)0x01,(byte)0x31,(byte)0x07,(byte)0x31,(byte)0x30,(byte)0x30,
                                    (byte)0x30,(byte)0x30,(byte)0x30,(byte)0x30,(byte)0x01,(byte)0x31};
                    pos = GetStartIndex(bytes, var, 0);
                    if (pos < 0)
                    {
                        break;
                    }
                    fs1.Seek(-len, SeekOrigin.Current);
                    fs1.Seek(pos + 12, SeekOrigin.Current);
                    //序列选项标识字节
                    len = 1;
                    bytes = new byte[len];
                    pos = fs1.Read(bytes, 0, bytes.Length);

                    // A flag byte of 1 marks the element's sequence as a counter, and the type
                    // byte that follows then picks its character set.
                    if (bytes[0] == (int)0x01)
                    {
                        sb.Append("有序列选项\r\n");
                        hasSeq = true;
                        be.m_sr.ListSN[seqIndex].DST = Sequence.DataSourceType.Sequence;
                    }
                    else
                    {
                        hasSeq = false;
                    }

                    fs1.Seek(20, SeekOrigin.Current);

                    len = 1;
                    bytes = new byte[len];
                    pos = fs1.Read(bytes, 0, bytes.Length);
                    type = 0;
                    if (hasSeq)
                    {
                        sb.Append("序列类型：" + bytes[0] + "\r\n");
                        type = bytes[0];
                        switch (type)
                        {
                            case 0://数字和大写字母
                                be.m_sr.ListSN[seqIndex].RuleString = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                                break;
                            case 1://数字
                                be.m_sr.ListSN[seqIndex].RuleString = "0123456789";
                                break;
                            case 2:
                                be.m_sr.ListSN[seqIndex].RuleString = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                                break;
                            case 3:
                                be.m_sr.ListSN[seqIndex].RuleString = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                                break;
                            case 4:
                                be.m_sr.ListSN[seqIndex].RuleString = "0123456789ABCDEF";
                                break;
                            case 5://除I、O以外的数字和大写字母串
                                be.m_sr.ListSN[seqIndex].RuleString = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";
                                break;
                        }
                    }
                    //3个方向标识字节 ff ff ff
                    fs1.Seek(3, SeekOrigin.Current);
                    // Type 6 carries its own character set as a 1-byte length and text. type stays
                    // 0 when there is no sequence, so only a sequence can take this branch.
                    if (type == 6)//字符串信息
                    {
                        len = 1;
                        bytes = new byte[len];
                        pos = fs1.Read(bytes, 0, bytes.Length);//长度字节  
                        len = bytes[0];
                        bytes = new byte[len];
                        pos = fs1.Read(bytes, 0, bytes.Length);
                        str = this.GetString(bytes);
                        sb.Append("序列字符串：" + str + "\r\n");
                        be.m_sr.ListSN[seqIndex].RuleString = str;
                        fs1.Seek(12, SeekOrigin.Current);
                    }
                    else
                    {
                        str = SkipOneVar(fs1);
                        fs1.Seek(8, SeekOrigin.Current);
                    }
                    //Functions and Subs 这个字符串作为开始标记
                    len = 1024;
                    // The text Functions and Subs anchors the next field; when it is missing the
                    // font loop ends.
                    bytes = new byte[len];
                    fs1.Read(bytes, 0, bytes.Length);
                    var = System.Text.Encoding.Default.GetBytes("Functions and Subs");
                    pos = GetStartIndex(bytes, var, 0);
                    if (pos < 0)
                    {
                        break;
                    }

                    fs1.Seek(-len, SeekOrigin.Current);
                    fs1.Seek(pos - 1, SeekOrigin.Current);
                    str = SkipOneVar(fs1);

                    //发现有序列时，应为 SerializationPage ，没序列时应为 PromptOptionsPage
                    len = 1024;
                    bytes = new byte[len];
                    fs1.Read(bytes, 0, bytes.Length);

                    // The next anchor name depends on whether a sequence was found; when it is
                    // missing the font loop ends.
                    if (hasSeq)
                    {
                        var = System.Text.Encoding.Default.GetBytes("SerializationPage");
                    }
                    else
                    {
                        var = System.Text.Encoding.Default.GetBytes("PromptOptionsPage");
                    }
                    pos = GetStartIndex(bytes, var, 0);
                    if (pos < 0)
                    {
                        break;
                    }

                    fs1.Seek(-len, SeekOrigin.Current);
                    fs1.Seek(pos - 1, SeekOrigin.Current);

                    str = SkipOneVar(fs1);

                    fs1.Seek(2, SeekOrigin.Current);

                    //text中实际存储的文本内容
                    str = SkipOneVar(fs1);
                    sb.Append("文本内容：" + str + "\r\n");
                    // The element's text comes from this field.
                    be.Text = str;

                    fs1.Seek(2, SeekOrigin.Current);

                    len = 4;
                    bytes = new byte[len];
                    pos = fs1.Read(bytes, 0, bytes.Length);
                    // Font size is a 32-bit value divided by 20 with the sign dropped, so 240
                    // gives 12. This value is only logged; the control font read later is the one
                    // applied.
                    intValue = (int)BitConverter.ToUInt32(bytes, 0);
                    value = Math.Abs(intValue / 20f);
                    sb.Append("字体大小：" + value + "\r\n");

                    fs1.Seek(24, SeekOrigin.Current);

                    len = 500;
                    bytes = new byte[len];
                    // The font name ends at the first zero byte of the 500-byte read; with no
                    // zero, all bytes read are used.
                    pos = fs1.Read(bytes, 0, bytes.Length);
                    //以00为字体名称的结束位置
                    for (int i = 0; i < pos; i++)
                    {
                        if (bytes[i] == 0)
                        {
                            pos = i;
                            break;
                        }
                    }
                    strFont = new byte[pos];
                    Array.Copy(bytes, 0, strFont, 0, strFont.Length);
                    str = GetString(strFont);
                    sb.Append("字体名称：" + str + "\r\n");

                    //字体缩放
                    pos = 45;//这个字节是说明百分之多少
                    // Scale is the 16-bit value at byte 45 of the same read, divided by 10, so
                    // 1000 gives 100.
                    strFont = new byte[2];
                    Array.Copy(bytes, pos, strFont, 0, strFont.Length);
                    intValue = BitConverter.ToInt16(strFont, 0);
                    value = intValue / 10.0f;
                    sb.Append("缩放比例：" + value + "\r\n");

                    //barcode数据
                    pos = pos + 16;

                    // The byte 16 past the scale field picks the branch: zero means barcode data
                    // follows; anything else means another text block, so a default sequence is
                    // added and the loop looks for the next font block.
                    intValue = bytes[pos];

                    isFindBarcode = false;
                    if (intValue == 0)
                    {
                        pos = pos - 1;
                        // Barcode module width in ten-thousandths of an inch and height in
                        // thousandths, both turned into millimetres: 100 gives 0.254 mm and 500
                        // gives 12.7 mm.
                        intValue = BitConverter.ToInt16(bytes, pos);

                        value = intValue * 25.4f / 10000.0f;
                        sb.Append("条码线宽：" + value + "\r\n");
                        logWidth = value;

                        pos = pos + 6;
                        intValue = BitConverter.ToInt16(bytes, pos);

                        value = intValue * 25.4f / 1000.0f;
                        sb.Append("条码高度：" + value + "\r\n");
                        // Only 1D barcode elements take these values; GetElementByBartenderName
                        // creates NoWrapTextElement instances.
                        if (be is Barcode1DElement)
                        {
                            ((Barcode1DElement)be).SetRateHeight(m_graphics, logWidth, value);
                        }
                        isFindBarcode = true;
                    }
                    else
                    {
                        isFindBarcode = false;
                        fs1.Seek(-500, SeekOrigin.Current);
                        fs1.Seek(pos + 1, SeekOrigin.Current);
                        // Default sequence for the extra text block; the seqIndex increment points
                        // the next pass at it.
                        be.m_sr.AddSequence(new Sequence(be,"12345678",Sequence.DataSourceType.FixedValue,"0123456789",true, 1, 1, false, "10000000", "00000001", "yyyyMMdd", false, 1, "day", "", ""));
                        seqIndex++;
                    }
                    if (isFindBarcode)
                    {
                        // Looks for sixteen 0xFF bytes in a row after the barcode fields; when
                        // found, the stream is placed 76 bytes past them, at the control font
                        // block.
                        isFindControl = false;

                        //找到连续16个 ff 的位置
                        for (int i = pos; i < bytes.Length - 16; i++)
                        {
                            isFindControl = false;
                            if (bytes[i] == 255)
                            {
                                isFindControl = true;
                                for (int j = 1; j < 16; j++)
                                {
                                    if (bytes[i + j] != (byte)255)
                                    {
                                        isFindControl = false;
                                    }
                                }
                            }
                            if (isFindControl)
                            {
                                pos = i;
                                break;
                            }
                        }


                        if (isFindControl)
                        {
                            fs1.Seek(-500, SeekOrigin.Current);
                            fs1.Seek(pos + 16, SeekOrigin.Current);
                            //76个任意值，然后是控件字体信息
                            fs1.Seek(76, SeekOrigin.Current);
                        }
                        // Barcode data ends the font search whether or not the run of 0xFF bytes
                        // was found.
                        break;
                    }
                } while (true);
                #endregion

                #region 控件字体信息

                // Control font: the size is a 32-bit value divided by 20 as above and the name
                // runs to the first zero byte; a size of zero or less ends the import before this
                // control is added.
                len = 4;
                bytes = new byte[len];
                pos = fs1.Read(bytes, 0, bytes.Length);
                intValue = (int)BitConverter.ToUInt32(bytes, 0);
                value = Math.Abs(intValue / 20f);
                sb.Append("控件字体大小：" + value + "\r\n");
                controlFontsize = value;

                fs1.Seek(24, SeekOrigin.Current);
                len = 500;
                bytes = new byte[len];
                pos = fs1.Read(bytes, 0, bytes.Length);

                for (int i = 0; i < pos; i++)
                {
                    if (bytes[i] == 0)
                    {
                        pos = i;
                        break;
                    }
                }

                strFont = new byte[pos];
                Array.Copy(bytes, 0, strFont, 0, strFont.Length);
                str = GetString(strFont);
                sb.Append("控件字体名称：" + str + "\r\n");
                controlFontname = str;

                if (controlFontsize <= 0)
                {
                    return;
                }
                // Applies the control font read above to the element.
                be.Font = new Font(controlFontname, controlFontsize);
                //水平缩放比例（int/10之后得到比例）
                pos = 45;//这个字节是说明百分之多少
                strFont = new byte[2];
                Array.Copy(bytes, pos, strFont, 0, strFont.Length);
                intValue = BitConverter.ToInt16(strFont, 0);
                value = intValue / 10.0f;
                sb.Append("控件缩放比例：" + value + "\r\n");

                // Only the horizontal scale is read; the vertical scale is fixed at 100.
                if (be is NoWrapTextElement)
                {
                    ((NoWrapTextElement)be).XScale = value;
                    ((NoWrapTextElement)be).YScale = 100;
                }
                #endregion

                // Each imported control goes through AddElement, so it is renamed, selected and
                // gets its own undo step.
                AddElement(be);

                #region 处理后续控件
                // After a text control, byte pos + 16 of the last 500-byte read decides what
                // follows: 128 repeats the type, 14 means a field and a 4-byte marker are skipped
                // first, and anything else skips 3 bytes. A new length-prefixed type name is then
                // read and must be one of controlNames.
                if (name.Equals("TextData"))//如果控件为text
                {
                    //检测pos位置读到的类型，如果为128则视为控件类型和前面一致
                    pos = pos + 16;
                    intValue = (int)bytes[pos];
                    if (intValue == 128)
                    {
                        // The relative seeks assume the full 500 bytes were read: going back 500
                        // returns to the start of that read, then forward to the chosen byte.
                        fs1.Seek(-500, SeekOrigin.Current);
                        fs1.Seek(pos + 1, SeekOrigin.Current);
                        sb.Append("\r\n");
                        sb.Append("后续控件类型不变：" + name + "\r\n");
                        be = GetElementByBartenderName(name);
                    }
                    else
                    {
                        fs1.Seek(-500, SeekOrigin.Current);
                        fs1.Seek(pos, SeekOrigin.Current);
                        if (intValue == (int)14)
                        {
                            //获取变量名
                            str = SkipOneVar(fs1);

                            len = 100;
                            bytes = new byte[len];
                            fs1.Read(bytes, 0, bytes.Length);

                            var = new byte[]{(byte)255,(byte)255,(byte)1,(byte)0};
                            pos = GetStartIndex(bytes, var, 0);
                            if (pos > 0)
                            {
                                fs1.Seek(-len, SeekOrigin.Current);
                                fs1.Seek(pos + var.Length, SeekOrigin.Current);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            fs1.Seek(3, SeekOrigin.Current);
                        }
                        //下个控件
                        len = 2;
                        bytes = new byte[len];
                        pos = fs1.Read(bytes, 0, bytes.Length);
                        len = BitConverter.ToInt16(bytes, 0);
                        bytes = new byte[len];
                        fs1.Read(bytes, 0, bytes.Length);
                        str = this.GetString(bytes);
                        name = str;
                        isCorrectName = false;
                        for (int i = 0; i < controlNames.Length; i++)
                        {
                            if (name.Equals(controlNames[i]))
                            {
                                isCorrectName = true;
                                break;
                            }
                        }
                        if (isCorrectName)
                        {
                            sb.Append("\r\n控件类型：" + str + "\r\n");
                            be = GetElementByBartenderName(name);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else if (name.StartsWith("Bc"))
                {
                    // After a barcode control, a 128 byte within the next 100 bytes repeats the
                    // type; otherwise the 4-byte marker is sought and the following type name is
                    // read and checked as for text controls.
                    fs1.Seek(-500, SeekOrigin.Current);
                    fs1.Seek(pos, SeekOrigin.Current);
                    len = 100;
                    bytes = new byte[len];
                    fs1.Read(bytes, 0, bytes.Length);
                    var = new byte[]{(byte)128};
                    pos = GetStartIndex(bytes, var, 0);
                    if (pos > 0)
                    {
                        fs1.Seek(-len, SeekOrigin.Current);
                        fs1.Seek(pos + var.Length, SeekOrigin.Current);
                        sb.Append("\r\n");
                        sb.Append("后续控件类型不变：" + name + "\r\n");
                        be = GetElementByBartenderName(name);
                    }
                    else
                    {
                        // Seeks back to the start of the same 100-byte window and reads it again
                        // for the marker search.
                        fs1.Seek(-len, SeekOrigin.Current);
                        len = 100;
                        bytes = new byte[len];
                        fs1.Read(bytes, 0, bytes.Length);
                        var = new byte[]{(byte)255,(byte)255,(byte)1,(byte)0};
                        pos = GetStartIndex(bytes, var, 0);
                        if (pos > 0)
                        {
                            fs1.Seek(-len, SeekOrigin.Current);
                            fs1.Seek(pos + var.Length, SeekOrigin.Current);
                            //下个控件
                            len = 2;
                            bytes = new byte[len];
                            pos = fs1.Read(bytes, 0, bytes.Length);
                            len = BitConverter.ToInt16(bytes, 0);
                            bytes = new byte[len];
                            fs1.Read(bytes, 0, bytes.Length);
                            str = this.GetString(bytes);
                            name = str;
                            isCorrectName = false;
                            for (int i = 0; i < controlNames.Length; i++)
                            {
                                if (name.Equals(controlNames[i]))
                                {
                                    isCorrectName = true;
                                    break;
                                }
                            }
                            if (isCorrectName)
                            {
                                sb.Append("\r\n控件类型：" + str + "\r\n");
                                be = GetElementByBartenderName(name);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }                   
                }
                #endregion                
            }
        }



        /// <summary>
        /// Both branches build the same placeholder: a NoWrapTextElement 30 × 5 mm at (10, 10) with
        /// text 12345678, tied to this canvas; the import then overwrites its position, text and
        /// font.
        /// </summary>
        private BaseElement GetElementByBartenderName(string name)
        {
            BaseElement e;
            switch (name)
            {
                case "TextData":
                    e = new NoWrapTextElement();
                    e.Size = new SizeF(30f, 5f);
                    e.Location = new PointF(10, 10);
                    e.Text = "12345678";
                    break;
                default:
                    e = new NoWrapTextElement();
                    e.Size = new SizeF(30f, 5f);
                    e.Location = new PointF(10, 10);
                    e.Text = "12345678";
                    break;
            }
            e.Container = this;
            return e;
        }

        /// <summary>
        /// Plain byte search returning the first index from startIndex where bsearch occurs in
        /// ball, or -1. Only start positions below ball.Length - bsearch.Length are tried;
        /// searching {2,3} in {1,2,3,4} returns 1.
        /// </summary>
        private int  GetStartIndex(byte[] ball, byte[] bsearch, int startIndex)
        {
            for (int i = startIndex; i < ball.Length-bsearch.Length; i++)
            {
                if (ball[i] == bsearch[0])
                {
                    bool find = true;
                    for (int j = 1; j < bsearch.Length; j++)
                    {
                        if (ball[i + j] != bsearch[j])
                        {
                            find = false;
                            break;
                        }
                    }
                    if (find)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Reads a 1-byte length (0–255) and that many bytes, returning them decoded; the stream
        /// ends just past the field.
        /// </summary>
        private string SkipOneVar(MemoryStream fs1)
        {

            int pos, len;
            byte[] bytes;

            //第一个字节为长度，之后为数据内容
            len = 1;
            bytes = new byte[len];
            pos = fs1.Read(bytes, 0, bytes.Length);
            int intLen = bytes[0];
            bytes = new byte[intLen];
            pos = fs1.Read(bytes, 0, bytes.Length);

            return GetString(bytes);
        }

        /// <summary>
        /// Decodes with Encoding.Default, the system code page on .NET Framework.
        /// </summary>
        private string GetString(byte[] b)
        {
            return Encoding.Default.GetString(b);
        }
        #region SelectAll 全选函数
        /// <summary>
        /// 全选
        /// </summary>
        public void SelectAll()
        {
            // The selection changes without ElementSelection being raised here.
            m_doc.SelectAll();
            this.Invalidate();
        }
        #endregion
        #region Undo 恢复上一状态函数
        /// <summary>
        /// 恢复上一状态
        /// </summary>
        public void Undo()
        {
            // The manager receives the current document and returns the one to show; every
            // element's Container is reset to this canvas, then ElementSelection reports the
            // restored selection.
            m_doc = (Document)undo.Undo(m_doc);
            foreach (BaseElement bi in m_doc.AllElements)
            {
                bi.Container = this;
            }
            this.Invalidate();
            if (null != ElementSelectionEvent)
            {
                ElementSelectionEventArgs ee = new ElementSelectionEventArgs(m_doc.SelectedElements);
                ElementSelectionEvent(this, ee);
            }
        }
        #endregion
        #region Redo 重做函数
        /// <summary>
        /// 恢复到还原状态
        /// </summary>
        public void Redo()
        {
            // Unlike Undo, Redo raises CanvasChanged instead of ElementSelection.
            m_doc = (Document)undo.Redo();
            foreach (BaseElement bi in m_doc.AllElements)
            {
                bi.Container = this;
            }
            if (CanvasChanged != null)
            {
                CanvasEventArgs e = new CanvasEventArgs();
                e.Offset = m_offset;
                e.Zoom = m_zoom;
                CanvasChanged(this, e);
            }
            this.Invalidate();

        }
        #endregion
        #region AddUndo 设置前一个状态 函数
        /// <summary>
        /// 设置前一个状态
        /// </summary>

        internal void AddUndo()
        {
            // Called after each completed edit: pushes the document, marks it dirty and not blank,
            // and raises CanvasChanged, which hosts can treat as a change notice.
            undo.AddUndo(m_doc);
            if (!m_isDirty)
            {
                m_isDirty = true;
            }
            m_isBlank = false;
            if (CanvasChanged != null)
            {
                CanvasEventArgs e = new CanvasEventArgs();
                e.Offset = m_offset;
                e.Zoom = m_zoom;
                CanvasChanged(this, e);
            }
        }
        #endregion
        #region PrintOut 直接打印输出
        #region PrintOutWithDefaultPrinter 直接无对话框选项 输出打印函数

        /// <summary>
        /// 直接无对话框选项 输出打印
        /// </summary>
        public void PrintOutWithDefaultPrinter()
        {
            // Prints one label on the system default printer without a dialog: resolution is set
            // to the document DPI and the paper to the label size in hundredths of an inch, so a
            // 50 × 30 mm label gives 196 × 118.
            PrintDocument pd = new PrintDocument();
            pd.DefaultPageSettings.PrinterResolution.X = (int)m_doc.DPI;
            pd.DefaultPageSettings.PrinterResolution.Y = (int)m_doc.DPI;
            float H = m_doc.Size.Height;
            float W = m_doc.Size.Width;
            pd.DefaultPageSettings.PaperSize = new PaperSize("Label Expert", (int)(W / 25.4 * 100), (int)(H / 25.4 * 100));
            // A one-label job without data: Qty 1, one column, one row per page and page origin
            // zero.
            PrintInfo pi = new PrintInfo();
            pi.Qty = 1;
            pi.Columns = 1;
            pi.currentPage = 0;
            pi.RowsPerPage = 1;
            pi.PageLocation = new PointF(0, 0);
            pi.LabelMargin = new SizeF(0, 0);
            pi.DtData = null;
            this.PrintOut(pd, pi);
        }
        #endregion
        #region PrintOut 默认打印函数

        /// <summary>
        /// 默认打印
        /// </summary>
        public void PrintOut()
        {
            // Shows the dialog only while no printer is stored; its choice is kept in PrintName
            // and later calls print there directly. Cancelling prints nothing.
            PrintDialog pdialog = new PrintDialog();
            PrintDocument pd = new PrintDocument();
            pdialog.ShowHelp = true;
            pdialog.Document = pd;
            pdialog.UseEXDialog = true;
            pdialog.AllowSomePages = false;
            if (PrintName == "")
            {
                if (pdialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                PrintName = pdialog.PrinterSettings.PrinterName;
            }
            else
            {
                // A stored name goes into the dialog's settings, which are pd's settings because
                // the dialog's Document is pd.
                pdialog.PrinterSettings.PrinterName = PrintName;
            }
            pd.DefaultPageSettings.PrinterResolution.X = (int)m_doc.DPI;
            pd.DefaultPageSettings.PrinterResolution.Y = (int)m_doc.DPI;
            float height = m_doc.Size.Height;
            float width = m_doc.Size.Width;
            pd.DefaultPageSettings.PaperSize = new PaperSize("Label Expert", (int)(width / 25.4 * 100), (int)(height / 25.4 * 100));
            PrintInfo pi = new PrintInfo();
            pi.Qty = 1;
            pi.Columns = 1;
            pi.currentPage = 0;
            pi.RowsPerPage = 1;
            pi.PageLocation = new PointF(0, 0);
            pi.LabelMargin = new SizeF(0, 0);
            pi.DtData = null;
            this.PrintOut(pd, pi);
        }
        #endregion
        #region PrintOut 打印函数
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="pd"></param>
        public void PrintOut(PrintDocument pd)
        {
            // Prints one label through a caller-prepared PrintDocument.
            PrintInfo pi = new PrintInfo();
            pi.Qty = 1;
            pi.Columns = 1;
            pi.currentPage = 0;
            pi.RowsPerPage = 1;
            pi.PageLocation = new PointF(0, 0);
            pi.LabelMargin = new SizeF(0, 0);
            pi.DtData = null;
            this.PrintOut(pd, pi);
        }
        #endregion

        #region PrintOut 打印函数 参数有打印机类型和打印数据 PrintInfo

        /// <summary>
        /// Builds, without opening, a serial port with a fixed port name, 9600 baud and 8 data
        /// bits.
        /// </summary>
        private SerialPort getSerialPort()
        {
            SerialPort sp = new SerialPort("COM3");
            sp.BaudRate = 9600;
            sp.DataBits = 8;
            
            return sp;
        }

        /// <summary>
        /// Connects a TCP socket to PrinterHost and PrinterPort; a failed connect shows the error
        /// and returns null, which PrintOut checks. IPAddress.Parse runs before the try, so a host
        /// that is not a numeric IP address throws to the caller.
        /// </summary>
        private Socket getSocket()
        {
            Socket socket = null;

            int port = PrinterPort;
            string host = PrinterHost;
            IPAddress ip = IPAddress.Parse(host);
            IPEndPoint ipe = new IPEndPoint(ip, port);//把ip和端口转化为IPEndPoint实例

            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); //创建一个Socket
            try
            {
                socket.Connect(ipe); //连接到服务器
            }
            catch (Exception ex)
            {
                MessageBox.Show("未能获取打印机连接: " + ex.Message);
                
                socket = null;
            }

            return socket;
        }

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC, as a double.
        /// </summary>
        private double getCurrentMilliseconds() {
            DateTime datetime1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            double currentMilliseconds = (DateTime.UtcNow - datetime1970).TotalMilliseconds;
            return currentMilliseconds;
        }

        /// <summary>
        ///  打印
        /// </summary>
        /// <param name="pi"></param>
        public void PrintOut(string printerType, PrintInfo pi)
        {
            // Direct printer output: connects, sends the label setup the generator builds for the
            // job's offsets, then sends one page command per pass until currentPage × RowsPerPage
            // × Columns reaches Qty × Copies. The 100 and 200 ms pauses block the calling thread.
            m_pi = pi;

            Socket comm = getSocket();
            if (comm == null)
            {
                return;
            }

            generator = new LabelElementsCommandGenerator(printerType, this);
            comm.Send(generator.getLabelInfoSet(m_pi.HOffset, m_pi.VOffset));
            Thread.Sleep(100);

            // Example: Qty 3, Copies 2, one row and two columns per page: 6 labels at 2 per page
            // give 3 passes, with currentPage 0, 1 and 2.
            while (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns < m_pi.Qty * m_pi.Copies)
            {
                print(printerType, comm);
                Thread.Sleep(200);
                m_pi.currentPage++;
            }

            if(comm != null) comm.Close();
        }

        /// <summary>
        /// 生成打印命令，并为一页中的标签绑定数据、变更序列
        /// </summary>
        /// <param name="type">打印机类型</param>
        /// <param name="comm">连接打印机的端口</param>
        private void print(string type, Socket comm)
        {
            // The command is built from the elements' current state and sent first; the data
            // binding and sequence advance below only show up in the next command.
            comm.Send(generator.getPrinterCommand());

            //给已经打印后待删除的元素的数据绑定上相应的数据
            string[] strData = null;
            if (null != m_pi.DtData)
            {
                strData = new string[m_pi.DtData.Columns.Count];
            }

            StringBuilder sbDataRW = new StringBuilder();

            int actualPrintedCount = 0; //已打印的

            int actulaLinesPerPage = 0; //实际的行数

            Dictionary<string, Point> offsetDict = new Dictionary<string, Point>();
            Point pointLast = new Point(0, 0);

            // Walks the page's slots row by row; n = currentPage × RowsPerPage × Columns + i ×
            // Columns + j is the label's index in the job, and slots with n at or past Qty ×
            // Copies are left out.
            for (int i = 0; i < m_pi.RowsPerPage; i++)
            {
                if (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns >= m_pi.Qty * m_pi.Copies)
                {
                    break;
                }
                actulaLinesPerPage++;

                for (int j = 0; j < m_pi.Columns; j++)
                {
                    if (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns + j >= m_pi.Qty * m_pi.Copies)
                    {
                        break;
                    }
                    actualPrintedCount++;
                    if (m_pi.DtData != null)
                    {
                        // With a data table, each label's task_data_id is collected; that column
                        // must exist, and the row is n / Copies, so each row covers Copies
                        // consecutive labels.
                        sbDataRW.Append(m_pi.DtData.Rows[(m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns
                                                         + i * m_pi.Columns + j) / m_pi.Copies]["task_data_id"].ToString() + ",");
                    }

                    for (int k = 0; k < m_doc.AllElements.Count; k++)
                    {
                        BaseElement be = m_doc.AllElements[k];
                        //如果标签元素和数据集可以绑定
                        if (m_pi.DtData != null)
                        {
                            if ((be.Name != null && be.Name.Length > 0))
                            {
                                // Elements bind to the data column whose name matches theirs
                                // ignoring case; a row index past the table's end throws and ends
                                // the job.
                                for (int l = 0; l < m_pi.DtData.Columns.Count; l++)
                                {
                                    //若已经打印过的标签，赋值为前面打印的数据
                                    if (m_pi.DtData.Columns[l].ColumnName.Equals(be.Name, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        int dataRow = (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns + j) / m_pi.Copies;
                                        if (dataRow < m_pi.DtData.Rows.Count)
                                        {
                                            string strTemp = m_pi.DtData.Rows[dataRow][be.Name].ToString();
                                            if (!strTemp.Equals(be.Text))
                                            {
                                                be.Text = strTemp;
                                            }
                                            strData[l] = be.Text;
                                        }
                                        else
                                        {
                                            throw new Exception("记录集行数与要打印的数量不符。");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without data, sequences advance once per copy group: after every
                            // label when Copies is 1, otherwise after the last copy, where n %
                            // Copies equals Copies - 1. With Copies 3 that is after labels 2, 5
                            // and 8.
                            int iii = m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns + j;
                            if (m_pi.DtData == null)
                            {
                                if (m_pi.Copies == 1 || (m_pi.Copies != 1 && iii % m_pi.Copies == m_pi.Copies - 1))
                                {
                                    //打印完成后，元素序列变更
                                    be.ToNextValue();
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Sends a one-byte status request, blocks until the printer replies into a 36-byte buffer,
        /// and maps byte 12 of the reply, read as one ASCII character, to a status text. A, G, M
        /// and S mean no error; an unlisted character gives Unknown Error-.
        /// </summary>
        private string checkSatoPrinterStatus(Socket s) {
            byte[] ESC_ = new byte[]{0x05};
            byte[] receive = new byte[36];
            s.Send(ESC_);
            int ret = s.Receive(receive);
            byte[] bstatus = new byte[]{receive[12]};
            string status = System.Text.Encoding.ASCII.GetString(bstatus);
            string result = "";

            if (status == "A" || status == "G" || status == "M" || status == "S")
            {
                result = "No Error";
            } else{
                switch (status) {
                    case "0":
                    result = "Printer Offline";
                    break;
                    case "1":
                    result = "Offline-Ribbon Near End";
                    break;
                    case "2":
                    result = "Offline-Buffer Near Full";
                    break;
                    case "3":
                    result = "Offline-Ribbon Near End and Buffer Near Full";
                    break;
                    case "4":
                    result = "Offline-Print Stop (no error)";
                    break;
                    case "B":
                    result = "Onlie Ready-Ribbon Near End";
                    break;
                    case "C":
                    result = "Online Ready-Buffer Near Full";
                    break;
                    case "D":
                    result = "Online Ready-Ribbon Near End and Buffer Near Full";
                    break;
                    case "E":
                    result = "Online Ready-Print Stop (without error)";
                    break;
                    case "H":
                    result = "Online Priting-Ribbon Near End";
                    break;
                    case "I":
                    result = "Online Priting-Buffer Near Full";
                    break;
                    case "J":
                    result = "Online Priting-Ribbon Near End and Online Priting-Buffer Near Full";
                    break;
                    case "K":
                    result = "Online Priting-print Stop (without error)";
                    break;
                    case "N":
                    result = "Online Wait Dispense Label-Ribbon Near End";
                    break;
                    case "O":
                    result = "Online Wait Dispense Label-Buffer Near Full";
                    break;
                    case "P":
                    result = "Online Wait Dispense Label-Ribbon Near End andOnline Wait Dispense Label-Buffer Near Full";
                    break;
                    case "Q":
                    result = "Online Wait Dispense Label-print Stop (without error)";
                    break;
                    case "T":
                    result = "Online Printing Edit-Ribbon Near End";
                    break;
                    case "U":
                    result = "Online Printing Edit-Buffer Near Full";               
                    break;
                    case "V":
                    result = "Online Printing Edit-Ribbon Near End and Buffer Near Full";
                    break;
                    case "W":
                    result = "Online Printing Edit-Print Stop (without error)";
                    break;
                    case "b":
                    result = "Offline-Head Open";
                    break;
                    case "c":
                    result = "Offline-Paper End";
                    break;
                    case "d":
                    result = "Offline-Ribbon End";
                    break;
                    case "e":
                    result = "Offline-Media Error";
                    break;
                    case "f":
                    result = "offline-Sensor Error";
                    break;
                    case "g":
                    result = "offline-Head Error";
                    break;
                    case "k":
                    result = "offline-Other Error";
                    break;
                    case "j":
                    result = "offline-Cutter Error";
                    break;
                    default:
                    result = "Unknown Error-";
                    break;
                }
            }
            return result;
        }

        /// <summary>
        ///  打印
        /// </summary>
        /// <param name="pd"></param>
        /// <param name="pi"></param>
        public void PrintOut(PrintDocument pd, PrintInfo pi)
        {
            // Stores the job in m_pi for the page callbacks, hooks pd_PrintPage, and shows the
            // standard status dialog while printing; the handler is added to whatever
            // PrintDocument is passed in.
            m_pi = pi;
            pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            pd.DocumentName = "LabelExpert Documents";
            PrintController ctrlStandard = new StandardPrintController();
            PrintControllerWithStatusDialog ctrlStatusDlg = new PrintControllerWithStatusDialog(ctrlStandard, "正在打印");
            pd.PrintController = ctrlStatusDlg;
            string s = pd.ToString();

            pd.Print();
            // Print returns once every page has been generated; lblCount must hold an integer, and
            // it grows by the job's Qty, copies not counted, even for demo or stopped jobs.
            lblCount.Text = (Convert.ToInt32(lblCount.Text) + pi.Qty) + "";
        }

        /// <summary>
        /// Prints one page, then asks for another while labels remain. Example: Qty 5, Copies 2, 2
        /// columns, 3 rows per page: 10 labels at 6 per page; after page 0, 6 is below 10 so
        /// another page follows; after page 1, 12 reaches 10 so the job ends and PrintCompleted
        /// fires.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            printPage(g);
            m_pi.currentPage++;
            if (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns < m_pi.Qty * m_pi.Copies)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                if (null != PrintCompletedEvent)
                {
                    PrintCompletedEvent(m_pi.isDemo);
                }
            }
            // A demo job prints a single page and a stop request ends after the current page;
            // neither raises PrintCompleted unless that page was also the last.
            if (m_pi.isDemo || m_pi.stopPrint)
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// Dot offset of a label cell from the page origin: the pitch is label size plus gap in
        /// millimetres times dpi / 25.4, and the indexes are 1-based counts wrapped by the grid
        /// size. Example: 50 mm labels with 2 mm gaps at 300 DPI give a 614-dot pitch; the 5th
        /// label on a 3-column page is column (5 - 1) % 3 = 1, so X is 614.
        /// </summary>
        private Point getOffsetPoint(int lineIndex, int columnIndex, float labelHeight, float labelWidth, float lineDistance, float columnDistance, int columnsPerPage, int linesPerPage, float dpi)
        {
            double f = dpi / 25.4;
            int x = (int)((labelWidth + columnDistance) * f);
            int y = (int)((labelHeight + lineDistance) * f);
            int cIndex = (columnIndex - 1) % columnsPerPage;
            int lIndex = (lineIndex - 1) % linesPerPage;
            int offsetX = x * cIndex;
            int offsetY = y * lIndex;
            return new Point(offsetX, offsetY);
        }

        /// <summary>
        /// Draws one page of the current job: for each label slot it binds data, draws every
        /// printable element at the cell's dot offset, and advances sequences when there is no
        /// data; PagePrinted is raised at the end.
        /// </summary>
        private void printPage(Graphics g)
        {
            // One world unit a printer dot; libgdiplus lays out printer text in points in the
            // Pixel unit, and hands every page the same Graphics with its transform.
            g.PageUnit = GraphicsUnit.Point;
            g.ResetTransform();
            // With PageUnit Point, scaling by 72 / DpiX makes one world unit 1/DpiX inch, so sizes
            // from convertPrinterSize at g.DpiX are in printer dots; at 300 DPI that is 0.24
            // points per unit.
            g.ScaleTransform(72 / g.DpiX, 72 / g.DpiY);

            Point optPT;
            Size optSize;

            //为记录已经打印的数据集数据
            string[] strData = null;
            if (null != m_pi.DtData)
            {
                strData = new string[m_pi.DtData.Columns.Count];
            }

            StringBuilder sbDataRW = new StringBuilder();

            int actualPrintedCount = 0; //已打印的

            int actulaLinesPerPage = 0; //实际的行数

            Dictionary<string, Point> offsetDict = new Dictionary<string, Point>();
            Point pointLast = new Point(0, 0);

            // Same slot walk and job index n as in print.
            for (int i = 0; i < m_pi.RowsPerPage; i++)
            {
                if (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns >= m_pi.Qty * m_pi.Copies)
                {
                    break;
                }
                actulaLinesPerPage++;

                for (int j = 0; j < m_pi.Columns; j++)
                {
                    if (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns + j >= m_pi.Qty * m_pi.Copies)
                    {
                        break;
                    }
                    actualPrintedCount++;
                    if (m_pi.DtData != null)
                    {
                        sbDataRW.Append(m_pi.DtData.Rows[(m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns
                                                         + i * m_pi.Columns + j) / m_pi.Copies]["task_data_id"].ToString() + ",");
                    }

                    //先为标签元素绑定本行数据，再绘制
                    for (int k = 0; k < m_doc.AllElements.Count; k++)
                    {
                        BaseElement be = m_doc.AllElements[k];
                        //如果标签元素和数据集可以绑定
                        if (m_pi.DtData != null)
                        {
                            if ((be.Name != null && be.Name.Length > 0))
                            {
                                for (int l = 0; l < m_pi.DtData.Columns.Count; l++)
                                {
                                    //若已经打印过的标签，赋值为前面打印的数据
                                    if (m_pi.DtData.Columns[l].ColumnName.Equals(be.Name, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        int dataRow = (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns + j) / m_pi.Copies;
                                        if (dataRow < m_pi.DtData.Rows.Count)
                                        {
                                            string strTemp = m_pi.DtData.Rows[dataRow][be.Name].ToString();
                                            if (!strTemp.Equals(be.Text))
                                            {
                                                be.Text = strTemp;
                                            }
                                            strData[l] = be.Text;
                                        }
                                        else
                                        {
                                            throw new Exception("记录集行数与要打印的数量不符。");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #region 打印标签元素
                    for (int k = 0; k < m_doc.AllElements.Count; k++)
                    {
                        BaseElement be = m_doc.AllElements[k];

                        // actulaLinesPerPage and actualPrintedCount are both 1-based counts here,
                        // as getOffsetPoint expects; the offset is recomputed for every element of
                        // the label.
                        optPT = getOffsetPoint(actulaLinesPerPage, actualPrintedCount, CP.LabelHeight, CP.LabelWidth,
                               m_pi.rowsDistance, m_pi.colsDistance, m_pi.Columns, m_pi.RowsPerPage, g.DpiX);
                        // Invisible elements print only in demo jobs.
                        if (be.Visible || m_pi.isDemo)
                        {
                            //页面起始位置（边距），标签网格偏移已在optPT中
                            PointF ptf = new PointF(m_pi.PageLocation.X, m_pi.PageLocation.Y);
                            // The page origin plus m_printOffset, in millimetres, is turned into
                            // dots and added to the cell offset.
                            Size optSizef = convertPrinterSize(g.DpiX, new SizeF(ptf.X + m_printOffset.X, ptf.Y + m_printOffset.Y));
                            optPT.Offset(optSizef.Width, optSizef.Height);

                            // 1D barcodes are drawn with nearest-neighbour sampling and one-bit
                            // text so bars keep hard edges; everything else is antialiased.
                            if (be is Barcode1DElement)
                            {
                                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
                            } else {
                                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                            }

                            // The element's location in dots is added to the cell offset, and its
                            // size is converted separately.
                            optPT = convertPrinterLocation(g.DpiX, optPT, be.Location);
                            optSize = convertPrinterSize(g.DpiX, be.Size);
                            be.OnPaintAtResolution(g, optPT, optSize);
                        }
                    }
                    #endregion
                    //没有数据集时，打印完成后元素序列变更
                    for (int k = 0; k < m_doc.AllElements.Count; k++)
                    {
                        BaseElement be = m_doc.AllElements[k];
                        {
                            // This runs after drawing, so the printed label shows the value before
                            // the advance.
                            int iii = m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns + j;
                            if (m_pi.DtData == null)
                            {
                                if (m_pi.Copies == 1 || (m_pi.Copies != 1 && iii % m_pi.Copies == m_pi.Copies - 1))
                                {
                                    //打印完成后，元素序列变更
                                    be.ToNextValue();
                                }
                            }
                        }

                        
                    }
                }
            }

            // Raised with currentPage before pd_PrintPage increments it, so the first page reports
            // 0.
            if (null != PagePrintedEvent)
            {
                string[] colNames = null;
                if (null != m_pi.DtData)
                {
                    colNames = new string[m_pi.DtData.Columns.Count];
                    for (int k = 0; k < m_pi.DtData.Columns.Count; k++)
                    {
                        colNames[k] = m_pi.DtData.Columns[k].ColumnName;
                    }
                }
                PagePrintedEvent(m_pi.currentPage, sbDataRW.ToString(), m_pi.isDemo);
            }
        }
        #endregion
        #endregion
        #region
        /// <summary>
        ///中心标记
        /// </summary>
        public void CenterLabel()
        {
            // Centres the label in unzoomed pixels: offset = (control size / zoom - label pixels)
            // / 2, truncated. Width 650, zoom 1 and a 189-pixel label give 230; a label larger
            // than the control gives a negative offset.
            float z = m_zoom;
            SizeF s = this.convertSize(m_doc.Size);
            m_offset = new Point((int)((this.Width / z - s.Width) / 2), (int)((this.Height / z - s.Height) / 2));
        }
        #endregion
        #region OpenElbFile 文件打开 函数
        /// <summary>
        /// 文件打开
        /// </summary>
        /// <returns></returns>

        [STAThreadAttribute()]
        public bool OpenElbFile()
        {
            // Drops the direct-printing generator, then loads the chosen file; cancelling returns
            // false and leaves the document as it was.
            generator = null;

            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "标签文件|*.elb|所有文件(*.*)|*.*";

            if (open.ShowDialog(this) == DialogResult.OK)
            {
                string name;
                name = open.FileName;
                return OpenElbFile(name);
            }
            return false;

        }
        #endregion
        #region SaveElbFile 文件保存 函数
        /// <summary>
        /// 文件保存
        /// </summary>
        /// <returns></returns>
        public bool SaveElbFile()
        {
            // Saves to the known path, or asks for one when the document has none; cancelling or
            // declining to overwrite returns false without saving.
            string name;
            if (m_fileName == null)
            {
                SaveFileDialog save = new SaveFileDialog();
                save.Filter = "标签文件|*.elb";
                if (save.ShowDialog(this) == DialogResult.OK)
                {
                    name = save.FileName;
                    if (File.Exists(name))
                    {
                        if (MessageBox.Show("文件已经存在，需要覆盖该文件吗？", "请确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                name = m_fileName;
            }
            return this.SaveElbFile(name);
        }
        #endregion
        #region SaveAsElbFile 另存文件保存 函数
        /// <summary>
        /// 文件另存
        /// </summary>
        /// <returns></returns>
        public bool SaveAsElbFile()
        {
            // Always asks for a name; m_fileName is set before saving, and SaveElbFile sets it
            // again.
            string name = "";
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "标签文件|*.elb";
            if (save.ShowDialog(this) == DialogResult.OK)
            {
                name = save.FileName;
                if (File.Exists(name))
                {
                    if (MessageBox.Show("文件已经存在，需要覆盖该文件吗？", "请确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            this.m_fileName = name;
            return this.SaveElbFile(name);
        }
        #endregion

        /// <summary>
        /// The complete eLabel document as a string, verify value included.
        /// </summary>
        public string GetXML()
        {
            XmlDocument xd = GetXMLDocument();
            return xd.InnerXml;
        }


        /// <summary>
        /// Returns name and description pairs for elements with a non-blank name, joined as
        /// A|x,B|y; empty when there are none.
        /// </summary>
        public string GetVarName()
        {
            string strVarNames = "";
            foreach (BaseElement be in m_doc.AllElements)
            {
                if (be.Name.Trim().Length > 0)
                {
                    strVarNames = strVarNames + be.Name + "|" + be.Description + ",";
                }
            }
            if (strVarNames.Length > 0)
            {
                strVarNames = strVarNames.Substring(0, strVarNames.Length - 1);
            }
            return strVarNames;
        }

        /// <summary>
        /// Text of the first element whose trimmed name matches ignoring case, or an empty string.
        /// </summary>
        public string GetVarValue(string varName)
        {
            string varValue = "";
            foreach (BaseElement be in m_doc.AllElements)
            {
                if (be.Name.Trim().Equals(varName, StringComparison.CurrentCultureIgnoreCase))
                {
                    varValue = be.Text;
                    break;
                }
            }
            return varValue;
        }

        /// <summary>
        /// Sets the first matching element's text and reports whether it reads back the same; true
        /// when the text already matched and also when no element matches.
        /// </summary>
        public bool SetVarValue(string varName, string varValue)
        {
            foreach (BaseElement be in m_doc.AllElements)
            {
                if (be.Name.Trim().Equals(varName, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (be.Text.Equals(varValue))
                    {
                        return true;
                    }
                    else
                    {
                        be.Text = varValue;
                        return be.Text.Equals(varValue);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Delegates to the first matching element's SequenceRuler.Parse; true when no element
        /// matches.
        /// </summary>
        public bool ParseVarValue(string varName, string varValue)
        {
            foreach (BaseElement be in m_doc.AllElements)
            {
                if (be.Name.Trim().Equals(varName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return be.m_sr.Parse(varValue);
                }
            }
            return true;
        }

        /// <summary>
        /// Current value of the first sequence with this name, ignoring case; otherwise shows a
        /// message and returns an empty string.
        /// </summary>
        public string GetShareValue(string shareName)
        {
            string shareValue = "";

            foreach (BaseElement be in m_doc.AllElements)
            {
                foreach (Sequence seq in be.m_sr.ListSN)
                {
                    if (seq.SequenceName.Equals(shareName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        shareValue = seq.CurrentValue;
                        return shareValue;
                    }
                }
            }
            XLFunctions.ShowMessage("变量" + shareName + "不存在。");
            return "";
        }

        /// <summary>
        /// Selects the element owning the named sequence plus every other element that has a
        /// reference-type sequence pointing at that name, raising ElementSelection for each
        /// addition; false when the name is unknown.
        /// </summary>
        public bool SelectShareVar(string shareName)
        {
            foreach (BaseElement be in m_doc.AllElements)
            {
                foreach (Sequence seq in be.m_sr.ListSN)
                {
                    if (seq.SequenceName.Equals(shareName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.m_doc.ClearSelectedElements();
                        this.AddSelectedElement(be);
                        for (int i = 0; i < m_doc.AllElements.Count; i++)
                        {
                            BaseElement be1 = m_doc.AllElements[i];
                            if (be.Equals(be1))
                            {
                                continue;
                            }
                            for (int j = 0; j < be1.m_sr.ListSN.Count; j++)
                            {
                                Sequence seq1 = be1.m_sr.ListSN[j];
                                if (seq1.DST == Sequence.DataSourceType.Refrence && seq1.ReferenceName.Equals(shareName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    this.AddSelectedElement(be1);
                                    break;
                                }
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// TryParse on the first matching sequence; true when none matches.
        /// </summary>
        public bool ParseShareValue(string shareName, string shareValue)
        {
            foreach (BaseElement be in m_doc.AllElements)
            {
                foreach (Sequence seq in be.m_sr.ListSN)
                {
                    if (seq.SequenceName.Equals(shareName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return seq.TryParse(shareValue, true);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the first matching sequence's value and reports whether it reads back equal
        /// ignoring case; an unknown name shows a message and returns false. printDataTablePage
        /// relies on this for shared values.
        /// </summary>
        public bool SetShareValue(string shareName, string shareValue)
        {
            foreach (BaseElement be in m_doc.AllElements)
            {
                foreach (Sequence seq in be.m_sr.ListSN)
                {
                    if (seq.SequenceName.Equals(shareName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        seq.CurrentValue = shareValue;
                        return seq.CurrentValue.Equals(shareValue, StringComparison.CurrentCultureIgnoreCase);
                    }
                }
            }
            XLFunctions.ShowMessage("变量" + shareName + "不存在。");
            return false;
        }

        public void RePaint()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Rebuilds the references between sequences and compiles their scripts again after a rule
        /// has changed, then repaints.
        /// </summary>
        public void Redraw()
        {
            this.InitSequenceReferences();
            this.Invalidate();
        }

        /// <summary>
        /// Builds the saved form: an eLabel root holding head (format version, unit, size, DPI,
        /// grid layout, zoom, margins and both global counters), body (one node per element from
        /// ToXmlElement, in list order, which is also paint order) and verify.
        /// </summary>
        public XmlDocument GetXMLDocument()
        {
            XmlDocument xd = new XmlDocument();

            XmlDeclaration xdd = xd.CreateXmlDeclaration("1.0", "utf-8", "yes");
            xd.AppendChild(xdd);
            XmlElement xe1, xe;
            XmlElement xe2, xe3;



            XmlText xt;

            xe1 = xd.CreateElement("", "eLabel", "");
            
            xe2 = xd.CreateElement("", "head", "");
            xe = xd.CreateElement("version");
            xt = xd.CreateTextNode("1.1");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);
            
            xe = xd.CreateElement("unit");
            xt = xd.CreateTextNode("mm");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("width");
            // Numbers are written with the current culture's formatting, and LoadXMLDocument
            // parses them with the current culture too.
            xt = xd.CreateTextNode(m_doc.Size.Width + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            
            xe = xd.CreateElement("height");
            xt = xd.CreateTextNode(m_doc.Size.Height + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("dpix");
            xt = xd.CreateTextNode(m_doc.DPI + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            // dpiy repeats the single document DPI; only dpix is read back.
            xe = xd.CreateElement("dpiy");
            xt = xd.CreateTextNode(m_doc.DPI + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("labelColumns");
            xt = xd.CreateTextNode(m_doc.LabelColumns + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);
            xe = xd.CreateElement("columnDistance");
            xt = xd.CreateTextNode(m_doc.ColumnDistance + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("labelRows");
            xt = xd.CreateTextNode(m_doc.LabelRows + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);
            xe = xd.CreateElement("rowDistance");
            xt = xd.CreateTextNode(m_doc.RowDistance + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("zoom");
            xt = xd.CreateTextNode(m_zoom + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("marginleft");
            xt = xd.CreateTextNode(m_marginLeft + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("margintop");
            xt = xd.CreateTextNode(m_marginTop + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("marginright");
            xt = xd.CreateTextNode(m_marginRight + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe = xd.CreateElement("marginbottom");
            xt = xd.CreateTextNode(m_marginBottom + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);


            // The global counters are saved so element names and shared sequence numbers continue
            // from here after loading.
            xe = xd.CreateElement("maxsequence");
            xt = xd.CreateTextNode(XLFunctions.m_sequence_sn + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);



            xe = xd.CreateElement("maxsharesequence");
            xt = xd.CreateTextNode(XLFunctions.m_share_sn + "");
            xe.AppendChild(xt);
            xe2.AppendChild(xe);

            xe3 = xd.CreateElement("", "body", "");
            XmlElement xe4;
            BaseElement ib;
            for (int i = 0; i < m_doc.AllElements.Count; i++)
            {
                ib = m_doc.AllElements[i];
                xe4 = ib.ToXmlElement(xd);
                xe3.AppendChild(xe4);
            }

            // verify is the MD5 of head and body inner XML joined by |always|, all spaces removed,
            // encoded as UTF-8 and written as 32 upper-case hex digits without dashes;
            // LoadXMLDocument computes the same value when reading.
            string signFullText = xe2.InnerXml + "|always|" + xe3.InnerXml;

            string signMD5Result = "";
 
            MD5 md5 = new MD5CryptoServiceProvider();
 
            byte[] md5Buffer = md5.ComputeHash(Encoding.UTF8.GetBytes(signFullText.Replace(" ","")));
 
            signMD5Result = BitConverter.ToString(md5Buffer).Replace("-", ""); 

            xe = xd.CreateElement("verify");
            xt = xd.CreateTextNode(signMD5Result);
            xe.AppendChild(xt);

            xe1.AppendChild(xe2);
            xe1.AppendChild(xe3);
            xe1.AppendChild(xe);
            xd.AppendChild(xe1);

            return xd;
        }

        /// <summary>
        /// 文件保存函数
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool SaveElbFile(string fileName)//保存
        {
            // Writes the file, records the path, clears the dirty flag and shows the name after
            // the last backslash in the parent form's title; a missing parent form is absorbed by
            // the empty catch, while write errors from Save reach the caller.
            XmlDocument xd = GetXMLDocument();
            xd.Save(fileName);
            this.m_fileName = fileName;
            this.m_isDirty = false;
            try
            {
                this.ParentForm.Text = XLConst.APP_DISPLAY + "  -  " + fileName.Split('\\')[fileName.Split('\\').Length - 1];
            }
            catch (Exception ey)
            {
            }
            return true;
        }
        #endregion

        

        #region PrintOutDataTable 函数  数据集打印方法3，单据
        /// <summary>
        /// Sets the flag that pd_PrintPage and pd_PrintDataTablePage check after each page; the
        /// page in progress still finishes.
        /// </summary>
        public void StopPrint()
        {
            if (m_pi != null)
            {
                m_pi.stopPrint = true;
            }
        }

        //新增加一个方法，用于全字符集预览
        [ComVisible(true)]
        public void PreviewByDataTable(int labelsPerRow, int rowsPerPage, float marginLeft, float marginTop,
            float pageWidth, float pageHeight,
            String fieldsStr, String dataStr, bool isDemo)
        {
            // Draws the label once on the control's measuring Graphics with the first data row.
            // dataStr and fieldsStr are read into tables and data columns renamed to element
            // names; every visible element then gets its column's row-0 value and is painted at
            // dot coordinates computed with the screen DPI, offset by the margins. The texts stay
            // on the elements; errors are shown, not thrown.
            try
            {
                XLDataTable xldtVar = new XLDataTable();
                xldtVar.readFromData(dataStr);

                XLDataTable xldtFieldDesc = new XLDataTable();
                xldtFieldDesc.readFromData(fieldsStr);

                m_printOffset = new PointF(0f, 0);

                //用字段描述把数据列名（td_f + 序号）映射为标签元素名
                for (int i = 0; i < xldtFieldDesc.Rows.Count; i++)
                {
                    // Each field row maps column td_f plus its pe_sequence to its le_name, so that
                    // column then matches an element's name; each column named this way must exist
                    // in the data.
                    xldtVar.Columns["td_f" + xldtFieldDesc.Rows[i]["pe_sequence"].ToString()].ColumnName
                        = xldtFieldDesc.Rows[i]["le_name"].ToString();
                }

                Point offsetPointL;
                Size sizeL;
                Point cPtAllL;
                Graphics g = m_graphics;

                for (int i = 0; i < m_doc.AllElements.Count; i++)
                {
                    BaseElement item = (BaseElement)m_doc.AllElements[i];

                    if (item.Visible)
                    {
                        PointF location = new PointF(marginLeft, marginTop);
                        location.X = location.X + 0;
                        location.Y = location.Y + 0;
                        Size sizeF = convertPrinterSize(g.DpiX, new SizeF(location.X + m_printOffset.X, location.Y + m_printOffset.Y));
                        cPtAllL = new Point(sizeF.Width, sizeF.Height);
                        offsetPointL = convertPrinterLocation(g.DpiX, cPtAllL, item.Location);
                        sizeL = convertPrinterSize(g.DpiX, item.Size);
                        if ((item.Name != null && item.Name.Length > 0))
                        {
                            for (int l = 0; l < xldtVar.Columns.Count; l++)
                            {
                                //用第一行数据给同名元素赋值
                                if (xldtVar.Columns[l].ColumnName.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    int dataRow = 0;
                                    // Row 0 must exist; with no rows the indexer throws and the
                                    // catch shows the message.
                                    item.Text = xldtVar.Rows[dataRow][item.Name].ToString();
                                }
                            }
                        }

                        item.OnPaint(g, offsetPointL, sizeL);
                    }
                }
            }
            catch (Exception ee)
            {
                XLFunctions.ShowMessage(ee.Message);
            }
        }
        public void PrintOutDataTable1(int labelsPerRow,
            int rowsPerPage, float marginLeft,
            float marginTop, float pageWidth,
            float pageHeight, System.Data.DataTable xldtData, bool isDemo, int printCopies)
        {
            #region
            // Prints one label per data row, through the print dialog or the stored printer.
            PrintDialog pdialog = new PrintDialog();
            PrintDocument pd = new PrintDocument();
            pdialog.ShowHelp = true;
            pdialog.Document = pd;
            pdialog.UseEXDialog = true;
            pdialog.AllowSomePages = false;
            pdialog.AllowPrintToFile = false;
            pdialog.AllowCurrentPage = false;

            if (PrintName == "")
            {
                if (pdialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                PrintName = pdialog.PrinterSettings.PrinterName;
            }
            else
            {
                pdialog.PrinterSettings.PrinterName = PrintName;
            }

            #region 设置打印分辨率
            // Looks for a printer resolution within 10 of twice or three times the document DPI
            // and, if found, sets a custom resolution equal to the document DPI; with DPI 300 a
            // 600 entry matches and 300 is set. The twice test also requires X above zero.
            for (int i = 0; i < pdialog.PrinterSettings.PrinterResolutions.Count; i++)
            {
                if ((pdialog.PrinterSettings.PrinterResolutions[i].X > 0 &&
                     Math.Abs(pdialog.PrinterSettings.PrinterResolutions[i].X - m_doc.DPI * 2) < 10) ||
                    Math.Abs(pdialog.PrinterSettings.PrinterResolutions[i].X - m_doc.DPI * 3) < 10)
                {
                    PrinterResolution prr = new PrinterResolution();
                    prr.Kind = PrinterResolutionKind.Custom;
                    prr.X = (int)m_doc.DPI;
                    prr.Y = prr.X;
                    pdialog.PrinterSettings.DefaultPageSettings.PrinterResolution = prr;
                    break;
                }
            }

            // Page settings now come from the dialog, replacing pd's defaults.
            pd.DefaultPageSettings = pdialog.PrinterSettings.DefaultPageSettings;

            #endregion


            //每页只有一行时，页高等于标签高度
            if (rowsPerPage == 1)
            {
                // With one row per page, pageHeight becomes the label height before the paper is
                // sized in hundredths of an inch.
                pageHeight = m_doc.Size.Height;
                pd.DefaultPageSettings.PaperSize = new PaperSize("Label Expert", (int)(pageWidth / 25.4 * 100.0F), (int)(pageHeight / 25.4 * 100.0F));
            }
            else
            {
                pd.DefaultPageSettings.PaperSize = new PaperSize("Label Expert", (int)(pageWidth / 25.4 * 100.0F), (int)(pageHeight / 25.4 * 100.0F));
            }
            // Qty is the row count and Copies the larger of the dialog's copies and printCopies,
            // so each row prints Copies times in a row because printPage reads row n / Copies.
            PrintInfo pi = new PrintInfo();
            pi.Qty = xldtData.Rows.Count;
            pi.Columns = labelsPerRow;
            pi.currentPage = 0;
            pi.RowsPerPage = rowsPerPage;
            pi.PageLocation = new PointF(marginLeft, marginTop);
            pi.LabelMargin = new SizeF(0, 0);
            pi.isDemo = isDemo;
            pi.DtData = xldtData;
            pi.Copies = Math.Max((int)pdialog.PrinterSettings.Copies, printCopies);

            this.PrintOut(pd, pi);

            #endregion
        }


        [ComVisible(true)]
        public void PrintOutDataTable(int labelsPerRow, int rowsPerPage, float marginLeft, float marginTop,
            float pageWidth, float pageHeight,
            String fieldsStr, String dataStr, bool isDemo, int printCopies)
        {
            // COM entry: parses the data and field descriptions, renames data columns to element
            // names as PreviewByDataTable does, and prints through PrintOutDataTable1.
            XLDataTable xldtVar = new XLDataTable();
            xldtVar.readFromData(dataStr);

            XLDataTable xldtFieldDesc = new XLDataTable();
            xldtFieldDesc.readFromData(fieldsStr);

            m_printOffset = new PointF(0f, 0);

            for (int i = 0; i < xldtFieldDesc.Rows.Count; i++)
            {
                xldtVar.Columns["td_f" + xldtFieldDesc.Rows[i]["pe_sequence"].ToString()].ColumnName
                    = xldtFieldDesc.Rows[i]["le_name"].ToString();
            }
            PrintOutDataTable1(labelsPerRow, rowsPerPage, marginLeft, marginTop, pageWidth, pageHeight, xldtVar, isDemo,printCopies);
        }
        #endregion


        /// <summary>
        /// Changing Size raises Resize, which re-centres the label.
        /// </summary>
        public void SetWidth(int value)
        {
            this.Size = new Size(value, this.Size.Height);
        }

        public void SetHeight(int value)
        {
            this.Size = new Size(this.Size.Width, value);
        }

        /// <summary>
        /// 设置是否显示非打印项
        /// </summary>
        /// <param name="visible"></param>
        public void SetNoPrintElementVisible(bool visible)
        {
            // Takes effect at the next paint and click; nothing is repainted here.
            m_showNoPrintElement = visible;
        }



        public void NewLabel(float width, float height)
        {
            // Shows the new-label dialog preset to the given size; on OK the size and DPI chosen
            // there start a new label.
            FormNewLabel f = new FormNewLabel();
            f.SetLabelSize(width, height);
            if (f.ShowDialog() == DialogResult.OK)
            {
                this.NewLabel(f.LabelWidth, f.labelHeight, f.PrinterDPI);
            }
        }

        #region NewLabel 新建标签函数
        /// <summary>
        /// 新建标签
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="dpi"></param>
        [ComVisible(true)]
        public void NewLabel(float width, float height, float dpi)
        {
            // Starts an empty document with no file name and a cleared undo history; margins,
            // zoom, offset, dirty flag and global counters are left as they are, and nothing is
            // repainted.
            m_doc = new Document();
            m_doc.Size = new System.Drawing.SizeF(width, height);
            m_doc.DPI = dpi;
            m_fileName = null;
            undo.ReInit();
        }
        #endregion

        #region OpenXML 打开标签函数
        /// <summary>
        /// 打开XML格式的标签
        /// </summary>
        /// <param name="xmlStr"></param>
        /// <returns></returns>
        /// 
        [ComVisible(true)]
        public bool OpenXML(string xmlStr)
        {
            // Loads a label from an XML string. typeClass is cleared before parsing and the undo
            // history after it; malformed XML throws from LoadXml. On success sequence references
            // are rebuilt and scripts compiled.
            bool loaded = false;
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd.XmlResolver = null;
            typeClass = null;
            xd.LoadXml(xmlStr);
            undo.ReInit();

            loaded = LoadXMLDocument(xd);
            if (!loaded)
            {
                return false;
            }
            else
            {
                this.InitSequenceReferences();
                return true;
            }
        }
        #endregion
        #region OpenElbFile 打开标签文件函数
        /// <summary>
        /// 打开elb格式的标签文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool OpenElbFile(string fileName)
        {
            // Same as OpenXML for a file; m_fileName is set before loading, so it holds the new
            // path even when loading fails. On success the parent form's title shows the file
            // name, which requires the canvas to sit on a form.
            bool loaded = false;
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd.XmlResolver = null;
            typeClass = null;
            xd.Load(fileName);
            undo.ReInit();
            m_fileName = fileName;
            loaded = LoadXMLDocument(xd);
            if (!loaded)
            {
                return false;
            }
            else
            {
                this.ParentForm.Text = XLConst.APP_DISPLAY + "  -  " + fileName.Split('\\')[fileName.Split('\\').Length - 1];
                this.InitSequenceReferences();
                return true;
            }
        }
        #endregion

        /// <summary>
        /// 建立序列之间的引用关系，并编译序列脚本
        /// </summary>
        public void InitSequenceReferences()
        {
            // For every sequence, rebuilds htRefedSeqs with all reference-type sequences whose
            // ReferenceName equals its name exactly, case included, keyed by their own names;
            // Hashtable.Add throws when two such sequences share a name. The nested loops grow
            // with the square of the sequence count. Scripts are compiled afterwards.
            string seqName = "";
            SequenceRuler sr1 = null;
            SequenceRuler sr2 = null;
            Sequence seq1 = null;
            Sequence seq2 = null;
            XmlDocument xdoc = new XmlDocument();
            for (int i = 0; i < AllElements.Count; i++)
            {

                sr1 = AllElements[i].m_sr;
                for (int j = 0; j < sr1.ListSN.Count; j++)
                {
                    seq1 = sr1.ListSN[j];
                    seq1.htRefedSeqs = new System.Collections.Hashtable();
                    seqName = seq1.SequenceName;

                    for (int i2 = 0; i2 < AllElements.Count; i2++)
                    {

                        sr2 = AllElements[i2].m_sr;
                        for (int j2 = 0; j2 < sr2.ListSN.Count; j2++)
                        {
                            seq2 = sr2.ListSN[j2];
                            if (seq2.DST == Sequence.DataSourceType.Refrence && seq2.ReferenceName.Equals(seqName))
                            {
                                seq1.htRefedSeqs.Add(seq2.SequenceName, seq2);
                            }
                        }
                    }
                }
            }
            //动态编译
            DynamicCodeCompile();
        }

        #region loadxmldocument  加载XMLDocument类型文件
        /// <summary>
        /// 加载一个Xml文件操作
        /// </summary>
        /// <param name="xd"></param>
        /// <returns></returns>
        public bool LoadXMLDocument(System.Xml.XmlDocument xd)
        {
            // Parses an eLabel document into a new Document, returning false only when the root is
            // missing. width, height, the four margins, maxsequence, dpix, zoom, body and verify
            // must be present or an exception is thrown; maxsharesequence and the grid fields are
            // optional, defaulting to one column, one row and zero gaps.
            System.Xml.XmlNode xn = xd.SelectSingleNode("eLabel");
            if (xn == null)
            {
                return false;
            }
            System.Xml.XmlNode xnHead = xn.SelectSingleNode("head");
            float zoom = m_zoom;
            m_doc = new Document();
            m_doc.Size = new System.Drawing.SizeF(float.Parse(xnHead.SelectSingleNode("width").InnerText), float.Parse(xnHead.SelectSingleNode("height").InnerText)); ;
            m_marginLeft = float.Parse(xnHead.SelectSingleNode("marginleft").InnerText);
            m_marginRight = float.Parse(xnHead.SelectSingleNode("marginright").InnerText);
            m_marginTop = float.Parse(xnHead.SelectSingleNode("margintop").InnerText);
            m_marginBottom = float.Parse(xnHead.SelectSingleNode("marginbottom").InnerText);
            // Restores the global counters so names given by AddElement continue after the file's
            // highest.
            XLFunctions.m_sequence_sn = int.Parse(xnHead.SelectSingleNode("maxsequence").InnerText);
            if (null != xnHead.SelectSingleNode("maxsharesequence"))
            {
                XLFunctions.m_share_sn = int.Parse(xnHead.SelectSingleNode("maxsharesequence").InnerText);
            }
            m_doc.DPI = float.Parse(xnHead.SelectSingleNode("dpix").InnerText);
            XmlNode xn1 = xnHead.SelectSingleNode("labelColumns");
            m_doc.LabelColumns = null == xn1 ? 1 : int.Parse(xn1.InnerText);
            xn1 = xnHead.SelectSingleNode("columnDistance");
            m_doc.ColumnDistance = null == xn1 ? 0 : float.Parse(xn1.InnerText);
            xn1 = xnHead.SelectSingleNode("labelRows");
            m_doc.LabelRows = null == xn1 ? 1 : int.Parse(xn1.InnerText);
            xn1 = xnHead.SelectSingleNode("rowDistance");
            m_doc.RowDistance = null == xn1 ? 0 : float.Parse(xn1.InnerText);
            xn1 = null;
            // The zoom is taken from the file without re-centring or repainting; the caller must
            // do that.
            m_zoom = float.Parse(xnHead.SelectSingleNode("zoom").InnerText);
            System.Xml.XmlNode xn2 = xn.SelectSingleNode("body");
            System.Xml.XmlNode xnV = xn.SelectSingleNode("verify");
            // Recomputes the verify value exactly as GetXMLDocument builds it, from the head and
            // body inner XML.
            string signFullText = xnHead.InnerXml + "|always|" + xn2.InnerXml;
            string signMD5Result = "";
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] md5Buffer = md5.ComputeHash(Encoding.UTF8.GetBytes(signFullText.Replace(" ", "")));
            signMD5Result = BitConverter.ToString(md5Buffer).Replace("-", "");
            if (!signMD5Result.Equals(xnV.InnerText)
                )
            {
                //校验不一致时仍继续加载
            }
            //尝试找Body节点的孩子
            System.Xml.XmlNode xn3;
            int iCount = xn2.ChildNodes.Count;

            string strControlName;

            for (int i = 0; i < iCount; i++)
            {
                xn3 = xn2.ChildNodes[i];
                // Elements are created by reflection from their first attribute and added straight
                // to the document rather than through AddElement, so their saved names are kept
                // and no undo step or selection happens.
                strControlName = xn3.Attributes[0].InnerText;
                BaseElement be = null;
                System.Reflection.Assembly assembly = Assembly.GetExecutingAssembly();
                //过程：先加载程序集 --> 然后返回Type --> 创建实例
                //创建实例的过程：先获取构造器 --> 后构造实例
                be = (BaseElement)assembly.CreateInstance("LabelExpert." + strControlName);

                be.Container = this;
                be.FromXmlElement(xn3);
                m_doc.AddElement(be);

            }
            m_isBlank = false;
            return true;
        }
        #endregion
        #region 操作指令处理
        #region zhidinghouce 指定厚测

        /// <summary>
        /// 放置在最后面
        /// </summary>
        public void ToBack()
        {
            // List order is paint order and, reversed, hit-test order; no undo step is recorded.
            m_doc.ToBack();
            this.Invalidate();
        }
        /// <summary>
        /// 放置在最前端
        /// </summary>
        public void ToFront()
        {
            m_doc.ToFront();
            this.Invalidate();
        }

        /// <summary>
        /// 上对齐处理
        /// </summary>
        public void AlignTop()
        {
            // Needs at least two selected elements; moves each so its top equals the smallest top.
            // The -1 start value means no element has been seen yet.
            float y = -1;
            if (m_doc.SelectedElements.Count > 1)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (y == -1)
                    {
                        y = be.Location.Y;
                    }
                    else
                    {
                        y = Math.Min(y, be.Location.Y);
                    }
                }
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (y != be.Location.Y)
                    {
                        be.Location = new PointF(be.Location.X, y);
                    }
                }
            }
            this.Invalidate();
        }
        /// <summary>
        /// 左对齐处理
        /// </summary>
        public void AlignLeft()
        {
            // Same as AlignTop along X, using the smallest left edge.
            float x = -1;
            if (m_doc.SelectedElements.Count > 1)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (x == -1)
                    {
                        x = be.Location.X;
                    }
                    else
                    {
                        x = Math.Min(x, be.Location.X);
                    }
                }
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (x != be.Location.X)
                    {
                        be.Location = new PointF(x, be.Location.Y);
                    }
                }
            }
            this.Invalidate();
        }
        /// <summary>
        /// 右对齐处理
        /// </summary>
        public void AlignRight()
        {
            // Aligns right edges to the largest Location.X + width; edges at 20 and 35 mm both end
            // at 35.
            float x = -1;
            if (m_doc.SelectedElements.Count > 1)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (x == -1)
                    {
                        x = be.Location.X + be.Size.Width;
                    }
                    else
                    {
                        x = Math.Max(x, be.Location.X + be.Size.Width);
                    }
                }
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (x != be.Location.X + be.Size.Width)
                    {
                        be.Location = new PointF(x - be.Size.Width, be.Location.Y);
                    }
                }
            }
            this.Invalidate();
        }
        /// <summary>
        /// 下对齐
        /// </summary>
        public void AlignBottom()
        {
            // Aligns bottom edges to the largest Location.Y + height.
            float y = -1;
            if (m_doc.SelectedElements.Count > 1)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (y == -1)
                    {
                        y = be.Location.Y + be.Size.Height;
                    }
                    else
                    {
                        y = Math.Max(y, be.Location.Y + be.Size.Height);
                    }
                }
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (y != be.Location.Y + be.Size.Height)
                    {
                        be.Location = new PointF(be.Location.X, y - be.Size.Height);
                    }
                }
            }
            this.Invalidate();
        }
        /// <summary>
        /// 横向对齐
        /// </summary>
        public void AlignHCenter()
        {
            // Centres all selected elements on the centre of the widest, the first of equally wide
            // ones winning; if the widest spans 10 to 40 mm, a 10 mm element goes to 20–30.
            float x = -1;
            float maxw = -1;
            if (m_doc.SelectedElements.Count > 1)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (x == -1)
                    {
                        x = be.Location.X + be.Size.Width / 2;
                        maxw = be.Size.Width;
                    }
                    else
                    {
                        if (be.Size.Width > maxw)
                        {
                            x = be.Location.X + be.Size.Width / 2;
                            maxw = be.Size.Width;
                        }
                    }
                }
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    be.Location = new PointF(x - be.Size.Width / 2, be.Location.Y);
                }
            }
            this.Invalidate();
        }
        /// <summary>
        /// 纵向对齐
        /// </summary>
        public void AlignVCenter()
        {
            // Same rule vertically, using the tallest element.
            float y = -1;
            float maxh = -1;
            if (m_doc.SelectedElements.Count > 1)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (y == -1)
                    {
                        y = be.Location.Y + be.Size.Height / 2;
                        maxh = be.Size.Height;
                    }
                    else
                    {
                        if (be.Size.Height > maxh)
                        {
                            y = be.Location.Y + be.Size.Height / 2;
                            maxh = be.Size.Height;
                        }
                    }
                }
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    be.Location = new PointF(be.Location.X, y - be.Size.Height / 2);
                }
            }
            this.Invalidate();
        }
        public void AlignLabelHCenter()
        {
            // Moves the selection as a group so its bounding box is centred across CP.LabelWidth,
            // keeping relative positions, and works for one element. Label 50 mm with a box at X 5
            // and width 20 gives a shift of 10, so the box ends at 15–35. No undo step.
            float xDistance = -1;
            GraphicsPath gp = new GraphicsPath();
            if (m_doc.SelectedElements.Count > 0)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    gp.AddRectangle(new RectangleF(be.Location, be.Size));
                }
                RectangleF rf = gp.GetBounds();

                xDistance = (CP.LabelWidth - rf.Width) / 2 - rf.X;

                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    be.Location = new PointF(be.Location.X + xDistance, be.Location.Y);
                }
            }
            this.Invalidate();
        }
        public void AlignLabelVCenter()
        {
            // Vertical counterpart, centring the box on CP.LabelHeight.
            float yDistance = -1;
            GraphicsPath gp = new GraphicsPath();
            if (m_doc.SelectedElements.Count > 0)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    gp.AddRectangle(new RectangleF(be.Location, be.Size));
                }
                RectangleF rf = gp.GetBounds();

                yDistance = (CP.LabelHeight - rf.Height) / 2 - rf.Y;

                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    be.Location = new PointF(be.Location.X, be.Location.Y + yDistance);
                }
            }
            this.Invalidate();
        }

        public void HEqual()
        {
            // Spaces three or more elements with equal horizontal gaps: the leftmost and rightmost
            // stay, and the others are placed between them in their current X order. Ends at 0–10
            // and 50–60 mm with two 10 mm elements between give a gap of (50 - 10 - 20) / 3 ≈
            // 6.67, placing them at 16.67 and 33.33.
            GraphicsPath gp = new GraphicsPath();
            BaseElement be1 = null;
            BaseElement be2 = null;
            if (m_doc.SelectedElements.Count > 2)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    gp.AddRectangle(new RectangleF(be.Location, be.Size));
                }
                RectangleF rf = gp.GetBounds();
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    // Among elements sharing the leftmost edge, or the rightmost right edge, the
                    // last one in the selection is chosen; the 0.01 mm tolerance absorbs float
                    // error.
                    if (Math.Abs(be.Location.X - rf.Location.X) < 0.01)//浮点数相减会有精度问题，需处理
                    {
                        be1 = be;
                    }
                    if (Math.Abs(be.Location.X + be.Width - rf.X - rf.Width) < 0.01)//浮点数相减会有精度问题，需处理
                    {
                        be2 = be;
                    }
                }
                if (!be1.Equals(be2))//3个以上对象，且有指定对象
                {
                    float x1 = be1.Location.X + be1.Width;
                    float x2 = be2.Location.X;
                    float sum = 0;
                    float distance = 0;
                    float[] xArr = new float[m_doc.SelectedElements.Count - 2];
                    int j = 0;

                    foreach (BaseElement be in m_doc.SelectedElements)
                    {
                        if (!be.Equals(be1) && !be.Equals(be2))
                        {
                            sum = sum + be.Width;
                            xArr[j] = be.Location.X;
                            j++;
                        }
                    }
                    // Count - 1 gaps: one more than the number of inner elements.
                    distance = (x2 - x1 - sum) / (m_doc.SelectedElements.Count - 1);
                    Array.Sort(xArr);
                    BaseElement[] beArr = new BaseElement[xArr.Length];
                    foreach (BaseElement be in m_doc.SelectedElements)
                    {
                        if (!be.Equals(be1) && !be.Equals(be2))
                        {
                            // Each inner element takes the first sorted slot matching its X; the
                            // slot is then set to -10000 so another element at the same X takes
                            // the next slot.
                            for (int i = 0; i < xArr.Length; i++)
                            {
                                if (be.Location.X - xArr[i] < 0.01)
                                {
                                    beArr[i] = be;
                                    xArr[i] = -10000;
                                    break;
                                }
                            }
                        }
                    }
                    float x = x1 + distance;
                    for (int i = 0; i < beArr.Length; i++)
                    {
                        beArr[i].Location = new PointF(x, beArr[i].Location.Y);
                        x = x + beArr[i].Width + distance;
                    }
                }
            }
            this.Invalidate();
        }
        public void VEqual()
        {

            // Vertical counterpart of HEqual, using tops, heights and bottoms.
            GraphicsPath gp = new GraphicsPath();
            BaseElement be1 = null;
            BaseElement be2 = null;
            if (m_doc.SelectedElements.Count > 2)
            {
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    gp.AddRectangle(new RectangleF(be.Location, be.Size));
                }
                RectangleF rf = gp.GetBounds();
                foreach (BaseElement be in m_doc.SelectedElements)
                {
                    if (Math.Abs(be.Location.Y - rf.Location.Y) < 0.01)//浮点数相减会有精度问题，需处理
                    {
                        be1 = be;
                    }
                    if (Math.Abs(be.Location.Y + be.Height - rf.Y - rf.Height) < 0.01)//浮点数相减会有精度问题，需处理
                    {
                        be2 = be;
                    }
                }
                if (!be1.Equals(be2))//3个以上对象，且有指定对象
                {
                    float y1 = be1.Location.Y + be1.Height;
                    float y2 = be2.Location.Y;
                    float sum = 0;
                    float distance = 0;
                    float[] yArr = new float[m_doc.SelectedElements.Count - 2];
                    int j = 0;

                    foreach (BaseElement be in m_doc.SelectedElements)
                    {
                        if (!be.Equals(be1) && !be.Equals(be2))
                        {
                            sum = sum + be.Height;
                            yArr[j] = be.Location.Y;
                            j++;
                        }
                    }
                    distance = (y2 - y1 - sum) / (m_doc.SelectedElements.Count - 1);
                    Array.Sort(yArr);
                    BaseElement[] beArr = new BaseElement[yArr.Length];
                    foreach (BaseElement be in m_doc.SelectedElements)
                    {
                        if (!be.Equals(be1) && !be.Equals(be2))
                        {
                            for (int i = 0; i < yArr.Length; i++)
                            {
                                if (be.Location.Y - yArr[i] < 0.01)
                                {
                                    beArr[i] = be;
                                    yArr[i] = -10000;
                                    break;
                                }
                            }
                        }
                    }
                    float y = y1 + distance;
                    for (int i = 0; i < beArr.Length; i++)
                    {
                        beArr[i].Location = new PointF(beArr[i].Location.X, y);
                        y = y + beArr[i].Height + distance;
                    }
                }
            }
            this.Invalidate();
        }

        public void Rotate(int rotation)
        {
            // Adds to each selected element's rotation modulo 360; C# keeps the sign of the left
            // operand, so 0 turned by -90 stays -90 and 300 + 90 gives 30.
            foreach (BaseElement be in m_doc.SelectedElements)
            {
                be.Rotation = (be.Rotation + rotation) % 360;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Delete, copy, paste, select-all and undo run on key release, Ctrl+Z only when something
        /// can be undone; there is no redo key here. Any key release clears the Ctrl flag.
        /// </summary>
        private void Canvas_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                m_doc.DeleteSelectedElements();
                this.Invalidate();
                this.AddUndo();
            }
            else if (e.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    this.Copy();
                }
                else if (e.KeyCode == Keys.V)
                {
                    this.Paste();
                }
                else if (e.KeyCode == Keys.A)
                {
                    this.SelectAll();
                }
                else if (e.KeyCode == Keys.Z)
                {
                    if (this.CanUndo)
                    {
                        this.Undo();
                    }
                }
            }
            m_controlPressed = false;
        }

        /// <summary>
        /// Arrow keys nudge every selected element by 0.1 mm, or 0.5 mm with Ctrl, locked ones
        /// included, and record no undo step. ElementSelection is raised on every key press so
        /// panels show the new positions.
        /// </summary>
        private void Canvas_KeyDown(object sender, KeyEventArgs e)
        {
            BaseElement be;
            float movelength = 0.1F;
            float movelength2 = 0.5F;
            int i;
            if (e.Control)
            {
                m_controlPressed = true;
                if (e.KeyCode == Keys.Left)
                {
                    for (i = 0; i < m_doc.SelectedElements.Count; i++)
                    {
                        be = m_doc.SelectedElements[i];
                        be.Location = new PointF(be.Left - movelength2, be.Top);
                        this.Invalidate();
                    }
                }
                else if (e.KeyCode == Keys.Right)
                {
                    for (i = 0; i < m_doc.SelectedElements.Count; i++)
                    {
                        be = m_doc.SelectedElements[i];
                        be.Location = new PointF(be.Left + movelength2, be.Top);
                        this.Invalidate();
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    for (i = 0; i < m_doc.SelectedElements.Count; i++)
                    {
                        be = m_doc.SelectedElements[i];
                        be.Location = new PointF(be.Left, be.Top - movelength2);
                        this.Invalidate();
                    }
                }
                else if (e.KeyCode == Keys.Down)
                {
                    for (i = 0; i < m_doc.SelectedElements.Count; i++)
                    {
                        be = m_doc.SelectedElements[i];
                        be.Location = new PointF(be.Left, be.Top + movelength2);
                        this.Invalidate();
                    }
                }
            }
            else if (e.KeyCode == Keys.Left)
            {
                for (i = 0; i < m_doc.SelectedElements.Count; i++)
                {
                    be = m_doc.SelectedElements[i];
                    be.Location = new PointF(be.Left - movelength, be.Top);
                    this.Invalidate();
                }
            }
            else if (e.KeyCode == Keys.Right)
            {
                for (i = 0; i < m_doc.SelectedElements.Count; i++)
                {
                    be = m_doc.SelectedElements[i];
                    be.Location = new PointF(be.Left + movelength, be.Top);
                    this.Invalidate();
                }
            }
            else if (e.KeyCode == Keys.Up)
            {
                for (i = 0; i < m_doc.SelectedElements.Count; i++)
                {
                    be = m_doc.SelectedElements[i];
                    be.Location = new PointF(be.Left, be.Top - movelength);
                    this.Invalidate();
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                for (i = 0; i < m_doc.SelectedElements.Count; i++)
                {
                    be = m_doc.SelectedElements[i];
                    be.Location = new PointF(be.Left, be.Top + movelength);
                    this.Invalidate();
                }
            }
            if (null != ElementSelectionEvent)
            {
                ElementSelectionEventArgs ee = new ElementSelectionEventArgs(m_doc.SelectedElements);
                ElementSelectionEvent(this, ee);
            }
        }

        /// <summary>
        /// Opens an inline editor for a single selected text element: a multiline TextBox at the
        /// element's zoomed screen position with its font scaled by the zoom. The element is
        /// flagged m_editing so Paint skips it, and the selection is cleared so no handles show;
        /// tb_LostFocus commits the text.
        /// </summary>
        private void Canvas_DoubleClick(object sender, EventArgs e)
        {
            if (!m_noResize)
            {
                if (m_doc.SelectedElements.Count == 1)
                {
                    BaseElement be = m_doc.SelectedElements[0];
                    if (be is NoWrapTextElement || be is NormalTextElement)
                    {
                        System.Windows.Forms.TextBox tb = new TextBox();
                        tb.Text = be.Text;
                        // A 10-point font at zoom 1.5 is shown at 15 points.
                        tb.Font = new Font(be.Font.Name, be.Font.Size * m_zoom, be.Font.Style);
                        PointF f = convertLocation(be.Location);
                        SizeF s = convertSize(be.Size);
                        tb.Multiline = true;
                        // Position and size are the unzoomed pixel values times the zoom, matching
                        // where Paint draws an unrotated element.
                        tb.Location = new Point((int)(f.X * m_zoom), (int)(f.Y * m_zoom));
                        tb.Size = new Size((int)(s.Width * m_zoom), (int)(s.Height * m_zoom));
                        tb.Visible = true;
                        tb.Tag = be;
                        tb.Name = "txtEdit";
                        tb.BorderStyle = BorderStyle.FixedSingle;
                        if (be is NoWrapTextElement)
                        {
                            // Non-wrapping text gets a box as wide as the measured text and 10
                            // pixels taller than the element; tb_KeyUp resizes it as the user
                            // types.
                            tb.Size = new Size((int)m_graphics.MeasureString(tb.Text, tb.Font).Width, (int)(s.Height * m_zoom + 10));
                            tb.KeyUp += new KeyEventHandler(tb_KeyUp);
                        }
                        tb.LostFocus += new EventHandler(tb_LostFocus);
                        this.Controls.Add(tb);
                        tb.Focus();
                        be.m_editing = true;
                        m_doc.SelectedElements.Clear();
                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Lets other classes in the assembly report a selection change.
        /// </summary>
        internal void RaiseElementSelectionEvent()
        {
            if (null != ElementSelectionEvent)
            {
                ElementSelectionEventArgs ee = new ElementSelectionEventArgs(m_doc.SelectedElements);
                ElementSelectionEvent(this, ee);
            }
        }

        /// <summary>
        /// 方向键作为输入键处理
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Plain arrow keys are claimed as input so they reach Canvas_KeyDown instead of moving
            // focus.
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }
        #endregion
        #endregion

        #region ExportToImage 导出成图片
        public void ExportToImage(string fileName)
        {
            // Renders the label at document DPI into a bitmap one pixel larger than the label on
            // each axis; 50 × 30 mm at 300 DPI gives 591 × 355.
            Bitmap img = new Bitmap((int)ToPixel(m_doc.DPI,m_doc.Size.Width) + 1, (int)ToPixel(m_doc.DPI,m_doc.Size.Height) + 1);
            // Setting the resolution makes g.DpiX equal the document DPI, so sizes converted with
            // g.DpiX match locations converted with m_doc.DPI.
            img.SetResolution(m_doc.DPI, m_doc.DPI);
            Graphics g = Graphics.FromImage(img);
            g.FillRectangle(Brushes.White, new Rectangle(0, 0, img.Width, img.Height));

            Point optPT;
            Size optSize;
            for (int i = 0; i < m_doc.AllElements.Count; i++)
            {
                BaseElement item = (BaseElement)m_doc.AllElements[i];
                // Invisible elements are drawn only when the last print job was a demo.
                if (item.Visible || (m_pi != null && m_pi.isDemo))
                {
                    optPT = new Point(0, 0);
                    if (item is Barcode1DElement)
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
                    } else {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    }
                    optPT = convertPrinterLocation(m_doc.DPI, optPT, item.Location);
                    optSize = convertPrinterSize(g.DpiX, item.Size);
                    item.OnPaintAtResolution(g, optPT, optSize);
                }
            }
            // PNG output turns every white pixel transparent, white inside elements included; any
            // other name is written as BMP whatever its extension.
            if (fileName.EndsWith(".png", StringComparison.CurrentCultureIgnoreCase))
            {
                img.MakeTransparent(Color.White);
                img.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
            }
            else
            {
                img.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            g.Dispose();
            img.Dispose();

        }

        /// <summary>
        /// With one selected element the bitmap is sized to it and the element drawn at the origin;
        /// with several, the bitmap covers the whole label and only selected elements are drawn in
        /// place. With none, a blank label-sized image is written.
        /// </summary>
        public void ExportSelectedElementsToImage(string fileName)
        {
            Bitmap img = new Bitmap((int)ToPixel(m_doc.DPI,m_doc.Size.Width) + 1, (int)ToPixel(m_doc.DPI,m_doc.Size.Height) + 1);
            if (m_doc.SelectedElements.Count == 1)
            {
                img.Dispose();
                img = new Bitmap((int)ToPixel(m_doc.DPI,m_doc.SelectedElements[0].Size.Width) + 1, (int)ToPixel(m_doc.DPI,m_doc.SelectedElements[0].Size.Height) + 1);
            }
            img.SetResolution(m_doc.DPI, m_doc.DPI);
            Graphics g = Graphics.FromImage(img);
            g.FillRectangle(Brushes.White, new Rectangle(0, 0, img.Width, img.Height));

            Point optPT;
            Size optSize = new Size(100, 100);
            for (int i = 0; i < m_doc.AllElements.Count; i++)
            {
                BaseElement item = (BaseElement)m_doc.AllElements[i];
                if (m_doc.SelectedElements.Contains(item))
                {
                    optPT = new Point(0, 0);
                    if (item is Barcode1DElement)
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
                    } else {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    }
                    optPT = convertPrinterLocation(m_doc.DPI, optPT, item.Location);
                    optSize = convertPrinterSize(g.DpiX, item.Size);
                    if (m_doc.SelectedElements.Count == 1)
                    {
                        optPT = new Point(0, 0);
                    }
                    item.OnPaintAtResolution(g, optPT, optSize);
                }
            }
            if (fileName.EndsWith(".png", StringComparison.CurrentCultureIgnoreCase))
            {
                img.MakeTransparent(Color.White);
                img.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
            }
            else
            {
                img.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            g.Dispose();
            img.Dispose();

        }
        #endregion
        #endregion
        /// <summary>
        /// Enlarges the view 1.25 times per click (1, then 1.25, then 1.5625); the other button
        /// divides by 1.25.
        /// </summary>
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            this.Zoom = this.Zoom * 1.25f;
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            this.Zoom = this.Zoom / 1.25f;
        }

        /// <summary>
        /// Shows or hides the zoom buttons and the print counter together.
        /// </summary>
        public void SetToolbarVisible(bool visible)
        {
            this.btnZoomOut.Visible = visible;
            this.btnZoomIn.Visible = visible;
            this.lblCount.Visible = visible;
        }

        /// <summary>
        /// Changes only the first element whose name matches ignoring case, without trimming unlike
        /// the other lookups, and does not repaint.
        /// </summary>
        public void setElementVisible(string elementName, bool visible)
        {
            for (int i = 0; i < AllElements.Count; i++)
            {
                if (AllElements[i].Name.Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
                {
                    AllElements[i].Visible = visible;
                    break;
                }
            }
        }

        /// <summary>
        /// Fits the non-wrapping editor to the measured text plus 10 pixels after each key.
        /// </summary>
        private void tb_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.Width = (int)m_graphics.MeasureString(tb.Text, tb.Font).Width + 10;
            this.Invalidate();
        }

        /// <summary>
        /// Commits the edited text to the element held in Tag, clears m_editing so Paint shows it
        /// again, and removes the box; no undo step is recorded. MouseDown also calls this directly
        /// with null event data.
        /// </summary>
        private void tb_LostFocus(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Tag != null)
            {
                BaseElement be = (BaseElement)tb.Tag;
                be.Text = tb.Text;
                be.m_editing = false;
                tb.Visible = false;
                this.Controls.Remove(tb);
                this.Invalidate();
            }
        }



        /// <summary>
        /// Returns a fixed build string.
        /// </summary>
        public string GetVersion()
        {
            return "20150717";
        }

        public void SetPrinterName(string printername)
        {
            PrintName = printername;
        }

        /// <summary>
        /// Names of local printers from PrinterInfo.EnumPrinters, each followed by a semicolon;
        /// empty when the call returns null.
        /// </summary>
        public string GetLocalPrinterNameList()
        {
            string printerList = "";
            PrinterInfo.PRINTER_INFO_2[] pinter;
            //枚举本地打印机
            pinter = PrinterInfo.EnumPrinters(PrinterInfo.PrinterEnumFlags.PRINTER_ENUM_LOCAL);
            if (pinter != null && pinter.Length >= 0)
            {
                for (int i = 0; i < pinter.Length; i++)
                {
                    printerList = printerList + pinter[i].pPrinterName + ";";
                }
            }
            return printerList;
        }

        public string GetLocalMac()
        {
            string mac = PrinterInfo.getLocalMac();
            return mac;
        }

        /// <summary>
        /// Builds a table from the field and data strings with XDataTable.InitDataTable and prints
        /// it.
        /// </summary>
        public string PrintByXDataTable(String fieldString, String dataString)
        {
            string result = "";
            //得到数据集信息
            Garvedor.XDataTable xldtData = new Garvedor.XDataTable();
            //添加打印的数据
            xldtData.InitDataTable(fieldString, dataString);
            //调用打印
            result = PrintByXDataTable(xldtData);
            return result;
        }

        /// <summary>
        /// Prints one label per row of dtb through pd_PrintDataTablePage: one label per page, paper
        /// the size of the label, printer chosen as in PrintOut(). Returns OK=ERR when the dialog
        /// is cancelled, otherwise OK=OK after printing.
        /// </summary>
        public string PrintByXDataTable(System.Data.DataTable dtb)
        {
            //将传入的数据集赋值给dtbData2
            this.dtbData2 = dtb;
            #region
            //弹出打印设置窗口
            PrintDialog pdialog = new System.Windows.Forms.PrintDialog();

            //文档对象
            PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            pdialog.ShowHelp = true;

            //设置打印机的文档
            pdialog.Document = pd;

            pdialog.UseEXDialog = true;

            pdialog.AllowSomePages = false;

            //如果打印机名为空
            if (this.PrintName == "")
            {
                //打印窗口没有确认
                if (pdialog.ShowDialog() != DialogResult.OK)
                {
                    return "OK=ERR";
                }
                this.PrintName = pdialog.PrinterSettings.PrinterName;
            }
            else
            {
                pdialog.PrinterSettings.PrinterName = this.PrintName;
            }

            //设置打印分辨率
            pd.DefaultPageSettings.PrinterResolution.X = (int)m_doc.DPI;
            pd.DefaultPageSettings.PrinterResolution.Y = (int)m_doc.DPI;

            float height = m_doc.Size.Height;
            float width = m_doc.Size.Width;
            //设置纸张大小信息
            pd.DefaultPageSettings.PaperSize = new PaperSize("Label Expert", (int)(width / 25.4 * 100.0F), (int)(height / 25.4 * 100.0F));

            PrintInfo pi = new PrintInfo();
            pi.Qty = dtbData2.Rows.Count;
            pi.Columns = 1;
            pi.currentPage = 0;
            pi.RowsPerPage = 1;
            pi.PageLocation = new PointF(0, 0);
            pi.LabelMargin = new SizeF(0, 0);
            // DtData stays null; printDataTablePage reads rows from dtbData2 by page index
            // instead.
            pi.DtData = null;
            this.m_pi = pi;

            //给PrintPage函数绑定事件，只要调用pd.Print(),就会调用PrintPage()函数
            pd.PrintPage += new PrintPageEventHandler(pd_PrintDataTablePage);
            //文档的名称
            pd.DocumentName = "LabelExpert Documents";

            //该打印控制器方式简单开始打印过程
            PrintController ctrlStandard = new StandardPrintController();

            //运行时拥有状态对话框，指示当前文档正在打印中
            PrintControllerWithStatusDialog ctrlStatusDlg = new PrintControllerWithStatusDialog(ctrlStandard, "正在打印");

            //设置打印控制器
            pd.PrintController = ctrlStatusDlg;

            //开始打印
            pd.Print();
            lblCount.Text = (Convert.ToInt32(lblCount.Text) + pi.Qty).ToString();
            #endregion
            return "OK=OK";
        }

        /// <summary>
        /// Same paging and stop rules as pd_PrintPage, for the data-table page printer.
        /// </summary>
        private void pd_PrintDataTablePage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            printDataTablePage(g);
            m_pi.currentPage++;
            if (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns < m_pi.Qty * m_pi.Copies)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                if (null != PrintCompletedEvent)
                {
                    PrintCompletedEvent(m_pi.isDemo);
                }
            }
            if (m_pi.isDemo || m_pi.stopPrint)
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// Draws one label per slot from dtbData2.Rows[currentPage]; with one label per page the
        /// page index is the row index. A row whose DataRW_Flag is E sets each element whose name
        /// is a column; any other flag feeds columns from index 3 on into shared sequences by
        /// column name. Errors are shown and end the page.
        /// </summary>
        private void printDataTablePage(Graphics g)
        {
            try
            {
                // Same dot scaling as printPage.
                g.PageUnit = GraphicsUnit.Point;
                g.ResetTransform();
                g.ScaleTransform(72 / g.DpiX, 72 / g.DpiY);

                Point optPT;
                Size optSize;
                optPT = new Point(0, 0);
                StringBuilder sbDataRW = new StringBuilder();

                //最外层循环标签行数
                for (int i = 0; i < m_pi.RowsPerPage; i++)
                {
                    //当页上的标签位置超过标签总数时，停止
                    if (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns >= m_pi.Qty * m_pi.Copies)
                    {
                        break;
                    }

                    for (int j = 0; j < m_pi.Columns; j++)
                    {
                        if (m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns + i * m_pi.Columns + j >= m_pi.Qty * m_pi.Copies)
                        {
                            break;
                        }
                        if (m_pi.DtData != null)
                        {
                            sbDataRW.Append(m_pi.DtData.Rows[(m_pi.currentPage * m_pi.RowsPerPage * m_pi.Columns
                                                             + i * m_pi.Columns + j) / m_pi.Copies]["task_data_id"].ToString() + ",");
                        }

                        int k;
                        //单据打印中，收发类型文件的处理
                        //每次打印一行数据，给所有标签绑定数据
                        BaseElement be;
                        Size optSizef;
                        PointF ptf;
                        // Every row needs a DataRW_Flag column; it is read once per label slot.
                        if (dtbData2.Rows[this.m_pi.currentPage]["DataRW_Flag"].ToString().Equals("E"))
                        {
                            //精确匹配，一对一
                            for (k = 0; k < m_doc.AllElements.Count; k++)
                            {
                                be = m_doc.AllElements[k];
                                if (dtbData2.Columns.Contains(be.Name))
                                {
                                    //用Name和数据集中的列匹配
                                    be.Text = dtbData2.Rows[this.m_pi.currentPage][be.Name].ToString();
                                }
                            }
                        }
                        else
                        {
                            // Columns 0 to 2 are skipped; each later column name must be a shared
                            // sequence name, or SetShareValue shows a message.
                            for (int iii = 3; iii < dtbData2.Columns.Count; iii++)
                            {
                                //标签共享序列赋值
                                this.SetShareValue(dtbData2.Columns[iii].ColumnName, dtbData2.Rows[this.m_pi.currentPage][iii].ToString());
                            }
                        }
                        
                        for (k = 0; k < m_doc.AllElements.Count; k++)
                        {
                            be = m_doc.AllElements[k];
                            if (be.Visible || m_pi.isDemo)
                            {
                                ptf = new PointF(m_pi.PageLocation.X, m_pi.PageLocation.Y);
                                // Cells are laid out by label size plus LabelMargin, zero here;
                                // with one label per page i and j are both 0.
                                ptf.X = ptf.X + j * (m_pi.LabelMargin.Width + m_doc.Size.Width);
                                ptf.Y = ptf.Y + i * (m_pi.LabelMargin.Height + m_doc.Size.Height);
                                optSizef = convertPrinterSize(g.DpiX, new SizeF(ptf.X + m_printOffset.X, ptf.Y + m_printOffset.Y));
                                optPT = new Point(optSizef.Width, optSizef.Height);

                                if (be is Barcode1DElement)
                                {
                                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
                                } else {
                                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                                }

                                optPT = convertPrinterLocation(g.DpiX, optPT, be.Location);
                                optSize = convertPrinterSize(g.DpiX, be.Size);
                                be.OnPaintAtResolution(g, optPT, optSize);
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                XLFunctions.ShowMessage(ee.Message);
            }
        }
        /// <summary>
        ///判断字符串是否是文档中的标签元素名称
        /// </summary>
        /// <param name="elementName"></param>
        /// <returns></returns>
        public bool IsElementName(string elementName)
        {
            // Compares trimmed element names ignoring case.
            foreach (BaseElement be in m_doc.AllElements)
            {
                if (be.Name.Trim().Equals(elementName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断字符串是否是文档中的序列名称
        /// </summary>
        /// <param name="sequenceName"></param>
        /// <returns></returns>
        public bool IsSequenceName(string sequenceName)
        {
            // Searches every element's sequences by name, ignoring case.
            foreach (BaseElement be in m_doc.AllElements)
            {
                foreach (Sequence seq in be.m_sr.ListSN)
                {
                    if (seq.SequenceName.Equals(sequenceName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the chosen path, or an empty string when cancelled.
        /// </summary>
        public string OpenFile(string fileFilter)
        {
            //打开文件
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = fileFilter;

            if (open.ShowDialog(this) == DialogResult.OK)
            {
                return open.FileName;
            }
            return "";
        }

        /// <summary>
        /// Returns seqValue unchanged; compiled scripts run through InvokeDynamicMember.
        /// </summary>
        public string invokeCSharpScript(string seqName, string seqValue, string seqScript)
        {

            string result = seqValue;
            string[] paramStrNames = new string[2];
            string[] paramObjsO1 = new string[2];
            try
            {

                paramStrNames[0] = seqName;
                paramStrNames[1] = seqScript;
                paramObjsO1[0] = seqName;
                paramObjsO1[1] = seqValue;

            }
            catch (Exception e1)
            {
                //脚本错误
                XLFunctions.ShowMessage("");
            }
            finally
            {
            }
            return result;
        }
        public bool DynamicCodeCompile()
        {
            // Generates one class, LabelExpert.DynamicScript, with a public method
            // dynamic_seq_script_ plus the sequence name, taking string p1, for every sequence
            // with script text, which becomes the method body. Each sequence name must fit in an
            // identifier, names must not repeat, and each script must return a string. The class
            // is compiled in memory against System.dll only and one instance is created with a
            // placeholder constructor argument.
            string sourceCode = "";
            StringBuilder sbs = new StringBuilder();
            List<Sequence> seqs = null;
            Sequence seq = null;
            System.CodeDom.Compiler.CompilerResults cr = null;
            sbs.Append("using System;\r\n");
            sbs.Append("namespace LabelExpert {\r\n");
            sbs.Append("public class DynamicScript {\r\n");
            sbs.Append("public DynamicScript(string parameter) { }\r\n\r\n");
            int k;
            for (int i = 0; i < AllElements.Count; i++)
            {
                seqs = AllElements[i].allSequences;
                for (k = 0; k < seqs.Count; k++)
                {
                    seq = seqs[k];
                    if (seq.CSharpScript.Length > 0)
                    {
                        sbs.Append("public string dynamic_seq_script_" + seq.SequenceName + "(string p1) {\r\n" + seq.CSharpScript + "\r\n}\r\n");
                    }
                }
            }

            sbs.Append("}\r\n");
            sbs.Append("}");
            // On failure the message is shown and false returned; typeClass keeps whatever it held
            // before.
            try
            {
                Microsoft.CSharp.CSharpCodeProvider csCompiler = new Microsoft.CSharp.CSharpCodeProvider();
                System.CodeDom.Compiler.ICodeCompiler cc = csCompiler.CreateCompiler();
                System.CodeDom.Compiler.CompilerParameters cps = new System.CodeDom.Compiler.CompilerParameters();
                cps.ReferencedAssemblies.Add("System.dll");
                cps.GenerateInMemory = true;
                cps.OutputAssembly = Path.Combine(Path.GetTempPath(), "LabelExpert.c#");
                sourceCode = sbs.ToString();
                System.CodeDom.CodeSnippetCompileUnit csnipet = new System.CodeDom.CodeSnippetCompileUnit(sourceCode);
                cr = cc.CompileAssemblyFromDom(cps, csnipet);
                typeClass = cr.CompiledAssembly.GetType("LabelExpert.DynamicScript");
                instanceDynamic = cr.CompiledAssembly.CreateInstance("LabelExpert.DynamicScript", false, System.Reflection.BindingFlags.Default, null, new object[] { "类构造函数参数1" }, System.Globalization.CultureInfo.CurrentCulture, null);
                return true;
            }
            catch (Exception e1)
            {
                XLFunctions.ShowMessage("序列脚本编译错误，请检查序列代码。\r\n" + e1.Message);
                cr = null;
                return false;
            }
        }
        
        /// <summary>
        /// Calls the compiled method for sequenceName with the value and returns its result as a
        /// string. Returns null when no script class exists, and the input value, after showing a
        /// message, when the method is missing or throws.
        /// </summary>
        public string InvokeDynamicMember(string sequenceName, string sequenceValue)
        {
            object result = "";
            string[] paramObjsEx2 = new string[1];
            if (null == typeClass)
            {
                return null;
            }
            try
            {
                paramObjsEx2[0] = sequenceValue;
                result = typeClass.InvokeMember("dynamic_seq_script_" + sequenceName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, instanceDynamic, paramObjsEx2);
                return result.ToString();
            }
            catch (Exception e1)
            {
                XLFunctions.ShowMessage("动态代码执行错误, 请检查.\r\n" + e1.Message);
                return sequenceValue;
            }
            finally
            {
            }
        }
    }
}
