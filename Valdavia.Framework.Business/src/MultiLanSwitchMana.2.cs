/*
 * Holds language state statically. _lanTextList is the single translation list shared by reference
 * with every FormInfo and ControlInfo, and _formManager holds the registered forms keyed by Name.
 * Usual order: set ConnectionString, then LanID to load that language's rows from SQLite, then
 * RegistryInstance for each form, then RefreshLanguage to push the language into every wrapper.
 * GetALanguageText translates standalone strings and falls back to machine translation, adding
 * each result to the shared list so later lookups find it.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 多语言切换管理类
    /// </summary>
    public class MultiLanSwitchMana
    {
        /// <summary>
        /// Static initializers run in textual order, so _lanTextList is still null here.
        /// GetALanguageText therefore returns its argument unchanged.
        /// </summary>
        static string chineseStr = GetALanguageText("简体中文");
        //language ID根据语言基础代码设置，简体中文为2052（十六进制为0804）

        /// <summary>
        /// 为SQLite提供一个共用实例
        /// </summary>
        private static SQLiteHelperCls SQLiteHelper = new SQLiteHelperCls();

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string _ConnectionString = "";
        public string ConnectionString
        {
            set
            {
                this._ConnectionString = value;
                // The connection string is also copied into the single static helper that
                // LoadLanText queries through. Whichever instance sets it last decides the
                // database for all static loading.
                SQLiteHelper.connectionString = value;
            }
            get { return this._ConnectionString; }
        }

        /// <summary>
        /// 获取当前系统中已添加的并可用的翻译语言
        /// </summary>
        /// <returns>返回当前系统的语言编码列表</returns>
        public List<LanguageCode> GetActiveLanguageCodes()
        {
            // The main language 2052 is always listed first. Each distinct LanID found in
            // tbLanguages is added only if LanguageCode.GetLanguageCodes knows it, so unknown IDs
            // are dropped silently.
            List<LanguageCode> lcList = new List<LanguageCode>();

            lcList.Add(new LanguageCode("2052", chineseStr));//取自身的值
            string sql = "select distinct(LanID) from tbLanguages ";
            SQLiteDataReader dr = new SQLiteHelperCls { connectionString = ConnectionString }.ExecuteReader(sql);
            LanguageCode lc = new LanguageCode();
            List<LanguageCode> listLangs = lc.GetLanguageCodes();
            while (dr.Read())
            {
                string lanID = dr[0].ToString();
                LanguageCode temp = listLangs.Find(l => l.LanID == lanID);
                if (temp != null)
                {
                    lcList.Add(temp);
                }
            }
            if (!dr.IsClosed)
            {
                dr.Close();
            }
            return lcList;
        }

        static int _LanID = -1;

        /// <summary>
        /// 当前语言的ID（语言编码）
        /// </summary>
        public static int LanID
        {
            get { return _LanID; }
            set
            {
                // Setting the ID loads its translations straight away through the static helper,
                // so ConnectionString must already be set. Until it is set, the ID is -1.
                _LanID = value;
                LoadLanText(value);
            }
        }

        /// <summary>
        /// 获取指定语言的全部翻译，以DataTable的形式返回，包括主语言和目标语言
        /// </summary>
        /// <param name="lanID">语言ID</param>
        /// <returns>返回DataTable</returns>
        private static DataTable GetDataByLanId(int lanID)
        {
            try
            {
                DataSet ds = new DataSet();
                // The main language has no translation rows, so only MainLanguage is read. Other
                // languages join tbMain to tbLanguages on MainID, filtered by the ID.
                if (lanID == 2052)
                {
                    string sql = "select cast(MainLanguage as text) as MainLanguage from tbMain";
                    ds = SQLiteHelper.Query(sql);
                }
                else
                {
                    string sql = "select cast(t1.MainLanguage as text) as MainLanguage,cast(t2.LangText as text) as LangText from tbMain t1,tbLanguages t2 ";
                    sql += " where t2.MainID=t1.MainId and t2.LanID='" + lanID.ToString() + "'";
                    ds = SQLiteHelper.Query(sql);
                }
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                // The message is shown, then the failure is rethrown as a plain Exception carrying
                // the full original text. Callers cannot catch the original exception type.
                PubFunction.TestMsg(ex.Message);
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// 获取字符串的多语言译文，该字符串为装载程序集内的原生字符串，
        /// 如果切换的目标语言为2052，则直接返回原生字符串
        /// </summary>
        /// <param name="mainLangText">原生文本</param>
        /// <returns>返回原生文本的多语言译文</returns>
        public static string GetALanguageText(string mainLangText)
        {
            string changedText = string.Empty;
            changedText = mainLangText;

            // With nothing loaded yet, the input comes back unchanged, escape sequences and all.
            if (_lanTextList == null || _lanTextList.Count == 0)
            {
                return changedText;
            }
            try
            {
                //不同语言言语特性不一样，回车换行符号也会改变请注意
                mainLangText = mainLangText.Replace("\\r", "\r").Replace("\\n", "\n");

                // Unlike ControlInfo.Refresh, both sides are filtered before comparing, so stored
                // keys that still contain punctuation also match. After replacement, escaped line
                // breaks in the translation become real ones.
                MultiLanguage mlChanged = _lanTextList.Find(ml => ml.LanID == LanID.ToString() && Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(ml.MainLanguage) == Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(mainLangText));
                if (mlChanged != null)
                {
                    changedText = mainLangText.Replace(Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(mainLangText), mlChanged.LangText);
                    changedText = changedText.Replace("\\r", "\r").Replace("\\n", "\n");
                }
                else
                {
                    //未找到译文时调用机器翻译，并将结果加入译文集合
                    try
                    {
                        string filterMainLangText = Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(mainLangText);

                        // Throwing here and below sends control to the inner catch. This leaves
                        // the main-language text in place when the current language is the main
                        // language or when the engine returns nothing.
                        if (2052 == LanID)
                        {
                            throw new Exception();
                        }
                        string translatedText = MTEngine_Factory.Instance.TranslateSentence(2052, LanID, filterMainLangText);

                        if (string.IsNullOrEmpty(translatedText))
                        {
                            throw new Exception();
                        }
                        changedText = mainLangText.Replace(filterMainLangText, translatedText);

                        MultiLanguage myMl = new MultiLanguage();
                        myMl.LanID = LanID.ToString();
                        myMl.MainLanguage = filterMainLangText;
                        myMl.LangText = translatedText;
                        // The cached key is the filtered text. ControlInfo looks keys up by
                        // filtered text too, so machine translations found here also serve control
                        // refreshes.
                        _lanTextList.Add(myMl);
                    }
                    catch
                    {
                        changedText = mainLangText;
                    }
                }
            }
            catch
            {
                // Any other failure returns the input with its escape sequences already turned
                // into real line breaks.
                return mainLangText;
            }
            return changedText;
        }

        /// <summary>
        /// 通过特定的语言ID从数据库中装载多语言到对象集合属性_mlDB中
        /// </summary>
        /// <param name="lanID">语言ID</param>
        public static void LoadLanText(int lanID)
        {
            MultiLanguage temp = null;
            // A language loads at most once, since any entry with its ID skips the query. A query
            // that returns no rows adds nothing, so the next assignment queries again.
            temp = _lanTextList.Find(ml => ml.LanID == lanID.ToString());
            if (temp == null)
            {
                DataTable langData = GetDataByLanId(lanID);
                if (langData.Rows.Count > 0)
                {
                    foreach (DataRow dr in langData.Rows)
                    {
                        if (lanID == 2052)
                        {
                            // The main language maps each text to itself, so lookups for ID 2052
                            // succeed and return the original text.
                            string mainLangText = dr["MainLanguage"].ToString();
                            _lanTextList.Add(new MultiLanguage(lanID.ToString(), mainLangText, mainLangText));
                        }
                        else
                        {
                            string mainLangText = dr["MainLanguage"].ToString();
                            string langText = dr["LangText"].ToString();
                            _lanTextList.Add(new MultiLanguage(lanID.ToString(), mainLangText, langText));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 递归窗体控件，并对符合需求的控件加入多语言管理类文件
        /// </summary>
        /// <param name="control">窗体</param>
        private static void RecursiveControl(Control control, FormInfo formInfo)
        {
            try
            {
                // Children are added before their parent, depth first. The try block wraps each
                // level, so an exception ends the walk of that level only and the caller's loop
                // carries on.
                foreach (Control c in control.Controls)
                {
                    if (c.Controls.Count > 0)
                    {
                        RecursiveControl(c, formInfo);
                    }
                    AddToManager(c, formInfo);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 添加指定控件至多语言管理者集合
        /// </summary>
        /// <param name="c">控件对象</param>
        private static void AddToManager(Control c, FormInfo aFormInfo)
        {
            aFormInfo.AddOneControl(c);//此处指控件需要支持翻译则启用，在ControlInfo又确认，此处没有必要性，无法不启用判断
        }

        private static List<FormInfo> _formManager = new List<FormInfo>();
        private static List<MultiLanguage> _lanTextList = new List<MultiLanguage>();


        /// <summary>
        /// 注册初始化
        /// </summary>
        public static void RegistryInstance(Control aForm)
        {
            // Forms are keyed by Name, so two open forms with the same Name share one slot and the
            // later registration replaces the earlier one.
            FormInfo localForm = _formManager.Find(fi => fi.Name == aForm.Name);
            if (localForm == null)
            {
                FormInfo formInfo = new FormInfo();
                formInfo.LanTextList = _lanTextList;
                formInfo.LanID = LanID.ToString();
                formInfo.Clear();//清除多语言管理的翻译控件信息集合
                RecursiveControl(aForm, formInfo);
                //RecursiveControl方法没有加载Form自身，因此此处手动加载，否则窗台自身也无法进行翻译切换处理
                formInfo.AddOneControl(aForm);//此处加载form自身，否则form自身即窗体自己也无法启用翻译
                formInfo.Name = aForm.Name;
                _formManager.Add(formInfo);
            }
            else
            {
                // The entry is rebuilt, not reused, so it wraps the new form's controls. Inserting
                // at the old index keeps RefreshLanguage's order unchanged.
                int oldIndex = _formManager.IndexOf(localForm);
                bool success = _formManager.Remove(localForm);//先移除此窗体之前加载的内存（Form被关闭后会自动释放内存，会导致之前加载的控件无法读取释放）
                if (success)
                {
                    FormInfo formInfo = new FormInfo();
                    formInfo.LanTextList = _lanTextList;
                    formInfo.LanID = LanID.ToString();
                    formInfo.Clear();//清除多语言管理的翻译控件信息集合
                    RecursiveControl(aForm, formInfo);
                    //RecursiveControl方法没有加载Form自身，因此此处手动加载，否则窗台自身也无法进行翻译切换处理
                    formInfo.AddOneControl(aForm);//此处加载form自身，否则form自身即窗体自己也无法启用翻译
                    formInfo.Name = aForm.Name;
                    //在原来的位置加载进去
                    _formManager.Insert(oldIndex, formInfo);
                }
            }
            LogFormManager(_formManager);
        }

        /// <summary>
        /// 注销业务窗体的多语言对象
        /// </summary>
        public static void UnRegistryInstance(Control aForm)
        {
            // Removes the first entry with this Name so its wrapped controls are no longer
            // refreshed.
            FormInfo localForm = _formManager.Find(fi => fi.Name == aForm.Name);
            if (localForm != null)
            {
                //再次打开之前关闭的窗体后回收其所属的资源，否则反复执行这些窗体时内存会不够导致程序崩溃缓存Form
                _formManager.Remove(localForm);
            }
        }

        /// <summary>
        /// 记录控件管理类中数据用于调试
        /// </summary>
        /// <param name="formManager"></param>
        private static void LogFormManager(List<FormInfo> formManager)
        {
            StringBuilder sb = new StringBuilder();
            foreach (FormInfo fi in _formManager)
            {
                sb.Append("窗体名称：" + fi.Name);
                sb.Append(Environment.NewLine);
                sb.Append("包含的控件数量：" + fi._controlList.Count);
                sb.Append(Environment.NewLine);
                sb.Append("目标语言代码：" + fi.LanID);
                sb.Append(Environment.NewLine);
                sb.Append("译文的数量：" + fi.LanTextList.Count);
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// 刷新界面语言
        /// </summary>
        public static void RefreshLanguage()
        {
            // Every registered form gets the current ID and shared list before its refresh. Forms
            // refresh in registration order.
            foreach (FormInfo fi in _formManager)
            {
                fi.LanID = LanID.ToString();
                fi.LanTextList = _lanTextList;
                fi.Refresh();
            }
        }

        /// <summary>
        /// The single instance through which the instance members, ConnectionString and
        /// GetActiveLanguageCodes, are reached.
        /// </summary>
        private static MultiLanSwitchMana _Instance = new MultiLanSwitchMana();
        /// <summary>
        /// 多语言切换类的唯一实例
        /// </summary>
        public static MultiLanSwitchMana Instance
        {
            get { return _Instance; }
        }
    }
}
