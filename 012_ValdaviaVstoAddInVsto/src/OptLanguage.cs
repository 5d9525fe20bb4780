/*
 * A user control where the user picks the source language, target language and industry for a
 * DocumentConfig. LoadOption binds the three combo boxes to SysConfig lists and selects the stored
 * values. SaveOption checks the choices through CheckSelected and writes them back. CanClose
 * decides whether the surrounding dialog may close, and the button swaps the two language choices.
 * The combo boxes are the only state these methods share. Until LoadOption binds them,
 * SelectedValue stays null and CheckSelected rejects every save or close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;


namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 语种设置控件
    /// </summary>
    public partial class OptLanguage : UserControl
    {
        private static System.Drawing.Color defaultColor = System.Drawing.Color.FromArgb(160, 196, 235);

        public OptLanguage()
        {
            InitializeComponent();



            // These unbound placeholder items and default texts only show until LoadOption assigns
            // a DataSource, which replaces them.
            cmbSourceLanguageId.Items.AddRange(new object[] { MultiLanSwitchMana.GetALanguageText("英文"), MultiLanSwitchMana.GetALanguageText("简体中文") });
            cmbSourceLanguageId.Text = MultiLanSwitchMana.GetALanguageText("英文");

            this.cmbTargetLanguageId.Items.AddRange(new object[] { MultiLanSwitchMana.GetALanguageText("英文"), MultiLanSwitchMana.GetALanguageText("简体中文") });
            this.cmbTargetLanguageId.Text = MultiLanSwitchMana.GetALanguageText("简体中文");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="aDocConfig"></param>
        public void LoadOption(DocumentConfig aDocConfig)
        {
                // Clearing DataSource first makes the combo rebuild its items even when the same
                // list object is assigned again.
                this.cmbSourceLanguageId.DataSource = null;
                this.cmbSourceLanguageId.DataSource = SysConfig.Instance.LanSrcIDList;
                this.cmbSourceLanguageId.DisplayMember = "Key";
                this.cmbSourceLanguageId.ValueMember = "Value";


                this.cmbTargetLanguageId.DataSource = null;
                this.cmbTargetLanguageId.DataSource = SysConfig.Instance.LanTarIDList;
                this.cmbTargetLanguageId.DisplayMember = "Key";
                this.cmbTargetLanguageId.ValueMember = "Value";


                this.cbxIndustry.DataSource = SysConfig.Instance.HangYeList;
                this.cbxIndustry.DisplayMember = "Key";
                this.cbxIndustry.ValueMember = "Value";

            // -1 marks a document with no stored language, so the box is left with nothing
            // selected.
            if (aDocConfig.SrcLanID == -1)
            {
                this.cmbSourceLanguageId.SelectedIndex = -1;
            }
            else
            {
                this.cmbSourceLanguageId.SelectedValue = aDocConfig.SrcLanID.ToString();
            }

            if (aDocConfig.TarLanID == -1)
            {
                this.cmbTargetLanguageId.SelectedIndex = -1;
            }
            else
            {
                this.cmbTargetLanguageId.SelectedValue = aDocConfig.TarLanID.ToString();
            }

            // An empty HangYeID keeps whatever item the binding selected. A stored ID that matches
            // no Value leaves SelectedValue null, so the selection is cleared and the user must
            // pick again.
            if (!string.IsNullOrEmpty(aDocConfig.HangYeID))
            {
               
                this.cbxIndustry.SelectedValue = aDocConfig.HangYeID;
                if (this.cbxIndustry.SelectedValue == null)
                {
                    this.cbxIndustry.SelectedIndex = -1;
                }
            }
            // Only the "TYZJ" system version gets a fixed label that bypasses language switching.
            if (SysConfig.Instance.SystemVer.Equals("TYZJ"))
            {
                this.label9.Text = "体育项目：";
            }
            else
            {
                this.label9.Text = MultiLanSwitchMana.GetALanguageText("行  业：");
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="aDocConfig"></param>
        /// <returns></returns>
        public bool SaveOption(DocumentConfig aDocConfig)
        {
            // Both failure paths return false without changing aDocConfig.
            if (!CheckSelected())
            {
                return false;
            }
            if (this.cmbSourceLanguageId.SelectedValue.ToString().Equals(this.cmbTargetLanguageId.SelectedValue.ToString()))
            {
                Msg.ShowMsgBoxBySys("系统提示", "语种方向设置错误！", MsgType.Error, true, this);
                return false;
            }

            bool isSaveSucc = false;
            int iSrcID;
            int iTarID;
            try
            {
                iSrcID = int.Parse(this.cmbSourceLanguageId.SelectedValue.ToString());
                iTarID = int.Parse(this.cmbTargetLanguageId.SelectedValue.ToString());
                // Changing either language gives the document a new OwnDocID, so swapping 1→2 to
                // 2→1 also counts as a change. Changing only the industry keeps the existing ID.
                if (iSrcID != aDocConfig.SrcLanID || iTarID != aDocConfig.TarLanID)
                {
                    aDocConfig.OwnDocID = Guid.NewGuid().ToString();
                }
                aDocConfig.SrcLanID = iSrcID;
                aDocConfig.TarLanID = iTarID;
                aDocConfig.HangYeID = this.cbxIndustry.SelectedValue.ToString();
                aDocConfig.HangYeName = this.cbxIndustry.Text;
                isSaveSucc = true;
            }
            catch 
            {
                Msg.ShowMsgBoxBySys("系统提示", "语种设置出现异常错误！", MsgType.Error, true, this);
                isSaveSucc = false;
            }

            return isSaveSucc;
        }

        /// <summary>
        /// 检查选择
        /// </summary>
        /// <returns></returns>
        private bool CheckSelected()
        {
            // Checks run in the order source, target, industry. Only the first empty box gets the
            // message, focus and an opened drop-down.
            if (this.cmbSourceLanguageId.SelectedValue == null)
            {
                Msg.ShowMsgBoxBySys("系统提示", "请选择'源语言'！", MsgType.Error, true, this);
                this.cmbSourceLanguageId.Focus();
                this.cmbSourceLanguageId.DroppedDown = true;
                return false;
            }
            if (this.cmbTargetLanguageId.SelectedValue == null)
            {
                Msg.ShowMsgBoxBySys("系统提示", "请选择'译语言'！", MsgType.Error, true, this);
                this.cmbTargetLanguageId.Focus();
                this.cmbTargetLanguageId.DroppedDown = true;
                return false;
            }
            if (this.cbxIndustry.SelectedValue == null)
            {
                Msg.ShowMsgBoxBySys("系统提示", "请选择'行业'！", MsgType.Error, true, this);
                this.cbxIndustry.Focus();
                this.cbxIndustry.DroppedDown = true;
                return false;
            }
            return true;
            
        }

        //是否可以关闭
        public bool CanClose(DocumentConfig aDocConfig)
        {
            // The first test reads the saved config, not the combo boxes. A document already saved
            // with both IDs above zero and a known industry may close at once.
            if(aDocConfig.SrcLanID>0 && aDocConfig.TarLanID>0  && IsRightHangYe(aDocConfig))
            {
                return true;
            }
            else
            {
                if (!CheckSelected())
                {
                    return false;
                }
                else
                {
                    // Choosing values alone does not update aDocConfig, so an unsaved config still
                    // fails here and the user is told to save.
                    if (!(aDocConfig.SrcLanID > 0 && aDocConfig.TarLanID > 0 && IsRightHangYe(aDocConfig)))
                    {
                        Msg.ShowMsgBoxBySys("系统提示", "请保存设置！", MsgType.Error, true, this);
                        return false;
                    }
                    return true;
                }
               
            }
      
            
        }
        private bool IsRightHangYe(DocumentConfig aDocConfig)
        {
            // An industry ID of "-1" and IDs missing from HangYeDict both count as invalid.
            if(aDocConfig.HangYeID!="-1" && SysConfig.Instance.HangYeDict.ContainsKey(aDocConfig.HangYeID))
            {
                return true;
            }
            return false;
        }

       private void button1_Click(object sender, EventArgs e)
       {
           // The source value is kept before it is overwritten, so source English and target
           // Chinese become source Chinese and target English. An empty side clears the opposite
           // box instead of copying null.
           object targetTemp = this.cmbSourceLanguageId.SelectedValue; //交换两个值
           if (this.cmbTargetLanguageId.SelectedValue != null)
           {
               this.cmbSourceLanguageId.SelectedValue = this.cmbTargetLanguageId.SelectedValue;
           }
           else
           {
               this.cmbSourceLanguageId.SelectedIndex = -1;
           }
           if (targetTemp != null)
           {
               this.cmbTargetLanguageId.SelectedValue = targetTemp;
           }
           else
           {
               this.cmbTargetLanguageId.SelectedIndex = -1;
           }
       }  
    }
}
