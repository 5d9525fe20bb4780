/*
 * Wraps a native checking library loaded at run time. The constructor or Install loads the library
 * and creates its checker object. Each public wrapper then looks up its export by name, passes its
 * string arguments as ref object and calls it. Uninstall or the finalizer releases the checker
 * object and then the library. All wrappers share the _hDLL handle, which is zero when nothing is
 * loaded; in that case, or when an export cannot be found, they show a message and return early.
 * The expected sequence is SetLanID, then loading terms through AddTermToArr, AddTermFromFile or
 * ClearTerm, then CheckSentError, which reads its result back through EnumErrInfo.
 */
using System;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    public class CheckError
    {
        /// <summary>
        /// The file name is appended directly to PubFunction.WorkPath() with no separator inserted,
        /// so the full path depends on how that value ends.
        /// </summary>
        private const string DllName = "CheckError.dll";
        /// <summary>
        /// Module handle returned by DllLoader.LoadLibrary. Zero means not loaded, and every
        /// wrapper checks it before looking up an export.
        /// </summary>
        private int _hDLL;
        /// <summary>
        /// The delegate fields below are reassigned from GetAddress on every call to their wrapper,
        /// so each one only holds the most recent lookup.
        /// </summary>
        private TCreateCheckObj _CreateCheckObj;
        private TFreeCheckObj _FreeCheckObj;
        private TSetLanID _SetLanID;
        private DeAddTermToArr _AddTermToArr;
        private TAddTermFromFile _AddTermFromFile;
        private TClearTerm _ClearTerm;
        private TCheckSentError _CheckSentError;
        private TEnumErrInfo _EnumErrInfo;

        #region 注册Dll输出函数
        /// <summary>
        /// 构造对象，加载Dll
        /// </summary>
        public CheckError()
        {
            // Any exception while loading is swallowed. A failed construction then only shows up
            // later, as the wrappers' "not loaded" message.
            try
            {
                _hDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
                if (_hDLL == 0)
                {
                    Msg.ShowMsgBox("CheckError-Dll加载失败!");
                    return;
                }
                // If this export is missing, the library stays loaded but no checker object is
                // created, and no message is shown for that case.
                _CreateCheckObj = (TCreateCheckObj)DllLoader.GetAddress(_hDLL, "CreateCheckObj", typeof(TCreateCheckObj));
                if (_CreateCheckObj != null)
                {
                    _CreateCheckObj();
                }
            }
            catch (Exception){}
        }

        /// <summary>
        /// The finalizer runs FreeCheckObj and FreeLibrary unless Uninstall already ran.
        /// </summary>
        ~CheckError()
        {
            if (_hDLL != 0)
            {
                // The native checker object is freed while the library is still mapped, and only
                // then is the library unloaded.
                _FreeCheckObj = (TFreeCheckObj)DllLoader.GetAddress(_hDLL, "FreeCheckObj", typeof(TFreeCheckObj));
                if (_FreeCheckObj != null)
                {
                    _FreeCheckObj();
                }
                DllLoader.FreeLibrary(_hDLL);
            }
        }

        /// <summary>
        /// 安装
        /// </summary>
        public void Install()
        {
            try
            {
                // Repeats the constructor's loading and object creation and overwrites _hDLL.
                // Uninstall is what frees that handle and resets it to zero.
                _hDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
                if (_hDLL == 0)
                {
                    Msg.ShowMsgBox("CheckError-Dll加载失败!");
                    return;
                }
                _CreateCheckObj = (TCreateCheckObj)DllLoader.GetAddress(_hDLL, "CreateCheckObj", typeof(TCreateCheckObj));
                if (_CreateCheckObj != null)
                {
                    _CreateCheckObj();
                }
            }
            catch (Exception) {}
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public void Uninstall()
        {
            if (_hDLL != 0)
            {
                _FreeCheckObj = (TFreeCheckObj)DllLoader.GetAddress(_hDLL, "FreeCheckObj", typeof(TFreeCheckObj));
                if (_FreeCheckObj != null)
                {
                    _FreeCheckObj();
                }
                DllLoader.FreeLibrary(_hDLL);
                // After the reset, the finalizer skips the release steps and later wrapper calls
                // report the library as not loaded.
                _hDLL = 0;
            }
        }
        #endregion

        #region Dll输出函数的调用
        /// <summary>
        /// 设置库ID
        ///    SetLanID(TermDBFile,3079,1034)
        /// </summary>
        /// <param name="DBFile">词库文件</param>
        /// <param name="SrcLanID">源语言编号</param>
        /// <param name="TarLanID">目标字符串</param>
        public void SetLanID(string DBFile, int SrcLanID, int TarLanID)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _SetLanID = (TSetLanID)DllLoader.GetAddress(_hDLL, "SetLanID", typeof(TSetLanID));
            if (_SetLanID == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }
            // The string is boxed into an object local because the export takes it by reference,
            // under the interop layer's default marshalling for object.
            object dbFile = DBFile;
            _SetLanID(ref dbFile, SrcLanID, TarLanID);
        }

        /// <summary>
        /// 添加术语
        /// </summary>
        /// <param name="TermList">术语列表</param>
        public void AddTermToArr(string[] TermList)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _AddTermToArr = (DeAddTermToArr)DllLoader.GetAddress(_hDLL, "AddTermToArr", typeof(DeAddTermToArr));
            if (_AddTermToArr == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }
            // Each term is followed by CRLF, so {"a", "b"} becomes "a\r\nb\r\n". An empty array
            // sends an empty string, and a null array throws before the export is called.
            System.Text.StringBuilder aRow = new System.Text.StringBuilder();
            for (int i = 0; i < TermList.Length; i++)
            {
                aRow.Append(TermList[i] + "\r\n");
            }
            object arrList = aRow.ToString();
            _AddTermToArr(ref arrList);
        }

        /// <summary>
        /// 从外部文件中添加术语
        /// </summary>
        /// <param name="TermFile">术语文件</param>
        public void AddTermFromFile(string TermFile)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _AddTermFromFile = (TAddTermFromFile)DllLoader.GetAddress(_hDLL, "AddTermFromFile", typeof(TAddTermFromFile));
            if (_AddTermFromFile == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }
            object termFile = TermFile;
            _AddTermFromFile(ref termFile);
        }

        /// <summary>
        /// 清除术语库
        /// </summary>
        public void ClearTerm()
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _ClearTerm = (TClearTerm)DllLoader.GetAddress(_hDLL, "ClearTerm", typeof(TClearTerm));
            if (_ClearTerm == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }
            _ClearTerm();
        }

        /// <summary>
        /// 检查句子错误
        /// </summary>
        /// <param name="SrcText">原文</param>
        /// <param name="TarText">译文</param>
        /// <param name="iType">检查项(0-单项出错,1-所有检查项出错)</param>
        /// <returns></returns>
        public string CheckSentError(string SrcText, string TarText, int iType)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return "";
            }
            _CheckSentError = (TCheckSentError)DllLoader.GetAddress(_hDLL, "CheckSentError", typeof(TCheckSentError));
            if (_CheckSentError == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return "";
            }
            object srcText = SrcText;
            object tarText = TarText;
            // This export does not return the check result. The result is read back afterwards
            // through EnumErrInfo, using the caller's iType.
            _CheckSentError(ref srcText, ref tarText);
            // An empty return can mean either no errors or a load or lookup failure above; this
            // method does not tell them apart.
            string result = "";
            EnumErrInfo(iType, out result);
            return result;
        }

        /// <summary>
        /// 枚举错误
        /// </summary>
        /// <param name="iType">枚举类型(0-指定类型的错误提示,1-所有类型的错误提示)</param>
        /// <param name="sErrInfo">错误信息</param>
        public void EnumErrInfo(int iType, out string sErrInfo)
        {
            sErrInfo = "";
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _EnumErrInfo = (TEnumErrInfo)DllLoader.GetAddress(_hDLL, "EnumErrInfo", typeof(TEnumErrInfo));
            if (_EnumErrInfo == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }

            // Seeded with an empty string so the export receives a string value. If the export
            // leaves it null, sErrInfo keeps its empty default.
            object errInfo = "";
            _EnumErrInfo(iType, ref errInfo);
            if (errInfo != null)
            {
                sErrInfo = errInfo.ToString();
            }
        }
        #endregion

        #region Dll输出函数声明
        /// <summary>
        /// These signatures must match the exported functions exactly. String arguments travel as
        /// ref object, and none of the exports returns a value.
        /// </summary>
        private delegate void TCreateCheckObj();
        private delegate void TSetLanID(ref object DBFile, int SrcLanID, int TarLanID);
        private delegate void DeAddTermToArr(ref object sArrList);
        private delegate void TAddTermFromFile(ref object TermFile);
        private delegate void TCheckSentError(ref object SrcText, ref object TarText);
        private delegate void TEnumErrInfo(int iType, ref object sErrInfo);
        private delegate void TClearTerm();
        private delegate void TFreeCheckObj();
        #endregion
    }
}
