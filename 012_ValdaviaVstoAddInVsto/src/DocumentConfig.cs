/*
 * Holds the per-document options of the Word add-in, from project and user identifiers to query
 * switches and translation modes. Each new instance starts from the field initializers below. It
 * then overwrites seven of them from the WordOptions section of SysConfig.ini in the work folder,
 * and WritePublicOptions stores those same seven keys back. Every other field keeps its
 * initializer until code elsewhere assigns it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    public class DocumentConfig
    {
        public bool IsUseSubpscript = false;//是否使用上下标修饰符
        public List<SupbscriptInfo> SubpscriptList = new List<SupbscriptInfo>();
        public Boolean splitBool = false;//是否正在分割
        public string XMID = "";//项目ID
        public string HangYeID = "-1";//行业ID
        public string HangYeName = "";//行业所在
        public int IsTeamWork = 0;//是否使用团队协作
        public Boolean TeamWorkBool = false;//使用团队协作的类型的BOOL值 true代表使用团队协作 false不使用团队协作
        public int SrcLanID = 1033;//原术语文件语言
        public int TarLanID = 2052;//目标语言
        public string DocName = "";//文档名
        public Document WordDocument;
        public IWin32Window documentIntPtr;
        public WdUnits TransMode = WdUnits.wdSentence;//分段分句翻译 默认句子，sentence(句子);paragraph(段落)；other
        /// <summary>
        /// Has no initializer, so it stays at the enum's zero value unless the ini file supplies
        /// one.
        /// </summary>
        public TTransSentMode TransSentMode;//分句翻译，不包括普通文本 分句翻译类型 选翻整文档
        public bool IsAutoBackupFile = false;//自动备份原始文件
        public int MachineEngineNo = 3;//（1:搜索;2:本地机器;3:联机机器;-1:不限）
        public TUseTranslate UseTranslate = TUseTranslate.WholeProject;//使用整篇翻译还是分句翻译
        //查询选项
        public int IsViewCheckErr;//进行翻译检查
        public int IsViewOption = 1;// 是否查原文
        public int IsViewTerm = 1;//是否查术语
        public int IsViewTcatTrans = 1;//是否查人工记忆库
        public int IsViewMachineTrans = 1;//是否查机器记忆库
        public int IsViewNetSent = 1;//是否查网络翻译
        //初始值改成1，显示所有结果。
        public int IsShowAll = 1;
        public bool IsAutoSearch = false;//自改翻译后是否自动搜索
        public int IsUseFlatWindow;//使用平面窗口模式
        public int IsUseLeftPnl;//使用左侧资料面板
        public int IsUseELPLeftPnl;//使用扩展左侧资料面板
        public int IsStopAutoTrans = 1;//是否停止所有自动查询功能
        public string SrcTxtFile = "";
        public string TarTxtFile = "";

        public int IsAutoSelect;
        //代挖 用到
        public int MatchRate = 70;//代挖匹配率，在具体转换的时候会根据得到的值除以100

        public bool IsStartedMT = true;

        
        //是否添加已处理标记
        public int IsStopFlagTerms = 0;

        public string ProjectID = "";
        public string CurDocName = "";
        public string UserID = "";//用户ID
        public string UserType = "";
        public string OwnDocID = "";
        public string SessionID = "";
        public string Tcat2WSUrl = "";//76750
        public string TaskID = "";

        public int TeamOnLine; //1-有在线人员；-1-没有在线人员
        //翻译Task的NO，翻译数据不能重复提交
        public string TaskNO = "";

        public string Tcat2SvrNameCheckData="";
        public string Tcat2SvrNameGetMatchSent="";
           
        public string Tempcolprojectnumber = "";//102419  

        #region 辅助功能
        public string showHiddenText = "";//0不显示隐藏文字 1显示隐藏文字
        public string showBookmarks = "";//0不显示书签 1显示书签
        public bool nextTypeBool = true;//下一句类型是否变化，包含两层意思：1）前后句不是项目边界，但是类型不同；2）前后句是项目边界时
        public string BackupfilePath = "";
        #endregion
        /// <summary>
        /// Every instance reads the ini file when it is created.
        /// </summary>
        public DocumentConfig()
        {
            ReadPublicOptions();
        }

        /// <summary>
        /// Reads the options in a fixed order. The two Boolean keys are parsed only when non-empty,
        /// but the five numeric keys go straight to int.Parse. An empty or non-numeric value
        /// therefore throws, and the empty catch stops the read there. Example: if TransSentMode is
        /// empty, MachineEngineNo and TransMode take the file values, while TransSentMode,
        /// UseTranslate and MatchRate keep their initializers.
        /// </summary>
        private void ReadPublicOptions()
        {
            try
            {

                string IniPath = PubFunction.WorkPath() + "SysConfig.ini";
                IniFile ini = new IniFile(IniPath);
                string machEngNo = ini.IniReadValue("WordOptions", "MachineEngineNo");
                string transMd = ini.IniReadValue("WordOptions", "TransMode");
                string transSentMd = ini.IniReadValue("WordOptions", "TransSentMode");
                string useTrans = ini.IniReadValue("WordOptions", "UseTranslate");
                // The MatchRate key is read into isBak and parsed into MatchRate at the end.
                string isBak = ini.IniReadValue("WordOptions", "MatchRate");
                string isAutoBakFile = ini.IniReadValue("WordOptions", "IsAutoBackupFile");
                string isAutoSch = ini.IniReadValue("WordOptions", "IsAutoSearch");
                if (!String.IsNullOrEmpty(isAutoBakFile))
                    IsAutoBackupFile = Boolean.Parse(isAutoBakFile);

                if (!String.IsNullOrEmpty(isAutoSch))
                    IsAutoSearch = Boolean.Parse(isAutoSch);
                MachineEngineNo = int.Parse(machEngNo);
                // The stored integer is cast straight to the enum; C# allows any int here, so a
                // number with no named member is kept as is.
                TransMode = (WdUnits)int.Parse(transMd);
                TransSentMode = (TTransSentMode)int.Parse(transSentMd);
                UseTranslate = (TUseTranslate)int.Parse(useTrans);
                MatchRate = int.Parse(isBak);
            }
            catch { }
        }

        /// <summary>
        /// Writes the keys that ReadPublicOptions reads. Enums are stored as their integer values
        /// and bools as True or False, which Boolean.Parse accepts on the next read. There is no
        /// try block here, so an exception from IniWriteValue reaches the caller.
        /// </summary>
        public void WritePublicOptions()
        {
            string IniPath = PubFunction.WorkPath() + "SysConfig.ini";
            IniFile ini = new IniFile(IniPath);
            ini.IniWriteValue("WordOptions", "MachineEngineNo", MachineEngineNo.ToString());
            ini.IniWriteValue("WordOptions", "TransMode", ((int)TransMode).ToString());
            ini.IniWriteValue("WordOptions", "TransSentMode", ((int)TransSentMode).ToString());
            ini.IniWriteValue("WordOptions", "UseTranslate", ((int)UseTranslate).ToString());
            ini.IniWriteValue("WordOptions", "MatchRate", MatchRate.ToString());
            ini.IniWriteValue("WordOptions", "IsAutoBackupFile", IsAutoBackupFile.ToString());
            ini.IniWriteValue("WordOptions", "IsAutoSearch", IsAutoSearch.ToString());
        }
    }
}
