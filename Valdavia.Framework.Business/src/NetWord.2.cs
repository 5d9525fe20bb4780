/*
 * Uses the same loading and lookup scheme for words. Each NetWordType member except None names a
 * DLL under TranslateEngine in the work path, and the constructor loads each one once. GetWordJson
 * calls that DLL's TranslateWord export and returns its string result, or an empty string on any
 * failure.
 */
using System;
using System.Collections.Generic;
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 新网络查词
    /// </summary>
    public class NetWord : LockContextBoundObject
    {
        #region DLL-Api
        private delegate void TTranslateText(int aSrcLangID, int aTarLangID, ref object aTxt, ref object result);
        #endregion

        #region 属性
        //词典枚举
        public enum NetWordType
        {
            None = 0,
            YouDao,
            iciba,
            BJGuang,
            igimu,
            multitran
        }

        /// <summary>
        /// Holds an entry for every member except None; a value of 0 marks a DLL that failed to
        /// load.
        /// </summary>
        public Dictionary<NetWordType, int> DllHandleDict;
        #endregion

        #region vvfinal Methods
        public NetWord()
        {
            var dllFilePathPattern = @"TranslateEngine\{0}.dll"; //dll路径
            DllHandleDict = new Dictionary<NetWordType, int>();
            foreach (var item in Enum.GetValues(typeof(NetWordType)))
            {
                var type = (NetWordType)Enum.Parse(typeof(NetWordType), item.ToString());
                if (type == NetWordType.None)
                    continue;
                // The path is the work path, then TranslateEngine\, then the member name, then
                // .dll.
                var hDll = DllLoader.LoadLibrary(PubFunction.WorkPath() + string.Format(dllFilePathPattern, type));
                DllHandleDict.Add(type, hDll);
                if (hDll == 0)
                    PubFunction.TestMsg(string.Format("{0}.dll 加载失败!", type.ToString()));
            }
        }


        /// <summary>
        /// 获取Json结果
        /// </summary>
        /// <returns></returns>
        [LockAopMethod]
        public string GetWordJson(NetWordType type, int aSrcLangID, int aTarLangID, string aWord)
        {
            var result = string.Empty;
            try
            {
                // The export is resolved on every call. An unknown key such as None throws
                // KeyNotFoundException, which the catch below handles.
                var transAddress = DllLoader.GetAddress(DllHandleDict[type], "TranslateWord", typeof(TTranslateText));
                if (transAddress != null)
                {
                    object resultStr = string.Empty;
                    // aWord is boxed so it is marshalled by ref as a VARIANT, and the result
                    // starts as an empty string.
                    object wszSrc = aWord;
                    ((TTranslateText)transAddress)?.Invoke(aSrcLangID, aTarLangID, ref wszSrc, ref resultStr);
                    // A null result from the DLL makes ToString throw; the catch logs it and the
                    // method returns an empty string.
                    result = resultStr.ToString();
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(string.Format("{0}.dll 模块调用失败:{1}", type.ToString(), ex.Message));
            }
            return result;
        }
        #endregion
       
    }
}
