/*
 * Holds one superscript or subscript character of a translation: its span [Start, End), its text,
 * and two flags the constructor sets independently.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 译文中一个上标或下标字符：位置[Start, End)、文本
    /// </summary>
    public class SupbscriptInfo
    {
        public int Start;
        public int End;
        public string Text;
        public bool IsSuperscript;
        public bool IsSubscript;

        public SupbscriptInfo(int start, int end, string text, bool isSuperscript, bool isSubscript)
        {
            Start = start;
            End = end;
            Text = text;
            IsSuperscript = isSuperscript;
            IsSubscript = isSubscript;
        }
    }
}
