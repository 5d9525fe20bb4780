/*
 * Runs the floating translation window over a Word document: it shows one translation record's
 * source text in rtbCarry and its target text in rtbResult, marks up the source, and keeps the
 * helper windows and buttons in step with the Word selection. ShowTranslateForm loads the plain
 * text at once and queues ShowTranslateFormMoreFun through BeginInvoke; that second pass sets the
 * match labels, highlights terms and common words, fills listTerm and _Dictionary, applies raised
 * or lowered characters, and sets the undo button. Releasing the mouse over the source copies the
 * selection through the clipboard into rtbInterChangeTemp, and the Google and local search menu
 * items read that box. While the target box is subscribed, typing in it sets targetHaveChage,
 * which ShowTranslateForm clears and AddHistorySent reads. Undoing a translation works on a pair
 * of Word bookmarks found around the current selection: it shows the source again and deletes the
 * target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Msword = Microsoft.Office.Interop.Word;
using System.Diagnostics;
using System.IO;
using System.Web;
using Valdavia.VstoAddIn.AddInBase;
using System.Management;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using Font = System.Drawing.Font;
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 翻译窗体
    /// </summary>
    public partial class FrmPicWords : PicWordsWordBase
    {
        #region 事件

        /// <summary>
        /// On mouse release, a selection in the source box that is not blank is sent to the left
        /// panel search, copied through the clipboard into rtbInterChangeTemp, painted as
        /// highlighted, and then collapsed to a caret under the mouse. Any exception is logged and
        /// swallowed, so the form stays usable.
        /// </summary>
        private void MouseUpFunForWord(object sender, MouseEventArgs e)
        {
            PubFunction.TestEnterMethod("MouseUpFunForWord");
            // Cleared before the selection check and outside the try, so the flag is reset even
            // when nothing is selected or a later step throws.
            isMouseDown = false;
            PubFunction.TestMsg("rtbCarry.SelectedText:" + rtbCarry.SelectedText);
            try
            {
                // A blank or whitespace-only selection does nothing, so rtbInterChangeTemp keeps
                // the last word that was picked.
                if (!string.IsNullOrEmpty(rtbCarry.SelectedText.Trim()))    //如果有语句被选中
                {
                    string selectedText = rtbCarry.SelectedText;            //获取选中的文本

                    Translate.Instance.SetLeftPnlSearchText(selectedText);
                    // Recorded before trailing newlines are trimmed, so the length includes them;
                    // selecting "word\n\n" at index 10 stores [10, 6].
                    previousSelect = new int[2];
                    previousSelect[0] = rtbCarry.SelectionStart;
                    previousSelect[1] = rtbCarry.SelectionLength;
                    // Drops trailing "\n" one character at a time, so "word\n\n" (length 6)
                    // shrinks to "word" (length 4). The length guard stops the Substring call from
                    // running on an empty selection.
                    while (rtbCarry.SelectedText.Length > 0 && rtbCarry.SelectedText.Substring(rtbCarry.SelectedText.Length - 1).Equals("\n"))
                    {
                        rtbCarry.SelectionLength = rtbCarry.SelectionLength - 1;
                    }

                    // Copy, then Clear, then Paste: clearing first makes the temp box hold only
                    // the new word instead of the new word appended to the old one.
                    rtbCarry.Copy();                                                //选中的单词进剪贴板
                    rtbInterChangeTemp.Clear();                                     //清除当前中转站的文本,方便读入新选中的单词
                    rtbInterChangeTemp.Paste();                                     //复制进中转站文本框
                    // If the paste left no plain text, the RTF form on the clipboard, if there is
                    // one, is loaded into the temp box instead.
                    if (string.IsNullOrEmpty(rtbInterChangeTemp.Text))              //如果中转站为空，那么有可能复制到的文本框上的富文本文本
                    {
                        IDataObject ido = null;
                        // GetDataObject can throw ExternalException while another process holds
                        // the clipboard; the error is logged, ido stays null, and the temp box
                        // stays empty.
                        try
                        {
                            ido = Clipboard.GetDataObject();
                        }
                        catch (ExternalException err)
                        {
                            if (err != null)
                            {
                                PubFunction.TestMsg(err.Message);
                            }
                        }
                        if (ido != null)
                        {
                            if (ido.GetDataPresent(DataFormats.Rtf))
                            {
                                object sel = ido.GetData(DataFormats.Rtf);
                                rtbInterChangeTemp.Rtf = sel.ToString();
                            }
                        }
                    }
                    // The styling applies to the trimmed selection. It is set before the caret
                    // moves, because moving the caret replaces the selection.
                    rtbCarry.SelectionBackColor = Color.DarkBlue;        //高亮选中的部分
                    rtbCarry.SelectionColor = Color.White;
                    rtbCarry.SelectionFont = new Font(rtbCarry.Font.FontFamily, rtbCarry.Font.Size, FontStyle.Regular);

                    // Collapses the selection to the character under the pointer, so the highlight
                    // colour stays on the text but nothing is left selected.
                    rtbCarry.SelectionStart = rtbCarry.GetCharIndexFromPosition(new Point(e.X, e.Y)); //将光标移动到鼠标抬起的地方         
                    rtbCarry.SelectionLength = 0;
                }
            }
            catch (Exception err)
            {
                PubFunction.TestMsg(err);
            }
            PubFunction.TestExitMethod("MouseUpFunForWord");
        }

        #endregion 事件

        #region 公共方法
        /// <summary>
        /// 获取浮动翻译窗口底部的位置
        /// </summary>
        /// <param name="wHand">窗口句柄</param>
        /// <returns></returns>
        public POINT GetLocationBottom(IntPtr wHand)
        {
            Rect lpRect;                                        //定义一个结构体接受返回的参数
            // GetWindowRect fills lpRect with the window's screen edges. Its return value is
            // stored but not checked.
            int getRect = GetWindowRect(wHand, out lpRect);
            //获取到小工具栏的x、y
            int x = lpRect.Left;
            int y = lpRect.Top;
            //获取到小工具栏的长和宽
            int width = lpRect.Right - lpRect.Left + 1;
            // Width and height count both edges: Left 0 and Right 1199 give a width of 1200.
            int height = lpRect.Bottom - lpRect.Top + 1;
            POINT point = new POINT();
            //判断并设置，把浮动翻译界面摆在左侧栏的下边
            var currentLeftPnl = Globals.ThisAddIn.GetCurrentLeftPnl(null);
            if (currentLeftPnl != null)
            {
                // Centres this form within the part of the window not taken by the left panel,
                // using integer division: width 1200, panel 300 and form width 400 give X = 0 +
                // 900/2 - 200 = 250.
                point.X = (x + (width - currentLeftPnl.Width) / 2) - this.Width / 2;
            }
            else
            {
                // With no left panel, the constant 304 takes the place of the panel width.
                point.X = (x + (width - 304) / 2) - this.Width / 2;
            }
            // Places the form's bottom 24 pixels above the window's bottom edge: Top 0, height 800
            // and form Height 150 give Y = 626.
            point.Y = y + height - Height - 24;
            return point;

        }
        /// <summary>
        /// 切换字体颜色
        /// </summary>
        /// <param name="lblRate">传入的lblRate</param>
        public void ColorSwitching(Label lblRate)
        {
            // An empty rate or the literal "无" counts as no match. The label is greyed with a
            // default cursor, and the compare button gets the unmatched image and is disabled. Any
            // other text turns both labels blue with a hand cursor and enables the button.
            if (lblRate.Text == "无" || string.IsNullOrEmpty(lblRate.Text))     //判断是否是无
            {
                label1.ForeColor = Color.FromArgb(102, 102, 102);
                lblRate.ForeColor = Color.FromArgb(102, 102, 102);
                label1.Cursor = System.Windows.Forms.Cursors.Default;
                lblRate.Cursor = System.Windows.Forms.Cursors.Default;
                tsBtnMatchCompare.Image = Framework.Business.Properties.Resources.未匹配;
                tsBtnMatchCompare.Enabled = false;
            }
            else
            {
                label1.ForeColor = Color.FromArgb(21, 74, 147);
                lblRate.ForeColor = Color.FromArgb(21, 74, 147);
                label1.Cursor = System.Windows.Forms.Cursors.Hand;
                lblRate.Cursor = System.Windows.Forms.Cursors.Hand;
                tsBtnMatchCompare.Image = Framework.Business.Properties.Resources.匹配;
                tsBtnMatchCompare.Enabled = true;
            }
        }
        /// <summary>
        /// 显示默认界面
        /// </summary>
        public void ShowDefaultView()
        {
            // Hides only the sent-message panel; the text boxes and labels keep their content.
            PanSentMessage.Visible = false;
        }
        /// <summary>
        /// 刷新取消翻译按钮的状态
        /// </summary>
        public void RefreshCancelTranslationButton()
        {
            
            Bookmark fromBkmk;
            Bookmark toBkmk;
            // A result of 0 means translation bookmarks were found around the current Word
            // selection, so undo is enabled. Any other value disables it.
            int result = WordOptFunc.GetTransBookMarkFromARange(Globals.ThisAddIn.Application.Selection.Range, out fromBkmk, out toBkmk);
            if (result != 0)
            {
                tsBtnUndo.Enabled = false;
                
            }
            else
            {
                tsBtnUndo.Enabled = true;
            }
        }
        
        /// <summary>
        /// 显示翻译窗体
        /// </summary>
        /// <param name="aRecord">翻译相关的信息</param>
        public void ShowTranslateForm(TransRecord aRecord)
        {
            try
            {

                // Clears the tooltip and the last picked word, and resets targetHaveChage, before
                // the new record's text is loaded.
                ttCustom.Hide();
                UnstallTextChanged();
                targetHaveChage = false;
                preWord = "";
                ttCustom.Word = "";
                
                // Kept in _Record so that the deferred ShowTranslateFormMoreFun and the history
                // methods work on the same record.
                _Record = aRecord;

                rtbCarry.Clear();
                // Source and target are trimmed and written between UnstallTextChanged and
                // InstallTextChanged.
                rtbCarry.Text = _Record.Source.Trim();
                rtbResult.Clear();
                rtbResult.Text = _Record.Target.Trim();

                InstallTextChanged();
                // Shows who added the record, when, and its audit status, with an empty string as
                // the last argument.
                SetSentMessage(_Record.addUser, _Record.addTime, _Record.auditStatus, "");
                //刷新翻译窗体
                this.Refresh();

                // BeginInvoke queues the second pass until the current message has been handled,
                // so the plain text is painted first and the slower highlighting follows. Any
                // exception in this method is swallowed.
                ShowTranslateFormMore showTransMore = new ShowTranslateFormMore(ShowTranslateFormMoreFun);
                this.BeginInvoke(showTransMore);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 显示翻译窗体同时把焦点置于目标译文之上
        /// </summary>
        /// <param name="aRecord">翻译相关的信息</param>
        public void ShowTranslateFormAndFocus(TransRecord aRecord)
        {
            try
            {
                // ShowTranslateForm only queues the formatting pass, so FocusMain runs before
                // rtbCarry is highlighted.
                ShowTranslateForm(aRecord);
                FocusMain();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 增加历史目标原文
        /// </summary>
        public void AddHistorySent()
        {
            // Saves a source and target pair only when the target was edited after the record
            // loaded and both boxes hold text.
            if (targetHaveChage && rtbCarry.Text.Length > 0 && rtbResult.Text.Length > 0)
            {
                try
                {
                    // The lookup key turns each vertical tab into " \n" ("a\vb" becomes "a \nb"),
                    // while the stored HistorySent keeps the trimmed text unchanged.
                    string keyText = rtbCarry.Text.Trim().Replace("\v", " \n");
                    // Any existing entry for this key is passed to RemoveHistorySent before the
                    // new pair is appended to historySentList.
                    RemoveHistorySent(keyText);
                    historySentList.Add(new HistorySent(rtbCarry.Text.Trim(), rtbResult.Text.Trim()));
                }
                catch
                {

                }
            }
        }
        #endregion

        #region 撤销翻译

        private void tsBtnUndo_Click(object sender, EventArgs e)
        {
            try
            {
                Bookmark fromBkmk;
                Bookmark toBkmk;
                int result = WordOptFunc.GetTransBookMarkFromARange(Globals.ThisAddIn.Application.Selection.Range, out fromBkmk, out toBkmk);
                // Duplicate gives a separate Range, so stretching its End to the end of the target
                // bookmark selects source plus translation without moving either bookmark.
                Msword.Range r = fromBkmk.Range.Duplicate;
                r.End = toBkmk.Range.End;
                r.Select();
                DialogResult dr = Msg.ShowMsgBoxBySys("系统提示", "您确定要撤销当前选择区域所做的翻译吗？", MsgType.MsgBox_Ask_Info, false, this);
                // Any answer other than OK returns before the document is changed, leaving the
                // span selected.
                if (dr != DialogResult.OK)
                {
                    return;
                }
                // Shows the source text again, removes its shading, and deletes only the bookmark;
                // the source text stays.
                fromBkmk.Range.Font.Hidden = 0;                   //显示原文
                fromBkmk.Range.Shading.BackgroundPatternColor = WdColor.wdColorAutomatic;//取消背景
                fromBkmk.Delete();                                //删除原文书签                
                // Deleting the target text has its own try, so a failure there still lets the undo
                // button be refreshed below.
                try
                {
                    toBkmk.Range.Text = "";                         //删除译文
                    toBkmk.Delete();
                }
                catch
                {

                }
                Bookmark pickFromBkmk;
                Bookmark pickToBkmk;
                // Looks again at the selection as it now stands. If no bookmark pair is found
                // there, the button is disabled on the UI thread, through BeginInvoke when called
                // from another thread.
                result = WordOptFunc.GetTransBookMarkFromARange(Globals.ThisAddIn.Application.Selection.Range, out pickFromBkmk, out pickToBkmk);
                if (result != 0)
                {
                    if (tsBtnUndo.InvokeRequired)
                    {
                        tsBtnUndo.BeginInvoke(new MethodInvoker(delegate
                        {
                            tsBtnUndo.Enabled = false;
                        }));
                    }
                    else
                    {
                        tsBtnUndo.Enabled = false;    
                    }
                }
            }
            catch (Exception err)
            {
                PubFunction.TestMsg(err);
            }
        }

        /// <summary>
        /// Passes the leave event to button_MouseUp with null event args.
        /// </summary>
        private void tsBtnUndo_MouseLeave(object sender, EventArgs e)
        {
            button_MouseUp(sender, null);
        }
        #endregion

        private void PanSentMessage_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// 快捷菜单，选中“按Enter键跳转下一条并翻译”项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsForNextButton_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only ToolStripMenuItem clicks are handled. The two items act as a radio pair: one is
            // checked, the other unchecked, and GoToNextKeyboardShortcuts records Enter or
            // Ctrl+Enter. Any other item name is ignored.
            var click = e.ClickedItem;
            if (click.GetType() == typeof(ToolStripMenuItem))
            {
                switch (click.Name)
                {
                    case "tsmiGotoNextByEnter":
                        tsmiGotoNextByEnter.Checked = true;
                        tsmiGotoNextByCtrlEnter.Checked = false;
                        GoToNextKeyboardShortcuts = GoToNextKeyboardShortcutsEnum.ENTER;
                        break;
                    case "tsmiGotoNextByCtrlEnter":
                        tsmiGotoNextByEnter.Checked = false;
                        tsmiGotoNextByCtrlEnter.Checked = true;
                        GoToNextKeyboardShortcuts = GoToNextKeyboardShortcutsEnum.CTRL_ENTER;
                        break;
                    default:
                        break;
                }
            }
        }

        #region 通过谷歌查找
        /// <summary>
        /// 通过谷歌查找
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiSearchByGoogle_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Reads the word that MouseUpFunForWord placed in rtbInterChangeTemp; an empty box
                // produces a prompt instead of a search.
                string text = rtbInterChangeTemp.Text;
                if (text.Length == 0)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "请选取需要查找的词！", MsgType.MsgBox_Shield, true, this);
                    return;
                }
                // Encodes the word for the query string, so "machine translation" becomes
                // "machine+translation" and non-ASCII text survives.
                text = HttpUtility.UrlEncode(text);
                string url = "http://www.google.com.hk/search?hl=zh-CN&source=hp&q=" + text + "&meta=&aq=f&aqi=&aql=&oq=";
                Helper.OpenRegisteredDefaultBrowser(url);//为某个地址设置默认的浏览器，然后打开

            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
                Msg.ShowMsgBoxBySys("系统提示", "浏览器处理异常！", MsgType.MsgBox_Error, true, this);
            }
        }
        #endregion

        #region 本地查找
        /// <summary>
        /// 通过本地语料查询.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiSearchByLocal_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (rtbInterChangeTemp.Text.Length == 0)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "请选取需要查找的词", MsgType.MsgBox_Shield, true, this);
                    return;
                }
                // Passes the word before Show, so the window opens with it. If the window is
                // already visible, only its data is updated.
                FrmLocalCorpusSearchNew.Instance.ReceiveData(rtbInterChangeTemp.Text);
                if (!FrmLocalCorpusSearchNew.Instance.Visible)
                {
                    FrmLocalCorpusSearchNew.Instance.Show();
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
                Msg.ShowMsgBoxBySys("系统提示", "历史语科处理异常！", MsgType.MsgBox_Error, true, this);
            }
        }
        #endregion

        #region 目标译文操作相关的事件

        /// <summary>
        /// Any change to the target, including text set by code while the handler is attached,
        /// marks the record as edited for AddHistorySent.
        /// </summary>
        private void rtbResult_TextChanged(object sender, EventArgs e)
        {
            targetHaveChage = true;
        }

        private void rtbResult_MouseLeave(object sender, EventArgs e)
        {
            //鼠标离开目标文本
        }

        private void rtbResult_Click(object sender, EventArgs e)
        {
            // Clicking the target activates the form and focuses the target box.
            FocusMain();
        }
        /// <summary>
        /// 处理目标译文的按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rtbResult_KeyDown(object sender, KeyEventArgs e)
        {
            // All key handling, including the go-to-next shortcut, happens in
            // ProcessRichTextBoxKeyDown.
            ProcessRichTextBoxKeyDown(e);
        }

        private void rtbResult_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion

        #region 原文操作相关的事件

        private void timer1_Tick(object sender, EventArgs e)
        {
            // PickWordOptimized runs only when point has moved since the last tick. oldPoint is
            // updated first, so a pause runs it once and then not again.
            if (!point.Equals(oldPoint))
            {
                oldPoint = point;
                PickWordOptimized();
            }
        }
        #endregion
        /// <summary>
        /// 监控插入是否发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rtbResult_MouseClick(object sender, MouseEventArgs e)
        {
            // ImmChage runs on the first click after ImeModeChage is set; clearing the flag keeps
            // later clicks from running it again.
            if (ImeModeChage)
            {
                ImmChage();
                ImeModeChage = false;
            }
        }
        /// <summary>
        /// 注册目标译文的文本改变事件
        /// </summary>
        public void InstallResultTextChageEvent()
        {
            try
            {
                // Each call adds another subscription, so calls need to be paired with
                // UnInstallResultTextChageEvent to avoid firing the handler more than once.
                this.rtbResult.TextChanged += new System.EventHandler(this.rtbResult_TextChanged);
            }
            catch
            { }
        }

        /// <summary>
        /// 移除目标译文的文本改变事件
        /// </summary>
        public void UnInstallResultTextChageEvent()
        {
            try
            {
                // A new delegate to the same method and target compares equal, so -= removes one
                // matching subscription.
                this.rtbResult.TextChanged -= new System.EventHandler(this.rtbResult_TextChanged);
            }
            catch
            { }
        }
        /// <summary>
        /// 本地匹配
        /// </summary>
        public void LocalMatchSentCompare()
        {
            // Puts the matching-sentence window directly above this form, left edges aligned: Top
            // 500 and a window height 120 give Top 380.
            FrmMatchingSent.Instance.Location = new System.Drawing.Point(Left, Top - FrmMatchingSent.Instance.Height);
        }


        /// <summary>
        /// 焦点至窗体
        /// </summary>
        public void FocusMain()
        {
            // Activate brings the form forward before the target box gets keyboard focus.
            this.Activate();
            this.rtbResult.Focus();
        }

        public void LocalCustom()
        {
            try
            {
                if (ttCustom != null)
                {
                    // Stacks ttCustom above the matching-sentence window when that is visible, and
                    // otherwise directly above this form.
                    if (FrmMatchingSent.Instance.Visible)//设置用户自定义窗口的位置
                    {
                        ttCustom.Left = FrmMatchingSent.Instance.Left;
                        ttCustom.Top = FrmMatchingSent.Instance.Top - ttCustom.Height;
                    }
                    else
                    {
                        ttCustom.Left = Left;
                        ttCustom.Top = Top - ttCustom.Height;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 查找注册浏览器
        /// </summary>
        /// <param name="webNavigate"></param>
        /// <param name="listBrowerExe"></param>
        /// <returns></returns>
        public bool OpenRegisteredBrowser(string webNavigate, List<string> listBrowerExe)
        {
            // Tries each browser name in order by reading its open command from the machine
            // registry, and stops at the first one that starts a process with a nonzero Id.
            // Returns false if the list is null or nothing starts.
            bool isSucceed = false;
            Win32Exception err = null;
            RegistryKey InternetKeyLocalMachineRootKey = Registry.LocalMachine;//注册表项
            string softwareKey = @"SOFTWARE\Clients\StartMenuInternet\";
            if (listBrowerExe != null && InternetKeyLocalMachineRootKey != null)
            {
                foreach (string browerExe in listBrowerExe)
                {
                    // Builds the key path
                    // SOFTWARE\Clients\StartMenuInternet\<name>\shell\open\command in lower case.
                    string registryKey = (softwareKey + browerExe + @"\shell\open\command").ToLower();
                    RegistryKey register = InternetKeyLocalMachineRootKey.OpenSubKey(registryKey);
                    if (register != null)
                    {
                        // GetValue(null) reads the key's default value, which is used as the
                        // executable to start with the URL as its argument.
                        var value = register.GetValue(null).ToString();
                        try
                        {
                            Process p = Process.Start(value, webNavigate);
                            if (p != null && p.Id != 0)
                            {
                                isSucceed = true;
                                break;
                            }
                        }
                        catch (Win32Exception ex)
                        {
                            // Only the most recent Win32Exception is kept. FileNotFoundException
                            // is ignored, and the loop moves on to the next browser.
                            err = ex;
                        }
                        catch (FileNotFoundException)
                        {
                        }
                    }
                }

                // If that kept exception has this error code, the user is asked to install a
                // browser.
                if (err != null && err.ErrorCode == -2147467259)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "亲爱的用户，在您的机器上没有找到可用浏览器，请安装浏览器！", MsgType.MsgBox_Shield, true, this);
                }
            }
            return isSucceed;
        }


        /// <summary>
        /// 查找默认浏览器
        /// </summary>
        /// <param name="webNavigate"></param>
        /// <param name="listBrowerExe"></param>
        /// <returns></returns>
        public bool OpenDefaultBrower(string webNavigate, List<string> listBrowerExe)
        {
            bool isSucceed = false;
            {
                // Starts each entry directly as an executable with the URL, returning true at the
                // first process with a nonzero Id. Start failures are swallowed, and the method
                // returns false when every entry fails.
                foreach (string browerExe in listBrowerExe)
                {
                    try
                    {
                        Process p = Process.Start(browerExe, webNavigate);
                        if (p != null && p.Id != 0)
                        {
                            isSucceed = true;
                            break;
                        }
                    }
                    catch (Win32Exception)
                    {

                    }
                    catch (FileNotFoundException)
                    {
                    }

                }

            }
            return isSucceed;
        }
        //触发文本选择
        public void ttCustom_TranslationEntrySelected()
        {
            // Reads plain text from the clipboard. If the clipboard is busy, a message is shown
            // and clpText stays empty.
            string clpText = string.Empty;
            try
            {
                IDataObject ido = Clipboard.GetDataObject();
                if (ido != null)
                {
                    if (ido.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                    {
                        clpText = (string)ido.GetData(DataFormats.Text);
                    }
                }
            }
            catch (ExternalException)
            {
                Msg.ShowMsgBoxBySys("系统提示", "剪贴板繁忙，请稍候尝试！", MsgType.MsgBox_Shield, true, this);
            }
            // Runs whether or not the clipboard read worked, so the insert may receive an empty
            // string.
            InsertWordToCaret(clpText);//将选择的词条插入光标所在处
        }

        //添加词条到词典
        private void AddTermToDict(string sKey, MatchTerm term)
        {
            // _Dictionary maps a source term to a list of terms. The first entry for a key creates
            // the list; later entries are added only if their Target is new for that key.
            List<MatchTerm> li = null;
            if (!_Dictionary.ContainsKey(sKey))
            {
                li = new List<MatchTerm>();
                li.Add(term);
                _Dictionary.Add(sKey, li);
            }
            else
            {
                li = (List<MatchTerm>)_Dictionary[sKey];
                string tempTarget = term.Target;

                // Matches on Target alone: with "cell" already mapped to A, adding A again changes
                // nothing, and adding B makes two entries.
                MatchTerm tempTerm = li.Find(tempMatchTerm => tempMatchTerm.Target.Equals(tempTarget));
                if (tempTerm == null)
                {
                    li.Add(term);
                }


            }

        }

        /// <summary>
        /// 显示翻译窗体
        /// </summary>
        private void ShowTranslateFormMoreFun()
        {
            try
            {
                #region 变量
                // With no work config, the method returns at once; the finally block still runs
                // InstallTextChanged.
                DocumentConfig tempDocConfig = Globals.ThisAddIn.GetWorkConfig();
                if (tempDocConfig == null)
                {
                    return;
                }

                #endregion

                UnstallTextChanged();
                // FillNewLine works on the source box with text-change handlers detached.
                FillNewLine(rtbCarry);//填充原文
                #region 原始字体

                rtbCarry.Font = new Font(rtbCarry.Font.FontFamily, rtbCarry.Font.Size, rtbCarry.Font.Style); //排版压缩

                // The target box takes the source box's font size, so both boxes show text at the
                // same size.
                rtbResult.Font = new Font(rtbResult.Font.FontFamily, rtbCarry.Font.Size, rtbResult.Font.Style);
                #endregion
                // When the target is not protected, a non-empty target gets its caret at the end
                // and is scrolled to it.
                if (!rtbResult.SelectionProtected)
                {
                    if (rtbResult.Text.Length == 0)
                    {
                        rtbResult.Text = "";
                    }
                    else
                    {
                        rtbResult.Select(rtbResult.TextLength, 0);
                        rtbResult.ScrollToCaret();
                    }
                }
                InstallResultTextChageEvent();

                #region 机器译文设置
                ttCustom.Visible = false;
                rtbCarry.DeselectAll();
                // Sets the origin label and rate by match type. A Private rate is floored (87.6
                // shows "87%") while a Share rate shows as stored (87.6 shows "87.6%"). Machine,
                // NotRead and CustomDict show the localised "无". Any other type leaves the labels
                // from the previous record.
                if (_Record.MatchType == TUseTranslate.Private)
                {
                    lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("用户库");
                    var ratingRate = Math.Floor(_Record.MatchRate);
                    lblRate.Text = ratingRate.ToString() + "%";
                }
                else if (_Record.MatchType == TUseTranslate.Share)
                {
                    lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("公共库");
                    lblRate.Text = _Record.MatchRate.ToString() + "%";
                }
                else if (_Record.MatchType == TUseTranslate.Machine)
                {
                    lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("机器");
                    lblRate.Text = MultiLanSwitchMana.GetALanguageText("无");
                }
                else if (_Record.MatchType == TUseTranslate.NotRead)
                {
                    lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("暂无");
                    lblRate.Text = MultiLanSwitchMana.GetALanguageText("无");
                }
                else if (_Record.MatchType == TUseTranslate.CustomDict)
                {
                    lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("自定义");
                    lblRate.Text = MultiLanSwitchMana.GetALanguageText("无");
                }
                ColorSwitching(lblRate);
                #endregion

                // Clears the previous record's terms, dictionary and highlight lists before this
                // record fills them.
                listTerm.Clear();
                _Dictionary.Clear();
                highLightTermList.Clear();
                highLightWordList.Clear();


                #region 术语高亮，词典刷新
                if (_Record.matchTerms != null && _Record.matchTerms.Count > 0)
                {
                    // All terms are highlighted in one call. listTerm then keeps the first term
                    // for each source, while _Dictionary keeps every distinct target for each
                    // source.
                    HighlightTerm(rtbCarry, _Record.matchTerms, null, tempDocConfig);
                    foreach (MatchTerm term in _Record.matchTerms)
                    {

                        string sKey = term.Source;
                        string sTarget = term.Target;
                        MatchTerm mtCur = listTerm.Find(term2 => term2.Source.Equals(sKey));
                        if (mtCur == null)
                        {
                            listTerm.Add(term);
                        }
                        AddTermToDict(sKey, term);
                    }
                }
                #endregion

                //常用词标记
                if (_Record.WordArr != null)
                {
                    // Common words are highlighted only when the record carries a word array.
                    HighlightWord(rtbCarry, _Record.WordArr, null, tempDocConfig);
                }
                // Logs the elapsed time from sw after term marking.
                PubFunction.TestMsg("标记术语", sw.ElapsedMilliseconds.ToString());

                #region 提问开关
                rtbInterChangeTemp.Clear();
                // The question button is shown only when the current document has a non-empty
                // name.
                if (tempDocConfig.CurDocName != null && tempDocConfig.CurDocName.Length > 0)
                {
                    tlsBtnQuestion.Visible = true;
                }
                else
                {
                    tlsBtnQuestion.Visible = false;
                }
                #endregion
                #region 匹配窗体显示

                // When the matching window is visible, contrasts for the trimmed source are
                // computed and handed to it now; otherwise it is cleared with the source text.
                if (FrmMatchingSent.Instance.Visible)
                {
                    List<SentenceContrast> scLi = GetSentenceContrasts(rtbCarry.Text.Trim());
                    FrmMatchingSent.Instance.SentenceContrasts = scLi;
                }
                else
                {
                    FrmMatchingSent.Instance.Clear(rtbCarry.Text);
                }
                #endregion

                #region 撤销翻译的按钮状态
                Bookmark fromBkmk;
                Bookmark toBkmk;

                // Sets the undo button the same way as RefreshCancelTranslationButton, but goes
                // through Invoke (which waits) when called from another thread.
                int result = WordOptFunc.GetTransBookMarkFromARange(Globals.ThisAddIn.Application.Selection.Range, out fromBkmk, out toBkmk);

                if (result != 0)
                {
                    if (tsBtnUndo.InvokeRequired)
                    {
                        tsBtnUndo.Invoke(new MethodInvoker(delegate
                        {
                            tsBtnUndo.Enabled = false;
                        }));
                    }
                    else
                    {
                        tsBtnUndo.Enabled = false;
                    }
                }
                else
                {
                    if (tsBtnUndo.InvokeRequired)
                    {
                        tsBtnUndo.Invoke(new MethodInvoker(delegate
                        {
                            tsBtnUndo.Enabled = true;
                        }));
                    }
                    else
                    {
                        tsBtnUndo.Enabled = true;
                    }
                }

                #endregion

                List<FooterInfo> list = UserTrans.WordsWithFooterInfoList;
                int repeatNo = 0;
                float offsetNew = 0;
                int keyWordIndex = 0;
                #region 角标处理
                // WM_SETREDRAW 0 stops both boxes repainting during the many Select and format
                // calls below; redraw is turned back on after the loop.
                SendMessage(rtbCarry.Handle, WM_SETREDRAW, 0, IntPtr.Zero);//取消刷新
                SendMessage(rtbResult.Handle, WM_SETREDRAW, 0, IntPtr.Zero);//取消刷新
                SupbscriptInfoForResult = new List<SupbscriptInfo>();
                SupbscriptInfoForCarry = new List<SupbscriptInfo>();
                // For each footer entry with text, every case-insensitive occurrence of WordText
                // in each box has one character, at its start plus info.Index, shifted by
                // info.Offset and drawn two points smaller.
                foreach (var info in list)
                {
                    if (info != null && info.WordText != string.Empty)
                    {
                        repeatNo = 0;
                        offsetNew = rtbCarry.Font.Size - 2;
                        int findIndex = rtbCarry.Text.IndexOf(info.WordText, repeatNo, StringComparison.OrdinalIgnoreCase);
                        while (findIndex != -1)
                        {
                            // With WordText "m2", Index 1 and a positive Offset, a match at 40
                            // raises the character at 41. The record stores the range 41 to 42,
                            // the first letter "m", and raised = true.
                            keyWordIndex = findIndex + info.Index;
                            rtbCarry.Select(keyWordIndex, 1);
                            rtbCarry.SelectionCharOffset = info.Offset;
                            rtbCarry.SelectionFont = new Font(rtbCarry.SelectionFont.Name, offsetNew);
                            // Searching resumes one character after the match start, so
                            // overlapping occurrences are found too.
                            repeatNo = findIndex + 1;
                            findIndex = rtbCarry.Text.IndexOf(info.WordText, repeatNo, StringComparison.OrdinalIgnoreCase);
                            //获取角标记录
                            SupbscriptInfoForCarry.Add(new SupbscriptInfo(keyWordIndex, keyWordIndex + 1, info.WordText[0].ToString(), info.Offset > 0, info.Offset < 0));
                        }

                        repeatNo = 0;
                        // In the target box, a size of 2 or less falls back to 7 points.
                        offsetNew = rtbResult.Font.Size - 2;
                        //最小显示尺寸为7
                        if (offsetNew <= 0)
                        {
                            offsetNew = 7;
                        }
                        findIndex = rtbResult.Text.IndexOf(info.WordText, repeatNo, StringComparison.OrdinalIgnoreCase);
                        while (findIndex != -1)
                        {
                            keyWordIndex = findIndex + info.Index;
                            rtbResult.Select(keyWordIndex, 1);
                            rtbResult.SelectionCharOffset = info.Offset;
                            rtbResult.SelectionFont = new Font(rtbResult.SelectionFont.Name, offsetNew);
                            repeatNo = findIndex + 1;
                            findIndex = rtbResult.Text.IndexOf(info.WordText, repeatNo, StringComparison.OrdinalIgnoreCase);
                            //获取角标记录
                            SupbscriptInfoForResult.Add(new SupbscriptInfo(keyWordIndex, keyWordIndex + 1, info.WordText[0].ToString(), info.Offset > 0, info.Offset < 0));
                        }
                    }
                }
                //移动到尾部。
                rtbCarry.Select(rtbCarry.Text.Length, 1);
                // Puts the selection at the end of each box, so the last formatted character is no
                // longer selected.
                rtbResult.Select(rtbResult.Text.Length, 1);
                // Turns redraw back on; the Refresh calls that follow repaint all the formatting
                // at once.
                SendMessage(rtbCarry.Handle, WM_SETREDRAW, 1, IntPtr.Zero);//启动刷新
                SendMessage(rtbResult.Handle, WM_SETREDRAW, 1, IntPtr.Zero);//启动刷新
                rtbCarry.Refresh();
                rtbResult.Refresh();

                #endregion

                //刷新翻译开关状态
                RefreshXmlTag(_Record);

                // Logs the elapsed time from sw after the whole update.
                PubFunction.TestMsg("原句不同窗体更新", sw.ElapsedMilliseconds.ToString());
            }
            catch
            {

            }
            finally
            {
                // Runs after success, a swallowed exception, or the early return, so the
                // text-change handlers are always reattached.
                InstallTextChanged();
            }
        }

    
    }
}
