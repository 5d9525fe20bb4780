/*
 * A button that swaps its background between two resource images as the mouse enters and leaves,
 * starting with a height of 26 and one pixel of top padding.
 */
namespace Valdavia.Framework.Business
{
    using Valdavia.Framework.Business.Properties;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class ImeButton : ButtonEx
    {
        /// <summary>
        /// 按钮正常状态图像
        /// </summary>
        private static System.Drawing.Image normalImage = Resources.BtnNormal;

        /// <summary>
        /// 获取焦点状态图像
        /// </summary>
        private static System.Drawing.Image FocusImage = Resources.BtnFocus;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImeButton()
        {
            // Only fills in a missing background, so an image already set before this point is
            // kept.
            if (this.BackgroundImage == null)
            {
                this.BackgroundImage = normalImage;
            }
            // Height is forced to 26 after the image is chosen, overriding any height set earlier
            // in construction.
            this.Height = 26;
            this.Padding = new Padding(0, 1, 0, 0);
        }

        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
          // Both images are static, so every ImeButton shares the same two Image objects; the
          // hover image stays until OnMouseLeave restores the normal one.
          this.BackgroundImage = FocusImage;
          base.OnMouseEnter(e);
        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            this.BackgroundImage = normalImage;
            base.OnMouseLeave(e);
        }
    }
}
