#pragma warning disable 1591

namespace measure {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class db : global::System.Data.DataSet {
        private lotDataTable tablelot;
        
        private assay_run_resultDataTable tableassay_run_result;
        
        private assay_run_dataDataTable tableassay_run_data;
        
        private chip_dataDataTable tablechip_data;
        
        private analyteDataTable tableanalyte;
        
        private assayDataTable tableassay;
        
        private assay_runDataTable tableassay_run;
        
        private chipDataTable tablechip;
        
        private configurationDataTable tableconfiguration;
        
        private counterDataTable tablecounter;
        
        private deviceDataTable tabledevice;
        
        private roleDataTable tablerole;
        
        private userDataTable tableuser;
        
        private global::System.Data.DataRelation relationassay_run_chip_data;
        
        private global::System.Data.DataRelation relationchip_data_result;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public db() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "db";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/db.xsd";
            this.EnforceConstraints = true;
            this.tablelot = new lotDataTable();
            base.Tables.Add(this.tablelot);
            this.tableassay_run_result = new assay_run_resultDataTable();
            base.Tables.Add(this.tableassay_run_result);
            this.tableassay_run_data = new assay_run_dataDataTable();
            base.Tables.Add(this.tableassay_run_data);
            this.tablechip_data = new chip_dataDataTable();
            base.Tables.Add(this.tablechip_data);
            this.tableanalyte = new analyteDataTable();
            base.Tables.Add(this.tableanalyte);
            this.tableassay = new assayDataTable();
            base.Tables.Add(this.tableassay);
            this.tableassay_run = new assay_runDataTable();
            base.Tables.Add(this.tableassay_run);
            this.tablechip = new chipDataTable();
            base.Tables.Add(this.tablechip);
            this.tableconfiguration = new configurationDataTable();
            base.Tables.Add(this.tableconfiguration);
            this.tablecounter = new counterDataTable();
            base.Tables.Add(this.tablecounter);
            this.tabledevice = new deviceDataTable();
            base.Tables.Add(this.tabledevice);
            this.tablerole = new roleDataTable();
            base.Tables.Add(this.tablerole);
            this.tableuser = new userDataTable();
            base.Tables.Add(this.tableuser);
            this.relationassay_run_chip_data = new global::System.Data.DataRelation("assay_run_chip_data", new global::System.Data.DataColumn[] {
                        this.tableassay_run.assay_run_idColumn}, new global::System.Data.DataColumn[] {
                        this.tablechip_data.assay_run_idColumn}, false);
            this.Relations.Add(this.relationassay_run_chip_data);
            this.relationchip_data_result = new global::System.Data.DataRelation("chip_data_result", new global::System.Data.DataColumn[] {
                        this.tablechip_data.chip_result_idColumn}, new global::System.Data.DataColumn[] {
                        this.tableassay_run_result.result_idColumn}, false);
            this.Relations.Add(this.relationchip_data_result);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public delegate void lotRowChangeEventHandler(object sender, lotRowChangeEvent e);
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public delegate void assay_run_dataRowChangeEventHandler(object sender, assay_run_dataRowChangeEvent e);
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public delegate void chip_dataRowChangeEventHandler(object sender, chip_dataRowChangeEvent e);
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public delegate void assay_run_resultRowChangeEventHandler(object sender, assay_run_resultRowChangeEvent e);
        
        public partial class lotDataTable : global::System.Data.TypedTableBase<lotRow> {

            private global::System.Data.DataColumn columnlot_id;

            private global::System.Data.DataColumn columnassay_id;

            private global::System.Data.DataColumn columnlot_type;

            private global::System.Data.DataColumn columnlabel1_hl_value;

            private global::System.Data.DataColumn columnlabel1_high_failure_limit;

            private global::System.Data.DataColumn columnlabel2_hl_value;

            private global::System.Data.DataColumn columnlabel2_high_failure_limit;

            private global::System.Data.DataColumn columna1;

            private global::System.Data.DataColumn columna2;

            private global::System.Data.DataColumn columnc1;

            private global::System.Data.DataColumn columnc2;

            private global::System.Data.DataColumn columnfailed_limit;

            private global::System.Data.DataColumn columnexpiration_code;

            private global::System.Data.DataColumn columnexpiration_date;

            private global::System.Data.DataColumn columncreated_date;

            private global::System.Data.DataColumn columnupdated_date;

            private global::System.Data.DataColumn columnupdated_by;

            private global::System.Data.DataColumn columnlabel3_hl_value;

            private global::System.Data.DataColumn columnanalyte_id1;

            private global::System.Data.DataColumn columnanalyte_id2;

            private global::System.Data.DataColumn columnlabel3_high_failure_limit;

            private global::System.Data.DataColumn columnlabel1_failed_limit;

            private global::System.Data.DataColumn columnlabel2_failed_limit;

            private global::System.Data.DataColumn columnlabel3_failed_limit;

            private global::System.Data.DataColumn columnlabel1_low_failure_limit;

            private global::System.Data.DataColumn columnlabel2_low_failure_limit;

            private global::System.Data.DataColumn columnlabel3_low_failure_limit;

            private global::System.Data.DataColumn columnoc_signal_label1;

            private global::System.Data.DataColumn columnoc_signal_label2;

            private global::System.Data.DataColumn columnoc_signal_label3;

