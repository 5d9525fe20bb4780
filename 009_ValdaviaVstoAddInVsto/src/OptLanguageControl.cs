/*
 * Lets the user pick the source language, target language and industry for a DocumentConfig, and
 * writes those choices back to it. The constructor fills the language boxes with localized
 * placeholder strings. LoadOption binds all three boxes to SysConfig lists and selects the
 * config's current values. SaveOption validates and copies the selections back, and CanClose
 * decides whether the page may be left. SaveOption and CanClose read SelectedValue, which only
 * carries IDs after LoadOption has bound the lists, so LoadOption must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 选项卡窗体中的语种设置界面
    /// </summary>
    public partial class OptLanguageControl : UserControl
    {

        private static Color defaultColor = Color.FromArgb(160, 196, 235);

        public OptLanguageControl()
        {
            InitializeComponent();

            titlePanel1.Title = MultiLanSwitchMana.GetALanguageText("设置语种与行业(必填)");

            label9.Text = MultiLanSwitchMana.GetALanguageText("行  业：");
            label2.Text = MultiLanSwitchMana.GetALanguageText("源语言：");
            label11.Text = MultiLanSwitchMana.GetALanguageText("译语言：");
            // These strings show until LoadOption binds a data source. Until then SelectedValue
            // has no ID behind it.
            cmbSourceLanguageId.Items.AddRange(new object[]{ MultiLanSwitchMana.GetALanguageText("英文"),
                MultiLanSwitchMana.GetALanguageText("简体中文")});
            cmbSourceLanguageId.Text = MultiLanSwitchMana.GetALanguageText("英文");
            cmbTargetLanguageId.Items.AddRange(new object[]{ MultiLanSwitchMana.GetALanguageText("英文") ,
                MultiLanSwitchMana.GetALanguageText("简体中文")});
            cmbTargetLanguageId.Text = MultiLanSwitchMana.GetALanguageText("简体中文");
        }

        /// <summary>
        /// 加载选项
        /// </summary>
        /// <param name="aDocConfig"></param>
        public void LoadOption(DocumentConfig aDocConfig)
        {
            // Clearing the data source first makes the combo re-read the list even when the same
            // list object is assigned again.
            cmbSourceLanguageId.DataSource = null;
            cmbSourceLanguageId.DataSource = SysConfig.Instance.LanSrcIDList;
            // Items show their Key and yield their Value. Selection at 237 and 246 passes the ID
            // as text, so an item matches only if its Value equals that text, e.g. SrcLanID 3 ->
            // "3".
            cmbSourceLanguageId.DisplayMember = "Key";
            cmbSourceLanguageId.ValueMember = "Value";

            cmbTargetLanguageId.DataSource = null;
            cmbTargetLanguageId.DataSource = SysConfig.Instance.LanTarIDList;
            cmbTargetLanguageId.DisplayMember = "Key";
            cmbTargetLanguageId.ValueMember = "Value";

            cbxIndustry.DataSource = SysConfig.Instance.HangYeList;
            cbxIndustry.DisplayMember = "Key";
            cbxIndustry.ValueMember = "Value";

            // -1 marks an unset language. Clearing the selection leaves SelectedValue null, so
            // CheckSelected will make the user choose.
            if (aDocConfig.SrcLanID == -1)
            {
                cmbSourceLanguageId.SelectedIndex = -1;
            }
            else
            {
                cmbSourceLanguageId.SelectedValue = aDocConfig.SrcLanID.ToString();
            }

            if (aDocConfig.TarLanID == -1)
            {
                cmbTargetLanguageId.SelectedIndex = -1;
            }
            else
            {
                cmbTargetLanguageId.SelectedValue = aDocConfig.TarLanID.ToString();
            }

            // With an empty HangYeID the industry selection stays as the binding left it.
            if (!string.IsNullOrEmpty(aDocConfig.HangYeID))
            {
                cbxIndustry.SelectedValue = aDocConfig.HangYeID;

                // An ID that is not in the list leaves SelectedValue null. The selection is then
                // cleared outright so the user has to pick again.
                if (cbxIndustry.SelectedValue == null)
                {
                    cbxIndustry.SelectedIndex = -1;
                }
            }

            // The label is reset in both branches because LoadOption can run more than once on the
            // same control. The TYZJ caption is fixed and not localized.
            if(SysConfig.Instance.SystemVer.Equals("TYZJ"))
            {
                label9.Text = "体育项目：";
            }
            else
            {
                label9.Text = MultiLanSwitchMana.GetALanguageText("行  业：");
            }
           
        }
        /// <summary>
        /// 保存选项
        /// </summary>
        public bool SaveOption(DocumentConfig aDocConfig)
        {

            if (!CheckSelected())
            {
                return false;
            }

            // The check compares the string forms of the two IDs, so the same language on both
            // sides is refused before anything is written.
            if (cmbSourceLanguageId.SelectedValue.ToString().Equals(cmbTargetLanguageId.SelectedValue.ToString()))
            {
                Msg.ShowMsgBoxBySys("系统提示", "语种方向设置错误！", MsgType.Error, true, this);
                return false;
            }

            try
            {
                // int.Parse throws on a non-numeric value and jumps to the catch. This happens
                // before any assignment, so the config stays unchanged on that path.
                int newSrcLanID = int.Parse(cmbSourceLanguageId.SelectedValue.ToString());
                int newTarLanID = int.Parse(cmbTargetLanguageId.SelectedValue.ToString());
                //请注意，以下代码一定要在赋值前调用。每次只要源语言和译语言有修改需要重新赋值OwnDocID
                if (newSrcLanID != aDocConfig.SrcLanID || newTarLanID != aDocConfig.TarLanID)
                {
                    // The old IDs are still in the config here. For example, source 1 -> 2 gets a
                    // new GUID, but saving with the same languages and a different industry keeps
                    // OwnDocID.
                    aDocConfig.OwnDocID = System.Guid.NewGuid().ToString();
                }
                aDocConfig.SrcLanID = newSrcLanID;
                aDocConfig.TarLanID = newTarLanID;
                aDocConfig.HangYeID = cbxIndustry.SelectedValue.ToString();
                // The name is taken from the displayed text, not from the bound value.
                aDocConfig.HangYeName = cbxIndustry.Text;
                return true;
            }
            catch
            {
                Msg.ShowMsgBoxBySys("系统提示", "语种设置出现异常错误！", MsgType.Error, true, this);
                return false;
            }
        }

        /// <summary>
        /// Checks source, then target, then industry, and stops at the first empty box. It shows an
        /// error, focuses that box and opens its drop-down.
        /// </summary>
        private bool CheckSelected()
        {
            if (cmbSourceLanguageId.SelectedValue == null)
            {
                Msg.ShowMsgBoxBySys("系统提示", "请选择'源语言'！", MsgType.Error, true, this);
                cmbSourceLanguageId.Focus();
                cmbSourceLanguageId.DroppedDown = true;
                return false;
            }
            if (cmbTargetLanguageId.SelectedValue == null)
            {
                Msg.ShowMsgBoxBySys("系统提示", "请选择'译语言'！", MsgType.Error, true, this);
                cmbTargetLanguageId.Focus();
                cmbTargetLanguageId.DroppedDown = true;
                return false;
            }
            if (cbxIndustry.SelectedValue == null)
            {
                Msg.ShowMsgBoxBySys("系统提示", "请选择'行业'！", MsgType.Error, true, this);
                cbxIndustry.Focus();
                cbxIndustry.DroppedDown = true;
                return false;
            }
            return true;
        }

        public bool CanClose(DocumentConfig aDocConfig)
        {
            // A config that already holds positive language IDs and a known industry may close
            // straight away.
            if (aDocConfig.SrcLanID > 0 && aDocConfig.TarLanID > 0 && IsRightHangYe(aDocConfig))
            {
                return true;
            }
            else
            {
                // Otherwise the current selections are validated first, so the user is pointed at
                // an empty box before being asked to save.
                if (!CheckSelected())
                {
                    return false;
                }
                if (aDocConfig.SrcLanID <= 0 || aDocConfig.TarLanID <= 0 || !IsRightHangYe(aDocConfig))
                {
                    Msg.ShowMsgBoxBySys("系统提示", "请保存设置！", MsgType.Error, true, this);
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        private bool IsRightHangYe(DocumentConfig aDocConfig)
        {
            // "-1" is rejected explicitly. Any other ID counts only if it is a key of
            // SysConfig.HangYeDict.
            if (aDocConfig.HangYeID != "-1" && SysConfig.Instance.HangYeDict.ContainsKey(aDocConfig.HangYeID))
            {
                return true;
            }

            return false;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The source value is captured before it is overwritten. A null on either side clears
            // the other box instead of copying, e.g. English/Chinese becomes Chinese/English, and
            // English/none becomes none/English.
            var srcValue = cmbSourceLanguageId.SelectedValue;
            if (cmbTargetLanguageId.SelectedValue != null)
            {
                cmbSourceLanguageId.SelectedValue = cmbTargetLanguageId.SelectedValue;
            }
            else
            {
                cmbSourceLanguageId.SelectedIndex = -1;
            }

            if (srcValue != null)
            {
                cmbTargetLanguageId.SelectedValue = srcValue;
            }
            else
            {
                cmbTargetLanguageId.SelectedIndex = -1;
            }
        }
    }
}
