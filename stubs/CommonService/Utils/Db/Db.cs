// Stands in for the host's CommonService: PostgreSQL access through the connection string "PosDB".
using System;
using System.Configuration;
using System.Data;
using Dapper;
using Npgsql;

namespace CommonService.Utils.Db
{
    public class DbHelper
    {
        internal static NpgsqlConnection Connect()
        {
            return new NpgsqlConnection(ConfigurationManager.ConnectionStrings["PosDB"].ConnectionString);
        }

        /// <summary>
        /// Runs the query with the parameters of the anonymous object para and returns all rows.
        /// </summary>
        public static DataTable SelectAll(String sql, object para)
        {
            using (NpgsqlConnection conn = Connect())
            {
                DataTable dt = new DataTable();
                dt.Load(conn.ExecuteReader(sql, para));
                return dt;
            }
        }
    }

    public class DbUtils
    {
        /// <summary>
        /// The value as text; null and DBNull give an empty string.
        /// </summary>
        public static String GetString(object obj)
        {
            return obj == null || obj == DBNull.Value ? String.Empty : obj.ToString();
        }
    }
}
