/*
 * Holds one translation record: its order number, original text, target text, check result string
 * and a source bookmark string. All members are plain get/set properties over private fields, with
 * no validation.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    public class WordTranslateUnit
    {
        /// <summary>
        /// Leaves every field at its default: OrderNo 0 and the four strings null.
        /// </summary>
        public WordTranslateUnit()
        {

        }
        /// <summary>
        /// Leaves SrcBookmark null; the five-argument form sets it as well.
        /// </summary>
        public WordTranslateUnit(int orderNo, string originalText, string targetText, string checkResult)
        {
            this.orderNo = orderNo;
            this.originalText = originalText;
            this.targetText = targetText;
            this.checkResult = checkResult;
        }
        public WordTranslateUnit(int orderNo, string originalText, string targetText, string checkResult, string srcBookmark)
        {
            this.orderNo = orderNo;
            this.originalText = originalText;
            this.targetText = targetText;
            this.checkResult = checkResult;
            this.srcBookmark = srcBookmark;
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
