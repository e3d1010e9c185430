/*
 * Maps rows of the device table to Device objects for LINQ to SQL, keyed by the serial number
 * string. Name and Params are optional text columns. Each setter compares the new value with the
 * stored one and, only when they differ, raises PropertyChanging, writes the private field, then
 * raises PropertyChanged naming the property.
 */
namespace measure.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

    [global::System.Data.Linq.Mapping.TableAttribute(Name="device")]
    public class Device : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// These fields are the Storage targets named in the column attributes below, so loading
        /// from a query writes them directly and bypasses the setters and their events.
        /// </summary>
        private string _serial_number;

        private string _name;

        private string _params;

        public Device()
        {
        }

        /// <summary>
        /// The string primary key cannot be null and holds at most 100 characters in the database.
        /// The setter enforces neither limit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="serial_number", Storage="_serial_number", DbType="NVarChar(100) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
        public string Serial_number
        {
            get
            {
                return this._serial_number;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string held in a
                // different instance leaves the value alone and raises no events.
                if ((this._serial_number != value))
                {
                    this.SendPropertyChanging();
                    this._serial_number = value;
                    this.SendPropertyChanged("Serial_number");
                }
            }
        }

        /// <summary>
        /// This column has no NOT NULL, so null is a valid value for Name.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="name", Storage="_name", DbType="NVarChar(100)")]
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
        /// Params is plain text of up to 4000 characters. Nothing in this class parses or checks
        /// its contents.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name="params", Storage="_params", DbType="NVarChar(4000)")]
        public string Params
        {
            get
            {
                return this._params;
            }
            set
            {
                if ((this._params != value))
                {
                    this.SendPropertyChanging();
                    this._params = value;
                    this.SendPropertyChanged("Params");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is called before each field change with the shared empty-named argument, so a
        /// handler cannot tell which property is changing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// A new argument object is created for each call, carrying the name of the property that
        /// changed.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This static argument is created once and reused for every PropertyChanging event raised
        /// by any Device.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
    }
}
#pragma warning restore 1591
