using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LabelExpert;
using Stubs;
using Xunit;

namespace LabelExpert.Tests
{
    public class DesignerTests
    {
        static T Find<T>(Control parent, string name) where T : Control
        {
            // First throws InvalidOperationException when no control of type T has that name.
            return Host.AllControls(parent).OfType<T>().First(c => c.Name == name);
        }

        /// <summary>
        /// A double-click on a tree node, handed to the Designer's own handler.
        /// </summary>
        static void DoubleClick(Designer designer, string handler, TreeNode node)
        {
            // The sender is the node's tree view and the click count is 2, as a real double-click
            // would give.
            typeof(Designer).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(designer, new object[] { node.TreeView, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Pre-order: a node comes before its children, and its children come before the next
            // sibling.
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in Nodes(n.Nodes))
                    yield return c;
            }
        }

        [Fact]
        public void TheDesignAreaShowsTheLabelWhereTheCanvasHidesItsZoomButtons()
        {
            Designer designer = Host.Designer(out Form form);
            Canvas canvas = designer.CavasObj;
            // The wait and DoEvents give the form time to reach the screen, because CopyFromScreen
            // reads what is actually shown there rather than the control's own drawing.
            System.Threading.Thread.Sleep(500);
            Application.DoEvents();
            using (Bitmap screen = new Bitmap(100, 160))
            {
                using (Graphics g = Graphics.FromImage(screen))
                    g.CopyFromScreen(canvas.PointToScreen(Point.Empty), Point.Empty, screen.Size);
                // Index i stands for pixel (i % width, i / width), so i = 205 is x 5, y 2 in the
                // 100-wide capture; any pure black pixel fails the test.
                Assert.DoesNotContain(Enumerable.Range(0, screen.Width * screen.Height), i => screen.GetPixel(i % screen.Width, i / screen.Width).ToArgb() == Color.Black.ToArgb());
            }
            form.Close();
        }

        [Fact]
        public void NewLabelAsksSizeAndDpiUnlessTheHostHandlesIt()
        {
            Designer designer = Host.Designer(out Form form);
            // Host.Answer handles the forms opened while this using block runs; any form other
            // than FormNewLabel is answered No.
            using (Host.Answer(f =>
            {
                if (!(f is FormNewLabel))
                {
                    Host.Close(f, DialogResult.No); // the label has changed: not saved
                    return;
                }
                ((FormNewLabel)f).SetLabelSize(50, 30);
                // The dialog's only combo box chooses the resolution, which the asserts read back
                // as DPI 600.
                Host.AllControls(f).OfType<ComboBox>().Single().SelectedItem = "600";
                Host.Close(f, DialogResult.OK);
            }))
                Host.Click(designer, "btnNew");
            Assert.Equal(50, designer.CavasObj.CP.LabelWidth);
            Assert.Equal(30, designer.CavasObj.CP.LabelHeight);
            Assert.Equal(600, designer.CavasObj.CP.DPI);

            int asked = 0;
            // Once a NewLabel handler is attached, the click is expected to reach it exactly once.
            designer.NewLabel += () => asked++;
            Host.Click(designer, "btnNew");
            Assert.Equal(1, asked);
            form.Close();
        }

        [Fact]
        public void SaveOpenAndSaveAsGoToTheHostOrToElbFiles()
        {
            Designer designer = Host.Designer(out Form form);
            Host.Click(designer, "btnNormalText");
            string saved = null, savedAs = null;
            // Save and Save As hand the label XML to these handlers, and Save As returns a file
            // name; the XML carries the default text of the element that btnNormalText added.
            designer.SaveLabel += (string xml, ref bool untreated) => saved = xml;
            designer.SaveLabelAs += xml => { savedAs = xml; return "label.elb"; };
            Host.Click(designer, "btnSave");
            Host.Click(designer, "btnSaveAs");
            Assert.Contains("多行文本", saved);
            Assert.Equal(saved, savedAs);

            string file = Path.Combine(Host.TempFolder(), "a.elb");
            // Saving the one-element label to a file first lets OpenElbFile bring it back after
            // btnOpen has replaced it with the sample's product and code elements.
            Assert.True(designer.CavasObj.SaveElbFile(file));
            designer.OpenLabel += () => File.ReadAllText(Path.Combine(XLPath(), "templates", "sample.elb"));
            Host.Click(designer, "btnOpen");
            Assert.Equal(new[] { "product", "code" }, designer.CavasObj.AllElements.Select(e => e.Name).ToArray());
            Assert.True(designer.CavasObj.OpenElbFile(file));
            Assert.Equal("多行文本", designer.CavasObj.AllElements.Single().Text);
            form.Close();
        }

