/*
 * Single process-wide add-in configuration built on SysConfigBase. It adds runtime state such as
 * the public-library login, session and current language pair. Its LoadMySysConfig override loads
 * the E7 service address and the multi-language settings from the ini file, and SetHangyeContent
 * can rewrite the industry list file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 插件的系统配置：SysConfigBase读取的配置，加上运行中的状态（公共库连接、会话、当前语言对）
    /// </summary>
    public class SysConfig : SysConfigBase
    {
        private static SysConfig _Instance;
        private static readonly object _Lock = new object();

        public static SysConfig Instance
        {
            get
            {
                // The lock ensures the first creation happens once, even when several threads ask
                // at the same time.
                lock (_Lock)
                {
                    if (_Instance == null)
                    {
                        _Instance = new SysConfig();
                    }
                    return _Instance;
                }
            }
        }

        private SysConfig()
        {
            // The session starts as an empty string, not null.
            WTMsessID = string.Empty;
        }

        /// <summary>
        /// 应用程序名称（消息框标题）
        /// </summary>
        public string AppName
        {
            get { return AppConfig.Instance.AppName; }
        }

        /// <summary>
        /// 翻译助理已启动
        /// </summary>
        public bool InUse { get; set; }

        /// <summary>
        /// 已登录公共库（WTM）
        /// </summary>
        public bool IsConnectedWTM { get; set; }

        /// <summary>
        /// 公共库会话
        /// </summary>
        public string WTMsessID { get; set; }

        /// <summary>
        /// 查询公共库：已登录且设置了自动匹配公共库
        /// </summary>
        public bool IsUseWTM
        {
            // Requires both a live login and AutoMatchWTM equal to 1.
            get { return IsConnectedWTM && AutoMatchWTM == 1; }
        }

        /// <summary>
        /// 本地引擎当前的语言对
        /// </summary>
        public int CurrSrcLanID { get; set; }
        public int CurrTarLanID { get; set; }

        /// <summary>
        /// 登录窗体预填的账号（[SysInfo] UserName、UserPwd）
        /// </summary>
        public string LoginUser
        {
            get { return ReadIniValue("SysInfo", "UserName"); }
        }

        public string LoginPwd
        {
            get { return UserPwd; }
        }

        /// <summary>
        /// E7术语服务地址（[E7login] ServiceUrl）
        /// </summary>
        public string E7ServiceUrl { get; private set; }

        protected override void LoadMySysConfig(IniFile file)
        {
            E7ServiceUrl = file.IniReadValue("E7login", "ServiceUrl");
            // The multi-language database path is built under the work folder as
            // Data\MultiLanguage.db3.
            MultiLanSwitchMana.Instance.ConnectionString = "Data Source=" + PubFunction.WorkPath() + @"Data\MultiLanguage.db3";
            // int.Parse throws if LanguagelocalizationID is not an integer.
            MultiLanSwitchMana.LanID = int.Parse(LanguagelocalizationID);
        }

        /// <summary>
        /// 用服务器的行业列表覆盖HangYe.ini（每行 名称=ID）并重新加载
        /// </summary>
        public void SetHangyeContent(List<Specialty> specialtys)
        {
            List<string> lines = specialtys.ConvertAll(s => s.Name + "=" + s.Id);
            // The file is overwritten, not merged, with each specialty written as a UTF-8 line
            // like Name=Id. An empty list leaves an empty file, and LoadHangYe then reloads it.
            File.WriteAllLines(PubFunction.WorkPath() + "HangYe.ini", lines.ToArray(), Encoding.UTF8);
            LoadHangYe();
        }
    }
}
