/*
 * Exercises a Canvas that Host.Canvas places on a form, calling its scripting, data-table
 * printing, serial-number, undo, mouse, zoom and alignment members directly. Text builds and adds
 * a text element measured in millimetres, and XLTable builds the delimited tables that
 * PrintOutDataTable and PreviewByDataTable read. Prints go to the printer named "PDF". The tests
 * read the result back through Host's PDF text, word boxes and page images, handing
 * Host.WaitForPdfs the time taken just before each print. Each test ends by closing its form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LabelExpert;
using Xunit;

namespace LabelExpert.Tests
{
    public class CanvasTests
    {
        /// <summary>
        /// Builds an element 8 high at top 2 with the given left and width and adds it to the
        /// canvas, so later asserts can use its generated Name and its first sequence.
        /// </summary>
        static NormalTextElement Text(Canvas canvas, string text, float left, float width)
        {
            NormalTextElement te = new NormalTextElement();
            te.Size = new SizeF(width, 8);
            te.Location = new PointF(left, 2);
            te.Text = text;
            canvas.AddElement(te);
            return te;
        }

        /// <summary>
        /// XLDataTable's text form: 51 definition records (record 5 holds the names, the numeric
        /// ones 0), the segment separator, then the rows.
        /// </summary>
        static string XLTable(string[] names, params string[][] rows)
        {
            // Records at these indexes get "0" for every name, record 5 gets the names themselves
            // and every other record gets empty strings; for names { "a", "b" } record 0 is "0",
            // F, "0" and record 1 is just F.
            int[] numeric = { 0, 12, 13, 14, 15, 16, 17, 18, 19, 25, 31, 33 };
            string F = "\u0003", R = "\u0002";
            string[] records = Enumerable.Range(0, 51).Select(r => string.Join(F, names.Select(n => r == 5 ? n : numeric.Contains(r) ? "0" : ""))).ToArray();
            return string.Join(R, records) + "\u0001" + string.Join(R, rows.Select(row => string.Join(F, row)));
        }

        [Fact]
        public void ScriptReadsAndSetsVariablesSharedValuesAndPrinters()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement a = Text(canvas, "AAA", 2, 30);
            NormalTextElement b = Text(canvas, "BBB", 40, 30);

            // The names list holds each element's Name followed by "|", joined by commas in the
            // order the elements were added.
            Assert.Equal(a.Name + "|," + b.Name + "|", canvas.GetVarName());
            Assert.True(canvas.IsElementName(a.Name));
            Assert.False(canvas.IsElementName("nothing"));
            Assert.True(canvas.SetVarValue(a.Name, "XYZ"));
            Assert.Equal("XYZ", canvas.GetVarValue(a.Name));
            Assert.True(canvas.ParseVarValue(a.Name, "ABC"));
            Assert.Equal(a.Name + "\u00020\u0001" + b.Name + "\u00020", canvas.getAllElementString());

            // The name of b's first sequence is the key of its shared value; the asserts below
            // show that setting the share also changes b's text.
            string share = b.allSequences[0].SequenceName;
            Assert.True(canvas.IsSequenceName(share));
            Assert.Equal("BBB", canvas.GetShareValue(share));
            Assert.True(canvas.SetShareValue(share, "CCC"));
            Assert.Equal("CCC", canvas.GetShareValue(share));
            Assert.Equal("CCC", canvas.GetVarValue(b.Name));
            // ParseShareValue returns true for DDD, yet the sequence string read later still holds
            // CCC, so the test expects it to leave the stored value as it was.
            Assert.True(canvas.ParseShareValue(share, "DDD"));
            // Selecting by share name leaves only b, the element owning that sequence, selected.
            Assert.True(canvas.SelectShareVar(share));
            Assert.Equal(new[] { b }, canvas.SelectedElements.ToArray());
            Assert.Contains(b.Name + "\u0002" + share + "\u0002CCC\u0002", canvas.getAllSequenceString());

            // These read the machine: the printer list must include the "PDF" printer the print
            // tests use, and the MAC must be six upper-case hex pairs joined by colons.
            Assert.Contains("PDF;", canvas.GetLocalPrinterNameList());
            Assert.Matches("^[0-9A-F]{2}(:[0-9A-F]{2}){5}$", canvas.GetLocalMac());
            Assert.Equal("20150717", canvas.GetVersion());
            form.Close();
        }

        [Fact]
        public void PrintOutDataTablePrintsEachRowWithItsOwnValuesAndRaisesTheEvents()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement a = Text(canvas, "TEMPLATE", 2, 60);
            canvas.SetPrinterName("PDF");
            List<string> pages = new List<string>();
            bool completed = false;
            // Each PagePrinted call records the page index and the id string; a row's task_data_id
            // is expected there, followed by a comma.
            canvas.PagePrinted += (page, ids, demo) => pages.Add(page + ":" + ids);
            canvas.PrintCompleted += demo => completed = true;

            // fields ties pe_sequence 1 to element a, and data gives two rows whose td_f1 values
            // the asserts expect printed on that element in place of TEMPLATE.
            string fields = XLTable(new[] { "pe_sequence", "le_name" }, new[] { "1", a.Name });
            string data = XLTable(new[] { "task_data_id", "td_f1" }, new[] { "11", "ROWONE" }, new[] { "12", "ROWTWO" });
            DateTime start = DateTime.UtcNow;
            canvas.PrintOutDataTable(1, 1, 0, 0, 80, 40, fields, data, false, 1);

            Assert.Equal(new[] { "0:11,", "1:12," }, pages.ToArray());
            Assert.True(completed);
            string pdf = Host.WaitForPdfs(start, 1).Last();
            // The PDF text separates pages with form feeds, so printed[0] and printed[1] are the
            // pages of the two rows.
            string[] printed = Host.PdfText(pdf).Split('\f');
            Assert.Contains("ROWONE", printed[0]);
            Assert.DoesNotContain("TEMPLATE", printed[0]);
            Assert.Contains("ROWTWO", printed[1]);
            // The second page is printed at the same size as the first.
            string boxes = Host.PdfText(pdf, "-bbox");
            // The heights must agree within 5%: if ROWONE's box were 10.0 high, ROWTWO's would
            // have to lie between 9.5 and 10.5.
            Assert.InRange(WordHeight(boxes, "ROWTWO"), WordHeight(boxes, "ROWONE") * 0.95, WordHeight(boxes, "ROWONE") * 1.05);
            form.Close();
        }

        static double WordHeight(string boxes, string word)
        {
            // Matches the box whose yMin and yMax attributes precede the word itself and returns
            // yMax minus yMin, parsed with the invariant culture so a comma-decimal machine reads
            // them the same; yMin 10.5 and yMax 18.25 give 7.75. If the word is absent, the empty
            // group makes double.Parse throw.
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(boxes, "yMin=\"([0-9.]+)\"[^>]*yMax=\"([0-9.]+)\">" + word + "<");
            return double.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) - double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        static int LeftmostInk(Bitmap page)
        {
            // Scans column by column from the left, each column from top to bottom, and returns
            // the first x that holds a pixel darker than half brightness, or -1 for a page with no
            // ink.
            for (int x = 0; x < page.Width; x++)
                for (int y = 0; y < page.Height; y++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        return x;
            return -1;
        }

        [Fact]
        public void MarginsMoveThePrintAndStopPrintEndsTheJob()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement a = Text(canvas, "TEMPLATE", 2, 60);
            a.BorderLine = true;
            canvas.SetPrinterName("PDF");
            string fields = XLTable(new[] { "pe_sequence", "le_name" }, new[] { "1", a.Name });
            string data = XLTable(new[] { "task_data_id", "td_f1" }, new[] { "11", "ROWONE" }, new[] { "12", "ROWTWO" });
            int pages = 0;
            // Stopping inside the page handler ends each job after its first row, so the two print
            // calls raise two pages in all and the moved PDF holds one non-empty page.
            canvas.PagePrinted += (page, ids, demo) => { pages++; canvas.StopPrint(); };

            DateTime start = DateTime.UtcNow;
            canvas.PrintOutDataTable(1, 1, 0, 0, 80, 40, fields, data, false, 1);
            string plain = Host.WaitForPdfs(start, 1).Last();
            start = DateTime.UtcNow;
            // Only the third argument changes, from 0 to 10, and the shift measured below takes it
            // as a 10 mm margin.
            canvas.PrintOutDataTable(1, 1, 10, 0, 80, 40, fields, data, false, 1);
            string moved = Host.WaitForPdfs(start, 1).Last();

            Assert.Equal(2, pages);
            Assert.Single(Host.PdfText(moved).Split('\f').Where(p => p.Trim().Length > 0));
            int shift;
            using (Bitmap p0 = Host.PdfPage(plain))
            using (Bitmap p1 = Host.PdfPage(moved))
                shift = LeftmostInk(p1) - LeftmostInk(p0);
            // Both pages are rendered the same way, so subtracting their leftmost ink cancels the
            // element's own 2 mm offset and leaves only the margin.
            Assert.InRange(shift, 26, 31); // 10 mm at 72 dpi is 28 points

            // With its single row, the preview writes PREVIEWED into element a itself, which the
            // next assert reads back.
            canvas.PreviewByDataTable(1, 1, 0, 0, 80, 40, fields, XLTable(new[] { "task_data_id", "td_f1" }, new[] { "13", "PREVIEWED" }), true);
            Assert.Equal("PREVIEWED", a.Text);
            // The preview is drawn on the screen: 2 mm from the left is 7.6 pixels there.
            Assert.InRange(a.PixelPath.GetBounds().X, 7, 8);
            form.Close();
        }

        [Fact]
        public void PrintByXDataTableSetsEachRowExactlyOrThroughSharedValues()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement a = Text(canvas, "TEMPLATE", 2, 60);
            NormalTextElement b = Text(canvas, "SHARED", 2, 60);
            // b is moved down to 20 so that its text does not lie over a's.
            b.Location = new PointF(2, 20);
            string share = b.allSequences[0].SequenceName;
            canvas.SetPrinterName("PDF");
            Func<string, string> field = n => "name\u0003" + n + "\u0002columnType\u0003string\u0002dataType\u0003varchar";
            Func<string[], string> fields = names => string.Join("\u0001", names.Select(field));
            DateTime start = DateTime.UtcNow;
            // In the data row DataRW_Flag takes E or S, x and y stay empty and the fourth column
            // holds the value; with E that column is named after element a, with S after b's share
            // name.
            Assert.Equal("OK=OK", canvas.PrintByXDataTable(fields(new[] { "DataRW_Flag", "x", "y", a.Name }), "E\u0002\u0002\u0002EXACTVALUE"));
            Assert.Equal("OK=OK", canvas.PrintByXDataTable(fields(new[] { "DataRW_Flag", "x", "y", share }), "S\u0002\u0002\u0002SHAREVALUE"));

            List<string> pdfs = Host.WaitForPdfs(start, 2);
            Assert.Contains("EXACTVALUE", Host.PdfText(pdfs[0]));
            Assert.Contains("SHAREVALUE", Host.PdfText(pdfs[1]));
            form.Close();
        }

        [Fact]
        public void PrintOutWithAPrinterNameStepsTheSerialNumberAfterEachLabel()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement a = Text(canvas, "1", 2, 30);
            SequenceRuler rule = new SequenceRuler();
            // The asserts read back the start value 0098 stepping by one: two prints must show
            // 0098 and 0099, and the element's text has then moved on to 0100.
            rule.AddSequence(new Sequence(a, "0098", Sequence.DataSourceType.Sequence, "0123456789", true, 1, 1, false, "9999", "0001", "", false, 1, "day", "", ""));
            a.SetSNRuler(rule.ToString());
            canvas.SetPrinterName("PDF");
            DateTime start = DateTime.UtcNow;
            // Both print calls go to the PDF printer set above, and each is expected to advance
            // the number once it has printed.
            canvas.PrintOut();
            canvas.PrintOutWithDefaultPrinter();
            List<string> pdfs = Host.WaitForPdfs(start, 2);
            Assert.Contains("0098", Host.PdfText(pdfs[0]));
            Assert.Contains("0099", Host.PdfText(pdfs[1]));
            Assert.Equal("0100", a.Text);
            form.Close();
        }

        [Fact]
        public void TheSampleLabelPrintsItsTextAndTheBarcodeDigits()
        {
            Canvas canvas = Host.Canvas(out Form form);
            // The sample template is read from the templates folder beside the test binaries; its
            // product text and its barcode digits must both come out as PDF text.
            canvas.OpenXML(System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", "sample.elb")));
            canvas.SetPrinterName("PDF");
            DateTime start = DateTime.UtcNow;
            canvas.PrintOutWithDefaultPrinter();
            string printed = Host.PdfText(Host.WaitForPdfs(start, 1).Last());
            Assert.Contains("示例产品", printed);
            Assert.Contains("A12345", printed);
            form.Close();
        }

        [Fact]
        public void UndoAndRedoGiveBackTheEarlierAndLaterLabel()
        {
            Canvas canvas = Host.Canvas(out Form form);
            Text(canvas, "ONE", 2, 30);
            Text(canvas, "TWO", 40, 30);
            Assert.True(canvas.CanUndo);
            // Undo takes back the last element added, and the Container check shows that the
            // element left behind still belongs to this canvas.
            canvas.Undo();
            Assert.Equal(new[] { "ONE" }, canvas.AllElements.Select(e => e.Text).ToArray());
            Assert.Same(canvas, canvas.AllElements[0].Container);
            Assert.True(canvas.CanRedo);
            canvas.Redo();
            Assert.Equal(new[] { "ONE", "TWO" }, canvas.AllElements.Select(e => e.Text).ToArray());
            Assert.False(canvas.CanRedo);

            // A new label starts a new history: nothing of the last label comes back.
            canvas.NewLabel(50, 30, 300);
            Text(canvas, "NEW", 2, 30);
            // Even with NEW added after NewLabel, nothing is expected to be undoable.
            Assert.False(canvas.CanUndo);
            form.Close();
        }

        static void Mouse(Canvas canvas, string handler, PointF at)
        {
            // The cursor is moved to the same point on screen that the event carries, then the
            // private handler is invoked by reflection with the canvas as sender. Point.Round and
            // the (int) casts can differ by one: 12.6 puts the cursor at 13 but the event at 12.
            Cursor.Position = canvas.PointToScreen(Point.Round(at));
            typeof(Canvas).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(canvas, new object[] { canvas, new MouseEventArgs(MouseButtons.Left, 1, (int)at.X, (int)at.Y, 0) });
        }

        [Fact]
        public void AFrameDrawnByMouseSelectsTheElementsItTouches()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement a = Text(canvas, "A", 2, 10);
            NormalTextElement b = Text(canvas, "B", 20, 10);
            Text(canvas, "C", 50, 10);
            // Pending messages are processed before PixelPath is read.
            Application.DoEvents();
            RectangleF from = a.PixelPath.GetBounds(), to = b.PixelPath.GetBounds();
            // PixelPath bounds are scaled by Zoom to get control coordinates. The frame runs from
            // 5 above and to the left of a, to 5 short of b's right edge and 5 below it, so it
            // covers b only in part, while C at 50 mm lies outside.
            Mouse(canvas, "Canvas_MouseDown", new PointF((from.Left - 5) * canvas.Zoom, (from.Top - 5) * canvas.Zoom));
            Mouse(canvas, "Canvas_MouseUp", new PointF((to.Right - 5) * canvas.Zoom, (to.Bottom + 5) * canvas.Zoom));
            Assert.Equal(new[] { a, b }, canvas.SelectedElements.ToArray());
            form.Close();
        }

        [Fact]
        public void AZoomReportsTheOffsetItCentresTheLabelAt()
        {
            Canvas canvas = Host.Canvas(out Form form);
            Point reported = Point.Empty;
            canvas.CanvasChanged += (s, e) => reported = e.Offset;
            canvas.Zoom = canvas.Zoom * 1.25f;
            // After zooming by 1.25 the reported offset must equal the canvas's private m_offset,
            // read by reflection.
            Assert.Equal(typeof(Canvas).GetField("m_offset", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(canvas), reported);
            form.Close();
        }

        [Fact]
        public void CentringAlignsOnTheWidestSelectedElement()
        {
            Canvas canvas = Host.Canvas(out Form form);
            NormalTextElement a = Text(canvas, "A", 0, 10);
            NormalTextElement b = Text(canvas, "B", 10, 30);
            NormalTextElement c = Text(canvas, "C", 50, 20);
            canvas.SelectAll();
            canvas.AlignHCenter();
            // a spans 0 to 10, b 10 to 40 and c 50 to 70; b is the widest, with centre 25, so
            // every centre is expected to land on 25.
            Assert.Equal(new[] { 25f, 25f, 25f }, new[] { a, b, c }.Select(e => e.Location.X + e.Size.Width / 2).ToArray());
            form.Close();
        }
    }
}
