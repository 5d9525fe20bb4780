/*
 * Represents one node of a MIF tree: an Id, a Property text, a Depth level, a Parent link and an
 * optional Children list. ToString rebuilds MIF-style text recursively. Any node whose Children is
 * non-null prints as an open "<Id " line, then each child on its own line, then a closing ">". A
 * node whose Children is null prints as "<Id Property>" on one line. Every form is indented by
 * Depth spaces. FullPath walks the Parent links up to the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Valdavia.VstoAddIn.AddInBase
{
    [Serializable]
    /// <summary>
    /// mif中的一个含有名称，节点和属性等的root类型节点
    /// </summary>
    public class MifItem
    {  
        
        /// <summary>
        /// 名称（mif中的英文字母部分）
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 属性（mif中>~<中的部分）
        /// </summary>
        public string Property { get; set; }
        /// <summary>
        /// 深度，mif文件中代表level
        /// </summary>
        public int Depth { get; set; }
        /// <summary>
        /// 下级节点
        /// </summary>
        public List<MifItem> Children { get; set; }
        /// <summary>
        /// 父节点
        /// </summary>
        public MifItem Parent { get; set; }
        /// <summary>
        /// 在mif文件中的行数
        /// </summary>
        public int Line { get; set; }
        /// <summary>
        /// 转换函数
        /// </summary>
        public override string ToString()
        {
            // A non-null but empty Children list still takes the container form, and in that form
            // Property is never printed.
            if (Children != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(string.Format("{0}<{1} ", GetDepthSpace(), Id));
                sb.AppendLine();
                foreach (MifItem child in Children)
                {
                    sb.AppendLine(child.ToString());
                }
                sb.Append(GetDepthSpace() + ">");
                return sb.ToString();
            }
            else
            {
                // For example, Depth 2, Id "String" and Property "`abc'" give "  <String `abc'>".
                return string.Format("{0}<{1} {2}>", GetDepthSpace(), Id, Property);
            }
        }

        /// <summary>
        /// Joins the Ids from the root down with "/". For example, Para, then ParaLine, then String
        /// gives "Para/ParaLine/String". A node with no Parent returns just its own Id.
        /// </summary>
        public string FullPath
        {
            get
            {   
                if (Parent != null)
                {
                    return Parent.FullPath + "/" + Id;
                }
                else
                {
                    return Id;
                }
            }
        }

        /// <summary>
        /// A Depth of zero or less gives an empty string, so such nodes print with no indentation.
        /// </summary>
        private string GetDepthSpace()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Depth; i++)
            {
                sb.Append(" ");
            }
            return sb.ToString();
        }
    }


}
