/*
 * Shows matching candidate sentences one at a time in a borderless, auto-sizing window, with the
 * match sentence, its source and its translation in read-only rich text boxes. Assigning
 * SentenceContrasts resets the view to the first candidate. The arrow buttons and Ctrl+Left/Right
 * step through the list and stop at either end. Every load goes through LoadViewBySentence, which
 * fills the boxes, the match-rate and corpus-source labels, marks differences in red underline,
 * and writes the same rate, translation and status into FrmPicWords.Instance. Menu items show or
 * hide the source and translation panels, and dragging the toolbar moves the window through a
 * Win32 system-move message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public class FrmMatchingSent : Form
    {
        /// <summary>
        /// Win32 message and command values used by tsMatchSentsBar_MouseDown to start a window
        /// move; SC_MOVE + HTCAPTION is sent together as the wParam.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// Releasing the mouse capture before sending WM_SYSCOMMAND lets the window manager take
        /// over the drag that began on the toolbar.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wparam, int lparam);

        /// <summary>
        /// Created on the first read of Instance; setting Instance to null makes the next read
        /// build a fresh form.
        /// </summary>
        private static FrmMatchingSent _instance = null;

        /// <summary>
        /// Zero-based index into SentenceContrasts of the candidate on display. InitSentences
        /// resets it to 0, and the navigation handlers keep it within 0..Count-1.
        /// </summary>
        private int _curSentIndex = 0;

        private List<SentenceContrast> _SentenceContrasts = new List<SentenceContrast>();
        private RichTextBox richTextBoxSpace;
        private SentenceContrast _curSentenceContrast;
        private IContainer components;
        private FlowLayoutPanel flPnlForSentence;
        private Panel pnlBar;
        private ToolStrip tsMatchSentsBar;
        private ToolStripDropDownButton tsdBtnOptionChoose;
        private ToolStripMenuItem tsmiDisplayMatchSrc;
        private ToolStripMenuItem tsmiDisplayTransed;
        private ToolStripLabel tslblMatchRatetip;
        private ToolStripLabel tslblMatchRateValue;
        private Panel pnlMatchSent;
        private ButtonTransparent btnNavRight;
        private ButtonTransparent btnNavLeft;
        public RichTextBox rtbMatchingSent;
        public Panel pnlSrc;
        private RichTextBox rtbSrcSent;
        public Panel pnlTransed;
        private RichTextBox rtbTransedSent;
        private ToolTip toolTip1;
        private Label lblDisplayNav;
        private ToolStripLabel tslblDispCorpusFrom;
        private ToolStripLabel tslblCorpusFrom;
        private ToolStripButton tsBtnAddCorpus;
        /// <summary>
        /// Holds the three visible boxes followed by the spacer box. It is filled on Load and
        /// rebuilt by LoadViewBySentence whenever it does not hold exactly four entries.
        /// </summary>
        public List<RichTextBox> lsRtb = new List<RichTextBox>();




        public FrmMatchingSent()
        {

            InitializeComponent();

            tsmiDisplayMatchSrc.Text = MultiLanSwitchMana.GetALanguageText("显示原文");
            tsmiDisplayTransed.Text = MultiLanSwitchMana.GetALanguageText("显示译文");
            tslblMatchRatetip.Text = MultiLanSwitchMana.GetALanguageText("匹配率：");

            // Off-screen box holding one space with a purple background, with that space selected.
            // HighlightMatchSentence copies its SelectedRtf into the match box as a marker in
            // front of each Different span.
            richTextBoxSpace = new RichTextBox();
            richTextBoxSpace.Text = " ";
            richTextBoxSpace.SelectionStart = 0;
            richTextBoxSpace.SelectionLength = 1;
            richTextBoxSpace.SelectionBackColor = Color.Purple;
        }



        public static FrmMatchingSent Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FrmMatchingSent();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        /// <summary>
        /// Candidate sentences
        /// </summary>
        public List<SentenceContrast> SentenceContrasts
        {
            get
            {
                return _SentenceContrasts;
            }
            // Every assignment runs InitSentences, even for the same list, so the view jumps back
            // to the first candidate. Null or an empty list shows the empty state.
            set
            {
                _SentenceContrasts = value;
                InitSentences(value);
            }
        }

        /// <summary>
        /// Current candidate sentence
        /// </summary>
        public SentenceContrast CurrentSentenceContrast
        {
            get
            {
                return _curSentenceContrast;
            }
            set
            {
                _curSentenceContrast = value;
            }
        }
        /// <summary>
        /// A whitespace-only src empties the source box; any other src is shown untrimmed. src must
        /// not be null, because Trim is called on it. The candidate list and _curSentIndex are left
        /// unchanged.
        /// </summary>
        public void Clear(string src)
        {
            if (src.Trim() == "")
                rtbSrcSent.Text = "";
            else
                rtbSrcSent.Text=src;

            rtbMatchingSent.Text = "";
            rtbTransedSent.Text = "";

            tslblMatchRateValue.Text = "";
            lblDisplayNav.Text = "";
        }
        /// <summary>
        /// Goes through CalcSize, so the inner panels end up 5 px narrower than the form and
        /// auto-sizing stays off.
        /// </summary>
        public void SetWidth(int width)
        {
            CalcSize(width,null);
        }
        /// <summary>
        /// Load sentences sorted by match rate
        /// </summary>
        /// <param name="sents"></param>
        private void InitSentences(List<SentenceContrast> sents)
        {
            _curSentIndex = 0;
            if (sents != null && sents.Count > 0)
            {
                tsBtnAddCorpus.Enabled=true;

                LoadViewBySentence(sents[0]);

                // The label is 1-based; for example, a list of 4 shows "(1/4)".
                lblDisplayNav.Text = "(1/" + sents.Count + ")";// The first one, index starting from 1

                btnNavLeft.Enabled = true;
                btnNavRight.Enabled = true;
            }
            else
            {
                rtbMatchingSent.Text = "";
                rtbSrcSent.Text = "";
                rtbTransedSent.Text = "";

                tslblMatchRateValue.Text = "0%";
                lblDisplayNav.Text = "(0/0)";
                // Restores the same placeholder text the designer gives this label.
                tslblCorpusFrom.Text = "暂无";
     
                tsBtnAddCorpus.Enabled=false;

                btnNavLeft.Enabled = false;
                btnNavRight.Enabled = false;

                // FrmPicWords is cleared only in the empty case; a non-empty list updates it
                // through LoadViewBySentence instead.
                if (FrmPicWords.Instance != null)
                    FrmPicWords.Instance.ClearStatus();
            }
        }

        /// <summary>
        /// Shows the given candidate without touching _curSentIndex or the "(n/m)" label, so
        /// callers that navigate must update both themselves.
        /// </summary>
        public void LoadSentences(SentenceContrast sent)
        {
            LoadViewBySentence(sent);
        }


        /// <summary>
        /// Update the display status based on the currently loaded sentence
        /// </summary>
        /// <param name="sent"></param>
        private void LoadViewBySentence(SentenceContrast sent)
        {
            // Clearing first removes the red underlines and spacer markers left by the previous
            // highlight. With a null sent, only this box is emptied and the other boxes keep their
            // text.
            rtbMatchingSent.Clear();

            if (sent != null)
            {
                rtbMatchingSent.Text = sent.MatchSentence;
                rtbSrcSent.Text = sent.Source;
                rtbTransedSent.Text = sent.MatchSentTranslation;

                // The rate is rounded to two decimals before scaling; for example, a MatchRate of
                // 0.754 rounds to 0.75 and is shown as "75%".
                tslblMatchRateValue.Text = (Math.Round(sent.MatchRate, 2) * 100.0).ToString() + "%";

                FrmPicWords.Instance.lblRate.Text = (Math.Round(sent.MatchRate, 2) * 100.0).ToString() + "%";
                FrmPicWords.Instance.rtbResult.Clear();
                FrmPicWords.Instance.rtbResult.Text = sent.MatchSentTranslation;


                // Any match type other than these two leaves both source labels showing their
                // previous text.
                TUseTranslate matchType = sent.MatchType;
                if (matchType.Equals(TUseTranslate.UseLocalMT))
                {
                    FrmPicWords.Instance.lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("本地");
                    tslblCorpusFrom.Text = MultiLanSwitchMana.GetALanguageText("本地");
                }
                else if (matchType.Equals(TUseTranslate.UseBaiduMT))
                {
                    FrmPicWords.Instance.lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("公共库");
                    tslblCorpusFrom.Text = MultiLanSwitchMana.GetALanguageText("公共库");
                }

                // Makes sure lsRtb holds exactly the four boxes, whether or not Load has already
                // run.
                if (lsRtb.Count == 0)
                {
                    lsRtb.Add(rtbMatchingSent);
                    lsRtb.Add(rtbSrcSent);
                    lsRtb.Add(rtbTransedSent);
                    lsRtb.Add(richTextBoxSpace);
                }
                else if (lsRtb.Count != 4)
                {
                    lsRtb.Clear();
                    lsRtb.Add(rtbMatchingSent);
                    lsRtb.Add(rtbSrcSent);
                    lsRtb.Add(rtbTransedSent);
                    lsRtb.Add(richTextBoxSpace);
                }

                // Runs after Text is set, because the difference positions are character offsets
                // into the match sentence.
                HighlightMatchSentence(rtbMatchingSent, sent);

                // Stored only after the view is filled; tsBtnAddCorpus_Click reads it back through
                // CurrentSentenceContrast.
                _curSentenceContrast = sent;
                FrmPicWords.Instance.UpdateStatus(sent);
            }
        }

        /// <summary>
        /// Expects DifferencePosInfo to hold exactly three entries in the order Less, Different,
        /// More; any other count leaves the text unmarked. Each entry is applied only when its
        /// MatchCompareResult agrees with its slot.
        /// </summary>
        public void HighlightMatchSentence(RichTextBox rtb, SentenceContrast sent)
        {
            if (sent != null && sent.DifferencePosInfo.Count == 3)
            {
                List<MatchCompareDiff> diffs = sent.DifferencePosInfo;

                //(0:Less, 1:Different, 2:More)
                //Insert unnecessary
                if (diffs[0].ListPos.Count > 0 && diffs[0].MatchCompareResult == MatchCompareResult.Less)
                {
                    // Less and More spans are only recoloured, so the text length does not change.
                    foreach (MatchCompareDiff.Pos pos in diffs[0].ListPos)
                    {
                        rtb.SelectionStart = pos.Start;
                        rtb.SelectionLength = pos.Length;
                        rtb.SelectionColor = Color.Red;
                        rtb.SelectionFont = new Font(rtb.Font, FontStyle.Underline);
                    }
                }
                // Missing
                if (diffs[2].ListPos.Count > 0 && diffs[2].MatchCompareResult == MatchCompareResult.More)
                {
                    foreach (MatchCompareDiff.Pos pos in diffs[2].ListPos)
                    {
                        rtb.SelectionStart = pos.Start;
                        rtb.SelectionLength = pos.Length;
                        rtb.SelectionColor = Color.Red;
                        rtb.SelectionFont = new Font(rtb.Font, FontStyle.Underline);
                    }
                }
                // Different
                if (diffs[1].ListPos.Count > 0 && diffs[1].MatchCompareResult == MatchCompareResult.Different)
                {
                    // Each inserted space lengthens the text by one, so j adds one for each space
                    // already inserted.
                    // The third position therefore starts at pos.Start + 2. The Less and More
                    // positions are coloured above, before any insertion, so their offsets still match
                    // the original text.
                    int j = 0;
                    foreach (MatchCompareDiff.Pos pos in diffs[1].ListPos)
                    {
                        // Inserting has no effect on a read-only RichTextBox, so the box is made
                        // writable for each insertion and set back afterwards.
                        rtb.ReadOnly = false;

                        // The spacer's formatted text is read directly, so the system clipboard
                        // is left untouched.
                        string spaceRtf = richTextBoxSpace.SelectedRtf;

                        // The offsets hold only if the positions come in ascending order. For
                        // example, spans at 4 and 9 are coloured at 4 and then at 10, because the
                        // first spacer has shifted the text by one.
                        rtb.SelectionStart = pos.Start + j;
                        rtb.SelectionLength = pos.Length;
                        rtb.SelectionColor = Color.Red;
                        rtb.SelectionFont = new Font(rtb.Font, FontStyle.Underline);

                        // Collapsing the selection to its start makes the spacer go in front of
                        // the span rather than replace it.
                        rtb.SelectionLength = 0;
                        rtb.SelectedRtf = spaceRtf;

                        j++;
                        // The deselect keeps the last coloured span from being left visibly
                        // selected.
                        rtb.ReadOnly = true;
                        rtb.DeselectAll();
                    }
                }

            }
        }

        /// <summary>
        /// Works like CalcSize, except the panels take the full width and auto-sizing is switched
        /// back on afterwards. For example, going from 457 to 500 gives w = 43, and the navigation
        /// controls move 43 px right so they stay at the bar's right end.
        /// </summary>
        public void CalcSizeAfterPnlAutosize(int width,int? height)
        {
            this.AutoSize = false;
            flPnlForSentence.AutoSize = false;

            // The difference must be taken before this.Width is changed, otherwise it would always
            // be zero.
            int w = width - this.Width;

            flPnlForSentence.Width = width;
            this.Width = width;

            pnlBar.Width = flPnlForSentence.Width ;
            pnlMatchSent.Width = flPnlForSentence.Width ;
            pnlSrc.Width = flPnlForSentence.Width ;
            pnlTransed.Width = flPnlForSentence.Width ;

            btnNavLeft.Location = new Point(btnNavLeft.Location.X + w, btnNavLeft.Location.Y);
            btnNavRight.Location = new Point(btnNavRight.Location.X + w, btnNavRight.Location.Y);
            lblDisplayNav.Location = new Point(lblDisplayNav.Location.X + w, lblDisplayNav.Location.Y);

            this.AutoSize = true;
            flPnlForSentence.AutoSize = true;
        }
        /// <summary>
        /// Auto-sizing is turned off so the new width sticks; it stays off after this returns. The
        /// bar and sentence panels are set 5 px narrower than the flow panel.
        /// </summary>
        public void CalcSize(int width, int? height)
        {
            this.AutoSize = false;
            flPnlForSentence.AutoSize = false;

            int w = width - this.Width;

            flPnlForSentence.Width = width;
            this.Width = width;

            pnlBar.Width = flPnlForSentence.Width - 5;
            pnlMatchSent.Width = flPnlForSentence.Width - 5;
            pnlSrc.Width = flPnlForSentence.Width - 5;
            pnlTransed.Width = flPnlForSentence.Width - 5;

            btnNavLeft.Location = new Point(btnNavLeft.Location.X + w, btnNavLeft.Location.Y);
            btnNavRight.Location = new Point(btnNavRight.Location.X + w, btnNavRight.Location.Y);
            lblDisplayNav.Location = new Point(lblDisplayNav.Location.X + w, lblDisplayNav.Location.Y);
        }

        /// <summary>
        /// Adds the four boxes once the form loads.
        /// </summary>
        private void FrmMatchingSent_Load(object sender, EventArgs e)
        {
            lsRtb.Add(rtbMatchingSent);
            lsRtb.Add(rtbSrcSent);
            lsRtb.Add(rtbTransedSent);
            lsRtb.Add(richTextBoxSpace);
        }

        /// <summary>
        /// Re-enabling AutoSize lets the form grow or shrink to fit the panels now visible.
        /// FrmPicWords is then asked to compare again and to reposition its tooltip.
        /// </summary>
        private void tsmiDisplayMatchSrc_CheckStateChanged(object sender, EventArgs e)
        {
            if (tsmiDisplayMatchSrc.Checked == true)
            {
                pnlSrc.Visible = true;
            }
            else
            {
                pnlSrc.Visible = false;
            }
            this.AutoSize = true;
            flPnlForSentence.AutoSize = true;

            FrmPicWords.Instance.LocalMatchSentCompare();

            FrmPicWords.Instance.LocateTooltip();
        }

        private void tsmiDisplayTransed_CheckStateChanged(object sender, EventArgs e)
        {
            if (tsmiDisplayTransed.Checked == true)
            {
                pnlTransed.Visible = true;
            }
            else
            {
                pnlTransed.Visible = false;
            }
            this.AutoSize = true;
            flPnlForSentence.AutoSize = true;

            FrmPicWords.Instance.LocalMatchSentCompare();

            FrmPicWords.Instance.LocateTooltip();
        }

        #region Browse match statement

        private void btnNavLeft_Click(object sender, EventArgs e)
        {

            // An empty or null list does nothing. A single candidate is simply reloaded at
            // "(1/1)".
            if (SentenceContrasts == null || SentenceContrasts.Count < 1) return;
            if (SentenceContrasts.Count == 1)
            {
                LoadSentences(SentenceContrasts[0]);
                lblDisplayNav.Text = "(1/1)";//The first one
                return;
            }
            // Navigation clamps rather than wraps. For example, at index 0 of 3, the index goes to
            // -1 and is set back to 0, so the first candidate reloads at "(1/3)".
            _curSentIndex--;
            if (_curSentIndex >= 0)
            {
                LoadSentences(SentenceContrasts[_curSentIndex]);
                lblDisplayNav.Text = "(" + (_curSentIndex + 1) + "/" + SentenceContrasts.Count + ")";
            }
            else
            {
                _curSentIndex = 0;
                LoadSentences(SentenceContrasts[_curSentIndex]);
                lblDisplayNav.Text = "(" + (_curSentIndex + 1) + "/" + SentenceContrasts.Count + ")";
            }
        }

        private void btnNavRight_Click(object sender, EventArgs e)
        {

            if (SentenceContrasts == null || SentenceContrasts.Count < 1) return;
            if (SentenceContrasts.Count == 1)
            {
                LoadSentences(SentenceContrasts[0]);
                lblDisplayNav.Text = "(1/1)";//The first one
                return;
            }
            // For example, at index 2 of 3, the index goes to 3 and is set back to 2, so the last
            // candidate reloads at "(3/3)".
            _curSentIndex++;
            if (_curSentIndex <= SentenceContrasts.Count - 1)
            {
                LoadSentences(SentenceContrasts[_curSentIndex]);
                lblDisplayNav.Text = "(" + (_curSentIndex + 1) + "/" + SentenceContrasts.Count + ")";
            }
            else
            {
                _curSentIndex = SentenceContrasts.Count - 1;
                LoadSentences(SentenceContrasts[_curSentIndex]);
                lblDisplayNav.Text = "(" + (_curSentIndex + 1) + "/" + SentenceContrasts.Count + ")";
            }

        }

        #endregion

        #region ShortCuts

        /// <summary>
        /// Candidate sentence shortcut keys
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void FrmMatchingSent_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview routes keys here before the child controls. CompareTo == 0 means the
            // modifiers are exactly Control, so Ctrl+Shift+Right does not navigate.
            if (e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.Right)
            {
                btnNavRight.PerformClick();
            }
            if (e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.Left)
            {
                btnNavLeft.PerformClick();
            }
            // Alt+1 through Alt+4 are passed, with the same event arguments, to FrmPicWords' key
            // handler.
            if ((e.Modifiers.CompareTo(Keys.Alt) == 0 && e.KeyCode == Keys.D1)
                || (e.Modifiers.CompareTo(Keys.Alt) == 0 && e.KeyCode == Keys.D2)
                || (e.Modifiers.CompareTo(Keys.Alt) == 0 && e.KeyCode == Keys.D3)
                || (e.Modifiers.CompareTo(Keys.Alt) == 0 && e.KeyCode == Keys.D4))
            {
                FrmPicWords.Instance.FrmPicWords_KeyDown(sender, e);
            }
        }
        #endregion

        private void FrmMatchingSent_Move(object sender, EventArgs e)
        {

        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);            
        }

        /// <summary>
        /// Any mouse button pressed on the toolbar starts a move of this borderless window.
        /// </summary>
        private void tsMatchSentsBar_MouseDown(object sender, MouseEventArgs e)
        {
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);                
        }

        private void FrmMatchingSent_VisibleChanged(object sender, EventArgs e)
        {

        }

        private void FrmMatchingSent_Shown(object sender, EventArgs e)
        {

        }

        private void flPnlForSentence_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Draws only a 1 px top line, which separates pnlSrc and pnlTransed from the panel above.
        /// Each panel's 1 px top padding keeps its text box clear of the line.
        /// </summary>
        private void pnl_PaintTopBorder(object sender, PaintEventArgs e)
        {
            Color borderColor = Color.FromArgb(223, 230, 237);

            Control pnl = (sender as Control);
            ControlPaint.DrawBorder(e.Graphics, pnl.ClientRectangle,
                borderColor, 0, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 0, ButtonBorderStyle.Solid, borderColor, 0, ButtonBorderStyle.Solid);

        }
        private void pnl_PaintBottomBorder(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Applies only in System or Professional render mode. It draws a 1 px line along the
        /// bottom of a rectangle that ends 2 px above the strip's lower edge and 1 px short of its
        /// right edge.
        /// </summary>
        private void tsMatchSentsBar_Paint(object sender, PaintEventArgs e)
        {
            ToolStrip ts = (sender as ToolStrip);
            if (ts.RenderMode==ToolStripRenderMode.System||ts.RenderMode==ToolStripRenderMode.Professional)
            {
                Rectangle boundRemoved = new Rectangle(0, 0, ts.Width-1, ts.Height - 2);
                e.Graphics.SetClip(boundRemoved);
                Color borderColor = Color.FromArgb(118,153,199);
                ControlPaint.DrawBorder(e.Graphics, boundRemoved,
                    borderColor, 0, ButtonBorderStyle.Solid, borderColor, 0, ButtonBorderStyle.Solid, borderColor, 0, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid);

            }
        }

        /// <summary>
        /// Opens the shared FormAddCorpora owned by this form, or brings it to the front if it is
        /// already showing, and then fills it with the current source and translation.
        /// CurrentSentenceContrast must be set; InitSentences enables this button only for a
        /// non-empty list.
        /// </summary>
        private void tsBtnAddCorpus_Click(object sender, EventArgs e)
        {
            FormAddCorpora frmAddCorpora = FormAddCorpora.Instance;
            if (!frmAddCorpora.Visible)
            {
                frmAddCorpora.Show(this);
            }
            else
            {
                frmAddCorpora.BringToFront();
            }
            frmAddCorpora.SetSrcTarText(CurrentSentenceContrast.Source, CurrentSentenceContrast.MatchSentTranslation);
        }



        #region ComponentDesign

        /// <summary>
        /// components holds toolTip1, so it is disposed along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a top-down flow panel stacks the bar, the match sentence panel and the
        /// source and translation panels, the last two hidden at first. KeyPreview sends key
        /// presses to FrmMatchingSent_KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMatchingSent));
            flPnlForSentence = new System.Windows.Forms.FlowLayoutPanel();
            pnlBar = new System.Windows.Forms.Panel();
            lblDisplayNav = new System.Windows.Forms.Label();
            btnNavRight = new ButtonTransparent();
            btnNavLeft = new ButtonTransparent();
            tsMatchSentsBar = new System.Windows.Forms.ToolStrip();
            tsdBtnOptionChoose = new System.Windows.Forms.ToolStripDropDownButton();
            tsmiDisplayMatchSrc = new System.Windows.Forms.ToolStripMenuItem();
            tsmiDisplayTransed = new System.Windows.Forms.ToolStripMenuItem();
            tslblMatchRatetip = new System.Windows.Forms.ToolStripLabel();
            tslblMatchRateValue = new System.Windows.Forms.ToolStripLabel();
            tslblDispCorpusFrom = new System.Windows.Forms.ToolStripLabel();
            tslblCorpusFrom = new System.Windows.Forms.ToolStripLabel();
            tsBtnAddCorpus = new System.Windows.Forms.ToolStripButton();
            pnlMatchSent = new System.Windows.Forms.Panel();
            rtbMatchingSent = new System.Windows.Forms.RichTextBox();
            pnlSrc = new System.Windows.Forms.Panel();
            rtbSrcSent = new System.Windows.Forms.RichTextBox();
            pnlTransed = new System.Windows.Forms.Panel();
            rtbTransedSent = new System.Windows.Forms.RichTextBox();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            flPnlForSentence.SuspendLayout();
            pnlBar.SuspendLayout();
            tsMatchSentsBar.SuspendLayout();
            pnlMatchSent.SuspendLayout();
            pnlSrc.SuspendLayout();
            pnlTransed.SuspendLayout();
            SuspendLayout();
            // 
            // flPnlForSentence
            // 
            flPnlForSentence.AutoSize = true;
            flPnlForSentence.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flPnlForSentence.BackColor = Color.FromArgb(240, 249, 255);
            flPnlForSentence.Controls.Add(pnlBar);
            flPnlForSentence.Controls.Add(pnlMatchSent);
            flPnlForSentence.Controls.Add(pnlSrc);
            flPnlForSentence.Controls.Add(pnlTransed);
            flPnlForSentence.Dock = System.Windows.Forms.DockStyle.Fill;
            flPnlForSentence.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            flPnlForSentence.Location = new System.Drawing.Point(2, 2);
            flPnlForSentence.Name = "flPnlForSentence";
            flPnlForSentence.Size = new System.Drawing.Size(453, 311);
            flPnlForSentence.TabIndex = 4;
            flPnlForSentence.Paint += flPnlForSentence_Paint;
            // 
            // pnlBar
            // 
            pnlBar.BackColor = Color.FromArgb(240, 249, 255);
            pnlBar.Controls.Add(lblDisplayNav);
            pnlBar.Controls.Add(btnNavRight);
            pnlBar.Controls.Add(btnNavLeft);
            pnlBar.Controls.Add(tsMatchSentsBar);
            pnlBar.Location = new System.Drawing.Point(0, 0);
            pnlBar.Margin = new System.Windows.Forms.Padding(0);
            pnlBar.Name = "pnlBar";
            pnlBar.Size = new System.Drawing.Size(453, 23);
            pnlBar.TabIndex = 1;
            // 
            // lblDisplayNav
            // 
            lblDisplayNav.BackColor = Color.FromArgb(240, 249, 255);
            lblDisplayNav.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            lblDisplayNav.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblDisplayNav.ForeColor = Color.FromArgb(136, 139, 140);
            lblDisplayNav.Location = new Point(320, -2);
            lblDisplayNav.Name = "lblDisplayNav";
            lblDisplayNav.Size = new Size(46, 21);
            lblDisplayNav.TabIndex = 3;
            lblDisplayNav.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnNavRight
            // 
            btnNavRight.BackColor = Color.FromArgb(240, 249, 255);
            btnNavRight.BackgroundImageLayout = ImageLayout.Center;
            btnNavRight.FlatAppearance.BorderSize = 0;
            btnNavRight.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnNavRight.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnNavRight.FlatStyle = FlatStyle.Flat;
            btnNavRight.Font = new Font("Arial", 8F);
            btnNavRight.ForeColor = Color.FromArgb(41, 90, 157);
            btnNavRight.Location = new Point(404, -1);
            btnNavRight.Name = "btnNavRight";
            btnNavRight.Size = new Size(51, 21);
            btnNavRight.TabIndex = 2;
            btnNavRight.Text = "下一句";
            toolTip1.SetToolTip(btnNavRight, "Ctrl+->");
            btnNavRight.UseVisualStyleBackColor = false;
            btnNavRight.Click += btnNavRight_Click;
            // 
            // btnNavLeft
            // 
            btnNavLeft.BackColor = Color.FromArgb(240, 249, 255);
            btnNavLeft.BackgroundImageLayout = ImageLayout.Center;
            btnNavLeft.FlatAppearance.BorderSize = 0;
            btnNavLeft.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnNavLeft.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnNavLeft.FlatStyle = FlatStyle.Flat;
            btnNavLeft.Font = new Font("Arial", 8F);
            btnNavLeft.ForeColor = Color.FromArgb(41, 90, 157);
            btnNavLeft.Location = new Point(358, -1);
            btnNavLeft.Name = "btnNavLeft";
            btnNavLeft.Size = new Size(51, 21);
            btnNavLeft.TabIndex = 2;
            btnNavLeft.Text = "上一句";
            btnNavLeft.TextImageRelation = TextImageRelation.TextAboveImage;
            toolTip1.SetToolTip(btnNavLeft, "Ctrl+<-");
            btnNavLeft.UseVisualStyleBackColor = false;
            btnNavLeft.Click += btnNavLeft_Click;
            // 
            // tsMatchSentsBar
            // 
            tsMatchSentsBar.BackColor = Color.FromArgb(240, 249, 255);
            tsMatchSentsBar.Dock = System.Windows.Forms.DockStyle.Fill;
            tsMatchSentsBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            tsMatchSentsBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsdBtnOptionChoose, tslblMatchRatetip, tslblMatchRateValue, tslblDispCorpusFrom, tslblCorpusFrom, tsBtnAddCorpus });
            tsMatchSentsBar.Location = new System.Drawing.Point(0, 0);
            tsMatchSentsBar.Name = "tsMatchSentsBar";
            tsMatchSentsBar.Padding = new System.Windows.Forms.Padding(0, 0, 1, 2);
            tsMatchSentsBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            tsMatchSentsBar.Size = new System.Drawing.Size(453, 23);
            tsMatchSentsBar.TabIndex = 1;
            tsMatchSentsBar.Text = "toolStrip1";
            tsMatchSentsBar.Paint += tsMatchSentsBar_Paint;
            tsMatchSentsBar.MouseDown += tsMatchSentsBar_MouseDown;
            // 
            // tsdBtnOptionChoose
            // 
            tsdBtnOptionChoose.DisplayStyle = ToolStripItemDisplayStyle.None;
            tsdBtnOptionChoose.DropDownItems.AddRange(new ToolStripItem[] { tsmiDisplayMatchSrc, tsmiDisplayTransed });
            tsdBtnOptionChoose.Image = (Image)resources.GetObject("tsdBtnOptionChoose.Image");
            tsdBtnOptionChoose.ImageTransparentColor = Color.Magenta;
            tsdBtnOptionChoose.Name = "tsdBtnOptionChoose";
            tsdBtnOptionChoose.Size = new Size(13, 18);
            // 
            // tsmiDisplayMatchSrc
            // 
            tsmiDisplayMatchSrc.CheckOnClick = true;
            tsmiDisplayMatchSrc.Font = new Font("Arial", 9F);
            tsmiDisplayMatchSrc.Name = "tsmiDisplayMatchSrc";
            tsmiDisplayMatchSrc.Size = new Size(68, 22);

            tsmiDisplayMatchSrc.CheckStateChanged += tsmiDisplayMatchSrc_CheckStateChanged;
            // 
            // tsmiDisplayTransed
            // 
            tsmiDisplayTransed.CheckOnClick = true;
            tsmiDisplayTransed.Font = new Font("Arial", 9F);
            tsmiDisplayTransed.Name = "tsmiDisplayTransed";
            tsmiDisplayTransed.Size = new Size(68, 22);
            tsmiDisplayTransed.CheckStateChanged += tsmiDisplayTransed_CheckStateChanged;
            // 
            // tslblMatchRatetip
            // 
            tslblMatchRatetip.AutoSize = false;
            tslblMatchRatetip.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tslblMatchRatetip.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            tslblMatchRatetip.ForeColor = Color.FromArgb(136, 139, 140);
            tslblMatchRatetip.Name = "tslblMatchRatetip";
            tslblMatchRatetip.Size = new Size(47, 20);
            tslblMatchRatetip.Text = "匹配率:";
            // 
            // tslblMatchRateValue
            // 
            tslblMatchRateValue.AutoSize = false;
            tslblMatchRateValue.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tslblMatchRateValue.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            tslblMatchRateValue.ForeColor = Color.FromArgb(136, 139, 140);
            tslblMatchRateValue.Name = "tslblMatchRateValue";
            tslblMatchRateValue.Size = new Size(32, 20);
            tslblMatchRateValue.Text = " 100%";
            // 
            // tslblDispCorpusFrom
            // 
            tslblDispCorpusFrom.AutoSize = false;
            tslblDispCorpusFrom.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            tslblDispCorpusFrom.ForeColor = Color.FromArgb(136, 139, 140);
            tslblDispCorpusFrom.Name = "tslblDispCorpusFrom";
            tslblDispCorpusFrom.Size = new Size(43, 18);
            tslblDispCorpusFrom.Text = "来源:";
            tslblDispCorpusFrom.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tslblCorpusFrom
            // 
            tslblCorpusFrom.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            tslblCorpusFrom.ForeColor = Color.FromArgb(136, 139, 140);
            tslblCorpusFrom.Name = "tslblCorpusFrom";
            tslblCorpusFrom.Size = new Size(31, 18);
            tslblCorpusFrom.Text = "暂无";
            // 
            // tsBtnAddCorpus
            // 
            tsBtnAddCorpus.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsBtnAddCorpus.Image = (Image)resources.GetObject("tsBtnAddCorpus.Image");
            tsBtnAddCorpus.ImageScaling = ToolStripItemImageScaling.None;
            tsBtnAddCorpus.ImageTransparentColor = Color.Magenta;
            tsBtnAddCorpus.Name = "tsBtnAddCorpus";
            tsBtnAddCorpus.Size = new Size(23, 18);
            tsBtnAddCorpus.Text = "toolStripButton1";
            tsBtnAddCorpus.Visible = false;
            tsBtnAddCorpus.Click += tsBtnAddCorpus_Click;
            // 
            // pnlMatchSent
            // 
            pnlMatchSent.BackColor = Color.FromArgb(240, 249, 255);
            pnlMatchSent.Controls.Add(rtbMatchingSent);
            pnlMatchSent.Location = new System.Drawing.Point(0, 23);
            pnlMatchSent.Margin = new System.Windows.Forms.Padding(0);
            pnlMatchSent.Name = "pnlMatchSent";
            pnlMatchSent.Size = new System.Drawing.Size(453, 90);
            pnlMatchSent.TabIndex = 3;
            // 
            // rtbMatchingSent
            // 
            rtbMatchingSent.BackColor = Color.FromArgb(240, 249, 255);
            rtbMatchingSent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            rtbMatchingSent.Dock = System.Windows.Forms.DockStyle.Fill;
            rtbMatchingSent.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            rtbMatchingSent.Location = new System.Drawing.Point(0, 0);
            rtbMatchingSent.Name = "rtbMatchingSent";
            rtbMatchingSent.ReadOnly = true;
            rtbMatchingSent.Size = new System.Drawing.Size(453, 90);
            rtbMatchingSent.TabIndex = 0;
            rtbMatchingSent.Text = "";
            toolTip1.SetToolTip(rtbMatchingSent, "匹配句");
            // 
            // pnlSrc
            // 
            pnlSrc.BackColor = Color.FromArgb(240, 249, 255);
            pnlSrc.Controls.Add(rtbSrcSent);
            pnlSrc.Location = new System.Drawing.Point(0, 113);
            pnlSrc.Margin = new System.Windows.Forms.Padding(0);
            pnlSrc.Name = "pnlSrc";
            pnlSrc.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            pnlSrc.Size = new System.Drawing.Size(453, 90);
            pnlSrc.TabIndex = 0;
            pnlSrc.Visible = false;
            pnlSrc.Paint += pnl_PaintTopBorder;
            // 
            // rtbSrcSent
            // 
            rtbSrcSent.BackColor = Color.FromArgb(240, 249, 255);
            rtbSrcSent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            rtbSrcSent.Dock = System.Windows.Forms.DockStyle.Fill;
            rtbSrcSent.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            rtbSrcSent.Location = new System.Drawing.Point(0, 1);
            rtbSrcSent.Name = "rtbSrcSent";
            rtbSrcSent.ReadOnly = true;
            rtbSrcSent.Size = new System.Drawing.Size(453, 89);
            rtbSrcSent.TabIndex = 0;
            rtbSrcSent.Text = "";
            toolTip1.SetToolTip(rtbSrcSent, "原文");
            // 
            // pnlTransed
            // 
            pnlTransed.BackColor = Color.FromArgb(240, 249, 255);
            pnlTransed.Controls.Add(rtbTransedSent);
            pnlTransed.Location = new System.Drawing.Point(0, 203);
            pnlTransed.Margin = new System.Windows.Forms.Padding(0);
            pnlTransed.Name = "pnlTransed";
            pnlTransed.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            pnlTransed.Size = new System.Drawing.Size(453, 90);
            pnlTransed.TabIndex = 0;
            pnlTransed.Visible = false;
            pnlTransed.Paint += pnl_PaintTopBorder;
            // 
            // rtbTransedSent
            // 
            rtbTransedSent.BackColor = Color.FromArgb(240, 249, 255);
            rtbTransedSent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            rtbTransedSent.Dock = System.Windows.Forms.DockStyle.Fill;
            rtbTransedSent.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            rtbTransedSent.Location = new System.Drawing.Point(0, 1);
            rtbTransedSent.Name = "rtbTransedSent";
            rtbTransedSent.ReadOnly = true;
            rtbTransedSent.Size = new System.Drawing.Size(453, 89);
            rtbTransedSent.TabIndex = 0;
            rtbTransedSent.Text = "";
            toolTip1.SetToolTip(rtbTransedSent, "译文");
            // 
            // toolTip1
            // 
            toolTip1.ShowAlways = true;
            // 
            // FrmMatchingSent
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.FromArgb(118, 153, 199);
            ClientSize = new System.Drawing.Size(457, 313);
            ControlBox = false;
            Controls.Add(flPnlForSentence);
            Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            KeyPreview = true;
            Name = "FrmMatchingSent";
            Padding = new System.Windows.Forms.Padding(2, 2, 2, 0);
            ShowIcon = false;
            ShowInTaskbar = false;

            Load += FrmMatchingSent_Load;
            Move += FrmMatchingSent_Move;

            KeyDown += FrmMatchingSent_KeyDown;
            flPnlForSentence.ResumeLayout(false);
            pnlBar.ResumeLayout(false);
            pnlBar.PerformLayout();
            tsMatchSentsBar.ResumeLayout(false);
            tsMatchSentsBar.PerformLayout();
            pnlMatchSent.ResumeLayout(false);
            pnlSrc.ResumeLayout(false);
            pnlTransed.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
