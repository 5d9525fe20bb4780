/*
 * Loads a UTF-8 text file into the box and records, for each line, its start offset, its length
 * and its end offset, counting one break character per line. It also passes horizontal and
 * vertical scroll messages on to SendMessageEvent subscribers. Scroll lets a subscriber replay
 * another box's scroll message on this box, and scrollFlag stops those replays from being
 * forwarded again. ArrayListInit must succeed before arrayListStr or arrayListInt are read.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Valdavia.Framework.Business;
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 内容替换框
    /// </summary>
    public class MyRichTextBox : RichTextBox
    {
        /// <summary>
        /// 滚动事件
        /// </summary>
        SendMessage cd;

        /// <summary>
        /// 滚动控制
        /// </summary>
        public bool scrollFlag = false;

        /// <summary>
        /// 是否自身
        /// </summary>
        public bool isSelf = false;

        /// <summary>
        /// 文本行集合
        /// </summary>
        public String[] arrayListStr;

        /// <summary>
        /// 文本索引集合
        /// </summary>
        public int[][] arrayListInt;

        /// <summary>
        /// 消息执行
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // 滚动消息
            if (m.Msg == 0x114 || m.Msg == 0x115)
            {
                // 0x114 and 0x115 are WM_HSCROLL and WM_VSCROLL. The flag stays true while
                // subscribers run, so if they lead back into this method on this box, the message
                // only reaches the base handler and is not forwarded again.
                if (cd != null && scrollFlag == false)
                {
                    scrollFlag = true;
                    cd(m);
                }
                // This is cleared whether or not subscribers ran, so the next scroll on this box
                // is forwarded again.
                scrollFlag = false;
            }
            // The control always handles the message itself, after any forwarding.
            base.WndProc(ref m);
        }

        /// <summary>
        /// 初始化索引集合
        /// </summary>
        /// <param name="srcRowCount"></param>
        public Boolean ArrayListInit(int srcRowCount, string filePath)
        {
            string contentTest = "";
            // 文件内容
            try
            {
                // If the file is missing or the read throws, the method returns false and leaves
                // Text and both collections as they were.
                if (System.IO.File.Exists(filePath))
                {
                    contentTest = System.IO.File.ReadAllText(filePath, Encoding.UTF8);
                    this.Text = contentTest;
                    // 获取行集合
                    arrayListStr = contentTest.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            // A positive srcRowCount fixes the table size: rows past the line count stay null, and
            // lines past srcRowCount get no entry. Otherwise there is one entry per line.
            if (srcRowCount > 0)
            {
                arrayListInt = new int[srcRowCount][];
            }
            else
            {
                arrayListInt = new int[arrayListStr.Length][];
            }
            // 获取行集合
            int lastCount = 0;
            try
            {
                for (int i = 0; i < arrayListStr.Length && i < arrayListInt.Length; i++)
                {
                    arrayListInt[i] = new int[3];
                    if (srcRowCount == 0 || i < arrayListStr.Length)
                    {
                        //当前行开始索引
                        arrayListInt[i][0] = lastCount;
                        // 当前行字符个数(加回车符号)
                        arrayListInt[i][1] = arrayListStr[i].Length + 1;

                        //当前行结束索引(加回车符号)
                        lastCount = lastCount + arrayListStr[i].Length + 1;
                        // Example: the lines "ab" and "c" give [0,3,3] and [3,2,5], and each end
                        // equals the next line's start.
                        arrayListInt[i][2] = lastCount;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.TestMsg();
            }
            // This returns true even if building the offsets threw partway.
            return true;
        }

        /// <summary>
        /// 滚动消息
        /// </summary>
        /// <param name="m"></param>
        public void Scroll(Message m)
        {
            // 控制本滚动不触发EM_SETSCROLLPOS 滚动
            isSelf = true;

            // Message is a struct, so only this copy is given this box's handle, which makes the
            // replay scroll this box.
            m.HWnd = this.Handle;

            this.WndProc(ref m);
        }
        /// <summary>
        /// 鼠标当前指向的行
        /// </summary>
        public int oldArrayListIndex = -1;

        /// <summary>
        /// 滚动事件
        /// </summary>
        public event SendMessage SendMessageEvent
        {
            // Synchronized locks the instance during add and remove, so concurrent subscribe calls
            // cannot lose each other's changes to cd.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { cd += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { cd -= value; }
        }
    }
}
