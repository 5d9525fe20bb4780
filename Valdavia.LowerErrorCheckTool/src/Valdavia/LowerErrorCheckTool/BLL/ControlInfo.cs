/*
 * Keeps a WinForms control together with the text it had when wrapped. On Refresh, it swaps that
 * text for the translation entry whose language ID and main-language text match, then turns on
 * auto-sizing so the control fits the new text. The constructor captures the original text once,
 * so each Refresh translates from it rather than from the last translation. LanTextList must be
 * assigned before Refresh reaches a control with non-empty text, because the lookup runs on that
 * list. AdjustHeightControl is a separate helper that wraps overlong text into lines and grows the
 * height to match.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Valdavia.LowerErrorCheckTool.Model;
using Valdavia.LowerErrorCheckTool.Common;
using Valdavia.LowerErrorCheckTool.DAL;
using System.Collections.Generic;

namespace Valdavia.LowerErrorCheckTool.BLL
{
    /// <summary>
    /// 用于多语言支持时的备用文本
    /// </summary>
    public class ControlInfo
    {
        /// <summary>
        /// Text captured in the constructor. Refresh stores it back with line breaks escaped as
        /// literal backslash sequences and always translates from it.
        /// </summary>
        public string _baseText = "";

        /// <summary>
        /// Compared with each entry's LanID during lookup; set it through LanID before Refresh to
        /// switch language.
        /// </summary>
        protected string _lanID = "2052";

        protected Control _thisControl = null;

        /// <summary>
        /// Translation entries searched by Refresh; this stays null until LanTextList is assigned.
        /// </summary>
        protected List<MultiLanguage> _lanTextList = null;


        public ControlInfo(Control c)
        {
            // The text is read once here, so _baseText keeps the control's text at wrapping time
            // even if Refresh or other code changes the control's Text later.
            SetControl(c);
            _baseText = c.Text;
        }


        /// <summary>
        /// 实例化窗体的多语言文本列表
        /// </summary>
        public List<MultiLanguage> LanTextList
        {
            set { _lanTextList = value; }
        }

        /// <summary>
        /// 当前语言ID
        /// </summary>
        public string LanID
        {
            set { _lanID = value; }
        }

        public Control ThisControl
        {
            get{ return _thisControl; }
        }

        /// <summary>
        /// 关键指令方法，调整控件高度
        /// </summary>
        /// <param name="c"></param>
        protected virtual void AdjustHeightControl(Control c)
        {
            if (c is Label
                || c is LinkLabel
                || c is Button
                || c is RadioButton
                || c is CheckBox)
            {
                int h = c.Height;
                // Rough width estimate: font size times character count, compared with the client
                // width in the same units.
                int innerbyte = Convert.ToInt32(c.Font.Size * c.Text.Length);
                if (innerbyte > c.ClientSize.Width)
                {
                    int m = 0;
                    // m is the ceiling of innerbyte over the client width, used as the line count.
                    // For example, font size 9, 30 characters and width 100 give innerbyte 270, so
                    // m = 270 / 100 + 1 = 3.
                    if (innerbyte % c.ClientSize.Width == 0)
                    {
                        m = innerbyte / c.ClientSize.Width;
                    }
                    else
                    {
                        m = innerbyte / c.ClientSize.Width + 1;
                    }

                    string remaining = c.Text;
                    StringBuilder sb = new StringBuilder();

                    // i is the number of characters per line: width over font size, plus one
                    // unless the width divides evenly by the truncated size. With width 100 and
                    // size 9, 100 / 9 rounds to 11, and one is added to give 12.
                    int i = c.ClientSize.Width % (int)c.Font.Size == 0
                        ? Convert.ToInt32(c.ClientSize.Width / c.Font.Size)
                        : Convert.ToInt32(c.ClientSize.Width / c.Font.Size) + 1;
                    // Clamped so the first Substring cannot run past a text shorter than one line.
                    i = Math.Min(i, remaining.Length);

                    // Each pass moves i characters and a line break into the builder; once the
                    // rest fits in one line it is appended and the loop stops. In the example, two
                    // 12-character lines leave 6 characters, which become the third line.
                    for (int j = 0; j < m; j++)
                    {
                        sb.Append(remaining.Substring(0, i));
                        sb.Append(Environment.NewLine);

                        remaining = remaining.Substring(i);

                        if (remaining.Length <= i)
                        {
                            sb.Append(remaining);
                            sb.Append(Environment.NewLine);
                            break;
                        }
                    }

                    // Height is multiplied by the line count, which assumes the current height
                    // holds exactly one line.
                    c.Height = c.Height * m;

                    c.Text = sb.ToString();
                }
            }
        }


        /// <summary>
        /// 自动调整控件大小
        /// </summary>
        /// <param name="c">要操作的控件</param>
        /// <param name="reverse">是否为反向操作</param>
        protected virtual void AutoSizeControl(Control c, bool reverse)
        {
            // Each branch sets AutoSize to true on a forward call and false on a reverse call,
            // leaving it alone when it already has that value. Controls of types matching no
            // branch are left unchanged.
            if (c is Label)
            {
                Control cc = c as Label;

                #region 当控件为禁止同级自动调整的控件时，自动跳转循环
                // Label, GroupBox and Panel controls whose AccessibleDescription maps to
                // NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE keep their AutoSize setting. LinkLabel
                // derives from Label, so link labels also land in this branch and get this check.
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription)
                    .Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                #endregion

                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is LinkLabel)
            {
                Control cc = c as LinkLabel;
                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is Button)
            {
                Control cc = c as Button;
                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is RadioButton)
            {
                Control cc = c as RadioButton;
                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is CheckBox)
            {
                Control cc = c as CheckBox;
                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is GroupBox)
            {
                Control cc = c as GroupBox;

                #region 当控件为禁止同级自动调整的控件时，自动跳转循环
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription)
                    .Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                #endregion

                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is Form)
            {
                Control cc = c as Form;
                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is TabControl)
            {
                TabControl tabControl = c as TabControl;
                    // A TabControl ignores reverse: it is resized to the preferred size of its
                    // selected tab and then redrawn.
                    tabControl.Size = tabControl.SelectedTab.GetPreferredSize(tabControl.SelectedTab.Size);
                    tabControl.Refresh();
            }
            else if (c is TableLayoutPanel)
            {
                // TableLayoutPanel and FlowLayoutPanel derive from Panel, and their branches come
                // before the Panel one, so they are not subject to the opt-out check.
                Control cc = c as TableLayoutPanel;
                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is FlowLayoutPanel)
            {
                Control cc = c as FlowLayoutPanel;
                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
            else if (c is Panel)
            {
                // TabPage derives from Panel and has no branch of its own, so tab pages are
                // handled here.
                Control cc = c as Panel;

                #region 当控件为禁止同级自动调整的控件时，自动跳转循环
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription)
                    .Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                #endregion

                if (!reverse)
                {
                    if (!cc.AutoSize)
                    {
                        cc.AutoSize = true;
                    }
                }
                else
                {
                    if (cc.AutoSize)
                    {
                        cc.AutoSize = false;
                    }
                }
            }
        }


        /// <summary>
        /// 将预置值和控件类型绑定
        /// </summary>
        protected virtual void SetControl(Control c)
        {
            _thisControl = c;
        }


        /// <summary>
        /// 刷新控件
        /// </summary>
        public virtual void Refresh()
        {
            string newText = string.Empty;

            #region 不需刷新界面文本的情况
            // Controls whose AccessibleName maps to NOT_NEED_MULTILAN_SUPPORT return here,
            // skipping both the text update and auto-sizing.
            if (MultiLanEnums.ToMultiLanSupportEnum(_thisControl.AccessibleName)
                .Equals(MultiLanSupportEnum.NOT_NEED_MULTILAN_SUPPORT))
            {
                return;
            }
            #endregion

            // Text is updated for every control except TextBox and Panel subclasses other than
            // TabPage; the extra TabPage test is needed because TabPage derives from Panel.
            // Excluded controls still get auto-sized at the end.
            bool isChange = !(_thisControl is Panel && !(_thisControl is TabPage)) && !(_thisControl is TextBox);
            
            if (isChange)
            {
                // An empty original text is left as it is, and no lookup runs.
                if (!string.IsNullOrEmpty(_baseText))
                {
                    // Real line breaks are escaped to literal \r\n and \n so the text can match
                    // entries stored that way. CRLF goes first; the other order would turn the LF
                    // inside each CRLF into \n and leave a bare CR. The escaped form is saved back
                    // into _baseText, so later calls find nothing to escape.
                    if (_baseText.Contains("\r\n"))
                    {
                        _baseText = _baseText.Replace("\r\n", @"\r\n");
                    }
                    if (_baseText.Contains("\n"))
                    {
                        _baseText = _baseText.Replace("\n", @"\n");
                    }

                    #region 匹配语言文本列表的菜单控件的语言文本，刷新为当前语言的文本
                    // The first entry with the current language ID and a MainLanguage equal to the
                    // punctuation-filtered text is used.
                    MultiLanguage mlObj = _lanTextList.Find(ml => ml.LanID == _lanID &&
                        ml.MainLanguage == Helper.FilterPunctuation(_baseText));
                    if (null != mlObj)
                    {
                        // Only the part of _baseText equal to the filtered text is replaced, so
                        // characters around it remain. For example, if filtering turns "Name:"
                        // into "Name", the translated text keeps the trailing colon.
                        newText = _baseText.Replace(Helper.FilterPunctuation(_baseText), mlObj.LangText);
                    }
                    else
                    {
                        // Without a matching entry, the original text is shown unchanged.
                        newText = _baseText;
                    }
                    #endregion

                    // The escaping is undone, CRLF first for the same reason as above, so both
                    // original and translated text show real line breaks.
                    if (newText.Contains(@"\r\n"))
                    {
                        newText = newText.Replace(@"\r\n", "\r\n");
                    }
                    if (newText.Contains(@"\n"))
                    {
                        newText = newText.Replace(@"\n", "\n");
                    }

                    _thisControl.Text = newText;
                }
            }
            // Forward auto-sizing lets the control grow or shrink to fit the text it now shows.
            AutoSizeControl(_thisControl, false);
        }

    }
}
