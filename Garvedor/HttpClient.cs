/*
 * A WebClient subclass that adds automatic GZip/Deflate decompression and the shared GS cookie
 * container to HTTP requests. Non-HTTP requests pass through unchanged.
 */
using System;
using System.Net;

namespace Garvedor
{
    public class HttpClient : WebClient
    {

        private CookieContainer cookieContainer;
        public HttpClient()
        {
            //使用全局共享的Cookie容器
            cookieContainer = GS.cookieContainer;
        }
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request =
                base.GetWebRequest(address);
            //根据请求类型分别处理（共有两种请求即FileWebRequest和HttpWebRequest两种处理方式）
            if (request is HttpWebRequest)
            {
                HttpWebRequest httpRequest = request as HttpWebRequest;

                //支持“GZip”的压缩方式  
                httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                httpRequest.CookieContainer = cookieContainer;
            }

            return request;

        }

    }
}
