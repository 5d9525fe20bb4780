/*
 * Holds the same translation record as WordTranslateUnit, plus a dictionary of check results keyed
 * by ErrorCheckType. The two classes are not related by inheritance, so the shared fields are
 * declared again here. Properties are plain accessors with no validation.
 */
using System.Collections.Generic;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 扩展的单条记录
    /// </summary>
    public class WordTranslateUnitEx
    {
        /// <summary>
        /// Leaves DictResult null along with the text fields, so callers have to assign it before
        /// reading entries.
        /// </summary>
        public WordTranslateUnitEx()
        {

        }
        /// <summary>
        /// Like the six-argument form, but leaves SrcBookmark null.
        /// </summary>
        public WordTranslateUnitEx(int orderNo, string originalText, string targetText, string checkResult, Dictionary<ErrorCheckType, string> dictResult)
        {
            this.orderNo = orderNo;
            this.originalText = originalText;
            this.targetText = targetText;
            this.checkResult = checkResult;
            // Stores the caller's dictionary reference, so later changes made through either
            // reference show up in both.
            this.dictResult = dictResult;
        }
        public WordTranslateUnitEx(int orderNo, string originalText, string targetText, string checkResult, string srcBookmark, Dictionary<ErrorCheckType, string> dictResult)
        {
            this.orderNo = orderNo;
            this.originalText = originalText;
            this.targetText = targetText;
            this.checkResult = checkResult;
            this.srcBookmark = srcBookmark;
            this.dictResult = dictResult;
        }

        /// <summary>
        /// 前后置检查的 string(1_xxx) ,1为类型，2为前置，0为后置，xxx为提示文本
        /// </summary>
        private Dictionary<ErrorCheckType, string> dictResult;
        /// <summary>
        /// 前后置检查的 string(1_xxx) ,1为类型，2为前置，0为后置，xxx为提示文本
        /// </summary>
        public Dictionary<ErrorCheckType, string> DictResult
        {
            get { return dictResult; }
            set { dictResult = value; }
        }

        private int orderNo;
        public int OrderNo
        {
            get { return orderNo; }
            set { orderNo = value; }
        }

        private string originalText;
        public string OriginalText
        {
            get { return originalText; }
            set { originalText = value; }
        }

        private string targetText;
        public string TargetText
        {
            get { return targetText; }
            set { targetText = value; }
        }

        private string checkResult;
        public string CheckResult
        {
            get { return checkResult; }
            set { checkResult = value; }
        }

        private string srcBookmark;
        public string SrcBookmark
        {
            get { return srcBookmark; }
            set { srcBookmark = value; }
        }
    }

}
