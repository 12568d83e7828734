using System;
using System.IO;
using System.Windows.Forms;
using LabelExpert;

namespace LabelHost
{
    /// <summary>
    /// The host's part: creates the controls in a window, as the page or program that hosts them
    /// would.
    ///   (no argument)                      the Designer with its template and icon trees
    ///   canvas FILE                        a Canvas showing FILE's label XML
    ///   print URL LABEL USER               a PrintCtl after Init(URL, LABEL, USER)
    ///   ajax URL PROCESSTYPE ACTIONTYPE [key=value ...]   Garvedor's Ajax.send, printed
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string mode = args.Length > 0 ? args[0] : "";
            if (mode == "ajax")
            {
                Garvedor.Ajax ajax = new Garvedor.Ajax(args[1]);
                for (int i = 4; i < args.Length; i++)
                {
                    string[] pair = args[i].Split(new[] { '=' }, 2);
                    ajax.addPara(pair[0], pair[1]);
                }
                bool ok = ajax.send(args[2], args[3]);
                Console.WriteLine("OK: " + ok);
                Console.WriteLine("ErrMessage: " + ajax.ErrMessage);
                foreach (var item in ajax.dicReturn)
                {
                    Garvedor.XDataTable table = item.Value as Garvedor.XDataTable;
                    Console.WriteLine(item.Key + ": " + (table == null ? item.Value : table.Rows.Count + " rows"));
                }
                return ok ? 0 : 1;
            }

            Form form = new Form { Text = "LabelHost", Width = 1280, Height = 750 };
            if (mode == "canvas")
            {
                Canvas canvas = new Canvas { Dock = DockStyle.Fill };
                form.Controls.Add(canvas);
                // As a page does, the label is handed over once the control is loaded (its Load
                // starts an empty label).
                form.Shown += (s, e) => { canvas.OpenXML(File.ReadAllText(args[1])); canvas.ZoomToFit(); };
            }
            else if (mode == "print")
            {
                PrintCtl printCtl = new PrintCtl { Dock = DockStyle.Fill };
                form.Controls.Add(printCtl);
                form.Shown += (s, e) => printCtl.Init(args[1], args[2], args[3]);
            }
            else
            {
                Designer designer = new Designer { Dock = DockStyle.Fill };
                form.Controls.Add(designer);
                designer.LoadLeftData();
                // Printer commands go to the SATO printer stand-in on this machine (port 9100).
                designer.CavasObj.PrinterHost = "127.0.0.1";
                // Designer_Load hides the side panel; the host shows it once the window is up and
                // fits the label to the narrower design area.
                form.Shown += (s, e) =>
                {
                    ((SplitContainer)designer.Controls.Find("splitMain", true)[0]).Panel1Collapsed = false;
                    designer.CavasObj.ZoomToFit();
                };
            }
            Application.Run(form);
            return 0;
        }
    }
}
