/*
 * One statement plus its parameters, run in list order inside a single ExecuteSqlTran transaction.
 */
using System.Data.SQLite;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 事务中的一条SQL语句及其参数
    /// </summary>
    public class SqlEntryPair
    {
        public string Sql;
        public SQLiteParameter[] Paras;
    }
}
