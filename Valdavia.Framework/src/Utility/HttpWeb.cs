/*
 * Fetches a URL with GET and returns the whole body decoded as UTF-8, whatever charset the server
 * declares; HtmlDecode only forwards to WebUtility.
 */
using System.IO;
using System.Net;
using System.Text;

namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// HTTP访问辅助方法
    /// </summary>
    public class HttpWeb
    {
        /// <summary>
        /// GET请求url，按UTF-8返回应答内容；timeout为毫秒，0表示使用默认超时
        /// </summary>
        public static string GetWebRequestString(string url, int timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            // A timeout of zero or below keeps the request's default timeout.
            if (timeout > 0)
            {
                request.Timeout = timeout;
            }
            // Response and reader are both disposed on return; error statuses and timeouts come
            // out of GetResponse as WebException.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public static string HtmlDecode(string text)
        {
            return WebUtility.HtmlDecode(text);
        }
    }
}
