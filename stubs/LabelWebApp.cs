// Stand-in for the label web application (label.do). It keeps the labels as FOLDER/<name>.elb
// and appends every logged print to FOLDER/prints.log, and answers in the formats its callers
// parse: LabelExpert's XLAjax (status "ok"/"error", segments split by char 1) and Garvedor.Ajax
// (status "OK"/"ERR", records split by char 6, fields by char 7).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Stubs
{
    public class LabelWebApp : IDisposable
    {
        const char Segment = (char)1;
        const char Record = (char)6, Field = (char)7;
        HttpListener listener = new HttpListener();
        string folder;

        public static LabelWebApp Start(int port, string folder)
        {
            LabelWebApp app = new LabelWebApp { folder = folder };
            Directory.CreateDirectory(folder);
            app.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            app.listener.Start();
            new Thread(app.Serve) { IsBackground = true }.Start();
            return app;
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                NameValueCollection form = HttpUtility.ParseQueryString(context.Request.Url.Query);
                if (context.Request.HasEntityBody)
                    form.Add(HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream, Encoding.ASCII).ReadToEnd()));
                byte[] reply = Encoding.UTF8.GetBytes(Answer(form["actionType"] ?? "", form));
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        string LabelFile(string name)
        {
            return Path.Combine(folder, name + ".elb");
        }

        string LogFile
        {
            get { return Path.Combine(folder, "prints.log"); }
        }

        string Answer(string action, NameValueCollection form)
        {
            lock (this)
            {
                switch (action)
                {
                    case "getLabelXMLString":
                        string name = form["label_name"] ?? "";
                        return File.Exists(LabelFile(name)) ? "ok" + Segment + File.ReadAllText(LabelFile(name)) : "error" + Segment + "标签" + name + "不存在。";
                    case "printLabel":
                    case "printLabelDemo":
                        string label = form["labelName"] ?? "";
                        if (!File.Exists(LabelFile(label)))
                            return "error" + Segment + "标签" + label + "不存在，不能打印。";
                        string[] entry = { action == "printLabel" ? "print" : "demo", label, form["user"], form["varName"], form["varValue"], DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                        File.AppendAllText(LogFile, string.Join("\t", entry.Select(v => (v ?? "").Replace('\t', ' ').Replace('\n', ' '))) + "\n");
                        return "ok";
                    case "getPrintLog":
                        return PrintLog(form["labelName"]);
                    default:
                        return "ERR" + Record + "未知的操作" + Field + action;
                }
            }
        }

        /// <summary>
        /// The logged prints of one label (all labels when none is named): their count (int), the
        /// last user (text) and the entries (DataTable).
        /// </summary>
        string PrintLog(string label)
        {
            List<string[]> rows = (File.Exists(LogFile) ? File.ReadAllLines(LogFile) : new string[0])
                .Select(l => l.Split('\t')).Where(r => label == null || r[1] == label).ToList();
            string[][] columns = { new[] { "kind", "string", "varchar" }, new[] { "label_name", "string", "varchar" }, new[] { "user", "string", "varchar" },
                new[] { "var_name", "string", "varchar" }, new[] { "var_value", "string", "varchar" }, new[] { "print_time", "datetime", "datetime" } };
            string fields = string.Join("\u0001", columns.Select(c => "name\u0003" + c[0] + "\u0002columnType\u0003" + c[1] + "\u0002dataType\u0003" + c[2]));
            string data = string.Join("\u0001", rows.Select(r => string.Join("\u0002", r.Select(v => v.Replace('\u0003', ',')))));
            return "OK" + Record + "int" + Field + "count" + Field + rows.Count
                + Record + "text" + Field + "lastUser" + Field + (rows.Count > 0 ? rows.Last()[2] : "")
                + Record + "DataTable" + Field + "prints" + Field + fields + Field + data;
        }
    }
}
