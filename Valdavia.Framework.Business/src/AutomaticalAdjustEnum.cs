/*
 * Two values for whether a control's size follows language switching; the first value is 0.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 控件是否随语言切换自动调整大小（写在控件的AccessibleDescription中）
    /// </summary>
    public enum AutomaticalAdjustEnum
    {
        RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE,
        NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE
    }
}
