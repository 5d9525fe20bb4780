/*
 * Converts strings to and from UTF-8 byte arrays for fixed-length buffers. Strings are padded with
 * zero bytes to a given length, and on the way back the bytes are cut at the first zero byte
 * before decoding.
 */
using System.Text;

namespace Valdavia.Framework.Business
{
    public class StrFunction
    {
        /// <summary>
        /// /添加一个自定义的字符，用于填充模拟保持长度不变（不足长度进行添加补充，超出的直接进行丢弃处理）
        /// </summary>
        private static byte _fillChar = 0x00;

        /// <summary>
        /// 字符串转换为定长度的UTF8格式Byte数组（实际的字符不足的用“0x00”进行添加填充）
        /// </summary>
        /// <param name="str"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static byte[] StrToUTF8Bytes(string str, int len)
        {
            if (string.IsNullOrEmpty(str))
            {
                str = string.Empty;
            }

            // Longer encodings are cut at len bytes, which can split a multi-byte character: "中文"
            // takes 6 bytes, and len 4 keeps the first character plus one byte of the second. "ab"
            // with len 4 gives 61 62 00 00.
            byte[] retBytes = new byte[len];
            byte[] bb=System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < len; i++)
                retBytes[i] = (i < bb.Length) ? bb[i] : _fillChar;

            return retBytes;
        }

        /// <summary>
        /// 字符串转换为UTF8格式Byte 数组
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] StrToUTF8Bytes(string str)
        {
            byte[] temp = System.Text.Encoding.UTF8.GetBytes(str);

            byte[] ret;
            int len = temp.Length;
            // The array is one byte longer than the encoding, and that last byte stays 0 as a
            // terminator: "ab" gives 61 62 00. Unlike the fixed-length overload, a null str makes
            // GetBytes throw ArgumentNullException.
            ret = new byte[len + 1];
            for (int i = 0; i < len; i++)
                ret[i] = temp[i];

            return ret;
        }

        /// <summary>
        /// 实际传送的Byte将是短于固定的长度，以空格结尾的定长字节数组转换为实际长度短于固定长度的Byte数组
        /// </summary>
        /// <param name="srcByte"></param>
        /// <returns></returns>
        private static byte[] ToTrimByte(byte[] srcByte)
        {
            int n = srcByte.Length;
            // The cut is at the first zero byte. If the array has no zero byte, all of it is kept.
            for (int i = 0; i < srcByte.Length; i++)
            {
                if (srcByte[i] == _fillChar)
                {
                    n = i;
                    break;
                }
            }

            byte[] ret = new byte[n];
            for (int i = 0; i < n; i++)
                ret[i] = srcByte[i];

            return ret;
        }

        /// <summary>
        /// 实际长度的Byte数组转换为UTF8格式的字符串
        /// </summary>
        /// <param name="srcByte"></param>
        /// <returns></returns>
        public static string UTF8BytesToStr(byte[] srcByte)
        { 
            byte[] retByte = ToTrimByte(srcByte);
            return System.Text.Encoding.UTF8.GetString(retByte);
        }
    }
}
