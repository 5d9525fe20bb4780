/*
 * Holds the single add-in instance as a static reference that the rest of the add-in reads.
 */
using System;
using System.Diagnostics;

namespace Valdavia.VstoAddIn.Vsto
{
    [DebuggerNonUserCode]
    internal sealed class Globals
    {
        #region 字段

        private static ThisAddIn _ThisAddIn;
        internal static ThisAddIn ThisAddIn
        {
            get
            {
                return _ThisAddIn;
            }
            set
            {
                // Only the first non-null assignment is stored; any later set throws
                // NotSupportedException, while assigning null leaves the slot open.
                if (_ThisAddIn == null)
                {
                    _ThisAddIn = value;
                    return;
                }
                throw new NotSupportedException();
            }
        }

        #endregion 字段
    }
}
