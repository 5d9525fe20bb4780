/*
 * Lays out one sentence-pair record in the exact sequential form the native matching engine
 * expects. Each byte array is marshalled inline as a fixed block of SizeConst bytes: 128, 256,
 * 128, 4096, 4096 and 32. The integers sit between these blocks in declaration order, so
 * reordering or resizing any field changes the native layout. MatchRate here is a fraction, unlike
 * the percentage in MatchSent.
 */
using System.Runtime.InteropServices;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 翻译记忆引擎（MatchSentenceDll）的句对记录；字节数组为UTF-8、以0补齐
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MatchSentRec
    {
        public int LSID;
        public int SSID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] ProjectID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] DocID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] UserID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
        public byte[] Src;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
        public byte[] Tar;
        public int SrcLangID;
        public int TarLangID;
        public int Modify;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] TMType;
        /// <summary>
        /// 匹配率（0-1的小数）
        /// </summary>
        public double MatchRate;
    }
}
