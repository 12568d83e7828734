using System.Drawing.Printing;
using System.Linq;
using System.Net.NetworkInformation;

namespace LabelExpert
{
    /// <summary>
    /// The printers installed on this machine and its network card address.
    /// </summary>
    class PrinterInfo
    {
        public struct PRINTER_INFO_2
        {
            public string pPrinterName;
        }

        public enum PrinterEnumFlags
        {
            PRINTER_ENUM_LOCAL = 0x00000002
        }

        public static PRINTER_INFO_2[] EnumPrinters(PrinterEnumFlags flags)
        {
            return PrinterSettings.InstalledPrinters.Cast<string>()
                .Select(name => new PRINTER_INFO_2 { pPrinterName = name }).ToArray();
        }

        /// <summary>
        /// The address of the first working network card that is not the loopback, as hex pairs
        /// joined by ':'; "" when there is none.
        /// </summary>
        public static string getLocalMac()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.OperationalStatus == OperationalStatus.Up && mac.Length == 6)
                {
                    return string.Join(":", mac.Select(b => b.ToString("X2")));
                }
            }
            return "";
        }
    }
}