        static string XLPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        [Fact]
        public void EditingThroughTheGridClipboardUndoAndArranging()
        {
            Designer designer = Host.Designer(out Form form);
            Canvas canvas = designer.CavasObj;
            Host.Click(designer, "btnCode39");
            BaseElement code = canvas.SelectedElements.Single();
            FilteredPropertyGrid grid = Find<FilteredPropertyGrid>(designer, "prop");
            // FilteredPropertyGrid's SelectedObject gives back the element, while the base
            // PropertyGrid property holds a wrapper whose descriptors are the rows shown.
            Assert.Same(code, grid.SelectedObject);
            object wrapper = ((PropertyGrid)grid).SelectedObject;
            Assert.True(wrapper is ICustomTypeDescriptor, wrapper.GetType().FullName);
            PropertyDescriptorCollection shown = ((ICustomTypeDescriptor)wrapper).GetProperties();
            // Setting a value through the wrapper's descriptor, with the element as component,
            // writes straight to the element.
            shown["Text"].SetValue(code, "ABC");
            Assert.Equal("ABC", code.Text);
            Assert.IsType<PropertyGridRichText>(shown["Text"].GetEditor(typeof(System.Drawing.Design.UITypeEditor)));
            Assert.IsType<EnumTypeEditor>(shown["TextAlign"].GetEditor(typeof(System.Drawing.Design.UITypeEditor)));
            Assert.Equal(new[] { "居中对齐", "左对齐", "右对齐", "自定义" },
                UserCombox.ToListForBind(typeof(Barcode1DElement.numBarcodeTextAlignment)).Select(v => v.Value).ToArray());
            // After HiddenProperties changes, the element is assigned again before the test checks
            // that the Text row is gone.
            grid.HiddenProperties = new[] { "Text" };
            grid.SelectedObject = code;
            Assert.Null(((ICustomTypeDescriptor)((PropertyGrid)grid).SelectedObject).GetProperties()["Text"]);

            Host.Click(designer, "btnCopy");
            Host.Click(designer, "btnPaste");
            Assert.Equal(2, canvas.AllElements.Count);
            BaseElement pasted = canvas.AllElements[1];
            Assert.Equal("ABC", pasted.Text);
            // The pasted copy sits 2 to the right of the original, compared to three decimals.
            Assert.Equal(code.Location.X + 2, pasted.Location.X, 3);
            Host.Click(designer, "btnCut");
            Assert.Single(canvas.AllElements);
            // Undo takes back the cut, and Redo cuts again.
            Host.Click(designer, "btnUndo");
            Assert.Equal(2, canvas.AllElements.Count);
            Host.Click(designer, "btnRedo");
            Assert.Single(canvas.AllElements);

            Host.Click(designer, "btnNormalText");
            Host.Click(designer, "btnRotate90");
            Assert.Equal(90, canvas.SelectedElements.Single().Rotation);
            // AllElements runs from back to front, so sending the new text element to the back
            // puts it at index 0.
            Host.Click(designer, "btnToBack");
            Assert.Equal("多行文本", canvas.AllElements[0].Text);
            canvas.SelectAll();
            Host.Click(designer, "btnAlignLeft");
            Assert.Equal(canvas.AllElements[0].Location.X, canvas.AllElements[1].Location.X);
            float zoom = canvas.Zoom;
            Host.Click(designer, "btnZoomOut");
            // The button named btnZoomOut is expected to multiply Zoom by 1.25.
            Assert.Equal(zoom * 1.25f, canvas.Zoom, 3);
            form.Close();
        }

        /// <summary>
        /// The other label program's clipboard record of a box at 400, 400 thousandths of an
        /// inch, 800 wide and 400 high, followed by a kind that has no element here.
        /// </summary>
        [Fact]
        public void AnotherProgramsPastedBoxIsAddedOnceAndAnUnknownKindEndsThePaste()
        {
            Designer designer = Host.Designer(out Form form);
            MemoryStream data = new MemoryStream();
            BinaryWriter w = new BinaryWriter(data);
            w.Write(new byte[] { 0x1a, 0x5b, 0x59, 0x01, 0, 0, 0, 0, 0, 0, 0 });
            w.Write((short)7);
            w.Write(Encoding.ASCII.GetBytes("BoxData"));
            w.Write(400);
            w.Write(400);
            w.Write(new byte[55]);
            w.Write(400);
            w.Write(800);
            w.Write((byte)12);
            w.Write(new byte[19]);
            w.Write((byte)5); // another element follows
            w.Write(new byte[6]);
            w.Write(new byte[] { 0xff, 0xff, 0x01, 0x00 });
            w.Write((short)11);
            w.Write(Encoding.ASCII.GetBytes("BcEAN13Data"));
            w.Write(new byte[100]);
            data.Position = 0;
            // The record is put on the clipboard under the other program's format name, for
            // btnPaste to read.
            Clipboard.SetData("Bar Tender Format", data);
            Host.Click(designer, "btnPaste");
            BaseElement box = designer.CavasObj.AllElements.Single();
            Assert.IsType<RectangleElement>(box);
            // 800 thousandths of an inch is 0.8 in, and 0.8 × 25.4 gives 20.32 mm; Single also
            // shows that the unknown record added nothing.
            Assert.Equal(20.32f, box.Size.Width, 2);
            form.Close();
        }

