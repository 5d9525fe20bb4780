namespace Valdavia.Framework.Business
{
    /// <summary>
    /// StandAlone句对数据结构
    /// </summary>
    public class StandAloneMatchSentTY
    {
        public string Target { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// 添加时间（Unix秒）
        /// </summary>
        public double Addtime { get; set; }
        public double MatchRate { get; set; }
        public int Status { get; set; }
    }
}
