/*
 * Wraps a native library loaded at run time from the work path and exposes its term,
 * sentence-splitting and query functions as managed methods. The constructor loads the library and
 * calls its create export, and Uninstall calls the free export and then unloads the library. Each
 * public call checks the load handle and looks up its export by name anew. If the library or
 * export is missing, the call shows a message box and returns false or leaves its ref output
 * untouched. Strings are boxed into object locals and passed by ref, and text results come back
 * through the same kind of slot.
 */
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using System.IO;
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// WattUnicode Dll:WattUnicodeForVsto.dll 质疑添加
    /// </summary>
    public class WattUnicode : LockContextBoundObject
    {
        #region 质疑添加
        //声明函数
        private delegate void TCreateWattObj();
        private delegate void TFreeWattObj();
        /// <summary>
        /// Every string argument is typed ref object, which interop marshals by default as a
        /// VARIANT passed by reference, so the native side can read the value and also replace it.
        /// </summary>
        private delegate bool TAddZhiYi(ref object src, ref object tar, ref object xmid, ref object docid, ref object userid);
        /// <summary>
        /// The language IDs and the term-level count go by value; every other argument is a boxed
        /// string passed by reference.
        /// </summary>
        private delegate void TSetPrjInfo(ref object WorkingPath, ref object DBFile, int SrcLanID, int TarLanID,
                                               ref object ProjectID, ref object DocID, ref object HangYe, ref object AddUserID, ref object AddUserType, int TermLeverNum);
        private delegate void TGetTerms(ref object Src, ref object sTermList);
        private delegate void TWrapSentence(ref object src, ref object sSentList);
        private delegate void TWrapSentencePos(ref object src, ref object sSentList);
        private delegate bool TAddTerm(ref object sSrc, ref object sTar, ref object Speciality, ref object sXMID, ref object sUserID);
        /// <summary>
        /// Bound to the export named "ExportTerms", not "ExportTerm".
        /// </summary>
        private delegate bool TExportTerm(int SrcLanID, int TarLanID, ref object hangYe, ref object TermFile);

        //Dll文件名字
        private const string DllName = "WattUnicodeForVsto.dll";

        //声明函数变量
        private TAddZhiYi _AddZhiYi;
        /// <summary>
        /// Each field is reassigned on every call, so it holds only the most recent lookup and is
        /// not a cache that skips GetAddress.
        /// </summary>
        private TCreateWattObj _CreateWattObj;
        private TFreeWattObj _FreeWattObj;
        private TSetPrjInfo _SetPrjInfo;
        private TGetTerms _GetTerms;
        private TWrapSentence _WrapSentence;
        private TWrapSentencePos _WrapSentencePos;
        private TAddTerm _AddTerm;
        private TExportTerm _ExportTerm;

        //Dll句柄
        private int _hDLL = 0;
        /// <summary>
        /// A handle of 0 means the load failed: the create call is skipped, and every method then
        /// shows "Dll加载失败!". If the library loads but CreateWattObj is missing, the handle stays
        /// non-zero and later calls still try their own exports.
        /// </summary>
        public WattUnicode()
        {
            PubFunction.TestMsg(PubFunction.WorkPath() + DllName);
            _hDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("WattUnicodeForVsto.dll Dll加载失败!");
                return;
            }
            _CreateWattObj = (TCreateWattObj)DllLoader.GetAddress(_hDLL, "CreateWattObj", typeof(TCreateWattObj));
            if (_CreateWattObj != null) _CreateWattObj();
        }
        ~WattUnicode()
        {

        }
        /// <summary>
        /// 撤销DLL
        /// </summary>
        public void Uninstall()
        {
            if (_hDLL != 0)
            {
                // FreeWattObj is called before FreeLibrary because its code lives inside the
                // library; after unloading, that address can no longer be called.
                _FreeWattObj = (TFreeWattObj)DllLoader.GetAddress(_hDLL, "FreeWattObj", typeof(TFreeWattObj));
                if (_FreeWattObj != null) _FreeWattObj();
                DllLoader.FreeLibrary(_hDLL);
            }
        }

        /// <summary>
        /// 添加质疑
        /// </summary>
        /// <param name="sSrc">源语言文本</param>
        /// <param name="sTar">目标语言文本</param>
        /// <param name="sXMID">项目编码</param>
        /// <param name="sDocID">文档编码</param>
        /// <param name="sUserID">添加人编码</param>
        [LockAopMethodAttribute]
        public bool AddZhiYi(string sSrc, string sTar, string sXMID, string sDocID, string sUserID)
        {
            // Returns false when the library or the export is missing; otherwise it returns the
            // native result unchanged.
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return false;
            }
            else
            {
                _AddZhiYi = (TAddZhiYi)DllLoader.GetAddress(_hDLL, "AddZhiYi", typeof(TAddZhiYi));
                if (_AddZhiYi == null)
                {
                    Msg.ShowMsgBox("Dll函数获取失败!");
                    return false;
                }
                else
                {
                    object src = sSrc;
                    object tar = sTar;
                    object docid = sDocID;
                    object xmid = sXMID;
                    object userid = sUserID;
                    // The log joins the values with '-' in the order source, target, document,
                    // project, user, e.g. "a-b-D1-P1-U1"; the native call takes project before
                    // document.
                    PubFunction.TestMsg("添加质疑", sSrc + "-" + sTar + "-" + sDocID + "-" + sXMID + "-" + sUserID);
                    return _AddZhiYi(ref src, ref tar, ref xmid, ref docid, ref userid);
                }
            }
        }

        /// <summary>
        /// 设置项目相关信息
        /// </summary>
        /// <param name="WorkingPath">项目工作目录</param>
        /// <param name="DBFile">术语库文件名称，没有则为“”</param>
        /// <param name="SrcLanID">源语言ID</param>
        /// <param name="TarLanID">目标语言ID</param>
        /// <param name="ProjectID">项目ID</param>
        /// <param name="DocID">文档ID</param>
        /// <param name="HangYe">行业</param>
        /// <param name="AddUserID">用户ID</param>
        /// <param name="AddUserType">用户类型</param>
        /// <param name="TermLeverNum">术语等级数量</param>
        public void SetPrjInfo(string WorkingPath, string DBFile, int SrcLanID, int TarLanID,
                                               string ProjectID, string DocID, string HangYe, string AddUserID, string AddUserType, int TermLeverNum)
        {
            // This call returns nothing, so a missing library or export produces only the message
            // box, and the caller cannot detect the failure.
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
            }
            else
            {
                _SetPrjInfo = (TSetPrjInfo)DllLoader.GetAddress(_hDLL, "SetPrjInfo", typeof(TSetPrjInfo));
                if (_SetPrjInfo == null)
                {
                    Msg.ShowMsgBox("Dll函数获取失败!");
                    return;
                }
                else
                {
                    object workingPath = WorkingPath;
                    object dbFile = DBFile;
                    object projectID = ProjectID;
                    object docID = DocID;
                    object hangye = HangYe;
                    object addUserID = AddUserID;
                    object addUserType = AddUserType;
                    _SetPrjInfo(ref workingPath, ref dbFile, SrcLanID, TarLanID, ref projectID, ref docID, ref hangye, ref addUserID,
                        ref addUserType, TermLeverNum);
                }
            }
        }

        [LockAopMethodAttribute]
        public void GetTerms(string Src, ref string sTermList)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            else
            {
                _GetTerms = (TGetTerms)DllLoader.GetAddress(_hDLL, "GetTerms", typeof(TGetTerms));
                if (_GetTerms == null)
                {
                    Msg.ShowMsgBox("Dll函数获取失败!");
                    return;
                }
                else
                {
                    object src = Src;
                    // Seeded with "" so the slot starts as a string. A null handed back becomes ""
                    // rather than failing on ToString, and on any early return the caller's
                    // sTermList keeps its old value.
                    object term = "";
                    _GetTerms(ref src, ref term);
                    if (term == null) sTermList = ""; else sTermList = term.ToString();
                }
            }
        }

        /// <summary>
        /// 术语表导出
        /// </summary>
        [LockAopMethodAttribute]
        public bool ExportTerm(int SrcLanID, int TarLanID, string hangYe, string TermFile)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return false;
            }
            else
            {
                _ExportTerm = (TExportTerm)DllLoader.GetAddress(_hDLL, "ExportTerms", typeof(TExportTerm));
                if (_ExportTerm == null)
                {
                    Msg.ShowMsgBox("Dll函数获取失败!");
                    return false;
                }
                else
                {
                    object hydm = hangYe;
                    object file = TermFile;
                    // The native bool result is not used. Success is judged by whether a file
                    // exists at the path read from file after the call, since the ref slot may
                    // have been rewritten. A null TermFile makes file.ToString() throw unless the
                    // native side fills the slot.
                    _ExportTerm(SrcLanID, TarLanID, ref hydm, ref file);
                    return System.IO.File.Exists(file.ToString());
                }
            }
        }

        /// <summary>
        /// 切分句子
        /// </summary>
        [LockAopMethodAttribute]
        public void WrapSentence(string src, ref string sSentList)
        {
            // These locals are built before the handle check; the early returns leave sSentList as
            // the caller passed it.
            object Src = src;
            object v = "";
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            else
            {
                _WrapSentence = (TWrapSentence)DllLoader.GetAddress(_hDLL, "WrapSentence", typeof(TWrapSentence));
                if (_WrapSentence == null)
                {
                    Msg.ShowMsgBox("Dll函数获取失败!");
                    return;
                }
                else
                {
                    _WrapSentence(ref Src, ref v);
                    // A null result maps to "", so on success the caller always gets a string.
                    if (v == null) sSentList = ""; else sSentList = v.ToString();
                }
            }
        }

        /// <summary>
        /// 切分句子
        /// </summary>
        [LockAopMethodAttribute]
        public void WrapSentencePos(string src, ref string sSentPosList)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            else
            {
                _WrapSentencePos = (TWrapSentencePos)DllLoader.GetAddress(_hDLL, "WrapSentencePos", typeof(TWrapSentencePos));
                if (_WrapSentencePos == null)
                {
                    Msg.ShowMsgBox("Dll函数获取失败!");
                    return;
                }
                else
                {
                    object Src = src;
                    object v = "";
                    _WrapSentencePos(ref Src, ref v);
                    // Same handling as WrapSentence, but it calls the WrapSentencePos export, and
                    // the output goes to sSentPosList.
                    if (v == null) sSentPosList = ""; else sSentPosList = v.ToString();
                }
            }
        }

        /// <summary>
        /// 术语添加
        /// </summary>
        [LockAopMethodAttribute]
        public bool AddTerm(string sSrc, string sTar, string Speciality, string sXMID, string sUserID)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return false;
            }
            else
            {
                _AddTerm = (TAddTerm)DllLoader.GetAddress(_hDLL, "AddTerm", typeof(TAddTerm));
                if (_AddTerm == null)
                {
                    Msg.ShowMsgBox("Dll函数获取失败!");
                    return false;
                }
                else
                {
                    object src = sSrc;
                    object tar = sTar;
                    object speciality = Speciality;
                    // sXMID travels in a local named docid but still fills the delegate's fourth
                    // (sXMID) position.
                    object docid = sXMID;
                    object userid = sUserID;
                    return _AddTerm(ref src, ref tar, ref speciality, ref docid, ref userid);
                }
            }
        }

        #endregion
    }
}
