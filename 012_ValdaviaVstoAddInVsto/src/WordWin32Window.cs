/*
 * Wraps a window handle as an IWin32Window so WinForms code can use it where an owner window is
 * asked for. The Document constructor scans top-level windows of class OpusApp under the desktop.
 * It keeps the first window whose title starts with the document's name. The IntPtr constructor
 * takes a handle as given.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using System.Text;
using System.Runtime.InteropServices;

namespace Valdavia.VstoAddIn.Vsto
{
    public class WordWin32Window : IWin32Window
    {
        [DllImport("user32")]
        private static extern IntPtr GetDesktopWindow();
        [DllImport("user32")]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
        private IntPtr _windowHandle = IntPtr.Zero;
        public IntPtr Handle
        {
            get
            {
                return _windowHandle;
            }
        }

        public WordWin32Window(Document doc)
        {
            try
            {
                if (_windowHandle.Equals(IntPtr.Zero))
                {
                    string strFileName = doc.Name;

                    IntPtr hDesktop = GetDesktopWindow();
                    IntPtr hWord = FindWindowEx(hDesktop, IntPtr.Zero, "OpusApp", null);
                    // Titles are read into a 255-character buffer, so the name match only sees
                    // that much of each title.
                    StringBuilder sbText = new StringBuilder(255);
                    while (!hWord.Equals(IntPtr.Zero))
                    {
                        GetWindowText(hWord, sbText, 255);
                        if (sbText.ToString().StartsWith(strFileName))
                        {
                            _windowHandle = hWord;
                            break;
                        }
                        // Passing the current handle as hwndChildAfter moves on to the next
                        // OpusApp window. A zero result ends the scan and leaves Handle at
                        // IntPtr.Zero when nothing matched.
                        hWord = FindWindowEx(hDesktop, hWord, "OpusApp", null);

                    }
                }
            }
            catch
            {

            }

        }

        public WordWin32Window(IntPtr hWnd)
        {
            try
            {
                _windowHandle = hWnd;
            }
            catch
            {

            }
        }
    }//结束类
}
