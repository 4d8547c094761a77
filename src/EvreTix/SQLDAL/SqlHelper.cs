using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace EvreTix.SQLDAL
{
    /// <summary>
    /// 数据访问：通过Web.config连接字符串指定的ADO.NET提供程序执行SQL
    /// </summary>
    public abstract class SqlHelper
    {
        private static ConnectionStringSettings Setting
        {
            get { return ConfigurationManager.ConnectionStrings["Connection String"]; }
        }

        private static DbCommand CreateCommand(DbProviderFactory factory, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = Setting.ConnectionString;
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandType = cmdType;
            cmd.CommandText = cmdText;
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = parm.ParameterName;
                    p.Value = parm.Value == null ? DBNull.Value : parm.Value;
                    cmd.Parameters.Add(p);
                }
            }
            conn.Open();
            return cmd;
        }

        public static DataTable ExecuteTable(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory(Setting.ProviderName);
            using (DbCommand cmd = CreateCommand(factory, cmdType, cmdText, cmdParms))
            using (DbConnection conn = cmd.Connection)
            {
                DbDataAdapter da = factory.CreateDataAdapter();
                da.SelectCommand = cmd;
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
        {
            using (DbCommand cmd = CreateCommand(DbProviderFactories.GetFactory(Setting.ProviderName), cmdType, cmdText, cmdParms))
            using (DbConnection conn = cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
