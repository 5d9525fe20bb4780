/*
 * Parses a MIF text file into a tree of MifItem nodes and extracts the String nodes that carry
 * translatable text. OpenMif stores the path and reads the file: each line starting with '<'
 * becomes a node, a line without '>' opens a container, a line starting with '>' closes one, and
 * the nodes are then linked to parents by depth before table and frame id lookups are built.
 * GetTextFlowStringMifItem selects qualifying TextFlow roots and walks them, splicing in table and
 * frame contents where ATbl or AFrame anchors sit in a ParaLine. GetTranslateItems groups those
 * Strings by their Para, and GetExportData turns the result into one table row per item. The
 * rule-based GetStringMifItem overload instead filters roots by Id and drops subtrees picked by
 * path and regex; queries that check HasData return empty results, or null from GetExportData,
 * before a file has been read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// Holds the parsed roots plus the table and frame lookups; a successful OpenMif replaces all
    /// of them, while the working copies are refilled on each GetTextFlowStringMifItem call.
    /// </summary>
    [Serializable]
    /// <summary>
    /// mif的读取器
    /// </summary>
    public class MifReader
    {
        /// <summary>
        /// mif文件的路径
        /// </summary>
        public string FileName { get; private set; }        
        /// <summary>
        /// mif根Item
        /// </summary>
        public List<MifItem> MifItemList { get; private set; }


        /// <summary>
        /// 打开mif文件
        /// </summary>
        /// <param name="fileName"></param>
        public void OpenMif(string fileName)
        {
            // Read takes the path from this property, so it must be set first; a null or empty
            // name makes Read do nothing, leaving any earlier tree and lookups in place.
            this.FileName = fileName;
            this.Read();
        }
        /// <summary>
        /// 是否含有数据
        /// </summary>
        public bool HasData
        {
            // False both before any file is read and when a file yields no depth-0 nodes.
            get { return MifItemList != null && MifItemList.Count > 0; }
        }

        /// <summary>
        /// 取得要导出的数据
        /// </summary>       
        public DataTable GetExportData()
        {
            DataTable dt = new DataTable();
            // One unnamed column; each row holds one item's translate string, in the order
            // GetTranslateItems returns them.
            dt.Columns.Add(new DataColumn());
            if (HasData)
            {
                foreach (MifTranslateItem item in GetTranslateItems())
                {
                    DataRow newRow = dt.NewRow();
                    newRow[0] = item.GetTranslateString();
                    dt.Rows.Add(newRow);
                }
                return dt;

            }
            // No data gives null rather than an empty table, so callers must check the result.
            return null;
        }
        /// <summary>
        /// 取得所有的要翻译的mifItem:TextFlow节点中含有String节点和非Headings属性和HTML属性的节点,这种节点可以看成是一个段落
        /// </summary>       
        public List<MifItem> GetTextFlowStringMifItem()
        {
            List<MifItem> result = new List<MifItem>();
            if (HasData)
            {
                List<MifItem> pList = new List<MifItem>();              
                foreach (MifItem item in this.MifItemList)
                {
                    // A TextFlow qualifies only if a direct child has Id TFTag and no direct child
                    // has Property `Headings' or `HTML', compared with the MIF quote characters
                    // included; nested nodes are not inspected.
                    if (item.Id == "TextFlow")
                    {
                        //如果这个TextFlow节点的子节点中有TFTag这个节点
                        if (item.Children != null)
                        {
                            if (item.Children.Any(r => r.Id == "TFTag"))
                            {                              
                                if (!item.Children.Any(r => r.Property == "`Headings'"))
                                {
                                    if (!item.Children.Any(r => r.Property == "`HTML'"))
                                    {
                                        pList.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
                // Working copies of the table and frame lookups are consumed as anchors are met,
                // so each table or frame is collected once per call and the originals are left
                // intact for the next call.
                tmpTblDict.Clear();
                foreach (var item in TblDict)
                {
                    tmpTblDict.Add(item.Key,item.Value);
                }
                tmpFrameDict.Clear();
                foreach (var item in FrameDict)
                {
                    tmpFrameDict.Add(item.Key, item.Value);
                }
                // Only the qualifying roots are walked, so the Tbls and AFrames roots are reached
                // solely through anchors inside these flows.
                if (pList.Count > 0)
                {
                    // Result is String nodes in document order, with table and frame text spliced
                    // in at the position of their anchor.
                    AddStringMifItem(pList, result);
                }
            }
            // Empty when there is no data or no TextFlow passes the filter.
            return result;
        }

        /// <summary>
        /// 取得所有的翻译项
        /// </summary>
        /// <returns></returns>
        public List<MifTranslateItem> GetTranslateItems()
        {
            // Each call rebuilds the String list and with it the table and frame working copies.
            List<MifItem> textFlowStringMifItemList = GetTextFlowStringMifItem();
            List<MifTranslateItem> list = new List<MifTranslateItem>();

            if (textFlowStringMifItemList.Count > 0)
            {
                // Set of Paras already emitted; used only for membership, the value is unused.
                Dictionary<MifItem, int> dict = new Dictionary<MifItem, int>();

                foreach (MifItem item in textFlowStringMifItemList)
                {
                    // A String under ParaLine under Para makes its Para the unit of translation
                    // (type 1); a String whose parent is not a ParaLine becomes its own type-0
                    // item; a String under a ParaLine that is not under a Para matches neither
                    // branch and is left out.
                    if (item.Parent != null && item.Parent.Id == "ParaLine")
                    {
                        if (item.Parent.Parent != null && item.Parent.Parent.Id == "Para")
                        {
                            // The Para is emitted where its first String appears; later Strings of
                            // the same Para add nothing, so a paragraph split over three Strings
                            // gives one item.
                            if (!dict.ContainsKey(item.Parent.Parent))
                            {
                                MifTranslateItem transItem = new MifTranslateItem();
                                transItem.TranslateType = 1;
                                transItem.SourceMifItem = item.Parent.Parent;
                                list.Add(transItem);

                                dict.Add(item.Parent.Parent, 0);
                            }
                        }
                    }
                    else
                    {
                        MifTranslateItem transItem2 = new MifTranslateItem();
                        transItem2.TranslateType = 0;
                        transItem2.SourceMifItem = item;
                        list.Add(transItem2);
                    }
                }
            }
            // Items with empty or whitespace-only text are dropped, so row numbers in the exported
            // table match this list's order and not the raw String count.
            list = list.Where(r => !string.IsNullOrEmpty(r.GetTranslateString().Trim())).ToList();
            return list;
        }
                
        /// <summary>
        /// 取得所有的STring节点
        /// </summary>     
        public List<MifItem> GetStringMifItem()
        {
            List<MifItem> result = new List<MifItem>();
            if (HasData)
            {
                // This walk reads tmpTblDict and tmpFrameDict without refilling them, so anchors
                // expand only for entries still left from the last GetTextFlowStringMifItem call;
                // table and frame text is also reached through the Tbls and AFrames roots.
                AddStringMifItem(this.MifItemList, result);            
            }
            return result;
        }

        /// <summary>
        /// 基础函数,递归取得所有的String节点
        /// </summary>      
        private void AddStringMifItem(List<MifItem> Alllist, List<MifItem> mlist)
        {
            foreach (MifItem item in Alllist)
            {
                // A String is collected and then still passes through the child check below, like
                // any other node.
                if (item.Id == "String")
                {
                    mlist.Add(item);                    
                }else if(item.Id == "ATbl"){
                    // Anchors are expanded only when placed directly in a ParaLine; the anchor's
                    // Property is the id, so an ATbl with Property 5 pulls in the children of the
                    // Tbl whose TblID is 5.
                    if(item.Parent != null && item.Parent.Id == "ParaLine"){
                        if(tmpTblDict.ContainsKey(item.Property)){
                            AddStringMifItem(this.tmpTblDict[item.Property].Children, mlist);
                            // Removing the entry means a second anchor with the same id adds
                            // nothing, so each table's text is emitted at its first anchor only.
                            tmpTblDict.Remove(item.Property);                          
                        }
                    }
                }else if(item.Id == "AFrame"){
                    if(item.Parent != null && item.Parent.Id == "ParaLine"){
                        if(this.tmpFrameDict.ContainsKey(item.Property)){
                            AddStringMifItem(this.tmpFrameDict[item.Property].Children, mlist); 
                            tmpFrameDict.Remove(item.Property);
                        }
                    }
                }
                // Every non-root node has a Parent, so this recurses into all children below the
                // top level; at the top level only these four Ids are descended into.
                if(item.Id == "TextFlow" || item.Id == "Para" || item.Id == "Tbls" || item.Id =="AFrames" || item.Parent != null){
                    if (item.Children != null && item.Children.Count > 0)
                    {
                        AddStringMifItem(item.Children, mlist);
                    }
                }             
            }
        }

        /// <summary>
        /// 取得所有符合规则的String节点
        /// </summary>
        /// <param name="includeRule">需要获取的节点,','号链接</param>
        /// <param name="uncludeRule">需要排除的节点,格式为'A/B/C@Regex1,A/B/D@Regex2'</param>
        /// <returns></returns>
        public List<MifItem> GetStringMifItem(string includeRule,string uncludeRule)
        {
            List<MifItem> result = new List<MifItem>();
           
            if (HasData)
            {
                List<string> includeId = null;
                if (!string.IsNullOrEmpty(includeRule))
                {
                    // Each id must equal a root Id exactly; entries are not trimmed one by one, so
                    // spaces after commas stay part of the id.
                    includeId = includeRule.Trim().Split(',').ToList();
                }

                List<MifItem> uncludeMifItems = null;
                if (!string.IsNullOrEmpty(uncludeRule))
                {
                    //取得要排除的MifItem
                    Dictionary<string, string[]> uncludeMifItemsRules = new Dictionary<string, string[]>();
                    try
                    {
                        foreach (string item in uncludeRule.Trim().Split(','))
                        {
                            // Each entry needs exactly three '@'-separated parts: path, regex and
                            // parent level, for example Para/ParaLine/String@abc@2; entries of any
                            // other shape, or with an empty regex or level, are passed over
                            // without error.
                            string[] temp = item.Split('@');
                            int number = 0;
                            //rule字符串必须是有3个元素组成 且元素值不为空则说明规则有效
                            if (temp.Count() == 3 && !string.IsNullOrEmpty(temp[1]) && !string.IsNullOrEmpty(temp[2]))
                            {
                                if (int.TryParse(temp[2], out number))
                                {   //如果规则不正确问程序可能会崩溃
                                    // The level is checked against the number of '/' segments in
                                    // the path: A/B/C has 3, so level 3 is kept and level 4 is
                                    // dropped.
                                    int deep = temp[0].Split('/').Count();
                                    if (number <= deep)//规则有效性判断
                                    {
                                        // A later entry with the same path replaces an earlier
                                        // one.
                                        uncludeMifItemsRules[temp[0]] = new string[] { temp[1], temp[2] };
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception while splitting the rules is rethrown as ArgumentException
                        // with the expected format.
                        throw new ArgumentException("要排除的路径解析出错,格式为'A/B/C@Regex1,A/B/D@Regex2'");
                    }

                    if (uncludeMifItemsRules.Count > 0)
                    {
                        // Candidates come from the list returned by GetAllParallelMifItemList,
                        // matched on FullPath equal to the rule's path and a non-null Property.
                        List<MifItem> list = GetAllParallelMifItemList();
                        uncludeMifItems = new List<MifItem>();

                        foreach (var rItem in uncludeMifItemsRules)
                        {
                            //先取得所有的符合路径的项
                            List<MifItem> temp1 = list.Where(r => r.FullPath == rItem.Key && r.Property != null).ToList();
                            List<MifItem> temp2 = new List<MifItem>();

                            //在符合路径的项中过滤掉符合规则的
                            foreach (var item in temp1)
                            {
                                // The pattern is tested against the Property text without anchors,
                                // so it may match anywhere in it; an invalid pattern throws here,
                                // outside the try block above.
                                Regex regex = new Regex(rItem.Value[0]);
                                Match match = regex.Match(item.Property);
                                if (match.Success)
                                {
                                    temp2.Add(item);//把这些节点暂时放到一个集合里
                                    // n is 1 for the immediate parent, 2 for the grandparent, and
                                    // so on.
                                    MifItem temp3 = GetMifItemParent(item, int.Parse(rItem.Value[1]));//取得数字对应的MifItemParent
                                    // The ancestor, not the matched node, is excluded: with level
                                    // 2 on path Para/ParaLine/String, a matching String excludes
                                    // its Para and so every String in that paragraph; an ancestor
                                    // shared by several matches is added once.
                                    if (!uncludeMifItems.Contains(temp3))
                                    {
                                        uncludeMifItems.Add(temp3);//把这些节点的节点加到要排除的集合中
                                    }
                                }
                            }
                        }
                    }
                }
                // Either filter may be null, meaning no restriction of that kind; when both are
                // null every String under Para/ParaLine in every root is collected.
                this.AddStringMifItem(this.MifItemList, result, includeId, uncludeMifItems);
            }
            return result;
                     
        }
        /// <summary>
        /// 获取当前节点的第N个父节点
        /// </summary>                
        private MifItem GetMifItemParent(MifItem item, int depth)
        {           

            // Worked example: depth 1 returns item.Parent at once; depth 3 recurses twice and
            // returns the great-grandparent.
            depth--;
            if (depth == 0)
            {
                return item.Parent;
            }
            return GetMifItemParent(item.Parent, depth);
        }
        /// <summary>
        /// 取得所有的父节点，要倒过来
        /// </summary>       
        private void GetMifItemAllParent(MifItem item, List<MifItem> plist)
        {
            // The list starts with the node itself and ends with its root, so root-first order
            // needs a reverse.
            if (item.Parent != null)
            {
                plist.Add(item);
                GetMifItemAllParent(item.Parent, plist);
            }
            else
            {
                plist.Add(item);
            }
        }

        /// <summary>
        /// 基础函数,递归取得所有的String节点
        /// </summary>      
        private void AddStringMifItem(List<MifItem> Alllist, List<MifItem> mlist,List<string> inculdeIds, List<MifItem> uncludeMifItems)
        {
            foreach (MifItem item in Alllist)
            {
                // With an include list, a root not in the list is skipped; non-root nodes are
                // always descended into.
                if (inculdeIds != null && item.Parent == null && inculdeIds.Contains(item.Id) == false)
                {//如果此项不在要获取的ID里
                    continue;
                }
                // Excluded nodes are skipped along with their subtree; following siblings are
                // still visited.
                if (uncludeMifItems != null && uncludeMifItems.Contains(item))
                {//如果此项要排除掉
                    continue;
                }

                // Only String nodes directly in Para/ParaLine are collected.
                if (item.Id == "String" && item.Parent != null && item.Parent.Id == "ParaLine" && item.Parent.Parent != null && item.Parent.Parent.Id == "Para")
                {
                    mlist.Add(item);
                }

                // Unlike the other walker, ATbl and AFrame anchors are not expanded here; table
                // and frame text is found only by descending into the Tbls or AFrames roots when
                // they are included.
                if (item.Children != null && item.Children.Count > 0)
                {
                    AddStringMifItem(item.Children, mlist,inculdeIds,uncludeMifItems);
                }
            }
        }

        /// <summary>
        /// 读取mif文件
        /// </summary>        
        private bool Read()
        {
            // Reports true in every case; file and parse errors surface as exceptions from
            // ReadToObject instead.
            if (!string.IsNullOrEmpty(this.FileName))
            {
                ReadToObject();
                // The table and frame lookups filter the freshly built tree, so ReadToObject must
                // run first.
                FillTblDict();              
            }
            return true;
        }       

        /// <summary>
        /// 转化为item对象
        /// </summary>
        private void ReadToObject()
        {
            if (!string.IsNullOrEmpty(this.FileName))
            {
                // File.ReadAllText decodes as UTF-8 unless a byte order mark indicates another
                // encoding.
                string content = File.ReadAllText(this.FileName);
                StringReader reader = new StringReader(content);

                string alllineString = string.Empty;//所有的行
                int deep = 0;//深度

                List<MifItem> mllist = new List<MifItem>();

                int linenum = 0;
                #region 先取得所有的MifItem
                    while (alllineString != null)
                    {
                        linenum++;
                        alllineString = reader.ReadLine();
                        if (alllineString == null)
                        {
                            break;
                        }
                        alllineString = alllineString.Trim();
                        // Only the first character of the trimmed line decides its role; lines
                        // starting with neither '<' nor '>' are skipped and do not change the
                        // depth.
                        if (alllineString.StartsWith("<"))
                        {
                            // Because the name part may be empty, a line starting with '<' always
                            // matches, possibly giving an empty Id.
                            Regex regex = new Regex("<[A-Za-z0-9]*");
                            Match match = regex.Match(alllineString);

                            if (match.Success)
                            {
                                string matchvalue = match.Groups[0].Value.Substring(1).Trim();
                                MifItem item = new MifItem();
                                item.Depth = deep;
                                item.Id = matchvalue;

                                item.Line = linenum;
                                
                                // A '>' anywhere on the line marks a self-contained node with a
                                // property; otherwise the node opens a container, and later nodes
                                // sit one level deeper until a line starting with '>' closes it.
                                if (alllineString.IndexOf(">") != -1)
                                {
                                    // Property is the text between the tag name and the last '>',
                                    // e.g. "<TblID 5>" gives "5".
                                    string property = alllineString.Substring(match.Length + 1, alllineString.LastIndexOf(">") - match.Length - 1);
                                    item.Property = property.Trim();
                                }
                                else
                                {
                                    item.Children = new List<MifItem>();
                                    deep++;
                                }
                                mllist.Add(item);
                            }

                        }
                        else if (alllineString.StartsWith(">"))
                        {
                            // Closing lines only lower the depth; they create no node.
                            deep--;
                        }

                    }
                #endregion

                #region 建立结构关系

                    // Nodes are linked in file order by Depth: a deeper node becomes a child of
                    // the previous node, an equal-depth node shares the previous node's parent,
                    // and a shallower node shares the parent of the last node seen at its own
                    // depth.
                    MifItem pre = null;
                    Dictionary<int, MifItem> predict = new Dictionary<int, MifItem>();
                    foreach (MifItem item in mllist)
                    {
                        if (pre != null)
                        {
                            // Depth only grows after a container line, so a deeper node always
                            // follows a node whose Children list was created during parsing.
                            if (pre.Depth < item.Depth)
                            {
                                pre.Children.Add(item);
                                item.Parent = pre;
                            }
                            else if (pre.Depth == item.Depth)
                            {
                                // Two consecutive depth-0 nodes both stay roots.
                                if (pre.Parent != null)
                                {
                                    item.Parent = pre.Parent;
                                    pre.Parent.Children.Add(item);
                                }
                            }
                            else if (pre.Depth > item.Depth)
                            {
                                // predict holds the most recent node at each depth; depth-0 nodes
                                // have no parent and stay roots.
                                if (predict[item.Depth].Parent != null)
                                {
                                    item.Parent = predict[item.Depth].Parent;
                                    predict[item.Depth].Parent.Children.Add(item);
                                }
                            }
                        }
                        pre = item;
                        // Updated after linking, so the lookup above sees the earlier node at that
                        // depth, not the current one.
                        predict[item.Depth] = item;
                    }
                #endregion

                    // Roots are the depth-0 nodes in file order.
                    IEnumerable<MifItem> items = mllist.Where(r=>r.Depth == 0);
                    // Replaces any tree from an earlier file.
                    this.MifItemList = items.ToList();
            }
        }

        /// <summary>
        /// 取得Tbl对照表,主要用于：mif TextFlow>Para>ParaLine节点下会有ATbl节点,需要通过MifID来找到对应的Mif，于是就要用到此表
        /// </summary>        
        private void FillTblDict()
        {
            // Tbls is depth 0, Tbl depth 1 and TblID depth 2, so the depth filter keeps only ids
            // sitting directly in a top-level table or frame.
            List<MifItem> list = GetAllParallelMifItemList();
            // Maps each table's TblID value to its Tbl node and each frame's ID value to its Frame
            // node; a repeated id makes ToDictionary throw.
            TblDict = list.Where(r=>r.Depth ==2 && r.FullPath == "Tbls/Tbl/TblID").ToDictionary(r => r.Property, r => r.Parent); 
            FrameDict = list.Where(r => r.Depth == 2 && r.FullPath == "AFrames/Frame/ID").ToDictionary(r => r.Property, r => r.Parent); 
        }

        /// <summary>
        /// 取得Tbl节点字典
        /// </summary>        
        private Dictionary<string, MifItem> GetTblsDictItem()
        {
            Dictionary<string, MifItem> result = new Dictionary<string, MifItem>();
            // Builds the same table map from the first Tbls root's direct children, keeping the
            // first Tbl for a repeated TblID instead of throwing.
            MifItem item  = this.MifItemList.FirstOrDefault(r => r.Id == "Tbls");

            if (item != null && item.Children != null && item.Children.Count > 0)
            {
                foreach (MifItem citem in item.Children)
                {
                    MifItem tItem = citem.Children.FirstOrDefault(r => r.Id == "TblID");
                    if (tItem != null && tItem.Property != null)
                    {
                        if (!result.ContainsKey(tItem.Property))
                        {
                            result.Add(tItem.Property, citem);
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 取得所有的MifItem
        /// </summary>       
        public List<MifItem> GetAllParallelMifItemList()
        {
            // Delegates to the GetParallelMifItemList extension on the root list; FillTblDict and
            // the exclusion rules filter its result by Depth and FullPath.
            return MifItemList.GetParallelMifItemList();
        }
               
        /// <summary>
        /// Mif中的表格项
        /// </summary>      
        private Dictionary<string, MifItem> TblDict = new Dictionary<string, MifItem>();
        /// <summary>
        /// Maps a frame's ID property value to its Frame node; rebuilt with TblDict on each read
        /// and left unchanged by the walks.
        /// </summary>
        private Dictionary<string, MifItem> FrameDict = new Dictionary<string, MifItem>();
        
        /// <summary>
        /// Working copies consumed by the anchor-expanding walker; entries are removed as their
        /// anchors are met.
        /// </summary>
        private Dictionary<string, MifItem> tmpTblDict = new Dictionary<string, MifItem>();
        private Dictionary<string, MifItem> tmpFrameDict = new Dictionary<string, MifItem>();       
               
        
    }

}
