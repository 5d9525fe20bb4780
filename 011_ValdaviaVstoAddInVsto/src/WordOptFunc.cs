/*
 * Finds, inside a Word document, the next stretch of text that still needs translating, and pairs
 * source and target bookmarks named "myBookMark_Src" or "myBookMark_Tar" plus a sequence number.
 * GetClearRange trims control characters from a range's edges and NeedTrans rejects text made only
 * of numbers, links, mail addresses or punctuation. CalcAndGetATransRange, GetNextParagraph and
 * CalcAndGetASentRange use those two to choose a span between bookmark boundaries, the next
 * paragraph, or a sentence given by stored offsets. The bookmark helpers turn a source number into
 * its target name and step to the next pair in number or list order. The instance methods, reached
 * through the Instance singleton, wrap Word's Find and view switching so that a target bookmark's
 * text can be selected in the main text, a header or a footer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


using System.Data;
using System.Text.RegularExpressions;



using Word = Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;
namespace Valdavia.VstoAddIn.Vsto
{
    internal partial class WordOptFunc
    {
        /// <summary>
        /// Private, so the class is reached only through the shared Instance; the static helpers
        /// need no object at all.
        /// </summary>
        private WordOptFunc()
        {
        }
        /// <summary>
        /// Created once, the first time the class is used, and handed out by Instance.
        /// </summary>
        static WordOptFunc _Instance = new WordOptFunc();

        public static WordOptFunc Instance
        {
            get
            {
                return WordOptFunc._Instance;
            }
        }

        /// <summary>
        /// CalcAndGetATransRange increments this on every entry, recursive calls included, and
        /// returns false at once when the count is above 3. That caps its recursion at a few
        /// retries.
        /// </summary>
        static int CalcAndGetATransRangeWorkCount = 0;
        /// <summary>
        /// recursively to get the correct Range(aTransRange).
        ///  if aPosRange has translated, the get the next (aTransRange). recurse call until not need translate or aPosRange.End>aTransRange.End
        /// </summary>
        /// <param name="aPosRange"></param>
        /// <param name="aParaRange"></param>
        /// <param name="aBookMarkArr"></param>
        /// <param name="aTransRange"></param>
        /// <returns></returns>
        static bool CalcAndGetATransRange(Word.Range aPosRange, Word.Range aParaRange, ArrayList aBookMarkArr, out Word.Range aTransRange,bool skipAlreadyTranslation)
        {
            // The code treats each aBookMarkArr element as an int[] of {start, end} document
            // positions. The gap between one pair's end and the next pair's start is text outside
            // any bookmark. With skipAlreadyTranslation true it looks for such a gap; with false
            // it may return a span that covers whole bookmarks.
            bool bCalcSuccess = false;

            // Counted before any check, so even a call that fails at once uses up one of the
            // allowed attempts.
            CalcAndGetATransRangeWorkCount++;
            // GetClearRange trims the range it is given and returns that same object. The caller's
            // paragraph range loses its trailing paragraph mark and leading blanks too.
            aParaRange = GetClearRange(aParaRange);
            // A copy, so that setting aTransRange.Start and End below leaves aParaRange alone.
            aTransRange = aParaRange.Duplicate;
            // When the method gives up here, aTransRange is still the trimmed paragraph copy, not
            // null.
            if (CalcAndGetATransRangeWorkCount > 3)  //大于3次时,放弃本段翻译,找下一段
                return bCalcSuccess;
            try
            {
                //处理只有脚注引用(行尾带文献引用标志)
                if (aTransRange.Paragraphs.Count == 1 
                    && aTransRange.XMLNodes.Count > 0
                    && aTransRange.Paragraphs[1].Range.XMLNodes.Count==1
                    && skipAlreadyTranslation==false
                    && bCalcSuccess==false
                    )
                {
                    // When the single paragraph holds exactly one XML node and already-translated
                    // text is not being skipped, the answer becomes the next paragraph that needs
                    // translation. The answer is null when the document has no such paragraph, yet
                    // true is still returned.
                    aTransRange = GetNextParagraph(aPosRange, null,false);
                    bCalcSuccess = true;   //如果此段段落不是点引用则绕过去
                    return bCalcSuccess;
                }

                // "\r\a" is Word's end-of-cell mark, so a range made of just that mark is an empty
                // table cell, and there is nothing to translate.
                if (aTransRange.Text != null && aTransRange.Text.Equals("\r\a"))
                {
                    return false; //如果是表格则跳过
                }

                // With no bookmarks the whole trimmed paragraph is the span. It fails only when
                // the position already lies past the paragraph's end.
                if (aBookMarkArr.Count == 0)
                {
                    if (aTransRange.Text != null && aPosRange.Start > aTransRange.End)
                    {
                        return false;
                    }
                    return true;
                }

                if (aTransRange.Text == null)
                {
                    return false;
                }


                // iStart is the position the search measures from. The non-skip loop below may
                // push it forward past blank gaps.
                int iStart = aPosRange.Start; //record position of startrange 最原始的开头
                int iPreStart = aParaRange.Start;
                int iPreEnd = aParaRange.End;

                // Covers the text from the position to the paragraph end. When Word reports no
                // text there, the method stops early with false.
                Word.Range compareRange = aPosRange.Duplicate;
                compareRange.Start = aPosRange.Start;
                compareRange.End = aParaRange.End;
                compareRange = GetClearRange(compareRange);
                if (compareRange.Text == null)
                {
                    return false;
                }

                //第一个BookMark
                int[] iFirstWrapMark = (int[])aBookMarkArr[0];
                // The outer pairs settle the two special cases below: a position before every
                // bookmark and a position after them all.
                int[] iLastWrapMark = (int[])aBookMarkArr[aBookMarkArr.Count - 1];

                int iCurrStart = aTransRange.Start;   //record current TransRange position
                int iCurrEnd = aTransRange.End;



                #region ## 处理aPosRange刚在段落头的情况

                //处理aPosRange刚在段落头的情况

                if (iStart < iFirstWrapMark[0])
                {
                    // The position is before the first bookmark, so the candidate is the paragraph
                    // text in front of it. Example: paragraph 100–200, first pair {120,150},
                    // iStart 105 gives the candidate 100–120.
                    aTransRange.Start = aParaRange.Start;
                    aTransRange.End = iFirstWrapMark[0];

                    if (aTransRange.Text != null && aTransRange.Text.Trim() != "")
                    {
                        aTransRange = GetClearRange(aTransRange);
                        // Leading text that needs translation is returned. Otherwise, when not
                        // skipping, the position jumps to the first bookmark and the method
                        // recurses, which uses up another attempt. In skip mode true is returned
                        // with that leading text even though it needs no translation.
                        if (NeedTrans(aTransRange.Text.Trim()))
                            return true;
                        else
                        {
                            if (skipAlreadyTranslation == false)
                            {
                                aPosRange.Start = iFirstWrapMark[0];
                                return CalcAndGetATransRange(aPosRange, aParaRange, aBookMarkArr, out aTransRange, skipAlreadyTranslation);
                            }
                            return true;
                        }
                    }

                }


                #endregion


                // The position is past the last bookmark's end, so the rest of the paragraph is
                // returned. Any non-blank text counts; NeedTrans is not consulted. Example: last
                // pair {150,170}, paragraph end 200, iStart 180 gives 170–200.
                if (iStart > iLastWrapMark[1])
                {
                    aTransRange.Start = iLastWrapMark[1];
                    aTransRange.End = aParaRange.End;
                    if (aTransRange.Text != null && aTransRange.Text.Trim() != "")
                    {
                        return true;
                    }
                }

                // Walks adjacent pairs (i, i+1). The first pair that yields non-blank text ends
                // the loop with bCalcSuccess set.
                int i;
                for (i = 0; i < aBookMarkArr.Count - 1; i++)
                {
                    iFirstWrapMark = (int[])aBookMarkArr[i];
                    iLastWrapMark = (int[])aBookMarkArr[i + 1];

                    if (skipAlreadyTranslation == true)
                    {
                        // Skip mode takes the gap between pair i's end and pair i+1's start when
                        // that gap is not empty and the position lies in it (but not on the
                        // character just before the next bookmark) or before it. Example: pairs
                        // {100,120},{130,160}: iStart 125 gives 120–130, while iStart 129 is
                        // passed over.
                        if ((iStart >= iFirstWrapMark[1] && iStart <= iLastWrapMark[0]
                            && iFirstWrapMark[1] != iLastWrapMark[0] && iStart != iLastWrapMark[0] - 1)
                            || (iStart < iFirstWrapMark[1] && iFirstWrapMark[1] != iLastWrapMark[0]))
                        {
                            aTransRange.Start = iFirstWrapMark[1];
                            aTransRange.End = iLastWrapMark[0];
                            if (aTransRange.Text != null && aTransRange.Text != null && aTransRange.Text.Trim() != "")
                            {
                                bCalcSuccess = true;
                                break; //退出For
                            }
                            else
                            {
                                // A blank gap moves on to the next pair of bookmarks.
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // Non-skip mode considers positions from pair i's start up to pair i+1's
                        // end.
                        if (iStart >= iFirstWrapMark[0] && iStart < iLastWrapMark[1]
                            )
                        {
                            // When pair i starts where the current span starts, or the position
                            // sits exactly on pair i's start, the span covers both bookmarks
                            // whole. Example: pairs {100,120},{130,160} with iStart 100 give
                            // 100–160. aTransRange.Start here may come from an earlier pass of
                            // this loop, not from the paragraph.
                            if (iFirstWrapMark[0] == aTransRange.Start || iStart == iFirstWrapMark[0])
                            {
                                aTransRange.Start = iFirstWrapMark[0];
                                aTransRange.End = iLastWrapMark[1];
                            }
                            else if (iFirstWrapMark[1] == iLastWrapMark[0] && aTransRange.Text != null
                                && aTransRange.Text.Trim().Length == 0
                                && iFirstWrapMark[0] == aTransRange.Start + aTransRange.Text.Length)
                            {
                                //全角空格
                                aTransRange.Start = iFirstWrapMark[0];
                                // Adjacent bookmarks, with only blank text before them ending
                                // exactly at pair i's start, are also taken whole, so that a blank
                                // run (such as a full-width space) does not stop the search.
                                aTransRange.End = iLastWrapMark[1];
                            }
                            else if (iStart <= iLastWrapMark[0])
                            {
                                // Otherwise a position not past the next bookmark's start gets the
                                // gap. With the pairs above, iStart 110 gives 120–130.
                                aTransRange.Start = iFirstWrapMark[1];
                                aTransRange.End = iLastWrapMark[0];
                            }
                            else
                            {
                                // A position inside the second bookmark gives an empty range at
                                // that bookmark's start. That range is blank, so this pass cannot
                                // succeed.
                                aTransRange.Start = iLastWrapMark[0];
                                aTransRange.End = iLastWrapMark[0];
                            }

                            if (aTransRange.Text != null)
                            {
                                if (aTransRange.Text != null && aTransRange.Text.Trim() != "")
                                {
                                    bCalcSuccess = true;
                                    break; //退出For
                                }
                                else
                                {
                                    // A blank span that ends right at the next bookmark moves
                                    // iStart past itself, so the next pair is measured from there.
                                    // Example: iStart 127 with blank text of length 4 and next
                                    // start 130: 127+4 equals 130+1, so iStart becomes 131.
                                    if (iStart + aTransRange.Text.Length == iLastWrapMark[0] + 1)
                                        iStart += aTransRange.Text.Length;
                                }
                            }
                        }
                    }
                }//end of for

                // Skip mode falls back to the text after the last bookmark, trimmed. It succeeds
                // only when that tail is not blank.
                if (skipAlreadyTranslation == true && bCalcSuccess == false)
                {
                    iLastWrapMark = (int[])aBookMarkArr[aBookMarkArr.Count - 1];
                    if (iLastWrapMark[1] < aParaRange.End)
                    {
                        aTransRange.Start = iLastWrapMark[1];
                        aTransRange.End = aParaRange.End;
                        aTransRange = GetClearRange(aTransRange);
                        if (aTransRange.Text != null && aTransRange.Text.Trim() != "")
                        {
                            bCalcSuccess = true;
                        }
                    }
                }
                else if (skipAlreadyTranslation == false && bCalcSuccess == false)
                {
                    // Non-skip mode retries from just past the last span tried. If the loop
                    // changed nothing, that is the trimmed paragraph end. The call counter ends
                    // this chain after a few tries.
                    aPosRange.Start = aTransRange.End + 1;
                    bCalcSuccess = CalcAndGetATransRange(aPosRange, aParaRange, aBookMarkArr, out aTransRange, skipAlreadyTranslation);
                }
                if (bCalcSuccess == false)
                {
                    // A failed search clears aTransRange, so callers do not go on with a
                    // half-computed span.
                    aTransRange = null;
                }

            }
            catch (Exception ex)
            {
                // An error is only logged. The method then returns the success flag as it stood,
                // and aTransRange keeps whatever value it had reached.
                PubFunction.TestMsg(ex);
            }
            return bCalcSuccess;
        }

        /// <summary>
        //  获取段落RANGE
        /// </summary>
        /// <param name="aPosRange"></param>
        /// <returns></returns>
        public static Word.Range GetParaRange(Word.Range aPosRange)
        {
            // The paragraph holding the start of aPosRange, copied so that callers can move it
            // without moving aPosRange.
            Word.Range aRange = aPosRange.Paragraphs[1].Range.Duplicate;
            return aRange;
        }
        public static Word.Range MoveNextRange(Word.Range aCurrRange, Word.WdUnits aWdUnits)
        {
            // MoveStart by one unit puts the start at the beginning of the next unit, and Expand
            // then stretches the range over that whole unit. With wdSentence, for example, a range
            // inside one sentence becomes the next full sentence. The range passed in is changed
            // and returned.
            object oWdUnits = aWdUnits;
            object oMove;
            oMove = 1;
            aCurrRange.MoveStart(ref oWdUnits, ref oMove);
            aCurrRange.Expand(ref oWdUnits);
            return aCurrRange;
        }
        public static void MoveNextRange(ref Word.Range aCurrRange, Word.WdUnits aWdUnits , int iCount)
        {
            // Performs the same one-unit step and expand as the overload above, on the range
            // passed by reference.
            object oWdUnits = aWdUnits;
            object oMove;
            oMove = 1;
            aCurrRange.MoveStart(ref oWdUnits, ref oMove);
            aCurrRange.Expand(ref oWdUnits);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="aPosRange"></param>
        /// <param name="aParaRange"></param>
        /// <returns></returns>
        public static Word.Range GetNextParagraph(Word.Range aPosRange, Word.Range aParaRange,bool skipTranslated=false)
        {
            // With no usable paragraph range, the search starts from the paragraph holding
            // aPosRange. Each pass takes the paragraph after the last one in aParaRange.
            if (aParaRange == null || aParaRange.Text == null)
            {
                aParaRange = GetParaRange(aPosRange);
            }
            object oMove = 1;
            Word.Paragraph oPara;
            while (true)
            {
                oPara = aParaRange.Paragraphs.Last.Next(ref oMove);
                // Null from Next means the document has no later paragraph, and the method returns
                // null.
                if (oPara == null)
                {
                    aParaRange = null;
                    break;
                }
                else
                {
                    aParaRange = oPara.Range.Duplicate;
                    // Trimmed before testing. A paragraph whose trimmed text is null is neither
                    // accepted nor rejected; the loop simply goes on from it.
                    aParaRange=GetClearRange(aParaRange);
                    if (aParaRange.Text != null)
                    {
                        Word.Range tempParaRange = GetClearRange(aParaRange);
                        // tempParaRange is the same object as aParaRange, because GetClearRange
                        // works in place. A paragraph that holds bookmarks goes through
                        // DelRangeBookMark before the test below.
                        if (tempParaRange.Bookmarks.Count > 0) 
                        {
                            DelRangeBookMark(tempParaRange);
                        }
                        // Stops at the first paragraph that needs translation. With skipTranslated
                        // set, it must also hold no bookmarks after the call above.
                        if (NeedTrans(tempParaRange.Text)
                            &&(skipTranslated==false || tempParaRange.Bookmarks.Count==0))
                        {
                            break;
                        }
                        continue;
                    }
                }
            }
            return aParaRange;
        }

        public static Word.Range GetNextParagraphRange(Word.Range aPosRange)
        {

            return null;
        }

        public static Word.Range GetNextParaRange(Word.Range aPosRange, Word.Range aParaRange)
        {
            // The same walk as GetNextParagraph with skipTranslated fixed to true. A paragraph
            // that keeps any bookmark is always passed over.
            if (aParaRange == null || aParaRange.Text == null)
            {
                aParaRange = GetParaRange(aPosRange);
            }
            object oMove = 1;
            Word.Paragraph oPara;
            while (true)
            {
                oPara = aParaRange.Paragraphs.Last.Next(ref oMove);
                if (oPara == null)
                {
                    aParaRange = null;
                    break;
                }
                else
                {
                    aParaRange = oPara.Range.Duplicate;
                    aParaRange=GetClearRange(aParaRange);
                    if (aParaRange.Text != null)
                    {
                        Word.Range tempParaRange = GetClearRange(aParaRange);
                        if (tempParaRange.Bookmarks.Count > 0) 
                        {
                            DelRangeBookMark(tempParaRange);
                        }
                        if (NeedTrans(tempParaRange.Text)
                            &&tempParaRange.Bookmarks.Count==0)
                        {
                            break;
                        }
                        continue;
                    }
                }
            }
            return aParaRange;
        }

        public static bool NeedTrans(string sText)
        {
            // Returns false for null or empty text and for text whose first non-blank character is
            // '=' (in text of two or more characters). It also returns false when removing the
            // patterns below leaves only whitespace. Example: "=SUM(A1)" and "3.14" give false;
            // "Hello, world" keeps "Hello world" and gives true.
            bool bNeedTrans = true;
            try
            {
                if (string.IsNullOrEmpty(sText))
                {
                    bNeedTrans = false;
                }
                else if (sText.Trim().Length >= 2 && sText.Trim().IndexOf('=', 0, 1) != -1)//排除数学公式
                {
                    bNeedTrans = false;
                }
                else
                {
                    // The patterns match, in turn, signed and dotted numbers, web and file links,
                    // mail addresses, digit groups joined by '/', '-' or ':', and runs of
                    // punctuation. Each is removed from what the previous ones left.
                    string[] sPatterns = new string[] { @"(-?\d+)(\.\d+)*",
                                                          @"\b(?:(?:https?|ftp|file)://|www\.|ftp\.)
		              (?:\([-A-Z0-9+&@#/%=~_|$?!:,.]*\)|[-A-Z0-9+&@#/%=~_|$?!:,.])*
		              (?:\([-A-Z0-9+&@#/%=~_|$?!:,.]*\)|[A-Z0-9+&@#/%=~_|$])",
			                                        @"[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+",
				                                    @"\d+([/\-\:]\d+)+",
                                                     @"[~@#&_;'/<>,\u0001\$\!\%\*\(\)\^\+\-\=\|\[\]\{\}\:\?\.\\]+" //基本格式_
                                                      };
                    
                    foreach (string sPat in sPatterns)
                    {
                        //去除
                        sText = Regex.Replace(sText, sPat, "", RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.IgnoreCase);
                        // The loop stops as soon as nothing but whitespace is left.
                        if (sText.Trim().Length == 0)
                        {
                            bNeedTrans = false;
                            break;
                        }
                    }

                    if (sText.Trim() == "")
                    {
                        bNeedTrans = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // A regex failure leaves the text counted as needing translation.
                bNeedTrans = true;
            }
            return bNeedTrans;
        }



        /// <summary>
        //  能到这个方法的前提是此段落已经开始行翻译且还没有句翻译
        /// </summary>
        /// <param name="aPosRange"></param>
        /// <param name="aTransRange"></param>
        /// <param name="aSentPosList"></param>
        /// <returns></returns>
        public static Word.Range CalcAndGetASentRange(Word.Range aPosRange, Word.Range aTransRange, StringList aSentPosList)
        {
            // The code reads aSentPosList as entries whose name is a sentence's 1-based start
            // offset inside aTransRange and whose value is its length in characters. It returns
            // the first listed sentence that lies at or after aPosRange and needs translation, or
            // else the next Word sentence that does.
            Word.Range aSentRange = null;

            Word.Range tempSentRange = aPosRange.Duplicate;
            int iStart = 0, iEnd = 0;
            bool bFind = false;

            object oExpandType = Word.WdCollapseDirection.wdCollapseStart;
            object oWdUnits = Word.WdUnits.wdCharacter;
             object iMoveCount;
             int m_pos = 0;


             int iListCount = aSentPosList.Count();
            // Set to 1 once an entry with a length of zero or less is met. From then on it lowers
            // every later start offset by one character.
            int iSntTrim=0; 
             // 计算迭代个数
             for (int i = 0; i < iListCount; i++)
             {
                 if ( aSentPosList[i] == "") continue; // 过滤无值的

                 // Every entry is measured from the start of aTransRange, collapsed to a point.
                 // Example: aTransRange at 500 with an entry "11"→"20" gives start 510 and end
                 // 530.
                 tempSentRange.Start = aTransRange.Start;
                 tempSentRange.Collapse(ref oExpandType);//移动到行译开始处

                 iMoveCount = int.Parse(aSentPosList.GetName(i)) - 1;
                 
                 // 句尾在句前, 说明此句翻译(如参考文献)有误跳过
                 if (Convert.ToInt32((aSentPosList.GetValue(i))) <= 0)
                 {
                     iSntTrim = 1;
                     continue;
                 }
                 
                 iMoveCount = Convert.ToInt32((iMoveCount)) - iSntTrim;
                 
                 //向后移动句子开始的字数,目的是使start指到句首处。
                 tempSentRange.MoveStart(ref oWdUnits, ref iMoveCount);

                 //设定句子的结尾处
                 iMoveCount = int.Parse(aSentPosList.GetValue(i));

                 // 有清空字符串的请情况下。。。
                 if (aTransRange.Text.IndexOf("\r\a") >= 0)
                 {
                     // When the span holds a cell mark, the end is moved one character less.
                     iMoveCount =Convert .ToInt32(iMoveCount)- 1;
                 }
                 tempSentRange.MoveEnd(ref oWdUnits, ref iMoveCount);

                 

                 //如果错误使翻译结果塞进较长文句的末尾
                 int srcStart = tempSentRange.Start;
                 int srcEnd = tempSentRange.End;
                 int iPreCalc = 0;
                 // Word can move by fewer or more characters than asked, so the end is adjusted by
                 // the difference until the text length matches the length wanted. The adjustment
                 // stops at aTransRange's end, when a step exactly undoes the previous one, or on
                 // an error. Example: 18 characters when 20 are wanted moves the end by 2; if that
                 // gives 22, the next step is −2, and the pair cancels out and stops the loop.
                 if (tempSentRange.Text == null || tempSentRange.Text.Length != (int)iMoveCount)
                 {
                     tempSentRange.Start = srcStart;
                     tempSentRange.End = srcEnd;
                     while (tempSentRange.Text == null || tempSentRange.Text.Length != (int)iMoveCount)
                     {
                         try
                         {
                             int iCalcA = (int)iMoveCount;
                             if (tempSentRange.Text != null)
                             {
                                 iCalcA = (int)iMoveCount - tempSentRange.Text.Length;
                             }
                             object objTempM = iCalcA;
                             tempSentRange.MoveEnd(ref oWdUnits, ref objTempM);
                             if (tempSentRange.End >= aTransRange.End)
                             {
                                 break;
                             }
                             if (iPreCalc + iCalcA == 0)
                             {
                                 break;
                             }
                             iPreCalc = iCalcA;
                         }
                         catch
                         {
                             break;
                         }
                     }
                 }
                 // If the length still differs, the start is adjusted instead, with cell marks
                 // left out of the count. Example: 23 characters when 20 are wanted moves the
                 // start forward by 3. Null text pulls the start back by the full length. The
                 // adjustment stops at aTransRange's start or when a step cancels the one before.
                 if (tempSentRange.Text == null || tempSentRange.Text.Replace("\r\a", "").Length != (int)iMoveCount)
                 {
                     //"如果错误使翻译结果塞进较长文句的末尾"
                     iPreCalc = 0;
                     while (tempSentRange.Text == null || tempSentRange.Text.Replace("\r\a", "").Length != (int)iMoveCount)
                     {
                         try
                         {
                             int iCalcA = -(int)iMoveCount;
                             if (tempSentRange.Text != null)
                             {
                                 iCalcA = (tempSentRange.Text.Replace("\r\a", "")).Length - (int)iMoveCount;
                             }
                             object objTempM = iCalcA;
                             tempSentRange.MoveStart(ref oWdUnits, ref objTempM);
                             if (tempSentRange.Start <= aTransRange.Start)
                             {
                                 break;
                             }
                             if (iPreCalc + iCalcA == 0)
                             {
                                 break;
                             }
                             iPreCalc = iCalcA;
                         }
                         catch
                         {
                             break;
                         }
                     }
                 }
                 // A span still holding a cell mark is shifted back by the length of the text
                 // after the mark plus one. Splitting on CR and BEL always yields at least three
                 // pieces when "\r\a" is present. Example: "ab\r\acd" splits to "ab", "", "cd", so
                 // the span moves back 3.
                 if (tempSentRange.Text != null && tempSentRange.Text.IndexOf("\r\a") >= 0)
                 {
                     char[] delimiter = new char[] { (char)13, (char)7 };
                     string[] arr = tempSentRange.Text.Split(delimiter);
                     m_pos = arr[2].Length + 1;
                     tempSentRange.Start = tempSentRange.Start - m_pos;
                     tempSentRange.End = tempSentRange.End - m_pos;
                 }
                 // The bounds are recorded before trimming, so the empty-span test below uses the
                 // untrimmed range.
                 iStart = tempSentRange.Start;
                 iEnd = tempSentRange.End;
                 //存起始字符。。。
                 tempSentRange = GetClearRange(tempSentRange);

                 if (iStart != iEnd)
                 {
                     // A sentence is considered when aPosRange starts inside it or before it.
                     if ((aPosRange.Start >= iStart && aPosRange.Start < iEnd) || aPosRange.Start < iStart)
                     {
                         if (tempSentRange.Text != null)
                         {

                             // A sentence equal to the whole of aTransRange is accepted without
                             // the NeedTrans test.
                             if (aTransRange.Text.Equals(tempSentRange.Text))
                             {
                                 bFind = true;
                                 break;
                             }
                             Word.Range tempClearRange = GetClearRange(tempSentRange);
                             if (NeedTrans(tempClearRange.Text) == true)
                             {
                                 bFind = true;
                                 break;
                             }
                             else
                             {
                                 // A sentence with nothing to translate moves aPosRange past its
                                 // trimmed length. The caller's aPosRange is changed, and later
                                 // entries are compared against the moved position.
                                 aPosRange.Start += tempClearRange.Text.Length;
                             }
                         }
                       
                     }
                 }

             }
             PubFunction.TestMsg("bFind:" + bFind);

             if (bFind)
             {
                 // A copy, so the result does not move with tempSentRange.
                 aSentRange = tempSentRange.Duplicate;
             }
             else
             {
                 // No listed sentence fitted, so Word's own sentences are walked from the last
                 // span tried, passing over blank ones and ones NeedTrans rejects. Null means the
                 // story ran out.
                 object oType = Word.WdUnits.wdSentence;
                 object iStep = 1;
                 while (true)
                 {
                     aSentRange = tempSentRange.Duplicate.Next(ref oType, ref iStep);
                     if (aSentRange == null)
                     {
                         break;
                     }
                     else if (aSentRange != null)
                     {
                         if (string.IsNullOrEmpty(aSentRange.Text.Trim())
                             || NeedTrans(aSentRange.Text.Trim()) == false)
                         {
                             tempSentRange = aSentRange.Duplicate;
                             continue;
                         }
                         else
                         {
                             break;
                         }

                     }
                 }
                 if (aSentRange == null)
                 {
                     PubFunction.TestMsg("aSentRange == null");
                 }
                 else
                 {
                     PubFunction.TestMsg(string.Format("aSentRange:{0}", aSentRange.Text));
                 }
             }
            return aSentRange;
        }

        public static Word.Bookmark GetABookMarkFromNameSafelly(Word.Bookmarks bms, object oName)
        {
            // A null name gives null. Any other object is turned into a string and passed to the
            // string overload.
            if (oName != null)
            {
                return GetABookMarkFromNameSafelly(bms, oName.ToString());
            }
            return null;
        }

        public static Word.Bookmark GetABookMarkFromNameSafelly(object oName)
        {
            // Same as the overload above, without a bookmark collection.
            if (oName != null)
            {
                return GetABookMarkFromNameSafelly(oName.ToString());
            }
            return null;
        }

        public static Word.Range AddTransRange(Microsoft.Office.Interop.Word.Range SrcRange, string sTar)
        {
            Word.Range outRange=null;
            return outRange;
        }

        /// <summary>
        /// A value of −1 means the bookmarks have not been counted yet. GetCountForMyMarkbook
        /// caches its first result here.
        /// </summary>
        static int _mybmCount = -1;
        /// <summary>
        /// 获取myBookmark数量
        /// </summary>
        /// <returns></returns>
        public static int GetCountForMyMarkbook()
        {
            // Counts the active document's bookmarks whose names start with either the source or
            // the target prefix, so a document with 5 numbered pairs gives 10. After the first
            // count the cached value is returned without looking at the document again.
            int iReturn = 0;
            if(_mybmCount==-1 )
            {
                Word.Bookmarks bms = Globals.ThisAddIn.Application.ActiveDocument.Bookmarks;
                foreach (Word.Bookmark bm in bms)
                {
                    if (bm.Name.StartsWith("myBookMark_Src") 
                        || bm.Name.StartsWith("myBookMark_Tar"))
                    {
                        iReturn++;
                    }
                }
                _mybmCount = iReturn;
            }
            else
            {
                iReturn = _mybmCount;
            }
            return iReturn;
        }

        public static Word.Range GetSelectRange(Word.Range Sel, Word.WdUnits aWdUnits)
        {
            // StartOf with wdMove puts the copy at the start of the unit holding Sel's start, and
            // EndOf with wdExtend then stretches its end to that unit's end. With wdSentence, a
            // cursor in mid-sentence gives the whole sentence. Sel itself is not moved.
            Word.Range outRange = Sel.Duplicate;

            object thisUnit = aWdUnits;
            object thisMove = Word.WdMovementType.wdMove;
            object thisExtend = Word.WdMovementType.wdExtend;

            //通过内置的方法开始选择句子的开始和和末尾位置
            outRange.StartOf(ref thisUnit, ref thisMove);

            outRange.EndOf(ref thisUnit, ref thisExtend);
            return outRange;
        }

        public static string ClearText(string text)
        {
            // Removes every character with code 1. A null text throws.
            return text.Replace(((char)1).ToString(), "").Replace(((char)1).ToString() + ((char)21).ToString(), "");
        }
        //取得处理后的Range。
        //Range的Start在回车符右边
        //Range的End在回车符左边
        public static Word.Range GetClearRange(Word.Range aRg)
        {
            // Works in place and returns the same range it was given, so the caller's range is
            // trimmed too. Each pass checks the right end before the left. Example: "\r\tHello\r"
            // loses the trailing "\r", then the leading "\r", then the "\t", leaving "Hello". Only
            // the left end drops spaces and no-break spaces.
            Word.Range aGetRg = aRg;

            try
            {
                while (true)
                {
                    if (aGetRg == null || aGetRg.Text == null)
                    {
                        break;
                    }

                    //从右边清除
                    if (aGetRg.Text.EndsWith("\r\r") || aGetRg.Text.EndsWith("\r\a\r\a"))
                    {
                        // Two-character endings go first. For a lone cell mark, the branch below
                        // drops the BEL and the next pass drops the CR.
                        aGetRg.SetRange(aGetRg.Start, aGetRg.End - 2);
                    }
                    else if (aGetRg.Text.EndsWith("\r") || aGetRg.Text.EndsWith("\f") || aGetRg.Text.EndsWith("\t") || aGetRg.Text.EndsWith("\r\a"))
                    {
                        aGetRg.SetRange(aGetRg.Start, aGetRg.End - 1);
                    }
                    //从左边清除
                    else if (aGetRg.Text.StartsWith("\r\r") || aGetRg.Text.StartsWith("\r\a\r\a"))
                    {
                        aGetRg.SetRange(aGetRg.Start + 2, aGetRg.End);
                    }
                    else if (aGetRg.Text.StartsWith("\r") || aGetRg.Text.StartsWith("\f") || aGetRg.Text.StartsWith("\t") || aGetRg.Text.StartsWith("\r\a") || aGetRg.Text.StartsWith(" ") || aGetRg.Text.StartsWith("\u00A0"))
                    {
                        aGetRg.SetRange(aGetRg.Start + 1, aGetRg.End);
                    }
                    else if (aGetRg.Text.StartsWith(((char)1 + ((char)21).ToString())) || aGetRg.Text.StartsWith(((char)1 + ((char)21).ToString()) + "\r"))
                    {
                        // A range starting with the character pair of codes 1 and 21 collapses to
                        // an empty range at its end.
                        aGetRg.SetRange(aGetRg.End, aGetRg.End);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch
            {
                // A Word error ends the trimming. The range is returned as far as it got.
                ;
            }
            return aGetRg;
        }

        public static Microsoft.Office.Interop.Word.Document GetCurrDocument()
        {
            return Globals.ThisAddIn.Application.ActiveDocument;
        }

        public static bool CheckIfBookmarkValid(Word.Bookmarks bms, string bmName)
        {
            // Compares names exactly, one bookmark at a time. A null collection gives false.
            bool bRet = false;
            if (bms != null)
            {
                foreach (Word.Bookmark bm in bms)
                {
                    if (bm.Name == bmName)
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            return bRet;
        }
        public static bool CheckIfBookmarkValid(string bmName)
        {
            bool bRet = false;
            // Scans the bookmarks of Globals.ThisAddIn.ThisDocument, not the ActiveDocument used
            // elsewhere in this class.
            foreach (Word.Bookmark bm in Globals.ThisAddIn.ThisDocument.Bookmarks)
            {
                if (bm.Name == bmName)
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }
		
        public static int GetNextBookmark(Word.Bookmark srcBm, Word.Bookmark tarBm, out Word.Bookmark nxtSrcBm, out Word.Bookmark nxtTarBm)
        {
            int iRet = 0;
            nxtSrcBm = null;
            nxtTarBm = null;
            try
            {
                // Source bookmark names carry a number after the fixed prefix. This finds the next
                // number that exists and pairs it with the target bookmark of the same number;
                // iRet is that number, or 0 when none follows or after an error.
                int iOldBmno =int.Parse( srcBm.Name.Replace("myBookMark_Src", ""));
                // Example: for "myBookMark_Src7" the next candidate is 8. If Src8 is missing, 9,
                // 10 and so on are tried up to the highest source number. A name whose suffix is
                // not a number throws inside the try.
                int iNewBmno = iOldBmno + 1;
                string sNewBmSrc = "myBookMark_Src" + iNewBmno;
                if (CheckIfBookmarkValid(sNewBmSrc))
                {
                    nxtSrcBm = GetABookMarkFromNameSafelly(sNewBmSrc);
                }
                else
                {
                    // The loop stops once it passes the highest source bookmark number present.
                    int iMaxBmno = GetMaxBookMarkId();
                    do
                    {
                        iNewBmno++;
                        if (iNewBmno > iMaxBmno)
                        {
                            return iRet;
                        }
                        sNewBmSrc = "myBookMark_Src" + iNewBmno;
                    }
                    while (!CheckIfBookmarkValid(sNewBmSrc));

                    nxtSrcBm = GetABookMarkFromNameSafelly(sNewBmSrc);
                }
                // The target is looked up by the same number. Whether it exists is not checked
                // here.
                string sNewBNoTar = "myBookMark_Tar" + iNewBmno;
                nxtTarBm = GetABookMarkFromNameSafelly(sNewBNoTar);
                iRet = iNewBmno;
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            return iRet;
        }

        public static int GetNextBookmark2(Word.Bookmark srcBm, List<Word.Bookmark> standardBookmarks, out Word.Bookmark nxtSrcBm, out Word.Bookmark nxtTarBm)
        {
            // The result is a position in standardBookmarks, not a bookmark number. If srcBm is
            // not in the list, FindIndex gives −1 and the first entry is chosen.
            PubFunction.TestEnterMethod("GetNextBookmark2");
            int iRet = 0;
            nxtSrcBm = null;
            nxtTarBm = null;
            try
            {
                if (standardBookmarks.Count > 0)
                {
                    
                    int currIndex = standardBookmarks.FindIndex(0,standardBookmarks.Count,
                        bm=>{
                            return bm.Name == srcBm.Name;
                        });
                    PubFunction.TestMsg("当前 idx:" + currIndex);
                    // After the last entry the search wraps to index 0. Example: with 3 bookmarks
                    // and srcBm at index 2, nxtSrcBm is entry 0 and 0 is returned.
                    if (currIndex + 1 <= standardBookmarks.Count - 1)
                    {
                        nxtSrcBm = standardBookmarks[currIndex + 1];
                        iRet = currIndex + 1;
                    }
                    else
                    {
                        nxtSrcBm = standardBookmarks[0];
                        iRet = 0;
                    }
                    // The target name uses the number parsed from the chosen source name, not its
                    // position in the list.
                    string sTarBm ="myBookMark_Tar"+( int.Parse(nxtSrcBm.Name.Replace("myBookMark_Src", "")));
                    nxtTarBm = GetABookMarkFromNameSafelly(sTarBm);
                    PubFunction.TestMsg("预计下一idx:" + iRet);
                }

            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            PubFunction.TestExitMethod("GetNextBookmark2");
            return iRet;
        }

        /// <summary>
        /// 下一个 随便 返回所取书签的index
        /// </summary>
        /// <param name="srcBm"></param>
        /// <param name="standardBookmarks"></param>
        /// <param name="nxtSrcBm"></param>
        /// <param name="nxtTarBm"></param>
        /// <returns></returns>
        public static int GetNextBookmark3(Word.Bookmark srcBm, List<Word.Bookmark> standardBookmarks, out Word.Bookmark nxtSrcBm, out Word.Bookmark nxtTarBm)
        {
            // Behaves like GetNextBookmark2, except that wrapping past the end returns −1.
            // nxtSrcBm and nxtTarBm are still set from the first entry in that case.
            PubFunction.TestEnterMethod("GetNextBookmark3");
            int iRet = 0;
            nxtSrcBm = null;
            nxtTarBm = null;
            try
            {
                if (standardBookmarks.Count > 0)
                {
                    int currIndex = standardBookmarks.FindIndex(0, standardBookmarks.Count,
                        bm => {
                            return bm.Name == srcBm.Name;
                        });
                    PubFunction.TestMsg("当前 idx:" + currIndex);
                    if (currIndex + 1 <= standardBookmarks.Count - 1)
                    {
                        nxtSrcBm = standardBookmarks[currIndex + 1];
                        iRet = currIndex + 1;
                    }
                    else
                    {
                        nxtSrcBm = standardBookmarks[0];
                        iRet = -1;
                    }
                    string sTarBm = "myBookMark_Tar" + (int.Parse(nxtSrcBm.Name.Replace("myBookMark_Src", "")));
                    nxtTarBm = GetABookMarkFromNameSafelly(sTarBm);
                    PubFunction.TestMsg("预计下一idx:" + iRet);
                }

            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            PubFunction.TestExitMethod("GetNextBookmark2");
            return iRet;
        }

        /// <summary>
        /// 下一个 随便 有效 返回所取书签的index
        /// </summary>
        /// <param name="srcBm"></param>
        /// <param name="standardBookmarks"></param>
        /// <param name="nxtSrcBm"></param>
        /// <param name="nxtTarBm"></param>
        /// <returns></returns>
        public static int GetNextValidateBookmark(
            Word.Bookmark srcBm, 
            List<Word.Bookmark> standardBookmarks,
            string thisSrc,
            string thisTar,
            out Word.Bookmark nxtSrcBm, out Word.Bookmark nxtTarBm)
        {
            // Returns a bookmark number, not a list position, or −1 when no later bookmark
            // qualifies. With a null srcBm the first list entry is taken unchecked, so the list
            // must not be empty.
            int iRet = 0;
            nxtSrcBm = null;
            nxtTarBm = null;
            if (srcBm == null)
            {
                nxtSrcBm = standardBookmarks[0];
                int iSeqNo = int.Parse(nxtSrcBm.Name.Replace("myBookMark_Src", ""));

                string sTarBm = "myBookMark_Tar" + (iSeqNo);
                nxtTarBm = GetABookMarkFromNameSafelly(sTarBm);
                iRet = iSeqNo;
                return iRet;
            }
            List<Word.Bookmark> matchString = standardBookmarks;
            if (matchString != null && matchString.Count > 0)
            {
                // Keeps the bookmarks whose number is greater than srcBm's. Example: for Src5 and
                // a list of Src3, Src6 and Src9, only 6 and 9 remain.
                matchString = matchString.FindAll(bm =>
                {
                    int iSeqNo = int.Parse(bm.Name.Replace("myBookMark_Src", ""));
                    int iSeqNoCurr = int.Parse(srcBm.Name.Replace("myBookMark_Src", ""));
                    return iSeqNo > iSeqNoCurr;
                }
                    );
            }
            if (matchString != null && matchString.Count > 0)
            {
                // Takes the first remaining entry in list order, not number order, whose target
                // exists and whose cleared source and target texts, together with thisSrc and
                // thisTar, pass Helper.ContainBySentencePair.
                nxtSrcBm = matchString.Find(bm =>
                {
                    int iSeqNo = int.Parse(bm.Name.Replace("myBookMark_Src", ""));
                    string sTarBm = "myBookMark_Tar" + (iSeqNo);
                    Word.Bookmark theTarBm = GetABookMarkFromNameSafelly(sTarBm);
                    if (theTarBm!=null)
                    {
                        return Helper.ContainBySentencePair(Helper.GetClearText(bm.Range.Text), Helper.GetClearText(theTarBm.Range.Text), thisSrc, thisTar);
                    }
                    return false;
                }
                    );
                if (nxtSrcBm != null)
                {
                    int iSeqNo = int.Parse(nxtSrcBm.Name.Replace("myBookMark_Src", ""));

                    string sTarBm = "myBookMark_Tar" + (iSeqNo);
                    nxtTarBm = GetABookMarkFromNameSafelly(sTarBm);
                    iRet = iSeqNo;
                }
                else
                {
                    iRet = -1;
                }

            }
            else
            {
                iRet = -1;
            }
          return iRet;
        }

        public static string SrcBk2TarBkName(Word.Bookmark SrcBk)
        {
            // Keeps everything after the source prefix's length and puts the target prefix in
            // front. Example: "myBookMark_Src12" becomes "myBookMark_Tar12". A name shorter than
            // the prefix throws.
            string sTarBk = SrcBk.Name; //获取目标书签名称
            int iSrcLen = "myBookMark_Src".Length;
            int iBkTxtLen = sTarBk.Length;
            sTarBk = "myBookMark_Tar" + sTarBk.Substring(iSrcLen, iBkTxtLen - iSrcLen);
            return sTarBk;
        }
        public static string SrcBkName2TarBkName(string SrcBkName)
        {
            string TarBkName;//获取目标书签名称
            // The same conversion as SrcBk2TarBkName, working from a name string.
            int iSrcLen = "myBookMark_Src".Length;
            int iBkTxtLen = (SrcBkName.Length);

            TarBkName = "myBookMark_Tar" + SrcBkName.Substring(iSrcLen, iBkTxtLen - iSrcLen);
            return TarBkName;
        }


        public static void SearchNewline(ref Word.Range textRange, int searchType)
        {
            try
            {
                if (textRange == null || textRange.Text == null) { return; }

                // Any change stays inside the paragraph holding the range start. A searchType
                // other than −1 or 1 does nothing.
                Word.Range aParaRange = textRange.Paragraphs[1].Range.Duplicate;
                if (searchType == -1)
                {
                    int tempStart = textRange.Start;
                    if (tempStart > aParaRange.Start)
                    {
                        // Widens the start by one character and keeps it only when the new first
                        // character is a CR or a vertical tab. Example: range 50–60 with a
                        // vertical tab at 49 becomes 49–60.
                        textRange.Start--;
                        // If Word did not move the start by exactly one, the old start is restored
                        // and nothing changes.
                        if (textRange.Start != tempStart - 1 || textRange == null || textRange.Text == null)
                        {
                            textRange.Start = tempStart;
                            return;
                        }
                        string sBak = textRange.Text;
                        if (!sBak.StartsWith("\r")
                            && !sBak.StartsWith("\v")
                            && !sBak.StartsWith("\r\a")
                            && !sBak.StartsWith("\r\r")
                            && !sBak.StartsWith("\r\a\r\a")
                            )
                        {
                            textRange.Start = tempStart;
                        }
                    }
                }
                else if (searchType == 1)
                {
                    int tempEnd = textRange.End;
                    if (tempEnd < aParaRange.End)
                    {
                        // The mirror case: the end grows by one character when that character is a
                        // CR or a vertical tab.
                        textRange.End++;
                        if (textRange.End != tempEnd + 1 || textRange == null || textRange.Text == null)
                        {
                            textRange.End = tempEnd;
                            return;
                        }
                        string sBak = textRange.Text;
                        if (!sBak.EndsWith("\r")
                            && !sBak.EndsWith("\v")
                            && !sBak.EndsWith("\r\a")
                            && !sBak.EndsWith("\r\r")
                            && !sBak.EndsWith("\r\a\r\a")
                            )
                        {
                            textRange.End = tempEnd;
                        }
                    }
                }
            }
            catch
            {
                // Word errors are ignored, and the range may stay as far as it was widened.
                ;
            }
        }

        //搜索行头尾的空字符并扩充Range
        public static void SearchSpacese(ref Word.Range textRange, int searchType)
        {
            try
            {
                if (textRange == null || textRange.Text == null) { return; }
                Word.Range aParaRange = textRange.Paragraphs[1].Range.Duplicate;
                // Unlike SearchNewline, this keeps widening one character at a time while the new
                // character is a space, a no-break space or a full-width space. Example: two
                // spaces before position 50 move the start to 48.
                if (searchType == -1)
                {
                    int tempStart;
                    while (true)
                    {
                        tempStart = textRange.Start;
                        if (tempStart > aParaRange.Start)
                        {
                            textRange.Start--;
                            if (textRange.Start != tempStart - 1 || textRange == null || textRange.Text == null)
                            {
                                textRange.Start = tempStart;
                                return;
                            }
                            string sBak = textRange.Text;
                            if (sBak.StartsWith(" ") || sBak.StartsWith("\u00A0") || sBak.StartsWith("　"))
                            {
                                continue;
                            }

                            // The first character that is not blank is given back, so the range
                            // ends on the last blank.
                            textRange.Start = tempStart; //不是空字符退出时回复
                        }

                        break;
                    }
                }
                else if (searchType == 1)
                {
                    int tempEnd;
                    while (true)
                    {
                        tempEnd = textRange.End;
                        // The mirror case at the end, which stops at the paragraph's end.
                        if (tempEnd < aParaRange.End)
                        {
                            textRange.End++;
                            if (textRange.End != tempEnd + 1 || textRange == null || textRange.Text == null)
                            {
                                textRange.End = tempEnd;
                                return;
                            }
                            string sBak = textRange.Text;
                            if (sBak.EndsWith(" ") || sBak.EndsWith("\u00A0") || sBak.EndsWith("　"))
                            {
                                continue;
                            }
                            textRange.End = tempEnd; //不是空字符退出时回复 
                        }

                        break;
                    }
                }


            }
            catch
            {
                ;
            }
        }

        //处理临时占位符
        public static void ClearTempFlag(string sFlag)
        {
            // Sets Find on the current selection, so the text and the empty replacement stay set
            // on that Find afterwards.
            Globals.ThisAddIn.Application.Selection.Find.Text = sFlag;
            Globals.ThisAddIn.Application.Selection.Find.Replacement.Text = "";
            object oReplace = true;
            object oMissing = System.Reflection.Missing.Value;
            object replace = Word.WdReplace.wdReplaceAll;
            // The third argument sets MatchWholeWord to true, so only whole-word matches of sFlag
            // are removed. The eleventh asks for wdReplaceAll.
            Globals.ThisAddIn.Application.Selection.Find.Execute(ref oMissing,
                ref oMissing, ref oReplace, ref oMissing,
                ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref replace, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing);
        }

        /// <summary>
        /// 替换文档
        /// </summary>
        /// <param name="oDoc">文档</param>
        /// <param name="strOldText">原始文本</param>
        /// <param name="strNewText">要替换的新文本</param>
        /// <returns></returns>
        public bool Replace(Word.Document oDoc, string strOldText, string strNewText)
        {
            // Every oDoc.Content access is a new range over the main text, so the search and
            // replacement text are both passed straight to Execute. The result is true when at
            // least one match was found and replaced.
            oDoc.Content.Find.Text = strOldText;
            object strFindText, replaceStr, replaceType;
            object missing = Type.Missing;
            strFindText = strOldText;
            replaceStr = strNewText;
            replaceType = Word.WdReplace.wdReplaceAll;
            // Clears any formatting criteria left from an earlier search, so the search matches
            // text alone.
            oDoc.Content.Find.ClearFormatting();
            if (oDoc.Content.Find.Execute(ref strFindText, ref missing, ref missing, ref missing, ref missing,
               ref missing, ref missing, ref missing, ref missing, ref replaceStr, ref replaceType, ref missing, ref missing, ref missing, ref missing))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 查找文本
        /// </summary>
        /// <param name="find">Find对象</param>
        /// <param name="strFindText">要搜索的字符串</param>
        /// <param name="wrapFind">查找到文档末尾时的处理方式</param>
        /// <param name="forwardFind">是否向前查找</param>
        public bool ExecuteFind(Word.Find find, string strFindText, object wrapFind, object forwardFind)
        {
            object findText;
            object matchCase;
            object matchWholeWord;
            object matchWildcards;
            object matchSoundLike;
            object findWordAllForms;
            object forward;
            object wrap;
            object format;
            object replaceWith;
            object replaceOptions;
            object matchAllWordForms;
            object optionsReplaceType;
            object ignorePunct;
            object ignoreWhite;
            // Arguments passed as Missing keep the Find object's current settings. Only the text,
            // direction and wrap come from the caller.
            matchCase = System.Reflection.Missing.Value;
            matchWholeWord = System.Reflection.Missing.Value;
            matchWildcards = System.Reflection.Missing.Value;
            matchSoundLike = System.Reflection.Missing.Value;
            findWordAllForms = System.Reflection.Missing.Value;
            forward = forwardFind;
            wrap = wrapFind;
            format = System.Reflection.Missing.Value;
            replaceWith = System.Reflection.Missing.Value;
            replaceOptions = System.Reflection.Missing.Value;
            matchAllWordForms = System.Reflection.Missing.Value;
            optionsReplaceType = System.Reflection.Missing.Value;
            ignorePunct = System.Reflection.Missing.Value;
            ignoreWhite = System.Reflection.Missing.Value;
            // An empty search string reuses the text already set on the Find object.
            if (strFindText == "" || strFindText == string.Empty)
            {
                findText = find.Text;
            }
            else
            {
                findText = strFindText;
            }
            find.ClearFormatting();
            // On a match, Word moves the Find's parent range or selection onto the found text. The
            // looping callers below depend on this.
            bool bFind = find.Execute(ref findText, ref matchCase, ref matchWholeWord, ref matchWildcards, ref matchSoundLike,
            ref findWordAllForms, ref forward, ref wrap, ref format, ref replaceWith, ref replaceOptions, ref matchAllWordForms,
            ref optionsReplaceType, ref ignorePunct, ref ignoreWhite);
            if (bFind)
            {
                PubFunction.TestMsg("find: " + findText);
            }
            else
            {
                PubFunction.TestMsg("not find: " + findText);
            }
            return bFind;
        }

        public bool ExecuteFind(Word.Find find)
        {
            // Searches again for the Find's own text, with direction and wrap left as they are.
            return this.ExecuteFind(find, find.Text, System.Type.Missing, System.Type.Missing);
        }

        /// <summary>
        /// 在Select范围内查找字符串，如果能找到返回true，否则返回false
        /// </summary>
        /// <param name="Selection">要搜索的范围</param>
        /// <param name="strFindText">要搜索的字符串</param>
        /// <returns>如果能找到返回true，否则返回false</returns>
        public bool FindInSelection(Word.Selection Selection, string strFindText)
        {
            // On success the selection is moved onto the match.
            return this.ExecuteFind(Selection.Find, strFindText, System.Type.Missing, System.Type.Missing);
        }

        /// <summary>
        /// 在Selection选定的范围内查找字符串
        /// </summary>
        /// <param name="Selection">要查找的范围</param>
        /// <param name="findText">要查找的内容</param>
        public void FindInSelectionByLoop(Word.Selection Selection, string findText)
        {
            // Each successful search moves the selection onto the match, so the next search
            // resumes after it. The loop ends with the first search that finds nothing.
            Word.Find find = Selection.Find;
            find.Text = findText;
            find.Forward = true;
            this.ExecuteFind(find);
            while (find.Found)
            {
                this.ExecuteFind(find);
            }
        }

        /// <summary>
        /// 在ActiveDocument文档中查找字符串
        /// </summary>
        /// <param name="strFindText">要查找的字符串</param>
        public void FindInAllDocument(string strFindText)
        {
            int count = 0;
            object myStart = 0;
            // Builds a range from position 0 to the character count. wdFindStop makes the searches
            // end at that range's end instead of wrapping.
            object myEnd = Globals.ThisAddIn.ThisDocument.Characters.Count;
            Word.Range myRange = Globals.ThisAddIn.ThisDocument.Range(ref myStart, ref myEnd);
            Word.Find myFind = myRange.Find;
            myFind.ClearFormatting();
            myFind.Forward = true;
            myFind.Wrap = Word.WdFindWrap.wdFindStop;
            myFind.Text = strFindText;
            this.ExecuteFind(myFind);
            // Each successful search narrows myRange to the match, so the next one continues past
            // it.
            while (myFind.Found)
            {
                count++;
                this.ExecuteFind(myFind);
            }
        }

        public void ComeBackToMainDocument()
        {
            //to switch document
            if (Globals.ThisAddIn.ThisDocument.ActiveWindow.View.SplitSpecial != Word.WdSpecialPane.wdPaneNone)
            {
                int i = 2;

                Globals.ThisAddIn.ThisDocument.ActiveWindow.Panes[i].Close();
            }
            // Normal and outline view are switched to print layout before SeekView is set, since
            // that is the view where headers and footers appear in place.
            if (Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type == Word.WdViewType.wdNormalView
                || Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type == Word.WdViewType.wdOutlineView)
            {
                Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type = Word.WdViewType.wdPrintView;
            }
            Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.SeekView = Word.WdSeekView.wdSeekMainDocument;
        }

        public void ActiveCurrentHeaderOrFooter(Word.Bookmark bmTarget)
        {
            // The bookmark's story type decides the target: header stories open the current page's
            // header, footer stories open its footer, and any other story changes nothing.
            Word.WdStoryType stOfBm = bmTarget.Range.StoryType;
            PubFunction.TestMsg("storyTypeOfBm:" + stOfBm.ToString());
            switch (stOfBm)
            {
                case Word.WdStoryType.wdEvenPagesHeaderStory:
                case Word.WdStoryType.wdFirstPageHeaderStory:
                case Word.WdStoryType.wdPrimaryHeaderStory:
                    {
                        #region "转页眉"

                        //to switch document
                        if (Globals.ThisAddIn.ThisDocument.ActiveWindow.View.SplitSpecial != Word.WdSpecialPane.wdPaneNone)
                        {
                            int i = 2;

                            Globals.ThisAddIn.ThisDocument.ActiveWindow.Panes[i].Close();
                        }
                        if (Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type == Word.WdViewType.wdNormalView
                            || Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type == Word.WdViewType.wdOutlineView)
                        {
                            Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type = Word.WdViewType.wdPrintView;
                        }
                        // Uses the same pane and view steps as ComeBackToMainDocument, then moves
                        // into the header of the page holding the selection.
                        Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.SeekView = Word.WdSeekView.wdSeekCurrentPageHeader;
                    }
                    #endregion
                    break;
                case Word.WdStoryType.wdEvenPagesFooterStory:
                case Word.WdStoryType.wdFirstPageFooterStory:
                case Word.WdStoryType.wdPrimaryFooterStory:
                    {
                        #region "转页脚"
                        //to switch document
                        if (Globals.ThisAddIn.ThisDocument.ActiveWindow.View.SplitSpecial != Word.WdSpecialPane.wdPaneNone)
                        {
                            int i = 2;

                            Globals.ThisAddIn.ThisDocument.ActiveWindow.Panes[i].Close();
                        }
                        if (Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type == Word.WdViewType.wdNormalView
                            || Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type == Word.WdViewType.wdOutlineView)
                        {
                            Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.Type = Word.WdViewType.wdPrintView;
                        }
                        // Mirrors the header case for footers.
                        Globals.ThisAddIn.ThisDocument.ActiveWindow.ActivePane.View.SeekView = Word.WdSeekView.wdSeekCurrentPageFooter;

                    }
                    #endregion
                    break;
                default:
                    break;
            }
        }


        public bool SelectTarPart(Word.Bookmark bmTarget, string thisTar)
        {
            // The search starts at the bookmark's start, because the selection is collapsed there
            // first. Forward and wrap keep the Find's current settings.
            bmTarget.Select();
            Word.Selection WSelection = Globals.ThisAddIn.WSelection;
            object defalut = Word.WdCollapseDirection.wdCollapseStart;
            WSelection.Collapse(ref defalut);
            // Word's Find text is limited to 255 characters, so longer target text is searched by
            // its first 255 characters only.
            int iLimitLen = 255; //查找最大长度
            string sEP = thisTar;
            if (sEP.Length > iLimitLen)
            {
                thisTar = sEP.Substring(0, iLimitLen);
            }
            bool result = Instance.ExecuteFind(WSelection.Find, thisTar, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            if (sEP.Length > iLimitLen)
            {
                // After a shortened search, the whole bookmark is selected again, so the selection
                // covers the full target text and not only the part that was searched.
                bmTarget.Select();
            }
            return result;

        }
    }

 
}
