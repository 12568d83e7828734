/*
 * Posts form-encoded key/value pairs to a server and decodes a delimited text reply into typed
 * values. Callers queue pairs with addPara and then call send. send builds the URL, posts through
 * sendPost and parses the reply. On success it fills dicReturn with strings, ints or XDataTable
 * objects; otherwise it gathers error text into ErrMessage. The queued pairs are cleared after
 * every send, and OK mirrors the result of the last send.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;


//网站对接
namespace Garvedor
{
    public class Ajax : Base
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_urlFilter">网站过滤器地址</param>
        public Ajax(string _urlFilter)
        {
            urlFilter = _urlFilter;
            httpClient = new HttpClient();
            httpClient.Encoding = System.Text.Encoding.GetEncoding("UTF-8");
            dicPara = new Dictionary<string, string>();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_urlFilter">网站过滤器地址</param>
        /// <param name="_autoShowMessage">如果后端返回错误信息，是否自动弹出提示？</param>
        public Ajax(string _urlFilter, bool _autoShowMessage)
        {
            urlFilter = _urlFilter;
            autoShowMessage = _autoShowMessage;

            httpClient = new HttpClient();
            httpClient.Encoding = System.Text.Encoding.GetEncoding("UTF-8");
            dicPara = new Dictionary<string, string>();
        }
        #endregion

        //conn属性
        private string urlFilter = "";
        /// <summary>
        /// When false, which is the default and the setting left by the one-argument constructor,
        /// failures do not raise a dialog.
        /// </summary>
        private bool autoShowMessage = false;
        private HttpClient httpClient = null;

        //向服务器提交的数据集
        private Dictionary<string, string> dicPara = null;
        //服务器返回的数据集 
        public Dictionary<string, object> dicReturn = null;
        //服务器反馈正确否
        public bool OK = false;
        //当OK返回失败时的错误信息
        public string ErrMessage = "";

        /// <summary>
        /// 添加Post请求的键值对
        /// </summary>
        /// <param name="key">数据项名称</param>
        /// <param name="value">数据项值</param>
        public void addPara(string key, string value)
        {
            // Dictionary.Add throws on a repeated key, so each key may be added only once per
            // request. The key randomNumber is also taken by sendPost, so adding it here makes
            // send fall into its catch block.
            this.dicPara.Add(key, value);
        }
        /// <summary>
        /// 发送Post请求，向对端服务器提交数据项
        /// </summary>
        public bool send(string processType, string actionType)
        {
            bool result = false;
            string url = "";
            string[] arrRow = null;
            string[] arrCol = null;
            int i;
            XDataTable xdt = null;

            // The two values are appended without URL encoding. For example, "x.aspx" with "user"
            // and "list" gives "x.aspx?processType=user&actionType=list".
            url =
                urlFilter +
                "?processType=" +
                processType +
                "&actionType=" +
                actionType;

            this.dicReturn = new Dictionary<string, object>();
            this.ErrMessage = "";

            try
            {
                string responseString = this.sendPost(url);
                // The reply is split into rows on character 6, and row 0 is the status, which must
                // equal GS.OK for success.
                arrRow = responseString.Split((char)6);
                if (arrRow[0] == GS.OK)
                {
                    result = true;
                    for (i = 1; i < arrRow.Length; i++)
                    {
                        string row = arrRow[i];
                        // Each success row is split on character 7 into type, key and value. A
                        // DataTable row instead carries a field spec in column 2 and data in
                        // column 3 for XDataTable.InitDataTable. A repeated key or a non-numeric
                        // int value throws into the catch block.
                        arrCol = row.Split((char)7);
                        if (arrCol[0] == "text")
                        {
                            this.dicReturn.Add(arrCol[1], arrCol[2]);
                        }
                        else if (arrCol[0] == "int")
                        {
                            this.dicReturn.Add(arrCol[1], Convert.ToInt32(arrCol[2]));
                        }
                        else if (arrCol[0] == "DataTable")
                        {
                            xdt = new XDataTable();
                            xdt.InitDataTable(arrCol[2], arrCol[3]);
                            this.dicReturn.Add(arrCol[1], xdt);
                        }
                        else
                        {
                            if (this.autoShowMessage)
                            {
                                Base.showErr("unknown return data type: " + arrCol[0]);
                            }
                        }
                    }
                }
                else
                {
                    if (arrRow.Length == 1)
                    {
                        // A lone notLogin status always shows the re-login prompt, whatever
                        // autoShowMessage is set to.
                        if (arrRow[0] == "notLogin")
                        {
                            Base.showMsg("未登录或会话超时，请重新登录。");
                        }
                        else
                        {
                            if (this.autoShowMessage)
                            {
                                Base.showErr(arrRow[0]);
                            }
                        }
                    }
                    else
                    {
                        string errMessage = "";
                        // Error rows are read from last to first, and row 0 is skipped. Each row
                        // adds column 0, then column 1 if it is not empty, then a blank line. For
                        // example, rows ERR, "a(7)b" and "c(7)" build "\nc\n\na\nb\n", and the
                        // Substring below drops the leading newline.
                        for (i = arrRow.Length - 1; i > 0; i--)
                        {
                            string row = arrRow[i];
                            arrCol = row.Split((char)7);
                            errMessage += "\n" + arrCol[0];
                            if (arrCol[1] != "")
                            {
                                errMessage += "\n" + arrCol[1];
                            }
                            errMessage += "\n";
                        }
                        if (errMessage.Length > 0) errMessage = errMessage.Substring(1);
                        this.ErrMessage = errMessage;
                        if (this.autoShowMessage)
                        {
                            Base.showErr(errMessage);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // ErrMessage keeps the full exception text, including the stack trace, while the
                // dialog shows only the short message.
                this.ErrMessage = e.ToString();
                if (this.autoShowMessage)
                {
                    Base.showErr(e.Message);
                }
            }

            dicPara.Clear();
            this.OK = result;
            return result;

        }
        /// <summary>
        /// 发送Post请求，向对端服务器提交数据项
        /// </summary>
        /// <param name="url">对端的URL</param>
        private string sendPost(string url)
        {
            string responseString = "";
            string postString = "";
            Byte[] bytes = null;
            StringBuilder builder = new StringBuilder(1 + dicPara.Count);
            // Every request carries the current local time under the key randomNumber. This adds
            // to dicPara, which send clears afterwards.
            dicPara.Add("randomNumber", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (KeyValuePair<string, string> item in dicPara)
            {
                // Only values are URL-encoded; keys go in as they are, and the body ends with a
                // trailing "&".
                builder.Append(item.Key + "=" + HttpUtility.UrlEncode(item.Value) + "&");
            }
            postString = builder.ToString();

            httpClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            // The reply bytes are decoded as UTF-8 below. A failed HTTP call throws back to send.
            bytes = httpClient.UploadData(url, "POST", Encoding.UTF8.GetBytes(postString));
            responseString = Encoding.UTF8.GetString(bytes);
            httpClient.Dispose();
            return responseString;
        }
    }
}
