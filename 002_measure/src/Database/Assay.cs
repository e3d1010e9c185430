/*
 * Holds one row of the assay table as a LINQ to SQL entity: the Assay_id key and the Xml_data
 * text. As with the other mapped entities, each setter raises PropertyChanging before it writes
 * its Storage field and PropertyChanged afterwards. An unchanged value raises neither event.
 */
namespace measure.Database
{
	using System.ComponentModel;
	using System;

    /// <summary>
    /// Maps the assay table (the columns the program reads through LINQ to SQL).
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="assay")]
    public class Assay : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// Primary key field, written directly by LINQ to SQL when it loads a row.
        /// </summary>
        private string _assay_id;

        private string _xml_data;

        public Assay()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="assay_id", Storage="_assay_id", DbType="NVarChar(10) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
        public string Assay_id
        {
            get
            {
                return this._assay_id;
            }
            set
            {
                if ((this._assay_id != value))
                {
                    this.SendPropertyChanging();
                    this._assay_id = value;
                    this.SendPropertyChanged("Assay_id");
                }
            }
        }

        /// <summary>
        /// NText cannot be compared in SQL, so UpdateCheck.Never leaves this column out of the
        /// concurrency check on update; only the key identifies the row.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="xml_data", Storage="_xml_data", DbType="NText", UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never)]
        public string Xml_data
        {
            get
            {
                return this._xml_data;
            }
            set
            {
                // Reference or content equality skips the events, so reassigning the same XML does
                // not mark the entity as changed.
                if ((this._xml_data != value))
                {
                    this.SendPropertyChanging();
                    this._xml_data = value;
                    this.SendPropertyChanged("Xml_data");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                // All changes share one empty-named args instance, so listeners cannot tell which
                // property changed from this event.
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
    }
}
