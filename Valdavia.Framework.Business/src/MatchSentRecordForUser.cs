namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 本地语料匹配句对
    /// </summary>
    public class MatchSentRecordForUser
    {
        public string src;
        public string tar;
        /// <summary>
        /// 匹配率（0-1的小数）
        /// </summary>
        public double machRate;
    }
}
