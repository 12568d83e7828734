/*
 * Drives the online print control and its HTTP helper against a local label web application that
 * keeps its label files and its prints.log in a temporary folder. xUnit makes a new instance for
 * each test, so each test gets its own folder, free port and server; the constructor saves a
 * two-field label named L1 there and Dispose stops the server. Tests read the log back through Log
 * and the printed pages through the PDF helpers. Dialogs that open during a call are closed and
 * counted by Host.CloseMessages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garvedor;
using LabelExpert;
using Stubs;
using Xunit;

namespace LabelExpert.Tests
{
    /// <summary>
    /// Online printing against the label web application's stand-in.
    /// </summary>
    public class OnlinePrintTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the folder and the port both
        /// exist when the server starts.
        /// </summary>
        readonly string folder = Host.TempFolder();
        readonly int port = Host.FreePort();
        readonly LabelWebApp web;
        string Url { get { return "http://127.0.0.1:" + port + "/"; } }

        public OnlinePrintTests()
        {
            web = LabelWebApp.Start(port, folder);
            Canvas canvas = Host.Canvas(out Form form);
            foreach (string name in new[] { "product", "batch" })
            {
                // Product sits at the top and batch 18 units below it; with a height of 8 the two
                // fields do not overlap.
                NormalTextElement te = new NormalTextElement { Size = new SizeF(60, 8), Location = new PointF(2, name == "product" ? 2 : 20) };
                canvas.AddElement(te);
                te.Name = name;
                te.Text = name.ToUpper();
            }
            // The server finds labels in this folder by file name, which is why the refusal test
            // can make printing fail by deleting this file.
            File.WriteAllText(Path.Combine(folder, "L1.elb"), canvas.GetXML());
            form.Close();
        }

        public void Dispose()
        {
            web.Dispose();
        }

        string[] Log()
        {
            string file = Path.Combine(folder, "prints.log");
            // Before any print there is no log file, and that reads as an empty log.
            return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
        }

        [Fact]
        public void PrintCtlLogsEachRowThenPrintsItsLabelAndTheSamplePrint()
        {
            PrintCtl ctl = new PrintCtl();
            Form form = Host.Show(ctl);
            ctl.Init(Url, "L1", "tester");
            Assert.True(ctl.SetVariable(1, "product", "APPLE"));
            Assert.True(ctl.SetVariable(1, "batch", "B001"));
            Assert.True(ctl.SetVariable(2, "product", "PEAR"));
            Assert.True(ctl.SetVariable(2, "batch", "B002"));
            // Only names of the label's elements are accepted.
            Assert.False(ctl.SetVariable(1, "unknown", "x"));

            DateTime start = DateTime.UtcNow;
            ctl.PrintOut();
            string[] log = Log();
            Assert.Equal(2, log.Length);
            Assert.StartsWith("print\tL1\ttester\tproduct\u0003batch\u0003\tAPPLE\u0003B001\u0003", log[0]);
            Assert.Contains("PEAR\u0003B002", log[1]);
            // pdftotext ends each page with a form feed, so piece n is page n; Last takes the
            // newest PDF, because WaitForPdfs sorts by write time.
            string[] pages = Host.PdfText(Host.WaitForPdfs(start, 1).Last()).Split('\f');
            Assert.Contains("APPLE", pages[0]);
            Assert.Contains("B001", pages[0]);
            Assert.Contains("PEAR", pages[1]);

            start = DateTime.UtcNow;
            Host.Click(ctl, "btnPrintDemo");
            // Dropping blank pieces removes the empty one after the final form feed, leaving only
            // real pages.
            string[] sample = Host.PdfText(Host.WaitForPdfs(start, 1).Last()).Split('\f').Where(p => p.Trim().Length > 0).ToArray();
            Assert.Single(sample);
            Assert.Contains("APPLE", sample[0]);
            // The sample print added two more log lines, the first of them a demo entry.
            Assert.Equal(4, Log().Length);
            Assert.StartsWith("demo\tL1", Log()[2]);
            form.Close();
        }

        [Fact]
        public void ARefusedRowClearsTheJobAndShowsTheMessage()
        {
            PrintCtl ctl = new PrintCtl();
            Form form = Host.Show(ctl);
            ctl.Init(Url, "L1", "tester");
            ctl.SetVariable(1, "product", "APPLE");
            // Init has already read the label, so removing it now makes the server refuse the row
            // only at print time.
            File.Delete(Path.Combine(folder, "L1.elb"));
            List<string> shown = new List<string>();
            using (Host.CloseMessages(shown))
                ctl.PrintOut();
            Assert.Single(shown);
            Assert.Empty(Log());
            form.Close();
        }

        [Fact]
        public void AnUnknownLabelShowsTheApplicationsMessage()
        {
            PrintCtl ctl = new PrintCtl();
            Form form = Host.Show(ctl);
            List<string> shown = new List<string>();
            using (Host.CloseMessages(shown))
                ctl.Init(Url, "NOPE", "tester");
            Assert.Single(shown);
            // After a failed Init no variable names are known, so every SetVariable is refused.
            Assert.False(ctl.SetVariable(1, "product", "x"));
            form.Close();
        }

        [Fact]
        public void AjaxSendReadsTextIntAndTablesAndKeepsTheErrorMessage()
        {
            // Two log lines in the print format with a trailing print-time field; the second is
            // the later print by another user.
            File.WriteAllText(Path.Combine(folder, "prints.log"), "print\tL1\tann\tp\u0003\tv1\u0003\t2024-03-05 10:00:00\nprint\tL1\tbob\tp\u0003\tv2\u0003\t2024-03-06 11:00:00\n");
            Ajax ajax = new Ajax(Url + "label.do");
            ajax.addPara("labelName", "L1");
            Assert.True(ajax.send("cn.com.welvivel.label.OnlinePrint", "getPrintLog"));
            // count arrives as a plain integer, and lastUser is the user of the last log line.
            Assert.Equal(2, ajax.dicReturn["count"]);
            Assert.Equal("bob", ajax.dicReturn["lastUser"]);
            XDataTable prints = (XDataTable)ajax.dicReturn["prints"];
            Assert.Equal(new DateTime(2024, 3, 6, 11, 0, 0), prints.Rows[1]["print_time"]);
            Assert.Equal("v1,", prints.Rows[0]["var_value"]);

            Ajax failing = new Ajax(Url + "label.do");
            Assert.False(failing.send("cn.com.welvivel.label.OnlinePrint", "nothing"));
            // The server's message text is kept as sent, line breaks included.
            Assert.Equal("未知的操作\nnothing\n", failing.ErrMessage);
            Assert.Empty(failing.dicReturn);
        }

        [Fact]
        public void AjaxShowsTheNotLoggedInNoticeWithoutAnErrorMessage()
        {
            int port = Host.FreePort();
            System.Net.HttpListener server = new System.Net.HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            // Answers only the first request, with a bare notLogin body.
            server.BeginGetContext(r =>
            {
                System.Net.HttpListenerContext c = server.EndGetContext(r);
                byte[] reply = System.Text.Encoding.UTF8.GetBytes("notLogin");
                c.Response.OutputStream.Write(reply, 0, reply.Length);
                c.Response.Close();
            }, null);
            List<string> shown = new List<string>();
            Ajax ajax = new Ajax("http://127.0.0.1:" + port + "/label.do");
            using (Host.CloseMessages(shown))
                Assert.False(ajax.send("cn.com.welvivel.label.OnlinePrint", "getPrintLog"));
            server.Close();
            Assert.Single(shown);
            // The not-logged-in reply shows a notice but leaves ErrMessage empty.
            Assert.Equal("", ajax.ErrMessage);
        }
    }
}
