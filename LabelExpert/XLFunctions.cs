using System;
using System.IO;
using System.Windows.Forms;

namespace LabelExpert
{
    /// <summary>
    /// Shared helpers and the process-wide counters for element and shared-sequence numbers.
    /// </summary>
    static class XLFunctions
    {
        /// <summary>
        /// Next number for an element name ("标签元素" + n); saved in the label head as maxsequence.
        /// </summary>
        public static int m_sequence_sn = 1;
        /// <summary>
        /// Next number for a shared sequence ("共享变量" + n); saved in the label head as
        /// maxsharesequence.
        /// </summary>
        public static int m_share_sn = 1;

        public static void ShowMessage(string message)
        {
            MessageBox.Show(message, XLConst.APP_DISPLAY, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The folder of the running program, ending in a directory separator.
        /// </summary>
        public static string GetAppPath()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }
    }
}
