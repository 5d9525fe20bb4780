/*
 * Static text helpers. Several of them measure width in units, where a character counts as 2 if
 * Encoding.Default encodes it in more than one byte and as 1 otherwise. GetTextLength, getStrLenB
 * and ReName all rely on CharWidth for that. ReName uses this width to fit a name plus a 4-digit
 * time suffix under 27 units. The file also has helpers for HTML decoding, Unix-second timestamps,
 * and the first active MAC address.
 */
using System;
using System.Net.NetworkInformation;
using System.Text;

namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// 公共字符串、时间、网卡辅助方法
    /// </summary>
    public class CommonHelper
    {
        /// <summary>
        /// 过滤标点
        /// </summary>
        public static string FilterPunctuation(string source)
        {
            // Only leading and trailing white space is removed; a null source throws.
            return source.Trim();//去掉文本前后的空格等字符
        }

        /// <summary>
        /// 获取字符串长度（多字节字符按2计）
        /// </summary>
        public static int GetTextLength(string text)
        {
            int wordLength = 0;
            // Under a multi-byte default code page, "中a" gives 2 + 1 = 3.
            for (int index = 0; index < text.Length; index++)
            {
                wordLength += CharWidth(text[index]);
            }
            return wordLength;
        }

        /// <summary>
        /// 按宽度截取字符串：从第startWidth个宽度单位起，取widthLen个宽度单位以内的字符
        /// </summary>
        public static string getStrLenB(string str, int startWidth, int widthLen)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (char c in str)
            {
                int w = CharWidth(c);
                // A character is kept only if its whole width fits in the window. For "中文ab" with
                // start 0 and length 3, 中 (units 0-2) is kept, 文 (2-4) is dropped, and a and b
                // fall outside, so the result is "中". A wide character straddling either edge is
                // dropped.
                if (pos >= startWidth && pos + w <= startWidth + widthLen)
                {
                    sb.Append(c);
                }
                pos += w;
            }
            return sb.ToString();
        }

        private static int CharWidth(char c)
        {
            // The result depends on the process's default encoding, so the same text can measure
            // differently on systems with different code pages.
            return Encoding.Default.GetByteCount(c.ToString()) > 1 ? 2 : 1;
        }

        /// <summary>
        /// 重命名工作表名称（加上4位时间尾数，总宽度小于27）
        /// </summary>
        public static string ReName(string srcName)
        {
            string validTail = string.Empty;
            // Ticks is always far longer than 4 digits, so validTail is in practice the last four
            // tick digits, which change between calls.
            string tailReplace = DateTime.Now.Ticks.ToString();
            if (tailReplace.Length >= 4)
            {
                validTail = tailReplace.Substring(tailReplace.Length - 4, 4);//23位+4位=27位
            }
            string afterName = srcName + validTail;
            if (GetTextLength(afterName) < 27)
            {
                return afterName;
            }
            // The name is cut to 23 units and the 4-digit tail added back. For example, a 25-unit
            // name gives 29 units, which is 27 or more, so the result is its first 23 units plus
            // the tail, 27 units in all.
            return getStrLenB(srcName, 0, 27 - validTail.Length) + validTail;
        }

        public static string HtmlDecode(string tarStr)
        {
            if (tarStr == null || tarStr.Length == 0)
                return tarStr;
            try
            {
                string result = System.Net.WebUtility.HtmlDecode(tarStr);
                // After decoding, the sequence "</ " is rejoined into "</".
                result = result.Replace("</ ", "</");
                return result;
            }
            catch
            {
                // Any decoding exception gives an empty string rather than the input.
                return "";
            }
        }

        //时间整数转日期格式
        public static DateTime ConvertIntDateTime(double d)
        {
            DateTime time = DateTime.MinValue;
            try
            {
                // The 1970-01-01 epoch is converted to local time before the seconds are added.
                // For example, d = 3600 gives one hour past the local epoch. Out-of-range or NaN
                // values throw inside AddSeconds and leave DateTime.MinValue.
                time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(d);
            }
            catch { }
            return time;
        }

        /// <summary>
        /// 获取本机第一块可用网卡的MAC地址
        /// </summary>
        public static string GetMacAddress()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Loopback and down interfaces are skipped, and the first remaining interface with
                // a non-empty address wins, in the order the system lists them.
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.OperationalStatus == OperationalStatus.Up)
                {
                    // PhysicalAddress.ToString gives uppercase hex digits with no separators.
                    string mac = ni.GetPhysicalAddress().ToString();
                    if (mac.Length > 0)
                    {
                        return mac;
                    }
                }
            }
            return string.Empty;
        }
    }
}
