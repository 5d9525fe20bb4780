namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 稿件的启动方式
    /// </summary>
    public enum ManuscriptStartupMode
    {
        /// <summary>
        /// 单机
        /// </summary>
        StandAlone,
        /// <summary>
        /// 领取协同任务后立即打开
        /// </summary>
        TWImmediateOpen,
        /// <summary>
        /// 下载的协同任务以普通方式打开
        /// </summary>
        NormalOpen,
        /// <summary>
        /// 下载的非协同任务以普通方式打开
        /// </summary>
        NormalStandAlone,
        /// <summary>
        /// 新建稿件时启动
        /// </summary>
        StartWhenNew,
        IndependOn,
        VstoExcelNew,
        VstoExcelOld
    }
}
