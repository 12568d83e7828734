// Stand-ins for what can't be had here, one per command:
//   Stubs web PORT FOLDER       the label web application (LabelWebApp.cs)
//   Stubs printer PORT FOLDER   the SATO label printer on its TCP port (SatoPrinter.cs)
using System;
using System.Threading;

namespace Stubs
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3 || (args[0] != "web" && args[0] != "printer"))
            {
                Console.Error.WriteLine("usage: Stubs web|printer PORT FOLDER");
                return 2;
            }
            int port = int.Parse(args[1]);
            IDisposable stub = args[0] == "web" ? (IDisposable)LabelWebApp.Start(port, args[2]) : SatoPrinter.Start(port, args[2]);
            Console.WriteLine(args[0] + " stand-in on 127.0.0.1:" + port + ", folder " + args[2]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
