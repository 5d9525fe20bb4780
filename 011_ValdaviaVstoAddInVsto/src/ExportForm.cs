/*
 * Holds one export run as public fields only: the Word application and document, work and save
 * paths, two view flags and a close flag.
 */
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 导出译后稿的工作对象：隐藏的Word实例、工作副本与保存路径、原视图设置、是否已取消
    /// </summary>
    public class ExportForm
    {
        public bool isClose;
        public bool ShowBookmarks;
        public bool showHiddenText;
        public string workFilePath = "";
        public string saveFilePath = "";
        public Word.Document wordDocument;
        public Word.Application thisApplication;
    }
}
