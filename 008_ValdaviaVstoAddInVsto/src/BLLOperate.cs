/*
 * Provides the workbook-level operations of an Excel add-in. It duplicates worksheets into
 * hidden/visible pairs linked through SelfID and ParentID custom properties, and creates a hidden
 * configuration sheet. It maps keyboard shortcuts to ribbon handlers, and saves, reads and prunes
 * translation records through TranslateBLL. Most methods reach the active workbook through
 * Globals.ThisAddIn and only log exceptions with PubFunction.TestMsg; RemoveInvalidateRecords
 * rethrows instead. OpenTransDB and RemoveInvalidateRecords both overwrite
 * TranslateBLL.Instance.ConnectionString, so later TranslateBLL calls use whichever database file
 * was set last.
 */
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using System;

using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using System.Reflection;
using System.Windows.Forms;
using System.Management; // 位于 System.Management.dll 组件中


using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;

using Valdavia.Framework.Business;
using Valdavia.Framework.Utility;
using Valdavia.VstoAddIn.Vsto;

namespace Valdavia.VstoAddIn.Vsto
{
	public class BLLOperate
	{

		/// <summary>
		/// Eagerly created shared instance returned by Instance; the class keeps no instance
		/// fields, so instances made through the public constructor behave the same.
		/// </summary>
		private static BLLOperate _Instance = new BLLOperate();
		public static BLLOperate Instance
		{
			get { return _Instance; }
		}
		#region 构造函数
		public BLLOperate()
		{
		}
		#endregion
		#region 清除sheet表所有属性值
		public void ClearSheetCusProperty(Excel.Worksheet aSheet)
		{
			// Properties are gathered first and deleted in a second pass so the COM collection is
			// not changed while it is being enumerated.
			List<Excel.CustomProperty> props = new List<Excel.CustomProperty>();
			foreach (Excel.CustomProperty c in aSheet.CustomProperties)
			{
				props.Add(c);
			}
			foreach (Excel.CustomProperty c in props)
			{
				c.Delete();
			}
		}
		#endregion
		#region 复制sheet表
		/// <summary>
		/// Copies each visible sheet, then renames and hides the copy. The hidden copy is tagged as
		/// the parent (ParentID " ") and the visible original as its child. The child's ParentID
		/// holds the parent's SelfID.
		/// </summary>
		public void CopySheetsNew()
		{
			try
			{
				DocumentConfig documentConfig = Globals.ThisAddIn.DocumentConfig;
				string p_LastSheetName = "";
				string copyName = "";
				Excel.Sheets aSheets = (Excel.Sheets)Globals.ThisAddIn.ActivedWorkBook.Worksheets;
				Excel.Worksheet sheet = null;
                Excel.Worksheet Fsheet = null;

                // Snapshot of the sheets as they were before any copy, used only to test whether a
                // candidate name is already taken.
                List<Excel.Worksheet> li = new List<Excel.Worksheet>();
                foreach (Excel.Worksheet item in aSheets)
                {
                    li.Add(item);
                }

				foreach (Excel.Worksheet aSheet in aSheets)
				{
					if (aSheet.Visible != Excel.XlSheetVisibility.xlSheetHidden)
					{
						sheet = aSheet;
						// Passing the sheet as the After argument places the copy directly behind
						// the original, which is why sheet.Next is taken as the copy below.
						sheet.Copy(Type.Missing, sheet);

						p_LastSheetName = sheet.Name;

						Fsheet = (Excel.Worksheet)sheet.Next;
                        int index = 0;
						// Asks CommonHelper.ReName for a name until it matches no sheet in the
						// snapshot. The index counter stops the loop once it exceeds
						// aSheets.Count, and the last candidate is used even if it still collides.
						while (true)
						{
							copyName = CommonHelper.ReName(p_LastSheetName);
                            Excel.Worksheet find = li.Find(ws => ws.Name == copyName);
                            if (find == null || index > aSheets.Count)
                            {
                                break;
                            }
                            ++index;
						}

						if (Fsheet != null)
						{
							Fsheet.Name = copyName;
							Fsheet.Visible = Excel.XlSheetVisibility.xlSheetHidden;
						}
						// Both sheets are cleared before the new pair is added, so each holds only
						// the SelfID and ParentID written here.
						this.ClearSheetCusProperty(Fsheet);
						this.ClearSheetCusProperty(sheet);

						string fsheetSelfId = Guid.NewGuid().ToString();

						// The parent gets a blank ParentID and the child stores the parent's
						// SelfID; this pair is how a visible sheet finds its hidden counterpart.
						Fsheet.CustomProperties.Add("SelfID", fsheetSelfId);
						Fsheet.CustomProperties.Add("ParentID", " ");

						string psheetSelfId = Guid.NewGuid().ToString();
						sheet.CustomProperties.Add("SelfID", psheetSelfId);
						sheet.CustomProperties.Add("ParentID", fsheetSelfId);
					}
				}
			}
			catch (Exception e)
			{
				PubFunction.TestMsg(e.ToString());
			}
		}
		#endregion
		#region 复制sheet表
        /// <summary>
        /// Copies every sheet present at the start, hidden ones included. The original becomes the
        /// hidden parent under a ReName-generated name, and the copy takes over the original name
        /// and stays visible.
        /// </summary>
        public void CopySheets()
		{
			try
			{
				DocumentConfig documentConfig = Globals.ThisAddIn.DocumentConfig;
				string p_LastSheetName = "";
				Excel.Sheets aSheets = (Excel.Sheets)Globals.ThisAddIn.ActivedWorkBook.Worksheets;
				Excel.Worksheet sheet;

                // Names and sheets are captured before copying, so the loop walks only the
                // original sheets and the name test ignores copies made during this call.
                List<string> li = new List<string>();
                List<Excel.Worksheet> startSheets = new List<Excel.Worksheet>();
                foreach (Excel.Worksheet item in aSheets)
                {
                    li.Add(item.Name);
                    startSheets.Add(item);
                }

				foreach (Microsoft.Office.Interop.Excel.Worksheet aSheet in startSheets)
				{
					// The tab colour is cleared before Copy so both sheets of the pair start
					// without one.
					aSheet.Tab.ColorIndex = Excel.XlColorIndex.xlColorIndexNone;
					p_LastSheetName = aSheet.Name;

					aSheet.Copy(Type.Missing, aSheet);

					string FlastName = "";
					// Excel names a copied sheet "Name (n)" with the first free n from 2. The
					// first such name missing from the snapshot is taken to be the copy. Example:
					// with "Data" and "Data (2)" already present, the copy of "Data" is looked up
					// as "Data (3)".
					for (int i = 2; i < 100; i++)
					{
						FlastName = p_LastSheetName+ " (" + i.ToString() + ")";

						if (li.IndexOf(FlastName) < 0)
						{
							break;
						}
					}
					sheet = (Excel.Worksheet)aSheets.get_Item(FlastName);

					// The original must give up its name first, because Excel rejects two sheets
					// with the same name; swapping these two lines would make the second
					// assignment fail.
					aSheet.Name = CommonHelper.ReName(p_LastSheetName); ;
					sheet.Name = p_LastSheetName;
					aSheet.Visible = Excel.XlSheetVisibility.xlSheetHidden;
					this.ClearSheetCusProperty(aSheet);
					this.ClearSheetCusProperty(sheet);

					string fsheetSelfId = Guid.NewGuid().ToString();
					aSheet.CustomProperties.Add("SelfID", fsheetSelfId);
					aSheet.CustomProperties.Add("ParentID", " ");

					string psheetSelfId = Guid.NewGuid().ToString();
					sheet.CustomProperties.Add("SelfID", psheetSelfId);
					sheet.CustomProperties.Add("ParentID", fsheetSelfId);

				}
			}
			catch (Exception e)
			{
				PubFunction.TestMsg(e.ToString());
			}
		}
		#endregion

