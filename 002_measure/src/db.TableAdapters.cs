/*
 * Gives each table of the SQL Server Compact database a data adapter, built on first use from its
 * typed DataTable. The generic base reads the table's name and columns and renames any column
 * given to MapColumn. It then writes the SELECT and a parameterised INSERT; tables with key
 * columns also get an UPDATE and a DELETE that find rows by their original key values. Fill,
 * FillWhere and GetData read through the SELECT, and Update writes a table's or a row's changes
 * back. Each concrete adapter only names its key columns in its constructor and, where needed, a
 * column mapping.
 */
#pragma warning disable 1591

namespace measure.dbTableAdapters {
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    
    
    /// <summary>
    ///The part all table adapters share: a connection made on first use, and a data adapter whose SELECT names the typed table's columns and whose
    ///INSERT, UPDATE and DELETE commands are made from those columns and the table's key.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class TableAdapterBase<TTable> : global::System.ComponentModel.Component where TTable : global::System.Data.DataTable, new() {
        
        /// <summary>
        /// InitAdapter makes this once, through Adapter or SelectText, whichever is read first; it
        /// is null until then.
        /// </summary>
        private SqlCeDataAdapter _adapter;
        
        /// <summary>
        /// Made on the first read of Connection and shared by every command of this adapter.
        /// </summary>
        private SqlCeConnection _connection;
        
        /// <summary>
        /// The SELECT of all the table's columns with no condition; FillWhere appends its own.
        /// </summary>
        private string _selectText;
        
        /// <summary>
        /// The columns that find a row for UPDATE and DELETE; when there are none, the adapter can
        /// only insert.
        /// </summary>
        private readonly string[] _keyColumns;
        
        // database column of a typed column where the two names differ
        private readonly Dictionary<string, string> _sourceColumns = new Dictionary<string, string>();
        
