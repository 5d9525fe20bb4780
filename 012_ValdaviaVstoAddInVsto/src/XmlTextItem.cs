/*
 * Represents one non-text node of a parsed fragment as a tree entry: the node, its position among
 * non-text siblings, parent and children, a dash-joined id, and a preview label.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Valdavia.VstoAddIn.Vsto
{
    public class XmlTextItem
    {
        public XmlTextItem(XmlNode node)
        {
            this.Node = node;
            this.Children = new List<XmlTextItem>();
        }
        public XmlNode Node { get; private set; }
        public int Index { get; set; }

        public XmlTextItem XmlParentNode { get; set; }
        public List<XmlTextItem> Children { get; set; }

        public string IndexString { get; set; }
        public string XmlPreviewText { get; set; }
    }
}
