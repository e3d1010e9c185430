#pragma warning disable 1591

namespace measure {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class db : global::System.Data.DataSet {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class chip_dataRow : global::System.Data.DataRow {
            
            private chip_dataDataTable tablechip_data;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal chip_dataRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablechip_data = ((chip_dataDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid chip_result_id {
                get {
                    return ((global::System.Guid)(this[this.tablechip_data.chip_result_idColumn]));
                }
                set {
                    this[this.tablechip_data.chip_result_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Guid assay_run_id {
                get {
                    return ((global::System.Guid)(this[this.tablechip_data.assay_run_idColumn]));
                }
                set {
                    this[this.tablechip_data.assay_run_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short chip_position {
                get {
                    return ((short)(this[this.tablechip_data.chip_positionColumn]));
                }
                set {
                    this[this.tablechip_data.chip_positionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string sample_name {
                get {
                    return ((string)(this[this.tablechip_data.sample_nameColumn]));
                }
                set {
                    this[this.tablechip_data.sample_nameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string lot_id {
                get {
                    try {
                        return ((string)(this[this.tablechip_data.lot_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'lot_id\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.lot_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string chip_serial_number {
                get {
                    try {
                        return ((string)(this[this.tablechip_data.chip_serial_numberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'chip_serial_number\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.chip_serial_numberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short sample_type {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.sample_typeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'sample_type\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.sample_typeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string notes {
                get {
                    try {
                        return ((string)(this[this.tablechip_data.notesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'notes\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.notesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short result {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.resultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'result\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.resultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int days_since_last_qc {
                get {
                    try {
                        return ((int)(this[this.tablechip_data.days_since_last_qcColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'days_since_last_qc\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.days_since_last_qcColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool expired_chip {
                get {
                    try {
                        return ((bool)(this[this.tablechip_data.expired_chipColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'expired_chip\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.expired_chipColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool manual_sample_info {
                get {
                    try {
                        return ((bool)(this[this.tablechip_data.manual_sample_infoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'manual_sample_info\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.manual_sample_infoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool automatically_named_sample {
                get {
                    try {
                        return ((bool)(this[this.tablechip_data.automatically_named_sampleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'automatically_named_sample\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.automatically_named_sampleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime created_date {
                get {
                    return ((global::System.DateTime)(this[this.tablechip_data.created_dateColumn]));
                }
                set {
                    this[this.tablechip_data.created_dateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((global::System.DateTime)(this[this.tablechip_data.updated_dateColumn]));
                }
                set {
                    this[this.tablechip_data.updated_dateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tablechip_data.updated_byColumn]));
                }
                set {
                    this[this.tablechip_data.updated_byColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short user_sample_type {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.user_sample_typeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'user_sample_type\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.user_sample_typeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short qc_result {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.qc_resultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'qc_result\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.qc_resultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short qc_result2 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.qc_result2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'qc_result2\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.qc_result2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short result2 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.result2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'result2\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.result2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short assay_type {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.assay_typeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'assay_type\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.assay_typeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short user_sample_type2 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.user_sample_type2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'user_sample_type2\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.user_sample_type2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short qc_result3 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.qc_result3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'qc_result3\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.qc_result3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short oc_noise_qc_result1 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.oc_noise_qc_result1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_noise_qc_result1\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.oc_noise_qc_result1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short oc_signal_qc_result1 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.oc_signal_qc_result1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_signal_qc_result1\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.oc_signal_qc_result1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short oc_noise_qc_result2 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.oc_noise_qc_result2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_noise_qc_result2\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.oc_noise_qc_result2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short oc_signal_qc_result2 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.oc_signal_qc_result2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_signal_qc_result2\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.oc_signal_qc_result2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short oc_noise_qc_result3 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.oc_noise_qc_result3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_noise_qc_result3\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.oc_noise_qc_result3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short oc_signal_qc_result3 {
                get {
                    try {
                        return ((short)(this[this.tablechip_data.oc_signal_qc_result3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_signal_qc_result3\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.oc_signal_qc_result3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool missing_barcode {
                get {
                    try {
                        return ((bool)(this[this.tablechip_data.missing_barcodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'missing_barcode\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.missing_barcodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string pallura {
                get {
                    try {
                        return ((string)(this[this.tablechip_data.palluraColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'pallura\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.palluraColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string pallura2 {
                get {
                    try {
                        return ((string)(this[this.tablechip_data.pallura2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'pallura2\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.pallura2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool defined {
                get {
                    try {
                        return ((bool)(this[this.tablechip_data.definedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'defined\' in table \'chip_data\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip_data.definedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_runRow assay_runRow {
                get {
                    return ((assay_runRow)(this.GetParentRow(this.Table.ParentRelations["assay_run_chip_data"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["assay_run_chip_data"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islot_idNull() {
                return this.IsNull(this.tablechip_data.lot_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlot_idNull() {
                this[this.tablechip_data.lot_idColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ischip_serial_numberNull() {
                return this.IsNull(this.tablechip_data.chip_serial_numberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setchip_serial_numberNull() {
                this[this.tablechip_data.chip_serial_numberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Issample_typeNull() {
                return this.IsNull(this.tablechip_data.sample_typeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setsample_typeNull() {
                this[this.tablechip_data.sample_typeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsnotesNull() {
                return this.IsNull(this.tablechip_data.notesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetnotesNull() {
                this[this.tablechip_data.notesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsresultNull() {
                return this.IsNull(this.tablechip_data.resultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetresultNull() {
                this[this.tablechip_data.resultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isdays_since_last_qcNull() {
                return this.IsNull(this.tablechip_data.days_since_last_qcColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setdays_since_last_qcNull() {
                this[this.tablechip_data.days_since_last_qcColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isexpired_chipNull() {
                return this.IsNull(this.tablechip_data.expired_chipColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setexpired_chipNull() {
                this[this.tablechip_data.expired_chipColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ismanual_sample_infoNull() {
                return this.IsNull(this.tablechip_data.manual_sample_infoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setmanual_sample_infoNull() {
                this[this.tablechip_data.manual_sample_infoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isautomatically_named_sampleNull() {
                return this.IsNull(this.tablechip_data.automatically_named_sampleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setautomatically_named_sampleNull() {
                this[this.tablechip_data.automatically_named_sampleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isuser_sample_typeNull() {
                return this.IsNull(this.tablechip_data.user_sample_typeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setuser_sample_typeNull() {
                this[this.tablechip_data.user_sample_typeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isqc_resultNull() {
                return this.IsNull(this.tablechip_data.qc_resultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setqc_resultNull() {
                this[this.tablechip_data.qc_resultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isqc_result2Null() {
                return this.IsNull(this.tablechip_data.qc_result2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setqc_result2Null() {
                this[this.tablechip_data.qc_result2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isresult2Null() {
                return this.IsNull(this.tablechip_data.result2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setresult2Null() {
                this[this.tablechip_data.result2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isassay_typeNull() {
                return this.IsNull(this.tablechip_data.assay_typeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setassay_typeNull() {
                this[this.tablechip_data.assay_typeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isuser_sample_type2Null() {
                return this.IsNull(this.tablechip_data.user_sample_type2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setuser_sample_type2Null() {
                this[this.tablechip_data.user_sample_type2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isqc_result3Null() {
                return this.IsNull(this.tablechip_data.qc_result3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setqc_result3Null() {
                this[this.tablechip_data.qc_result3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_noise_qc_result1Null() {
                return this.IsNull(this.tablechip_data.oc_noise_qc_result1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_noise_qc_result1Null() {
                this[this.tablechip_data.oc_noise_qc_result1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_signal_qc_result1Null() {
                return this.IsNull(this.tablechip_data.oc_signal_qc_result1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_signal_qc_result1Null() {
                this[this.tablechip_data.oc_signal_qc_result1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_noise_qc_result2Null() {
                return this.IsNull(this.tablechip_data.oc_noise_qc_result2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_noise_qc_result2Null() {
                this[this.tablechip_data.oc_noise_qc_result2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_signal_qc_result2Null() {
                return this.IsNull(this.tablechip_data.oc_signal_qc_result2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_signal_qc_result2Null() {
                this[this.tablechip_data.oc_signal_qc_result2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_noise_qc_result3Null() {
                return this.IsNull(this.tablechip_data.oc_noise_qc_result3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_noise_qc_result3Null() {
                this[this.tablechip_data.oc_noise_qc_result3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_signal_qc_result3Null() {
                return this.IsNull(this.tablechip_data.oc_signal_qc_result3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_signal_qc_result3Null() {
                this[this.tablechip_data.oc_signal_qc_result3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ismissing_barcodeNull() {
                return this.IsNull(this.tablechip_data.missing_barcodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setmissing_barcodeNull() {
                this[this.tablechip_data.missing_barcodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IspalluraNull() {
                return this.IsNull(this.tablechip_data.palluraColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetpalluraNull() {
                this[this.tablechip_data.palluraColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Ispallura2Null() {
                return this.IsNull(this.tablechip_data.pallura2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setpallura2Null() {
                this[this.tablechip_data.pallura2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsdefinedNull() {
                return this.IsNull(this.tablechip_data.definedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetdefinedNull() {
                this[this.tablechip_data.definedColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_resultRow[] Getassay_run_resultRows() {
                if ((this.Table.ChildRelations["chip_data_result"] == null)) {
                    return new assay_run_resultRow[0];
                }
                else {
                    return ((assay_run_resultRow[])(base.GetChildRows(this.Table.ChildRelations["chip_data_result"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class chipRow : global::System.Data.DataRow {
            
            private chipDataTable tablechip;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal chipRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablechip = ((chipDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string serial_number {
                get {
                    try {
                        return ((string)(this[this.tablechip.serial_numberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'serial_number\' in table \'chip\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip.serial_numberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short lot_id {
                get {
                    try {
                        return ((short)(this[this.tablechip.lot_idColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'lot_id\' in table \'chip\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip.lot_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short sample_type {
                get {
                    try {
                        return ((short)(this[this.tablechip.sample_typeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'sample_type\' in table \'chip\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip.sample_typeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string barcode {
                get {
                    return ((string)(this[this.tablechip.barcodeColumn]));
                }
                set {
                    this[this.tablechip.barcodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short run_count {
                get {
                    try {
                        return ((short)(this[this.tablechip.run_countColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'run_count\' in table \'chip\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip.run_countColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime run_started {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablechip.run_startedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'run_started\' in table \'chip\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablechip.run_startedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isserial_numberNull() {
                return this.IsNull(this.tablechip.serial_numberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setserial_numberNull() {
                this[this.tablechip.serial_numberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islot_idNull() {
                return this.IsNull(this.tablechip.lot_idColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlot_idNull() {
                this[this.tablechip.lot_idColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Issample_typeNull() {
                return this.IsNull(this.tablechip.sample_typeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setsample_typeNull() {
                this[this.tablechip.sample_typeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isrun_countNull() {
                return this.IsNull(this.tablechip.run_countColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setrun_countNull() {
                this[this.tablechip.run_countColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isrun_startedNull() {
                return this.IsNull(this.tablechip.run_startedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setrun_startedNull() {
                this[this.tablechip.run_startedColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class counterRowChangeEvent : global::System.EventArgs {
            
            private counterRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public counterRowChangeEvent(counterRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public counterRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class roleRowChangeEvent : global::System.EventArgs {
            
            private roleRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public roleRowChangeEvent(roleRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public roleRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class deviceRowChangeEvent : global::System.EventArgs {
            
            private deviceRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public deviceRowChangeEvent(deviceRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public deviceRow Row {
                get {
                    return this.eventRow;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class assayRowChangeEvent : global::System.EventArgs {
            
            private assayRow eventRow;

            private global::System.Data.DataRowAction eventAction;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assayRowChangeEvent(assayRow row, global::System.Data.DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
    }
}

#pragma warning restore 1591
