/*
 * Holds the segments of one Excel cell as a list of translation records, steps through them with a
 * cursor, fills in translations and turns them back into cell text or save entries. A cell's data
 * comes in through ReadDataFromDB, which asks the OnReadEvent handler, or through one of the
 * FillSentence overloads; each of these rebuilds the shared record list. Callers then step through
 * the records with GetCurrentTransRecord, Translate, AddRecNo and Eof, which all share the _RecNo
 * cursor and the _RecCnt bound. For plain text, translating a record tries the network corpus,
 * then the local user corpus, then a machine-translation engine, while HTML-tagged text is handed
 * to HtmlTransBLL piece by piece. ValueFmt, ValueFmtAgain and GetTarValues build the text written
 * back to the cell, and Save or SaveForAutoTrans hand the records to OnSaveEvent subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Valdavia.Framework.Utility;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// All of this state lives in one shared instance, so every fill replaces the segments of the
    /// cell handled before it.
    /// </summary>
    public class Cache
    {
        /// <summary>
        /// Number of records added by ReadDataFromDB or the one-argument FillSentence. It is the
        /// end bound for the cursor in GetCurrentTransRecord, Translate and Eof, and each new
        /// record takes its current value as ID before it is incremented.
        /// </summary>
        private int _RecCnt = 0;
        /// <summary>
        /// The one shared instance, created by the Instance getter the first time it is read.
        /// </summary>
        private static Cache _Instance;
        /// <summary>
        /// Backing delegate for OnSaveEvent; Save and SaveForAutoTrans invoke it only when at least
        /// one handler is attached.
        /// </summary>
        private SaveEvent _OnSaveEvent;

        /// <summary>
        /// The explicit accessors only add or remove handlers on _OnSaveEvent, so outside code can
        /// subscribe but cannot raise the event itself.
        /// </summary>
        public event SaveEvent OnSaveEvent
        {
            add
            {
                this._OnSaveEvent += value;
            }
            remove
            {
                this._OnSaveEvent -= value;
            }
        }

        /// <summary>
        /// Handler that receives the sheet ID and cell address, supplies the cell's source and
        /// translated segments, and returns whether it succeeded. If it is unset, ReadDataFromDB
        /// returns false with null outputs.
        /// </summary>
        public ReadDataEvent OnReadEvent;

        /// <summary>
        /// TransRecord objects kept in an untyped ArrayList, so every read casts back to
        /// TransRecord. The list order follows the order of the input array.
        /// </summary>
        public ArrayList _TransRecArr = new ArrayList();
        /// <summary>
        /// Index of the next record to hand out. Translate advances it once the record was
        /// translated without an exception, while AddRecNo advances it unconditionally.
        /// </summary>
        public int _RecNo = 0;


        /// <summary>
        /// The setter overwrites _RecCnt directly, which moves the end bound that Eof and the
        /// cursor methods test against without touching the list.
        /// </summary>
        public int Count
        {
            get { return _RecCnt; }
            set { _RecCnt = value; }
        }

        /// <summary>
        /// Resets the list, cursor and count together, so the cursor and its bound match the now
        /// empty list.
        /// </summary>
        private void Clear()
        {
            _TransRecArr.Clear();
            _RecNo = 0;
            _RecCnt = 0;
        }

        /// <summary>
        /// Every caller that goes through this getter works on the same record list and cursor.
        /// </summary>
        public static Cache Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new Cache();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Clears the cache, asks OnReadEvent for the active sheet's current cell, and turns the
        /// returned pairs into records unless IsUseFlatWindow is 0. srcArr carries what the handler
        /// returned, except after a handler failure with IsUseFlatWindow not 0, where it is reset
        /// to null. Returns the handler's success, or false when no handler is set or the two
        /// arrays differ in length.
        /// </summary>
        public bool ReadDataFromDB(out string[] srcArr, DocumentConfig aDocConfig)
        {
            // Clearing first means the cache is already empty on every early return below, so Eof
            // is true at once after a failed read.
            this.Clear();
            bool isSucc = false;
            string[] transedArr;
            if (this.OnReadEvent == null)
            {
                srcArr = null;
                transedArr = null;
                return false;
            }
            // The handler fills both out arguments; the sheet ID and cell address are whatever
            // ExcelSpirit reports at the moment of the call.
            isSucc = OnReadEvent.Invoke(ExcelSpirit.Instance.ActiveSheetID(), ExcelSpirit.Instance.CellAddr, out srcArr, out transedArr);
            // 平面窗口直接翻译Excel单元格中的句段
            if (aDocConfig.IsUseFlatWindow == 0)
            {
                // When IsUseFlatWindow is 0, no records are built: the cache stays empty and
                // srcArr is passed back exactly as the handler returned it.
                return isSucc;
            }
            if (!isSucc)
            {
                srcArr = null;
                transedArr = null;
                return isSucc;
            }
            // Source and translation are paired by index, so arrays of unequal length are rejected
            // before any record is built and the cache stays empty.
            if (srcArr.Length != transedArr.Length)
            {
                return false;
            }
            // Blank source entries are skipped, so IDs stay consecutive among the kept records:
            // sources ["A", " ", "B"] give records with IDs 0 and 1 and a count of 2.
            for (int i = 0; i < srcArr.Length; i++)
            {
                // 添加Html标签检测
                if (srcArr[i].Trim() != "")
                {
                    TransRecord singleTransRecord = new TransRecord();
                    singleTransRecord.ID = _RecCnt;
                    singleTransRecord.Source = srcArr[i].Trim();
                    singleTransRecord.Target = transedArr[i].Trim();
                    // Records loaded this way carry the stored translation as Target, with match
                    // rate 100, match type 0 and Transed left false.
                    singleTransRecord.MatchRate = 100;
                    singleTransRecord.MatchType = 0;
                    singleTransRecord.Transed = false;
                    // 检测是否含有Html标签的文本
                    bool isHT = HtmlTransBLL.Instance.IsHtmlTxt(srcArr[i].Trim());
                    if (isHT)
                    {
                        singleTransRecord.IsHtmlTxt = true;
                        // HTML text keeps its tag-split pieces in HtmlCleanSource; Translate later
                        // reads IsHtmlTxt to choose the piecewise HTML path.
                        List<Valdavia.Framework.Business.FilteredSource> cleanedSource = HtmlTransBLL.Instance.SplitByHtmlMark(srcArr[i].Trim());
                        singleTransRecord.HtmlCleanSource = cleanedSource;
                    }
                    _TransRecArr.Add(singleTransRecord);
                    _RecCnt++;
                }
            }

            return isSucc;
        }

        /// <summary>
        /// 根据数据填充句段
        /// </summary>
        /// <param name="sentenceArr"></param>
        public void FillSentence(string[] sentenceArr)
        {
            // Rebuilds the cache from source text alone. Entries are trimmed, blanks are skipped
            // and IDs are numbered from 0 as in ReadDataFromDB, but records get match rate 0,
            // match type NotUse and no Target.
            Clear();
            foreach (string sentence in sentenceArr)
            {
                // 添加Html标签检测
                if (sentence.Trim() != "")
                {
                    TransRecord singleTransRecord = new TransRecord();
                    singleTransRecord.ID = _RecCnt;
                    singleTransRecord.Source = sentence.Trim();
                    singleTransRecord.MatchRate = 0;
                    singleTransRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.NotUse;
                    singleTransRecord.Transed = false;
                    // 检测是否含有Html标签的文本
                    bool isHT = HtmlTransBLL.Instance.IsHtmlTxt(sentence.Trim());
                    if (isHT)
                    {
                        singleTransRecord.IsHtmlTxt = true;
                        List<Valdavia.Framework.Business.FilteredSource> cleanedSource = HtmlTransBLL.Instance.SplitByHtmlMark(sentence.Trim());
                        singleTransRecord.HtmlCleanSource = cleanedSource;
                    }
                    this._TransRecArr.Add(singleTransRecord);
                    _RecCnt++;
                }
            }
        }

        /// <summary>
        /// 批量数据填充句段
        /// </summary>
        /// <param name="sentenceArr"></param>
        /// <param name="transedArr"></param>
        public void FillSentence(string[] sentenceArr, string[] transedArr)
        {
            // If either array is null, the cache is left exactly as it was; a length mismatch
            // below does the same.
            if (sentenceArr == null || transedArr == null)
            {
                return;
            }

            int snCount = 0;

            if (sentenceArr.Length != transedArr.Length)
            {
                return;
            }

            snCount = sentenceArr.Length;

            // Only the list is cleared here. _RecNo and _RecCnt keep the values from the previous
            // fill, and the records built below get no ID, so Count and Eof still report the
            // earlier fill.
            this._TransRecArr.Clear();

            for (int i = 0; i < snCount; i++)
            {
                // Unlike the other fills, entries are not trimmed and only null or empty sources
                // are skipped, so a whitespace-only source still becomes a record.
                if (! string.IsNullOrEmpty(sentenceArr[i]))
                {
                    TransRecord singleTransRecord = new TransRecord();
                    singleTransRecord.Source = sentenceArr[i];
                    singleTransRecord.Target = transedArr[i];
                    singleTransRecord.MatchRate = 0;
                    singleTransRecord.Transed = false;
                    // 添加Html标签检测
                    // 检测是否含有Html标签的文本
                    bool isHT = HtmlTransBLL.Instance.IsHtmlTxt(sentenceArr[i]);
                    if (isHT)
                    {
                        singleTransRecord.IsHtmlTxt = true;
                        List<Valdavia.Framework.Business.FilteredSource> cleanedSource = HtmlTransBLL.Instance.SplitByHtmlMark(sentenceArr[i]);
                        singleTransRecord.HtmlCleanSource = cleanedSource;
                    }

                    this._TransRecArr.Add(singleTransRecord);
                }
            }
        }

        /// <summary>
        /// Returns the record at the cursor without moving it, or a new empty TransRecord when the
        /// list is empty or the cursor has reached _RecCnt. The returned record is the stored
        /// object, so changes made to it show up in later ValueFmt and Save calls.
        /// </summary>
        public TransRecord GetCurrentTransRecord()
        {
            TransRecord transRecord = new TransRecord();
            if (this._TransRecArr.Count == 0)
            {
                return transRecord;
            }

            if (_RecNo == _RecCnt)
            {
                return transRecord;
            }

            transRecord = (TransRecord)this._TransRecArr[this._RecNo];

            if (string.IsNullOrEmpty(transRecord.Source))
            {
                return transRecord;
            }

            return transRecord;
        }

        /// <summary>
        /// Moves the cursor by one with no bound check; Eof tests with &gt;=, so it still reports
        /// the end after the cursor steps past it.
        /// </summary>
        public void AddRecNo()
        {
            this._RecNo++;
        }

        /// <summary>
        /// Translates the record at the cursor with the add-in's current DocumentConfig, then
        /// advances. If translation throws, the exception is logged and the cursor stays put, so
        /// the next call retries the same record, and the stored record is returned with whatever
        /// had been set on it so far.
        /// </summary>
        public TransRecord Translate()
        {
            TransRecord transRecord = new TransRecord();
            try
            {
                if (this._TransRecArr.Count == 0)
                {
                    return transRecord;
                }

                if (_RecNo == _RecCnt)
                {
                    return transRecord;
                }

                transRecord = (TransRecord)this._TransRecArr[this._RecNo];
                transRecord = Translate(transRecord, Globals.ThisAddIn.DocumentConfig);
                _RecNo++;
            }
            catch (Exception ex)
            {
                Valdavia.Framework.Business.PubFunction.TestMsg(ex);
            }

            return transRecord;
        }

        /// <summary>
        /// Sets the translation, match types and terms on aRecord in place and returns it. A null
        /// record, or one whose SourceText is blank, is returned at once unchanged.
        /// </summary>
        public TransRecord Translate(TransRecord aRecord, DocumentConfig aDocConfig)
        {
            PubFunction.TestEnterMethod("Translate");
            if (aRecord == null || string.IsNullOrEmpty(aRecord.SourceText.Trim()))
            {
                return aRecord;
            }
            TransRecord result = aRecord;
            CorporaVisitor visitor = new CorporaVisitor();
            string target = string.Empty;
            // Records already marked Translated get their match type from Target alone: an empty
            // Target gives NotUse and anything else gives PubDBorUserDB. The lookups below can
            // still change it.
            if (aRecord.CorporaAccessType == Valdavia.Framework.Business.CorporaAccessType.Translated)
            {
                if (aRecord.Target == "")
                {
                    aRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.NotUse;
                }
                else
                {
                    aRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.PubDBorUserDB;
                }
            }

            // Plain text goes through GetTranslation's chain of corpus and machine-translation
            // lookups; HTML text is split, and HtmlTransBLL translates each piece.
            if (!aRecord.IsHtmlTxt)
            {
                result = GetTranslation(aDocConfig, aRecord);
            }
            else
            {// 如果是含有Html标签的文本，则特殊处理
                Valdavia.Framework.Business.CutOffPoint cutOffPoint;
                // 拆分高亮显示，分层翻译
                List<Valdavia.Framework.Business.FilteredSource> htmlTmpList =  HtmlTransBLL.Instance.TransHtmlSource(aRecord, aDocConfig);
                // HtmlCleanTarget holds the translated pieces. The text rebuilt from the record is
                // then HTML-decoded, so an entity such as &amp; ends up as & in Target.
                aRecord.HtmlCleanTarget = htmlTmpList;

                // 组合译文
                // 还原翻译、
                // 还原HTml标签
                target = HtmlTransBLL.Instance.RestoreTranslation(aRecord);
                // 对于特殊符号进行解码 
                target = System.Web.HttpUtility.HtmlDecode(target);
                // 给最终译文赋值
                aRecord.Target = target;

                // The sort compares CorporaAccessType names as strings, not as numeric values, so
                // the first and last pieces hold the alphabetically smallest and largest source
                // names. If they differ, the pieces came from at least two sources and the record
                // becomes PartialMatch; otherwise all pieces share one source, which SetMatchType
                // maps. A null or empty list leaves MatchType as it was set above.
                if (htmlTmpList != null && htmlTmpList.Count > 0)
                {
                    // 比如句子的一部分为中图库中译文，一部分为机器翻译，则匹配类型设置为部分匹配
                    htmlTmpList.Sort((Valdavia.Framework.Business.FilteredSource fs1, Valdavia.Framework.Business.FilteredSource fs2) =>
                    {
                        return fs1.CorporaAccessType.ToString().CompareTo(fs2.CorporaAccessType.ToString());
                    });
                    if (htmlTmpList.Count == 1)
                    {
                        SetMatchType(htmlTmpList[0].CorporaAccessType, aRecord);
                    }
                    else if (htmlTmpList.Count >= 2)
                    {
                        Valdavia.Framework.Business.CorporaAccessType corporaAccessType0 = htmlTmpList[0].CorporaAccessType;
                        Valdavia.Framework.Business.CorporaAccessType corporaAccessType1 = htmlTmpList[htmlTmpList.Count - 1].CorporaAccessType;
                        if (corporaAccessType0 != corporaAccessType1)
                        {
                            aRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.PartialMatch;
                        }
                        else
                        {
                            SetMatchType(corporaAccessType0, aRecord);
                        }
                    }
                }

                // 优先级
                // ”译文库“中文库优先
                target = HtmlTransBLL.Instance.RestoreTranslationCorporaPriority(aRecord, aDocConfig, out cutOffPoint);
                // 对于特殊符号进行解码 
                target = System.Web.HttpUtility.HtmlDecode(target);
                // CorporaPriorityTarget comes from a separate restore that also reports a cut-off
                // point. When that point carries a piece, the piece's source sets
                // CorporaPriorityMatchType; otherwise that field is left as it was.
                aRecord.CorporaPriorityTarget = target;
                if (cutOffPoint != null && cutOffPoint.FilteredSource != null)
                {
                    SetCorporaPriorityMatchType(cutOffPoint.FilteredSource.CorporaAccessType, aRecord);
                }
            }
            try
            {
                // Terms are looked up on the full Source, even for HTML text, and TermArr holds
                // each matched term's Source for logging. A failure here is only logged, so the
                // record is still returned with its translation.
                List<MatchTerm> aTermList = ModuleAssist.Instance.GetTermAll(aRecord.Source, aDocConfig);
                aRecord.ListTerm = aTermList;
                aRecord.TermArr = aTermList.ConvertAll<string>((MatchTerm mt) =>
                {
                    return mt.Source;
                }
                    ).ToArray();
                Valdavia.Framework.Business.PubFunction.TestMsg("用于高亮显示术语，也是提示用Key:" + string.Join("，", aRecord.TermArr));
            }
            catch (Exception ex)
            {
                Valdavia.Framework.Business.PubFunction.TestMsg(ex);
            }

            // The record passed in, with everything set on it above, is what gets logged and
            // returned.
            result = aRecord;
            ExcelHelper.LogTransRecord("翻译结果：", result);
            PubFunction.TestExitMethod("Translate");
            return result;
        }

        /// <summary>
        /// 判断句段是否读取完
        /// </summary>
        /// <returns>
        /// true:到达末尾
        /// false:未到达末尾
        /// </returns>
        public bool Eof()
        {
            // True once the cursor reaches or passes _RecCnt; with zero records it is true at
            // once.
            if (_RecNo >= _RecCnt)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 按写入模式和译文显示格式拼接句段
        /// </summary>
        public string ValueFmtAgain(Valdavia.Framework.Business.WriteCellMode aMode, Valdavia.Framework.Business.TranslationDisplayFormat translationDisplayFormat)
        {
            // Joins the records into cell text. ReplaceWrite writes each record's chosen target,
            // or its source when that target is empty, while CompareWrite writes the source
            // followed by the target. The display format chooses Target or CorporaPriorityTarget,
            // and any other write mode returns an empty string.
            string resValue = "";

            string vSource = string.Empty;
            string vTarget = string.Empty;
            if (aMode == Valdavia.Framework.Business.WriteCellMode.ReplaceWrite)
            {
                foreach(TransRecord _Rec in this._TransRecArr)
                {
                    // If the format is neither of the two checked here, vSource and vTarget keep
                    // the previous record's values, or stay empty for the first record.
                    if (translationDisplayFormat == Valdavia.Framework.Business.TranslationDisplayFormat.OriginalTranslation)
                    {
                        vSource = _Rec.Source;
                        vTarget = _Rec.Target;
                    }
                    else if (translationDisplayFormat == Valdavia.Framework.Business.TranslationDisplayFormat.CorporaPriority)
                    {
                        vSource = _Rec.Source;
                        vTarget = _Rec.CorporaPriorityTarget;
                    }

                    if (string.IsNullOrEmpty(vTarget))
                    {
                        // A newline is appended only when the source has none, so after a source
                        // that already contains a line break the next record's text follows
                        // directly.
                        if (vSource.IndexOf('\n') > -1)
                        {
                            resValue += vSource;
                        }
                        else
                        {
                            resValue += vSource + "\n";
                        }
                    }
                    else
                    {
                        if (vSource.IndexOf('\n') > -1)
                        {
                            resValue += vTarget;
                        }
                        else
                        {
                            resValue += vTarget + "\n";
                        }
                    }
                }
            }
            else if (aMode == Valdavia.Framework.Business.WriteCellMode.CompareWrite)
            {
                foreach (TransRecord _Rec in this._TransRecArr)
                {
                    if (translationDisplayFormat == Valdavia.Framework.Business.TranslationDisplayFormat.OriginalTranslation)
                    {
                        vSource = _Rec.Source;
                        vTarget = _Rec.Target;
                    }
                    else if (translationDisplayFormat == Valdavia.Framework.Business.TranslationDisplayFormat.CorporaPriority)
                    {
                        vSource = _Rec.Source;
                        vTarget = _Rec.CorporaPriorityTarget;
                    }


                    // Source "A" with target "a" gives "A\na\n", and source "A\n" gives the same
                    // text, because its own line break separates the pair.
                    if (vSource.IndexOf('\n') > -1)
                    {
                        resValue += vSource + vTarget + "\n";
                    }
                    else
                    {
                        resValue += vSource + "\n" + vTarget + "\n";
                    }
                }
            }

            //检查返回结果是否以'\n'结尾
            string strTmp = string.Empty;
            // Only one trailing newline is removed. Records "Hello"/"Bonjour" and "World"/"" under
            // ReplaceWrite build "Bonjour\nWorld\n", which is returned as "Bonjour\nWorld".
            if (resValue.Length > 0)
            {
                strTmp = resValue.Substring(resValue.Length - 1, 1);
                if (strTmp == "\n")
                {
                    //若是，去掉回车符
                    resValue = resValue.Substring(0, resValue.Length - 1);
                }
            }

            return resValue;
        }

        /// <summary>
        /// 按写入模式拼接句段
        /// </summary>
        public string ValueFmt(Valdavia.Framework.Business.WriteCellMode aMode)
        {
            // Follows the same joining rules as ValueFmtAgain, but always uses Target as the
            // translation.
            string resValue = "";

            if (aMode == Valdavia.Framework.Business.WriteCellMode.ReplaceWrite)
            {
                foreach (TransRecord _Rec in this._TransRecArr)
                {
                    if (string.IsNullOrEmpty(_Rec.Target))
                    {
                        if (_Rec.Source.IndexOf('\n') > -1)
                        {
                            resValue += _Rec.Source;
                        }
                        else
                        {
                            resValue += _Rec.Source + "\n";
                        }
                    }
                    else
                    {
                        if (_Rec.Source.IndexOf('\n') > -1)
                        {
                            resValue += _Rec.Target;
                        }
                        else
                        {
                            resValue += _Rec.Target + "\n";
                        }
                    }
                }
            }
            else if (aMode == Valdavia.Framework.Business.WriteCellMode.CompareWrite)
            {
                foreach (TransRecord _Rec in this._TransRecArr)
                {
                    if (_Rec.Source.IndexOf('\n') > -1)
                    {
                        resValue += _Rec.Source + _Rec.Target + "\n";
                    }
                    else
                    {
                        resValue += _Rec.Source + "\n" + _Rec.Target + "\n";
                    }
                }
            }

            //检查返回结果是否以'\n'结尾
            string strTmp = string.Empty;
            // As in ValueFmtAgain, a single trailing newline is removed, and an empty cache or any
            // other write mode yields an empty string.
            if (resValue.Length > 0)
            {
                strTmp = resValue.Substring(resValue.Length - 1, 1);
                if (strTmp == "\n")
                {
                    //若是，去掉回车符
                    resValue = resValue.Substring(0, resValue.Length - 1);
                }
            }

            return resValue;
        }

        /// <summary>
        /// Builds one Translate entry per record for the active sheet and current cell, each
        /// stamped with the current time as converted by ConvertTimeToFloat. With no subscribers
        /// the entries are discarded; with an empty cache, subscribers receive an empty list.
        /// </summary>
        public void Save()
        {
            List<Translate> translates = new List<Translate>();
            Translate singleTranslate = null;
            foreach (TransRecord _Rec in this._TransRecArr)
            {
                singleTranslate = new Translate();
                // The sheet ID and cell address are read again for every record, taken from
                // whatever cell ExcelSpirit reports at save time.
                singleTranslate.SheetID = ExcelSpirit.Instance.ActiveSheetID();
                singleTranslate.CellAddr = ExcelSpirit.Instance.CellAddr;
                singleTranslate.Src = _Rec.Source;
                singleTranslate.Tar = _Rec.Target;

                singleTranslate.AddTime = Valdavia.Framework.Utility.ConvertUtility.ConvertTimeToFloat(DateTime.Now);
                translates.Add(singleTranslate);
            }
            if (_OnSaveEvent != null)
            {
                _OnSaveEvent(translates);
            }

        }

        //auto translation store
        public void SaveForAutoTrans(string sheetID, string cellAddr)
        {
            // Builds the same entries as Save, but for a sheet and cell named by the caller rather
            // than the active ones.
            List<Translate> translates = new List<Translate>();
            Translate singleTranslate = null;
            foreach (TransRecord _Rec in this._TransRecArr)
            {
                singleTranslate = new Translate();
                singleTranslate.SheetID = sheetID;
                singleTranslate.CellAddr = cellAddr;

                singleTranslate.Src = _Rec.Source;

                // A target that equals its source after trimming is saved as empty; for example,
                // source " 100 " with target "100" stores an empty Tar.
                if (_Rec.Source.Trim() == _Rec.Target.Trim())
                {
                    singleTranslate.Tar = "";
                }
                else
                {
                    singleTranslate.Tar = _Rec.Target;
                }

                singleTranslate.AddTime = Valdavia.Framework.Utility.ConvertUtility.ConvertTimeToFloat(DateTime.Now);
                translates.Add(singleTranslate);
            }

            if (_OnSaveEvent != null)
            {
                _OnSaveEvent(translates);
            }
        }

        /// <summary>
        /// 单条句段的翻译
        /// 依次查询网络库、本地用户库，最后使用机器翻译
        /// </summary>
        /// <param name="aDocConfig"></param>
        /// <param name="transRecord"></param>
        /// <returns></returns>
        public TransRecord GetTranslation(DocumentConfig aDocConfig, TransRecord transRecord)
        {
            // Runs the lookup chain on one record: the network corpus for team-work or stand-alone
            // documents, then the local user corpus, then the machine-translation engine. Each
            // step that finds a non-empty result writes it into the record, and each lookup's
            // exception is logged while the chain continues.
            Valdavia.Framework.Business.PubFunction.TestEnterMethod("GetTranslation");
            CorporaVisitor visitor = new CorporaVisitor();
            CorporaVisitorByStandAloneForTY visitorStand = new CorporaVisitorByStandAloneForTY();
            string vSource = transRecord.Source;
            string target = string.Empty;
            bool isUseCommon = false;
            bool isUsePrivate = false;
            bool isUseAllSelectedCorpus = false;
            bool isTransed = false;
            // isUseCommon is true only while MenuAndToolBar._isStopAutoTrans is set and
            // AllowAutoTransUseMachine is 1. isUsePrivate is its negation, so one of them is
            // always true and both blocks guarded by their OR always run.
            if (MenuAndToolBar._isStopAutoTrans && ((AddInBase.SysConfigBase)SysConfig.Instance).AllowAutoTransUseMachine == 1)
            {
                isUseCommon = true;
            }
            if (isUseCommon)
            {
                isUsePrivate = false;
            }
            else
            {
                isUsePrivate = true;
            }
 
            if (isUseCommon || isUsePrivate)
            {
                #region 查询网络服务器中的数据
                // 连接网络库，返回最佳匹配结果集
                if (Globals.ThisAddIn.IsTeamWork(aDocConfig))
                {
                    try
                    {
                        // The network lookup may return a different record object, which then
                        // replaces transRecord for all later steps.
                        transRecord = visitor.GetBestMatchFromNetCorpus(aDocConfig, transRecord);
                    }
                    catch (Exception ex)
                    {
                        Valdavia.Framework.Business.PubFunction.TestMsg(ex);
                    }

                    if (isUseAllSelectedCorpus)
                    {
                        isTransed = true;
                    }
                }
                #endregion

                #region 查询单机版网络服务器中的数据
                // 连接网络库，返回最佳匹配结果集
                if (Globals.ThisAddIn.IsStandAlone(aDocConfig))
                {
                    try
                    {
                        // Stand-alone documents query the network corpus only when SysConfig's
                        // IsUseWTM is set.
                        if (SysConfig.Instance.IsUseWTM)
                        {
                            transRecord = visitorStand.GetBestMatchFromNetCorpus(aDocConfig, transRecord);
                        }
                    }
                    catch (Exception ex)
                    {
                        Valdavia.Framework.Business.PubFunction.TestMsg(ex);
                    }
                    if (isUseAllSelectedCorpus)
                    {
                        isTransed = true;
                    }
                }
                #endregion

                // With auto-translation stopped and a Read role for the document, both the local
                // corpus and machine translation are skipped, leaving whatever the network lookups
                // produced.
                if (MenuAndToolBar._isStopAutoTrans && Globals.ThisAddIn.GetRoleVisitorModeOfTCloud(aDocConfig) == RoleVisitorMode.Read)
                {
                    isTransed = true;
                }

                // 查询本地用户库
                if (!isTransed)
                {
                    // 使用 + 优先查找 + 匹配用户库
                    try
                    {
                        // Network results do not set isTransed, so the local user corpus is still
                        // queried; its first match, if its target is non-empty, overwrites the
                        // record.
                        ArrayList arrList = ModuleAssist.Instance.GetLocalMatchSentTrans(vSource, aDocConfig);
                        if (arrList != null && arrList.Count > 0)
                        {
                            Valdavia.Framework.Business.MatchSentRecordForUser machRecord = (Valdavia.Framework.Business.MatchSentRecordForUser)arrList[0];
                            target = machRecord.tar;
                            if (!string.IsNullOrEmpty(target))
                            {
                                transRecord.CorporaAccessType = CorporaAccessType.UserCorpus;
                                transRecord.Target = target;
                                // machRate is scaled by 100, so a rate of 0.85 is stored as 85.
                                transRecord.MatchRate = machRecord.machRate * 100;
                                transRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.UserDB;

                                transRecord.CorporaAccessType = Valdavia.Framework.Business.CorporaAccessType.UserCorpus;
                                transRecord.UserName = string.Empty;
                                transRecord.AddTime = string.Empty;
                                isTransed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Valdavia.Framework.Business.PubFunction.TestMsg(ex);
                    }
                }
            }

            if (isUseCommon || isUsePrivate)
            {
                if (!isTransed)
                {
                    // With auto-translation stopped and AllowAutoTransUseMachine at 0, the record
                    // is returned holding only corpus results.
                    if (MenuAndToolBar._isStopAutoTrans && ((AddInBase.SysConfigBase)SysConfig.Instance).AllowAutoTransUseMachine == 0)
                    {
                        // 不使用机器翻译
                        return transRecord;
                    }
                    // The engine runs only when the document's UseTranslate is MachTranslate and
                    // IsStartedMT is set. It uses the engine named in SysConfig and the document's
                    // source and target language IDs, and an empty result leaves the record
                    // unchanged.
                    if (aDocConfig.UseTranslate == Valdavia.Framework.Business.TUseTranslate.MachTranslate && aDocConfig.IsStartedMT)
                    {
                        try
                        {
                            target = Valdavia.Framework.Business.MTEngine_Factory.Instance.TranslateBy(((AddInBase.SysConfigBase)SysConfig.Instance).MachineTranslation, aDocConfig.SrcLanID, aDocConfig.TarLanID, vSource);
                            if (!string.IsNullOrEmpty(target))
                            {
                                transRecord.Target = target;
                                transRecord.CorporaAccessType = Valdavia.Framework.Business.CorporaAccessType.MachTranslated;
                                transRecord.MatchRate = 100;
                                transRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.MachTranslate;
                                transRecord.UserName = string.Empty;
                                transRecord.AddTime = string.Empty;
                            }
                        }
                        catch (Exception ex)
                        {
                            Valdavia.Framework.Business.PubFunction.TestMsg(ex);
                        }
                    }

                }
            }


            ExcelHelper.LogTransRecord("transRecord:", transRecord);
            PubFunction.TestExitMethod("GetTranslation");
 
            return transRecord;
        }

        /// <summary>
        /// Merges corpus and local term strings of the form "origin=target" or
        /// "origin=target,target1" into one entry per origin. Keys come first from
        /// listCorporaTerms, which is sorted in place so the caller's list is reordered, and then
        /// any new keys from localTerms in array order. For example, corpus ["cat=gato"] and local
        /// ["cat=felino,minino", "dog=perro"] give ["cat=gato,felino,minino", "dog=perro"].
        /// </summary>
        public string[] MergeLocalTermsIntoCorporaTerms(List<string> listCorporaTerms, string[] localTerms)
        {
            // "origin=target" 或者 "origin=target,target1"
            List<string> ret = new List<string>();

            List<string> listLocalTerms = new List<string>();
            listLocalTerms.AddRange(localTerms);

                // 构建不重复的termKey 列表
            List<string> sourcekeys = new List<string>();
            listCorporaTerms.Sort();
            listCorporaTerms.ForEach(delegate(string term)
            {
                string key = string.Empty;
                // The key is the text before the first "="; terms without "=", or with an empty
                // key such as "=gato", are left out.
                if (term.Contains("="))
                {
                    key = term.Substring(0, term.IndexOf("="));
                }

                if (!string.IsNullOrEmpty(key) && !sourcekeys.Contains(key))
                {
                    sourcekeys.Add(key);
                }
            });
            listLocalTerms.ForEach(delegate(string term)
            {
                string key = string.Empty;
                if (term.Contains("="))
                {
                    key = term.Substring(0, term.IndexOf("="));
                }

                if (!string.IsNullOrEmpty(key) && !sourcekeys.Contains(key))
                {
                    sourcekeys.Add(key);
                }
            });

            // 对每个不重复的termkey进行译文的合并
            sourcekeys.ForEach(delegate(string sourceKey)
            {
                // Each key collects every corpus term and every local term with that exact key, so
                // repeated entries for one key are all merged together.
                List<string> listCorporaTemp =listCorporaTerms.FindAll(delegate(string corpTerm)
                {
                    string _key = string.Empty;
                    if (corpTerm.Contains("="))
                    {
                        _key = corpTerm.Substring(0, corpTerm.IndexOf("="));
                    }
                    return sourceKey == _key;
                });
                
                List<string> listLocalTemp = listLocalTerms.FindAll(delegate(string localTerm)
                {
                    string _key = string.Empty;
                    if (localTerm.Contains("="))
                    {
                        _key = localTerm.Substring(0, localTerm.IndexOf("="));
                    }
                    return sourceKey == _key;
                });

                ret.Add(MergeTwo(sourceKey, listCorporaTemp, listLocalTemp));
            });
            return ret.ToArray();
        }

        /// <summary>
        /// Joins the targets of all given terms with commas, corpus ones first. Comma lists are
        /// split with empty items dropped, so "a,,b" adds a and b. A target without a comma is
        /// added as is, so "cat=" adds an empty item, and duplicate targets are kept.
        /// </summary>
        private string MergeTwo(string sourceKey, List<string> corpTerms, List<string> localTerms)
        {
            string tarValue = string.Empty;
            List<string> tarItems = new List<string>();

            corpTerms.ForEach(delegate(string t)
            {
                if (t.Contains("="))
                {
                    string y = t.Substring(t.IndexOf("=") + 1);
                    if (y.Contains(","))
                    {
                        tarItems.AddRange(y.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));   
                    }
                    else
                    {
                        tarItems.Add(y);
                    }
                }
            });

            localTerms.ForEach(delegate(string t)
            {
                if (t.Contains("="))
                {
                    string y = t.Substring(t.IndexOf("=") + 1);
                    if (y.Contains(","))
                    {
                        tarItems.AddRange(y.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    else
                    {
                        tarItems.Add(y);
                    }
                }
            });
            tarValue = string.Join(",", tarItems.ToArray());
            return sourceKey + "=" + tarValue;
        }

        /// <summary>
        /// Maps one piece's corpus type to a whole-record MatchType; any type other than
        /// UserCorpus, MachTranslated and Glossary leaves MatchType unchanged.
        /// </summary>
        private void SetMatchType(CorporaAccessType corporaAccessType, TransRecord aRecord)
        {
            // 先设置整句句段的匹配类型
            if (corporaAccessType == CorporaAccessType.UserCorpus)
            {
                //全域，匹配用户库
                aRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.UserDB;
            }
            else if (corporaAccessType == CorporaAccessType.MachTranslated)
            {
                //use of machine-translated, 机器翻译
                aRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.MachTranslate;
            }
            else if (corporaAccessType == CorporaAccessType.Glossary)
            {
                //分域词转换
                aRecord.MatchType = Valdavia.Framework.Business.TUseTranslate.SubDomainConvert;
            }
        }

        /// <summary>
        /// Applies the same mapping as SetMatchType, but writes the result to
        /// CorporaPriorityMatchType.
        /// </summary>
        private void SetCorporaPriorityMatchType(CorporaAccessType corporaAccessType, TransRecord aRecord)
        {
            // 先设置整句句段的匹配类型
            if (corporaAccessType == CorporaAccessType.UserCorpus)
            {
                //全域，匹配用户库
                aRecord.CorporaPriorityMatchType = Valdavia.Framework.Business.TUseTranslate.UserDB;
            }
            else if (corporaAccessType == CorporaAccessType.MachTranslated)
            {
                //use of machine-translated, 机器翻译
                aRecord.CorporaPriorityMatchType = Valdavia.Framework.Business.TUseTranslate.MachTranslate;
            }
            else if (corporaAccessType == CorporaAccessType.Glossary)
            {
                //分域词转换
                aRecord.CorporaPriorityMatchType = Valdavia.Framework.Business.TUseTranslate.SubDomainConvert;
            }
        }

        /// <summary>
        /// 每个句段的译文拼起来
        /// </summary>
        /// <returns></returns>
        public string GetTarValues()
        {
            // Concatenates every Target with no separator, unlike ValueFmt, and a null Target adds
            // nothing.
            string resValue = "";
            foreach (TransRecord _Rec in this._TransRecArr)
            {
                resValue += _Rec.Target;
            }
            return resValue;
        }
    }
}