        [Fact]
        public void TheRuleEditorChangesAPartOfTheElementsRule()
        {
            Designer designer = Host.Designer(out Form form);
            Host.Click(designer, "btnNormalText");
            BaseElement be = designer.CavasObj.SelectedElements.Single();
            // Per is set to 3 before editing, so the test can check later that the dialog keeps a
            // value it is not given here.
            be.allSequences[0].Per = 3;
            // The SNRule row is found by walking every grid item under the root.
            GridItem rule = GridItems(Root(designer)).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == "SNRule");
            var editor = (System.Drawing.Design.UITypeEditor)rule.PropertyDescriptor.GetEditor(typeof(System.Drawing.Design.UITypeEditor));

            List<string> seen = new List<string>();
            // EditValue below is given the GridItem cast to ITypeDescriptorContext; the handler
            // records each form's type name, in order, so the dialog sequence can be checked
            // afterwards.
            using (Host.Answer(f =>
            {
                seen.Add(f.GetType().Name);
                if (f is FormRule)
                {
                    ListBox parts = Host.AllControls(f).OfType<ListBox>().Single();
                    // The clicks are queued with BeginInvoke, so they run after this handler
                    // returns, once the dialog is up and its message loop is running.
                    f.BeginInvoke(new System.Action(() =>
                    {
                        parts.SelectedIndex = 0;
                        Host.AllControls(f).OfType<Button>().First(b => b.Text == "修改").PerformClick();
                    }));
                }
                else if (f is FormRulerDetail)
                {
                    f.BeginInvoke(new System.Action(() =>
                    {
                        // An interval that is not a number is refused with a message.
                        Find<TextBox>(f, "txtQty").Text = "x";
                        // Pressing OK with "x" brings up MessageBoxForm, which falls to the last
                        // branch below and is closed, so it appears third in the seen list.
                        Find<Button>(f, "btnOK").PerformClick();
                        Find<TextBox>(f, "txtQty").Text = "1";
                        Find<TextBox>(f, "txtInitValue").Text = "LOT42";
                        Find<TextBox>(f, "txtSequenceDescription").Text = "A&B<C>";
                        Find<Button>(f, "btnOK").PerformClick();
                        Form ruleForm = Application.OpenForms.OfType<FormRule>().Single();
                        // FormRule is closed from another queued call, so the detail dialog's OK
                        // has finished before the rule dialog returns.
                        ruleForm.BeginInvoke(new System.Action(() => Host.Close(ruleForm, DialogResult.OK)));
                    }));
                }
                else
                    Host.Close(f, DialogResult.OK);
            }))
                editor.EditValue((ITypeDescriptorContext)rule, null, be.SNRule);
            Assert.Equal("FormRule,FormRulerDetail,MessageBoxForm", string.Join(",", seen));
            Assert.Equal("LOT42", be.Text);
            // The new initial value becomes both the element's text and an init_value element in
            // the rule XML.
            Assert.Contains("<init_value>LOT42</init_value>", be.SNRule);
            // The part keeps what the dialog didn't change, and its text reads back as typed.
            Assert.Equal(3, be.allSequences[0].Per);
            // The & < > characters, which XML must escape, are expected to read back exactly as
            // typed.
            Assert.Equal("A&B<C>", be.allSequences[0].SequenceDescription);
            form.Close();
        }

        static GridItem Root(Designer designer)
        {
            GridItem root = Find<FilteredPropertyGrid>(designer, "prop").SelectedGridItem;
            // Climbs from the selected row to the grid's root, so that GridItems can walk every
            // row.
            while (root.Parent != null)
                root = root.Parent;
            return root;
        }

