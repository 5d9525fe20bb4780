/*
 * Builds MIF Font nodes for a Chinese font and places them in front of String nodes inside a
 * ParaLine. It also has a routine that writes a small XML document to the working directory and
 * reads it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;
using System.Xml;

namespace Valdavia.VstoAddIn.AddInBase
{   
    public class MifWriter
    {
        /// <summary>
        /// Returns a Font node at the given depth. It has six leaf children one level deeper, each
        /// with null Children, so each child prints as a single "&lt;Id Property&gt;" line.
        /// </summary>
        public static MifItem GetNewChineseFontItem(MifItem parentItem, int depth)
        {
            MifItem result = new MifItem();

            result.Parent = parentItem;
            result.Depth = depth;
            result.Id = "Font";

            result.Children = new List<MifItem>();

            result.Children.Add(GetNewItem(result, depth + 1, "FTag", "`'"));
            result.Children.Add(GetNewItem(result, depth + 1, "FPlatformName","`W.宋体.R.400'"));
            result.Children.Add(GetNewItem(result, depth + 1, "FFamily", "`宋体'"));
            result.Children.Add(GetNewItem(result, depth + 1, "FEncoding", "`GB2312-80.EUC'"));
            result.Children.Add(GetNewItem(result, depth + 1, "FLanguage", "SimplifiedChinese"));
            result.Children.Add(GetNewItem(result, depth + 1, "FLocked", "No"));
            return result;
        }
        
        private static MifItem GetNewItem(MifItem parentItem, int depth,string id, string property)
        {
            return new MifItem() { Parent = parentItem, Depth = depth, Id = id, Property = property};
        }

        /// <summary>
        /// 输入的Mifitem一定是一个String节点，且要确保当前节点的父节点是个ParaLine,且立即父节点要判断是不是ParaLine节点
        /// </summary>        
        public static bool InsertStringChineseFont(MifItem stringItem)
        {
            MifItem stringItemParent = stringItem.Parent;
            // A null Parent raises ArgumentException.
            if (stringItem == null || stringItemParent == null)
            {
                throw new ArgumentException();
            }
            // Any parent other than a ParaLine leaves the tree unchanged and returns false.
            if (stringItemParent.Id == "ParaLine")
            {            
                int indexOfItem = stringItemParent.Children.IndexOf(stringItem);
                // The Font is given the String's own depth because it is inserted as the String's
                // sibling.
                MifItem Font = GetNewChineseFontItem(stringItemParent, stringItem.Depth);

                // When the String is at index 2 or later, the new Font replaces the node before it
                // if that is a Font, else goes right before the String. At index 0 or 1 it is inserted
                // right before the String.
                if (indexOfItem > 1)//若前面有Font节点
                {
                    if (stringItemParent.Children[indexOfItem - 1].Id == "Font")//如果前一个节点本身就是一个Font节点
                    { 
                        stringItemParent.Children.RemoveAt(indexOfItem - 1);
                        // The String shifts down one place after the removal. For example, a
                        // String at index 3 with a Font at index 2 moves to index 2, and the new
                        // Font goes into index 2.
                        indexOfItem--;
                    }
                    stringItemParent.Children.Insert(indexOfItem, Font);
                }
                else
                {
                    stringItemParent.Children.Insert(indexOfItem, Font);
                }            
                return true;
            }
            return false;            
        }   

        /// <summary>
        /// Builds a ROOT element holding a PortName element. PortName has an Id attribute and a
        /// BaudRate child. The document is saved as "1.xml" in the current working directory and
        /// then loaded back into the same XmlDocument.
        /// </summary>
        public static void save()
        {
            

            XmlDocument xmldoc = new XmlDocument();
            //创建根节点  
            XmlNode node = xmldoc.CreateNode(XmlNodeType.Element, "ROOT", null);  
            XmlElement node2 = xmldoc.CreateElement("PortName");
            node2.SetAttribute("Id", "`<TEXT\\>'");
            XmlElement node4 = xmldoc.CreateElement("BaudRate");
            node4.InnerText = "`<TEXT\\>'";

            node2.AppendChild(node4);

            //添加节点  
            node.AppendChild(node2); 
            node2.AppendChild(node4);
            
            xmldoc.AppendChild(node);

            // Relative to the process's current directory, so the file location depends on where
            // the host process was started.
            string p = System.IO.Directory.GetCurrentDirectory() + "\\1.xml";
            xmldoc.Save(System.IO.Directory.GetCurrentDirectory() + "\\1.xml");

            xmldoc.Load(p);
        }
    }
}
