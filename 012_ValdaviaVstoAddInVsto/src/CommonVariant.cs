/*
 * Shared constants for the add-in: bookmark names and suffixes, three type codes, an application
 * name, and a fixed UI language value.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    public class CommonVariant
    {

        public const string TCATSupportUrl = @"E:\TCAT\Vsto\TCATWord2003AddIn\TCATWord2003AddIn\bin\Debug\";

        /// <summary>
        /// Session的主名（加上批注号）
        /// </summary>
        public const string myBKName = "myBookMark";

        /// <summary>
        /// 目标句书签的后缀（在myBKName后面加此后缀）
        /// </summary>
        public const string myTargetBkEnd = "_Tar";

        public const string myBookMark_Src = "myBookMark_Src";
        public const string myBookMark_Tar = "myBookMark_Tar";

        /// <summary>
        /// The three type codes are distinct powers of two: 1, 2 and 4.
        /// </summary>
        public const int t_AddBookMark = 1;
        public const int t_OpenSentence = 2;
        public const int t_CloseSentence = 4;


        public const string AppName = "TCloud";


        /// <summary>
        /// Returns the same constant on every call; nothing is read from system or user settings.
        /// </summary>
        public static int CurrUILanguage()
        {
            return 2052;
        }


    }
}
