/*
 * Loads one native DLL per NetSentenceType member from TranslateEngine under the work path and
 * keeps the handles in DllHandleDict. GetSentenceJson calls the chosen DLL's TranslateWord export
 * and returns its result string. The export is resolved again on every call, and any failure is
 * logged and yields an empty string.
 */
using System;
using System.Collections.Generic;
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 新网络查句
    /// </summary>
    public class NetSentence : LockContextBoundObject
    {
        #region DLL-Api
        private delegate void TTranslateText(int aSrcLangID, int aTarLangID, ref object aTxt, ref object result);
        #endregion

        #region 属性
        //词典枚举
        public enum NetSentenceType
        {
            /// <summary>
            /// None has no DLL and is skipped while loading, so it gets no entry in DllHandleDict.
            /// </summary>
            None = 0,
            YouDaoSent,
            icibaSent,
            jukuu,
            igimusent
        }

        /// <summary>
        /// Public and mutable. It holds a handle for each member except None, including 0 for DLLs
        /// that failed to load.
        /// </summary>
        public Dictionary<NetSentenceType, int> DllHandleDict;
        #endregion

        #region vvfinal Methods
        public NetSentence()
        {
            var dllFilePathPattern = @"TranslateEngine\{0}.dll"; //dll路径
            DllHandleDict = new Dictionary<NetSentenceType, int>();
            // Each value's name is parsed back to the enum and formatted into the path, so each
            // member maps to a DLL file of exactly that name.
            foreach (var item in Enum.GetValues(typeof(NetSentenceType)))
            {
                var type = (NetSentenceType)Enum.Parse(typeof(NetSentenceType), item.ToString());
                if (type == NetSentenceType.None)
                    continue;
                var hDll = DllLoader.LoadLibrary(PubFunction.WorkPath() + string.Format(dllFilePathPattern, type));
                // The handle is recorded before the failure check, so a failed load still gets a
                // dictionary entry of 0.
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
        public string GetSentenceJson(NetSentenceType type, int aSrcLangID, int aTarLangID, string aWord)
        {
            var result = string.Empty;
            try
            {
                // Passing None throws KeyNotFoundException here; the catch logs it and the method
                // returns an empty string.
                var transAddress = DllLoader.GetAddress(DllHandleDict[type], "TranslateWord", typeof(TTranslateText));
                if (transAddress != null)
                {
                    object resultStr = string.Empty;
                    object wszSrc = aWord;
                    ((TTranslateText)transAddress)?.Invoke(aSrcLangID, aTarLangID, ref wszSrc, ref resultStr);
                    // If the DLL sets the result to null, ToString throws and the catch returns
                    // the empty string.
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
