using System;
using Valdavia.Framework.Business;
using Excel = Microsoft.Office.Interop.Excel;

namespace Valdavia.VstoAddIn.Vsto
{
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// 快捷键按功能区回调的名字调用命令；Excel 2003 中这些命令在工具条上
        /// </summary>
        internal MenuAndToolBar Ribbon
        {
            get { return MenuAndToolBar.Instance; }
        }

        /// <summary>
        /// 建立工具条，挂接工作簿和工作表事件，设置翻译缓存的数据库读写回调
        /// </summary>
        private void AddInStartup(Excel.Application app)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            MenuAndToolBar.Instance.CreateCommandBar(app);
            app.WorkbookOpen += OnWorkBookOpen;
            app.WorkbookActivate += OnWorkBookActive;
            app.SheetActivate += app_SheetActivate;
            app.WorkbookBeforeClose += OnWorkBookBeforeClose;
            InstallSelectEvent();
            Cache.Instance.OnReadEvent = BLLOperate.Instance.OnCallBackReadData;
            Cache.Instance.OnSaveEvent += BLLOperate.Instance.OnCallBackSaveData;
        }

        /// <summary>
        /// 挂接单元格选择事件（自动翻译移动选择时暂时摘除）
        /// </summary>
        public void InstallSelectEvent()
        {
            Application.SheetSelectionChange -= OnSheetSelectionChange;
            Application.SheetSelectionChange += OnSheetSelectionChange;
        }

        public void UnInstallSelectEvent()
        {
            Application.SheetSelectionChange -= OnSheetSelectionChange;
        }

        /// <summary>
        /// 显示或隐藏翻译助理侧边栏（Excel 2003 中是停靠在屏幕右侧的窗体）
        /// </summary>
        public void TaskPaneDisplay(bool bVisible)
        {
            if (bVisible)
            {
                if (!FormAssistant.Instance.Visible) FormAssistant.Instance.Show(DocumentConfig.win32Window);
            }
            else
            {
                FormAssistant.Instance.Hide();
            }
        }

        /// <summary>
        /// 显示或隐藏ELP任务窗口
        /// </summary>
        public void ElpTaskPaneDisplay(bool bVisible)
        {
            DocumentConfig.IsUseElpTaskPnl = bVisible ? 1 : 0;
            if (bVisible)
            {
                FormElpTask.Instance.Show();
            }
            else
            {
                FormElpTask.Instance.Hide();
            }
        }
    }
}
