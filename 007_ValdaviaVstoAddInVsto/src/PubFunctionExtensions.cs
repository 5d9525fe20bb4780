using System;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// PubFunction 的扩展方法写法：text.NeedTrans()、ex.TestMsg()
    /// </summary>
    public static class PubFunctionExtensions
    {
        public static bool NeedTrans(this string cellText)
        {
            return PubFunction.NeedTrans(cellText);
        }

        public static void TestMsg(this Exception ex)
        {
            PubFunction.TestMsg(ex);
        }
    }
}
