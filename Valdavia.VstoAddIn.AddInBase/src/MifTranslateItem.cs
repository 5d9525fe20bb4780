/*
 * Wraps one MifItem and reads or replaces its translatable text, based on TranslateType. Type 0
 * uses the node's own Property. Type 1 uses the String nodes inside the ParaLine children of the
 * node. GetTranslateString strips the "`" and "'" quote marks. SetTranslateString puts them back.
 */
using System;
using System.Collections.Generic;

namespace Valdavia.VstoAddIn.AddInBase
{
    [Serializable]
    public class MifTranslateItem
    {        
        public int TranslateType { get; set; }

        public MifItem SourceMifItem { get; set; }

        /// <summary>
        /// 返回需要翻译的string;
        /// </summary>      
        public string GetTranslateString()
        {
            string result = string.Empty;
            // Strips every leading backquote and every trailing apostrophe. For example, "`Hello'"
            // becomes "Hello". Any TranslateType other than 0 or 1 returns an empty string.
            if (this.TranslateType == 0)
            {
                string temp = this.SourceMifItem.Property.TrimStart('`');
                result = temp.TrimEnd('\'');    
            }
            else if (this.TranslateType == 1)
            {
                List<MifItem> childrenParallelList = SourceMifItem.Children.GetParallelMifItemList();
                List<MifItem> stringList = new List<MifItem>();

                foreach (MifItem item in childrenParallelList)
                {
                    // Accepts only nodes two levels below the source whose direct parent is a
                    // ParaLine. For example, with the source at depth 3, a ParaLine is at depth 4
                    // and its String at depth 5. The text of every such String node is joined in
                    // document order.
                    if(item.Depth == SourceMifItem.Depth+2  && item.Parent.Id =="ParaLine"){
                        if (item.Id == "String")
                        {
                            string temp = item.Property.TrimStart('`');
                            string temp2 = temp.TrimEnd('\'');
                            result += temp2;
                        }
                        stringList.Add(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 设置string的属性值
        /// </summary>        
        public MifItem SetTranslateString(string result)
        {
            if (this.TranslateType == 0)
            {
                this.SourceMifItem.Property = string.Format("`{0}'", result);
                return this.SourceMifItem;
            }
            else if(this.TranslateType == 1)
            {
                // Uses the same depth and ParaLine filter as GetTranslateString, so the same
                // String nodes are found in the same order.
                List<MifItem> childrenParallelList = this.SourceMifItem.Children.GetParallelMifItemList();
                MifItem first = null;
                foreach (MifItem item in childrenParallelList)
                {
                    if (item.Depth == SourceMifItem.Depth + 2 && item.Parent.Id == "ParaLine")
                    {
                        if (item.Id == "String")
                        {
                            if (first == null)
                            {
                                first = item;
                            }
                            // Every matching String is cleared to an empty quoted value. Only the
                            // first one then receives the whole new text, so a text split over
                            // several String nodes ends up in one node.
                            item.Property = "`'";
                        }
                    }
                }
                if (first != null)
                {
                    first.Property = string.Format("`{0}'", result);
                    return first;
                }                
            }
            // Reached for a type-1 item with no matching String node, and for any TranslateType
            // other than 0 or 1.
            throw new ApplicationException("结构出错");
        }
    }
}
