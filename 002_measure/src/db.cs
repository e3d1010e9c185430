/*
 * Defines the typed in-memory tables of the db DataSet, here `lot` and `assay_run_result`, each a
 * DataTable subclass whose rows are handed out as typed row objects. A table builds its schema
 * once in InitClass, where columns are created, cached in private fields and given their
 * constraints. InitVars re-reads those fields by column name whenever the base class has built the
 * columns itself, as after Clone or deserialization, so the typed accessors keep pointing at live
 * columns. Row creation goes through NewRow and the NewRowFromBuilder override, and each base row
 * event is re-raised as a typed event after the base handlers run. GetTypedTableSchema serves XML
 * serialization and registers the DataSet schema in the caller's schema set at most once per
 * identical serialized form.
 */
namespace measure {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class db : global::System.Data.DataSet {
        
        public partial class lotDataTable : global::System.Data.TypedTableBase<lotRow> {
            
            /// <summary>
            /// Base Clone copies the schema into a fresh instance obtained from CreateInstance, but
            /// that copy's column fields are still unset, so InitVars must run before the clone is
            /// returned or every typed column accessor on it would yield null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                // The cast holds because the base class builds the copy through the CreateInstance
                // override below, which always returns a lotDataTable.
                lotDataTable cln = ((lotDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Called by the base class whenever it needs an empty table of the same type, as in
            /// Clone and Copy; returning the typed subclass is what lets later casts to
            /// lotDataTable succeed.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new lotDataTable();
            }
            
            /// <summary>
            /// Rebinds every cached column field by looking up the column by name in the existing
            /// collection, so it must run whenever columns were created outside InitClass; a name
            /// absent from the collection leaves its field null rather than throwing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                // Lookup is by exact column name, so renaming a column in InitClass without
                // renaming it here leaves this field null after a clone or deserialization.
                this.columnlot_id = base.Columns["lot_id"];
                this.columnassay_id = base.Columns["assay_id"];
                this.columnlot_type = base.Columns["lot_type"];
                this.columnlabel1_hl_value = base.Columns["label1_hl_value"];
                this.columnlabel1_high_failure_limit = base.Columns["label1_high_failure_limit"];
                this.columnlabel2_hl_value = base.Columns["label2_hl_value"];
                this.columnlabel2_high_failure_limit = base.Columns["label2_high_failure_limit"];
                this.columna1 = base.Columns["a1"];
                this.columna2 = base.Columns["a2"];
                this.columnc1 = base.Columns["c1"];
                this.columnc2 = base.Columns["c2"];
                this.columnfailed_limit = base.Columns["failed_limit"];
                this.columnexpiration_code = base.Columns["expiration_code"];
                this.columnexpiration_date = base.Columns["expiration_date"];
                this.columncreated_date = base.Columns["created_date"];
                this.columnupdated_date = base.Columns["updated_date"];
                this.columnupdated_by = base.Columns["updated_by"];
                this.columnlabel3_hl_value = base.Columns["label3_hl_value"];
                this.columnanalyte_id1 = base.Columns["analyte_id1"];
                this.columnanalyte_id2 = base.Columns["analyte_id2"];
                this.columnlabel3_high_failure_limit = base.Columns["label3_high_failure_limit"];
                this.columnlabel1_failed_limit = base.Columns["label1_failed_limit"];
                this.columnlabel2_failed_limit = base.Columns["label2_failed_limit"];
                this.columnlabel3_failed_limit = base.Columns["label3_failed_limit"];
                this.columnlabel1_low_failure_limit = base.Columns["label1_low_failure_limit"];
                this.columnlabel2_low_failure_limit = base.Columns["label2_low_failure_limit"];
                this.columnlabel3_low_failure_limit = base.Columns["label3_low_failure_limit"];
                this.columnoc_signal_label1 = base.Columns["oc_signal_label1"];
                this.columnoc_signal_label2 = base.Columns["oc_signal_label2"];
                this.columnoc_signal_label3 = base.Columns["oc_signal_label3"];
                this.columnanalyte_id3 = base.Columns["analyte_id3"];
            }
            
