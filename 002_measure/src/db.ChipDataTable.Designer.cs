#pragma warning disable 1591

namespace measure {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class db : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class chip_dataDataTable : global::System.Data.TypedTableBase<chip_dataRow> {
            
            private global::System.Data.DataColumn columnchip_result_id;
            
            private global::System.Data.DataColumn columnassay_run_id;
            
            private global::System.Data.DataColumn columnchip_position;
            
            private global::System.Data.DataColumn columnsample_name;
            
            private global::System.Data.DataColumn columnlot_id;
            
            private global::System.Data.DataColumn columnchip_serial_number;
            
            private global::System.Data.DataColumn columnsample_type;
            
            private global::System.Data.DataColumn columnnotes;
            
            private global::System.Data.DataColumn columnresult;
            
            private global::System.Data.DataColumn columndays_since_last_qc;
            
            private global::System.Data.DataColumn columnexpired_chip;
            
            private global::System.Data.DataColumn columnmanual_sample_info;
            
            private global::System.Data.DataColumn columnautomatically_named_sample;
            
            private global::System.Data.DataColumn columncreated_date;
            
            private global::System.Data.DataColumn columnupdated_date;
            
            private global::System.Data.DataColumn columnupdated_by;
            
            private global::System.Data.DataColumn columnuser_sample_type;
            
            private global::System.Data.DataColumn columnqc_result;
            
            private global::System.Data.DataColumn columnqc_result2;
            
            private global::System.Data.DataColumn columnresult2;
            
            private global::System.Data.DataColumn columnassay_type;
            
            private global::System.Data.DataColumn columnuser_sample_type2;
            
            private global::System.Data.DataColumn columnqc_result3;
            
            private global::System.Data.DataColumn columnoc_noise_qc_result1;
            
            private global::System.Data.DataColumn columnoc_signal_qc_result1;
            
            private global::System.Data.DataColumn columnoc_noise_qc_result2;
            
            private global::System.Data.DataColumn columnoc_signal_qc_result2;
            
            private global::System.Data.DataColumn columnoc_noise_qc_result3;
            
            private global::System.Data.DataColumn columnoc_signal_qc_result3;
            
            private global::System.Data.DataColumn columnmissing_barcode;
            
            private global::System.Data.DataColumn columnpallura;
            
            private global::System.Data.DataColumn columnpallura2;
            
