/*
 * Compares two texts and reports, for each side, which stretches were replaced, which exist only
 * on that side, and where the other side has something extra; it can then render one side as
 * highlighted HTML from those reports. MyTextComparison normalizes both texts and sets the shared
 * punctuation flag under a lock. It then hands off to a word-based or a character-based comparer;
 * both split the normalized text into tokens but report offsets into the raw texts, keeping a
 * token index and a character offset per side in step through SrcMoveFromWord and TarMoveFromWord.
 * When the current tokens differ, the comparers search ahead in the other raw text and call
 * GetTypeForWord or GetTypeForChar to choose between a replacement, a source-only token and a
 * target-only token. Each side's result is three strings of "offset,length" entries joined by '|',
 * which GetAllHtmlText turns into colored inline blocks and insertion markers.
 */
using System;
using System.Linq;
using System.Text;

namespace Valdavia.Framework.Business
{
    public class TextComparison
    {
        //文本比较的正则表达式
        public static string regexStr = "[.！｛｝【】<>《》（）。,，：“”‘’？\"\\?()!:]";

        /// <summary>
        /// Static and shared by every caller: MyTextComparison sets it under _comparisonLock, and
        /// ContentProcessing and both comparers read it. When true, punctuation is turned into
        /// spaces and empty tokens are skipped one side at a time. When false, punctuation stays in
        /// the text and some insertion offsets are corrected with GetPunctuationNum. Calling the
        /// public comparers directly uses whatever value the last MyTextComparison left here.
        /// </summary>
        public static bool _punctuationBool = true;
        /// <summary>
        /// Keeps setting _punctuationBool and running the comparison that reads it as one step, so
        /// a concurrent MyTextComparison cannot switch the flag in the middle of another
        /// comparison.
        /// </summary>
        private static readonly object _comparisonLock = new object();
        /// <summary>
        /// 文本比较
        /// </summary>
        /// <param name="srcText">原文</param>
        /// <param name="tarText">目标文</param>
        /// <param name="type">比较方式0：单词比较,其它：逐字比较</param>
        /// <param name="punctuationBool">是否对文本中标点符号进行处理</param>
        /// <returns></returns>
        public static string[][] MyTextComparison(string srcText, string tarText, int type, bool punctuationBool)
        {
            // Result shape is [0] for the source side and [1] for the target side, each holding
            // {replace, add, delete}; this initial array is replaced by whichever comparer runs.
            string[][] retuls = new string[2][];

            string newSrcText = srcText;
            string newTarText = tarText;

            // Full-width spaces become ASCII spaces only in the copies that get tokenized; the raw
            // texts keep them, and since the swap is one character for one, offsets between the
            // two still line up.
            newSrcText = newSrcText.Replace("　", " ");
            newTarText = newTarText.Replace("　", " ");

           
            lock (_comparisonLock)
            {
            _punctuationBool = punctuationBool;
            // Normalization has to come after the flag is set, because ContentProcessing reads
            // _punctuationBool instead of taking it as an argument.
            newSrcText = ContentProcessing(newSrcText);
            newTarText = ContentProcessing(newTarText);

            System.Text.RegularExpressions.Regex myRegexReplace = new System.Text.RegularExpressions.Regex(regexStr);
            if (_punctuationBool)//不忽略标点
            {
                // Each punctuation mark in the raw texts is swapped for a space rather than
                // removed, so their lengths stay the same and every offset reported back still
                // points into the caller's strings. This also lets a word followed by punctuation
                // be found by the space-delimited searches the comparers run against the raw text.
                srcText = myRegexReplace.Replace(srcText, " ");
                tarText = myRegexReplace.Replace(tarText, " ");
            }
            // Any type other than 0 selects the character comparer.
            if (type == 0)
            {
                retuls = TextComparisonForWord(newSrcText, newTarText,srcText,tarText);
            }
            else//逐字比较
            {
                retuls = TextComparisonForChar(newSrcText, newTarText, srcText, tarText);
            }
            }
            // Each of the six entries is a string such as "0,3|8,5", or empty when nothing of that
            // kind was found; add entries always carry length 0 because they mark a position
            // rather than a range.
            return retuls;
        }
        /// <summary>
        /// 内容处理
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private static string ContentProcessing(string content)
        {
            // If any step throws, the empty catch returns whatever was processed up to that point.
            string resultStr = content;
            try
            {
                System.Text.RegularExpressions.Regex myRegexReplace = null;
                if (_punctuationBool)//不忽略
                {
                    myRegexReplace = new System.Text.RegularExpressions.Regex(regexStr);
                    // Example with the flag on: "Hi, there." becomes "Hi  there " here and "Hi
                    // there " after the whitespace collapse, so a later Split(' ') yields ["Hi",
                    // "there", ""] with a trailing empty token.
                    resultStr = myRegexReplace.Replace(resultStr, " ");

                    // An apostrophe next to a space is treated as a quotation mark and blanked,
                    // while one inside a word such as "don't" stays part of the word.
                    resultStr = resultStr.Replace(" '", "  ");
                    resultStr = resultStr.Replace("' ", "  ");
                }
                //过滤多余空格
                myRegexReplace = new System.Text.RegularExpressions.Regex("\\s+");
                // Collapses any run of whitespace, tabs and newlines included, to one space;
                // leading and trailing spaces survive as single spaces, which is what produces
                // empty tokens at the ends after splitting.
                resultStr = myRegexReplace.Replace(resultStr, " ");

            }
            catch
            {
            }
            return resultStr;
        }
        /// <summary>
        /// 获取指定范围的文本中标点符号个数
        /// </summary>
        /// <param name="allText">原文本</param>
        /// <param name="startIndex">起始索引</param>
        /// <param name="endIndex">结束位置</param>
        /// <returns></returns>
        private static int GetPunctuationNum(string allText, int startIndex, int endIndex)
        {
            // Counts the punctuation characters in allText from startIndex up to but excluding
            // endIndex; the comparers subtract the result from an insertion offset.
            int punctuationNum = 0;
            try
            {
                //判断参数的合法性
                if (allText == null || allText.Length == 0) return 0;
                if (startIndex < 0 || startIndex > allText.Length) return 0;
                // An endIndex of 0 or less, or any index past the end, returns 0. An endIndex
                // below startIndex makes Substring throw, and the catch then returns 0 as well.
                if (endIndex <= 0 || endIndex > allText.Length) return 0;

                //获取指定范围的文本
                string newText = allText.Substring(startIndex, endIndex - startIndex);
                // The count is the drop in length: each pattern match removes one character and
                // each " '" or "' " pair removes two, the space included. Example: "a, b" has
                // length 4 and becomes "a b", so the count is 1.
                int oldLen = newText.Length;//替换前的长度

                //替换掉被引号包起来指定范围文本
                System.Text.RegularExpressions.Regex myRegexReplace = new System.Text.RegularExpressions.Regex(regexStr);
                newText = myRegexReplace.Replace(newText, "");
                newText = newText.Replace(" '", "");
                newText = newText.Replace("' ", "");

                // After the checks below, a range starting at offset 0 that has no space left in
                // it counts one punctuation mark fewer.
                punctuationNum = oldLen - newText.Length;//获取该范围的标点数量

                // Returns 0 when the count equals the length of what is left. Example: "a," loses
                // one character and leaves "a" of length 1, so the result is 0, not 1.
                if (punctuationNum == newText.Length) return 0;//判断全为标点符号的文本

                //是否在第一个字符
                if (newText.IndexOf(" ") < 0 && punctuationNum > 0 && startIndex == 0) punctuationNum--;
            }
            catch
            { }
            return punctuationNum;
        }
        /// <summary>
        /// True only for a single ASCII letter or digit; other letters, CJK characters and
        /// punctuation give false. The char comparer uses it to keep runs of letters and digits
        /// together as one token.
        /// </summary>
        private static bool IsEngOrNum(char text)
        {
            bool result = false;
            try
            {
                //判断是否非英文字符
                System.Text.RegularExpressions.Regex myRegexReplace = null;
                myRegexReplace = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]+$");
                result = myRegexReplace.IsMatch(text.ToString());
            }
            catch
            { }
            return result;
        }
        /// <summary>
        /// True only when the whole string is one or more ASCII letters; an empty string fails the
        /// pattern, and a null makes IsMatch throw, which the catch turns into false.
        /// </summary>
        private static bool IsEng(string text)
        {
            bool result = false;
            try
            {
                //判断是否非英文字符
                System.Text.RegularExpressions.Regex myRegexReplace = null;
                myRegexReplace = new System.Text.RegularExpressions.Regex("^[A-Za-z]+$");
                result = myRegexReplace.IsMatch(text);
            }
            catch
            { }
            return result;
        }
        /// <summary>
        /// 单词比较
        /// </summary>
        /// <param name="newSrcText">处理过的原文</param>
        /// <param name="newTarText">处理过的目标文</param>
        /// <param name="srcText">原文</param>
        /// <param name="tarText">目标文</param>
        /// <returns></returns>
        public static string[][] TextComparisonForWord(string newSrcText,string newTarText, string srcText, string tarText)
        {
            // Six accumulators, one per side and kind; each entry is appended as "offset,length|"
            // and the trailing '|' is trimmed at the end.
            string[][] retuls = null;
            string srcReplaceStr = "";
            string tarReplaceStr = "";
            string srcDeleteStr = "";
            string tarDeleteStr = "";
            string srcAddStr = "";
            string tarAddStr = "";

            // Tokens come from a single-space split of the normalized text, so a leading or
            // trailing space yields an empty token; empty tokens mark punctuation positions and
            // are handled by the first branches of the loop.
            string[] srcTextArray = newSrcText.Split(' ');
            string[] tarTextArray = newTarText.Split(' ');

            // The loop is bounded by the source token count only; target tokens still left when it
            // ends are handled by the loop after it.
            int textLen = srcTextArray.Length;
            
            // Hold the raw offset a side had before its most recent move, which gives
            // GetPunctuationNum the start of the range to inspect.
            int tempSrcIndex = 0;
            int tempTarIndex = 0;

            // Raw-text character offsets of the current token on each side, kept in step with the
            // token indices below by the Move helpers.
            int srcIndex = 0;
            int tarIndex = 0;

            int srcIndexNow = 0;
            int tarIndexNow = 0;

            // Starts each offset at the first occurrence of the first token; an empty first token
            // gives offset 0.
            if (srcTextArray.Length > 0) srcIndex = srcText.IndexOf(srcTextArray[0]);
            if (tarTextArray.Length > 0) tarIndex = tarText.IndexOf(tarTextArray[0]);
            //对比
            while (srcIndexNow < textLen) //正常可使用  线上fluent10解析中导致假死
            {
                int srcNextcharIndex = -1;
                int tarThischarIndex = -1;
                int tarNextcharIndex = -1;
                int srcThischarIndex = -1;
                //检查是否结束组对
                if (tarTextArray.Length > tarIndexNow && srcTextArray[srcIndexNow].Length == 0 && tarTextArray[tarIndexNow].Length == 0)
                {//匹配标点
                    // Both current tokens are empty, so two punctuation positions pair up and both
                    // sides advance without recording anything.
                    tempSrcIndex = srcIndex;
                    SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                    srcIndexNow++;
                    tempTarIndex = tarIndex;
                    TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                    tarIndexNow++;
                }
                else if (_punctuationBool && srcTextArray[srcIndexNow].Length == 0)
                {//已配对原文标点原文移动
                    // With punctuation blanked, an empty token on one side is skipped on that side
                    // alone, and the other side's current token is compared again on the next
                    // pass.
                    tempSrcIndex = srcIndex;
                    SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                    srcIndexNow++;
                }
                else if (_punctuationBool && tarTextArray.Length > tarIndexNow && tarTextArray[tarIndexNow].Length == 0)
                {//已配对目标文标点原文移动
                    tempTarIndex = tarIndex;
                    TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                    tarIndexNow++;
                }
                else if (tarTextArray.Length <= tarIndexNow)
                {
                    // Target tokens are used up: each remaining non-empty source token is reported
                    // as deleted, with a zero-length add marker at the current target offset
                    // showing where it would go.
                    if (srcTextArray[srcIndexNow].Length > 0)
                    {
                        srcDeleteStr += srcIndex.ToString() + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";
                        if (tarIndexNow > 0 && tarIndexNow < tarTextArray.Length && tarTextArray[tarIndexNow].Length > 0 && !_punctuationBool)//不忽略标点
                        {//这段代码兼容原文和目标文带标点的情况下，文本比较错位的问题
                            tarAddStr += (tarIndex - GetPunctuationNum(tarText, tempTarIndex, tarIndex)) + ",0|";
                        }
                        else
                            tarAddStr += tarIndex + ",0|";
                    }
                    tempSrcIndex = srcIndex;
                    SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                    srcIndexNow++;
                }
                else
                {
                    // An empty target token in the middle is skipped with continue, which advances
                    // only the target index; an empty last target token instead pairs the current
                    // source token with a deletion and holds the target.
                    if (tarTextArray.Length > tarIndexNow && tarTextArray[tarIndexNow].Length == 0)
                    {
                        if (tarIndexNow == tarTextArray.Length - 1)//如果是最后这个目标文为空，则保证原文和目标文同时从后一个开始
                        {
                            srcDeleteStr += srcIndex.ToString() + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";

                            if (tarIndexNow > 0 && tarIndexNow < tarTextArray.Length && tarTextArray[tarIndexNow].Length > 0 && !_punctuationBool)//不忽略标点
                            {//这段代码兼容原文和目标文带标点的情况下，文本比较错位的问题
                                tarAddStr += (tarIndex - GetPunctuationNum(tarText, tempTarIndex, tarIndex)) + ",0|";
                            }
                            else
                                tarAddStr += tarIndex + ",0|";

                            tempSrcIndex = srcIndex;
                            SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                            // Cancels the shared increment at the bottom of the loop, so only the
                            // source side advances on this pass.
                            tarIndexNow--;
                        }
                        else
                        {
                            tarIndexNow++;
                            continue;
                        }
                    }
                    else if (tarTextArray.Length > tarIndexNow && !srcTextArray[srcIndexNow].Equals(tarTextArray[tarIndexNow]))
                    {
                        //判断这个词是不是连续的关键词,如果不是则添加，如果是则往前找
                        int tempTarCharIndex = tarIndex;
                        // When the tokens differ, each side's current and next word is searched in
                        // the other raw text, starting at that side's current offset, to tell a
                        // replacement from a one-sided word. Offsets can sit past the end after
                        // the last token's move, and IndexOf throws on a start beyond the length,
                        // so they are clamped first.
                        if (tempTarCharIndex > tarText.Length) tempTarCharIndex = tarText.Length;
                        int tempSrcCharIndex = srcIndex;
                        if (tempSrcCharIndex > srcText.Length) tempSrcCharIndex = srcText.Length;

                        string addstrStr = " ";//首尾不添加空格
                        // The search string ends with a space unless the word is among the last
                        // two tokens. Example: tokens ["a", "b", ""] from "a b " give "a " for
                        // index 0 but plain "b" for index 1, since the last real word is usually
                        // followed only by the trailing empty token and the raw text may end right
                        // after it.
                        if (!(srcIndexNow < srcTextArray.Length - 2)) addstrStr = "";
                        string addstrTar = " ";//首尾不添加空格
                        if (!(tarIndexNow < tarTextArray.Length - 2)) addstrTar = "";

                        // Words after the first are searched with a leading space so only the
                        // start of a whole word matches; "cat" then cannot match inside "concat".
                        if (srcIndexNow == 0)
                        {//不要加空格
                            srcThischarIndex = tarText.IndexOf(srcTextArray[srcIndexNow] + addstrStr, tempTarCharIndex);
                        }
                        else
                        {
                            srcThischarIndex = tarText.IndexOf(" " + srcTextArray[srcIndexNow] + addstrStr, tempTarCharIndex);
                        }
                        
                        if (tarIndexNow == 0)
                        {//不要加空格
                            tarThischarIndex = srcText.IndexOf(tarTextArray[tarIndexNow] + addstrTar, tempSrcCharIndex);
                        }
                        else if (tarTextArray.Length > tarIndexNow)
                        {
                            tarThischarIndex = srcText.IndexOf(" " + tarTextArray[tarIndexNow] + addstrTar, tempSrcCharIndex);
                        }
                        // Next-word positions let GetTypeForWord see whether the word after the
                        // current one shows up sooner than the current one, which points to a
                        // single word inserted or dropped.
                        if (srcTextArray.Length - 1 > srcIndexNow)
                        {
                            srcNextcharIndex = tarText.IndexOf(" " + srcTextArray[srcIndexNow + 1] + addstrStr, tempTarCharIndex);
                        }
                        if (tarTextArray.Length - 1 > tarIndexNow)
                        {
                            tarNextcharIndex = srcText.IndexOf(" " + tarTextArray[tarIndexNow + 1] + addstrTar, tempSrcCharIndex);
                        }

                        // Neither current word appears ahead in the other text, so the pair is
                        // recorded as a replacement on both sides and both advance.
                        if (srcThischarIndex < 0 && tarThischarIndex < 0)//不是关键词
                        {
                            if (srcTextArray[srcIndexNow].Length == 0)
                            {
                                break;
                            }
                            srcReplaceStr += srcIndex.ToString() + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";
                            if (tarTextArray.Length > tarIndexNow)
                            {
                                tarReplaceStr += tarIndex.ToString() + "," + tarTextArray[tarIndexNow].Length.ToString() + "|";
                            }
                            tempSrcIndex = srcIndex;
                            tempTarIndex = tarIndex;
                            SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                            TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);

                        }
                        else//偏移到关键词
                        {
                            int type = 0;//逐字比较，无删除或则增加
                            // When the next words on both sides are equal, the current pair is
                            // taken as a one-word replacement without asking GetTypeForWord.
                            if (srcTextArray.Length - 1 > srcIndexNow && tarTextArray.Length - 1 > tarIndexNow && srcTextArray[srcIndexNow + 1].Equals(tarTextArray[tarIndexNow + 1]))//同时跳过一条待比较记录
                                type = 0;
                            else
                                type = GetTypeForWord(srcThischarIndex, srcNextcharIndex, tempTarCharIndex, tarThischarIndex, tarNextcharIndex, tempSrcCharIndex,srcText,tarText);

                            if (type == 0)//相同，移动到同步的位置继续比较
                            {
                                srcReplaceStr += srcIndex.ToString() + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";
                                if (tarTextArray.Length > tarIndexNow)
                                {
                                    tarReplaceStr += tarIndex.ToString() + "," + tarTextArray[tarIndexNow].Length.ToString() + "|";
                                }
                                tempSrcIndex = srcIndex;
                                tempTarIndex = tarIndex;
                                SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                                TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                            }
                            else if (type == 2)//右移（目标删除）
                            {
                                // Type 2: the source word is recorded as deleted from the source,
                                // with an add marker at the current target offset; only the source
                                // advances.
                                srcDeleteStr += srcIndex.ToString() + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";

                                //目标添补，结束符位置需要进行相应调整
                                if (tarIndexNow > 0 && tarIndexNow < tarTextArray.Length && tarTextArray[tarIndexNow].Length > 0 && !_punctuationBool)//不忽略标点
                                {//这段代码兼容原文和目标文带标点的情况下，文本比较错位的问题
                                    tarAddStr += (tarIndex - GetPunctuationNum(tarText, tempTarIndex, tarIndex)) + ",0|";
                                }
                                else
                                    tarAddStr += tarIndex + ",0|";
                                tempSrcIndex = srcIndex;
                                SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                                // Cancels the loop-end increment so the target stays on the same
                                // token.
                                tarIndexNow--;
                            }
                            else//下移（原文删除）
                            {
                                // Any other type: the target word is extra, recorded as a target
                                // deletion with an add marker at the current source offset.
                                tarDeleteStr += tarIndex.ToString() + "," + tarTextArray[tarIndexNow].Length.ToString() + "|";

                                srcAddStr += srcIndex.ToString() + "," + "0|";//原文删除，添加备注便于生成错误信息描述文本
                                tempTarIndex = tarIndex;
                                TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                                // Cancels the loop-end increment so the source stays on the same
                                // token and is compared with the next target token.
                                srcIndexNow--;
                            }

                        }
                    }
                    else
                    {
                        // Equal tokens: nothing is recorded, and both sides move to their next
                        // token.
                        tempSrcIndex = srcIndex;
                        tempTarIndex = tarIndex;
                        SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                        TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                    }
                    // Shared advance for every branch inside this else; the branches that must
                    // hold one side decrement it beforehand.
                    srcIndexNow++;
                    tarIndexNow++;
                }
            }

