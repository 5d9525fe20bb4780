using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 本地翻译引擎：断句、术语库（WattUnicodeForVsto）、翻译记忆（MatchSentenceDll）、网络释义与例句
    /// </summary>
    public class ModuleAssist
    {
        private static readonly ModuleAssist _Instance = new ModuleAssist();
        private readonly MatchSentence _MatchSent = new MatchSentence();
        private readonly WattUnicode _WattUnicode = new WattUnicode();
        private readonly NetWord _NetWord = new NetWord();
        private readonly NetSentence _NetSentence = new NetSentence();

        private ModuleAssist()
        {
        }

        public static ModuleAssist Instance
        {
            get { return _Instance; }
        }

        private static string UserID(DocumentConfig cfg)
        {
            return cfg.TeamWorkBool || SysConfig.Instance.IsConnectedWTM ? cfg.UserID : SysConfig.Instance.UserName;
        }

        /// <summary>
        /// 按当前稿件的语言对打开翻译记忆库和术语库
        /// </summary>
        public void SetPrjInfo()
        {
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            string workPath = PubFunction.WorkPath();
            _MatchSent.OpenDB(workPath + "sqlite3.dll", workPath + @"Data\wstdb.db3", workPath + @"Data\wstdb.idx.db3");
            _MatchSent.SetInfo(cfg.ProjectID, cfg.OwnDocID, UserID(cfg), cfg.SrcLanID, cfg.TarLanID);
            _WattUnicode.SetPrjInfo(workPath, workPath + @"Data\wstdb.dat", cfg.SrcLanID, cfg.TarLanID,
                cfg.ProjectID, cfg.OwnDocID, cfg.HangYeID, UserID(cfg), "TR", 0);
        }

        /// <summary>
        /// 断句：去掉各句两端空白和空句
        /// </summary>
        public string[] SplitSentence(string src)
        {
            string res = "";
            _WattUnicode.WrapSentence(src.Trim(), ref res);
            List<string> list = new List<string>();
            foreach (string s in Regex.Split(res, "\r\n"))
            {
                if (s.Trim() != "") list.Add(s.Trim());
            }
            return list.ToArray();
        }

        /// <summary>
        /// 术语库中句中出现的术语（未审核的术语仅在允许使用未审核语料时）
        /// </summary>
        public List<MatchTerm> GetTermAll(string srcText, DocumentConfig aDocConfig)
        {
            List<MatchTerm> terms = new List<MatchTerm>();
            string json = "";
            _WattUnicode.GetTerms(srcText, ref json);
            if (json.Length == 0) return terms;
            LocalTerm localTerm = JsonConvert.DeserializeObject<LocalTerm>(json);
            if (localTerm == null || localTerm.Terms == null) return terms;
            foreach (MatchTerm mt in localTerm.Terms)
            {
                if (SysConfig.Instance.UseUnofficial != 1 && !mt.AuditTag) continue;
                if (SysConfig.Instance.HangYeDict.ContainsKey(mt.SpecilatyId)) mt.Speciality = SysConfig.Instance.HangYeDict[mt.SpecilatyId];
                terms.Add(mt);
            }
            return terms;
        }

        /// <summary>
        /// 本地翻译记忆中的匹配句（MatchSentRecordForUser，最多5条）
        /// </summary>
        public ArrayList GetLocalMatchSentTrans(string srcText, DocumentConfig aDocConfig)
        {
            ArrayList list = new ArrayList();
            int count = _MatchSent.GetMatchSentence(srcText, aDocConfig.MatchRate, 5);
            MatchSentRec rec = new MatchSentRec();
            for (int i = 0; i < count; i++)
            {
                _MatchSent.GetSentArrByIndexEx(i, ref rec);
                MatchSentRecordForUser data = new MatchSentRecordForUser();
                data.src = StrFunction.UTF8BytesToStr(rec.Src);
                data.tar = StrFunction.UTF8BytesToStr(rec.Tar);
                data.machRate = rec.MatchRate;
                list.Add(data);
            }
            return list;
        }

        /// <summary>
        /// 句对存入本地翻译记忆
        /// </summary>
        public void AppendSentence(string src, string tar)
        {
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            MatchSentRec msr = new MatchSentRec();
            msr.ProjectID = _MatchSent.CodeBytes(cfg.ProjectID, 128);
            msr.DocID = _MatchSent.CodeBytes(cfg.OwnDocID, 256);
            msr.UserID = _MatchSent.CodeBytes(UserID(cfg), 128);
            msr.Src = _MatchSent.CodeBytes(PubFunction.GetClearupString(src), 4096);
            msr.Tar = _MatchSent.CodeBytes(PubFunction.GetClearupString(tar), 4096);
            msr.SrcLangID = cfg.SrcLanID;
            msr.TarLangID = cfg.TarLanID;
            _MatchSent.AppendSentence(msr);
        }

        /// <summary>
        /// 添加术语；失败时抛出异常
        /// </summary>
        public void AddTerm(string src, string tar, string industry)
        {
            DocumentConfig cfg = Globals.ThisAddIn.DocumentConfig;
            if (!_WattUnicode.AddTerm(src, tar, industry, cfg.ProjectID, UserID(cfg)))
            {
                throw new Exception("添加术语失败：" + src + "=" + tar);
            }
        }

        /// <summary>
        /// 本地翻译记忆中含有该词的句子ID（逗号分隔，最多 SysConfig.MaxResult 个）
        /// </summary>
        public string GetLocalCorpusExamples(string sWord)
        {
            string ids = string.Empty;
            if (!_MatchSent.SearchWordInSentence(SysConfig.Instance.MaxResult, sWord, ref ids))
            {
                PubFunction.TestMsg("未查询到本地库中的例句Ids");
            }
            return ids;
        }

        /// <summary>
        /// 本地翻译记忆中含有该词的句对
        /// </summary>
        public List<SentenceExample> GetLocalExample(string sWord)
        {
            List<SentenceExample> list = new List<SentenceExample>();
            string ids = GetLocalCorpusExamples(sWord);
            if (!Regex.IsMatch(ids, @"^[0-9]+(,[0-9]+)*$")) return list;
            SQLiteHelperCls helper = new SQLiteHelperCls();
            helper.connectionString = "Data Source=" + PubFunction.WorkPath() + @"Data\wstdb.db3";
            string[] idList = ids.Split(',');
            string[] names = new string[idList.Length];
            System.Data.SQLite.SQLiteParameter[] paras = new System.Data.SQLite.SQLiteParameter[idList.Length];
            for (int i = 0; i < idList.Length; i++)
            {
                names[i] = "@id" + i;
                paras[i] = new System.Data.SQLite.SQLiteParameter(names[i], long.Parse(idList[i]));
            }
            System.Data.SQLite.SQLiteDataReader reader = helper.ExecuteReader("select Src,Tar from sentence where LSID in (" + string.Join(",", names) + ")", paras);
            while (reader.Read())
            {
                SentenceExample example = new SentenceExample();
                example.Src = Encoding.UTF8.GetString((byte[])reader["Src"]);
                example.Tar = Encoding.UTF8.GetString((byte[])reader["Tar"]);
                list.Add(example);
            }
            reader.Close();
            return list;
        }

        /// <summary>
        /// 网络词典释义（SysConfig.NetworkMeaning 选择的词典）；没有结果时为null
        /// </summary>
        public NetWordMeaning GetNetWord(string srcText, DocumentConfig aDocConfig)
        {
            string json = _NetWord.GetWordJson((NetWord.NetWordType)SysConfig.Instance.NetworkMeaning, aDocConfig.SrcLanID, aDocConfig.TarLanID, srcText);
            return json.Length > 0 ? JsonConvert.DeserializeObject<NetWordMeaning>(json) : null;
        }

        /// <summary>
        /// 网络例句（SysConfig.ReferenceExample 选择的例句库）；没有结果时为null
        /// </summary>
        public NetSentenceExample GetNetSentence(string srcText, DocumentConfig aDocConfig)
        {
            string json = _NetSentence.GetSentenceJson((NetSentence.NetSentenceType)SysConfig.Instance.ReferenceExample, aDocConfig.SrcLanID, aDocConfig.TarLanID, srcText);
            return json.Length > 0 ? JsonConvert.DeserializeObject<NetSentenceExample>(json) : null;
        }
    }
}
