/*
 * Returns true at design time: when LicenseManager reports design-time usage, or when the current
 * process name, lowercased, is devenv.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// 判断控件是否处于VS设计器中
    /// </summary>
    public class DesignModeHelper
    {
        public static bool IsInDesignMode()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime
                || Process.GetCurrentProcess().ProcessName.ToLower() == "devenv";
        }
    }
}
