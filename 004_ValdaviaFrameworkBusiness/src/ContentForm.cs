namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 内容窗体：带自定义标题栏的窗体基类
    /// </summary>
    public class ContentForm : ImeForm
    {
    }
}
