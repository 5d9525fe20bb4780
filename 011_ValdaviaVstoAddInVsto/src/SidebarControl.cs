using System;
using System.Windows.Forms;
using Valdavia.VstoAddIn.AddInBase;
using System.Collections.Generic;

namespace Valdavia.VstoAddIn.Vsto
{
    //加债侧边栏控件类
    public class SidebarControl : SidebarControlBase
    {
        #region 属性
        /// <summary>
        /// Backing field for Document; the shown code only stores and returns it here and applies
        /// no checks.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document _document;
        public Microsoft.Office.Interop.Word.Document Document
        {
            get { return this._document; }
            set { this._document = value; }
        }

        private DocumentConfig _DocConfig;
        public DocumentConfig DocConfig
        {
            get { return _DocConfig; }
            set { _DocConfig = value; }
        }

        #endregion
        /// <summary>
        /// CurrentConfig is replaced with the add-in's current DocumentConfig before the base call,
        /// so it is already updated when base.SetSearchText runs.
        /// </summary>
        public override void SetSearchText(string sText)
        {
            CurrentConfig = Globals.ThisAddIn.DocumentConfig;
            base.SetSearchText(sText);
        }

        //重载设置配置窗体事件
        protected override void OptionConfigClick()
        {
            // NetResConfig is reached through a shared Instance, so repeated clicks reuse one
            // window: a hidden one is shown with this control as owner, and a visible one is only
            // brought to the front.
            NetResConfig netResConfig = NetResConfig.Instance;
            if (!netResConfig.Visible)
            {
                netResConfig.Show(this);
            }
            else
                netResConfig.BringToFront();
        }

        //重载取得要扩展的HTML的类对象列表
        public override List<Type> GetExtendHtmlMarkBaseTypeList()
        {
            // Each bit of HtmlMark enables one mark type: 1 term, 2 translation, 4 sentence. For
            // example, 5 (binary 101) yields TermHtmlMark then SentenceHtmlMark, and 0 yields an
            // empty list.
            List<Type> htmlTypeList = new List<Type>();
            int htmlMark = SysConfig.Instance.HtmlMark;
            if ((htmlMark & 1) > 0)
            {
                htmlTypeList.Add(typeof(TermHtmlMark));
            }
            if ((htmlMark & 2) > 0)
            {
                htmlTypeList.Add(typeof(TranslateHtmlMark));
            }
            if ((htmlMark & 4) > 0)
            {
                htmlTypeList.Add(typeof(SentenceHtmlMark));
            }
            return htmlTypeList;
        }

        //重载添加记录
        protected override void MarkingSave(HtmlBrsowerWriter.MarkSaveType markSaveType,string src, string tar)
        {
            // The configuration is read before branching, but only the Term branch passes it on,
            // to set the language text.
            DocumentConfig config = Globals.ThisAddIn.DocumentConfig;

            // Any MarkSaveType other than Term or Corpora falls through both branches and does
            // nothing.
            if (markSaveType == HtmlBrsowerWriter.MarkSaveType.Term)
            {
                FormAddTerm addTempTerm = FormAddTerm.Instance;
                if (!addTempTerm.Visible)
                {
                    addTempTerm.Show(this);
                }
                else
                    addTempTerm.BringToFront();
                // Language and source/target texts are set after the show-or-focus step, so a form
                // that is already open gets the new values too.
                addTempTerm.SetLanText(config);
                addTempTerm.SetSrcTarText(src,tar);
            }
            else if (markSaveType == HtmlBrsowerWriter.MarkSaveType.Corpora)
            {
                FormAddCorpora addTempCorp = FormAddCorpora.Instance;
                if (!addTempCorp.Visible)
                {
                    addTempCorp.Show(this);
                }
                else
                    addTempCorp.BringToFront();
                // Unlike the term form, the corpora form receives only the source and target text
                // and no language settings.
                addTempCorp.SetSrcTarText(src, tar);
            }
        }

        //重载是否自动搜索
        protected override bool IsAutoSearch
        {
            // Read from the SysConfig singleton on every access, so a changed setting takes effect
            // without rebuilding the control.
            get { return SysConfig.Instance.IsAutoSearch; }
        }
    }

