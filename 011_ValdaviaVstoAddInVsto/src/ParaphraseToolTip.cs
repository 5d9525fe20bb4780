/*
 * Borderless topmost popup listing the target texts of the terms stored for one word.
 * BindParaphraseListBox fills the list from the term dictionary given to the constructor. A
 * double-click or Enter copies the selected text to the clipboard, hides the popup and raises
 * TranslationEntrySelected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 取词提示：列出术语的各个译文，选中（双击或回车）的译文复制到剪贴板并通知浮动翻译窗口插入
    /// </summary>
    public class ParaphraseToolTip : Form
    {
        private readonly ListBox lstParaphrase = new ListBox();
        /// <summary>
        /// Supplied by the caller and only read here, so lookups use its key comparer.
        /// </summary>
        private readonly Dictionary<string, List<MatchTerm>> dictionary;

        public event Action TranslationEntrySelected;

        /// <summary>
        /// 当前提示的词
        /// </summary>
        public string Word { get; set; }

        public ParaphraseToolTip(Dictionary<string, List<MatchTerm>> termDictionary)
        {
            dictionary = termDictionary;
            Word = "";
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(220, 90);
            lstParaphrase.Dock = DockStyle.Fill;
            lstParaphrase.BackColor = Color.FromArgb(255, 255, 225);
            lstParaphrase.DoubleClick += delegate { SelectEntry(); };
            lstParaphrase.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) SelectEntry(); };
            Controls.Add(lstParaphrase);
        }

        /// <summary>
        /// Lets the popup appear without taking focus from the window the user is typing in.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// 绑定词的释义；有释义时hasParaphrase为true
        /// </summary>
        public void BindParaphraseListBox(string word, out bool hasParaphrase)
        {
            Word = word;
            lstParaphrase.Items.Clear();
            List<MatchTerm> terms;
            // A missing word or an empty term list leaves the list empty and hasParaphrase false.
            // Word is set either way.
            if (dictionary.TryGetValue(word, out terms))
            {
                foreach (MatchTerm term in terms)
                {
                    lstParaphrase.Items.Add(term.Target);
                }
            }
            hasParaphrase = lstParaphrase.Items.Count > 0;
            if (hasParaphrase)
            {
                // The first entry is preselected, so Enter works without a mouse click.
                lstParaphrase.SelectedIndex = 0;
            }
        }

        private void SelectEntry()
        {
            if (lstParaphrase.SelectedItem == null)
            {
                return;
            }
            // The clipboard is set and the popup hidden before any subscriber runs.
            Clipboard.SetText(lstParaphrase.SelectedItem.ToString());
            Hide();
            if (TranslationEntrySelected != null)
            {
                TranslationEntrySelected();
            }
        }
    }
}
