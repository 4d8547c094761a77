using System.Data;

namespace EvreTix.SQLDAL
{
    public abstract class Sql
    {
        /// <summary>
        /// select * from 表 where 条件 order by 排序
        /// </summary>
        public static DataTable Sel(string tbname, string where, string order)
        {
            string sql = "select * from " + tbname;
            if (!string.IsNullOrEmpty(where)) sql += " where " + where;
            if (!string.IsNullOrEmpty(order)) sql += " order by " + order;
            return SqlHelper.ExecuteTable(CommandType.Text, sql);
        }
    }
}
