/*
 * Maps rows of the counter table to Counter objects through LINQ to SQL attributes, with each
 * column backed by a private field named in its Storage setting. Every property setter follows the
 * same order: it returns early if the value is unchanged, raises PropertyChanging, assigns the
 * field, then raises PropertyChanged with the property's name.
 */
namespace measure.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// LINQ to SQL builds its SQL from the table and column names in these attributes, not from the
	/// class and property names, so they must match the database.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="counter")]
	public class Counter : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// LINQ to SQL reads and writes the Storage fields directly when it loads rows, so filling
		/// an object from a query raises no change events.
		/// </summary>
		private System.Guid _Counter_id;
		
		private string _Counter_type;
		
		private System.DateTime _Counter_date;
		
		private System.Nullable<int> _Counter_number;
		
		public Counter()
		{
		}
		
		/// <summary>
		/// Counter_id is the primary key, so two Counter objects holding the same Guid stand for
		/// one row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="counter_id", Storage="_Counter_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Counter_id
		{
			get
			{
				return this._Counter_id;
			}
			set
			{
				// Because of this equality check, assigning the value already held raises neither
				// event and is not reported as a change.
				if ((this._Counter_id != value))
				{
					this.SendPropertyChanging();
					this._Counter_id = value;
					this.SendPropertyChanged("Counter_id");
				}
			}
		}
		
		/// <summary>
		/// The setter accepts null and does not check the 10-character limit, even though the
		/// column is mapped as NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="counter_type", Storage="_Counter_type", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		public string Counter_type
		{
			get
			{
				return this._Counter_type;
			}
			set
			{
				if ((this._Counter_type != value))
				{
					this.SendPropertyChanging();
					this._Counter_type = value;
					this.SendPropertyChanged("Counter_type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="counter_date", Storage="_Counter_date", DbType="DateTime NOT NULL")]
		public System.DateTime Counter_date
		{
			get
			{
				return this._Counter_date;
			}
			set
			{
				if ((this._Counter_date != value))
				{
					this.SendPropertyChanging();
					this._Counter_date = value;
					this.SendPropertyChanged("Counter_date");
				}
			}
		}
		
		/// <summary>
		/// This is the only nullable column here. Two nulls compare as equal, so setting null on a
		/// null field raises nothing, while going from null to 5 raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="counter_number", Storage="_Counter_number", DbType="Int")]
		public System.Nullable<int> Counter_number
		{
			get
			{
				return this._Counter_number;
			}
			set
			{
				if ((this._Counter_number != value))
				{
					this.SendPropertyChanging();
					this._Counter_number = value;
					this.SendPropertyChanged("Counter_number");
				}
			}
		}

		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// This runs before the field is assigned, so listeners see the old value still in place.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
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

        /// <summary>
        /// A single shared instance with an empty property name is passed on every changing event,
        /// so handlers cannot tell which property is about to change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
	}
}
#pragma warning restore 1591