            //处理目标文剩余部分
            for (int i = tarIndexNow; i < tarTextArray.Length; i++)
            {
                // Each target token left after the source runs out is extra on the target side: a
                // target deletion plus an add marker in the source. The marker usually goes at
                // srcIndex-1 because after the last source token srcIndex sits one past its end
                // plus one; for "a b" it is 4 after "b", so the marker lands at 3, the text
                // length.
                tarDeleteStr += tarIndex + "," + tarTextArray[i].Length + "|";

                if (srcIndexNow > 0 && srcIndexNow < srcTextArray.Length && srcTextArray[srcIndexNow].Length > 0 && !_punctuationBool)//不忽略标点
                {//这段代码兼容原文和目标文带标点的情况下，文本比较错位的问题
                    srcAddStr += (srcIndex - GetPunctuationNum(srcText, tempSrcIndex, srcIndex)) + ",0|";
                }
                else
                {
                    srcAddStr += (srcIndex-1) + ",0|";
                }
                // tarIndexNow runs in step with i, so the move uses the same token the entry was
                // written for.
                TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                tarIndexNow++;
            }

            retuls = new string[2][];
            retuls[0] = new string[3];
            // Strips the trailing '|' from each accumulator; an empty accumulator gives an empty
            // string rather than null.
            if (srcReplaceStr.Length > 0) retuls[0][0] = srcReplaceStr.Substring(0, srcReplaceStr.Length - 1); else retuls[0][0] = "";
            if (srcAddStr.Length > 0) retuls[0][1] = srcAddStr.Substring(0, srcAddStr.Length - 1); else retuls[0][1] = "";
            if (srcDeleteStr.Length > 0) retuls[0][2] = srcDeleteStr.Substring(0, srcDeleteStr.Length - 1); else retuls[0][2] = "";

