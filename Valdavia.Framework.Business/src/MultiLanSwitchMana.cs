/*
 * Switches the text of registered WinForms forms between languages, using translations from an
 * SQLite database and falling back to machine translation. Setting ConnectionString on Instance
 * points the shared SQLite helper at the database. Setting LanID then loads that language's rows
 * into a static list of MultiLanguage entries, which GetALanguageText searches and extends.
 * RegistryInstance walks a form's controls into a FormInfo that shares the same list, and
 * RefreshLanguage pushes the current LanID and list into every registered FormInfo and calls its
 * Refresh. The needed order is ConnectionString, then LanID, then registering and refreshing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;
using System.Windows.Forms;
using Valdavia.Framework.Utility;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 多语言环境切换管理模块
    /// </summary>
    public class MultiLanSwitchMana
    {
        #region 字段

        private string _ConnectionString = "";
        /// <summary>
        /// Static initializers run in textual order, so _lanTextList is still null here and
        /// GetALanguageText returns the text unchanged.
        /// </summary>
        private static string chineseStr = GetALanguageText("简体中文");
        /// <summary>
        /// Used by LoadLanText; its connection string is set only through the ConnectionString
        /// property.
        /// </summary>
        private static SQLiteHelperCls SQLiteHelper = new SQLiteHelperCls();
        private static int _LanID = -1;

        /// <summary>
        /// Holds one FormInfo per form Name, in registration order.
        /// </summary>
        static List<FormInfo> _formManager = new List<FormInfo>();

        // 所有语言列表
        static List<MultiLanguage> _lanTextList = new List<MultiLanguage>(); 
        #endregion

        #region 目标语言ID改变时就会触发此方法

        /// <summary>
        /// 目标语言ID改变时就会触发此方法,
        /// </summary>
        public static int LanID
        {
            get { return _LanID; }
            set
            {
                // Setting the value loads that language's rows unless entries for it are already
                // in _lanTextList; database errors from the load propagate out of this setter.
                _LanID = value; 
                LoadLanText(_LanID);
            }
        }
        #endregion

        #region 单态模式
        private static MultiLanSwitchMana _Instance = new MultiLanSwitchMana();
        /// <summary>
        /// 单态模式
        /// </summary>
        public static MultiLanSwitchMana Instance
        {
            get { return _Instance; }
        } 
        #endregion

        public string ConnectionString
        {
            get
            {
                return _ConnectionString;
            }
            set
            {
                _ConnectionString = value;
                // The shared static helper used by LoadLanText takes the same string.
                SQLiteHelper.connectionString = value;
            }
        }

        /// <summary>
        /// 获取已经支持的语言代码，并返回成List。在加载语言文本集之前，确保已经指定连接字符串。
        /// </summary>
        /// <returns></returns>
        public List<LanguageCode> GetActiveLanguageCodes()
        {
            //彩虹多语言代码统一采用10进制区域识别码
            List<LanguageCode> list = new List<LanguageCode>();
            // Simplified Chinese (2052) is always listed first, whether or not tbLanguages has
            // rows for it.
            list.Add(new LanguageCode("2052", chineseStr));

            string sql = "select distinct(LanID) from tbLanguages ";
            // A separate helper runs this query, using this instance's ConnectionString.
            SQLiteHelperCls objSQLiteHelper = new SQLiteHelperCls();
            objSQLiteHelper.connectionString = ConnectionString;
            SQLiteDataReader rd = objSQLiteHelper.ExecuteReader(sql);

            LanguageCode ln = new LanguageCode();
            List<LanguageCode> lstAll = ln.GetLanguageCodes();

            while (rd.Read())
            {
                string lanId = rd[0].ToString();
                // Each distinct LanID is looked up among all codes from
                // LanguageCode.GetLanguageCodes, and IDs without a match are dropped.
                LanguageCode lc = lstAll.Find(
                    delegate(LanguageCode item)
                    {
                        return item.LanID == lanId;
                    }
                );
                if (lc != null)
                {
                    list.Add(lc);
                }
            }

            if (!rd.IsClosed)
            {
                rd.Close();
            }
            return list;
        }

        /// <summary>
        /// 根据语言ID获取语言内容
        /// </summary>
        /// <param name="lanID"></param>
        /// <returns></returns>
        static DataTable GetDataByLanId(int lanID, SQLiteHelperCls objSQLiteClass)
        {
            try
            {
                DataSet ds = new DataSet();
                // For 2052 only the main texts are read, since they are the Simplified Chinese
                // originals; other IDs join tbMain to tbLanguages on MainID and keep only rows for
                // that ID.
                if (lanID == 2052)   // 取简体中文，简体中文是不用翻译的
                {
                    string sql = "select cast(MainLanguage as text) as MainLanguage from tbMain";
                    ds = objSQLiteClass.Query(sql);
                }
                else
                {
                    string sql = "select cast(t1.MainLanguage as text) as MainLanguage,cast(t2.LangText as text) as LangText from tbMain t1,tbLanguages t2 ";
                    // lanID is an int, so only its digits reach the SQL text.
                    sql += " where t2.MainID=t1.MainId and t2.LanID='" + lanID.ToString() + "'"; //当前语言ID
                    ds = objSQLiteClass.Query(sql);
                }

                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex.Message);
                // The error is logged and rethrown as a new Exception whose message is the full
                // text of the original.
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// 获得当前语言的文本值
        /// </summary>
        /// <returns></returns>
        public static string GetALanguageText(string mainLangText)
        {
            string result = string.Empty;
            result = mainLangText;
            // With nothing loaded, for example before LanID is first set, the text is returned as
            // given.
            if (_lanTextList == null || _lanTextList.Count == 0)
            {
                return result;
            }
            try
            {
                // Literal backslash-r and backslash-n sequences become real carriage returns and
                // line feeds before matching.
                mainLangText = mainLangText.Replace("\\r", "\r").Replace("\\n", "\n");
                MultiLanguage mlang;
                // An entry matches when it belongs to the current LanID and its main text equals
                // the input once both pass through FilterPunctuation.
                mlang = _lanTextList.Find(
                        ml => ml.LanID == LanID.ToString()
                        && (CommonHelper.FilterPunctuation(ml.MainLanguage) == CommonHelper.FilterPunctuation(mainLangText))
                    );
                if (mlang != null)
                {
                    // The filtered form of the input is replaced by the translation wherever it
                    // occurs in the input, keeping the surrounding characters; if it is not a
                    // substring of the input, the input comes back unchanged.
                    result = mainLangText.Replace(CommonHelper.FilterPunctuation(mainLangText), mlang.LangText);
                    result = result.Replace("\\r", "\r").Replace("\\n", "\n");
                }
                else
                {
                    try
                    {
                        string src = CommonHelper.FilterPunctuation(mainLangText);
                        // For 2052 the thrown exception jumps to the catch below, which returns
                        // the input, so Chinese text is never sent for machine translation.
                        if (LanID == 2052) // 简体中文需要反向翻译
                        {
                            throw new Exception();
                        }

                        // On a miss the filtered text is machine translated from 2052 into the
                        // current language; an empty reply is handled like a failure.
                        string dest = MTEngine_Factory.Instance.TranslateSentence(2052, LanID, src);
                        if (string.IsNullOrEmpty(dest))
                        {
                            throw new Exception();
                        }

                        result = mainLangText.Replace(src, dest);
                        // The translation is cached under the current LanID, so the next request
                        // for the same text is answered from _lanTextList.
                        MultiLanguage lanText = new MultiLanguage();
                        lanText.LanID = LanID.ToString();
                        lanText.MainLanguage = src;
                        lanText.LangText = dest;

                        _lanTextList.Add(lanText);
                    }
                    catch
                    {
                        result = mainLangText;
                    }
                }
                
            }
            catch
            {
                // Any error returns the input, possibly with its escape sequences already
                // converted.
                return mainLangText;
            }

            return result;
        }


        /// <summary>
        /// 加载翻译文本。注意！在加载翻译文件以前，一定要确保已经制定数据库连接字符串。
        /// </summary>
        /// <param name="lanID">要加载的语言的ID，如果已经加载过，则不再加载</param>
        /// <returns></returns>
        public static void LoadLanText(int lanID)
        {
            MultiLanguage multiLan = null;
            // Any existing entry for lanID counts as loaded, so the database is read at most once
            // per language unless that read returned no rows.
            multiLan = _lanTextList.Find(
                ml => ml.LanID == lanID.ToString()
            );
            if (multiLan == null) //指定的语言，还没有加载过
            {
                DataTable dtLan;
                // Uses the shared static helper, so ConnectionString must be set first.
                dtLan = GetDataByLanId(lanID, SQLiteHelper);

                if (dtLan.Rows.Count > 0)
                {
                    foreach (DataRow lanRow in dtLan.Rows)
                    {
                        // 2052 rows map each main text to itself, so lookups in that language
                        // return the original text.
                        if (lanID == 2052)
                        {
                            string mainLangText = lanRow["MainLanguage"].ToString();
                            _lanTextList.Add(new MultiLanguage(lanID.ToString(),
                                mainLangText,
                                mainLangText));
                        }
                        else
                        {
                            string mainLangText = lanRow["MainLanguage"].ToString();
                            string langText = lanRow["LangText"].ToString();
                            _lanTextList.Add(new MultiLanguage(lanID.ToString(), mainLangText, langText));
                        }
                    }

                }
            }
        }


        #region 副函数
        /// <summary>
        /// 递归所有子控件
        /// </summary>
        /// <param name="control"></param>
        /// <param name="formInfo"></param>
        static void RecursiveControl(Control control, FormInfo formInfo)
        {
            // Any exception ends the walk silently, leaving formInfo with only the controls added
            // so far.
            try
            {
                // Depth-first, with children added before their parent. For a form holding a Panel
                // with a Button, the Button is added first, then the Panel, and RegistryInstance
                // adds the form itself last.
                foreach (Control c in control.Controls)
                {
                    if (c.Controls.Count > 0)
                    {
                        RecursiveControl(c, formInfo); //递归
                    }
                    AddToManager(c, formInfo);
                }
            }
            catch (Exception)
            {
            }
        }

        static void AddToManager(Control c, FormInfo aFormInfo)
        {
            aFormInfo.AddOneControl(c);
        }

        #endregion

        #region 注册与注销
        /// <summary>
        /// 注册。把当前窗体指定的控件注册到ClsLanSwitchmana类的
        /// 窗体列表集成员列表中去，这样才能通过切换语言环境来
        /// 自动切换文本。
        /// </summary>
        /// <param name="aForm"></param>
        public static void RegistryInstance(Control aForm)
        {
            // Forms are matched by Name, so two forms with the same Name share one entry, and the
            // later registration replaces the earlier one.
            FormInfo fInfo = _formManager.Find(
                fi => fi.Name == aForm.Name
            );
            if (fInfo == null) //窗体管理器中没有指定的窗体，则新建窗体，并加入管理器中
            {
                fInfo = new FormInfo();
                // The FormInfo holds the same list object as _lanTextList, so entries added later
                // are visible to it.
                fInfo.LanTextList = _lanTextList;
                fInfo.LanID = LanID.ToString();

                fInfo.Clear();
                RecursiveControl(aForm, fInfo);
                fInfo.AddOneControl(aForm);
                fInfo.Name = aForm.Name;

                _formManager.Add(fInfo);
            }
            else //窗体管理器中有指定的窗体，则重新处理这个窗体
            {
                // Re-registration rebuilds the entry and puts it back at its old index, keeping
                // the list order.
                int formIndex = _formManager.IndexOf(fInfo);
                bool removeOk = _formManager.Remove(fInfo);
                if (removeOk)
                {
                    fInfo = new FormInfo();
                    fInfo.LanTextList = _lanTextList;
                    fInfo.LanID = LanID.ToString();

                    fInfo.Clear();
                    RecursiveControl(aForm, fInfo);
                    fInfo.AddOneControl(aForm);
                    fInfo.Name = aForm.Name;
                    _formManager.Insert(formIndex, fInfo);
                }
            }
            LogFormManager(_formManager);
        }

        /// <summary>
        /// 注销。把一个窗体从窗体管理集合中删除，即FormManager的Remove()方法
        /// </summary>
        /// <param name="aForm"></param>
        public static void UnRegistryInstance(Control aForm)
        {
            FormInfo fInfo = _formManager.Find(
                fi => fi.Name == aForm.Name
            );
            if (fInfo != null)
            {
                // A form that is not registered is ignored.
                _formManager.Remove(fInfo);
            }
        }
        #endregion

        /// <summary>
        /// 记录窗体管理器信息
        /// </summary>
        /// <param name="formManager"></param>
        private static void LogFormManager(List<FormInfo> formManager)
        {
            StringBuilder sb = new StringBuilder();
            foreach (FormInfo fInfo in _formManager)
            {
                sb.Append("窗体名称：" + fInfo.Name);
                sb.Append(Environment.NewLine);
                sb.Append("包含的控件数量：" + fInfo._controlList.Count);
                sb.Append(Environment.NewLine);
                sb.Append("目标语言代码：" + fInfo.LanID);
                sb.Append(Environment.NewLine);
                sb.Append("译文的数量：" + fInfo.LanTextList.Count);
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// 刷新切换所有Form的语言
        /// </summary>
        public static void RefreshLanguage()
        {
            foreach (FormInfo fInfo in _formManager)
            {
                // Every form gets the current LanID, so set LanID before calling this.
                fInfo.LanID = LanID.ToString();
                fInfo.LanTextList = _lanTextList;
                fInfo.Refresh(); //激活窗体
            }
        }
    }
}
