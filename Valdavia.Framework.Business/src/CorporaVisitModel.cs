namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 语料访问方式（SysConfig.UseUnofficial 的取值）
    /// </summary>
    public class CorporaVisitModel
    {
        /// <summary>
        /// 全部语料（包括未审批的）
        /// </summary>
        public const int AllCorpora = 1;
    }
}
