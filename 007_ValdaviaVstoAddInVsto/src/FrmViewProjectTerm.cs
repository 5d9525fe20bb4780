namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 查看项目术语窗口。标准版不打开它（CommandsBar 对此功能只提示购买专业版），Instance 保持为 null；关闭插件时若已打开则关闭。
    /// </summary>
    public class FrmViewProjectTerm : Valdavia.Framework.Business.ImeForm
    {
        public static FrmViewProjectTerm Instance { get; private set; }
    }
}
