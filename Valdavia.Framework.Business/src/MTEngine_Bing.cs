/*
 * Wraps a native translation library. The constructor loads it once from the working path and
 * keeps the integer handle. Each TranslateText call looks up the exported TranslateText function,
 * passes the text and the result as ref Object arguments, and converts the returned object to a
 * string.
 */
using System;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// Bing翻译引擎（TranslateEngine\bing.dll 的 TranslateText）
    /// </summary>
    public class MTEngine_Bing : MTEngine
    {
        private const string BingDllName = @"TranslateEngine\bing.dll";
        private delegate int TTranslateText4Bing(int srcLanguageId, int tarLanguageId, ref Object aTxt, ref Object Ret);
        private int _hBingDLL = 0;

        public MTEngine_Bing()
        {
            _hBingDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + BingDllName);
            // A handle of 0 means the load failed. This is only logged here and reported again on
            // each translation.
            if (_hBingDLL == 0) PubFunction.TestMsg("_hBingDLL 加载失败!");
        }

        public override void TranslateText(int srcLanID, int tarLanID, string aTxt, out string Ret)
        {
            Ret = "";
            Object objE = aTxt;
            Object objResult = "";
            // Neither failure check returns, so execution always reaches the call below; any
            // exception it throws is logged by the catch and leaves Ret empty.
            if (_hBingDLL == 0)
            {
                Msg.ShowMsgBoxBySys("错误提示", "Dll加载失败！", MsgType.MsgAppErr);
            }
            TTranslateText4Bing translateText = (TTranslateText4Bing)DllLoader.GetAddress(_hBingDLL, "TranslateText", typeof(TTranslateText4Bing));
            if (translateText == null)
            {
                Msg.ShowMsgBoxBySys("错误提示", "Dll函数获取失败！", MsgType.MsgAppErr);
            }
            try
            {
                translateText(srcLanID, tarLanID, ref objE, ref objResult);
                PubFunction.TestMsg("Bing翻译了" + srcLanID + "-" + tarLanID + "-" + aTxt + "-" + objResult);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("Bing翻译出错了:", ex);
            }
            // objResult starts as the empty string, so Ret changes only if the native call stores
            // a non-null result.
            if (objResult != null)
                Ret = objResult.ToString();
        }
    }
}
