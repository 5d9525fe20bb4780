/*
 * Single shared facade that forwards translation-assist requests to ModuleAssist, the two corpus
 * visitors and MTEngine_Factory. These requests cover terms, sentence memory, local and online
 * sentence matches, examples, word meanings and machine translation. It keeps no state apart from
 * its singleton instance. Most methods pass the given DocumentConfig straight through to the call
 * they forward to.
 */
using System.Collections.Generic;
using Valdavia.Framework.Business;
using System.Windows.Forms;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 管理机器翻译计算机构建和机辅翻译计算机构建
    /// </summary>
    public class TranslateManager
    {
        private TranslateManager()
        {

        }

        private static TranslateManager _Instance = new TranslateManager();
        public static TranslateManager Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Turns any exception from ModuleAssist into false, so callers learn only that the term
        /// was not added, not why.
        /// </summary>
        public bool AddTerm(string sSrc, string sTar, string Speciality)
        {
            try
            {
                ModuleAssist.Instance.AddTerm(sSrc, sTar, Speciality);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// aDocConfig is not passed on; only the two texts reach ModuleAssist.
        /// </summary>
        public void AppendSentence(string SrcText, string TarText, DocumentConfig aDocConfig)
        {
            ModuleAssist.Instance.AppendSentence(SrcText, TarText);
        }

        public List<MatchSentRecordForUser> GetLocalMatchSentTrans(string SrcText, DocumentConfig aDocConfig)
        {
            var list = ModuleAssist.Instance.GetLocalMatchSentTrans(SrcText, aDocConfig);
            var ret = new List<Valdavia.Framework.Business.MatchSentRecordForUser>();
            foreach (var item in list)
            {
                // This is a direct cast, so an item of another type throws InvalidCastException.
                var model = (Valdavia.Framework.Business.MatchSentRecordForUser)item;
                ret.Add(model);
            }
            return ret;
        }

        public List<MatchSent> GetMatchsFromNetCorpus(string source, DocumentConfig aDocConfig)
        {
            CorporaVisitorByStandAloneForTY aCor1 = new CorporaVisitorByStandAloneForTY();
            CorporaVisitor aCorpus = new CorporaVisitor();


            // In standalone mode the standalone visitor is asked only when IsUseWTM is on, and an
            // empty result falls through to null. The two Excel modes always use CorporaVisitor.
            // Any other mode returns null, so callers must handle null as well as an empty list.
            if (aDocConfig.StartupMode == ManuscriptStartupMode.IndependOn)
            {
                if (SysConfig.Instance.IsUseWTM)
                {
                    var list = aCor1.GetMatchsFromNetCorpus(source, aDocConfig);
                    if (list.Count > 0)
                    {
                        // The as cast turns any item that is not a MatchSent into a null entry.
                        return list.ConvertAll(match => match as MatchSent);
                    }
                }
            }
            else if (aDocConfig.StartupMode == ManuscriptStartupMode.VstoExcelNew || aDocConfig.StartupMode == ManuscriptStartupMode.VstoExcelOld)
            {
                return aCorpus.GetMatchsFromNetCorpus(source, aDocConfig);
            }



            return null;
        }

        public List<Valdavia.Framework.Business.SentenceExample> GetLocalExample(string sWord)
        {
            return ModuleAssist.Instance.GetLocalExample(sWord);
        }

        /// <summary>
        /// 用于在线例句检索
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="aDocConfig"></param>
        /// <returns></returns>
        public Valdavia.Framework.Business.NetSentenceExample GetNetSentence(string srcText, DocumentConfig aDocConfig)
        {
            return ModuleAssist.Instance.GetNetSentence(srcText, aDocConfig);
        }

        /// <summary>
        /// 主要用于机辅内容显示
        /// </summary>
        /// <param name="srcText"></param>
        /// <returns></returns>
        public List<Valdavia.Framework.Business.MatchTerm> GetTermAll(string srcText, DocumentConfig aDocConfig)
        {
            return ModuleAssist.Instance.GetTermAll(srcText, aDocConfig);
        }

        /// <summary>
        /// 用于在线词汇检索
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="aDocConfig"></param>
        /// <returns></returns>
        public Valdavia.Framework.Business.NetWordMeaning GetNetWord(string srcText, DocumentConfig aDocConfig)
        {
            return ModuleAssist.Instance.GetNetWord(srcText, aDocConfig);
        }

        public List<WTMmeaning> GetWTMmeaning(string srcText, string srcLanguage, string tarLanguage)
        {
            var instance = new CorporaVisitor();
            return instance.GetWTMmeaning(srcText, srcLanguage, tarLanguage);
        }

        public string TranslateSentence(int srcLanID, int tarLanID, string src)
        {
            // The engine is chosen from the MachineTranslation setting at call time, so a changed
            // setting takes effect on the next call.
            return MTEngine_Factory.Instance.TranslateBy(SysConfig.Instance.MachineTranslation, srcLanID, tarLanID, src);
        }
    }
}
