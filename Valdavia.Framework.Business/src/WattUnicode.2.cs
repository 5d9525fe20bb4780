/*
 * Wraps WattUnicodeForVsto.dll for project setup, term lookup and export, sentence splitting, and
 * adding terms and ZhiYi records. The constructor loads the DLL and calls CreateWattObj, and
 * release happens only through an explicit Uninstall call. Each method checks the handle, resolves
 * its export by name on every call, boxes string arguments into object locals passed by ref, and
 * converts string results back, turning null into an empty string. Failures before the native call
 * show a message box and then return false or leave the outputs unchanged.
 */
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using System;
using System.IO;

namespace Valdavia.Framework.Business
{
    public class WattUnicode : LockContextBoundObject
    {
        #region Api
        private const string DllName = "WattUnicodeForVsto.dll";

        //刷新质疑数据
        private delegate bool TAddZhiYi(ref object src, ref object tar, ref object xmid, ref object docid, ref object userid);
        /// <summary>
        /// Bool results from these delegates use the default marshalling, a 4-byte Win32 BOOL.
        /// </summary>
        private TAddZhiYi _AddZhiYi;
        #endregion
        #region Member
        /// <summary>
        /// Handle from DllLoader.LoadLibrary. A value of 0 makes every method show a message and
        /// return early.
        /// </summary>
        private int _hDLL;


        //创建对象
        private delegate void TCreateWattObj();
        private TCreateWattObj _CreateWattObj;

        //释放对象
        private delegate void TFreeWattObj();
        private TFreeWattObj _FreeWattObj;

        //设置信息
        private delegate void TSetPrjInfo(ref object WorkingPath, ref object DBFile, Int32 SrcLanID, Int32 TarLanID, ref object ProjectID, ref object DocID, ref object HangYe, ref object AddUserID, ref object AddUserType, Int32 TermLeverNum);
        private TSetPrjInfo _SetPrjInfo;

        //获取术语
        private delegate void TGetTerms(ref object Src, ref object sTermList);
        private TGetTerms _GetTerms;

        //断句
        private delegate void TWrapSentence(ref object src, ref object sSentList);
        private TWrapSentence _WrapSentence;

        //断句
        private delegate void TWrapSentencePos(ref object src, ref object sSentList);
        private TWrapSentencePos _WrapSentencePos;

        //添加多媒体术语
        private delegate bool TAddTerm(ref object sSrc, ref object sTar, ref object Speciality, ref object sXMID, ref object sUserID);
        private TAddTerm _AddTerm;

        // 导出术语库方法
        private delegate bool TExportTerm(Int32 SrcLanID, Int32 TarLanID, ref object hangYe, ref object TermFile);
        private TExportTerm _ExportTerm;



        #endregion

        #region Methods
        /// <summary>
        /// 构造函数
        /// </summary>
        public WattUnicode()
        {
            // Logs the DLL path before loading. On failure the constructor returns with the handle
            // at 0, and no native object is created.
            PubFunction.TestMsg(PubFunction.WorkPath() + DllName);
            _hDLL = (int)DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("WattUnicodeForVsto.dll Dll加载失败!");
                return;
            }
            _CreateWattObj = (TCreateWattObj)DllLoader.GetAddress(_hDLL, "CreateWattObj", typeof(TCreateWattObj));
            if (_CreateWattObj != null)
            {
                _CreateWattObj();
            }
        }

        /// <summary>
        /// Does nothing; Uninstall is the only place where the native object and the library are
        /// released.
        /// </summary>
        ~WattUnicode()
        {
        }

        /// <summary>
        /// Must run after the last native call. It frees the native object through FreeWattObj and
        /// then unloads the library with FreeLibrary.
        /// </summary>
        public void Uninstall()
        {
            if (_hDLL != 0)
            {
                _FreeWattObj = (TFreeWattObj)DllLoader.GetAddress(_hDLL, "FreeWattObj", typeof(TFreeWattObj));
                if (_FreeWattObj != null)
                {
                    _FreeWattObj();
                }
                DllLoader.FreeLibrary(_hDLL);
            }
        }

