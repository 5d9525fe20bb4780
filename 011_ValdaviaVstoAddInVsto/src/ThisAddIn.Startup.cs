/*
 * Runs when the add-in starts. It creates the task-pane and per-document config lists, reads the
 * role visit mode, then attaches Word's application events. The selection-change and
 * window-activate handlers sit behind public install and uninstall pairs, so other code, such as
 * NextSentTranslate, can detach the selection handler while it moves the selection and then
 * reattach it. If documents are already open, a pane is built for the active one at once. A
 * statistics call then runs on a thread-pool thread. Any exception during startup goes to
 * PubFunction.TestMsg and is not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Valdavia.Framework.Business;
using Word = Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public sealed partial class ThisAddIn
    {
        /// <summary>
        /// 启动：建立窗格和配置列表，接上Word的事件；已打开的文档建立窗格（其打开事件随后跳过一次）
        /// </summary>
        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            TranDisplayPanes = new List<Microsoft.Office.Tools.CustomTaskPane>();
            DocConfigList = new List<DocumentConfig>();
            try
            {
                RoleVisitorModeOfTCloud = GetRoleVisitMode();
                Word.ApplicationEvents4_Event events = Application;
                events.NewDocument += Application_NewDocumentEvent;
                events.DocumentOpen += Application_DocumentOpen;
                events.WindowDeactivate += Application_DeactivateEvent;
                events.DocumentBeforeClose += Application_DocumentBeforeClose;
                events.DocumentBeforeSave += Application_DocumentBeforeSave;
                events.WindowBeforeDoubleClick += Application_WindowBeforeDoubleClick;
                InstallSelectionChangeEvent();
                InstallActivateEvent();
                if (Application.Documents.Count > 0)
                {
                    // wordIsOpen is set only on this path, where documents were open before the
                    // handlers were attached.
                    wordIsOpen = true;
                    AddTaskPaneToWindow(Application.ActiveDocument);
                    isTaskWork(Application.ActiveDocument.FullName);
                }
                // The statistics call is queued and not awaited, so startup returns before it
                // finishes.
                ThreadPool.QueueUserWorkItem(delegate { StatisticsTCloudSum(); });
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        /// <summary>
        /// A .NET event added twice calls its handler twice, so each install must be matched by
        /// exactly one uninstall.
        /// </summary>
        public void InstallSelectionChangeEvent()
        {
            ((Word.ApplicationEvents4_Event)Application).WindowSelectionChange += Application_WindowSelectionChange;
        }

        public void UnInstallSelectionChangeEvent()
        {
            ((Word.ApplicationEvents4_Event)Application).WindowSelectionChange -= Application_WindowSelectionChange;
        }

        public void InstallActivateEvent()
        {
            ((Word.ApplicationEvents4_Event)Application).WindowActivate += Application_WindowActiveEvent;
        }

        public void UnInstallActivateEvent()
        {
            ((Word.ApplicationEvents4_Event)Application).WindowActivate -= Application_WindowActiveEvent;
        }
    }
}
