/*
 * Exports a translated copy of the active workbook. The button asks for a target .xls name, saves
 * the workbook there, then passes the write mode and path to a BackgroundWorker so the export runs
 * off the UI thread. Progress and completion events return on the UI thread: they update the bar,
 * re-enable the button and report success or error. ShowExport opens the form modally over the
 * Excel window and disposes it afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 导出译后稿：选择写入方式（替换原文 / 原文后追加译文）和目标文件，把工作簿另存一份，
    /// 再由 TranslateBLL.ExportToExcel 在后台把翻译记录写进这份副本，窗口显示进度，结束时提示。
    /// </summary>
    public class FrmExportToExcel : ImeForm
    {
        private readonly RadioButton rabReplace = new RadioButton();
        private readonly RadioButton rabAdd = new RadioButton();
        private readonly Button btnExport = new Button();
        private readonly ProgressBar progressBar1 = new ProgressBar();
        private readonly BackgroundWorker worker = new BackgroundWorker();

        public static void ShowExport()
        {
            using (FrmExportToExcel frm = new FrmExportToExcel())
            {
                frm.ShowDialog(Globals.ThisAddIn.DocumentConfig.win32Window);
            }
        }

        public FrmExportToExcel()
        {
            Text = MultiLanSwitchMana.GetALanguageText("导出译后稿");
            Size = new Size(320, 170);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            rabReplace.Text = MultiLanSwitchMana.GetALanguageText("替换原文");
            rabReplace.Checked = true;
            rabReplace.SetBounds(20, 15, 120, 22);
            rabAdd.Text = MultiLanSwitchMana.GetALanguageText("原文后追加译文");
            rabAdd.SetBounds(150, 15, 140, 22);
            progressBar1.SetBounds(20, 50, 270, 18);
            btnExport.Text = MultiLanSwitchMana.GetALanguageText("导 出");
            btnExport.SetBounds(200, 80, 90, 26);
            btnExport.Click += btnExport_Click;
            panContent.Controls.AddRange(new Control[] { rabReplace, rabAdd, progressBar1, btnExport });

            worker.WorkerReportsProgress = true;
            // Arguments travel as an object[] with the write mode at index 0 and the file path at
            // index 1, matching the array built in btnExport_Click.
            worker.DoWork += (s, e) =>
            {
                object[] args = (object[])e.Argument;
                TranslateBLL.Instance.ExportToExcel((WriteCellMode)args[0], (string)args[1], worker);
            };
            // The percentages come from ExportToExcel, which receives the worker; the bar accepts
            // values from 0 to 100.
            worker.ProgressChanged += (s, e) => progressBar1.Value = e.ProgressPercentage;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Workbook wb = Globals.ThisAddIn.ActivedWorkBook;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = MultiLanSwitchMana.GetALanguageText("Excel文件") + "(*.xls)|*.xls";
            // The suggested name is the workbook name without its extension, plus a translated
            // suffix and .xls; for example, Report.xlsx gives Report, then the suffix, then .xls.
            dlg.FileName = Path.GetFileNameWithoutExtension(wb.Name) + MultiLanSwitchMana.GetALanguageText("_译后稿") + ".xls";
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            try
            {
                // 导出写入的是工作簿的副本：先另存，再在副本中写入译文
                ExcelSpirit.Instance.SaveBookAs(dlg.FileName);
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg("导出译后稿", ex);
                Msg.ShowMsgBox("导出失败", ex.Message, MsgType.Error);
                return;
            }
            // The button stays disabled until the worker completes, so a second RunWorkerAsync
            // cannot start while the worker is busy.
            btnExport.Enabled = false;
            progressBar1.Value = 0;
            // Replace is the default, because rabReplace starts checked.
            worker.RunWorkerAsync(new object[] { rabAdd.Checked ? WriteCellMode.Add : WriteCellMode.Replace, dlg.FileName });
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnExport.Enabled = true;
            // An exception thrown in DoWork arrives here as e.Error; the form then stays open so
            // the user can try again.
            if (e.Error != null)
            {
                PubFunction.TestMsg("导出译后稿", e.Error);
                Msg.ShowMsgBox("导出失败", e.Error.Message, MsgType.Error);
                return;
            }
            progressBar1.Value = 100;
            Msg.ShowMsgBox("系统提示", "导出成功!");
            Close();
        }
    }
}
