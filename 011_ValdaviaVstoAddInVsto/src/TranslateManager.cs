/*
 * Gives the add-in one shared entry point to the translation back end: each method hands its
 * arguments to the Translate singleton, a CorporaVisitor or the machine-translation factory and
 * returns the result, adapting types where needed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Valdavia.Framework.Utility;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    public class TranslateManager
    {
        /// <summary>
        /// Private, so Instance is the way callers obtain the object.
        /// </summary>
        private TranslateManager()
        {
        }
        private static TranslateManager _Instance = new TranslateManager();
        public static TranslateManager Instance
        {
            get { return _Instance; }
        }
        /// <summary>
        /// 添加术语进入术语表
        /// </summary>
        public bool AddTerm(String sSrc, String sTar, String Speciality)
        {

            // Any exception from adding the term is swallowed and reported only as false.
            try
            {
                Translate.Instance.AddTerm(sSrc, sTar, Speciality);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// 添加句子
        /// </summary>
        public void AppendSentence(String SrcText, String TarText, DocumentConfig aDocConfig)
        {
            // Nothing is caught here, so failures reach the caller, unlike AddTerm.
            Translate.Instance.AppendSentence(SrcText, TarText, aDocConfig);
        }


        /// <summary>
        /// 获取语料 本地语料命中句库
        /// </summary>
        public List<MatchSentRecordForUser> GetLocalMatchSentTrans(String SrcText, DocumentConfig aDocConfig)
        {
            ArrayList matchSents =  Translate.Instance.GetLocalMatchSentTrans(SrcText, aDocConfig);
            List<MatchSentRecordForUser> matchSents2 = new List<MatchSentRecordForUser>();
            // Each ArrayList element is cast to MatchSentRecordForUser; an element of another type
            // throws InvalidCastException.
            foreach (object item in matchSents)
            {
                MatchSentRecordForUser item2 = (MatchSentRecordForUser)item;
                matchSents2.Add(item2);
            }
            return matchSents2;
        }

        /// <summary>
        /// 获取语料 网络语料
        /// </summary>
        public List<MatchSent> GetMatchsFromNetCorpus(string source, DocumentConfig aDocConfig)
        {
            // Empty lists are passed by reference for the call to fill; the term list is then
            // discarded and only the sentence matches are returned.
            List<MatchTerm> matchTerms = new List<MatchTerm>();
            List<MatchSent> matchSents = new List<MatchSent>();
            Translate.Instance.GetWTMTranslate(source, aDocConfig, ref matchTerms, ref matchSents);
            return matchSents;
        }


        /// <summary>
        /// 获取本地DB的例句信息
        /// </summary>
        public List<SentenceExample> GetLocalExample(string sWord)
        {
            return Translate.Instance.GetLocalExample(sWord);
        }

        /// <summary>
        /// 获取网络大词典的例句
        /// </summary>
        public NetSentenceExample GetNetSentence(string srcText, DocumentConfig aDocConfig)
        {
            return Translate.Instance.GetNetSentence(srcText, aDocConfig);
        }

        /// <summary>
        /// 获取词条 
        /// 用户词典 本地金典 网络全匹配，模糊匹配
        /// </summary>
        public List<MatchTerm> GetTermAll(string srcText, DocumentConfig aDocConfig)
        {
            return Translate.Instance.GetAllTerm(srcText, aDocConfig);
        }

        /// <summary>
        /// 获取网络大词典释意
        /// </summary>
        public NetWordMeaning GetNetWord(string srcText, DocumentConfig aDocConfig)
        {
            return Translate.Instance.GetNetWord(srcText, aDocConfig);
        }


        /// <summary>
        /// 获取特色词典
        /// </summary>
        public List<WTMmeaning> GetWTMmeaning(string srcText, string srcLanguage, string tarLanguage)
        {
            // A new visitor is created on every call.
            CorporaVisitor corpora = new CorporaVisitor();
            return corpora.GetWTMmeaning(srcText, srcLanguage, tarLanguage);
        }

        /// <summary>
        /// 翻译句子
        /// </summary>
        public string TranslateSentence(int srcLanID, int tarLanID, string src)
        {
            // The engine is chosen from SysConfig.MachineTranslation at each call, so a
            // configuration change applies to the next sentence translated.
            return MTEngine_Factory.Instance.TranslateBy(SysConfig.Instance.MachineTranslation, srcLanID, tarLanID, src);
        }
    }


}
