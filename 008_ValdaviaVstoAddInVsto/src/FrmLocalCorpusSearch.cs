/*
 * Lists local-corpus sentence pairs whose source contains a search key in a rich text box, and
 * formats the key, the translations and the separators. The constructor that takes the key does
 * all of the work. It opens the SQLite file under the work path and reads each Src/Tar pair into
 * one text block. It then puts that block in the box and makes three HighlightText passes over it.
 * Any exception along the way is shown in an error message box, and the form keeps whatever text
 * it had reached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public class FrmLocalCorpusSearch : Form
    {
        /// <summary>
        /// The connectionString of this helper is set to the corpus file just before the query
        /// runs.
        /// </summary>
        SQLiteHelperCls sqliteHelper = new SQLiteHelperCls();
        string _srcKey;

        public string SrcKey
        {
            get { return _srcKey; }
            set { _srcKey = value; }
        }
        public FrmLocalCorpusSearch()
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitializeComponent must run first, because the body reads rtbCorpusList's width and
        /// writes its text.
        /// </summary>
        public FrmLocalCorpusSearch(string srcKey)
        {
            InitializeComponent();
            this.SrcKey = srcKey;
            StringBuilder sb = new StringBuilder();
            List<string> tarSens = new List<string>();
            try
            {
                string indb_file = Path.Combine(PubFunction.WorkPath(), @"Data\wstdb.db3");
                sqliteHelper.connectionString = "Data Source=" + indb_file;
                // Single quotes in the key are doubled so they stay inside the LIKE literal. A
                // null key becomes empty, and '%%' then matches every row with a non-null Src.
                string sqlstr = "select Src,Tar from sentence where Src like '%" + (srcKey ?? string.Empty).Replace("'", "''") + "%'  order by Src asc ";

                SQLiteDataReader rd = sqliteHelper.ExecuteReader(sqlstr);
                string source = string.Empty;
                string target = string.Empty;
                // Holds one space per pixel of the box's client width, so a 300-pixel box gives
                // 300 spaces. Each record ends with this run, and the last highlight pass formats
                // it as a rule.
                string specialSplitText = string.Empty.PadLeft(this.rtbCorpusList.ClientSize.Width, ' ');
                while (rd.Read())
                {
                    // Src and Tar come back as byte arrays and are decoded as UTF-8.
                    source = System.Text.Encoding.UTF8.GetString((byte[])rd["Src"]);
                    target = System.Text.Encoding.UTF8.GetString((byte[])rd["Tar"]);
                    sb.Append(Environment.NewLine);
                    sb.Append(source);
                    sb.Append(Environment.NewLine);
                    sb.Append(target);
                    tarSens.Add(target);
                    sb.Append(Environment.NewLine);
                    sb.Append(specialSplitText);
                    sb.Append(Environment.NewLine);


                }
                if (!rd.IsClosed)
                {
                    rd.Close();
                }
                // Trim drops the leading newline and the final separator, which is all whitespace,
                // so the separator pass only finds the runs between records.
                rtbCorpusList.Text = sb.ToString().Trim();
                HighlightText(this.rtbCorpusList, new string[] { srcKey }, null, null);

                // Targets are recoloured after the key pass, so a key that falls inside a target
                // ends up Tomato, not blue.
                HighlightText(this.rtbCorpusList, tarSens.ToArray(), new Font("宋体", 10, FontStyle.Regular), Color.Tomato);
                // A 5-point bold underline in a fixed colour makes each run of spaces show as a
                // thin line.
                HighlightText(this.rtbCorpusList, new string[] { specialSplitText }, new Font("宋体", 5, FontStyle.Bold | FontStyle.Underline), Color.FromArgb(160, 158, 186));
                this.rtbCorpusList.DeselectAll();
                this.rtbCorpusList.SelectionStart = 0;

            }
            catch (Exception ex)
            {
                Msg.ShowMsgBox("出错了:(", ex.ToString(), MsgType.Error);
            }
        }
        /// <summary>
        /// Selects every case-sensitive occurrence of each string in turn and applies the font and
        /// colour to it. A null font becomes 宋体 10pt bold, and a null or empty colour becomes blue.
        /// </summary>
        void HighlightText(RichTextBox rtb, String[] textList, Font font, Color? color = null)
        {
            Color colorVar = color ?? default(Color);

            if (font == null)
            {
                font = new Font("宋体", 10, FontStyle.Bold);
            }
            int index;
            foreach (String text in textList)
            {
                index = 0;
                while ((index = rtb.Find(text, index, RichTextBoxFinds.MatchCase)) != -1)
                {
                    rtb.SelectionFont = font;
                    rtb.SelectionStart = index;
                    rtb.SelectionLength = text.Length;
                    //如果传入的文字颜色为空，则选用该方法的内部颜色去高亮文本
                    if (colorVar.Equals(Color.Empty))
                    {
                        rtb.SelectionColor = Color.Blue;
                    }
                    else//否则使用外部传入色彩高亮文本
                    {
                        rtb.SelectionColor = colorVar;
                    }
                    // Stops once a match reaches the end of the text, so the next search start
                    // never passes the text length.
                    if ((index + text.Length) >= rtb.Text.Length)
                    {
                        break;
                    }
                    // Moving past the whole match keeps matches from overlapping: "aa" in "aaaa"
                    // is found at 0 and 2.
                    index += text.Length;
                }
            }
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
            this.rtbCorpusList = new RichTextBox();
            this.SuspendLayout();
            // 
            // rtbCorpusList 
            // 
            this.rtbCorpusList.Dock = DockStyle.Fill;
            this.rtbCorpusList.Location = new Point(0, 0);
            this.rtbCorpusList.Name = "rtbCorpusList";
            this.rtbCorpusList.Size = new Size(323, 419);
            this.rtbCorpusList.TabIndex = 0;
            this.rtbCorpusList.Text = "";
            // 
            // FrmLocalCorpusSearch 
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(323, 419);
            this.Controls.Add(this.rtbCorpusList);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "FrmLocalCorpusSearch";
            this.ResumeLayout(false);

        }
        #endregion
        private IContainer components;
        private RichTextBox rtbCorpusList;
    }
}
