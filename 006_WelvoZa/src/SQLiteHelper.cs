/*
 * Wraps a single SQLite connection that is opened in the constructor and kept until
 * CloseConnection. Each public method assembles SQL text from the table and column names it is
 * given. AddParameter binds every value as a numbered placeholder (@p0, @p1, …), and CreateCommand
 * attaches those values under the same names. Write methods pass their values through FromSqlText
 * first, while lookups bind theirs unchanged. Every statement gets its own command, which is
 * disposed once it has run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

/// <summary>
/// SQLManager 用的 SQLite 帮助类：打开一个连接，按表名、列名组织语句。
/// 查询条件的值（IsExistField、GetFieldValue、GetFieldValueAND）按原文传入；写入的值（InsertValues、UpdateValues、
/// UpdateValuesAND、DeleteValuesAND）按调用方写成 SQL 文本的形式传入，如 'abc'（单引号加倍转义）。
/// 所有的值都作为参数交给 SQLite，不拼进语句。
/// </summary>
public class SQLiteHelper
{
    /// <summary>
    /// Shared by every method; it becomes null after CloseConnection, so any later call fails
    /// inside CreateCommand.
    /// </summary>
    private SqliteConnection dbConnection;

    public SQLiteHelper(string connectionString)
    {
        dbConnection = new SqliteConnection(connectionString);
        // Opened once here so that no method has to open the connection itself.
        dbConnection.Open();
    }

    /// <summary>
    /// 关闭数据库连接
    /// </summary>
    public void CloseConnection()
    {
        // The null check makes a second CloseConnection call do nothing.
        if (dbConnection != null)
        {
            dbConnection.Close();
            dbConnection.Dispose();
            dbConnection = null;
        }
    }

    /// <summary>
    /// 创建表，列名与列类型按下标对应
    /// </summary>
    public void CreateTable(string tableName, string[] colNames, string[] colTypes)
    {
        // Names and types are paired by index, so the arrays must be the same length.
        if (colNames.Length != colTypes.Length)
        {
            throw new ArgumentException("colNames.Length != colTypes.Length");
        }
        StringBuilder sql = new StringBuilder("CREATE TABLE " + tableName + " (");
        for (int i = 0; i < colNames.Length; i++)
        {
            // For example, {"mId","currentTime"} with {"TEXT","INTEGER"} gives "CREATE TABLE
            // history (mId TEXT, currentTime INTEGER)".
            sql.Append(i > 0 ? ", " : "").Append(colNames[i]).Append(" ").Append(colTypes[i]);
        }
        sql.Append(")");
        ExecuteNonQuery(sql.ToString());
    }

    /// <summary>
    /// 按列的顺序插入一行
    /// </summary>
    public void InsertValues(string tableName, string[] values)
    {
        List<object> parameters = new List<object>();
        StringBuilder sql = new StringBuilder("INSERT INTO " + tableName + " VALUES (");
        for (int i = 0; i < values.Length; i++)
        {
            // Values must follow the table's column order. For example, {"'1'", "60"} becomes
            // VALUES (@p0, @p1), bound to "1" and "60".
            sql.Append(i > 0 ? ", " : "").Append(AddParameter(parameters, FromSqlText(values[i])));
        }
        sql.Append(")");
        ExecuteNonQuery(sql.ToString(), parameters);
    }

    /// <summary>
    /// 表是否存在
    /// </summary>
    public bool ExistTable(string tableName)
    {
        // Here the table name is a value in sqlite_master rather than an identifier, so it can be
        // bound as @p0.
        object count = ExecuteScalar("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @p0", new List<object> { tableName });
        return Convert.ToInt32(count) > 0;
    }

    /// <summary>
    /// 表的列数
    /// </summary>
    public int CheckColumnExists(string tableName)
    {
        int count = 0;
        using (SqliteCommand command = CreateCommand("PRAGMA table_info(" + tableName + ")", null))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// fieldName 列为 value 的行是否存在（needReturnFieldName 为要读取的列）
    /// </summary>
    public bool IsExistField(string tableName, string fieldName, string needReturnFieldName, string value)
    {
        // A matching row whose column is NULL still counts as found, because GetFieldValueAND
        // returns string.Empty for it, not null.
        return GetFieldValue(tableName, fieldName, needReturnFieldName, value) != null;
    }

    /// <summary>
    /// fieldName 列为 value 的第一行的 needReturnFieldName 列；没有这一行时为 null
    /// </summary>
    public string GetFieldValue(string tableName, string fieldName, string needReturnFieldName, string value)
    {
        // The value is bound as given, not through FromSqlText, so "'1'" would match the quoted
        // text itself.
        return GetFieldValueAND(tableName, new string[] { fieldName }, needReturnFieldName, new string[] { value });
    }

    /// <summary>
    /// 更新 key operation value 的行的各列，如 UpdateValues("history", {"currentTime"}, {"'60'"}, "mId", "=", "'1'")
    /// </summary>
    public void UpdateValues(string tableName, string[] colNames, string[] colValues, string key, string operation, string value)
    {
        if (colNames.Length != colValues.Length)
        {
            throw new ArgumentException("colNames.Length != colValues.Length");
        }
        List<object> parameters = new List<object>();
        StringBuilder sql = new StringBuilder("UPDATE " + tableName + " SET ");
        for (int i = 0; i < colNames.Length; i++)
        {
            sql.Append(i > 0 ? ", " : "").Append(colNames[i]).Append(" = ").Append(AddParameter(parameters, FromSqlText(colValues[i])));
        }
        // For the summary's example this builds "UPDATE history SET currentTime = @p0 WHERE mId =
        // @p1", with @p0 = "60" and @p1 = "1".
        sql.Append(" WHERE ").Append(key).Append(" ").Append(operation).Append(" ").Append(AddParameter(parameters, FromSqlText(value)));
        ExecuteNonQuery(sql.ToString(), parameters);
    }

    /// <summary>
    /// 删除同时满足各条件（列 operation 值）的行
    /// </summary>
    public void DeleteValuesAND(string tableName, string[] colNames, string[] operations, string[] colValues)
    {
        if (colNames.Length != colValues.Length || operations.Length != colNames.Length)
        {
            throw new ArgumentException("colNames.Length != colValues.Length || operations.Length != colNames.Length");
        }
        List<object> parameters = new List<object>();
        StringBuilder sql = new StringBuilder("DELETE FROM " + tableName + " WHERE ");
        for (int i = 0; i < colNames.Length; i++)
        {
            // Each column carries its own operator, e.g. {"mId","time"}, {"=","<"} gives "mId =
            // @p0 AND time < @p1".
            sql.Append(i > 0 ? " AND " : "").Append(colNames[i]).Append(" ").Append(operations[i]).Append(" ").Append(AddParameter(parameters, FromSqlText(colValues[i])));
        }
        ExecuteNonQuery(sql.ToString(), parameters);
    }

    /// <summary>
    /// 各列（fieldNames）同时等于对应值（values，按原文）的第一行的 needReturnFieldName 列；没有这一行时为 null
    /// </summary>
    public string GetFieldValueAND(string tableName, string[] fieldNames, string needReturnFieldName, string[] values)
    {
        List<object> parameters = new List<object>();
        StringBuilder sql = new StringBuilder("SELECT " + needReturnFieldName + " FROM " + tableName + " WHERE ");
        for (int i = 0; i < fieldNames.Length; i++)
        {
            // Placeholders are numbered in the order they are added, so @pN always lines up with
            // the Nth value.
            sql.Append(i > 0 ? " AND " : "").Append(fieldNames[i]).Append(" = ").Append(AddParameter(parameters, values[i]));
        }
        using (SqliteCommand command = CreateCommand(sql.ToString(), parameters))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            // Only the first row is read; null is kept to mean that no row matched.
            if (!reader.Read())
            {
                return null;
            }
            // A NULL column becomes an empty string so that it cannot be mistaken for "no row".
            return reader.IsDBNull(0) ? string.Empty : Convert.ToString(reader.GetValue(0));
        }
    }

    /// <summary>
    /// 更新各列（keys）同时等于对应值（keyValues）的行，值同 UpdateValues 按 SQL 文本传入
    /// </summary>
    public void UpdateValuesAND(string tableName, string[] colNames, string[] colValues, string[] keys, string[] keyValues)
    {
        List<object> parameters = new List<object>();
        StringBuilder sql = new StringBuilder("UPDATE " + tableName + " SET ");
        for (int i = 0; i < colNames.Length; i++)
        {
            sql.Append(i > 0 ? ", " : "").Append(colNames[i]).Append(" = ").Append(AddParameter(parameters, FromSqlText(colValues[i])));
        }
        for (int i = 0; i < keys.Length; i++)
        {
            // When keys is empty, no WHERE clause is appended and every row is updated.
            sql.Append(i > 0 ? " AND " : " WHERE ").Append(keys[i]).Append(" = ").Append(AddParameter(parameters, FromSqlText(keyValues[i])));
        }
        ExecuteNonQuery(sql.ToString(), parameters);
    }

    /// <summary>
    /// 按 orderfield 从新到旧读取前 count 行的 fieldName 列
    /// </summary>
    public List<string> ReadCountValue(string tableName, string orderfield, string fieldName, int count)
    {
        List<string> values = new List<string>();
        // The newest rows come first; in SQLite a negative LIMIT means no limit.
        using (SqliteCommand command = CreateCommand("SELECT " + fieldName + " FROM " + tableName + " ORDER BY " + orderfield + " DESC LIMIT @p0", new List<object> { count }))
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                values.Add(reader.IsDBNull(0) ? string.Empty : Convert.ToString(reader.GetValue(0)));
            }
        }
        return values;
    }

    /// <summary>
    /// 按 orderfield 删除最旧的 count 行
    /// </summary>
    public void DeleteCountData(string tableName, string orderfield, int count)
    {
        // The rowid subquery uses ORDER BY ascending and LIMIT to pick the count oldest rows, and
        // DELETE then removes exactly those.
        ExecuteNonQuery("DELETE FROM " + tableName + " WHERE rowid IN (SELECT rowid FROM " + tableName + " ORDER BY " + orderfield + " ASC LIMIT @p0)", new List<object> { count });
    }

    /// <summary>
    /// 清空表
    /// </summary>
    public void DeleteTableData(string tableName)
    {
        // This removes every row but keeps the table and its columns, unlike DropTable.
        ExecuteNonQuery("DELETE FROM " + tableName);
    }

    /// <summary>
    /// 删除表
    /// </summary>
    public void DropTable(string tableName)
    {
        // Afterwards ExistTable returns false until CreateTable runs again.
        ExecuteNonQuery("DROP TABLE " + tableName);
    }

    private SqliteCommand CreateCommand(string sql, List<object> parameters)
    {
        SqliteCommand command = dbConnection.CreateCommand();
        command.CommandText = sql;
        if (parameters != null)
        {
            for (int i = 0; i < parameters.Count; i++)
            {
                // The name "@p" + i matches the placeholder AddParameter gave the value at
                // position i; a null value is bound as DBNull.Value, which is SQL NULL.
                command.Parameters.Add(new SqliteParameter("@p" + i, parameters[i] ?? DBNull.Value));
            }
        }
        return command;
    }

    private void ExecuteNonQuery(string sql, List<object> parameters = null)
    {
        using (SqliteCommand command = CreateCommand(sql, parameters))
        {
            command.ExecuteNonQuery();
        }
    }

    private object ExecuteScalar(string sql, List<object> parameters)
    {
        using (SqliteCommand command = CreateCommand(sql, parameters))
        {
            // Returns the first column of the first row; for the COUNT(*) query in ExistTable this
            // is the count.
            return command.ExecuteScalar();
        }
    }

    private static string AddParameter(List<object> parameters, object value)
    {
        parameters.Add(value);
        // Returns the placeholder for the value just added, e.g. "@p2" for the third value.
        return "@p" + (parameters.Count - 1);
    }

    /// <summary>
    /// 调用方写成 SQL 文本的值还原成原值：'it''s' 还原为 it's；不带引号的按原文
    /// </summary>
    private static string FromSqlText(string value)
    {
        // Only text that both starts and ends with a quote is decoded; a lone "'" or an unquoted
        // "60" is returned unchanged, and null stays null.
        if (value != null && value.Length >= 2 && value[0] == '\'' && value[value.Length - 1] == '\'')
        {
            // For example, "'it''s'" loses its outer quotes and its doubled quote, becoming it's.
            return value.Substring(1, value.Length - 2).Replace("''", "'");
        }
        return value;
    }
}
