/*
 * Marks whether a control's text should switch with the interface language.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 控件是否需要多语言切换（写在控件的AccessibleName中）
    /// </summary>
    public enum MultiLanSupportEnum
    {
        NEED_MULTILAN_SUPPORT,
        NOT_NEED_MULTILAN_SUPPORT
    }
}