        [Fact]
        public void AnImageElementShowsItsPictureRowInTheGrid()
        {
            Designer designer = Host.Designer(out Form form);
            Host.Click(designer, "btnImage");
            Assert.Contains(GridItems(Root(designer)), i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == "DisplayImage");
            form.Close();
        }

        static IEnumerable<GridItem> GridItems(GridItem parent)
        {
            foreach (GridItem item in parent.GridItems)
            {
                yield return item;
                foreach (GridItem child in GridItems(item))
                    yield return child;
            }
        }

        [Fact]
        public void PrintSetupPrintsToThePrinterOrAsSatoCommands()
        {
            Designer designer = Host.Designer(out Form form);
            Canvas canvas = designer.CavasObj;
            Host.Click(designer, "btnNoWrapText");
            Host.Click(designer, "btnRectangle");
            Host.Click(designer, "btnLine");
            Host.Click(designer, "btnImage");
            ((ImageElement)canvas.SelectedElements.Single()).DisplayImage = new Bitmap(20, 20);
            Host.Click(designer, "btnCode128");

            DateTime start = DateTime.UtcNow;
            using (Host.Answer(f =>
            {
                // The print dialog's only NumericUpDown is set to 2, and two non-empty pages are
                // then expected in the PDF.
                Host.AllControls(f).OfType<NumericUpDown>().Single().Value = 2;
                Host.Close(f, DialogResult.OK);
            }))
                Host.Click(designer, "btnPrint");
            string[] pages = Host.PdfText(Host.WaitForPdfs(start, 1).Last()).Split('\f').Where(p => p.Trim().Length > 0).ToArray();
            Assert.Equal(2, pages.Length);
            // The page text comes from the no-wrap text element added first.
            Assert.Contains("单行文本", pages[0]);

            string jobs = Host.TempFolder();
            int port = Host.FreePort();
            canvas.PrinterHost = "127.0.0.1";
            canvas.PrinterPort = port;
            using (SatoPrinter.Start(port, jobs))
            {
                using (Host.Answer(f =>
                {
                    ((FormPrintSetup)f).useCommand.Checked = true;
                    Host.Close(f, DialogResult.OK);
                }))
                    Host.Click(designer, "btnPrint");
                for (int i = 0; i < 50 && Directory.GetFiles(jobs).Length == 0; i++)
                    System.Threading.Thread.Sleep(100);
            }
            byte[] job = File.ReadAllBytes(Directory.GetFiles(jobs).Single());
            // ASCII decoding keeps one char per byte, so an index found in text also indexes job.
            string text = Encoding.ASCII.GetString(job);
            Assert.StartsWith("\u001bA\u001bA1", text);
            Assert.EndsWith("\u001bQ1\u001bZ", text);
            // Five graphic blocks are expected, one for each of the five elements added above.
            Assert.Equal(5, CountOf(text, "\u001bGB"));
            foreach (BaseElement be in canvas.AllElements)
            {
                // Each element's vertical and horizontal position in dots is mm × DPI / 25.4,
                // truncated and padded to four digits; 2 mm at 300 dpi is 23.6, giving "0023".
                string at = "\u001bV" + ((int)(be.Location.Y * canvas.CP.DPI / 25.4)).ToString("D4") + "\u001bH" + ((int)(be.Location.X * canvas.CP.DPI / 25.4)).ToString("D4");
                Assert.Contains(at, text);
            }
            int gb = text.IndexOf("\u001bGB");
            // Eight characters after the first ESC GB the payload starts with "BM", the bitmap
            // file signature.
            Assert.Equal("BM", text.Substring(gb + 8, 2));
            // The single-line text's bitmap is as high as the text designed at the label's resolution.
            float designed = canvas.AllElements[0].Size.Height * canvas.CP.DPI / 25.4f;
            // In a bitmap file the height is the 32-bit value 22 bytes after "BM"; an element 8 mm
            // high at 300 dpi is designed as 94.5 dots, so heights from about 80.3 to 108.7 pass.
            Assert.InRange(BitConverter.ToInt32(job, gb + 8 + 22), designed * 0.85f, designed * 1.15f);
            form.Close();
        }

        static int CountOf(string text, string part)
        {
            int n = 0;
            // Each search restarts one character past the last hit, so overlapping matches count:
            // "aa" occurs twice in "aaa".
            for (int at = text.IndexOf(part); at >= 0; at = text.IndexOf(part, at + 1))
                n++;
            return n;
        }