		#region CallBack回调函数 保存文件选项
		/// <summary>
		/// Pushes the translation mode stored in the document configuration into the shared
		/// ExcelSpirit instance.
		/// </summary>
		public void OnCallBackSaveOption()
		{
			DocumentConfig dc = Globals.ThisAddIn.DocumentConfig;
			ExcelSpirit.Instance.TransMode = dc.TransModeForExcel;
		}
		#endregion

		#region 创建隐藏表tcat
		public void AddTCATSheet()
		{
			try
			{
				Excel.Sheets aSheets = (Excel.Sheets)Globals.ThisAddIn.ActivedWorkBook.Worksheets;
				// Adds one worksheet with no Before or After argument, so Excel places it at its
				// default position.
				Excel.Worksheet sheet = (Excel.Worksheet)aSheets.Add(Type.Missing, Type.Missing, 1, Type.Missing);
				// This fixed name is the one WorksheetExists searches for. If a sheet already has
				// it, the assignment throws and the exception is only logged. The added sheet then
				// keeps its default name and gets none of the properties below.
				sheet.Name = "Sheet_Valdavia_TCAT_Info";
				sheet.Visible = Excel.XlSheetVisibility.xlSheetHidden;
				PubFunction.TestMsg("add tcat sheet:", sheet.Name);
				PubFunction.TestMsg("tcat sheet visible:", sheet.Visible.ToString());
				ExcelHelper.LogWorkbook("add tcat wb:", Globals.ThisAddIn.ActivedWorkBook);

				string guid = System.Guid.NewGuid().ToString();
				// 增加sheet表属性
				sheet.CustomProperties.Add("SelfID", guid);
				// ParentID "TCAT_Config" marks this sheet as the configuration sheet rather than
				// one half of a copied pair.
				sheet.CustomProperties.Add("ParentID", "TCAT_Config");

				string fileName = System.Guid.NewGuid().ToString() + ".txt";
				// 增加配置识别属性
				sheet.CustomProperties.Add("SrcFileName", fileName);

				// Source and target file names are separate random GUIDs with a .txt suffix, so
				// each workbook gets its own pair of names.
				fileName = System.Guid.NewGuid().ToString() + ".txt";
				sheet.CustomProperties.Add("TarFileName", fileName);
			}
			catch (Exception e)
			{
				PubFunction.TestMsg(e);
			}
		}
		#endregion

