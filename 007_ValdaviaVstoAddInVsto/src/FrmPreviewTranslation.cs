/*
 * A single shared window previews a source text and its translation, either stacked (up/down) or
 * side by side (left/right), each layout with its own pair of RichTextBoxes. LoadFromFile fills
 * both pairs with the same two files, so switching layout needs no reload. The toolbar handlers
 * and Resize share fullPreviewHeight to split the free space between the two boxes of the visible
 * layout. Clicking a line in either box highlights the line with the same number in its partner,
 * so the code assumes line N of the source matches line N of the target.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class FrmPreviewTranslation : Form
    {
        /// <summary>
        /// Created eagerly; Instance rebuilds it after FormClosed clears this field.
        /// </summary>
        private static FrmPreviewTranslation _instance = new FrmPreviewTranslation();

        public static FrmPreviewTranslation Instance
        {
            get
            {
                // FormClosed sets the field to null, so the next access builds a new form instead
                // of returning the closed one.
                if (_instance == null)
                {
                    _instance = new FrmPreviewTranslation();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Client height minus the toolbar, recomputed on Resize and reused by both layout
        /// handlers.
        /// </summary>
        private int fullPreviewHeight;
        /// <summary>
        /// Regular-style copy of the target box font, used to clear the previous highlight before a
        /// new line is marked.
        /// </summary>
        private Font font;

        public FrmPreviewTranslation()
        {
            InitializeComponent();

            this.tsbUpDownLayout.Checked = true;
            this.tsbLeftRightLayout.Checked = false;

            this.pnlUpDown.Visible = true;
            this.pnlLeftRight.Visible = false;

            // Example: client height 647 minus toolbar 25 gives 622, so each box gets (622 - 5) /
            // 2 = 308 and a few pixels are left as a gap.
            fullPreviewHeight = this.ClientSize.Height - toolStrip1.Height;

            this.pnlUpDown.Height = fullPreviewHeight;
            this.rtbUpDownSrc.Height = (fullPreviewHeight - 5) / 2;
            this.rtbUpDownTar.Height = (fullPreviewHeight - 5) / 2;

            font = new Font(this.rtbUpDownTar.Font.FontFamily.Name, this.rtbUpDownTar.Font.Size, FontStyle.Regular);

            this.rtbUpDownSrc.Focus();
        }

        #region 逐句对应翻译

        /// <summary>
        /// Maps the clicked line of triggerRtb to the same line number in targetRtb, resets all
        /// formatting in the target, paints that line bold red, then scrolls the target so its top
        /// line matches the trigger's top line.
        /// </summary>
        private void ScrollToCaret(Point triggerPt, RichTextBox triggerRtb, RichTextBox targetRtb)
        {
            int index = triggerRtb.GetCharIndexFromPosition(triggerPt);
            int line = triggerRtb.GetLineFromCharIndex(index);

            // Returns -1 when the target has fewer lines; the selection then starts at the end of
            // the text and the loop below ends at once, so nothing is highlighted.
            int targetStartIndex = targetRtb.GetFirstCharIndexFromLine(line);
            targetRtb.SelectAll();
            targetRtb.SelectionFont = font;
            // The reset colour comes from rtbUpDownTar even when the boxes belong to the
            // left/right layout.
            targetRtb.SelectionColor = this.rtbUpDownTar.ForeColor;

            targetRtb.DeselectAll();
            targetRtb.SelectionFont = new Font("宋体", 10, FontStyle.Bold);
            targetRtb.SelectionStart = targetStartIndex < 0 ? targetRtb.TextLength : targetStartIndex;

            int count = 0;
            while (true)
            {
                if (targetStartIndex < 0 || targetStartIndex > targetRtb.Text.Length - 1)
                {
                    break;
                }
                var c = targetRtb.Text[targetStartIndex];
                if (c.Equals('\r') || c.Equals('\n'))
                {
                    break;
                }
                count++;
                targetStartIndex++;
            }
            targetRtb.SelectionLength = count;
            targetRtb.SelectionColor = Color.Red;

            // Point (1,1) lies in the trigger's first visible line; moving the caret to the same
            // line in the target and scrolling keeps both boxes showing the same region. Moving
            // the caret drops the selection but the red formatting stays.
            int indexHeader = triggerRtb.GetCharIndexFromPosition(new Point(1, 1));
            int lineHeader = triggerRtb.GetLineFromCharIndex(indexHeader);
            int targetStartHeader = targetRtb.GetFirstCharIndexFromLine(lineHeader);
            targetRtb.SelectionStart = targetStartHeader < 0 ? targetRtb.TextLength : targetStartHeader;
            targetRtb.ScrollToCaret();
        }

        #endregion

        /// <summary>
        /// Both files are read as UTF-16 plain text; if one load fails, an error box is shown and
        /// boxes already loaded keep their new text.
        /// </summary>
        public void LoadFromFile(string srcFile, string tarFile)
        {
            try
            {
                this.rtbUpDownSrc.LoadFile(srcFile, RichTextBoxStreamType.UnicodePlainText);
                this.rtbUpDownTar.LoadFile(tarFile, RichTextBoxStreamType.UnicodePlainText);

                this.rtbLeftRightSrc.LoadFile(srcFile, RichTextBoxStreamType.UnicodePlainText);
                this.rtbLeftRightTar.LoadFile(tarFile, RichTextBoxStreamType.UnicodePlainText);
            }
            catch (Exception exc)
            {
                Msg.ShowMsgBox("错误信息", exc.ToString(), MsgType.Err);
            }
        }
        private void FrmPreviewTranslation_Load(object sender, EventArgs e)
        {
            MultiLanSwitchMana.RegistryInstance(this);
        }
        private void tsbLeftRightLayout_Click(object sender, EventArgs e)
        {
            this.tsbUpDownLayout.Checked = false;
            this.tsbLeftRightLayout.Checked = true;

            pnlUpDown.Visible = false;
            pnlLeftRight.Visible = true;

            this.pnlLeftRight.Height = fullPreviewHeight;
            // Example: client width 682 gives (682 - 5) / 2 = 338 pixels per box.
            this.rtbLeftRightSrc.Width = (this.ClientSize.Width - 5) / 2;
            this.rtbLeftRightTar.Width = (this.ClientSize.Width - 5) / 2;

            this.rtbLeftRightSrc.Focus();
        }

        private void tsbUpDownLayout_Click(object sender, EventArgs e)
        {
            this.tsbUpDownLayout.Checked = true;
            this.tsbLeftRightLayout.Checked = false;

            pnlUpDown.Visible = true;
            pnlLeftRight.Visible = false;

            this.pnlUpDown.Height = fullPreviewHeight;
            this.rtbUpDownSrc.Height = (fullPreviewHeight - 5) / 2;
            this.rtbUpDownTar.Height = (fullPreviewHeight - 5) / 2;

            this.rtbUpDownSrc.Focus();
        }

        private void rtbUpDownSrc_MouseClick(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            ScrollToCaret(pt, this.rtbUpDownSrc, this.rtbUpDownTar);
        }

        private void rtbUpDownTar_MouseClick(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            ScrollToCaret(pt, this.rtbUpDownTar, this.rtbUpDownSrc);
        }

        private void rtbLeftRightSrc_MouseClick(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            ScrollToCaret(pt, this.rtbLeftRightSrc, this.rtbLeftRightTar);
        }

        private void rtbLeftRightTar_MouseClick(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            ScrollToCaret(pt, this.rtbLeftRightTar, this.rtbLeftRightSrc);
        }

        private void rtbLeftRightSrc_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void rtbLeftRightSrc_MouseMove(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Only the visible layout is resized, and focus returns to its source box.
        /// </summary>
        private void FrmPreviewTranslation_Resize(object sender, EventArgs e)
        {
            fullPreviewHeight = this.ClientSize.Height - toolStrip1.Height;

            if (tsbUpDownLayout.Checked)
            {
                this.pnlUpDown.Height = fullPreviewHeight;
                this.rtbUpDownSrc.Height = (fullPreviewHeight - 5) / 2;
                this.rtbUpDownTar.Height = (fullPreviewHeight - 5) / 2;

                this.rtbUpDownSrc.Focus();
            }

            if (tsbLeftRightLayout.Checked)
            {
                this.pnlLeftRight.Height = fullPreviewHeight;
                this.rtbLeftRightSrc.Width = (this.ClientSize.Width - 5) / 2;
                this.rtbLeftRightTar.Width = (this.ClientSize.Width - 5) / 2;

                this.rtbLeftRightSrc.Focus();
            }
        }

        private void FrmPreviewTranslation_FormClosed(object sender, FormClosedEventArgs e)
        {
            _instance = null;
        }
    }
}