        /// <summary>
        /// ClearBeforeFill starts true, so a Fill replaces the table's rows instead of adding to
        /// them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected TableAdapterBase(params string[] keyColumns) {
            this._keyColumns = keyColumns;
            this.ClearBeforeFill = true;
        }
        
        /// <summary>
        /// This only takes effect if called before the first Fill or Update, because InitAdapter
        /// reads the map once; the subclass constructors call it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected void MapColumn(string tableColumn, string databaseColumn) {
            this._sourceColumns[tableColumn] = databaseColumn;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private SqlCeDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        
        /// <summary>
        ///Made on the program's database; callers may point it elsewhere.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal SqlCeConnection Connection {
            get {
                if ((this._connection == null)) {
                    // The connection string is read once, here. DbDataAdapter.Fill and Update open
                    // a closed connection themselves and close it again afterwards.
                    this._connection = new SqlCeConnection(global::measure.DatabaseConfig.db_connection_string);
                }
                return this._connection;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ClearBeforeFill { get; set; }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitAdapter() {
            // A fresh empty instance is read only for its table name and columns, which decide all
            // the SQL below.
            TTable schema = new TTable();
            string table = "[" + schema.TableName + "]";
            List<string> names = new List<string>();
            DataTableMapping tableMapping = new DataTableMapping("Table", schema.TableName);
            foreach (DataColumn column in schema.Columns) {
                string source;
                // A column with no mapping keeps its own name in the database.
                if (!this._sourceColumns.TryGetValue(column.ColumnName, out source)) {
                    source = column.ColumnName;
                }
                names.Add(source);
                // Maps the database name back to the typed column, so Fill writes email_evtebex
                // into email_genomera. The parameters below use the database name as SourceColumn
                // and are resolved through this same mapping.
                tableMapping.ColumnMappings.Add(source, column.ColumnName);
            }
            this._adapter = new SqlCeDataAdapter();
            this._adapter.TableMappings.Add(tableMapping);
            // For a table t with columns a and b this gives SELECT [a], [b] FROM [t].
            this._selectText = "SELECT [" + string.Join("], [", names) + "] FROM " + table;
            // Every column, keys included, is inserted with the row's current value, e.g. INSERT
            // INTO [t] ([a], [b]) VALUES (@a, @b).
            SqlCeCommand insert = new SqlCeCommand("INSERT INTO " + table + " ([" + string.Join("], [", names) + "]) VALUES (@" + string.Join(", @", names) + ")", this.Connection);
            foreach (string name in names) {
                insert.Parameters.Add(Parameter("@" + name, name, DataRowVersion.Current));
            }
            this._adapter.InsertCommand = insert;
            // With no key columns there is nothing to find a row by, so only the INSERT is set,
            // and DbDataAdapter.Update throws on a modified or deleted row.
            if ((this._keyColumns.Length == 0)) {
                return;
            }
            List<string> keys = new List<string>();
            foreach (string key in this._keyColumns) {
                keys.Add("[" + key + "] = @Original_" + key);
            }
            // For the key (result_id, assay_run_id) this gives WHERE [result_id] =
            // @Original_result_id AND [assay_run_id] = @Original_assay_run_id.
            string where = " WHERE " + string.Join(" AND ", keys);
            List<string> sets = new List<string>();
            foreach (string name in names) {
                sets.Add("[" + name + "] = @" + name);
            }
            // The SET covers the key columns too, so a row whose key changed is found by its old
            // key and given the new one.
            SqlCeCommand update = new SqlCeCommand("UPDATE " + table + " SET " + string.Join(", ", sets) + where, this.Connection);
            SqlCeCommand delete = new SqlCeCommand("DELETE FROM " + table + where, this.Connection);
            foreach (string name in names) {
                update.Parameters.Add(Parameter("@" + name, name, DataRowVersion.Current));
            }
            foreach (string key in this._keyColumns) {
                // The Original version is the value as last filled or accepted, which is what the
                // stored row still holds.
                update.Parameters.Add(Parameter("@Original_" + key, key, DataRowVersion.Original));
                delete.Parameters.Add(Parameter("@Original_" + key, key, DataRowVersion.Original));
            }
            this._adapter.UpdateCommand = update;
            this._adapter.DeleteCommand = delete;
        }
        
        private static SqlCeParameter Parameter(string name, string sourceColumn, DataRowVersion version) {
            SqlCeParameter parameter = new SqlCeParameter();
            parameter.ParameterName = name;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = version;
            return parameter;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual int Fill(TTable dataTable) {
            // Returns the number of rows that DbDataAdapter.Fill loaded.
            return this.Fill(dataTable, this.SelectText);
        }
        
        /// <summary>
        ///Fills with the rows the given condition (SQL after WHERE) selects.
        ///</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual int FillWhere(TTable dataTable, string where) {
            // The condition goes into the SQL text as given: FillWhere(t, "a = 1") runs SELECT
            // [a], [b] FROM [t] WHERE a = 1.
            return this.Fill(dataTable, this.SelectText + " WHERE " + where);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual TTable GetData() {
            TTable dataTable = new TTable();
            this.Fill(dataTable);
            return dataTable;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual int Update(TTable dataTable) {
            // Sends each added, changed or deleted row through its matching command and returns
            // the number of rows affected.
            return this.Adapter.Update(dataTable);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual int Update(global::System.Data.DataRow dataRow) {
            return this.Adapter.Update(new global::System.Data.DataRow[] {
                        dataRow});
        }
        
        private string SelectText {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._selectText;
            }
        }
        
        /// <summary>
        /// A new SelectCommand is set on each call, so a condition from FillWhere never carries
        /// over to a later Fill.
        /// </summary>
        private int Fill(TTable dataTable, string commandText) {
            this.Adapter.SelectCommand = new SqlCeCommand(commandText, this.Connection);
            if ((this.ClearBeforeFill == true)) {
                // Without this clear, Fill loads its rows into whatever rows the table already
                // holds.
                dataTable.Clear();
            }
            return this.Adapter.Fill(dataTable);
        }
    }
    
    public partial class analyteTableAdapter : TableAdapterBase<db.analyteDataTable> {
        public analyteTableAdapter() : base("analyte_id") {
        }
    }
    
    public partial class assayTableAdapter : TableAdapterBase<db.assayDataTable> {
        public assayTableAdapter() : base("assay_id") {
        }
    }
    
    public partial class assay_runTableAdapter : TableAdapterBase<db.assay_runDataTable> {
        public assay_runTableAdapter() : base("assay_run_id") {
        }
    }
    
    // assay_run_data has no key: rows are only added
    public partial class assay_run_dataTableAdapter : TableAdapterBase<db.assay_run_dataDataTable> {
        public assay_run_dataTableAdapter() : base() {
        }
    }
    
    public partial class assay_run_resultTableAdapter : TableAdapterBase<db.assay_run_resultDataTable> {
        /// <summary>
        /// Two key columns: a row is updated or deleted only when both original values match.
        /// </summary>
        public assay_run_resultTableAdapter() : base("result_id", "assay_run_id") {
        }
    }
    
    public partial class chipTableAdapter : TableAdapterBase<db.chipDataTable> {
        public chipTableAdapter() : base("barcode") {
        }
    }
    
    public partial class chip_dataTableAdapter : TableAdapterBase<db.chip_dataDataTable> {
        public chip_dataTableAdapter() : base("chip_result_id", "assay_run_id") {
        }
    }
    
    // The typed table's email_genomera is the database's email_evtebex.
    public partial class configurationTableAdapter : TableAdapterBase<db.configurationDataTable> {
        public configurationTableAdapter() : base("configuration_id") {
            this.MapColumn("email_genomera", "email_evtebex");
        }
    }
    
    public partial class counterTableAdapter : TableAdapterBase<db.counterDataTable> {
        public counterTableAdapter() : base("counter_id") {
        }
    }
    
    public partial class deviceTableAdapter : TableAdapterBase<db.deviceDataTable> {
        public deviceTableAdapter() : base("serial_number") {
        }
    }
    
    public partial class lotTableAdapter : TableAdapterBase<db.lotDataTable> {
        public lotTableAdapter() : base("lot_id") {
        }
    }
    
    public partial class roleTableAdapter : TableAdapterBase<db.roleDataTable> {
        public roleTableAdapter() : base("role_id") {
        }
    }
    
    public partial class userTableAdapter : TableAdapterBase<db.userDataTable> {
        public userTableAdapter() : base("user_id") {
        }
    }
}

#pragma warning restore 1591
