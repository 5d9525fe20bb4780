/*
 * Wraps the native MatchSentenceDll.dll behind managed methods for opening a sentence library,
 * setting project information, appending sentences, querying matches and reading the match records
 * back. The constructor loads the DLL from the work path and calls CreateMatchSentObj, and the
 * finalizer calls FreeMatchSentObj when the library loaded. Each public method checks the stored
 * handle, resolves its export by name on every call, stores the delegate in a field and invokes
 * it. String arguments are boxed into object locals passed by ref, so they are marshalled as
 * VARIANTs, the default for object.
 */
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using System;
using System.Runtime.InteropServices;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 句子匹配
    /// </summary>
    public class MatchSentence : LockContextBoundObject
    {
        #region Api
        /// <summary>
        /// 创建匹配句
        /// </summary>
        private const string DllName="MatchSentenceDll.dll";
        /// <summary>
        /// These delegate signatures must match the native exports exactly, because the marshaller
        /// builds each call from them.
        /// </summary>
        private delegate int TCreateMatchSentObj();
        private TCreateMatchSentObj _CreateMatchSentObj;

        /// <summary>
        /// 释放匹配句
        /// </summary>
        private delegate int TFreeMatchSentObj();
        private TFreeMatchSentObj _FreeMatchSentObj;

        /// <summary>
        /// 加载匹配句库
        /// </summary>
        private delegate int TOpenDB(ref object DriverDll, ref object SentenceLibFileName, ref object SentenceIdxFileName);
        private TOpenDB _OpenDB;

        /// <summary>
        /// 设置属性
        /// </summary>
        private delegate int TSetInfo(ref object ProjectID, ref object DocID, ref object AddUserID, int SrcLanguageID,int TarLanguageID);
        private TSetInfo _SetInfo;

        /// <summary>
        /// 添加句子
        /// </summary>
        private delegate int TAppendSentence(IntPtr pRec);
        private TAppendSentence _AppendSentence;

        /// <summary>
        /// 获取匹配句返回匹配句的个数
        /// </summary>
        private delegate int TGetMatchSentence(ref object aSrc, int aMinMatchRate, int aMaxReturn);
        private TGetMatchSentence _GetMatchSentence;

        /// <summary>
        /// 获取句子
        /// </summary>
        private delegate int TGetSentArrByIndex(int iIndex, out IntPtr pRec);
        private TGetSentArrByIndex _GetSentArrByIndex;

        /// <summary>
        /// 获取句子-带参数结构体
        /// </summary>
        private delegate int TGetSentArrByIndexEx(int iIndex, ref MatchSentRec pRec);
        private TGetSentArrByIndexEx _GetSentArrByIndexEx;

        /// <summary>
        /// 获取句子中包含词的ID列表
        /// </summary>
        private delegate void TSearchWordInSentence(int MaxResult, ref object sWords, ref object sIDList);
        private TSearchWordInSentence _SearchWordInSentence;
        #endregion
        #region static Member
        /// <summary>
        /// 填充字符
        /// </summary>
        static byte _fillChar;
        #endregion
        /// <summary>
        /// Handle returned by DllLoader.LoadLibrary. A value of 0 means loading failed, and every
        /// method checks it before resolving an export.
        /// </summary>
        private int _hDLL;

        #region vvfinal Methods
        /// <summary>
        /// Logs the full DLL path and then loads the DLL. If loading fails, the handle stays 0 and
        /// the native object is never created.
        /// </summary>
        public MatchSentence()
        {
            PubFunction.TestMsg(PubFunction.WorkPath() + DllName);
            _hDLL = (int)DllLoader.LoadLibrary(PubFunction.WorkPath() + DllName);
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("加载匹配句 Dll失败!" + PubFunction.WorkPath() + DllName);
                return;
            }
            // CreateMatchSentObj takes no arguments and its int result is discarded; if the export
            // is missing, the constructor still completes.
            _CreateMatchSentObj = (TCreateMatchSentObj)DllLoader.GetAddress(_hDLL, "CreateMatchSentObj", typeof(TCreateMatchSentObj));
            if (_CreateMatchSentObj != null)
            {
                _CreateMatchSentObj();
            }
        }

        /// <summary>
        /// Runs at finalization and resolves FreeMatchSentObj then; it calls the export only if the
        /// library had loaded.
        /// </summary>
        ~MatchSentence()
        {
            if (_hDLL != 0)
            {
                _FreeMatchSentObj = (TFreeMatchSentObj)DllLoader.GetAddress(_hDLL, "FreeMatchSentObj", typeof(TFreeMatchSentObj));
                if (_FreeMatchSentObj != null)
                {
                    _FreeMatchSentObj();
                }
            }
        }

        static MatchSentence()
        {
        }

        /// <summary>
        /// Encodes str as UTF-8 into exactly len bytes, truncating or padding with _fillChar; null
        /// becomes empty. For "ab" and len 4 the result is 0x61 0x62 0 0. Truncation counts bytes,
        /// so a multi-byte character can be split, and a negative len throws.
        /// </summary>
        public byte[] CodeBytes(string str, int len)
        {
            if (string.IsNullOrEmpty(str))
                str = string.Empty;
            byte[] re = new byte[len];
            byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < len; i++)
            {
                if (i < strBytes.Length)
                    re[i] = strBytes[i];
                else
                    re[i] = _fillChar;
            }
            return re;
        }
        #endregion

        /// <summary>
        /// Returns true when the native OpenDB returns nonzero. It returns false when the native
        /// call returns 0, when the DLL is not loaded, or when the export is missing; only the
        /// missing-export case shows a message box.
        /// </summary>
        [LockAopMethod]
        public bool OpenDB(string DriverDll, string SentenceLibFileName, string SentenceIdxFileName)
        {
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("OpenDB-Dll加载失败!");
                return false;
            }
            _OpenDB = (TOpenDB)DllLoader.GetAddress(_hDLL, "OpenDB", typeof(TOpenDB));
            if (_OpenDB == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return false;
            }
            object wszDriverDll, wszSentenceLibFileName, wszSentenceIdxFileName;
            wszDriverDll = DriverDll;
            wszSentenceLibFileName = SentenceLibFileName;
            wszSentenceIdxFileName = SentenceIdxFileName;
            if (_OpenDB(ref wszDriverDll, ref wszSentenceLibFileName, ref wszSentenceIdxFileName) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the same pattern as OpenDB: a nonzero native result maps to true, and the two
        /// language IDs pass as plain ints.
        /// </summary>
        [LockAopMethod]
        public bool SetInfo(string ProjectID, string DocID, string AddUserID, int SrcLanguageID, int TarLanguageID)
        {
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("SetInfo-Dll加载失败!");
                return false;
            }
            _SetInfo = (TSetInfo)DllLoader.GetAddress(_hDLL, "SetInfo", typeof(TSetInfo));
            if (_SetInfo == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return false;
            }
            object wszProjectID, wszDocID, wszAddUserID;
            wszProjectID = ProjectID;
            wszDocID = DocID;
            wszAddUserID = AddUserID;
            if (_SetInfo(ref wszProjectID, ref wszDocID, ref wszAddUserID, SrcLanguageID, TarLanguageID) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies aSentRec into newly allocated unmanaged memory, sized by Marshal.SizeOf, and
        /// passes the pointer. The block is freed in finally whether the native call returns or
        /// throws, so the DLL cannot hold on to that pointer.
        /// </summary>
        [LockAopMethod]
        public bool AppendSentence(MatchSentRec aSentRec)
        {
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("AppendSentence-Dll加载失败!");
                return false;
            }
            _AppendSentence = (TAppendSentence)DllLoader.GetAddress(_hDLL, "AppendSentence", typeof(TAppendSentence));
            if (_AppendSentence == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return false;
            }

            IntPtr pRec = Marshal.AllocHGlobal(Marshal.SizeOf(aSentRec));
            Marshal.StructureToPtr(aSentRec, pRec, true);

            try
            {
                if (_AppendSentence(pRec) != 0)
                {
                    return true;
                }
                return false;
            }
            finally
            {
                Marshal.FreeHGlobal(pRec);
            }
        }

        /// <summary>
        /// Returns the native result unchanged, which the export's description gives as the number
        /// of matching sentences. The failure paths also return 0, so 0 covers both no match and
        /// failure. iMinMatchRate and iMaxReturn are passed through as given.
        /// </summary>
        [LockAopMethod]
        public int GetMatchSentence(string aSrc, int iMinMatchRate, int iMaxReturn)
        {
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("GetMatchSentence-Dll加载失败!");
                return 0;
            }
            _GetMatchSentence = (TGetMatchSentence)DllLoader.GetAddress(_hDLL, "GetMatchSentence", typeof(TGetMatchSentence));
            if (_GetMatchSentence == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return 0;
            }

            object wszaSrc;
            wszaSrc = aSrc;
            int iRet = 0;
            iRet = _GetMatchSentence(ref wszaSrc, iMinMatchRate, iMaxReturn);

            return iRet;
        }

        /// <summary>
        /// The out record is assigned first, so every return path leaves it set, with a default
        /// record on failure.
        /// </summary>
        [LockAopMethod]
        public bool GetSentArrByIndex(int iIndex, out MatchSentRec aSentRec)
        {
            aSentRec = new MatchSentRec();
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("GetSentArrByIndex-Dll加载失败!");
                return false;
            }
            _GetSentArrByIndex = (TGetSentArrByIndex)DllLoader.GetAddress(_hDLL, "GetSentArrByIndex", typeof(TGetSentArrByIndex));
            if (_GetSentArrByIndex == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return false;
            }
            aSentRec = new MatchSentRec();
            IntPtr pRec;
            // The int result of the native call is ignored. PtrToStructure copies the record at
            // the returned pointer into a new managed MatchSentRec, and the method returns true.
            _GetSentArrByIndex(iIndex, out pRec);
            aSentRec = (MatchSentRec)Marshal.PtrToStructure(pRec, aSentRec.GetType());

            return true;
        }

        /// <summary>
        /// Lets the native code fill the caller's record in place through ref. An exception from
        /// that call is only logged, and the method still returns true once the export was found.
        /// </summary>
        [LockAopMethod]
        public bool GetSentArrByIndexEx(int iIndex, ref MatchSentRec aSentRec)
        {
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("GetSentArrByIndexEx-Dll加载失败!");
                return false;
            }
            _GetSentArrByIndexEx = (TGetSentArrByIndexEx)DllLoader.GetAddress(_hDLL, "GetSentArrByIndexEx", typeof(TGetSentArrByIndexEx));
            if (_GetSentArrByIndexEx == null)
            {
                Msg.ShowMsgBox("Dll函数获取失败!");
                return false;
            }
            try
            {
                _GetSentArrByIndexEx(iIndex, ref aSentRec);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("GetSentArrByIndexEx MatchSentence DLL错误", ex);
            }

            return true;
        }

        /// <summary>
        /// Returns false with sIDList untouched when the DLL or export is missing, or when the
        /// native side leaves the ID list null. Otherwise sIDList receives the list's string form;
        /// MaxResult is passed through unchanged.
        /// </summary>
        [LockAopMethod]
        public bool SearchWordInSentence(int MaxResult, string sWords, ref string sIDList)
        {
            if (_hDLL == 0)
            {
                PubFunction.TestMsg("SearchWordInSentence-Dll加载失败!");
                return false;
            }
            _SearchWordInSentence = (TSearchWordInSentence)DllLoader.GetAddress(_hDLL, "SearchWordInSentence", typeof(TSearchWordInSentence));
            if (_SearchWordInSentence == null)
            {
                // Unlike the other methods, this failure path uses ShowMsgBoxBySys with an
                // application-error type.
                Msg.ShowMsgBoxBySys("系统提示", "Dll函数获取失败!", MsgType.MsgAppErr);
                return false;
            }
            object wszSrc;
            // Starts as an empty string; if the native call leaves it unchanged, sIDList becomes
            // empty and the method still returns true.
            object wszIDList = "";
            wszSrc = sWords;
            _SearchWordInSentence(MaxResult, ref wszSrc, ref wszIDList);
            if (wszIDList == null)
            {
                return false;
            }
            sIDList = wszIDList.ToString();
            return true;
        }
    }
}
