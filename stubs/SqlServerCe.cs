// Stand-in for System.Data.SqlServerCe (the SQL Server Compact engine, not served here), over Mono's
// Mono.Data.Sqlite: the .sdf file named by "Data Source" is a SQLite file. Only the members the project
// calls; the classes derive from the System.Data.Common base classes so that more can be added.
// The given SQL is made to run on SQLite: "TOP (n)" becomes "LIMIT n" at the end of its own SELECT
// (also in subqueries), and "@name" parameters may be given with or without the "@". As SQL CE does,
// it answers INFORMATION_SCHEMA.COLUMNS / TABLE_CONSTRAINTS (from SQLite's catalogue), changes a
// column's type with ALTER TABLE ... ALTER COLUMN, takes "A JOIN B JOIN C ON .. ON .." (nested join),
// compares bit columns with 'true'/'false', and gives COUNT as int. GUIDs are stored as text, so a
// Guid and its string match (the schema compares text without case). LINQ to SQL runs through it:
// given a SqlCeConnection it writes SQL CE's dialect, which these rewrites make SQLite's. A locked
// database is waited for up to 2 s, SQL CE's default lock timeout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// SqlCeConnection wraps a SqliteConnection. The command, parameter, transaction and reader
    /// classes each pass their work to a Mono.Data.Sqlite object they hold. A command keeps only
    /// its text, parameters and connection until it runs. Each execution then builds a new
    /// SqliteCommand on the connection's inner connection, with the rewritten text, copies of the
    /// parameters and the inner transaction of any transaction set, so Connection must be set
    /// before a command runs. Readers copy each row into an object array. The result set reads
    /// every row at creation and closes the Sqlite reader.
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        // Connection string keys SQLite takes; the rest (Password, Max Database Size, ...) are dropped.
        static readonly string[] keptKeys = { "Data Source" };

        internal readonly SqliteConnection inner = new SqliteConnection();
        string connectionString = "";

        public SqlCeConnection() : this("")
        {
        }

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
                kept["BinaryGUID"] = "False";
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
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return new SqlCeTransaction(this, inner.BeginTransaction(isolationLevel)); }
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
        static readonly Regex intScalar = new Regex(@"^\s*SELECT\s+(COUNT\s*\(|character_maximum_length\b)", RegexOptions.IgnoreCase);
        static readonly Regex boolLiteral = new Regex(@"(=|<>)\s*'(true|false)'", RegexOptions.IgnoreCase);
        // "JOIN B JOIN C ON c1 ON c2": B's join has its ON after C's, as SQL CE nests them.
        static readonly Regex nestedJoin = new Regex(@"\bJOIN\s+(\w+)\s+((?:INNER\s+|LEFT\s+(?:OUTER\s+)?|RIGHT\s+(?:OUTER\s+)?)?JOIN\s+\w+\s+ON\s+.*?)\s+ON\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex alterColumn = new Regex(@"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+ALTER\s+COLUMN\s+\[?(\w+)\]?\s+(.+?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex schemaColumns = new Regex(@"\bINFORMATION_SCHEMA\.COLUMNS\b", RegexOptions.IgnoreCase);
        static readonly Regex schemaConstraints = new Regex(@"\bINFORMATION_SCHEMA\.TABLE_CONSTRAINTS\b", RegexOptions.IgnoreCase);

        // SQL CE's catalogue views over SQLite's: tables and their columns, with the length a
        // type such as nvarchar(20) gives, and their primary and foreign keys.
        const string columnsView = "(SELECT m.name COLLATE NOCASE AS TABLE_NAME, c.name COLLATE NOCASE AS COLUMN_NAME, "
            + "c.type AS DATA_TYPE, CASE WHEN instr(c.type, '(') > 0 THEN CAST(substr(c.type, instr(c.type, '(') + 1, "
            + "instr(c.type, ')') - instr(c.type, '(') - 1) AS INTEGER) END AS CHARACTER_MAXIMUM_LENGTH, "
            + "CASE WHEN c.\"notnull\" THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, c.cid + 1 AS ORDINAL_POSITION "
            + "FROM sqlite_master m JOIN pragma_table_info(m.name) c WHERE m.type = 'table')";
        const string constraintsView = "(SELECT m.name COLLATE NOCASE AS TABLE_NAME, 'FOREIGN KEY' AS CONSTRAINT_TYPE, "
            + "'FK_' || f.\"table\" || '_' || m.name AS CONSTRAINT_NAME FROM sqlite_master m JOIN pragma_foreign_key_list(m.name) f "
            + "WHERE m.type = 'table' AND f.seq = 0 UNION ALL SELECT m.name COLLATE NOCASE, 'PRIMARY KEY', 'PK_' || m.name "
            + "FROM sqlite_master m WHERE m.type = 'table' AND EXISTS (SELECT 1 FROM pragma_table_info(m.name) WHERE pk > 0))";

        readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand() : this("")
        {
        }

        public SqlCeCommand(string commandText)
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText)
        {
            Connection = connection;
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
        /// <summary>
        /// Prepare does nothing here, while the real SqlCeCommand.Prepare makes a prepared,
        /// compiled version of the command on the data source; here every execution builds and
        /// compiles a new SqliteCommand instead.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqlCeParameter(); }

        public override int ExecuteNonQuery()
        {
            Match alter = alterColumn.Match(CommandText);
            if (alter.Success)
                return AlterColumn(alter.Groups[1].Value, alter.Groups[2].Value, alter.Groups[3].Value);
            using (SqliteCommand command = ToSqlite())
                return command.ExecuteNonQuery();
        }

        // COUNT and a column's length come back as int, as SQL CE gives them.
        public override object ExecuteScalar()
        {
            using (SqliteCommand command = ToSqlite())
            {
                object value = command.ExecuteScalar();
                if (value is long && intScalar.IsMatch(CommandText))
                    return (int)(long)value;
                return value;
            }
        }

        public new SqlCeDataReader ExecuteReader()
        {
            return (SqlCeDataReader)base.ExecuteReader();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(ToSqlite().ExecuteReader(behavior));
        }

        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            // The options argument is ignored here: every result set is a read-only snapshot of
            // the rows that can scroll. The real ExecuteResultSet also gives updatable result
            // sets, or ones that see later changes to the table, when those options are asked for.
            return new SqlCeResultSet(ToSqlite().ExecuteReader());
        }

        // SQLite keeps a table's CREATE statement as its schema: the column's definition in it is
        // given the new type (its COLLATE kept). Nothing is written when the type and nullability
        // are already those asked for.
        int AlterColumn(string table, string column, string definition)
        {
            Regex trailingNull = new Regex(@"\s+NULL\s*$", RegexOptions.IgnoreCase);
            Regex collate = new Regex(@"\s+COLLATE\s+\w+", RegexOptions.IgnoreCase);
            string wanted = trailingNull.Replace(definition.Trim(), "");
            SqliteCommand read = new SqliteCommand("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @table COLLATE NOCASE", Connection.inner);
            read.Parameters.AddWithValue("@table", table);
            string create = (string)read.ExecuteScalar();
            Match def = new Regex(@"([(,]\s*)\[?" + Regex.Escape(column) + @"\]?\s+([^,]*?)(\s*(?:,|\)\s*$))", RegexOptions.IgnoreCase).Match(create);
            string old = def.Groups[2].Value;
            string kept = collate.Match(old).Value;
            if (string.Equals(trailingNull.Replace(collate.Replace(old, ""), "").Trim(), wanted, StringComparison.OrdinalIgnoreCase))
                return 0;
            create = create.Substring(0, def.Groups[2].Index) + wanted + kept + create.Substring(def.Groups[2].Index + old.Length);
            using (SqliteCommand version = new SqliteCommand("PRAGMA schema_version", Connection.inner))
            {
                long schemaVersion = (long)version.ExecuteScalar();
                SqliteCommand write = new SqliteCommand("PRAGMA writable_schema = ON; UPDATE sqlite_master SET sql = @sql WHERE type = 'table' AND name = @table COLLATE NOCASE; "
                    + "PRAGMA schema_version = " + (schemaVersion + 1) + "; PRAGMA writable_schema = OFF;", Connection.inner);
                write.Parameters.AddWithValue("@sql", create);
                write.Parameters.AddWithValue("@table", table);
                write.ExecuteNonQuery();
            }
            return 0;
        }

        // The SQLite command that runs this one: SQL rewritten, parameters copied with their "@".
        SqliteCommand ToSqlite()
        {
            SqliteCommand command = new SqliteCommand(ToSqliteText(CommandText), Connection.inner);
            // A locked database is waited for, as SQL CE waits for a lock (its default lock timeout, 2000 ms);
            // SQLite's wait is the command's timeout in seconds.
            command.CommandTimeout = 2;
            command.Transaction = DbTransaction == null ? null : ((SqlCeTransaction)DbTransaction).inner;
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
            sql = schemaColumns.Replace(sql, columnsView);
            sql = schemaConstraints.Replace(sql, constraintsView);
            sql = boolLiteral.Replace(sql, m => m.Groups[1].Value + " " + (m.Groups[2].Value.ToLowerInvariant() == "true" ? "1" : "0"));
            sql = nestedJoin.Replace(sql, "JOIN ($1 $2) ON");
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

        public SqlCeParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public SqlCeParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType)
        {
            Size = size;
        }

        SqlDbType sqlDbType = SqlDbType.NVarChar;

        // Also what LINQ to SQL sets, by reflection, on the parameters it makes.
        public SqlDbType SqlDbType
        {
            get { return sqlDbType; }
            set
            {
                sqlDbType = value;
                switch (value)
                {
                    case SqlDbType.BigInt: DbType = DbType.Int64; break;
                    case SqlDbType.Bit: DbType = DbType.Boolean; break;
                    case SqlDbType.DateTime: DbType = DbType.DateTime; break;
                    case SqlDbType.Float: DbType = DbType.Double; break;
                    case SqlDbType.Real: DbType = DbType.Single; break;
                    case SqlDbType.Int: DbType = DbType.Int32; break;
                    case SqlDbType.SmallInt: DbType = DbType.Int16; break;
                    case SqlDbType.TinyInt: DbType = DbType.Byte; break;
                    case SqlDbType.Decimal: case SqlDbType.Money: DbType = DbType.Decimal; break;
                    case SqlDbType.UniqueIdentifier: DbType = DbType.Guid; break;
                    case SqlDbType.Binary: case SqlDbType.VarBinary: case SqlDbType.Image: DbType = DbType.Binary; break;
                    default: DbType = DbType.String; break;
                }
            }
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
        public SqlCeParameter AddWithValue(string parameterName, object value) { SqlCeParameter p = new SqlCeParameter(parameterName, value); items.Add(p); return p; }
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
        public SqlCeDataAdapter()
        {
        }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
            : this(new SqlCeCommand(selectCommandText, selectConnection))
        {
        }

        public SqlCeDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new SqlCeConnection(selectConnectionString))
        {
        }

        public new SqlCeCommand SelectCommand { get { return (SqlCeCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
        public new SqlCeCommand InsertCommand { get { return (SqlCeCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
        public new SqlCeCommand UpdateCommand { get { return (SqlCeCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
        public new SqlCeCommand DeleteCommand { get { return (SqlCeCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        readonly SqlCeConnection connection;
        internal readonly SqliteTransaction inner;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return inner.IsolationLevel; } }
        public override void Commit() { inner.Commit(); }
        public override void Rollback() { inner.Rollback(); }
    }

    [Flags]
    public enum ResultSetOptions
    {
        /// <summary>
        /// Only Scrollable is declared, with the value 2 it has in the real enum. The real
        /// ResultSetOptions also has None, Updatable, Sensitive and Insensitive, so code that names
        /// those will not compile against this stub.
        /// </summary>
        Scrollable = 2
    }

    // Reads one row at a time from SQLite's reader; each getter converts the row's value to the
    // type asked for, as SQL CE's typed columns give it.
    public class SqlCeDataReader : DbDataReader
    {
        readonly DbDataReader inner;
        readonly string[] names;
        readonly Type[] types;
        protected object[] current;

        internal SqlCeDataReader(DbDataReader inner)
        {
            this.inner = inner;
            names = new string[inner.FieldCount];
            types = new Type[inner.FieldCount];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = inner.GetName(i);
                types[i] = inner.GetFieldType(i);
            }
        }

        public override bool Read()
        {
            if (!inner.Read())
            {
                current = null;
                return false;
            }
            current = new object[names.Length];
            inner.GetValues(current);
            return true;
        }

        public override object GetValue(int ordinal) { return current[ordinal]; }
        public override int FieldCount { get { return names.Length; } }
        public override string GetName(int ordinal) { return names[ordinal]; }
        public override Type GetFieldType(int ordinal) { return types[ordinal]; }
        /// <summary>
        /// Gives the name of the CLR type SQLite reported, such as Int64 or String. The real
        /// SqlCeDataReader gives the column's SQL type name, such as int or nvarchar.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { return types[ordinal].Name; }
        public override int GetOrdinal(string name) { return Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)); }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }

        public override Guid GetGuid(int ordinal)
        {
            object value = GetValue(ordinal);
            return value is Guid ? (Guid)value : new Guid(value.ToString());
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] data = (byte[])GetValue(ordinal);
            if (buffer == null)
                return data.Length;
            int n = (int)Math.Min(length, data.Length - dataOffset);
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string data = GetString(ordinal);
            if (buffer == null)
                return data.Length;
            int n = (int)Math.Min(length, data.Length - dataOffset);
            data.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, names.Length);
            Array.Copy(current, values, n);
            return n;
        }

        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override int Depth { get { return 0; } }
        public override bool NextResult() { return false; }
        public override void Close() { inner.Close(); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
    }

    // A scrollable result set: all rows are read at once, so it can move back as well as on.
    public sealed class SqlCeResultSet : SqlCeDataReader
    {
        readonly List<object[]> rows = new List<object[]>();
        int position = -1;

        internal SqlCeResultSet(DbDataReader inner) : base(inner)
        {
            while (base.Read())
                rows.Add(current);
            inner.Close();
            current = null;
        }

        public override bool Read() { return Move(position + 1); }
        public bool ReadFirst() { return Move(0); }
        public bool ReadPrevious() { return Move(position - 1); }
        public override bool HasRows { get { return rows.Count > 0; } }

        // Before the first row and after the last there is no current row.
        bool Move(int to)
        {
            position = Math.Max(-1, Math.Min(to, rows.Count));
            current = position >= 0 && position < rows.Count ? rows[position] : null;
            return current != null;
        }
    }
}
