/*
 * Holds the state and behaviour of the floating translation window: the current TransRecord, term
 * lists, history, tooltip placement and keyboard handling. The read-only source box feeds mouse
 * positions to tooltip placement. The target box's key handler either saves and moves to the next
 * sentence or dispatches configured shortcuts. Saving writes the translation into Word through
 * UserTrans and appends the pair to the corpus asynchronously. It then drops the pair from history
 * and clears the document's undo stack before NextSentTranslate moves on. Shared and local match
 * records are merged into one candidate list for the comparison window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 浮动翻译窗口：当前记录、术语与高亮、历史、取词提示、快捷键、保存译文
    /// </summary>
    public partial class FrmPicWords : PicWordsWordBase
    {
        #region 字段

        /// <summary>
        /// The current translation record. It is replaced through Record and read when saving and
        /// when building candidates.
        /// </summary>
        private TransRecord _Record = new TransRecord();
        /// <summary>
        /// Exposed only while the window is visible; see DocConfig.
        /// </summary>
        private DocumentConfig _DocConfig;
        private readonly XmlRichTextBoxManager _XmlManager = new XmlRichTextBoxManager();
        /// <summary>
        /// Handed to the tooltip in the constructor.
        /// </summary>
        private readonly Dictionary<string, List<MatchTerm>> _Dictionary = new Dictionary<string, List<MatchTerm>>();
        /// <summary>
        /// Terms addressed by list position through Alt+1 to Alt+4 in FrmPicWords_KeyDown.
        /// </summary>
        private readonly List<MatchTerm> listTerm = new List<MatchTerm>();
        private readonly List<WordTraces> highLightTermList = new List<WordTraces>();
        private readonly List<WordTraces> highLightWordList = new List<WordTraces>();
        private readonly List<HistorySent> historySentList = new List<HistorySent>();
        /// <summary>
        /// Holds at most the last two mouse positions in the source box, which is enough for one
        /// movement direction.
        /// </summary>
        private readonly List<Point> lstRecordPoints = new List<Point>();
        private readonly List<string> lsFontSize = new List<string> { "9", "10.5", "12", "14" };
        private readonly List<string> lsWindowSize = new List<string> { "1", "1.25", "1.5" };
        /// <summary>
        /// Separator characters: whitespace including \v, ASCII punctuation and full-width Chinese
        /// punctuation.
        /// </summary>
        private static readonly char[] WordFilter = " ,.;:!?\"'()[]{}<>/\\\r\n\t\v，。；：！？、“”‘’（）【】《》".ToCharArray();
        private readonly Stopwatch sw = new Stopwatch();
        public string preWord = "";
        public string questionSrc = "";
        /// <summary>
        /// Passed to SaveTrans and to the corpus append, then reset to false after each save.
        /// </summary>
        private bool targetHaveChage;
        private string tmpTarText = "";
        private Point point;
        private Point oldPoint;
        private bool isMouseDown;
        private int[] previousSelect;
        /// <summary>
        /// Defaults to Ctrl+Enter, matching the menu item checked in the designer.
        /// </summary>
        private GoToNextKeyboardShortcutsEnum GoToNextKeyboardShortcuts = GoToNextKeyboardShortcutsEnum.CTRL_ENTER;
        private bool ImeModeChage;
        private bool _catchTooltipOnce;
        private int originalHeight, endHeight, firstSavedX, firstSavedY;
        private readonly int oriHeight, oriWith;

        /// <summary>
        /// Win32 message and command values used with the SendMessage and IME imports below.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_DRAGMOVE = 0xF012;
        private const int IME_CHOTKEY_SHAPE_TOGGLE = 0x11;

        /// <summary>
        /// The two SendMessage overloads let lParam be passed either as a pointer or as an int.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        private static extern bool SetCursorPos(int x, int y);
        [DllImport("user32.dll")]
        private static extern void mouse_event(MouseEventFlag flags, int dx, int dy, int data, UIntPtr extraInfo);
        [DllImport("user32.dll")]
        private static extern int GetWindowRect(IntPtr hWnd, out Rect lpRect);
        [DllImport("imm32.dll")]
        private static extern IntPtr ImmGetContext(IntPtr hWnd);
        [DllImport("imm32.dll")]
        private static extern bool ImmGetOpenStatus(IntPtr himc);
        [DllImport("imm32.dll")]
        private static extern bool ImmGetConversionStatus(IntPtr himc, ref int lpdw, ref int lpdw2);
        [DllImport("imm32.dll")]
        private static extern int ImmSimulateHotKey(IntPtr hWnd, int lngHotkey);

        #endregion

        public FrmPicWords()
        {
            InitializeComponent();
            // ttCustom is only declared by InitializeComponent and is created here because its
            // constructor takes the term dictionary.
            ttCustom = new ParaphraseToolTip(_Dictionary);
            ttCustom.TranslationEntrySelected += ttCustom_TranslationEntrySelected;
            // Both fields are readonly, so the original size can be captured only here, after the
            // designer layout is applied.
            oriHeight = Height;
            oriWith = Width;
            // The 500 ms timer starts at construction, not when the form is first shown.
            timer1.Start();
        }

        #region 属性

        public static FrmPicWords Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Xml标记管理
        /// </summary>
        public XmlRichTextBoxManager XmlManager
        {
            get { return _XmlManager; }
        }

        /// <summary>
        /// 当前翻译记录
        /// </summary>
        public TransRecord Record
        {
            get { return _Record; }
            set { _Record = value; }
        }

        /// <summary>
        /// 窗口显示时工作的文档配置
        /// </summary>
        public DocumentConfig DocConfig
        {
            // Returns null while the form is hidden even though the stored value is kept; the
            // value is returned again once the form is visible.
            get { return Visible ? _DocConfig : null; }
            set { _DocConfig = value; }
        }

        public override RichTextBox TarTextBox
        {
            get { return rtbResult; }
        }

        public override RichTextBox SrcTextBox
        {
            get { return rtbCarry; }
        }

        #endregion

        /// <summary>
        /// 文档窗口没有找到（句柄为0）时不设所属窗口
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            // A null owner or one with a zero handle falls back to an ownerless Show. Because
            // `new` hides the base method, calls made through a base-typed reference skip this
            // check.
            if (owner == null || owner.Handle == IntPtr.Zero)
            {
                base.Show();
            }
            else
            {
                base.Show(owner);
            }
        }

        #region 原文框

        private void rtbCarry_MouseDown(object sender, MouseEventArgs e)
        {
            isMouseDown = true;
        }

        private void rtbCarry_MouseMove(object sender, MouseEventArgs e)
        {
            point = e.Location;
            lstRecordPoints.Add(e.Location);
            // A sliding window: with A and B stored, adding C leaves B and C.
            if (lstRecordPoints.Count > 2)
            {
                lstRecordPoints.RemoveAt(0);
            }
        }

        /// <summary>
        /// 原文中的手动换行（\v）显示为换行
        /// </summary>
        private void FillNewLine(RichTextBox rtb)
        {
            // Each \v becomes a space plus \n, so the text grows by one character per break;
            // "a\vb" (3 characters) becomes "a \nb" (4), and offsets into the old text no longer
            // match.
            rtb.Text = rtb.Text.Replace("\v", " \n");
        }

        /// <summary>
        /// 按鼠标的移动方向把提示放在光标的另一侧
        /// </summary>
        private MouseMoveDirectionEnum IdentifiedMouseMovementDirection(List<Point> points)
        {
            MouseMoveDirectionEnum direction = MouseMoveDirectionEnum.None;
            if (points.Count >= 2)
            {
                // Only the last two points are compared. With fewer than two, the result is None
                // and the tooltip stays where it was.
                Point from = points[points.Count - 2], to = points[points.Count - 1];
                // Screen Y grows downward, so a smaller Y means upward movement. An equal Y leaves
                // None even when X changed.
                if (to.Y < from.Y)
                {
                    direction = to.X < from.X ? MouseMoveDirectionEnum.LeftUp : to.X > from.X ? MouseMoveDirectionEnum.RightUp : MouseMoveDirectionEnum.Up;
                }
                else if (to.Y > from.Y)
                {
                    direction = to.X < from.X ? MouseMoveDirectionEnum.LeftDown : to.X > from.X ? MouseMoveDirectionEnum.RightDown : MouseMoveDirectionEnum.Down;
                }
                Point screen = rtbCarry.PointToScreen(to);
                bool up = direction == MouseMoveDirectionEnum.Up || direction == MouseMoveDirectionEnum.LeftUp || direction == MouseMoveDirectionEnum.RightUp;
                // Moving up puts the tooltip 20 px plus the offset below the cursor; any other
                // direction, None included, puts it above by its own height plus the offset. For
                // example, with the cursor at Y 300 and a tooltip height of 80, moving up gives
                // 320 plus the offset, and moving down gives 220 minus the offset.
                ttCustom.Location = new Point(screen.X + CURSOR_OFFSET_FOLLOWED_X, up ? screen.Y + 20 + CURSOR_OFFSET_FOLLOWED_Y : screen.Y - ttCustom.Height - CURSOR_OFFSET_FOLLOWED_Y);
            }
            return direction;
        }

        #endregion

        #region 匹配句与状态

        /// <summary>
        /// 候选句：公共库匹配与本地库匹配（匹配率为0-1的小数）
        /// </summary>
        private List<SentenceContrast> GetSentenceContrasts(string src)
        {
            List<SentenceContrast> list = new List<SentenceContrast>();
            // Shared matches are listed before local ones. Shared rates are passed as MatchRate /
            // 100, local machRate is passed as is, and every entry carries an empty diff list.
            if (_Record.matchSents != null)
            {
                foreach (MatchSent ms in _Record.matchSents)
                {
                    list.Add(new SentenceContrast(src, ms.Source, ms.MatchRate / 100, ms.Target, new List<MatchCompareDiff>(), TUseTranslate.UseBaiduMT,
                        Helper.ConvertIntDateTime(ms.Addtime).ToString(), ms.Username, ms.AuditStatus, ms));
                }
            }
            if (_Record.locationSentsArrayList != null)
            {
                foreach (MatchSentRecordForUser rec in _Record.locationSentsArrayList)
                {
                    // Local targets are HTML-decoded and wrapped in a new MatchSent with an empty
                    // Tmtype; the adder, time and audit fields stay empty.
                    MatchSent ms = new MatchSent { Source = rec.src, Target = Helper.HtmlDecode(rec.tar), MatchRate = rec.machRate, Tmtype = "" };
                    list.Add(new SentenceContrast(src, rec.src, rec.machRate, ms.Target, new List<MatchCompareDiff>(), TUseTranslate.UseLocalMT, "", "", "", ms));
                }
            }
            return list;
        }

        private void tsBtnMatchCompare_Click(object sender, EventArgs e)
        {
            FrmMatchingSent frm = FrmMatchingSent.Instance;
            // Works as a toggle: a visible comparison window is hidden. Otherwise the candidates
            // are rebuilt from the trimmed source before the window is shown, owned by this form.
            if (frm.Visible)
            {
                frm.Hide();
                return;
            }
            frm.SentenceContrasts = GetSentenceContrasts(rtbCarry.Text.Trim());
            LocalMatchSentCompare();
            frm.Show(this);
        }

        /// <summary>
        /// 没有候选句时的状态
        /// </summary>
        public void ClearStatus()
        {
            lblRate.Text = MultiLanSwitchMana.GetALanguageText("无");
            ColorSwitching(lblRate);
        }

        /// <summary>
        /// 候选句选定后的状态
        /// </summary>
        public void UpdateStatus(SentenceContrast sent)
        {
            _Record.Target = sent.MatchSentTranslation;
            // Candidate rates are fractions while the record holds a percentage, so 0.85 is stored
            // as 85.
            _Record.MatchRate = sent.MatchRate * 100;
            SetSentMessage(sent.Adduser, sent.Addtime, sent.Auditstatus, "");
            ColorSwitching(lblRate);
        }

        /// <summary>
        /// 取词提示的位置
        /// </summary>
        public void LocateTooltip()
        {
            LocalCustom();
        }

        /// <summary>
        /// 质疑当前句：记入本地库，保存时译文以绿色显示
        /// </summary>
        private void tlsBtnQuestion_Click(object sender, EventArgs e)
        {
            string src = rtbCarry.Text.Trim();
            // An empty source does nothing, and questionSrc is set only when AddZhiYi reports
            // success.
            if (src.Length == 0)
            {
                return;
            }
            if (Translate.Instance.AddZhiYi(src, rtbResult.Text.Trim()))
            {
                questionSrc = src;
                Msg.ShowMsgBoxBySys("系统提示", "质疑已提交！", MsgType.Info, true, this);
            }
            else
            {
                Msg.ShowMsgBoxBySys("系统提示", "质疑提交失败！", MsgType.Error, true, this);
            }
        }

        #endregion

        #region 上下标与保存

        /// <summary>
        /// 译文框中的上标、下标字符
        /// </summary>
        private List<SupbscriptInfo> CheckSupbscriptInfo(RichTextBox rtb, ref bool isUseSubpscript)
        {
            List<SupbscriptInfo> list = new List<SupbscriptInfo>();
            int selStart = rtb.SelectionStart, selLength = rtb.SelectionLength;
            // Positions are relative to the trimmed text, and offset finds where that text begins
            // in the box. For "  H2O", offset is 2, so '2' is checked at box position 3 and
            // recorded as 1 to 2.
            string text = rtb.Text.Trim();
            int offset = rtb.Text.IndexOf(text, StringComparison.Ordinal);
            for (int i = 0; i < text.Length; i++)
            {
                rtb.Select(offset + i, 1);
                // A positive SelectionCharOffset is recorded as superscript and a negative one as
                // subscript.
                if (rtb.SelectionCharOffset != 0)
                {
                    list.Add(new SupbscriptInfo(i, i + 1, text[i].ToString(), rtb.SelectionCharOffset > 0, rtb.SelectionCharOffset < 0));
                }
            }
            // Each character was selected in turn, so the user's original selection is put back
            // here.
            rtb.Select(selStart, selLength);
            isUseSubpscript = list.Count > 0;
            return list;
        }

        /// <summary>
        /// 译文写回文档并存入本地库
        /// </summary>
        private void SaveSent(DocumentConfig docConfig, string tmtype, string tmUserName)
        {
            string src = rtbCarry.Text.Trim();
            string tar = GetXmlText(rtbResult.Text.Trim());
            TTransInfo aTransInfo = new TTransInfo(true);
            aTransInfo.TarText = tar;
            aTransInfo.TarType = _Record.MatchType;
            aTransInfo.MatchRate = _Record.MatchRate;
            aTransInfo.Transed = _Record.Transed;
            aTransInfo.tmtype = tmtype;
            aTransInfo.IsXmlText = XmlManager.HasData;
            // The translation is written into Word first. The pair then goes to the corpus through
            // the delegate's BeginInvoke, so this method returns without waiting for that append.
            UserTrans.Instance.SaveTrans(aTransInfo, false, docConfig, targetHaveChage, tmtype);
            AppendSentenceDelegate append = Translate.Instance.AppendSentence;
            append.BeginInvoke(src, tar, docConfig, targetHaveChage, _Record.Transed ? 1 : 0, tmtype, tmUserName, null, null);
            // Both calls above read targetHaveChage before it is reset, so the reset has to stay
            // last.
            BeginRemoveHistory(src);
            targetHaveChage = false;
        }

        /// <summary>
        /// 保存当前译文并跳到下一句
        /// </summary>
        private void GoToNextSentence()
        {
            // Invalid XML markup stops the whole step: nothing is saved and the window does not
            // move on.
            if (!CheckXmlText())
            {
                return;
            }
            DocumentConfig doc = Globals.ThisAddIn.GetWorkConfig();
            // Saves only when both boxes have text; an empty target still moves on without saving.
            if (rtbCarry.Text.Trim().Length > 0 && rtbResult.Text.Trim().Length > 0)
            {
                bool isUseSubpscript = false;
                // The script positions are set on doc before SaveSent, which passes the same doc
                // to SaveTrans.
                doc.SubpscriptList = CheckSupbscriptInfo(rtbResult, ref isUseSubpscript);
                doc.IsUseSubpscript = isUseSubpscript;
                SaveSent(doc, Translate.Instance.GetTmtype(), Translate.Instance.GetTmUserName());
                // Clearing Word's undo stack right after the save means the written translation
                // cannot be undone from Word's own undo.
                doc.WordDocument.UndoClear();
            }
            string srcText = "";
            TTransInfo aTransInfo = new TTransInfo(true);
            bool isNeedAsyn;
            // When a next sentence is found, the selection event is raised to refresh the window;
            // FocusMain runs in either case.
            if (UserTrans.Instance.NextSentTranslate(ref srcText, ref aTransInfo, doc, true, out isNeedAsyn))
            {
                Globals.ThisAddIn.OnWordSelectionEvent();
            }
            FocusMain();
        }

        #endregion

        /// <summary>
        /// 撤销光标处的译文（功能区"撤销译文"）
        /// </summary>
        public void CancelTranslation()
        {
            // Calls the toolbar handler directly rather than through PerformClick, so it runs even
            // while the button is disabled.
            tsBtnUndo_Click(tsBtnUndo, EventArgs.Empty);
        }

        #region 快捷键

        /// <summary>
        /// 译文框快捷键：跳转下一句、缩放、字号、复制原文、匹配对比、隐藏、撤销译文、添加术语
        /// </summary>
        private void ProcessRichTextBoxKeyDown(KeyEventArgs e)
        {
            // Only the configured combination moves on. Under CTRL_ENTER a plain Enter falls
            // through to shortcut matching, and under ENTER a Ctrl+Enter does.
            if (e.KeyCode == Keys.Enter && ((GoToNextKeyboardShortcuts == GoToNextKeyboardShortcutsEnum.ENTER && e.Modifiers == Keys.None)
                || (GoToNextKeyboardShortcuts == GoToNextKeyboardShortcutsEnum.CTRL_ENTER && e.Modifiers == Keys.Control)))
            {
                // SuppressKeyPress keeps the Enter from being typed into the target box.
                e.SuppressKeyPress = true;
                GoToNextSentence();
                return;
            }
            KeyboardShortcutsHelper keys = KeyboardShortcutsHelper.Instance;
            string pressed = keys.OrganizeSysKeyboardShortcuts(e);
            // Handled is set first and cleared in the final else, so only a matched shortcut
            // consumes the key.
            e.Handled = true;
            if (pressed == keys.ResizeWindowShortcut)
            {
                ZoomWindowScaling(NextWinSize());
            }
            else if (pressed == keys.ChangeFontSizeShortcut)
            {
                ChangeFontSize(new List<RichTextBox> { rtbCarry }, NextFontSize());
            }
            else if (pressed == keys.CopyTextShortcut)
            {
                // Replaces the target's current selection, or inserts at the caret, with the
                // trimmed source.
                rtbResult.SelectedText = rtbCarry.Text.Trim();
            }
            else if (pressed == keys.MatchingWordsContrastShortcut)
            {
                tsBtnMatchCompare.PerformClick();
            }
            else if (pressed == keys.UndoTranslate)
            {
                tsBtnUndo.PerformClick();
            }
            else if (pressed == keys.AddTerm)
            {
                tsBtnAddTerm_Click(null, null);
            }
            else if (pressed == keys.FilterKeyboardShortcutsString(SysConfig.Instance.HideAidedTransWindow))
            {
                // Unlike the other shortcuts, the hide shortcut is read from SysConfig and passed
                // through FilterKeyboardShortcutsString on every key press.
                lbClose_Click(null, null);
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Alt+1至Alt+4：把第n个术语的译文插入译文框
        /// </summary>
        public void FrmPicWords_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Alt && e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D4)
            {
                // D1 to D4 map to indexes 0 to 3, so Alt+3 gives 2. _curTermIndex is set before
                // the bounds check, and an index past the end of listTerm leaves the key
                // unhandled.
                _curTermIndex = e.KeyCode - Keys.D1;
                if (_curTermIndex < listTerm.Count)
                {
                    rtbResult.SelectedText = listTerm[_curTermIndex].Target;
                    e.Handled = true;
                }
            }
        }

        #endregion
    }
}
