/*
 * Manages switching the UI language of WinForms forms. It caches (language id, main text,
 * translated text) triples read from SQLite and hands them to the FormInfo of each registered
 * form. ConnectionString has to be set first, because the static query helper takes its connection
 * only from that setter. Setting LanID loads that language's rows into a static cache once.
 * RegistryInstance collects a form's controls into a FormInfo that shares the cache, and
 * RefreshLanguage pushes the current language to every registered form. All state except the
 * connection string is static, so every instance sees the same forms and texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;

using Valdavia.LowerErrorCheckTool.Common;
using Valdavia.LowerErrorCheckTool.DAL;
using Valdavia.LowerErrorCheckTool.Model;

using System.Web;

namespace Valdavia.LowerErrorCheckTool.BLL
{
    /// <summary>
    /// 多语言切换管理类
    /// </summary>
    public class MultiLanSwitchMana
    {
        #region 属性

        /// <summary>
        /// The setter also assigns the connection to the static SQLiteHelper. GetDataByLanId, and
        /// through it LoadLanText and the LanID setter, use that helper, so they query nothing
        /// useful until this property has been set.
        /// </summary>
        private string _ConnectionString = "";
        public string ConnectionString
        {
            get
            {
                return _ConnectionString;
            }
            set
            {
                _ConnectionString = value;
                SQLiteHelper.connectionString = value;
            }
        }

        /// <summary>
        /// 内部使用的SQLiteHelper
        /// </summary>
        private static SQLiteHelperCls SQLiteHelper = new SQLiteHelperCls();

        /// <summary>
        /// -1 means "not read yet": the LanID getter then reads the value from SysConfig.
        /// </summary>
        private static int _LanID = -1;

        /// <summary>
        /// Registered forms in registration order, keyed by control Name. Re-registering a form
        /// keeps its position in this list.
        /// </summary>
        private static List<FormInfo> _formManager = new List<FormInfo>();

        /// <summary>
        /// Cache for every language loaded so far; entries are told apart by their LanID. The same
        /// list object is assigned to every FormInfo, so rows added later are visible to those
        /// forms too.
        /// </summary>
        private static List<MultiLanguage> _lanTextList = new List<MultiLanguage>();

        static MultiLanSwitchMana _Instance = new MultiLanSwitchMana();
        /// <summary>
        /// 返回单例句柄
        /// </summary>
        public static MultiLanSwitchMana Instance
        {
            get
            {
                return _Instance;
            }
        }
        #endregion

        /// <summary>
        /// Simplified Chinese (2052) always comes first. After it come the ids found in tbLanguages
        /// that LanguageCodeHelper knows, in reader order; ids it does not know are skipped. This
        /// method uses its own helper with this instance's ConnectionString rather than the static
        /// one.
        /// </summary>
        public List<LanguageCode> GetActiveLanguageCodes()
        {
            List<LanguageCode> lanCodes = new List<LanguageCode>();
            lanCodes.Add(new LanguageCode("2052","简体中文"));

            string sql = "select distinct(LanID) from tbLanguages ";
            SQLiteHelperCls sh = new SQLiteHelperCls();
            sh.connectionString = ConnectionString;
            System.Data.SQLite.SQLiteDataReader sdr = sh.ExecuteReader(sql);

            List<LanguageCode> allLanCodes = LanguageCodeHelper.GetLanguageCodes();

            while (sdr.Read())
            {
                var lanId = sdr[0].ToString();
                LanguageCode lc = allLanCodes.Find(p => p.LanID == lanId);
                if (lc != null)
                {
                    lanCodes.Add(lc);
                }
            }

            if (!sdr.IsClosed)
            {
                sdr.Close();
            }

            return lanCodes;
        }

        /// <summary>
        /// For 2052 only tbMain's MainLanguage column is read, because the main texts are the
        /// Chinese ones. Any other id joins tbMain to tbLanguages on MainID and filters by LanID,
        /// giving MainLanguage/LangText pairs.
        /// </summary>
        private static DataTable GetDataByLanId(int lanID)
        {
            try
            {
                DataSet ds = new DataSet();
                if (lanID == 2052)
                {
                    string sql1 = "select cast(MainLanguage as text) as MainLanguage from tbMain";
                    ds = SQLiteHelper.Query(sql1);
                }
                else
                {
                        string sql1 = "select cast(t1.MainLanguage as text) as MainLanguage,cast(t2.LangText as text) as LangText from tbMain t1,tbLanguages t2 ";
                        sql1 = sql1 + " where t2.MainID=t1.MainId and t2.LanID='" + lanID.ToString() + "'";
                        ds = SQLiteHelper.Query(sql1);
                }
                return ds.Tables[0];

            }
            catch(Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message is the full text of
                // the original exception.
                throw new Exception(ex.ToString());
            }
           
        }

        /// <summary>
        /// Returns the input unchanged unless a match is found. CR and LF are first turned into the
        /// literal sequences \r and \n, and the text Helper.FilterPunctuation keeps from that
        /// escaped string is looked up for the current LanID. Only that kept part is replaced by
        /// the translation, and then the escapes are turned back. Any exception, including the one
        /// from a null input, is swallowed and the original text is returned.
        /// </summary>
        public static string GetALanguageText(string mainLangText)
        {
            string ret = string.Empty;
            ret = mainLangText;

            try
            {
                mainLangText = mainLangText.Replace("\r", @"\r").Replace("\n", @"\n");
                MultiLanguage ml;
                ml = _lanTextList.Find(p => p.LanID == LanID.ToString() && p.MainLanguage == Helper.FilterPunctuation(mainLangText));
                if ( ml!= null)
                {
                    ret = mainLangText.Replace(Helper.FilterPunctuation(mainLangText), ml.LangText);
                    ret=ret.Replace(@"\r", "\r").Replace(@"\n", "\n");
                }
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// 修改LanID，则自动加载相应的语言
        /// </summary>
        /// <param name="lanID"></param>
        public static void LoadLanText(int lanID)
        {
            MultiLanguage res;
            res= _lanTextList.Find(p => p.LanID == lanID.ToString());
            // Loading happens only if the cache holds no entry for this id, so each language is
            // read at most once. If the query returns no rows, nothing is cached and the next call
            // queries again.
            if ( res== null)
            {
                DataTable dt = GetDataByLanId(lanID);
                if (dt.Rows.Count > 0)
                {
                   
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (lanID == 2052)
                        {
                            string MainLanguage = dr["MainLanguage"].ToString();
                            // In Chinese each text maps to itself, so lookups under 2052 return
                            // the main text unchanged.
                            _lanTextList.Add(new MultiLanguage(lanID.ToString(), MainLanguage, MainLanguage));
                        }
                        else
                        {
                            string MainLanguage = dr["MainLanguage"].ToString();
                            string LangText = dr["LangText"].ToString();
                            _lanTextList.Add(new MultiLanguage(lanID.ToString(), MainLanguage, LangText));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read lazily from SysConfig. If the conversion fails, 2052 is used. The getter loads no
        /// texts; only the setter calls LoadLanText.
        /// </summary>
        public static int LanID
        {
            get
            {
                try
                {
                    if (_LanID == -1)
                    {
                        _LanID = Convert.ToInt32(SysConfig.Instance.LanguagelocalizationID);
                    }
                }
                catch
                {
                    _LanID = 2052;
                }
                return _LanID;
            }
            set
            {
                // Assigning LanID loads that language's texts. RefreshLanguage still has to be
                // called for registered forms to pick up the change.
                _LanID = value;
                // 这里还需要加载一个翻译的数据
                LoadLanText(_LanID);
            }
        }

        #region 多语言注册和反注册函数

        /// <summary>
        /// Walks the tree depth first, adding each child's descendants before the child itself. The
        /// try wraps the whole loop at one level, so an exception skips the remaining siblings at
        /// that level, while the caller's level carries on.
        /// </summary>
        private static void RecursiveControl(Control control, FormInfo formInfo)
        {
            try
            {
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

        private static void AddToManager(Control c, FormInfo aFormInfo)
        {
            aFormInfo.AddOneControl(c);
        }

        /// <summary>
        /// A form's FormInfo holds every descendant control and then the form itself, and shares
        /// the static text cache. Because lookup is by Name, a second control with the same Name
        /// replaces the first one's entry.
        /// </summary>
        public static void RegistryInstance(Control aForm)
        {
            var info = _formManager.Find(fi => fi.Name == aForm.Name);
            if (info==null)
            {
                FormInfo formInfo = new FormInfo();
                formInfo.LanTextList = _lanTextList;
                formInfo.LanID = LanID.ToString();
                formInfo.Clear();
                RecursiveControl(aForm, formInfo);
                formInfo.AddOneControl(aForm);
                formInfo.Name = aForm.Name;
                _formManager.Add(formInfo);
            }
            else
            {
                // The old entry is replaced at the same index, so the order of the registered
                // forms stays the same.
                var index = _formManager.IndexOf(info);
                var isRemoveSuccess = _formManager.Remove(info);
                if (isRemoveSuccess)
                {
                    FormInfo formInfo = new FormInfo();
                    formInfo.LanTextList = _lanTextList;
                    formInfo.LanID = LanID.ToString();
                    formInfo.Clear();
                    RecursiveControl(aForm, formInfo);
                    formInfo.AddOneControl(aForm);
                    formInfo.Name = aForm.Name;
                    _formManager.Insert(index, formInfo);
                }
            }
            // Debug Form Manager;
            LogFormManager(_formManager);
        }

        /// <summary>
        /// Does nothing if no form with this Name is registered.
        /// </summary>
        public static void UnRegistryInstance(Control aForm)
        {
            var info = _formManager.Find(fi => fi.Name == aForm.Name);
            if (info!=null)
            {
                _formManager.Remove(info);
            }
        }

        /// <summary>
        /// For each registered form, builds a text with its name, control count, target language
        /// and number of cached translations.
        /// </summary>
        private static void LogFormManager(List<FormInfo> formManager)
        {
            StringBuilder sb = new StringBuilder();

            foreach (FormInfo info in _formManager)
            {
                sb.Append("窗体名称：" + info.Name);
                sb.Append(Environment.NewLine);
                sb.Append("包含的控件数量：" + info._controlList.Count);
                sb.Append(Environment.NewLine);
                sb.Append("目标语言代码：" + info.LanID);
                sb.Append(Environment.NewLine);
                sb.Append("译文的数量：" + info.LanTextList.Count);
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
            }
        }
        #endregion

        /// <summary>
        /// Each form receives the current LanID and the shared cache before its Refresh runs.
        /// </summary>
        public static void RefreshLanguage()
        {
            foreach (FormInfo formInfo in _formManager)
            {
                formInfo.LanID = LanID.ToString();
                formInfo.LanTextList = _lanTextList;
                formInfo.Refresh();
            }
        }
    }
}
