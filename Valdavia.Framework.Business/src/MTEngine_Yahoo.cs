/*
 * Wraps the TranslateText export of a native library under the work path as an MTEngine. The
 * constructor loads the library once and keeps its handle. Each TranslateText call resolves the
 * export again, passes the text boxed as an object by reference and reads the translation back
 * from a second by-ref object.
 */
using System.Data.SQLite;
using System.Windows.Forms;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 雅虎引擎
    /// </summary>
    class MTEngine_Yahoo : MTEngine
    {
        private delegate int TTranslateText4Yahoo(
            int srcLanguageId,
            int tarLanguageId,
            ref object aTxt,
            ref object Ret);
        private TTranslateText4Yahoo _TranslateText4Yahoo;

        private const string YahooDllName = @"TranslateEngine\yahoo.dll";

        private int _hYahooDLL = 0;

        public MTEngine_Yahoo()
        {
            _hYahooDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + YahooDllName);
            if (_hYahooDLL == 0) PubFunction.TestMsg("_hYahooDLL 加载失败!");
        }

        /// <summary>
        /// 翻译文本
        /// </summary>
        /// <param name="srcLanID"></param>
        /// <param name="tarLanID"></param>
        /// <param name="aTxt"></param>
        /// <param name="Ret"></param>
        public override void TranslateText(int srcLanID, int tarLanID, string aTxt, out string Ret)
        {
            // Ret starts empty, so the result is an empty string unless the native call writes a
            // non-null object into b.
            Ret = "";
            object a = aTxt;
            object b = "";
            if (_hYahooDLL == 0)
            {
                Msg.ShowMsgBoxBySys("错误提示", "Dll加载失败！", MsgType.MsgAppErr);
            }

            _TranslateText4Yahoo = (TTranslateText4Yahoo)DllLoader.GetAddress(_hYahooDLL, "TranslateText", typeof(TTranslateText4Yahoo));
            if (_TranslateText4Yahoo == null)
            {
                Msg.ShowMsgBoxBySys("错误提示", "Dll函数获取失败！", MsgType.MsgAppErr);
            }

            // Exceptions from the native call are logged and swallowed, so the caller cannot tell
            // a failure from an empty translation.
            try
            {
                _TranslateText4Yahoo(srcLanID, tarLanID, ref a, ref b);
                PubFunction.TestMsg("雅虎翻译了" + srcLanID.ToString() + "-" + tarLanID.ToString() + "-" + aTxt + "-" + b.ToString());
            }
            catch
            {
                PubFunction.TestMsg("Yahoo翻译出错了:");
            }
            if (b != null) Ret = b.ToString();             
        }
    }
}
