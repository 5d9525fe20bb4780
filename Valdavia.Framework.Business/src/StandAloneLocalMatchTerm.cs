namespace Valdavia.Framework.Business
{
    /// <summary>
    /// StandAlone本地术语
    /// </summary>
    public class StandAloneLocalMatchTerm
    {
    }
}
