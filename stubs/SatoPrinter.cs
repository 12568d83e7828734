// Stand-in for the SATO label printer on its TCP port: it takes each connection's bytes and
// stores them as FOLDER/job-<n>.bin once the connection closes.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs
{
    public class SatoPrinter : IDisposable
    {
        TcpListener listener;
        string folder;
        int jobs;

        public static SatoPrinter Start(int port, string folder)
        {
            SatoPrinter printer = new SatoPrinter { folder = folder, listener = new TcpListener(IPAddress.Loopback, port) };
            Directory.CreateDirectory(folder);
            printer.listener.Start();
            new Thread(printer.Serve) { IsBackground = true }.Start();
            return printer;
        }

        public void Dispose()
        {
            listener.Stop();
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                MemoryStream job = new MemoryStream();
                using (client)
                    client.GetStream().CopyTo(job);
                File.WriteAllBytes(Path.Combine(folder, "job-" + Interlocked.Increment(ref jobs) + ".bin"), job.ToArray());
            }
        }
    }
}
