/*
 * Declares a generic delegate that takes three arguments and returns a result.
 */
using System.Linq.Expressions;

namespace Valdavia.VstoAddIn.Vsto
{
    public delegate TResult StandAloneLoginEventHander<User, Pwd, Url, TResult>(User arg1, Pwd arg2, Url arg3);
}
