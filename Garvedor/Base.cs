/*
 * Static shortcuts around MessageBox.Show. showMsg and showErr share one caption and a single OK
 * button, and differ only in using the information or the error icon. Both return the
 * DialogResult, and Ajax calls them to report server replies.
 */
using System.Windows.Forms;

namespace Garvedor
{    
    public class Base 
    {
        //******************公用函数，替换系统同名函数****************
        /// <summary>
        /// 简写的MessageBox.Show函数
        /// </summary>
        /// <param name="strMessage">信息内容</param>
        /// <returns></returns>
        public static DialogResult showMsg(string strMessage) 
        { 
            return  MessageBox.Show(strMessage, "系统提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1); 
        }
        /// <summary>
        /// 简写的错误提示
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public static DialogResult showErr(string strMessage)
        {
            return MessageBox.Show(strMessage, "系统提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }
            
    }
}
