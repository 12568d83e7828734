/*
 * Hosts a label editor as a COM-visible WinForms control, made of a drawing canvas (cvs) with
 * rulers, a property grid, a template tree, an icon tree and two toolbars. Toolbar handlers build
 * elements at a cascading position and hand them to the canvas. Canvas events drive the rulers,
 * the property grid and RefreshMenuEnabled, which re-derives the toolbar states from the canvas.
 * New, Open, Save and Save As first offer the work to the host through public events and otherwise
 * use the canvas's own file methods. Paste can also import elements from a foreign binary
 * clipboard format, which GetBartenderElement parses by fixed byte offsets and marker searches;
 * the side trees are filled from XML files by LoadLeftData, not by Designer_Load.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Management;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml;
using System.Runtime.InteropServices;
using System.ComponentModel;
using LabelExpert.Properties;
using Res = LabelExpert.Properties.Resources;

namespace LabelExpert
{
    /// <summary>
    /// The COM attributes expose the control to COM hosts. ComSourceInterfaces names
    /// UserControl1Events as the event interface COM clients can sink, and the fixed Guid is the
    /// class identity those clients see, so changing it gives the control a new identity for COM.
    /// </summary>
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(UserControl1Events))]
    [Guid("E7120012-A986-4653-9728-76E11DBFA586")]
    public class Designer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// This is the shared insertion point for the toolbar insert handlers and the icon tree.
        /// Each use first adds 1 to both coordinates, so the first inserted element lands at (1,
        /// 1), the second at (2, 2), and so on.
        /// </summary>
        System.Drawing.PointF m_startLocation = new PointF(0, 0);

		/// <summary>
		/// This is a parameterless hook for the New button, and the host receives no label data.
		/// CreateLabel is public, so a host's handler can still show the built-in new-label dialog.
		/// </summary>
		public delegate void eNewLabel();
		public event eNewLabel NewLabel;

        /// <summary>
        /// The returned XML is handed unchanged to the canvas's OpenXML, with no checking in this
        /// control.
        /// </summary>
        public delegate string eOpenLabel();
        public event eOpenLabel OpenLabel;

        /// <summary>
        /// The host receives the canvas XML from GetXML. blUntreated starts false on each call, so
        /// a host that leaves it alone suppresses the local save.
        /// </summary>
        public delegate void eSaveLabel(string strXmlContent, ref bool blUntreated);
        public event eSaveLabel SaveLabel;

        /// <summary>
        /// The host receives the same XML as SaveLabel. Any non-null return, including an empty
        /// string, counts as handled, and the returned path is not kept by this control.
        /// </summary>
        public delegate string eSaveLabelAs(string strXmlContent);
        public event eSaveLabelAs SaveLabelAs;

        /// <summary>
        /// Holds the components created with it, such as the two image lists, and Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The constructor only builds and wires the child controls. The canvas DPI, paper size and
        /// property-grid binding are set later in Designer_Load, so they are not in place until the
        /// control's Load event fires.
        /// </summary>
        public Designer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the control loads. ZoomToFit comes after SetPaperSize, so the fit is computed
        /// for the 80 × 40 label set here.
        /// </summary>
        private void Designer_Load(object sender, EventArgs e)
        {
            // The template and icon side panel starts hidden.
            this.splitMain.Panel1Collapsed = true;
            // This document is created only to read the default printer's settings and is not
            // printed.
            PrintDocument pd = new PrintDocument();
            this.cvs.SetToolbarVisible(false);
            // The canvas DPI starts at the default printer's horizontal resolution, so new labels
            // match that printer.
            this.cvs.SetDPI(pd.DefaultPageSettings.PrinterResolution.X);
            // The starting label is 80 wide and 40 high, in the same millimetre units the insert
            // handlers use for sizes and positions.
            this.cvs.SetPaperSize(80.0f, 40.0f);
            // Binding the canvas property object here gives the grid something to show before any
            // selection, and cvs_ElementSelection returns to this same object when the selection
            // becomes empty.
            this.prop.SelectedObject = this.cvs.CP;
            this.cvs.ZoomToFit();
            // The About button's tooltip shows the version text reported by the canvas.
            this.tsbAbout.ToolTipText = "版本：" + this.cvs.GetVersion();
        }
		/// <summary>
		/// Makes no request of its own. It only rebuilds the template tree from the local
		/// Template.xml through LoadTemplate.
		/// </summary>
		private void GetTemplateFromServer() {
            LoadTemplate();
		}
		/// <summary>
		/// The message is split into segments. The first segment is the status, and on success the
		/// second segment is written as UTF-8 to Template.xml. The tree is reloaded whether or not
		/// the write happened.
		/// </summary>
		private void ajax_MessageReceived(string msg) {
			// Splitting on XLConst.SEPARATOR_OF_SEGMENT puts the status in aValues[0]. An OK
			// message must carry a second segment, or reading aValues[1] throws
			// IndexOutOfRangeException, which this method does not catch.
			string[] aValues = msg.Split(XLConst.SEPARATOR_OF_SEGMENT);
			if (aValues[0].Equals(XLConst.RETURN_OK)) {
				string filePath = XLFunctions.GetAppPath() + @"Template.xml";
				// FileMode.Create replaces any existing Template.xml, so the previous template
				// list is gone as soon as the stream opens.
				FileStream fileHandle = new FileStream(filePath, FileMode.Create);
				byte[] byContent = System.Text.Encoding.UTF8.GetBytes(aValues[1]);
				// The writer's UTF-8 setting affects only string writes. The byte array is written
				// as is, so the file holds exactly the UTF-8 bytes of the segment, with no
				// byte-order mark.
				BinaryWriter binaryWriter = new BinaryWriter(fileHandle, System.Text.Encoding.UTF8);
				binaryWriter.Write(byContent, 0, byContent.Length);
				// Closing the writer also closes fileHandle, so the Close that follows has no
				// further effect.
				binaryWriter.Close();
				fileHandle.Close();
			}
            // The reload runs on every message, so a non-OK status still refreshes the tree from
            // whatever Template.xml is already on disk.
            LoadTemplate();
		}
        /// <summary>
        /// Rebuilds the template tree from Template.xml. Directory nodes can hold subdirectories
        /// one level deep and file nodes. A missing file leaves only the root node, and any XML or
        /// attribute error is shown as a message.
        /// </summary>
        private void LoadTemplate()
        {
            try
            {
                // Clearing first lets this method run again after each server message without
                // duplicating nodes.
                treeLeft.Nodes.Clear();
                treeLeft.ShowRootLines = false;
                //添加树上的根节点
                TreeNode RootNode0 = treeLeft.Nodes.Add("node_0", "标签模板", "storage"
                  , "storage");
                {
                    string file1 = XLFunctions.GetAppPath() + @"Template.xml";
                    if (File.Exists(file1))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver, external DTDs and entities in the file are not
                        // fetched.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Load(file1);
                        // The document element must be named root. If it is not, SelectSingleNode
                        // returns null, the next call throws NullReferenceException, and the catch
                        // below shows its message with only the root node in the tree.
                        XmlNode root = xmlDoc.SelectSingleNode("root");
                        // A bare element name matches direct children only, so top-level
                        // directories must sit directly under root.
                        XmlNodeList Nodes = root.SelectNodes("directory");
                        if (Nodes != null)
                        {
                            // Top-level directories keep document order. The index i becomes part
                            // of every descendant key, so keys differ between folders.
                            for (int i = 0; i < Nodes.Count; i++)
                            {
                                XmlNode node1 = Nodes[i];
                                // Every directory and file element must carry a name attribute,
                                // and files must also carry a file attribute; otherwise the Value
                                // access throws and the catch ends the load.
                                string caption1 = node1.Attributes["name"].Value.ToString();
                                // Top-level folders get no Tag, while second-level folders get
                                // "node". The double-click handler tests the node key, not the
                                // Tag, so folders at both levels are ignored there.
                                TreeNode RootNode1 = RootNode0.Nodes.Add("node_0_" + i, caption1, "folder_close"
                                  , "folder_open");
                                {
                                    XmlNodeList Nodes2 = node1.SelectNodes("directory");
                                    if (Nodes2 != null)
                                    {
                                        for (int j = 0; j < Nodes2.Count; j++)
                                        {
                                            XmlNode node2 = Nodes2[j];
                                            string caption2 = node2.Attributes["name"].Value.ToString();
                                            TreeNode RootNode2 = RootNode1.Nodes.Add("node_0_" + i + "_ " + j, caption2
                                              , "folder_close", "folder_open");
                                            RootNode2.Tag = "node";
                                            {
                                                XmlNodeList FileNodes = node2.SelectNodes("file");
                                                if (FileNodes != null)
                                                {
                                                    for (int k = 0; k < FileNodes.Count; k++)
                                                    {
                                                        string fileTitle2 = FileNodes[k].Attributes["name"].Value.ToString();
                                                        string fileFile2 = FileNodes[k].Attributes["file"].Value.ToString();
                                                        // Keys start with "file_" so the double-click
                                                        // handler can tell file nodes from folder nodes.
                                                        TreeNode RootNode3 = RootNode2.Nodes.Add("file_0_" + i + "_ " + j + "_" + k, fileTitle2
                                                          , "label", "label");
                                                        // The Tag holds either a path relative to the app
                                                        // folder or a URL starting with "http".
                                                        RootNode3.Tag = fileFile2;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Files directly inside a top-level directory are added after
                                    // its subfolders, so they are listed below them in the tree.
                                    XmlNodeList FileNodes1 = node1.SelectNodes("file");
                                    if (FileNodes1 != null)
                                    {
                                        for (int k = 0; k < FileNodes1.Count; k++)
                                        {
                                            string fileTitle2 = FileNodes1[k].Attributes["name"].Value.ToString();
                                            string fileFile2 = FileNodes1[k].Attributes["file"].Value.ToString();
                                            // Direct files get a key such as "file_0_2_0" for the
                                            // first file of the third directory.
                                            TreeNode RootNode2 = RootNode1.Nodes.Add("file_0_" + i + "_" + k, fileTitle2
                                              , "label", "label");
                                            RootNode2.Tag = fileFile2;
                                        }
                                    }
                                }
                            }
                        }
                        // Dropping the reference lets the document be collected. XmlDocument keeps
                        // no file handle once Load has returned.
                        xmlDoc = null;
                    }
                }
                // Only the root is expanded, so the directories start collapsed.
                RootNode0.Expand();
            }
            catch (System.Exception exc)
            {
                // The catch covers the whole rebuild, so nodes added before the failure stay in
                // the tree alongside the message.
                XLFunctions.ShowMessage(exc.Message);
            }
        }

        /// <summary>
        /// Builds the icon tree from icons.xml with the same root, directory and file layout and
        /// attribute rules as LoadTemplate. The difference is that file entries go through
        /// AddImageNode, which also loads one bitmap per entry.
        /// </summary>
        private void LoadIcons()
        {
            try
            {
                // Clearing the nodes does not clear iltImage, so each reload adds the icon bitmaps
                // to the image list again.
                treeIcon.Nodes.Clear();
                treeIcon.ShowRootLines = false;
                //添加树上的根节点
                TreeNode RootNode0 = treeIcon.Nodes.Add("node_0", "常用图标", "storage"
                    , "storage");
                {
                    string file1 = XLFunctions.GetAppPath() + @"icons.xml";
                    if (File.Exists(file1))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Load(file1);
                        XmlNode root = xmlDoc.SelectSingleNode("root");
                        XmlNodeList Nodes = root.SelectNodes("directory");
                        if (Nodes != null)
                        {
                            for (int i = 0; i < Nodes.Count; i++)
                            {
                                XmlNode node1 = Nodes[i];
                                string caption1 = node1.Attributes["name"].Value.ToString();
                                TreeNode RootNode1 = RootNode0.Nodes.Add("node_0_" + i, caption1, "folder_close"
                                    , "folder_open");
                                {
                                    XmlNodeList Nodes2 = node1.SelectNodes("directory");
                                    if (Nodes2 != null)
                                    {
                                        for (int j = 0; j < Nodes2.Count; j++)
                                        {
                                            XmlNode node2 = Nodes2[j];
                                            string caption2 = node2.Attributes["name"].Value.ToString();
                                            TreeNode RootNode2 = RootNode1.Nodes.Add("node_0_" + i + "_ " + j, caption2
                                                , "folder_close", "folder_open");
                                            RootNode2.Tag = "node";
                                            {
                                                XmlNodeList FileNodes = node2.SelectNodes("file");
                                                if (FileNodes != null)
                                                {
                                                    for (int k = 0; k < FileNodes.Count; k++)
                                                    {
                                                        string fileTitle2 = FileNodes[k].Attributes["name"].Value.ToString();
                                                        string fileFile2 = FileNodes[k].Attributes["file"].Value.ToString();

                                                        // A missing or unreadable local image makes
                                                        // AddImageNode throw. That ends the whole load in
                                                        // the catch below, and the icons already added
                                                        // remain.
                                                        this.AddImageNode(fileTitle2
                                                          , fileFile2, RootNode2, "file_0_" + i + "_ " + j + "_" + k);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    XmlNodeList FileNodes1 = node1.SelectNodes("file");
                                    if (FileNodes1 != null)
                                    {
                                        for (int k = 0; k < FileNodes1.Count; k++)
                                        {
                                            string fileTitle2 = FileNodes1[k].Attributes["name"].Value.ToString();
                                            string fileFile2 = FileNodes1[k].Attributes["file"].Value.ToString();

                                            this.AddImageNode(fileTitle2
                                              , fileFile2, RootNode1, "file_0_" + i + "_" + k);
                                        }
                                    }
                                }
                            }
                        }
                        xmlDoc = null;
                    }
                }
                RootNode0.Expand();
            }
            catch (System.Exception exc)
            {
                XLFunctions.ShowMessage(exc.Message);
            }
        }

        /// <summary>
        /// This is the public entry point for the side panel; templates load first, then icons.
        /// Each loader has its own try and catch, so a broken Template.xml does not stop the icon
        /// tree from loading.
        /// </summary>
        public void LoadLeftData() {
            GetTemplateFromServer();
            LoadIcons();
        }

        /// <summary>
        /// Adds an icon node whose image-list key is its display name. Two icons with the same name
        /// therefore share one key in the image list.
        /// </summary>
        private void AddImageNode(string name, string file, TreeNode tn1, string key)
        {
            // The unmodified file value goes into the Tag, so the double-click handler repeats the
            // same local-or-URL test and path join itself.
            string filename = file;
            Bitmap bmp;
            // Local files are loaded from the app folder with white made transparent. URL entries
            // get a placeholder image instead of downloading.
            if (!filename.StartsWith("http"))
            {
                filename = XLFunctions.GetAppPath() + filename;
                // The Bitmap constructor throws if the file is missing or is not an image, and
                // GDI+ keeps the file locked while the bitmap is alive.
                bmp = new Bitmap(filename);
                // MakeTransparent changes this bitmap's own pixels before it enters the image
                // list.
                bmp.MakeTransparent(Color.White);
            }
            else
            {
                bmp = Res.img_example;
            }
            this.iltImage.Images.Add(name, bmp);
            // The node's image key and selected-image key are both the display name, matching the
            // key used in the image-list Add just above.
            TreeNode tn = tn1.Nodes.Add(key, name, name
                , name);
            tn.Tag = file;
        }
        //放大
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            // This handler enlarges. Each click multiplies the zoom by 1.25, so 1 becomes 1.25 and
            // then 1.5625.
            this.cvs.Zoom = this.cvs.Zoom * 1.25f; ;
        }
        //缩小
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            // This handler shrinks. Dividing by 1.25 undoes one enlarge step, so 1.25 returns to
            // 1.
            this.cvs.Zoom = this.cvs.Zoom / 1.25f;
        }
        //原始比例
        private void btnZoom100_Click(object sender, EventArgs e)
        {
            // Sets the zoom back to 1, the same value InitializeComponent gives the canvas.
            this.cvs.Zoom = 1;
        }
        //滚动模式
        private void btnMoveMode_Click(object sender, EventArgs e)
        {
            // The two mode buttons are kept exclusive by hand here, and RefreshMenuEnabled later
            // re-syncs them from the canvas's MovingMode.
            this.cvs.MovingMode = true;
            this.btnSelectMode.Checked = false;
            this.btnMoveMode.Checked = true;
        }
        //正常模式
        private void btnSelectMode_Click(object sender, EventArgs e)
        {
            this.cvs.MovingMode = false;
            this.btnMoveMode.Checked = false;
            this.btnSelectMode.Checked = true;
        }
        private void btnNormalText_Click(object sender, EventArgs e)
        {
            // The insert handlers share one order: create, size, bump m_startLocation, place, set
            // any text, then AddElement. Sizes and positions are in the label's millimetre units.
            NormalTextElement ti = new NormalTextElement();
            ti.Size = new SizeF(30, 5);
            // Each new element is placed 1 mm right and 1 mm down from the previous one so stacked
            // inserts stay visible. The offset is never reset while the control lives.
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            ti.Location = m_startLocation;
            ti.Text = "多行文本";
            this.cvs.AddElement(ti);
        }


        private void btnRectangle_Click(object sender, EventArgs e)
        {
            RectangleElement ei = new RectangleElement();
            ei.Size = new SizeF(20, 20);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            ei.Location = m_startLocation;
            ei.Text = "";
            // Rectangles, ellipses and lines all get BorderLine on, with a 0.3 width and an empty
            // Text.
            ei.BorderLine = true;
            ei.BorderLineWidth = 0.3f;

            this.cvs.AddElement(ei);
        }
        private void btnZoomFit_Click(object sender, EventArgs e)
        {
            this.cvs.ZoomToFit();
        }

        private void btnEclipse_Click(object sender, EventArgs e)
        {
            EclipseElement ei = new EclipseElement();
            ei.Size = new SizeF(20, 20);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            ei.Location = m_startLocation;
            ei.Text = "";
            ei.BorderLine = true;
            ei.BorderLineWidth = 0.3f;
            this.cvs.AddElement(ei);
        }

        private void btnLine_Click(object sender, EventArgs e)
        {
            LineElement li = new LineElement();
            li.Size = new SizeF(20, 0);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            li.Location = m_startLocation;
            li.Text = "";
            li.BorderLine = true;
            li.BorderLineWidth = 0.3f;
            this.cvs.AddElement(li);
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            ImageElement img = new ImageElement();
            // No picture is assigned here, so the element is added with only its 10 × 10 size.
            img.Size = new SizeF(10, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            img.Location = m_startLocation; 
            this.cvs.AddElement(img);

        }

        private void btnEAN128_Click(object sender, EventArgs e)
        {
            // No Text is set, so this barcode starts with whatever value EAN128Element gives it by
            // default. Code128 and Code39 below do the same.
            EAN128Element c128 = new EAN128Element();
            c128.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            c128.Location = m_startLocation;
            this.cvs.AddElement(c128);
        }

        private void btnCode128_Click(object sender, EventArgs e)
        {
            Code128Element c128 = new Code128Element();
            c128.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            c128.Location = m_startLocation;
            this.cvs.AddElement(c128);
        }


        private void btnBarcode1D_ButtonClick(object sender, EventArgs e)
        {

        }

        private void btnCode39_Click(object sender, EventArgs e)
        {
            Code39Element c39 = new Code39Element();
            c39.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            c39.Location = m_startLocation;
            this.cvs.AddElement(c39);
        }

        /// <summary>
        /// 2D codes start square at 10 × 10, unlike the 40 × 10 default of the 1D barcodes.
        /// </summary>
        private void btnQRCode_Click(object sender, EventArgs e)
        {
            QRCodeElement qr = new QRCodeElement();
            qr.Size = new SizeF(10, 10);

            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            qr.Location = m_startLocation;
            qr.Text = "1234567890";
            this.cvs.AddElement(qr);
        }


        /// <summary>
        /// The canvas offset is in screen pixels. It is negated and converted to mm so each ruler
        /// starts at the label coordinate shown at the view's edge.
        /// </summary>
        private void cvs_CanvasChanged(object sender, CanvasEventArgs e)
        {
            // CreateGraphics gives the screen DPI of this control, and the Graphics is disposed
            // right after the conversion.
            Graphics g = this.CreateGraphics();
            // Both rulers use DpiX. For example, an offset of −192 px at 96 dpi starts the ruler
            // at 192 / 96 × 25.4 = 50.8 mm.
            this.rulerH.StartAxis = ToMM(g.DpiX, -e.Offset.X);//把像素转换为毫米
            this.rulerV.StartAxis = ToMM(g.DpiX, -e.Offset.Y);//把像素转换为毫米
            // The rulers take the canvas zoom, so their tick spacing follows the magnified label.
            this.rulerH.Zoom = e.Zoom;
            this.rulerV.Zoom = e.Zoom;
            g.Dispose(); g = null;
            RefreshMenuEnabled();//更新工具栏按钮
        }
        /// <summary>
        /// Converts pixels to mm. For example, 96 px at 96 dpi gives 96 / 96 × 25.4 = 25.4 mm.
        /// </summary>
        private float ToMM(float dpi, float pixel)
        {
            return pixel / dpi * 25.4f;
        }
        private void cvs_ElementSelection(object sender, ElementSelectionEventArgs e)
        {
            // With no selection, the property grid shows the canvas properties instead of an
            // element.
            if (e.Elements.Count == 1)
            {
                // With one selected element, the grid lists that element's own properties.
                this.prop.SelectedObject = e.Elements.ToArray()[0];
            }
            else if (e.Elements.Count > 1)
            {
                // With SelectedObjects, the PropertyGrid shows only the properties the selected
                // objects share, and an edit there applies to all of them.
                this.prop.SelectedObjects = e.Elements.ToArray();
            }
            else
            {
                this.prop.SelectedObject = this.cvs.CP;
            }
            // Cut, copy, alignment and rotation states follow the new selection through this
            // refresh.
            RefreshMenuEnabled();//更新工具栏按钮
        }

        private void btnCodaBar_Click(object sender, EventArgs e)
        {
            CodabarElement c = new CodabarElement();
            c.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            c.Location = m_startLocation;
            c.Text = "12345678";
            this.cvs.AddElement(c);
        }

        private void btnCode11_Click(object sender, EventArgs e)
        {
            Code11Element c = new Code11Element();
            c.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            c.Location = m_startLocation;
            c.Text = "12345678";
            this.cvs.AddElement(c);
        }

        private void btnCode39FullAscii_Click(object sender, EventArgs e)
        {
            Code39FullAsciiElement c = new Code39FullAsciiElement();
            c.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            c.Location = m_startLocation;
            c.Text = "12345678";
            this.cvs.AddElement(c);
        }

        private void btnCode93_Click(object sender, EventArgs e)
        {
            Code93Element c = new Code93Element();
            c.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            c.Location = m_startLocation;
            c.Text = "12345678";
            this.cvs.AddElement(c);
        }

        private void btnEan13_Click(object sender, EventArgs e)
        {
            Ean13Element c = new Ean13Element();
            c.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            c.Location = m_startLocation;
            // The EAN-13 sample is a full 13-digit value.
            c.Text = "6901028075831";
            this.cvs.AddElement(c);
        }

        private void btnCut_Click(object sender, EventArgs e)
        {
            this.cvs.Cut(); ;
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            this.cvs.Copy();
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            // 检查剪贴板中是否有指定格式的对象
            IDataObject data = Clipboard.GetDataObject();
            // The Paste button is enabled by RefreshMenuEnabled only after it found data in this
            // format or the canvas's own format.
            DataFormats.Format format = DataFormats.GetFormat("Bar Tender Format");

            // The foreign format wins when both formats are present, so the canvas's own element
            // data is then ignored.
            if (data.GetDataPresent(format.Name))
            {
                //转化条码标签邦定软件内容
                PasteBartender();
            }
            else
            {
                // Anything else goes to the canvas's own Paste.
                this.cvs.Paste();
            }
        }
        //转化条码标签邦定软件内容
        private void PasteBartender()
        {
            //剪贴板中读取，转为MemoryStream对象
            MemoryStream fs = (MemoryStream)Clipboard.GetData("Bar Tender Format");
            // The clipboard object was cast to MemoryStream just above, and any other type throws
            // InvalidCastException there, uncaught. Parsed elements are added to the canvas one by
            // one inside GetBartenderElement, so an import that stops partway leaves the earlier
            // ones in place.
            GetBartenderElement(fs);
        }
        //MemoryStream获取对象
        private void GetBartenderElement(MemoryStream fs1)
        {
            // This start value is overwritten by the marker search below before it is used.
            int startIdx = 250;
            int len, n;
            int hasSerial;
            // ball holds the whole stream, bs1 and bs2 are reused scratch buffers, and bsearch
            // holds the marker currently searched for.
            byte[] ball, bs1, bs2, bsearch;
            string s1;
            float fValue;
            // These tags are compared with the byte read after a text, line or box element. 128
            // means another element of the same type follows, and 0 ends the label.
            const int nTextElementTag = 128, nElementTag = 0;
            int index, j, markIdx;
            // snIndex counts the sequence entries added during the current element's segment loop,
            // starting from 0.
            int snIndex;
            // A type name read for a following element must appear in the list below before
            // GetElementByBartenderName is asked for it. The list is longer than the set of types
            // that method can build.
            bool isSupported;
            //支持的打印邦定条码控件
            string[] strBartenderSupportedElements = new string[] {
                "BcC128Data"    //C128类型条码
                ,"BcC39RegularData" //标准C39类型条码
                ,"BcC39FullAsciiData" //C39扩展类型条码
                , "TextData"    //文本
                , "BoxData"     //矩形
                ,"LineData"     //直线
                ,"PictureData"  //图片
                ,"BcC93Data"    //C93条码控件
                ,"BcCodabarData"    //Codabar控件
                ,"BcDatamatrixData"  //dymatrix控件
                ,"BcMaxicodeData"  //Maxicode控件
                ,"BcPdf417Data"  //Pdf417控件
                ,"BcMicroPdf417Data"  //MicroPdf417控件
                ,"BcQrcodeData"  //Qrcode格式控件
                ,"BcI25Data"  //I25格式控件
                ,"BcPlesseyData"  //Plessey格式控件
                ,"BcUPCAData"  //UPCA格式控件
                ,"BcUPCEData"  //UPCE格式控件
                ,"BcEAN13Data"  //EAN13格式控件
                ,"BcEAN8Data"  //EAN8格式控件
                ,"BcSup2Data"  //SUP2格式控件
                ,"BcSup5Data"  //SUP5格式控件
                ,"BcZipData"
                ,"BcAustPostData"
                ,"BcKixData"
                ,"BcKixData"
            };

            // Requires the GBK code page to be available; GetEncoding throws if it is not.
            Encoding enc = Encoding.GetEncoding("GBK");
            // sb gathers a readable trace of the parsed values, and the parsing never reads it
            // back.
            StringBuilder sb = new StringBuilder();
            // 对象的大小
            ball = new byte[fs1.Length];
            // The buffer is filled from the stream's current position, and only ball is searched
            // for the first marker.
            fs1.Read(ball, 0, ball.Length);

            bsearch = new byte[4] { 0x1a, 0x5b, 0x59, 0x01 };
            // If the marker is absent, GetStartIndex returns −1, and the Seek below to position −1
            // throws IOException.
            startIdx = GetStartIndex(ball, bsearch, 0);
            // The stream is positioned at the marker found in the whole buffer, then 11 bytes
            // further, where a 2-byte length and the element type name follow.
            fs1.Seek(startIdx, SeekOrigin.Begin);
            fs1.Seek(11, SeekOrigin.Current);
            len = 2;
            bs1 = new byte[len];
            int pos = fs1.Read(bs1, 0, bs1.Length);
            // Reads a little-endian Int16 byte count for the type name that follows.
            len = (int)(BitConverter.ToInt16(bs1, 0));
            bs1 = new byte[len];
            fs1.Read(bs1, 0, bs1.Length);
            // The type name is single-byte text, decoded with the machine code page through
            // GetString.
            s1 = GetString(bs1);
            sb.Append("控件类型：" + s1 + "\r\n");
            string stype = s1;
            // Only the types mapped in GetElementByBartenderName can be imported; any other first
            // element ends the import with nothing added.
            BaseElement pEle = this.GetElementByBartenderName(stype);
            if (null == pEle)
            {
                return;
            }
            // These are the default module width and bar height for 1D barcodes. They are reset
            // for every element and replaced only when the barcode settings block is found.
            float hRate = 0.1f;
            float vRate = 3;
            // The loop below handles one element per pass. pEle is only ever assigned from
            // GetElementByBartenderName, so the loop ends either on a null from it or through a
            // return.
            index = 0;
            //通用控件
            while (null != pEle)
            {
                // `index` is the horizontal reference point read from the data: 0 means left, 1
                // means centre, 2 means right. It is reset per element, so one element's alignment
                // never carries over to the next.
                index = 0;
                hRate = 0.1f;
                vRate = 3;

                // Rectangles are read as position, four skipped strings, height, width and a
                // one-byte border width, in that fixed order.
                if (pEle is RectangleElement)
                {//矩形邦定控件
                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    // Coordinates are stored in thousandths of an inch. For example, 1000 becomes
                    // 1000 × 25.4 / 1000 = 25.4 mm.
                    fValue = n * 25.4f / 1000; sb.Append("坐标（毫米）：" + fValue);
                    float x = fValue;
                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    fValue = n * 25.4f / 1000; sb.Append("," + fValue + "\r\n");
                    float y = fValue;
                    // A coordinate outside ±200 mm is taken as a misread position, and the import
                    // stops rather than placing the element far off the label.
                    if (y > -200 && y < 200 && x > -200 && x < 200)
                    {
                        pEle.Location = new PointF(x, y);
                    }
                    else
                    {
                        return;
                    }
                    // After the position come fixed gaps of 15, 3, 3 and 27 bytes. Each gap is
                    // followed by a one-byte character count and a UTF-16 string that is skipped
                    // without decoding.
                    fs1.Seek(15, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    // The single byte is a count of UTF-16 characters, so the skip is n × 2 bytes.
                    // A count of 0 skips nothing.
                    if (n > 0)
                    {
                        fs1.Seek(n * 2, SeekOrigin.Current);
                    }
                    fs1.Seek(3, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    if (n > 0)
                    {
                        fs1.Seek(n * 2, SeekOrigin.Current);
                    }
                    fs1.Seek(3, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    if (n > 0)
                    {
                        fs1.Seek(n * 2, SeekOrigin.Current);
                    }
                    fs1.Seek(24, SeekOrigin.Current);
                    fs1.Seek(3, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    if (n > 0)
                    {
                        fs1.Seek(n * 2, SeekOrigin.Current);
                    }
                    fs1.Seek(3, SeekOrigin.Current);
                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    // Height is read before width, so the Size constructed below is (width,
                    // height) in that order.
                    fValue = n * 25.4f / 1000; sb.Append("高度（毫米）：" + fValue);
                    float heigth = fValue;

                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    fValue = n * 25.4f / 1000; sb.Append("宽度（毫米）：" + fValue + "\r\n");
                    pEle.Size = new SizeF(fValue, heigth);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    // The border width is one byte in thousandths of an inch. For example, 12
                    // becomes 0.3048 mm, and widths above 255 (about 6.5 mm) cannot occur.
                    fValue = n * 25.4f / 1000; sb.Append("线条粗细（毫米）：" + fValue + "\r\n");
                    // The rectangle keeps the BorderLine setting GetElementByBartenderName gave
                    // it; only the width comes from the data.
                    pEle.BorderLineWidth = fValue;
                }
                else if (pEle is LineElement)
                {
                    // Lines start with 8 bytes before the reference-point byte, and their geometry
                    // comes last, as two endpoints after the stroke width.
                    fs1.Seek(8, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    sb.Append("位置参考点：" + n);
                    index = n;

                    fs1.Seek(14, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    // This is a length-prefixed UTF-16 string skipped as n × 2 bytes.
                    fs1.Seek(n * 2, SeekOrigin.Current);
                    fs1.Seek(35, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    // A count of 0 seeks by zero bytes, so this skip needs no n > 0 guard.
                    fs1.Seek(n * 2, SeekOrigin.Current);
                    fs1.Seek(6, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = bs1[0];
                    fValue = n * 25.4f / 1000; sb.Append("线条粗细：" + fValue);
                    pEle.BorderLineWidth = fValue;
                    fs1.Seek(7, SeekOrigin.Current);

                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    fValue = n * 25.4f / 1000; sb.Append("X1坐标（毫米）：" + fValue);
                    float x = fValue;

                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    fValue = n * 25.4f / 1000; sb.Append("Y1坐标（毫米）：" + fValue);
                    float y = fValue;

                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    fValue = n * 25.4f / 1000; sb.Append("X2坐标（毫米）：" + fValue);
                    float x2 = fValue;

                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    fValue = n * 25.4f / 1000; sb.Append("Y2坐标（毫米）：" + fValue);
                    float y2 = fValue;

                    // Index 1 offsets x by half the label width. Index 2 measures x from the right
                    // edge of the label. Any other value leaves the location unchanged.
                    if (index == 0)
                    {
                        pEle.Location = new PointF(x, y);
                    }
                    else if (index == 1) //中心
                    {
                        // For example, a label width of 80 with x = 10 puts the line's start at
                        // 50.
                        pEle.Location = new PointF(x + this.CavasObj.CP.LabelWidth / 2, y);
                    }
                    else if (index == 2)
                    {
                        // For example, a label width of 80 with x = 10 puts the line's start at
                        // 70.
                        pEle.Location = new PointF(this.CavasObj.CP.LabelWidth - x, y);
                    }
                    // The line is shifted left by its own border width after the reference-point
                    // placement.
                    pEle.Location = new PointF(pEle.Location.X - pEle.BorderLineWidth, pEle.Location.Y);
                    // The size is the difference between the two endpoints, so a line drawn right
                    // to left or bottom to top gets a negative size.
                    pEle.Size = new SizeF(x2 - x, y2 - y);
                }
                else
                {
                    // Text and barcode elements start with their position, read the same way as
                    // the rectangle's, before any text segment.
                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    fValue = n * 25.4f / 1000; sb.Append("坐标（毫米）：" + fValue);
                    float x = fValue;
                    len = 4;
                    bs1 = new byte[len];
                    pos = fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(BitConverter.ToInt32(bs1, 0));
                    fValue = n * 25.4f / 1000; sb.Append("," + fValue + "\r\n");
                    float y = fValue;
                    if (y > -200 && y < 200 && x > -200 && x < 200)
                    {
                        pEle.Location = new PointF(x, y);
                    }
                    else
                    {
                        return;
                    }
                    {//条码、纯文本邦定控件
                        // The next 100 bytes are peeked to find the reference-point byte, then the
                        // stream is rewound by 100 so the following parsing starts from the same
                        // position.
                        len = 100;
                        bs1 = new byte[len];
                        fs1.Read(bs1, 0, bs1.Length);
                        bsearch = new byte[3] { 0xff, 0xfe, 0xff }; //.net对象序列化
                        markIdx = GetStartIndex(bs1, bsearch, 0);
                        // For example, a marker at 10 whose count byte (at 13) is 4 gives the
                        // reference byte at 10 + 8 + 3 + 1 + 9 = 31.
                        if (markIdx >= 0)
                        {
                            // The byte position is relative to the marker. It skips the marker, a
                            // length-prefixed UTF-16 string (count × 2), one length byte and 9
                            // further bytes. The marker must sit early enough in the 100-byte
                            // window for this index to stay inside it.
                            index = bs1[markIdx + bs1[markIdx + 3] * 2 + bsearch.Length + 1 + 9];
                        }
                        else
                        {
                            index = 0;
                        }
                        fs1.Seek(-100, SeekOrigin.Current);

                        // hasSerial, snIndex and sText start over for each text or barcode
                        // element, so sequence state from one element does not reach the next.
                        hasSerial = 0;//默认无序列选项
                        snIndex = 0;
                        string sText = "";
                        // Each pass consumes one text segment. Segments are concatenated into
                        // sText, and the loop ends when any expected marker is missing.
                        while (true)
                        {//查找分隔标识
                            // Each pass peeks 200 bytes and looks for the 30-byte segment marker
                            // inside that window only. A segment marker further away ends the
                            // loop.
                            len = 200;
                            bs1 = new byte[len];
                            fs1.Read(bs1, 0, bs1.Length);
                            bsearch = new byte[30] { 0xff, 0xfe, 0xff, 1, 0x31, 0, 0xff, 0xfe, 0xff, 7, 0x31, 0,
                                0x30,0,0x30,0,0x30,0,0x30,0,0x30,0,0x30,0,
                                0xff,0xfe,0xff,1,0x31,
                                0};
                            j = GetStartIndex(bs1, bsearch, 0);
                            if (j < 0)
                            {//没找到分隔字符
                                break;
                            }
                            else
                            {//找到分隔标识
                                // The stream is rewound over the 200 bytes just peeked, then
                                // advanced to the byte right after the segment marker.
                                fs1.Seek(-200, SeekOrigin.Current);
                                //到达分隔标志  0xff,0xfe,0xff,1,0x31
                                fs1.Seek(j + bsearch.Length, SeekOrigin.Current);
                                len = 1;
                                bs1 = new byte[len];
                                pos = fs1.Read(bs1, 0, bs1.Length);
                                // The byte right after the marker is the sequence flag, and 1
                                // marks the entry at snIndex as a sequence source.
                                if (bs1[0] == 1)
                                {//有序列性
                                    sb.Append("有序列选项\r\n");
                                    hasSerial = 1;
                                    // ListSN must already hold an entry at snIndex. snIndex only
                                    // grows when a sequence is added further down.
                                    pEle.m_sr.ListSN[snIndex].DST = Sequence.DataSourceType.Sequence;
                                }
                                else
                                {//无序列选项
                                    hasSerial = 0;
                                }
                                //序列类型偏移20
                                fs1.Seek(20, SeekOrigin.Current);
                                // Twenty bytes separate the flag from the sequence-type byte. That
                                // byte is read even when the flag is 0, but it is used only when
                                // the flag is 1.
                                len = 1;
                                bs1 = new byte[len];
                                pos = fs1.Read(bs1, 0, bs1.Length);
                                // Resetting j here keeps the marker position from the search above
                                // from being taken as a type value below.
                                j = 0;
                                if (hasSerial == 1)
                                {
                                    sb.Append("序列类型：" + bs1[0] + "\r\n");
                                    j = (int)bs1[0];
                                    // Values 0–5 select the character set the serial number counts
                                    // through. Other values leave the rule string unchanged.
                                    switch (j)
                                    {
                                        case 0:
                                            pEle.m_sr.ListSN[snIndex].RuleString = "AUTO";
                                            break;
                                        case 1:
                                            pEle.m_sr.ListSN[snIndex].RuleString = "0123456789";
                                            break;
                                        case 2:
                                            pEle.m_sr.ListSN[snIndex].RuleString = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                                            break;
                                        case 3:
                                            pEle.m_sr.ListSN[snIndex].RuleString = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                                            break;
                                        case 4:
                                            pEle.m_sr.ListSN[snIndex].RuleString = "0123456789ABCDEF";
                                            break;
                                        case 5:
                                            pEle.m_sr.ListSN[snIndex].RuleString = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";
                                            break;
                                    }
                                }
                                fs1.Seek(3, SeekOrigin.Current);

                                // `j` is 6 only when the sequence type byte was 6. Otherwise `j`
                                // was reset to 0 above.
                                if (j == 6)
                                {
                                    // The extra sequence string for type 6 is decoded only into
                                    // the trace, and then 12 more bytes are skipped.
                                    fs1.Seek(3, SeekOrigin.Current);
                                    len = 1;
                                    bs1 = new byte[len];
                                    pos = fs1.Read(bs1, 0, bs1.Length);
                                    len = (int)bs1[0];
                                    bs1 = new byte[len * 2];
                                    pos = fs1.Read(bs1, 0, bs1.Length);
                                    s1 = GetUnicodeString(bs1);
                                    sb.Append("序列字符串：" + s1 + "\r\n");
                                    fs1.Seek(12, SeekOrigin.Current);
                                }
                                //查找功能函数
                                len = 1024; bs1 = new byte[len]; fs1.Read(bs1, 0, bs1.Length);
                                // Without this text in the 1024-byte window, the segment loop ends
                                // and the text gathered so far is kept.
                                bsearch = Encoding.Unicode.GetBytes("Functions and Subs");
                                j = GetStartIndex(bs1, bsearch, 0);
                                if (j < 0)
                                {//没找到分隔字符
                                    break;
                                }
                                // The stream is rewound to the start of the 1024-byte window, then
                                // advanced to one byte before the match, so SkipOneVar reads the
                                // length byte in front of the string.
                                fs1.Seek(-len, SeekOrigin.Current);
                                fs1.Seek(j - 1, SeekOrigin.Current);//回退一个字节,去掉长度标识字符
                                // Only the stream advance matters here, since s1 is overwritten
                                // before it is read again. The next 1024-byte window starts where
                                // SkipOneVar leaves the stream.
                                s1 = SkipOneVar(fs1);//跳过编程代码
                                //查找"SerializationPage"反编译后的关键字
                                len = 1024; bs1 = new byte[len]; fs1.Read(bs1, 0, bs1.Length);
                                // The page name searched first depends on the sequence flag. The
                                // other name is tried as a fallback before giving up.
                                if (hasSerial == 1)
                                {
                                    bsearch = Encoding.Unicode.GetBytes("SerializationPage");
                                }
                                else
                                {
                                    bsearch = Encoding.Unicode.GetBytes("PromptOptionsPage");
                                }
                                j = GetStartIndex(bs1, bsearch, 0);
                                if (j < 0)
                                {//没找到分隔字符
                                    if (hasSerial != 1)
                                    {
                                        bsearch = Encoding.Unicode.GetBytes("SerializationPage");
                                    }
                                    else
                                    {
                                        bsearch = Encoding.Unicode.GetBytes("PromptOptionsPage");
                                    }
                                    j = GetStartIndex(bs1, bsearch, 0);
                                }
                                if (j < 0)
                                {//没找到分隔字符
                                    break;
                                }
                                else
                                {//找到分隔标识
                                    fs1.Seek(-len, SeekOrigin.Current);
                                    fs1.Seek(j - 1, SeekOrigin.Current);//回退一个字节,去掉长度标识字符
                                    // Together with the two seeks above, this leaves the stream at
                                    // window start + j − 1 + name length, which is the last byte
                                    // of the matched page name.
                                    fs1.Seek(bsearch.Length, SeekOrigin.Current);
                                    //查找序列化字符串
                                    len = 100; bs1 = new byte[len]; fs1.Read(bs1, 0, bs1.Length);
                                    bsearch = new byte[]
                                        {
                                                    0xff,0xff,0xff,0xff,0xff
                                                    ,0xfe,0xff
                                        };
                                    j = GetStartIndex(bs1, bsearch, 0);
                                    // Matches followed by a zero byte are skipped. The first match
                                    // followed by a non-zero byte marks the length-prefixed text.
                                    while (j >= 0)
                                    {
                                        // GetStartIndex stops at Length − bsearch.Length, so j +
                                        // bsearch.Length is at most 99 and this read stays inside
                                        // the 100-byte window.
                                        if (bs1[j + bsearch.Length] != 0)
                                        {
                                            break;
                                        }
                                        // Searching resumes right after the rejected match, so
                                        // overlapping matches are not tried.
                                        j = GetStartIndex(bs1, bsearch, j + bsearch.Length);
                                    }
                                    if (j < 0)
                                    {//没找到分隔字符
                                        break;
                                    }
                                    else
                                    {//找到分隔标识
                                        fs1.Seek(-len, SeekOrigin.Current);
                                        fs1.Seek(j + bsearch.Length, SeekOrigin.Current);
                                        len = 1;
                                        bs1 = new byte[len]; pos = fs1.Read(bs1, 0, bs1.Length);
                                        // The length byte counts UTF-16 characters, so one segment
                                        // reads at most 255 characters, which is 510 bytes.
                                        len = (int)bs1[0];
                                        bs1 = new byte[len * 2];
                                        pos = fs1.Read(bs1, 0, bs1.Length);
                                        s1 = GetUnicodeString(bs1);
                                        sb.Append("文本内容：" + s1 + "\r\n");
                                        // Segments are joined with nothing between them, so a text
                                        // split over two segments comes back as one string.
                                        sText += s1;

                                        // The text is written to the last sequence entry, which
                                        // after an AddSequence is the one just created.
                                        pEle.m_sr.ListSN[pEle.m_sr.ListSN.Count - 1].CurrentValue = s1;

                                        fs1.Seek(4, SeekOrigin.Current);
                                        len = 1;
                                        bs1 = new byte[len]; pos = fs1.Read(bs1, 0, bs1.Length);
                                        if (bs1[0] == 0)
                                        {//兼容八位字符控件
                                        }
                                        else
                                        {//兼容 语言文件 标签控件
                                            // `pos` holds the byte count of the single-byte read
                                            // just above (1 when the read succeeded), so this
                                            // skips one more byte.
                                            fs1.Seek(pos, SeekOrigin.Current);
                                        }
                                        fs1.Seek(3, SeekOrigin.Current);
                                        len = 4;
                                        bs1 = new byte[len]; pos = fs1.Read(bs1, 0, bs1.Length);
                                        // ToUInt32 is cast to int, so a stored value with the top
                                        // bit set becomes negative before Math.Abs. For example,
                                        // 0xFFFFFF38 gives −200 and then 10 pt.
                                        n = (int)BitConverter.ToUInt32(bs1, 0);
                                        // The font size is stored in twentieths of a point. For
                                        // example, 200 becomes 10 pt. Abs removes the sign.
                                        fValue = Math.Abs(n / 20.0f); sb.Append("字体大小：" + fValue + "\r\n");
                                        fs1.Seek(28, SeekOrigin.Current);
                                        len = 500;
                                        // The 500-byte block holds the font name at its start and
                                        // the scale, option byte and barcode settings at fixed
                                        // offsets further in. Later reads therefore index into bs1
                                        // rather than the stream.
                                        bs1 = new byte[len]; pos = fs1.Read(bs1, 0, bs1.Length);
                                        // The font name is treated as ending at the first zero
                                        // byte within the 500-byte block.
                                        for (n = 0; n < pos; n++)
                                        {
                                            if (bs1[n] == 0)
                                            {
                                                pos = n;
                                                break;
                                            }
                                        }
                                        bs2 = new byte[pos];
                                        Array.Copy(bs1, 0, bs2, 0, bs2.Length);
                                        s1 = GetUnicodeString(bs2);
                                        sb.Append("字体名称：" + s1 + "\r\n");
                                        // The horizontal text scale sits at fixed offset 77 of the
                                        // block, in tenths of a percent. For example, 1000 becomes
                                        // 100.
                                        pos = 77;
                                        bs2 = new byte[2];
                                        Array.Copy(bs1, pos, bs2, 0, bs2.Length);
                                        n = (int)BitConverter.ToInt16(bs2, 0);
                                        fValue = n / 10.0f; sb.Append("缩放比例：" + fValue + "\r\n");

                                        // pos becomes 77 + 27 = 104, the option byte tested next.
                                        pos += 27;
                                        n = bs1[pos];//检查选项是否存在
                                        bool isOK = false;//字体数据是否正确处理
                                        // A 0xff byte at offset 104 means a regular settings block
                                        // follows. Any other value is treated as the start of
                                        // another sequence segment.
                                        if (n == 0xff)
                                        {
                                            if (stype.StartsWith("Bc"))
                                            {
                                                // The module width sits at 104 + 5 = 109 and the bar
                                                // height at 109 + 6 = 115, each as a little-endian
                                                // Int16. For example, a height of 400 gives 400 ×
                                                // 25.4 / 1000 = 10.16 mm.
                                                pos += 5;
                                                n = BitConverter.ToInt16(bs1, pos);
                                                // The module width is in hundred-thousandths of an
                                                // inch. For example, 1000 becomes 0.254 mm. The bar
                                                // height uses thousandths of an inch.
                                                fValue = n * 25.4f / 100000; sb.Append("条码线宽：" + fValue + "\r\n");
                                                hRate = fValue;
                                                pos += 6;
                                                n = BitConverter.ToInt16(bs1, pos);
                                                fValue = n * 25.4f / 1000; sb.Append("条码高度：" + fValue + "\r\n");
                                                vRate = fValue;
                                            }
                                            // Text that is not a barcode also counts as a regular
                                            // block here, which ends the segment loop after it.
                                            isOK = true;
                                        }
                                        else
                                        {//不是正常的设置项，认为是序列
                                            isOK = false;
                                            // The stream is rewound to the start of the 500-byte
                                            // block, then positioned just after the checked byte.
                                            fs1.Seek(-500, SeekOrigin.Current);
                                            // The stream is left just after the option byte, and
                                            // the next pass's segment-marker search starts there.
                                            fs1.Seek(pos + 1, SeekOrigin.Current);
                                            // A placeholder fixed-value sequence is added for the
                                            // next segment, and snIndex advances so the next flag
                                            // write targets it.
                                            pEle.m_sr.AddSequence(new Sequence(pEle, "12345678", Sequence.DataSourceType.FixedValue, "0123456789", true, 1, 1, false, "10000000", "00000001", "yyyyMMdd", false, 1, "day", "", ""));
                                            snIndex++;
                                        }
                                        // A regular settings block always ends the segment loop
                                        // through the break below. Only the sequence case goes
                                        // round again for another segment.
                                        if (isOK)
                                        {//开始查找非色块字体数据
                                            // The search loop's bound keeps j + 15 inside the
                                            // 500-byte block. The inner check keeps comparing
                                            // after a mismatch, but the result is the same.
                                            bool isMatch = false;
                                            // The end of the settings block is found as the first
                                            // run of 16 bytes that are all 0xff.
                                            for (j = pos; j < bs1.Length - 16; j++)
                                            {
                                                isMatch = false;
                                                if (bs1[j] == 0xff)
                                                {
                                                    isMatch = true;
                                                    for (n = 1; n < 16; n++)
                                                    {
                                                        if (bs1[j + n] != 0xff)
                                                        {
                                                            isMatch = false;
                                                        }
                                                    }
                                                }
                                                if (isMatch)
                                                {
                                                    pos = j;
                                                    break;
                                                }
                                            }
                                            if (isMatch)
                                            {
                                                // The stream lands 76 bytes past the 0xff run, which
                                                // is where the element-level font data read below is
                                                // expected.
                                                fs1.Seek(-500, SeekOrigin.Current);
                                                fs1.Seek(pos + 16, SeekOrigin.Current);
                                                fs1.Seek(76, SeekOrigin.Current);
                                            }
                                            break;
                                        }
                                    }
                                }//找到分隔标识
                            }
                        }//查找分隔标识
                        // The joined text replaces the sample text set by
                        // GetElementByBartenderName, barcodes included. An element for which no
                        // segment was found gets an empty string.
                        pEle.Text = sText;
                        //处理字体设置
                        len = 4;
                        // The element-level font is read from wherever the stream stands after the
                        // segment loop. Its layout matches the per-segment font: a size, 28
                        // skipped bytes, then a 500-byte block with the name at its start.
                        bs1 = new byte[len]; pos = fs1.Read(bs1, 0, bs1.Length);
                        n = (int)BitConverter.ToUInt32(bs1, 0);
                        fValue = Math.Abs(n / 20.0f); sb.Append("控件字体大小：" + fValue + "\r\n");
                        float ftSize = fValue;
                        fs1.Seek(28, SeekOrigin.Current);
                        len = 500;
                        bs1 = new byte[len]; pos = fs1.Read(bs1, 0, bs1.Length);
                        for (n = 0; n < pos; n++)
                        {
                            if (bs1[n] == 0)
                            {
                                pos = n;
                                break;
                            }
                        }
                        bs2 = new byte[pos];
                        Array.Copy(bs1, 0, bs2, 0, bs2.Length);
                        s1 = GetUnicodeString(bs2);
                        sb.Append("控件字体名称：" + s1 + "\r\n");
                        // A size of 0 or less ends the whole import below, without adding the
                        // current element.
                        string ftName = s1;
                        //字体大小不符合规律，跳过
                        if (ftSize <= 0)
                            return;
                        // The font is built from the name and size alone, so its style is the
                        // regular default.
                        pEle.Font = new Font(ftName, ftSize);
                        pos = 77;
                        bs2 = new byte[2];
                        Array.Copy(bs1, pos, bs2, 0, bs2.Length);
                        n = (int)BitConverter.ToInt16(bs2, 0);
                        fValue = n / 10.0f; sb.Append("控件缩放比例：" + fValue + "\r\n");
                        // Only NoWrapTextElement takes the scale. YScale is fixed at 100, so
                        // imported text is stretched horizontally only.
                        if (pEle is NoWrapTextElement)
                        {
                            ((NoWrapTextElement)pEle).XScale = fValue;
                            ((NoWrapTextElement)pEle).YScale = 100;
                        }
                    }
                }
                //控件集中加入
                this.CavasObj.AddElement(pEle);
                // The module width and bar height are applied only after the element is on the
                // canvas, because they use the canvas graphics.
                if (pEle is Barcode1DElement)
                {
                    ((Barcode1DElement)pEle).SetRateHeight(cvs.m_graphics, hRate, vRate);
                }
                // A right-referenced text is mirrored so its right edge sits at the stored
                // distance from the label's right edge, and then it is right-aligned.
                if (index == 2 && pEle is NoWrapTextElement)
                {
                    ((NoWrapTextElement)pEle).Location = new PointF(this.CavasObj.CP.LabelWidth - pEle.Location.X - pEle.Size.Width, pEle.Location.Y);
                    ((NoWrapTextElement)pEle).Alignment = NoWrapTextElement.UserAlignment.Right;
                }
                //连续柱状码标签
                if (stype.Equals("TextData"))
                {
                    // The tag byte sits 35 bytes past the last offset used in the font block. A
                    // tag of 128 means another element of the same type follows, and a tag of 0
                    // ends the label.
                    pos += 35;
                    // pos is still 77 from the scale read, so after adding 35 the tag is byte 112
                    // of the 500-byte block.
                    n = (int)(bs1[pos]);
                    if (n == nTextElementTag)
                    {
                        fs1.Seek(-500, SeekOrigin.Current);
                        // The stream is left right after the tag byte, where the next text
                        // element's position is expected.
                        fs1.Seek(pos + 1, SeekOrigin.Current);
                        sb.Append("\r\n");
                        sb.Append("后续控件类型不变：" + stype + "\r\n");
                        pEle = this.GetElementByBartenderName(stype);
                    }
                    else if (n == nElementTag)
                    {//标签结束
                        return;
                    }
                    else
                    {
                        //下一个元素 
                        fs1.Seek(-500, SeekOrigin.Current);
                        // Here the stream is placed on the tag byte itself, so the tag-14 block is
                        // read starting from that byte.
                        fs1.Seek(pos, SeekOrigin.Current);
                        // Tag 14 is followed by a length-prefixed block that is skipped before the
                        // next element marker is searched for.
                        if (n == 14)
                        {
                            s1 = SkipOneVar(fs1);
                            len = 100;
                            bs1 = new byte[len];
                            fs1.Read(bs1, 0, bs1.Length);
                            bsearch = new byte[4] { 0xff, 0xff, 0x01, 0x00 };
                            pos = GetStartIndex(bs1, bsearch, 0);
                            // As with the other marker checks here, a match at offset 0 of the
                            // window counts as not found.
                            if (pos > 0)
                            {
                                fs1.Seek(-100, SeekOrigin.Current);
                                fs1.Seek(pos + bsearch.Length, SeekOrigin.Current);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            // For other tags, the tag byte and the next two bytes are skipped
                            // before the type-name length.
                            fs1.Seek(3, SeekOrigin.Current);
                        }

                        // The next header is read the same way as the first: a 2-byte length, then
                        // the type name.
                        len = 2;
                        bs1 = new byte[len];
                        pos = fs1.Read(bs1, 0, bs1.Length);
                        len = (int)(BitConverter.ToInt16(bs1, 0));
                        bs1 = new byte[len];
                        fs1.Read(bs1, 0, bs1.Length);
                        s1 = GetString(bs1);
                        stype = s1;
                        isSupported = false;
                        // Types in this list but not mapped in GetElementByBartenderName yield
                        // null, which ends the import.
                        for (n = 0; n < strBartenderSupportedElements.Length; n++)
                        {
                            if (stype.Equals(strBartenderSupportedElements[n]))
                            {
                                isSupported = true;
                                break;
                            }
                        }
                        if (isSupported)
                        {
                            sb.Append("\r\n控件类型：" + s1 + "\r\n");
                            pEle = this.GetElementByBartenderName(s1);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                else if (stype.StartsWith("Bc"))
                {
                    // 对象的大小
                    fs1.Seek(-500, SeekOrigin.Current);
                    // pos is 77 here too, so the stream moves to byte 77 of the last font block
                    // before peeking 100 bytes.
                    fs1.Seek(pos, SeekOrigin.Current);
                    len = 100;
                    bs1 = new byte[len]; fs1.Read(bs1, 0, bs1.Length);
                    // A 0x80 byte within the next 100 bytes is taken to mean another barcode of
                    // the same type. Note that a match at position 0 is treated as not found.
                    bsearch = new byte[] { 0x80 };
                    pos = GetStartIndex(bs1, bsearch, 0);
                    if (pos > 0)
                    {
                        fs1.Seek(-100, SeekOrigin.Current);
                        fs1.Seek(pos + bsearch.Length, SeekOrigin.Current);
                        sb.Append("\r\n");
                        sb.Append("后续控件类型不变：" + stype + "\r\n");
                        pEle = this.GetElementByBartenderName(stype);
                    }
                    else
                    {
                        // The same 100 bytes are read again and searched for the next-element
                        // marker instead of the 0x80 byte.
                        fs1.Seek(-100, SeekOrigin.Current);
                        //下一个元素 
                        len = 100;
                        bs1 = new byte[len]; fs1.Read(bs1, 0, bs1.Length);
                        bsearch = new byte[4] { 0xff, 0xff, 0x01, 0x00 };
                        // A header marker missing from this window, or found at offset 0, ends the
                        // import.
                        pos = GetStartIndex(bs1, bsearch, 0);
                        if (pos > 0)
                        {
                            fs1.Seek(-100, SeekOrigin.Current);
                            fs1.Seek(pos + bsearch.Length, SeekOrigin.Current);
                            len = 2;
                            bs1 = new byte[len];
                            pos = fs1.Read(bs1, 0, bs1.Length);
                            len = (int)(BitConverter.ToInt16(bs1, 0));
                            bs1 = new byte[len];
                            fs1.Read(bs1, 0, bs1.Length);
                            s1 = GetString(bs1);
                            stype = s1;

                            isSupported = false;
                            for (n = 0; n < strBartenderSupportedElements.Length; n++)
                            {
                                if (stype.Equals(strBartenderSupportedElements[n]))
                                {
                                    isSupported = true;
                                    break;
                                }
                            }
                            if (isSupported)
                            {
                                sb.Append("\r\n控件类型：" + s1 + "\r\n");
                                pEle = this.GetElementByBartenderName(s1);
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
                else if (stype.Equals("LineData"))
                {
                    // 对象的大小
                    fs1.Seek(8, SeekOrigin.Current);
                    // Lines check their tag 8 bytes past the end of their data.
                    len = 1;
                    bs1 = new byte[len];
                    fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(bs1[0]);
                    // Tag 128 repeats the line type with no further search. The stream is left
                    // right after the tag, where the next line's data starts.
                    if (n == nTextElementTag)
                    {
                        sb.Append("\r\n");
                        sb.Append("后续控件类型不变：" + stype + "\r\n");
                        pEle = this.GetElementByBartenderName(stype);
                    }
                    else if (n == nElementTag)
                    {//标签结束
                        return;
                    }
                    else
                    {
                        // In net effect, the stream ends one byte past where it stood before the
                        // 8-byte skip, and the 100-byte window for the next-element marker starts
                        // there.
                        fs1.Seek(-8, SeekOrigin.Current);

                        //下一个元素 
                        len = 100;
                        bs1 = new byte[len]; pos = fs1.Read(bs1, 0, bs1.Length);
                        bsearch = new byte[4] { 0xff, 0xff, 0x01, 0x00 };
                        pos = GetStartIndex(bs1, bsearch, 0);
                        if (pos > 0)
                        {
                            fs1.Seek(-100, SeekOrigin.Current);
                            fs1.Seek(pos + bsearch.Length, SeekOrigin.Current);
                            len = 2;
                            bs1 = new byte[len];
                            pos = fs1.Read(bs1, 0, bs1.Length);
                            len = (int)(BitConverter.ToInt16(bs1, 0));
                            bs1 = new byte[len];
                            fs1.Read(bs1, 0, bs1.Length);
                            s1 = GetString(bs1);
                            stype = s1;

                            isSupported = false;
                            for (n = 0; n < strBartenderSupportedElements.Length; n++)
                            {
                                if (stype.Equals(strBartenderSupportedElements[n]))
                                {
                                    isSupported = true;
                                    break;
                                }
                            }
                            if (isSupported)
                            {
                                sb.Append("\r\n控件类型：" + s1 + "\r\n");
                                pEle = this.GetElementByBartenderName(s1);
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
                else if (stype.Equals("BoxData"))
                {
                    // For boxes the continuation tag is 19 bytes ahead. The stream is rewound by
                    // 19 bytes when another element type follows.
                    fs1.Seek(19, SeekOrigin.Current);
                    len = 1;
                    bs1 = new byte[len]; fs1.Read(bs1, 0, bs1.Length);
                    n = (int)(bs1[0]);
                    if (n == nTextElementTag)
                    {
                        sb.Append("\r\n");
                        sb.Append("后续控件类型不变：" + stype + "\r\n");
                        pEle = this.GetElementByBartenderName(stype);
                    }
                    else if (n == nElementTag)
                    {//标签结束
                        return;
                    }
                    else
                    {
                        // As with lines, the net movement is one byte past the position before the
                        // 19-byte skip.
                        fs1.Seek(-19, SeekOrigin.Current);
                        //下一个元素 
                        len = 100;
                        bs1 = new byte[len]; pos = fs1.Read(bs1, 0, bs1.Length);
                        bsearch = new byte[4] { 0xff, 0xff, 0x01, 0x00 };
                        pos = GetStartIndex(bs1, bsearch, 0);
                        if (pos > 0)
                        {
                            fs1.Seek(-100, SeekOrigin.Current);
                            fs1.Seek(pos + bsearch.Length, SeekOrigin.Current);
                        }
                        else
                        {
                            return;
                        }
                        len = 2;
                        bs1 = new byte[len];
                        pos = fs1.Read(bs1, 0, bs1.Length);
                        len = (int)(BitConverter.ToInt16(bs1, 0));
                        bs1 = new byte[len];
                        fs1.Read(bs1, 0, bs1.Length);
                        s1 = GetString(bs1);
                        stype = s1;

                        isSupported = false;
                        for (n = 0; n < strBartenderSupportedElements.Length; n++)
                        {
                            if (stype.Equals(strBartenderSupportedElements[n]))
                            {
                                isSupported = true;
                                break;
                            }
                        }
                        if (isSupported)
                        {
                            sb.Append("\r\n控件类型：" + s1 + "\r\n");
                            pEle = this.GetElementByBartenderName(s1);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps an imported type name to a new element with default size, position and text. Any
        /// unmapped name returns null, and callers stop on null. Container is set so later code can
        /// reach the canvas.
        /// </summary>
        private BaseElement GetElementByBartenderName(string name)
        {
            BaseElement e;
            // Five names are mapped. The defaults set here are placeholders: the parser replaces
            // the position, and for text and barcodes also the text and font.
            switch (name)
            {
                case "TextData":
                    e = new NoWrapTextElement();
                    e.Size = new SizeF(30, 5);
                    e.Location = new PointF(10, 10);
                    e.Text = "12345678";
                    break;
                case "BcC39FullAsciiData":
                    e = new Code39FullAsciiElement();
                    e.Size = new SizeF(30, 10);
                    e.Location = new PointF(10, 10);
                    e.Text = "12345678";
                    break;
                case "BcC128Data":
                    e = new Code128Element();
                    e.Size = new SizeF(30, 10);
                    e.Location = new PointF(10, 10);
                    e.Text = "12345678";
                    break;
                case "LineData":
                    e = new LineElement();
                    e.Size = new SizeF(20, 0);
                    e.Location = new PointF(10, 10);
                    e.BorderLine = true;
                    e.BorderLineWidth = 0.3f;
                    break;
                case "BoxData":
                    e = new RectangleElement();
                    e.Size = new SizeF(20, 20);
                    e.Location = new PointF(10, 10);
                    e.Text = "";
                    e.BorderLine = true;
                    e.BorderLineWidth = 0.3f;
                    break;
                default:
                    return null;
            }
            e.Container = CavasObj;
            return e;
        }       
        /// <summary>
        /// Returns the first index at or after startIndex where bsearch occurs, or -1. A match
        /// ending exactly at the last byte of the buffer is not found, because the loop stops at
        /// Length − bsearch.Length.
        /// </summary>
        private int GetStartIndex(byte[] ball, byte[] bsearch, int startIndex)
        {
            int i;
            // For example, with a 10-byte buffer and a 4-byte pattern, i runs from startIndex to
            // 5, so a match at bytes 6 to 9 gives −1. bsearch needs at least one byte, since
            // bsearch[0] is read first.
            for (i = startIndex; i < ball.Length - bsearch.Length; i++)
            {
                if (ball[i] == bsearch[0])
                {
                    bool isMatch = true;
                    for (int k = 1; k < bsearch.Length; k++)
                    {
                        if (ball[i + k] != bsearch[k])
                        {
                            isMatch = false;
                            break;
                        }
                    }
                    if (isMatch)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }        
        /// <summary>
        /// Reads one length byte and then that many bytes, decoded with the system ANSI code page.
        /// The string can be at most 255 bytes.
        /// </summary>
        private string SkipOneVar(MemoryStream fs1)
        {
            int t, len;
            byte[] bs1;
            len = 1;
            bs1 = new byte[len];
            // If fewer bytes remain than the length byte asks for, the missing bytes of the new
            // array stay zero.
            t = fs1.Read(bs1, 0, bs1.Length);
            len = (int)bs1[0];
            bs1 = new byte[len];
            t = fs1.Read(bs1, 0, bs1.Length);
            return GetString(bs1);
        }
        private string GetString(byte[] b)
        {
            // Encoding.Default follows the machine's code page, so the same bytes can decode
            // differently on another system locale.
            return Encoding.Default.GetString(b);
        }
        private string GetUnicodeString(byte[] b)
        {
            // The input is treated as UTF-16 little-endian, so an odd byte count drops the last
            // byte.
            return Encoding.Unicode.GetString(b);
        }
        private void btnDelete_Click(object sender, EventArgs e)
        {
            this.cvs.Delete();
        }

        private void toolMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Re-derives the toolbar states from the canvas and the clipboard. Canvas changes,
        /// selection changes, mouse release, undo and redo all call it, so a button whose state
        /// depends on the canvas is kept current here.
        /// </summary>
        [STAThread]
        private void RefreshMenuEnabled()
        {
            Canvas c = this.cvs;
            if (null != c)
            {
                btnUndo.Enabled = c.CanUndo;
                btnRedo.Enabled = c.CanRedo;

                bool b = false;
                if (c.SelectedElements.Count > 0)
                { b = true; }
                btnCut.Enabled = b;
                btnCopy.Enabled = b;

                // Clipboard access needs the calling thread to be in a single-threaded apartment.
                // This method runs from event handlers on the control's thread.
                IDataObject data = Clipboard.GetDataObject();
                DataFormats.Format format = DataFormats.GetFormat("LabelExpert Element Collection");
                DataFormats.Format format1 = DataFormats.GetFormat("Bar Tender Format");
                // Paste is offered for either this control's own element format or the imported
                // program's format. Mono's clipboard gives no data object while it is empty.
                if (data != null && (data.GetDataPresent(format.Name) || data.GetDataPresent(format1.Name)))
                {//可以支持邦定延用
                    btnPaste.Enabled = true;
                }
                else
                {
                    btnPaste.Enabled = false;
                }
                // Save is enabled only while the canvas reports unsaved changes.
                if (c.IsDirty)
                { this.btnSave.Enabled = true; }
                else
                { this.btnSave.Enabled = false; }
                // Equal spacing needs at least three selected elements; alignment needs at least
                // two.
                if (c.SelectedElements.Count > 2)
                {
                    btnHEqual.Enabled = true;
                    btnVEqual.Enabled = true;
                }
                else
                {
                    btnHEqual.Enabled = false;
                    btnVEqual.Enabled = false;
                }
                if (c.SelectedElements.Count > 1)
                {
                    btnAlignBottom.Enabled = true;
                    btnAlignHCenter.Enabled = true;
                    btnAlignLeft.Enabled = true;
                    btnAlignRight.Enabled = true;
                    btnAlignTop.Enabled = true;
                    btnAlignVCenter.Enabled = true;
                }
                else
                {
                    btnAlignBottom.Enabled = false;
                    btnAlignHCenter.Enabled = false;
                    btnAlignLeft.Enabled = false;
                    btnAlignRight.Enabled = false;
                    btnAlignTop.Enabled = false;
                    btnAlignVCenter.Enabled = false;
                }

                if (c.SelectedElements.Count > 0)
                {
                    btnRotate90.Enabled = true;
                    btnRotate270.Enabled = true;
                    btnToBack.Enabled = true;
                    btnRotateLeft1.Enabled = true;
                    btnRotateRight1.Enabled = true;

                    btnAlignLabelHCenter.Enabled = true;
                    btnAlignLabelVCenter.Enabled = true;
                }
                else
                {
                    btnRotate90.Enabled = false;
                    btnRotate270.Enabled = false;
                    btnToBack.Enabled = false;
                    btnRotateLeft1.Enabled = false;
                    btnRotateRight1.Enabled = false;

                    btnAlignLabelHCenter.Enabled = false;
                    btnAlignLabelVCenter.Enabled = false;
                }

                // MovingMode is read again here because cvs_MouseUp turns it off, and this keeps
                // the two mode buttons matching the canvas.
                if (c.MovingMode)
                {
                    btnMoveMode.Checked = true;
                    btnSelectMode.Checked = false;
                }
                else
                {
                    btnSelectMode.Checked = true;
                    btnMoveMode.Checked = false;
                }
            }

            // New and Open are enabled even when the canvas is null.
            btnNew.Enabled = true;
            btnOpen.Enabled = true;
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            if (cvs.CanUndo)
            {
                cvs.Undo();
                // The refresh afterwards updates Undo, Redo and Save for the new canvas state.
                this.RefreshMenuEnabled();
            }
        }

        private void cvs_MouseUp(object sender, MouseEventArgs e)
        {
            // Any mouse release switches back to normal mode, so scroll mode lasts for one drag.
            this.cvs.MovingMode = false; //普通模式
            this.RefreshMenuEnabled();
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            if (cvs.CanRedo)
            {
                cvs.Redo();
                this.RefreshMenuEnabled();
            }
        }

        private void btnCode25_Click(object sender, EventArgs e)
        {
            Code25Element j25 = new Code25Element();
            j25.Size = new SizeF(40, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            j25.Location = m_startLocation;
            j25.Text = "12345678";
            this.cvs.AddElement(j25);
        }

        private void btnDataMatrix_Click(object sender, EventArgs e)
        {
            DataMatrixElement de = new DataMatrixElement();
            de.Size = new SizeF(10, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            de.Location = m_startLocation;
            de.Text = "12345678";
            this.cvs.AddElement(de);
        }

        private void btnPDF417_Click(object sender, EventArgs e)
        {
            PDF417Element pe = new PDF417Element();
            // PDF417 starts at 20 × 10, wider than the other 2D codes.
            pe.Size = new SizeF(20, 10);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            pe.Location = m_startLocation;
            pe.Text = "12345678";
            this.cvs.AddElement(pe);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // FormPrintSetup supplies the printer dialog, the document, the offsets, the quantity
            // and the command-mode flag read below.
            FormPrintSetup frm = new FormPrintSetup();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                PrintDialog dlg = frm.m_dlg;
                PrintDocument pd = frm.m_pd;
                // The chosen printer name is copied onto the form's document, which is the one
                // printed on the non-command path.
                pd.PrinterSettings.PrinterName = dlg.PrinterSettings.PrinterName;

 
                for (int i = 0; i < dlg.PrinterSettings.PrinterResolutions.Count; i++)
                {
                    // Checks whether the printer offers a resolution within 10 dpi of 1×, 2× or 3×
                    // the label DPI. The custom resolution set here is overwritten just below
                    // anyway.
                    if (
                        
                        (
                            dlg.PrinterSettings.PrinterResolutions[i].X > 0 &&
                            (
                                Math.Abs(dlg.PrinterSettings.PrinterResolutions[i].X - cvs.CP.DPI) < 10
                                ||Math.Abs(dlg.PrinterSettings.PrinterResolutions[i].X - 2*cvs.CP.DPI) < 10
                            )
                        )
                        ||Math.Abs(dlg.PrinterSettings.PrinterResolutions[i].X - 3*cvs.CP.DPI) < 10
                        
                        )
                    {
                        PrinterResolution pr = new PrinterResolution();
                        pr.Kind = PrinterResolutionKind.Custom;
                        pr.X = (int)cvs.CP.DPI;
                        pr.Y = pr.X;
                        dlg.PrinterSettings.DefaultPageSettings.PrinterResolution = pr;
                        break;
                    }
                }
                // The page size here is one label's size from the canvas document, which the sheet
                // size below multiplies out.
                float pageHeight = this.cvs.m_doc.Size.Height;
                float pageWidth = this.cvs.m_doc.Size.Width;
                // The label DPI becomes a custom resolution in both axes. It is set on the
                // dialog's settings and on the document, whatever the loop above found.
                PrinterResolution pr1 = new PrinterResolution();
                pr1.Kind = PrinterResolutionKind.Custom;
                pr1.X = (int)cvs.CP.DPI;
                pr1.Y = pr1.X;
                dlg.PrinterSettings.DefaultPageSettings.PrinterResolution = pr1;
                pd.DefaultPageSettings.PrinterResolution = pr1;

                PrintInfo pinfo = new PrintInfo();
                // float.Parse uses the current culture and throws FormatException on empty or
                // non-numeric offset text, and nothing here catches it.
                pinfo.HOffset = float.Parse(frm.HOffsetText.Text);
                pinfo.VOffset = float.Parse(frm.VOffsetText.Text);
                pinfo.Qty = frm.m_qty;
                pinfo.Copies = dlg.PrinterSettings.Copies;
                pinfo.currentPage = 0;
                // Rows, columns and the gaps between them come from the canvas document, so one
                // sheet holds a grid of labels.
                pinfo.RowsPerPage = this.cvs.m_doc.LabelRows;
                pinfo.PageLocation = new PointF(0, 0);
                pinfo.LabelMargin = new SizeF(0, 0);
                pinfo.DtData = null;
                pinfo.Columns = this.cvs.m_doc.LabelColumns;
                pinfo.colsDistance = this.cvs.m_doc.ColumnDistance;
                pinfo.rowsDistance = this.cvs.m_doc.RowDistance;
                // The sheet width is columns × label width plus the gaps between columns. With one
                // row the height gets no gap.
                float paperwidth = pageWidth * pinfo.Columns + (pinfo.printCols - 1) * (pinfo.colsDistance);
                // For example, 2 rows of 40 mm with a 2 mm gap give 40 × 2 + 1 × 2 = 82 mm.
                float paperheigth = pageHeight * pinfo.RowsPerPage + (pinfo.RowsPerPage - 1) * pinfo.rowsDistance;

                // PaperSize takes hundredths of an inch. For example, 80 mm becomes 80 / 25.4 ×
                // 100 ≈ 314.
                pd.DefaultPageSettings.PaperSize = new PaperSize("Label Expert", (int)(paperwidth / 25.4 * 100), (int)(paperheigth / 25.4 * 100));

                // The command path passes a fixed printer-language name and pinfo but not pd, so
                // the paper size and resolution set above apply only to the PrintDocument path.
                bool useCommand = frm.useCommand.Checked;
                if (useCommand)
                {
                    cvs.PrintOut("SATO", pinfo);
                }
                else
                {
                    cvs.PrintOut(pd, pinfo);
                }
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // When the host handles NewLabel, the unsaved-changes prompt and the file name reset
            // are skipped.
            if (this.NewLabel != null)
            {
                this.NewLabel();
            }
            else
            {
                //标签文件已经被修改，需要保存文件吗？
                if (this.cvs.IsDirty)
                {
                    // Yes saves and then continues, No continues without saving, and Cancel leaves
                    // the current label untouched.
                    DialogResult dlgRetVal =
                        MessageBox.Show("标签文件已经被修改，需要保存文件吗？", "提示信息", MessageBoxButtons.YesNoCancel
                        , MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                     if (dlgRetVal == DialogResult.Yes)
                    {
                        //保存文件
                        this.cvs.SaveElbFile();
                    }
                    else if (dlgRetVal == DialogResult.Cancel)
                    {
                        return;
                    }
                }
               
                // The file identity below is cleared even if the new-label dialog was cancelled,
                // since CreateLabel returns normally either way.
                this.CreateLabel();
                // The file identity is cleared so the next save does not overwrite the previously
                // opened file.
                this.cvs.m_fileId = null;
                this.cvs.m_fileName = null;
            }
        }
        public void CreateLabel() {
            // On OK, the canvas starts a new label with the dialog's width, height and printer
            // DPI. On cancel, the current label is kept.
            FormNewLabel frm = new FormNewLabel();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                //创建一个新标签
                this.cvs.NewLabel(frm.LabelWidth,frm.labelHeight,frm.PrinterDPI);
            }
            // The title changes even when the dialog is cancelled. ParentForm must be non-null, or
            // this line throws NullReferenceException.
            this.ParentForm.Text = XLConst.APP_DISPLAY + "  -  新标签";
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            //如果有自定回调函数，调用客户端处理
            if (this.OpenLabel != null)
            {
                // A null result from the host means local open. An empty string opens nothing.
                string xml = this.OpenLabel();
                if (xml != null)
                {
                    if (!xml.Equals(""))
                    {
                        // Refresh repaints the canvas at once after the XML is loaded.
                        this.cvs.OpenXML(xml);
                        this.cvs.Refresh();
                    }
                }
                else {
                    this.cvs.OpenElbFile();
                }
            }
            else
            {
                this.cvs.OpenElbFile();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            //如果有自定回调函数，调用客户端处理
            if (this.SaveLabel != null)
            {
                Boolean blUntreated = false;
                // The host sets blUntreated to true to hand the save back to the local file save.
                SaveLabel(this.cvs.GetXML(), ref blUntreated);
                if (blUntreated) {
                    this.cvs.SaveElbFile(); 
                }
            }
            else
            {
                this.cvs.SaveElbFile(); 
            }
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            //如果有自定回调函数，调用客户端处理
            if (this.SaveLabelAs != null)
            {
                // A non-null path means the host saved, and the path itself is not used here.
                string path = this.SaveLabelAs(this.cvs.GetXML());
                // A null path from the host means it did not save, so the local Save As runs
                // instead.
                if (path == null) {
                    this.cvs.SaveAsElbFile();
                }
            }
            else
            {
                this.cvs.SaveAsElbFile();
            }
        }

        private void btnToBack_Click(object sender, EventArgs e)
        {
            this.cvs.ToBack();
        }
        /// <summary>
        /// Exposes the same canvas as the public cvs field, and the import code reads the label
        /// width through it.
        /// </summary>
        public Canvas CavasObj
        {
            get
            {
                return this.cvs;
            }
        }

        private void btnAlignTop_Click(object sender, EventArgs e)
        {
            this.cvs.AlignTop();
        }

        private void btnAlignBottom_Click(object sender, EventArgs e)
        {
            this.cvs.AlignBottom();
        }

        private void btnAlignLeft_Click(object sender, EventArgs e)
        {
            this.cvs.AlignLeft();
        }

        private void btnAlignRight_Click(object sender, EventArgs e)
        {
            this.cvs.AlignRight();
        }

        private void btnAlignHCenter_Click(object sender, EventArgs e)
        {
            this.cvs.AlignHCenter();
        }

        private void btnAlignVCenter_Click(object sender, EventArgs e)
        {
            this.cvs.AlignVCenter();
        }

        private void btnRotate90_Click(object sender, EventArgs e)
        {
            // Rotate90 passes 90 and Rotate270 passes −90, while the one-degree buttons below pass
            // −1 and 1.
            this.cvs.Rotate(90);
        }

        private void btnRotate180_Click(object sender, EventArgs e)
        {
            this.cvs.Rotate(180);
        }

        private void btnRotate270_Click(object sender, EventArgs e)
        {
            this.cvs.Rotate(-90);
        }

        private void btnToFront_Click(object sender, EventArgs e)
        {
            this.cvs.ToFront();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            string path;
            SaveFileDialog dlgPic = new SaveFileDialog();
            // The filter offers PNG and BMP, but the canvas's ExportToImage receives only the
            // chosen path.
            dlgPic.Filter = "PNG文件(*.png)|*.png|BMP文件(*.bmp)|*.bmp";
            if (dlgPic.ShowDialog() == DialogResult.OK)
            {
                path = dlgPic.FileName;
                this.cvs.ExportToImage(path);
            }
        }

        private void btnExportSelected_Click(object sender, EventArgs e)
        {
            string path;
            SaveFileDialog dlgPic = new SaveFileDialog();
            dlgPic.Filter = "PNG文件(*.png)|*.png|BMP文件(*.bmp)|*.bmp";
            if (dlgPic.ShowDialog() == DialogResult.OK)
            {
                path = dlgPic.FileName;
                this.cvs.ExportSelectedElementsToImage(path);
            }
        }

        private void btnNoWrapText_Click(object sender, EventArgs e)
        {
            NoWrapTextElement ti = new NoWrapTextElement();
            ti.Size = new SizeF(14.14f, 4.02f);
            m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
            ti.Location = m_startLocation;
            ti.Text = "单行文本";
            this.cvs.AddElement(ti);
            // XScale is set after CalcScale, so whatever CalcScale does to XScale is replaced by
            // 100.
            ti.CalcScale();
            ti.XScale = 100;
        }

        private void cvs_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None)
            {//没有鼠标按键按下时进行显示
                // Mouse pixels are converted to mm and divided by the zoom to give label
                // coordinates for the ruler markers.
                this.rulerH.CurrentValue = this.cvs.ToMM(e.X)/this.cvs.Zoom;
                this.rulerH.Invalidate();
                this.rulerV.CurrentValue = this.cvs.ToMM(e.Y)/this.cvs.Zoom;
                this.rulerV.Invalidate();
            }
        }

        private void cvs_MouseLeave(object sender, EventArgs e)
        {
            // Sets the same value the rulers start with while the pointer is off the canvas.
            this.rulerH.CurrentValue = -1000;
            this.rulerV.CurrentValue = -1000;
        }

        private void btnRotateLeft1_Click(object sender, EventArgs e)
        {
            this.cvs.Rotate(-1);
        }

        private void btnRotateRight1_Click(object sender, EventArgs e)
        {
            this.cvs.Rotate(1);
        }

        private void btnAlignLabelHCenter_Click(object sender, EventArgs e)
        {
            this.cvs.AlignLabelHCenter();
        }

        private void btnAlignLabelVCenter_Click(object sender, EventArgs e)
        {
            this.cvs.AlignLabelVCenter();
        }

        private void btnHEqual_Click(object sender, EventArgs e)
        {
            this.cvs.HEqual();
        }

        private void btnVEqual_Click(object sender, EventArgs e)
        {
            this.cvs.VEqual();
        }

        private void treeLeft_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode t = e.Node;
            // Only file nodes (keys starting "file_") open a template; folder nodes are ignored.
            if (t.Name.StartsWith("file_"))
            {
                string s = t.Tag.ToString();
                if (!s.StartsWith("http"))
                {
                    // Local template paths are joined to the application folder before the dirty
                    // check, and the prompt comes before any file is read.
                    s = XLFunctions.GetAppPath() + s;
                }
                if (this.cvs.IsDirty)
                {
                    //标签文件已经被修改，需要保存文件吗？
                    DialogResult dlgRetVal =
                    MessageBox.Show("标签文件已经被修改，需要保存文件吗？", "提示信息", MessageBoxButtons.YesNoCancel
                      , MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dlgRetVal == DialogResult.Yes)
                    {
                        //保存文件
                        this.cvs.SaveElbFile();
                    }
                    else if (dlgRetVal == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // URL templates are fetched with GetLabelContent. An empty result opens nothing,
                // but the file name, zoom and dirty flag below are still reset.
                if (s.StartsWith("http"))
                {
                    string xml = this.GetLabelContent(s);
                    if (xml.Length > 0)
                    {
                        this.cvs.OpenXML(xml);
                    }
                }
                else
                {
                    this.cvs.OpenElbFile(s);
                }
                // A template is opened without a file name, and it is marked clean so leaving it
                // right away does not prompt.
                this.cvs.m_fileName = null;
                this.cvs.ZoomToFit();
                this.cvs.ZoomToFit();
                this.cvs.IsDirty = false;
                this.cvs.Invalidate();
            }
        }
		/// <summary>
		/// Returns the second segment of the response only when the first is the OK status.
		/// Otherwise it returns an empty string, and the caller then opens nothing.
		/// </summary>
		private string GetLabelContent(string url) {
			// A failed loadGet also yields the empty string, and no error is shown.
			XLAjax a = new XLAjax();
			//查询模板内容
			if (a.loadGet(url)) {
				string val = a.convertResponseText(a.getResponseText(), a.getCharset());
				string[] aOU = val.Split(XLConst.SEPARATOR_OF_SEGMENT);
				// As in ajax_MessageReceived, an OK response without a second segment throws when
				// aOU[1] is read.
				if (aOU[0].Equals(XLConst.RETURN_OK)) {
					return aOU[1];
				}
				else {
					return "";
				}
			}
			else {
				return "";
			}
		}
		/// <summary>
		/// Returns the empty string for every URL, so double-clicking an icon whose Tag is a URL
		/// adds nothing.
		/// </summary>
		private string GetIcon(string url) {
            return "";
        }

        private void treeIcon_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode t = e.Node;
            // Only file nodes add an icon, and the key test skips folders and the root.
            if (t.Name.StartsWith("file_"))
            {
                string s = t.Tag.ToString();
                if (!s.StartsWith("http"))
                {
                    s = XLFunctions.GetAppPath() + s;
                }
                if (s.StartsWith("http"))
                {
                    string xml = this.GetIcon(s);
                    if (xml.Length > 0)
                    {
                    }
                }
                else
                {
                    // The Bitmap constructor throws on a missing or unreadable file, and this
                    // handler has no catch.
                    Bitmap bmp = new Bitmap(s);
                    ImageElement ie = new ImageElement();
                    // The bitmap's pixels are mapped to mm at the label DPI. For example, 300 px
                    // at 300 dpi gives 25.4 mm.
                    float fw = bmp.Size.Width / cvs.CP.DPI * 25.4f;
                    float fh = bmp.Size.Height / cvs.CP.DPI * 25.4f;
                    ie.Size = new SizeF(fw,fh);
                    m_startLocation = new PointF(m_startLocation.X + 1, m_startLocation.Y + 1);
                    ie.Location = m_startLocation;
                    // Transparency is applied after the size is measured, and it changes pixels
                    // only, not the size.
                    bmp.MakeTransparent(Color.White);
                    ie.DisplayImage = bmp;
                    this.cvs.AddElement(ie);
                    // Setting the local to null does not dispose the bitmap, which stays in use as
                    // the element's DisplayImage.
                    bmp = null;
                }
                this.cvs.Invalidate();
            }
        }

        private void treeLeft_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Turns the whole label a quarter turn. Width and height swap, each element's position is
        /// rotated about a pivot and then shifted for its own turn, and its rotation is reduced by
        /// 90.
        /// </summary>
        private void btnRotateLabel_Click(object sender, EventArgs e)
        {
            float tempH = this.cvs.CP.LabelWidth;
            float tempW = this.cvs.CP.LabelHeight;
            // Both coordinates of the pivot use half of the old width.
            PointF tempC = new PointF(tempH / 2, tempH / 2);
            this.cvs.CP.LabelWidth = this.cvs.CP.LabelHeight;
            this.cvs.CP.LabelHeight = tempH;
            float angleInDegree = 90;

            for (int i = 0; i < this.cvs.AllElements.Count; i++)
            {
                BaseElement b = this.cvs.AllElements[i];
                // For an 80 × 40 label the pivot is (40, 40). An element at (10, 5) has offset
                // (−30, −35), which −90° maps to (−35, 30), giving (5, 70) on the new 40 × 80
                // label.
                PointF tempNP = Rotate(tempC, b.Location, -angleInDegree);
                b.Location = tempNP;
                // The location is rotated +90° about a point offset by (Height / 2, −Width / 2).
                // This moves it by (Height / 2 − Width / 2, −Width / 2 − Height / 2); for width 20
                // and height 10, that is (−5, −15).
                tempNP = Rotate(new PointF(b.Location.X + b.Height / 2, b.Location.Y - b.Width / 2), b.Location, angleInDegree);
                // Lowering the stored rotation by 90 turns the element's own drawing to match the
                // moved position.
                b.m_rotation -= 90;
                b.Location = tempNP;
            }
            this.cvs.Invalidate();
        }
        /// <summary>
        /// The matrix rotates about the origin, so the point is moved relative to center, rotated,
        /// then moved back. A positive angle turns clockwise in screen coordinates, where y points
        /// down.
        /// </summary>
        protected PointF Rotate(PointF center, PointF point, float angleInDegree)
        {
            // For example, Rotate((0, 0), (1, 0), 90) returns (0, 1), the point straight below the
            // centre on screen.
            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
            m.Rotate(angleInDegree );
            PointF[] pts;
            pts = new PointF[] { new PointF(point.X - center.X, point.Y - center.Y) };
            m.TransformPoints(pts);
            return new PointF(center.X + pts[0].X, center.Y + pts[0].Y); 
        }

        private void tsbAbout_Click(object sender, EventArgs e)
        {
            // The box covers the full width and the top half of the control as an overlay.
            textBox1.Left = 0;
            textBox1.Top = 0; 
            textBox1.Width = this.Width;
            textBox1.Height = this.Height / 2;
            textBox1.Visible = true;
            // Shows the label XML over the top half of the control; double-clicking the box hides
            // it.
            this.textBox1.Text = this.cvs.GetXML();
        }

        private void textBox1_DoubleClick(object sender, EventArgs e)
        {
            textBox1.Visible = false;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the image lists, and base.Dispose disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Designer));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.pageDesign = new System.Windows.Forms.TabPage();
            this.tlp = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.toolRotate = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.btnAlignRight = new System.Windows.Forms.ToolStripButton();
            this.btnAlignTop = new System.Windows.Forms.ToolStripButton();
            this.btnAlignBottom = new System.Windows.Forms.ToolStripButton();
            this.btnAlignHCenter = new System.Windows.Forms.ToolStripButton();
            this.btnAlignVCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAlignLabelHCenter = new System.Windows.Forms.ToolStripButton();
            this.btnAlignLabelVCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnHEqual = new System.Windows.Forms.ToolStripButton();
            this.btnVEqual = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRotate270 = new System.Windows.Forms.ToolStripButton();
            this.btnRotate180 = new System.Windows.Forms.ToolStripButton();
            this.btnRotate90 = new System.Windows.Forms.ToolStripButton();
            this.btnRotateLeft1 = new System.Windows.Forms.ToolStripButton();
            this.btnRotateRight1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRotateLabel = new System.Windows.Forms.ToolStripButton();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.treeLeft = new System.Windows.Forms.TreeView();
            this.iltTree = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.treeIcon = new System.Windows.Forms.TreeView();
            this.iltImage = new System.Windows.Forms.ImageList(this.components);
            this.panel6 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.toolMain = new System.Windows.Forms.ToolStrip();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.btnOpen = new System.Windows.Forms.ToolStripButton();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.btnExportSelected = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCut = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnUndo = new System.Windows.Forms.ToolStripButton();
            this.btnBarcode1D = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnCode39 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCode39FullASCII = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCode128 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCode93 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCodabar = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEan13 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCode25 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCode11 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnBarcode2D = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnQRCode = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDataMatrix = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPDF417 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnNoWrapText = new System.Windows.Forms.ToolStripButton();
            this.btnNormalText = new System.Windows.Forms.ToolStripButton();
            this.btnImage = new System.Windows.Forms.ToolStripButton();
            this.btnShape = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnRectangle = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEclipse = new System.Windows.Forms.ToolStripMenuItem();
            this.btnLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.btnZoom100 = new System.Windows.Forms.ToolStripButton();
            this.btnZoomFit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnToBack = new System.Windows.Forms.ToolStripButton();
            this.btnToFront = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSelectMode = new System.Windows.Forms.ToolStripButton();
            this.btnMoveMode = new System.Windows.Forms.ToolStripButton();
            this.tsbAbout = new System.Windows.Forms.ToolStripButton();
            this.rulerV = new LabelExpert.Ruler();
            this.rulerH = new LabelExpert.Ruler(); 
            this.cvs = new LabelExpert.Canvas();
            this.prop = new LabelExpert.FilteredPropertyGrid();
            this.btnEAN128 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.pageDesign.SuspendLayout();
            this.tlp.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolRotate.SuspendLayout();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.toolMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(159)))), ((int)(((byte)(216)))), ((int)(((byte)(246)))));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabMain);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.textBox1);
            this.splitContainer1.Panel2.Controls.Add(this.prop);
            this.splitContainer1.Panel2.Controls.Add(this.toolRotate);
            this.splitContainer1.Size = new System.Drawing.Size(1122, 726);
            this.splitContainer1.SplitterDistance = 887;
            this.splitContainer1.TabIndex = 12;
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.pageDesign);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Font = new System.Drawing.Font("宋体", 10.5F);
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(887, 726);
            this.tabMain.TabIndex = 2;
            // 
            // pageDesign
            // 
            this.pageDesign.Controls.Add(this.tlp);
            this.pageDesign.Location = new System.Drawing.Point(4, 24);
            this.pageDesign.Name = "pageDesign";
            this.pageDesign.Padding = new System.Windows.Forms.Padding(3);
            this.pageDesign.Size = new System.Drawing.Size(879, 698);
            this.pageDesign.TabIndex = 0;
            this.pageDesign.Text = "设计区";
            this.pageDesign.UseVisualStyleBackColor = true;
            // 
            // tlp
            // 
            this.tlp.ColumnCount = 2;
            this.tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp.Controls.Add(this.panel1, 0, 1);
            this.tlp.Controls.Add(this.panel2, 1, 0);
            this.tlp.Controls.Add(this.label1, 0, 0);
            this.tlp.Controls.Add(this.cvs, 1, 1);
            this.tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp.Location = new System.Drawing.Point(3, 3);
            this.tlp.Margin = new System.Windows.Forms.Padding(0);
            this.tlp.Name = "tlp";
            this.tlp.RowCount = 2;
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 126F));
            this.tlp.Size = new System.Drawing.Size(873, 692);
            this.tlp.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rulerV);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(24, 668);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rulerH);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(24, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(849, 24);
            this.panel2.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(49)))), ((int)(((byte)(49)))));
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("宋体", 9F);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 24);
            this.label1.TabIndex = 4;
            this.label1.Text = "mm";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(58, 281);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(145, 151);
            this.textBox1.TabIndex = 4;
            this.textBox1.Visible = false;
            this.textBox1.DoubleClick += new System.EventHandler(this.textBox1_DoubleClick);
            // 
            // toolRotate
            // 
            this.toolRotate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(159)))), ((int)(((byte)(216)))), ((int)(((byte)(246)))));
            this.toolRotate.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolRotate.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolRotate.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolRotate.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.toolRotate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator9,
            this.btnAlignLeft,
            this.btnAlignRight,
            this.btnAlignTop,
            this.btnAlignBottom,
            this.btnAlignHCenter,
            this.btnAlignVCenter,
            this.toolStripSeparator8,
            this.btnAlignLabelHCenter,
            this.btnAlignLabelVCenter,
            this.toolStripSeparator6,
            this.btnHEqual,
            this.btnVEqual,
            this.toolStripSeparator10,
            this.btnRotate270,
            this.btnRotate180,
            this.btnRotate90,
            this.btnRotateLeft1,
            this.btnRotateRight1,
            this.toolStripSeparator12,
            this.btnRotateLabel});
            this.toolRotate.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.toolRotate.Location = new System.Drawing.Point(0, 0);
            this.toolRotate.Name = "toolRotate";
            this.toolRotate.Size = new System.Drawing.Size(37, 726);
            this.toolRotate.TabIndex = 2;
            this.toolRotate.Text = "标签元素";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(34, 6);
            // 
            // btnAlignLeft
            // 
            this.btnAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignLeft.Image")));
            this.btnAlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignLeft.Name = "btnAlignLeft";
            this.btnAlignLeft.Size = new System.Drawing.Size(34, 32);
            this.btnAlignLeft.Text = "左对齐";
            this.btnAlignLeft.Click += new System.EventHandler(this.btnAlignLeft_Click);
            // 
            // btnAlignRight
            // 
            this.btnAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignRight.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignRight.Image")));
            this.btnAlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignRight.Name = "btnAlignRight";
            this.btnAlignRight.Size = new System.Drawing.Size(34, 32);
            this.btnAlignRight.Text = "右对齐";
            this.btnAlignRight.Click += new System.EventHandler(this.btnAlignRight_Click);
            // 
            // btnAlignTop
            // 
            this.btnAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignTop.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignTop.Image")));
            this.btnAlignTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignTop.Name = "btnAlignTop";
            this.btnAlignTop.Size = new System.Drawing.Size(34, 32);
            this.btnAlignTop.Text = "顶端对齐";
            this.btnAlignTop.Click += new System.EventHandler(this.btnAlignTop_Click);
            // 
            // btnAlignBottom
            // 
            this.btnAlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignBottom.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignBottom.Image")));
            this.btnAlignBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignBottom.Name = "btnAlignBottom";
            this.btnAlignBottom.Size = new System.Drawing.Size(34, 32);
            this.btnAlignBottom.Text = "底端对齐";
            this.btnAlignBottom.Click += new System.EventHandler(this.btnAlignBottom_Click);
            // 
            // btnAlignHCenter
            // 
            this.btnAlignHCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignHCenter.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignHCenter.Image")));
            this.btnAlignHCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignHCenter.Name = "btnAlignHCenter";
            this.btnAlignHCenter.Size = new System.Drawing.Size(34, 32);
            this.btnAlignHCenter.Text = "水平居中对齐";
            this.btnAlignHCenter.Click += new System.EventHandler(this.btnAlignHCenter_Click);
            // 
            // btnAlignVCenter
            // 
            this.btnAlignVCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignVCenter.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignVCenter.Image")));
            this.btnAlignVCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAlignVCenter.Name = "btnAlignVCenter";
            this.btnAlignVCenter.Size = new System.Drawing.Size(34, 32);
            this.btnAlignVCenter.Text = "垂直居中对齐";
            this.btnAlignVCenter.Click += new System.EventHandler(this.btnAlignVCenter_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(34, 6);
            // 
            // btnAlignLabelHCenter
            // 
            this.btnAlignLabelHCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignLabelHCenter.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignLabelHCenter.Image")));
            this.btnAlignLabelHCenter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAlignLabelHCenter.ImageTransparentColor = System.Drawing.Color.White;
            this.btnAlignLabelHCenter.Name = "btnAlignLabelHCenter";
            this.btnAlignLabelHCenter.Size = new System.Drawing.Size(34, 36);
            this.btnAlignLabelHCenter.Text = "在设计区域内水平居中";
            this.btnAlignLabelHCenter.Click += new System.EventHandler(this.btnAlignLabelHCenter_Click);
            // 
            // btnAlignLabelVCenter
            // 
            this.btnAlignLabelVCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAlignLabelVCenter.Image = ((System.Drawing.Image)(resources.GetObject("btnAlignLabelVCenter.Image")));
            this.btnAlignLabelVCenter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAlignLabelVCenter.ImageTransparentColor = System.Drawing.Color.White;
            this.btnAlignLabelVCenter.Name = "btnAlignLabelVCenter";
            this.btnAlignLabelVCenter.Size = new System.Drawing.Size(34, 36);
            this.btnAlignLabelVCenter.Text = "在设计区域内垂直居中";
            this.btnAlignLabelVCenter.Click += new System.EventHandler(this.btnAlignLabelVCenter_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(34, 6);
            // 
            // btnHEqual
            // 
            this.btnHEqual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnHEqual.Image = ((System.Drawing.Image)(resources.GetObject("btnHEqual.Image")));
            this.btnHEqual.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHEqual.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHEqual.Name = "btnHEqual";
            this.btnHEqual.Size = new System.Drawing.Size(34, 36);
            this.btnHEqual.Text = "水平等间距";
            this.btnHEqual.Click += new System.EventHandler(this.btnHEqual_Click);
            // 
            // btnVEqual
            // 
            this.btnVEqual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnVEqual.Image = ((System.Drawing.Image)(resources.GetObject("btnVEqual.Image")));
            this.btnVEqual.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVEqual.Name = "btnVEqual";
            this.btnVEqual.Size = new System.Drawing.Size(34, 32);
            this.btnVEqual.Text = "垂直等间距";
            this.btnVEqual.Click += new System.EventHandler(this.btnVEqual_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(34, 6);
            // 
            // btnRotate270
            // 
            this.btnRotate270.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotate270.Image = ((System.Drawing.Image)(resources.GetObject("btnRotate270.Image")));
            this.btnRotate270.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRotate270.Name = "btnRotate270";
            this.btnRotate270.Size = new System.Drawing.Size(34, 32);
            this.btnRotate270.Text = "逆时针旋转90度";
            this.btnRotate270.Click += new System.EventHandler(this.btnRotate270_Click);
            // 
            // btnRotate180
            // 
            this.btnRotate180.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotate180.Image = ((System.Drawing.Image)(resources.GetObject("btnRotate180.Image")));
            this.btnRotate180.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRotate180.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRotate180.Name = "btnRotate180";
            this.btnRotate180.Size = new System.Drawing.Size(34, 20);
            this.btnRotate180.Text = "旋转180度";
            this.btnRotate180.Click += new System.EventHandler(this.btnRotate180_Click);
            // 
            // btnRotate90
            // 
            this.btnRotate90.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotate90.Image = ((System.Drawing.Image)(resources.GetObject("btnRotate90.Image")));
            this.btnRotate90.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRotate90.Name = "btnRotate90";
            this.btnRotate90.Size = new System.Drawing.Size(34, 32);
            this.btnRotate90.Text = "顺时针旋转90度";
            this.btnRotate90.Click += new System.EventHandler(this.btnRotate90_Click);
            // 
            // btnRotateLeft1
            // 
            this.btnRotateLeft1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotateLeft1.Image = ((System.Drawing.Image)(resources.GetObject("btnRotateLeft1.Image")));
            this.btnRotateLeft1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRotateLeft1.Name = "btnRotateLeft1";
            this.btnRotateLeft1.Size = new System.Drawing.Size(34, 32);
            this.btnRotateLeft1.Text = "逆时针旋转1度";
            this.btnRotateLeft1.Click += new System.EventHandler(this.btnRotateLeft1_Click);
            // 
            // btnRotateRight1
            // 
            this.btnRotateRight1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotateRight1.Image = ((System.Drawing.Image)(resources.GetObject("btnRotateRight1.Image")));
            this.btnRotateRight1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRotateRight1.Name = "btnRotateRight1";
            this.btnRotateRight1.Size = new System.Drawing.Size(34, 32);
            this.btnRotateRight1.Text = "顺时针旋转1度";
            this.btnRotateRight1.Click += new System.EventHandler(this.btnRotateRight1_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(34, 6);
            // 
            // btnRotateLabel
            // 
            this.btnRotateLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotateLabel.Image = ((System.Drawing.Image)(resources.GetObject("btnRotateLabel.Image")));
            this.btnRotateLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRotateLabel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRotateLabel.Name = "btnRotateLabel";
            this.btnRotateLabel.Size = new System.Drawing.Size(34, 20);
            this.btnRotateLabel.Text = "旋转标签";
            this.btnRotateLabel.Click += new System.EventHandler(this.btnRotateLabel_Click);
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 42);
            this.splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.panel4);
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.splitContainer1);
            this.splitMain.Size = new System.Drawing.Size(1366, 726);
            this.splitMain.SplitterDistance = 240;
            this.splitMain.TabIndex = 13;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tabControl1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(240, 726);
            this.panel4.TabIndex = 2;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("宋体", 10.5F);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 726);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel5);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(232, 698);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "常用标签模板";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.treeLeft);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(226, 592);
            this.panel5.TabIndex = 3;
            // 
            // treeLeft
            // 
            this.treeLeft.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeLeft.Font = new System.Drawing.Font("宋体", 12F);
            this.treeLeft.ImageIndex = 0;
            this.treeLeft.ImageList = this.iltTree;
            this.treeLeft.Location = new System.Drawing.Point(0, 0);
            this.treeLeft.Name = "treeLeft";
            this.treeLeft.SelectedImageIndex = 0;
            this.treeLeft.Size = new System.Drawing.Size(226, 592);
            this.treeLeft.TabIndex = 1;
            this.treeLeft.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeLeft_AfterSelect);
            this.treeLeft.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeLeft_NodeMouseDoubleClick);
            // 
            // iltTree
            // 
            this.iltTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iltTree.ImageStream")));
            this.iltTree.TransparentColor = System.Drawing.Color.Transparent;
            this.iltTree.Images.SetKeyName(0, "folder_close");
            this.iltTree.Images.SetKeyName(1, "folder_open");
            this.iltTree.Images.SetKeyName(2, "storage");
            this.iltTree.Images.SetKeyName(3, "label");
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightCyan;
            this.panel3.Controls.Add(this.label2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(3, 595);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(10);
            this.panel3.Size = new System.Drawing.Size(226, 100);
            this.panel3.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(10, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(206, 80);
            this.label2.TabIndex = 0;
            this.label2.Text = "    双击标签模板名称可开始编辑。";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.treeIcon);
            this.tabPage2.Controls.Add(this.panel6);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(232, 698);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "常用图标";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // treeIcon
            // 
            this.treeIcon.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeIcon.Font = new System.Drawing.Font("宋体", 12F);
            this.treeIcon.ImageIndex = 0;
            this.treeIcon.ImageList = this.iltImage;
            this.treeIcon.Location = new System.Drawing.Point(3, 3);
            this.treeIcon.Name = "treeIcon";
            this.treeIcon.SelectedImageIndex = 0;
            this.treeIcon.Size = new System.Drawing.Size(226, 592);
            this.treeIcon.TabIndex = 3;
            this.treeIcon.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeIcon_NodeMouseDoubleClick);
            // 
            // iltImage
            // 
            this.iltImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iltImage.ImageStream")));
            this.iltImage.TransparentColor = System.Drawing.Color.Transparent;
            this.iltImage.Images.SetKeyName(0, "folder_close");
            this.iltImage.Images.SetKeyName(1, "folder_open");
            this.iltImage.Images.SetKeyName(2, "storage");
            this.iltImage.Images.SetKeyName(3, "label");
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.LightCyan;
            this.panel6.Controls.Add(this.label3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(3, 595);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(10);
            this.panel6.Size = new System.Drawing.Size(226, 100);
            this.panel6.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(10, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(206, 80);
            this.label3.TabIndex = 0;
            this.label3.Text = "    双击图标名称可添加。";
            // 
            // toolMain
            // 
            this.toolMain.AutoSize = false;
            this.toolMain.BackColor = System.Drawing.SystemColors.Control;
            this.toolMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolMain.BackgroundImage")));
            this.toolMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolMain.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.toolMain.ImageScalingSize = new System.Drawing.Size(36, 36);
            this.toolMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.btnOpen,
            this.btnSave,
            this.btnSaveAs,
            this.toolStripSeparator1,
            this.btnPrint,
            this.btnExport,
            this.btnExportSelected,
            this.toolStripSeparator2,
            this.btnCut,
            this.btnCopy,
            this.btnPaste,
            this.toolStripSeparator3,
            this.btnUndo,
            this.btnBarcode1D,
            this.btnRedo,
            this.toolStripSeparator4,
            this.btnBarcode2D,
            this.btnNoWrapText,
            this.btnNormalText,
            this.btnImage,
            this.btnShape,
            this.toolStripSeparator11,
            this.btnZoomOut,
            this.btnZoomIn,
            this.btnZoom100,
            this.btnZoomFit,
            this.toolStripSeparator5,
            this.btnToBack,
            this.btnToFront,
            this.toolStripSeparator7,
            this.btnSelectMode,
            this.btnMoveMode,
            this.tsbAbout});
            this.toolMain.Location = new System.Drawing.Point(0, 0);
            this.toolMain.Name = "toolMain";
            this.toolMain.Size = new System.Drawing.Size(1366, 42);
            this.toolMain.TabIndex = 3;
            this.toolMain.Text = "toolStrip1";
            // 
            // btnNew
            // 
            this.btnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
            this.btnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(40, 39);
            this.btnNew.Text = "创建新标签";
            this.btnNew.ToolTipText = "创建新标签";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.Image")));
            this.btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(40, 39);
            this.btnOpen.Text = "打开标签文件";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(40, 39);
            this.btnSave.Text = "保存文件";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveAs.Image")));
            this.btnSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(40, 39);
            this.btnSaveAs.Text = "另存为";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AutoSize = false;
            this.toolStripSeparator1.BackColor = System.Drawing.Color.Maroon;
            this.toolStripSeparator1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 48);
            // 
            // btnPrint
            // 
            this.btnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(40, 39);
            this.btnPrint.Text = "打印测试样张";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnExport
            // 
            this.btnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(40, 39);
            this.btnExport.Text = "导出图片";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnExportSelected
            // 
            this.btnExportSelected.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExportSelected.Image = ((System.Drawing.Image)(resources.GetObject("btnExportSelected.Image")));
            this.btnExportSelected.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExportSelected.Name = "btnExportSelected";
            this.btnExportSelected.Size = new System.Drawing.Size(40, 39);
            this.btnExportSelected.Text = "导出选中元素";
            this.btnExportSelected.Visible = false;
            this.btnExportSelected.Click += new System.EventHandler(this.btnExportSelected_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AutoSize = false;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 48);
            // 
            // btnCut
            // 
            this.btnCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCut.Image = ((System.Drawing.Image)(resources.GetObject("btnCut.Image")));
            this.btnCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new System.Drawing.Size(40, 39);
            this.btnCut.Text = "剪切";
            this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
            this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(40, 39);
            this.btnCopy.Text = "复制";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
            this.btnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(40, 39);
            this.btnPaste.Text = "粘贴";
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.AutoSize = false;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 48);
            // 
            // btnUndo
            // 
            this.btnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
            this.btnUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(40, 39);
            this.btnUndo.Text = "撤销";
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnBarcode1D
            // 
            this.btnBarcode1D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBarcode1D.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCode39,
            this.btnCode39FullASCII,
            this.btnCode128,
            this.btnCode93,
            this.btnCodabar,
            this.btnEan13,
            this.btnCode11,
            this.btnCode25,
            this.btnEAN128});
            this.btnBarcode1D.Image = ((System.Drawing.Image)(resources.GetObject("btnBarcode1D.Image")));
            this.btnBarcode1D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBarcode1D.Name = "btnBarcode1D";
            this.btnBarcode1D.Size = new System.Drawing.Size(49, 39);
            this.btnBarcode1D.Text = "一维条形码";
            // 
            // btnCode39
            // 
            this.btnCode39.Image = ((System.Drawing.Image)(resources.GetObject("btnCode39.Image")));
            this.btnCode39.Name = "btnCode39";
            this.btnCode39.Size = new System.Drawing.Size(199, 42);
            this.btnCode39.Text = "Code39";
            this.btnCode39.Click += new System.EventHandler(this.btnCode39_Click);
            // 
            // btnCode39FullASCII
            // 
            this.btnCode39FullASCII.Image = ((System.Drawing.Image)(resources.GetObject("btnCode39FullASCII.Image")));
            this.btnCode39FullASCII.Name = "btnCode39FullASCII";
            this.btnCode39FullASCII.Size = new System.Drawing.Size(199, 42);
            this.btnCode39FullASCII.Text = "Code39FullAscii";
            this.btnCode39FullASCII.Click += new System.EventHandler(this.btnCode39FullAscii_Click);
            // 
            // btnCode128
            // 
            this.btnCode128.Image = ((System.Drawing.Image)(resources.GetObject("btnCode128.Image")));
            this.btnCode128.Name = "btnCode128";
            this.btnCode128.Size = new System.Drawing.Size(199, 42);
            this.btnCode128.Text = "Code128";
            this.btnCode128.Click += new System.EventHandler(this.btnCode128_Click);
            // 
            // btnCode93
            // 
            this.btnCode93.Image = ((System.Drawing.Image)(resources.GetObject("btnCode93.Image")));
            this.btnCode93.Name = "btnCode93";
            this.btnCode93.Size = new System.Drawing.Size(199, 42);
            this.btnCode93.Text = "Code93";
            this.btnCode93.Click += new System.EventHandler(this.btnCode93_Click);
            // 
            // btnCodabar
            // 
            this.btnCodabar.Image = ((System.Drawing.Image)(resources.GetObject("btnCodabar.Image")));
            this.btnCodabar.Name = "btnCodabar";
            this.btnCodabar.Size = new System.Drawing.Size(199, 42);
            this.btnCodabar.Text = "Codabar";
            this.btnCodabar.Click += new System.EventHandler(this.btnCodaBar_Click);
            // 
            // btnEan13
            // 
            this.btnEan13.Image = ((System.Drawing.Image)(resources.GetObject("btnEan13.Image")));
            this.btnEan13.Name = "btnEan13";
            this.btnEan13.Size = new System.Drawing.Size(199, 42);
            this.btnEan13.Text = "Ean13";
            this.btnEan13.Click += new System.EventHandler(this.btnEan13_Click);
            // 
            // btnCode25
            // 
            this.btnCode25.Image = ((System.Drawing.Image)(resources.GetObject("btnCode25.Image")));
            this.btnCode25.Name = "btnCode25";
            this.btnCode25.Size = new System.Drawing.Size(199, 42);
            this.btnCode25.Text = "Code25";
            this.btnCode25.Click += new System.EventHandler(this.btnCode25_Click);
            // 
            // btnCode11
            // 
            this.btnCode11.Image = ((System.Drawing.Image)(resources.GetObject("btnCode11.Image")));
            this.btnCode11.Name = "btnCode11";
            this.btnCode11.Size = new System.Drawing.Size(199, 42);
            this.btnCode11.Text = "Code11";
            this.btnCode11.Click += new System.EventHandler(this.btnCode11_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
            this.btnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(40, 39);
            this.btnRedo.Text = "重做";
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.AutoSize = false;
            this.toolStripSeparator4.BackColor = System.Drawing.Color.SteelBlue;
            this.toolStripSeparator4.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 48);
            // 
            // btnBarcode2D
            // 
            this.btnBarcode2D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBarcode2D.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnQRCode,
            this.btnDataMatrix,
            this.btnPDF417});
            this.btnBarcode2D.Image = ((System.Drawing.Image)(resources.GetObject("btnBarcode2D.Image")));
            this.btnBarcode2D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBarcode2D.Name = "btnBarcode2D";
            this.btnBarcode2D.Size = new System.Drawing.Size(49, 39);
            this.btnBarcode2D.Text = "二维条形码";
            // 
            // btnQRCode
            // 
            this.btnQRCode.Image = ((System.Drawing.Image)(resources.GetObject("btnQRCode.Image")));
            this.btnQRCode.Name = "btnQRCode";
            this.btnQRCode.Size = new System.Drawing.Size(164, 42);
            this.btnQRCode.Text = "QRCode";
            this.btnQRCode.Click += new System.EventHandler(this.btnQRCode_Click);
            // 
            // btnDataMatrix
            // 
            this.btnDataMatrix.Image = ((System.Drawing.Image)(resources.GetObject("btnDataMatrix.Image")));
            this.btnDataMatrix.Name = "btnDataMatrix";
            this.btnDataMatrix.Size = new System.Drawing.Size(164, 42);
            this.btnDataMatrix.Text = "DataMatrix";
            this.btnDataMatrix.Click += new System.EventHandler(this.btnDataMatrix_Click);
            // 
            // btnPDF417
            // 
            this.btnPDF417.Image = ((System.Drawing.Image)(resources.GetObject("btnPDF417.Image")));
            this.btnPDF417.Name = "btnPDF417";
            this.btnPDF417.Size = new System.Drawing.Size(164, 42);
            this.btnPDF417.Text = "PDF417";
            this.btnPDF417.Click += new System.EventHandler(this.btnPDF417_Click);
            // 
            // btnNoWrapText
            // 
            this.btnNoWrapText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNoWrapText.Image = ((System.Drawing.Image)(resources.GetObject("btnNoWrapText.Image")));
            this.btnNoWrapText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNoWrapText.Name = "btnNoWrapText";
            this.btnNoWrapText.Size = new System.Drawing.Size(40, 39);
            this.btnNoWrapText.Text = "单行文本";
            this.btnNoWrapText.Click += new System.EventHandler(this.btnNoWrapText_Click);
            // 
            // btnNormalText
            // 
            this.btnNormalText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNormalText.Image = ((System.Drawing.Image)(resources.GetObject("btnNormalText.Image")));
            this.btnNormalText.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNormalText.Name = "btnNormalText";
            this.btnNormalText.Size = new System.Drawing.Size(40, 39);
            this.btnNormalText.Text = "多行文本";
            this.btnNormalText.Click += new System.EventHandler(this.btnNormalText_Click);
            // 
            // btnImage
            // 
            this.btnImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnImage.Image = ((System.Drawing.Image)(resources.GetObject("btnImage.Image")));
            this.btnImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImage.Name = "btnImage";
            this.btnImage.Size = new System.Drawing.Size(40, 39);
            this.btnImage.Text = "图片";
            this.btnImage.Click += new System.EventHandler(this.btnImage_Click);
            // 
            // btnShape
            // 
            this.btnShape.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRectangle,
            this.btnEclipse,
            this.btnLine});
            this.btnShape.Image = ((System.Drawing.Image)(resources.GetObject("btnShape.Image")));
            this.btnShape.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShape.Name = "btnShape";
            this.btnShape.Size = new System.Drawing.Size(49, 39);
            this.btnShape.Text = "形状";
            // 
            // btnRectangle
            // 
            this.btnRectangle.Image = ((System.Drawing.Image)(resources.GetObject("btnRectangle.Image")));
            this.btnRectangle.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(137)))), ((int)(((byte)(137)))));
            this.btnRectangle.Name = "btnRectangle";
            this.btnRectangle.Size = new System.Drawing.Size(122, 42);
            this.btnRectangle.Text = "矩形";
            this.btnRectangle.Click += new System.EventHandler(this.btnRectangle_Click);
            // 
            // btnEclipse
            // 
            this.btnEclipse.Image = ((System.Drawing.Image)(resources.GetObject("btnEclipse.Image")));
            this.btnEclipse.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(137)))), ((int)(((byte)(137)))));
            this.btnEclipse.Name = "btnEclipse";
            this.btnEclipse.Size = new System.Drawing.Size(122, 42);
            this.btnEclipse.Text = "椭圆";
            this.btnEclipse.Click += new System.EventHandler(this.btnEclipse_Click);
            // 
            // btnLine
            // 
            this.btnLine.Image = ((System.Drawing.Image)(resources.GetObject("btnLine.Image")));
            this.btnLine.ImageTransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(137)))), ((int)(((byte)(137)))));
            this.btnLine.Name = "btnLine";
            this.btnLine.Size = new System.Drawing.Size(122, 42);
            this.btnLine.Text = "直线";
            this.btnLine.Click += new System.EventHandler(this.btnLine_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.AutoSize = false;
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 48);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.Image")));
            this.btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(40, 39);
            this.btnZoomOut.Text = "放大";
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.Image")));
            this.btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(40, 39);
            this.btnZoomIn.Text = "缩小";
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoom100
            // 
            this.btnZoom100.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoom100.Image = ((System.Drawing.Image)(resources.GetObject("btnZoom100.Image")));
            this.btnZoom100.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoom100.Name = "btnZoom100";
            this.btnZoom100.Size = new System.Drawing.Size(40, 39);
            this.btnZoom100.Text = "缩放到原始比例";
            this.btnZoom100.Click += new System.EventHandler(this.btnZoom100_Click);
            // 
            // btnZoomFit
            // 
            this.btnZoomFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnZoomFit.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomFit.Image")));
            this.btnZoomFit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnZoomFit.Name = "btnZoomFit";
            this.btnZoomFit.Size = new System.Drawing.Size(40, 39);
            this.btnZoomFit.Text = "按当前窗口缩放";
            this.btnZoomFit.Click += new System.EventHandler(this.btnZoomFit_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.AutoSize = false;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 48);
            // 
            // btnToBack
            // 
            this.btnToBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnToBack.Image = ((System.Drawing.Image)(resources.GetObject("btnToBack.Image")));
            this.btnToBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnToBack.Name = "btnToBack";
            this.btnToBack.Size = new System.Drawing.Size(40, 39);
            this.btnToBack.Text = "置后";
            this.btnToBack.Click += new System.EventHandler(this.btnToBack_Click);
            // 
            // btnToFront
            // 
            this.btnToFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnToFront.Image = ((System.Drawing.Image)(resources.GetObject("btnToFront.Image")));
            this.btnToFront.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnToFront.Name = "btnToFront";
            this.btnToFront.Size = new System.Drawing.Size(40, 39);
            this.btnToFront.Text = "置前";
            this.btnToFront.Click += new System.EventHandler(this.btnToFront_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.AutoSize = false;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 48);
            // 
            // btnSelectMode
            // 
            this.btnSelectMode.Checked = true;
            this.btnSelectMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnSelectMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSelectMode.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectMode.Image")));
            this.btnSelectMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelectMode.Name = "btnSelectMode";
            this.btnSelectMode.Size = new System.Drawing.Size(40, 39);
            this.btnSelectMode.Text = "正常模式";
            this.btnSelectMode.Click += new System.EventHandler(this.btnSelectMode_Click);
            // 
            // btnMoveMode
            // 
            this.btnMoveMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMoveMode.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveMode.Image")));
            this.btnMoveMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMoveMode.Name = "btnMoveMode";
            this.btnMoveMode.Size = new System.Drawing.Size(40, 39);
            this.btnMoveMode.Text = "滚动模式";
            this.btnMoveMode.Click += new System.EventHandler(this.btnMoveMode_Click);
            // 
            // tsbAbout
            // 
            this.tsbAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAbout.Image = global::LabelExpert.Properties.Resources.c7;
            this.tsbAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAbout.Name = "tsbAbout";
            this.tsbAbout.Size = new System.Drawing.Size(40, 39);
            this.tsbAbout.Text = "关于";
            this.tsbAbout.Click += new System.EventHandler(this.tsbAbout_Click);
            // 
            // rulerV
            // 
            this.rulerV.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(98)))), ((int)(((byte)(98)))));
            this.rulerV.CurrentValue = -1000F;
            this.rulerV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rulerV.ForeColor = System.Drawing.Color.White;
            this.rulerV.Location = new System.Drawing.Point(0, 0);
            this.rulerV.Name = "rulerV";
            this.rulerV.Size = new System.Drawing.Size(24, 668);
            this.rulerV.StartAxis = 0F;
            this.rulerV.TabIndex = 1;
            this.rulerV.Unit = System.Drawing.GraphicsUnit.Millimeter;
            this.rulerV.Vertical = true;
            this.rulerV.Zoom = 1F;
            // 
            // rulerH
            // 
            this.rulerH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(98)))), ((int)(((byte)(98)))));
            this.rulerH.CurrentValue = -1000F;
            this.rulerH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rulerH.ForeColor = System.Drawing.Color.White;
            this.rulerH.Location = new System.Drawing.Point(0, 0);
            this.rulerH.Name = "rulerH";
            this.rulerH.Size = new System.Drawing.Size(849, 24);
            this.rulerH.StartAxis = 0F;
            this.rulerH.TabIndex = 0;
            this.rulerH.Unit = System.Drawing.GraphicsUnit.Millimeter;
            this.rulerH.Vertical = false;
            this.rulerH.Zoom = 1F;
            // 
            // cvs
            // 
            this.cvs.BackColor = System.Drawing.Color.LightGray;
            this.cvs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cvs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cvs.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cvs.IsBlank = false;
            this.cvs.IsDirty = true;
            this.cvs.Location = new System.Drawing.Point(24, 24);
            this.cvs.Margin = new System.Windows.Forms.Padding(0);
            this.cvs.MovingMode = false;
            this.cvs.Name = "cvs";
            this.cvs.Size = new System.Drawing.Size(849, 668);
            this.cvs.TabIndex = 0;
            this.cvs.Zoom = 1F;
            this.cvs.ElementSelection += new LabelExpert.Canvas.ElementSelectionEventHandler(this.cvs_ElementSelection);
            this.cvs.CanvasChanged += new LabelExpert.Canvas.CanvasChangedEventHandle(this.cvs_CanvasChanged);
            this.cvs.MouseLeave += new System.EventHandler(this.cvs_MouseLeave);
            this.cvs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cvs_MouseMove);
            this.cvs.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cvs_MouseUp);
            // 
            // prop
            // 
            this.prop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(159)))), ((int)(((byte)(216)))), ((int)(((byte)(246)))));
            this.prop.BrowsableProperties = null;
            this.prop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prop.HiddenAttributes = null;
            this.prop.HiddenProperties = null;
            this.prop.Location = new System.Drawing.Point(37, 0);
            this.prop.Margin = new System.Windows.Forms.Padding(2);
            this.prop.Name = "prop";
            this.prop.Size = new System.Drawing.Size(194, 726);
            this.prop.TabIndex = 3;
            // 
            // btnEAN128
            // 
            this.btnEAN128.Image = ((System.Drawing.Image)(resources.GetObject("btnEAN128.Image")));
            this.btnEAN128.Name = "btnEAN128";
            this.btnEAN128.Size = new System.Drawing.Size(199, 42);
            this.btnEAN128.Text = "EAN128";
            this.btnEAN128.Click += new System.EventHandler(this.btnEAN128_Click);
            // 
            // Designer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.toolMain);
            this.Name = "Designer";
            this.Size = new System.Drawing.Size(1366, 768);
            this.Load += new System.EventHandler(this.Designer_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.pageDesign.ResumeLayout(false);
            this.tlp.ResumeLayout(false);
            this.tlp.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.toolRotate.ResumeLayout(false);
            this.toolRotate.PerformLayout();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.toolMain.ResumeLayout(false);
            this.toolMain.PerformLayout();
            this.ResumeLayout(false);

        }

		#endregion

        private System.Windows.Forms.ToolStrip toolMain;
        private System.Windows.Forms.ToolStripButton btnNew;
        private System.Windows.Forms.ToolStripButton btnOpen;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnCut;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStripButton btnPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnUndo;
        private System.Windows.Forms.ToolStripButton btnRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnZoomOut;
        private System.Windows.Forms.ToolStripButton btnZoomIn;
        private System.Windows.Forms.ToolStripButton btnZoom100;
        private System.Windows.Forms.ToolStripButton btnZoomFit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton btnToBack;
        private System.Windows.Forms.ToolStripButton btnToFront;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnSelectMode;
        private System.Windows.Forms.ToolStripButton btnMoveMode;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Shows either the canvas properties object or the selected elements, switched by
        /// cvs_ElementSelection.
        /// </summary>
        private FilteredPropertyGrid prop;
        private System.Windows.Forms.ToolStrip toolRotate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton btnAlignTop;
        private System.Windows.Forms.ToolStripButton btnAlignBottom;
        private System.Windows.Forms.ToolStripButton btnAlignLeft;
        private System.Windows.Forms.ToolStripButton btnAlignRight;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton btnAlignHCenter;
        private System.Windows.Forms.ToolStripButton btnAlignVCenter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton btnRotate90;
        private System.Windows.Forms.ToolStripButton btnRotate270;
        private System.Windows.Forms.ToolStripButton btnExport;
        private System.Windows.Forms.ToolStripButton btnExportSelected;
        private System.Windows.Forms.ToolStripButton btnNoWrapText;
        private System.Windows.Forms.ToolStripButton btnNormalText;
        private System.Windows.Forms.ToolStripButton btnImage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripDropDownButton btnBarcode1D;
        private System.Windows.Forms.ToolStripMenuItem btnCode39;
        private System.Windows.Forms.ToolStripMenuItem btnCode39FullASCII;
        private System.Windows.Forms.ToolStripMenuItem btnCode128;
        private System.Windows.Forms.ToolStripMenuItem btnCode93;
        private System.Windows.Forms.ToolStripMenuItem btnCodabar;
        private System.Windows.Forms.ToolStripMenuItem btnEan13;
        private System.Windows.Forms.ToolStripMenuItem btnCode11;
        private System.Windows.Forms.ToolStripMenuItem btnCode25;
        private System.Windows.Forms.ToolStripDropDownButton btnBarcode2D;
        private System.Windows.Forms.ToolStripMenuItem btnQRCode;
        private System.Windows.Forms.ToolStripMenuItem btnDataMatrix;
        private System.Windows.Forms.ToolStripMenuItem btnPDF417;
        private System.Windows.Forms.ToolStripDropDownButton btnShape;
        private System.Windows.Forms.ToolStripMenuItem btnRectangle;
        private System.Windows.Forms.ToolStripMenuItem btnEclipse;
        private System.Windows.Forms.ToolStripMenuItem btnLine;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.ToolStripButton btnAlignLabelHCenter;
        private System.Windows.Forms.ToolStripButton btnAlignLabelVCenter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnHEqual;
        private System.Windows.Forms.ToolStripButton btnVEqual;
        private System.Windows.Forms.ToolStripButton btnRotate180;
        private System.Windows.Forms.ToolStripButton btnRotateLeft1;
        private System.Windows.Forms.ToolStripButton btnRotateRight1;
        /// <summary>
        /// Holds four fixed images, keyed folder_close, folder_open, storage and label, for the
        /// template tree.
        /// </summary>
        private System.Windows.Forms.ImageList iltTree;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TreeView treeLeft;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TreeView treeIcon;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Starts with the same four keys, and AddImageNode adds one image per icon entry, keyed by
        /// its display name.
        /// </summary>
        private System.Windows.Forms.ImageList iltImage;
        private System.Windows.Forms.ToolStripButton btnRotateLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage pageDesign;
        private System.Windows.Forms.TableLayoutPanel tlp;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The rulers get StartAxis and Zoom from cvs_CanvasChanged and CurrentValue from the
        /// canvas mouse handlers.
        /// </summary>
        private Ruler rulerV;
        private System.Windows.Forms.Panel panel2;
        private Ruler rulerH;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The field is public, so code outside the control can reach the canvas directly as well
        /// as through CavasObj.
        /// </summary>
        public Canvas cvs;
        private System.Windows.Forms.ToolStripButton tsbAbout;
        /// <summary>
        /// A hidden multiline box that tsbAbout_Click fills with the label XML.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripMenuItem btnEAN128;

	}
}
