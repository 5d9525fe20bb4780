/*
 * Stores translation records for worksheet cells in a SQLite table named TbTranslate and writes
 * them back into an existing Excel workbook. Every caller shares one instance, which wraps an
 * SQLite helper whose connection string is set through ConnectionString. GetSingle, ReadStringData
 * and UpdateData fill that string from the add-in's document config when it is empty. The
 * record-writing, lookup, batch, export and table-creation methods use whatever string the helper
 * already holds. Export runs in three steps: a count and a sorted read of translated cells,
 * GetDataTableFrom2 folding the rows into one text per cell, and ExcelExport writing those texts
 * into the matching worksheets while reporting progress to a BackgroundWorker. Src and Tar are
 * stored as byte arrays and decoded as UTF-8 on every read.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Valdavia.Framework.Business;
using System.Data.SQLite;
using System.IO;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Data;

namespace Valdavia.VstoAddIn.Vsto
{
    public class TranslateBLL
    {
        #region 构造

        private TranslateBLL()
        {

        }

        /// <summary>
        /// Together with the private constructor this makes the class a singleton, so every caller
        /// shares the same helper, connection string and Excel handler.
        /// </summary>
        private static TranslateBLL _Instance = new TranslateBLL();
        public static TranslateBLL Instance
        {
            get
            {
                return _Instance;
            }
        }

        #endregion


        #region 字段

        /// <summary>
        /// Owns the connection string used by every query here. It changes only through the
        /// ConnectionString setter, which the lazy set-up in GetSingle, ReadStringData and
        /// UpdateData also goes through.
        /// </summary>
        SQLiteHelperCls SQLiteHelper = new SQLiteHelperCls();

        /// <summary>
        /// Shared Excel handler: GetWorkSheetByID scans its Wss collection, and ExcelExport opens,
        /// saves and closes the workbook through it.
        /// </summary>
        ExcelEdit excelHandler = ExcelEdit.Instance;

        #endregion

        #region 属性

        string _ConnectionString = "";
        public string ConnectionString
        {
            get { return _ConnectionString; }
            // Keeps the helper's connection string in step with this property; assigning only the
            // backing field would leave later queries pointing at the old database.
            set
            {
                _ConnectionString = value;
                SQLiteHelper.connectionString = value;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// Runs the caller's SQL text exactly as given; any failure reaches the caller as an
        /// exception.
        /// </summary>
        public void DeleteRecord(string deleteSql)
        {
            try
            {
                SQLiteHelper.ExecuteSql(deleteSql);
            }
            catch(Exception ex)
            {
                throw ex;
            }
           
        }

        /// <summary>
        /// Returns true whenever the helper yields a non-null single value for the query. The
        /// connection string must already be set, because this method does not fill it in.
        /// </summary>
        public bool FindARecord(string sSql)
        {
            bool isFind = false;

            object obj = SQLiteHelper.GetSingle(sSql);
            if (obj != null)
            {
                isFind = true;
            }
            return isFind;
        }



        public Object GetSingle(string sSql)
        {
            // When the connection string is empty or whitespace, it is built as "Data Source="
            // plus the document config's TransDBFile. This lets the first call after start-up open
            // the translation database.
            if (string.IsNullOrEmpty(Instance.ConnectionString.Trim()))
            {
                DocumentConfig aDocConfig = Globals.ThisAddIn.DocumentConfig;
                ConnectionString = "Data Source=" + aDocConfig.TransDBFile;
            }

            Object obj = SQLiteHelper.GetSingle(sSql);

            return obj;
        }



        /// <summary>
        /// 读取软件自定义格式的表单属性字符串数据
        /// </summary>
        /// <param name="sql">查询的字段为Byte格式</param>
        /// <returns></returns>
        public ArrayList ReadStringData(string sql)
        {
            // 初始化数据连接
            if (string.IsNullOrEmpty(Instance.ConnectionString.Trim()))
            {
                DocumentConfig aDocConfig = Globals.ThisAddIn.DocumentConfig;
                ConnectionString = "Data Source=" + aDocConfig.TransDBFile;
            }

            ArrayList arr = new ArrayList();
            // Each row must carry a column named Src holding a byte array, which is decoded as
            // UTF-8. The query must therefore select Src, whatever else it returns.
            SQLiteDataReader sdr = SQLiteHelper.ExecuteReader(sql);
            while (sdr.Read())
            {
                string strx = Encoding.UTF8.GetString((byte[])sdr["Src"]);
                arr.Add(strx);
            }
            if (!sdr.IsClosed)
            {
                sdr.Close();
            }
            return arr;
        }

        // 修改数据
        public int UpdateData(string sql)
        {
            // Uses the same lazy connection set-up as GetSingle, then returns whatever the
            // helper's ExecuteSql gives back for the statement.
            if (string.IsNullOrEmpty(Instance.ConnectionString.Trim()))
            {
                DocumentConfig aDocConfig = Globals.ThisAddIn.DocumentConfig;
                ConnectionString = "Data Source=" + aDocConfig.TransDBFile;
            }

            return SQLiteHelper.ExecuteSql(sql);
        }

        /// <summary>
        /// 向系统翻译表增加一条数据记录
        /// </summary>
        /// <param name="translate"></param>
        public void AddRecord(Translate translate)
        {
            // Looks for an existing row by the key SheetID, CellAddr and CellInterNo. The values
            // are bound as parameters, so quotes in them need no escaping.
            SQLiteParameter[] para = new SQLiteParameter[3];
            para[0] = new SQLiteParameter("@SheetID", System.Data.DbType.String);
            para[0].Value = translate.SheetID;
            para[1] = new SQLiteParameter("@CellAddr", System.Data.DbType.String);
            para[1].Value = translate.CellAddr;
            para[2] = new SQLiteParameter("@CellInterNo", System.Data.DbType.Int32);
            para[2].Value = translate.CellInterNo;


            string sql = "select count(*) from TbTranslate where SheetID=@SheetID and CellAddr=@CellAddr and CellInterNo=@CellInterNo";
            object obj = SQLiteHelper.GetSingle(sql, para);
            // A count of -1 means no value came back, and then nothing is written. A count of 1
            // updates that row, 0 inserts a new one, and 2 or more leaves the table unchanged.
            int count = -1;
            if (obj != null)
            {
                count = Convert.ToInt32(obj);
            }
            try
            {
                if (count != -1)
                {
                    // A new six-entry array is built because the update and the insert also bind
                    // Src, Tar and AddTime.
                    para = new SQLiteParameter[6];
                    para[0] = new SQLiteParameter("@SheetID", System.Data.DbType.String);
                    para[0].Value = translate.SheetID;
                    para[1] = new SQLiteParameter("@CellAddr", System.Data.DbType.String);
                    para[1].Value = translate.CellAddr;
                    para[2] = new SQLiteParameter("@Src", System.Data.DbType.String);
                    para[2].Value = translate.Src;
                    para[3] = new SQLiteParameter("@Tar", System.Data.DbType.String);
                    para[3].Value = translate.Tar;
                    para[4] = new SQLiteParameter("@AddTime", System.Data.DbType.Double);
                    para[4].Value = translate.AddTime;
                    para[5] = new SQLiteParameter("@CellInterNo", System.Data.DbType.Int32);
                    para[5].Value = translate.CellInterNo;

                    if (count == 1)
                    {
                        sql = "update TbTranslate set Src=@Src,Tar=@Tar ,AddTime=@AddTime where SheetID=@SheetID and CellAddr=@CellAddr and CellInterNo=@CellInterNo";
                        SQLiteHelper.ExecuteSql(sql, para);
                    }
                    if (count == 0)
                    {
                        sql = "insert into TbTranslate (SheetID,CellAddr,CellInterNo,Src,Tar,AddTime) values (@SheetID,@CellAddr,@CellInterNo,@Src,@Tar,@AddTime);";
                        SQLiteHelper.ExecuteSql(sql, para);
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// Fills srcArr and tarArr with every record of one cell, ordered by AddTime and then ID.
        /// Returns true when the cell has at least one record. Any failure, including a Src or Tar
        /// that is not a byte array, is replaced by a generic exception.
        /// </summary>
        public bool ReadData(string sheetID, string cellAddr,out string[] srcArr, out string[] tarArr)
        {
            bool result = false;
          
            try
            {
                int count = 0;
                string sql = "";

                // The arrays are sized from this count, so it must use the same filter as the
                // select below. A select that returned more rows than counted would index past the
                // arrays' end. Quotes in the ids are doubled by EscapeSql.
                sql = "select count(*) from TbTranslate where SheetID='" + EscapeSql(sheetID) + "' and CellAddr='" + EscapeSql(cellAddr) + "'  order by SheetID asc,CellAddr asc,AddTime asc,ID asc";
                object obj = SQLiteHelper.GetSingle(sql);
                if (obj != null)
                {
                    count = Convert.ToInt32(obj);
                }

                srcArr = new string[count];
                tarArr = new string[count] ;

                sql = "select * from TbTranslate where SheetID='" + EscapeSql(sheetID) + "' and CellAddr='" + EscapeSql(cellAddr) + "'  order by SheetID asc,CellAddr asc,AddTime asc,ID asc";
                SQLiteDataReader sdr = SQLiteHelper.ExecuteReader(sql);
                int n = 0;
                try
                {
                    while (sdr.Read())
                    {
                        string strSheetID = sdr["SheetID"].ToString();
                        string strCellAddr = sdr["CellAddr"].ToString();
                        string strSrc = Encoding.UTF8.GetString((byte[])sdr["Src"]);
                        string strTar = Encoding.UTF8.GetString((byte[])sdr["Tar"]);

                        srcArr[n] = strSrc;
                        tarArr[n] = strTar;
                        n = n + 1;
                    }
                }
                finally
                {
                    if (!sdr.IsClosed)
                    {
                        sdr.Close();
                    }
                }
                // With no records the arrays are empty rather than null and the result is false.
                if (count > 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                throw new Exception("ReadData 读取数据失败！");
            }
            return result;
        }



        /// <summary>
        /// Replaces all stored records of each listed cell in one transaction. On any failure it
        /// rolls back and puts the error text in exception instead of throwing, and the connection
        /// is closed in every case. It opens its own connection from the helper's connection
        /// string, which must already be set.
        /// </summary>
        public void BatchAddRecord(List<Translate> listTranslate, out string exception)
        {
            exception = string.Empty;
            SQLiteConnection conn = new SQLiteConnection(SQLiteHelper.connectionString);            
            conn.Open();
            SQLiteTransaction trans = conn.BeginTransaction();
            try
            {
                // A null list still commits an empty transaction.
                if (listTranslate != null)
                {
                    SQLiteParameter[] para;
                    string sql;

                    // All deletes run before any insert. If they were interleaved, a second entry
                    // for the same cell would delete the row just inserted for the first. For
                    // example, two entries for one cell leave exactly two rows for that cell
                    // afterwards.
                    foreach (Translate translate in listTranslate)
                    {
                        para = new SQLiteParameter[2];
                        para[0] = new SQLiteParameter("@SheetID", System.Data.DbType.String);
                        para[0].Value = translate.SheetID;
                        para[1] = new SQLiteParameter("@CellAddr", System.Data.DbType.String);
                        para[1].Value = translate.CellAddr;

                        sql = "delete from TbTranslate where SheetID=@SheetID and CellAddr=@CellAddr";
                        SQLiteHelper.ExecuteSql(trans, conn, sql, para);
                    }

                    foreach (Translate translate in listTranslate)
                    {
                        para = new SQLiteParameter[5];
                        para[0] = new SQLiteParameter("@SheetID", System.Data.DbType.String);
                        para[0].Value = translate.SheetID;
                        para[1] = new SQLiteParameter("@CellAddr", System.Data.DbType.String);
                        para[1].Value = translate.CellAddr;                                              
                        para[2] = new SQLiteParameter("@Src", System.Data.DbType.String);
                        para[2].Value = translate.Src;
                        para[3] = new SQLiteParameter("@Tar", System.Data.DbType.String);
                        para[3].Value = translate.Tar;
                        para[4] = new SQLiteParameter("@AddTime", System.Data.DbType.Double);
                        para[4].Value = translate.AddTime;
                        
                        // CellInterNo is not bound here, so batch-inserted rows leave it NULL.
                        sql = "insert into TbTranslate (SheetID,CellAddr,Src,Tar,AddTime) values (@SheetID,@CellAddr,@Src,@Tar,@AddTime);";

                        
                        SQLiteHelper.ExecuteSql(trans, conn, sql, para);
                    }
                    
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                exception = ex.ToString();
                trans.Rollback();
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="aMod">复制方式</param>
        /// <param name="fileName">文件完整路径</param>
        public void ExportToExcel(WriteCellMode aMod, string fileName, BackgroundWorker worker)
        {
            // Progress goes 3, 5, 8 and 10 through the database steps, then 12 to 90 while cells
            // are written, and 98 after saving.
            worker.ReportProgress(3);

            ArrayList manuscriptSheetCodeNames = new ArrayList();
            int recordsCount = 0;
            string sql = "";
            // Counts the rows the select below returns; GetDataTableFrom2 needs this number to
            // recognise the last row and flush a merged cell. The inner query keeps each
            // SheetID/CellAddr group with at least one record whose Tar length is not 0. A NULL
            // Tar also counts, since length(NULL)=0 is not true. The outer filter matches on
            // CellAddr only, so that address is taken from every sheet.
            sql += "select count(*)  from  TbTranslate where CellAddr in ";
            sql += "( ";
            sql += " select CellAddr from ";
            sql += " ( ";
            sql += " select CellAddr, ";
            sql += " sum(case when length(Tar)=0 then 0 else 1 end) as tarSum ";
            sql += " from TbTranslate ";
            sql += " group by SheetID,CellAddr ";
            sql += " having tarSum<>0 ";
            sql += " ) ";
            sql += ") ";
            sql += "order by SheetID asc,CellAddr asc,AddTime asc,ID asc ";

            object obj = SQLiteHelper.GetSingle(sql);
            if (obj != null)
            {
                recordsCount = Convert.ToInt32(obj);
            }
            worker.ReportProgress(5);


            string strSQL = "";
            // Must keep the same filter and order as the count query; otherwise recordsCount no
            // longer equals the number of rows read.
            strSQL += "select * from  TbTranslate where CellAddr in ";
            strSQL += "( ";
            strSQL += " select CellAddr from ";
            strSQL += " ( ";
            strSQL += " select CellAddr, ";
            strSQL += " sum(case when length(Tar)=0 then 0 else 1 end) as tarSum ";
            strSQL += " from TbTranslate ";
            strSQL += " group by SheetID,CellAddr ";
            strSQL += " having tarSum<>0 ";
            strSQL += " ) ";
            strSQL += ") ";
            strSQL += "order by SheetID asc,CellAddr asc,AddTime asc,ID asc ";

            SQLiteDataReader sdr = SQLiteHelper.ExecuteReader(strSQL);

            // GetDataTableFrom2 consumes the reader fully before it is closed below.
            DataTable dt = GetDataTableFrom2(aMod, sdr, recordsCount);

            if (!sdr.IsClosed)
            {
                sdr.Close();
            }
            worker.ReportProgress(8);

            // Gathers every distinct SheetID stored in the table and passes the list to
            // ExcelExport.
            sql = "select distinct SheetID from TbTranslate";
            sdr = SQLiteHelper.ExecuteReader(sql);
            while (sdr.Read())
            {
                manuscriptSheetCodeNames.Add(sdr["SheetID"].ToString());

            }
            if (!sdr.IsClosed)
            {
                sdr.Close();
            }
            worker.ReportProgress(10);

            ExcelExport(dt, fileName, manuscriptSheetCodeNames, worker);
        }



        /// <summary>
        /// Creates the database file and then the tables inside one transaction. A failure creating
        /// the file is only recorded in exception and the method carries on; a later failure
        /// overwrites that text and rolls back. The connection is opened from the helper's
        /// connection string rather than from sDBFile.
        /// </summary>
        public void CreateTables(string sDBFile, out string exception)
        {
            exception = string.Empty;
            try
            {
                SQLiteHelper.CreateDataBaseFile(sDBFile);
            }
            catch (Exception ex)
            {
                exception = ex.ToString();
            }


            SQLiteConnection conn = new SQLiteConnection(SQLiteHelper.connectionString);
            conn.Open();
            SQLiteTransaction trans = conn.BeginTransaction();
            try
            {
                StringBuilder strSQL = new StringBuilder();
                strSQL.Append("CREATE TABLE [TbTranslate] (");
                strSQL.Append("[ID] INTEGER  NOT NULL PRIMARY KEY AUTOINCREMENT,");
                strSQL.Append("[SheetID] TEXT    NOT NULL,");
                strSQL.Append("[CellAddr] Char(10)  NOT NULL,");
                strSQL.Append("[Src] BLOB  NULL,");
                strSQL.Append("[Tar] BLOB  NULL,");
                strSQL.Append("[AddTime] FLOAT  NULL,");
                strSQL.Append("[Flag] INTEGER NULL");
                strSQL.Append(");");

                SQLiteHelper.ExecuteSql(trans, conn, strSQL.ToString());
                // CellInterNo is added by ALTER TABLE after the CREATE. All three statements share
                // one transaction, so a failure in any of them rolls back all of them.
                SQLiteHelper.ExecuteSql(trans, conn, "ALTER TABLE [TbTranslate] ADD COLUMN [CellInterNo] INTEGER NULL;");
                SQLiteHelper.ExecuteSql(trans, conn, "CREATE TABLE [TbSheets] ([ID] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, [SheetName] TEXT NOT NULL);");

                trans.Commit();
            }
            catch (Exception ex)
            {
                exception = ex.ToString();
                trans.Rollback();
            }
            finally
            {
                conn.Close();
            }
        }

        #region 遗留代码

        /// <summary>
        /// 对单个单元格处理，和内存中的文档进行同步
        /// </summary>
        /// <param name="manuscriptSrc">待翻译处理的单元格的原文内容</param>
        /// <param name="sheetID"></param>
        /// <param name="cellAddress"></param>
        public void KeepUpWithSrc(string[] manuscriptSrc, string sheetID, string cellAddress)
        {
            if(manuscriptSrc == null)
            {
                return;
            }

            // Reads the stored Src values of the cell in ID order through ReadStringData, which
            // also sets up the connection string when it is empty.
            string sql = "select Src from TbTranslate where SheetID='" + EscapeSql(sheetID) + "' and CellAddr='" + EscapeSql(cellAddress) + "' ";
            sql += " order by SheetID asc,CellAddr asc,ID asc";
            ArrayList dbSrc = TranslateBLL.Instance.ReadStringData(sql);

            if (dbSrc.Count > 0)
            {
                // Entries are compared by position, which only works when both sides have the same
                // number of entries; a cell whose entry count changed is left untouched.
                if(manuscriptSrc.Length != dbSrc.Count)
                {
                    return;
                }

                for (int i = 0; i < dbSrc.Count; i++)
                {
                    if (dbSrc[i].ToString() != manuscriptSrc[i])
                    {
                        // The update selects rows by their old Src text, so every row of the cell
                        // holding that same old text receives the new text. Example: stored [a, b]
                        // against document [a, c] updates only the rows whose Src is b, setting
                        // them to c.
                        string updateSql = "update TbTranslate set Src='" + EscapeSql(manuscriptSrc[i]) + "' where SheetID='" + EscapeSql(sheetID) + "' and CellAddr='" + EscapeSql(cellAddress) + "' ";
                        updateSql = updateSql + " and Src='" + EscapeSql(dbSrc[i].ToString()) + "' ";
                        TranslateBLL.Instance.UpdateData(updateSql);
                    }
                }
            }
        }

        /// <summary>
        /// 对单个单元格处理，和内存中的文档进行同步
        /// </summary>
        /// <param name="manuscriptSrc">待翻译处理的单元格的原文内容</param>
        /// <param name="dbSrc">与内存中的文档进行同步的数据库中的原文内容（解决表格增加或减少了单元格后，与数据库中缓存的文件不一致的问题）</param>
        /// <param name="sheetID"></param>
        /// <param name="cellAddress"></param>
        public void KeepUpWithSrc(string[] manuscriptSrc, string[] dbSrc, string sheetID, string cellAddress)
        {
            // Runs the same position-by-position sync as the overload above, but with the stored
            // values supplied by the caller instead of read from the database.
            if (manuscriptSrc == null || dbSrc == null)
            {
                return;
            }

            if (manuscriptSrc.Length != dbSrc.Length)
            {
                return;
            }

            for (int i = 0; i < dbSrc.Length; i++)
            {
                if (dbSrc[i].ToString() != manuscriptSrc[i])
                {
                    string updateSql = "update TbTranslate set Src='" + EscapeSql(manuscriptSrc[i]) + "' where SheetID='" + EscapeSql(sheetID) + "' and CellAddr='" + EscapeSql(cellAddress) + "' ";
                    updateSql = updateSql + " and Src='" + EscapeSql(dbSrc[i].ToString()) + "' ";
                    UpdateData(updateSql);
                }
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Null becomes an empty string, and each single quote is doubled. For example, it's
            // becomes it''s, which stays inside a quoted SQL literal.
            return value == null ? string.Empty : value.Replace("'", "''");
        }
        #endregion
        #endregion


        #region Excel操作
        /// <summary>
        /// 获得Sheet的属性（包含隐藏属性）
        /// </summary>
        /// <param name="aSheet"></param>
        /// <returns></returns>
        public string GetSheetPropertyValue(Excel.Worksheet aSheet, string propertyName)
        {
            // Returns the first custom property with the given name and a non-null value, as text.
            // When there is none it returns an empty string, so a missing property and an empty
            // value look the same.
            string propertyValue = "";

            foreach (Excel.CustomProperty cp in aSheet.CustomProperties)
            {
                if (cp.Name == propertyName && cp.Value != null)
                {
                    propertyValue = cp.Value.ToString();
                    break;
                }
            }

            return propertyValue;

        }

        /// <summary>
        /// 获取WorkSheet
        /// </summary>
        /// <param name="sheetID"></param>
        /// <returns></returns>
        private Excel.Worksheet GetWorkSheetByID(string sheetID)
        {
            Excel.Worksheet workSheet = null;
            Excel.Worksheet excelSheet = null;
            try
            {
                // Excel collections are 1-based, hence the loop from 1 to Count. Sheets are
                // matched by their SelfID custom property rather than by sheet name.
                for (int i = 1; i <= excelHandler.Wss.Count; i++)
                {
                    excelSheet = (Excel.Worksheet)excelHandler.Wss[i];
                    string propertyValue = GetSheetPropertyValue(excelSheet, "SelfID");

                    if (propertyValue == sheetID)
                    {
                        workSheet = excelSheet;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any error the user sees a message box and null is returned, which ExcelExport
                // then turns into an exception.
                Msg.ShowMsgBox(MultiLanSwitchMana.GetALanguageText("获取工作表失败：") + sheetID + "  " + ex.Message);
            }

            return workSheet;
        }
        #endregion


        #region Excel导出


        private void ExcelExport(System.Data.DataTable dt, string filePath, System.Collections.ArrayList xStName, BackgroundWorker worker)
        {
            Excel.Worksheet aSheet = null;

            try
            {
                // An empty path returns without doing anything or raising an error, while a path
                // to a missing file throws.
                if (!string.IsNullOrEmpty(filePath))
                {
                    if (System.IO.File.Exists(filePath))
                    {

                        // Opens the existing workbook without showing it; export only fills cells
                        // in a workbook that is already there.
                        excelHandler.OpenSilence(filePath);
                        worker.ReportProgress(12);

                        //循环更新单元格数据
                        string sheetSelfID = "";
                        PubFunction.TestMsg("导出Excel-dt.Rows.Count：", dt.Rows.Count);
                        int total = dt.Rows.Count;
                        for (int index = 0; index < total; index++)
                        {
                            // These column names must match the ones GetDataTableFrom2 creates:
                            // SheeID, CellAddr and CellContent.
                            string aSheetID = dt.Rows[index]["SheeID"].ToString();
                            string aCellAddr = dt.Rows[index]["CellAddr"].ToString();
                            string aCellContent = dt.Rows[index]["CellContent"].ToString();

                            //如果单元格对应的WorkSheet发生变化（这样做主要是提高效率：大多数情况下是连续的单元格都属于同一个WorkSheet，所以此判断能使相当部分情况下提高效率）

                            if (sheetSelfID != aSheetID)
                            {
                                // Rows arrive sorted by SheetID, so the lookup runs once for each
                                // run of rows from the same sheet.
                                aSheet = GetWorkSheetByID(aSheetID);
                                sheetSelfID = aSheetID;
                            }

                            if (aSheet != null)
                            {
                                Excel.Range aRange = aSheet.get_Range(aCellAddr, System.Type.Missing);
                                if (aRange != null)
                                {
                                    // Value2 receives the whole cell text and replaces whatever
                                    // the cell held before.
                                    aRange.Value2 = aCellContent;
                                }
                            }
                            else
                            {
                                throw new Exception("ExcelExport() 没有获取到workSheet，CodeName：" + aSheetID);
                            }

                            // Maps progress linearly from 12 to 90. With 4 rows, the first row
                            // reports 12 + 78*1/4 = 31.5, cut to 31, and the last reports 90. With
                            // no rows the loop never runs, so there is no division by zero.
                            worker.ReportProgress((int)(12 + 78 * (index + 1) / (double)total));
                        }
                        // Save and Close run only after all rows are written. An error skips them,
                        // and the catch closes the workbook before rethrowing.
                        excelHandler.Save();
                        excelHandler.Close();
                        worker.ReportProgress(98);

                    }
                    else
                    {
                        throw new Exception(filePath + System.Environment.NewLine + "文件不存在！");
                    }
                }
            }
            catch (System.Exception ex)
            {
                excelHandler.Close();
                throw ex;
            }
        }

        /// <summary>
        /// 按复制方式将翻译记录整理为单元格内容
        /// </summary>
        /// <param name="aMod"></param>
        /// <param name="sdr"></param>
        /// <param name="recordsCount"></param>
        /// <returns></returns>
        private System.Data.DataTable GetDataTableFrom2(WriteCellMode aMod, SQLiteDataReader sdr, int recordsCount)
        {
           
            // These four variables hold the previous record, so each record can be compared with
            // the one before it. Because they start empty, the first record always counts as a new
            // cell unless its SheetID and CellAddr are both empty.
            string sheetName = string.Empty;
            string cellAddress = string.Empty;
            string srcContent = string.Empty;
            string tarContentFirst = string.Empty;

            StringBuilder sbContent = new StringBuilder();
            // The output table ends up with one row per cell, holding the text to write into that
            // cell.
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new System.Data.DataColumn[] { 
                                                                    new System.Data.DataColumn("SheeID", System.Type.GetType("System.String")), 
                                                                    new System.Data.DataColumn("CellAddr", System.Type.GetType("System.String")),  
                                                                    new System.Data.DataColumn("CellContent", System.Type.GetType("System.String")) 
            });

            int _id = 0;
            // isFirstOut is true while the current cell has more than one record and its text is
            // being merged in sbContent instead of stored as a row.
            bool isFirstOut = false;
            

            while (sdr.Read())
            {
                _id++;
                string strSheetID = sdr["SheetID"].ToString();
                string strCellAddr = sdr["CellAddr"].ToString();
                string strSrcContent = Encoding.UTF8.GetString((byte[])sdr["Src"]);
                string strTarContent = Encoding.UTF8.GetString((byte[])sdr["Tar"]);

                #region 处理成换行模式


                // Each cell gets its Tar text, or Src when Tar is empty, and several records for
                // one cell are joined with a NewLine after each. Trace for A1(src1,tar1),
                // A1(src2,""), B1(src3,tar3): record 1 adds the row A1=tar1. Record 2 removes that
                // row and puts tar1 and src2 into sbContent. Record 3 sees a new cell, flushes
                // A1="tar1\r\nsrc2\r\n" and adds B1=tar3.
                if (aMod == WriteCellMode.Replace)
                {
                    //单元格发生变化
                    if (strSheetID != sheetName || strCellAddr != cellAddress)
                    {
                        // Flushes the merged text of the previous cell before the new cell starts.
                        if (isFirstOut)
                        {
                            dt.Rows.Add(new object[] { sheetName, cellAddress, sbContent.ToString() });

                            isFirstOut = false;
                            sbContent.Remove(0, sbContent.Length);
                        }

                        //当前记录优先输出译文，没有译文则输出原文
                        if (!string.IsNullOrEmpty(strTarContent))
                        {
                            dt.Rows.Add(new object[] { strSheetID, strCellAddr, strTarContent });
                        }
                        else
                        {
                            dt.Rows.Add(new object[] { strSheetID, strCellAddr, strSrcContent });
                        }
                    }
                    else
                    {
                        // On a cell's second record, the single row added for its first record is
                        // dropped. That record's text, kept in srcContent and tarContentFirst,
                        // becomes the start of the merged text.
                        if (!isFirstOut)
                        {
                            //只有删除数据集最后一个添加的数据，改单元格下一个多译文输出是才会生效
                            dt.Rows.RemoveAt(dt.Rows.Count - 1);

                            if (!string.IsNullOrEmpty(tarContentFirst))
                            {
                                sbContent.Append(tarContentFirst);
                                sbContent.Append(System.Environment.NewLine);
                            }
                            else
                            {
                                sbContent.Append(srcContent);
                                sbContent.Append(System.Environment.NewLine);
                            }

                            isFirstOut = true;
                        }

                        if (!string.IsNullOrEmpty(strTarContent))
                        {
                            sbContent.Append(strTarContent);
                            sbContent.Append(System.Environment.NewLine);
                        }
                        else
                        {
                            sbContent.Append(strSrcContent);
                            sbContent.Append(System.Environment.NewLine);
                        }

                        // A merged cell is normally flushed when the next cell starts. The last
                        // record has no next cell, so it is flushed here once _id reaches
                        // recordsCount. If recordsCount differs from the rows actually read, the
                        // last merged cell is not written.
                        if (_id == recordsCount)
                        {
                            dt.Rows.Add(new object[] { strSheetID, strCellAddr, sbContent.ToString() });
                        }
                    }


                }

                #endregion

                #region 处理成追加模式


                // Uses the same grouping as Replace mode, but each record contributes Src, a
                // NewLine and then Tar, or Src alone when Tar is empty. A single-record cell
                // (src1,tar1) therefore becomes "src1\r\ntar1".
                if (aMod == WriteCellMode.Add)
                {
                    //单元格发生变化
                    if (strSheetID != sheetName || strCellAddr != cellAddress)
                    {
                        if (isFirstOut)
                        {
                            dt.Rows.Add(new object[] { sheetName, cellAddress, sbContent.ToString() });

                            isFirstOut = false;
                            sbContent.Remove(0, sbContent.Length);
                        }

                        if (!string.IsNullOrEmpty(strTarContent))
                        {
                            dt.Rows.Add(new object[] { strSheetID, strCellAddr, strSrcContent + System.Environment.NewLine + strTarContent });
                        }
                        else
                        {
                            dt.Rows.Add(new object[] { strSheetID, strCellAddr, strSrcContent });
                        }
                    }
                    else
                    {
                        if (!isFirstOut)
                        {
                            //只有删除数据集最后一个添加的数据，改单元格下一个多译文输出是才会生效
                            dt.Rows.RemoveAt(dt.Rows.Count - 1);

                            if (!string.IsNullOrEmpty(tarContentFirst))
                            {
                                sbContent.Append(srcContent + System.Environment.NewLine + tarContentFirst);
                                sbContent.Append(System.Environment.NewLine);
                            }
                            else
                            {
                                sbContent.Append(srcContent);
                                sbContent.Append(System.Environment.NewLine);
                            }

                            isFirstOut = true;
                        }

                        if (!string.IsNullOrEmpty(strTarContent))
                        {
                            sbContent.Append(strSrcContent + System.Environment.NewLine + strTarContent);
                            sbContent.Append(System.Environment.NewLine);
                        }
                        else
                        {
                            sbContent.Append(strSrcContent);
                            sbContent.Append(System.Environment.NewLine);
                        }

                        if (_id == recordsCount)
                        {
                            dt.Rows.Add(new object[] { strSheetID, strCellAddr, sbContent.ToString() });
                        }
                    }
                }

                #endregion

                //将当前值赋给上一次缓存的临时变量
                sheetName = strSheetID;
                cellAddress = strCellAddr;
                srcContent = strSrcContent;
                tarContentFirst = strTarContent;
            }
            return dt;
        }


        //暂时没有使用此函数
        private System.Data.DataTable GetDataTableFrom(WriteCellMode aMod, SQLiteDataReader sdr, int recordsCount)
        {
            string sheetName = string.Empty;
            string cellAddress = string.Empty;
            string srcContent = string.Empty;
            string tarContentFirst = string.Empty;
            bool isFirstOut = true;
            

            int _id = 0;

            StringBuilder sbContent = new StringBuilder();
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new System.Data.DataColumn[] { 
                                                                    new System.Data.DataColumn("SheeID", System.Type.GetType("System.String")), 
                                                                    new System.Data.DataColumn("CellAddr", System.Type.GetType("System.String")),  
                                                                    new System.Data.DataColumn("CellContent", System.Type.GetType("System.String")) 
            });

            while (sdr.Read())
            {
                _id++;
                string strSheetID = sdr["SheetID"].ToString();
                string strCellAddr = sdr["CellAddr"].ToString();
                string strSrcContent = Encoding.UTF8.GetString((byte[])sdr["Src"]);
                string strTarContent = Encoding.UTF8.GetString((byte[])sdr["Tar"]);

                #region 处理成换行模式


                if (aMod == WriteCellMode.Replace)
                {
                    //单元格发生变化
                    if (strCellAddr != cellAddress)
                    {
                        //第一个表格第一个单元格
                        if (isFirstOut)
                        {
                            //最后一条数据
                            if (recordsCount == _id)
                            {
                                dt.Rows.Add(new object[] { strSheetID, strCellAddr, strTarContent });
                            }
                            //第一个表格第二个以后单元格
                            isFirstOut = false;
                        }
                        //其他表格
                        else
                        {
                            if (sbContent.Length > 0)
                            {
                                sbContent.Append(tarContentFirst);
                                sbContent.Append(System.Environment.NewLine);

                                dt.Rows.Add(new object[] { sheetName, cellAddress, sbContent.ToString() });
                            }
                            else
                            {
                                dt.Rows.Add(new object[] { sheetName, cellAddress, tarContentFirst });

                                if (recordsCount == _id)
                                {
                                    dt.Rows.Add(new object[] { strSheetID, strCellAddr, strTarContent });
                                }
                            }
                        }

                        if (sbContent.Length > 0)
                        {
                            sbContent.Remove(0, sbContent.Length);
                        }

                    }
                    //第二个以后的单元格，没有输出译文时
                    else
                    {
                        if (!string.IsNullOrEmpty(strTarContent))
                        {
                            sbContent.Append(tarContentFirst);
                            sbContent.Append(System.Environment.NewLine);

                            if (recordsCount == _id)
                            {
                                sbContent.Append(strTarContent);
                                sbContent.Append(System.Environment.NewLine);
                                dt.Rows.Add(new object[] { sheetName, cellAddress, sbContent.ToString() });
                            }
                        }
                        else
                        {
                            sbContent.Append(strSrcContent);
                            sbContent.Append(System.Environment.NewLine);

                            if (recordsCount == _id)
                            {
                                sbContent.Append(strSrcContent);
                                sbContent.Append(System.Environment.NewLine);
                                dt.Rows.Add(new object[] { sheetName, cellAddress, sbContent.ToString() });
                            }
                        }
                    }


                }
                #endregion

                #region 处理成追加模式

                if (aMod == WriteCellMode.Add)
                {
                    //单元格发生变化
                    if (strCellAddr != cellAddress)
                    {
                        //第一个表格第一个单元格
                        if (isFirstOut)
                        {
                            //最后一条数据
                            if (recordsCount == _id)
                            {
                                dt.Rows.Add(new object[] { strSheetID, strCellAddr, strSrcContent + System.Environment.NewLine + strTarContent });
                            }
                            //第一个表格第二个以后单元格
                            isFirstOut = false;
                        }
                        //其他表格
                        else
                        {
                            if (sbContent.Length > 0)
                            {
                                sbContent.Append(srcContent);
                                sbContent.Append(System.Environment.NewLine);
                                sbContent.Append(tarContentFirst);
                                sbContent.Append(System.Environment.NewLine);

                                dt.Rows.Add(new object[] { sheetName, cellAddress, sbContent.ToString() });
                            }
                            else
                            {
                                dt.Rows.Add(new object[] { sheetName, cellAddress, srcContent + System.Environment.NewLine + tarContentFirst });

                                if (recordsCount == _id)
                                {
                                    dt.Rows.Add(new object[] { strSheetID, strCellAddr, strSrcContent + System.Environment.NewLine + strTarContent });
                                }
                            }
                        }

                        if (sbContent.Length > 0)
                        {
                            sbContent.Remove(0, sbContent.Length);
                        }
                    }
                    //第二个以后的单元格
                    else
                    {
                        if (!string.IsNullOrEmpty(strTarContent))
                        {
                            sbContent.Append(srcContent);
                            sbContent.Append(System.Environment.NewLine);
                            sbContent.Append(tarContentFirst);
                            sbContent.Append(System.Environment.NewLine);

                            if (recordsCount == _id)
                            {
                                sbContent.Append(strSrcContent);
                                sbContent.Append(System.Environment.NewLine);
                                sbContent.Append(strTarContent);
                                sbContent.Append(System.Environment.NewLine);
                                dt.Rows.Add(new object[] { sheetName, cellAddress, sbContent.ToString() });
                            }
                        }
                        else
                        {
                            sbContent.Append(srcContent);
                            sbContent.Append(System.Environment.NewLine);
                            sbContent.Append(tarContentFirst);
                            sbContent.Append(System.Environment.NewLine);

                            if (recordsCount == _id)
                            {
                                sbContent.Append(strSrcContent);
                                sbContent.Append(System.Environment.NewLine);
                                sbContent.Append(strTarContent);
                                sbContent.Append(System.Environment.NewLine);
                                dt.Rows.Add(new object[] { sheetName, cellAddress, sbContent.ToString() });
                            }
                        }
                    }

                }
                #endregion

                //将当前值赋给上一次缓存的临时变量
                sheetName = strSheetID;
                cellAddress = strCellAddr;
                srcContent = strSrcContent;
                tarContentFirst = strTarContent;
            }
            return dt;
        }
        #endregion
    }
}
