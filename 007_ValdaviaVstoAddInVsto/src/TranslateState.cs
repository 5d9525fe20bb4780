namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 自动翻译任务的状态（AutoTransDelegate 的返回值）
    /// </summary>
    public enum TranslateState
    {
        /// <summary>
        /// 已结束（翻译完或被停止）
        /// </summary>
        Ended
    }
}
