/*
 * Lets the user pick which kinds of sidebar results are shown and which online source serves
 * dictionary meanings, machine translation and example sentences, keeping the choices in
 * SysConfig.Instance as integer codes plus a bit mask. One form object is reused: closing it only
 * hides it, and each time it becomes visible LoadStatus copies the current settings into the
 * controls. The OK button writes the controls back through Save before hiding, while the reset
 * link writes defaults straight into SysConfig and then reloads the controls.
 */
using System;
using System.Windows.Forms;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class NetResConfig : ContentForm
    {
        /// <summary>
        /// Created on first read of Instance and kept for the life of the process, because closing
        /// the form never disposes it.
        /// </summary>
        private static NetResConfig _Instance = null;

        public static NetResConfig Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new NetResConfig();
                }
                return _Instance;
            }
        }
        public NetResConfig()
        {
            this.InitializeComponent();
            // The closing handler cancels the close and hides the form, so the single instance
            // stays usable.
            this.FormClosing += new FormClosingEventHandler(InstanceContentForm_FormClosing);
            this.VisibleChanged += NetResConfig_VisibleChanged;
        }

        /// <summary>
        /// Reloads from SysConfig each time the form is shown, so edits left unsaved when the form
        /// was last hidden are thrown away.
        /// </summary>
        private void NetResConfig_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                LoadStatus();
            }
        }

        private void InstanceContentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Save();
            // Close is cancelled by the FormClosing handler, so this only hides the form after
            // saving.
            this.Close();
        }

        void LoadStatus()
        {
            // HtmlMark is a bit mask: 1 for term, 2 for meaning, 4 for sentences. For example, 5
            // checks the term and sentence boxes and leaves the meaning box unchecked.
            int mark = SysConfig.Instance.HtmlMark;
            cbterm.Checked = (mark & 1) > 0;
            cbTranslate.Checked = (mark & 2) > 0;
            cbsent.Checked = (mark & 4) > 0;

            // A code matching no branch leaves the radio buttons as they were, so the last shown
            // choice stays checked.
            int networkMeaning = SysConfig.Instance.NetworkMeaning;
            if (networkMeaning == 2)
            {
                rbtnAicibaDict.Checked = true;
            }
            else if (networkMeaning == 3)
            {
                rbtnBJGCibaDict.Checked = true;
            }
            else if (networkMeaning == 1)
            {
                rbyoudao.Checked = true;
            }
            else if (networkMeaning == 4)
            {
                rbtnQYCibaDict.Checked = true;
            }
            else if (networkMeaning == 0)
            {
                rbCibaNone.Checked = true;
            }

            int machineTranslation = SysConfig.Instance.MachineTranslation;
            if (machineTranslation == 1)
            {
                rbtnGoogle.Checked = true;
            }
            else if (machineTranslation == 2)
            {
                rbtnBiYing.Checked = true;
            }
            else if (machineTranslation == 3)
            {
                rbtnYoudao.Checked = true;
            }
            else if (machineTranslation == -1)
            {
                rbtranslateNone.Checked = true;
            }


            int referenceExample = SysConfig.Instance.ReferenceExample;
            if (referenceExample == 3)
            {
                rbtnJukuExample.Checked = true;
            }
            else if (referenceExample == 2)
            {
                rbtnAicibaExample.Checked = true;
            }
            else if (referenceExample == 1)
            {
                rbyoudaosent.Checked = true;
            }
            else if (referenceExample == 4)
            {
                rbQYCibasent.Checked = true;
            }
            else if (referenceExample == 0)
            {
                rbSentNone.Checked = true;
            }

            cbAutoSearch.Checked = SysConfig.Instance.IsAutoSearch;
        }
        /// <summary>
        /// Rebuilds HtmlMark from the three check boxes and maps each radio group back to its code.
        /// If no button in a group is checked, that setting is left unchanged.
        /// </summary>
        void Save()
        {
            int termChecked = cbterm.Checked ? 1 : 0;
            int transChecked = cbTranslate.Checked ? 2 : 0;
            int sentChecked = cbsent.Checked ? 4 : 0;

            var markTrans = termChecked | transChecked | sentChecked;
            SysConfig.Instance.HtmlMark = markTrans;

            if (rbtnAicibaDict.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 2;
            }
            else if (rbtnBJGCibaDict.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 3;
            }
            else if (rbyoudao.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 1;
            }
            else if (rbtnQYCibaDict.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 4;
            }
            else if (rbCibaNone.Checked)
            {
                SysConfig.Instance.NetworkMeaning = 0;
            }


            if (rbtnGoogle.Checked)
            {
                SysConfig.Instance.MachineTranslation = 1;
            }
            else if (rbtnBiYing.Checked)
            {
                SysConfig.Instance.MachineTranslation = 2;
            }
            else if (rbtnYoudao.Checked)
            {
                SysConfig.Instance.MachineTranslation = 3;
            }
            else if (rbtranslateNone.Checked)
            {
                SysConfig.Instance.MachineTranslation = -1;
            }


            if (rbtnJukuExample.Checked)
            {
                SysConfig.Instance.ReferenceExample = 3;
            }
            else if (rbtnAicibaExample.Checked)
            {
                SysConfig.Instance.ReferenceExample = 2;
            }
            else if (rbyoudaosent.Checked)
            {
                SysConfig.Instance.ReferenceExample = 1;
            }
            else if (rbQYCibasent.Checked)
            {
                SysConfig.Instance.ReferenceExample = 4;
            }
            else if (rbSentNone.Checked)
            {
                SysConfig.Instance.ReferenceExample = 0;
            }

            SysConfig.Instance.IsAutoSearch = cbAutoSearch.Checked;

        }

        private void lbreset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var dr = Msg.ShowMsgBoxBySys("系统提示", "是否确定恢复到默认值?", MsgType.YesNo, true, this);
            // Only an OK result resets anything. The defaults are 7, meaning all three result
            // kinds, and code 1 in all three source groups. IsAutoSearch is not reset.
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                SysConfig.Instance.HtmlMark = 1 | 2 | 4;
                SysConfig.Instance.MachineTranslation = 1;
                SysConfig.Instance.NetworkMeaning = 1;
                SysConfig.Instance.ReferenceExample = 1;
                // The defaults are already stored, so reloading shows them without needing the OK
                // button.
                LoadStatus();
            }
        }
    }
}