    //说明：Java String List使用类
    public class StringList
    {
        /// <summary>
        /// Holds one string per line; every path that adds items (Add, the indexer, Text,
        /// LoadFromFile) supplies strings, which the typed array copies in SaveToFile and ToList
        /// rely on.
        /// </summary>
        private System.Collections.ArrayList Lines = new System.Collections.ArrayList();

        public StringList() { }

        #region Properties

        public string this[int Index]
        {
            get
            {
                // An index equal to Count or above raises InvalidOperationException with a message
                // from the multi-language lookup plus "!".
                if (Lines.Count <= Index)
                {
                    throw new System.InvalidOperationException(Framework.Business.MultiLanSwitchMana.GetALanguageText("Index值超界") + "!");
                }
                return Lines[Index].ToString();
            }
            set
            {
                if (Lines.Count <= Index)
                {
                    throw new System.InvalidOperationException(Framework.Business.MultiLanSwitchMana.GetALanguageText("Index值超界") + "!");
                }
                Lines[Index] = value;
            }
        }
        #endregion

        #region Get

        public string GetName(int Index)
        {
            string Result = "";
            if (Lines.Count <= Index)
            {
                throw new System.InvalidOperationException(Framework.Business.MultiLanSwitchMana.GetALanguageText("Index值超界") + "!");
            }
            string Line = Lines[Index].ToString();
            // Only the first "=" splits the line, so "a=b=c" gives name "a"; a line without "="
            // gives an empty name.
            int ValueIndex = Line.IndexOf("=");
            if (ValueIndex >= 0)
            {
                Result = Line.Substring(0, ValueIndex);
            }
            return Result;
        }

        public string GetValue(int Index)
        {
            string Result = "";
            if (Lines.Count <= Index)
            {
                throw new System.InvalidOperationException(Framework.Business.MultiLanSwitchMana.GetALanguageText("Index值超界") + "!");
            }
            string Line = Lines[Index].ToString();
            int ValueIndex = Line.IndexOf("=");
            if (ValueIndex >= 0)
            {
                // Everything after the first "=" is the value, so "a=b=c" gives "b=c" and "a="
                // gives an empty string.
                Result = Line.Substring(ValueIndex + 1, Line.Length - ValueIndex - 1);
            }
            return Result;
        }
        #endregion

        #region Text
        /// <summary>
        /// 以字符方式返回和附值列表资料
        /// </summary>
        public string Text
        {
            get
            {
                System.Text.StringBuilder AllResult = new System.Text.StringBuilder();
                for (Int32 intLp = 0; intLp < Lines.Count; intLp++)
                {
                    // AppendLine adds a line break after every item, including the last, so the
                    // result ends with a newline unless the list is empty.
                    AllResult.AppendLine(Lines[intLp].ToString());
                }
                return AllResult.ToString();
            }
            set
            {
                Lines.Clear();

                // Turning "\r\n" into "\r" first keeps a Windows line break from being read as two
                // breaks with an empty line between them.
                String strValue = value.Replace("\r\n", "\r");
                int intBegin = 0, intEnd = 0;
                for (; intBegin < strValue.Length; )
                {
                    for (; intEnd < strValue.Length; intEnd++)
                    {
                        if (strValue[intEnd] == '\r' || strValue[intEnd] == '\n')
                        {
                            break;
                        }
                    }
                    // Each run up to the next '\r' or '\n' becomes one line. For example,
                    // "a\r\nb\n" becomes "a\rb\n" and yields "a" and "b". A final separator adds
                    // no empty trailing line, but "a\r\rb" yields "a", "", "b".
                    Lines.Add(strValue.Substring(intBegin, intEnd - intBegin));
                    intBegin = intEnd + 1;
                    intEnd = intBegin;
                }
            }
        }
        #endregion

        #region Count

        /// <summary>
        /// 数组长度
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            return Lines.Count;
        }
        #endregion

