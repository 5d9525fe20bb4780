namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 消息框按钮显示情况
    /// </summary>
    public enum ButtonVisible
    {
        /// <summary>
        /// 确认和关闭按钮都显示
        /// </summary>
        OkCancel = 0,
        /// <summary>
        /// 只显示确认按钮
        /// </summary>
        OnlyConfirmVisible = 1,
        OK = OnlyConfirmVisible,
        Ok = OnlyConfirmVisible,
        Only_OK = OnlyConfirmVisible,
        /// <summary>
        /// 只显示关闭按钮
        /// </summary>
        OnlyCloseVisible = 2
    }
}
