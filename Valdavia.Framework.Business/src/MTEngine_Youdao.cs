/*
 * Wraps the Youdao native translation library. The constructor loads the DLL from the working path
 * once and keeps its handle. Every TranslateText call then resolves the exported TranslateText
 * entry point, passes the text and the result slot by ref as Object, and turns the returned object
 * into a string.
 */
using System;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// Youdao翻译引擎（TranslateEngine\YouDao.dll 的 TranslateText）
    /// </summary>
    public class MTEngine_Youdao : MTEngine
    {
        private const string YoudaoDllName = @"TranslateEngine\YouDao.dll";
        private delegate int TTranslateText4Youdao(int srcLanguageId, int tarLanguageId, ref Object aTxt, ref Object Ret);
        private int _hYoudaoDLL = 0;

        public MTEngine_Youdao()
        {
            _hYoudaoDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + YoudaoDllName);
            // A zero handle marks a failed load, which is logged now and reported again on every
            // translation attempt.
            if (_hYoudaoDLL == 0) PubFunction.TestMsg("_hYoudaoDLL 加载失败!");
        }

        public override void TranslateText(int srcLanID, int tarLanID, string aTxt, out string Ret)
        {
            Ret = "";
            Object objE = aTxt;
            Object objResult = "";
            // These checks only show a message and do not return, so the call below always runs;
            // its exceptions are logged and leave Ret as the empty string.
            if (_hYoudaoDLL == 0)
            {
                Msg.ShowMsgBoxBySys("错误提示", "Dll加载失败！", MsgType.MsgAppErr);
            }
            TTranslateText4Youdao translateText = (TTranslateText4Youdao)DllLoader.GetAddress(_hYoudaoDLL, "TranslateText", typeof(TTranslateText4Youdao));
            if (translateText == null)
            {
                Msg.ShowMsgBoxBySys("错误提示", "Dll函数获取失败！", MsgType.MsgAppErr);
            }
            try
            {
                translateText(srcLanID, tarLanID, ref objE, ref objResult);
                PubFunction.TestMsg("Youdao翻译了" + srcLanID + "-" + tarLanID + "-" + aTxt + "-" + objResult);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("Youdao翻译出错了:", ex);
            }
            // Ret remains empty unless the native call puts a non-null object in objResult, which
            // starts as "".
            if (objResult != null)
                Ret = objResult.ToString();
        }
    }
}
