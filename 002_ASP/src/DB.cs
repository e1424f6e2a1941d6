/*
 * Static SQL Server helpers that read the MsSqlConnStr app setting on every call. Query and
 * GetTable fill a DataSet through a SqlDataAdapter, which opens and closes the connection itself.
 * ExecuteSql disposes its connection when it returns. ExecuteReader hands the open connection to
 * the caller's reader, so the caller must close that reader.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// 数据库操作
/// </summary>
public class DB
{
    public static string connectionString
    {
        get { return ConfigurationManager.AppSettings["MsSqlConnStr"]; }
    }

    public static DataSet Query(string sql)
    {
        DataSet ds = new DataSet();
        new SqlDataAdapter(sql, connectionString).Fill(ds);
        return ds;
    }

    public static DataTable GetTable(string sql)
    {
        // Throws if the statement returns no result set.
        return Query(sql).Tables[0];
    }

    /// <summary>第一行的某列，无行时为""</summary>
    public static string Readzid(string sql, string column, params SqlParameter[] parameters)
    {
        SqlDataAdapter da = new SqlDataAdapter(sql, connectionString);
        da.SelectCommand.Parameters.AddRange(parameters);
        DataTable dt = new DataTable();
        da.Fill(dt);
        // The named column must exist in the result, or the lookup throws even when rows are
        // present.
        return dt.Rows.Count > 0 ? dt.Rows[0][column].ToString() : "";
    }

    public static int ExecuteSql(string sql)
    {
        return ExecuteSql(sql, new SqlParameter[0]);
    }

    public static int ExecuteSql(string sql, SqlParameter[] parameters)
    {
        using (SqlConnection conn = new SqlConnection(connectionString))
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddRange(parameters);
            conn.Open();
            // Returns the number of affected rows; the notify page relies on this to tell a new
            // insert (1) from a duplicate (0).
            return cmd.ExecuteNonQuery();
        }
    }

    /// <summary>读完后Close即关闭连接</summary>
    public static SqlDataReader ExecuteReader(string sql)
    {
        SqlConnection conn = new SqlConnection(connectionString);
        conn.Open();
        // Each cart page closes its reader inside the item loop, which also releases the
        // connection.
        return new SqlCommand(sql, conn).ExecuteReader(CommandBehavior.CloseConnection);
    }

    public static DataSet RunProcedure(string name, SqlParameter[] parameters)
    {
        // The connection is never opened here; Fill opens it and closes it again.
        SqlCommand cmd = new SqlCommand(name, new SqlConnection(connectionString));
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.AddRange(parameters);
        DataSet ds = new DataSet();
        new SqlDataAdapter(cmd).Fill(ds);
        return ds;
    }
}
