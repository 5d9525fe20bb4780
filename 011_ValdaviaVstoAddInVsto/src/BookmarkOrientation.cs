/*
 * Two search directions from the cursor: up or down.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 从光标处查找书签的方向
    /// </summary>
    public enum BookmarkOrientation
    {
        Up,
        Down
    }
}
