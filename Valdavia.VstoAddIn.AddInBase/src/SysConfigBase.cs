/*
 * Loads the add-in's settings from three INI files in the work folder and exposes them as
 * properties on one shared instance, next to a few small XML helper and interface types. The
 * protected constructor first records itself as Current. It then reads SupportLan.ini into the two
 * language lists, HangYe.ini into the industry list and dictionary, and SysConfig.ini into the
 * remaining properties, ending with a virtual hook for subclasses. The SysConfig.ini handle opened
 * while loading is kept and reused by the write-through setters, so a value changed at run time
 * goes back to the same section and key it was loaded from. Passwords pass through a per-user
 * DPAPI wrapper on the way out to the file and back in. XmlDocTextReader separately loads an XML
 * file, keeps its text so the document can be rebuilt after serialization, and collects para
 * elements and loose text nodes in document order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Valdavia.Framework.Utility;
using Valdavia.Framework.Business;
using System.IO;
namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// 系统配置基类
    /// </summary>
    public class SysConfigBase
    {
        #region Properties

        /// <summary>
        /// Created by LoadSysConfig only after SysConfig.ini is found, so it stays null when that
        /// file is missing; WriteIniValue, ReadIniValue and through them all the write-through
        /// setters and the E7 getters depend on it.
        /// </summary>
        protected IniFile aSysConfigIniFile;

        /// <summary>
        /// 内部编号
        /// </summary>
        private int _HangYeVer;

        /// <summary>
        /// Backing fields for the project language and industry properties; LoadSysConfig fills
        /// them directly so loading does not write back to the file, and the two language IDs stay
        /// 0 when their keys are blank.
        /// </summary>
        private int _SourceLanguageID;
        private int _TargetLanguageID;
        private string _hangyeID;
        private string _hangyeName;


        /// <summary>
        /// Set only by the constructor's catch block when a loading step throws; a missing INI file
        /// shows a message but returns normally and leaves this false.
        /// </summary>
        public bool IsInitError { get; set; }

        /// <summary>
        /// Filled by LoadLanguage with one entry per line of SupportLan.ini that contains '='; the
        /// entries are separate objects from those in _LanTarIDList, though both are built from the
        /// same line in the same order.
        /// </summary>
        private ArrayList _LanSrcIDList = new ArrayList();

        /// <summary>
        /// Returns the live list rather than a copy, so a caller that adds or removes entries also
        /// changes what GetLanTextFromID searches.
        /// </summary>
        public ArrayList LanSrcIDList
        {
            get
            {
                return _LanSrcIDList;
            }
        }

        /// <summary>
        /// Holds the same keys and values as _LanSrcIDList, in the same order, because LoadLanguage
        /// adds to both lists from each line.
        /// </summary>
        private ArrayList _LanTarIDList = new ArrayList();


        public ArrayList LanTarIDList
        {
            get
            {
                return _LanTarIDList;
            }
        }

        /// <summary>
        /// Protected so subclasses can read or extend it; LoadHangYe clears and refills it together
        /// with _HangYeDict, so the two change together on reload.
        /// </summary>
        protected ArrayList _HangYeList = new ArrayList();

        /// <summary>
        /// Returns the live list; a later LoadHangYe call clears this same instance, so references
        /// held by callers see the reload.
        /// </summary>
        public ArrayList HangYeList
        {
            get
            {
                return _HangYeList;
            }
        }
        /// <summary>
        /// Reverse lookup from each HangYe entry's Value to its Key; when two lines share a Value,
        /// the first one read is kept here while HangYeList keeps both.
        /// </summary>
        protected Dictionary<string, string> _HangYeDict = new Dictionary<string, string>();

        public Dictionary<string, string> HangYeDict
        {
            get
            {
                return _HangYeDict;
            }
        }

        /// <summary>
        /// Read from the Infomation section; the Width and Height keys beside it go through
        /// int.Parse, so a blank or non-numeric value throws and stops the rest of loading.
        /// </summary>
        public string ShowInfoUrl { get; protected set; }

        public int FormInfoWidth { get; protected set; }

        public int FormInfoHeight { get; protected set; }

        public string FeedBackUrl { get; protected set; }

        public int FeedBackWidth { get; protected set; }

        public int FeedBackHeight { get; protected set; }



        /// <summary>
        /// The three host URLs come from separate sections (AddTeamDomain, GetTeamsDomain,
        /// LoginDomain), each under the same key name HostUrl.
        /// </summary>
        public string AddTeamHostUrl { get; protected set; }

        public string GetTeamsHostUrl { get; protected set; }
        public string LoginHostUrl { get; protected set; }

        /// <summary>
        /// Starts true and is replaced by PubFunction.IsConnectedInternet only after all three
        /// loaders finish without throwing; if any loader throws, it keeps this initial true.
        /// </summary>
        public bool IsConnectedNet = true;

        /// <summary>
        /// 行业版本
        /// </summary>
        public int HangYeVer
        {
            get { return _HangYeVer; }
            // Writes to SysInfo on every assignment, even when the value is unchanged, unlike the
            // StandAlone and TranslationEngine setters further down, which compare first.
            set
            {
                _HangYeVer = value;
                WriteIniValue("SysInfo", "HangYeVer", value.ToString());
            }
        }
        /// <summary>
        /// 当前系统版本
        /// </summary>
        public string SystemVer { get; set; }
        /// <summary>
        /// 是否为团队协作模式，还是个人工作模式，1 为团队协作模式，0为个人工作模式
        /// </summary>
        public string IsTeamWork { get; protected set; }

        private string _UserName = "";
        /// <summary>
        /// Writes the file before updating the field; if the write fails, WriteIniValue shows a
        /// message and returns, and the field is still updated, so the in-memory value can differ
        /// from the file.
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set
            {
                WriteIniValue("SysInfo", "UserName", value);
                _UserName = value;
            }
        }

        private string _UserPwd = "";

        /// <summary>
        /// The file receives the protected text from ProtectPwd while the field keeps the plain
        /// password, so this getter returns plaintext; LoadSysConfig reverses the protection with
        /// UnprotectPwd when reading.
        /// </summary>
        public string UserPwd
        {
            get { return _UserPwd; }
            set
            {
                WriteIniValue("SysInfo", "UserPwd", ProtectPwd(value));
                _UserPwd = value;
            }
        }

        private string _CurrXMID = "";
        /// <summary>
        /// Saved under SysInfo/CurrXMID on each assignment, with no change check.
        /// </summary>
        public string CurrXMID
        {
            get { return _CurrXMID; }
            set
            {
                WriteIniValue("SysInfo", "CurrXMID", value);
                _CurrXMID = value;
            }
        }

        /// <summary>
        /// Saved as decimal text and parsed back with int.Parse by LoadSysConfig, which skips the
        /// parse and leaves 0 when the key is blank; XMTargetLanguageID follows the same rule.
        /// </summary>
        public int XMSourceLanguageID
        {
            get { return _SourceLanguageID; }
            set
            {
                WriteIniValue("SysInfo", "XMSourceLanguageID", value.ToString());
                _SourceLanguageID = value;
            }
        }

        public int XMTargetLanguageID
        {
            get { return _TargetLanguageID; }
            set
            {
                WriteIniValue("SysInfo", "XMTargetLanguageID", value.ToString());
                _TargetLanguageID = value;
            }
        }
        /// <summary>
        /// Together with XMhangyeName, saved verbatim under SysInfo; LoadSysConfig reads both back
        /// into the fields without any blank check.
        /// </summary>
        public string XMhangyeID
        {
            get
            {
                return _hangyeID;
            }
            set
            {
                WriteIniValue("SysInfo", "XMhangyeID", value);
                _hangyeID = value;
            }
        }


        public string XMhangyeName
        {
            get
            {
                return _hangyeName;
            }
            set
            {
                WriteIniValue("SysInfo", "XMhangyeName", value);
                _hangyeName = value;
            }
        }

        /// <summary>
        /// 当前版本
        /// </summary>
        public string CurrVer { get; protected set; }
        /// <summary>
        /// #Wtm 小助手 调出DBO库时的服务器IP或名字
        /// </summary>
        public string MiniWtmHost { get; protected set; }
        /// <summary>
        /// 获取PB译文匹配的相关配置
        /// </summary>
        public string MatchingContrast { get; protected set; }
        /// <summary>
        /// 调整小助手窗口大小
        /// </summary>
        public string ResizeWindow { get; protected set; }
        /// <summary>
        /// 改变小助手字体大小
        /// </summary>
        public string ChangeFontSize { get; protected set; }
        /// <summary>
        /// 复制选中的文本内容
        /// </summary>
        public string CopyText { get; protected set; }
        /// <summary>
        /// 自由断行
        /// </summary>
        public string FreeBrokenLines { get; protected set; }
        /// <summary>
        /// 隐藏小助手窗口
        /// </summary>
        public string HideAidedTransWindow { get; protected set; }
        /// <summary>
        /// 添加术语
        /// </summary>
        public string AddTerm { get; protected set; }
        /// <summary>
        /// 撤销上一次的翻译
        /// </summary>
        public string UndoTranslate { get; protected set; }
        /// <summary>
        /// 快捷键 translationAssistant 打开辅助翻译助手对话框
        /// </summary>
        public string TranslationAssistant { get; protected set; }
        /// <summary>
        /// 辅助翻译的快捷键 设置属性
        /// </summary>
        public string ToSetProperties { get; protected set; }
        /// <summary>
        /// 辅助翻译的快捷键 打开配置对话框
        /// </summary>
        public string AuxiliaryTranslation { get; protected set; }
        /// <summary>
        /// 自动翻译
        /// </summary>
        public string AutomaticTranslation { get; protected set; }
        /// <summary>
        /// 预览机器翻译
        /// </summary>
        public string PreviewTheMachineTranslation { get; protected set; }
        /// <summary>
        /// 查看已翻译
        /// </summary>
        public string ViewTheTransed { get; protected set; }
        /// <summary>
        /// 添加术语
        /// </summary>
        public string AddTerms { get; protected set; }
        /// <summary>
        /// 术语注释
        /// </summary>
        public string NotationTerms { get; protected set; }
        /// <summary>
        /// 删除术语
        /// </summary>
        public string DeleteTerms { get; protected set; }
        /// <summary>
        /// 去掉原文
        /// </summary>
        public string RemoveTheSource { get; protected set; }
        /// <summary>
        /// 导出翻译稿
        /// </summary>
        public string ExportTranslationDraft { get; protected set; }
        /// <summary>
        /// 语料管理
        /// </summary>
        public string CorpusManagement { get; protected set; }
        /// <summary>
        /// 打开低级语料库检索
        /// </summary>
        public string LowerErrorCheck { get; protected set; }
        /// <summary>
        /// 查看项目术语 快捷键
        /// </summary>
        public string ViewProjectTerm { get; protected set; }
        /// <summary>
        /// 查看已解决的问题 快捷键
        /// </summary>
        public string ViewProjectQuestioned { get; protected set; }
        /// <summary>
        /// 查看问答交流帮助信息 快捷键
        /// </summary>
        public string HelpInformation { get; protected set; }
        /// <summary>
        /// 查看TCloud信息 快捷键
        /// </summary>
        public string AboutTCloud { get; protected set; }
        /// <summary>
        /// 查看问答反馈 快捷键
        /// </summary>
        public string Feedback { get; protected set; }
        /// <summary>
        /// 批量替换 快捷键
        /// </summary>
        public string BatchReplacement { get; protected set; }
        /// <summary>
        /// 提交修订的语料
        /// </summary>
        public string SubmitRevisedCorpus { get; protected set; }
        /// <summary>
        /// ELP任务 快捷键
        /// </summary>
        public string ElpTask { get; protected set; }
        /// <summary>
        /// 当前最新版本信息
        /// </summary>
        public string ReleaseInfo { get; protected set; }
        /// <summary>
        /// ##Tc2WebServices WebService的URL地址前缀(末尾要加上'/')
        /// </summary>
        private string _Tcat2WSUrl = "";

        /// <summary>
        /// Compares with the current value first, so assigning the same URL writes nothing; here
        /// the field is set before the write, the reverse of the order used by StandAloneWtmHost.
        /// </summary>
        public string Tcat2WSUrl
        {
            get
            {
                return _Tcat2WSUrl;
            }
            set
            {
                if (value != _Tcat2WSUrl)
                {
                    _Tcat2WSUrl = value;
                    WriteIniValue("DBSync", "Tcat2_WSUrl", _Tcat2WSUrl);
                }
            }
        }
        /// <summary>
        /// ##校验数据库的SvrName
        /// </summary>
        public string Tcat2SvrNameCheckData { get; protected set; }
        /// <summary>
        /// 下载数据包的SVRName
        /// </summary>
        public string Tcat2SvrNameGetMatchSent { get; protected set; }

        /// <summary>
        /// The initial 1 lasts only until LoadSysConfig reaches the DBSync section, where
        /// Convert.ToInt32 replaces it; an empty or non-numeric value there throws.
        /// </summary>
        public int TQSyncUsing = 1;

        /// <summary>
        /// #Wtm server IP address or name 单机版Wtm数据库的连接IP or名字
        /// </summary>
        private string _StandAloneWtmHost;

        /// <summary>
        /// Writes under StandAloneDBVisit only when the value differs from the field, and updates
        /// the field after the write.
        /// </summary>
        public string StandAloneWtmHost
        {
            get
            {
                return _StandAloneWtmHost;
            }
            set
            {
                if (value != _StandAloneWtmHost)
                {
                    WriteIniValue("StandAloneDBVisit", "StandAloneWtmHost", value);
                    _StandAloneWtmHost = value;
                }
            }
        }

        /// <summary>
        /// 单机版Wtm数据库匿名用户的注册链接
        /// #this is TcatServer OAS -> Wtm register pageUrl。用于匿名用户
        /// </summary>
        public string StandAloneRegisterUrl { get; protected set; }
        /// <summary>
        /// 单机版Wtm数据库的外网访问链接
        /// #Computer can not connect to the domain network and access the database using Url
        /// </summary>
        public string StandAloneVisitWtmUrl { get; protected set; }
        /// <summary>
        /// 存储客户端资源信息链接
        /// </summary>
        public string StandAloneLoginSrvUrl { get; protected set; }
        /// <summary>
        /// 单机版Wtm数据库是否启用未审批的译文
        /// [0/1]对应“启用未审批的译文”记录节点[0/1]
        /// </summary>
        private int _UseUnofficial = 1;

        /// <summary>
        /// Saved as decimal text under StandAloneUseUnofficial and read back with Convert.ToInt32;
        /// the initial 1 survives only if loading stops before the StandAloneDBVisit section.
        /// </summary>
        public int UseUnofficial
        {
            get { return _UseUnofficial; }
            set
            {
                if (value != _UseUnofficial)
                {
                    WriteIniValue("StandAloneDBVisit", "StandAloneUseUnofficial", value.ToString());
                    _UseUnofficial = value;
                }
            }
        }
        /// <summary>
        /// 可以开启共享语料库
        /// </summary>
        private int _AutoMatchWTM = 1;

        /// <summary>
        /// Same change-then-write pattern as UseUnofficial, saved under StandAloneAutoMatchWTM.
        /// </summary>
        public int AutoMatchWTM
        {
            get { return _AutoMatchWTM; }
            set
            {
                if (value != _AutoMatchWTM)
                {
                    WriteIniValue("StandAloneDBVisit", "StandAloneAutoMatchWTM", value.ToString());
                    _AutoMatchWTM = value;
                }
            }
        }
        /// <summary>
        /// 可以连接共享语料库
        /// </summary>
        private int _AllowConnectWTM = 1;

        /// <summary>
        /// Same change-then-write pattern, saved under StandAloneAllowConnectWTM.
        /// </summary>
        public int AllowConnectWTM
        {
            get { return _AllowConnectWTM; }
            set
            {
                if (value != _AllowConnectWTM)
                {
                    WriteIniValue("StandAloneDBVisit", "StandAloneAllowConnectWTM", value.ToString());
                    _AllowConnectWTM = value;
                }
            }
        }
        /// <summary>
        /// 登录共享语料库 的用户名
        /// </summary>
        private string _StandAloneUser = "";

        /// <summary>
        /// Writes the user name verbatim under StandAloneDBVisit only when it differs from the
        /// field.
        /// </summary>
        public string StandAloneUser
        {
            get { return _StandAloneUser; }
            set
            {
                if (value != _StandAloneUser)
                {
                    WriteIniValue("StandAloneDBVisit", "StandAloneUser", value);
                    _StandAloneUser = value;
                }
            }
        }
        /// <summary>
        /// 登陆共享语料库的密码！
        /// </summary>
        private string _StandAlonePassword = "";

        /// <summary>
        /// The change check compares plain text with the field, so assigning the same password
        /// writes nothing; a new non-empty value is written in protected form, while null or empty
        /// is written unchanged because ProtectPwd returns it as is.
        /// </summary>
        public string StandAlonePassword
        {
            get { return _StandAlonePassword; }
            set
            {
                if (value != _StandAlonePassword)
                {
                    WriteIniValue("StandAloneDBVisit", "StandAlonePassword", ProtectPwd(value));
                    _StandAlonePassword = value;
                }
            }
        }
        /// <summary>
        /// 登录共享语料库 时忘记密码的页面
        /// </summary>
        private string _StandAloneForgotPwd = "";

        /// <summary>
        /// Writes only on change; LoadSysConfig fills the field directly from the same key.
        /// </summary>
        public string StandAloneForgotPwd
        {
            get { return _StandAloneForgotPwd; }
            set
            {
                if (value != _StandAloneForgotPwd)
                {
                    WriteIniValue("StandAloneDBVisit", "StandAloneForgotPwd", value);
                    _StandAloneForgotPwd = value;
                }
            }
        }

        private string _languagelocalizationID = "2052";

        /// <summary>
        /// Starts as "2052" and is replaced by whatever LoadSysConfig reads from
        /// Languagelocalization, with no blank check; the setter writes on every assignment.
        /// </summary>
        public string LanguagelocalizationID
        {
            get
            {
                return _languagelocalizationID;
            }
            set
            {
                WriteIniValue("Languagelocalization", "LanguagelocalizationID", value);
                _languagelocalizationID = value;
            }
        }

        /// <summary>
        /// 是否显示通知按钮
        /// </summary>
        public int Infomationshow_enabled;
        /// <summary>
        /// 是否显示反馈按钮
        /// </summary>
        public int FeedBackshow_enabled;
        /// <summary>
        /// 是否显示帮助按钮
        /// </summary>
        public int Helpshow_enabled;
        /// <summary>
        /// 是否显示语言
        /// </summary>
        public int Languagelocalizationchage_enabled;
        /// <summary>
        /// 是否显示翻译任务按钮
        /// </summary>
        public int ELP_enabled;
        /// <summary>
        /// Like the other show flags in the showenabled section these are parsed with int.Parse,
        /// except PDFConvert_enabled, which uses Convert.ToInt32.
        /// </summary>
        public int ViewProjectTerm_enabled;
        public int ViewProjectQuestion_enabled;
        public int PDFConvert_enabled;
        /// <summary>
        /// 是否显示批量替换按钮
        /// </summary>
        public int BatchReplace_enabled;
        /// <summary>
        /// 是否显示提交修订语料按钮
        /// </summary>
        public int SubmitCorpus_enabled;

        /// <summary>
        /// Read from the showenabled section and echoed through PubFunction.TestMsg right after
        /// parsing.
        /// </summary>
        public int ShowLoginForm;

        /// <summary>
        /// These six start at 1 but LoadSysConfig overwrites each one with int.Parse; the initial 1
        /// remains only when the file is missing or loading throws before the showenabled section.
        /// </summary>
        public int ImportMifXml_enabled = 1;
        public int CheckLeak_enabled = 1;
        public int CheckError_enabled = 1;
        public int CancelTransed_enabled = 1;
        public int CheckUpdates_enabled = 1;
        public int ClearSrc_enabled = 1;


        /// <summary>
        /// Default dialog size of 760 wide by 400 high; LoadSysConfig overwrites both from the
        /// Viewprojectterm section, and the question dialog below works the same way from
        /// Viewprojectquestion.
        /// </summary>
        public int Viewprojectterm_height = 400;
        public int Viewprojectterm_width = 760;

        public int Viewprojectquestion_height = 400;
        public int Viewprojectquestion_width = 760;

        /// <summary>
        /// 查看本地库例句数（结果记录数）
        /// </summary>
        private int _MaxResult = 30;

        /// <summary>
        /// Has no setter; only LoadSysConfig changes it, from
        /// ViewLocalLibraryWordExamples/MaxResult, otherwise it stays 30.
        /// </summary>
        public int MaxResult
        {
            get
            {
                return _MaxResult;
            }
        }
        /// <summary>
        /// 自动检索
        /// </summary>
        private bool _IsAutoSearch;

        /// <summary>
        /// Saves bool.ToString(), which gives "True" or "False", the form bool.Parse accepts when
        /// LoadSysConfig reads the key back.
        /// </summary>
        public bool IsAutoSearch
        {
            get
            {
                return _IsAutoSearch;
            }
            set
            {
                if (_IsAutoSearch != value)
                {

                    _IsAutoSearch = value;
                    WriteIniValue("TranslationEngine", "IsAutoSearch", IsAutoSearch.ToString());
                }
            }
        }
        /// <summary>
        /// 标记是否是Html段还显示
        /// </summary>
        private int _HtmlMark;

        /// <summary>
        /// Writes only on change; the field is set first, so the value written is the new one.
        /// </summary>
        public int HtmlMark
        {
            get
            {
                return _HtmlMark;
            }
            set
            {
                if (_HtmlMark != value)
                {
                    _HtmlMark = value;
                    WriteIniValue("TranslationEngine", "HtmlMark", _HtmlMark.ToString());
                }
            }
        }
        /// <summary>
        /// 机器翻译
        /// </summary>
        private int _MachineTranslation = 1;

        /// <summary>
        /// Same compare, assign, then write pattern under TranslationEngine/MachineTranslation; the
        /// initial 1 remains only if loading stops before that section.
        /// </summary>
        public int MachineTranslation
        {
            get
            {
                return _MachineTranslation;
            }
            set
            {
                if (_MachineTranslation != value)
                {
                    _MachineTranslation = value;

                    WriteIniValue("TranslationEngine", "MachineTranslation", _MachineTranslation.ToString());
                }
            }
        }
        /// <summary>
        /// 网络义项 *否定网络释义值为0 1、是否添加到详细释义中，否  2、是，默认打开帮助翻译器是，详细注释 非空
        /// </summary>
        private int _NetworkMeaning = 2;

        /// <summary>
        /// The field's comment lists modes 0, 1 and 2; the setter stores and writes any int it is
        /// given without a range check.
        /// </summary>
        public int NetworkMeaning
        {
            get
            {
                return _NetworkMeaning;
            }
            set
            {
                if (_NetworkMeaning != value)
                {
                    _NetworkMeaning = value;
                    WriteIniValue("TranslationEngine", "NetworkMeaning", _NetworkMeaning.ToString());
                }
            }
        }
        /// <summary>
        /// 参考示例 否定参考例句，为0  1、参考例句添加到详细释义否 2、是，默认打开小助手 详细释义
        /// </summary>
        private int _ReferenceExample = 2;

        /// <summary>
        /// Same pattern as NetworkMeaning, saved under TranslationEngine/ReferenceExample, with the
        /// same 0 to 2 modes described on the field.
        /// </summary>
        public int ReferenceExample
        {
            get
            {
                return _ReferenceExample;
            }
            set
            {
                if (_ReferenceExample != value)
                {
                    _ReferenceExample = value;
                    WriteIniValue("TranslationEngine", "ReferenceExample", _ReferenceExample.ToString());
                }
            }
        }
        /// <summary>
        /// 鼠标停留时间
        /// </summary>
        public int MouseHoverTime { get; protected set; }
        /// <summary>
        /// 自动保存翻译时间间隔
        /// </summary>
        public int AutosaveInterval { get; protected set; }
        /// <summary>
        /// 是否允许自动翻译时使用机器译文
        /// </summary>
        public int AllowAutoTransUseMachine { get; protected set; }
        /// <summary>
        /// 是否允许启动时进行数据同步
        /// </summary>
        public int AllowStartSync { get; protected set; }

        /// <summary>
        ///TCloud的通行证帐号
        /// </summary>
        private string _e7User = "";

        /// <summary>
        /// The getter reads E7login/user from the file again on every access, so the field only
        /// keeps the last value read; the setter calls ToString on the value, so assigning null
        /// throws NullReferenceException.
        /// </summary>
        public string E7User
        {
            get
            {
                _e7User = ReadIniValue("E7login", "user");
                return _e7User;
            }
            set
            {
                WriteIniValue("E7login", "user", value.ToString());
                _e7User = value;
            }
        }

        /// <summary>
        /// TCloud的通行证密码
        /// </summary>
        private string _e7Password = "";

        /// <summary>
        /// Each read decrypts E7login/pwd again through UnprotectPwd, so a value stored in plain
        /// text comes back unchanged; each write stores the protected form of a non-empty value.
        /// </summary>
        public string E7Password
        {
            get
            {
                _e7Password = UnprotectPwd(ReadIniValue("E7login", "pwd"));
                return _e7Password;
            }
            set
            {
                WriteIniValue("E7login", "pwd", ProtectPwd(value.ToString()));
                _e7Password = value;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// 插件的配置实例（供AddInBase中的窗体读取配置）
        /// </summary>
        public static SysConfigBase Current { get; private set; }

        protected SysConfigBase()
        {
            // Assigned before any loading, so Current refers to this instance even when
            // initialization fails and IsInitError is set.
            Current = this;
            try
            {
                // The order matters only in that connectivity is checked last; an exception in any
                // loader skips every later step. Because LoadSysConfig and LoadMySysConfig are
                // virtual and run from this base constructor, subclass overrides execute before
                // the subclass constructor body and cannot rely on fields that body sets.
                LoadLanguage();
                LoadHangYe();
                LoadSysConfig();
                IsConnectedNet = PubFunction.IsConnectedInternet();
            }
            catch (Exception ex)
            {
                // Any exception from the loaders lands here, such as a FormatException from
                // int.Parse on a blank key; properties not yet reached keep their initial values.
                IsInitError = true;
                PubFunction.TestMsg("系统初始化失败 SysConfig", ex);
                FrmMsg.Show("TCloud初始化失败,请重新安装修复此问题.");
            }
        }
        /// <summary>
        /// 加载语言信息
        /// </summary>
        private void LoadLanguage()
        {
            string fileFullName;

            // WorkPath's result is joined to the file name by plain concatenation, so it must
            // already end with a directory separator.
            fileFullName = PubFunction.WorkPath() + "SupportLan.ini";

            if (!File.Exists(fileFullName))
            {
                FrmMsg.Show("文件 SupportLan.ini 没有找到！", MsgType.ERROR);
                return;
            }

            // Empty lines and lines without '=' are skipped; each other line is split at its first
            // '=', so "a=b=c" gives "a" and "b=c". This method does not clear the lists first, so
            // calling it again would append a second copy.
            string[] strLineArray = File.ReadAllLines(fileFullName);
            int indexEqualSign = -1;
            TMiniDict aTMiniDictSrc;
            TMiniDict aTMiniDictTar;
            foreach (string strLine in strLineArray)
            {
                if (!string.IsNullOrEmpty(strLine) && strLine.IndexOf("=") != -1)
                {
                    indexEqualSign = strLine.IndexOf("=");
                    if (indexEqualSign != -1)
                    {
                        // Two separate objects are built from the same two halves so that each
                        // list has its own entry.
                        aTMiniDictSrc = new TMiniDict(strLine.Substring(0, indexEqualSign), strLine.Substring(indexEqualSign + 1, strLine.Length - indexEqualSign - 1));
                        _LanSrcIDList.Add(aTMiniDictSrc);
                        aTMiniDictTar = new TMiniDict(strLine.Substring(0, indexEqualSign), strLine.Substring(indexEqualSign + 1, strLine.Length - indexEqualSign - 1));
                        _LanTarIDList.Add(aTMiniDictTar);
                    }
                }
            }
        }
        /// <summary>
        /// 加载行业信息
        /// </summary>
        public void LoadHangYe()
        {
            // Clearing first lets a repeated call reload the industry data instead of appending
            // duplicates; a missing HangYe.ini then leaves both collections empty.
            _HangYeList.Clear();
            _HangYeDict.Clear();
            string fileFullName = PubFunction.WorkPath() + "HangYe.ini";
            if (!File.Exists(fileFullName))
            {
                FrmMsg.Show("文件 HangYe.ini 没有找到！", MsgType.ERROR);
                return;
            }

            string[] strLineArray = File.ReadAllLines(fileFullName);
            int indexEqualSign = -1;
            TMiniDict aTMiniDict;
            foreach (string strLine in strLineArray)
            {
                if (!string.IsNullOrEmpty(strLine) && strLine.IndexOf("=") != -1)
                {
                    indexEqualSign = strLine.IndexOf("=");
                    // Split at the first '=' as in LoadLanguage; every matching line goes into the
                    // list, including lines whose Value repeats.
                    aTMiniDict = new TMiniDict(strLine.Substring(0, indexEqualSign), strLine.Substring(indexEqualSign + 1, strLine.Length - indexEqualSign - 1));

                    _HangYeList.Add(aTMiniDict);
                    // The ContainsKey check keeps Dictionary.Add from throwing on a repeated
                    // Value; the first Key seen for that Value is the one kept.
                    if (!_HangYeDict.ContainsKey(aTMiniDict.Value))
                    {
                        _HangYeDict.Add(aTMiniDict.Value, aTMiniDict.Key);
                    }
                }
            }
        }
        /// <summary>
        /// 加载系统配置信息
        /// </summary>
        protected virtual void LoadSysConfig()
        {
            // Fills the properties section by section; most numeric keys go through int.Parse or
            // Convert.ToInt32 with no blank check, so an empty or non-numeric value throws out of
            // this method into the constructor's catch, leaving later properties at their initial
            // values.
            PubFunction.TestEnterMethod("LoadSysConfig");
            string fileFullName = "";
            fileFullName = PubFunction.WorkPath() + "SysConfig.ini";

            PubFunction.TestMsg(fileFullName);
            // Without SysConfig.ini this returns before aSysConfigIniFile is created, so
            // LoadMySysConfig is not called and later writes fail inside WriteIniValue.
            if (!File.Exists(fileFullName))
            {
                FrmMsg.Show("文件 SysConfig.ini 没有找到！", MsgType.ERROR);
                return;
            }
            string temp = "";
            aSysConfigIniFile = new IniFile(fileFullName);
            ShowInfoUrl = aSysConfigIniFile.IniReadValue("Infomation", "ShowInfoUrl");
            FormInfoWidth = int.Parse(aSysConfigIniFile.IniReadValue("Infomation", "Width"));
            FormInfoHeight = int.Parse(aSysConfigIniFile.IniReadValue("Infomation", "Height"));

            FeedBackUrl = aSysConfigIniFile.IniReadValue("FeedBack", "FeedBackUrl");
            FeedBackWidth = int.Parse(aSysConfigIniFile.IniReadValue("FeedBack", "Width"));
            FeedBackHeight = int.Parse(aSysConfigIniFile.IniReadValue("FeedBack", "Height"));

            AddTeamHostUrl = aSysConfigIniFile.IniReadValue("AddTeamDomain", "HostUrl");
            GetTeamsHostUrl = aSysConfigIniFile.IniReadValue("GetTeamsDomain", "HostUrl");
            LoginHostUrl = aSysConfigIniFile.IniReadValue("LoginDomain", "HostUrl");

            // Backing fields are assigned directly throughout rather than through their setters,
            // so loading does not write each value straight back to the file.
            _HangYeVer = Convert.ToInt32(aSysConfigIniFile.IniReadValue("SysInfo", "HangYeVer"));
            SystemVer = aSysConfigIniFile.IniReadValue("SysInfo", "systemVer");
            IsTeamWork = aSysConfigIniFile.IniReadValue("SysInfo", "IsTeamWork");
            _UserName = aSysConfigIniFile.IniReadValue("SysInfo", "UserName");
            // A blank or whitespace-only user name is replaced by "me" in memory; the file itself
            // is not changed.
            if (_UserName.Trim() == "")
            {
                _UserName = "me";
            }
            // Stored passwords are DPAPI text; a plaintext value or one that cannot be decrypted
            // is kept as read.
            _UserPwd = UnprotectPwd(aSysConfigIniFile.IniReadValue("SysInfo", "UserPwd"));
            _CurrXMID = aSysConfigIniFile.IniReadValue("SysInfo", "CurrXMID");
            _hangyeID = aSysConfigIniFile.IniReadValue("SysInfo", "XMhangyeID");
            _hangyeName = aSysConfigIniFile.IniReadValue("SysInfo", "XMhangyeName");

            // Both language IDs are optional: a blank key skips int.Parse and leaves the field at
            // its default of 0.
            temp = aSysConfigIniFile.IniReadValue("SysInfo", "XMSourceLanguageID");
            if (temp != "")
            {
                _SourceLanguageID = int.Parse(temp);
            }
            temp = aSysConfigIniFile.IniReadValue("SysInfo", "XMTargetLanguageID");
            if (temp != "")
            {
                _TargetLanguageID = int.Parse(temp);
            }

            CurrVer = aSysConfigIniFile.IniReadValue("Update", "CurrVer");
            MiniWtmHost = aSysConfigIniFile.IniReadValue("WTM", "MiniWtmHost");

            ResizeWindow = aSysConfigIniFile.IniReadValue("AidedTranslationShortcuts", "ResizeWindow");
            ChangeFontSize = aSysConfigIniFile.IniReadValue("AidedTranslationShortcuts", "ChangeFontSize");
            CopyText = aSysConfigIniFile.IniReadValue("AidedTranslationShortcuts", "CopyText");
            MatchingContrast = aSysConfigIniFile.IniReadValue("AidedTranslationShortcuts", "MatchingContrast");
            FreeBrokenLines = aSysConfigIniFile.IniReadValue("AidedTranslationShortcuts", "FreeBrokenLines");
            HideAidedTransWindow = aSysConfigIniFile.IniReadValue("AidedTranslationShortcuts", "HideWindow");
            UndoTranslate = aSysConfigIniFile.IniReadValue("AidedTranslationShortcuts", "UndoTranslate");
            AddTerm = aSysConfigIniFile.IniReadValue("AidedTranslationShortcuts", "AddTerm");

            TranslationAssistant = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "TranslationAssistant");
            ToSetProperties = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "ToSetProperties");
            AuxiliaryTranslation = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "AuxiliaryTranslation");
            AutomaticTranslation = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "AutomaticTranslation");
            PreviewTheMachineTranslation = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "PreviewTheMachineTranslation");
            ViewTheTransed = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "ViewTheTransed");
            AddTerms = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "AddTerms");
            NotationTerms = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "NotationTerms");
            DeleteTerms = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "DeleteTerms");
            RemoveTheSource = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "RemoveTheSource");
            ExportTranslationDraft = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "ExportTranslationDraft");
            CorpusManagement = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "CorpusManagement");
            LowerErrorCheck = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "LowerErrorCheck");
            ViewProjectTerm = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "ViewProjectTerm");
            ViewProjectQuestioned = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "ViewProjectQuestioned");
            HelpInformation = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "HelpInformation");
            AboutTCloud = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "AboutTCloud");
            Feedback = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "Feedback");
            BatchReplacement = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "BatchReplacement");
            SubmitRevisedCorpus = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "SubmitRevisedCorpus");
            ReleaseInfo = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "ReleaseInfo");
            ElpTask = aSysConfigIniFile.IniReadValue("FunctionShortcuts", "ELPTask");

            // Read into the field directly so the Tcat2WSUrl setter's write-back is not triggered.
            _Tcat2WSUrl = aSysConfigIniFile.IniReadValue("DBSync", "Tcat2_WSUrl");
            Tcat2SvrNameCheckData = aSysConfigIniFile.IniReadValue("DBSync", "Tcat2_SvrName_CheckData");
            Tcat2SvrNameGetMatchSent = aSysConfigIniFile.IniReadValue("DBSync", "Tcat2_SvrName_GetMatchSent");
            TQSyncUsing = Convert.ToInt32(aSysConfigIniFile.IniReadValue("DBSync", "TQSyncUsing"));

            _StandAloneWtmHost = aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneWtmHost");
            StandAloneRegisterUrl = aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneRegisterUrl");
            StandAloneVisitWtmUrl = aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneVisitWtmUrl");
            StandAloneLoginSrvUrl = aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneLoginSrvUrl");
            // These three switches use Convert.ToInt32 and replace the initial value of 1 set on
            // each field.
            _AutoMatchWTM = Convert.ToInt32(aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneAutoMatchWTM"));
            _AllowConnectWTM = Convert.ToInt32(aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneAllowConnectWTM"));
            _UseUnofficial = Convert.ToInt32(aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneUseUnofficial"));
            _StandAloneUser = aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneUser");
            // Decrypted the same way as the SysInfo password, falling back to the stored text.
            _StandAlonePassword = UnprotectPwd(aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAlonePassword"));
            _StandAloneForgotPwd = aSysConfigIniFile.IniReadValue("StandAloneDBVisit", "StandAloneForgotPwd");

            _languagelocalizationID = aSysConfigIniFile.IniReadValue("Languagelocalization", "LanguagelocalizationID");

            // Every flag in showenabled is required; a missing one makes the parse throw and stops
            // loading there.
            Infomationshow_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "Infomationshow_enabled"));
            FeedBackshow_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "FeedBackshow_enabled"));
            Helpshow_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "Helpshow_enabled"));
            Languagelocalizationchage_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "Languagelocalizationchage_enabled"));
            ELP_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "ELP_enabled"));
            ViewProjectTerm_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "ViewProjectTerm_enabled"));
            ViewProjectQuestion_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "ViewProjectQuestion_enabled"));
            PDFConvert_enabled = Convert.ToInt32(aSysConfigIniFile.IniReadValue("showenabled", "PDFConvert_enabled"));
            BatchReplace_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "BatchReplace_enabled"));
            SubmitCorpus_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "SubmitCorpus_enabled"));
            ShowLoginForm = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "ShowLoginForm"));
            PubFunction.TestMsg("ShowLoginForm:" + ShowLoginForm);
            ImportMifXml_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "ImportMifXml_enabled"));
            CheckError_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "CheckError_enabled"));
            CheckLeak_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "CheckLeak_enabled"));
            CancelTransed_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "CancelTransed_enabled"));
            CheckUpdates_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "CheckUpdates_enabled"));
            ClearSrc_enabled = int.Parse(aSysConfigIniFile.IniReadValue("showenabled", "ClearSrc_enabled"));

            Viewprojectterm_width = int.Parse(aSysConfigIniFile.IniReadValue("Viewprojectterm", "Viewprojectterm_width"));
            Viewprojectterm_height = int.Parse(aSysConfigIniFile.IniReadValue("Viewprojectterm", "Viewprojectterm_height"));

            Viewprojectquestion_width = int.Parse(aSysConfigIniFile.IniReadValue("Viewprojectquestion", "Viewprojectquestion_width"));
            Viewprojectquestion_height = int.Parse(aSysConfigIniFile.IniReadValue("Viewprojectquestion", "Viewprojectquestion_height"));

            // Replaces the initial 30 with the configured count, which must parse as an int.
            _MaxResult = int.Parse(aSysConfigIniFile.IniReadValue("ViewLocalLibraryWordExamples", "MaxResult"));

            _HtmlMark = int.Parse(aSysConfigIniFile.IniReadValue("TranslationEngine", "HtmlMark"));
            _MachineTranslation = int.Parse(aSysConfigIniFile.IniReadValue("TranslationEngine", "MachineTranslation"));
            _NetworkMeaning = int.Parse(aSysConfigIniFile.IniReadValue("TranslationEngine", "NetworkMeaning"));
            _ReferenceExample = int.Parse(aSysConfigIniFile.IniReadValue("TranslationEngine", "ReferenceExample"));
            // bool.Parse accepts "True" or "False" in any letter case, which matches what the
            // IsAutoSearch setter writes, and throws on anything else.
            _IsAutoSearch = bool.Parse(aSysConfigIniFile.IniReadValue("TranslationEngine", "IsAutoSearch"));

            MouseHoverTime = int.Parse(aSysConfigIniFile.IniReadValue("other", "MouseHoverTime"));
            AutosaveInterval = int.Parse(aSysConfigIniFile.IniReadValue("other", "AutosaveInterval"));
            AllowStartSync = int.Parse(aSysConfigIniFile.IniReadValue("other", "AllowStartSync"));
            // AllowAutoTransUseMachine is the only key in the other section allowed to be blank;
            // it then stays 0.
            temp = aSysConfigIniFile.IniReadValue("other", "AllowAutoTransUseMachine");
            if (temp != "")
            {
                AllowAutoTransUseMachine = int.Parse(temp);
            }
            // Runs after every base value is set, so a subclass override can read them and add its
            // own keys from the same file.
            LoadMySysConfig(aSysConfigIniFile);

            PubFunction.TestExitMethod("LoadSysConfig");
        }
        /// <summary>
        /// 由子类实现
        /// </summary>
        protected virtual void LoadMySysConfig(IniFile file)
        {

        }

        /// <summary>
        /// 密码只以当前用户的DPAPI密文（Base64）写入配置文件
        /// </summary>
        private static string ProtectPwd(string pwd)
        {
            // Null and empty pass through unchanged, so clearing a password writes an empty value.
            // Otherwise the UTF-8 bytes are encrypted with DPAPI in CurrentUser scope, tied to the
            // current Windows user, and Base64-encoded for the text file.
            if (string.IsNullOrEmpty(pwd))
            {
                return pwd;
            }
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(pwd), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// 解密配置文件中的密码；以前写入的明文照原样读取
        /// </summary>
        private static string UnprotectPwd(string stored)
        {
            // Any failure, whether text that is not valid Base64 or data DPAPI cannot decrypt for
            // this user, is caught and returns the stored text unchanged. For example "abc" has
            // three characters, so it is not valid Base64 and comes back as "abc".
            try
            {
                return string.IsNullOrEmpty(stored) ? stored : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return stored;
            }
        }

        /// <summary>
        /// 写入ini文件
        /// </summary>
        /// <param name="sJie">节</param>
        /// <param name="sKey">键</param>
        /// <param name="sValue">值</param>
        public void WriteIniValue(string sJie, string sKey, string sValue)
        {
            // Failures are shown to the user and swallowed, so callers such as the property
            // setters carry on and update their fields anyway; this covers the case where
            // SysConfig.ini was missing and aSysConfigIniFile is null.
            try
            {
                aSysConfigIniFile.IniWriteValue(sJie, sKey, sValue);
            }
            catch
            {
                FrmMsg.Show(string.Format("{0} 写入配置文件 SysConfig.ini 失败!", sKey), MsgType.ERROR);
            }
        }
        /// <summary>
        /// 读取ini文件
        /// </summary>
        public string ReadIniValue(string sJie, string sKey)
        {
            // Starts empty so that a failed read, after its message, returns an empty string
            // rather than null.
            string result = string.Empty;
            try
            {
                result = aSysConfigIniFile.IniReadValue(sJie, sKey);
            }
            catch
            {
                FrmMsg.Show(string.Format("{0} 读取配置文件 SysConfig.ini 失败!", sKey), MsgType.ERROR);
            }
            return result;
        }

        /// <summary>
        /// Scans every entry without stopping, so when several entries share the ID the last one's
        /// Key is returned; no match gives an empty string.
        /// </summary>
        public string GetLanTextFromID(string sID)
        {
            string srcText = "";

            foreach (TMiniDict aTMini in LanSrcIDList)
            {
                if (aTMini.Value == sID)
                {
                    srcText = aTMini.Key;
                }
            }
            return srcText;
        }

        /// <summary>
        /// Opens SyncParamFile.ini again on each call instead of using aSysConfigIniFile, and
        /// returns an empty string when that file is absent.
        /// </summary>
        private string ReadIniFromSyncParamFile(string sJie, string sKey)
        {
            string result = string.Empty;
            string fileFullName = PubFunction.WorkPath() + "SyncParamFile.ini";
            if (File.Exists(fileFullName))
            {
                IniFile aIniFile = new IniFile(fileFullName);
                result = aIniFile.IniReadValue(sJie, sKey);
            }
            return result;
        }

        #endregion



    }

    /// <summary>
    /// 读取Xml 文档基类
    /// </summary>
    [Serializable]
    public class XmlDocTextReader
    {
        #region Properties


        public string FileName { get; private set; }
        /// <summary>
        /// Excluded from binary serialization, so a deserialized reader has a null Document until
        /// LoadXML rebuilds it from InnerXml, whose backing field is serialized.
        /// </summary>
        [NonSerialized]
        public XmlDocument _Document;
        public XmlDocument Document
        {
            get
            {
                return _Document;
            }
            set
            {
                _Document = value;
            }
        }
        /// <summary>
        /// Taken once by OpenXML; later edits to Document are not copied here, so LoadXML rebuilds
        /// the document as it was when first opened.
        /// </summary>
        public string InnerXml { get; private set; }



        #endregion

        #region Methods
        public void OpenXML(string fileName)
        {
            FileName = fileName;
            Document = new XmlDocument();
            // With XmlResolver set to null the document does not resolve external resources such
            // as DTDs or external entities while loading.
            Document.XmlResolver = null;
            Document.Load(FileName);
            InnerXml = Document.InnerXml;
        }
        /// <summary>
        /// Needs InnerXml to be set, either by OpenXML or by deserialization; it replaces Document
        /// with a fresh parse, dropping any unsaved changes.
        /// </summary>
        public void LoadXML()
        {
            Document = new XmlDocument();
            Document.XmlResolver = null;
            Document.LoadXml(InnerXml);
        }
        /// <summary>
        /// Needs Document loaded first by OpenXML or LoadXML; the walk starts at the root's
        /// children, so the root element itself is never collected.
        /// </summary>
        public List<XmlNode> GetTextXmlNode()
        {
            List<XmlNode> textXmlNode = new List<XmlNode>();
            LoadTextXmlNode(Document.DocumentElement.ChildNodes, textXmlNode);
            return textXmlNode;
        }

        /// <summary>
        /// 遍历所有 para 
        /// </summary>
        /// <param name="nodes"></param>
        private void LoadTextXmlNode(XmlNodeList nodes, List<XmlNode> textXmlNode)
        {
            // Walks the tree depth-first in document order. For example, with children sec and
            // then para, where sec holds text "y", the result is the text node "y" followed by the
            // para element.
            foreach (XmlNode nd in nodes)
            {
                // A para element is added whole and not descended into, so text inside it is not
                // listed separately.
                if (nd.Name == "para")
                {
                    textXmlNode.Add(nd);
                }
                else
                {
                    // Only nodes of type Text are collected; CDATA, whitespace and comment nodes
                    // are skipped, though their parent's other children are still searched.
                    if (nd.NodeType == XmlNodeType.Text)
                    {
                        textXmlNode.Add(nd);
                    }

                    if (nd.HasChildNodes)
                    {
                        LoadTextXmlNode(nd.ChildNodes, textXmlNode);
                    }
                }
            }
        }
        public void Save(string path)
        {
            // Saves the current Document, including edits made to the nodes returned by
            // GetTextXmlNode, to the given path.
            Document.Save(path);
        }

        #endregion
    }

    /// <summary>
    /// 序列化类
    /// </summary>
    [Serializable]
    public class XmlSerializer
    {
        #region Properties

        /// <summary>
        /// Holds a single XmlDocTextReader; when serialized, the reader's Document is left out and
        /// must be rebuilt with LoadXML.
        /// </summary>
        public XmlDocTextReader XmlTextReader { get; set; }

        #endregion
    }

    /// <summary>
    /// MX 序列化类
    /// </summary>
    [Serializable]
    public class MXSerializer
    {
        public string FileName { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// Typed as object, so binary serialization of this class also requires whatever runtime
        /// type is stored here to be serializable.
        /// </summary>
        public object Serializer { get; set; }
    }

    /// <summary>
    /// 多语言接口
    /// </summary>
    public interface ILanguage
    {
        /// <summary>
        /// 翻译 srcText 
        /// </summary>
        string GetALanguageText(string srcText);

        /// <summary>
        /// 获取当前配置文件
        /// </summary>
        object CurrentConfig { get; }

        /// <summary>
        /// 应用程序继承帮助翻译器类型，在MSPPT 和 MSWord 中需要实现
        /// </summary>
        List<Type> GetExtendHtmlMarkBaseTypeList();
    }
    /// <summary>
    /// Office数据库导出器接口
    /// </summary>
    public interface IOfficeExporter
    {
        bool DataTabletoExcel(System.ComponentModel.BackgroundWorker worker, System.Data.DataTable dt, string saveFileName);

        bool DataTabletoWord(System.ComponentModel.BackgroundWorker worker, System.Data.DataTable dt, string saveFileName);
    }
}
