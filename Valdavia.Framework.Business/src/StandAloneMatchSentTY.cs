namespace Valdavia.Framework.Business
{
    /// <summary>
    /// StandAlone句对数据结构：单机公共库返回的匹配句（Target、Username、Addtime（Unix秒）、MatchRate、Status），
    /// 与协同服务器的匹配句同形
    /// </summary>
    public class StandAloneMatchSentTY : MatchSent
    {
    }
}
