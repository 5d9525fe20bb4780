/*
 * Finds the sentence to translate and writes its translation back into the Word document.
 * OpenTranslate and NextSentTranslate both start from _CurrPosRange, split out a source range and
 * pass it to TakeSrcRange. TakeSrcRange sets _CurrSrcRange and fills the text and translation
 * info, reusing an existing bookmark pair when there is one. SaveTrans then writes the translation
 * at _CurrSrcRange and moves _CurrPosRange to just after it, so the next NextSentTranslate call
 * continues from there. For this reason SaveTrans must follow a successful open. It returns
 * without doing anything while _CurrSrcRange is null.
 */
using System;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 取原文与写入译文：当前位置（CurrPosRange）处的原文成为当前翻译Range，译文写在原文之后，
    /// 原文、译文分别放入书签myBookMark_Src{n}、myBookMark_Tar{n}
    /// </summary>
    public partial class UserTrans
    {
        /// <summary>
        /// 打开翻译：取当前位置所在的原文；已翻译过的取出原有译文，否则由translator翻译（为null时不翻译）
        /// </summary>
        public bool OpenTranslate(ref string srcText, ref TTransInfo aTransInfo, DocumentConfig aDocConfig, Func<string, TTransInfo> translator)
        {
            PubFunction.TestEnterMethod("OpenTranslate");
            // Cleared first, so a failed open leaves no stale range behind, and a later SaveTrans
            // returns without writing.
            _CurrSrcRange = null;
            srcText = "";
            if (_CurrPosRange == null)
            {
                return false;
            }
            // Works on a Duplicate, so splitting does not move the stored current position.
            Range srcRange = SplitAndGetASrcRange(_CurrPosRange.Duplicate, null, false, true);
            bool bOpen = TakeSrcRange(srcRange, ref srcText, ref aTransInfo, aDocConfig, translator);
            PubFunction.TestExitMethod("OpenTranslate");
            return bOpen;
        }

        /// <summary>
        /// 下一个翻译：从当前位置起跳过已翻译的内容取下一句原文并选中；
        /// UnInstallBool时选中期间卸载选择改变事件；未给translator时isNeedAsyn表示由调用者异步翻译
        /// </summary>
        public bool NextSentTranslate(ref string srcText, ref TTransInfo aTransInfo, DocumentConfig aDocConfig, bool UnInstallBool, out bool isNeedAsyn, Func<string, TTransInfo> translator)
        {
            PubFunction.TestEnterMethod("NextSentTranslate");
            isNeedAsyn = false;
            srcText = "";
            if (_CurrPosRange == null)
            {
                return false;
            }
            Range srcRange = SplitAndGetASrcRange(_CurrPosRange.Duplicate, null, true, false);
            bool bNext = TakeSrcRange(srcRange, ref srcText, ref aTransInfo, aDocConfig, translator);
            if (bNext)
            {
                // True only when no translator was supplied and the sentence has no saved
                // translation. A sentence found through its bookmark pair comes back with Transed
                // set, so it never needs the asynchronous path.
                isNeedAsyn = translator == null && !aTransInfo.Transed;
                if (UnInstallBool)
                {
                    // The add-in's own Select would otherwise fire
                    // Application_WindowSelectionChange. The finally block reattaches the handler
                    // even if Select throws.
                    Globals.ThisAddIn.UnInstallSelectionChangeEvent();
                }
                try
                {
                    _CurrSrcRange.Select();
                }
                finally
                {
                    if (UnInstallBool)
                    {
                        Globals.ThisAddIn.InstallSelectionChangeEvent();
                    }
                }
            }
            PubFunction.TestExitMethod("NextSentTranslate");
            return bNext;
        }

        /// <summary>
        /// 以srcRange为当前翻译Range，取出原文和（已有或新查得的）译文
        /// </summary>
        private bool TakeSrcRange(Range srcRange, ref string srcText, ref TTransInfo aTransInfo, DocumentConfig aDocConfig, Func<string, TTransInfo> translator)
        {
            if (srcRange == null || srcRange.Text == null)
            {
                return false;
            }
            Bookmark srcBk, tarBk;
            // A result of 0 means the range lies in a saved source and target bookmark pair. In
            // that case the existing translation is returned as corpus text and translator is not
            // called.
            if (WordOptFunc.GetTransBookMarkFromARange(srcRange, out srcBk, out tarBk) == 0)
            {
                _CurrSrcRange = srcBk.Range.Duplicate;
                // Saved sources are hidden text, so hidden text must be included for
                // CurrSrcRangeText to return them.
                _CurrSrcRange.TextRetrievalMode.IncludeHiddenText = true;
                srcText = CurrSrcRangeText;
                aTransInfo.TarText = tarBk.Range.Text == null ? "" : tarBk.Range.Text.Trim();
                aTransInfo.TarType = TUseTranslate.Corpus;
                aTransInfo.Transed = true;
            }
            else
            {
                _CurrSrcRange = GoToXmlTextPart(WordHelper.TrimBlanks(srcRange), aDocConfig);
                srcText = CurrSrcRangeText;
                // The translator is skipped for empty text. aTransInfo then keeps whatever the
                // caller passed in.
                if (translator != null && srcText.Length > 0)
                {
                    aTransInfo = translator(srcText);
                }
            }
            // When the range contains XML nodes, srcText is replaced by the tag text built from
            // the range's XML. The raw XML is kept in SrcXmlText.
            if (_CurrSrcRange.XMLNodes.Count > 0)
            {
                aTransInfo.IsXmlText = true;
                aTransInfo.SrcXmlText = WordXmlManager.GetAnyRangeXmlText(_CurrSrcRange);
                XmlRichTextBoxManager xml = new XmlRichTextBoxManager();
                xml.SetXmlText(aTransInfo.SrcXmlText);
                srcText = xml.XmlTagText;
            }
            // An empty or whitespace-trimmed-to-empty sentence returns false, so callers do not
            // select or translate it.
            return srcText.Length > 0;
        }

        /// <summary>
        /// 保存译文：新译文写在当前原文之后并加书签对，已翻译的替换原译文；
        /// 原文隐藏加灰（页眉页脚只加灰），译文按语言设字体、按规则着色，上下标按文档配置恢复；
        /// 之后当前位置移到译文之后
        /// </summary>
        public void SaveTrans(TTransInfo aTransInfo, bool bIsAutoTrans, DocumentConfig aDocConfig, bool bModify, string tmType)
        {
            PubFunction.TestEnterMethod("SaveTrans");
            if (_CurrSrcRange == null || _CurrSrcRange.Text == null)
            {
                return;
            }
            Document doc = _CurrSrcRange.Document;
            // Trims the text, then turns newlines into Word's manual line break, so the
            // translation stays in one paragraph. " \n" is replaced first so the space before a
            // newline is dropped: "one \ntwo\nthree" becomes "one\vtwo\vthree".
            string tarText = aTransInfo.TarText.Trim().Replace(" \n", "\v").Replace("\n", "\v");
            Range srcRange = _CurrSrcRange.Duplicate;
            Range tarRange;
            string tarBkName;
            bool delOldTarBkName = false;
            Bookmark srcBk, tarBk;
            // For a sentence translated before, the old target bookmark's name and range are
            // reused. The text assignment below then replaces the old translation.
            if (WordOptFunc.GetTransBookMarkFromARange(srcRange, out srcBk, out tarBk) == 0)
            {
                srcRange = srcBk.Range.Duplicate;
                tarBkName = tarBk.Name;
                tarRange = tarBk.Range.Duplicate;
                delOldTarBkName = true;
            }
            else
            {
                // The source and target bookmarks share one number one above the current maximum.
                // For example, with a maximum of 7 they become myBookMark_Src8 and
                // myBookMark_Tar8.
                int id = WordOptFunc.GetMaxBookMarkId() + 1;
                object oSrc = srcRange;
                doc.Bookmarks.Add("myBookMark_Src" + id, ref oSrc);
                tarBkName = "myBookMark_Tar" + id;
                tarRange = srcRange.Duplicate;
                // Collapsed to the end of the source, so the translation is inserted directly
                // after it.
                tarRange.SetRange(srcRange.End, srcRange.End);
            }
            if (aTransInfo.IsXmlText)
            {
                WordXmlManager.SetRangeXmlText(ref tarRange, tarText);
            }
            else
            {
                tarRange.Text = tarText;
            }
            object oTar = tarRange;
            // The target bookmark is added after the text is written, so it spans the new
            // translation.
            doc.Bookmarks.Add(tarBkName, ref oTar);
            SetFont(aDocConfig.TarLanID, tarRange.Font);
            saveTransFun(aTransInfo, bIsAutoTrans, srcRange, tarRange, tarRange.Duplicate, delOldTarBkName, aDocConfig,
                srcRange.StoryType != WdStoryType.wdMainTextStory, bModify, tmType);
            if (aDocConfig.IsUseSubpscript)
            {
                foreach (SupbscriptInfo info in aDocConfig.SubpscriptList)
                {
                    // Offsets are relative to the start of the translation. With tarRange.Start
                    // 100 and an entry of 3 to 5, characters 103 to 105 change. -1 is Word's true
                    // value for these font properties.
                    object oStart = tarRange.Start + info.Start, oEnd = tarRange.Start + info.End;
                    Range ch = doc.Range(ref oStart, ref oEnd);
                    ch.Font.Superscript = info.IsSuperscript ? -1 : 0;
                    ch.Font.Subscript = info.IsSubscript ? -1 : 0;
                }
            }
            // The current position collapses to the end of the translation, which is where
            // NextSentTranslate looks for the next sentence.
            _CurrSrcRange = srcRange;
            _CurrPosRange = tarRange.Duplicate;
            _CurrPosRange.SetRange(tarRange.End, tarRange.End);
            PubFunction.TestExitMethod("SaveTrans");
        }
    }
}
