/*
 * Contract for option forms that fill their controls from a document configuration.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 选项设置窗体：载入文档配置
    /// </summary>
    public interface IFrmOptionConfig
    {
        void LoadOption(DocumentConfig aDocConfig);
    }
}