        #region Add
        /// <summary>
        /// 增加字符
        /// </summary>
        /// <param name="StrValue"></param>
        /// <returns></returns>
        public int Add(string StrValue)
        {
            // Returns the zero-based position at which ArrayList.Add placed the string.
            return Lines.Add(StrValue);
        }
        #endregion

        #region Clear
        /// <summary>
        /// 清除列表资料
        /// </summary>
        public void Clear()
        {
            Lines.Clear();
        }
        #endregion

        #region GetValue
        /// <summary>
        /// 获得KeyName值
        /// </summary>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public string GetValue(string KeyName)
        {
            if (Lines.Count == 0)
            {
                return "";
            }
            for (int i = 0; i < Lines.Count; i++)
            {
                //当数据超出KeyName字符串时
                string ShortString = Lines[i].ToString();
                // Lines shorter than the key plus "=" cannot match, and skipping them keeps
                // Substring from running past the end.
                if (ShortString.Length >= KeyName.Length + 1)
                {
                    ShortString = ShortString.Substring(0, KeyName.Length + 1).ToLower();
                    // Matching ignores case and needs "=" right after the key, so key "lang"
                    // matches "Lang=zh" and returns "zh", but does not match "language=en".
                    if (KeyName.ToLower() + "=" == ShortString)
                    {
                        string Result = Lines[i].ToString();
                        Result = Result.Substring(KeyName.Length + 1, Result.Length - KeyName.Length - 1);
                        return Result;
                    }
                }
            }
            // An empty string is returned both when no line matches and when the matching value is
            // empty, so callers cannot tell these cases apart.
            return "";
        }
        #endregion

        #region SetValue
        /// <summary>
        /// 设置KeyName=KeyValue值
        /// </summary>
        /// <param name="KeyName"></param>
        /// <param name="KeyValue"></param>
        public void SetValue(string KeyName, string KeyValue)
        {
            int HaveIndex = -1;
            if (Lines.Count != 0)
            {
                for (int i = 0; i < Lines.Count; i++)
                {
                    //当数据超出KeyName字符串时
                    string ShortString = Lines[i].ToString();
                    if (ShortString.Length >= KeyName.Length + 1)
                    {
                        ShortString = ShortString.Substring(0, KeyName.Length + 1).ToLower();
                        // Uses the same case-insensitive prefix test as GetValue(string), and
                        // stops at the first match, so only the earliest duplicate key is updated.
                        if (KeyName.ToLower() + "=" == ShortString)
                        {
                            HaveIndex = i;
                            break;
                        }
                    }
                }
            }
            if (HaveIndex == -1)
            {
                Lines.Add(KeyName + "=" + KeyValue);
                return;
            }
            // The line is rebuilt from the caller's KeyName, so an existing "Lang=zh" set through
            // "lang" becomes "lang=...".
            Lines[HaveIndex] = KeyName + "=" + KeyValue;
        }
        #endregion

        #region SaveToFile
        /// <summary>
        /// 保存为一个文件
        /// </summary>
        /// <param name="FileName"></param>
        public void SaveToFile(string FileName)
        {
            // ToArray(typeof(string)) produces a string[] that WriteAllLines writes one item per
            // line.
            System.IO.File.WriteAllLines(FileName, (string[])Lines.ToArray(typeof(string)));
        }
        #endregion

        #region LoadFromFile
        /// <summary>
        /// 读入一个文本文件
        /// </summary>
        /// <param name="FileName"></param>
        public bool LoadFromFile(string FileName)
        {
            // When the file is missing, false is returned and the current lines are left
            // untouched; otherwise they are replaced, not appended to.
            if (System.IO.File.Exists(FileName))
            {
                this.Lines.Clear();
                this.Lines.AddRange(System.IO.File.ReadAllLines(FileName));
                return true;
            }
            return false;
        }
        #endregion

        #region ToList
        /// <summary>
        /// 转成List列表
        /// </summary>
        /// <returns></returns>
        public List<String> ToList()
        {
            List<String> Result = new List<String>();
            // Copies the lines into a new list, so changes to the result do not affect this
            // StringList.
            Result.AddRange((string[])Lines.ToArray(typeof(string)));
            return Result;
        }
        #endregion

    }
}
