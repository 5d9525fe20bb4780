// Stand-in for NetVisit.dll, the native HTTP client: a .NET assembly with the original file name whose public
// static method GetHttpData is its export (bound by DllLoader).
using System;
using System.Net;
using System.Text;

namespace Valdavia.Engines
{
    public static class NetVisit
    {
        /// <summary>
        /// HTTP GET of the (already encoded) URL, http:// when it names no scheme; the body as text, "" on failure.
        /// </summary>
        public static void GetHttpData(ref object sEncodeUrl, ref object sResult)
        {
            string url = Convert.ToString(sEncodeUrl).Trim();
            if (url.IndexOf("://", StringComparison.Ordinal) < 0)
                url = "http://" + url;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    sResult = client.DownloadString(url);
                }
            }
            catch (WebException)
            {
                sResult = "";
            }
        }
    }
}
