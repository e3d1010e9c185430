namespace measure {
    using System;
    using System.Data;
    using System.Xml.Serialization;

    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class db : DataSet {


        public partial class configurationRow : DataRow {

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isemail_usernameNull() {
                return this.IsNull(this.tableconfiguration.email_usernameColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setemail_usernameNull() {
                this[this.tableconfiguration.email_usernameColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isemail_passwordNull() {
                return this.IsNull(this.tableconfiguration.email_passwordColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setemail_passwordNull() {
                this[this.tableconfiguration.email_passwordColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ispassed_qc_sinceNull() {
                return this.IsNull(this.tableconfiguration.passed_qc_sinceColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setpassed_qc_sinceNull() {
                this[this.tableconfiguration.passed_qc_sinceColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Istimeout_ECNull() {
                return this.IsNull(this.tableconfiguration.timeout_ECColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Settimeout_ECNull() {
                this[this.tableconfiguration.timeout_ECColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Istimeout_StandByNull() {
                return this.IsNull(this.tableconfiguration.timeout_StandByColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Settimeout_StandByNull() {
                this[this.tableconfiguration.timeout_StandByColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Istimeout_NormalNull() {
                return this.IsNull(this.tableconfiguration.timeout_NormalColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Settimeout_NormalNull() {
                this[this.tableconfiguration.timeout_NormalColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isexcel_keyNull() {
                return this.IsNull(this.tableconfiguration.excel_keyColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setexcel_keyNull() {
                this[this.tableconfiguration.excel_keyColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isemail_tech_supportNull() {
                return this.IsNull(this.tableconfiguration.email_tech_supportColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setemail_tech_supportNull() {
                this[this.tableconfiguration.email_tech_supportColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isemail_genomeraNull() {
                return this.IsNull(this.tableconfiguration.email_genomeraColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setemail_genomeraNull() {
                this[this.tableconfiguration.email_genomeraColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islast_backup_dateNull() {
                return this.IsNull(this.tableconfiguration.last_backup_dateColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlast_backup_dateNull() {
                this[this.tableconfiguration.last_backup_dateColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isqc_warn_daysNull() {
                return this.IsNull(this.tableconfiguration.qc_warn_daysColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setqc_warn_daysNull() {
                this[this.tableconfiguration.qc_warn_daysColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isauto_printNull() {
                return this.IsNull(this.tableconfiguration.auto_printColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setauto_printNull() {
                this[this.tableconfiguration.auto_printColumn] = global::System.Convert.DBNull;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class assay_runRow : DataRow {
            private assay_runDataTable tableassay_run;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal assay_runRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableassay_run = ((assay_runDataTable)(this.Table));
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid assay_run_id {
                get {
                    return ((System.Guid)(this[this.tableassay_run.assay_run_idColumn]));
                }
                set {
                    this[this.tableassay_run.assay_run_idColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string run_number {
                get {
                    return ((string)(this[this.tableassay_run.run_numberColumn]));
                }
                set {
                    this[this.tableassay_run.run_numberColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string assay_id {
                get {
                    try {
                        return ((string)(this[this.tableassay_run.assay_idColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'assay_id\' in table \'assay_run\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run.assay_idColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string instrument_name {
                get {
                    return ((string)(this[this.tableassay_run.instrument_nameColumn]));
                }
                set {
                    this[this.tableassay_run.instrument_nameColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string operator_name {
                get {
                    return ((string)(this[this.tableassay_run.operator_nameColumn]));
                }
                set {
                    this[this.tableassay_run.operator_nameColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string notes {
                get {
                    try {
                        return ((string)(this[this.tableassay_run.notesColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'notes\' in table \'assay_run\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run.notesColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime run_started {
                get {
                    return ((System.DateTime)(this[this.tableassay_run.run_startedColumn]));
                }
                set {
                    this[this.tableassay_run.run_startedColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime run_ended {
                get {
                    return ((System.DateTime)(this[this.tableassay_run.run_endedColumn]));
                }
                set {
                    this[this.tableassay_run.run_endedColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime created_date {
                get {
                    return ((System.DateTime)(this[this.tableassay_run.created_dateColumn]));
                }
                set {
                    this[this.tableassay_run.created_dateColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((System.DateTime)(this[this.tableassay_run.updated_dateColumn]));
                }
                set {
                    this[this.tableassay_run.updated_dateColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tableassay_run.updated_byColumn]));
                }
                set {
                    this[this.tableassay_run.updated_byColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool run_finished {
                get {
                    try {
                        return ((bool)(this[this.tableassay_run.run_finishedColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'run_finished\' in table \'assay_run\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run.run_finishedColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short quick_ec_result {
                get {
                    try {
                        return ((short)(this[this.tableassay_run.quick_ec_resultColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'quick_ec_result\' in table \'assay_run\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run.quick_ec_resultColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short quick_oc_result {
                get {
                    try {
                        return ((short)(this[this.tableassay_run.quick_oc_resultColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'quick_oc_result\' in table \'assay_run\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run.quick_oc_resultColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string oc_parameters {
                get {
                    try {
                        return ((string)(this[this.tableassay_run.oc_parametersColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'oc_parameters\' in table \'assay_run\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run.oc_parametersColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string instrument_serial_number {
                get {
                    try {
                        return ((string)(this[this.tableassay_run.instrument_serial_numberColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'instrument_serial_number\' in table \'assay_run\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run.instrument_serial_numberColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isassay_idNull() {
                return this.IsNull(this.tableassay_run.assay_idColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setassay_idNull() {
                this[this.tableassay_run.assay_idColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsnotesNull() {
                return this.IsNull(this.tableassay_run.notesColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetnotesNull() {
                this[this.tableassay_run.notesColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isrun_finishedNull() {
                return this.IsNull(this.tableassay_run.run_finishedColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setrun_finishedNull() {
                this[this.tableassay_run.run_finishedColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isquick_ec_resultNull() {
                return this.IsNull(this.tableassay_run.quick_ec_resultColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setquick_ec_resultNull() {
                this[this.tableassay_run.quick_ec_resultColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isquick_oc_resultNull() {
                return this.IsNull(this.tableassay_run.quick_oc_resultColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setquick_oc_resultNull() {
                this[this.tableassay_run.quick_oc_resultColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_parametersNull() {
                return this.IsNull(this.tableassay_run.oc_parametersColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_parametersNull() {
                this[this.tableassay_run.oc_parametersColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isinstrument_serial_numberNull() {
                return this.IsNull(this.tableassay_run.instrument_serial_numberColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setinstrument_serial_numberNull() {
                this[this.tableassay_run.instrument_serial_numberColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public chip_dataRow[] Getchip_dataRows() {
                if ((this.Table.ChildRelations["assay_run_chip_data"] == null)) {
                    return new chip_dataRow[0];
                }
                else {
                    return ((chip_dataRow[])(base.GetChildRows(this.Table.ChildRelations["assay_run_chip_data"])));
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class assay_run_dataRow : DataRow {
            private assay_run_dataDataTable tableassay_run_data;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal assay_run_dataRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableassay_run_data = ((assay_run_dataDataTable)(this.Table));
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid assay_run_id {
                get {
                    return ((System.Guid)(this[this.tableassay_run_data.assay_run_idColumn]));
                }
                set {
                    this[this.tableassay_run_data.assay_run_idColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ExF {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_data.ExFColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'ExF\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.ExFColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int EmF {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_data.EmFColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'EmF\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.EmFColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Cycle {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_data.CycleColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Cycle\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.CycleColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Cic {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_data.CicColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Cic\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.CicColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Lab {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_data.LabColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Lab\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.LabColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Chi {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_data.ChiColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Chi\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.ChiColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Signal {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.SignalColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Signal\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.SignalColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Light {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.LightColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Light\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.LightColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Flash {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_data.FlashColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Flash\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.FlashColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Effi {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.EffiColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Effi\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.EffiColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Etime {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.EtimeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Etime\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.EtimeColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Block1 {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.Block1Column]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Block1\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.Block1Column] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Block2 {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.Block2Column]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Block2\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.Block2Column] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Block3 {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.Block3Column]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Block3\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.Block3Column] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Peltier {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.PeltierColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Peltier\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.PeltierColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Conveyor {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.ConveyorColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Conveyor\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.ConveyorColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Sealer {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.SealerColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Sealer\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.SealerColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Measure {
                get {
                    try {
                        return ((double)(this[this.tableassay_run_data.MeasureColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Measure\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.MeasureColumn] = value;
                }
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime created_date {
                get {
                    return ((System.DateTime)(this[this.tableassay_run_data.created_dateColumn]));
                }
                set {
                    this[this.tableassay_run_data.created_dateColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((System.DateTime)(this[this.tableassay_run_data.updated_dateColumn]));
                }
                set {
                    this[this.tableassay_run_data.updated_dateColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tableassay_run_data.updated_byColumn]));
                }
                set {
                    this[this.tableassay_run_data.updated_byColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid data_id {
                get {
                    try {
                        return ((System.Guid)(this[this.tableassay_run_data.data_idColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'data_id\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.data_idColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string label_name {
                get {
                    try {
                        return ((string)(this[this.tableassay_run_data.label_nameColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'label_name\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.label_nameColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int valid_result {
                get {
                    try {
                        return ((int)(this[this.tableassay_run_data.valid_resultColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'valid_result\' in table \'assay_run_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableassay_run_data.valid_resultColumn] = value;
                }
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExFNull() {
                return this.IsNull(this.tableassay_run_data.ExFColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExFNull() {
                this[this.tableassay_run_data.ExFColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEmFNull() {
                return this.IsNull(this.tableassay_run_data.EmFColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEmFNull() {
                this[this.tableassay_run_data.EmFColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCycleNull() {
                return this.IsNull(this.tableassay_run_data.CycleColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCycleNull() {
                this[this.tableassay_run_data.CycleColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCicNull() {
                return this.IsNull(this.tableassay_run_data.CicColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCicNull() {
                this[this.tableassay_run_data.CicColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLabNull() {
                return this.IsNull(this.tableassay_run_data.LabColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLabNull() {
                this[this.tableassay_run_data.LabColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsChiNull() {
                return this.IsNull(this.tableassay_run_data.ChiColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetChiNull() {
                this[this.tableassay_run_data.ChiColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSignalNull() {
                return this.IsNull(this.tableassay_run_data.SignalColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSignalNull() {
                this[this.tableassay_run_data.SignalColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLightNull() {
                return this.IsNull(this.tableassay_run_data.LightColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLightNull() {
                this[this.tableassay_run_data.LightColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFlashNull() {
                return this.IsNull(this.tableassay_run_data.FlashColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFlashNull() {
                this[this.tableassay_run_data.FlashColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEffiNull() {
                return this.IsNull(this.tableassay_run_data.EffiColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEffiNull() {
                this[this.tableassay_run_data.EffiColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEtimeNull() {
                return this.IsNull(this.tableassay_run_data.EtimeColumn);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEtimeNull() {
                this[this.tableassay_run_data.EtimeColumn] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBlock1Null() {
                return this.IsNull(this.tableassay_run_data.Block1Column);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBlock1Null() {
                this[this.tableassay_run_data.Block1Column] = global::System.Convert.DBNull;
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBlock2Null() {
                return this.IsNull(this.tableassay_run_data.Block2Column);
            }
            
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBlock2Null() {
                this[this.tableassay_run_data.Block2Column] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBlock3Null() {
                return this.IsNull(this.tableassay_run_data.Block3Column);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBlock3Null() {
                this[this.tableassay_run_data.Block3Column] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPeltierNull() {
                return this.IsNull(this.tableassay_run_data.PeltierColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPeltierNull() {
                this[this.tableassay_run_data.PeltierColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConveyorNull() {
                return this.IsNull(this.tableassay_run_data.ConveyorColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConveyorNull() {
                this[this.tableassay_run_data.ConveyorColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSealerNull() {
                return this.IsNull(this.tableassay_run_data.SealerColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSealerNull() {
                this[this.tableassay_run_data.SealerColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMeasureNull() {
                return this.IsNull(this.tableassay_run_data.MeasureColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMeasureNull() {
                this[this.tableassay_run_data.MeasureColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdata_idNull() {
                return this.IsNull(this.tableassay_run_data.data_idColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdata_idNull() {
                this[this.tableassay_run_data.data_idColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel_nameNull() {
                return this.IsNull(this.tableassay_run_data.label_nameColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel_nameNull() {
                this[this.tableassay_run_data.label_nameColumn] = global::System.Convert.DBNull;
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isvalid_resultNull() {
                return this.IsNull(this.tableassay_run_data.valid_resultColumn);
            }

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setvalid_resultNull() {
                this[this.tableassay_run_data.valid_resultColumn] = global::System.Convert.DBNull;
            }
        }
    }
}

#pragma warning restore 1591