            /// <summary>
            /// Builds the lot schema from scratch: each column is created with its name and CLR
            /// type, stored in its field and appended in a fixed order, then the key and length
            /// rules are applied; the append order fixes each column's position in ItemArray.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                // lot_id is the first column, so it sits at index 0 of every row's ItemArray and
                // is the column that the key constraint at the end of this method is built on.
                this.columnlot_id = new global::System.Data.DataColumn("lot_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlot_id);
                this.columnassay_id = new global::System.Data.DataColumn("assay_id", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_id);
                // lot_type is stored as a 16-bit short, so values outside -32768 to 32767 cannot
                // be assigned to it.
                this.columnlot_type = new global::System.Data.DataColumn("lot_type", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlot_type);
                this.columnlabel1_hl_value = new global::System.Data.DataColumn("label1_hl_value", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel1_hl_value);
                this.columnlabel1_high_failure_limit = new global::System.Data.DataColumn("label1_high_failure_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel1_high_failure_limit);
                this.columnlabel2_hl_value = new global::System.Data.DataColumn("label2_hl_value", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel2_hl_value);
                this.columnlabel2_high_failure_limit = new global::System.Data.DataColumn("label2_high_failure_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel2_high_failure_limit);
                // The a1, a2, c1 and c2 columns are plain doubles with no null rule, so rows may
                // leave them as DBNull.
                this.columna1 = new global::System.Data.DataColumn("a1", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columna1);
                this.columna2 = new global::System.Data.DataColumn("a2", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columna2);
                this.columnc1 = new global::System.Data.DataColumn("c1", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnc1);
                this.columnc2 = new global::System.Data.DataColumn("c2", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnc2);
                this.columnfailed_limit = new global::System.Data.DataColumn("failed_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnfailed_limit);
                this.columnexpiration_code = new global::System.Data.DataColumn("expiration_code", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexpiration_code);
                // The three date columns are DateTime; only expiration_date is left nullable by
                // the rules below, while created_date and updated_date must be set before a row is
                // added.
                this.columnexpiration_date = new global::System.Data.DataColumn("expiration_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnexpiration_date);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.columnlabel3_hl_value = new global::System.Data.DataColumn("label3_hl_value", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel3_hl_value);
                this.columnanalyte_id1 = new global::System.Data.DataColumn("analyte_id1", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnanalyte_id1);
                this.columnanalyte_id2 = new global::System.Data.DataColumn("analyte_id2", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnanalyte_id2);
                this.columnlabel3_high_failure_limit = new global::System.Data.DataColumn("label3_high_failure_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel3_high_failure_limit);

                this.columnlabel1_failed_limit = new global::System.Data.DataColumn("label1_failed_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel1_failed_limit);
                this.columnlabel2_failed_limit = new global::System.Data.DataColumn("label2_failed_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel2_failed_limit);
                this.columnlabel3_failed_limit = new global::System.Data.DataColumn("label3_failed_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel3_failed_limit);
                this.columnlabel1_low_failure_limit = new global::System.Data.DataColumn("label1_low_failure_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel1_low_failure_limit);
                this.columnlabel2_low_failure_limit = new global::System.Data.DataColumn("label2_low_failure_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel2_low_failure_limit);
                this.columnlabel3_low_failure_limit = new global::System.Data.DataColumn("label3_low_failure_limit", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel3_low_failure_limit);
                // The three oc_signal_label columns hold 32-bit ints, unlike the double-valued
                // limits and hl values around them.
                this.columnoc_signal_label1 = new global::System.Data.DataColumn("oc_signal_label1", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_signal_label1);
                this.columnoc_signal_label2 = new global::System.Data.DataColumn("oc_signal_label2", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_signal_label2);
                this.columnoc_signal_label3 = new global::System.Data.DataColumn("oc_signal_label3", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoc_signal_label3);
                this.columnanalyte_id3 = new global::System.Data.DataColumn("analyte_id3", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnanalyte_id3);
                // The final true marks this unique constraint as the primary key, which sets the
                // table's PrimaryKey to lot_id and lets Rows.Find look rows up by that single
                // value.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnlot_id}, true));
                // lot_id may never be DBNull, and together with Unique a second row with the same
                // lot_id makes Rows.Add throw a ConstraintException.
                this.columnlot_id.AllowDBNull = false;
                this.columnlot_id.Unique = true;
                // String columns with a MaxLength reject longer values on assignment with an
                // ArgumentException, so lot_id, assay_id, expiration_code and the analyte ids are
                // limited to 10 characters.
                this.columnlot_id.MaxLength = 10;
                this.columnassay_id.AllowDBNull = false;
                this.columnassay_id.MaxLength = 10;
                // expiration_code gets a length limit but no null rule, so a lot row may have no
                // expiration code at all.
                this.columnexpiration_code.MaxLength = 10;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                // updated_by must be present and at most 255 characters, the same rule the
                // assay_run_result table applies to its own updated_by column.
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
                this.columnanalyte_id1.MaxLength = 10;
                this.columnanalyte_id2.MaxLength = 10;
                this.columnanalyte_id3.MaxLength = 10;
            }
            
            /// <summary>
            /// Returns a detached row with this table's schema and default values; it is not part
            /// of Rows until it is passed to Rows.Add, so constraints are checked only at that
            /// point.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public lotRow NewlotRow() {
                // NewRow produces the row through NewRowFromBuilder, which is why casting its
                // result to lotRow is valid.
                return ((lotRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base NewRow calls this factory for each new row, so every row of this table is a
            /// lotRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new lotRow(builder);
            }

            /// <summary>
            /// Tells the base class the concrete row type, used when it needs to allocate arrays or
            /// instances of rows for this table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(lotRow);
            }
            
            /// <summary>
            /// The base handlers run first, then the typed lotRowChanged event gets the same row,
            /// already cast to lotRow, and the same DataRowAction, after the change has been
            /// applied.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                // Raising is skipped when nothing has subscribed, since invoking a null delegate
                // would throw.
                if ((this.lotRowChanged != null)) {
                    this.lotRowChanged(this, new lotRowChangeEvent(((lotRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before a change is committed; an exception thrown by a handler of either the
            /// base or typed event reaches the caller before the change is applied.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.lotRowChanging != null)) {
                    this.lotRowChanging(this, new lotRowChangeEvent(((lotRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised after a row has been deleted; the row is passed in its deleted state, so
            /// reading its current values from a handler throws a DeletedRowInaccessibleException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.lotRowDeleted != null)) {
                    this.lotRowDeleted(this, new lotRowChangeEvent(((lotRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Raised before a row is deleted, while its values can still be read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.lotRowDeleting != null)) {
                    this.lotRowDeleting(this, new lotRowChangeEvent(((lotRow)(e.Row)), e.Action));
                }
            }

            /// <summary>
            /// Rows.Remove is equivalent to Delete followed by AcceptChanges, so the row leaves the
            /// table at once and no pending deletion remains for a later database update.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemovelotRow(lotRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// Supplies the XML schema type for this table during XML serialization: a sequence
            /// allowing any XML Schema content and then diffgram content, plus fixed attributes
            /// naming the DataSet namespace and the table type; as a side effect it adds the
            /// DataSet schema to xs unless an identical one is already there.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                // A throwaway db instance is built only to read its Namespace and its serializable
                // schema.
                db ds = new db();
                // The first wildcard admits zero to unbounded elements from the XML Schema
                // namespace, with lax validation so unknown content is not rejected.
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                // The second wildcard requires at least one element from the DataSet diffgram
                // namespace, which is where the row data itself travels.
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                // The fixed namespace attribute ties the emitted type to the db DataSet's own
                // namespace, so readers can match it to the right DataSet schema.
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                // The fixed tableTypeName attribute carries the literal name lotDataTable into the
                // schema.
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "lotDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                // This is the full DataSet schema whose target namespace is checked against the
                // caller's schema set below.
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // Only when xs already holds schemas for this target namespace is a byte
                // comparison needed; otherwise the schema is added directly.
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    // s1 holds this DataSet's serialized schema and s2 is reused for each existing
                    // schema, so both streams are released in the finally block.
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        dsSchema.Write(s1);
                        // Each schema already registered under the same target namespace is
                        // serialized and compared with s1 in turn.
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            global::System.Xml.Schema.XmlSchema current = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            // Truncating s2 before each write keeps leftover bytes of a longer
                            // earlier schema from affecting the comparison.
                            s2.SetLength(0);
                            current.Write(s2);
                            // Streams of different lengths cannot be identical, so the byte loop
                            // runs only when the lengths match.
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                // The loop stops at the end of s1 or at the first unequal pair of
                                // bytes; each ReadByte call moves the stream position forward by
                                // one.
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                // When s1's position has reached its length the schema is treated
                                // as already registered, and the type returns without adding a
                                // duplicate.
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        // Closing in finally releases both streams whether the method returns
                        // early from the match check or falls through to the add.
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                // Reached when no matching schema was found, so the DataSet schema is registered
                // in xs before the type is returned.
                xs.Add(dsSchema);
                return type;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class assay_run_resultDataTable : global::System.Data.TypedTableBase<assay_run_resultRow> {
            
            /// <summary>
            /// result_id is a Guid, may never be DBNull, and is the first half of the composite
            /// primary key; it is also column 0, the slot filled from a parent chip_data row in
            /// Addassay_run_resultRow.
            /// </summary>
            private global::System.Data.DataColumn columnresult_id;
            
            /// <summary>
            /// assay_run_id is a Guid, may never be DBNull, and is the second half of the primary
            /// key, so one result_id can appear with several assay_run_id values.
            /// </summary>
            private global::System.Data.DataColumn columnassay_run_id;
            
            /// <summary>
            /// chip_number is an int column with no null rule.
            /// </summary>
            private global::System.Data.DataColumn columnchip_number;
            
            /// <summary>
            /// The labelN_value columns hold doubles, one per label, with no null rule.
            /// </summary>
            private global::System.Data.DataColumn columnlabel1_value;
            
            private global::System.Data.DataColumn columnlabel2_value;
            
            /// <summary>
            /// The labelN_expression columns are strings with a very large MaxLength, so in
            /// practice their length is not the limiting rule.
            /// </summary>
            private global::System.Data.DataColumn columnlabel1_expression;
            
            private global::System.Data.DataColumn columnlabel2_expression;
            
            /// <summary>
            /// The conclusion columns for each label and the final conclusion are stored as ints.
            /// </summary>
            private global::System.Data.DataColumn columnlabel1_conclusion;
            
            private global::System.Data.DataColumn columnlabel2_conclusion;
            
            private global::System.Data.DataColumn columnfinal_conclusion;
            
            /// <summary>
            /// created_date, updated_date and updated_by must all be set before a row can be added.
            /// </summary>
            private global::System.Data.DataColumn columncreated_date;
            
            private global::System.Data.DataColumn columnupdated_date;
            
            private global::System.Data.DataColumn columnupdated_by;
            
            private global::System.Data.DataColumn columnlabel3_value;
            
            private global::System.Data.DataColumn columnlabel3_conclusion;
            
            /// <summary>
            /// The analyte name columns are strings limited to 40 characters each and may be left
            /// DBNull.
            /// </summary>
            private global::System.Data.DataColumn columnanalyte1_name;
            
            private global::System.Data.DataColumn columnanalyte2_name;
            
            private global::System.Data.DataColumn columnanalyte3_name;
            
            /// <summary>
            /// Builds an empty, detached table named assay_run_result and creates its schema
            /// through InitClass.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_resultDataTable() {
                this.TableName = "assay_run_result";
                // BeginInit and EndInit bracket the column and constraint setup so the table
                // treats it as one initialization step rather than a series of separate schema
                // edits.
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Copies table-level settings from an existing table without creating any columns,
            /// leaving InitClass or InitVars to the caller.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal assay_run_resultDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // table.DataSet is read here, so the source table must belong to a DataSet; a
                // setting is copied only when the source overrides its DataSet's value, otherwise
                // this table keeps following its own DataSet.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their ToString form, so two culture objects with the
                // same name count as equal and nothing is copied.
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                // The namespace is copied only when the source table differs from its DataSet, the
                // same rule as for case sensitivity and locale.
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied unconditionally.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            /// <summary>
            /// Used when a serialized table is read back; the base constructor restores columns and
            /// data, after which InitVars must bind the cached column fields by name.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected assay_run_resultDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                // Without this call every typed column accessor on a deserialized table would
                // return null.
                this.InitVars();
            }
            
            /// <summary>
            /// Each column accessor returns the field set by InitClass or InitVars, so it is null
            /// until one of them has run for this instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn result_idColumn {
                get {
                    return this.columnresult_id;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn assay_run_idColumn {
                get {
                    return this.columnassay_run_id;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn chip_numberColumn {
                get {
                    return this.columnchip_number;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label1_valueColumn {
                get {
                    return this.columnlabel1_value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label2_valueColumn {
                get {
                    return this.columnlabel2_value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label1_expressionColumn {
                get {
                    return this.columnlabel1_expression;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label2_expressionColumn {
                get {
                    return this.columnlabel2_expression;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label1_conclusionColumn {
                get {
                    return this.columnlabel1_conclusion;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label2_conclusionColumn {
                get {
                    return this.columnlabel2_conclusion;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn final_conclusionColumn {
                get {
                    return this.columnfinal_conclusion;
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
            public global::System.Data.DataColumn label3_valueColumn {
                get {
                    return this.columnlabel3_value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label3_conclusionColumn {
                get {
                    return this.columnlabel3_conclusion;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn analyte1_nameColumn {
                get {
                    return this.columnanalyte1_name;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn analyte2_nameColumn {
                get {
                    return this.columnanalyte2_name;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn analyte3_nameColumn {
                get {
                    return this.columnanalyte3_name;
                }
            }
            
            /// <summary>
            /// Count is just the number of entries in Rows, and Browsable(false) keeps it out of
            /// designer property lists.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// The indexer casts the underlying row to assay_run_resultRow; an index outside 0 to
            /// Count - 1 throws from the Rows collection.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_resultRow this[int index] {
                get {
                    return ((assay_run_resultRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// The four typed events mirror the base row events and receive the row already cast to
            /// assay_run_resultRow, raised from the OnRow overrides below.
            /// </summary>
            public event assay_run_resultRowChangeEventHandler assay_run_resultRowChanging;
            
            public event assay_run_resultRowChangeEventHandler assay_run_resultRowChanged;
            
            public event assay_run_resultRowChangeEventHandler assay_run_resultRowDeleting;
            
            public event assay_run_resultRowChangeEventHandler assay_run_resultRowDeleted;
            
            /// <summary>
            /// Rows.Add attaches a row built with Newassay_run_resultRow and enforces the primary
            /// key and not-null rules at that moment, throwing if either is violated.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Addassay_run_resultRow(assay_run_resultRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Builds, fills and adds a row in one call; result_id is not a parameter and is taken
            /// from the first column of the given parent chip_data row when one is supplied.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_resultRow Addassay_run_resultRow(chip_dataRow parentchip_dataRowBychip_data_result, System.Guid assay_run_id, int chip_number, double label1_value, double label2_value, string label1_expression, string label2_expression, int label1_conclusion, int label2_conclusion, int final_conclusion, System.DateTime created_date, System.DateTime updated_date, string updated_by, double label3_value, int label3_conclusion, string analyte1_name, string analyte2_name, string analyte3_name) {
                assay_run_resultRow rowassay_run_resultRow = ((assay_run_resultRow)(this.NewRow()));
                // The array order must match the column order created in InitClass, because
                // ItemArray assigns values by position; a null entry means no value is supplied
                // for that column.
                object[] columnValuesArray = new object[] {
                        null,
                        assay_run_id,
                        chip_number,
                        label1_value,
                        label2_value,
                        label1_expression,
                        label2_expression,
                        label1_conclusion,
                        label2_conclusion,
                        final_conclusion,
                        created_date,
                        updated_date,
                        updated_by,
                        label3_value,
                        label3_conclusion,
                        analyte1_name,
                        analyte2_name,
                        analyte3_name};
                // With a parent row, element 0 of the parent's values becomes result_id; for
                // example a parent whose first column holds some Guid g gives the new row
                // result_id g alongside the passed assay_run_id.
                if ((parentchip_dataRowBychip_data_result != null)) {
                    columnValuesArray[0] = parentchip_dataRowBychip_data_result[0];
                }
                // Assigning ItemArray sets every column at once, with type conversion and length
                // checks applied per column.
                rowassay_run_resultRow.ItemArray = columnValuesArray;
                // Adding the row is where the composite primary key is checked, so a row repeating
                // an existing result_id and assay_run_id pair throws here and is not added.
                this.Rows.Add(rowassay_run_resultRow);
                return rowassay_run_resultRow;
            }
            
            /// <summary>
            /// Looks up a row through the primary key; the values must be in the key's column
            /// order, result_id then assay_run_id, and null is returned when no row matches.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_resultRow FindByresult_idassay_run_id(System.Guid result_id, System.Guid assay_run_id) {
                return ((assay_run_resultRow)(this.Rows.Find(new object[] {
                            result_id,
                            assay_run_id})));
            }
            
            /// <summary>
            /// As with the lot table, the base Clone builds the copy via CreateInstance, and
            /// InitVars must rebind the column fields on that copy before it is used.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                assay_run_resultDataTable cln = ((assay_run_resultDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Returning the typed table here is what makes the cast in Clone valid.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new assay_run_resultDataTable();
            }
            
            /// <summary>
            /// Rebinds each cached field by column name after columns were built outside InitClass;
            /// a missing name leaves that field null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnresult_id = base.Columns["result_id"];
                this.columnassay_run_id = base.Columns["assay_run_id"];
                this.columnchip_number = base.Columns["chip_number"];
                this.columnlabel1_value = base.Columns["label1_value"];
                this.columnlabel2_value = base.Columns["label2_value"];
                this.columnlabel1_expression = base.Columns["label1_expression"];
                this.columnlabel2_expression = base.Columns["label2_expression"];
                this.columnlabel1_conclusion = base.Columns["label1_conclusion"];
                this.columnlabel2_conclusion = base.Columns["label2_conclusion"];
                this.columnfinal_conclusion = base.Columns["final_conclusion"];
                this.columncreated_date = base.Columns["created_date"];
                this.columnupdated_date = base.Columns["updated_date"];
                this.columnupdated_by = base.Columns["updated_by"];
                this.columnlabel3_value = base.Columns["label3_value"];
                this.columnlabel3_conclusion = base.Columns["label3_conclusion"];
                this.columnanalyte1_name = base.Columns["analyte1_name"];
                this.columnanalyte2_name = base.Columns["analyte2_name"];
                this.columnanalyte3_name = base.Columns["analyte3_name"];
            }
            
            /// <summary>
            /// Creates the columns in ItemArray order, registers them, then sets the composite key,
            /// null rules and length limits that Rows.Add and value assignment later enforce.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnresult_id = new global::System.Data.DataColumn("result_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnresult_id);
                this.columnassay_run_id = new global::System.Data.DataColumn("assay_run_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_run_id);
                this.columnchip_number = new global::System.Data.DataColumn("chip_number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnchip_number);
                this.columnlabel1_value = new global::System.Data.DataColumn("label1_value", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel1_value);
                this.columnlabel2_value = new global::System.Data.DataColumn("label2_value", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel2_value);
                this.columnlabel1_expression = new global::System.Data.DataColumn("label1_expression", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel1_expression);
                this.columnlabel2_expression = new global::System.Data.DataColumn("label2_expression", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel2_expression);
                this.columnlabel1_conclusion = new global::System.Data.DataColumn("label1_conclusion", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel1_conclusion);
                this.columnlabel2_conclusion = new global::System.Data.DataColumn("label2_conclusion", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel2_conclusion);
                this.columnfinal_conclusion = new global::System.Data.DataColumn("final_conclusion", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnfinal_conclusion);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.columnlabel3_value = new global::System.Data.DataColumn("label3_value", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel3_value);
                this.columnlabel3_conclusion = new global::System.Data.DataColumn("label3_conclusion", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel3_conclusion);
                this.columnanalyte1_name = new global::System.Data.DataColumn("analyte1_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnanalyte1_name);
                this.columnanalyte2_name = new global::System.Data.DataColumn("analyte2_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnanalyte2_name);
                this.columnanalyte3_name = new global::System.Data.DataColumn("analyte3_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnanalyte3_name);
                // The unique constraint over result_id and assay_run_id is marked as the primary
                // key, so uniqueness applies to the pair rather than to either column alone and
                // Rows.Find takes both values.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnresult_id,
                                this.columnassay_run_id}, true));
                // Both key columns must be non-null, since a primary key cannot contain DBNull.
                this.columnresult_id.AllowDBNull = false;
                this.columnassay_run_id.AllowDBNull = false;
                // The expression columns have a MaxLength so large that it does not restrict
                // ordinary strings.
                this.columnlabel1_expression.MaxLength = 536870911;
                this.columnlabel2_expression.MaxLength = 536870911;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
                // Analyte names longer than 40 characters are rejected on assignment with an
                // ArgumentException.
                this.columnanalyte1_name.MaxLength = 40;
                this.columnanalyte2_name.MaxLength = 40;
                this.columnanalyte3_name.MaxLength = 40;
            }

            /// <summary>
            /// Returns a detached assay_run_resultRow; it joins the table only through
            /// Addassay_run_resultRow or Rows.Add.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_resultRow Newassay_run_resultRow() {
                return ((assay_run_resultRow)(this.NewRow()));
            }
            
            /// <summary>
            /// NewRow calls this for every new row, so all rows in this table are
            /// assay_run_resultRow instances.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new assay_run_resultRow(builder);
            }
            
            /// <summary>
            /// Reports the concrete row type to the base class.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(assay_run_resultRow);
            }
            
            /// <summary>
            /// Base handlers run first, then the typed Changed event is raised with the cast row
            /// and the same action, after the change is in place.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.assay_run_resultRowChanged != null)) {
                    this.assay_run_resultRowChanged(this, new assay_run_resultRowChangeEvent(((assay_run_resultRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before a change is committed; an exception from a handler reaches the caller
            /// before the change is applied.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.assay_run_resultRowChanging != null)) {
                    this.assay_run_resultRowChanging(this, new assay_run_resultRowChangeEvent(((assay_run_resultRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised once a row is deleted; the row's current values can no longer be read at this
            /// point.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.assay_run_resultRowDeleted != null)) {
                    this.assay_run_resultRowDeleted(this, new assay_run_resultRowChangeEvent(((assay_run_resultRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before deletion, while the row's values are still readable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.assay_run_resultRowDeleting != null)) {
                    this.assay_run_resultRowDeleting(this, new assay_run_resultRowChangeEvent(((assay_run_resultRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Removes the row outright, the same as Delete followed by AcceptChanges, so no
            /// deleted row remains in the table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Removeassay_run_resultRow(assay_run_resultRow row) {
                this.Rows.Remove(row);
            }
        }
    }
}
#pragma warning restore 1591
