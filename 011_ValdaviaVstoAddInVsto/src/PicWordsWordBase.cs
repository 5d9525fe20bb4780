using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public class PicWordsWordBase : PicWordsGenerics<TTransInfo>
    {
        /// <summary>
        /// 搜索记录
        /// </summary>
        Dictionary<string, string> HistoryRecordDict = new Dictionary<string, string>();

        /// <summary>
        /// 开始添加搜索记录
        /// </summary>
        public void BeginAddHistory()
        {
            //只有当没有搜索任务时才添加和移除
            if (!IsBusy)
            {
                // Both texts get the same normalization TryGetHistoryResult applies to its
                // argument; storing a source again overwrites its earlier target.
                string newTransText = this.SrcTextBox.Text.Trim().Replace("\u000B", " \n");
                string newTargerData = this.TarTextBox.Text.Trim().Replace("\u000B", " \n");
                //添加记录
                if (!string.IsNullOrEmpty(newTransText) && !string.IsNullOrEmpty(newTargerData))
                {
                    HistoryRecordDict[newTransText] = newTargerData;
                }
            }
        }

        /// <summary>
        /// 开始移除搜索记录
        /// </summary>
        public void BeginRemoveHistory(string src)
        {
            // The key is used as given, not normalized, so callers must pass the form that was
            // stored.
            if (HistoryRecordDict.ContainsKey(src))
            {
                HistoryRecordDict.Remove(src);
            }
        }

        /// <summary>
        /// 尝试获取搜索记录
        /// </summary>
        public bool TryGetHistoryResult(string src, out string tar)
        {
            tar = string.Empty;
            src = src.Trim().Replace("\u000B", " \n");
            if (HistoryRecordDict.ContainsKey(src))
            {
                tar =  HistoryRecordDict[src];
                return true;
            }
            return false;
        }

        //文字改变时添加记录
        #region 文字改变时添加记录
        public void TarTextBox_TextChanged(object sender, EventArgs e)
        {
            //添加记录
            if (!IsBusy && !String.IsNullOrEmpty(this.TarTextBox.Text.Trim().Replace("\u000B", " \n")))
            {
                this.BeginAddHistory();
            }
        }

        public void InstallTextChanged()
        {
            // Calling this twice subscribes twice; UnstallTextChanged can remove it because a new
            // delegate for the same instance and method compares equal.
            TarTextBox.TextChanged += new EventHandler(TarTextBox_TextChanged);
        }

        public void UnstallTextChanged()
        {
            TarTextBox.TextChanged -= new EventHandler(TarTextBox_TextChanged);
        }
        #endregion
        protected override TTransInfo AsynGetRecord(string src, DocumentConfig aDocConfig)
        {
            TTransInfo transInfo = Translate.Instance.GetTransLateEx(src, aDocConfig);
            // The term list of the translation result is replaced with one that tells user terms
            // apart from public-library terms for the same source.
            transInfo.matchTerms = Translate.Instance.GetTermDistinguishUserAndPublicLib(src, transInfo.matchTerms, aDocConfig);
            return transInfo;
        }
    }
}
