// Stand-in for System.Data.SqlServerCe (the SQL Server Compact engine, not served here), over Mono's
// Mono.Data.Sqlite: the .sdf file named by "Data Source" is a SQLite file. Only the members the project
// calls; the classes derive from the System.Data.Common base classes so that more can be added.
// The given SQL is made to run on SQLite: "TOP (n)" becomes "LIMIT n" at the end of its own SELECT
// (also in subqueries), and "@name" parameters may be given with or without the "@".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        // Connection string keys SQLite takes; the rest (Password, Max Database Size, ...) are dropped.
        static readonly string[] keptKeys = { "Data Source" };

        internal readonly SqliteConnection inner = new SqliteConnection();
        string connectionString = "";

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                DbConnectionStringBuilder given = new DbConnectionStringBuilder { ConnectionString = connectionString };
                DbConnectionStringBuilder kept = new DbConnectionStringBuilder();
                foreach (string key in keptKeys)
                {
                    object v;
                    if (given.TryGetValue(key, out v))
                        kept[key] = v.ToString().Trim();
                }
                inner.ConnectionString = kept.ConnectionString;
            }
        }

        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new SqlCeCommand("") { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        static readonly Regex top = new Regex(@"\bTOP\s*\(\s*(\d+)\s*\)\s*", RegexOptions.IgnoreCase);

        readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand(string commandText)
        {
            CommandText = commandText;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new SqlCeConnection Connection { get; set; }
        public new SqlCeParameterCollection Parameters { get { return parameters; } }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlCeConnection)value; }
        }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqlCeParameter(); }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = ToSqlite())
                return command.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand command = ToSqlite())
                return command.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ToSqlite().ExecuteReader(behavior);
        }

        // The SQLite command that runs this one: SQL rewritten, parameters copied with their "@".
        SqliteCommand ToSqlite()
        {
            SqliteCommand command = new SqliteCommand(ToSqliteText(CommandText), Connection.inner);
            command.CommandTimeout = CommandTimeout;
            command.Transaction = (SqliteTransaction)DbTransaction;
            foreach (SqlCeParameter p in parameters)
            {
                SqliteParameter copy = (SqliteParameter)p.inner.Clone();
                if (!copy.ParameterName.StartsWith("@"))
                    copy.ParameterName = "@" + copy.ParameterName;
                command.Parameters.Add(copy);
            }
            return command;
        }

        // "SELECT TOP (n) ..." becomes "SELECT ... LIMIT n", the LIMIT going to the end of the SELECT
        // that holds the TOP: the closing parenthesis of its subquery, a ';' or the end of the text.
        static string ToSqliteText(string sql)
        {
            for (Match m = top.Match(sql); m.Success; m = top.Match(sql))
            {
                int end = m.Index + m.Length, depth = 0;
                bool quoted = false;
                for (; end < sql.Length; end++)
                {
                    char c = sql[end];
                    if (c == '\'')
                        quoted = !quoted;
                    else if (quoted)
                        continue;
                    else if (c == '(')
                        depth++;
                    else if (c == ')' && depth-- == 0)
                        break;
                    else if (c == ';' && depth == 0)
                        break;
                }
                sql = sql.Substring(0, m.Index) + sql.Substring(m.Index + m.Length, end - m.Index - m.Length)
                    + " LIMIT " + m.Groups[1].Value + " " + sql.Substring(end);
            }
            return sql;
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        internal readonly SqliteParameter inner = new SqliteParameter();

        public SqlCeParameter()
        {
        }

        public SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public override DbType DbType { get { return inner.DbType; } set { inner.DbType = value; } }
        public override ParameterDirection Direction { get { return inner.Direction; } set { inner.Direction = value; } }
        public override bool IsNullable { get { return inner.IsNullable; } set { inner.IsNullable = value; } }
        public override string ParameterName { get { return inner.ParameterName; } set { inner.ParameterName = value; } }
        public override int Size { get { return inner.Size; } set { inner.Size = value; } }
        public override string SourceColumn { get { return inner.SourceColumn; } set { inner.SourceColumn = value; } }
        public override bool SourceColumnNullMapping { get { return inner.SourceColumnNullMapping; } set { inner.SourceColumnNullMapping = value; } }
        public override DataRowVersion SourceVersion { get { return inner.SourceVersion; } set { inner.SourceVersion = value; } }
        public override object Value { get { return inner.Value; } set { inner.Value = value; } }
        public override void ResetDbType() { inner.ResetDbType(); }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }

        public override int Add(object value) { items.Add((SqlCeParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object value in values) Add(value); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains(value as SqlCeParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf(value as SqlCeParameter); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName.TrimStart('@') == parameterName.TrimStart('@')); }
        public override void Insert(int index, object value) { items.Insert(index, (SqlCeParameter)value); }
        public override void Remove(object value) { items.Remove(value as SqlCeParameter); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (SqlCeParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (SqlCeParameter)value; }
    }

    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
