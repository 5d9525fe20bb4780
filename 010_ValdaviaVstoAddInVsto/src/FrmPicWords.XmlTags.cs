/*
 * Adds XML-tag support to FrmPicWords: when XmlManager holds data for the current record's source
 * text, its tag items fill the cmsXmlView menu, a click inserts one into rtbResult, and each text
 * change re-highlights tags. SetXmlText loads or clears the manager, GetXmlText converts text
 * through it, and CheckXmlText validates rtbResult. Static state, Win32 constants and helper types
 * for the rest of the class are declared here too.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Valdavia.VstoAddIn.AddInBase;
    using Valdavia.VstoAddIn.Vsto.Properties;
    using Valdavia.Framework.Business;

    public partial class FrmPicWords : PicWordsWordBase
    {
        private static Color defaultColor = Color.FromArgb(0x7f, 0x9d, 0xb9);
        private static List<SupbscriptInfo> SupbscriptInfoForResult = new List<SupbscriptInfo>();
        private static List<SupbscriptInfo> SupbscriptInfoForCarry = new List<SupbscriptInfo>();
        public static readonly int CURSOR_OFFSET_FOLLOWED_X = 0;
        public static readonly int CURSOR_OFFSET_FOLLOWED_Y = 0;
        /// <summary>
        /// Built by the static initializer, so one form exists as soon as the type is first used.
        /// </summary>
        private static FrmPicWords _instance = new FrmPicWords();
        /// <summary>
        /// Special window-order handles for the Win32 SetWindowPos call: -1 topmost, -2 not
        /// topmost, 0 top, 1 bottom.
        /// </summary>
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        private static readonly IntPtr HWND_TOP = new IntPtr(0);
        private static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
        public static int _curTermIndex = 0;
        public static bool IsKeyEventEffective = false;

        #region XML格式支持

        private void cmsXmlView_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only items built by RefreshXmlTag carry an XmlTextItem tag; any other item yields
            // null and is ignored.
            XmlTextItem xmlTextItem = e.ClickedItem.Tag as XmlTextItem;
            if (xmlTextItem != null)
            {
                this.XmlManager.InsertXmlTextItem(this.rtbResult, xmlTextItem);
            }
        }

        private void rtbResult_xml_TextChanged(object sender, EventArgs e)
        {
            this.XmlManager.HighLightXmlTag(this.rtbResult, new EventHandler(this.rtbResult_xml_TextChanged));
        }

        private void RefreshXmlTag(TransRecord record)
        {
            // Tag items appear only when the manager's data belongs to this record's exact source
            // text; any other record hides the insert button and stops highlighting.
            if (this.XmlManager.HasData && record.SourceText == this.XmlManager.XmlTagText)
            {
                // Detaching before the rebuild and reattaching after keeps exactly one ItemClicked
                // subscription however often this runs.
                this.cmsXmlView.ItemClicked -= new ToolStripItemClickedEventHandler(this.cmsXmlView_ItemClicked);
                this.cmsXmlView.Items.Clear();
                foreach (XmlTextItem item in this.XmlManager.ParallelXmlTextItemList)
                {
                    ToolStripMenuItem child = new ToolStripMenuItem
                    {
                        Text = item.XmlPreviewText,
                        Tag = item
                    };
                    this.cmsXmlView.Items.Add(child);
                }
                this.cmsXmlView.ItemClicked += new ToolStripItemClickedEventHandler(this.cmsXmlView_ItemClicked);
                this.cmsXmlView.Refresh();
                // Removing before adding keeps a single subscription; otherwise repeated refreshes
                // would stack handlers and highlight once per earlier call.
                this.rtbResult.TextChanged -= new EventHandler(this.rtbResult_xml_TextChanged);
                this.rtbResult.TextChanged += new EventHandler(this.rtbResult_xml_TextChanged);
                // Highlights the text already present rather than waiting for the next edit.
                this.rtbResult_xml_TextChanged(null, null);
                this.btnInsertXml.Visible = true;
            }
            else
            {
                // Removing a handler that was never attached does nothing, so this branch also
                // runs cleanly when XML mode was never on.
                this.rtbResult.TextChanged -= new EventHandler(this.rtbResult_xml_TextChanged);
                this.btnInsertXml.Visible = false;
            }
        }

        public void SetXmlText(bool isXml, string xmlText)
        {
            if (isXml)
            {
                this.XmlManager.SetXmlText(xmlText);
            }
            else
            {
                this.XmlManager.Clear();
            }
        }

        public string GetXmlText(string xmltagText)
        {
            if (this.XmlManager.HasData)
            {
                return this.XmlManager.GetXmlText(xmltagText);
            }
            // Without XML data the input passes through unchanged.
            return xmltagText;
        }

        public bool CheckXmlText()
        {
            // With no XML data the check passes; a failed check shows the manager's message and
            // returns focus to rtbResult.
            if (this.XmlManager.HasData)
            {
                string msg = string.Empty;
                if (!this.XmlManager.CheckXmlTagText(this.rtbResult, ref msg))
                {
                    Msg.ShowMsgBox(msg);
                    this.rtbResult.Focus();
                    return false;
                }
            }
            return true;
        }

        private delegate void AppendSentenceDelegate(string srcText, string tarText, DocumentConfig docConfig, bool bModified, int bTransed, string tmtype, string tmUserName);

        public enum GoToNextKeyboardShortcutsEnum
        {
            ENTER,
            CTRL_ENTER
        }

        /// <summary>
        /// Values match the Win32 mouse_event flag bits and can be OR-ed, for example LeftDown |
        /// LeftUp = 6 for a full left click.
        /// </summary>
        [Flags]
        private enum MouseEventFlag : uint
        {
            Absolute = 0x8000,
            LeftDown = 2,
            LeftUp = 4,
            MiddleDown = 0x20,
            MiddleUp = 0x40,
            Move = 1,
            RightDown = 8,
            RightUp = 0x10,
            Wheel = 0x800,
            VirtualDesk = 0x4000,
            XDown = 0x80,
            XUp = 0x100
        }

        public enum MouseMoveDirectionEnum
        {
            None,
            Up,
            LeftUp,
            RightUp,
            Down,
            LeftDown,
            RightDown
        }
        
        /// <summary>
        /// Four ints in Left, Top, Right, Bottom order, the same layout as a Win32 RECT.
        /// </summary>
        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private delegate void ShowTranslateFormMore();
        #endregion
    }
}
