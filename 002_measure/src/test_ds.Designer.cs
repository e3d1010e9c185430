#pragma warning disable 1591

namespace measure {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data: the simulator's test rows.
    ///</summary>
    public partial class test_ds : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class testDataTable : global::System.Data.TypedTableBase<testRow> {

            private global::System.Data.DataColumn columntest_name;

            private global::System.Data.DataColumn columnchip_barcode;

            private global::System.Data.DataColumn columnchip_exists;

            private global::System.Data.DataColumn columnelectronics_check;

            private global::System.Data.DataColumn columnoptics_check;

            private global::System.Data.DataColumn columnn1;

            private global::System.Data.DataColumn columnn2;

            private global::System.Data.DataColumn columnn3;

            private global::System.Data.DataColumn columns1;

            private global::System.Data.DataColumn columns2;

            private global::System.Data.DataColumn columns3;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public testDataTable() {
                this.TableName = "test";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn test_nameColumn {
                get {
                    return this.columntest_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn chip_barcodeColumn {
                get {
                    return this.columnchip_barcode;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn chip_existsColumn {
                get {
                    return this.columnchip_exists;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn electronics_checkColumn {
                get {
                    return this.columnelectronics_check;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn optics_checkColumn {
                get {
                    return this.columnoptics_check;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn n1Column {
                get {
                    return this.columnn1;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn n2Column {
                get {
                    return this.columnn2;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn n3Column {
                get {
                    return this.columnn3;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn s1Column {
                get {
                    return this.columns1;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn s2Column {
                get {
                    return this.columns2;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn s3Column {
                get {
                    return this.columns3;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public testRow this[int index] {
                get {
                    return ((testRow)(this.Rows[index]));
                }
            }


            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columntest_name = new global::System.Data.DataColumn("test_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columntest_name);
                this.columnchip_barcode = new global::System.Data.DataColumn("chip_barcode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnchip_barcode);
                this.columnchip_exists = new global::System.Data.DataColumn("chip_exists", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnchip_exists);
                this.columnelectronics_check = new global::System.Data.DataColumn("electronics_check", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnelectronics_check);
                this.columnoptics_check = new global::System.Data.DataColumn("optics_check", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoptics_check);
                this.columnn1 = new global::System.Data.DataColumn("n1", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnn1);
                this.columnn2 = new global::System.Data.DataColumn("n2", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnn2);
                this.columnn3 = new global::System.Data.DataColumn("n3", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnn3);
                this.columns1 = new global::System.Data.DataColumn("s1", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns1);
                this.columns2 = new global::System.Data.DataColumn("s2", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns2);
                this.columns3 = new global::System.Data.DataColumn("s3", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns3);
                this.columntest_name.MaxLength = 50;
                this.columnchip_barcode.MaxLength = 10;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public testRow NewtestRow() {
                return ((testRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new testRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(testRow);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class testRow : global::System.Data.DataRow {

            private testDataTable tabletest;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal testRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabletest = ((testDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string test_name {
                get {
                    try {
                        return ((string)(this[this.tabletest.test_nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'test_name\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.test_nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string chip_barcode {
                get {
                    try {
                        return ((string)(this[this.tabletest.chip_barcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'chip_barcode\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.chip_barcodeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool chip_exists {
                get {
                    try {
                        return ((bool)(this[this.tabletest.chip_existsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'chip_exists\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.chip_existsColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool electronics_check {
                get {
                    try {
                        return ((bool)(this[this.tabletest.electronics_checkColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'electronics_check\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.electronics_checkColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool optics_check {
                get {
                    try {
                        return ((bool)(this[this.tabletest.optics_checkColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'optics_check\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.optics_checkColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double n1 {
                get {
                    try {
                        return ((double)(this[this.tabletest.n1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'n1\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.n1Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double n2 {
                get {
                    try {
                        return ((double)(this[this.tabletest.n2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'n2\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.n2Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double n3 {
                get {
                    try {
                        return ((double)(this[this.tabletest.n3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'n3\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.n3Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double s1 {
                get {
                    try {
                        return ((double)(this[this.tabletest.s1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'s1\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.s1Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double s2 {
                get {
                    try {
                        return ((double)(this[this.tabletest.s2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'s2\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.s2Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double s3 {
                get {
                    try {
                        return ((double)(this[this.tabletest.s3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'s3\' in table \'test\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabletest.s3Column] = value;
                }
            }


        }
    }
}

namespace measure.test_dsTableAdapters {
    
    
    public partial class testTableAdapter : global::measure.dbTableAdapters.TableAdapterBase<test_ds.testDataTable> {
        public testTableAdapter() : base() {
        }
    }
}

#pragma warning restore 1591
