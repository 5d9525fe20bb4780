/*
 * Hosts an external task panel in one reusable window, placed at the right edge of the primary
 * screen's working area, 310 pixels wide and the full working height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// ELP任务窗口：承载 protq.dll 的任务面板（LoadProTQ 装入窗口，大小变化时 ReSizeForm），停靠在屏幕右侧
    /// </summary>
    public class FormElpTask : ImeForm
    {
        private static FormElpTask _Instance;

        public static FormElpTask Instance
        {
            get
            {
                if (_Instance == null || _Instance.IsDisposed)
                {
                    _Instance = new FormElpTask();
                }
                return _Instance;
            }
        }

        private FormElpTask()
        {
            Text = MultiLanSwitchMana.GetALanguageText("Elp任务");
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Bounds = new Rectangle(area.Right - 310, area.Top, 310, area.Height);
            // The panel loads only after the content panel has a window handle, and is resized
            // along with that panel afterwards.
            panContent.HandleCreated += (s, e) => ProTQ.Instance.LoadProTQ(panContent.Handle);
            panContent.Resize += (s, e) => ProTQ.Instance.ReSizeForm();
        }
    }
}
