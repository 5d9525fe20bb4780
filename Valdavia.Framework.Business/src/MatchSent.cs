namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 匹配句对（WTM语料应答 match_sentence 的元素）
    /// </summary>
    public class MatchSent
    {
        public string Source { get; set; }
        public string Target { get; set; }
        public string Username { get; set; }
        public string Tmtype { get; set; }
        public string AuditStatus { get; set; }
        /// <summary>
        /// 匹配率（百分数）
        /// </summary>
        public double MatchRate { get; set; }
        /// <summary>
        /// 1 为已审批
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 添加时间（Unix秒）
        /// </summary>
        public double Addtime { get; set; }
    }
}