        [Fact]
        public void TemplateAndIconTreesOpenLabelsAndInsertIcons()
        {
            string labels = Host.TempFolder();
            File.Copy(Path.Combine(XLPath(), "templates", "sample.elb"), Path.Combine(labels, "sample.elb"));
            Designer designer = Host.Designer(out Form form);
            designer.LoadLeftData();
            TreeView templates = Find<TreeView>(designer, "treeLeft");
            // File nodes are named with a file_ prefix, and two are expected after LoadLeftData.
            TreeNode[] files = Nodes(templates.Nodes).Where(n => n.Name.StartsWith("file_")).ToArray();
            Assert.Equal(2, files.Length);

            List<string> asked = new List<string>();
            // Opening the first file brings up one question, answered No, before the sample
            // replaces the label.
            using (Host.Answer(f => { asked.Add(f.GetType().Name); Host.Close(f, DialogResult.No); }))
                DoubleClick(designer, "treeLeft_NodeMouseDoubleClick", files[0]);
            Assert.Single(asked);
            Assert.Equal(new[] { "product", "code" }, designer.CavasObj.AllElements.Select(e => e.Name).ToArray());

            designer.CavasObj.NewLabel(80, 40, 300);
            using (LabelWebApp.Start(8090, labels))
                DoubleClick(designer, "treeLeft_NodeMouseDoubleClick", files[1]);
            Assert.Equal("示例产品", designer.CavasObj.AllElements[0].Text);

            TreeView icons = Find<TreeView>(designer, "treeIcon");
            // Double-clicking the icon tree's one file node adds an ImageElement, last in
            // AllElements, that holds a picture.
            DoubleClick(designer, "treeIcon_NodeMouseDoubleClick", Nodes(icons.Nodes).Single(n => n.Name.StartsWith("file_")));
            Assert.NotNull(((ImageElement)designer.CavasObj.AllElements.Last()).DisplayImage);
            form.Close();
        }

        /// <summary>
        /// The rows of the picture that hold ink.
        /// </summary>
        static int InkHeight(string picture)
        {
            using (Bitmap image = new Bitmap(picture))
            {
                // Keeps the rows that have any pixel darker than half brightness; the height is
                // the last row minus the first plus one, so ink on rows 10 to 29 gives 20. With no
                // ink at all, Last throws.
                int[] rows = Enumerable.Range(0, image.Height).Where(y => Enumerable.Range(0, image.Width).Any(x => image.GetPixel(x, y).GetBrightness() < 0.5f)).ToArray();
                return rows.Last() - rows.First() + 1;
            }
        }

        [Fact]
        public void ExportedTextHasItsSizeAtTheLabelsResolution()
        {
            Designer designer = Host.Designer(out Form form);
            Dictionary<int, int> heights = new Dictionary<int, int>();
            foreach (int dpi in new[] { 96, 300 })
            {
                // Each pass starts a 60 by 20 label at the given resolution, adds one no-wrap text
                // element and exports it.
                designer.CavasObj.NewLabel(60, 20, dpi);
                Host.Click(designer, "btnNoWrapText");
                string bmp = Path.Combine(Host.TempFolder(), "label.bmp");
                designer.CavasObj.ExportToImage(bmp);
                heights[dpi] = InkHeight(bmp);
            }
            // At 96 dpi a point is drawn at its size by both GDI+ and libgdiplus.
            float designed = heights[96] * 300f / 96;
            // The 300 dpi height must come within 15% of the 96 dpi height scaled by 300/96: 16
            // rows at 96 dpi means about 50 rows are expected.
            Assert.InRange(heights[300], designed * 0.85f, designed * 1.15f);
            form.Close();
        }

        [Fact]
        public void ExportAndAboutShowTheLabel()
        {
            Designer designer = Host.Designer(out Form form);
            Host.Click(designer, "btnCode39");
            string png = Path.Combine(Host.TempFolder(), "label.png");
            designer.CavasObj.ExportToImage(png);
            using (Bitmap image = new Bitmap(png))
            {
                // The export is one pixel wider than 80 mm in truncated dots: at 300 dpi, 80 × 300
                // / 25.4 is 944.9, so the image is 945 pixels wide.
                Assert.Equal((int)(80 * designer.CavasObj.CP.DPI / 25.4) + 1, image.Width);
                // The row an eighth of the way down must hold at least one pixel that is not fully
                // transparent.
                Assert.Contains(Enumerable.Range(0, image.Width), x => image.GetPixel(x, image.Height / 8).A > 0);
            }
            Host.Click(designer, "tsbAbout");
            TextBox about = Find<TextBox>(designer, "textBox1");
            Assert.True(about.Visible);
            // About shows textBox1 holding exactly the canvas XML.
            Assert.Equal(designer.CavasObj.GetXML(), about.Text);
            form.Close();
        }
    }
}
