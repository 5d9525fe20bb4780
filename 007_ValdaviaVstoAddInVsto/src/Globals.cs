/*
 * Holds one ThisAddIn instance statically so any add-in code can reach it.
 */
using System;

namespace Valdavia.VstoAddIn.Vsto
{
    [System.Diagnostics.DebuggerNonUserCode]
    sealed class Globals
    {
        #region Properties

        static ThisAddIn _ThisAddIn;

        internal static ThisAddIn ThisAddIn
        {
            get => _ThisAddIn;
            set
            {
                // A set succeeds only while the field is still null; otherwise
                // NotSupportedException is thrown.
                if (_ThisAddIn == null)
                    _ThisAddIn = value;
                else
                    throw new NotSupportedException();
            }
        }

        #endregion
    }
}
