/*
 * Stores worksheet names in TbSheets. AddSheets builds one parameterized insert per name, hands
 * the whole list to ExecuteSqlTran in a single call, and turns any returned message into an
 * exception.
 */
using System;
using System.Collections.Generic;
using Valdavia.Framework.Business;
using System.Data.SQLite;
using System.Data;

namespace Valdavia.VstoAddIn.Vsto
{
    public class SheetBLL
    {
        SQLiteHelperCls SQLiteHelper = new SQLiteHelperCls();

        public void AddSheets(string[] sheetNames)
        {
            List<SqlEntryPair> sqlEntryPairs = new List<SqlEntryPair>();
            // A null array does nothing; an empty one still calls ExecuteSqlTran with no
            // statements.
            if (sheetNames != null)
            {
                foreach (string sheetName in sheetNames)
                {
                    SqlEntryPair aSqlEntryPair = new SqlEntryPair();
                    aSqlEntryPair.Sql = "insert into TbSheets(SheetName) values (@SheetName)";
                    // Each entry gets its own parameter, so {"A","A"} yields two inserts of A.
                    aSqlEntryPair.Paras = new SQLiteParameter[]{
                   new SQLiteParameter("@SheetName", DbType.String)
                };
                    aSqlEntryPair.Paras[0].Value = sheetName;
                    sqlEntryPairs.Add(aSqlEntryPair);
                }

                string sTip;
                SQLiteHelper.ExecuteSqlTran(sqlEntryPairs, out sTip);

                // A non-empty sTip is treated as failure.
                if (!string.IsNullOrEmpty(sTip))
                {
                    throw new Exception(sTip);
                }
            }
        }

    }
}