            private global::System.Data.DataColumn columndefined;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public chip_dataDataTable() {
                this.TableName = "chip_data";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal chip_dataDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected chip_dataDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn chip_result_idColumn {
                get {
                    return this.columnchip_result_id;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn assay_run_idColumn {
                get {
                    return this.columnassay_run_id;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn chip_positionColumn {
                get {
                    return this.columnchip_position;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn sample_nameColumn {
                get {
                    return this.columnsample_name;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn lot_idColumn {
                get {
                    return this.columnlot_id;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn chip_serial_numberColumn {
                get {
                    return this.columnchip_serial_number;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn sample_typeColumn {
                get {
                    return this.columnsample_type;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn notesColumn {
                get {
                    return this.columnnotes;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn resultColumn {
                get {
                    return this.columnresult;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn days_since_last_qcColumn {
                get {
                    return this.columndays_since_last_qc;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn expired_chipColumn {
                get {
                    return this.columnexpired_chip;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn manual_sample_infoColumn {
                get {
                    return this.columnmanual_sample_info;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn automatically_named_sampleColumn {
                get {
                    return this.columnautomatically_named_sample;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn created_dateColumn {
                get {
                    return this.columncreated_date;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn updated_dateColumn {
                get {
                    return this.columnupdated_date;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn updated_byColumn {
                get {
                    return this.columnupdated_by;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn user_sample_typeColumn {
                get {
                    return this.columnuser_sample_type;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn qc_resultColumn {
                get {
                    return this.columnqc_result;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn qc_result2Column {
                get {
                    return this.columnqc_result2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn result2Column {
                get {
                    return this.columnresult2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn assay_typeColumn {
                get {
                    return this.columnassay_type;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn user_sample_type2Column {
                get {
                    return this.columnuser_sample_type2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn qc_result3Column {
                get {
                    return this.columnqc_result3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_noise_qc_result1Column {
                get {
                    return this.columnoc_noise_qc_result1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_signal_qc_result1Column {
                get {
                    return this.columnoc_signal_qc_result1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_noise_qc_result2Column {
                get {
                    return this.columnoc_noise_qc_result2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_signal_qc_result2Column {
                get {
                    return this.columnoc_signal_qc_result2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_noise_qc_result3Column {
                get {
                    return this.columnoc_noise_qc_result3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_signal_qc_result3Column {
                get {
                    return this.columnoc_signal_qc_result3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn missing_barcodeColumn {
                get {
                    return this.columnmissing_barcode;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn palluraColumn {
                get {
                    return this.columnpallura;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn pallura2Column {
                get {
                    return this.columnpallura2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn definedColumn {
                get {
                    return this.columndefined;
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
            public chip_dataRow this[int index] {
                get {
                    return ((chip_dataRow)(this.Rows[index]));
                }
            }
            
            public event chip_dataRowChangeEventHandler chip_dataRowChanging;
            
            public event chip_dataRowChangeEventHandler chip_dataRowChanged;
            
            public event chip_dataRowChangeEventHandler chip_dataRowDeleting;
            
            public event chip_dataRowChangeEventHandler chip_dataRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Addchip_dataRow(chip_dataRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public chip_dataRow Addchip_dataRow(System.Guid chip_result_id, assay_runRow parentassay_runRowByassay_run_chip_data, short chip_position, string sample_name, string lot_id, string chip_serial_number, short sample_type, string notes, short result, int days_since_last_qc, bool expired_chip, bool manual_sample_info, bool automatically_named_sample, System.DateTime created_date, System.DateTime updated_date, string updated_by, short user_sample_type, short qc_result, short qc_result2, short result2, short assay_type, short user_sample_type2, short qc_result3, short oc_noise_qc_result1, short oc_signal_qc_result1, short oc_noise_qc_result2, short oc_signal_qc_result2, short oc_noise_qc_result3, short oc_signal_qc_result3, bool missing_barcode, string pallura, string pallura2, bool defined) {
                chip_dataRow rowchip_dataRow = ((chip_dataRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        chip_result_id,
                        null,
                        chip_position,
                        sample_name,
                        lot_id,
                        chip_serial_number,
                        sample_type,
                        notes,
                        result,
                        days_since_last_qc,
                        expired_chip,
                        manual_sample_info,
                        automatically_named_sample,
                        created_date,
                        updated_date,
                        updated_by,
                        user_sample_type,
                        qc_result,
                        qc_result2,
                        result2,
                        assay_type,
                        user_sample_type2,
                        qc_result3,
                        oc_noise_qc_result1,
                        oc_signal_qc_result1,
                        oc_noise_qc_result2,
                        oc_signal_qc_result2,
                        oc_noise_qc_result3,
                        oc_signal_qc_result3,
                        missing_barcode,
                        pallura,
                        pallura2,
                        defined};
                if ((parentassay_runRowByassay_run_chip_data != null)) {
                    columnValuesArray[1] = parentassay_runRowByassay_run_chip_data[0];
                }
                rowchip_dataRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowchip_dataRow);
                return rowchip_dataRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public chip_dataRow FindBychip_result_idassay_run_id(System.Guid chip_result_id, System.Guid assay_run_id) {
                return ((chip_dataRow)(this.Rows.Find(new object[] {
                            chip_result_id,
                            assay_run_id})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                chip_dataDataTable cln = ((chip_dataDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new chip_dataDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnchip_result_id = base.Columns["chip_result_id"];
                this.columnassay_run_id = base.Columns["assay_run_id"];
                this.columnchip_position = base.Columns["chip_position"];
                this.columnsample_name = base.Columns["sample_name"];
                this.columnlot_id = base.Columns["lot_id"];
                this.columnchip_serial_number = base.Columns["chip_serial_number"];
                this.columnsample_type = base.Columns["sample_type"];
                this.columnnotes = base.Columns["notes"];
                this.columnresult = base.Columns["result"];
                this.columndays_since_last_qc = base.Columns["days_since_last_qc"];
                this.columnexpired_chip = base.Columns["expired_chip"];
                this.columnmanual_sample_info = base.Columns["manual_sample_info"];
                this.columnautomatically_named_sample = base.Columns["automatically_named_sample"];
                this.columncreated_date = base.Columns["created_date"];
                this.columnupdated_date = base.Columns["updated_date"];
                this.columnupdated_by = base.Columns["updated_by"];
                this.columnuser_sample_type = base.Columns["user_sample_type"];
                this.columnqc_result = base.Columns["qc_result"];
                this.columnqc_result2 = base.Columns["qc_result2"];
                this.columnresult2 = base.Columns["result2"];
                this.columnassay_type = base.Columns["assay_type"];
                this.columnuser_sample_type2 = base.Columns["user_sample_type2"];
                this.columnqc_result3 = base.Columns["qc_result3"];
                this.columnoc_noise_qc_result1 = base.Columns["oc_noise_qc_result1"];
                this.columnoc_signal_qc_result1 = base.Columns["oc_signal_qc_result1"];
                this.columnoc_noise_qc_result2 = base.Columns["oc_noise_qc_result2"];
                this.columnoc_signal_qc_result2 = base.Columns["oc_signal_qc_result2"];
                this.columnoc_noise_qc_result3 = base.Columns["oc_noise_qc_result3"];
                this.columnoc_signal_qc_result3 = base.Columns["oc_signal_qc_result3"];
                this.columnmissing_barcode = base.Columns["missing_barcode"];
                this.columnpallura = base.Columns["pallura"];
                this.columnpallura2 = base.Columns["pallura2"];
                this.columndefined = base.Columns["defined"];
            }
        }
    }
}

#pragma warning restore 1591
