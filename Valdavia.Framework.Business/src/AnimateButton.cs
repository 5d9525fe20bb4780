/*
 * A flat, borderless button that shows a stretched background image for each state: btnStatic when
 * enabled and idle, btnLight while the mouse is over it, and btnUnable when disabled. The mouse
 * enter and leave swaps are skipped in design mode and when the button is disabled. The
 * EnabledChanged handler keeps the image in step with Enabled. By default a click runs the Click
 * handlers with the button disabled, then restores the earlier Enabled value.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    public class AnimateButton : Button
    {
        private IContainer components = null;
        public AnimateButton()
        {
            this.InitializeComponent();
            this.BackgroundImage = Properties.Resources.btnStatic;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.FlatAppearance.BorderSize = 0;//去除俺下后的边线
            this.FlatStyle = FlatStyle.Flat;//设为Flat
            this.TabStop = false;//去除按钮焦点边框
            this.UseVisualStyleBackColor = true;//设置控件的背景色平滑，也就是没有渐变背景色

            // Every later Enabled change, including the temporary ones in OnClick, re-selects the
            // image through this handler.
            EnabledChanged += AnimateButton_EnabledChanged;
        }

        void AnimateButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if (this.Enabled)
                this.BackgroundImage = Properties.Resources.btnStatic;
            else
                this.BackgroundImage = Properties.Resources.btnUnable;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            // 如果不是设计模式，则加载高亮图片
            if (!DesignModeHelper.IsInDesignMode())
            {
                // A disabled button keeps btnUnable instead of highlighting.
                if (this.Enabled)
                    this.BackgroundImage = Properties.Resources.btnLight;
            }
        }
        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            // 如果不是设计模式，则加载普通图片
            if (!DesignModeHelper.IsInDesignMode())
            {
                if (this.Enabled)
                    this.BackgroundImage = Properties.Resources.btnStatic;
            }
        }

        /// <summary>
        /// When false, which is the default, OnClick disables the button while the Click handlers
        /// run.
        /// </summary>
        bool _ignoreClickEnabledChange;
        public bool IgnoreClickEnabledChanage
        {
            get
            {
                return _ignoreClickEnabledChange;
            }
            set
            {
                _ignoreClickEnabledChange = value;
            }
        }
        protected override void OnClick(System.EventArgs e)
        {
            if (!IgnoreClickEnabledChanage)
            {
                // The handlers run with Enabled false, so btnUnable shows meanwhile. Afterwards b
                // is restored rather than forcing true, so any Enabled change a handler makes is
                // overwritten.
                bool b = this.Enabled;
                this.Enabled = false;
                base.OnClick(e);
                this.Enabled = b;
            }
            else
            {
                base.OnClick(e);
            }

        }
    }
}
