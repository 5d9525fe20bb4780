/*
 * A dialog for adding one terminology pair (source text, target text, industry) through
 * TranslateManager.AddTerm. Callers reach it through the Instance property. Each time the form
 * becomes visible it reads the add-in's DocumentConfig, clears the inputs, fills the language
 * label and reloads the industry list. Save validates the fields, calls AddTerm and shows the
 * outcome in lblInfo. Editing either text box clears that message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;
namespace Valdavia.VstoAddIn.Vsto
{
	public class FormAddTerm : ContentForm
	{
		/// <summary>
		/// Holds the one shared form; it is rebuilt whenever the previous one has been disposed.
		/// </summary>
		private static FormAddTerm _Instance;
		public static FormAddTerm Instance
		{
			get
			{
				// Closing the form disposes it, so a disposed instance is replaced rather than
				// returned.
				if (_Instance == null || _Instance.IsDisposed)
				{
					_Instance = new FormAddTerm();
				}
				return FormAddTerm._Instance;
			}
		}
		private IContainer components;
		private Label lbLanText;
		private ComboBox cboSpeciality;
		private Label label4;
		private Label label3;
		private Label label2;
		private TextBox moTar;
		private TextBox moSrc;
		private Label lb1;
		private AnimateButton btnOk;
		private Label lblInfo;
		private AnimateButton btnClose;
		[DllImport("user32.dll")]
		private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);
		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);
		public FormAddTerm()
		{
			this.InitializeComponent();
			this.label4.Text = MultiLanSwitchMana.GetALanguageText("译文：");
			this.label3.Text = MultiLanSwitchMana.GetALanguageText("原文：");
			this.label2.Text = MultiLanSwitchMana.GetALanguageText("行业：");
			this.lb1.Text = MultiLanSwitchMana.GetALanguageText("语种：");
			this.btnOk.Text = MultiLanSwitchMana.GetALanguageText("保存");
			this.Text = MultiLanSwitchMana.GetALanguageText("添加术语");
			// Handled on every show, so the form is reset each time it appears rather than only
			// once at construction.
			base.VisibleChanged += new System.EventHandler(this.FormAddTerm_VisibleChanged);
		}
		private void FormAddTerm_VisibleChanged(object sender, System.EventArgs e)
		{
			// When the add-in has no DocumentConfig, the handler returns early and the previous
			// texts stay in place.
			if (base.Visible)
			{
				DocumentConfig currentDocCofing = Globals.ThisAddIn.DocumentConfig;
				if (currentDocCofing == null)
				{
					return;
				}
				// Clear runs on show, so callers must call SetSrcText or SetSrcTarText after the
				// form is visible or the text is wiped.
				this.Clear();
				this.SetLanText(currentDocCofing);
				this.LoadSpeciality(currentDocCofing);
				this.moSrc.Focus();
			}
		}
		public  void SetLanText(DocumentConfig aDocConfig)
		{
			// The language IDs are turned into names by SysConfig, then each name is localized and
			// joined as "source -> target".
			string scrTextName = SysConfig.Instance.GetLanTextFromID(aDocConfig.SrcLanID.ToString());
			string tarTextName = SysConfig.Instance.GetLanTextFromID(aDocConfig.TarLanID.ToString());
			this.lbLanText.Text = MultiLanSwitchMana.GetALanguageText(scrTextName) + " -> " + MultiLanSwitchMana.GetALanguageText(tarTextName);
		}
		public void SetLanText(string sLan, string tLan)
		{
			this.lbLanText.Text = MultiLanSwitchMana.GetALanguageText(sLan) + " -> " + MultiLanSwitchMana.GetALanguageText(tLan);
		}
		private void LoadSpeciality(DocumentConfig aDocConfig)
		{
			// Setting the DataSource to null first forces the combo box to rebind to the current
			// HangYeList.
			this.cboSpeciality.DataSource = null;
			this.cboSpeciality.DataSource = SysConfig.Instance.HangYeList;
			this.cboSpeciality.DisplayMember = "Key";
			this.cboSpeciality.ValueMember = "Value";
			// An empty HangYeID leaves the binding's default selection; an ID not found in the
			// list leaves SelectedValue null, so the first item is chosen instead.
			if (!string.IsNullOrEmpty(aDocConfig.HangYeID))
			{
				this.cboSpeciality.SelectedValue = aDocConfig.HangYeID;
				if (this.cboSpeciality.SelectedValue == null)
				{
					this.cboSpeciality.SelectedIndex = 0;
				}
			}
		}
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// All four inputs are required, and a combo box that shows text but has no bound value
			// also fails this check.
			if (this.cboSpeciality.Text.Trim() == "" || this.cboSpeciality.SelectedValue == null || this.moSrc.Text.Trim() == "" || this.moTar.Text.Trim() == "")
			{
				Msg.ShowMsgBoxTooltip("系统提示", "请填写完整！", MsgType.Error, ButtonVisible.Only_OK, this);
				return;
			}
			// The trimmed texts and the selected industry value are passed on; the returned bool
			// picks a grey success message or a red failure message.
			if (TranslateManager.Instance.AddTerm(this.moSrc.Text.Trim(), this.moTar.Text.Trim(), this.cboSpeciality.SelectedValue.ToString().Trim()))
			{
				this.lblInfo.Text = MultiLanSwitchMana.GetALanguageText("术语添加成功！");
				this.lblInfo.ForeColor = Color.FromArgb(102, 102, 102);
				return;
			}
			this.lblInfo.Text = MultiLanSwitchMana.GetALanguageText("术语添加失败！");
			this.lblInfo.ForeColor = Color.Red;
		}
		public void SetSrcText(string sText)
		{
			// Empties the target box so a term left over from an earlier entry is not saved
			// against the new source.
			this.moSrc.Text = sText;
			this.moTar.Text = "";
		}
		public void SetSrcTarText(string sText, string tText)
		{
			this.moSrc.Text = sText;
			this.moTar.Text = tText;
		}
		public void Clear()
		{
			this.moSrc.Text = "";
			this.moTar.Text = "";
			this.lblInfo.Text = "";
		}
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			base.Close();
		}
		/// <summary>
		/// Both text boxes use this handler, so any edit removes a stale success or failure
		/// message.
		/// </summary>
		private void moSrc_TextChanged(object sender, System.EventArgs e)
		{
			this.lblInfo.Text = "";
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Lays out the fields inside the panels inherited from ContentForm; AcceptButton is btnOk,
		/// so Enter triggers Save.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Valdavia.VstoAddIn.Vsto.FormAddTerm));
			this.lbLanText = new System.Windows.Forms.Label();
			this.cboSpeciality = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.moTar = new System.Windows.Forms.TextBox();
			this.moSrc = new System.Windows.Forms.TextBox();
			this.lb1 = new System.Windows.Forms.Label();
			this.btnOk = new Valdavia.Framework.Business.AnimateButton();
			this.lblInfo = new System.Windows.Forms.Label();
			this.btnClose = new Valdavia.Framework.Business.AnimateButton();
			this.parentPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panContent.SuspendLayout();
			base.SuspendLayout();
			this.parentPanel.Controls.Add(this.lblInfo);
			this.parentPanel.Controls.Add(this.moSrc);
			this.parentPanel.Controls.Add(this.label3);
			this.parentPanel.Controls.Add(this.lb1);
			this.parentPanel.Controls.Add(this.cboSpeciality);
			this.parentPanel.Controls.Add(this.lbLanText);
			this.parentPanel.Controls.Add(this.moTar);
			this.parentPanel.Controls.Add(this.label4);
			this.parentPanel.Controls.Add(this.label2);
			this.parentPanel.Size = new System.Drawing.Size(292, 152);
			this.panel1.Size = new System.Drawing.Size(312, 152);
			this.PanTop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this.PanTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanTop.Location = new System.Drawing.Point(2, 2);
			this.PanTop.Size = new System.Drawing.Size(312, 30);
			this.panContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this.panContent.Controls.Add(this.btnClose);
			this.panContent.Controls.Add(this.btnOk);
			this.panContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panContent.Location = new System.Drawing.Point(2, 32);
			this.panContent.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.panContent.Size = new System.Drawing.Size(312, 181);
			this.panContent.Controls.SetChildIndex(this.panel1, 0);
			this.panContent.Controls.SetChildIndex(this.btnOk, 0);
			this.panContent.Controls.SetChildIndex(this.btnClose, 0);
			this.lbLanText.AutoSize = true;
			this.lbLanText.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
			this.lbLanText.Location = new System.Drawing.Point(82, 16);
			this.lbLanText.Name = "lbLanText";
			this.lbLanText.Size = new System.Drawing.Size(41, 12);
			this.lbLanText.TabIndex = 18;
			this.lbLanText.Text = "label1";
			this.cboSpeciality.FormattingEnabled = true;
			this.cboSpeciality.Location = new System.Drawing.Point(84, 102);
			this.cboSpeciality.Name = "cboSpeciality";
			this.cboSpeciality.Size = new System.Drawing.Size(168, 20);
			this.cboSpeciality.TabIndex = 17;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(32, 76);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 12);
			this.label4.TabIndex = 16;
			this.label4.Text = "译文：";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(32, 45);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 12);
			this.label3.TabIndex = 15;
			this.label3.Text = "原文：";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(32, 106);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 12);
			this.label2.TabIndex = 14;
			this.label2.Text = "行业：";
			this.moTar.Location = new System.Drawing.Point(84, 72);
			this.moTar.Name = "moTar";
			this.moTar.Size = new System.Drawing.Size(168, 21);
			this.moTar.TabIndex = 13;
			this.moTar.TextChanged += new System.EventHandler(this.moSrc_TextChanged);
			this.moSrc.Location = new System.Drawing.Point(84, 42);
			this.moSrc.Name = "moSrc";
			this.moSrc.Size = new System.Drawing.Size(168, 21);
			this.moSrc.TabIndex = 12;
			this.moSrc.TextChanged += new System.EventHandler(this.moSrc_TextChanged);
			this.lb1.AutoSize = true;
			this.lb1.Location = new System.Drawing.Point(32, 16);
			this.lb1.Name = "lb1";
			this.lb1.Size = new System.Drawing.Size(41, 12);
			this.lb1.TabIndex = 11;
			this.lb1.Text = "语种：";
			this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
			this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
			this.btnOk.FlatAppearance.BorderSize = 0;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOk.IgnoreClickEnabledChanage = false;
			this.btnOk.Location = new System.Drawing.Point(174, 155);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(60, 22);
			this.btnOk.TabIndex = 19;
			this.btnOk.TabStop = false;
			this.btnOk.Text = "保存";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new System.Drawing.Point(84, 131);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(0, 12);
			this.lblInfo.TabIndex = 19;
			this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
			this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(154, 176, 216);
			this.btnClose.FlatAppearance.BorderSize = 0;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.IgnoreClickEnabledChanage = false;
			this.btnClose.Location = new System.Drawing.Point(242, 155);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(60, 22);
			this.btnClose.TabIndex = 19;
			this.btnClose.TabStop = false;
			this.btnClose.Text = "关闭";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			base.AcceptButton = this.btnOk;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(155, 192, 234);
			base.ClientSize = new System.Drawing.Size(316, 215);
			base.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormAddTerm";
			base.Padding = new System.Windows.Forms.Padding(2);
			this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			base.ShowMax = false;
			base.ShowMini = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "添加术语";
			this.parentPanel.ResumeLayout(false);
			this.parentPanel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panContent.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
