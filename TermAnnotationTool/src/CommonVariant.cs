/*
 * Groups constant bookmark names, state codes and the application name used across the tool;
 * nothing here holds state.
 */
namespace TermAnnotationTool
{
    internal class CommonVariant
    {
        public const string TCATSupportUrl = "E:\\TCAT\\Vsto\\TermAnnotationTool\\TermAnnotationTool\\bin\\Debug\\";

        // Word书签对象的名称
        public const string myBKName = "myBookMark";

        public const string myTargetBkEnd = "_Tar";

        // ID值常量
        public const string myBookMark_Src = "myBookMark_Src";

        /// <summary>
        /// Equals myBKName plus myTargetBkEnd ("myBookMark" + "_Tar"), so these must change
        /// together.
        /// </summary>
        public const string myBookMark_Tar = "myBookMark_Tar";

        /// <summary>
        /// The state codes are distinct powers of two, so states can be combined, e.g. 1 | 4 = 5.
        /// </summary>
        public const int t_AddBookMark = 1;           // 进入句子状态时，添加书签
        public const int t_OpenSentence = 2;          // 打开一个句子              
        public const int t_CloseSentence = 4;          // 关闭一个句子

        public static int CurrUILanguage()
        {
            return 2052;
        }

        public const string AppName = "TCloud";
    }
}
