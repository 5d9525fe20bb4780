namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 用户角色
    /// </summary>
    public enum RoleVisitorMode
    {
        /// <summary>
        /// 未定义（匿名）
        /// </summary>
        UNDEFINE = 0,
        Anonymous = UNDEFINE,
        Default = UNDEFINE,
        /// <summary>
        /// 译员
        /// </summary>
        TR = 1,
        Translator = TR,
        SheetView = TR,
        /// <summary>
        /// 审校
        /// </summary>
        PR = 2,
        Reviewer = PR,
        Evaluator = PR,
        RevisedView = PR,
        /// <summary>
        /// 只读
        /// </summary>
        Read = 3,
        /// <summary>
        /// 管理员
        /// </summary>
        Manager = 4
    }
}
