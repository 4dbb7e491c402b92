using System.Data;
using Npgsql;
using SelraLix.Common;

namespace RGD.DBUtility
{
    /// <summary>
    /// 数据访问类. PostgreSQL, through Npgsql, stands in for the SQL Server the statements were
    /// written for; the connection string is the setting ConnectionString.
    /// </summary>
    public abstract class DbHelperSQL
    {
        public static string connectionString = StringUtil.GetConfig("ConnectionString");

        /// <summary>
        /// A parameter for new SQL; null is sent as NULL.
        /// </summary>
        public static NpgsqlParameter Param(string name, object value)
        {
            return new NpgsqlParameter(name, value ?? System.DBNull.Value);
        }

        /// <summary>
        /// Runs the statement and returns the rows it changed.
        /// </summary>
        public static int ExecuteSql(string SQLString, params NpgsqlParameter[] cmdParms)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(SQLString, connection))
            {
                cmd.Parameters.AddRange(cmdParms);
                connection.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the query and returns its rows; a statement that returns none gives no table.
        /// </summary>
        public static DataSet Query(string SQLString, params NpgsqlParameter[] cmdParms)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(SQLString, connection))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd))
            {
                cmd.Parameters.AddRange(cmdParms);
                DataSet ds = new DataSet();
                da.Fill(ds);
                return ds;
            }
        }
    }
}