            private global::System.Data.DataColumn columnanalyte_id3;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public lotDataTable() {
                this.TableName = "lot";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn lot_idColumn {
                get {
                    return this.columnlot_id;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn assay_idColumn {
                get {
                    return this.columnassay_id;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn lot_typeColumn {
                get {
                    return this.columnlot_type;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label1_hl_valueColumn {
                get {
                    return this.columnlabel1_hl_value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label1_high_failure_limitColumn {
                get {
                    return this.columnlabel1_high_failure_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label2_hl_valueColumn {
                get {
                    return this.columnlabel2_hl_value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label2_high_failure_limitColumn {
                get {
                    return this.columnlabel2_high_failure_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn a1Column {
                get {
                    return this.columna1;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn a2Column {
                get {
                    return this.columna2;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn c1Column {
                get {
                    return this.columnc1;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn c2Column {
                get {
                    return this.columnc2;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn failed_limitColumn {
                get {
                    return this.columnfailed_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn expiration_codeColumn {
                get {
                    return this.columnexpiration_code;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn expiration_dateColumn {
                get {
                    return this.columnexpiration_date;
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
            public global::System.Data.DataColumn label3_hl_valueColumn {
                get {
                    return this.columnlabel3_hl_value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn analyte_id1Column {
                get {
                    return this.columnanalyte_id1;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn analyte_id2Column {
                get {
                    return this.columnanalyte_id2;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label3_high_failure_limitColumn {
                get {
                    return this.columnlabel3_high_failure_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label1_failed_limitColumn {
                get {
                    return this.columnlabel1_failed_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label2_failed_limitColumn {
                get {
                    return this.columnlabel2_failed_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label3_failed_limitColumn {
                get {
                    return this.columnlabel3_failed_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label1_low_failure_limitColumn {
                get {
                    return this.columnlabel1_low_failure_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label2_low_failure_limitColumn {
                get {
                    return this.columnlabel2_low_failure_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label3_low_failure_limitColumn {
                get {
                    return this.columnlabel3_low_failure_limit;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_signal_label1Column {
                get {
                    return this.columnoc_signal_label1;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_signal_label2Column {
                get {
                    return this.columnoc_signal_label2;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_signal_label3Column {
                get {
                    return this.columnoc_signal_label3;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn analyte_id3Column {
                get {
                    return this.columnanalyte_id3;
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
            public lotRow this[int index] {
                get {
                    return ((lotRow)(this.Rows[index]));
                }
            }

            public event lotRowChangeEventHandler lotRowChanging;

            public event lotRowChangeEventHandler lotRowChanged;

            public event lotRowChangeEventHandler lotRowDeleting;

            public event lotRowChangeEventHandler lotRowDeleted;

        }
        
        public partial class assay_run_dataDataTable : global::System.Data.TypedTableBase<assay_run_dataRow> {

            private global::System.Data.DataColumn columnassay_run_id;

            private global::System.Data.DataColumn columnExF;

            private global::System.Data.DataColumn columnEmF;

            private global::System.Data.DataColumn columnCycle;

            private global::System.Data.DataColumn columnCic;

            private global::System.Data.DataColumn columnLab;

            private global::System.Data.DataColumn columnChi;

            private global::System.Data.DataColumn columnSignal;

            private global::System.Data.DataColumn columnLight;

            private global::System.Data.DataColumn columnFlash;

            private global::System.Data.DataColumn columnEffi;

            private global::System.Data.DataColumn columnEtime;

            private global::System.Data.DataColumn columnBlock1;

            private global::System.Data.DataColumn columnBlock2;

            private global::System.Data.DataColumn columnBlock3;

            private global::System.Data.DataColumn columnPeltier;

            private global::System.Data.DataColumn columnConveyor;

            private global::System.Data.DataColumn columnSealer;

            private global::System.Data.DataColumn columnMeasure;

            private global::System.Data.DataColumn columncreated_date;

            private global::System.Data.DataColumn columnupdated_date;

            private global::System.Data.DataColumn columnupdated_by;

            private global::System.Data.DataColumn columndata_id;

            private global::System.Data.DataColumn columnlabel_name;

            private global::System.Data.DataColumn columnvalid_result;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_dataDataTable() {
                this.TableName = "assay_run_data";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn assay_run_idColumn {
                get {
                    return this.columnassay_run_id;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ExFColumn {
                get {
                    return this.columnExF;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EmFColumn {
                get {
                    return this.columnEmF;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CycleColumn {
                get {
                    return this.columnCycle;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CicColumn {
                get {
                    return this.columnCic;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LabColumn {
                get {
                    return this.columnLab;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ChiColumn {
                get {
                    return this.columnChi;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SignalColumn {
                get {
                    return this.columnSignal;
                }
            }
        }
        
        public partial class chip_dataDataTable : global::System.Data.TypedTableBase<chip_dataRow> {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnchip_result_id = new global::System.Data.DataColumn("chip_result_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnchip_result_id);
                this.columnassay_run_id = new global::System.Data.DataColumn("assay_run_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_run_id);
                this.columnchip_position = new global::System.Data.DataColumn("chip_position", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnchip_position);
                this.columnsample_name = new global::System.Data.DataColumn("sample_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsample_name);
                this.columnlot_id = new global::System.Data.DataColumn("lot_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlot_id);
                this.columnchip_serial_number = new global::System.Data.DataColumn("chip_serial_number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnchip_serial_number);
                this.columnsample_type = new global::System.Data.DataColumn("sample_type", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsample_type);
                this.columnnotes = new global::System.Data.DataColumn("notes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnnotes);
                this.columnresult = new global::System.Data.DataColumn("result", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnresult);
                this.columndays_since_last_qc = new global::System.Data.DataColumn("days_since_last_qc", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndays_since_last_qc);
                this.columnexpired_chip = new global::System.Data.DataColumn("expired_chip", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexpired_chip);
                this.columnmanual_sample_info = new global::System.Data.DataColumn("manual_sample_info", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmanual_sample_info);
                this.columnautomatically_named_sample = new global::System.Data.DataColumn("automatically_named_sample", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnautomatically_named_sample);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.columnuser_sample_type = new global::System.Data.DataColumn("user_sample_type", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnuser_sample_type);
                this.columnqc_result = new global::System.Data.DataColumn("qc_result", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnqc_result);
                this.columnqc_result2 = new global::System.Data.DataColumn("qc_result2", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnqc_result2);
                this.columnresult2 = new global::System.Data.DataColumn("result2", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnresult2);
                this.columnassay_type = new global::System.Data.DataColumn("assay_type", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_type);
                this.columnuser_sample_type2 = new global::System.Data.DataColumn("user_sample_type2", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnuser_sample_type2);
                this.columnqc_result3 = new global::System.Data.DataColumn("qc_result3", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnqc_result3);
                this.columnoc_noise_qc_result1 = new global::System.Data.DataColumn("oc_noise_qc_result1", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_noise_qc_result1);
                this.columnoc_signal_qc_result1 = new global::System.Data.DataColumn("oc_signal_qc_result1", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_signal_qc_result1);
                this.columnoc_noise_qc_result2 = new global::System.Data.DataColumn("oc_noise_qc_result2", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_noise_qc_result2);
                this.columnoc_signal_qc_result2 = new global::System.Data.DataColumn("oc_signal_qc_result2", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_signal_qc_result2);
                this.columnoc_noise_qc_result3 = new global::System.Data.DataColumn("oc_noise_qc_result3", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_noise_qc_result3);
                this.columnoc_signal_qc_result3 = new global::System.Data.DataColumn("oc_signal_qc_result3", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_signal_qc_result3);
                this.columnmissing_barcode = new global::System.Data.DataColumn("missing_barcode", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmissing_barcode);
                this.columnpallura = new global::System.Data.DataColumn("pallura", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnpallura);
                this.columnpallura2 = new global::System.Data.DataColumn("pallura2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnpallura2);
                this.columndefined = new global::System.Data.DataColumn("defined", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndefined);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnchip_result_id,
                                this.columnassay_run_id}, true));
                this.columnchip_result_id.AllowDBNull = false;
                this.columnassay_run_id.AllowDBNull = false;
                this.columnchip_position.AllowDBNull = false;
                this.columnsample_name.AllowDBNull = false;
                this.columnsample_name.MaxLength = 150;
                this.columnlot_id.MaxLength = 10;
                this.columnchip_serial_number.MaxLength = 20;
                this.columnnotes.MaxLength = 255;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
                this.columnpallura.MaxLength = 10;
                this.columnpallura2.MaxLength = 10;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new chip_dataRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(chip_dataRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class analyteDataTable : global::System.Data.TypedTableBase<analyteRow> {

            private global::System.Data.DataColumn columnanalyte_id;

            private global::System.Data.DataColumn columnname;

            private global::System.Data.DataColumn columncalculation_equation;

            private global::System.Data.DataColumn columnparam1;

            private global::System.Data.DataColumn columnparam2;

            private global::System.Data.DataColumn columncreated_date;

            private global::System.Data.DataColumn columnupdated_date;

            private global::System.Data.DataColumn columnupdated_by;

            private global::System.Data.DataColumn columnassay_type;

            private global::System.Data.DataColumn columninterpretation;

            private global::System.Data.DataColumn columnad_report_type;

            private global::System.Data.DataColumn columnlabel1_long_name;

            private global::System.Data.DataColumn columnlabel2_long_name;

            private global::System.Data.DataColumn columnlabel3_long_name;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public analyteDataTable() {
                this.TableName = "analyte";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn analyte_idColumn {
                get {
                    return this.columnanalyte_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn nameColumn {
                get {
                    return this.columnname;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn calculation_equationColumn {
                get {
                    return this.columncalculation_equation;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn param1Column {
                get {
                    return this.columnparam1;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn param2Column {
                get {
                    return this.columnparam2;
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
            public global::System.Data.DataColumn assay_typeColumn {
                get {
                    return this.columnassay_type;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn interpretationColumn {
                get {
                    return this.columninterpretation;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ad_report_typeColumn {
                get {
                    return this.columnad_report_type;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label1_long_nameColumn {
                get {
                    return this.columnlabel1_long_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label2_long_nameColumn {
                get {
                    return this.columnlabel2_long_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label3_long_nameColumn {
                get {
                    return this.columnlabel3_long_name;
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
            public analyteRow this[int index] {
                get {
                    return ((analyteRow)(this.Rows[index]));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public analyteRow AddanalyteRow(string analyte_id, string name, string calculation_equation, string param1, string param2, System.DateTime created_date, System.DateTime updated_date, string updated_by, short assay_type, short interpretation, short ad_report_type, string label1_long_name, string label2_long_name, string label3_long_name) {
                analyteRow rowanalyteRow = ((analyteRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        analyte_id,
                        name,
                        calculation_equation,
                        param1,
                        param2,
                        created_date,
                        updated_date,
                        updated_by,
                        assay_type,
                        interpretation,
                        ad_report_type,
                        label1_long_name,
                        label2_long_name,
                        label3_long_name};
                rowanalyteRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowanalyteRow);
                return rowanalyteRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public analyteRow FindByanalyte_id(string analyte_id) {
                return ((analyteRow)(this.Rows.Find(new object[] {
                            analyte_id})));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnanalyte_id = new global::System.Data.DataColumn("analyte_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnanalyte_id);
                this.columnname = new global::System.Data.DataColumn("name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnname);
                this.columncalculation_equation = new global::System.Data.DataColumn("calculation_equation", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncalculation_equation);
                this.columnparam1 = new global::System.Data.DataColumn("param1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnparam1);
                this.columnparam2 = new global::System.Data.DataColumn("param2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnparam2);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.columnassay_type = new global::System.Data.DataColumn("assay_type", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_type);
                this.columninterpretation = new global::System.Data.DataColumn("interpretation", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columninterpretation);
                this.columnad_report_type = new global::System.Data.DataColumn("ad_report_type", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnad_report_type);
                this.columnlabel1_long_name = new global::System.Data.DataColumn("label1_long_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel1_long_name);
                this.columnlabel2_long_name = new global::System.Data.DataColumn("label2_long_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel2_long_name);
                this.columnlabel3_long_name = new global::System.Data.DataColumn("label3_long_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel3_long_name);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnanalyte_id}, true));
                this.columnanalyte_id.AllowDBNull = false;
                this.columnanalyte_id.Unique = true;
                this.columnanalyte_id.MaxLength = 10;
                this.columnname.MaxLength = 40;
                this.columncalculation_equation.MaxLength = 536870911;
                this.columnparam1.MaxLength = 80;
                this.columnparam2.MaxLength = 80;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
                this.columnlabel1_long_name.MaxLength = 100;
                this.columnlabel2_long_name.MaxLength = 100;
                this.columnlabel3_long_name.MaxLength = 100;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public analyteRow NewanalyteRow() {
                return ((analyteRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new analyteRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(analyteRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class assayDataTable : global::System.Data.TypedTableBase<assayRow> {

            private global::System.Data.DataColumn columnassay_id;

            private global::System.Data.DataColumn columnname;

            private global::System.Data.DataColumn columndescription;

            private global::System.Data.DataColumn columnxml_data;

            private global::System.Data.DataColumn columncreated_date;

            private global::System.Data.DataColumn columnupdated_date;

            private global::System.Data.DataColumn columnupdated_by;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assayDataTable() {
                this.TableName = "assay";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn assay_idColumn {
                get {
                    return this.columnassay_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn nameColumn {
                get {
                    return this.columnname;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn descriptionColumn {
                get {
                    return this.columndescription;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn xml_dataColumn {
                get {
                    return this.columnxml_data;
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
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assayRow this[int index] {
                get {
                    return ((assayRow)(this.Rows[index]));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assayRow AddassayRow(string assay_id, string name, string description, string xml_data, System.DateTime created_date, System.DateTime updated_date, string updated_by) {
                assayRow rowassayRow = ((assayRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        assay_id,
                        name,
                        description,
                        xml_data,
                        created_date,
                        updated_date,
                        updated_by};
                rowassayRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowassayRow);
                return rowassayRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assayRow FindByassay_id(string assay_id) {
                return ((assayRow)(this.Rows.Find(new object[] {
                            assay_id})));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnassay_id = new global::System.Data.DataColumn("assay_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_id);
                this.columnname = new global::System.Data.DataColumn("name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnname);
                this.columndescription = new global::System.Data.DataColumn("description", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndescription);
                this.columnxml_data = new global::System.Data.DataColumn("xml_data", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnxml_data);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnassay_id}, true));
                this.columnassay_id.AllowDBNull = false;
                this.columnassay_id.Unique = true;
                this.columnassay_id.MaxLength = 10;
                this.columnname.MaxLength = 80;
                this.columndescription.MaxLength = 255;
                this.columnxml_data.MaxLength = 536870911;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assayRow NewassayRow() {
                return ((assayRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new assayRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(assayRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class assay_runDataTable : global::System.Data.TypedTableBase<assay_runRow> {

            private global::System.Data.DataColumn columnassay_run_id;

            private global::System.Data.DataColumn columnrun_number;

            private global::System.Data.DataColumn columnassay_id;

            private global::System.Data.DataColumn columninstrument_name;

            private global::System.Data.DataColumn columnoperator_name;

            private global::System.Data.DataColumn columnnotes;

            private global::System.Data.DataColumn columnrun_started;

            private global::System.Data.DataColumn columnrun_ended;

            private global::System.Data.DataColumn columncreated_date;

            private global::System.Data.DataColumn columnupdated_date;

            private global::System.Data.DataColumn columnupdated_by;

            private global::System.Data.DataColumn columnrun_finished;

            private global::System.Data.DataColumn columnquick_ec_result;

            private global::System.Data.DataColumn columnquick_oc_result;

            private global::System.Data.DataColumn columnoc_parameters;

            private global::System.Data.DataColumn columninstrument_serial_number;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_runDataTable() {
                this.TableName = "assay_run";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn assay_run_idColumn {
                get {
                    return this.columnassay_run_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn run_numberColumn {
                get {
                    return this.columnrun_number;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn assay_idColumn {
                get {
                    return this.columnassay_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn instrument_nameColumn {
                get {
                    return this.columninstrument_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn operator_nameColumn {
                get {
                    return this.columnoperator_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn notesColumn {
                get {
                    return this.columnnotes;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn run_startedColumn {
                get {
                    return this.columnrun_started;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn run_endedColumn {
                get {
                    return this.columnrun_ended;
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
            public global::System.Data.DataColumn run_finishedColumn {
                get {
                    return this.columnrun_finished;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn quick_ec_resultColumn {
                get {
                    return this.columnquick_ec_result;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn quick_oc_resultColumn {
                get {
                    return this.columnquick_oc_result;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn oc_parametersColumn {
                get {
                    return this.columnoc_parameters;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn instrument_serial_numberColumn {
                get {
                    return this.columninstrument_serial_number;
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
            public assay_runRow this[int index] {
                get {
                    return ((assay_runRow)(this.Rows[index]));
                }
            }


            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnassay_run_id = new global::System.Data.DataColumn("assay_run_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_run_id);
                this.columnrun_number = new global::System.Data.DataColumn("run_number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnrun_number);
                this.columnassay_id = new global::System.Data.DataColumn("assay_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_id);
                this.columninstrument_name = new global::System.Data.DataColumn("instrument_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columninstrument_name);
                this.columnoperator_name = new global::System.Data.DataColumn("operator_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoperator_name);
                this.columnnotes = new global::System.Data.DataColumn("notes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnnotes);
                this.columnrun_started = new global::System.Data.DataColumn("run_started", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnrun_started);
                this.columnrun_ended = new global::System.Data.DataColumn("run_ended", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnrun_ended);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.columnrun_finished = new global::System.Data.DataColumn("run_finished", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnrun_finished);
                this.columnquick_ec_result = new global::System.Data.DataColumn("quick_ec_result", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnquick_ec_result);
                this.columnquick_oc_result = new global::System.Data.DataColumn("quick_oc_result", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnquick_oc_result);
                this.columnoc_parameters = new global::System.Data.DataColumn("oc_parameters", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_parameters);
                this.columninstrument_serial_number = new global::System.Data.DataColumn("instrument_serial_number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columninstrument_serial_number);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnassay_run_id}, true));
                this.columnassay_run_id.AllowDBNull = false;
                this.columnassay_run_id.Unique = true;
                this.columnrun_number.AllowDBNull = false;
                this.columnrun_number.MaxLength = 20;
                this.columnassay_id.MaxLength = 15;
                this.columninstrument_name.AllowDBNull = false;
                this.columninstrument_name.MaxLength = 80;
                this.columnoperator_name.AllowDBNull = false;
                this.columnoperator_name.MaxLength = 255;
                this.columnnotes.MaxLength = 255;
                this.columnrun_started.AllowDBNull = false;
                this.columnrun_ended.AllowDBNull = false;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
                this.columnoc_parameters.MaxLength = 300;
                this.columninstrument_serial_number.MaxLength = 100;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_runRow Newassay_runRow() {
                return ((assay_runRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new assay_runRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(assay_runRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class chipDataTable : global::System.Data.TypedTableBase<chipRow> {

            private global::System.Data.DataColumn columnserial_number;

            private global::System.Data.DataColumn columnlot_id;

            private global::System.Data.DataColumn columnsample_type;

            private global::System.Data.DataColumn columnbarcode;

            private global::System.Data.DataColumn columnrun_count;

            private global::System.Data.DataColumn columnrun_started;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public chipDataTable() {
                this.TableName = "chip";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn serial_numberColumn {
                get {
                    return this.columnserial_number;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn lot_idColumn {
                get {
                    return this.columnlot_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn sample_typeColumn {
                get {
                    return this.columnsample_type;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn barcodeColumn {
                get {
                    return this.columnbarcode;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn run_countColumn {
                get {
                    return this.columnrun_count;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn run_startedColumn {
                get {
                    return this.columnrun_started;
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
            public chipRow this[int index] {
                get {
                    return ((chipRow)(this.Rows[index]));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public chipRow AddchipRow(string serial_number, short lot_id, short sample_type, string barcode, short run_count, System.DateTime run_started) {
                chipRow rowchipRow = ((chipRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        serial_number,
                        lot_id,
                        sample_type,
                        barcode,
                        run_count,
                        run_started};
                rowchipRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowchipRow);
                return rowchipRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnserial_number = new global::System.Data.DataColumn("serial_number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnserial_number);
                this.columnlot_id = new global::System.Data.DataColumn("lot_id", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlot_id);
                this.columnsample_type = new global::System.Data.DataColumn("sample_type", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsample_type);
                this.columnbarcode = new global::System.Data.DataColumn("barcode", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbarcode);
                this.columnrun_count = new global::System.Data.DataColumn("run_count", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnrun_count);
                this.columnrun_started = new global::System.Data.DataColumn("run_started", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnrun_started);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnbarcode}, true));
                this.columnserial_number.MaxLength = 5;
                this.columnbarcode.AllowDBNull = false;
                this.columnbarcode.Unique = true;
                this.columnbarcode.MaxLength = 10;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public chipRow NewchipRow() {
                return ((chipRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new chipRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(chipRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class configurationDataTable : global::System.Data.TypedTableBase<configurationRow> {

            private global::System.Data.DataColumn columnconfiguration_id;

            private global::System.Data.DataColumn columnlanguage_code;

            private global::System.Data.DataColumn columnemail_server;

            private global::System.Data.DataColumn columnemail_port;

            private global::System.Data.DataColumn columnemail_username;

            private global::System.Data.DataColumn columnemail_password;

            private global::System.Data.DataColumn columnpassed_qc_since;

            private global::System.Data.DataColumn columnenable_failed_qc_assays;

            private global::System.Data.DataColumn columnenable_expired_assays;

            private global::System.Data.DataColumn columntimeout_EC;

            private global::System.Data.DataColumn columntimeout_StandBy;

            private global::System.Data.DataColumn columntimeout_Normal;

            private global::System.Data.DataColumn columnexcel_key;

            private global::System.Data.DataColumn columncreated_date;

            private global::System.Data.DataColumn columnupdated_date;

            private global::System.Data.DataColumn columnupdated_by;

            private global::System.Data.DataColumn columnemail_tech_support;

            private global::System.Data.DataColumn columnemail_genomera;

            private global::System.Data.DataColumn columnlast_backup_date;

            private global::System.Data.DataColumn columnqc_warn_days;

            private global::System.Data.DataColumn columnauto_print;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public configurationDataTable() {
                this.TableName = "configuration";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn email_serverColumn {
                get {
                    return this.columnemail_server;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn email_portColumn {
                get {
                    return this.columnemail_port;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn email_usernameColumn {
                get {
                    return this.columnemail_username;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn email_passwordColumn {
                get {
                    return this.columnemail_password;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn passed_qc_sinceColumn {
                get {
                    return this.columnpassed_qc_since;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn enable_failed_qc_assaysColumn {
                get {
                    return this.columnenable_failed_qc_assays;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn enable_expired_assaysColumn {
                get {
                    return this.columnenable_expired_assays;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn timeout_ECColumn {
                get {
                    return this.columntimeout_EC;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn timeout_StandByColumn {
                get {
                    return this.columntimeout_StandBy;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn timeout_NormalColumn {
                get {
                    return this.columntimeout_Normal;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn excel_keyColumn {
                get {
                    return this.columnexcel_key;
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
            public global::System.Data.DataColumn email_tech_supportColumn {
                get {
                    return this.columnemail_tech_support;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn email_genomeraColumn {
                get {
                    return this.columnemail_genomera;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn last_backup_dateColumn {
                get {
                    return this.columnlast_backup_date;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn qc_warn_daysColumn {
                get {
                    return this.columnqc_warn_days;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn auto_printColumn {
                get {
                    return this.columnauto_print;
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
            public configurationRow this[int index] {
                get {
                    return ((configurationRow)(this.Rows[index]));
                }
            }


            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnconfiguration_id = new global::System.Data.DataColumn("configuration_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnconfiguration_id);
                this.columnlanguage_code = new global::System.Data.DataColumn("language_code", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlanguage_code);
                this.columnemail_server = new global::System.Data.DataColumn("email_server", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnemail_server);
                this.columnemail_port = new global::System.Data.DataColumn("email_port", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnemail_port);
                this.columnemail_username = new global::System.Data.DataColumn("email_username", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnemail_username);
                this.columnemail_password = new global::System.Data.DataColumn("email_password", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnemail_password);
                this.columnpassed_qc_since = new global::System.Data.DataColumn("passed_qc_since", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnpassed_qc_since);
                this.columnenable_failed_qc_assays = new global::System.Data.DataColumn("enable_failed_qc_assays", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnenable_failed_qc_assays);
                this.columnenable_expired_assays = new global::System.Data.DataColumn("enable_expired_assays", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnenable_expired_assays);
                this.columntimeout_EC = new global::System.Data.DataColumn("timeout_EC", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columntimeout_EC);
                this.columntimeout_StandBy = new global::System.Data.DataColumn("timeout_StandBy", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columntimeout_StandBy);
                this.columntimeout_Normal = new global::System.Data.DataColumn("timeout_Normal", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columntimeout_Normal);
                this.columnexcel_key = new global::System.Data.DataColumn("excel_key", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexcel_key);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.columnemail_tech_support = new global::System.Data.DataColumn("email_tech_support", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnemail_tech_support);
                this.columnemail_genomera = new global::System.Data.DataColumn("email_genomera", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnemail_genomera);
                this.columnlast_backup_date = new global::System.Data.DataColumn("last_backup_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlast_backup_date);
                this.columnqc_warn_days = new global::System.Data.DataColumn("qc_warn_days", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnqc_warn_days);
                this.columnauto_print = new global::System.Data.DataColumn("auto_print", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnauto_print);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnconfiguration_id}, true));
                this.columnconfiguration_id.AllowDBNull = false;
                this.columnconfiguration_id.Unique = true;
                this.columnlanguage_code.MaxLength = 10;
                this.columnemail_server.MaxLength = 80;
                this.columnemail_port.MaxLength = 10;
                this.columnemail_username.MaxLength = 80;
                this.columnemail_password.MaxLength = 80;
                this.columnenable_failed_qc_assays.AllowDBNull = false;
                this.columnenable_expired_assays.AllowDBNull = false;
                this.columnexcel_key.MaxLength = 50;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
                this.columnemail_tech_support.MaxLength = 80;
                this.columnemail_genomera.MaxLength = 80;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public configurationRow NewconfigurationRow() {
                return ((configurationRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new configurationRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(configurationRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class counterDataTable : global::System.Data.TypedTableBase<counterRow> {

            private global::System.Data.DataColumn columncounter_id;

            private global::System.Data.DataColumn columncounter_type;

            private global::System.Data.DataColumn columncounter_date;

            private global::System.Data.DataColumn columncounter_number;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public counterDataTable() {
                this.TableName = "counter";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn counter_idColumn {
                get {
                    return this.columncounter_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn counter_typeColumn {
                get {
                    return this.columncounter_type;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn counter_dateColumn {
                get {
                    return this.columncounter_date;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn counter_numberColumn {
                get {
                    return this.columncounter_number;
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
            public counterRow this[int index] {
                get {
                    return ((counterRow)(this.Rows[index]));
                }
            }


            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columncounter_id = new global::System.Data.DataColumn("counter_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncounter_id);
                this.columncounter_type = new global::System.Data.DataColumn("counter_type", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncounter_type);
                this.columncounter_date = new global::System.Data.DataColumn("counter_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncounter_date);
                this.columncounter_number = new global::System.Data.DataColumn("counter_number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncounter_number);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columncounter_id}, true));
                this.columncounter_id.AllowDBNull = false;
                this.columncounter_id.Unique = true;
                this.columncounter_type.AllowDBNull = false;
                this.columncounter_type.MaxLength = 10;
                this.columncounter_date.AllowDBNull = false;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public counterRow NewcounterRow() {
                return ((counterRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new counterRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(counterRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class deviceDataTable : global::System.Data.TypedTableBase<deviceRow> {

            private global::System.Data.DataColumn columnserial_number;

            private global::System.Data.DataColumn columnname;

            private global::System.Data.DataColumn columnparams;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public deviceDataTable() {
                this.TableName = "device";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn serial_numberColumn {
                get {
                    return this.columnserial_number;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn nameColumn {
                get {
                    return this.columnname;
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
            public deviceRow this[int index] {
                get {
                    return ((deviceRow)(this.Rows[index]));
                }
            }


            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnserial_number = new global::System.Data.DataColumn("serial_number", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnserial_number);
                this.columnname = new global::System.Data.DataColumn("name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnname);
                this.columnparams = new global::System.Data.DataColumn("params", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnparams);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnserial_number}, true));
                this.columnserial_number.AllowDBNull = false;
                this.columnserial_number.Unique = true;
                this.columnserial_number.MaxLength = 100;
                this.columnname.MaxLength = 100;
                this.columnparams.MaxLength = 4000;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public deviceRow NewdeviceRow() {
                return ((deviceRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new deviceRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(deviceRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class roleDataTable : global::System.Data.TypedTableBase<roleRow> {

            private global::System.Data.DataColumn columnrole_id;

            private global::System.Data.DataColumn columnname;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public roleDataTable() {
                this.TableName = "role";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn role_idColumn {
                get {
                    return this.columnrole_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn nameColumn {
                get {
                    return this.columnname;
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
            public roleRow this[int index] {
                get {
                    return ((roleRow)(this.Rows[index]));
                }
            }


            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnrole_id = new global::System.Data.DataColumn("role_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnrole_id);
                this.columnname = new global::System.Data.DataColumn("name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnname);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnrole_id}, true));
                this.columnrole_id.AllowDBNull = false;
                this.columnrole_id.Unique = true;
                this.columnname.AllowDBNull = false;
                this.columnname.MaxLength = 50;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public roleRow NewroleRow() {
                return ((roleRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new roleRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(roleRow);
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class userDataTable : global::System.Data.TypedTableBase<userRow> {

            private global::System.Data.DataColumn columnuser_id;

            private global::System.Data.DataColumn columnuser_name;

            private global::System.Data.DataColumn columnfirst_name;

            private global::System.Data.DataColumn columnlast_name;

            private global::System.Data.DataColumn columnrole_id;

            private global::System.Data.DataColumn columnnotes;

            private global::System.Data.DataColumn columnpassword;

            private global::System.Data.DataColumn columnbuiltin_account;

            private global::System.Data.DataColumn columncreated_date;

            private global::System.Data.DataColumn columnupdated_date;

            private global::System.Data.DataColumn columnupdated_by;

            private global::System.Data.DataColumn columnemail;

            private global::System.Data.DataColumn columnemail_format;

            private global::System.Data.DataColumn columnsent_to_email;

            private global::System.Data.DataColumn columnlocked;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public userDataTable() {
                this.TableName = "user";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn user_idColumn {
                get {
                    return this.columnuser_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn user_nameColumn {
                get {
                    return this.columnuser_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn first_nameColumn {
                get {
                    return this.columnfirst_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn last_nameColumn {
                get {
                    return this.columnlast_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn role_idColumn {
                get {
                    return this.columnrole_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn notesColumn {
                get {
                    return this.columnnotes;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn passwordColumn {
                get {
                    return this.columnpassword;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn builtin_accountColumn {
                get {
                    return this.columnbuiltin_account;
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
            public global::System.Data.DataColumn emailColumn {
                get {
                    return this.columnemail;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn email_formatColumn {
                get {
                    return this.columnemail_format;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn sent_to_emailColumn {
                get {
                    return this.columnsent_to_email;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn lockedColumn {
                get {
                    return this.columnlocked;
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
            public userRow this[int index] {
                get {
                    return ((userRow)(this.Rows[index]));
                }
            }


            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnuser_id = new global::System.Data.DataColumn("user_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnuser_id);
                this.columnuser_name = new global::System.Data.DataColumn("user_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnuser_name);
                this.columnfirst_name = new global::System.Data.DataColumn("first_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnfirst_name);
                this.columnlast_name = new global::System.Data.DataColumn("last_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlast_name);
                this.columnrole_id = new global::System.Data.DataColumn("role_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnrole_id);
                this.columnnotes = new global::System.Data.DataColumn("notes", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnnotes);
                this.columnpassword = new global::System.Data.DataColumn("password", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnpassword);
                this.columnbuiltin_account = new global::System.Data.DataColumn("builtin_account", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbuiltin_account);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.columnemail = new global::System.Data.DataColumn("email", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnemail);
                this.columnemail_format = new global::System.Data.DataColumn("email_format", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnemail_format);
                this.columnsent_to_email = new global::System.Data.DataColumn("sent_to_email", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsent_to_email);
                this.columnlocked = new global::System.Data.DataColumn("locked", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlocked);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnuser_id}, true));
                this.columnuser_id.AllowDBNull = false;
                this.columnuser_id.Unique = true;
                this.columnuser_name.AllowDBNull = false;
                this.columnuser_name.MaxLength = 20;
                this.columnfirst_name.AllowDBNull = false;
                this.columnfirst_name.MaxLength = 50;
                this.columnlast_name.AllowDBNull = false;
                this.columnlast_name.MaxLength = 50;
                this.columnrole_id.AllowDBNull = false;
                this.columnnotes.MaxLength = 255;
                this.columnpassword.AllowDBNull = false;
                this.columnpassword.MaxLength = 100;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
                this.columnemail.MaxLength = 100;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public userRow NewuserRow() {
                return ((userRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new userRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(userRow);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class assay_run_resultRow : global::System.Data.DataRow {

            private assay_run_resultDataTable tableassay_run_result;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal assay_run_resultRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableassay_run_result = ((assay_run_resultDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid result_id {
                get {
                    return ((global::System.Guid)(this[this.tableassay_run_result.result_idColumn]));
                }
                set {
                    this[this.tableassay_run_result.result_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid assay_run_id {
                get {
                    return ((global::System.Guid)(this[this.tableassay_run_result.assay_run_idColumn]));
                }
                set {
                    this[this.tableassay_run_result.assay_run_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int chip_number {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_result.chip_numberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'chip_number\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.chip_numberColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label1_value {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_result.label1_valueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label1_value\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.label1_valueColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label2_value {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_result.label2_valueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label2_value\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.label2_valueColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int label1_conclusion {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_result.label1_conclusionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label1_conclusion\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.label1_conclusionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int label2_conclusion {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_result.label2_conclusionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label2_conclusion\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.label2_conclusionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int final_conclusion {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_result.final_conclusionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'final_conclusion\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.final_conclusionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime created_date {
                get {
                    return ((global::System.DateTime)(this[this.tableassay_run_result.created_dateColumn]));
                }
                set {
                    this[this.tableassay_run_result.created_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((global::System.DateTime)(this[this.tableassay_run_result.updated_dateColumn]));
                }
                set {
                    this[this.tableassay_run_result.updated_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tableassay_run_result.updated_byColumn]));
                }
                set {
                    this[this.tableassay_run_result.updated_byColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label3_value {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_result.label3_valueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label3_value\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.label3_valueColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int label3_conclusion {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_result.label3_conclusionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label3_conclusion\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.label3_conclusionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string analyte1_name {
                get {
                    try {
                        return ((string)(this[this.tableassay_run_result.analyte1_nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'analyte1_name\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.analyte1_nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string analyte2_name {
                get {
                    try {
                        return ((string)(this[this.tableassay_run_result.analyte2_nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'analyte2_name\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.analyte2_nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string analyte3_name {
                get {
                    try {
                        return ((string)(this[this.tableassay_run_result.analyte3_nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'analyte3_name\' in table \'assay_run_result\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_result.analyte3_nameColumn] = value;
                }
            }


        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class analyteRow : global::System.Data.DataRow {

            private analyteDataTable tableanalyte;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal analyteRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableanalyte = ((analyteDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string analyte_id {
                get {
                    return ((string)(this[this.tableanalyte.analyte_idColumn]));
                }
                set {
                    this[this.tableanalyte.analyte_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    try {
                        return ((string)(this[this.tableanalyte.nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'name\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string calculation_equation {
                get {
                    try {
                        return ((string)(this[this.tableanalyte.calculation_equationColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'calculation_equation\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.calculation_equationColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string param1 {
                get {
                    try {
                        return ((string)(this[this.tableanalyte.param1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'param1\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.param1Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string param2 {
                get {
                    try {
                        return ((string)(this[this.tableanalyte.param2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'param2\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.param2Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime created_date {
                get {
                    return ((global::System.DateTime)(this[this.tableanalyte.created_dateColumn]));
                }
                set {
                    this[this.tableanalyte.created_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((global::System.DateTime)(this[this.tableanalyte.updated_dateColumn]));
                }
                set {
                    this[this.tableanalyte.updated_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tableanalyte.updated_byColumn]));
                }
                set {
                    this[this.tableanalyte.updated_byColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short assay_type {
                get {
                    try {
                        return ((short)(this[this.tableanalyte.assay_typeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'assay_type\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.assay_typeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short interpretation {
                get {
                    try {
                        return ((short)(this[this.tableanalyte.interpretationColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'interpretation\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.interpretationColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short ad_report_type {
                get {
                    try {
                        return ((short)(this[this.tableanalyte.ad_report_typeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ad_report_type\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.ad_report_typeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string label1_long_name {
                get {
                    try {
                        return ((string)(this[this.tableanalyte.label1_long_nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label1_long_name\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.label1_long_nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string label2_long_name {
                get {
                    try {
                        return ((string)(this[this.tableanalyte.label2_long_nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label2_long_name\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.label2_long_nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string label3_long_name {
                get {
                    try {
                        return ((string)(this[this.tableanalyte.label3_long_nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label3_long_name\' in table \'analyte\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableanalyte.label3_long_nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isparam1Null() {
                return this.IsNull(this.tableanalyte.param1Column);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setparam1Null() {
                this[this.tableanalyte.param1Column] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isparam2Null() {
                return this.IsNull(this.tableanalyte.param2Column);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setparam2Null() {
                this[this.tableanalyte.param2Column] = global::System.Convert.DBNull;
            }


        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class counterRow : global::System.Data.DataRow {

            private counterDataTable tablecounter;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal counterRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablecounter = ((counterDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid counter_id {
                get {
                    return ((global::System.Guid)(this[this.tablecounter.counter_idColumn]));
                }
                set {
                    this[this.tablecounter.counter_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string counter_type {
                get {
                    return ((string)(this[this.tablecounter.counter_typeColumn]));
                }
                set {
                    this[this.tablecounter.counter_typeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime counter_date {
                get {
                    return ((global::System.DateTime)(this[this.tablecounter.counter_dateColumn]));
                }
                set {
                    this[this.tablecounter.counter_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int counter_number {
                get {
                    try {
                        return ((int)(this[this.tablecounter.counter_numberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'counter_number\' in table \'counter\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablecounter.counter_numberColumn] = value;
                }
            }


        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class deviceRow : global::System.Data.DataRow {

            private deviceDataTable tabledevice;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal deviceRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tabledevice = ((deviceDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string serial_number {
                get {
                    return ((string)(this[this.tabledevice.serial_numberColumn]));
                }
                set {
                    this[this.tabledevice.serial_numberColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    try {
                        return ((string)(this[this.tabledevice.nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'name\' in table \'device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tabledevice.nameColumn] = value;
                }
            }


        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class roleRow : global::System.Data.DataRow {

            private roleDataTable tablerole;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal roleRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablerole = ((roleDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid role_id {
                get {
                    return ((global::System.Guid)(this[this.tablerole.role_idColumn]));
                }
                set {
                    this[this.tablerole.role_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    return ((string)(this[this.tablerole.nameColumn]));
                }
                set {
                    this[this.tablerole.nameColumn] = value;
                }
            }


        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class assayRow : global::System.Data.DataRow {

            private assayDataTable tableassay;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal assayRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableassay = ((assayDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string assay_id {
                get {
                    return ((string)(this[this.tableassay.assay_idColumn]));
                }
                set {
                    this[this.tableassay.assay_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string name {
                get {
                    try {
                        return ((string)(this[this.tableassay.nameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'name\' in table \'assay\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay.nameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string description {
                get {
                    try {
                        return ((string)(this[this.tableassay.descriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'description\' in table \'assay\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay.descriptionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string xml_data {
                get {
                    try {
                        return ((string)(this[this.tableassay.xml_dataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'xml_data\' in table \'assay\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay.xml_dataColumn] = value;
                }
            }


        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class configurationRow : global::System.Data.DataRow {

            private configurationDataTable tableconfiguration;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal configurationRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableconfiguration = ((configurationDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string email_server {
                get {
                    try {
                        return ((string)(this[this.tableconfiguration.email_serverColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'email_server\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.email_serverColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string email_port {
                get {
                    try {
                        return ((string)(this[this.tableconfiguration.email_portColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'email_port\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.email_portColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string email_username {
                get {
                    try {
                        return ((string)(this[this.tableconfiguration.email_usernameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'email_username\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.email_usernameColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string email_password {
                get {
                    try {
                        return ((string)(this[this.tableconfiguration.email_passwordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'email_password\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.email_passwordColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int passed_qc_since {
                get {
                    try {
                        return ((int)(this[this.tableconfiguration.passed_qc_sinceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'passed_qc_since\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.passed_qc_sinceColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool enable_failed_qc_assays {
                get {
                    return ((bool)(this[this.tableconfiguration.enable_failed_qc_assaysColumn]));
                }
                set {
                    this[this.tableconfiguration.enable_failed_qc_assaysColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool enable_expired_assays {
                get {
                    return ((bool)(this[this.tableconfiguration.enable_expired_assaysColumn]));
                }
                set {
                    this[this.tableconfiguration.enable_expired_assaysColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int timeout_StandBy {
                get {
                    try {
                        return ((int)(this[this.tableconfiguration.timeout_StandByColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'timeout_StandBy\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.timeout_StandByColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int timeout_Normal {
                get {
                    try {
                        return ((int)(this[this.tableconfiguration.timeout_NormalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'timeout_Normal\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.timeout_NormalColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((global::System.DateTime)(this[this.tableconfiguration.updated_dateColumn]));
                }
                set {
                    this[this.tableconfiguration.updated_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tableconfiguration.updated_byColumn]));
                }
                set {
                    this[this.tableconfiguration.updated_byColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string email_genomera {
                get {
                    try {
                        return ((string)(this[this.tableconfiguration.email_genomeraColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'email_genomera\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.email_genomeraColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime last_backup_date {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableconfiguration.last_backup_dateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'last_backup_date\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.last_backup_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int qc_warn_days {
                get {
                    try {
                        return ((int)(this[this.tableconfiguration.qc_warn_daysColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'qc_warn_days\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.qc_warn_daysColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool auto_print {
                get {
                    try {
                        return ((bool)(this[this.tableconfiguration.auto_printColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'auto_print\' in table \'configuration\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableconfiguration.auto_printColumn] = value;
                }
            }


        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class lotRowChangeEvent : global::System.EventArgs {
            
            private lotRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public lotRowChangeEvent(lotRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class assay_run_dataRowChangeEvent : global::System.EventArgs {
            
            private assay_run_dataRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_dataRowChangeEvent(assay_run_dataRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class chip_dataRowChangeEvent : global::System.EventArgs {
            
            private chip_dataRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public chip_dataRowChangeEvent(chip_dataRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class assay_run_resultRowChangeEvent : global::System.EventArgs {
            
            private assay_run_resultRow eventRow;
            
            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_resultRowChangeEvent(assay_run_resultRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
        
    }
}

#pragma warning restore 1591
