/*
 * Declares the enums and delegate signatures that the rest of the add-in shares: action codes,
 * button states, HTML mark flags, Windows message constants, and callbacks for reading cells,
 * saving translations, sending messages and displaying or writing text.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.Vsto.App;
using Valdavia.VstoAddIn.AddInBase.Models;
using Valdavia.VstoAddIn.Vsto.Models;
using Valdavia.VstoAddIn.Vsto.Services;
using Excel = Microsoft.Office.Interop.Excel;
namespace Valdavia.VstoAddIn.Vsto
{
    #region 枚举

    public enum ActionType
    {
        GetSessionID = 0,
        GetIndustryList = 1,
        GetTaskID = 2,
        LoginWTM = 3,
        GetWTMCorpora = 4,
    }
    public delegate void AppendSentenceDelegate(string src, string tar);
    public enum ButtonStates
    {
        DOWN,
        UP,
    }
    public delegate void DisplayTextDelegate(string text);
    public delegate void FormPicWordsUpdateDelegate(FrmPicWords frmPicWords, TransRecord record);

    /// <summary>
    /// Each member doubles the previous one (1, 2, 4), so the marks act as distinct bit flags that
    /// can be OR-combined.
    /// </summary>
    public enum HtmlMarkEnum
    {
        TermHtmlMark = 1,
        TranslateHtmlMark = TermHtmlMark << 1,
        SentenceHtmlMark = TranslateHtmlMark << 1,
    }

    /// <summary>
    /// Returns whether the read succeeded and passes the source and target strings back through the
    /// two out arrays.
    /// </summary>
    public delegate bool ReadDataEvent(string sheetID, string cellAddr, out string[] srcArr, out string[] tarArr);

    public delegate void SaveEvent(List<Translate> listTranslate);

    public delegate void SaveOptionEvent();

    public delegate void SendMessage(Message msg);
    /// <summary>
    /// SB_HORZ and SB_VERT take the implicit values 0 and 1, while the explicit values are the
    /// Win32 scroll and non-client message codes.
    /// </summary>
    enum WindowsMessage
    {
        SB_HORZ,
        SB_VERT,
        WM_HSCROLL = 0x114,
        WM_VSCROLL = 0x115,
        WM_NCMBUTTONDOWN = 167,
        WM_NCMBUTTONUP = 168,
        SB_THUMBPOSITION = 4,
        SB_THUMBTRACK = 5,

    }
    public delegate void WriteCellTextDelegate(string sCellText);
    #endregion
}
