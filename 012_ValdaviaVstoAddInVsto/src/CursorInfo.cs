/*
 * Holds one shared flag that records whether the cursor is inside a bookmark, reached through an
 * instance created on first access; the flag starts false and is only stored and returned.
 */
using Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    public class CursorInfo
    {
        private static CursorInfo _instance;

        public static CursorInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CursorInfo();
                }

                return _instance;
            }
        }

        private bool _isInBookmark;
        public CursorInfo()
        {
        }

        public bool IsInBookmark
        {
            get
            {
                return _isInBookmark;
            }

            set
            {
                _isInBookmark = value;
            }
        }
    }
}
