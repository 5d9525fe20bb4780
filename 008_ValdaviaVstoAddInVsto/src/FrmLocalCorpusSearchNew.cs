/*
 * Shows local-corpus example sentences for a search key in a window that is reused between
 * searches. ReceiveData and the search button both call ActDefault, which runs LoadData. LoadData
 * asks ModuleAssist for sentence LSIDs, reads the matching rows from the SQLite corpus file, wraps
 * each sentence to the box width, and writes language-tagged source and target lines with creation
 * details. Three HighlightText passes then colour the key, the metadata labels and the language
 * tags. The Font of rtbCorpusList sets the wrap width, so changing it before a load changes where
 * lines break.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Search window that is kept alive between uses. A user's close only hides it, and Instance
    /// hands back the same object; any other close disposes it.
    /// </summary>
    public class FrmLocalCorpusSearchNew : ImeForm
    {
        private Font font;
        private static FrmLocalCorpusSearchNew _Instance;
        #region Properties
        /// <summary>
        /// There is one helper per form. Each query first points its connectionString at
        /// Data\wstdb.db3 under PubFunction.WorkPath().
        /// </summary>
        SQLiteHelperCls sqliteHelper = new SQLiteHelperCls();
        string _srcKey;
        public string SrcKey
        {
            get { return _srcKey; }
            set { _srcKey = value; }
        }
        #endregion
        /// <summary>
        /// Created on first access and reused afterwards. Since FormClosing cancels a user's close,
        /// the close button never disposes it; other closes clear it in FormClosed.
        /// </summary>
        public static FrmLocalCorpusSearchNew Instance
        {
            get
            {
                if (object.ReferenceEquals(_Instance, null))
                {
                    _Instance = new FrmLocalCorpusSearchNew();
                }
                return _Instance;
            }
        }

		/// <summary>
		/// The constructor is public, so forms other than the shared one can be built. FormClosed
		/// leaves Instance alone when one of those closes.
		/// </summary>
		public FrmLocalCorpusSearchNew()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates toolTip1 and sets the literal tips
            // that these calls replace with text from MultiLanSwitchMana.
            this.toolTip1.SetToolTip(this.btnClose, MultiLanSwitchMana.GetALanguageText("关闭"));
            this.toolTip1.SetToolTip(this.btnOptions, MultiLanSwitchMana.GetALanguageText("选项"));
            this.toolTip1.SetToolTip(this.btnClear, MultiLanSwitchMana.GetALanguageText("清空"));
            this.toolTip1.SetToolTip(this.btnSearch, MultiLanSwitchMana.GetALanguageText("查询"));
        }
        /// <summary>
        /// 搜索为空时候，显示无结果
        /// </summary>
        void SearchNothing()
        {
            // Replaces all content with the localized no-result message and formats it grey, bold
            // italic, 12pt, in the box's current font family.
            this.rtbCorpusList.Text = MultiLanSwitchMana.GetALanguageText("搜索不到例句");
            this.rtbCorpusList.SelectAll();
            this.rtbCorpusList.SelectionColor = Color.Gray;
            this.rtbCorpusList.SelectionFont = new Font(rtbCorpusList.Font.FontFamily, 12, FontStyle.Bold | FontStyle.Italic);
            this.rtbCorpusList.DeselectAll();
        }
        public void ReceiveData(string srcKey)
        {
            // Clearing removes the earlier results together with their selection formatting.
            this.rtbCorpusList.Clear();
            font = new Font(rtbCorpusList.Font.FontFamily.Name, rtbCorpusList.Font.Size, FontStyle.Regular);
            // The box is set to 宋体 10pt before loading because WrapLines computes line width from
            // this Font's size.
            this.SetFont(new FontFamily("宋体"), 10, FontStyle.Regular);
            this.ActDefault(srcKey);
            // The key is copied into tbKeys so the search button can run it again or run an edited
            // version.
            this.tbKeys.Text = srcKey;
        }
        #region 事件

        void ActDefault(string srcKey)
        {
            // LoadData fills the box. The passes below then work on that text, including the
            // no-result message.
            LoadData(srcKey);

            // The key pass uses the defaults: black on yellow in 宋体 10pt.
            HighlightText(this.rtbCorpusList, new string[] { srcKey }, null, null);
            // Paints the metadata labels written by GetLocalExample grey on white. The null font
            // gives the 10pt default.
            HighlightText(this.rtbCorpusList, new string[] { "Created on:", "Created by:", "Changed on:", "Changed by:" }, null, Color.Gray, Color.White);
            // Language tags get a light grey background and keep the default black text.
            HighlightText(this.rtbCorpusList, new string[] {"ZH","EN","DE","ES","RU","KR","JP","FR","TW"}, new Font("宋体", 10, FontStyle.Regular),null,Color.LightGray );

            this.rtbCorpusList.DeselectAll();
            this.rtbCorpusList.SelectionStart = 0;

        }
        /// <summary>
        /// 高亮查询结果
        /// </summary>
        /// <param name="rtb"></param>
        /// <param name="textList"></param>
        /// <param name="font"></param>
        /// <param name="color"></param>
        void HighlightText(RichTextBox rtb, String[] textList, Font font, Color? color = null, Color? backColor = null)
        {
            // A null colour or backColor becomes Color.Empty, which selects black text on a yellow
            // background below.
            Color colorVar = color ?? default(Color);
            Color backVar = backColor ?? default(Color);
            
            if (font == null)
            {
                font = new Font("宋体", 10, FontStyle.Regular);
            }
            int index;
            foreach (String text in textList)
            {
                index = 0;
                // Matches are case-sensitive, and the start moves past each match, so occurrences
                // never overlap.
                while ((index = rtb.Find(text, index, RichTextBoxFinds.MatchCase)) != -1)
                {
                   
                    rtb.SelectionFont = font;
                    rtb.SelectionStart = index;
                    rtb.SelectionLength = text.Length;
                    //如果传入的文字颜色为空，则选用该方法的内部颜色去高亮文本
                    if (colorVar.Equals(Color.Empty))
                    {
                        rtb.SelectionColor = Color.Black;
                    }
                    else//否则使用外部传入色彩高亮文本
                    {
                        rtb.SelectionColor = colorVar;
                    }
                    if (backVar.Equals(Color.Empty))
                    {
                        rtb.SelectionBackColor = Color.Yellow;
                    }
                    else//否则使用外部传入色彩高亮文本
                    {
                        rtb.SelectionBackColor = backVar;
                    }
                    // Stops when the match ends the text, so the next start never passes the text
                    // length.
                    if ((index + text.Length) >= rtb.Text.Length)
                    {
                        break;
                    }
                    index += text.Length;
                }
            }
        }
        #endregion
        #region Common

        /// <summary>
        /// 通过LSID获取句库详细信息
        /// </summary>
        /// <param name="sWord"></param>
        /// <returns></returns>
        public DataTable GetSource(string sWord)
        {
            // Queries rows for a fixed LSID list, joined as "1,3,4,10,68,72,99". It returns the
            // first table of the result, or an empty DataTable if the DataSet has none.
            DataTable dt = new DataTable();
            List<int> list = new List<int>();

            list.Add(1);
            list.Add(3);
            list.Add(4);
            list.Add(10);
            list.Add(68);
            list.Add(72);
            list.Add(99);
            
           List< string> clist = list.ConvertAll(id => id.ToString());
            
           string sql = "select SrcLangID,TarLangID,Src,Tar,AddUserID,AddTime from sentence where LSID in (" + string.Join(",", clist.ToArray()) + ")";

            string database_path = Path.Combine(PubFunction.WorkPath(), @"Data\wstdb.db3");
            sqliteHelper.connectionString = "Data Source=" + database_path;
            DataSet dataSet = sqliteHelper.Query(sql);
            if (dataSet.Tables.Count > 0)
            {
                dt = dataSet.Tables[0];
            }

            return dt;
        }

        /// <summary>
        /// 英文例句过长，需要自动断句处理
        /// </summary>
        /// <param name="sentence"></param>
        /// <param name="wrapText"></param>
        /// <returns></returns>
        public string WrapLines(string sentence, bool wrapText)
        {
            // Splits a sentence into pieces of length − 6 units, counted with
            // CommonHelper.GetTextLength, where length is the client width divided by the font
            // size. For example, a width of 640 at size 10 gives length 64 and truncation 58. A
            // 150-unit text then gives count 3 and pieces of 58, 58 and 34, the last one added
            // once the remainder drops under 58.
            BusinessHelper business = new BusinessHelper();
            List<string> listSens = new List<string>();
            StringBuilder sb = new StringBuilder();
            int fontSize = Convert.ToInt32(this.rtbCorpusList.Font.Size);
            int length = this.rtbCorpusList.ClientSize.Width / fontSize;


            string remainder = sentence;
            int textLength = CommonHelper.GetTextLength(remainder);
            // Ceiling division, so 150 against 64 gives 3.
            int count = (textLength % length) == 0 ? (textLength / length) : (textLength / length + 1);

            int truncation = (length - 6);

            for (int c = 0; c < count; c++)
            {
                string cut = CommonHelper.getStrLenB(remainder, 0, truncation);
                listSens.Add(cut);
                int remainderLength = CommonHelper.GetTextLength(remainder) - CommonHelper.GetTextLength(cut);

                string newRemainder = CommonHelper.getStrLenB(remainder, CommonHelper.GetTextLength(cut), remainderLength);
                if (remainderLength < truncation)
                {
                    listSens.Add(newRemainder);
                    break;
                }
                else
                {
                    remainder = newRemainder;
                    continue;
                }
            }
            if (listSens.Count > 0)
            {
                if (!wrapText)
                {
                    // Without wrapping, the pieces are rejoined with six spaces between them.
                    sb.Append(string.Join(string.Empty.PadLeft(6, ' '), listSens.ToArray<string>()));
                }
                else
                {
                    // With wrapping, each piece after the first gets a newline and six spaces in
                    // front. The join also adds six spaces at the end of each preceding line.
                    List<string> newWrapSens = listSens.ConvertAll<string>(src =>
                    {
                        if (src != listSens[0])
                        {
                            return Environment.NewLine + string.Empty.PadLeft(6, ' ') + src;
                        }
                        else
                        {
                            return src;
                        }
                    });

                    if (newWrapSens.Count > 0)
                    {
                        sb.Append(string.Join(string.Empty.PadLeft(6, ' '), newWrapSens.ToArray<string>()));
                    }

                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 判断是否为类英语语言
        /// </summary>
        /// <param name="languageID"></param>
        /// <returns></returns>
        bool IsSimilarEnglishLanguage(int languageID)
        {
            // Returns true only for 1033, 1031, 1036, 1049 and 3082, the IDs that
            // GetCountryOfLanguage tags EN, DE, FR, RU and ES. WrapLines breaks lines at spaces
            // for these.
            bool similar = false;
            if (languageID == 1033 || languageID == 1031 || languageID == 1036 || languageID == 1049 || languageID == 3082)
            {
                similar = true;
            }
            return similar;
        }

        /// <summary>
        /// 英文例句过长，需要自动断句处理
        /// </summary>
        /// <param name="sentence"></param>
        /// <param name="wrapText"></param>
        /// <returns></returns>
        public string WrapLines(string sentence, bool wrapText, int languageID)
        {
            BusinessHelper business = new BusinessHelper();
            List<string> listSens = new List<string>();
            StringBuilder sb = new StringBuilder();
            int fontSize = Convert.ToInt32(this.rtbCorpusList.Font.Size);
            // A zero client width falls back to 642, the form's designed client width.
            int winWidth = this.rtbCorpusList.ClientSize.Width == 0 ? 642 : this.rtbCorpusList.ClientSize.Width;
            // The integer division happens before the 1.2 factor. A width of 635 at 10pt gives 63
            // × 1.2 = 75.6, which rounds to 76, so truncation is 70.
            int length = Convert.ToInt32(winWidth / fontSize * 1.2);
            string remainder = sentence;
            int textLength = CommonHelper.GetTextLength(remainder);
            int count = (textLength % length) == 0 ? (textLength / length) : (textLength / length + 1);
            int truncation = (length - 6);

            for (int c = 0; c < count; c++)
            {
                string cut = CommonHelper.getStrLenB(remainder, 0, truncation);
                //如果为类英语语言，则需要截取到单词边界位置，值判断是否为单词，是否语句小于length
                if (IsSimilarEnglishLanguage(languageID) && cut.Contains(" ") && count > 1)
                {
                    cut = cut.Remove(cut.LastIndexOf(" "));
                }

                // Logs each piece through PubFunction.TestMsg.
                PubFunction.TestMsg("cut: " + cut);
                listSens.Add(cut);
                int remainderLength = CommonHelper.GetTextLength(remainder) - CommonHelper.GetTextLength(cut);
                string newRemainder = CommonHelper.getStrLenB(remainder, CommonHelper.GetTextLength(cut), remainderLength);
                // The last planned iteration also takes the rest, because trimming at spaces can
                // leave more text than count pieces of truncation size would hold.
                if (remainderLength < truncation || c == count - 1)
                {
                    listSens.Add(newRemainder);
                    break;
                }
                else
                {
                    remainder = newRemainder;
                    continue;
                }
            }
            if (listSens.Count > 0)
            {
                if (!wrapText)
                {
                    sb.Append(string.Join(string.Empty.PadLeft(6, ' '), listSens.ToArray<string>()));
                }
                else
                {
                    // Drops empty pieces, such as an empty remainder when the text ends exactly at
                    // a cut.
                    listSens.RemoveAll(s =>
                    {
                        if (string.IsNullOrEmpty(s))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });
                    List<string> newWrapSens = listSens.ConvertAll<string>(src =>
                    {
                        if (src != listSens[0])
                        {
                            // Continuation lines start on a new line after five spaces and are
                            // joined with no separator. A piece that starts with the space left by
                            // a word-boundary cut therefore lines up with the text after
                            // GetLocalExample's six-character prefix.
                            return Environment.NewLine + string.Empty.PadLeft(5, ' ') + src;
                        }
                        else
                        {
                            return src;
                        }
                    });
                    if (newWrapSens.Count > 0)
                    {
                        sb.Append(string.Join(string.Empty, newWrapSens.ToArray<string>()));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 根据语言ID获取语言类型
        /// </summary>
        /// <param name="languageID"></param>
        /// <returns></returns>
        string GetCountryOfLanguage(int languageID)
        {
            // Returns a two-letter tag for known language IDs and the ID's digits otherwise.
            // Padding to four, plus the two spaces GetLocalExample adds, puts each sentence after
            // six characters; for example, 2052 gives "ZH  ".
            string country = string.Empty;
            switch (languageID)
            {
                case 1033:
                    country = "EN";
                    break;
                case 1031:
                    country = "DE";
                    break;
                case 1049:
                    country = "RU";
                    break;
                case 1042:
                    country = "KR";
                    break;
                case 1041:
                    country = "JP";
                    break;
                case 1036:
                    country = "FR";
                    break;
                case 1028:
                    country = "TW";
                    break;
                case 2052:
                    country = "ZH";
                    break;
                case 3082:
                    country = "ES";
                    break;
                default:
                    country = languageID.ToString();
                    break;
            }
            return country.ToUpper().PadRight(4, ' ');
        }
        /// <summary>
        /// 获取本地库示例
        /// </summary>
        /// <param name="sWord">搜索词</param>
        /// <returns></returns>
        string GetLocalExample(string sWord)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                //本地句库自动罗列句库示例
                string sentenceLSIDs = ModuleAssist.Instance.GetLocalCorpusExamples(sWord);
                // The LSIDs from ModuleAssist arrive as text and go straight into the IN list.
                string sqlstr = "select SrcLangID,TarLangID,Src,Tar,AddUserID,AddTime from sentence where LSID in (" + sentenceLSIDs + ")";
                // Logs the query through PubFunction.TestMsg.
                PubFunction.TestMsg("FrmLocalCorpusSearchNew.GetLocalExample 查询SQL", sqlstr);
                string indb_file = Path.Combine(PubFunction.WorkPath(), @"Data\wstdb.db3");
                sqliteHelper.connectionString = "Data Source=" + indb_file;

                SQLiteDataReader rd = sqliteHelper.ExecuteReader(sqlstr);
                string source = string.Empty;
                string target = string.Empty;
                int langId1 = 0;
                int langId2 = 0;
                string author = string.Empty;
                double addTime = 0;
                while (rd.Read())
                {
                    // Src and Tar are stored as UTF-8 byte arrays. A column of another type throws
                    // here, and LoadData then shows the no-result message.
                    source = System.Text.Encoding.UTF8.GetString((byte[])rd["Src"]);
                    target = System.Text.Encoding.UTF8.GetString((byte[])rd["Tar"]);
                    langId1 = Convert.ToInt32(rd["SrcLangID"]);
                    langId2 = Convert.ToInt32(rd["TarLangID"]);
                    author = rd["AddUserID"].ToString();
                    // AddTime is read as a number and turned into a date by
                    // CommonHelper.ConvertIntDateTime, then printed as yyyy-MM-dd,HH:mm.
                    addTime = Convert.ToDouble(rd["AddTime"]);
                    // Each row becomes a blank line, the tagged source, the tagged target, and a
                    // line indented six spaces with "Created on:" and "Created by:" separated by a
                    // tab. ActDefault greys those labels.
                    sb.Append(Environment.NewLine);
                    source = WrapLines(source, true, langId1);
                    sb.Append(GetCountryOfLanguage(langId1) + string.Empty.PadLeft(2, ' ') + source);
                    sb.Append(Environment.NewLine);
                    target = WrapLines(target, true, langId2);
                    sb.Append(GetCountryOfLanguage(langId2) + string.Empty.PadLeft(2, ' ') + target);
                    sb.Append(Environment.NewLine);
                    string dateTime = CommonHelper.ConvertIntDateTime(addTime).ToString("yyyy-MM-dd,HH:mm");
                    sb.Append(string.Empty.PadLeft(6, ' ') + "Created on:" + dateTime + "\t" + "Created by:" + author);
                    sb.Append(Environment.NewLine);

                }
                if (!rd.IsClosed)
                {
                    rd.Close();
                }
            }
            catch (Exception ex)
            {
                // Exceptions go back to LoadData, which logs them and shows the no-result message.
                throw ex;
            }
            return sb.ToString();
        }
        #endregion
        /// <summary>
        /// 改变字体
        /// </summary>
        /// <param name="fFamily"></param>
        /// <param name="size"></param>
        /// <param name="fontStyle"></param>
        void SetFont(FontFamily fFamily, float size, FontStyle fontStyle)
        {
            // Replaces the control's Font, which is what WrapLines reads. The highlight passes
            // only set selection fonts.
            this.rtbCorpusList.Font = new Font(fFamily, size, fontStyle);
        }
        void SetFont(Font font)
        {
            this.rtbCorpusList.Font = font;
        }
        
        private void LoadData(string srcKey)
        {
            string textResult = string.Empty;
            try
            {
                textResult = GetLocalExample(srcKey);
                // An empty result means no rows were read. Otherwise Trim removes the leading and
                // trailing newlines.
                if (string.IsNullOrEmpty(textResult))
                {
                    SearchNothing();
                }
                else
                {
                    this.rtbCorpusList.Text = textResult.Trim();
                }

            }
            catch (Exception ex)
            {
                //检索失败
                SearchNothing();
                // The failure is logged after the no-result message is already showing.
                PubFunction.TestMsg(ex);
            }

        }

 
        /// <summary>
        /// 关闭正方框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Hides the form instead of closing it, the same as a user close, so Instance stays
            // usable.
            this.Hide();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears only the results; tbKeys keeps its text for another search.
            this.rtbCorpusList.Clear();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Unlike ReceiveData, this keeps the box's current Font. Wrapping then follows
            // whatever size it has, which is the designer's 9pt SimSun until ReceiveData sets
            // 10pt.
            string key = this.tbKeys.Text.Trim();
            this.rtbCorpusList.Clear();
            this.ActDefault(key);
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            // Applies the chosen font and colour to all current text as selection formatting. The
            // control Font stays the same, so the next search redraws with the highlight passes'
            // formatting.
            if (this.fontDialog1.ShowDialog() == DialogResult.OK)
            {
                this.rtbCorpusList.SelectAll();
                this.rtbCorpusList.SelectionFont = this.fontDialog1.Font;
                this.rtbCorpusList.SelectionColor = this.fontDialog1.Color;
                this.rtbCorpusList.DeselectAll();
            }
        }

        private void FrmLocalCorpusSearchNew_Shown(object sender, EventArgs e)
        {
            // Shown is raised only on a form's first display, so hiding and showing again does not
            // register the form twice. FormClosed undoes this registration.
            this.TopMost = true;
            MultiLanSwitchMana.RegistryInstance(this);
        }

        private void FrmLocalCorpusSearchNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any other close reason, such as an application exit or a Windows shutdown, lets the
            // close go ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();//如果用户关闭窗口就隐藏
                // Cancelling turns a user close into a hide, so Instance stays usable. A cancelled
                // close raises no FormClosed, so the unregistration there does not run.
                e.Cancel = true;//屏蔽窗体的关闭   
            }
        }

        private void FrmLocalCorpusSearchNew_FormClosed(object sender, FormClosedEventArgs e)
        {
            MultiLanSwitchMana.UnRegistryInstance(this);
            // Only the shared form clears Instance, so closing a separately constructed form
            // leaves it intact.
            if (object.ReferenceEquals(_Instance, this))
            {
                _Instance = null;
            }
        }

        private void FrmLocalCorpusSearchNew_Load(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// 清理所有正在使用的资源。 
        /// </summary> 
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmLocalCorpusSearchNew));
            this.rtbCorpusList = new RichTextBox();
            this.pnlTopHeader = new Panel();
            this.tbKeys = new TextBox();
            this.btnClose = new Button();
            this.btnOptions = new Button();
            this.btnClear = new Button();
            this.btnSearch = new Button();
            this.pnlDisplay = new Panel();
            this.toolTip1 = new ToolTip(this.components);
            this.fontDialog1 = new FontDialog();
            this.panContent.SuspendLayout();
            this.pnlTopHeader.SuspendLayout();
            this.pnlDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanTop
            // 
            this.PanTop.Size = new Size(642, 30);
            // 
            // panContent
            // 
            this.panContent.Controls.Add(this.pnlDisplay);
            this.panContent.Controls.Add(this.pnlTopHeader);
            this.panContent.Size = new Size(639, 416);
            // 
            // rtbCorpusList
            // 
            this.rtbCorpusList.BackColor = Color.White;
            this.rtbCorpusList.Dock = DockStyle.Fill;
            this.rtbCorpusList.Font = new Font("SimSun", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.rtbCorpusList.ForeColor = SystemColors.WindowText;
            this.rtbCorpusList.Location = new Point(0, 0);
            this.rtbCorpusList.Name = "rtbCorpusList";
            this.rtbCorpusList.ReadOnly = true;
            this.rtbCorpusList.Size = new Size(639, 366);
            this.rtbCorpusList.TabIndex = 0;
            this.rtbCorpusList.Text = "";
            // 
            // pnlTopHeader
            // 
            this.pnlTopHeader.BackColor = Color.FromArgb(227, 239, 255);
            this.pnlTopHeader.Controls.Add(this.tbKeys);
            this.pnlTopHeader.Controls.Add(this.btnClose);
            this.pnlTopHeader.Controls.Add(this.btnOptions);
            this.pnlTopHeader.Controls.Add(this.btnClear);
            this.pnlTopHeader.Controls.Add(this.btnSearch);
            this.pnlTopHeader.Dock = DockStyle.Top;
            this.pnlTopHeader.Location = new Point(0, 0);
            this.pnlTopHeader.Name = "pnlTopHeader";
            this.pnlTopHeader.Size = new Size(639, 50);
            this.pnlTopHeader.TabIndex = 1;
            // 
            // tbKeys
            // 
            this.tbKeys.Location = new Point(6, 12);
            this.tbKeys.Name = "tbKeys";
            this.tbKeys.Size = new Size(399, 21);
            this.tbKeys.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Image = Properties.Resources.SymbolsDelete;
            this.btnClose.Location = new Point(598, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(32, 23);
            this.btnClose.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnClose, "关闭");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnOptions
            // 
            this.btnOptions.Image = Properties.Resources.选项配置;
            this.btnOptions.Location = new Point(549, 10);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new Size(32, 23);
            this.btnOptions.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnOptions, "选项");
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new EventHandler(this.btnOptions_Click);
            // 
            // btnClear
            // 
            this.btnClear.Image = Properties.Resources.RecycleEmpty;
            this.btnClear.Location = new Point(497, 10);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(32, 23);
            this.btnClear.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnClear, "清空");
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Image = Properties.Resources.查找;
            this.btnSearch.Location = new Point(411, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(32, 23);
            this.btnSearch.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnSearch, "查询");
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // pnlDisplay
            // 
            this.pnlDisplay.Controls.Add(this.rtbCorpusList);
            this.pnlDisplay.Dock = DockStyle.Fill;
            this.pnlDisplay.Location = new Point(0, 50);
            this.pnlDisplay.Name = "pnlDisplay";
            this.pnlDisplay.Size = new Size(639, 366);
            this.pnlDisplay.TabIndex = 2;
            // 
            // fontDialog1
            // 
            this.fontDialog1.ShowColor = true;
            // 
            // FrmLocalCorpusSearchNew
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(642, 449);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmLocalCorpusSearchNew";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "查看本地库例句";
            this.TopMost = true;
            this.Load += new EventHandler(this.FrmLocalCorpusSearchNew_Load);
            this.Shown += new EventHandler(this.FrmLocalCorpusSearchNew_Shown);
            this.FormClosed += new FormClosedEventHandler(this.FrmLocalCorpusSearchNew_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.FrmLocalCorpusSearchNew_FormClosing);
            this.panContent.ResumeLayout(false);
            this.pnlTopHeader.ResumeLayout(false);
            this.pnlTopHeader.PerformLayout();
            this.pnlDisplay.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private IContainer components;
        private RichTextBox rtbCorpusList;
        private Panel pnlTopHeader;
        private TextBox tbKeys;
        private Button btnClose;
        private Button btnOptions;
        private Button btnClear;
        private Button btnSearch;
        private Panel pnlDisplay;
        private ToolTip toolTip1;
        private FontDialog fontDialog1;
    }
}
