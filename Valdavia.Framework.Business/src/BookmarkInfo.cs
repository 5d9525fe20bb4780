/*
 * Plain data holder for a bookmark: its name, a paragraph ID, bkStartIndex, paraContent, Text and
 * an integer BookmarkType, with no logic of its own.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 书签实体
    /// </summary>
    public class BookmarkInfo
    {
        /// <summary>
        /// 书签 属性
        /// </summary>
        public string BookmarkName { get; set; }

        public int ParaID { get; set; }

        public int bkStartIndex { get; set; }

        public string paraContent { get; set; }

        public string Text { get; set; }

        public int BookmarkType { get; set; }
    }

}
