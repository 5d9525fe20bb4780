/*
 * Sidebar control whose search text drives a WebBrowser page. Search creates one section object
 * per type the subclass lists, writes the page through HtmlBrsowerWriter, and when the document
 * completes each section fills its own element. The writer is the page's scripting object, so page
 * clicks on add reach the overridable MarkingSave. Subclasses supply the section types, the
 * options action, the add handler and whether setting the text searches at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// 侧边栏基类：语言对、搜索栏和显示各栏目（术语、释义、例句）的页面；栏目类型、配置窗体、
    /// 添加记录和是否自动搜索由各插件的子类给出
    /// </summary>
    public class SidebarControlBase : UserControl, ILanguage
    {
        protected Panel panel1;
        protected Panel panel2;
        protected Label lblLanInfo;
        protected Button btnOption;
        protected Label lblSearch;
        protected TextBox txtSearch;
        protected Button btnSearch;
        protected WebBrowser webBrowser1;

        private readonly HtmlBrsowerWriter writer = new HtmlBrsowerWriter();
        /// <summary>
        /// Sections of the latest search; DocumentCompleted reads them after the page has loaded,
        /// so they are replaced only when a new search starts.
        /// </summary>
        private readonly List<HtmlMarkBase> marks = new List<HtmlMarkBase>();
        /// <summary>
        /// Text of the latest search; a section whose sentence differs is not written into the
        /// page.
        /// </summary>
        private string currentSentence = string.Empty;

        public SidebarControlBase()
        {
            InitializeComponent();
            writer.MarkSave += MarkingSave;
            // ObjectForScripting must be COM-visible, which the writer is; in the page it becomes
            // window.external.
            webBrowser1.ObjectForScripting = writer;
        }

        /// <summary>
        /// 当前配置
        /// </summary>
        public object CurrentConfig { get; set; }

        /// <summary>
        /// Passed to the writer as the ILanguage that translates section headings.
        /// </summary>
        public string GetALanguageText(string srcText)
        {
            return MultiLanSwitchMana.GetALanguageText(srcText);
        }

        /// <summary>
        /// 要显示的栏目类型（HtmlMarkBase的子类）
        /// </summary>
        public virtual List<Type> GetExtendHtmlMarkBaseTypeList()
        {
            return new List<Type>();
        }

        /// <summary>
        /// 设置搜索文本：自动搜索时立即搜索，否则等点击"搜索"
        /// </summary>
        public virtual void SetSearchText(string sText)
        {
            // Setting the box's text alone never searches; only IsAutoSearch here or the Search
            // button does.
            txtSearch.Text = sText;
            if (IsAutoSearch)
            {
                Search(sText);
            }
        }

        /// <summary>
        /// 显示语言对
        /// </summary>
        public void SetLanInfo(string srcText, string tarText)
        {
            lblLanInfo.Text = srcText + " → " + tarText;
        }

        /// <summary>
        /// 配置按钮
        /// </summary>
        protected virtual void OptionConfigClick()
        {
        }

        /// <summary>
        /// 页面上点击了"添加"
        /// </summary>
        protected virtual void MarkingSave(HtmlBrsowerWriter.MarkSaveType markSaveType, string src, string tar)
        {
        }

        /// <summary>
        /// 是否自动搜索
        /// </summary>
        protected virtual bool IsAutoSearch
        {
            get { return true; }
        }

        /// <summary>
        /// 按句子生成各栏目并显示页面；页面载入后各栏目写入自己的内容
        /// </summary>
        private void Search(string sText)
        {
            // Empty or whitespace-only text leaves the page and the previous sections as they
            // were.
            if (String.IsNullOrEmpty(sText) || sText.Trim().Length == 0)
            {
                return;
            }
            currentSentence = sText;
            marks.Clear();
            foreach (Type type in GetExtendHtmlMarkBaseTypeList())
            {
                // Each listed type must derive from HtmlMarkBase and have a public parameterless
                // constructor, or CreateInstance or the cast throws.
                HtmlMarkBase mark = (HtmlMarkBase)Activator.CreateInstance(type);
                mark.Sentence = sText;
                mark.CurrentConfig = CurrentConfig;
                marks.Add(mark);
            }
            // DocumentText loads asynchronously; section content is written later, in
            // webBrowser1_DocumentCompleted.
            webBrowser1.DocumentText = writer.Write(marks, this);
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            HtmlDocument htmlDoc = webBrowser1.Document;
            if (htmlDoc == null)
            {
                return;
            }
            // Walks a copy of marks; SetHtml builds each section's content now and writes it only
            // if its sentence still equals currentSentence.
            foreach (HtmlMarkBase mark in marks.ToArray())
            {
                mark.SetHtml(mark, htmlDoc, currentSentence);
            }
        }

        /// <summary>
        /// Docked controls are laid out last-added first, so adding the browser, panel2, then
        /// panel1 puts panel1 at the top, panel2 under it and the browser in the rest.
        /// </summary>
        private void InitializeComponent()
        {
            panel1 = new Panel();
            panel2 = new Panel();
            lblLanInfo = new Label();
            btnOption = new Button();
            lblSearch = new Label();
            txtSearch = new TextBox();
            btnSearch = new Button();
            webBrowser1 = new WebBrowser();
            SuspendLayout();
            panel1.Dock = DockStyle.Top;
            panel1.Size = panel2.Size = new Size(477, 28);
            panel1.Controls.Add(lblLanInfo);
            panel1.Controls.Add(btnOption);
            lblLanInfo.Location = new Point(5, 7);
            lblLanInfo.AutoSize = true;
            btnOption.Text = GetALanguageText("选项");
            btnOption.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOption.SetBounds(417, 3, 55, 22);
            btnOption.Click += delegate { OptionConfigClick(); };
            panel2.Dock = DockStyle.Top;
            panel2.Controls.Add(lblSearch);
            panel2.Controls.Add(txtSearch);
            panel2.Controls.Add(btnSearch);
            lblSearch.Text = GetALanguageText("原文");
            lblSearch.Location = new Point(5, 8);
            lblSearch.AutoSize = true;
            txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSearch.SetBounds(50, 4, 362, 20);
            btnSearch.Text = GetALanguageText("搜索");
            btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSearch.SetBounds(417, 3, 55, 22);
            btnSearch.Click += delegate { Search(txtSearch.Text); };
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.DocumentCompleted += webBrowser1_DocumentCompleted;
            Controls.Add(webBrowser1);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Size = new Size(310, 500);
            ResumeLayout(false);
        }
    }
}
