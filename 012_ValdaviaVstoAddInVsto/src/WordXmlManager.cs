/*
 * Converts between Word ranges that carry custom XML markup and XML fragment strings.
 * AttachXMLNamespacesToDocument registers or reattaches the "TCloud" schema namespace on a
 * document and relaxes its validation settings. SetRangeXmlText writes a fragment into a range
 * node by node, hands elements to InsertXML_W14_mimic_W11, and widens the caller's range to cover
 * the result. GetAnyRangeXmlText reads a range back into a fragment from its outermost XML nodes
 * and the text between them. GetClearText strips Word control characters and escapes text on the
 * way out.
 */
using System;
using System.Linq;
using System.Text;
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class WordXmlManager
    {
        /// <summary>
        /// 增加命名空间到文档，并修改AutomaticValidation属性
        /// http://stackoverflow.com/questions/31326679/how-to-resolve-error-in-getting-setrangexmltext-to-trymatch-text-outside-rang
        /// </summary>
        /// <param name="attachWordDoc"></param>
        public static void AttachXMLNamespacesToDocument(Word.Document attachWordDoc)
        {
            // The first two characters of Application.Version are read as the major version:
            // "12.0" gives 12 and continues, while "14.0" gives 14 and throws before the document
            // is touched.
            if (int.Parse(attachWordDoc.Application.Version.Substring(0, 2)) > 12)//Word2010以上版本
            {
                throw new NotSupportedException("暂时不支持Word2010以上版本.");
            }
            {
                // Namespace registration runs only for a document with no schema references yet.
                if (attachWordDoc.XMLSchemaReferences.Count == 0)
                {
                    //在没有写命名空间的时候一定要先执行XMLSchemaReferences属性，否则找不到命名控件。在xmlNodes选择里面都是空
                    //http://stackoverflow.com/questions/31326679/how-to-resolve-error-in-getting-setrangexmltext-to-trymatch-text-outside-rang
                    //http://stackoverflow.com/questions/29995430/error-in-getting-setrangexmltext-to-trymatch-text-outside-range/31327053#31327053
                    string xmlSchemaFilePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "XMLSchema1.xsd");
                    // The schema is extracted from the embedded resource only when the file is
                    // absent, so an existing file at that path is used as is.
                    if (!File.Exists(xmlSchemaFilePath))
                    {
                        File.WriteAllText(xmlSchemaFilePath, Vsto.Properties.Resources.XMLSchema1);
                    }

                    //http://stackoverflow.com/questions/13331523/word-document-generation-with-word-interop-filenotfoundexception

                    object customNamespace = "TCloud";
                    object customXSDPath = xmlSchemaFilePath; 

                    #region 注册命名空间
                    object missingType = Type.Missing;
                    Boolean IsHasNamespaces = false;
                    //把文档已有的命名空间重新attach一下
                    foreach (Word.XMLNamespace item in attachWordDoc.Application.XMLNamespaces)
                    {
                        if (item.URI == customNamespace.ToString())
                        {
                            IsHasNamespaces = true;
                            //http://blogs.msdn.com/b/vsod/archive/2008/10/01/iterate-vsto-list-objects-with-foreach-instead-of-for-to-avoid-random-exceptions.aspx
                            object newDocObj = attachWordDoc;
                            item.AttachToDocument(ref newDocObj);
                            break;
                        }
                    }

                    if (!IsHasNamespaces) //如果命名空间未注册，注册并绑定到当前文档
                    {
                        // Reached only when the application has no namespace with this URI: the
                        // extracted schema is added under it and attached to the document.
                        Word.XMLNamespace newNamespace = attachWordDoc.Application.XMLNamespaces.Add(customXSDPath.ToString(), ref customNamespace, ref missingType, true);
                        object newDocObj = attachWordDoc;
                        newNamespace.AttachToDocument(ref newDocObj);
                    }
                    #endregion 注册命名空间
                }
                // Failures while setting these flags are logged and swallowed, so the method still
                // returns normally.
                try
                {
                    attachWordDoc.XMLSchemaReferences.AutomaticValidation = false;
                    attachWordDoc.XMLSchemaReferences.AllowSaveAsXMLWithoutValidation = true;
                    attachWordDoc.XMLSchemaReferences.HideValidationErrors = true;
                }
                catch (Exception ex333)
                {
                    LogHelper.WriteLog(ex333);
                }
            }
        }

        /// <summary>
        /// 设置<paramref name="range"/>的文本
        /// http://stackoverflow.com/questions/31326679/how-to-resolve-error-in-getting-setrangexmltext-to-trymatch-text-outside-rang
        /// </summary>
        /// <param name="range"></param>
        /// <param name="xmlTxt"></param>
        public static void SetRangeXmlText(ref Word.Range range, string xmlTxt)
        {
            //逐个节点写入文本或XML
            {
                // Start and end are boxed because Document.Range takes them by ref; they serve as
                // the cursor that advances as nodes are written.
                object start = range.Start;
                object end = range.End;
                object missingType = Type.Missing;

                Word.Document document = range.Document;

                // Only strings containing both '<' and '>' are parsed as markup. Anything else,
                // including an empty string, is assigned as plain text.
                if (xmlTxt.IndexOf('<') > -1 && xmlTxt.IndexOf('>') > -1)
                {
                    try
                    {
                        // A malformed fragment makes LoadXml throw. Control then reaches the catch
                        // block with start still at the original position.
                        XmlDocument doc = new XmlDocument();
                        doc.PreserveWhitespace = true;
                        doc.LoadXml("<TCloud>" + xmlTxt + "</TCloud>");//必须增加根节点,否则同时有文本和节点时 读取文本不正确
                        foreach (XmlNode node in doc.ChildNodes[0].ChildNodes)
                        {
                            // For the first node, start and end are the original bounds, so that
                            // node replaces the whole range. After that both equal the end of the
                            // last write, which gives an empty insertion point. Example: for range
                            // 10..20 and "ab<b>c</b>", "ab" replaces 10..20 and leaves 10..12,
                            // then the element goes in at 12.
                            var newRange = document.Range(ref start, ref end);//应该写在添加之前
                            if (node.NodeType ==  XmlNodeType.Text || node.NodeType == XmlNodeType.Whitespace || node.NodeType == XmlNodeType.SignificantWhitespace)
                            {
                                newRange.Text = node.Value;
                            }
                            else
                            {
                                // InsertXML_W14_mimic_W11 sets this same range object's End past
                                // the inserted content, and the next two lines take that as the
                                // new cursor.
                                InsertXML_W14_mimic_W11(newRange, node.OuterXml);
                            }

                            start = newRange.End;
                            end = newRange.End;
                        }

                        // The ref parameter is rebuilt from its original start to the end of the
                        // last write, so the caller afterwards holds a range over everything
                        // inserted.
                        start = range.Start;
                        range = document.Range(ref start, ref end);
                    }
                    catch (Exception ex)
                    {
                        // If some nodes were already written, the range is widened over them so
                        // the raw fragment below overwrites the partial output. If parsing failed,
                        // start never moved and the range is kept.
                        if ((int)start != range.Start)
                        {
                            start = range.Start;
                            range = document.Range(ref start, ref end);
                        }
                        range.Text = xmlTxt;
                        LogHelper.WriteLog("SetRangeXmlText 出现异常:\n 设置文本为:" + xmlTxt, ex);
                    }
                }
                else
                {
                    range.Text = xmlTxt;
                }
            }
        }


        /// <summary>
        /// <paramref name="text"/>支持XML
        /// </summary>
        /// <param name="range"></param>
        /// <param name="text"></param>
        internal static void InsertXML_W14_mimic_W11(Word.Range range, string text)
        {
            //如果range延伸到文档末尾，则排除最后的段落标记
            Word.Range tEndRange = range.Duplicate;
            // A copy of the range is extended to the end of the story. If its end does not move,
            // the range already reaches the story end and its last character is left out.
            object Wd_3 = Word.WdUnits.wdStory;
            object N_1 = 1;
            tEndRange.MoveEnd(ref Wd_3, ref N_1);
            if (range.End == tEndRange.End)
            {
                range.End -= 1;
            }

            //这段代码的作用是，mimicking w11 using w14 to ensure that the new text has the same format as the preceding paragraph
            Word.Range tTemp = range.Duplicate;
            // A temporary "\r#" is appended after the range through a copy. The format of the
            // paragraph it creates is snapshotted with Duplicate before InsertXML runs.
            tTemp.InsertAfter("\r#");
            Word.ParagraphFormat tParaFormat = tTemp.Paragraphs.Last.Format.Duplicate;

            object missingobj = Type.Missing;
            range.InsertXML(text, ref missingobj);

            //获取当前range所在的最后一个段落，是否是一个回车符，为了兼容W11，如果是回车符，则不需要replace，但是InsertXML会改变样式，因此要对节点应用了另外一种样式，就要标识处理
            bool tResult = tTemp.Paragraphs.Count > 1 &&
                                         (tTemp.Paragraphs[tTemp.Paragraphs.Count - 1].Range.Text != "\r" ||
                                          tTemp.Paragraphs[tTemp.Paragraphs.Count - 1].Range.Fields.Count > 0);

            // The last two characters of tTemp are the temporary "\r#". Deleting them removes the
            // helper paragraph, and range is then extended to where tTemp now ends.
            tTemp.Start = (tTemp.End - 2);
            tTemp.Delete(ref missingobj, ref missingobj);
            range.End = tTemp.End;
            //删除一行之后，把上几行的样式赋值到删空行的那行
            if (tResult)
            {
                range.Paragraphs.Last.Range.ParagraphFormat = tParaFormat;
            }
        }


        /// <summary>
        /// 获取<paramref name="range"/>的文本(XML格式)
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static string GetAnyRangeXmlText(Word.Range range)
        {
            Word.Document document = range.Document;

            //检查是否存在XML，如果存在，尝试找出未定义XML的范围
            if (range.XMLNodes.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                //遍历range中的所有XMLNode，用(最外层)XMLNode.Range比较找出非文本元素的Range
                object start = range.Start;
                object end = range.End;
                // XMLNodes also lists nested nodes. After an outer node is handled, the cursor
                // moves to its End, so a node starting inside it fails the check below and is
                // skipped. Nested content is serialized through GetRangeXmlText instead.
                foreach (Word.XMLNode xmlNode in range.XMLNodes)
                {
                    Word.Range rangeOutNode = xmlNode.Range;
                    int outNodeStart = rangeOutNode.Start;
                    if ((int)start <= outNodeStart)
                    {
                        //非文本的范围比文本标签定义范围大，表示它前面包含文本，获取文档文本
                        if (range.Start < rangeOutNode.Start)
                        {
                            end = rangeOutNode.Start;
                            Word.Range textRange = document.Range(ref start, ref end);
                            string docXmlText = GetClearText(textRange.Text);
                            sb.Append(docXmlText);
                        }

                        String outNodeTxt = String.Empty;
                        // A node with children gets its content from GetRangeXmlText, and a leaf
                        // node gets its cleaned text. Both are wrapped in the node's BaseName and
                        // attributes, for example <b id="1">abc</b>.
                        if (xmlNode.HasChildNodes)
                        {
                            string xmlAttr = GetXmlAttributesString(xmlNode);
                            string innerXml = GetRangeXmlText(rangeOutNode);
                            outNodeTxt = String.Format("<{0}{1}>{2}</{0}>", xmlNode.BaseName, xmlAttr, innerXml);
                        }
                        else
                        {
                            string xmlAttr = GetXmlAttributesString(xmlNode);
                            string text = GetClearText(rangeOutNode.Text);
                            outNodeTxt = String.Format("<{0}{1}>{2}</{0}>", xmlNode.BaseName, xmlAttr, text);
                        }

                        sb.Append(outNodeTxt);

                        start = rangeOutNode.End;
                        // The next gap starts at the node's End, but end is set one past it, and
                        // only the trailing step below starts from end. Example: if the last node
                        // ends at 30 and the range at 40, text 31..40 is appended; a range ending
                        // at 31 adds nothing.
                        end = rangeOutNode.End + 1;//自动加一
                    }
                }
                //处理最后一个。
                if ((int)end < range.End)
                {
                    start = end;
                    end = range.End;
                    Word.Range textRange = document.Range(ref start, ref end);
                    string docXmlText = GetClearText(textRange.Text);
                    sb.Append(docXmlText);
                }

                return sb.ToString();
            }
            else
            {
                //节点无定义XML，直接返回文本
                return GetClearText(range.Text);
            }
        }

        /// <summary>
        /// Writes each attribute as a space-prefixed name="value" pair, with the value escaped by
        /// XmlHelper.GetXmlTransferString. A node without attributes gives an empty string.
        /// </summary>
        public static string GetXmlAttributesString(Word.XMLNode xmlNode)
        {
            StringBuilder sb = new StringBuilder();
            if (xmlNode.Attributes.Count > 0)
            {
                foreach (Word.XMLNode node in xmlNode.Attributes)
                {
                    sb.AppendFormat(@" {0}=""{1}""", node.BaseName, XmlHelper.GetXmlTransferString(node.Text));
                }
            }
            return sb.ToString();
        }


        public class XmlAttrItem
        {
            public int index { get;  set; }

            public string Name { get; set; }
            public Word.XMLNode XMLNode { get; set; }
            public string XmlString { get;  set; }
        }


        /// <summary>
        /// \x0002 is trimmed only at both ends, while the other listed characters are removed
        /// wherever they occur, so "ab\r\x0007" becomes "ab". Null or empty input skips the
        /// stripping and goes straight to the escaping call.
        /// </summary>
        public static string GetClearText(string src)
        {
            var text = src;
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Trim(new char[] { '\x0002' });
                text = text.Replace("\r\x0007", "");
                text = text.Replace("\r", "");
                text = text.Replace("\x0007", "");
                text = text.Replace("\x0001\x0015", "");
                text = text.Replace("\x0001", "");
                text = text.Replace("\n", "");
                text = text.Replace("\x000b", "");


                // \x0015 is first mapped to a backtick and every backtick is then removed, so
                // backticks already in the source text are deleted too.
                text = text.Replace('\x0015', '`');
                text = text.Replace('\x0001', '`');
                text = text.Replace("`", "");
            }
            text = XmlHelper.GetXmlTransferString(text);
            return text;
        }

    }
}
