// Replacement for Mono.Data.Sqlite: hands on to Microsoft.Data.Sqlite.
// The callers' type names (SqliteConnection, SqliteCommand, SqliteParameter, SqliteDataReader) are
// thin subclasses or wrappers of the Microsoft.Data.Sqlite types, which do all the database work.
// Differences from Microsoft.Data.Sqlite that Mono callers rely on are made up for here:
// - Mono connection strings ("URI=file:PATH", "Version=3", ...) are translated (see SqliteConnection).
// - A command runs inside the connection's open transaction without being given it.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    /// <summary>A connection to one SQLite database file.</summary>
    public class SqliteConnection : Ms.SqliteConnection
    {
        public SqliteConnection() { }

        public SqliteConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Takes the Mono form: "URI=file:PATH" becomes "Data Source=PATH"; keywords that
        /// Microsoft.Data.Sqlite does not know (Version, New, Compress, UseUTF16Encoding, ...) are
        /// dropped. Keywords both know ("Data Source", "Pooling", ...) are kept as given.
        /// </summary>
        public override string ConnectionString
        {
            get => base.ConnectionString;
            set => base.ConnectionString = Translate(value);
        }

        static string Translate(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }
            var given = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var result = new Ms.SqliteConnectionStringBuilder();
            foreach (string key in given.Keys)
            {
                string value = Convert.ToString(given[key]);
                if (string.Equals(key, "uri", StringComparison.OrdinalIgnoreCase))
                {
                    result.DataSource = UriToPath(value);
                }
                else if (result.ContainsKey(key))
                {
                    result[key] = value;
                }
            }
            return result.ConnectionString;
        }

        // Mono's reading of the URI keyword: "file://PATH", "file:PATH" or a plain path.
        static string UriToPath(string uri)
        {
            if (uri.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                return uri.Substring(7);
            }
            if (uri.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                return uri.Substring(5);
            }
            return uri;
        }

        /// <summary>The transaction begun on this connection and not yet finished, or null.</summary>
        internal Ms.SqliteTransaction CurrentTransaction => Transaction;

        public override SqliteCommand CreateCommand()
        {
            return new SqliteCommand { Connection = this, CommandTimeout = DefaultTimeout, Transaction = Transaction };
        }
    }

    /// <summary>A SQL statement with its parameters, run on a connection.</summary>
    public class SqliteCommand : Ms.SqliteCommand
    {
        public SqliteCommand() { }

        public SqliteCommand(string commandText)
        {
            CommandText = commandText;
        }

        public SqliteCommand(string commandText, SqliteConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        // Mono runs a command inside the connection's open transaction; Microsoft.Data.Sqlite
        // wants the command to be given it, so it is given here.
        void JoinTransaction()
        {
            if (Connection is SqliteConnection connection)
            {
                var current = connection.CurrentTransaction;
                if (Transaction != current && (Transaction == null || Transaction.Connection == null))
                {
                    Transaction = current;
                }
            }
        }

        public override int ExecuteNonQuery()
        {
            JoinTransaction();
            return base.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            JoinTransaction();
            return base.ExecuteScalar();
        }

        public new SqliteDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqliteDataReader ExecuteReader(CommandBehavior behavior)
        {
            JoinTransaction();
            return new SqliteDataReader(base.ExecuteReader(behavior));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }
    }

    /// <summary>A named value bound into a command (strings, numbers, byte[] as blob, null).</summary>
    public class SqliteParameter : Ms.SqliteParameter
    {
        public SqliteParameter() { }

        public SqliteParameter(string parameterName, object value) : base(parameterName, value) { }

        public SqliteParameter(string parameterName, DbType dbType)
        {
            ParameterName = parameterName;
            DbType = dbType;
        }
    }

    /// <summary>
    /// Reads the rows of a command's result. Wraps the Microsoft.Data.Sqlite reader (which cannot
    /// be subclassed) and hands every call on to it.
    /// </summary>
    public class SqliteDataReader : DbDataReader
    {
        readonly Ms.SqliteDataReader inner;

        internal SqliteDataReader(Ms.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public override object this[int ordinal] => inner[ordinal];
        public override object this[string name] => inner[name];
        public override int Depth => inner.Depth;
        public override int FieldCount => inner.FieldCount;
        public override bool HasRows => inner.HasRows;
        public override bool IsClosed => inner.IsClosed;
        public override int RecordsAffected => inner.RecordsAffected;
        public override int VisibleFieldCount => inner.VisibleFieldCount;

        public override bool Read() => inner.Read();
        public override bool NextResult() => inner.NextResult();
        public override void Close() => inner.Close();

        public override bool GetBoolean(int ordinal) => inner.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => inner.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
            => inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => inner.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
            => inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => inner.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => inner.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => inner.GetDouble(ordinal);
        public override Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => inner.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => inner.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => inner.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => inner.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => inner.GetInt64(ordinal);
        public override string GetName(int ordinal) => inner.GetName(ordinal);
        public override int GetOrdinal(string name) => inner.GetOrdinal(name);
        public override string GetString(int ordinal) => inner.GetString(ordinal);
        public override object GetValue(int ordinal) => inner.GetValue(ordinal);
        public override int GetValues(object[] values) => inner.GetValues(values);
        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
        public override Stream GetStream(int ordinal) => inner.GetStream(ordinal);
        public override DataTable GetSchemaTable() => inner.GetSchemaTable();
        public override IEnumerator GetEnumerator() => inner.GetEnumerator();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
