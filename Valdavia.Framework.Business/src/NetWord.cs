/*
 * Loads one native dictionary library per NetWordType except None when the object is built, and
 * stores each handle by type in DllHandleDict. GetWordJson picks a type's handle, looks up that
 * library's TranslateWord export, and passes the word and language IDs as boxed objects by
 * reference. Errors are logged and yield an empty string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    public class NetWord : LockContextBoundObject
    {
        public enum NetWordType
        {
            None,
            YouDao,
            iciba,
            BJGuang,
            igimu,
            multitran
        }
        #region 构造函数
        public NetWord()
        {

            // {0} takes the enum name, so YouDao loads TranslateEngine\YouDao.dll under the work
            // path.
            string fileName = "TranslateEngine\\{0}.dll";
            DllHandleDict = new Dictionary<NetWordType, int>();

            foreach (var item in Enum.GetValues(typeof(NetWordType)))
            {
                NetWordType type = (NetWordType)Enum.Parse(typeof(NetWordType), item.ToString());
                if (type == NetWordType.None)
                    continue;
                int DllHandle = DllLoader.LoadLibrary(PubFunction.WorkPath() + string.Format(fileName,type.ToString()));
                // A failed load is still stored with handle 0, so every type other than None has a
                // key.
                DllHandleDict.Add(type, DllHandle);
                if (DllHandle == 0)
                {
                    PubFunction.TestMsg(string.Format("{0}.dll 加载失败!",type.ToString()));
                }
            }
        }

        #endregion

        #region 加载网络词典模块
        public Dictionary<NetWordType, int> DllHandleDict;
        #endregion
        private delegate void TTranslateText(int aSrcLangID, int aTarLangID, ref Object aTxt, ref Object result);

        [LockAopMethod]
        public string GetWordJson(NetWordType type,int aSrcLangID, int aTarLangID, string aWord)
        {
            string html = string.Empty;
            try
            {
                // Passing None finds no key and throws KeyNotFoundException, which the catch logs
                // before "" is returned.
                TTranslateText _TranslateText = (TTranslateText)DllLoader.GetAddress(DllHandleDict[type], "TranslateWord", typeof(TTranslateText));
                if (_TranslateText != null)
                {
                    Object result = string.Empty;
                    Object objE = (Object)aWord;
                    _TranslateText(aSrcLangID, aTarLangID, ref objE, ref result);
                    // result starts as string.Empty, so if the library leaves it unchanged the
                    // return is empty.
                    html = result.ToString();
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(string.Format("{0}.dll 模块调用失败:{1}",type.ToString(), ex.Message));
            }
            return html;
        }

    }
}
