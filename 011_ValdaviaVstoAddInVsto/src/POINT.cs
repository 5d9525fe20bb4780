/*
 * Holds one screen position as a pair of integer coordinates.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 屏幕坐标
    /// </summary>
    public struct POINT
    {
        /// <summary>
        /// Both fields start at zero in a default instance.
        /// </summary>
        public int X;
        public int Y;
    }
}