		#region 激活第一个sheet表
		public void ActiveFirstSheet()
		{
			try
			{
				Excel.Sheets aSheets = (Excel.Sheets)Globals.ThisAddIn.ActivedWorkBook.Worksheets;
				// The Sheets collection is 1-based, so index 1 is the first sheet in tab order.
				Excel.Worksheet sheet = (Excel.Worksheet)aSheets[1];
				sheet.Activate();
			}
			catch (Exception e)
			{
				PubFunction.TestMsg(e);
			}
		} 
		#endregion

		#region CallBack回调函数 判断是否存在隐藏表Sheet_Valdavia_TCAT_Info
		/// <summary>
		/// CallBack回调函数 判断是否存在隐藏表Sheet_Valdavia_TCAT_Info
		/// </summary>
		/// <returns></returns>
		public bool WorksheetExists(string SheetName)
		{
			// The check uses the fixed name Sheet_Valdavia_TCAT_Info. It first scans names, then
			// fetches the sheet by that name as a second check.
			Excel.Sheets worksheets = (Excel.Sheets)Globals.ThisAddIn.ActivedWorkBook.Worksheets;
			bool WorksheetExists = false;
			foreach (Excel.Worksheet item in worksheets)
			{
				if (item.Name == "Sheet_Valdavia_TCAT_Info")
				{
					WorksheetExists = true;
					break;
				}
			}
			if (WorksheetExists)
			{
				Excel.Workbook wb = Globals.ThisAddIn.ActivedWorkBook;
				#region 判断是否存在
				try
				{
					Excel.Worksheet sheet = (Excel.Worksheet)wb.Sheets["Sheet_Valdavia_TCAT_Info"];
				}
				catch (System.Runtime.InteropServices.COMException ce)
				{
					// Only these two COM error codes reset the result to false; any other
					// COMException leaves it true, while non-COM exceptions reset it and are
					// logged.
					if (ce.ErrorCode == -2146827864 ||
								ce.ErrorCode == -2147352565)
					{
						WorksheetExists = false;
					}
				}
				catch (Exception ex1)
				{
					WorksheetExists = false;
					PubFunction.TestMsg(ex1);
				}
				#endregion
			}
			return WorksheetExists;
		} 
		#endregion
		#region CallBack回调函数 保存数据
		public void OnCallBackSaveData(
			List<Translate> listTranslate)
		{
				string errMsg;
				TranslateBLL.Instance.BatchAddRecord(listTranslate,out errMsg);
				// A non-empty error message from the batch insert is shown to the user, but the
				// record count is logged either way.
				if (errMsg!= string.Empty)
				{
					FrmMsg.Show("插入数据错误",errMsg, MsgType.Error);
				}
				
				PubFunction.TestMsg("OnCallBackSaveData BatchAddRecord count:"+listTranslate.Count);
			
		} 
		#endregion
		#region CallBack回调函数 读取数据
		/// <summary>
		/// CallBack回调函数 
		/// 读取数据
		/// </summary>
		/// <param name="sheetID"></param>
		/// <param name="cellAddr"></param>
		public bool OnCallBackReadData(string sheetID, string cellAddr,
				out string[] srcArr, out string[] tarArr)
		{
			try
			{
				// Returns ReadData's result directly. Any exception lands in the recovery path
				// below, which sets both out arrays to null and always returns false.
				return TranslateBLL.Instance.ReadData(sheetID, cellAddr, out srcArr, out tarArr);
			}
			catch (Exception e)
			{
				PubFunction.TestMsg(e);
				DocumentConfig dc = Globals.ThisAddIn.DocumentConfig;
				srcArr = null;
				tarArr = null;
				string sDBFile = dc.TransDBFile;
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.Append("");
				builder.Append(MultiLanSwitchMana.GetALanguageText("从数据库文件：")+sDBFile);
				builder.Append(Environment.NewLine);
				builder.Append(Environment.NewLine);
				// When LanID is 2052 the whole sentence is appended as written with its trailing
				// suffix; for other languages only the prefix goes through GetALanguageText.
				if (MultiLanSwitchMana.LanID == 2052)
				{
					builder.Append("读取不到 SheetID:" + sheetID + ",CellAddress:" + cellAddr + "的数据！");
				}
				else
				{
					builder.Append(MultiLanSwitchMana.GetALanguageText("读取不到 SheetID:") + sheetID + ",CellAddress:" + cellAddr);
				}
				
				builder.Append(Environment.NewLine);
				builder.Append(Environment.NewLine);
				builder.Append(MultiLanSwitchMana.GetALanguageText("请用户查找以下原因："));
				builder.Append(Environment.NewLine);
				builder.Append(MultiLanSwitchMana.GetALanguageText("1.不要删除或移除原稿件的数据库文件。"));
				builder.Append(Environment.NewLine);
				builder.Append(MultiLanSwitchMana.GetALanguageText("2.不要人为的清除数据库文件的内容。"));
				builder.Append(Environment.NewLine);
				builder.Append(MultiLanSwitchMana.GetALanguageText("3.在该稿件同级目录下有与稿件相同名字的数据库dat文件，但这个数据库文件不属于该稿件的。"));
				builder.Append(Environment.NewLine);
				builder.Append(Environment.NewLine);
				builder.Append(MultiLanSwitchMana.GetALanguageText("请找回数据库文件，或者交由系统自动处理！"));
				builder.Append(Environment.NewLine);
				builder.Append(MultiLanSwitchMana.GetALanguageText("在您按确定后，本系统帮你自动创建数据库文件，但是同名的数据库文件将覆盖，请做好备份！"));
				builder.Append(Environment.NewLine);

				// In team-work mode the database file is deleted and recreated without asking and
				// the built message is not shown. Otherwise the user must confirm with Yes first.
				if (Globals.ThisAddIn.IsTeamWork(dc))
				{
					try
					{
						if (!string.IsNullOrEmpty(sDBFile))
						{
							PubFunction.TestMsg("OnCallBackReadData 读取数据失败",
								"创建数据表:" + sDBFile);

							if (File.Exists(sDBFile))
							{
								// The existing file is deleted before OpenTransDB so the tables
								// are created in a new, empty file.
								File.Delete(sDBFile);
							}
							this.OpenTransDB(sDBFile);
						}
					}
					catch (Exception err)
					{
						PubFunction.TestMsg(err);
					}

				}
				else if (Msg.ShowMsgBox("读取数据失败", builder.ToString(), MsgType.Confirm) == DialogResult.Yes)
				{
					try
					{
						if (!string.IsNullOrEmpty(sDBFile))
						{
							PubFunction.TestMsg("OnCallBackReadData 读取数据失败",
								"创建数据表:" + sDBFile);

							if (File.Exists(sDBFile))
							{
								File.Delete(sDBFile);
							}
							this.OpenTransDB(sDBFile);
						}
					}
					catch (Exception err)
					{
						PubFunction.TestMsg(err);
					}
				}
				return false;
			}

		}
		#endregion
		#region 打开数据库文件，创建数据表
		/// <summary>
		/// 打开数据库文件，创建数据表
		/// </summary>
		/// <param name="sDBFile">数据库全文件名</param>
		public void OpenTransDB(string sDBFile)
		{
			PubFunction.TestMsg("创建了数据库文件：" + sDBFile);
			// Sets the connection string before CreateTables, and it stays set for every later
			// TranslateBLL call. A creation failure is shown in a dialog instead of being thrown.
			TranslateBLL.Instance.ConnectionString = "Data Source=" + sDBFile;
			string errMsg=string.Empty;
			TranslateBLL.Instance.CreateTables(sDBFile , out errMsg);
			if (errMsg != string.Empty)
			{
				FrmMsg.Show("创建数据表失败", errMsg, MsgType.Error);
			}
		}
		#endregion
		#region 菜单栏启用
		/// <summary>
		/// 菜单栏启用
		/// </summary>
		/// <param name="bVisible">是否可见</param>
		public void MakeElpTaskPanelDispay(bool bVisible)
		{
			// Forwards the visibility flag to the add-in's ElpTaskPaneDisplay.
			Globals.ThisAddIn.ElpTaskPaneDisplay(bVisible);
		}
		#endregion
		#region 设置按钮功能开放
		/// <summary>
		/// 设置按钮功能开放
		/// </summary>
		/// <param name="bVisible">是否可见</param>
		public void MakeTaskPaneDisplay(bool bVisible)
		{
			// Forwards the visibility flag to the add-in's TaskPaneDisplay.
			Globals.ThisAddIn.TaskPaneDisplay(bVisible);
		}
		#endregion
		#region 创建临时工作目录
		/// <summary>
		/// 创建临时工作目录
		/// </summary>
		public void CheckEnvironment()
		{
			// The folder name is appended with no separator, so WorkPath must end with a path
			// separator for Temp and WorkTemp to be created inside it.
			string path = PubFunction.WorkPath() + "Temp";
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			string path1 = PubFunction.WorkPath() + "WorkTemp";
			if (!Directory.Exists(path1))
			{
				Directory.CreateDirectory(path1);
			}
		} 
		#endregion

