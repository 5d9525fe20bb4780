/*
 * Shows a machine-translation preview of a text file. The constructor takes the languages, the
 * file, the UI language and the working directory from the command line, and it applies the
 * configured fonts and colours. On load the file is read and cut into sentences, which are
 * translated in batches by the Microsoft engine. Both lists are then written one numbered sentence
 * per line into the upper and lower boxes. The line-start offsets from FillText are kept per box
 * and used to restyle a sentence when it is highlighted, and a click on a line in either box
 * highlights that sentence in both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MiteRia.MTTranslate;
using Valdavia.Framework.Business;

namespace MiteRia
{
    /// <summary>
    /// 机器译文预览：逐句显示备份文件的原文（上）和机器译文（下），字体颜色取自 MainSysConfig.ini
    /// </summary>
    public partial class FrmMain : Form
    {
        private ReaderSysConfig _readerSysConfig = new ReaderSysConfig();
        private MainSysConfig _mainSysConfig;
        /// <summary>
        /// These arrays hold each line's start plus one entry past the end. Until text is loaded
        /// they have one element, so a click selects nothing.
        /// </summary>
        private int[] _srcLineStarts = new int[1];
        private int[] _tarLineStarts = new int[1];
        /// <summary>
        /// -1 means nothing is highlighted yet, so the first selection has nothing to restore.
        /// </summary>
        private int _selectIndex = -1;

        /// <param name="args">原文语言ID、译文语言ID、备份文件、界面语言ID、工作目录</param>
        public FrmMain(string[] args)
        {
            // args needs at least five items; fewer throw before the form is built.
            _readerSysConfig._SrcLanguageID = args[0];
            _readerSysConfig._TarLanguageID = args[1];
            _readerSysConfig.SrcFilePath = args[2];
            _mainSysConfig = new MainSysConfig(true);
            _mainSysConfig.LanID = Convert.ToInt32(args[3]);
            Environment.CurrentDirectory = args[4];//相对路径以工作目录为准
            _readerSysConfig.SrcLanguageValue = Language.LanSet.GetMicrosoftName(_readerSysConfig._SrcLanguageID);
            _readerSysConfig.TarLanguageValue = Language.LanSet.GetMicrosoftName(_readerSysConfig._TarLanguageID);

            InitializeComponent();
            this.BackColor = this.splitContainer.BackColor = _mainSysConfig.ControlBgColor;
            this.rtbSrc.Font = this.rtbTar.Font = _mainSysConfig.ShowFont;
            this.rtbSrc.ForeColor = _mainSysConfig.SrcShowColor;
            this.rtbSrc.BackColor = _mainSysConfig.SrcTextBgColor;
            this.rtbTar.ForeColor = _mainSysConfig.TarShowColor;
            this.rtbTar.BackColor = _mainSysConfig.TarTextBgColor;
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            this.Text = MultiLanSwitchMana.GetALanguageText("预览机器译文") + " - " + Path.GetFileName(_readerSysConfig.SrcFilePath);
            try
            {
                // All three steps share one try, so a failure shows its message and leaves
                // whatever was already filled, e.g. the source box without translations.
                string[] srcSentences = ReadSentences(_readerSysConfig.SrcFilePath);
                _srcLineStarts = FillText(this.rtbSrc, srcSentences, _mainSysConfig.ControlSrcFontColor);
                // The target list has the same length as the source list, so line n is sentence n
                // in both boxes.
                _tarLineStarts = FillText(this.rtbTar, TranslateSentences(srcSentences), _mainSysConfig.ControlTarFontColor);
                // An empty file leaves nothing highlighted.
                if (srcSentences.Length > 0)
                    SelectSentence(0);
            }
            catch (Exception ex)
            {
                Msg.ShowMsgBox("错误信息", ex.Message, MsgType.Err);
            }
        }

        #region 读取原文并逐句翻译
        /// <summary>
        /// 按 fileType 字符集读取（有BOM时按BOM），每行再按句末标点切分成句子
        /// </summary>
        private string[] ReadSentences(string filePath)
        {
            Encoding encoding;
            try
            {
                encoding = Encoding.GetEncoding(_mainSysConfig.FileType);
            }
            catch
            {
                encoding = Encoding.UTF8;//没有此字符集时按UTF-8读取
            }
            List<string> sentences = new List<string>();
            foreach (string line in File.ReadAllLines(filePath, encoding))
            {
                // A split happens after 。！？!? with any following whitespace dropped, and after "."
                // only when whitespace follows. E.g. "Hi. It is 3.5!Ok" gives "Hi.", "It is 3.5!"
                // and "Ok".
                foreach (string sentence in Regex.Split(line, @"(?<=[。！？!?])\s*|(?<=\.)\s+"))
                {
                    // Pieces are trimmed and empty ones dropped, so blank lines add no sentences.
                    if (sentence.Trim().Length > 0)
                        sentences.Add(sentence.Trim());
                }
            }
            return sentences.ToArray();
        }

        /// <summary>
        /// 每次送 RowNumForOne 句给机器翻译引擎
        /// </summary>
        private string[] TranslateSentences(string[] srcSentences)
        {
            MTEngineClass engine = new MTEngine_Microsoft();
            string[] tarSentences = new string[srcSentences.Length];
            // A RowNumForOne of zero or less sends all sentences in one call, and Math.Max keeps
            // the step positive. E.g. 7 sentences with RowNumForOne 3 go in batches of 3, 3 and 1.
            int rowNum = _mainSysConfig.RowNumForOne > 0 ? _mainSysConfig.RowNumForOne : Math.Max(1, srcSentences.Length);
            for (int i = 0; i < srcSentences.Length; i += rowNum)
            {
                string[] part = new string[Math.Min(rowNum, srcSentences.Length - i)];
                Array.Copy(srcSentences, i, part, 0, part.Length);
                string[] tarPart;
                engine.TranslateText(_readerSysConfig.SrcLanguageValue, _readerSysConfig.TarLanguageValue, part, out tarPart);
                // Only part.Length results are copied to offset i, so the engine must return at
                // least that many.
                Array.Copy(tarPart, 0, tarSentences, i, part.Length);
            }
            return tarSentences;
        }
        #endregion

        #region 显示
        private static string LinePrefix(int index)
        {
            // E.g. index 0 gives "[1] ", which is 4 characters.
            return "[" + (index + 1) + "] ";
        }

        /// <summary>
        /// 一句一行，行首是句号前缀；返回各行的起始位置（最后一项为文本末尾之后）
        /// </summary>
        private static int[] FillText(RichTextBox rtb, string[] sentences, Color prefixColor)
        {
            string[] lines = new string[sentences.Length];
            int[] lineStarts = new int[sentences.Length + 1];
            for (int i = 0; i < sentences.Length; i++)
            {
                lines[i] = LinePrefix(i) + sentences[i];
                // Each line adds its length plus 1 for the joining "\n". E.g. "[1] Hi." (7) and
                // "[2] Ok" (6) give starts 0, 8 and 15, where 15 is the text length 14 plus 1.
                lineStarts[i + 1] = lineStarts[i] + lines[i].Length + 1;
            }
            rtb.Text = string.Join("\n", lines);
            for (int i = 0; i < sentences.Length; i++)
            {
                // Only the number prefix gets prefixColor; the sentence keeps the box's ForeColor.
                rtb.Select(lineStarts[i], LinePrefix(i).Length);
                rtb.SelectionColor = prefixColor;
            }
            return lineStarts;
        }

        private static void SetSentenceFont(RichTextBox rtb, int[] lineStarts, int index, Font font, Color color)
        {
            // Styling covers the text after the prefix up to, but not including, the line break.
            // In the example above, index 0 starts at 4 with length 8-1-4=3, which is "Hi.".
            int start = lineStarts[index] + LinePrefix(index).Length;
            rtb.Select(start, lineStarts[index + 1] - 1 - start);
            rtb.SelectionFont = font;
            rtb.SelectionColor = color;
            // Collapsing the selection to the line start and scrolling there shows the styled line
            // without leaving it selected.
            rtb.Select(lineStarts[index], 0);
            rtb.ScrollToCaret();
        }

        /// <summary>
        /// 当前句的原文和译文用 SelectFont/SelectColor 显示，上一句恢复 ShowFont 和原文/译文颜色
        /// </summary>
        private void SelectSentence(int index)
        {
            // The previous sentence is restored in both boxes before the new one is styled.
            if (_selectIndex >= 0)
            {
                SetSentenceFont(this.rtbSrc, _srcLineStarts, _selectIndex, _mainSysConfig.ShowFont, _mainSysConfig.SrcShowColor);
                SetSentenceFont(this.rtbTar, _tarLineStarts, _selectIndex, _mainSysConfig.ShowFont, _mainSysConfig.TarShowColor);
            }
            _selectIndex = index;
            SetSentenceFont(this.rtbSrc, _srcLineStarts, index, _mainSysConfig.SelectFont, _mainSysConfig.SelectColor);
            SetSentenceFont(this.rtbTar, _tarLineStarts, index, _mainSysConfig.SelectFont, _mainSysConfig.SelectColor);
        }

        private void rtb_MouseClick(object sender, MouseEventArgs e)
        {
            RichTextBox rtb = (RichTextBox)sender;
            // The clicked line number is the sentence index, because each sentence has its own
            // line and WordWrap is off. The source count is used as the bound, and it equals the
            // target count.
            int line = rtb.GetLineFromCharIndex(rtb.GetCharIndexFromPosition(e.Location));
            if (line < _srcLineStarts.Length - 1)
                SelectSentence(line);
        }
        #endregion
    }
}
