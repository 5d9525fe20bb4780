/*
 * Imports translatable strings from a MIF or XML file into a one-column Word table, one row per
 * string, and writes the edited rows back into a new file of the same type. OpenMif and OpenXml
 * fill the shared fields (reader, item or node list, newTable, ImportStringType, FileName) that
 * SaveMif and SaveXml read, so an import must come first and table row j+1 stays tied to item j. A
 * progress window tracks the long row loops. LoadSerializer and SaveSerializer keep this state in
 * a '.mxdata' file beside the document so a reopened document can still be saved back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Microsoft.Office.Tools;
using Application = System.Windows.Forms.Application;

namespace Valdavia.VstoAddIn.Vsto
{
    public partial class MifXmlManager
    {
        /// <summary>
        /// Selects which reader, list and save path the shared state belongs to; as the first
        /// member, MIF is also the value ImportStringType holds before any import.
        /// </summary>
        public enum ImportType
        {
            MIF,
            XML
        }

        public static readonly MifXmlManager Instance = new MifXmlManager();

        MifReader MifTextReader = new MifReader();
        XmlDocTextReader XmlTextReader = new XmlDocTextReader();
        /// <summary>
        /// Table built by the last import or found by LoadSerializer; while it is null, both save
        /// methods refuse to run.
        /// </summary>
        Microsoft.Office.Interop.Word.Table newTable;
        /// <summary>
        /// Items in file order; list index j is paired with table row j+1 when saving.
        /// </summary>
        List<MifTranslateItem> StringMifItemList = null; //读取的对象
        List<XmlNode> StringXmlNodeList = null; //读取的对象
        ImportType ImportStringType; //导入的Type类型
        string FileName = null;  //导入的文件名

        FrmProgressWindow ProgressWindow;

        #region private

        /// <summary>
        /// 检查打开前状态
        /// </summary>
        bool CheckOpen()
        {
            // Refuses when more than one table exists, because import, save and the '.mxdata'
            // state all work with a single table.
            if (Globals.ThisAddIn.ThisDocument.Tables.Count > 1)
            {
                Msg.ShowMsgBox("警告", "文档中含有多个表格不符合导入要求,请使用一个新文档进行此操作!", MsgType.Exclamation);
                return false;
            }
            if (Globals.ThisAddIn.ThisDocument.Tables.Count > 0)
            {
                //弹出提示窗体
                if (Msg.ShowMsgBox("警告", "导入时将会清空所有表格并删除之前数据!是否确定导入?", MsgType.YesOrNo) != DialogResult.Yes)
                {
                    return false;
                }
                else
                {
                    try
                    {
                        // The previous file name and table reference are cleared around the delete
                        // so a later save cannot target a table that is gone; if the delete
                        // throws, the reference is still dropped and the import goes on.
                        FileName = null;

                        Globals.ThisAddIn.ThisDocument.Tables[1].Delete();
                        newTable = null;

                    }
                    catch
                    {
                        newTable = null;
                    }
                }

            }
            return true;
        }

        #endregion

        #region public 读取

        /// <summary>
        /// 从MIF文件中打开文本
        /// </summary>
        public void OpenMif()
        {
            // Stops when the user declines clearing the existing table.
            if (!CheckOpen()) return;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "*.mif|*.mif";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The file name and import type are recorded as soon as a file is chosen, before
                // the reader reports whether it found any strings.
                FileName = ofd.FileName;
                ImportStringType = ImportType.MIF;

                MifTextReader.OpenMif(ofd.FileName);
                //填充文本数据
                if (MifTextReader.HasData)
                {
                    // Each item's text becomes one row in the same order, so SaveMif can pair rows
                    // with items by index.
                    StringMifItemList = MifTextReader.GetTranslateItems();

                    List<String> slist = new List<string>();
                    foreach (var item in StringMifItemList)
                    {
                        slist.Add(item.GetTranslateString());
                    }
                    try
                    {
                        //创建进度条
                        ProgressWindow = new FrmProgressWindow();
                        ProgressWindow.BackColor = System.Drawing.Color.AliceBlue;
                        // The progress window is shown with the document's window wrapper as its
                        // owner.
                        ProgressWindow.Show(new WordWin32Window(Globals.ThisAddIn.ThisDocument));

                        //填充表格
                        FillTable(slist);
                    }
                    catch (Exception ex)
                    {
                        Msg.ShowMsgBox("导入时出现异常,导入失败!");
                        PubFunction.TestMsg(ex);
                    }
                    finally
                    {
                        //关闭进度条
                        ProgressWindow.Close();
                    }

                }
            }
        }

        /// <summary>
        /// 从XML文件中打开文本
        /// </summary>
        public void OpenXml()
        {
            if (!CheckOpen()) return;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "*.xml|*.xml";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                FileName = ofd.FileName;
                ImportStringType = ImportType.XML;

                XmlTextReader.OpenXML(ofd.FileName);
                // Unlike the MIF path, the node list is stored even when empty; only a non-empty
                // list builds a table.
                StringXmlNodeList = XmlTextReader.GetTextXmlNode();
                //填充文本数据
                if (StringXmlNodeList.Count > 0)
                {
                    try
                    {
                        //创建进度条
                        ProgressWindow = new FrmProgressWindow();
                        ProgressWindow.BackColor = System.Drawing.Color.AliceBlue;
                        ProgressWindow.Show(new WordWin32Window(Globals.ThisAddIn.ThisDocument));

                        //填充表格
                        XmlToTable(StringXmlNodeList);
                    }
                    catch (NotSupportedException ex)
                    {
                        // A NotSupportedException's own message is shown directly, while any other
                        // exception gets the generic failure message plus diagnostic output.
                        Msg.ShowMsgBox(ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Msg.ShowMsgBox("导入时出现异常,导入失败!");
                        PubFunction.TestMsg(ex);
                    }
                    finally
                    {
                        //关闭进度条
                        ProgressWindow.Close();
                    }

                }
            }
        }

        /// <summary>
        /// Does nothing when no window exists. DoEvents lets the window repaint while the row loops
        /// run on the UI thread, and the 20 ms pause at 100 lets the final message show before the
        /// caller closes the window.
        /// </summary>
        void ReportProgress(int currentProgress, string txtInfo)
        {
            if (ProgressWindow != null)
            {
                ProgressWindow.ReportProgress(currentProgress, txtInfo);
                Application.DoEvents();
                System.Threading.Thread.Sleep(currentProgress == 100 ? 20 : 0);
            }
        }

        /// <summary>
        /// 创建表格
        /// </summary>
        void CreateWordTable(int rowCount)
        {
            // Missing.Value leaves the optional table-behavior arguments of Tables.Add at Word's
            // defaults; the range 0..0 puts the new table at the very start of the document.
            Object oMissing = System.Reflection.Missing.Value;
            Object start = 0, end = 0;
            Microsoft.Office.Interop.Word.Range myReadCountRng =Globals.ThisAddIn.ThisDocument.Range(ref start, ref end);
            newTable = Globals.ThisAddIn.ThisDocument.Tables.Add(myReadCountRng, rowCount, 1, ref oMissing, ref oMissing);
            newTable.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;
            newTable.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            //居左对齐
            newTable.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
        }

        /// <summary>
        /// 填充数据
        /// </summary>
        void FillTable(List<String> slist)
        {
            ReportProgress(0, String.Format("正在加载表格,共{0}条数据", slist.Count));
            CreateWordTable(slist.Count);
            ReportProgress(10, "准备写入");
            //填充数据
            for (int i = 0; i < slist.Count; i++)
            {
                String s = slist[i];
                // Word cell indices are 1-based, so list index i maps to row i+1.
                var newCell = newTable.Cell(i + 1, 1);
                var temp = newCell.Range;
                temp.Text = s;

                // Creation uses 0-10% and writing fills 10-100%: with 4 strings, row 1 gives 10 +
                // 0.25*90 = 32 after truncation and row 4 gives 100.
                int progress = (int)(10 + (double)(i + 1) / (slist.Count) * 90);
                ReportProgress(progress, String.Format(@"正在写入数据({0}/{1})", i + 1, slist.Count));
            }
            ReportProgress(100, "写入完成!");
        }
        #endregion

        #region public 写入
        public void SaveMif()
        {
            try
            {
                // Needs a MIF import with data and a table still attached; otherwise the user is
                // told to import first.
                if (ImportStringType == ImportType.MIF && MifTextReader.HasData && newTable != null)
                {
                    // Rows are matched to items by position, so any added or deleted row breaks
                    // the pairing and the save is refused.
                    if (StringMifItemList.Count == newTable.Rows.Count)
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.Filter = "*.mif|*.mif";
                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                //创建进度条
                                ProgressWindow = new FrmProgressWindow();
                                ProgressWindow.BackColor = System.Drawing.Color.AliceBlue;
                                ProgressWindow.Show(new WordWin32Window(Globals.ThisAddIn.ThisDocument));

                                for (int j = 0; j < newTable.Rows.Count; j++)
                                {
                                    Microsoft.Office.Interop.Word.Cell newCell = newTable.Cell(j + 1, 1);
                                    string newCellText = GetTranslationRangeText(newCell.Range);
                                    // Only rows whose text differs from the original are written
                                    // back into their item; unchanged items keep what was read.
                                    if (StringMifItemList[j].GetTranslateString() != newCellText)
                                    {
                                        MifItem mif = StringMifItemList[j].SetTranslateString(newCellText);
                                        if (mif.Id == "String")
                                        {
                                            if (Globals.ThisAddIn.DocumentConfig.TarLanID == 0x0804)
                                            {
                                                MifWriter.InsertStringChineseFont(mif);
                                            }
                                        }
                                    }

                                    // Reading rows spans 0-90%: with 200 rows, row 100 reports 45.
                                    int progress = (int)((double)(j + 1) / newTable.Rows.Count * 90);
                                    ReportProgress(progress, String.Format(@"正在读取数据({0}/{1})", j + 1, newTable.Rows.Count));
                                }
                                StringBuilder newMifContent = new StringBuilder();
                                // The whole MifItemList is written, not only the table items, so
                                // parts of the file that were never offered for translation are
                                // written out too.
                                foreach (var item in MifTextReader.MifItemList)
                                {
                                    newMifContent.AppendLine(item.ToString());
                                }
                                ReportProgress(95, "读取完成!正在保存...");
                                // Encoding.UTF8 writes a byte order mark at the start of the file.
                                System.IO.File.WriteAllText(sfd.FileName, newMifContent.ToString(), Encoding.UTF8);
                                ReportProgress(100, "保存成功");
                                Msg.ShowMsgBox("导出成功!");
                                //打开文档所在文件夹
                                Process.Start("Explorer", "/select,\"" + sfd.FileName + "\"");
                            }
                            catch (Exception ex)
                            {
                                // Errors after the file dialog are reported here with the method
                                // name; the outer catch covers failures before it, such as reading
                                // row counts.
                                PubFunction.TestMsg("SaveMif", ex);
                            }
                            finally
                            {
                                //关闭进度条
                                ProgressWindow.Close();
                            }

                        }
                    }
                    else
                    {
                        Msg.ShowMsgBox("表格出错,与导入的MIF文件不符合");
                    }
                }
                else
                {
                    Msg.ShowMsgBox("请先导入MIF文件");
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }
        /// <summary>
        /// 保存xml
        /// </summary>
        public void SaveXml()
        {
            try
            {
                if (ImportStringType == ImportType.XML && StringXmlNodeList.Count > 0 && newTable != null)
                {
                    if (StringXmlNodeList.Count == newTable.Rows.Count)
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.Filter = "*.xml|*.xml";
                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                //创建进度条
                                ProgressWindow = new FrmProgressWindow();
                                ProgressWindow.BackColor = System.Drawing.Color.AliceBlue;
                                ProgressWindow.Show(new WordWin32Window(Globals.ThisAddIn.ThisDocument));

                                for (int j = 0; j < newTable.Rows.Count; j++)
                                {
                                    Microsoft.Office.Interop.Word.Cell newCell = newTable.Cell(j + 1, 1);
                                    // A cell range ends with Word's end-of-cell mark; stopping one
                                    // character before End leaves it out of the text converted to
                                    // XML.
                                    Object start = newCell.Range.Start;
                                    Object end = newCell.Range.End - 1;
                                    Microsoft.Office.Interop.Word.Range newRange = newCell.Range.Document.Range(ref start, ref end);
                                    string newCellText = WordXmlManager.GetRangeXmlText(newRange);

                                    var oldNode = StringXmlNodeList[j];
                                    // A text node's Value holds plain characters, so HtmlDecode
                                    // turns entity references such as &amp; back into characters
                                    // before comparing; element content goes through InnerXml, so
                                    // the cell text must parse as an XML fragment or the
                                    // assignment throws and no file is written.
                                    if (oldNode.NodeType == XmlNodeType.Text)
                                    {
                                        newCellText = System.Net.WebUtility.HtmlDecode(newCellText);
                                        if (oldNode.Value != newCellText)
                                        {
                                            oldNode.Value = newCellText;
                                        }
                                    }
                                    else if (oldNode.InnerXml != newCellText)
                                    {
                                        oldNode.InnerXml = newCellText;
                                    }

                                    int progress = (int)((double)(j + 1) / newTable.Rows.Count * 90);
                                    ReportProgress(progress, String.Format(@"正在读取数据({0}/{1})", j + 1, newTable.Rows.Count));
                                }

                                ReportProgress(95, "读取完成!正在保存...");
                                // Writes the reader's document, whose nodes were edited in place
                                // in the loop above.
                                XmlTextReader.Save(sfd.FileName);
                                ReportProgress(100, "保存成功");
                                Msg.ShowMsgBox("导出成功!");
                                //打开文档所在文件夹
                                Process.Start("Explorer", "/select,\"" + sfd.FileName + "\"");
                            }
                            catch (Exception ex)
                            {
                                PubFunction.TestMsg("SaveXml", ex);
                            }
                            finally
                            {
                                //关闭进度条
                                ProgressWindow.Close();
                            }

                        }
                    }
                    else
                    {
                        Msg.ShowMsgBox("表格出错,与导入xml文件不符合");
                    }
                }
                else
                {
                    Msg.ShowMsgBox("请先导入xml文件");
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }
        #endregion

        #region public 静态方法

        /// <summary>
        /// 获取换行替换完成的txt
        /// </summary>
        public static string GetClearText(string src)
        {
            string TransText = src;
            // Null or empty input comes back as given.
            if (!string.IsNullOrEmpty(TransText))
            {
                TransText = TransText.Trim('\u0002');
                TransText = TransText.Replace("\r\u0007", "");
                TransText = TransText.Replace("\r", "");
                TransText = TransText.Replace("\u0007", "");
                TransText = TransText.Replace("\u0001\u0015", "");
                TransText = TransText.Replace("\u0001", "");
                TransText = TransText.Replace("\n", "");
                TransText = TransText.Replace("\u000B", "");

                TransText = TransText.Replace('\u0015', '`');
                TransText = TransText.Replace('\u0001', '`');
                TransText = TransText.Replace("`", "");
            }
            return TransText;
        }
        #endregion

        #region 序列化
        public void LoadSerializer()
        {
            try
            {
                if (SysConfig.Instance.ImportMifXml_enabled != 1) return;


                // The state file is named after the document's full path plus '.mxdata', the same
                // name SaveSerializer writes.
                string filePath = Globals.ThisAddIn.ThisDocument.FullName + ".mxdata";
                MXSerializer mis = SerializableHelper.LoadBinaryFile<MXSerializer>(filePath, true);
                // When no saved state is loaded, nothing is restored and no message is shown.
                if (mis != null)
                {
                    bool isload = false;
                    // Restoring is tried only when the document holds exactly one table, so the
                    // loop checks just that table.
                    if (Globals.ThisAddIn.ThisDocument.Tables.Count == 1)
                    {
                        foreach (Microsoft.Office.Interop.Word.Table table in Globals.ThisAddIn.ThisDocument.Tables)
                        {
                            if (mis.TypeName == ImportType.MIF.ToString())
                            {
                                MifSerializer ms = mis.Serializer as MifSerializer;
                                // A row count that no longer matches the saved item list means
                                // rows were added or removed; the state is not attached and the
                                // failure message follows.
                                if (table.Rows.Count != ms.CurrentStringMifItemList.Count)
                                {
                                    continue;
                                }
                                FileName = mis.FileName;
                                ImportStringType = ImportType.MIF;
                                newTable = table;

                                MifTextReader = ms.MifTextReader;
                                StringMifItemList = ms.CurrentStringMifItemList;
                                isload = true;
                                break;
                            }
                            else if (mis.TypeName == ImportType.XML.ToString())
                            {
                                XmlSerializer xs = mis.Serializer as XmlSerializer;
                                // The reader is reloaded and its nodes re-read because
                                // SaveSerializer stores only the XML reader, not the node list.
                                xs.XmlTextReader.LoadXML();
                                List<XmlNode> nodelist = xs.XmlTextReader.GetTextXmlNode();

                                if (table.Rows.Count == nodelist.Count)
                                {
                                    FileName = mis.FileName;
                                    ImportStringType = ImportType.XML;
                                    newTable = table;

                                    XmlTextReader = xs.XmlTextReader;
                                    StringXmlNodeList = nodelist;
                                    isload = true;
                                    break;
                                }
                            }


                        }
                    }
                    // With no table or more than one, isload stays false, so the failure message
                    // is shown as well.
                    if (isload)
                    {
                        Msg.ShowMsgBox(String.Format("加载{0}文件成功!", mis.TypeName));
                    }
                    else
                    {
                        Msg.ShowMsgBox(String.Format("加载{0}文件失败!文档与记录匹配不一致.", mis.TypeName));
                    }
                }
            }
            catch (Exception ex)
            {
                PubFunction.TestMsg(ex);
            }
        }

        public void SaveSerializer(Microsoft.Office.Interop.Word.Document doc)
        {
            if (SysConfig.Instance.ImportMifXml_enabled != 1) return;

            // Same '.mxdata' path that LoadSerializer reads.
            string filePath = doc.FullName + ".mxdata";
            if (doc.Tables.Count == 1)
            {
                // State is written when either reader holds data, but its type comes from
                // ImportStringType, the kind of the last import chosen.
                if (MifTextReader.HasData || XmlTextReader.Document != null)
                {
                    MXSerializer mis = new MXSerializer();
                    mis.FileName = FileName;
                    mis.TypeName = ImportStringType.ToString();
                    if (ImportStringType == ImportType.MIF)
                    {
                        MifSerializer ms = new MifSerializer();
                        ms.MifTextReader = MifTextReader;
                        ms.CurrentStringMifItemList = StringMifItemList;
                        mis.Serializer = ms;
                    }
                    else
                    {
                        // For XML only the reader is kept; LoadSerializer rebuilds the node list
                        // from it.
                        XmlSerializer xs = new XmlSerializer();
                        xs.XmlTextReader = XmlTextReader;
                        mis.Serializer = xs;
                    }

                    SerializableHelper.SaveAsBinary(mis, filePath, true);
                    return;
                }
            }
            // Reached when there is not exactly one table or nothing was imported: any older state
            // file is deleted so it cannot be attached to this document later, and delete errors
            // are ignored.
            try
            {
                //只有当表格数量与之前保存
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch { }
        }
        #endregion
    }
}
