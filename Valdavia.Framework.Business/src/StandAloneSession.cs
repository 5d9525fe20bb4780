/*
 * Login response holding a success flag and the session token.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// StandAlone登录应答
    /// </summary>
    public class StandAloneSession
    {
        public bool Result { get; set; }
        public string Token { get; set; }
    }
}
