/*
 * Writes XML nodes into a new Word table, one node per row, while reporting progress. It also
 * extracts a cell's translation text by skipping the source bookmarks inside it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class MifXmlManager
    {
        /// <summary>
        /// XML节点填入表格：每个节点一行，para写入其内部XML（保留标签），文本节点写入文本
        /// </summary>
        void XmlToTable(List<XmlNode> xmlNodeList)
        {
            WordXmlManager.AttachXMLNamespacesToDocument(Globals.ThisAddIn.ThisDocument);
            ReportProgress(0, String.Format("正在加载表格,共{0}条数据", xmlNodeList.Count));
            CreateWordTable(xmlNodeList.Count);
            ReportProgress(10, "准备写入");
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                XmlNode node = xmlNodeList[i];
                // Word rows are 1-based, so node i goes to row i+1, column 1. The range is
                // collapsed to the cell's start, so the XML is inserted there.
                object start = newTable.Cell(i + 1, 1).Range.Start;
                Word.Range range = Globals.ThisAddIn.ThisDocument.Range(ref start, ref start);
                // Text nodes write their value. Other nodes write their inner XML, so the node's
                // own tag is left out.
                WordXmlManager.SetRangeXmlText(ref range, node.NodeType == XmlNodeType.Text ? node.Value : node.InnerXml);

                // Writing fills progress from 10 to 100. With 4 nodes, the second (i = 1) reports
                // 10 + 2/4 × 90 = 55. An empty list skips the loop, so there is no division by
                // zero.
                int progress = (int)(10 + (double)(i + 1) / (xmlNodeList.Count) * 90);
                ReportProgress(progress, String.Format(@"正在写入数据({0}/{1})", i + 1, xmlNodeList.Count));
            }
            ReportProgress(100, "写入完成!");
        }

        /// <summary>
        /// 单元格中的译文：原文书签（已翻译句的原文）以外的文本
        /// </summary>
        internal static string GetTranslationRangeText(Word.Range range)
        {
            StringBuilder sb = new StringBuilder();
            object start = range.Start;
            foreach (Word.Bookmark bk in range.Bookmarks)
            {
                // Only source bookmarks lying wholly inside the range and starting at or after the
                // text already taken are cut out, and the text before each is kept. For a cell
                // spanning 0–30 with a source bookmark at 5–12, the spans 0–5 and 12–30 are
                // joined.
                if (bk.Name.StartsWith("myBookMark_Src") && bk.Start >= (int)start && bk.End <= range.End)
                {
                    object end = bk.Start;
                    sb.Append(range.Document.Range(ref start, ref end).Text);
                    start = bk.End;
                }
            }
            object rangeEnd = range.End;
            sb.Append(range.Document.Range(ref start, ref rangeEnd).Text);
            return GetClearText(sb.ToString());
        }
    }
}
