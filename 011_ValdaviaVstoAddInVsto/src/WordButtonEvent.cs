using System;
using System.Windows.Forms;
using Valdavia.VstoAddIn.AddInBase;
using System.Runtime.InteropServices;
using System.Management;
using Microsoft.Office.Tools.Ribbon;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;
using System.IO.Compression;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// Singleton holding menu captions and session state. The glossary window uses the same text as
    /// c_Viewprojectterm as its GetALanguageText key, so keep both in step when renaming that
    /// caption.
    /// </summary>
    internal partial class WordButtonEvent
    {
        #region 定义菜单项的标题
        /// <summary>
        /// 定义插件的菜单名
        /// </summary>
        private const string c_MenuCaption = "TCloud";
        /// <summary>
        /// 启动TCloud菜单
        /// </summary>
        private const string c_TransAssistant = "启动TCloud";
        /// <summary>
        /// job菜单
        /// </summary>
        private const string c_ELPAssistant = "翻译任务";
        /// <summary>
        /// set菜单
        /// </summary>
        private const string c_SetOption = "选项设置";
        /// <summary>
        /// start菜单
        /// </summary>
        private const string c_StartTranslate = "开始翻译";
        /// <summary>
        /// 预处理
        /// </summary>
        private const string c_AutoStartTrans = "预处理";
        /// <summary>
        /// 停止预处理
        /// </summary>
        private const string c_StopAutoTrans = "停止预处理";
        /// <summary>
        /// 预览机译
        /// </summary>
        private const string c_PreViewTranslate = "预览机器译文";
        /// <summary>
        /// 查看译文
        /// </summary>
        private const string c_ViewTar = "查看译文";
        /// <summary>
        /// cancel菜单
        /// </summary>
        private const string c_CancelTransed = "撤销译文";
        /// <summary>
        /// add term
        /// </summary>
        private const string c_AddTerm = "添加术语";// mixd term
        /// <summary>
        /// flag term
        /// </summary>
        private const string c_FlagTerms = "批注术语";
        /// <summary>
        /// delete flag
        /// </summary>
        private const string c_DelTermFlag = "删除批注";
        /// <summary>
        /// clear source
        /// </summary>
        private const string c_ClearSrc = "清除原文";
        /// <summary>
        /// 查看项目术语
        /// </summary>
        private const string c_Viewprojectterm = "查看项目术语";
        /// <summary>
        /// 查看项目质疑
        /// </summary>
        private const string c_ViewProjectQuestion = "查看项目质疑";
        /// <summary>
        /// 导出译后稿
        /// </summary>
        public const string c_ExportTranslation = "导出译后稿";
        /// <summary>
        /// custom dictionary management
        /// </summary>
        private const string c_CAM = "用户库管理";
        /// <summary>
        /// leak translation
        /// </summary>
        public const string c_LeakCheck = "漏译检查";
        /// <summary>
        /// correct error
        /// </summary>
        private const string c_ErrorCheck = "错误检查";
        /// <summary>
        /// help菜单
        /// </summary>
        private const string c_Help = "帮助信息";
        /// <summary>
        /// check update
        /// </summary>
        private const string c_CheckUpdates = "检查更新";
        /// <summary>
        /// about菜单
        /// </summary>
        public const string c_About = "关于TCloud";
        /// <summary>
        /// 信息发布
        /// </summary>
        private const string c_ReleaseInfo = "Contoso信息发布";
        private const string c_ChangeLang = "切换语种";
        /// <summary>
        /// feedback菜单
        /// </summary>
        public const string c_FeedBack = "意见反馈";
        /// <summary>
        /// The_pdf_conversion菜单
        /// </summary>
        private const string c_ABBYY = "PDF转换";
        /// <summary>
        /// 修订者批量替换
        /// </summary>
        public const string c_RiviserBatchReplacement = "批量替换";
        /// <summary>
        /// 修订语料提交
        /// </summary>
        public const string c_SubmitRevisedCorpus = "提交修订语料";
        #endregion


        #region mif&xml

        /// <summary>
        /// Public captions are read from other classes; private ones are used only inside this
        /// class.
        /// </summary>
        public const string c_ImportMif = "导入MIF";
        private const string c_ExportMif = "导出MIF";
        public const string c_ImportXml = "导入XML";
        private const string c_ExportXml = "导出XML";

        #endregion
       

        public NewHotKey newHotKey;

        /// <summary>
        /// Win32 FindWindow returns IntPtr.Zero when no window matches; with SetLastError the cause
        /// can be read through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        private FrmProgressBar pbf;
        private bool _FirstStart = true;
        public bool _EnableButton = true;
        private string errorString = "";

        private WordButtonEvent()
        {
        }

        public static WordButtonEvent Instance
        {
            get
            {
                return _Instance;
            }
        }

        /// <summary>
        /// Created eagerly on first use of the class; the constructor is private, so this is the
        /// only instance.
        /// </summary>
        private static WordButtonEvent _Instance = new WordButtonEvent();

        /// <summary>
        /// RefreshRibbonStates takes a parameter with the same name, which hides this field inside
        /// that method.
        /// </summary>
        private static DocumentConfig aDocConfig = null;

        private static bool loginResult = false;
        /// <summary>
        /// 首次启动TCloud
        /// </summary>
        private static bool firstTCloud = false;

        /// <summary>
        /// 刷新工具栏上按钮状态
        /// </summary>
        /// <param name="aDocConfig"></param>
        public void RefreshRibbonStates(DocumentConfig aDocConfig)
        {
            // Only a value of exactly 1 enables the ribbon buttons; any other value disables them.
            // A null config throws here.
            if (aDocConfig.IsUseLeftPnl == 1)
            {
                Globals.ThisAddIn.Ribbon.EnableButtons(true);
            }
            else
            {
                Globals.ThisAddIn.Ribbon.EnableButtons(false);
            }
        }

        /// <summary>
        /// Custom delegates are declared because Func and Action can't take ref parameters.
        /// </summary>
        private delegate bool StandAloneLoginDelegate(string userName, string password, ref DocumentConfig aDoc);

        private delegate void BackupDelegate(ref DocumentConfig aDoc);
        /// <summary>
        /// 定义双线程
        /// </summary>
        public delegate void MyInvoke();

    }

}
