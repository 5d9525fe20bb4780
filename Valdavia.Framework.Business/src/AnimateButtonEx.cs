namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 动画按钮
    /// </summary>
    public class AnimateButtonEx : AnimateButton
    {
    }
}
