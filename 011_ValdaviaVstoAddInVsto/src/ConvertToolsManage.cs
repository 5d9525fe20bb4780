/*
 * Static helpers for a Word translation add-in: map source bookmark names to target names, close a
 * Word instance and delete its working file, save the translated document, append source/target
 * pairs to a Word table, and strip Word control characters from strings and ranges. The methods
 * share no state and work only on their arguments. Word COM failures are mostly swallowed and
 * reported through return values or a message box.
 */
using System;
using System.Text;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public class ConvertToolsManage
    {
        /// <summary>
        /// 原文书签转换为译文书签
        /// </summary>
        /// <param name="SrcBkName"></param>
        /// <returns></returns>
        public static string SrcBkName2TarBkName(string SrcBkName)
        {
            string tarBKName;
            // Swaps the fixed "myBookMark_Src" prefix for "myBookMark_Tar" and keeps everything
            // after it, so "myBookMark_Src_12" becomes "myBookMark_Tar_12". The prefix is not
            // checked, so the first 14 characters are replaced whatever they are. A name shorter
            // than 14 characters makes Substring throw.
            int BkWordLength = "myBookMark_Src".Length;
            int iLength = SrcBkName.Length;
            int iSegmentLength = iLength - BkWordLength;
            tarBKName = "myBookMark_Tar" + SrcBkName.Substring(BkWordLength, iSegmentLength);
            return tarBKName;
        }

        /// <summary>
        /// 关闭指定Word应用程序
        /// </summary>
        /// <param name="application"></param>
        /// <param name="_workFilePath"></param>
        public static void CloseWord(Application application, string _workFilePath)
        {
            try
            {
                object missing = Type.Missing;
                // Passed as Quit's SaveChanges argument, so Word exits without saving open
                // documents.
                object readOnly = false;
                if (application != null)
                {
                    application.Quit(ref readOnly, ref missing, ref missing);
                }
                //关闭word后删除临时文件，失败时在3秒内重试
                if (_workFilePath.Length > 0)
                {
                    // Deletion is retried in a tight loop until it succeeds or more than 3 seconds
                    // have passed, and then it gives up silently. A null path throws on Length,
                    // and the outer catch swallows that.
                    DateTime DeleteFileTime = System.DateTime.Now;
                    while (true)
                    {
                        try
                        {
                            System.IO.File.Delete(_workFilePath);
                            break;
                        }
                        catch
                        {
                            //计算当前已用时间
                            TimeSpan DeletingTimeSpan = System.DateTime.Now.Subtract(DeleteFileTime);
                            // Math.Abs keeps the time-out working if the system clock moves
                            // backwards during the wait.
                            if (Math.Abs(DeletingTimeSpan.TotalSeconds) > 3)
                                break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 保存（译后稿）
        /// </summary>
        /// <param name="wordExportForm"></param>
        public static bool SaveFile(ExportForm wordExportForm)
        {
            try
            {
                // View flags are copied from the form first, and a failure here is ignored so it
                // does not block the save.
                wordExportForm.thisApplication.ActiveWindow.View.ShowBookmarks = wordExportForm.ShowBookmarks;
                wordExportForm.thisApplication.ActiveWindow.View.ShowHiddenText = wordExportForm.showHiddenText;
            }
            catch { }
            try
            {
                Microsoft.Office.Interop.Word.Document doc = wordExportForm.wordDocument;
                object FileName = wordExportForm.saveFilePath;
                object LOCK_TEMPLATE_MISSING = Type.Missing;
                object EMBED_MISSING = Type.Missing;
                object SHARED_MISSING = Type.Missing;
                object ONLY_PARAINDENT_MISSING = Type.Missing;
                object PASSWORD_MISSING = Type.Missing;
                object Nothing1 = Type.Missing;
                object AUTHOR_MISSING = Type.Missing;
                object missing = Type.Missing;
                object missing1 = Type.Missing;
                object missing2 = Type.Missing;
                object missing3 = Type.Missing;
                object missing4 = Type.Missing;
                object missing5 = Type.Missing;
                object missing6 = Type.Missing;
                object missing7 = Type.Missing;
                // Only FileName is given; every other SaveAs argument is Type.Missing, so Word
                // chooses the format and options. The arguments are matched by position, so the
                // variable names have no effect.
                doc.SaveAs(ref FileName, ref LOCK_TEMPLATE_MISSING, ref EMBED_MISSING, ref SHARED_MISSING, ref PASSWORD_MISSING, ref AUTHOR_MISSING, ref Nothing1, ref ONLY_PARAINDENT_MISSING, ref missing, ref missing1, ref missing2, ref missing3, ref missing4, ref missing5, ref missing6, ref missing7);
            }
            catch
            {
                // The message is suppressed while the form is closing; the caller still gets
                // false.
                if (!wordExportForm.isClose)
                {
                    Msg.ShowMsgBoxBySys("系统提示", "译后稿保存失败，请确认文件是否可读写！", MsgType.Forbidden, true);
                }
                return false;
            }
            return true;                
        }

        /// <summary>
        /// 记录对照句对内容
        /// </summary>
        /// <param name="srcText"></param>
        /// <param name="tarText"></param>
        /// <param name="rowIndex"></param>
        /// <param name="newTable"></param>
        public static bool SentBookMarkRange4Name(string srcText, string tarText, int rowIndex, ref Table newTable)
        {
            try
            {
                object missing = null;
                Row row = null;
                // Rows.Add inserts the new row before the row it is given, so each pair goes above
                // the current last row and that row stays at the bottom. Cells are 1-based: column
                // 1 gets the source text and column 2 the target. Any COM error yields false.
                missing = newTable.Rows.Last;
                row = newTable.Rows.Add(ref missing);
                row.Cells[1].Range.Text = srcText;
                row.Cells[2].Range.Text = tarText;
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 去掉指定字符
        /// </summary>
        /// <param name="oldString"></param>
        /// <returns></returns>
        public static string GetClearupString(string oldString)
        {
            StringBuilder tempString = new StringBuilder(oldString);
            tempString = tempString.Replace("\r", "");
            tempString = tempString.Replace("\n", "");
            tempString = tempString.Replace("\v", "");
            tempString = tempString.Replace('\u0015', '`');
            tempString = tempString.Replace('\u0001', '`');
            tempString = tempString.Replace("`", "");

            return tempString.ToString();
        }

        /// <summary>
        /// 清除乱码
        /// </summary>
        public static Microsoft.Office.Interop.Word.Range GetClearRange(Microsoft.Office.Interop.Word.Range aRg)
        {
            // rg is the same Range object as aRg, so each SetRange also narrows the caller's
            // range. The loop trims one pattern per pass and tests again, checking two-character
            // patterns before one-character ones. For example, "abc\r\a" ends with "\r\a", so one
            // character is dropped, leaving "abc\r"; the next pass drops "\r" and the loop stops
            // at "abc".
            Microsoft.Office.Interop.Word.Range rg = aRg;
            try
            {
                while (true)
                {
                    if (rg.Text.EndsWith("\r\r") || rg.Text.EndsWith("\r\a\r\a"))//回车回车结尾，或者，回车占位符回车占位符结尾
                    {
                        rg.SetRange(rg.Start, rg.End - 2);
                    }
                    else if (rg.Text.EndsWith("\r") || rg.Text.EndsWith("\f") || rg.Text.EndsWith("\t") || rg.Text.EndsWith("\r\a"))//回车
                    {
                        rg.SetRange(rg.Start, rg.End - 1);
                    }
                    else if (rg.Text.StartsWith("\r\r") || rg.Text.StartsWith("\r\a\r\a"))//回车回车开始，或者，回车占位符回车占位符开始
                    {
                        rg.SetRange(rg.Start + 2, rg.End);
                    }
                    else if (rg.Text.StartsWith("\r") || rg.Text.StartsWith("\f") || rg.Text.StartsWith("\t") || rg.Text.StartsWith("\r\a") || rg.Text.StartsWith(" "))//回车、分页符、制表符或空格开始
                    {
                        rg.SetRange(rg.Start + 1, rg.End);
                    }
                    else if (rg.Text.StartsWith("\x0001\x0015") || rg.Text.StartsWith("\x0001\x0015\r"))
                    {
                        // A range that starts with these two control characters is collapsed to an
                        // empty range at its end instead of being trimmed.
                        rg.SetRange(rg.End, rg.End);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch
            {
            }
            return rg;
        }

    }
}
