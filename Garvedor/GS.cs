/*
 * Holds process-wide state and dialog helpers: a shared cookie container, the OK status string
 * that Ajax.send compares with the reply's first row, message boxes with information, warning or
 * error icons, and a Yes/No Confirm that returns the user's choice.
 */
using System.Windows.Forms;
using System.Net;

namespace Garvedor
{
    /// <summary>
    /// 全局静态变量
    /// </summary>
    static public class GS
    {
        /// <summary>
        /// Every HttpClient captures this instance in its constructor, so cookies from one reply go
        /// out with later requests from any Ajax object.
        /// </summary>
        public static CookieContainer cookieContainer = new CookieContainer();
        //操作是否成功
        public const string OK = "OK";
        public const string ERR = "ERR";
        //消息框
        static public void ShowMessage(string strMessage)
        {
            MessageBox.Show(strMessage, "系统消息提示...", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        //警告
        static public void ShowWarning(string strMessage)
        {
            MessageBox.Show(strMessage, "系统消息提示...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        //错误
        static public void ShowError(string strMessage)
        {
            MessageBox.Show(strMessage, "系统消息提示...", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        //确定
        static public DialogResult Confirm(string strMessage)
        {
            return MessageBox.Show(strMessage, "系统消息提示...", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
