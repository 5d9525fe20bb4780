/*
 * Contract for checking whether a Word range is, starts with, ends with or contains an inline
 * shape, and for replacing or trimming text around such shapes. One trim overload also returns the
 * trimmed range.
 */
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Word 文档的内嵌形状操作
    /// </summary>
    public interface IInlineShapeOperate
    {
        bool IsInlineShape(Word.Range range);
        bool StartWithInlineShape(Word.Range range);
        bool EndWithInlineShape(Word.Range range);
        bool ContainInlineShape(Word.Range range);
        string ReplaceWithInlineShape(Word.Range range, string replacement);
        string TrimBlanksAndInlineShapes(Word.Range range);
        Word.Range TrimBlanksAndInlineShapes(Word.Range range, out string trimmedText);
        Word.Range GetRangeExcludeInlineShapeOnHeadAndTail(Word.Range range, Word.Selection selection);
    }
}
