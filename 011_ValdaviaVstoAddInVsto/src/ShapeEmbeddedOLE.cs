/*
 * Same range checks as ShapePicture, applied to embedded OLE objects, all delegating to
 * ShapePicture.ShapeAt.
 */
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 文字块中的内嵌OLE对象
    /// </summary>
    public class ShapeEmbeddedOLE
    {
        private const Word.WdInlineShapeType ShapeType = Word.WdInlineShapeType.wdInlineShapeEmbeddedOLEObject;

        public bool IsEmbeddedOLE(Word.Range range)
        {
            // True only for a one-character range, such as 10–11, whose single character is an OLE
            // object.
            return range.End - range.Start == 1 && ShapePicture.ShapeAt(range, range.Start, ShapeType);
        }

        public bool StartWithEmbeddedOLE(Word.Range range)
        {
            return range.End > range.Start && ShapePicture.ShapeAt(range, range.Start, ShapeType);
        }

        public bool EndWithEmbeddedOLE(Word.Range range)
        {
            // The last character sits at End - 1, so a range 10–15 checks position 14. An empty
            // range gives false.
            return range.End > range.Start && ShapePicture.ShapeAt(range, range.End - 1, ShapeType);
        }

        public bool ContainEmbeddedOLE(Word.Range range)
        {
            return ShapePicture.ShapeAt(range, -1, ShapeType);
        }
    }
}
