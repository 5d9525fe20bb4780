/*
 * Error response whose only field is the error message.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// StandAlone访问错误应答
    /// </summary>
    public class StandAloneVisitError
    {
        public string Error { get; set; }
    }
}
