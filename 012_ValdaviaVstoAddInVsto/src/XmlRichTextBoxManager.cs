/*
 * Lets a user edit the text of an XML fragment in a RichTextBox, with each element shown as
 * numbered placeholders, and turns the edited text back into XML. SetXmlText has to run first. It
 * parses the fragment into a tree of XmlTextItem objects and builds XmlTagText, so "a<b
 * x="1">c<i>d</i></b>" becomes "a{0}c{0-0}d{/0-0}{/0}". HighLightXmlTag colors placeholders and
 * CheckXmlTagText reports a pair that repeats or is missing. InsertXmlTextItem adds a pair, and
 * GetXmlText rebuilds the elements from the stored nodes. Each walk goes through the item tree
 * level by level using the same pair-matching regex.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Valdavia.Framework.Core;
using System.Drawing;
using System.Reflection;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    public class XmlRichTextBoxManager
    {
        /// <summary>
        /// Scratch control: text is copied here and colored, and only its finished RTF is pushed to
        /// the visible box.
        /// </summary>
        RichTextBox tempRichTextBox = new RichTextBox();
        /// <summary>
        /// Holds top-level items only; nested items are reached through Children.
        /// </summary>
        public List<XmlTextItem> XmlTextItemList = new List<XmlTextItem>();
        /// <summary>
        /// Holds every item at every depth in document order, so GetXmlText can resolve an id such
        /// as "0-1".
        /// </summary>
        public List<XmlTextItem> ParallelXmlTextItemList = new List<XmlTextItem>();

        /// <summary>
        /// These are the placeholder delimiters. Regex templates are written with &lt; and &gt; and
        /// then swapped to these characters.
        /// </summary>
        public const string LAttributeChar = "{";
        public const string RAttributeChar = "}";
        public string XmlTagText { get; private set; }

        public string XmlText { get; private set; }

        public bool HasData { get { return !string.IsNullOrEmpty(XmlText); } }


        /// <summary>
        /// Accumulates XmlTagText during one SetXmlText call and is replaced on each call.
        /// </summary>
        StringBuilder tempStringBuilder;
        public void SetXmlText(string xmlTxt)
        {
            tempStringBuilder = new StringBuilder();
            XmlTextItemList.Clear();
            ParallelXmlTextItemList.Clear();
            // The lists are cleared before parsing. A fragment that LoadXml rejects therefore
            // leaves them empty, while XmlTagText and XmlText keep their previous values.
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            // The wrapper root lets text and elements side by side parse as one document.
            doc.LoadXml("<TCloud>" + xmlTxt + "</TCloud>");
            FillText(doc.ChildNodes[0].ChildNodes, string.Empty, null);
            XmlTagText = tempStringBuilder.ToString();
            XmlText = xmlTxt;
        }

        public void Clear()
        {
            XmlTextItemList.Clear();
            ParallelXmlTextItemList.Clear();
            XmlText = string.Empty;
            XmlTagText = string.Empty;
        }
        /// <summary>
        /// Depth-first walk. Text and whitespace are copied verbatim. Every other node, element or
        /// not, gets an item plus an opening and a closing placeholder around its own content.
        /// </summary>
        private void FillText(XmlNodeList xmlNodes, string pIndexStr, XmlTextItem pXmlTextItem)
        {
            int cIndex = -1;
            foreach (XmlNode node in xmlNodes)
            {
                if (node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.Whitespace || node.NodeType == XmlNodeType.SignificantWhitespace)
                {
                    tempStringBuilder.Append(node.Value);
                    continue;
                }
                // Numbering counts only non-text siblings and starts at 0 on each level. A child's
                // id is its parent's id, "-" and its own number, so the second child of "0" is
                // "0-1".
                int xIndex = ++cIndex;
                var indexStr = string.Empty;
                XmlTextItem xmlTextItem = new XmlTextItem(node);
                xmlTextItem.Index = cIndex;
                xmlTextItem.XmlParentNode = pXmlTextItem;
                if (pXmlTextItem != null)
                {
                    pXmlTextItem.Children.Add(xmlTextItem);
                    indexStr = pIndexStr + "-" + xIndex;
                }
                else
                {
                    XmlTextItemList.Add(xmlTextItem);
                    indexStr = xIndex.ToString();
                }
                xmlTextItem.IndexString = indexStr;
                // Builds a label such as {0-1}: <i>…</i>, with the inner text passed to
                // ConvertUtility.ToOmitString with length 6. CheckXmlTagText shows this label in
                // its messages.
                xmlTextItem.XmlPreviewText = string.Format("{3}{0}{4}: <{1}>{2}</{1}>", indexStr, node.Name, ConvertUtility.ToOmitString(node.InnerText, 6), LAttributeChar, RAttributeChar);
                ParallelXmlTextItemList.Add(xmlTextItem);
                tempStringBuilder.AppendFormat("{0}{1}{2}", LAttributeChar, indexStr, RAttributeChar);
                FillText(node.ChildNodes, indexStr, xmlTextItem);
                tempStringBuilder.AppendFormat("{0}/{1}{2}", LAttributeChar, indexStr, RAttributeChar);
            }
        }
        public void HighLightXmlTag(RichTextBox xRTB, EventHandler changedEventHandler)
        {
            tempRichTextBox.Clear();
            tempRichTextBox.Text = xRTB.Text;
            int textStartIndex = xRTB.SelectionStart;
            HighLightXmlTag(XmlTextItemList, tempRichTextBox.Text, 0, tempRichTextBox);
            // The caller's handler is detached while Rtf is replaced, so the assignment does not
            // raise it. The saved caret position is restored afterwards.
            xRTB.TextChanged -= changedEventHandler;
            xRTB.Rtf = tempRichTextBox.Rtf;
            xRTB.SelectionStart = textStartIndex;
            xRTB.ScrollToCaret();

            xRTB.TextChanged += changedEventHandler;
        }
        /// <summary>
        /// 记录调用的堆栈，具有递归性质
        /// </summary>
        /// <param name="pxmlItems"></param>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <param name="xRTB"></param>
        private void HighLightXmlTag(List<XmlTextItem> pxmlItems, string text, int startIndex, System.Windows.Forms.RichTextBox xRTB)
        {
            // startIndex is where text begins in the box, because nested calls receive only the
            // matched substring. Example: in "a{0}c{0-0}d{/0-0}{/0}e" the "0" match starts at 1,
            // and "{0-0}" starts at 4 inside it, so it is colored at 5.
            StringBuilder sbIndexString = new StringBuilder();
            foreach (XmlTextItem xmlItem in pxmlItems)
            {
                sbIndexString.Append(xmlItem.IndexString + "|");
            }
            // Builds a regex for one level, such as "{(0|1)}.*?{\/?/0}": a placeholder, the
            // shortest text after it, and its own closing tag. The ids are not regex-escaped, and
            // '.' also crosses a newline.
            string regStrFormat = string.Format(@"<\s*({0})\s*>.*?<\\?/\s*\1>", sbIndexString.ToString().Trim('|')).Replace("<", LAttributeChar).Replace(">", RAttributeChar);
            Regex reg = new Regex(regStrFormat, RegexOptions.Singleline);
            MatchCollection mc = reg.Matches(text);
            // ToDictionary throws on a duplicate key, but ids built by FillText are unique within
            // a level.
            Dictionary<string, XmlTextItem> xmlItemDict = pxmlItems.ToDictionary(r => r.IndexString);
            List<string> Captures = new List<string>();
            foreach (Match m in mc)
            {
                if (m.Success && m.Groups.Count == 2)
                {
                    string indexStr = m.Groups[1].Captures[0].Value;
                    var xItem = xmlItemDict[indexStr];
                    // Only the first match of an id is colored; later repeats stay as typed.
                    if (Captures.Contains(indexStr))
                        continue;

                    Match m1 = Regex.Match(m.Value, string.Format(@"<\s*({0})\s*>", indexStr).Replace("<", LAttributeChar).Replace(">", RAttributeChar));
                    xRTB.Select(startIndex + m.Index, m1.Length);
                    xRTB.SelectionColor = System.Drawing.Color.Purple;

                    // The search runs right to left, so the closing placeholder at the very end of
                    // the match is the one colored.
                    Match m2 = Regex.Match(m.Value, string.Format(@"<\\?/\s*{0}>", indexStr).Replace("<", LAttributeChar).Replace(">", RAttributeChar), RegexOptions.RightToLeft);
                    xRTB.Select(startIndex + m.Index + m.Length - m2.Length, m2.Length);
                    xRTB.SelectionColor = System.Drawing.Color.Purple;
                    Captures.Add(indexStr);
                    if (xItem.Children.Count > 0)
                    {
                        HighLightXmlTag(xItem.Children, m.Value, startIndex + m.Index, xRTB);
                    }
                }
            }
        }

        #region XmlTextErrorItem
        public class XmlTextErrorItem
        {
            public XmlTextErrorItem()
            {
            }

            public int Start { get; set; }

            public int Length { get; set; }

            public bool IsError { get; set; }

            public string Error { get; set; }

            public XmlTextItem ErrorItem { get; set; }
            /// <summary>
            /// 0:重复,1缺少
            /// </summary>
            public XmlTextErrorType ErrorType { get; set; }
        }
        public enum XmlTextErrorType
        {
            Repeat,
            Missing,
        }
        #endregion XmlTextErrorItem

        //没有做任何Item合法性的处理
        public bool CheckXmlTagText(RichTextBox xRTB, out string msg)
        {
            tempRichTextBox.Clear();
            tempRichTextBox.Text = xRTB.Text;
            msg = string.Empty;
            XmlTextErrorItem xmlTextErrorItem = new XmlTextErrorItem();
            CheckXmlTagText(XmlTextItemList, tempRichTextBox.Text, 0, xmlTextErrorItem);

            // The first error found stops the walk. A Missing error with no stray placeholder
            // keeps Length 0, and then nothing is selected.
            if (xmlTextErrorItem.IsError)
            {
                if (xmlTextErrorItem.ErrorType == XmlTextErrorType.Repeat)
                {
                    msg = string.Format("标签:{0}重复定义.", xmlTextErrorItem.ErrorItem.XmlPreviewText);
                }
                else
                {
                    msg = string.Format("标签:{0}未插入到文本框或插入位置出错.", xmlTextErrorItem.ErrorItem.XmlPreviewText);
                }
                if (xmlTextErrorItem.Length != 0)
                {
                    xRTB.Select(xmlTextErrorItem.Start, xmlTextErrorItem.Length);
                }
            }
            return !xmlTextErrorItem.IsError;
        }
        /// <summary>
        /// 记录调用的堆栈，具有递归性质
        /// </summary>
        /// <param name="pxmlItems"></param>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <param name="errorItem"></param>
        private void CheckXmlTagText(List<XmlTextItem> pxmlItems, string text, int startIndex, XmlTextErrorItem errorItem)
        {
            if (errorItem.IsError)//异常，跳出
                return;
            StringBuilder sbIndexString = new StringBuilder();
            foreach (XmlTextItem xmlItem in pxmlItems)
            {
                sbIndexString.Append(xmlItem.IndexString + "|");
            }
            string regStrFormat = string.Format(@"<\s*({0})\s*>.*?<\\?/\s*\1>", sbIndexString.ToString().Trim('|')).Replace("<", LAttributeChar).Replace(">", RAttributeChar);
            Regex reg = new Regex(regStrFormat, RegexOptions.Singleline);
            MatchCollection mc = reg.Matches(text);
            Dictionary<string, XmlTextItem> xmlItemDict = pxmlItems.ToDictionary(r => r.IndexString);
            List<string> Captures = new List<string>();
            foreach (Match m in mc)
            {
                if (m.Success && m.Groups.Count == 2)
                {
                    string indexStr = m.Groups[1].Captures[0].Value;
                    var xItem = xmlItemDict[indexStr];
                    // The location of each match is recorded before the checks, so when an error
                    // stops the walk these fields point at the offending match. Example: in
                    // "{0}x{/0}{0}y{/0}", the second "0" match gives Repeat with Start 8 and
                    // Length 8.
                    errorItem.Start = startIndex + m.Index;
                    errorItem.Length = m.Length;
                    errorItem.ErrorItem = xItem;
                    if (Captures.Contains(indexStr))
                    {
                        // 出现重复匹配文本队列
                        errorItem.IsError = true;
                        errorItem.ErrorType = XmlTextErrorType.Repeat;
                        break;
                    }
                    else
                    {
                        Captures.Add(indexStr);
                        if (xItem.Children.Count > 0)
                        {
                            // A child error arrives through the shared errorItem and ends this
                            // level as well.
                            CheckXmlTagText(xItem.Children, m.Value, startIndex + m.Index, errorItem);
                            if (errorItem.IsError)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // 原本匹配集合的个数与最后的没有匹配上的节点个数不同则出现匹配相同，移除已有的出现匹配的标识
            if (xmlItemDict.Count != Captures.Count && !errorItem.IsError)
            {
                // An id with no complete pair on this level gives Missing, and the first lone
                // "{id}" or "{/id}" is located. Example: with items "0" and "1" and text
                // "{0}x{/0}{1}y", "{1}" is found at 8 with length 3. If neither placeholder
                // appears, Length stays 0.
                string key = xmlItemDict.Keys.FirstOrDefault(r => !Captures.Contains(r));
                errorItem.IsError = true;
                errorItem.ErrorType = XmlTextErrorType.Missing;
                errorItem.ErrorItem = xmlItemDict[key];
                errorItem.Length = 0;
                Match m = Regex.Match(text, string.Format(@"<\s*/?({0})\s*>", key).Replace("<", LAttributeChar).Replace(">", RAttributeChar));
                if (m.Success)
                {
                    errorItem.Start = startIndex + m.Index;
                    errorItem.Length = m.Length;
                    //找出非法的一个，不需要递归,简化程序操作
                }
            }
        }

        public void InsertXmlTextItem(RichTextBox xRTB, XmlTextItem xItem)
        {
            // Wraps the selection in the item's placeholder pair, so "abc" with id "0-1" becomes
            // "{0-1}abc{/0-1}". With nothing selected, an empty pair goes in at the caret. The
            // inserted text is then selected.
            int textStartIndex = xRTB.SelectionStart;
            string insertString = string.Empty;
            if (!string.IsNullOrEmpty(xRTB.SelectedText))
            {
                insertString = string.Format("{0}{1}{2}{3}{0}/{1}{2}", LAttributeChar, xItem.IndexString, RAttributeChar, xRTB.SelectedText);
            }
            else
            {
                insertString = string.Format("{0}{1}{2}{0}/{1}{2}", LAttributeChar, xItem.IndexString, RAttributeChar);
            }
            xRTB.SelectedText = insertString;
            xRTB.Select(textStartIndex, insertString.Length);
            xRTB.Focus();
        }

        /// <summary>
        /// 获取ParallelXmlTextItemList 平行的XmlTextItem xml属性文本
        /// </summary>
        /// <param name="xmlAttrText"></param>
        /// <returns></returns>
        public string GetXmlText(string xmlAttrText)
        {
            //核心算法思路：找到ParallelXmlTextItemList 对应的平行TextBox中对应编辑过的文本，
            //再进行外加的文本编辑模式变化 
            Dictionary<string, XmlTextItem> xmlItemDict = ParallelXmlTextItemList.ToDictionary(r => r.IndexString);
            string msg = GetXmlText(XmlTextItemList, xmlItemDict, xmlAttrText);
            return msg;
        }
        /// <summary>
        /// Rebuilds one level. Text outside matched pairs is escaped, and each pair becomes its
        /// original element. Example: with source "a&lt;b x="1"&gt;c&lt;/b&gt;" and edited text
        /// "z{0}cc{/0}", the result is "z&lt;b x="1"&gt;cc&lt;/b&gt;".
        /// </summary>
        private string GetXmlText(List<XmlTextItem> pxmlItems, Dictionary<string, XmlTextItem> xmlItemDict, string xmlAttrText)
        {
            StringBuilder sbIndexString = new StringBuilder();
            foreach (XmlTextItem xmlItem in pxmlItems)
            {
                sbIndexString.Append(xmlItem.IndexString + "|");
            }
            string regStrFormat = string.Format(@"<\s*({0})\s*>.*?<\\?/\s*\1>", sbIndexString.ToString().Trim('|')).Replace("<", LAttributeChar).Replace(">", RAttributeChar);

            StringBuilder sb = new StringBuilder();
            int startIndex = 0;
            MatchCollection mc = Regex.Matches(xmlAttrText, regStrFormat, RegexOptions.Singleline);
            foreach (Match m in mc)
            {
                if (m.Index > startIndex)
                {
                    sb.Append(XmlHelper.GetXmlTransferString(xmlAttrText.Substring(startIndex, m.Index - startIndex)));
                }

                if (m.Success && m.Groups.Count == 2)
                {
                    string indexStr = m.Groups[1].Captures[0].Value;
                    //替换开始和结束的交界处 这里没有处理PreserveSpace情况
                    string regexStr = string.Format(@"<\\?/?\s*({0})>", indexStr).Replace("<", LAttributeChar).Replace(">", RAttributeChar);
                    // Removes this id's opening and closing placeholders inside the match and
                    // keeps the content, including the children's placeholders.
                    string innerText = Regex.Replace(m.Value, regexStr, match1 => string.Empty);
                    XmlTextItem xItem = xmlItemDict[indexStr];

                    if (xItem.Children.Count > 0)
                    {
                        // Children are resolved recursively on that content; a leaf's content is
                        // only escaped.
                        innerText = GetXmlText(xItem.Children, xmlItemDict, innerText);
                    }
                    else
                    {
                        innerText = XmlHelper.GetXmlTransferString(innerText);
                    }

                    // The element name and attributes come from the stored node, so edits change
                    // content but never tags.
                    string sItem = string.Format(@"<{0}{1}>{2}</{0}>", xItem.Node.Name, GetXmlAttributesString(xItem.Node), innerText);
                    sb.Append(sItem);
                }
                else
                {
                    sb.Append(XmlHelper.GetXmlTransferString(xmlAttrText.Substring(m.Index, m.Length)));
                }

                startIndex = m.Index + m.Length;
            }//这个是用来截取最后一部分数据
            // Text after the last match is escaped and appended; when nothing matched, that is the
            // whole string.
            if (startIndex != xmlAttrText.Length)
            {
                sb.Append(XmlHelper.GetXmlTransferString(xmlAttrText.Substring(startIndex, xmlAttrText.Length - startIndex)));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Produces the same pair format as the Word version, but reads Name and Value from a
        /// System.Xml node.
        /// </summary>
        public static string GetXmlAttributesString(XmlNode xmlNode)
        {
            StringBuilder sbAttr = new StringBuilder();
            if (xmlNode.Attributes.Count > 0)
            {
                foreach (XmlNode node in xmlNode.Attributes)
                {
                    sbAttr.AppendFormat(@" {0}=""{1}""", node.Name, XmlHelper.GetXmlTransferString(node.Value));
                }
            }
            return sbAttr.ToString();
        }

        /// <summary>
        /// Parses with a throwaway instance. On failure the error is logged and the source text is
        /// returned unchanged.
        /// </summary>
        public static string GetXmlTagText(string sourceXmlText)
        {
            try
            {
                XmlRichTextBoxManager xmlRichTextBoxManager = new XmlRichTextBoxManager();
                xmlRichTextBoxManager.SetXmlText(sourceXmlText);
                return xmlRichTextBoxManager.XmlTagText;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlRichTextBoxManager.GetXmlTagText 失败!sourceXmlText:" + sourceXmlText, ex);
                return sourceXmlText;
            }
        }

        /// <summary>
        /// 根据xml标签文本 编辑后信息 获取xml文本
        /// </summary>
        /// <param name="sourceXmlText"></param>
        /// <param name="xmlTagText"></param>
        /// <returns></returns>
        public static string GetXmlTextByTagText(string sourceXmlText, string xmlTagText)
        {
            // Unlike GetXmlTagText, this returns null on failure, not the input.
            try
            {
                XmlRichTextBoxManager xmlRichTextBoxManager = new XmlRichTextBoxManager();
                xmlRichTextBoxManager.SetXmlText(sourceXmlText);
                return xmlRichTextBoxManager.GetXmlText(xmlTagText);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("XmlRichTextBoxManager.GetXmlTextByTagText 失败!sourceXmlText:" + sourceXmlText, ex);
                return null;
            }
        }
    }
}
