/*
 * Records the original texts of a ListBox when the control is set, and on Refresh shows them in
 * the current language from _lanTextList, matching entries on punctuation-filtered text.
 * SetControl takes the snapshot into itemTextArr for an unbound list, or into dt for a bound one;
 * Refresh reads only that snapshot, so it must run after SetControl. A bound list is translated on
 * a copy of dt that is then rebound, with its display and value members and its selection
 * restored. ToColumnName is shared with ComBoxCtrlInfo.
 */
using System;
using System.Data;
using System.Text;

using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// Translates list box items, either the raw item strings or the display column of a bound
    /// table, in the same way as ComBoxCtrlInfo.
    /// </summary>
    public class ListBoxCtrlInfo : ControlInfo
    {
        /// <summary>
        /// Original item strings of an unbound list; null when the list was bound or empty at
        /// SetControl, in which case Refresh changes no items.
        /// </summary>
        protected string[] itemTextArr;
        /// <summary>
        /// Original rows of a bound list: the bound DataTable instance itself, the first table of a
        /// bound DataSet, or a table built from the items. If a DataSet has no tables, the empty
        /// initial table stays.
        /// </summary>
        protected DataTable dt = new DataTable();
        public ListBoxCtrlInfo(System.Windows.Forms.Control c)
            : base(c)
        {
        }

        protected override void SetControl(System.Windows.Forms.Control c)
        {
            base.SetControl(c);

            // Captures the items once at construction; items added later are not recorded and will
            // not be translated.
            System.Windows.Forms.ListBox lb = (ListBox)_thisControl;
            //如果DataSource为空，则直接对Items键盘赋值
            if (lb.DataSource == null && lb.Items.Count > 0)//构造时会记录的Item译文
            {
                itemTextArr = new string[lb.Items.Count];
                for (int i = 0; i < lb.Items.Count; i++)
                {
                    itemTextArr[i] = lb.Items[i].ToString();
                }
            }
            else//DataSource不为空时，需要复制，相当于深度复制
            {
                if (lb.DataSource != null)//构造时会记录的Item译文
                {
                    Type type = lb.DataSource.GetType();

                    // Matching the exact full name means a type derived from DataTable or DataSet
                    // takes the list branch below.
                    if (type.FullName.Equals("System.Data.DataTable"))
                    {
                        //直接赋值为DataSource，不用深度复制
                        dt = lb.DataSource as DataTable;//构造时会记录的Item译文
                    }
                    else if (type.FullName.Equals("System.Data.DataSet"))
                    {
                        DataSet ds = lb.DataSource as DataSet;//构造时会记录的Item译文
                        //如果DataSet中包含的表记录的数量大于零，则只记录其中第一个表中的内容
                        //对于其他表，只做复制，不做切换
                        if (ds.Tables.Count > 0)
                        {
                            //只记录第一个表
                            dt = ds.Tables[0];
                        }
                    }
                    else//所有继承于IList的类，都可能是DataSource，需要转换
                    {
                        System.Collections.ArrayList listTemp = new System.Collections.ArrayList();
                        // The items are copied rather than the DataSource object, so whatever the
                        // items hold at this moment becomes the table's rows.
                        if (lb.Items.Count > 0)
                        {
                            for (int i = 0; i < lb.Items.Count; i++)
                            {
                                listTemp.Add(lb.Items[i]);
                            }
                        }
                        // Any other bound list is copied from the current items into a table so it
                        // can be rebound and translated.
                        dt = Valdavia.Framework.Utility.ConvertUtility.ToDataTable(listTemp);
                    }
                }
            }
        }

        private void LogDataTable(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append(dr[1].ToString());
                sb.Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// Maps a member path to a column of the table: null, empty or an existing column name is
        /// returned unchanged, otherwise the text after the last dot. For example, "Order.Title"
        /// becomes "Title", and "Title" with no dot gives LastIndexOf -1, so Substring(0) returns
        /// it whole.
        /// </summary>
        internal static string ToColumnName(DataTable table, string member)
        {
            if (string.IsNullOrEmpty(member) || table.Columns.Contains(member))
            {
                return member;
            }
            return member.Substring(member.LastIndexOf('.') + 1);
        }

        public override void Refresh()
        {
            MultiLanguage lanText = new MultiLanguage();

            System.Windows.Forms.ListBox lb = (ListBox)_thisControl;

            //判断是否支持多语言翻译
            if (MultiLanEnums.ToMultiLanSupportEnum(lb.AccessibleName).Equals(MultiLanSupportEnum.NOT_NEED_MULTILAN_SUPPORT))
            {
                // Controls marked as not needing translation keep whatever text they show now.
                return;
            }
            //如果DataSource为空，则直接对Items键盘赋值
            if (lb.DataSource == null && lb.Items.Count > 0)
            {
                // Each item is rebuilt from its recorded original, so switching languages
                // repeatedly never translates a translation.
                for (int i = 0; itemTextArr != null && i < lb.Items.Count && i < itemTextArr.Length; i++)
                {
                    // An entry matches only when its LanID is the current language and its
                    // MainLanguage equals the recorded item after punctuation filtering.
                    lanText = _lanTextList.Find(ml => ml.LanID == _lanID && ml.MainLanguage == Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(itemTextArr[i]));
                    if (lanText != null)
                    {
                        // Only the filtered part is replaced, so surrounding characters survive.
                        // For example, if filtering turns "Save:" into "Save" and the entry's text
                        // is "Sichern", the item becomes "Sichern:".
                        lb.Items[i] = itemTextArr[i].Replace(Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(itemTextArr[i]), lanText.LangText);
                    }
                    else
                    {
                        // With no entry the original text is put back, undoing a translation from
                        // an earlier language.
                        lb.Items[i] = itemTextArr[i];
                    }
                }
            }
            else//DataSource不为空时，需要复制，相当于深度复制
            {
                if (lb.DataSource != null)
                {
                    // The key joins the form name, the control name and the current tick count.
                    string appName = lb.FindForm().Name + "_" + lb.Name + "(" + DateTime.Now.Ticks + ")";
                    //记录语言切换前的选中值SelectedValue
                    object selectedValue = lb.SelectedValue;
                    //记录语言切换前的DisplayMember
                    string displayMemer = lb.DisplayMember;
                    //记录语言切换前的ValueMember
                    string valueMember = lb.ValueMember;
                    DataTable dtTemp = new DataTable();
                    object obj = AppDomain.CurrentDomain.GetData(appName);
                    if (obj == null)
                    {
                        // Rows are translated on a copy so that dt keeps the original texts for
                        // the next switch.
                        dtTemp = dt.Copy();
                        // dt itself, not the translated copy, is what gets stored under the key.
                        AppDomain.CurrentDomain.SetData(appName, dt);
                    }
                    else
                    {
                        dtTemp = (DataTable)obj;
                    }

                    // Resolved against the copy so that a dotted DisplayMember still finds its
                    // column.
                    string displayColumn = ToColumnName(dtTemp, displayMemer);
                    if (dtTemp.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtTemp.Rows)
                        {
                            lanText = _lanTextList.Find(ml => ml.LanID == _lanID && ml.MainLanguage == Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(dr[displayColumn].ToString()));
                            if (lanText != null)
                            {
                                dr[displayColumn] = dr[displayColumn].ToString().Replace(Valdavia.Framework.Utility.CommonHelper.FilterPunctuation(dr[displayColumn].ToString()), lanText.LangText);
                            }
                        }
                    }
                    // DataSource is rebound first, and DisplayMember, ValueMember and the
                    // selection are restored afterwards, because rebinding resets them.
                    lb.DataSource = dtTemp;
                    lb.DisplayMember = displayColumn;
                    // Only the display column was changed, so the value column still holds the
                    // values that selectedValue came from, and restoring it can find the same row.
                    lb.ValueMember = ToColumnName(dtTemp, valueMember);
                    lb.SelectedValue = selectedValue;
                }
            }
        }
    }
}
