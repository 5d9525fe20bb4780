/*
 * Wraps a native translation library that the constructor loads once from the work path. Each
 * TranslateText call looks up the library's exported TranslateText function and passes the
 * language IDs and boxed text by reference. It returns the result as a string.
 */
using System;
using System.Diagnostics;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    public class MTEngine_Google : MTEngine
    {
        const string GoogleDllName = "TranslateEngine\\google.dll";
        Stopwatch stopWatch;
        /// <summary>
        /// Zero means LoadLibrary failed. This is only reported, and construction still completes.
        /// </summary>
        int _hGoogleDLL = 0;
        private delegate int TTranslateText4Google(int srcLanguageId, int tarLanguageId, ref Object aTxt, ref Object Ret);
        private TTranslateText4Google _TranslateText4Google;
        public MTEngine_Google()
        {
            
            // 加载用于Google翻译的动态链接库
            _hGoogleDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + MTEngine_Google.GoogleDllName);
            if (_hGoogleDLL == 0)
                PubFunction.TestMsg("_hGoogleDLL 加载失败!");
            stopWatch = new Stopwatch();
        }

        public override void TranslateText(int srcLanID, int tarLanID, string aTxt, out string Ret)
        {
            // Ret starts empty, so callers get "" if the native call throws.
            Ret = "";

            Object objE = (Object)aTxt;
            Object objResult = (Object)"";

            if (_hGoogleDLL == 0)
            {
                Msg.ShowMsgBoxBySys("错误提示", "Dll加载失败！", MsgType.MsgAppErr);
            }

            // 从Google翻译的动态链接库_hGoogleDLL获取函数TranslateText
            _TranslateText4Google = (TTranslateText4Google)DllLoader.GetAddress(_hGoogleDLL, "TranslateText", typeof(TTranslateText4Google));
            if (_TranslateText4Google == null)
            {
                Msg.ShowMsgBoxBySys("错误提示", "Dll函数获取失败！", MsgType.MsgAppErr);
            }

            try
            {
                // objResult is passed by ref so the library can replace the boxed empty string
                // with its output. Exceptions are logged and swallowed.
                _TranslateText4Google(srcLanID, tarLanID, ref objE, ref objResult);
                PubFunction.TestMsg("google翻译了" + srcLanID + "-" + tarLanID + "-" + aTxt + "-" + objResult.ToString());
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("google翻译出错了:" , ex);
            }
            if (objResult != null)
                Ret = objResult.ToString();
        }
    }
}
