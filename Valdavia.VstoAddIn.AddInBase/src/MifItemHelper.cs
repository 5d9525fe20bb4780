/*
 * Flattens a MifItem tree into one list in pre-order. Each node is added before its descendants,
 * and siblings keep their order. The list holds the same node objects, so changes made through it
 * change the tree.
 */
using System.Collections.Generic;

namespace Valdavia.VstoAddIn.AddInBase
{
    public static class MifItemHelper
    {
        /// <summary>
        /// 取得所有的Mif节点
        /// </summary>      
        public static List<MifItem> GetParallelMifItemList(this List<MifItem> mifItemList)
        {
            List<MifItem> parallelMifItemList = new List<MifItem>();
            // An empty input list returns a new empty list.
            if (mifItemList.Count > 0)
            {
                FillParallelMifItemList(mifItemList, parallelMifItemList);
            }
            return parallelMifItemList;

        }

        /// <summary>
        /// 取得所有的Mif节点
        /// </summary>      
        private static void FillParallelMifItemList(List<MifItem> mifItems, List<MifItem> parallelMifItemList)
        {
            foreach (var item in mifItems)
            {
                parallelMifItemList.Add(item);
                if (item.Children != null && item.Children.Count > 0)
                {
                    // Recurses only into non-empty Children lists. Null and empty child lists are
                    // skipped alike.
                    FillParallelMifItemList(item.Children, parallelMifItemList);
                }
            }
        }
    }
}
