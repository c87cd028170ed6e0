/*
 * Runs SQL against PostgreSQL through Npgsql, each public method handing Execute a lambda that
 * does its work on a command whose connection is already open. Parameters queued by AddParam live
 * in one per-instance list, are attached to whichever statement runs next on that instance, and
 * are emptied in a finally block whether that statement succeeds or throws. GetModel builds on
 * ExecDataSet and copies the first row into an object by reflection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Reflection;
using Npgsql;
using NpgsqlTypes;

/// <summary>
/// 数据访问类：连接 Web.config 中的数据库，AddParam 加入的参数用于下一条语句，执行后清空
/// </summary>
public class SqlDataProvider
{
    /// <summary>
    /// Read when the instance is built, so a missing "BackEnd" entry fails there rather than at the
    /// first query.
    /// </summary>
    private string _ConnectionString = ConfigurationManager.ConnectionStrings["BackEnd"].ConnectionString;
    private List<NpgsqlParameter> _Params = new List<NpgsqlParameter>();

    public void AddParam(string name, object value)
    {
        //--类型由数据库推断，如 '3' 对应 int 列
        NpgsqlParameter param = new NpgsqlParameter(name, NpgsqlDbType.Unknown);
        // A null argument is sent as SQL NULL.
        param.Value = value ?? DBNull.Value;
        _Params.Add(param);
    }

    public DataSet ExecDataSet(string sql)
    {
        DataSet ds = new DataSet();
        Execute(sql, cmd => new NpgsqlDataAdapter(cmd).Fill(ds));
        return ds;
    }

    public int ExecSql(string sql)
    {
        // Answers the affected-row count, for example 2 after an UPDATE that matched two rows.
        return Execute(sql, cmd => cmd.ExecuteNonQuery());
    }

    public bool Exist(string sql)
    {
        return Execute(sql, cmd =>
        {
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                // True when the query yields at least one row; the row's values are never read.
                return reader.Read();
            }
        });
    }

    public string ReturnValue(string sql)
    {
        // Takes the first column of the first row; no row or a NULL value both come back as an
        // empty string.
        return Execute(sql, cmd => Convert.ToString(cmd.ExecuteScalar()));
    }

    /// <summary>
    /// 以第一行的同名列（不区分大小写）给 model 的公共属性赋值
    /// </summary>
    public void GetModel(object model, string sql)
    {
        DataTable dt = ExecDataSet(sql).Tables[0];
        if (dt.Rows.Count == 0) return;
        foreach (PropertyInfo property in model.GetType().GetProperties())
        {
            // DataColumnCollection.Contains ignores case, so a property Name matches a column
            // name; NULL cells leave the property unchanged.
            if (!dt.Columns.Contains(property.Name) || dt.Rows[0][property.Name] == DBNull.Value) continue;
            property.SetValue(model, Convert.ChangeType(dt.Rows[0][property.Name], property.PropertyType), null);
        }
    }

    private T Execute<T>(string sql, Func<NpgsqlCommand, T> action)
    {
        try
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(_ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(_Params.ToArray());
                conn.Open();
                return action(cmd);
            }
        }
        finally
        {
            // Clearing here keeps parameters from a failed statement from reaching the next one.
            _Params.Clear();
        }
    }
}
