/*
 * Holds one row of the analyte table as a LINQ to SQL entity. Each mapped property keeps its value
 * in the private field named by Storage in its Column attribute. Each setter raises
 * PropertyChanging before it writes the field and PropertyChanged with the property's name
 * afterwards, so a DataContext tracking the object sees every real change. Setting a property to
 * the value it already holds raises neither event. Analyte_id is the primary key that identifies
 * the row; every other column may hold null.
 */
namespace measure.Database
{
	using System.ComponentModel;
	using System;

    /// <summary>
    /// Maps the analyte table (the columns the program reads through LINQ to SQL).
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="analyte")]
    public class Analyte : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// Key field. Because the Column attribute names it as Storage, LINQ to SQL writes it
        /// directly when it loads a row, without going through the setter and without raising
        /// events.
        /// </summary>
        private string _analyte_id;

        private string _name;

        private string _calculation_equation;

        private string _param1;

        private string _param2;

        /// <summary>
        /// Nullable because the SmallInt column allows null.
        /// </summary>
        private System.Nullable<short> _assay_type;

        private System.Nullable<short> _interpretation;

        private string _label1_long_name;

        private string _label2_long_name;

        private string _label3_long_name;

        /// <summary>
        /// LINQ to SQL creates the entity through this parameterless constructor and then fills its
        /// fields from the row.
        /// </summary>
        public Analyte()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte_id", Storage="_analyte_id", DbType="NVarChar(10) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
        public string Analyte_id
        {
            get
            {
                return this._analyte_id;
            }
            set
            {
                // String != compares contents, so assigning an equal but distinct string object
                // raises no events, and the context sees nothing to update.
                if ((this._analyte_id != value))
                {
                    // Sent before the field changes so that a tracking DataContext can keep the
                    // original values it needs when it builds the UPDATE statement.
                    this.SendPropertyChanging();
                    this._analyte_id = value;
                    this.SendPropertyChanged("Analyte_id");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="name", Storage="_name", DbType="NVarChar(40)")]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if ((this._name != value))
                {
                    this.SendPropertyChanging();
                    this._name = value;
                    this.SendPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// SQL cannot compare NText values for equality, so UpdateCheck.Never keeps this column out
        /// of the WHERE clause that LINQ to SQL adds to detect concurrent changes on update.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="calculation_equation", Storage="_calculation_equation", DbType="NText", UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Calculation_equation
        {
            get
            {
                return this._calculation_equation;
            }
            set
            {
                if ((this._calculation_equation != value))
                {
                    this.SendPropertyChanging();
                    this._calculation_equation = value;
                    this.SendPropertyChanged("Calculation_equation");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="param1", Storage="_param1", DbType="NVarChar(80)")]
        public string Param1
        {
            get
            {
                return this._param1;
            }
            set
            {
                if ((this._param1 != value))
                {
                    this.SendPropertyChanging();
                    this._param1 = value;
                    this.SendPropertyChanged("Param1");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="param2", Storage="_param2", DbType="NVarChar(80)")]
        public string Param2
        {
            get
            {
                return this._param2;
            }
            set
            {
                if ((this._param2 != value))
                {
                    this.SendPropertyChanging();
                    this._param2 = value;
                    this.SendPropertyChanged("Param2");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="assay_type", Storage="_assay_type", DbType="SmallInt")]
        public System.Nullable<short> Assay_type
        {
            get
            {
                return this._assay_type;
            }
            set
            {
                // The lifted != treats two nulls as equal and null against any number as
                // different. For example, null to 3 raises both events, while 3 to 3 raises none.
                if ((this._assay_type != value))
                {
                    this.SendPropertyChanging();
                    this._assay_type = value;
                    this.SendPropertyChanged("Assay_type");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="interpretation", Storage="_interpretation", DbType="SmallInt")]
        public System.Nullable<short> Interpretation
        {
            get
            {
                return this._interpretation;
            }
            set
            {
                if ((this._interpretation != value))
                {
                    this.SendPropertyChanging();
                    this._interpretation = value;
                    this.SendPropertyChanged("Interpretation");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="label1_long_name", Storage="_label1_long_name", DbType="NVarChar(100)")]
        public string Label1_long_name
        {
            get
            {
                return this._label1_long_name;
            }
            set
            {
                if ((this._label1_long_name != value))
                {
                    this.SendPropertyChanging();
                    this._label1_long_name = value;
                    this.SendPropertyChanged("Label1_long_name");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="label2_long_name", Storage="_label2_long_name", DbType="NVarChar(100)")]
        public string Label2_long_name
        {
            get
            {
                return this._label2_long_name;
            }
            set
            {
                if ((this._label2_long_name != value))
                {
                    this.SendPropertyChanging();
                    this._label2_long_name = value;
                    this.SendPropertyChanged("Label2_long_name");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="label3_long_name", Storage="_label3_long_name", DbType="NVarChar(100)")]
        public string Label3_long_name
        {
            get
            {
                return this._label3_long_name;
            }
            set
            {
                if ((this._label3_long_name != value))
                {
                    this.SendPropertyChanging();
                    this._label3_long_name = value;
                    this.SendPropertyChanged("Label3_long_name");
                }
            }
        }

        /// <summary>
        /// A DataContext subscribes here to learn that an entity is about to be modified.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes the shared empty-named args, so handlers learn that some property is about to
        /// change but not which one.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Unlike the changing event, this creates new args carrying the property name on each
        /// change.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A single static instance serves every Analyte, because its only content is an empty name
        /// that never varies.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
    }
}
