/*
 * Shows one source segment and its proposed translation in a small, always-on-top tool window over
 * Excel, and accepts segments one at a time. ShowTranslateForm loads a TransRecord and keeps it as
 * the current record. UpdateStatus later replaces its target from the match comparison window, and
 * AcceptTranslation marks it translated. Accepting sends the pair to PicWordsBLL. It then either
 * loads the next segment from Cache or, once Cache reports Eof, starts the save, the cell write
 * and the move to the next cell, in that order. A close by the user is routed through
 * MenuAndToolBar, so the form is kept alive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 辅助翻译窗口（Excel）：显示当前单元格的一个句段和它的译文；插入（或在译文框按Enter）接受译文，
    /// 存入用户翻译记忆，单元格的句段都接受后写入单元格、存入稿件数据库并移到下一个单元格。
    /// Alt+1至Alt+4把第n个术语的译文插入译文框。
    /// </summary>
    public class FrmPicWords : PicWordsExcelBase
    {
        /// <summary>
        /// Single shared form: the Instance getter creates a new one when none exists or the
        /// previous one was disposed.
        /// </summary>
        private static FrmPicWords _Instance;
        public RichTextBox rtbCarry = new RichTextBox();
        public RichTextBox rtbResult = new RichTextBox();
        public Label lblRate = new Label();
        public Label lblLocalMachine = new Label();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripButton tsBtnMatchCompare = new ToolStripButton();
        /// <summary>
        /// Current segment record. It starts as an empty TransRecord, so the Alt+n handler and
        /// UpdateStatus have an object before ShowTranslateForm is first called.
        /// </summary>
        private TransRecord _Record = new TransRecord();

        public static FrmPicWords Instance
        {
            get
            {
                if (_Instance == null || _Instance.IsDisposed)
                {
                    _Instance = new FrmPicWords();
                }
                return _Instance;
            }
        }

        public override RichTextBox SrcTextBox
        {
            get { return rtbCarry; }
        }

        public override RichTextBox TarTextBox
        {
            get { return rtbResult; }
        }

        /// <summary>
        /// Private, so the form is only created through Instance. KeyPreview lets the form's
        /// KeyDown see Alt+1 to Alt+4 while a text box has focus.
        /// </summary>
        private FrmPicWords()
        {
            Text = MultiLanSwitchMana.GetALanguageText("辅助翻译");
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            KeyPreview = true;
            ClientSize = new Size(600, 150);
            Label label1 = new Label { Text = MultiLanSwitchMana.GetALanguageText("匹配率："), AutoSize = true };
            lblRate.AutoSize = lblLocalMachine.AutoSize = true;
            FlowLayoutPanel status = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 22 };
            status.Controls.AddRange(new Control[] { label1, lblRate, lblLocalMachine });
            ClearStatus();
            tsBtnMatchCompare.Text = MultiLanSwitchMana.GetALanguageText("匹配句对比");
            tsBtnMatchCompare.Click += tsBtnMatchCompare_Click;
            toolStrip.Items.Add(tsBtnMatchCompare);
            toolStrip.Items.Add(MultiLanSwitchMana.GetALanguageText("查找本地库例句"), null, (s, e) => SearchLocalCorpus());
            toolStrip.Items.Add(MultiLanSwitchMana.GetALanguageText("添加术语"), null, (s, e) => AddTerm());
            toolStrip.Items.Add(MultiLanSwitchMana.GetALanguageText("插入"), null, (s, e) => AcceptTranslation());
            toolStrip.Items.Add(MultiLanSwitchMana.GetALanguageText("关闭"), null, (s, e) => MenuAndToolBar.Instance.AssistedTranslate_Click(null, false));
            rtbCarry.ReadOnly = true;
            rtbCarry.Dock = DockStyle.Top;
            rtbCarry.Height = 50;
            rtbResult.Dock = DockStyle.Fill;
            rtbResult.KeyDown += rtbResult_KeyDown;
            // The Fill box is added first because WinForms docks controls from the back of the
            // z-order. The tool strip, status bar and source box take their edges first, and the
            // result box fills what is left.
            Controls.Add(rtbResult);
            Controls.Add(rtbCarry);
            Controls.Add(status);
            Controls.Add(toolStrip);
            KeyDown += FrmPicWords_KeyDown;
            // A close by the user is cancelled and handed to the same toggle as the Close button.
            // Other close reasons are let through.
            FormClosing += (s, e) =>
            {
                if (e.CloseReason != CloseReason.UserClosing) return;
                e.Cancel = true;
                MenuAndToolBar.Instance.AssistedTranslate_Click(null, false);
            };
        }

        /// <summary>
        /// Excel窗口底部居中的位置
        /// </summary>
        public POINT GetLocationBottom(IntPtr hWnd)
        {
            // When hWnd is not a WinForms control handle, FromHandle returns null and the primary
            // screen's working area is used. For example, an area 1920 wide at left 0 with a form
            // 600 wide gives X = 660. Y is the bottom minus the form height minus 24.
            Control host = Control.FromHandle(hWnd);
            Rectangle r = host != null ? host.Bounds : Screen.PrimaryScreen.WorkingArea;
            POINT point = new POINT();
            point.X = r.Left + (r.Width - Width) / 2;
            point.Y = r.Bottom - Height - 24;
            return point;
        }

        /// <summary>
        /// 显示一个句段及其译文、匹配率和来源
        /// </summary>
        public void ShowTranslateForm(TransRecord aRecord)
        {
            _Record = aRecord;
            rtbCarry.Text = aRecord.Source.Trim();
            rtbResult.Text = aRecord.Target.Trim();
            // The rate and source are shown only when the rate is above zero and the target is not
            // empty. Otherwise both labels go back to their "none" text. The rate is rounded, so
            // 87.6 shows as 88%.
            if (aRecord.MatchRate > 0 && aRecord.Target != "")
            {
                lblRate.Text = Math.Round(aRecord.MatchRate) + "%";
                lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText(SourceName(aRecord.CorporaAccessType));
            }
            else
            {
                ClearStatus();
            }
        }

        /// <summary>
        /// Returns a text key for the record's origin, and the caller translates it. Any type not
        /// listed shows as already translated.
        /// </summary>
        private static string SourceName(CorporaAccessType type)
        {
            switch (type)
            {
                case CorporaAccessType.UserCorpus: return "本地";
                case CorporaAccessType.MachTranslated: return "机器翻译";
                case CorporaAccessType.Orignal: return "公共库";
                default: return "已翻译";
            }
        }

        public void ClearStatus()
        {
            lblRate.Text = MultiLanSwitchMana.GetALanguageText("无");
            lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("暂无");
        }

        /// <summary>
        /// 匹配句对比窗口中选定的候选句成为当前句段的译文
        /// </summary>
        public void UpdateStatus(SentenceContrast sent)
        {
            // The candidate's rate is a fraction and is stored as a percentage, so 0.92 becomes
            // 92. Only UseLocalMT candidates are tagged as user corpus, and every other type as
            // the public library. The text boxes are not refreshed here.
            _Record.Target = sent.MatchSentTranslation;
            _Record.MatchRate = sent.MatchRate * 100;
            _Record.CorporaAccessType = sent.MatchType == TUseTranslate.UseLocalMT ? CorporaAccessType.UserCorpus : CorporaAccessType.Orignal;
        }

        /// <summary>
        /// 匹配句对比窗口放在本窗口上方
        /// </summary>
        public void LocalMatchSentCompare()
        {
            // The comparison window's own height is subtracted from this form's top, so it sits
            // directly above with the same left edge.
            FrmMatchingSent.Instance.Location = new Point(Left, Top - FrmMatchingSent.Instance.Height);
        }

        /// <summary>
        /// 匹配句对比窗口改变大小后重新定位
        /// </summary>
        public void LocateTooltip()
        {
            if (FrmMatchingSent.Instance.Visible) LocalMatchSentCompare();
        }

        private void tsBtnMatchCompare_Click(object sender, EventArgs e)
        {
            // Works as a toggle: a visible comparison window is hidden, and nothing is searched.
            FrmMatchingSent frm = FrmMatchingSent.Instance;
            if (frm.Visible)
            {
                frm.Hide();
                return;
            }
            string src = rtbCarry.Text.Trim();
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            List<SentenceContrast> list = new List<SentenceContrast>();
            // Local matches are listed first, then network matches. Network rates are divided by
            // 100. A null network result leaves only the local entries.
            foreach (MatchSentRecordForUser rec in TranslateManager.Instance.GetLocalMatchSentTrans(src, cfg))
            {
                list.Add(new SentenceContrast(src, rec.src, rec.machRate, rec.tar, new List<MatchCompareDiff>(), TUseTranslate.UseLocalMT, "", "", ""));
            }
            List<MatchSent> net = TranslateManager.Instance.GetMatchsFromNetCorpus(src, cfg);
            if (net != null)
            {
                foreach (MatchSent ms in net)
                {
                    list.Add(new SentenceContrast(src, ms.Source, ms.MatchRate / 100, ms.Target, new List<MatchCompareDiff>(), TUseTranslate.UseBaiduMT,
                        CommonHelper.ConvertIntDateTime(ms.Addtime).ToString(), ms.Username, ms.AuditStatus, ms));
                }
            }
            // The list is set and the window is placed before Show, so it appears already
            // positioned above this form and owned by it.
            frm.SentenceContrasts = list;
            LocalMatchSentCompare();
            frm.Show(this);
        }

        private void SearchLocalCorpus()
        {
            // Searches for the selected source text when there is any, otherwise for the whole
            // segment. The search window is shown before the key is passed to it.
            string key = rtbCarry.SelectedText.Trim() != "" ? rtbCarry.SelectedText.Trim() : rtbCarry.Text.Trim();
            FrmLocalCorpusSearchNew frm = FrmLocalCorpusSearchNew.Instance;
            frm.Show(this);
            frm.ReceiveData(key);
        }

        private void AddTerm()
        {
            FormAddTerm frm = FormAddTerm.Instance;
            if (!frm.Visible) frm.Show(this);
            // Both selections are trimmed, and a side with nothing selected is passed as an empty
            // string.
            frm.SetSrcTarText(rtbCarry.SelectedText.Trim(), rtbResult.SelectedText.Trim());
        }

        /// <summary>
        /// 接受译文：存入用户翻译记忆；单元格的最后一个句段接受后存稿件数据库、写单元格、移到下一单元格，否则显示下一句段
        /// </summary>
        private void AcceptTranslation()
        {
            string src = rtbCarry.Text.Trim(), tar = rtbResult.Text.Trim();
            // Nothing is accepted while the source box is empty.
            if (src == "") return;
            _Record.Target = tar;
            _Record.Transed = true;
            // The record is marked translated even with an empty target, but only a non-empty pair
            // is added to the user translation memory.
            if (tar != "") PicWordsBLL.Instance.AsyncAppendSentence(this, src, tar);
            // While Cache still has segments for this cell, the next one is loaded and the cell is
            // not written.
            if (!Cache.Instance.Eof())
            {
                PicWordsBLL.Instance.StartThreadAboutLoadData(this);
                return;
            }
            // 先存句段：写合并单元格时重新选定合并区域，选择事件会重新读入该单元格的句段
            string cellText = Cache.Instance.ValueFmt(Globals.ThisAddIn.DocumentConfig.WriteExcelCellMode);
            PicWordsBLL.Instance.AsyncSave(this);
            PicWordsBLL.Instance.AsyncWriteCellText(this, cellText);
            PicWordsBLL.Instance.AsyncMoveNextCell(this);
        }

        private void rtbResult_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
            {
                // Only plain Enter is caught. SuppressKeyPress keeps it from adding a new line to
                // the translation, and Enter with a modifier still reaches the box.
                e.SuppressKeyPress = true;
                AcceptTranslation();
            }
        }

        public void FrmPicWords_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+1 to Alt+4 map to term indices 0 to 3, so Alt+3 gives index 2. The term's target
            // replaces the selection or goes in at the caret. A key with no matching term is left
            // unhandled.
            if (e.Modifiers == Keys.Alt && e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D4)
            {
                int index = e.KeyCode - Keys.D1;
                if (_Record.ListTerm != null && index < _Record.ListTerm.Count)
                {
                    rtbResult.SelectedText = _Record.ListTerm[index].Target;
                    e.Handled = true;
                }
            }
        }
    }
}
