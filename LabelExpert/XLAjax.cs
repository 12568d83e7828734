using System;
using System.Net;
using System.Text;

namespace LabelExpert
{
    /// <summary>
    /// Requests to the label web application through Garvedor's HttpClient, which shares the
    /// session cookies. getResponseText keeps the reply's bytes one character each;
    /// convertResponseText turns them into text in the reply's charset.
    /// </summary>
    public class XLAjax
    {
        private Garvedor.HttpClient m_client = new Garvedor.HttpClient();
        private byte[] m_response = new byte[0];

        /// <summary>
        /// Posts an already URL-encoded form body; false when the request fails.
        /// </summary>
        public bool loadPost(string url, string content)
        {
            m_client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            return Load(() => m_client.UploadData(url, "POST", Encoding.ASCII.GetBytes(content)));
        }

        public bool loadGet(string url)
        {
            return Load(() => m_client.DownloadData(url));
        }

        private bool Load(Func<byte[]> request)
        {
            try
            {
                m_response = request();
                return true;
            }
            catch (WebException)
            {
                m_response = new byte[0];
                return false;
            }
        }

        public string getResponseText()
        {
            return Encoding.GetEncoding("ISO-8859-1").GetString(m_response);
        }

        /// <summary>
        /// The charset named in the reply's Content-Type, else "utf-8".
        /// </summary>
        public string getCharset()
        {
            string type = m_client.ResponseHeaders == null ? null : m_client.ResponseHeaders[HttpResponseHeader.ContentType];
            int at = type == null ? -1 : type.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
            return at < 0 ? "utf-8" : type.Substring(at + 8).Split(';')[0].Trim().Trim('"');
        }

        public string convertResponseText(string text, string charset)
        {
            return Encoding.GetEncoding(charset).GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(text));
        }
    }
}