        /// <summary>
        /// Returns the native bool as is. The locals are declared in a different order, but the
        /// call passes xmid before docid, which matches both this signature and the delegate.
        /// </summary>
        [LockAopMethod]
        public bool AddZhiYi(string sSrc, string sTar, string sXMID, string sDocID, string sUserID)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return false;
            }
            _AddZhiYi = (TAddZhiYi)DllLoader.GetAddress(_hDLL, "AddZhiYi", typeof(TAddZhiYi));
            if (_AddZhiYi == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return false;
            }
            object wszSrc, wszTar, wszDocID, wszXMID, wszUserID;
            wszSrc = sSrc;
            wszTar = sTar;
            wszDocID = sDocID;
            wszXMID = sXMID;
            wszUserID = sUserID;
            // Logs all five values joined with hyphens before the call.
            PubFunction.TestMsg("添加质疑", sSrc + "-" + sTar + "-" + sDocID + "-" + sXMID + "-" + sUserID);
            return _AddZhiYi(ref wszSrc, ref wszTar, ref wszXMID, ref wszDocID, ref wszUserID);
        }

        /// <summary>
        /// Not marked LockAopMethod, unlike the other calls. It passes the seven strings boxed by
        /// ref and passes the two language IDs and TermLeverNum as Int32. The native side returns
        /// nothing, so success is not reported.
        /// </summary>
        public void SetPrjInfo(string WorkingPath, string DBFile, Int32 SrcLanID, Int32 TarLanID, string ProjectID, string DocID, string HangYe, string AddUserID, string AddUserType, Int32 TermLeverNum)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _SetPrjInfo = (TSetPrjInfo)DllLoader.GetAddress(_hDLL, "SetPrjInfo", typeof(TSetPrjInfo));
            if (_SetPrjInfo == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }
            object sWorkingPath, sDBFile, sProjectID, sDocID, sHangYe, sAddUserID, sAddUserType;
            sWorkingPath = WorkingPath;
            sDBFile = DBFile;
            sProjectID = ProjectID;
            sDocID = DocID;
            sHangYe = HangYe;
            sAddUserID = AddUserID;
            sAddUserType = AddUserType;
            _SetPrjInfo(ref sWorkingPath, ref sDBFile, SrcLanID, TarLanID, ref sProjectID, ref sDocID, ref sHangYe, ref sAddUserID, ref sAddUserType, TermLeverNum);
        }

        /// <summary>
        /// sTermList is set to the native list's string form, or to empty when the DLL returns
        /// null. If the DLL or export is missing, it keeps the caller's value.
        /// </summary>
        [LockAopMethod]
        public void GetTerms(string Src, ref string sTermList)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _GetTerms = (TGetTerms)DllLoader.GetAddress(_hDLL, "GetTerms", typeof(TGetTerms));
            if (_GetTerms == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }
            object wszSrc;
            object wszTermList = "";
            wszSrc = Src;
            _GetTerms(ref wszSrc, ref wszTermList);
            if (wszTermList == null)
            {
                sTermList = "";
                return;
            }
            sTermList = wszTermList.ToString();
        }

        /// <summary>
        /// 导出术语库
        /// </summary>
        /// <param name="SrcLanID">源语言ID</param>
        /// <param name="TarLanID">目标语言ID</param>
        /// <param name="hangYe">行业名称</param>
        /// <param name="TermFile">Excel术语文件</param>
        /// <returns>处理结果,true:成功,false:失败</returns>
        [LockAopMethod]
        public bool ExportTerm(Int32 SrcLanID, Int32 TarLanID, string hangYe, string TermFile)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return false;
            }

            // The export is named ExportTerms, in the plural, unlike the method and the delegate.
            _ExportTerm = (TExportTerm)DllLoader.GetAddress(_hDLL, "ExportTerms", typeof(TExportTerm));

            if (_ExportTerm == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return false;
            }

            object wszhangYe, wszTermFile;
            wszhangYe = hangYe;
            wszTermFile = TermFile;

            _ExportTerm(SrcLanID, TarLanID, ref wszhangYe, ref wszTermFile);

            // The native bool result is ignored. Success means a file exists at the path read from
            // the ref variant after the call, so a path the DLL writes back is the one that gets
            // checked.
            return File.Exists(wszTermFile.ToString());

        }

        /// <summary>
        /// Splits src into a sentence list through the native WrapSentence. sSentList gets its
        /// string form, empty on a null result, and stays unchanged when the DLL or export is
        /// missing.
        /// </summary>
        [LockAopMethod]
        public void WrapSentence(string src, ref string sSentList)
        {
            object wszSrc;
            object wszSentList = "";
            wszSrc = src;
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _WrapSentence = (TWrapSentence)DllLoader.GetAddress(_hDLL, "WrapSentence", typeof(TWrapSentence));
            if (_WrapSentence == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }
            _WrapSentence(ref wszSrc, ref wszSentList);
            if (wszSentList == null)
            {
                sSentList = "";
                return;
            }
            sSentList = wszSentList.ToString();
        }

        /// <summary>
        /// Same flow as WrapSentence but through WrapSentencePos; the result goes to sSentPosList.
        /// </summary>
        [LockAopMethod]
        public void WrapSentencePos(string src, ref string sSentPosList)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return;
            }
            _WrapSentencePos = (TWrapSentencePos)DllLoader.GetAddress(_hDLL, "WrapSentencePos", typeof(TWrapSentencePos));
            if (_WrapSentencePos == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return;
            }
            object wszSrc;
            object wszSentList = "";
            wszSrc = src;
            _WrapSentencePos(ref wszSrc, ref wszSentList);
            if (wszSentList == null)
            {
                sSentPosList = "";
                return;
            }
            sSentPosList = wszSentList.ToString();
        }

        /// <summary>
        /// Adds a term from source, target, Speciality, project ID and user ID, passed in that
        /// order. It returns the native bool, or false when the DLL or export is missing.
        /// </summary>
        [LockAopMethod]
        public bool AddTerm(string sSrc, string sTar, string Speciality, string sXMID, string sUserID)
        {
            if (_hDLL == 0)
            {
                Msg.ShowMsgBox("Dll加载失败!");
                return false;
            }
            _AddTerm = (TAddTerm)DllLoader.GetAddress(_hDLL, "AddTerm", typeof(TAddTerm));
            if (_AddTerm == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return false;
            }
            object wszSrc, wszTar, wszSpeciality, wszXMID, wszUserID;
            wszSrc = sSrc;
            wszTar = sTar;
            wszSpeciality = Speciality;
            wszXMID = sXMID;
            wszUserID = sUserID;
            return _AddTerm(ref wszSrc, ref wszTar, ref wszSpeciality, ref wszXMID, ref wszUserID);
        }
        #endregion
    }
}
