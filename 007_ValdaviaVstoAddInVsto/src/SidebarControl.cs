/*
 * Adds document-specific behaviour to the base sidebar. Searches use the add-in's current
 * DocumentConfig. HtmlMark bits in SysConfig choose which mark types load, and IsAutoSearch is
 * read live. Saving a marked source/target pair opens a term or corpus form. A combo box holds
 * several candidate texts, and picking one of them runs a search.
 */
using System;
using System.Windows.Forms;
using Valdavia.VstoAddIn.Vsto;

namespace Valdavia.VstoAddIn.Vsto
{
    public class SidebarControl : Valdavia.VstoAddIn.AddInBase.SidebarControlBase
    {
        /// <summary>
        /// Filled by the array overload of SetSearchText; changing its selection starts a new
        /// search.
        /// </summary>
        private SidebarComboBox myComboBox;

        private void myComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetSearchText(myComboBox.Items[myComboBox.SelectedIndex].ToString());
        }

        public override void SetSearchText(string sText)
        {
            // This is reassigned before every search, so the base class always uses the current
            // document's configuration.
            this.CurrentConfig = Globals.ThisAddIn.DocumentConfig;
            base.SetSearchText(sText);
        }

        #region 重写基类方法

        /// <summary>
        /// NetResConfig hides rather than closes, so after first use Visible is false and Show
        /// reopens the same instance, which then reloads its controls.
        /// </summary>
        protected override void OptionConfigClick()
        {
            var _NetResConfig = NetResConfig.Instance;
            if (!_NetResConfig.Visible)
            {
                _NetResConfig.Show(this);
            }
            else
            {
                _NetResConfig.BringToFront();
            }
        }

        /// <summary>
        /// Bits are tested in the order 1, 2, 4, which fixes the list order; HtmlMark 6 gives
        /// TranslateHtmlMark then SentenceHtmlMark, and 0 gives an empty list.
        /// </summary>
        public override System.Collections.Generic.List<Type> GetExtendHtmlMarkBaseTypeList()
        {
            var rl = new System.Collections.Generic.List<Type>();
            var ht = SysConfig.Instance.HtmlMark;
            if ((ht & 1) > 0)
            {
                rl.Add(typeof(TermHtmlMark));
            }
            if ((ht & 2) > 0)
            {
                rl.Add(typeof(TranslateHtmlMark));
            }
            if ((ht & 4) > 0)
            {
                rl.Add(typeof(SentenceHtmlMark));
            }
            return rl;
        }

        /// <summary>
        /// Any other save type falls through both branches and does nothing.
        /// </summary>
        protected override void MarkingSave(AddInBase.HtmlBrsowerWriter.MarkSaveType markSaveType, string src, string tar)
        {
            var DCfg = Globals.ThisAddIn.DocumentConfig;
            if (markSaveType == AddInBase.HtmlBrsowerWriter.MarkSaveType.SaveAsTerm)
            {
                var ft = FormAddTerm.Instance;
                if (!ft.Visible)
                {
                    ft.Show(this);
                }
                else
                {
                    ft.BringToFront();
                }
                // Only the term form receives the document's language settings; it is shown first
                // and then filled.
                ft.SetLanText(DCfg);
                ft.SetSrcTarText(src, tar);
            }
            else if (markSaveType == AddInBase.HtmlBrsowerWriter.MarkSaveType.SaveAsCorpora)
            {
                var fc = FormAddCorpora.Instance;
                if (!fc.Visible)
                {
                    fc.Show(this);
                }
                else
                {
                    fc.BringToFront();
                }
                fc.SetSrcTarText(src, tar);
            }
        }

        protected override bool IsAutoSearch
        {
            get
            {
                // Read on each access, so a value saved in NetResConfig applies at the next check.
                return SysConfig.Instance.IsAutoSearch;
            }
        }

        #endregion

        //~~~~~~~以下为附加功能~~~~~~~~~~

        public SidebarControl()
        {
            myComboBox = new SidebarComboBox();
            myComboBox.Anchor =AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            myComboBox.BackColor = System.Drawing.Color.White;
            myComboBox.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            myComboBox.Location = new System.Drawing.Point(50, 5);
            myComboBox.Size = new System.Drawing.Size(362, 12);
            myComboBox.SelectedIndexChanged += new System.EventHandler(myComboBox_SelectedIndexChanged);
            panel2.Controls.Add(myComboBox);
        }

        /// <summary>
        /// The array needs at least one element, since the first one is searched directly through
        /// the string overload, which refreshes CurrentConfig.
        /// </summary>
        public void SetSearchText(string[] aSentArr)
        {
            myComboBox.Items.Clear();
            myComboBox.Items.AddRange(aSentArr);
            this.SetSearchText(aSentArr[0]);
        }


    }
}
