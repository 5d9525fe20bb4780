/*
 * Colours word and term matches in a RichTextBox and records each hit's text and position in
 * highLightWordList or highLightTermList, so later mouse positions in rtbCarry can be mapped back
 * to a term. The picking routines take the word under point, compare it with preWord, bind its
 * paraphrases into ttCustom, then show or hide that tooltip. The string-level PicWord overloads
 * cut a word out of the text using WordFilter as separators and can extend it leftward to reach a
 * multi-word term. Zoom and font size cycle through lsWindowSize and lsFontSize and are kept in
 * AppDomain data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Tools.Word;
using Valdavia.Framework.Business;
using Valdavia.Framework.Core;
using Valdavia.VstoAddIn.AddInBase;
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 类名：FrmPicWords
    /// 描述：交换焦点机器翻译模仿tooltip实现
    /// </summary>
    public partial class FrmPicWords : PicWordsWordBase
    {
        /// <summary>
        /// 高亮显示
        /// </summary>
        /// <param name="rtb"></param>
        /// <param name="wordList"></param>
        /// <param name="color"></param>
        private void HighlightWord(RichTextBox rtb, string[] wordList, Nullable<System.Drawing.Color> color, DocumentConfig aDocConfig)
        {
            // A null color gives default(Color), which equals Color.Empty, so the match colour
            // later falls back to green.
            System.Drawing.Color clr = color.GetValueOrDefault();
            int txtLocation = 0;
            bool boolFind = false;
            string currText = "";
            if (aDocConfig == null)
            {
                return;
            }

            // Whole-word matching is dropped for the three language IDs below. Those languages are
            // written without spaces between words, so WholeWord matching would miss most hits.
            RichTextBoxFinds search = RichTextBoxFinds.WholeWord;
            if (aDocConfig.SrcLanID == 1028  // Traditional Chinese
                || aDocConfig.SrcLanID == 1041 // Japanese
                || aDocConfig.SrcLanID == 2052 // Simplified Chinese
                )
            {
                search = RichTextBoxFinds.None;
            }

            // Only the text before the first '=' of each entry is searched, and entries without
            // '=' are skipped. For example, "data=x" searches for "data".
            foreach (string word in wordList)
            {
                int pos = word.IndexOf('=');
                if (pos != -1)
                {

                    currText = word.Substring(0, pos);

                    // Visits every occurrence of currText. boolFind tells whether the first hit is
                    // already found, so later searches start after the previous hit. The loop ends
                    // when Find returns -1 or a hit would run past the end of the text.
                    while (true)
                    {

                        if (!boolFind)
                        {
                            txtLocation = rtb.Find(currText, 0, search);
                            if (txtLocation <= -1 || txtLocation + currText.Length > rtb.Text.Length)
                            {
                                break;//往下走事件会报错
                            }
                            rtb.SelectionStart = txtLocation;
                            rtb.SelectionLength = currText.Length;
                            rtb.SelectionFont = new Font(rtb.Font.FontFamily, GetCurrentFontSize(), FontStyle.Regular);
                            if (clr.Equals(Color.Empty))
                            {
                                rtb.SelectionColor = Color.Green;
                            }
                            else
                            {
                                rtb.SelectionColor = clr;
                            }
                            // Every hit is appended as a Machine trace. The list is not cleared
                            // here, so repeated calls add more entries.
                            highLightWordList.Add(new WordTraces(txtLocation, currText, WordType.Machine));
                            boolFind = true;
                        }
                        else
                        {
                            // The next search starts max(length-1, 1) characters after the
                            // previous hit. So "abc" found at 3 resumes at 5, and a one-letter
                            // word at 3 resumes at 4, which means hits can overlap by one
                            // character.
                            txtLocation = rtb.Find(currText, txtLocation + Math.Max(currText.Length - 1, 1), search);
                            if (txtLocation <= -1 || txtLocation + currText.Length > rtb.Text.Length)
                            {
                                break;//往下走事件会报错
                            }
                            rtb.SelectionStart = txtLocation;
                            rtb.SelectionLength = currText.Length;
                            rtb.SelectionFont = new Font(rtb.Font.FontFamily, GetCurrentFontSize(), FontStyle.Regular);
                            if (clr.Equals(Color.Empty))
                            {
                                rtb.SelectionColor = Color.Green;
                            }
                            else
                            {
                                rtb.SelectionColor = clr;
                            }
                            highLightWordList.Add(new WordTraces(txtLocation, currText, WordType.Machine));
                        }

                    }

                    // Reset so that the next word again searches from the start of the text.
                    boolFind = false;
                }
            }
        }

        /// <summary>
        /// 高亮显示
        /// </summary>
        /// <param name="rtb">需要进行高亮显示的RichTextBox</param>
        /// <param name="termList">匹配的术语</param>
        /// <param name="color">颜色</param>
        private void HighlightTerm(RichTextBox rtb, List<MatchTerm> termList, Nullable<System.Drawing.Color> color, DocumentConfig aDocConfig)
        {
            System.Drawing.Color clr = color.GetValueOrDefault();

            RichTextBoxFinds search = RichTextBoxFinds.WholeWord;
            if (aDocConfig.SrcLanID == 1028  // Traditional Chinese
                || aDocConfig.SrcLanID == 1041 // Japanese
                || aDocConfig.SrcLanID == 2052 // Simplified Chinese
                )
            {
                search = RichTextBoxFinds.None;
            }

            string term = "";
            // Each term is searched from the start, and after a hit the search resumes just past
            // it, so hits never overlap. Example: term "ab" in "abab" is marked at 0, then at 2,
            // where it ends at the text end and the loop stops.
            foreach (MatchTerm matchTerm in termList)
            {
                int textLocation = 0;
                term = matchTerm.Source;

                while ((textLocation = rtb.Find(term, textLocation, search)) != -1)
                {
                    rtb.SelectionStart = textLocation;
                    rtb.SelectionLength = term.Length;
                    // Terms are bold and default to blue when no colour is given. This sets them
                    // apart from the regular green machine words.
                    rtb.SelectionFont = new Font(rtb.Font.FontFamily, GetCurrentFontSize(), FontStyle.Bold);
                    if (clr.Equals(Color.Empty))
                    {
                        rtb.SelectionColor = Color.Blue;
                    }
                    else
                    {
                        rtb.SelectionColor = clr;
                    }
                    // A trace with the same word and position is added only once. Running the
                    // highlight again over unchanged text therefore adds no duplicates.
                    WordTraces wordTrace = highLightTermList.Find(wts => wts.Word == term && wts.Location == textLocation);
                    if (wordTrace == null)
                    {
                        highLightTermList.Add(new WordTraces(textLocation, term, WordType.Term));
                    }
                    // A term ending exactly at the last character is not searched past.
                    if (textLocation + term.Length >= rtb.Text.Length)
                    {
                        break;
                    }
                    textLocation += term.Length;

                }
            }
        }

        /// <summary>
        /// 插入到光标处
        /// </summary>
        /// <param name="word"></param>
        private void InsertWordToCaret(string word)
        {
            // 得到指定格式的数据
            DataFormats.Format superDataFmt = DataFormats.GetFormat(DataFormats.Text);

            // 判断在给定的数据格式下是否能粘贴数据
            if (rtbResult.CanPaste(superDataFmt))
            {
                // 粘贴到译文框
                rtbResult.Paste(superDataFmt);
                // 焦点移动到译文框
                rtbResult.Focus();
            }
        }

        /// <summary>
        /// 确定是否超过窗体右边界
        /// </summary>
        /// <param name="willLeft"></param>
        /// <param name="willTop"></param>
        /// <returns></returns>
        private bool DetermineOverFormRightBoundary(int willLeft, int willTop, out Point calcPoint)
        {
            // calcPoint stays (0,0) when the tooltip fits. Otherwise the tooltip is flipped to the
            // left of the cursor. With rtbCarry.Left 10, willLeft 300, tooltip width 200 and form
            // width 400, the right edge 510 passes 400, so X becomes 110 plus
            // CURSOR_OFFSET_FOLLOWED_X.
            calcPoint = new Point();
            int currRightBoundary = rtbCarry.Left + willLeft + ttCustom.Width;
            int allowWidth = this.Width;
            if (currRightBoundary >= allowWidth)
            {
                calcPoint.X = rtbCarry.Left + willLeft - ttCustom.Width + CURSOR_OFFSET_FOLLOWED_X;
                // Y is raised by the same offset constant that X uses.
                calcPoint.Y = rtbCarry.Top + willTop - CURSOR_OFFSET_FOLLOWED_X;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 缓存高亮词，提高效率
        /// </summary>
        private void PickWordOptimized()
        {
            // Any exception is swallowed, which leaves the tooltip as it was.
            try
            {
                string tipWord = string.Empty;
                // Only terms recorded by HighlightTerm can be picked here. An empty result means
                // the mouse is not over a highlighted term, and nothing changes.
                tipWord = PicWord2(point);
                if (!string.IsNullOrEmpty(tipWord))
                {
                    LocalCustom();
                    // The comparison ignores case and surrounding spaces, so "Data " and "data"
                    // count as the same word and are not bound again.
                    if (!preWord.ToLower().Trim().Equals(tipWord.ToLower().Trim()))
                    {
                        bool noResult;
                        ttCustom.BindParaphraseListBox(tipWord, out noResult);//获取释义数据并绑定释义数据
                        // preWord moves on only when the bind sets the flag. A word whose bind
                        // leaves the flag false is tried again on the next call.
                        if (noResult)
                        {
                            preWord = tipWord;
                            ttCustom.Visible = true;
                            ttCustom.Show();
                            ttCustom.BringToFront();//如果不加，退出码表模式时用到的是word的tooltip
                            ttCustom.Focus();
                        }

                    }
                    else if (ttCustom.Word.Length > 0)
                    {
                        // Same word as before: the tooltip is shown again with its current
                        // content, as long as it already holds a word.
                        ttCustom.Visible = true;
                        ttCustom.Show();
                    }
                }
            }
            catch
            {//中断的情况会导致不抛异常
            }
        }

        /// <summary>
        /// 缓存高亮词，提高效率
        /// </summary>
        private void PickWordOptimized2()
        {
            string tipWord = string.Empty;
            tipWord = PicWord2(point);
            // Unlike PickWordOptimized, this shows the tooltip with this form as owner, only when
            // it is hidden, and calls LocalCustom after showing it.
            if (!string.IsNullOrEmpty(tipWord) && !preWord.ToLower().Trim().Equals(tipWord.ToLower().Trim()))
            {
                bool noResult;
                ttCustom.BindParaphraseListBox(tipWord, out noResult);//获取释义数据并绑定释义数据
                if (noResult)
                {
                    if (!ttCustom.Visible)
                    {
                        ttCustom.Show(this);
                        LocalCustom();
                    }
                }
            }
            // preWord is set even when tipWord is empty. Leaving a term and coming back to it
            // therefore binds the paraphrases again.
            preWord = tipWord;
        }
        /// <summary>
        /// 取词
        /// </summary>
        private void PicWord()
        {
            // Matches against listTerm, including the leftward multi-word scan, rather than only
            // the highlighted traces.
            string tipWord = PicWord(point, listTerm);
            if (!string.IsNullOrEmpty(tipWord))
            {
                // Here the word is compared exactly, including case.
                if (tipWord == preWord)
                {
                    //同一个词判断下光标移动方向然后调整显示位置
                    IdentifiedMouseMovementDirection(lstRecordPoints);
                    bool noResult;
                    ttCustom.BindParaphraseListBox(tipWord, out noResult);//获取释义数据并绑定释义数据
                    // When the bind leaves the flag false, the tooltip is hidden.
                    if (!noResult)
                    {
                        ttCustom.Visible = false;
                    }
                    else
                    {
                        // On the first repeat hover over a word, the tooltip takes mouse capture.
                        // The cursor is moved to the tooltip's top-left client corner and a left
                        // click is synthesized there. _catchTooltipOnce limits this to once per
                        // word.
                        if (!_catchTooltipOnce)
                        {

                            ttCustom.Visible = true;

                            // The tooltip is owned by the window wrapped from Instance.Handle, not
                            // by this form.
                            ttCustom.Show(new WordWin32Window(Instance.Handle));
                            ttCustom.Capture = true;
                            int x = (0), y = (0);
                            Point abstractPoint = ttCustom.PointToScreen(new Point(x, y));
                            SetCursorPos(abstractPoint.X, abstractPoint.Y);
                            mouse_event(MouseEventFlag.LeftDown, 0, 0, 0, UIntPtr.Zero);
                            mouse_event(MouseEventFlag.LeftUp, 0, 0, 0, UIntPtr.Zero);
                            _catchTooltipOnce = true;
                        }
                    }
                }
                else
                {
                    bool noResult;
                    ttCustom.BindParaphraseListBox(tipWord, out noResult);//获取释义数据并绑定释义数据
                    if (!noResult)
                    {
                        ttCustom.Visible = false;
                    }
                    else
                    {
                        ttCustom.Visible = true;

                        ttCustom.Show(new WordWin32Window(Instance.Handle));
                        // Saves the tooltip's first position: rtbCarry's offset in its parent plus
                        // the mouse point plus the follow offsets.
                        firstSavedX = rtbCarry.Left + point.X + CURSOR_OFFSET_FOLLOWED_X;
                        firstSavedY = rtbCarry.Top + point.Y + CURSOR_OFFSET_FOLLOWED_Y;
                        // Cleared so that the next hover on this new word triggers the one-time
                        // click above.
                        _catchTooltipOnce = false;
                    }

                }
                preWord = tipWord;
            }
            else
            {
                // Off any word, the tooltip is hidden but preWord is kept. Coming back to the same
                // word then takes the same-word branch.
                ttCustom.Visible = false;
            }
        }


        #region 方法

        /// <summary>
        /// Judge whether a char is illegal
        /// </summary>
        /// <param name="c"></param>
        /// <param name="wordFilter"></param>
        /// <returns></returns>
        private bool IsCheckIllegalCharacters(char c, char[] wordFilter)
        {
            // A linear membership test. An empty filter makes every character legal.
            bool isIllegal = false;
            foreach (char tC in wordFilter)
            {
                if (c == tC)
                {
                    isIllegal = true;
                    break;
                }
            }
            return isIllegal;
        }

        /// <summary>
        /// Reverse a string
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string ReverseStr(string s)
        {
            // Reverses by UTF-16 char, so a surrogate pair would come out with its halves swapped.
            // PicWord uses this to turn the prefix it collected backwards into reading order.
            StringBuilder sb = new StringBuilder();
            for (int i = s.Length - 1; i >= 0; i--)
            {
                sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 取高亮术语中的词
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private string PicWord2(Point point)
        {
            string strCurrenttWord = string.Empty;
            // Maps the mouse point to the nearest character index in rtbCarry.
            int charIndex = rtbCarry.GetCharIndexFromPosition(point);
            string sText = rtbCarry.Text;
            string pickedWord = PicWord(sText, charIndex);
            // First tries the whole word under the cursor as a recorded term. This cannot match
            // terms that contain separator characters; the span search below covers those.
            WordTraces wordTrances = highLightTermList.Find(wt => wt.Word == pickedWord);

            if (wordTrances != null)
            {
                strCurrenttWord = wordTrances.Word;
            }
            else
            {
                int curCharIdx = rtbCarry.GetCharIndexFromPosition(point);
                if (highLightTermList != null)
                {
                    // Falls back to any trace whose span holds the index, with the end included. A
                    // trace at 5 with length 3 covers 5 through 8, so the character just after the
                    // term also matches. The first such trace in list order wins.
                    WordTraces currentWordTrances = highLightTermList.Find(wt => curCharIdx >= wt.Location && curCharIdx <= (wt.Location + wt.Length));
                    if (currentWordTrances != null)
                    {
                        strCurrenttWord = currentWordTrances.Word;
                    }
                }
            }
            return strCurrenttWord;
        }

        /// <summary>
        /// 取词并匹配术语
        /// </summary>
        /// <param name="point"></param>
        /// <param name="listTerm"></param>
        /// <returns></returns>
        private string PicWord(Point point, List<MatchTerm> listTerm)
        {
            string strCurrenttWord = string.Empty;
            int currentCharIndex = rtbCarry.GetCharIndexFromPosition(point);
            int paraphraseCharIndex = currentCharIndex;
            string sText = rtbCarry.Text;
            string pickedWord = PicWord(sText, currentCharIndex);
            // If the extracted word equals a term's Source exactly, that term is returned at once.
            MatchTerm matchTerm = listTerm.Find(sTerm => sTerm.Source == pickedWord);
            if (matchTerm != null)
            {
                strCurrenttWord = matchTerm.Source;
            }
            else
            {
                // The leftward scan runs only when at least one term occurs somewhere in the text.
                // This skips the scan when no term can match.
                bool CharsCheck = false;
                if (!string.IsNullOrEmpty(rtbCarry.Text))
                {
                    foreach (MatchTerm pMatchTerm in listTerm)
                    {
                        if (rtbCarry.Text.Contains(pMatchTerm.Source))
                        {
                            CharsCheck = true;
                            break;
                        }
                    }
                }
                if (CharsCheck)
                {
                    // The scan also needs the index to be a valid position in the text.
                    if (paraphraseCharIndex >= 0 && paraphraseCharIndex <= sText.Length - 1)
                    {
                        CharsCheck = true;
                    }
                    else
                    {
                        CharsCheck = false;
                    }
                    if (CharsCheck)
                    {
                        StringBuilder sb = new StringBuilder();
                        bool findFlag = false;
                        // Walks left from the cursor one character per pass, collecting characters
                        // in reverse order, until it hits a WordFilter character or the start.
                        // Example, with none of these characters in WordFilter: in "xdata" with
                        // term "data" and the cursor on 't' at 3, pass one adds 'a' at 2 and
                        // "data" is not found from 2. Pass two adds 'd' at 1, "data" is found from
                        // 1, and "data" starts with "da", so it is returned.
                        do
                        {
                            paraphraseCharIndex--;
                            if (paraphraseCharIndex < 0 || paraphraseCharIndex > sText.Length - 1 || IsCheckIllegalCharacters(sText[paraphraseCharIndex], WordFilter))
                            {
                                break;
                            }
                            else
                            {
                                sb.Append(sText[paraphraseCharIndex]);
                            }
                            foreach (MatchTerm pMatchTerm in listTerm)
                            {
                                // A term counts as found only if it occurs at or after the current
                                // scan position and starts with the collected prefix; that ends
                                // the outer loop.
                                int position = rtbCarry.Find(pMatchTerm.Source, paraphraseCharIndex, RichTextBoxFinds.None);
                                if (position >= 0)
                                {
                                    string reverseIndent = ReverseStr(sb.ToString());
                                    if (pMatchTerm.Source.StartsWith(reverseIndent))
                                    {
                                        findFlag = true;
                                        strCurrenttWord = pMatchTerm.Source+"";
                                        break;
                                    }

                                }
                            }
                        } while (!findFlag);
                        sb.Remove(0, sb.Length);
                    }
                }
            }
            // Empty when neither the exact lookup nor the scan found a term.
            return strCurrenttWord;
        }
        /// <summary>
        /// Left and right filter illegal characters
        /// </summary>
        /// <param name="source"></param>
        /// <param name="charIndex"></param>
        /// <returns></returns>
        private string PicWord(string source, int charIndex)
        {
            // Returns empty for index 0, for indexes at or past the end, and for a space or
            // WordFilter character under the cursor. So a word that begins at the very first
            // character is never picked.
            int curTxtLocation = charIndex;//1.得到控件绝对光标位置
            string strCurWord = string.Empty;
            string getCurWord = string.Empty;
            string debugStr = "";
            try
            {
                if (curTxtLocation == 0)
                {//位置在0不能取词，
                    return getCurWord;
                }
                if (curTxtLocation >= source.Length)
                {
                    return getCurWord;
                }
                if (curTxtLocation > -1 && !string.IsNullOrEmpty(source) && source[curTxtLocation] != ' ' && !IsCheckIllegalCharacters(source[curTxtLocation], WordFilter))
                {//条件: 光标位置大于0而且不为空而且在索引在所选文本之间
                    // Walks right until a space or filter character, or takes everything up to the
                    // end. Example with ',' in WordFilter: "ab,cd" at index 3 walks to 5, cuts
                    // "ab,cd", splits it into "ab" and "cd" and returns "cd".
                    do
                    {

                        curTxtLocation++;//2.从光标开始向右查找直到遇到关键结束符
                        if (curTxtLocation >= 0 && curTxtLocation <= source.Length - 1)
                        {
                            debugStr += curTxtLocation + ":" + source[curTxtLocation] + "\n";
                        }
                        if (curTxtLocation >= source.Length)
                        {
                            strCurWord = source;
                            break;
                        }
                    } while ((source[curTxtLocation] != ' ' && !IsCheckIllegalCharacters(source[curTxtLocation], WordFilter)));

                    //把该字符串通过空格分隔形成数组 该数组最后的值是光标在该文本上时许获得的值
                    strCurWord = source.Substring(0, curTxtLocation);
                    // The left edge of the word comes only from WordFilter characters, while the
                    // right edge also stops at spaces.
                    string[] strArray = strCurWord.Split(WordFilter, StringSplitOptions.RemoveEmptyEntries);//分装一个string数组

                    if (strArray != null)
                    {
                        getCurWord = strArray[strArray.Length - 1];
                    }

                }
            }
            catch (Exception u)
            {
                // After any exception the method returns an empty word.
                debugStr += MultiLanSwitchMana.GetALanguageText("文本：") + source + System.Environment.NewLine;
                debugStr += MultiLanSwitchMana.GetALanguageText("长度：") + source.Length + System.Environment.NewLine;
                debugStr += MultiLanSwitchMana.GetALanguageText("当前索引：") + curTxtLocation + System.Environment.NewLine;
                debugStr += MultiLanSwitchMana.GetALanguageText("异常信息：") + u.ToString() + System.Environment.NewLine;
            }
            return getCurWord;
        }
        #endregion

        #region  缩放窗体
        private void ZoomWindowScaling(string zoomFactor)
        {
            if (!string.IsNullOrEmpty(zoomFactor))
            {
                // The factor must parse as a double in the current culture's number format.
                double dZoomFactor = double.Parse(zoomFactor);
                int currWidth = Convert.ToInt32(oriWith * (dZoomFactor));
                int currHeight = Convert.ToInt32(oriHeight * (dZoomFactor));
                this.Size = new Size(currWidth, currHeight);
                string preZoomFactor = PreviousWinSize(zoomFactor);
                double dPreZoomFactor = double.Parse(preZoomFactor);
                // The height change is measured against the previous entry in lsWindowSize. With
                // oriHeight 400, factor 1.2 and previous entry 1, it is 80: each panel grows by 40
                // and the form moves up 80, so its bottom edge stays put. For the first list entry
                // the previous entry wraps to the last one, which makes the change negative.
                int modifyHeightVal = Convert.ToInt32((dZoomFactor - dPreZoomFactor) * oriHeight);

                // Convert.ToInt32 rounds halves to even. An odd change of 81 adds 40 to each
                // panel, 80 in total.
                pnlSource.Height += Convert.ToInt32(modifyHeightVal / 2.0);
                pnlTrans.Height += Convert.ToInt32(modifyHeightVal / 2.0);
                Point old = this.Location;
                this.Location = new Point(old.X, old.Y - modifyHeightVal);
            }
        }
        #endregion

        #region 字体
        /// <summary>
        /// 改变字体大小
        /// </summary>
        /// <param name="lsRtb"></param>
        /// <param name="fontSize"></param>
        public void ChangeFontSize(List<RichTextBox> lsRtb, string fontSize)
        {
            if (!string.IsNullOrEmpty(fontSize))
            {
                // rtbResult is always resized. If no box named "rtbResult" is in the list,
                // rtbResult is appended, which changes the caller's list.
                RichTextBox saveRtb = lsRtb.Find(rtb => rtb.Name == "rtbResult");
                if (saveRtb != null)
                {
                    saveRtb = rtbResult;
                }
                else
                {
                    lsRtb.Add(rtbResult);
                }

                foreach (RichTextBox rtb in lsRtb)
                {
                    // Only the size changes; family and style are kept. fontSize must parse as a
                    // float.
                    rtb.Font = new Font(rtb.Font.FontFamily, float.Parse(fontSize), rtb.Font.Style);
                }
            }
        }
        #endregion

        #region 设置发送消息     
        /// <summary>
        /// 设置发送消息，译文发生改变，原来的不需要弹出来
        /// </summary>
        /// <param name="username"></param>
        /// <param name="addTime"></param>
        public void SetSentMessage(string username, string addTime, string auditStatus, string newTarText)
        {

            try
            {
                // The text-changed handler is unhooked while the text is set, so it does not run
                // for this change made by code, and targetHaveChage is cleared. A null newTarText
                // throws, the exception is swallowed, and this block is skipped.
                if (newTarText.Length > 0)
                {
                    AddHistorySent();//取消之前的不需要弹出消息
                    this.targetHaveChage = false;
                    this.UnInstallResultTextChageEvent();
                    rtbResult.Text = newTarText;//设置为最新的消息
                    this.InstallResultTextChageEvent();
                }
            }
            catch
            {
            }
            try
            {
                // The panel shows only when username and addTime are both non-empty.
                if (username != null && username.Length > 0 && addTime.Length > 0)
                {

                    PanSentMessage.Visible = true;
                    // rtbResult gives up the panel's 21 pixels only while the panel is collapsed,
                    // so repeated calls shrink it once. The else branch returns the panel's
                    // current height, zero if already hidden, so rtbResult plus the panel keep a
                    // constant total.
                    if (PanSentMessage.Height == 0)
                    {
                        PanSentMessage.Height = 21;
                        rtbResult.Height -= PanSentMessage.Height;
                    }
                    LabSentMessage.Text = MultiLanSwitchMana.GetALanguageText("添加人：") + username.Trim() + " " + addTime;
                    if (auditStatus.Length > 0)
                    {
                        LabSentMessage.Text += " (" + auditStatus + ")";
                    }
                    // Right-aligns the label 10 pixels inside rtbResult's right edge.
                    LabSentMessage.Left = rtbResult.Left + rtbResult.Width - LabSentMessage.Width - 10;
                }
                else
                {
                    rtbResult.Height += PanSentMessage.Height;

                    PanSentMessage.Visible = false;
                    PanSentMessage.Height = 0;
                    LabSentMessage.Text = "";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置发送消息，译文发生改变，原来的不需要弹出来
        /// </summary>
        /// <param name="username"></param>
        /// <param name="addTime"></param>
        public void SetSentMessage(string username, string addTime, string auditStatus, string newTarText, TUseTranslate matchType, double matchRate)
        {

            try
            {
                if (newTarText.Length > 0)
                {
                    AddHistorySent();//取消之前的不需要弹出消息
                    this.targetHaveChage = false;
                    this.UnInstallResultTextChageEvent();
                    rtbResult.Text = newTarText;//设置为最新的消息
                    // tmpTarText records the text as set, while the change handler is unhooked.
                    tmpTarText = rtbResult.Text;
                    this.InstallResultTextChageEvent();
                }
            }
            catch
            {
            }

            try
            {
                if (matchType == TUseTranslate.kPerson)
                {
                    // The rate is the floor of matchRate as a percent: 0.876 gives 87%.
                    lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("用户库"); lblRate.Text = Math.Floor(matchRate * 100).ToString() + "%";
                }
                else if (matchType == TUseTranslate.kPublic)
                {
                    lblLocalMachine.Text = "公共库"; lblRate.Text = Math.Floor(matchRate * 100).ToString() + "%";
                }
                else if (matchType == TUseTranslate.kMT)
                {
                    lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("机器"); lblRate.Text = MultiLanSwitchMana.GetALanguageText("无");
                }
                else if (matchType == TUseTranslate.kNone)
                {
                    lblLocalMachine.Text = MultiLanSwitchMana.GetALanguageText("暂无"); lblRate.Text = MultiLanSwitchMana.GetALanguageText("无");
                }
                ColorSwitching(lblRate);

                // Here the added-by panel depends only on the match coming from the public
                // library, and the same 21-pixel height bookkeeping applies.
                if (matchType == TUseTranslate.kPublic)//案例库匹配显示来源
                {
                    PanSentMessage.Visible = true;
                    if (PanSentMessage.Height == 0)
                    {
                        PanSentMessage.Height = 21;
                        rtbResult.Height -= PanSentMessage.Height;
                    }
                    LabSentMessage.Text = MultiLanSwitchMana.GetALanguageText("添加人：") + username.Trim() + " " + addTime;
                    if (auditStatus.Length > 0)
                    {
                        LabSentMessage.Text += " (" + auditStatus + ")";
                    }
                    LabSentMessage.Left = rtbResult.Left + rtbResult.Width - LabSentMessage.Width - 10;
                }
                else
                {

                    rtbResult.Height += PanSentMessage.Height;

                    PanSentMessage.Visible = false;
                    PanSentMessage.Height = 0;
                    LabSentMessage.Text = "";
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// 下一个窗口大小
        /// </summary>
        private string NextWinSize()
        {
            string retSize = string.Empty;
            string currSize = "1";
            // The choice lives in AppDomain data under "window_size", shared by all code in the
            // domain. If nothing is saved, "1" is assumed.
            object savedSize = AppDomain.CurrentDomain.GetData("window_size");
            if (savedSize != null)
            {
                currSize = savedSize.ToString();
            }
            // A size missing from the list gives IndexOf -1, so the next entry is index 0. After
            // the last entry the choice wraps to the first.
            if ((lsWindowSize.IndexOf(currSize) + 1) >= lsWindowSize.Count)
            {
                retSize = lsWindowSize[0];
            }
            else
            {
                retSize = lsWindowSize[(lsWindowSize.IndexOf(currSize) + 1)];
            }
            // Saved before returning, so each call moves one step forward.
            AppDomain.CurrentDomain.SetData("window_size", retSize);

            return retSize;
        }

        /// <summary>
        /// 上一个窗口大小
        /// </summary>
        private string PreviousWinSize(string thisSize)
        {
            string preSize = "";
            if (!string.IsNullOrEmpty(thisSize))
            {
                // A missing size and the first entry both give a negative index after the
                // decrement, and both wrap to the last entry. An empty input returns an empty
                // string.
                int foundIdx = lsWindowSize.FindIndex(wz => wz == thisSize);
                foundIdx--;
                if (foundIdx >= 0)
                {
                    preSize = lsWindowSize[foundIdx];
                }
                else
                {
                    preSize = lsWindowSize[lsWindowSize.Count - 1];
                }
            }
            return preSize;
        }

        public float GetCurrentFontSize()
        {
            // A saved "font_size" string overrides the control's own size. The value must parse as
            // a float.
            string currSize = rtbCarry.Font.Size.ToString();
            object savedSize = AppDomain.CurrentDomain.GetData("font_size");
            if (savedSize != null)
            {
                currSize = savedSize.ToString();
            }
            return float.Parse(currSize);
        }

        private string NextFontSize()
        {
            string retSize = string.Empty;
            string currSize = rtbCarry.Font.Size.ToString();
            object savedSize = AppDomain.CurrentDomain.GetData("font_size");
            if (savedSize != null)
            {
                currSize = savedSize.ToString();
            }
            // Cycles like NextWinSize. The size string must match a list entry exactly, so 10.5
            // must appear as "10.5"; otherwise the first entry is chosen.
            if ((lsFontSize.IndexOf(currSize) + 1) >= lsFontSize.Count)
            {
                retSize = lsFontSize[0];
            }
            else
            {
                retSize = lsFontSize[(lsFontSize.IndexOf(currSize) + 1)];
            }
            AppDomain.CurrentDomain.SetData("font_size", retSize);

            return retSize;
        }

        /// <summary>
        /// 确定鼠标所在位置是否在所选文本上
        /// </summary>
        /// <param name="mPoint"></param>
        /// <returns></returns>
        private bool IsMouseOnChosenText(Point mPoint, string chosenText, int chosenTextStart)
        {
            // Uses the character under the form's point. The end is included, so the character
            // just after the chosen text also counts.
            int charIdx = rtbCarry.GetCharIndexFromPosition(point);
            if (charIdx >= chosenTextStart && charIdx <= (chosenTextStart + chosenText.Length))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 移除发送窗口内容
        /// </summary>
        /// <param name="srcText">对应的源文窗口文本</param>
        private void RemoveHistorySent(string srcText)
        {
            try
            {
                if (historySentList.Count > 0)
                {
                    // Removes only the first entry whose Source equals srcText. Errors are
                    // ignored.
                    HistorySent histSent = historySentList.Find(hs => hs.Source.Equals(srcText));
                    if (histSent != null)
                    {
                        historySentList.Remove(histSent);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 添加与修改术语
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsBtnAddTerm_Click(object sender, EventArgs e)
        {
            try
            {
                // The source is the full text of rtbInterChangeTemp. The target is just the
                // selection in rtbResult and may be empty.
                Globals.ThisAddIn.GetWorkConfig();
                string source = rtbInterChangeTemp.Text;

                string target = rtbResult.SelectedText;
                // FormAddTerm is one shared instance. It is shown with this form as owner only
                // when hidden, then filled with the pair, and focus goes back to the main window.
                FormAddTerm formADS = FormAddTerm.Instance;
                if (!formADS.Visible)
                {
                    formADS.Show(this);
                }
                formADS.BringToFront();
                formADS.SetSrcTarText(source, target);
                this.FocusMain();
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        private void rtbResult_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 译文框右击时转发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rtbResult_MouseUp(object sender, MouseEventArgs e)
        {

            // The context menu opens only on a right click with text selected, at the click point
            // inside rtbResult.
            if (e.Button == MouseButtons.Right && !string.IsNullOrEmpty(rtbResult.SelectedText))
            {
                cmsForTrans.Show(rtbResult, new Point(e.X, e.Y));
            }
        }

        private void FrmPicWordsNew_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void pnlContainer_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing mouse capture and then sending WM_SYSCOMMAND with SC_DRAGMOVE starts the
            // system move loop, so dragging the panel moves the form.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_DRAGMOVE, 0);
        }

        private void pnl_PaintBorder(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel solid border in the same colour on all four sides.
            Color borderColor = Color.FromArgb(127, 157, 183);//灰色
            Paintborder(sender, e, borderColor);
        }

        private void pnl_PaintShadowLine(object sender, PaintEventArgs e)
        {
            Color borderColor = Color.FromArgb(223, 230, 237);//灰色
            Graphics graphics = e.Graphics;
            Rectangle rect = (sender as Control).ClientRectangle;
            // Insets the outline 1 pixel at the top-left and shrinks it by 4, keeping the 2-pixel
            // pen inside the client area. Both hatch colours are equal, so it draws as a solid
            // line.
            Rectangle rectangle = new Rectangle(rect.Location.X + 1, rect.Location.Y + 1, rect.Width - 4, rect.Height - 4);
            HatchBrush brush = new HatchBrush(HatchStyle.Percent90, borderColor, borderColor);
            Pen p = new Pen(brush, 2);

            //声明一个GraphicsPath对象
            GraphicsPath gp = new GraphicsPath();
            //使用GraphicsPath对象的AddRectangle方法向路径中添加一个矩形
            gp.AddRectangle(rectangle);
            //使用Graphics的DrawPath方法绘制GraphicsPath对象描绘的图像
            graphics.DrawPath(p, gp);
        }

        /// <summary>
        /// 画边框
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="g"></param>
        /// <param name="borderColor"></param>
        private static void Paintborder(System.Windows.Forms.Control ctrl, Graphics g, Color borderColor)
        {
            // Draws the border around the control's client rectangle into the given Graphics.
            System.Windows.Forms.ControlPaint.DrawBorder(g, ctrl.ClientRectangle,
             borderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid,  //左边
             borderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid,  //上边
             borderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid,  //右边
             borderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid); //下边
        }

        private static void Paintborder(object sender, PaintEventArgs e, Color borderColor)
        {
            // sender must be a Control; otherwise ctrl is null and the call throws.
            Control ctrl = sender as Control;
            System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, ctrl.ClientRectangle,
             borderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid,  //左边
             borderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid,  //上边
             borderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid,  //右边
             borderColor, 1, System.Windows.Forms.ButtonBorderStyle.Solid); //下边
        }

        /// <summary>
        /// 窗体大小改变触发重绘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmPicWordsNew_SizeChanged(object sender, EventArgs e)
        {
            // Invalidating the children too makes the custom borders redraw at the new size.
            this.Invalidate(true);
        }

        private void FrmPicWordsNew_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 记录改变大小前的窗体高度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmPicWordsNew_ResizeBegin(object sender, EventArgs e)
        {
            // Stored for ResizeEnd, which needs the height from before the user's drag.
            originalHeight = (sender as Control).Height;
        }

        /// <summary>
        /// 窗体改变大小结束后根据之间保存窗体宽高变化值将变化体同步更新到译文与原文之间（原译文平分变化值）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmPicWordsNew_ResizeEnd(object sender, EventArgs e)
        {
            endHeight = (sender as Control).Height;
            // The height change from a drag is split equally between the source and translation
            // panels. Going from 300 to 360 adds 30 to each, and halves round to even.
            int heightOffsetValue = endHeight - originalHeight;

            pnlSource.Height += Convert.ToInt32(heightOffsetValue / 2.0);
            pnlTrans.Height += Convert.ToInt32(heightOffsetValue / 2.0);
        }

        private void btnClose_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0,
                picHide.Width,
                picHide.Height);
            // The rectangle has picHide's size but is offset 5 pixels right and down, so it covers
            // the area below and right of that offset.
            rect.Offset(5, 5);
            GraphicsPath path = new GraphicsPath(
                FillMode.Alternate);
            path.AddRectangle(rect);

            HatchBrush brush = new HatchBrush(
                HatchStyle.Percent80,
                Color.FromArgb(109, 117, 124),
                Color.FromArgb(109, 117, 124));

            // Both hatch colours are equal, so this fills the path with one solid colour.
            e.Graphics.FillPath(brush, path);
        }

        /// <summary>
        /// Turns the control's text red while pressed; button_MouseUp sets the normal colour back
        /// on release.
        /// </summary>
        private void button_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as Control).ForeColor = Color.Red;
        }

        private void button_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as Control).ForeColor = Color.FromArgb(0x15, 0x4A, 0x93);
        }
    }
}