		#region 删除无效记录
		/// <summary>
		/// 删除无效记录 非协作模式
		/// </summary>
		public void RemoveInvalidateRecords(string sDBFile)
		{
			try
			{
				// Keeps only translation rows whose SheetID matches the SelfID of a sheet still in
				// the active workbook.
				string sheetIDs = string.Empty;
				System.Text.StringBuilder b1 = new System.Text.StringBuilder();
				Excel.Sheets aSheets = (Excel.Sheets)Globals.ThisAddIn.ActivedWorkBook.Worksheets;
				if (aSheets != null)
				{
					foreach (Excel.Worksheet aSheet in aSheets)
					{
						string sheetId=TranslateBLL.Instance.GetSheetPropertyValue(aSheet,"SelfID");
						if (!string.IsNullOrEmpty(sheetId))
						{
							b1.Append("'");
							// Each ID becomes a quoted SQL literal with embedded single quotes
							// doubled. Example: IDs a and b'c build "'a','b''c',", and removing
							// the last comma gives "'a','b''c'".
							b1.Append(sheetId.Replace("'", "''"));
							b1.Append("'");
							b1.Append(",");
						}
					}
					sheetIDs=b1.ToString();
					if(sheetIDs.Contains(","))
					{
						sheetIDs = sheetIDs.Remove(sheetIDs.LastIndexOf(",")); 
					}
				}
				// If no sheet has a SelfID the list stays empty and nothing is deleted, instead of
				// running "not in ()".
				if (!string.IsNullOrEmpty(sheetIDs))
				{
					TranslateBLL.Instance.ConnectionString = "Data Source=" + sDBFile;
					string wherePhrase = "delete from [TbTranslate] where SheetID not in (" + sheetIDs + ")"; ;
					TranslateBLL.Instance.DeleteRecord(wherePhrase);
				}
			}
			catch (Exception e)
			{
				// Unlike the other methods, failures here go back to the caller rather than being
				// logged.
				throw e;
			}
		} 
		#endregion

