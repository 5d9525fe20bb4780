/*
 * Localizes WinForms controls by replacing each control's captured original text with the matching
 * MultiLanguage entry for the current language ID, and then changes its AutoSize setting.
 * ControlInfo handles plain text controls, and ComBoxCtrlInfo overrides capture and refresh to
 * translate combo box items or the display column of a bound table. The caller wraps a control,
 * assigns LanTextList and optionally LanID, and then calls Refresh. Refresh can be repeated after
 * LanID changes, because lookups always start from the text captured at construction rather than
 * from the translated text. The control's AccessibleName and AccessibleDescription are parsed
 * through MultiLanEnums to let a control opt out of translation or resizing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Valdavia.Framework.Utility;
using System.Data;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// Wraps one control and remembers its design-time text, so a later Refresh can switch the
    /// displayed text to another language.
    /// </summary>
    public class ControlInfo
    {
        /// <summary>
        /// Used as the language key in lookups until LanID is assigned.
        /// </summary>
        protected string _lanID = "2052";
        protected Control _thisControl = null;
        /// <summary>
        /// Holds the untranslated text. Refresh rewrites it once into its escaped form and keeps
        /// that form for later calls.
        /// </summary>
        public string _baseText = "";
        /// <summary>
        /// Must be assigned through LanTextList before Refresh runs, because Refresh calls Find on
        /// it without a null check.
        /// </summary>
        protected List<MultiLanguage> _lanTextList = null;

        public ControlInfo(Control c)
        {
            // SetControl is virtual, so a derived class can capture extra state, such as combo box
            // items, before the text is read here.
            SetControl(c);
            _baseText = c.Text;
        }

        public List<MultiLanguage> LanTextList
        {
            set { _lanTextList = value; }
        }

        public string LanID
        {
            set { _lanID = value; }
        }

        public Control ThisControl
        {
            get { return _thisControl; }
        }

        /// <summary>
        /// Wraps a single-line caption by estimating its width as font size times character count.
        /// For example, with size 9, 30 characters and width 100, the estimate is 270 pixels, so
        /// XCount is 3 and each line holds 12 characters. The text becomes lines of 12, 12 and 6
        /// characters, and the height is tripled.
        /// </summary>
        protected virtual void AdjustHeightControl(Control c)
        {
            if (c is Label || c is LinkLabel || c is Button || c is RadioButton || c is CheckBox)
            {
                int h = c.Height;
                int match = Convert.ToInt32(c.Font.Size * c.Text.Length);
                if (match > c.ClientSize.Width)
                {
                    int XCount = 0; //代表标题文本需要显示的行数
                    if (match % c.ClientSize.Width == 0)
                    {
                        XCount = match / c.ClientSize.Width;
                    }
                    else
                    {
                        XCount = match / c.ClientSize.Width + 1;
                    }

                    string striH = c.Text;
                    StringBuilder sb = new StringBuilder();

                    //每行显示的字符数量
                    int count = c.ClientSize.Width % (int)c.Font.Size == 0 ? Convert.ToInt32(c.ClientSize.Width / c.Font.Size) : Convert.ToInt32(c.ClientSize.Width / c.Font.Size) + 1;
                    // The line length is capped at the text length, so that Substring(0, count)
                    // stays in range for short text.
                    if (count > striH.Length)
                    {
                        count = striH.Length;
                    }
                    // Once the remainder fits in one line, it is appended with a trailing newline
                    // and the loop stops, so fewer than XCount chunks may be written.
                    for (int m = 0; m < XCount; m++)
                    {
                        sb.Append(striH.Substring(0, count));
                        sb.Append(Environment.NewLine);
                        striH = striH.Substring(count); //赋值后被截断的剩余字符串标题赋值进striH
                        if (!(striH.Length > count))
                        {
                            sb.Append(striH);
                            sb.Append(Environment.NewLine);
                            break;
                        }
                    }

                    // The height is multiplied by XCount, the estimated line count, even when the
                    // loop finishes early.
                    c.Height = c.Height * XCount;
                    c.Text = sb.ToString();
                }
            }
        }

        /// <summary>
        /// Turns AutoSize on when reverse is false and off when it is true, for a fixed set of
        /// control types checked in order. Types not listed are left alone.
        /// </summary>
        protected virtual void AutoSizeControl(Control c, bool reverse)
        {

            if (c is Label)
            {
                Label lab = c as Label;
                // Labels, group boxes and panels whose AccessibleDescription maps to
                // NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE keep their current sizing. The other
                // branches do not check this value.
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription).Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                if (!reverse)
                {
                    if (!lab.AutoSize)
                    {
                        lab.AutoSize = true;
                    }
                }
                else
                {
                    if (lab.AutoSize)
                    {
                        lab.AutoSize = false;
                    }
                }
            }
            else if (c is LinkLabel)
            {
                LinkLabel link = c as LinkLabel;
                if (!reverse)
                {
                    if (!link.AutoSize)
                    {
                        link.AutoSize = true;
                    }
                }
                else
                {
                    if (link.AutoSize)
                    {
                        link.AutoSize = false;
                    }
                }
            }
            else if (c is Button)
            {
                Button btn = c as Button;
                if (!reverse)
                {
                    if (!btn.AutoSize)
                    {
                        btn.AutoSize = true;
                    }
                }
                else
                {
                    if (btn.AutoSize)
                    {
                        btn.AutoSize = false;
                    }
                }
            }
            else if (c is RadioButton)
            {
                RadioButton btn = c as RadioButton;
                if (!reverse)
                {
                    if (!btn.AutoSize)
                    {
                        btn.AutoSize = true;
                    }
                }
                else
                {
                    if (btn.AutoSize)
                    {
                        btn.AutoSize = false;
                    }
                }
            }
            else if (c is CheckBox)
            {
                CheckBox btn = c as CheckBox;
                if (!reverse)
                {
                    if (!btn.AutoSize)
                    {
                        btn.AutoSize = true;
                    }
                }
                else
                {
                    if (btn.AutoSize)
                    {
                        btn.AutoSize = false;
                    }
                }
            }
            else if (c is GroupBox)
            {
                GroupBox gb = c as GroupBox;
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription).Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                if (!reverse)
                {
                    if (!gb.AutoSize)
                    {
                        gb.AutoSize = true;
                    }
                }
                else
                {
                    if (gb.AutoSize)
                    {
                        gb.AutoSize = false;
                    }
                }
            }
            else if (c is Form)
            {
                Form frm = c as Form;
                if (!reverse)
                {
                    if (!frm.AutoSize)
                    {
                        frm.AutoSize = true;
                    }
                }
                else
                {
                    if (frm.AutoSize)
                    {
                        frm.AutoSize = false;
                    }
                }
            }
            else if (c is TabControl)
            {
                TabControl tc = c as TabControl;
                // Ignores reverse and always resizes the tab control to the preferred size of its
                // selected page.
                tc.Size = tc.SelectedTab.GetPreferredSize(tc.SelectedTab.Size);
                tc.Refresh();
            }
            else if (c is TableLayoutPanel)
            {
                // TableLayoutPanel and FlowLayoutPanel derive from Panel. They are tested before
                // the Panel branch, so the opt-out in AccessibleDescription is not consulted for
                // them.
                TableLayoutPanel tlp = c as TableLayoutPanel;
                if (!reverse)
                {
                    if (!tlp.AutoSize)
                    {
                        tlp.AutoSize = true;
                    }
                }
                else
                {
                    if (tlp.AutoSize)
                    {
                        tlp.AutoSize = false;
                    }
                }
            }
            else if (c is FlowLayoutPanel)
            {
                FlowLayoutPanel flp = c as FlowLayoutPanel;
                if (!reverse)
                {
                    if (!flp.AutoSize)
                    {
                        flp.AutoSize = true;
                    }
                }
                else
                {
                    if (flp.AutoSize)
                    {
                        flp.AutoSize = false;
                    }
                }
            }
            else if (c is Panel)
            {
                // Also catches TabPage and any other Panel subclass that was not matched earlier.
                Panel gb = c as Panel;
                if (MultiLanEnums.ToAutomaticalAdjustEnum(c.AccessibleDescription).Equals(AutomaticalAdjustEnum.NOT_RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE))
                {
                    return;
                }
                if (!reverse)
                {
                    if (!gb.AutoSize)
                    {
                        gb.AutoSize = true;
                    }
                }
                else
                {
                    if (gb.AutoSize)
                    {
                        gb.AutoSize = false;
                    }
                }
            }
        }

        protected virtual void SetControl(Control c)
        {
            _thisControl = c;
        }

        /// <summary>
        /// Translates the control's text and then turns AutoSize on. It returns without doing
        /// either when AccessibleName maps to NOT_NEED_MULTILAN_SUPPORT.
        /// </summary>
        public virtual void Refresh()
        {
            string m_str = string.Empty;
            if (MultiLanEnums.ToMultiLanSupportEnum(_thisControl.AccessibleName).Equals(MultiLanSupportEnum.NOT_NEED_MULTILAN_SUPPORT))
            {
                return;
            }

            // Panels other than tab pages, and text boxes, keep their text and only get the
            // AutoSize step. The text of a text box is user data, not a caption.
            bool isAll = (_thisControl is Panel && !(_thisControl is TabPage)) || _thisControl is TextBox;
            if (!isAll)
            {
                if (!string.IsNullOrEmpty(_baseText))
                {
                    // Line breaks are turned into literal backslash sequences before the lookup
                    // and turned back before display. The escaped text is stored in _baseText, so
                    // every later call compares the same key.
                    if (_baseText.Contains("\n"))
                    {
                        _baseText = _baseText.Replace("\n", @"\n");
                    }
                    if (_baseText.Contains("\r\n"))
                    {
                        _baseText = _baseText.Replace("\r\n", @"\r\n");
                    }
                    // An entry matches when its LanID equals the current ID and its MainLanguage
                    // equals the base text after CommonHelper.FilterPunctuation.
                    MultiLanguage lan = _lanTextList.Find(ml => ml.LanID == _lanID && ml.MainLanguage == CommonHelper.FilterPunctuation(_baseText));
                    if (lan != null)
                    {
                        if (_baseText.Length > 0)
                        {
                            // Only the filtered part is swapped, so characters that
                            // FilterPunctuation removed stay where they were around the translated
                            // text.
                            m_str = _baseText.Replace(CommonHelper.FilterPunctuation(_baseText), lan.LangText);
                        }
                    }
                    else
                    {
                        // With no matching entry, the original text is shown again, which undoes
                        // an earlier translation into another language.
                        m_str = _baseText;
                    }

                    if (m_str.Contains(@"\r\n"))
                    {
                        m_str = m_str.Replace(@"\r\n", "\r\n");
                    }
                    if (m_str.Contains(@"\n"))
                    {
                        m_str = m_str.Replace(@"\n", "\n");
                    }
                    _thisControl.Text = m_str;
                }
            }
            // Runs even when the text was empty or not translated.
            AutoSizeControl(_thisControl, false);

        }
    }

    /// <summary>
    /// Localizes a ComboBox. Unbound items are translated one by one from saved strings, and a
    /// bound list is rebound to a translated copy of its table.
    /// </summary>
    public class ComBoxCtrlInfo : ControlInfo
    {
        protected string[] itemTextArr;
        /// <summary>
        /// Field initializers run before the base constructor, so this table already exists when
        /// the base constructor calls the overridden SetControl.
        /// </summary>
        protected DataTable dt = new DataTable();

        public ComBoxCtrlInfo(Control c) : base(c) { }

        protected override void SetControl(Control c)
        {
            base.SetControl(c);
            // The wrapped control must be a ComboBox, or this cast throws InvalidCastException
            // during construction.
            ComboBox cb = (ComboBox)_thisControl;
            // Unbound items are captured as strings. Refresh indexes this array by item position,
            // and items added afterwards are left as they are.
            if (cb.DataSource == null && cb.Items.Count > 0)
            {
                itemTextArr = new string[cb.Items.Count];
                for (int i = 0; i < cb.Items.Count; i++)
                {
                    itemTextArr[i] = cb.Items[i].ToString();
                }
            }
            else
            {
                if (cb.DataSource != null)
                {
                    Type t = cb.DataSource.GetType();
                    // The type is compared by full name, so a subclass of DataTable or DataSet
                    // takes the list conversion path below.
                    if (t.FullName.Equals("System.Data.DataTable"))
                    {
                        dt = cb.DataSource as DataTable;
                    }
                    else if (t.FullName.Equals("System.Data.DataSet"))
                    {
                        DataSet ds = cb.DataSource as DataSet;
                        if (ds.Tables.Count > 0)
                        {
                            dt = ds.Tables[0];
                        }
                    }
                    else
                    {
                        // For any other data source, the current items are copied into a list and
                        // converted with ConvertUtility.ToDataTable.
                        ArrayList list = new ArrayList();
                        if (cb.Items.Count > 0)
                        {
                            for (int i = 0; i < cb.Items.Count; i++)
                            {
                                list.Add(cb.Items[i]);
                            }
                        }
                        dt = ConvertUtility.ToDataTable(list);
                    }
                }
            }
        }
        /// <summary>
        /// Does not call the base Refresh, so the AutoSize step is skipped for combo boxes.
        /// </summary>
        public override void Refresh()
        {
            MultiLanguage ml = new MultiLanguage();
            ComboBox cb = (ComboBox)_thisControl;
            if (MultiLanEnums.ToMultiLanSupportEnum(cb.AccessibleName).Equals(MultiLanSupportEnum.NOT_NEED_MULTILAN_SUPPORT))
            {
                return;
            }
            if (cb.DataSource == null && cb.Items.Count > 0)
            {
                // The index stops at the shorter of the live items and the saved texts, so items
                // added after construction keep their current text.
                for (int i = 0; itemTextArr != null && i < cb.Items.Count && i < itemTextArr.Length; i++)
                {
                    ml = _lanTextList.Find(bv => bv.LanID == _lanID && bv.MainLanguage == CommonHelper.FilterPunctuation(itemTextArr[i]));
                    if (ml != null)
                    {
                        cb.Items[i] = itemTextArr[i].Replace(CommonHelper.FilterPunctuation(itemTextArr[i]), ml.LangText);
                    }
                    else
                    {
                        cb.Items[i] = itemTextArr[i];
                    }
                }
            }
            else
            {
                if (cb.DataSource != null)
                {
                    string displayMemer;
                    // The key joins the form name, the combo name and the current tick count. It
                    // requires the combo to be on a form, because FindForm is dereferenced.
                    string temp = cb.FindForm().Name + "_" + cb.Name + "(" + DateTime.Now.Ticks + ")";
                    object o = cb.SelectedValue;
                    displayMemer = cb.DisplayMember;
                    string valueMemeber = cb.ValueMember;
                    DataTable dataSource = new DataTable();
                    object obj = AppDomain.CurrentDomain.GetData(temp);
                    if (obj == null)
                    {
                        // The copy is translated and bound, while dt keeps the original text. Each
                        // later Refresh therefore translates from the originals.
                        dataSource = dt.Copy();
                        AppDomain.CurrentDomain.SetData(temp, dt);
                    }
                    else
                    {
                        dataSource = (DataTable)obj;
                    }

                    if (dataSource.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dataSource.Rows)
                        {
                            // DisplayMember must name a column of the table. Rows with no matching
                            // entry keep their current text.
                            ml = _lanTextList.Find(bv => bv.LanID == _lanID && bv.MainLanguage == CommonHelper.FilterPunctuation(dr[displayMemer].ToString()));
                            if (ml != null)
                            {
                                dr[displayMemer] = dr[displayMemer].ToString().Replace(CommonHelper.FilterPunctuation(dr[displayMemer].ToString()), ml.LangText);
                            }
                        }
                    }
                    // The display member, value member and selected value are saved before the
                    // DataSource is replaced and reassigned afterwards. This keeps the same
                    // columns and the prior selection.
                    cb.DataSource = dataSource;
                    cb.DisplayMember = displayMemer;
                    cb.ValueMember = valueMemeber;
                    cb.SelectedValue = o;
                }
            }
        }
    }

}
