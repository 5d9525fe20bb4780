namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 匹配术语（WTM语料应答 match_term 与本地术语库 GetTerms 的元素）
    /// </summary>
    public class MatchTerm
    {
        public string Source { get; set; }
        public string Target { get; set; }
        public string SourceStr { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// 行业名称
        /// </summary>
        public string Speciality { get; set; }
        /// <summary>
        /// 行业ID（SysConfig.HangYeDict的键）
        /// </summary>
        public string SpecilatyId { get; set; }
        public bool AuditTag { get; set; }
        /// <summary>
        /// 1 为已审批
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 添加时间（Unix秒）
        /// </summary>
        public double Addtime { get; set; }
        public TermComeFrom TermFrom { get; set; }
    }
}
