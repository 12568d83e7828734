using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LabelExpert;
using Xunit;
using ZXing;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LabelExpert.Tests
{
    /// <summary>
    /// Hosts the controls in a shown window, as a host program does, and drives them through
    /// their own toolbar items.
    /// </summary>
    static class Host
    {
        public static Form Show(Control control)
        {
            Form form = new Form { Width = 1100, Height = 750 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static Designer Designer(out Form form)
        {
            Designer designer = new Designer();
            form = Show(designer);
            return designer;
        }

        public static Canvas Canvas(out Form form)
        {
            Canvas canvas = new Canvas();
            form = Show(canvas);
            canvas.NewLabel(80, 40, 300);
            return canvas;
        }

        /// <summary>
        /// Clicks the Designer's toolbar item of that name, also inside its drop-downs.
        /// </summary>
        public static void Click(Control control, string itemName)
        {
            ToolStripItem item = AllControls(control).OfType<ToolStrip>().SelectMany(s => Items(s.Items)).First(i => i.Name == itemName);
            item.PerformClick();
            Application.DoEvents();
        }

        static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                    foreach (ToolStripItem child in Items(dropDown.DropDownItems))
                        yield return child;
            }
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in AllControls(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Decodes the only selected element, exported as a picture, with white around it.
        /// </summary>
        public static string DecodeSelected(Canvas canvas)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
            canvas.ExportSelectedElementsToImage(file);
            using (Bitmap symbol = new Bitmap(file))
            using (Bitmap padded = new Bitmap(symbol.Width + 80, symbol.Height + 80))
            {
                using (Graphics g = Graphics.FromImage(padded))
                {
                    g.Clear(Color.White);
                    g.DrawImage(symbol, 40, 40, symbol.Width, symbol.Height);
                }
                BarcodeReader reader = new BarcodeReader();
                reader.Options.TryHarder = true;
                Result result = reader.Decode(padded);
                return result == null ? null : result.Text;
            }
        }

        /// <summary>
        /// Answers each modal dialog that opens while the returned timer runs, as a user would:
        /// answer gets the dialog and closes it. Dispose the timer to stop.
        /// </summary>
        public static System.Windows.Forms.Timer Answer(Action<Form> answer)
        {
            HashSet<Form> seen = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.IsDisposed && f.Modal && f.Visible && seen.Add(f))
                        answer(f);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Closes every message box that opens and keeps the dialogs' type names.
        /// </summary>
        public static System.Windows.Forms.Timer CloseMessages(List<string> shown)
        {
            return Answer(f => { shown.Add(f.GetType().Name); Close(f, DialogResult.OK); });
        }

        /// <summary>
        /// Ends a modal dialog with that result; the posted call wakes its message loop.
        /// </summary>
        public static void Close(Form dialog, DialogResult result)
        {
            Button accept = dialog.AcceptButton as Button;
            if (accept != null && accept.DialogResult == result)
                accept.PerformClick();
            dialog.DialogResult = result;
            dialog.BeginInvoke(new System.Action(() => { }));
        }

        public static int FreePort()
        {
            System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string PdfFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"); }
        }

        /// <summary>
        /// The PDFs that the CUPS PDF printer writes after the given moment, once it has written
        /// count of them.
        /// </summary>
        public static List<string> WaitForPdfs(DateTime after, int count)
        {
            for (int i = 0; i < 120; i++)
            {
                List<string> pdfs = Directory.Exists(PdfFolder)
                    ? Directory.GetFiles(PdfFolder, "*.pdf").Where(f => File.GetLastWriteTimeUtc(f) >= after).OrderBy(f => File.GetLastWriteTimeUtc(f)).ToList()
                    : new List<string>();
                if (pdfs.Count >= count)
                {
                    Thread.Sleep(500);
                    return pdfs;
                }
                Thread.Sleep(500);
            }
            throw new TimeoutException("no PDF from the CUPS PDF printer");
        }

        /// <summary>
        /// The first page rendered at 72 dpi (one pixel a point).
        /// </summary>
        public static Bitmap PdfPage(string pdf)
        {
            string prefix = Path.Combine(TempFolder(), "page");
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftoppm", "-r 72 -f 1 -l 1 -png \"" + pdf + "\" \"" + prefix + "\"") { UseShellExecute = false }).WaitForExit();
            return new Bitmap(Directory.GetFiles(Path.GetDirectoryName(prefix), "page*.png").Single());
        }

        public static string PdfText(string pdf, string options = "")
        {
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", options + " \"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }
    }
}