		#region KeyDown KeyUp 回调函数
		/// <summary>
		/// KeyDown KeyUp 回调函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		public void OnKeyDownEventHandler(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            try
            {
                bool isCooperativeWork = Globals.ThisAddIn.IsCooperativeWork();
				// The pressed keys are turned into a string and compared against each configured
				// shortcut in turn. The first match wins, so if two shortcuts share a key
				// combination only the earlier branch runs.
				string p_myHotKKey = KeyboardShortcutsHelper.Instance.OrganizeSysKeyboardShortcuts(e);
				string p_myKeyDialogTransOrg = KeyboardShortcutsHelper.Instance.TranslationAssistantShortcut;//翻译助手快捷键
				string p_myKeySetting = KeyboardShortcutsHelper.Instance.ToSetPropertiesShortcut;//设置快捷键
				string p_AuxiliaryTranslationShortcut = KeyboardShortcutsHelper.Instance.AuxiliaryTranslationShortcut;//辅助翻译快捷键
				string p_AutomaticTranslationShortcut = KeyboardShortcutsHelper.Instance.AutomaticTranslationShortcut;	//自动翻译快捷键
				string p_PreviewTheMachineTranslationShortcut = KeyboardShortcutsHelper.Instance.PreviewTheMachineTranslationShortcut;//预览自动翻译快捷键
				string p_AddTermsShortcut = KeyboardShortcutsHelper.Instance.AddTermsShortcut;//添加术语库快捷键
				string p_ExportTranslationDraftShortcut = KeyboardShortcutsHelper.Instance.ExportTranslationDraftShortcut;//导出译稿快捷键
				string p_CorpusManagementShortcut = KeyboardShortcutsHelper.Instance.CorpusManagementShortcut;//语料库管理快捷键
				string p_ViewProjectTermShortcut = KeyboardShortcutsHelper.Instance.ViewProjectTermShortcut;//查看项目术语快捷键
				string p_ViewProjectQuestionedShortcut = KeyboardShortcutsHelper.Instance.ViewProjectQuestionedShortcut;//查看项目疑问快捷键
				string p_HelpInformationShortcut = KeyboardShortcutsHelper.Instance.HelpInformationShortcut;//帮助信息快捷键
				string p_AboutTCloudShortcut = KeyboardShortcutsHelper.Instance.AboutTCloudShortcut;//关于T-Cloud快捷键
				string p_FeedbackShortcut = KeyboardShortcutsHelper.Instance.FeedbackShortcut;//意见反馈快捷键
				string p_BatchReplacementShortcut = KeyboardShortcutsHelper.Instance.BatchReplacementShortcut;//批量替换快捷键
				string p_SubmitRevisedCorpusShortcut = KeyboardShortcutsHelper.Instance.SubmitRevisedCorpusShortcut;//提交修订的术语层语料快捷键
				string p_ReleaseInfoShortcut = KeyboardShortcutsHelper.Instance.ReleaseInfoShortcut;//版本快捷键
				// Ribbon handlers get a null control and true for the second argument, the same
				// for every shortcut.
				IRibbonControl control = null;
				bool nVisible = true;
				if (p_myHotKKey == p_myKeyDialogTransOrg)
				{//翻译助手
					Globals.ThisAddIn.Ribbon.TranslateAssistant_Click(control, nVisible);
				}
				else if (p_myHotKKey == p_myKeySetting)//设置
				{
					// The settings handler is skipped while the ribbon's setOptStage flag is true.
					if (!Globals.ThisAddIn.Ribbon.setOptStage)
					{
						Globals.ThisAddIn.Ribbon.Setting_Click(control, nVisible);
					}
				}
				else if (p_myHotKKey == p_AuxiliaryTranslationShortcut)//辅助翻译
				{
					Globals.ThisAddIn.Ribbon.AssistedTranslate_Click(control, nVisible);
				}
				else if (p_myHotKKey == p_AutomaticTranslationShortcut)//自动翻译
				{
					// Automatic translation is skipped while the ribbon's autoTransStage flag is
					// true.
					if (!Globals.ThisAddIn.Ribbon.autoTransStage)
					{
						Globals.ThisAddIn.Ribbon.AutoTranslate_Click(control, nVisible);
					}
				}
				else if (p_myHotKKey == p_PreviewTheMachineTranslationShortcut)//预览自动翻译
				{
					Globals.ThisAddIn.Ribbon.btn_ViewMTTranslate_Click(control, nVisible);
				}
				else if (p_myHotKKey == p_AddTermsShortcut)//添加术语库
				{
					Globals.ThisAddIn.Ribbon.AddTerm_Click(control, nVisible);
				}
				else if (p_myHotKKey == p_ExportTranslationDraftShortcut)//导出译稿
				{
					Globals.ThisAddIn.Ribbon.Btn_ExportFile_Click(control, nVisible);
				}
				else if (p_myHotKKey == p_CorpusManagementShortcut)//语料库管理
				{
					Globals.ThisAddIn.Ribbon.btn_CAM_Click(control, nVisible);
				}
				else if (p_myHotKKey == p_ViewProjectTermShortcut)//查看项目术语
				{
					// Project terms open only when the feature flag equals 1 and the add-in
					// reports cooperative work; the project questions branch below uses the same
					// two checks.
					if (SysConfig.Instance.ViewProjectTerm_enabled == 1)
					{
						if (isCooperativeWork)
						{
							Globals.ThisAddIn.Ribbon.btnViewProjectTerm_Click(control, nVisible);
						}
					}
				}
				else if (p_myHotKKey == p_ViewProjectQuestionedShortcut)//查看项目疑问
				{
					if (SysConfig.Instance.ViewProjectQuestion_enabled == 1)
					{
						if (isCooperativeWork)
						{
							Globals.ThisAddIn.Ribbon.btnViewProjectQuestion_Click(control, nVisible);
						}
					}
				}
				else if (p_myHotKKey == p_HelpInformationShortcut)//帮助信息
				{
					// Help, feedback and release information each open only when their SysConfig
					// flag equals 1.
					if (SysConfig.Instance.Helpshow_enabled == 1)
					{
						Globals.ThisAddIn.Ribbon.btn_Help_Click(control, nVisible);
					}
				}
				else if (p_myHotKKey == p_AboutTCloudShortcut)//关于T-Cloud
				{
					// The About dialog opens for every SystemVer value except "TYZJ".
					if (SysConfig.Instance.SystemVer != "TYZJ")
					{
						Globals.ThisAddIn.Ribbon.btn_About_Click(control, nVisible);
					}

				}
				else if (p_myHotKKey == p_FeedbackShortcut)//意见反馈
				{
					if (SysConfig.Instance.FeedBackshow_enabled == 1)
					{
						Globals.ThisAddIn.Ribbon.Btn_FeedBack_Click(control, nVisible);
					}
				}
				else if (p_myHotKKey == p_ReleaseInfoShortcut)//版本信息
				{
					if (SysConfig.Instance.Infomationshow_enabled == 1)
					{
						Globals.ThisAddIn.Ribbon.Btn_Info_Click(control, nVisible);
					}
				}
			}
            catch (Exception ex)
            {
                // Any exception from shortcut handling or the ribbon handlers is logged and does
                // not reach Excel's key event.
                PubFunction.TestMsg(ex);
            }
		}

		public void OnKeyUpEventHandler(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		#endregion

		#region 显示隐藏sheet表
		/// <summary>
		/// 显示隐藏sheet表
		/// </summary>
		public void ShowHidden()
		{
			Excel.Sheets aSheets = (Excel.Sheets)Globals.ThisAddIn.ActivedWorkBook.Worksheets;
			if (aSheets != null)
			{
				foreach (Excel.Worksheet aSheet in aSheets)
				{
					// Only xlSheetHidden sheets are made visible; sheets set to xlSheetVeryHidden
					// are left as they are.
					if (aSheet.Visible == Excel.XlSheetVisibility.xlSheetHidden)
					{
						aSheet.Visible = Excel.XlSheetVisibility.xlSheetVisible;
					}
				}
			}
		} 
		#endregion

		#region 启动proTQ程序
		/// <summary>
		/// 启动proTQ程序
		/// </summary>
		/// <param name="bSuccess"></param>
		public void StartElpTask(ref bool bSuccess)
		{
			// Launches proTQ.exe from the work path with an empty argument string.
			String strFile = PubFunction.WorkPath() + "proTQ.exe";
			PubFunction.ShellExec(strFile, "");
		} 
		#endregion
	}
}
