#pragma warning disable 1591

namespace measure {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class db : global::System.Data.DataSet {

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class assay_run_dataDataTable : global::System.Data.TypedTableBase<assay_run_dataRow> {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LightColumn {
                get {
                    return this.columnLight;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FlashColumn {
                get {
                    return this.columnFlash;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EffiColumn {
                get {
                    return this.columnEffi;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EtimeColumn {
                get {
                    return this.columnEtime;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Block1Column {
                get {
                    return this.columnBlock1;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Block2Column {
                get {
                    return this.columnBlock2;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Block3Column {
                get {
                    return this.columnBlock3;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PeltierColumn {
                get {
                    return this.columnPeltier;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ConveyorColumn {
                get {
                    return this.columnConveyor;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SealerColumn {
                get {
                    return this.columnSealer;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MeasureColumn {
                get {
                    return this.columnMeasure;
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
            public global::System.Data.DataColumn data_idColumn {
                get {
                    return this.columndata_id;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn label_nameColumn {
                get {
                    return this.columnlabel_name;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn valid_resultColumn {
                get {
                    return this.columnvalid_result;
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
            public assay_run_dataRow this[int index] {
                get {
                    return ((assay_run_dataRow)(this.Rows[index]));
                }
            }

            public event assay_run_dataRowChangeEventHandler assay_run_dataRowChanging;

            public event assay_run_dataRowChangeEventHandler assay_run_dataRowChanged;

            public event assay_run_dataRowChangeEventHandler assay_run_dataRowDeleting;

            public event assay_run_dataRowChangeEventHandler assay_run_dataRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Addassay_run_dataRow(assay_run_dataRow row) {
                this.Rows.Add(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_dataRow Addassay_run_dataRow(System.Guid assay_run_id, int ExF, int EmF, int Cycle, int Cic, int Lab, int Chi, double Signal, double Light, int Flash, double Effi, double Etime, double Block1, double Block2, double Block3, double Peltier, double Conveyor, double Sealer, double Measure, System.DateTime created_date, System.DateTime updated_date, string updated_by, System.Guid data_id, string label_name, int valid_result) {
                assay_run_dataRow rowassay_run_dataRow = ((assay_run_dataRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        assay_run_id,
                        ExF,
                        EmF,
                        Cycle,
                        Cic,
                        Lab,
                        Chi,
                        Signal,
                        Light,
                        Flash,
                        Effi,
                        Etime,
                        Block1,
                        Block2,
                        Block3,
                        Peltier,
                        Conveyor,
                        Sealer,
                        Measure,
                        created_date,
                        updated_date,
                        updated_by,
                        data_id,
                        label_name,
                        valid_result};
                rowassay_run_dataRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowassay_run_dataRow);
                return rowassay_run_dataRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                assay_run_dataDataTable cln = ((assay_run_dataDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new assay_run_dataDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnassay_run_id = base.Columns["assay_run_id"];
                this.columnExF = base.Columns["ExF"];
                this.columnEmF = base.Columns["EmF"];
                this.columnCycle = base.Columns["Cycle"];
                this.columnCic = base.Columns["Cic"];
                this.columnLab = base.Columns["Lab"];
                this.columnChi = base.Columns["Chi"];
                this.columnSignal = base.Columns["Signal"];
                this.columnLight = base.Columns["Light"];
                this.columnFlash = base.Columns["Flash"];
                this.columnEffi = base.Columns["Effi"];
                this.columnEtime = base.Columns["Etime"];
                this.columnBlock1 = base.Columns["Block1"];
                this.columnBlock2 = base.Columns["Block2"];
                this.columnBlock3 = base.Columns["Block3"];
                this.columnPeltier = base.Columns["Peltier"];
                this.columnConveyor = base.Columns["Conveyor"];
                this.columnSealer = base.Columns["Sealer"];
                this.columnMeasure = base.Columns["Measure"];
                this.columncreated_date = base.Columns["created_date"];
                this.columnupdated_date = base.Columns["updated_date"];
                this.columnupdated_by = base.Columns["updated_by"];
                this.columndata_id = base.Columns["data_id"];
                this.columnlabel_name = base.Columns["label_name"];
                this.columnvalid_result = base.Columns["valid_result"];
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnassay_run_id = new global::System.Data.DataColumn("assay_run_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnassay_run_id);
                this.columnExF = new global::System.Data.DataColumn("ExF", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExF);
                this.columnEmF = new global::System.Data.DataColumn("EmF", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmF);
                this.columnCycle = new global::System.Data.DataColumn("Cycle", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCycle);
                this.columnCic = new global::System.Data.DataColumn("Cic", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCic);
                this.columnLab = new global::System.Data.DataColumn("Lab", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLab);
                this.columnChi = new global::System.Data.DataColumn("Chi", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnChi);
                this.columnSignal = new global::System.Data.DataColumn("Signal", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSignal);
                this.columnLight = new global::System.Data.DataColumn("Light", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLight);
                this.columnFlash = new global::System.Data.DataColumn("Flash", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFlash);
                this.columnEffi = new global::System.Data.DataColumn("Effi", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEffi);
                this.columnEtime = new global::System.Data.DataColumn("Etime", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEtime);
                this.columnBlock1 = new global::System.Data.DataColumn("Block1", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBlock1);
                this.columnBlock2 = new global::System.Data.DataColumn("Block2", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBlock2);
                this.columnBlock3 = new global::System.Data.DataColumn("Block3", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBlock3);
                this.columnPeltier = new global::System.Data.DataColumn("Peltier", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPeltier);
                this.columnConveyor = new global::System.Data.DataColumn("Conveyor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnConveyor);
                this.columnSealer = new global::System.Data.DataColumn("Sealer", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSealer);
                this.columnMeasure = new global::System.Data.DataColumn("Measure", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMeasure);
                this.columncreated_date = new global::System.Data.DataColumn("created_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncreated_date);
                this.columnupdated_date = new global::System.Data.DataColumn("updated_date", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_date);
                this.columnupdated_by = new global::System.Data.DataColumn("updated_by", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnupdated_by);
                this.columndata_id = new global::System.Data.DataColumn("data_id", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndata_id);
                this.columnlabel_name = new global::System.Data.DataColumn("label_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlabel_name);
                this.columnvalid_result = new global::System.Data.DataColumn("valid_result", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnvalid_result);
                this.columnassay_run_id.AllowDBNull = false;
                this.columncreated_date.AllowDBNull = false;
                this.columnupdated_date.AllowDBNull = false;
                this.columnupdated_by.AllowDBNull = false;
                this.columnupdated_by.MaxLength = 255;
                this.columnlabel_name.MaxLength = 10;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public assay_run_dataRow Newassay_run_dataRow() {
                return ((assay_run_dataRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new assay_run_dataRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(assay_run_dataRow);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.assay_run_dataRowChanged != null)) {
                    this.assay_run_dataRowChanged(this, new assay_run_dataRowChangeEvent(((assay_run_dataRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.assay_run_dataRowChanging != null)) {
                    this.assay_run_dataRowChanging(this, new assay_run_dataRowChangeEvent(((assay_run_dataRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.assay_run_dataRowDeleted != null)) {
                    this.assay_run_dataRowDeleted(this, new assay_run_dataRowChangeEvent(((assay_run_dataRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.assay_run_dataRowDeleting != null)) {
                    this.assay_run_dataRowDeleting(this, new assay_run_dataRowChangeEvent(((assay_run_dataRow)(e.Row)), e.Action));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Removeassay_run_dataRow(assay_run_dataRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                db ds = new db();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "assay_run_dataDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
    }
}

#pragma warning restore 1591
