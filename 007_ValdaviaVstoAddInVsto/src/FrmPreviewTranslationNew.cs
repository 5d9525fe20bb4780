/*
 * Shows a source file and its machine translation in one of two layouts, up/down or left/right,
 * each a pair of MyRichTextBox controls, and keeps each pair scrolled together. LoadFromFile fills
 * the up/down pair from the files and copies their text and per-line arrays into the left/right
 * pair. Clicking a line colours it and the line with the same index in the partner box, after
 * clearing the previous highlight recorded in oldArrayListIndex. Scroll sync works by posting
 * WM_VSCROLL messages through user32, and closing only hides the form so the shared instance can
 * be shown again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Task = System.Threading.Tasks.Task;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FrmPreviewTranslationNew : Form
    {
        /// <summary>
        /// The form handed out by Instance, built when the type is first used; FormClosing hides it
        /// instead of closing it, so the same object and its loaded text persist between showings.
        /// </summary>
        private static FrmPreviewTranslationNew _instance = new FrmPreviewTranslationNew();
        /// <summary>
        /// Client height minus the toolbar, the space the visible panel fills; with the designer
        /// sizes 647 - 25 = 622, so each up/down box gets (622 - 5) / 2 = 308 pixels and the
        /// remainder separates them.
        /// </summary>
        private int fullPreviewHeight;
        /// <summary>
        /// Regular-weight copy of the target box's font (SimSun 10 from the designer), used to
        /// reset highlighted lines to plain text.
        /// </summary>
        private Font font;
        /// <summary>
        /// Static, so it is shared by every instance, unlike the two loaded paths below; nothing in
        /// this class clears it, so hiding the form on close does not force a reload.
        /// </summary>
        private static bool IsShow = false;
        private string loadedSrcFile;
        private string loadedTarFile;
        /// <summary>
        /// nBar 1 in the calls below is the vertical scroll bar (SB_VERT).
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetScrollPos")]
        private static extern int SetScrollPos(IntPtr hwnd, int nBar, int nPos, bool bRedraw);
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetScrollPos")]
        private static extern int GetScrollPos(IntPtr hwnd, int nBar);
        /// <summary>
        /// Used with message 0x115 (WM_VSCROLL); posting queues the scroll so it is processed after
        /// the current handler returns instead of re-entering it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(IntPtr hWnd, int nBar, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "GetScrollRange", CharSet = System.Runtime.InteropServices.CharSet.Auto)]//取滚动范围系统接口声明
        private static extern bool GetScrollRange(IntPtr hWnd, int nBar, out int lpMinPos, out int lpMaxPos);

        /// <summary>
        /// Builds the form in the up/down layout with the left/right panel hidden, splits the
        /// preview height between the two up/down boxes, resets their text to the plain font and
        /// colour, and links each box's scroll messages to its partner.
        /// </summary>
        public FrmPreviewTranslationNew()
        {
            InitializeComponent();
            tsbUpDownLayout.Checked = true;
            tsbLeftRightLayout.Checked = false;
            pnlUpDown.Visible = true;
            pnlLeftRight.Visible = false;
            fullPreviewHeight = this.ClientSize.Height - toolStrip1.Height;
            pnlUpDown.Height = fullPreviewHeight;
            rtbUpDownSrc.Height = (fullPreviewHeight - 5) / 2;
            rtbUpDownTar.Height = (fullPreviewHeight - 5) / 2;
            font = new Font(rtbUpDownTar.Font.FontFamily.Name, rtbUpDownTar.Font.Size, FontStyle.Regular);

            rtbUpDownTar.Focus();
            rtbUpDownTar.Select(0, rtbUpDownTar.Text.Length);
            rtbUpDownTar.SelectionFont = font;
            rtbUpDownTar.SelectionColor = rtbUpDownTar.ForeColor;
            rtbUpDownTar.DeselectAll();

            rtbUpDownSrc.Focus();
            rtbUpDownSrc.Select(0, rtbUpDownSrc.Text.Length);
            rtbUpDownSrc.SelectionFont = font;
            rtbUpDownSrc.SelectionColor = rtbUpDownSrc.ForeColor;
            rtbUpDownSrc.DeselectAll();

            // Each box's SendMessageEvent is forwarded to its partner's Scroll method, so a
            // message raised by one box is replayed on the other box of the same layout.
            rtbLeftRightSrc.SendMessageEvent += rtbLeftRightSrc_SendMessageEvent;
            rtbLeftRightTar.SendMessageEvent += rtbLeftRightTar_SendMessageEvent;
            rtbUpDownSrc.SendMessageEvent += rtbUpDownSrc_SendMessageEvent;
            rtbUpDownTar.SendMessageEvent += rtbUpDownTar_SendMessageEvent;
        }

        private void rtbLeftRightSrc_SendMessageEvent(Message msg)
        {
            rtbLeftRightTar.Scroll(msg);
        }

        private void rtbLeftRightTar_SendMessageEvent(Message msg)
        {
            rtbLeftRightSrc.Scroll(msg);
        }

        private void rtbUpDownSrc_SendMessageEvent(Message msg)
        {
            rtbUpDownTar.Scroll(msg);
        }

        private void rtbUpDownTar_SendMessageEvent(Message msg)
        {
            rtbUpDownSrc.Scroll(msg);
        }

        /// <summary>
        /// Returns the form held in _instance; the null branch builds a new form but does not store
        /// it.
        /// </summary>
        public static FrmPreviewTranslationNew Instance
        {
            get
            {
                if (FrmPreviewTranslationNew._instance == null)
                {
                    return new FrmPreviewTranslationNew();
                }
                return FrmPreviewTranslationNew._instance;
            }
        }

        /// <summary>
        /// Highlights the line under triggerPt in triggerRtb and the line with the same index in
        /// targetRtb, after clearing the lines highlighted last time. Lines are addressed through
        /// arrayListInt, indexed by line: entry [2] is the selection anchor and the negated entry
        /// [1] the length, so the span lies before position [2]. Both boxes need an entry for the
        /// clicked line index.
        /// </summary>
        private void ScrollToCaret(Point triggerPt, MyRichTextBox triggerRtb, MyRichTextBox targetRtb)
        {
            // Read before any selection changes, because reselecting the old line can scroll the
            // box away from where the user clicked.
            int triggerScrollPos = GetScrollPos(triggerRtb.Handle, 1);
            int triggerCharIndex = triggerRtb.GetCharIndexFromPosition(triggerPt);
            int triggerLineIndex = triggerRtb.GetLineFromCharIndex(triggerCharIndex);
            // -1 means no line is highlighted, as set by the layout buttons.
            if (triggerRtb.oldArrayListIndex != -1)
            {
                // isSelf is cleared on both boxes before each selection so the VScroll handlers
                // treat any scrolling it causes as scrolling to mirror.
                triggerRtb.isSelf = false;
                targetRtb.isSelf = false;
                triggerRtb.Select(triggerRtb.arrayListInt[triggerRtb.oldArrayListIndex][2], -triggerRtb.arrayListInt[triggerRtb.oldArrayListIndex][1]);
                triggerRtb.SelectionFont = font;
                triggerRtb.SelectionColor = triggerRtb.ForeColor;
                triggerRtb.DeselectAll();
                triggerRtb.isSelf = false;
                targetRtb.isSelf = false;
                // WM_VSCROLL with SB_THUMBPOSITION (4) in the low word and the saved position in
                // the high word; position 40 gives 4 + 0x10000 * 40 = 0x00280004, returning the
                // trigger box to where it was before the reset.
                PostMessage(triggerRtb.Handle, 0x115, (int)(4 + 0x10000 * triggerScrollPos), 0);
            }
            // The target's old line is reset the same way, but its scroll position is not
            // restored.
            if (targetRtb.oldArrayListIndex != -1)
            {
                triggerRtb.isSelf = false;
                targetRtb.isSelf = false;
                targetRtb.Select(targetRtb.arrayListInt[targetRtb.oldArrayListIndex][2], -targetRtb.arrayListInt[targetRtb.oldArrayListIndex][1]);
                targetRtb.SelectionFont = font;
                targetRtb.SelectionColor = targetRtb.ForeColor;
                targetRtb.DeselectAll();
            }

            triggerRtb.isSelf = false;
            targetRtb.isSelf = false;
            // The font is assigned before Select, so it applies to the selection current at that
            // moment; the red colour comes after Select and so covers the clicked line's span.
            triggerRtb.SelectionFont = new Font("宋体", 10, FontStyle.Bold);
            triggerRtb.Select(triggerRtb.arrayListInt[triggerLineIndex][2], -triggerRtb.arrayListInt[triggerLineIndex][1]);
            triggerRtb.SelectionColor = Color.Red;
            triggerRtb.DeselectAll();
            // Puts the caret back at the clicked character with nothing selected, so the highlight
            // leaves no visible selection.
            triggerRtb.SelectionStart = triggerCharIndex;
            triggerRtb.SelectionLength = 0;
            triggerRtb.isSelf = false;
            targetRtb.isSelf = false;
            targetRtb.SelectionFont = new Font("宋体", 10, FontStyle.Bold);
            // The trigger's line index is used in the target, pairing lines by position.
            targetRtb.Select(targetRtb.arrayListInt[triggerLineIndex][2], -targetRtb.arrayListInt[triggerLineIndex][1]);
            targetRtb.SelectionColor = Color.Red;
            targetRtb.DeselectAll();

            // Both boxes record the same index, so the next click in either box clears this pair
            // of lines.
            triggerRtb.oldArrayListIndex = triggerLineIndex;
            targetRtb.oldArrayListIndex = triggerLineIndex;

        }

        /// <summary>
        /// Reselects the span of the line recorded in oldArrayListIndex; pt is not read. Expects
        /// that index to hold a line highlighted by an earlier click, not -1.
        /// </summary>
        private void SelectLine(Point pt, MyRichTextBox rtb)
        {
            rtb.Select(rtb.arrayListInt[rtb.oldArrayListIndex][2], -rtb.arrayListInt[rtb.oldArrayListIndex][1]);
        }

        public void Show(string srcFile, string tarFile)
        {
            // The files are read on the first call and whenever the paths differ from the ones
            // last loaded; later calls with the same paths just show the form as already loaded.
            if (!IsShow || srcFile != loadedSrcFile || tarFile != loadedTarFile)
            {
                LoadFromFile(srcFile, tarFile);
                loadedSrcFile = srcFile;
                loadedTarFile = tarFile;
                IsShow = true;
            }
            // The form is shown whether or not loading succeeded.
            base.Show();
        }

        /// <summary>
        /// Loads both files into the up/down pair, then copies text and per-line arrays into the
        /// left/right pair so both layouts hold the same content.
        /// </summary>
        public void LoadFromFile(string srcFile, string tarFile)
        {
            try
            {
                // The target's initialisation takes the source's entry count, so the source must
                // load first. A false result only shows an error box; the copying below still
                // runs.
                if (!rtbUpDownSrc.ArrayListInit(0, srcFile))
                {
                    Msg.ShowMsgBoxBySys("错误提示", "内容加载失败！", MsgType.Error);
                }
                if (!rtbUpDownTar.ArrayListInit(rtbUpDownSrc.arrayListStr.Length, tarFile))
                {
                    Msg.ShowMsgBoxBySys("错误提示", "内容加载失败！", MsgType.Error);
                }

                // Only plain Text is copied, so formatting is not carried over. Clone copies just
                // the outer arrays: the inner int rows stay shared with the up/down box.
                rtbLeftRightSrc.Text = rtbUpDownSrc.Text;
                rtbLeftRightSrc.arrayListInt = (int[][])(rtbUpDownSrc.arrayListInt.Clone());
                rtbLeftRightSrc.arrayListStr = (string[])(rtbUpDownSrc.arrayListStr.Clone());

                rtbLeftRightTar.Text = rtbUpDownTar.Text;
                rtbLeftRightTar.arrayListInt = (int[][])(rtbUpDownTar.arrayListInt.Clone());
                rtbLeftRightTar.arrayListStr = (string[])(rtbUpDownTar.arrayListStr.Clone());

            }
            catch (Exception e)
            {
                // Any exception is shown in an information box and not rethrown.
                Msg.ShowMsgBoxBySys("错误信息", e.ToString(), MsgType.Infomation);
            }
        }

        private void test_Load(object sender, EventArgs e)
        {
            MultiLanSwitchMana.RegistryInstance(this);
        }

        /// <summary>
        /// Switches to the left/right layout, clears all highlighting in both boxes and forgets the
        /// highlighted lines before scrolling back to the top.
        /// </summary>
        private void tsbLeftRightLayout_Click(object sender, EventArgs e)
        {
            tsbUpDownLayout.Checked = false;
            tsbLeftRightLayout.Checked = true;
            pnlUpDown.Visible = false;
            pnlLeftRight.Visible = true;
            pnlLeftRight.Height = fullPreviewHeight;
            // With the designer width of 682, (682 - 5) / 2 = 338 pixels per box.
            rtbLeftRightSrc.Width = (this.ClientSize.Width - 5) / 2;
            rtbLeftRightTar.Width = (this.ClientSize.Width - 5) / 2;

            rtbLeftRightTar.Focus();
            rtbLeftRightTar.isSelf = false;
            rtbLeftRightSrc.isSelf = false;
            rtbLeftRightTar.Select(0, rtbLeftRightTar.Text.Length);
            rtbLeftRightTar.SelectionFont = font;
            rtbLeftRightTar.SelectionColor = rtbLeftRightTar.ForeColor;
            rtbLeftRightTar.DeselectAll();

            rtbLeftRightSrc.Focus();
            rtbLeftRightTar.isSelf = false;
            rtbLeftRightSrc.isSelf = false;
            rtbLeftRightSrc.Select(0, rtbLeftRightSrc.Text.Length);
            rtbLeftRightSrc.SelectionFont = font;
            rtbLeftRightSrc.SelectionColor = rtbLeftRightSrc.ForeColor;
            rtbLeftRightSrc.DeselectAll();

            rtbLeftRightTar.oldArrayListIndex = -1;
            rtbLeftRightSrc.oldArrayListIndex = -1;
            // 277 is 0x115, WM_VSCROLL; 0x00010001 + 3 = 0x00010004, SB_THUMBPOSITION with
            // position 1 in the high word, posted to the target box.
            PostMessage(rtbLeftRightTar.Handle, 277, 0x00010001 + 3, 0);
        }

        /// <summary>
        /// Same steps as the left/right handler for the up/down pair, splitting height instead of
        /// width.
        /// </summary>
        private void tsbUpDownLayout_Click(object sender, EventArgs e)
        {
            tsbUpDownLayout.Checked = true;
            tsbLeftRightLayout.Checked = false;
            pnlUpDown.Visible = true;
            pnlLeftRight.Visible = false;
            pnlUpDown.Height = fullPreviewHeight;
            rtbUpDownSrc.Height = (fullPreviewHeight - 5) / 2;
            rtbUpDownTar.Height = (fullPreviewHeight - 5) / 2;

            rtbUpDownTar.Focus();
            rtbUpDownTar.isSelf = false;
            rtbUpDownSrc.isSelf = false;
            rtbUpDownTar.Select(0, rtbUpDownTar.Text.Length);
            rtbUpDownTar.SelectionFont = font;
            rtbUpDownTar.SelectionColor = rtbUpDownTar.ForeColor;
            rtbUpDownTar.DeselectAll();

            rtbUpDownSrc.Focus();
            rtbUpDownTar.isSelf = false;
            rtbUpDownSrc.isSelf = false;
            rtbUpDownSrc.Select(0, rtbUpDownSrc.Text.Length);
            rtbUpDownSrc.SelectionFont = font;
            rtbUpDownSrc.SelectionColor = rtbUpDownSrc.ForeColor;
            rtbUpDownSrc.DeselectAll();

            rtbUpDownSrc.oldArrayListIndex = -1;
            rtbUpDownTar.oldArrayListIndex = -1;
            PostMessage(rtbUpDownTar.Handle, 277, 0x00010001 + 3, 0);
        }

        /// <summary>
        /// Acts only when no text is selected, so a drag selection is left alone rather than
        /// replaced by a line highlight.
        /// </summary>
        private void rtbUpDownSrc_MouseClick(object sender, MouseEventArgs e)
        {
            if (rtbUpDownSrc.SelectedText.Length == 0)
            {
                Point pt = new Point(e.X, e.Y);
                ScrollToCaret(pt, rtbUpDownSrc, rtbUpDownTar);
            }
        }

        private void rtbUpDownTar_MouseClick(object sender, MouseEventArgs e)
        {
            if (rtbUpDownTar.SelectedText.Length == 0)
            {
                Point pt = new Point(e.X, e.Y);
                ScrollToCaret(pt, rtbUpDownTar, rtbUpDownSrc);
            }
        }

        private void rtbLeftRightSrc_MouseClick(object sender, MouseEventArgs e)
        {
            if (rtbLeftRightSrc.SelectedText.Length == 0)
            {
                Point pt = new Point(e.X, e.Y);
                ScrollToCaret(pt, rtbLeftRightSrc, rtbLeftRightTar);
            }
        }

        private void rtbLeftRightTar_MouseClick(object sender, MouseEventArgs e)
        {
            if (rtbLeftRightTar.SelectedText.Length == 0)
            {
                Point pt = new Point(e.X, e.Y);
                ScrollToCaret(pt, rtbLeftRightTar, rtbLeftRightSrc);
            }
        }

        /// <summary>
        /// Unlike the other three double-click handlers, this one first collapses the selection
        /// before reselecting the highlighted line.
        /// </summary>
        private void rtbLeftRightSrc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            rtbLeftRightSrc.SelectionLength = 0;
            Point pt = new Point(e.X, e.Y);
            SelectLine(pt, rtbLeftRightSrc);
        }

        private void rtbUpDownTar_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            SelectLine(pt, rtbUpDownTar);

        }

        private void rtbUpDownSrc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            SelectLine(pt, rtbUpDownSrc);

        }

        private void rtbLeftRightTar_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            SelectLine(pt, rtbLeftRightTar);

        }

        private void rtbLeftRightSrc_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void rtbLeftRightSrc_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Recomputes the preview height and resizes only the layout whose button is checked; the
        /// hidden panel is resized when its button is next clicked.
        /// </summary>
        private void test_Resize(object sender, EventArgs e)
        {
            fullPreviewHeight = this.ClientSize.Height - toolStrip1.Height;
            if (tsbUpDownLayout.Checked)
            {
                pnlUpDown.Height = fullPreviewHeight;
                rtbUpDownSrc.Height = (fullPreviewHeight - 5) / 2;
                rtbUpDownTar.Height = (fullPreviewHeight - 5) / 2;
                rtbUpDownSrc.Focus();

            }
            if (tsbLeftRightLayout.Checked)
            {
                pnlLeftRight.Height = fullPreviewHeight;
                rtbLeftRightSrc.Width = (this.ClientSize.Width - 5) / 2;
                rtbLeftRightTar.Width = (this.ClientSize.Width - 5) / 2;
                rtbLeftRightSrc.Focus();
            }
        }

        /// <summary>
        /// Mirrors this box's vertical position onto its partner. Posting is skipped when the
        /// positions already match, which ends the exchange: when the partner scrolls and raises
        /// its own VScroll, its position equals this one and nothing is posted back. A source
        /// position of 120 posts 4 + 0x10000 * 120 to the target.
        /// </summary>
        private void rtbLeftRightSrc_VScroll(object sender, EventArgs e)
        {
            if (!rtbLeftRightSrc.isSelf)
            {
                int triggerScrollPos = GetScrollPos(rtbLeftRightSrc.Handle, 1);
                int targetScrollPos = GetScrollPos(rtbLeftRightTar.Handle, 1);
                if (triggerScrollPos != targetScrollPos)
                {
                    PostMessage(rtbLeftRightTar.Handle, 0x115, (int)(4 + 0x10000 * triggerScrollPos), 0);
                }
            }
            // Cleared after every event, so a set isSelf suppresses mirroring for one VScroll
            // only.
            rtbLeftRightSrc.isSelf = false;
        }

        /// <summary>
        /// Same as rtbLeftRightSrc_VScroll with the two left/right boxes swapped.
        /// </summary>
        private void rtbLeftRightTar_VScroll(object sender, EventArgs e)
        {
            if (!rtbLeftRightTar.isSelf)
            {
                int triggerScrollPos = GetScrollPos(rtbLeftRightTar.Handle, 1);
                int targetScrollPos = GetScrollPos(rtbLeftRightSrc.Handle, 1);
                if (triggerScrollPos != targetScrollPos)
                {
                    PostMessage(rtbLeftRightSrc.Handle, 0x115, (int)(4 + 0x10000 * triggerScrollPos), 0);
                }
            }
            rtbLeftRightTar.isSelf = false;
        }

        /// <summary>
        /// Same mirroring for the up/down pair, from source to target.
        /// </summary>
        private void rtbUpDownSrc_VScroll(object sender, EventArgs e)
        {
            if (!rtbUpDownSrc.isSelf)
            {
                int triggerScrollPos = GetScrollPos(rtbUpDownSrc.Handle, 1);
                int targetScrollPos = GetScrollPos(rtbUpDownTar.Handle, 1);
                if (triggerScrollPos != targetScrollPos)
                {
                    PostMessage(rtbUpDownTar.Handle, 0x115, (int)(4 + 0x10000 * triggerScrollPos), 0);
                }
            }
            rtbUpDownSrc.isSelf = false;
        }

        /// <summary>
        /// Same mirroring for the up/down pair, from target to source.
        /// </summary>
        private void rtbUpDownTar_VScroll(object sender, EventArgs e)
        {
            if (!rtbUpDownTar.isSelf)
            {
                int triggerScrollPos = GetScrollPos(rtbUpDownTar.Handle, 1);
                int targetScrollPos = GetScrollPos(rtbUpDownSrc.Handle, 1);
                if (triggerScrollPos != targetScrollPos)
                {
                    PostMessage(rtbUpDownSrc.Handle, 0x115, (int)(4 + 0x10000 * triggerScrollPos), 0);
                }
            }
            rtbUpDownTar.isSelf = false;
        }

        private void test_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Keeps the preview above other windows once it has been shown.
        /// </summary>
        private void FrmPreviewTranslationNew_Shown(object sender, EventArgs e)
        {
            this.TopMost = true;
        }

        /// <summary>
        /// Closing is cancelled and the form hidden, so the shared instance and its loaded content
        /// survive for the next Show; the toolbar button for the machine-translation preview is set
        /// back to its up state.
        /// </summary>
        private void FrmPreviewTranslationNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            MenuAndToolBar.Instance.SetBtnState(PubFunction.AddToList(new string[] { MenuAndToolBar.Instance._captionOfPreviewMachineTranslation }), Microsoft.Office.Core.MsoButtonState.msoButtonUp);
            e.Cancel = true;
        }
    }
}
