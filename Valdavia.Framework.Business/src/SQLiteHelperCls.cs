/*
 * Runs SQL against one SQLite database named by connectionString. Every method except the
 * transaction overload of ExecuteSql opens its own connection per call, and most close it before
 * returning. ExecuteReader instead hands the connection to the returned reader. ExecuteSqlTran
 * groups SqlEntryPair statements into one transaction by passing its connection and transaction to
 * the caller-supplied overload of ExecuteSql. All of them build commands through PrepareCommand.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// SQLite数据访问类
    /// </summary>
    public class SQLiteHelperCls
    {
        /// <summary>
        /// Starts empty, so connectionString must be set before any query or the connection cannot
        /// open.
        /// </summary>
        private string _connectionString = "";

        /// <summary>
        /// 连接字符串，如 "Data Source=C:\work\Data\wstdb.db3"；路径中的反斜杠按本机的路径分隔符传给 SQLite
        /// </summary>
        public string connectionString
        {
            get { return _connectionString; }
            // On Windows the separator is already '\', so the value is unchanged. A null value is
            // stored as null.
            set { _connectionString = value == null ? null : value.Replace('\\', System.IO.Path.DirectorySeparatorChar); }
        }

        /// <summary>
        /// 创建数据库文件
        /// </summary>
        public void CreateDataBaseFile(string dbFile)
        {
            SQLiteConnection.CreateFile(dbFile);
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public int ExecuteSql(string sql, params SQLiteParameter[] cmdParms)
        {
            // A new connection is opened and disposed on each call, so separate calls do not share
            // a transaction.
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = PrepareCommand(conn, null, sql, cmdParms))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 在调用方的事务中执行SQL语句，返回影响的记录数
        /// </summary>
        public int ExecuteSql(SQLiteTransaction trans, SQLiteConnection conn, string sql, params SQLiteParameter[] cmdParms)
        {
            // The caller owns conn and trans and must have opened conn; this overload neither
            // opens nor closes anything.
            using (SQLiteCommand cmd = PrepareCommand(conn, trans, sql, cmdParms))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句；出错时回滚，error为错误信息，成功时为空
        /// </summary>
        public void ExecuteSqlTran(List<SqlEntryPair> sqlList, out string error)
        {
            // error is cleared first, so an empty string reliably means every statement was
            // committed.
            error = string.Empty;
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteTransaction trans = conn.BeginTransaction())
                {
                    try
                    {
                        // An empty list commits an empty transaction. The first failing statement
                        // jumps to the catch, so none of the earlier statements persist.
                        foreach (SqlEntryPair pair in sqlList)
                        {
                            ExecuteSql(trans, conn, pair.Sql, pair.Paras);
                        }
                        trans.Commit();
                    }
                    catch (System.Exception ex)
                    {
                        // Rollback undoes every statement already run in this transaction; the
                        // exception is not rethrown and is reported only through error.
                        trans.Rollback();
                        error = ex.Message;
                    }
                }
            }
        }

        /// <summary>
        /// 执行查询，返回第一行第一列（无结果或为DBNull时返回null）
        /// </summary>
        public object GetSingle(string sql, params SQLiteParameter[] cmdParms)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = PrepareCommand(conn, null, sql, cmdParms))
                {
                    object obj = cmd.ExecuteScalar();
                    // Both "no rows" and a SQL NULL come back as a plain null, so callers need
                    // only one check.
                    return (obj == null || obj == System.DBNull.Value) ? null : obj;
                }
            }
        }

        /// <summary>
        /// 执行查询，返回SQLiteDataReader；关闭Reader时连接随之关闭
        /// </summary>
        public SQLiteDataReader ExecuteReader(string sql, params SQLiteParameter[] cmdParms)
        {
            // The connection is not in a using block because the returned reader must keep it
            // open.
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();
            try
            {
                SQLiteCommand cmd = PrepareCommand(conn, null, sql, cmdParms);
                // CloseConnection ties the connection's lifetime to the reader, so the caller must
                // close or dispose the reader to release it.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If the command or reader fails to start, no reader owns the connection, so it is
                // closed here before rethrowing.
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// 执行查询，返回DataSet
        /// </summary>
        public DataSet Query(string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                DataSet ds = new DataSet();
                // The adapter opens the closed connection for the fill and closes it again. The
                // result table is named "ds", and this method takes no parameters.
                new SQLiteDataAdapter(sql, conn).Fill(ds, "ds");
                return ds;
            }
        }

        private static SQLiteCommand PrepareCommand(SQLiteConnection conn, SQLiteTransaction trans, string sql, SQLiteParameter[] cmdParms)
        {
            // trans may be null for a standalone command.
            SQLiteCommand cmd = new SQLiteCommand(sql, conn, trans);
            // With no parameters, cmdParms arrives as an empty array, and a null array is also
            // allowed and skipped.
            if (cmdParms != null)
            {
                cmd.Parameters.AddRange(cmdParms);
            }
            return cmd;
        }
    }
}
