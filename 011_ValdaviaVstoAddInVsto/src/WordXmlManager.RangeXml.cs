/*
 * Serialises a range's XML markup by recursion. A cursor moves from the range start. For each
 * qualifying node, the text before it is appended, then the node is written as a tag with its
 * attributes around its own serialised content, and the cursor jumps past it. The text after the
 * last node is appended at the end.
 */
using System;
using System.Text;
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class WordXmlManager
    {
        /// <summary>
        /// <paramref name="range"/>内部的XML文本（已翻译句只取译文）：其中的各最外层节点（不含与range本身重合的节点）写成标签，其间文本转义
        /// </summary>
        public static string GetRangeXmlText(Word.Range range)
        {
            StringBuilder sb = new StringBuilder();
            object start = range.Start, end;
            foreach (Word.XMLNode xmlNode in range.XMLNodes)
            {
                Word.Range nodeRange = xmlNode.Range;
                // The loop skips three kinds of node: nodes starting before the cursor, which are
                // nested ones already written inside their parent; nodes reaching past the range;
                // and the node equal to the range itself, which would otherwise make the recursion
                // repeat forever.
                if (nodeRange.Start < (int)start || nodeRange.End > range.End || (nodeRange.Start == range.Start && nodeRange.End == range.End))
                {
                    continue;
                }
                end = nodeRange.Start;
                sb.Append(GetClearText(MifXmlManager.GetTranslationRangeText(range.Document.Range(ref start, ref end))));
                sb.AppendFormat("<{0}{1}>{2}</{0}>", xmlNode.BaseName, GetXmlAttributesString(xmlNode), GetRangeXmlText(nodeRange));
                // Moving the cursor past the node keeps its inner text from being written twice.
                start = nodeRange.End;
            }
            end = range.End;
            // This appends the text after the last node, or the whole range if no node qualified.
            sb.Append(GetClearText(MifXmlManager.GetTranslationRangeText(range.Document.Range(ref start, ref end))));
            return sb.ToString();
        }
    }
}
