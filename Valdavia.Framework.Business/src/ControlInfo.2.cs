/*
 * Wraps one WinForms control, swaps its text for a translation and then turns AutoSize on so the
 * control fits the new text. The constructor calls the virtual SetControl, where subclasses take
 * their own snapshots, and stores the control's Text as _baseText. Refresh always translates from
 * _baseText, not from the current Text. The owner pushes LanTextList and LanID through write-only
 * properties before calling Refresh. AccessibleName can exclude a control from translation, and
 * for some control types AccessibleDescription can exclude it from auto-sizing.
 */
using System;
using System.Collections.Generic;

using System.Text;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 控件信息类
    /// 记录控件的基础信息
    /// </summary>
    public class ControlInfo
    {
        #region 字段

        /// <summary>
        /// 控件类
        /// </summary>
        protected System.Windows.Forms.Control _thisControl;

        /// <summary>
        /// 记录多语言的集合
        /// </summary>
        protected System.Collections.Generic.List<MultiLanguage> _lanTextList;

        /// <summary>
        /// 基础文本，用于多语言切换时使用
        /// </summary>
        public string _baseText = "";

        /// <summary>
        /// 控件对应的语言ID
        /// </summary>
        protected string _lanID = "2052";

        #endregion

        #region 构造函数

        /// <summary>
        /// <备忘>构造函数，指定控制化类</备忘>
        /// <修改记录>
        /// <修改记录 修改人="" 修改时间="" />
        /// </修改记录>
        /// </summary>
        /// <param name="c">控件类</param>
        public ControlInfo(System.Windows.Forms.Control c)
        {
            // SetControl must run first because subclasses read _thisControl in their override.
            // _baseText is then taken once, so it holds the text the control had when it was
            // wrapped.
            SetControl(c);
            //记录基础文本，用于切换语言时能正常切换语言
            _baseText = c.Text;
        }

        #endregion

        #region 属性

        /// <summary>
        /// 多语言翻译集合
        /// </summary>
        public System.Collections.Generic.List<MultiLanguage> LanTextList
        {
            // Refresh calls Find on this list without a null check, so it must be assigned before
            // the first Refresh.
            set { _lanTextList = value; }
        }

        /// <summary>
        /// 当前的语言Id
        /// </summary>
        public string LanID
        {
            set { _lanID = value; }
        }

        /// <summary>
        /// 控件类
        /// </summary>
        public System.Windows.Forms.Control ThisControl
        {
            get { return _thisControl; }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 调整控件高度
        /// </summary>
        /// <param name="c">控件类</param>
        protected virtual void AdjustHeightControl(System.Windows.Forms.Control c)
        {
            // Wraps text by estimating each character as Font.Size pixels wide, then grows the
            // height by the line count. Example: Font.Size 9, a 20-character text and
            // ClientSize.Width 100 give textLength 180. Since 180 > 100 and 180 % 100 = 80,
            // linecount = 1 + 1 = 2. Text that fits in one line is left unchanged.
            if (c is System.Windows.Forms.Label || c is System.Windows.Forms.LinkLabel || c is System.Windows.Forms.Button || c is System.Windows.Forms.RadioButton || c is System.Windows.Forms.CheckBox)
            {
                int height = c.Height;
                int textLength = Convert.ToInt32(c.Font.Size * c.Text.Length);
                int linecount = 1;
                if (textLength > c.ClientSize.Width)
                {
                    linecount = 0;
                    if (textLength % c.ClientSize.Width == 0)
                    {
                        linecount = textLength / c.ClientSize.Width;
                    }
                    else
                    {
                        linecount = textLength / c.ClientSize.Width + 1;
                    }
                    string normalText = c.Text;
                    StringBuilder result = new StringBuilder();
                    int index = 0;
                    // Characters per line round up. For width 100 and size 9, 100 % 9 = 1 is
                    // nonzero, so index = Convert.ToInt32(11.1) + 1 = 12. Convert.ToInt32 rounds
                    // rather than truncates, so width 100 and size 6 give 17 + 1 = 18. The result
                    // is capped at the text length so Substring stays in range.
                    if (c.ClientSize.Width % (int)c.Font.Size != 0)
                    {
                        index = Convert.ToInt32(c.ClientSize.Width / c.Font.Size) + 1;
                    }
                    else
                    {
                        index = Convert.ToInt32(c.ClientSize.Width / c.Font.Size);
                    }
                    index = Math.Min(index, normalText.Length);
                    // In the 12-per-line example, the first pass appends 12 characters and a
                    // newline, leaving 8. Since 8 <= 12, the rest is appended with its own newline
                    // and the loop stops. The text therefore ends with a newline.
                    for (int i = 0; i < linecount; i++)
                    {
                        result.Append(normalText.Substring(0, index));
                        result.Append(Environment.NewLine);
                        normalText = normalText.Substring(index);
                        if (normalText.Length <= index)
                        {
                            result.Append(normalText);
                            result.Append(Environment.NewLine);
                            break;
                        }
                    }
                    // Height is multiplied, not recomputed, so calling this again on the wrapped
                    // text grows it again.
                    c.Height = c.Height * linecount;
                    c.Text = result.ToString();
                }
            }
        }

        /// <summary>
        /// 调整控件大小以确保自动变化
        /// </summary>
        /// <param name="c">控件对象</param>
        protected virtual void AutoSizeControl(System.Windows.Forms.Control c, bool reverse)
        {
            // With reverse false, AutoSize is turned on; with reverse true, it is turned off. Each
            // branch tests the current value first so the property is only written when it
            // changes. TabControl is the exception: it is resized to its selected tab and ignores
            // reverse.
            if (c is System.Windows.Forms.Label)
            {
                System.Windows.Forms.Label labelControl = c as System.Windows.Forms.Label;
                // Labels, GroupBoxes and plain Panels can opt out through AccessibleDescription.
                // Any non-empty value that is not an AutomaticalAdjustEnum name makes the parse
                // throw.
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription).Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                //自动调整标签大小
                if (reverse == false)//不进行反转，AutoSize等于True，否则AutoSize等于False
                {
                    //此判断的原因在于会出发Label.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (labelControl.AutoSize == false)
                    {
                        labelControl.AutoSize = true;
                    }
                }
                else
                {
                    if (labelControl.AutoSize == true)
                    {
                        labelControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.LinkLabel)
            {
                System.Windows.Forms.LinkLabel linkControl = c as System.Windows.Forms.LinkLabel;
                //自动调整标签大小
                if (reverse == false)//不进行反转，AutoSize等于True，否则AutoSize等于False
                {
                    //此判断的原因在于会出发LinkLabel.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (linkControl.AutoSize == false)
                    {
                        linkControl.AutoSize = true;
                    }
                }
                else
                {
                    if (linkControl.AutoSize == true)
                    {
                        linkControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.Button)
            {
                System.Windows.Forms.Button buttonControl = c as System.Windows.Forms.Button;
                //自动调整按钮文本
                if (reverse == false)//不进行反转，AutoSize等于True，否则AutoSize等于False
                {
                    //此判断的原因在于会出发Button.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (buttonControl.AutoSize == false)
                    {
                        buttonControl.AutoSize = true;
                    }
                }
                else
                {
                    if (buttonControl.AutoSize == true)
                    {
                        buttonControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.RadioButton)
            {
                System.Windows.Forms.RadioButton radioButtonControl = c as System.Windows.Forms.RadioButton;
                //自动调整单选按钮文本
                if (reverse == false)//不进行反转，AutoSize等于True，否则AutoSize等于False
                {
                    //此判断的原因在于会出发RadioButton.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (radioButtonControl.AutoSize == false)
                    {
                        radioButtonControl.AutoSize = true;
                    }
                }
                else
                {
                    if (radioButtonControl.AutoSize == true)
                    {
                        radioButtonControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.CheckBox)
            {
                System.Windows.Forms.CheckBox checkBoxControl = c as System.Windows.Forms.CheckBox;
                //自动调整复选框文本
                if (reverse == false)//不进行反转，AutoSize等于True，否则AutoSize等于False
                {
                    //此判断的原因在于会出发CheckBox.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (checkBoxControl.AutoSize == false)
                    {
                        checkBoxControl.AutoSize = true;
                    }
                }
                else
                {
                    if (checkBoxControl.AutoSize == true)
                    {
                        checkBoxControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.GroupBox)
            {
                System.Windows.Forms.GroupBox groupBoxControl = c as System.Windows.Forms.GroupBox;
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription).Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                //自动调整容器GroupBox大小
                if (reverse == false)//不进行反转，AutoSize等于True，否则AutoSize等于False
                {
                    //此判断的原因在于会出发GroupBox.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (groupBoxControl.AutoSize == false)
                    {
                        groupBoxControl.AutoSize = true;
                    }
                }
                else
                {
                    if (groupBoxControl.AutoSize == true)
                    {
                        groupBoxControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.Form)
            {
                System.Windows.Forms.Form formControl = c as System.Windows.Forms.Form;
                //自动调整容器Form大小
                if (reverse == false)//不进行反转，AutoSize等于True，否则AutoSize等于False
                {
                    //此判断的原因在于会出发Form.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (formControl.AutoSize == false)
                    {
                        formControl.AutoSize = true;
                    }
                }
                else
                {
                    if (formControl.AutoSize == true)
                    {
                        formControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.TabControl)
            {
                // Takes the selected tab's preferred size for the whole TabControl, whichever way
                // reverse points. A TabControl with no selected tab fails on the null SelectedTab.
                System.Windows.Forms.TabControl tabControl = c as System.Windows.Forms.TabControl;
                //自动调整容器TabControl大小
                tabControl.Size = tabControl.SelectedTab.GetPreferredSize(tabControl.SelectedTab.Size);
                tabControl.Refresh();
            }
            else if (c is System.Windows.Forms.TableLayoutPanel)
            {
                // TableLayoutPanel and FlowLayoutPanel both derive from Panel. They are tested
                // before the Panel branch, so they toggle AutoSize without the
                // AccessibleDescription opt-out check.
                System.Windows.Forms.TableLayoutPanel tableLayoutPanelControl = c as System.Windows.Forms.TableLayoutPanel;
                //自动调整容器TableLayoutPanel大小
                if (reverse == false)//反转判断，如果reverse有值则反转，但是只执行一次
                {
                    //此判断的原因在于会出发TableLayoutPanel.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (tableLayoutPanelControl.AutoSize == false)
                    {
                        tableLayoutPanelControl.AutoSize = true;
                    }
                }
                else
                {
                    if (tableLayoutPanelControl.AutoSize == true)
                    {
                        tableLayoutPanelControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.FlowLayoutPanel)
            {
                System.Windows.Forms.FlowLayoutPanel flowLayoutPanelControl = c as System.Windows.Forms.FlowLayoutPanel;
                //自动调整容器FlowLayoutPanel大小
                if (reverse == false)//反转判断，如果reverse有值则反转，但是只执行一次
                {
                    //此判断的原因在于会出发FlowLayoutPanel.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (flowLayoutPanelControl.AutoSize == false)
                    {
                        flowLayoutPanelControl.AutoSize = true;
                    }
                }
                else
                {
                    if (flowLayoutPanelControl.AutoSize == true)
                    {
                        flowLayoutPanelControl.AutoSize = false;
                    }
                }
            }
            else if (c is System.Windows.Forms.Panel)
            {
                System.Windows.Forms.Panel panelControl = c as System.Windows.Forms.Panel;
                // Reached only by Panel types not tested earlier. These honour the same opt-out as
                // labels.
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription).Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                //自动调整容器Panel大小
                if (reverse == false)//不进行反转，AutoSize等于True，否则AutoSize等于False
                {
                    //此判断的原因在于会出发Panel.AutoSizeChanged事件，会导致递归操作而降低控件调整速度
                    if (panelControl.AutoSize == false)
                    {
                        panelControl.AutoSize = true;
                    }
                }
                else
                {
                    if (panelControl.AutoSize == true)
                    {
                        panelControl.AutoSize = false;
                    }
                }
            }
        }

        /// <summary>
        /// <备忘>指定控件类</备忘>
        /// <修改记录>
        /// <修改记录 修改人="" 修改时间="" />
        /// </修改记录>
        /// </summary>
        /// <param name="c"></param>
        protected virtual void SetControl(System.Windows.Forms.Control c)
        {
            // Runs inside the base constructor, before any derived constructor body. Overrides
            // must call this first so _thisControl is set before they read it.
            _thisControl = c;
        }

        /// <summary>
        /// 刷新窗体上的指定控件的Text值
        /// </summary>
        public virtual void Refresh()
        {
            // Translates _baseText and assigns it to Text. It then calls AutoSizeControl with
            // reverse false even when the text was filtered out, so excluded controls are still
            // resized. Only an AccessibleName opt-out skips both steps.
            string controlChangedText = string.Empty;

            //判断是否支持多语言翻译
            if (MultiLanEnums.ToMultiLanSupportEnum(_thisControl.AccessibleName).Equals(MultiLanSupportEnum.NOT_NEED_MULTILAN_SUPPORT))
            {
                return;
            }

            //过滤不需要刷新文本的控件
            bool ff = (!(_thisControl is System.Windows.Forms.Panel) || _thisControl is System.Windows.Forms.TabPage) && !(_thisControl is System.Windows.Forms.TextBox);
            if (ff && !string.IsNullOrEmpty(_baseText))
            {
                //此处为解决多语言换行符丢失问题(包括\n和\r\n)
                if (_baseText.Contains("\n"))
                {
                    // Real line breaks become the two-character sequence backslash-n, so the key
                    // matches translation entries stored in that escaped form. The escaped text is
                    // written back to _baseText, so later refreshes start from it.
                    _baseText = _baseText.Replace("\n", "\\n");
                }
                if (_baseText.Contains("\r\n"))
                {
                    _baseText = _baseText.Replace("\r\n", "\\r\\n");
                }
                // The lookup uses the filtered base text as the key and only entries for the
                // current _lanID. The filtered part is then replaced inside the unfiltered text,
                // which keeps surrounding characters that the filter removed. Without a match, the
                // base text is used as it is.
                MultiLanguage mlChanged = _lanTextList.Find(ml => ml.LanID == _lanID && ml.MainLanguage == Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(_baseText));
                if (mlChanged != null)
                {
                    if (_baseText.Length > 0)
                    {
                        controlChangedText = _baseText.Replace(Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(_baseText), mlChanged.LangText);
                    }
                }
                else
                {
                    //未找到译文时直接使用基础文本
                    controlChangedText = _baseText;
                }
                //此处为解决多语言换行符丢失问题(包括\n和\r\n)
                if (controlChangedText.Contains("\\r\\n"))
                {
                    // Turns escaped sequences back into real line breaks before the text reaches
                    // the control, so a translated multi-line caption keeps its breaks.
                    controlChangedText = controlChangedText.Replace("\\r\\n", "\r\n");
                }
                if (controlChangedText.Contains("\\n"))
                {
                    controlChangedText = controlChangedText.Replace("\\n", "\n");
                }
                _thisControl.Text = controlChangedText;
            }
            //开始自动调整控件大小以自适应文本
            AutoSizeControl(_thisControl, false);
        }

        #endregion
    }
}
