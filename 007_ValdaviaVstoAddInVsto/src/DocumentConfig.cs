/*
 * Holds one workbook's translation state as public fields: document and language identifiers,
 * collaborative server parameters, window flags and user options. The constructor loads the
 * options from the ExcelOptions section of SysConfig.ini in the work path. WritePublicOptions
 * writes the same five keys back, storing enums as integers and the backup flag as True or False.
 */
using System;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 一个工作簿的翻译配置：稿件信息（信息页）、启动方式、协同参数和用户选项（SysConfig.ini [ExcelOptions]）
    /// </summary>
    public class DocumentConfig
    {
        public string BookName = "";//工作簿全名
        public string CurDocName = "";
        public string HangYeID = "";//行业ID
        public string HangYeName = "";
        public int SrcLanID = 2052;//原文语言
        public int TarLanID = 1033;//译文语言
        public string OwnDocID = "";
        public string BackupfilePath = "";//原文备份文本
        public string TransDBFile = "";//翻译数据库 <工作簿>.dat

        public ManuscriptStartupMode StartupMode = ManuscriptStartupMode.StandAlone;
        public bool TeamWorkBool = false;//是否协同翻译
        public string ProjectID = "";
        public string TaskID = "";
        public string UserID = "";
        public string UserType = "";
        public string SessionID = "";
        public string Tcat2WSUrl = "";
        public string Tcat2SvrNameCheckData = "";
        public string Tcat2SvrNameGetMatchSent = "";
        public string StandAloneSrvHostUrl = "";
        public string StandAloneLoginSrvUrl = "";
        public string StandAloneWTMSrvUrl = "";
        public string StandAloneUser = "";

        public int IsUseLeftPnl;//翻译助理已启动（侧边栏）
        public int IsUseFlatWindow;//辅助翻译窗口
        public int IsUseElpTaskPnl;//ELP任务窗口
        public bool IsStopAutoTrans;//停止自动翻译
        public IWin32Window win32Window;//Excel窗口，作为弹出窗体的父窗口

        //用户选项
        public TUseTranslate UseTranslate = TUseTranslate.MachTranslate;//是否使用机器翻译
        public bool IsStartedMT = true;
        public bool IsAutoBackupFile = false;//启动时备份原稿件
        public ExcelTransMode TransModeForExcel = ExcelTransMode.SrcTgt;
        public TranslationRunningDirection TransRunningDirection = TranslationRunningDirection.Column;
        public WriteCellMode WriteExcelCellMode = WriteCellMode.ReplaceWrite;
        /// <summary>
        /// Also sent as the mmr parameter of the project server's sentence_match query.
        /// </summary>
        public int MatchRate = 70;//本地翻译记忆的最低匹配率

        /// <summary>
        /// The read and write methods share this name, so both use the same INI section.
        /// </summary>
        private const string Section = "ExcelOptions";

        public DocumentConfig()
        {
            // Field initializers run before this body, so the defaults above are in place when
            // reading starts.
            ReadPublicOptions();
        }

        /// <summary>
        /// 读取用户选项；没有的键保留默认值
        /// </summary>
        public void ReadPublicOptions()
        {
            try
            {
                IniFile ini = new IniFile(PubFunction.WorkPath() + "SysConfig.ini");
                string v = ini.IniReadValue(Section, "UseTranslate");
                // An option is applied only when its value is non-empty. A malformed value makes
                // int.Parse or bool.Parse throw, and the catch then ends the reading: keys read
                // earlier stay applied and later keys keep their defaults. For example,
                // TransMode=x leaves TransRunningDirection at Column and WriteCellMode at
                // ReplaceWrite.
                if (v != "") UseTranslate = (TUseTranslate)int.Parse(v);
                v = ini.IniReadValue(Section, "IsAutoBackupFile");
                if (v != "") IsAutoBackupFile = bool.Parse(v);
                v = ini.IniReadValue(Section, "TransMode");
                if (v != "") TransModeForExcel = (ExcelTransMode)int.Parse(v);
                v = ini.IniReadValue(Section, "TransRunningDirection");
                if (v != "") TransRunningDirection = (TranslationRunningDirection)int.Parse(v);
                v = ini.IniReadValue(Section, "WriteCellMode");
                if (v != "") WriteExcelCellMode = (WriteCellMode)int.Parse(v);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// 写入 ReadPublicOptions 读取的全部键
        /// </summary>
        public void WritePublicOptions()
        {
            // Unlike ReadPublicOptions, this method catches nothing, so any exception from IniFile
            // reaches the caller.
            IniFile ini = new IniFile(PubFunction.WorkPath() + "SysConfig.ini");
            ini.IniWriteValue(Section, "UseTranslate", ((int)UseTranslate).ToString());
            // bool.ToString gives True or False, which bool.Parse reads back on the next load.
            ini.IniWriteValue(Section, "IsAutoBackupFile", IsAutoBackupFile.ToString());
            ini.IniWriteValue(Section, "TransMode", ((int)TransModeForExcel).ToString());
            ini.IniWriteValue(Section, "TransRunningDirection", ((int)TransRunningDirection).ToString());
            ini.IniWriteValue(Section, "WriteCellMode", ((int)WriteExcelCellMode).ToString());
        }
    }
}
