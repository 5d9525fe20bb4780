/*
 * Drives sentence-by-sentence translation of a Word document through one shared instance. It finds
 * the next source range to translate, narrows ranges past blanks and pictures with wildcard Find
 * on the live Word selection, and formats source and target text once a result is saved.
 * AutoTranslate seeds _CurrPosRange from the selection and calls OpenTrans once. It then loops on
 * NextSent, saving each non-empty result or else moving the position past the current source with
 * SetPosRangeWithSrcRange. GetSourceWithFooter collects sub- and superscripted words into two
 * static lists that keep their contents across calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;
using System.Windows.Forms;
using System.IO.Compression;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.VstoAddIn.Vsto;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class UserTrans
    {
        /// <summary>
        /// The constructor is private, so the single instance built in _Instance is the only one;
        /// all callers share its position and source ranges through Instance.
        /// </summary>
        private UserTrans()
        {
        }

        public static UserTrans Instance
        {
            get
            {
                return _Instance;
            }
        }

        private static UserTrans _Instance = new UserTrans();

        #region 相关属性

        /// <summary>
        /// Filled only by GetSourceWithFooter and never cleared here, so entries gathered from
        /// every scanned range stay in this static list.
        /// </summary>
        public static List<FooterInfo> WordsWithFooterInfoList = new List<FooterInfo>();
        /// <summary>
        /// Holds the raw text of each word GetSourceWithFooter has already looked at, including any
        /// trailing space Word keeps on a word. A word seen in an earlier call is skipped in every
        /// later call too.
        /// </summary>
        private static List<string> WordsBeChecked = new List<string>();
        /// <summary>
        /// AutoTranslate calls renewPbValue on this without a null check, so it must be assigned
        /// before AutoTranslate runs.
        /// </summary>
        public static FrmProgressBar fpb = null;
        /// <summary>
        /// 当前位置Range
        /// </summary>
        private Microsoft.Office.Interop.Word.Range _CurrPosRange;

        /// <summary>
        /// 当前翻译Range
        /// </summary>
        private Microsoft.Office.Interop.Word.Range _CurrSrcRange;

        /// <summary>
        /// 原文是否包含图片
        /// </summary>
        private bool isSourceContainPicture;

        /// <summary>
        /// 当前位置Range
        /// </summary>
        public Microsoft.Office.Interop.Word.Range CurrPosRange
        {
            get { return _CurrPosRange; }
            set { _CurrPosRange = value; }
        }

        /// <summary>
        /// 当前翻译Range文本
        /// </summary>
        public string CurrSrcRangeText
        {
            // Returns the current source text trimmed, with each vertical tab (Word's manual line
            // break) turned into " \n"; for example "Hello\vWorld " becomes "Hello \nWorld".
            // Returns an empty string when there is no range, its text is empty, or the COM call
            // throws.
            get
            {
                string srcText = String.Empty;
                try
                {
                    if (_CurrSrcRange != null)
                    {
                        if (!String.IsNullOrEmpty(_CurrSrcRange.Text))
                        {
                            srcText = _CurrSrcRange.Text.Trim().Replace("\v", " \n");
                        }
                    }
                }
                catch { }

                return srcText;
            }
        }

        #endregion

        #region 相关方法

        /// <summary>
        /// 进行切分过程中，获取指定位置的指定翻译Range
        /// </summary>
        /// <param name="aPosRange">位置Range</param>
        /// <param name="aTransRange">翻译Range</param>
        /// <returns>指定的翻译Range</returns>
        public Microsoft.Office.Interop.Word.Range SplitAndGetASrcRange(Microsoft.Office.Interop.Word.Range aPosRange, Microsoft.Office.Interop.Word.Range aTransRange, bool skipAlreadyTranslation, bool isNew)
        {
            // Any exception is swallowed, and the method then returns whatever srcRange held,
            // usually null. The early return on a missing range leaves before the exit trace is
            // written.
            PubFunction.TestEnterMethod("SplitAndGetASrcRange");
            Microsoft.Office.Interop.Word.Range srcRange = null;
            try
            {
                // A missing range and a range whose Text is null are treated alike: a fresh one is
                // fetched from the position range.
                if (aTransRange == null || aTransRange.Text == null)
                {
                    aTransRange = WordOptFunc.GetATransRange(aPosRange, skipAlreadyTranslation, isNew);
                    if (aTransRange == null)
                    {
                        return srcRange;
                    }
                }

                // With more than one bookmark inside, and already-translated text not being
                // skipped, the whole range is returned unsplit as a copy, so the caller's range is
                // not moved.
                if (!skipAlreadyTranslation && aTransRange != null && aTransRange.Bookmarks.Count > 1)//直接子集存在bookmark，可能出现重叠，所以不拆分
                {
                    srcRange = aTransRange.Duplicate;
                }
                else
                {
                    // Otherwise the range is cleaned and its text split into sentence positions.
                    // CalcAndGetASentRange uses these positions, with the position range, to pick
                    // the one sentence to return.
                    aTransRange = WordOptFunc.GetClearRange(aTransRange);
                    StringList sl = Translate.Instance.WrapSentencePos(aTransRange.Text);
                    srcRange = WordOptFunc.CalcAndGetASentRange(aPosRange, aTransRange, sl);
                }
            }
            catch
            {
            }
            PubFunction.TestExitMethod("SplitAndGetASrcRange");
            return srcRange;
        }

        /// <summary>
        /// 打开翻译
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="aTransInfo"></param>
        /// <param name="aDocConfig"></param>
        /// <returns></returns>
        public bool OpenTranslate(ref string srcText, ref TTransInfo aTransInfo, DocumentConfig aDocConfig)
        {
            // Forwards to the four-argument overload with no translation callback.
            return OpenTranslate(ref srcText, ref aTransInfo, aDocConfig, null);
        }

        /// <summary>
        /// 翻译
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="aTransInfo"></param>
        /// <param name="aDocConfig"></param>
        /// <returns></returns>
        public bool OpenTrans(ref string srcText, ref TTransInfo aTransInfo, DocumentConfig aDocConfig)
        {
            // Same as OpenTranslate, but passes a callback that gets the translation of each
            // source text from Translate.Instance.GetTransLateEx using this document's settings.
            return this.OpenTranslate(ref srcText, ref aTransInfo, aDocConfig, (src) =>
            {
                return Translate.Instance.GetTransLateEx(src, aDocConfig);
            });
        }

        /// <summary>
        /// 获取原文排除批注、图片、换行、换页符后的Range
        /// </summary>
        /// <param name="range">原文Range</param>
        /// <returns>Range</returns>
        public Microsoft.Office.Interop.Word.Range GetRangeExcludeInlineShapeOnHeadAndTail(Microsoft.Office.Interop.Word.Range range, Microsoft.Office.Interop.Word.Selection selection)
        {
            // newRange is the same object as range, not a copy, so when the Find succeeds SetRange
            // also moves the caller's range. The selection is moved to range.Start as a side
            // effect.
            Microsoft.Office.Interop.Word.Range newRange = range;
            string srcText = !string.IsNullOrEmpty(range.Text) ? range.Text.Trim() : "";
            // Counts the leading blanks that Trim removes; for "  /abc" the offset is 2. The match
            // callback below needs this to index the untrimmed character list.
            int offset = !string.IsNullOrEmpty(range.Text) ? range.Text.Length - range.Text.TrimStart().Length : 0;

            string newSrcText = string.Empty;
            ShapePicture shPicture = new ShapePicture();
            Microsoft.Office.Interop.Word.Range tmpRange = range.Duplicate;
            // The slash rewrite runs only when the trimmed text starts or ends with "/", because a
            // "/" in Range.Text may stand for a picture.
            if (srcText.StartsWith("/") || srcText.EndsWith("/"))
            {
                // The match index, shifted by the leading blanks that Trim removed, indexes this
                // list, which assumes each character of the text corresponds to one entry of rngList.
                List<Microsoft.Office.Interop.Word.Range> rngList = WordHelper.ConvertCharacters(tmpRange.Characters);
                // The pattern is verbatim, so besides "/" it matches the literal backslash
                // sequences \r\n, \r and \n, not real line breaks. A "/" whose character is a
                // picture becomes "^g", Word's Find code for a graphic. A literal backslash
                // sequence is dropped, and any other slash is kept as is.
                srcText = Regex.Replace(srcText, @"/|(\\r\\n)|\\r|\\n", delegate(Match m)
                {
                    PubFunction.TestMsg(string.Format("【{0}】：{1} - {2}", m.Value, m.Index, m.Length));
                    Microsoft.Office.Interop.Word.Range rng = rngList[m.Index + offset];
                    if (shPicture.IsPicture(rng))
                    {
                        return "^g";
                    }
                    if (m.Value == "\\r\\n" || m.Value == "\\r" || m.Value == "\\n")
                    {
                        return "";
                    }
                    return m.Value;
                }, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            }

            Match m1 = null;
            try
            {
                // Strips leading and trailing runs of "^g", character 1, literal backslash
                // line-break codes, literal "\v" and whitespace. Group 3 is the lazy middle, so
                // "^g Hello ^g" yields "Hello". The Multiline option lets "$" also match before a
                // line feed.
                Regex r = new Regex(@"^(\^g|\u0001|(\\r\\n|\\r|\\n)|\\v|\s)*(.*?)(\^g|\u0001|(\\r\\n|\\r|\\n)|\\v|\s)*$", RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                m1 = r.Match(srcText);
                if (m1.Success)
                {
                    newSrcText = m1.Groups[3].Value;
                    // Character 1 left inside the text is turned into "^g" so that the wildcard
                    // Find can match it.
                    if(newSrcText.Contains("\x0001"))
                    {
                        newSrcText = newSrcText.Replace("\x0001", "^g");
                    }
                }
            }
            catch (ArgumentException ex)
            {
                // 语法错误
            }

            // Collapsing the selection to the range start makes the Find search forward from the
            // first character of the range.
            selection.Start = range.Start;
            selection.End = range.Start;
            // Despite its name, this holds WdFindWrap.wdFindStop, and it is passed to ExecuteFind
            // in that position.
            object matchCase = WdFindWrap.wdFindStop;
            object matchWildcards = true;

            bool flag = WordHelper.ExecuteFind(selection.Find, newSrcText, matchCase, matchWildcards);
            // When the text is not found, or newSrcText stayed empty after a regex error, the
            // range is returned unchanged.
            if (flag) newRange.SetRange(selection.Start, selection.End);
            return newRange;
        }

        /// <summary>
        /// 获取原文，并进行清理收尾空格，包含com对象
        /// </summary>
        /// <param name="srcRange">原文Range</param>
        /// <returns>Range</returns>
        public Microsoft.Office.Interop.Word.Range GetCleanRangeTrimBlanksAndInlineShapes(Microsoft.Office.Interop.Word.Range srcRange)
        {
            // Works on a Duplicate, so the caller's srcRange keeps its bounds. If the Find fails,
            // the untrimmed copy is returned.
            PubFunction.TestEnterMethod("GetCleanRangeTrimBlanksAndPics");
            Microsoft.Office.Interop.Word.Range cleanRange = srcRange.Duplicate;
            PubFunction.TestMsg(string.Format("Original Range start:{0},end:{1},text:{2}", cleanRange.Start, cleanRange.End, cleanRange.Text));

            string text = "";
            // Returns the range trimmed of blanks and inline shapes, and passes back its text
            // through text. When shapes remain inside, the text is rebuilt with "^g" placeholders
            // so that the wildcard Find can match them.
            Microsoft.Office.Interop.Word.Range tmpRange = InlineShapeOperation.Instance.TrimBlanksAndInlineShapes(srcRange, out text);
            if (InlineShapeOperation.Instance.ContainInlineShape(tmpRange))//防止删除tmpRange.Text为null时，出错
            {
                text = InlineShapeOperation.Instance.ReplaceWithInlineShape(tmpRange, "^g");
            }

            // The search moves the user's Word selection to the start of the range and then onto
            // the match.
            Microsoft.Office.Interop.Word.Selection selection = Globals.ThisAddIn.WSelection;
            selection.Start = cleanRange.Start;
            selection.End = cleanRange.Start;
            object matchCase = WdFindWrap.wdFindStop;
            object matchWildcards = true;
            bool flag = WordOptFunc.Instance.ExecuteFind(selection.Find, text, matchCase, matchWildcards);
            if (flag)
            {
                // The selection is read again after the Find, and the clean range takes the match
                // bounds from it.
                selection = Globals.ThisAddIn.WSelection;
                cleanRange.Start = selection.Start;
                cleanRange.End = selection.End;
            }

            PubFunction.TestMsg(string.Format("Clean Range start:{0},end:{1},text:{2}", cleanRange.Start, cleanRange.End, cleanRange.Text));
            PubFunction.TestExitMethod("GetCleanRangeTrimBlanksAndPics");
            return cleanRange;
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="lanID"></param>
        /// <param name="aFont"></param>
        private void SetFont(int lanID, Microsoft.Office.Interop.Word.Font aFont)
        {
            // Maps a language ID to a font name. Any unlisted ID, including 0, falls back to Times
            // New Roman, the same font chosen for 1033, 3082 and 1049.
            switch (lanID)
            {
                case 1033:
                    {
                        aFont.Name = "Times New Roman";                        
                        break;
                    }
                case 2052:
                    {
                        aFont.Name = "宋体";                        
                        break;
                    }
                case 1041:
                    {
                        aFont.Name = "MS Mincho";                      
                        break;
                    }
                case 3082:
                    {
                        aFont.Name = "Times New Roman";                        
                        break;
                    }
                case 1042:
                    {
                        aFont.Name = "Batang";                        
                        break;
                    }
                case 1028:
                    {
                        aFont.Name = "宋体";                        
                        break;
                    }
                case 1049:
                    {
                        aFont.Name = "Times New Roman";
                        break;
                    }
                default:
                    {
                        aFont.Name = "Times New Roman";
                        break;
                    }
            }
        }

        /// <summary>
        /// Has the same signature as saveTransFun, so that method can be invoked through this
        /// delegate.
        /// </summary>
        private delegate void saveTransdelegate(TTransInfo aTransInfo, bool bIsAutoTrans, 
            Microsoft.Office.Interop.Word.Range srcRange, 
            Microsoft.Office.Interop.Word.Range tarRange,
            Microsoft.Office.Interop.Word.Range tmpRange,
            bool delOldTarBkName,
            DocumentConfig _DocConfig, 
            bool isHeadOrFooter,
            bool bModify,//是否是修改
            string tmaType
            );

        /// <summary>
        /// 保存翻译结果
        /// </summary>
        /// <param name="aTransInfo">翻译结果</param>
        /// 2016-08-26:delOldTarBkName
        ///   修复：双引号批注出错,修复bugs=5724:“”双引号类型的批注是成对的，在前面的文字也应包含进去
        ///         否者在覆盖翻译的时候这个符号就没有被置为灰色
        private void saveTransFun(TTransInfo aTransInfo, bool bIsAutoTrans,
            Microsoft.Office.Interop.Word.Range srcRange,
            Microsoft.Office.Interop.Word.Range tarRange,
            Microsoft.Office.Interop.Word.Range tmpRange,
            bool delOldTarBkName,
            DocumentConfig _DocConfig,
            bool isHeadOrFooter,
            bool bModify,//是否是修改
            string tmaType
            )
        {
            // Colours the target range and hides and shades the source range. Hidden = -1 is
            // Word's true and 0 its false. In headers and footers (isHeadOrFooter) the source is
            // only shaded, never hidden. Any exception is logged, and formatting already applied
            // stays.
            PubFunction.TestEnterMethod("saveTransFun");

            try
            {
                bool isQuestionSrc = false;
                // A pending question source is consumed once: it is compared with this source and
                // then cleared at 355, whether or not it matched.
                if (FrmPicWords.Instance.questionSrc.Length > 0)
                {
                    string currentSrc = srcRange.Text.Trim();
                    if (srcRange.End > srcRange.Paragraphs[1].Range.End)
                    {
                        Microsoft.Office.Interop.Word.Range srcTempRange = srcRange.Duplicate;
                        srcTempRange.End = srcRange.Paragraphs[srcRange.Paragraphs.Count].Range.End;
                        string text = srcTempRange.Text.Trim(); ;
                    }

                    //译文以绿色显示
                    if (srcRange.Text.Trim().Equals(FrmPicWords.Instance.questionSrc.Trim()))
                    {
                        isQuestionSrc = true;
                    }

                    FrmPicWords.Instance.questionSrc = "";
                }

                TransTool transTool;
                // Auto translation and manual panel translation pass different tools to
                // GetTransColor2, which chooses the target colour from the tool, the result type,
                // the modify flag and tmaType.
                if (bIsAutoTrans)
                    transTool = TransTool.wtLocCAT;
                else
                    transTool = TransTool.wtTranslPanel;

                WdColor tarColor = Translate.Instance.GetTransColor2(_DocConfig, transTool, aTransInfo, bModify, tmaType);
                // A source that matched the question text overrides the computed colour with sea
                // green.
                if (isQuestionSrc)
                    tarColor = WdColor.wdColorSeaGreen;
                tarRange.Font.Color = tarColor;

                if (tmpRange.Text != null)
                {
                    // When delOldTarBkName is set and the helper range ends with a space, the
                    // range is narrowed to that last character and its text emptied, which deletes
                    // exactly one trailing space.
                    if (delOldTarBkName && tmpRange.Text.EndsWith(" "))
                    {
                        tmpRange.Start = tmpRange.End - 1;
                        tmpRange.Text = "";
                    }
                }
                // Source within one paragraph: the whole range is hidden and shaded gray.
                if (srcRange.End <= srcRange.Paragraphs[1].Range.End)//只有一段
                {
                    if (!isHeadOrFooter)
                    {
                        srcRange.Font.Hidden = -1;
                    }
                    srcRange.Shading.BackgroundPatternColor = WdColor.wdColorGray10;//灰色
                }
                else
                {
                    int i;
                    // Multi-paragraph source: every paragraph but the last is hidden and shaded.
                    // After the loop, i equals Paragraphs.Count and indexes the last paragraph.
                    for (i = 1; i < srcRange.Paragraphs.Count; i++)
                    {
                        if (!isHeadOrFooter)
                        {
                            srcRange.Paragraphs[i].Range.Font.Hidden = -1;
                        }
                        srcRange.Paragraphs[i].Range.Shading.BackgroundPatternColor = WdColor.wdColorGray10;//灰色
                    }

                    if (!isHeadOrFooter)
                    {
                        // The whole last paragraph is first reset to visible and unshaded, and so
                        // is the target.
                        srcRange.Paragraphs[i].Range.Font.Hidden = 0;//源文可见
                    }
                    srcRange.Paragraphs[i].Range.Shading.BackgroundPatternColor = WdColor.wdColorAutomatic;//白色

                    if (!isHeadOrFooter)
                    {
                        tarRange.Font.Hidden = 0;//译文可见
                    }
                    tarRange.Shading.BackgroundPatternColor = WdColor.wdColorAutomatic;

                    // Next, only the span from the last paragraph's start to the source end is
                    // hidden and shaded. Text after the source in that paragraph stays visible.
                    // srcRange itself is narrowed here, so the font size below is read from this
                    // last part.
                    srcRange.Start = srcRange.Paragraphs[i].Range.Start;
                    if (!isHeadOrFooter)
                    {
                        srcRange.Font.Hidden = -1;//源文不可见
                    }
                    srcRange.Shading.BackgroundPatternColor = WdColor.wdColorGray10;
                }

                // The colour is applied again and the target is forced visible, so the target
                // stays shown even if it lies inside a paragraph range hidden above.
                tarRange.Font.Color = tarColor;
                tarRange.Font.Size = srcRange.Font.Size;
                tarRange.Font.Hidden = 0;
                
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
            PubFunction.TestExitMethod("saveTransFun");
        }

        /// <summary>
        /// 设置位置Range位置为翻译Range之后
        /// </summary>
        /// <param name="aDocConfig">文档设置</param>
        public void SetPosRangeWithSrcRange(DocumentConfig aDocConfig)
        {
            // In paragraph mode the position starts right at the source end. In other modes it
            // starts one character past it: a source ending at 120 gives 121. With no source, the
            // position advances by one. Exceptions are swallowed and leave the position unchanged.
            try
            {
                if (aDocConfig != null && aDocConfig.TransMode == WdUnits.wdParagraph)
                {
                    _CurrPosRange.Start = _CurrSrcRange.End;
                }
                else if (_CurrSrcRange != null)
                {
                    _CurrPosRange.Start = _CurrSrcRange.End + 1;
                }
                else
                {
                    _CurrPosRange.Start = _CurrPosRange.Start + 1;
                }
                
            }
            catch { }
        }

        /// <summary>
        /// GoTo Xml文本块
        /// </summary>
        /// <param name="rng">XML Range</param>
        /// <param name="aDocConfig">文档配置</param>
        /// <returns>XML文本块Range</returns>
        public Microsoft.Office.Interop.Word.Range GoToXmlTextPart(Microsoft.Office.Interop.Word.Range rng, DocumentConfig aDocConfig)
        {
            // Returns the copy unchanged unless it contains XML nodes and is exactly one sentence
            // (sentence mode) or one paragraph (paragraph mode) whose single node is an element.
            // In that case the element's own range is returned. Other translation modes always get
            // the copy.
            Microsoft.Office.Interop.Word.Range editrange = rng.Duplicate;
            Microsoft.Office.Interop.Word.Range newrange = editrange;

            try
            {
                if (editrange.XMLNodes.Count > 0)
                {
                    if (aDocConfig.TransMode == WdUnits.wdSentence)
                    {
                        if (editrange.Sentences.Count == 1 && editrange.Sentences[1].XMLNodes.Count == 1 && editrange.Sentences[1].XMLNodes[1].NodeType == WdXMLNodeType.wdXMLNodeElement)
                        {
                            newrange = editrange.Sentences[1].XMLNodes[1].Range;
                        }
                    }
                    else if (aDocConfig.TransMode == WdUnits.wdParagraph)
                    {
                        if (editrange.Paragraphs.Count == 1 && editrange.Paragraphs[1].Range.XMLNodes.Count == 1 && editrange.Paragraphs[1].Range.XMLNodes[1].NodeType == WdXMLNodeType.wdXMLNodeElement)
                        {
                            newrange = editrange.Paragraphs[1].Range.XMLNodes[1].Range;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }

            return newrange;
        }

        /// <summary>
        /// 下一个翻译
        /// </summary>
        /// <param name="srcText">原文</param>
        /// <param name="aTransInfo">翻译信息</param>
        /// <param name="aDocConfig">文档设置</param>
        /// <param name="UnInstallBool">是否卸载</param>
        /// <param name="isNeedAsyn">是否需要异步</param>
        /// <returns>是否翻译下一个原文</returns>
        public bool NextSentTranslate(ref string srcText, ref TTransInfo aTransInfo, DocumentConfig aDocConfig, bool UnInstallBool, out bool isNeedAsyn)
        {
            // Forwards with no translation callback.
            return NextSentTranslate(ref srcText, ref aTransInfo, aDocConfig, UnInstallBool, out isNeedAsyn, null);
        }

        /// <summary>
        /// 下一个翻译
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="aTransInfo"></param>
        /// <param name="aDocConfig"></param>
        /// <param name="UnInstallBool"></param>
        /// <returns></returns>
        public bool NextSent(ref string srcText, ref TTransInfo aTransInfo, DocumentConfig aDocConfig, bool UnInstallBool)
        {
            // The async flag reported by NextSentTranslate is discarded here. The callback gets
            // each translation from GetTransLateEx, as in OpenTrans.
            bool isNeedAsyn = false;
            return this.NextSentTranslate(ref srcText, ref aTransInfo, aDocConfig, UnInstallBool, out isNeedAsyn, (src) =>
                {
                    return Translate.Instance.GetTransLateEx(src, aDocConfig);
                });
        }

        /// <summary>
        /// 自动翻译
        /// </summary>
        public void AutoTranslate()
        {
            CorporaVisitor visitor = new CorporaVisitor();

            Microsoft.Office.Interop.Word.Range newRange = null;
            try
            {
                // Starts from the current selection. If that cannot be read, it moves to the start
                // of the story and uses that selection instead.
                newRange = ((Microsoft.Office.Interop.Word._Application)Globals.ThisAddIn.Application).Selection.Range.Duplicate;
            }
            catch
            {
                object oUnits = WdUnits.wdStory;//开始 Word 按 Ctrl + Home 
                object oMOV = WdMovementType.wdMove;
                Globals.ThisAddIn.WSelection.HomeKey(ref oUnits, ref oMOV);
                newRange = ((Microsoft.Office.Interop.Word._Application)Globals.ThisAddIn.Application).Selection.Range.Duplicate;
            }

            DocumentConfig aDoc = Globals.ThisAddIn.GetWorkConfig();
            // Returning here comes before any document setting is changed, so nothing needs
            // restoring.
            if (aDoc == null)
            {
                return;
            }

            // Revision tracking and IsUseFlatWindow are switched off for the run. The finally
            // block puts both back even when the loop throws.
            bool trackRevisions = ((Microsoft.Office.Interop.Word._Document)Globals.ThisAddIn.ThisDocument).TrackRevisions;
            ((Microsoft.Office.Interop.Word._Document)Globals.ThisAddIn.ThisDocument).TrackRevisions = false;
            int IsUseFlatWindow = aDoc.IsUseFlatWindow;
            try
            {
                aDoc.IsUseFlatWindow = 0;
                string srcText = "";
                TTransInfo aTransInfo = new TTransInfo(true);

                // OpenTrans searches from this position and fills srcText and aTransInfo with the
                // first source. The do-while processes that result before NextSent fetches the
                // next one.
                _CurrPosRange = newRange;
                OpenTrans(ref srcText, ref aTransInfo, aDoc);
                do
                {
                    // The stop flag is read at the start of each pass, so a stop request ends the
                    // loop before the next save.
                    if (aDoc.IsStopAutoTrans == 1)
                    {
                        break;
                    }
                    fpb.renewPbValue(1);
                    // For this user type, results marked tuNA, tuSkip or tuMTUntranslated are
                    // blanked, so they take the no-text path and are left untranslated.
                    if (aDoc.UserType.ToLower() == "pr")//Proz Plug-In
                    {
                        if (aTransInfo.TarType == TUseTranslate.tuNA ||
                           aTransInfo.TarType == TUseTranslate.tuSkip ||
                           aTransInfo.TarType == TUseTranslate.tuMTUntranslated
                           )
                            aTransInfo.TarText = "";
                    }
                    if (aTransInfo.TarText != "")
                    {
                        aDoc.IsUseSubpscript = false;
                        SaveTrans(aTransInfo, true, aDoc, false, aTransInfo.tmtype);
                        // The undo history is cleared after every save, so translations inserted
                        // by this run cannot be undone step by step.
                        aDoc.WordDocument.UndoClear();
                    }
                    else
                    {
                        // With no target text, the position is moved past the current source so
                        // the next search starts beyond it.
                        SetPosRangeWithSrcRange(aDoc);
                    }
                } while (this.NextSent(ref srcText, ref aTransInfo, aDoc, false));

                fpb.renewPbValue(100);

                Msg.ShowMsgBoxBySys("系统提示", "自动翻译结束！", MsgType.WT, true);
            }
            catch
            {
            }
            finally
            {
                aDoc.IsUseFlatWindow = IsUseFlatWindow;
                // The stop flag is always left set when a run ends, whether it finished, was
                // stopped or threw.
                aDoc.IsStopAutoTrans = 1;
                ((Microsoft.Office.Interop.Word._Document)Globals.ThisAddIn.ThisDocument).TrackRevisions = trackRevisions;
            }

        }

        /// <summary>
        /// 收集原文中带上下标的单词信息
        /// </summary>
        /// <param name="range">原文Range</param>
        public static void GetSourceWithFooter(Microsoft.Office.Interop.Word.Range range)
        {
            // For each word not seen before, every character is checked. A character in subscript
            // or superscript adds an entry with the lowercased, trimmed word, the zero-based
            // character index, and Offset -1 for subscript or 2 for superscript. For "H2O" with a
            // subscript 2, that gives Index 1 and Offset -1. A character flagged both ways counts
            // as subscript. A fresh FooterInfo follows each hit, so the list never holds the same
            // object twice. An exception ends the scan and keeps what was already gathered.
            FooterInfo footerInfo = new FooterInfo();
            try
            {
                for (int wordIndex = 1; wordIndex <= range.Words.Count; wordIndex++)
                {
                    Microsoft.Office.Interop.Word.Range word = range.Words[wordIndex];
                    string wordText = word.Text;
                    if (WordsBeChecked.Contains(wordText))
                    {
                        continue;
                    }
                    WordsBeChecked.Add(wordText);

                    for (int charIndex = 1; charIndex <= word.Characters.Count; charIndex++)
                    {
                        Microsoft.Office.Interop.Word.Font charFont = word.Characters[charIndex].Font;
                        bool isSubscript = charFont.Subscript != 0;
                        if (isSubscript || charFont.Superscript != 0)
                        {
                            footerInfo.WordText = wordText.ToLower().Trim();
                            footerInfo.Index = charIndex - 1;
                            footerInfo.Offset = isSubscript ? -1 : 2;
                            if (!WordsWithFooterInfoList.Contains(footerInfo))
                            {
                                WordsWithFooterInfoList.Add(footerInfo);
                            }
                            footerInfo = new FooterInfo();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
