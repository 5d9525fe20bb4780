/*
 * Checks whether a Word range is, starts with, ends with or contains an inline picture. ShapeAt
 * does the matching and is reused for other shape types.
 */
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 文字块中的内嵌图片
    /// </summary>
    public class ShapePicture
    {
        private const Word.WdInlineShapeType ShapeType = Word.WdInlineShapeType.wdInlineShapePicture;

        /// <summary>
        /// 文字块本身是一个内嵌图片
        /// </summary>
        public bool IsPicture(Word.Range range)
        {
            return range.End - range.Start == 1 && ShapeAt(range, range.Start, ShapeType);
        }

        public bool StartWithPicture(Word.Range range)
        {
            // Requires a non-empty range, then a picture starting at the range's first position.
            return range.End > range.Start && ShapeAt(range, range.Start, ShapeType);
        }

        public bool EndWithPicture(Word.Range range)
        {
            return range.End > range.Start && ShapeAt(range, range.End - 1, ShapeType);
        }

        public bool ContainPicture(Word.Range range)
        {
            return ShapeAt(range, -1, ShapeType);
        }

        /// <summary>
        /// 文字块中在位置pos（-1为任意位置）有给定类型的内嵌形状
        /// </summary>
        internal static bool ShapeAt(Word.Range range, int pos, Word.WdInlineShapeType type)
        {
            // Returns true on the first inline shape of the given type at pos, where -1 accepts
            // any position. A range with no inline shapes gives false.
            foreach (Word.InlineShape shape in range.InlineShapes)
            {
                if (shape.Type == type && (pos < 0 || shape.Range.Start == pos))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
