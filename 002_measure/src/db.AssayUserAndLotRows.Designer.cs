namespace measure {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class db : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class assayRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime created_date {
                get {
                    return ((global::System.DateTime)(this[this.tableassay.created_dateColumn]));
                }
                set {
                    this[this.tableassay.created_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((global::System.DateTime)(this[this.tableassay.updated_dateColumn]));
                }
                set {
                    this[this.tableassay.updated_dateColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tableassay.updated_byColumn]));
                }
                set {
                    this[this.tableassay.updated_byColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsnameNull() {
                return this.IsNull(this.tableassay.nameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetnameNull() {
                this[this.tableassay.nameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsdescriptionNull() {
                return this.IsNull(this.tableassay.descriptionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetdescriptionNull() {
                this[this.tableassay.descriptionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isxml_dataNull() {
                return this.IsNull(this.tableassay.xml_dataColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setxml_dataNull() {
                this[this.tableassay.xml_dataColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class userRow : global::System.Data.DataRow {
            
            private userDataTable tableuser;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal userRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableuser = ((userDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid user_id {
                get {
                    return ((global::System.Guid)(this[this.tableuser.user_idColumn]));
                }
                set {
                    this[this.tableuser.user_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string user_name {
                get {
                    return ((string)(this[this.tableuser.user_nameColumn]));
                }
                set {
                    this[this.tableuser.user_nameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string first_name {
                get {
                    return ((string)(this[this.tableuser.first_nameColumn]));
                }
                set {
                    this[this.tableuser.first_nameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string last_name {
                get {
                    return ((string)(this[this.tableuser.last_nameColumn]));
                }
                set {
                    this[this.tableuser.last_nameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid role_id {
                get {
                    return ((global::System.Guid)(this[this.tableuser.role_idColumn]));
                }
                set {
                    this[this.tableuser.role_idColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string notes {
                get {
                    try {
                        return ((string)(this[this.tableuser.notesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'notes\' in table \'user\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableuser.notesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string password {
                get {
                    return ((string)(this[this.tableuser.passwordColumn]));
                }
                set {
                    this[this.tableuser.passwordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool builtin_account {
                get {
                    try {
                        return ((bool)(this[this.tableuser.builtin_accountColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'builtin_account\' in table \'user\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableuser.builtin_accountColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime created_date {
                get {
                    return ((global::System.DateTime)(this[this.tableuser.created_dateColumn]));
                }
                set {
                    this[this.tableuser.created_dateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((global::System.DateTime)(this[this.tableuser.updated_dateColumn]));
                }
                set {
                    this[this.tableuser.updated_dateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tableuser.updated_byColumn]));
                }
                set {
                    this[this.tableuser.updated_byColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string email {
                get {
                    try {
                        return ((string)(this[this.tableuser.emailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'email\' in table \'user\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableuser.emailColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int email_format {
                get {
                    try {
                        return ((int)(this[this.tableuser.email_formatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'email_format\' in table \'user\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableuser.email_formatColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int sent_to_email {
                get {
                    try {
                        return ((int)(this[this.tableuser.sent_to_emailColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'sent_to_email\' in table \'user\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableuser.sent_to_emailColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool locked {
                get {
                    try {
                        return ((bool)(this[this.tableuser.lockedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'locked\' in table \'user\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableuser.lockedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsnotesNull() {
                return this.IsNull(this.tableuser.notesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetnotesNull() {
                this[this.tableuser.notesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isbuiltin_accountNull() {
                return this.IsNull(this.tableuser.builtin_accountColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setbuiltin_accountNull() {
                this[this.tableuser.builtin_accountColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsemailNull() {
                return this.IsNull(this.tableuser.emailColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetemailNull() {
                this[this.tableuser.emailColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isemail_formatNull() {
                return this.IsNull(this.tableuser.email_formatColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setemail_formatNull() {
                this[this.tableuser.email_formatColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Issent_to_emailNull() {
                return this.IsNull(this.tableuser.sent_to_emailColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setsent_to_emailNull() {
                this[this.tableuser.sent_to_emailColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IslockedNull() {
                return this.IsNull(this.tableuser.lockedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetlockedNull() {
                this[this.tableuser.lockedColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class lotRow : global::System.Data.DataRow {
            
            private lotDataTable tablelot;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal lotRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablelot = ((lotDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string lot_id {
                get {
                    return ((string)(this[this.tablelot.lot_idColumn]));
                }
                set {
                    this[this.tablelot.lot_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string assay_id {
                get {
                    return ((string)(this[this.tablelot.assay_idColumn]));
                }
                set {
                    this[this.tablelot.assay_idColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short lot_type {
                get {
                    try {
                        return ((short)(this[this.tablelot.lot_typeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'lot_type\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.lot_typeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label1_hl_value {
                get {
                    try {
                        return ((double)(this[this.tablelot.label1_hl_valueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label1_hl_value\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label1_hl_valueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label1_high_failure_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label1_high_failure_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label1_high_failure_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label1_high_failure_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label2_hl_value {
                get {
                    try {
                        return ((double)(this[this.tablelot.label2_hl_valueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label2_hl_value\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label2_hl_valueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label2_high_failure_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label2_high_failure_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label2_high_failure_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label2_high_failure_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double a1 {
                get {
                    try {
                        return ((double)(this[this.tablelot.a1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'a1\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.a1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double a2 {
                get {
                    try {
                        return ((double)(this[this.tablelot.a2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'a2\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.a2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double c1 {
                get {
                    try {
                        return ((double)(this[this.tablelot.c1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'c1\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.c1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double c2 {
                get {
                    try {
                        return ((double)(this[this.tablelot.c2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'c2\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.c2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double failed_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.failed_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'failed_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.failed_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string expiration_code {
                get {
                    try {
                        return ((string)(this[this.tablelot.expiration_codeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'expiration_code\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.expiration_codeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime expiration_date {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tablelot.expiration_dateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'expiration_date\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.expiration_dateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime created_date {
                get {
                    return ((global::System.DateTime)(this[this.tablelot.created_dateColumn]));
                }
                set {
                    this[this.tablelot.created_dateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.DateTime updated_date {
                get {
                    return ((global::System.DateTime)(this[this.tablelot.updated_dateColumn]));
                }
                set {
                    this[this.tablelot.updated_dateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string updated_by {
                get {
                    return ((string)(this[this.tablelot.updated_byColumn]));
                }
                set {
                    this[this.tablelot.updated_byColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label3_hl_value {
                get {
                    try {
                        return ((double)(this[this.tablelot.label3_hl_valueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label3_hl_value\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label3_hl_valueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string analyte_id1 {
                get {
                    try {
                        return ((string)(this[this.tablelot.analyte_id1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'analyte_id1\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.analyte_id1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string analyte_id2 {
                get {
                    try {
                        return ((string)(this[this.tablelot.analyte_id2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'analyte_id2\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.analyte_id2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label3_high_failure_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label3_high_failure_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label3_high_failure_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label3_high_failure_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label1_failed_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label1_failed_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label1_failed_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label1_failed_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label2_failed_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label2_failed_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label2_failed_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label2_failed_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label3_failed_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label3_failed_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label3_failed_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label3_failed_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label1_low_failure_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label1_low_failure_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label1_low_failure_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label1_low_failure_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label2_low_failure_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label2_low_failure_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label2_low_failure_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label2_low_failure_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double label3_low_failure_limit {
                get {
                    try {
                        return ((double)(this[this.tablelot.label3_low_failure_limitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'label3_low_failure_limit\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.label3_low_failure_limitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int oc_signal_label1 {
                get {
                    try {
                        return ((int)(this[this.tablelot.oc_signal_label1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_signal_label1\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.oc_signal_label1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int oc_signal_label2 {
                get {
                    try {
                        return ((int)(this[this.tablelot.oc_signal_label2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_signal_label2\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.oc_signal_label2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int oc_signal_label3 {
                get {
                    try {
                        return ((int)(this[this.tablelot.oc_signal_label3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'oc_signal_label3\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.oc_signal_label3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string analyte_id3 {
                get {
                    try {
                        return ((string)(this[this.tablelot.analyte_id3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'analyte_id3\' in table \'lot\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablelot.analyte_id3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islot_typeNull() {
                return this.IsNull(this.tablelot.lot_typeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlot_typeNull() {
                this[this.tablelot.lot_typeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel1_hl_valueNull() {
                return this.IsNull(this.tablelot.label1_hl_valueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel1_hl_valueNull() {
                this[this.tablelot.label1_hl_valueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel1_high_failure_limitNull() {
                return this.IsNull(this.tablelot.label1_high_failure_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel1_high_failure_limitNull() {
                this[this.tablelot.label1_high_failure_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel2_hl_valueNull() {
                return this.IsNull(this.tablelot.label2_hl_valueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel2_hl_valueNull() {
                this[this.tablelot.label2_hl_valueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel2_high_failure_limitNull() {
                return this.IsNull(this.tablelot.label2_high_failure_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel2_high_failure_limitNull() {
                this[this.tablelot.label2_high_failure_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isa1Null() {
                return this.IsNull(this.tablelot.a1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Seta1Null() {
                this[this.tablelot.a1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isa2Null() {
                return this.IsNull(this.tablelot.a2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Seta2Null() {
                this[this.tablelot.a2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isc1Null() {
                return this.IsNull(this.tablelot.c1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setc1Null() {
                this[this.tablelot.c1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isc2Null() {
                return this.IsNull(this.tablelot.c2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setc2Null() {
                this[this.tablelot.c2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isfailed_limitNull() {
                return this.IsNull(this.tablelot.failed_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setfailed_limitNull() {
                this[this.tablelot.failed_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isexpiration_codeNull() {
                return this.IsNull(this.tablelot.expiration_codeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setexpiration_codeNull() {
                this[this.tablelot.expiration_codeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isexpiration_dateNull() {
                return this.IsNull(this.tablelot.expiration_dateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setexpiration_dateNull() {
                this[this.tablelot.expiration_dateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel3_hl_valueNull() {
                return this.IsNull(this.tablelot.label3_hl_valueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel3_hl_valueNull() {
                this[this.tablelot.label3_hl_valueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isanalyte_id1Null() {
                return this.IsNull(this.tablelot.analyte_id1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setanalyte_id1Null() {
                this[this.tablelot.analyte_id1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isanalyte_id2Null() {
                return this.IsNull(this.tablelot.analyte_id2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setanalyte_id2Null() {
                this[this.tablelot.analyte_id2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel3_high_failure_limitNull() {
                return this.IsNull(this.tablelot.label3_high_failure_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel3_high_failure_limitNull() {
                this[this.tablelot.label3_high_failure_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel1_failed_limitNull() {
                return this.IsNull(this.tablelot.label1_failed_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel1_failed_limitNull() {
                this[this.tablelot.label1_failed_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel2_failed_limitNull() {
                return this.IsNull(this.tablelot.label2_failed_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel2_failed_limitNull() {
                this[this.tablelot.label2_failed_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel3_failed_limitNull() {
                return this.IsNull(this.tablelot.label3_failed_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel3_failed_limitNull() {
                this[this.tablelot.label3_failed_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel1_low_failure_limitNull() {
                return this.IsNull(this.tablelot.label1_low_failure_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel1_low_failure_limitNull() {
                this[this.tablelot.label1_low_failure_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel2_low_failure_limitNull() {
                return this.IsNull(this.tablelot.label2_low_failure_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel2_low_failure_limitNull() {
                this[this.tablelot.label2_low_failure_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Islabel3_low_failure_limitNull() {
                return this.IsNull(this.tablelot.label3_low_failure_limitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setlabel3_low_failure_limitNull() {
                this[this.tablelot.label3_low_failure_limitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_signal_label1Null() {
                return this.IsNull(this.tablelot.oc_signal_label1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_signal_label1Null() {
                this[this.tablelot.oc_signal_label1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_signal_label2Null() {
                return this.IsNull(this.tablelot.oc_signal_label2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_signal_label2Null() {
                this[this.tablelot.oc_signal_label2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isoc_signal_label3Null() {
                return this.IsNull(this.tablelot.oc_signal_label3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setoc_signal_label3Null() {
                this[this.tablelot.oc_signal_label3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Isanalyte_id3Null() {
                return this.IsNull(this.tablelot.analyte_id3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Setanalyte_id3Null() {
                this[this.tablelot.analyte_id3Column] = global::System.Convert.DBNull;
            }
        }
    }
}
#pragma warning restore 1591
