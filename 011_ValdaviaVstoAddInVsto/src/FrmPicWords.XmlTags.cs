/*
 * Adds XML tag support to the translation result box of the word translation form, with XmlManager
 * holding the tag data. RefreshXmlTag checks whether the manager's tag text matches the current
 * record's source text. If it does, it fills the context menu with one entry per parallel tag
 * item, hooks tag highlighting to the result box, and shows the insert button; otherwise it
 * unhooks highlighting and hides the button. SetXmlText loads or clears the manager, and
 * GetXmlText and CheckXmlText fall back to pass-through or success when the manager has no data.
 * The rest of this part declares shared static state, flags, enums and a rectangle struct.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing;
using Valdavia.Framework.Business;
using Valdavia.Framework.Core;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.AddInBase;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 文档中单词翻译窗体
    /// </summary>
    public partial class FrmPicWords : PicWordsWordBase
    {
        #region 窗体界面控件事件部分

        /// <summary>
        /// 插入选中的Xml标记项
        /// </summary>
        private void cmsXmlView_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            // The Tag was set to an XmlTextItem in RefreshXmlTag; a clicked entry whose Tag is
            // anything else is ignored.
            var item = e.ClickedItem.Tag as XmlTextItem;
            if (item != null)
            {
                this.XmlManager.InsertXmlTextItem(this.rtbResult, item);
            }
        }

        /// <summary>
        /// 译文框文本变化时高亮Xml标记
        /// </summary>
        private void rtbResult_xml_TextChanged(object sender, EventArgs e)
        {            
            // Passes this same handler to HighLightXmlTag along with the result box, so the
            // manager gets the exact delegate that RefreshXmlTag subscribes.
            this.XmlManager.HighLightXmlTag(this.rtbResult, rtbResult_xml_TextChanged);
        }


        /// <summary>
        /// 刷新Xml工具提示
        /// </summary>
        /// <param name="record"></param>
        private void RefreshXmlTag(TransRecord record)
        {
            // The menu is rebuilt only when the manager's stored tag text is the same as this
            // record's source text, so tags belonging to one segment are never offered for
            // another.
            if (this.XmlManager.HasData && record.SourceText == this.XmlManager.XmlTagText)
            {
                // Detaching before Clear and reattaching after the loop keeps exactly one
                // ItemClicked subscription; removing a delegate that was never added does nothing
                // in C#.
                this.cmsXmlView.ItemClicked -= this.cmsXmlView_ItemClicked;
                this.cmsXmlView.Items.Clear();
                foreach (var item in this.XmlManager.ParallelXmlTextItemList)
                {
                    var tsmi = new ToolStripMenuItem();
                    tsmi.Text = item.XmlPreviewText;
                    tsmi.Tag = item;
                    this.cmsXmlView.Items.Add(tsmi);
                }
                this.cmsXmlView.ItemClicked += this.cmsXmlView_ItemClicked;
                this.cmsXmlView.Refresh();

                // Removing and then adding keeps the handler subscribed only once, however often
                // RefreshXmlTag runs for matching records.
                this.rtbResult.TextChanged -= this.rtbResult_xml_TextChanged;
                this.rtbResult.TextChanged += this.rtbResult_xml_TextChanged;
                // Calls the handler directly with null arguments so text already in the box is
                // highlighted now, since TextChanged only fires on later edits.
                this.rtbResult_xml_TextChanged(null, null);
                this.btnInsertXml.Visible = true;
            }
            else
            {
                // Unhooking stops tag highlighting for records whose source text has no matching
                // tag data.
                this.rtbResult.TextChanged -= this.rtbResult_xml_TextChanged;
                this.btnInsertXml.Visible = false;
            }

        }

    
        /// <summary>
        /// 重新设置XML标记控件文本
        /// </summary>
        /// <param name="isXml"></param>
        /// <param name="xmlText"></param>
        public void SetXmlText(bool isXml, string xmlText)
        {
            // When isXml is false, the manager is cleared instead, dropping any earlier tag text.
            if (isXml)
            {
                this.XmlManager.SetXmlText(xmlText);
            }
            else
            {
                this.XmlManager.Clear();
            }
        }

        /// <summary>
        /// 获取特定的xml标记文本文本
        /// </summary>
        /// <param name="xmltagText"></param>
        /// <returns></returns>
        public string GetXmlText(string xmltagText)
        {
            // With no tag data, the input string is returned unchanged.
            if (this.XmlManager.HasData)
            {
                return this.XmlManager.GetXmlText(xmltagText);
            }
            return xmltagText;
        }

        /// <summary>
        ///  检查Xml文本
        /// </summary>
        /// <returns></returns>
        public bool CheckXmlText()
        {
            // Validation runs only when tag data exists. On failure the message is shown, focus
            // returns to the result box, and false is returned; otherwise the result is true.
            if (this.XmlManager.HasData)
            {
                string message = string.Empty;
                if (!this.XmlManager.CheckXmlTagText(this.rtbResult, out message))
                {
                    Msg.ShowMsgBox(message);
                    this.rtbResult.Focus();
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 标签类型的权重信息

        /// <summary>
        /// The three arguments are the red, green and blue components, and alpha defaults to fully
        /// opaque (255).
        /// </summary>
        private static Color defaultColor = Color.FromArgb(0x7f, 0x9d, 0xb9);
        private static List<SupbscriptInfo> SupbscriptInfoForResult = new List<SupbscriptInfo>();
        private static List<SupbscriptInfo> SupbscriptInfoForCarry = new List<SupbscriptInfo>();

        #endregion

        #region 属性

        public static readonly int CURSOR_OFFSET_FOLLOWED_X = 0;
        public static readonly int CURSOR_OFFSET_FOLLOWED_Y = 0;
        /// <summary>
        /// The single form instance is created eagerly when the type is first initialized.
        /// </summary>
        private static FrmPicWords _instance = new FrmPicWords();

        // 将窗口置于Z顺序的顶部  
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        // 将窗口置于所有非顶层窗口的顶部  
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        //将窗口置于Z顺序的顶部  
        private static readonly IntPtr HWND_TOP = new IntPtr(0);
        //将窗口置于Z顺序的底部  
        private static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
        public static int _curTermIndex = 0;
        public static bool IsKeyEventEffective = false;
        #endregion

        private delegate void AppendSentenceDelegate(string srcText, string tarText, DocumentConfig docConfig, bool bModified, int bTransed, string tmtype, string tmUserName);

        #region Api函数

        /// <summary>
        /// Flags lets values combine bitwise, for example LeftDown | LeftUp gives 0x0006.
        /// </summary>
        [Flags]
        enum MouseEventFlag : uint
        {
            Move = 0x0001,
            LeftDown = 0x0002,
            LeftUp = 0x0004,
            RightDown = 0x0008,
            RightUp = 0x0010,
            MiddleDown = 0x0020,
            MiddleUp = 0x0040,
            XDown = 0x0080,
            XUp = 0x0100,
            Wheel = 0x0800,
            VirtualDesk = 0x4000,
            Absolute = 0x8000
        }

        #endregion

        #region 光标跟随


        public enum GoToNextKeyboardShortcutsEnum
        {
            ENTER,
            CTRL_ENTER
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
        /// Holds the four edges as ints in the order Left, Top, Right, Bottom.
        /// </summary>
        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        #endregion

        #region 记录本地激活句段
        private delegate void ShowTranslateFormMore();

        #endregion
    }
}