            retuls[1] = new string[3];
            if (tarReplaceStr.Length > 0) retuls[1][0] = tarReplaceStr.Substring(0, tarReplaceStr.Length - 1); else retuls[1][0] = "";
            if (tarAddStr.Length > 0) retuls[1][1] = tarAddStr.Substring(0, tarAddStr.Length - 1); else retuls[1][1] = "";
            if (tarDeleteStr.Length > 0) retuls[1][2] = tarDeleteStr.Substring(0, tarDeleteStr.Length - 1); else retuls[1][2] = "";
            return retuls;
        }
        /// <summary>
        /// 逐字比较
        /// </summary>
        /// <param name="newSrcText">处理过的原文</param>
        /// <param name="newTarText">处理过的目标文</param>
        /// <param name="srcText">原文</param>
        /// <param name="tarText">目标文</param>
        /// <returns></returns>
        public static string[][] TextComparisonForChar(string newSrcText, string newTarText, string srcText, string tarText)
        {
            string[][] retuls = null;
            string srcReplaceStr = "";
            string tarReplaceStr = "";
            string srcDeleteStr = "";
            string tarDeleteStr = "";
            string srcAddStr = "";
            string tarAddStr = "";

            // Rebuilds the normalized text so every character other than an ASCII letter or digit
            // becomes its own token, while runs of letters and digits stay one token. Example:
            // "ab中c" becomes "ab 中 c", giving tokens ["ab", "中", "c"].
            char[] srcArray = newSrcText.ToCharArray();
            newSrcText = "";
            // True while inside a run of letters and digits; a space or any other character ends
            // the run.
            bool tempBool = false;//用于数字和英文连在一起的单词
            for (int i = 0; i < srcArray.Length; i++)
            {
                if (srcArray[i].ToString().Equals(" "))
                {
                    newSrcText += srcArray[i].ToString();
                    tempBool = false;
                }
                else
                {
                    if (srcArray[i].ToString().Equals("'"))//前后字符都不能为空格如果前后为空格则认为引号是标点符号
                    {
                        // An apostrophe stays inside the current run only when the run is open and
                        // neither neighbour is a space, so "don't" stays one token; otherwise it
                        // closes the run and becomes a token of its own.
                        if (tempBool && i > 0 && ((!srcArray[i - 1].ToString().Equals(" ")) && (i + 1 < srcArray.Length && (!srcArray[i + 1].ToString().Equals(" ")))))
                        {
                            newSrcText += srcArray[i].ToString();
                            continue;
                        }
                        else
                            tempBool = false;
                    }
                    else if (IsEngOrNum(srcArray[i]))
                    {
                        if (!tempBool)
                        {
                            // Opening a new run adds a separating space unless only spaces have
                            // been written so far.
                            if (i != 0 && newSrcText.Replace(" ", "").Length > 0) newSrcText += " ";
                            tempBool = true;
                        }
                    }
                    else
                    {
                        tempBool = false;
                    }
                    // Characters outside a run get a space before them so each becomes its own
                    // token; the repeated spaces this can create are dropped by the split below.
                    if (i != 0 && (!tempBool)) newSrcText += " ";
                    newSrcText += srcArray[i].ToString();
                }
            }

            // Same tokenizing for the target text.
            char[] tarArray = newTarText.ToCharArray();
            newTarText = "";
            tempBool = false;
            for (int i = 0; i < tarArray.Length; i++)
            {
                if (tarArray[i].ToString().Equals(" "))
                {
                    newTarText += tarArray[i].ToString();
                    tempBool = false;
                }
                else
                {
                    if (tarArray[i].ToString().Equals("'"))//前后字符都不能为空格如果前后为空格则认为引号是标点符号
                    {
                        if (tempBool && i > 0 && ((!tarArray[i - 1].ToString().Equals(" ")) && (i + 1 < tarArray.Length && (!tarArray[i + 1].ToString().Equals(" ")))))
                        {
                            newTarText += tarArray[i].ToString();
                            continue;
                        }
                        else
                            tempBool = false;
                    }
                    else if (IsEngOrNum(tarArray[i]))
                    {
                        if (!tempBool)
                        {
                            if (i != 0 && newTarText.Replace(" ", "").Length > 0) newTarText += " ";
                            tempBool = true;
                        }
                    }
                    else
                    {
                        tempBool = false;
                    }
                    if (i != 0 && (!tempBool)) newTarText += " ";
                    newTarText += tarArray[i].ToString();
                }
            }
            // A trailing space is cut and empty entries are removed, so every token here is
            // non-empty.
            if (newSrcText.Length > 0 && newSrcText.Substring(newSrcText.Length - 1).Equals(" ")) newSrcText = newSrcText.Substring(0, newSrcText.Length - 1);
            string[] srcTextArray = newSrcText.Split(new string[1] { " " }, StringSplitOptions.RemoveEmptyEntries);
            if (newTarText.Length > 0 && newTarText.Substring(newTarText.Length - 1).Equals(" ")) newTarText = newTarText.Substring(0, newTarText.Length - 1);
            string[] tarTextArray = newTarText.Split(new string[1] { " " }, StringSplitOptions.RemoveEmptyEntries);

            // As in the word comparer, the loop is bounded by the source token count, and the
            // offsets and indices below play the same roles.
            int textLen = srcTextArray.Length;

            int tempSrcIndex = 0;
            int tempTarIndex = 0;

            int srcIndex = 0;
            int tarIndex = 0;

            int srcIndexNow = 0;
            int tarIndexNow = 0;

            // Both lookups use index 0, since srcIndexNow is still 0 here.
            if (srcTextArray.Length > 0) srcIndex = srcText.IndexOf(srcTextArray[srcIndexNow]);
            if (tarTextArray.Length > 0) tarIndex = tarText.IndexOf(tarTextArray[srcIndexNow]);
            while (srcIndexNow < textLen) //正常可使用  线上fluent10解析中导致假死
            {
                int srcNextcharIndex = -1;
                int tarThischarIndex = -1;
                int tarNextcharIndex = -1;
                int srcThischarIndex=-1;

                //检查是否结束组对
                if (tarTextArray.Length <= tarIndexNow)
                {
                    // Target tokens are used up: each remaining source token becomes a source
                    // deletion with an add marker at the current target offset, as in the word
                    // comparer.
                    if (srcTextArray[srcIndexNow].Length > 0)
                    {
                        if (srcTextArray[srcIndexNow].Length == 0)
                            srcDeleteStr += srcIndex + "," + "1" + "|";
                        else
                            srcDeleteStr += srcIndex + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";

                        if (tarIndexNow > 0 && tarIndexNow < tarTextArray.Length && tarTextArray[tarIndexNow].Length > 0 && !_punctuationBool)//不忽略标点
                        {//这段代码兼容原文和目标文带标点的情况下，文本比较错位的问题
                            tarAddStr += (tarIndex - GetPunctuationNum(tarText, tempTarIndex, tarIndex)) + ",0|";
                        }
                        else tarAddStr += tarIndex + ",0|";
                    }
                    tempSrcIndex = srcIndex;
                    SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                    srcIndexNow++;
                }
                else
                {
                    if (tarTextArray.Length > tarIndexNow && tarTextArray[tarIndexNow].Length == 0)
                    {
                        if (tarIndexNow == tarTextArray.Length - 1)//如果是最后这个目标文为空，则保证原文和目标文同时从后一个开始
                        {
                            if (srcTextArray[srcIndexNow].Length == 0)
                                srcDeleteStr += srcIndex + "," + "1" + "|";
                            else
                                srcDeleteStr += srcIndex + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";

                            if (tarIndexNow > 0 && tarIndexNow < tarTextArray.Length && tarTextArray[tarIndexNow].Length > 0 && !_punctuationBool)//不忽略标点
                            {//这段代码兼容原文和目标文带标点的情况下，文本比较错位的问题
                                tarAddStr += (tarIndex - GetPunctuationNum(tarText, tempTarIndex, tarIndex)) + ",0|";
                            }
                            else tarAddStr += tarIndex + ",0|";

                            tempSrcIndex = srcIndex;
                            SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                            tarIndexNow--;
                        }
                        else
                        {
                            tarIndexNow++;
                            continue;
                        }
                    }
                    else if (tarTextArray.Length > tarIndexNow && !srcTextArray[srcIndexNow].Equals(tarTextArray[tarIndexNow]))
                    {
                        //判断这个词是不是连续的关键词,如果不是则添加，如果是则往前找
                        int tempTarCharIndex = tarIndex;
                        if (tempTarCharIndex > tarText.Length) tempTarCharIndex = tarText.Length;
                        int tempSrcCharIndex = srcIndex;
                        if (tempSrcCharIndex > srcText.Length) tempSrcCharIndex = srcText.Length;

                        string addstrStr = "";
                        // A trailing space is required only for a token that is not last and is
                        // either longer than one character or all ASCII letters; single characters
                        // such as one CJK character or one digit are searched bare, since in the
                        // raw text the next character can follow them directly.
                        if (srcIndexNow < srcTextArray.Length - 1 && (srcTextArray[srcIndexNow].Length > 1 || IsEng(srcTextArray[srcIndexNow])))
                            addstrStr = " ";//首尾不添加空格
                        string addstrTar = "";
                        if (tarIndexNow < tarTextArray.Length - 1 && (tarTextArray[tarIndexNow].Length > 1 || IsEng(tarTextArray[tarIndexNow])))
                            addstrTar = " ";//首尾不添加空格

                        // No leading space is added here, because in the raw text a
                        // single-character token is usually not preceded by one.
                        srcThischarIndex = tarText.IndexOf(srcTextArray[srcIndexNow] + addstrStr, tempTarCharIndex);
                        // Searches run only from a non-negative offset; a Move helper leaves -1
                        // when it could not find the next token.
                        if (tarTextArray.Length > tarIndexNow && tempSrcCharIndex>=0)
                        {
                            tarThischarIndex = srcText.IndexOf(tarTextArray[tarIndexNow] + addstrTar, tempSrcCharIndex);
                        }
                        if (srcTextArray.Length - 1 > srcIndexNow && tempTarCharIndex >= 0)
                        {
                            srcNextcharIndex = tarText.IndexOf(srcTextArray[srcIndexNow + 1] + addstrStr, tempTarCharIndex);
                        }
                        if (tarTextArray.Length - 1 > tarIndexNow && tempSrcCharIndex >= 0)
                        {
                            tarNextcharIndex = srcText.IndexOf(tarTextArray[tarIndexNow + 1] + addstrTar, tempSrcCharIndex);
                        }

                        if (srcThischarIndex < 0 && tarThischarIndex < 0)//不是关键词
                        {
                            if (srcTextArray[srcIndexNow].Length == 0)
                            {
                                break;
                            }
                            srcReplaceStr += srcIndex.ToString() + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";
                            if (tarTextArray.Length > tarIndexNow)
                            {
                                tarReplaceStr += tarIndex.ToString() + "," + tarTextArray[tarIndexNow].Length.ToString() + "|";
                            }
                            tempSrcIndex = srcIndex;
                            SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                            tempTarIndex = tarIndex;
                            TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);

                        }
                        else//偏移到关键词
                        {
                            int type = 0;//逐字比较，无删除或则增加
                            // Punctuation takes priority over position analysis: both tokens
                            // punctuation gives 0 (replacement), only the source token gives 2
                            // (source deletion), only the target token gives 1 (target deletion).
                            // The check is a substring search in the pattern text, so a
                            // one-character token counts when it appears inside the character
                            // class.
                            if (tarIndexNow < tarTextArray.Length && srcIndexNow < srcTextArray.Length && regexStr.IndexOf(srcTextArray[srcIndexNow]) >= 0 && regexStr.IndexOf(tarTextArray[tarIndexNow]) >= 0)
                                type = 0;
                            else if (srcIndexNow < srcTextArray.Length && regexStr.IndexOf(srcTextArray[srcIndexNow]) >= 0)
                                type = 2;
                            else if (tarIndexNow < tarTextArray.Length && regexStr.IndexOf(tarTextArray[tarIndexNow]) >= 0)
                                type = 1;
                            else if (srcTextArray.Length - 1 > srcIndexNow && tarTextArray.Length - 1 > tarIndexNow && srcTextArray[srcIndexNow + 1].Equals(tarTextArray[tarIndexNow + 1]))//同时跳过一条待比较记录
                                type = 0;
                            else
                                type = GetTypeForChar(srcThischarIndex, srcNextcharIndex, tempTarCharIndex, tarThischarIndex, tarNextcharIndex, tempSrcCharIndex,srcText,tarText);

                            if (type == 0)//相同，移动到同步的位置继续比较
                            {
                                if (srcTextArray[srcIndexNow].Length == 0) srcReplaceStr += srcIndex + "," + "1" + "|";
                                else
                                    srcReplaceStr += srcIndex + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";

                                if (tarTextArray.Length > tarIndexNow)
                                {
                                    tarReplaceStr += tarIndex + "," + tarTextArray[tarIndexNow].Length.ToString() + "|";
                                }

                                tempSrcIndex = srcIndex;
                                SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                                tempTarIndex = tarIndex;
                                TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                            }
                            else if (type == 2)//右移（目标删除）
                            {
                                if (srcTextArray[srcIndexNow].Length == 0) srcDeleteStr += srcIndex + "," + "1" + "|";
                                else
                                    srcDeleteStr += srcIndex + "," + srcTextArray[srcIndexNow].Length.ToString() + "|";

                                // Unlike the word comparer, this marker goes at the current target
                                // offset with no punctuation correction.
                                tarAddStr += tarIndex + ",0|";
                                tempSrcIndex = srcIndex;
                                SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                                tarIndexNow--;
                            }
                            else//下移（原文删除）
                            {
                                if (tarTextArray[tarIndexNow].Length == 0) tarDeleteStr += tarIndex + "," + "1" + "|";
                                else
                                    tarDeleteStr += tarIndex + "," + tarTextArray[tarIndexNow].Length.ToString() + "|";

                                srcAddStr += srcIndex + ",0|";//目标删除，添加备注便于生成错误信息描述文本
                                tempTarIndex = tarIndex;
                                TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                                srcIndexNow--;
                            }
                        }
                    }
                    else
                    {
                        // Equal tokens: both sides move on without recording anything.
                        tempSrcIndex = srcIndex;
                        tempTarIndex = tarIndex;
                        SrcMoveFromWord(srcIndexNow, ref srcIndex, srcTextArray, srcText);
                        TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                    }
                    srcIndexNow++;
                    tarIndexNow++;
                }
            }

            //处理目标文剩余部分
            for (int i = tarIndexNow; i < tarTextArray.Length; i++)
            {
                // Same tail handling as the word comparer: leftover target tokens become target
                // deletions, each with an add marker in the source.
                if (tarTextArray[i].Length == 0) tarDeleteStr += tarIndex + "," + "1" + "|";
                else
                    tarDeleteStr += tarIndex + "," + tarTextArray[i].Length + "|";

                if (srcIndexNow > 0 && srcIndexNow < srcTextArray.Length && srcTextArray[srcIndexNow].Length > 0 && !_punctuationBool)//不忽略标点
                {//这段代码兼容原文和目标文带标点的情况下，文本比较错位的问题
                    srcAddStr += (srcIndex - GetPunctuationNum(srcText, tempSrcIndex, srcIndex)) + ",0|";
                }
                else
                {
                    srcAddStr += (srcIndex-1) + ",0|";
                }
                tempTarIndex = tarIndex;
                TarMoveFromWord(tarIndexNow, ref tarIndex, tarTextArray, tarText);
                tarIndexNow++;
            }

            retuls = new string[2][];
            retuls[0] = new string[3];
            // Strips the trailing '|' from each accumulator; an empty one gives an empty string.
            if (srcReplaceStr.Length > 0) retuls[0][0] = srcReplaceStr.Substring(0, srcReplaceStr.Length - 1); else retuls[0][0] = "";
            if (srcAddStr.Length > 0) retuls[0][1] = srcAddStr.Substring(0, srcAddStr.Length - 1); else retuls[0][1] = "";
            if (srcDeleteStr.Length > 0) retuls[0][2] = srcDeleteStr.Substring(0, srcDeleteStr.Length - 1); else retuls[0][2] = "";

            retuls[1] = new string[3];
            if (tarReplaceStr.Length > 0) retuls[1][0] = tarReplaceStr.Substring(0, tarReplaceStr.Length - 1); else retuls[1][0] = "";
            if (tarAddStr.Length > 0) retuls[1][1] = tarAddStr.Substring(0, tarAddStr.Length - 1); else retuls[1][1] = "";
            if (tarDeleteStr.Length > 0) retuls[1][2] = tarDeleteStr.Substring(0, tarDeleteStr.Length - 1); else retuls[1][2] = "";
            return retuls;
        }
        /// <summary>
        /// 原文往后以一个词位移
        /// </summary>
        /// <param name="srcWordIndex">原文词语索引</param>
        /// <param name="srcIndex">移动后的词语起始位置</param>
        /// <param name="srcTextArray">已处理过的原文数组</param>
        /// <param name="srcText">原文</param>
        private static void SrcMoveFromWord(int srcWordIndex, ref int srcIndex, string[] srcTextArray, string srcText)
        {
            // A start offset beyond the text makes IndexOf throw; the catch leaves srcIndex as it
            // was.
            try
            {
                // Searches for the next token from just after the current token's end, so a
                // repeated word is found at its next occurrence. Example: srcText "the cat",
                // tokens ["the", "cat"], srcIndex 0 becomes IndexOf("cat", 3) = 4. A next token
                // that is not found sets the offset to -1.
                if (srcWordIndex + 1 < srcTextArray.Length)
                {
                    srcIndex = srcText.IndexOf(srcTextArray[srcWordIndex + 1], srcIndex + srcTextArray[srcWordIndex].Length);
                }
                else
                {
                    // After the last token the offset jumps past its end and one more character;
                    // this can exceed the text length, which is why the comparers clamp offsets
                    // before searching.
                    srcIndex = srcIndex + (srcTextArray[srcWordIndex].Length + 1);//必须加1否则处理不了空格符
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 原文往后以一个字符移
        /// </summary>
        /// <param name="srcWordIndex"></param>
        /// <param name="srcIndex"></param>
        /// <param name="srcTextArray"></param>
        /// <param name="srcText"></param>
        private static void SrcMoveFromChar(int srcWordIndex, ref int srcIndex, char[] srcTextArray, string srcText)
        {
            try
            {
                // Character-array counterpart of SrcMoveFromWord: finds the next character from
                // one past the current offset, or steps one forward after the last character.
                if (srcWordIndex + 1 < srcTextArray.Length)
                {
                    srcIndex = srcText.IndexOf(srcTextArray[srcWordIndex + 1].ToString(), srcIndex + 1);
                }
                else
                {
                    srcIndex = srcIndex + 1;
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 目标文往后以一个词位移
        /// </summary>
        /// <param name="tarWordIndex"></param>
        /// <param name="tarIndex"></param>
        /// <param name="tarTextArray"></param>
        /// <param name="tarText"></param>
        private static void TarMoveFromWord(int tarWordIndex, ref int tarIndex, string[] tarTextArray, string tarText)
        {
            try
            {
                // Mirrors SrcMoveFromWord on the target side, but leaves the offset untouched when
                // tarWordIndex is already past the last token.
                if (tarWordIndex + 1 < tarTextArray.Length)
                {
                    tarIndex = tarText.IndexOf(tarTextArray[tarWordIndex + 1], tarIndex + tarTextArray[tarWordIndex].Length);
                }
                else if (tarTextArray.Length > tarWordIndex)
                {
                    tarIndex = tarIndex + (tarTextArray[tarWordIndex].Length + 1);//必须加1否则处理不了空格符
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 目标文往后以一个字符位移
        /// </summary>
        /// <param name="tarWordIndex"></param>
        /// <param name="tarIndex"></param>
        /// <param name="tarTextArray"></param>
        /// <param name="tarText"></param>
        private static void TarMoveFromChar(int tarWordIndex, ref int tarIndex, char[] tarTextArray, string tarText)
        {
            try
            {
                // Same single-character stepping as SrcMoveFromChar, applied to the target, with
                // no change when the index is past the end.
                if (tarWordIndex + 1 < tarTextArray.Length)
                {
                    tarIndex = tarText.IndexOf(tarTextArray[tarWordIndex + 1].ToString(), tarIndex + 1);
                }
                else if (tarTextArray.Length > tarWordIndex)
                {
                    tarIndex = tarIndex + 1;//必须加1否则处理不了空格符
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 0：替换，1：删除，2：增加
        /// </summary>
        /// <param name="srcThisCharIndex"></param>
        /// <param name="srcNextCharIndex"></param>
        /// <param name="tempTarIndex"></param>
        /// <param name="tarThischarIndex"></param>
        /// <param name="tarNextcharIndex"></param>
        /// <param name="tempSrcIndex"></param>
        /// <returns></returns>
        private static int GetTypeForWord(int srcThisCharIndex, int srcNextCharIndex, int tempTarIndex, int tarThischarIndex, int tarNextcharIndex, int tempSrcIndex,string srcText,string tarText)
        {
            // The caller acts on the result as follows: 0 records a replacement on both sides, 2
            // records the source word as deleted and holds the target, and 1 records the target
            // word as deleted and holds the source.
            int resultType = 0;
            // Counts the words lying in the target between its current offset and the point where
            // the current source word appears, i.e. how far the target would have to skip to line
            // up; it stays -1 when the word was not found ahead or the gap is empty.
            int srcContent = -1;
            try
            {
                string newStr = "";
                // A found position of 0 is not counted, since only the first word is searched
                // without a leading space and that gap would be empty anyway.
                if (srcThisCharIndex > 0) newStr = tarText.Substring(tempTarIndex, srcThisCharIndex - tempTarIndex);

                if (newStr.Length > 0)
                {
                    newStr = ContentProcessing(newStr);
                    srcContent = newStr.Split(' ').Length;
                }

                // When the next source word appears sooner than the current one, the gap up to the
                // next word is counted instead, plus one for the current word that would lie in
                // between.
                if (srcNextCharIndex > 0 && (srcNextCharIndex < srcThisCharIndex || srcThisCharIndex < 0))//若只是加了空格则取n-1词个数
                {
                    newStr = tarText.Substring(tempTarIndex, srcNextCharIndex - tempTarIndex);
                    if (newStr.Length > 0)
                    {
                        newStr = ContentProcessing(newStr);
                        srcContent = newStr.Split(' ').Length + 1;
                    }
                }
            }
            catch
            { }
            int tarContent = -1;
            try
            {
                string newStr = "";
                // Same count on the other side: words in the source between its offset and the
                // current target word.
                if (tarThischarIndex > 0) newStr = srcText.Substring(tempSrcIndex, tarThischarIndex - tempSrcIndex);

                if (newStr.Length > 0)
                {
                    newStr = ContentProcessing(newStr);
                    tarContent = newStr.Split(' ').Length;
                }

                if (tarNextcharIndex > 0 && (tarNextcharIndex < tarThischarIndex || tarThischarIndex < 0))//若只是加了空格则取n-1词个数
                {
                    newStr = srcText.Substring(tempSrcIndex, tarNextcharIndex - tempSrcIndex);
                    if (newStr.Length > 0)
                    {
                        newStr = ContentProcessing(newStr);
                        tarContent = newStr.Split(' ').Length + 1;
                    }
                }
            }
            catch
            { }

            // Example: source "p b" and target "p x y b", both on their second token with tarIndex
            // 2. " b" is found in the target at 5, the gap "x y" holds 2 words, so srcContent is
            // 2; " x " does not occur in the source, so tarContent is -1 and the result is 1,
            // making "x" a target-only word while the source stays on "b".
            if (srcContent < 0)
            {
                resultType = 2;//目标添补
            }
            else if (tarContent < 0)//只有目标中可能会出现srcContent为空和tarContent为空的情况
            {
                resultType = 1;//原文添补
            }
            else if (srcContent < tarContent || (srcContent == tarContent && srcNextCharIndex > 0))
            {
                // This branch runs when the source-side gap is smaller, or equal with a next word
                // found: srcContent 0 gives 2, 1 gives 2 if the next source word came first and
                // otherwise 1, and anything larger gives 1.
                if (srcContent == 0)
                {
                    if (srcNextCharIndex > 0 && srcNextCharIndex < srcThisCharIndex)
                    {//下移
                        resultType = 2;
                    }
                    else
                    {//右移
                        resultType = 2;
                    }
                }
                else if (srcContent == 1)
                {
                    if (srcNextCharIndex > 0 && srcNextCharIndex < srcThisCharIndex)
                    {//下移
                        resultType = 2;
                    }
                    else
                    {//右移
                        resultType = 1;
                    }
                }
                else
                {//下移
                    resultType = 1;
                }
            }
            else
            {
                // Otherwise tarContent 0 gives 0 if the next target word came first and otherwise
                // 1, tarContent 1 gives 1 if it came first and otherwise 2, and anything larger
                // gives 2.
                if (tarContent == 0)
                {
                    if (tarNextcharIndex > 0 && tarNextcharIndex < tarThischarIndex)
                    {//右移
                        resultType = 0;
                    }
                    else
                    {//下移
                        resultType = 1;
                    }
                }
                else if (tarContent == 1)
                {
                    if (tarNextcharIndex > 0 && tarNextcharIndex < tarThischarIndex)
                    {//右移
                        resultType = 1;
                    }
                    else
                    {//下移
                        resultType = 2;
                    }
                }
                else
                {//右移
                    resultType = 2;
                }
            }

            return resultType;
        }
        /// <summary>
        /// 获得偏移方式（加入左右移动优先级）
        /// </summary>
        /// <param name="srcThisCharIndex"></param>
        /// <param name="srcNextCharIndex"></param>
        /// <param name="tempTarIndex"></param>
        /// <param name="tarThischarIndex"></param>
        /// <param name="tarNextcharIndex"></param>
        /// <param name="tempSrcIndex"></param>
        /// <param name="tarText"></param>
        /// <returns></returns>
        private static int GetTypeForChar(int srcThisCharIndex, int srcNextCharIndex, int tempTarIndex, int tarThischarIndex, int tarNextcharIndex, int tempSrcIndex, string srcText, string tarText)
        {
            int resultType = 0;

            // Gaps are measured in characters instead of words. Example: target offset 4 and the
            // source token found at 6 give 2; if the next source token sits at 5, the gap becomes
            // 5 - 4 + 1 = 2. A token not found gives -1 minus the offset, which is negative for
            // any non-negative offset and is caught by the first tests.
            int srcContent = srcThisCharIndex - tempTarIndex;
            if (srcNextCharIndex > 0 && srcNextCharIndex < srcThisCharIndex) srcContent = srcNextCharIndex - tempTarIndex + 1;
            int tarContent = tarThischarIndex- tempSrcIndex;
            if (tarNextcharIndex > 0 && tarNextcharIndex < tarThischarIndex) tarContent = tarNextcharIndex - tempSrcIndex + 1;
            // The decision table from here on is the same as in GetTypeForWord, applied to
            // character gaps.
            if (srcContent < 0)
            {
                resultType = 2;//目标添补
            }
            else if (tarContent < 0)//只有目标中可能会出现srcContent为空和tarContent为空的情况
            {
                resultType = 1;//原文添补
            }
            else if (srcContent < tarContent || (srcContent == tarContent && srcNextCharIndex > 0))
            {
                if (srcContent == 0)
                {
                    if (srcNextCharIndex > 0 && srcNextCharIndex < srcThisCharIndex)
                    {//下移
                        resultType = 2;
                    }
                    else
                    {//右移
                        resultType = 2;
                    }
                }
                else if (srcContent == 1)
                {
                    if (srcNextCharIndex > 0 && srcNextCharIndex < srcThisCharIndex)
                    {//下移
                        resultType = 2;
                    }
                    else
                    {//右移
                        resultType = 1;
                    }
                }
                else
                {//下移
                    resultType = 1;
                }
            }
            else
            {
                if (tarContent == 0)
                {
                    if (tarNextcharIndex > 0 && tarNextcharIndex < tarThischarIndex)
                    {//右移
                        resultType = 0;
                    }
                    else
                    {//下移
                        resultType = 1;
                    }
                }
                else if (tarContent == 1)
                {
                    if (tarNextcharIndex > 0 && tarNextcharIndex < tarThischarIndex)
                    {//右移
                        resultType = 1;
                    }
                    else
                    {//下移
                        resultType = 2;
                    }
                }
                else
                {//右移
                    resultType = 2;
                }
            }
            
            return resultType;
        }
        /// <summary>
        /// 字符转成HTML
        /// </summary>
        /// <param name="text"></param>
        /// <param name="colorValue"></param>
        /// <param name="fontColorRed"></param>
        /// <returns></returns>
        private static string GetHtmlText(string text, string colorValue,bool fontColorRed)
        {
            // Wraps the HTML-encoded text in an inline div with the given background and
            // optionally red text; the text is trimmed first, so spaces at the ends of a
            // highlighted range are not shown.
            System.Text.StringBuilder htmlStr = new System.Text.StringBuilder();

            htmlStr.Append("<div style='background-color:");
            htmlStr.Append(colorValue);
            htmlStr.Append(";display:inline;");
            if (fontColorRed)//置红
                htmlStr.Append("color:Red;");//文本设置成白色有时候看不到
            htmlStr.Append("'>");

            htmlStr.Append(System.Web.HttpUtility.HtmlEncode(text.Trim()));
            htmlStr.Append("</div>");
            return htmlStr.ToString();
        }
        /// <summary>
        /// 生成Html
        /// </summary>
        /// <param name="resultData">1:替换，2：增加，3：删除</param>
        /// <param name="type"></param>
        /// <param name="allText">原文或则目标文</param>
        /// <returns></returns>
        public static string GetAllHtmlText(string[] resultData, int type, string allText)
        {
            // Replacement ranges are drawn with the #A6CAF0 background and deletion ranges with
            // #C0DCC0, both in red text; add markers use #800080.
            string normalColor = "#FFFFFF";
            string replaceColor = "#C0DCC0";
            string addColor = "#800080";
            string deleteColor = "#A6CAF0";
            string empty = "&nbsp;";
            // Insertion marker: a narrow purple span holding one space, drawn at each add offset.
            string htmlTextEmpty = "<span style='background-color:" + addColor + ";width:4px;margin-left:2px; margin-right:2px;'> </span>";
            string allTextNow = "";
            string[] tempStrs = null;

            // resultData is one side of a comparison result in the order replace, add, delete; an
            // empty string splits into one empty entry, which the loops skip.
            string[] replaceStrs = resultData[0].Split('|');
            string[] addFlagStrs = resultData[1].Split('|');
            string[] deleteStrs = resultData[2].Split('|');

            char[] allTextArray = allText.ToCharArray();

            int allTextIndex = 0;
            allTextIndex = 0;
            // The index runs one past the last character so that a marker at the text end is still
            // drawn; the loop after this one covers a marker one position further.
            while (allTextIndex <= allTextArray.Length)//正常编译此为allTextArray，在fluent10中循环中allTextArray.length返回-1导致文本比较中出现卡死
            {
                bool addFalg = false;

                // try/finally with no catch: a malformed entry or a range past the end throws out
                // of the method after the finally runs, and the finally also runs on continue, so
                // the index advances on every pass.
                try
                {
                    bool replaceFlag = false;
                    // An add marker at this offset is drawn before the character; only the first
                    // matching entry is used.
                    for (int i = 0; i < addFlagStrs.Length; i++)
                    {
                        if (addFlagStrs[i].Length > 0)
                        {
                            tempStrs = addFlagStrs[i].Split(',');
                            // Offsets are compared as strings with the current index, so an entry
                            // such as "-1,0" never matches.
                            if (tempStrs[0].Equals(allTextIndex.ToString()))
                            {
                                allTextNow += htmlTextEmpty;
                                addFalg = true;
                                break;
                            }
                        }
                    }

                    for (int i = 0; i < replaceStrs.Length; i++)
                    {
                        if (replaceStrs[i].Length > 0)
                        {
                            tempStrs = replaceStrs[i].Split(',');
                            // A replacement starting here is emitted as one highlighted block and
                            // the index jumps to the range's last character, with the increment in
                            // finally moving past it. Example: entry "4,3" covers characters 4 to
                            // 6, sets the index to 6, and the next pass starts at 7.
                            if (tempStrs[0].Equals(allTextIndex.ToString()) && Convert.ToInt32(tempStrs[1]) > 0)
                            {
                                allTextNow += GetHtmlText(allText.Substring(Convert.ToInt32(tempStrs[0]), Convert.ToInt32(tempStrs[1])), deleteColor,true);
                                replaceFlag = true;
                                if (!tempStrs[1].Equals("0")) allTextIndex += Convert.ToInt32(tempStrs[1])-1;
                                break;
                            }
                        }
                    }
                    // A replacement already covered this position, so deletions are not checked;
                    // when both start at the same offset the replacement wins.
                    if (replaceFlag) continue;

                    for (int i = 0; i < deleteStrs.Length; i++)
                    {
                        if (deleteStrs[i].Length > 0)
                        {
                            tempStrs = deleteStrs[i].Split(',');
                            // Deletion ranges are consumed the same way as replacements, block
                            // plus index jump.
                            if (tempStrs[0].Equals(allTextIndex.ToString()) && Convert.ToInt32(tempStrs[1]) > 0)
                            {
                                allTextNow += GetHtmlText(allText.Substring(Convert.ToInt32(tempStrs[0]), Convert.ToInt32(tempStrs[1])), replaceColor, true);
                                replaceFlag = true;
                                if (!tempStrs[1].Equals("0")) allTextIndex += Convert.ToInt32(tempStrs[1]) - 1;
                                break;
                            }
                        }
                    }

                    // Plain characters are written only while the index is inside the text; the
                    // extra pass at the end writes nothing here.
                    if (!replaceFlag && allTextIndex < allTextArray.Length)
                    {//非替换标记
                        // Spaces become &nbsp; so that runs of spaces keep their width in HTML.
                        if (allTextArray[allTextIndex].ToString().Equals(" "))
                        {
                            allTextNow += empty;
                        }
                        else
                        {//不替换
                            // Encoding each character keeps characters such as < and & from being
                            // read as markup.
                            allTextNow += System.Web.HttpUtility.HtmlEncode(allTextArray[allTextIndex].ToString());
                        }
                    }
                }
                finally
                {
                    // If no marker was drawn at the start of this pass, one matching the index as
                    // it stands now is drawn; after a highlighted range that is its last
                    // character, so the marker follows the block.
                    if (!addFalg)
                    {
                        for (int i = 0; i < addFlagStrs.Length; i++)
                        {
                            if (addFlagStrs[i].Length > 0)
                            {
                                tempStrs = addFlagStrs[i].Split(',');
                                if (tempStrs[0].Equals(allTextIndex.ToString()))
                                {
                                    allTextNow += htmlTextEmpty;
                                    break;
                                }
                            }
                        }
                    }
                    allTextIndex++;
                }
            }

            // After the loop the index is the text length plus one; the word comparer's move past
            // the last token can produce exactly that offset, e.g. "ab" at offset 0 moves to 0 + 2
            // + 1 = 3.
            for (int i = 0; i < addFlagStrs.Length; i++)
            {
                if (addFlagStrs[i].Length > 0)
                {
                    tempStrs = addFlagStrs[i].Split(',');
                    if (tempStrs[0].Equals(allTextIndex.ToString()))
                    {
                        allTextNow += htmlTextEmpty;
                        break;
                    }
                }
            }

            return allTextNow == null ? "" : allTextNow;
        }
    }
}
