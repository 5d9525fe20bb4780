/*
 * Looks up bilingual example sentences for a keyword in a local SQLite database and shows them in
 * a read-only rich text box. ReceiveData or the search button clears the box and calls ActDefault.
 * ActDefault has LoadData fill the text through GetLocalExample, then paints highlights over the
 * keyword, the metadata labels and the language tags. GetLocalExample gets an id list from
 * Translate.Instance, reads the matching rows, wraps each sentence to the box width with WrapLines
 * and prefixes a tag from GetCountryOfLanguage. Instance hands out one shared form: a user's close
 * only hides it, while a real close clears the static so the next call builds a fresh form.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Data.SQLite;
    using Valdavia.Framework.Business;
    using Converter = System.Converter<int, string>;

    public class FrmLocalCorpusSearchNew : Form
    {
        private Font font;
        #region 变量定义
        /// <summary>
        /// Backing field for Instance. FormClosed sets it back to null when this form is the one
        /// closed.
        /// </summary>
        static FrmLocalCorpusSearchNew _Instance;
        string _srcKey;
        private System.ComponentModel.IContainer components;
        private RichTextBox rtbCorpusList;
        private Panel pnlTop;
        private TextBox tbKeys;
        private Button btnClose;
        private Button btnOptions;
        private Button btnClear;
        private Button btnSearch;
        private Panel pnlDisplay;
        private ToolTip toolTip1;
        private FontDialog fontDialog1;
        public string SrcKey
        {
            get { return _srcKey; }
            set { _srcKey = value; }
        }
        /// <summary>
        /// Created on first use. It stays alive because a user's close only hides it.
        /// </summary>
        public static FrmLocalCorpusSearchNew Instance
        {
            get
            {
                // Null before first use and again after FormClosed, so either case builds a new
                // form here.
                if (_Instance == null)
                {
                    _Instance = new FrmLocalCorpusSearchNew();
                }
                return _Instance;
            }
        }
        #endregion
        /// <summary>
        /// Shared by GetSource and GetLocalExample. Each of them sets connectionString just before
        /// querying.
        /// </summary>
        SQLiteHelperCls sqliteHelper = new SQLiteHelperCls();
        /// <summary>
        /// Does not load any data, so ReceiveData must be called before the list shows results.
        /// </summary>
        public FrmLocalCorpusSearchNew()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the buttons and toolTip1 are created there.
            // These translated tips replace the literal ones set by the designer code.
            toolTip1.SetToolTip(btnClose, Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("关闭"));
            toolTip1.SetToolTip(btnOptions, Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("选项"));
            toolTip1.SetToolTip(btnClear, Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("清空"));
            toolTip1.SetToolTip(btnSearch, Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("查询"));
            Text = "查看本地库例句";
        }
        /// <summary>
        /// 重载
        /// </summary>
        /// <param name="srcKey"></param>
        public FrmLocalCorpusSearchNew(string srcKey)
        {
            // Unlike the parameterless constructor, this one keeps the designer's untranslated
            // tooltips and loads srcKey at once.
            InitializeComponent();
            ReceiveData(srcKey);
        }
        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="srcKey"></param>
        public void ReceiveData(string srcKey)
        {
            // Drops text and formatting left by an earlier search.
            rtbCorpusList.Clear();
            font = new Font(rtbCorpusList.Font.FontFamily.Name, rtbCorpusList.Font.Size, FontStyle.Regular);
            // The font must be set before ActDefault, because WrapLines divides the box width by
            // rtbCorpusList.Font.Size to get the line length.
            SetFont(new FontFamily("宋体"), 10, FontStyle.Regular);
            ActDefault(srcKey);
            // Puts the key in the search box so the search button can run it again.
            tbKeys.Text = srcKey;
        }
        /// <summary>
        /// Highlight passes run in order over text already loaded, and a later pass overrides an
        /// earlier one where they overlap. For example, with the keyword "EN", its yellow is
        /// repainted with the light-gray tag background by the third pass.
        /// </summary>
        void ActDefault(string srcKey)
        {
            LoadData(srcKey);
            // Null font and colours make HighlightText use 宋体 10, black text and a yellow
            // background.
            HighlightText(rtbCorpusList, new string[] { srcKey }, null, null, null);
            HighlightText(rtbCorpusList, new string[] { "Created on:", "Created by:", "Changed on:", "Changed by:" }, null, Color.Gray, Color.White);
            // Matching is case-sensitive but not whole-word, so an uppercase "EN" inside a
            // sentence gets the tag background too.
            HighlightText(rtbCorpusList, new string[] { "ZH", "EN", "DE", "ES", "RU", "KR", "JP", "FR", "TW" }, new Font("宋体", 10, FontStyle.Regular), null, Color.LightGray);
            // Clears the selection the last highlight left behind and moves the caret to the top.
            rtbCorpusList.DeselectAll();
            rtbCorpusList.SelectionStart = 0;
        }
        /// <summary>
        /// For each string, calls Find from a moving offset until it returns -1, selecting each hit
        /// and colouring it. A null colour becomes Color.Empty, which is then replaced by black
        /// text or a yellow background.
        /// </summary>
        private void HighlightText(RichTextBox rtb, string[] textList, Font font, Color? color, Color? backColor)
        {
            Color fontColor = color ?? Color.Empty;
            Color fountBackColor = backColor ?? Color.Empty;
            if (font == null)
                font = new Font("宋体", 10, FontStyle.Regular);

            int offset;
            foreach (string text in textList)
            {
                offset = 0;
                while (true)
                {
                    offset = rtb.Find(text, offset, (RichTextBoxFinds.MatchCase));

                    if (offset == -1)
                        break;

                    rtb.SelectionFont = font;
                    rtb.SelectionStart = offset;
                    rtb.SelectionLength = text.Length;

                    if (fontColor.Equals(Color.Empty))
                        rtb.SelectionColor = Color.Black;
                    else
                        rtb.SelectionColor = fontColor;

                    if (fountBackColor.Equals(Color.Empty))
                        rtb.SelectionBackColor = Color.Yellow;
                    else
                        rtb.SelectionBackColor = fountBackColor;

                    // When a match ends at the last character, the scan for this string stops
                    // instead of searching again from the end of the text.
                    if (offset + text.Length >= rtb.Text.Length) break;
                    // Skips the whole match, so overlapping hits are missed. In "aaa", searching
                    // for "aa" finds only offset 0.
                    offset += text.Length;
                }
            }
        }
        /// <summary>
        /// 选取扩面
        /// </summary>
        /// <param name="sWord"></param>
        /// <returns></returns>
        public DataTable GetSource(string sWord)
        {
            // Returns the first table of the query, or an empty DataTable when the query yields no
            // tables.
            DataTable dt = new DataTable();
            List<int> ids = new List<int>() { 1, 3, 4, 10, 68, 72, 99 };
            // Turns the fixed ids into strings for the IN list "1,3,4,10,68,72,99".
            List<string> listIDsString = ids.ConvertAll(new Converter(delegate (int id) { return id.ToString(); }));

            string sql1 = "select SrcLangID,TarLangID,Src,Tar,AddUserID,AddTime from sentence" + " where LSID in (" + string.Join(",", listIDsString.ToArray()) + ")";
            string fileNameString = System.IO.Path.Combine(PubFunction.WorkPath(), "Data\\wstdb.db3");
            sqliteHelper.connectionString = "Data Source=" + fileNameString;
            var ds = sqliteHelper.Query(sql1);
            if (ds.Tables.Count > 0)
            {
                dt = ds.Tables[0];
            }
            return dt;
        }
        /// <summary>
        /// 换行处理语句
        /// </summary>
        /// <param name="sentence"></param>
        /// <returns></returns>
        public string WrapLines(string sentence, bool wrapText)
        {
            // Cuts the sentence into pieces using Helper's length measure, then joins them either
            // on one line or as indented continuation lines.
            List<string> listSens = new List<string>();
            Helper phelper = new Helper();
            var sb = new StringBuilder();

            int txtBoxFontSize = System.Convert.ToInt32(rtbCorpusList.Font.Size);
            // Characters per line are estimated as client width divided by point size. A width of
            // 640 at size 10 gives 64, and each piece then takes up to 58, leaving room for the
            // 6-space indent.
            int boxWidth = rtbCorpusList.ClientSize.Width / txtBoxFontSize;
            var tarText = sentence;
            var tarTextLength = phelper.GetTextLength(tarText);
            // Ceiling division, so a length of 130 with a width of 64 gives 3 passes.
            var divisor = tarTextLength % boxWidth == 0 ? tarTextLength / boxWidth : tarTextLength / boxWidth + 1;
            var subBoxWidth = boxWidth - 6;
            for (int i = 0; i < divisor; i++)
            {
                var subStr = phelper.getStrLenB(tarText, 0, subBoxWidth);
                listSens.Add(subStr);
                // Length of what is left after the piece just taken.
                var index = phelper.GetTextLength(tarText) - phelper.GetTextLength(subStr);
                var nextText = phelper.getStrLenB(tarText, phelper.GetTextLength(subStr), index);
                // When the rest is shorter than a line, or on the last pass, it becomes the last
                // piece and the loop ends. It may be empty.
                if (index < subBoxWidth || i == divisor - 1)
                {
                    listSens.Add(nextText);
                    break;
                }
                else
                {
                    tarText = nextText;
                }
            }

            if (listSens.Count > 0)
            {
                if (!wrapText)
                {
                    // Without wrapping, pieces are joined with six spaces and the result has no
                    // line breaks.
                    sb.Append(string.Join("".PadLeft(6, ' '), listSens.ToArray()));
                }
                else
                {
                    // Pieces are compared with the first by value, so a later piece with identical
                    // text also gets no line break. Prefixed pieces are still joined with a
                    // further six spaces.
                    var tarList = listSens.ConvertAll(src => (src == listSens[0]) ? (src) : (Environment.NewLine + "".PadLeft(6, ' ') + src));
                    if (tarList.Count > 0)
                    {
                        sb.Append(string.Join("".PadLeft(6, ' '), tarList.ToArray()));
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// True only for the five listed locale IDs. The three-argument WrapLines uses it to break
        /// those languages at a space.
        /// </summary>
        private bool IsSimilarEnglishLanguage(int languageID)
        {
            bool bRes = false;
            if (languageID == 1033 || // EN,ENG -> 英语-美国 EN-US (ENG)
                languageID == 1031 || // DE,DEU -> 德语-德国 DE-DE
                languageID == 1036 || // FR,FRA -> 法语(法国) FR-FR
                languageID == 1049 || // RU,RUS -> 俄文
                languageID == 3082  // ES -> 西班牙语-西班牙(现代)
            )
            {
                bRes = true;
            }
            return bRes;
        }

        /// <summary>
        /// 换行处理语句
        /// </summary>
        /// <param name="sentence"></param>
        /// <returns></returns>
        public string WrapLines(string sentence, bool wrapText, int languageID)
        {
            // Differs from the two-argument overload in four ways: a 1.2 wider line, breaks at
            // spaces for the languages above, empty pieces dropped, and a 5-space continuation
            // indent.
            List<string> listSens = new List<string>();
            Helper phelper = new Helper();
            var sb = new StringBuilder();

            int txtBoxFontSize = System.Convert.ToInt32(rtbCorpusList.Font.Size);
            // The integer division happens before the scaling. 640 / 10 = 64, then 64 * 1.2 =
            // 76.8, which rounds to 77, so subBoxWidth is 71.
            int boxWidth = System.Convert.ToInt32(rtbCorpusList.ClientSize.Width / txtBoxFontSize * 1.2);
            var tarText = sentence;
            var tarTextLength = phelper.GetTextLength(tarText);
            var divisor = tarTextLength % boxWidth == 0 ? tarTextLength / boxWidth : tarTextLength / boxWidth + 1;
            var subBoxWidth = boxWidth - 6;
            for (int i = 0; i < divisor; i++)
            {
                var subStr = phelper.getStrLenB(tarText, 0, subBoxWidth);

                // 对某些语言的文本进行切割截取重新断点
                if (IsSimilarEnglishLanguage(languageID))
                {
                    // 后置空空白符,定位到最后一个空格处为截取点
                    if (subStr.Contains(" ") && divisor > 1)
                    {
                        // Cuts at the last space, so "the quick br" becomes "the quick". The
                        // remainder is then taken from that shorter length, so the next piece
                        // starts with " br".
                        subStr = subStr.Remove(subStr.LastIndexOf(" "));
                    }
                }

                listSens.Add(subStr);
                var sourceTextLength = phelper.GetTextLength(tarText);
                var sourceSubTextLength = phelper.GetTextLength(subStr);
                // The remainder is measured against the trimmed piece, so text removed at the
                // space goes to the next piece.
                var index = sourceTextLength - sourceSubTextLength;
                var nextText = phelper.getStrLenB(tarText, phelper.GetTextLength(subStr), index);
                // Same end rule as the other overload: a short remainder or the last pass becomes
                // the final piece.
                if (index < subBoxWidth || i == divisor - 1)
                {
                    listSens.Add(nextText);
                    break;
                }
                else
                {
                    tarText = nextText;
                }
            }

            if (listSens.Count > 0)
            {
                if (!wrapText)
                {
                    sb.Append(string.Join("".PadLeft(6, ' '), listSens.ToArray()));
                }
                else
                {
                    // 去除空行
                    listSens.RemoveAll(s =>
                    {
                        bool bRes = false;
                        if (string.IsNullOrEmpty(s))
                        {
                            bRes = true;
                        }
                        return bRes;
                    });
                    // A piece split at a space keeps its leading space, so it starts at column 6.
                    // That lines it up with the text after GetLocalExample's 4-character tag plus
                    // 2 spaces.
                    var tarList = listSens.ConvertAll(src =>
                        (src == listSens[0]) ?
                            (src) :
                            (Environment.NewLine + "".PadLeft(5, ' ') + src)
                    );
                    if (tarList.Count > 0)
                    {
                        // Joined with no separator, because each continuation already carries its
                        // own line break and indent.
                        sb.Append(string.Join("", tarList.ToArray()));
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Maps a locale ID to the two-letter tag that ActDefault highlights. Unknown IDs fall back
        /// to the number itself.
        /// </summary>
        private string GetCountryOfLanguage(int languageID)
        {
            string bRes = string.Empty;

            switch (languageID)
            {
                case 1028: { bRes = "TW"; break; } // 中文-繁体
                case 1031: { bRes = "DE"; break; } // 德语-德国 DE-DE
                case 1033: { bRes = "EN"; break; } // 英语-美国 EN-US
                case 1036: { bRes = "FR"; break; } // 法语(法国) FR-FR
                case 1041: { bRes = "JP"; break; } // 日语(文字)
                case 1042: { bRes = "KR"; break; } // 朝鲜文 
                case 1049: { bRes = "RU"; break; } // 俄文
                case 2052: { bRes = "ZH"; break; } // 中文简体
                case 3082: { bRes = "ES"; break; } // 西班牙语-西班牙(现代)
                default: { bRes = languageID.ToString(); break; }
            }

            // Pads to four characters: "EN" becomes "EN  " and 1046 stays "1046". A longer result
            // is not cut.
            return bRes.ToUpper().PadRight(4, ' ');
        }
        /// <summary>
        /// 查询双语例句
        /// </summary>
        /// <param name="sWord"></param>
        /// <returns></returns>
        private string GetLocalExample(string sWord)
        {
            // Each row adds a blank line, a source line, a target line and a 6-space-indented
            // metadata line.
            var sb = new StringBuilder();
            try
            {
                // The returned id string is placed directly inside the IN clause below.
                string ids = Translate.Instance.GetLocalCorpusExamples(sWord);
                string sql1 = $"select SrcLangID,TarLangID,Src,Tar,AddUserID,AddTime from sentence where LSID in ({ids})";

                var fileNameString = Path.Combine(PubFunction.WorkPath(), "Data\\wstdb.db3");
                sqliteHelper.connectionString = "Data Source=" + fileNameString;
                var reader = sqliteHelper.ExecuteReader(sql1);

                var src = string.Empty;
                var tar = string.Empty;
                int srcLangID = 0;
                int tarLangID = 0;
                string addUserID = string.Empty;
                double addTime = 0;
                while (reader.Read())
                {
                    // Src and Tar are read as byte arrays and decoded as UTF-8. Any failure in
                    // this block reaches LoadData, which shows SearchNothing.
                    src = Encoding.UTF8.GetString((byte[])reader["Src"]);
                    tar = Encoding.UTF8.GetString((byte[])reader["Tar"]);
                    srcLangID = Convert.ToInt32(reader["SrcLangID"]);
                    tarLangID = Convert.ToInt32(reader["TarLangID"]);
                    addUserID = reader["AddUserID"].ToString();
                    addTime = Convert.ToDouble(reader["AddTime"]);

                    sb.Append(Environment.NewLine);
                    src = WrapLines(src, true, srcLangID);
                    sb.Append(GetCountryOfLanguage(srcLangID) + "".PadLeft(2, ' ') + src);
                    sb.Append(Environment.NewLine);
                    tar = WrapLines(tar, true, tarLangID);
                    sb.Append(GetCountryOfLanguage(tarLangID) + "".PadLeft(2, ' ') + tar);
                    sb.Append(Environment.NewLine);
                    var addTimeString = Helper.ConvertIntDateTime(addTime).ToString("yyyy-MM-dd,HH:mm");
                    // These labels match the strings ActDefault paints gray on white.
                    sb.Append("".PadLeft(6, ' ') + "Created on:" + addTimeString + "\t" + "Created by:" + addUserID);
                    sb.Append(Environment.NewLine);
                }
                if (!reader.IsClosed)
                {
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                // Rethrows so LoadData decides what to show on failure.
                throw ex;
            }
            return sb.ToString();
        }
        /// <summary>
        /// 设置字体
        /// </summary>
        private void SetFont(FontFamily fFamily, float size, FontStyle fontStyle)
        {
            rtbCorpusList.Font = new Font(fFamily, size, fontStyle);
        }

        private void SetFont(Font font)
        {
            rtbCorpusList.Font = font;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData(string srcKey)
        {
            // An empty result and an exception both end in the "not found" message.
            string example = string.Empty;
            try
            {
                example = GetLocalExample(srcKey);
                if (string.IsNullOrEmpty(example))
                {
                    SearchNothing();
                }
                else
                {
                    // Trim removes the line break GetLocalExample puts before the first record.
                    rtbCorpusList.Text = example.Trim();
                }
            }
            catch
            {
                SearchNothing();
            }
        }
        private void SearchNothing()
        {
            // The message goes through the language switcher, then the whole text is set to gray
            // bold italic 12 in the box's current font family.
            rtbCorpusList.Text = Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("搜索不到例句！");
            rtbCorpusList.SelectAll();
            rtbCorpusList.SelectionColor = Color.Gray;
            rtbCorpusList.SelectionFont = new Font(rtbCorpusList.Font.FontFamily, 12, FontStyle.Bold | FontStyle.Italic);
            rtbCorpusList.DeselectAll();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Only hides the form, so Instance keeps returning the same form.
            Hide();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            rtbCorpusList.Clear();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Unlike ReceiveData, this keeps the box's current Font when searching.
            string keyWord = tbKeys.Text.Trim();
            rtbCorpusList.Clear();
            ActDefault(keyWord);
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                // Restyles only the text already shown, and the box's Font is not changed. The
                // next search's wrapping and highlighting ignore this choice.
                rtbCorpusList.SelectAll();
                rtbCorpusList.SelectionFont = fontDialog1.Font;
                rtbCorpusList.SelectionColor = fontDialog1.Color;
                rtbCorpusList.DeselectAll();
            }
        }

        private void FrmLocalCorpusSearchNew_Shown(object sender, EventArgs e)
        {
            // Shown is raised only on first display, so hiding and showing again does not register
            // the form twice. FormClosed unregisters it.
            TopMost = true;

            MultiLanSwitchMana.RegistryInstance(this);
        }

        /// <summary>
        /// A user's close is cancelled and the window hidden, so the instance returned by Instance
        /// can be shown again.
        /// </summary>
        private void FrmLocalCorpusSearchNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as application exit or system shutdown, let the form
            // close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
            }
        }

        private void FrmLocalCorpusSearchNew_FormClosed(object sender, FormClosedEventArgs e)
        {
            MultiLanSwitchMana.UnRegistryInstance(this);
            // The check stops a form built directly with new from clearing the shared instance.
            if (object.ReferenceEquals(_Instance, this))
            {
                _Instance = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pnlDisplay is added before pnlTop so the Top panel docks first and the Fill panel takes
        /// only the space below it. The literal tooltips set here are replaced by translated ones
        /// in the parameterless constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            rtbCorpusList = new RichTextBox();
            pnlTop = new Panel();
            tbKeys = new TextBox();
            btnClose = new Button();
            btnOptions = new Button();
            btnClear = new Button();
            btnSearch = new Button();
            pnlDisplay = new Panel();
            toolTip1 = new ToolTip(components);
            fontDialog1 = new FontDialog();
            pnlTop.SuspendLayout();
            pnlDisplay.SuspendLayout();
            SuspendLayout();
            // 
            // rtbCorpusList
            // 
            rtbCorpusList.BackColor = Color.White;
            rtbCorpusList.Dock = DockStyle.Fill;
            rtbCorpusList.Location = new Point(0, 0);
            rtbCorpusList.Name = "rtbCorpusList";
            rtbCorpusList.ReadOnly = true;
            rtbCorpusList.Size = new Size(642, 399);
            rtbCorpusList.TabIndex = 0;
            rtbCorpusList.Text = "";
            // 
            // pnlTop
            // 
            pnlTop.BackColor = SystemColors.Window;
            pnlTop.Controls.Add(tbKeys);
            pnlTop.Controls.Add(btnClose);
            pnlTop.Controls.Add(btnOptions);
            pnlTop.Controls.Add(btnClear);
            pnlTop.Controls.Add(btnSearch);
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Location = new Point(0, 0);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new Size(642, 50);
            pnlTop.TabIndex = 1;
            // 
            // tbKeys
            // 
            tbKeys.Location = new Point(6, 12);
            tbKeys.Name = "tbKeys";
            tbKeys.Size = new Size(399, 21);
            tbKeys.TabIndex = 1;
            // 
            // btnClose
            // 
            btnClose.Image = Valdavia.VstoAddIn.Vsto.Properties.Resources.SymbolsDelete;
            btnClose.Location = new Point(598, 10);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(32, 23);
            btnClose.TabIndex = 0;
            toolTip1.SetToolTip(btnClose, "关闭");
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // btnOptions
            // 
            btnOptions.Image = Valdavia.VstoAddIn.Vsto.Properties.Resources.选项配置;
            btnOptions.Location = new Point(549, 10);
            btnOptions.Name = "btnOptions";
            btnOptions.Size = new Size(32, 23);
            btnOptions.TabIndex = 0;
            toolTip1.SetToolTip(btnOptions, "选项");
            btnOptions.UseVisualStyleBackColor = true;
            btnOptions.Click += new EventHandler(btnOptions_Click);
            // 
            // btnClear
            // 
            btnClear.Image = Valdavia.VstoAddIn.Vsto.Properties.Resources.RecycleEmpty;
            btnClear.Location = new Point(497, 10);
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(32, 23);
            btnClear.TabIndex = 0;
            toolTip1.SetToolTip(btnClear, "清空");
            btnClear.UseVisualStyleBackColor = true;
            btnClear.Click += new EventHandler(btnClear_Click);
            // 
            // btnSearch
            // 
            btnSearch.Image = Valdavia.VstoAddIn.Vsto.Properties.Resources.查找;
            btnSearch.Location = new Point(411, 10);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new Size(32, 23);
            btnSearch.TabIndex = 0;
            toolTip1.SetToolTip(btnSearch, "查询");
            btnSearch.UseVisualStyleBackColor = true;
            btnSearch.Click += new EventHandler(btnSearch_Click);
            // 
            // pnlDisplay
            // 
            pnlDisplay.Controls.Add(rtbCorpusList);
            pnlDisplay.Dock = DockStyle.Fill;
            pnlDisplay.Location = new Point(0, 50);
            pnlDisplay.Name = "pnlDisplay";
            pnlDisplay.Size = new Size(642, 399);
            pnlDisplay.TabIndex = 2;
            // 
            // fontDialog1
            // 
            fontDialog1.ShowColor = true;
            // 
            // FrmLocalCorpusSearchNew
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(642, 449);
            Controls.Add(pnlDisplay);
            Controls.Add(pnlTop);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FrmLocalCorpusSearchNew";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "查看本地库例句";
            TopMost = true;
            Shown += new EventHandler(FrmLocalCorpusSearchNew_Shown);
            FormClosed += new FormClosedEventHandler(FrmLocalCorpusSearchNew_FormClosed);
            FormClosing += new FormClosingEventHandler(FrmLocalCorpusSearchNew_FormClosing);
            pnlTop.ResumeLayout(false);
            pnlTop.PerformLayout();
            pnlDisplay.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
