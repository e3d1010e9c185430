/*
 * Maps one row of the "configuration" table to an object through LINQ to SQL attributes, so a
 * DataContext can read and write it as an entity. Each column has a private backing field, named
 * by the Storage attribute, and a public property whose setter acts only when the value really
 * differs. In that case it runs, in this order, a partial Changing hook, SendPropertyChanging, the
 * field write, SendPropertyChanged with the property's name and a partial Changed hook. The two
 * events let a change tracker or data binding see each edit before and after it lands.
 */
#pragma warning disable 1591

namespace measure.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="configuration")]
	public partial class Configuration : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One static args object with an empty property name is shared by every
		/// SendPropertyChanging call, so setting a property allocates nothing for the Changing
		/// event, but Changing handlers cannot tell from the args which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Backs the primary key; until it is assigned it stays Guid.Empty, because the constructor
		/// sets no field.
		/// </summary>
		private System.Guid _Configuration_id;

		private string _Language_code;

		private string _Email_server;

		private string _Email_port;

		private string _Email_username;

		/// <summary>
		/// Fields typed Nullable map to columns that allow NULL, where null stands for the database
		/// NULL; the plain bool, DateTime and short fields below map to NOT NULL columns and start
		/// at their type defaults.
		/// </summary>
		private string _Email_password;
		private global::System.Nullable<int> _Passed_qc_since;
		private bool _Enable_failed_qc_assays;
		private bool _Enable_expired_assays;
		private global::System.Nullable<int> _Timeout_EC;
		private global::System.Nullable<int> _Timeout_StandBy;
		private global::System.Nullable<int> _Timeout_Normal;

		private string _Excel_key;

		/// <summary>
		/// Starts at default(DateTime), year 1, which the SQL DateTime type cannot hold because it
		/// begins in 1753, so this and the updated date must be given real values before a new row
		/// is inserted.
		/// </summary>
		private System.DateTime _Created_date;

		private System.DateTime _Updated_date;

		/// <summary>
		/// Declared CanBeNull=false in its mapping, yet the field starts as null and the setter
		/// accepts null, so callers must supply a value before the row is saved.
		/// </summary>
		private string _Updated_by;

		private string _Email_tech_support;

		private string _Email_evtebex;

		private System.Nullable<System.DateTime> _Last_backup_date;
		private global::System.Nullable<int> _Qc_warn_days;
		private global::System.Nullable<bool> _Auto_print;
		/// <summary>
		/// SmallInt column held as a short, so values must lie between -32768 and 32767.
		/// </summary>
		private short _Db_version;

		/// <summary>
		/// Leaves every field at its default and only gives the OnCreated hook a chance to
		/// initialise the new instance.
		/// </summary>
		public Configuration()
		{
			OnCreated();
		}
		#region Extensibility Method Definitions
		/// <summary>
		/// Partial methods without an implementing declaration in another part of this class are
		/// dropped together with every call to them, so these hooks cost nothing unless defined
		/// elsewhere; each Changing hook gets the new value while the field still holds the old
		/// one.
		/// </summary>
		partial void OnCreated();
		partial void OnConfiguration_idChanging(System.Guid value);
		partial void OnConfiguration_idChanged();
		partial void OnLanguage_codeChanging(string value);
		partial void OnLanguage_codeChanged();
		partial void OnEmail_serverChanging(string value);
		partial void OnEmail_serverChanged();
		partial void OnEmail_portChanging(string value);
		partial void OnEmail_portChanged();
		partial void OnEmail_usernameChanging(string value);
		partial void OnEmail_usernameChanged();
		partial void OnEmail_passwordChanging(string value);
		partial void OnEmail_passwordChanged();
		partial void OnPassed_qc_sinceChanging(global::System.Nullable<int> value);
		partial void OnPassed_qc_sinceChanged();
		partial void OnEnable_failed_qc_assaysChanging(bool value);
		partial void OnEnable_failed_qc_assaysChanged();
		partial void OnEnable_expired_assaysChanging(bool value);
		partial void OnEnable_expired_assaysChanged();
		partial void OnTimeout_ECChanging(global::System.Nullable<int> value);
		partial void OnTimeout_ECChanged();
		partial void OnTimeout_StandByChanging(global::System.Nullable<int> value);
		partial void OnTimeout_StandByChanged();
		partial void OnTimeout_NormalChanging(global::System.Nullable<int> value);
		partial void OnTimeout_NormalChanged();
		partial void OnExcel_keyChanging(string value);
		partial void OnExcel_keyChanged();
		partial void OnCreated_dateChanging(System.DateTime value);
		partial void OnCreated_dateChanged();
		partial void OnUpdated_dateChanging(System.DateTime value);
		partial void OnUpdated_dateChanged();
		partial void OnUpdated_byChanging(string value);
		partial void OnUpdated_byChanged();
		partial void OnEmail_tech_supportChanging(string value);
		partial void OnEmail_tech_supportChanged();
		partial void OnEmail_evtebexChanging(string value);
		partial void OnEmail_evtebexChanged();
		partial void OnLast_backup_dateChanging(System.Nullable<System.DateTime> value);
		partial void OnLast_backup_dateChanged();
		partial void OnQc_warn_daysChanging(global::System.Nullable<int> value);
		partial void OnQc_warn_daysChanged();
		partial void OnAuto_printChanging(global::System.Nullable<bool> value);
		partial void OnAuto_printChanged();
		partial void OnDb_versionChanging(short value);
		partial void OnDb_versionChanged();
		#endregion
		/// <summary>
		/// Primary key column, NOT NULL, so a DataContext identifies this row by this Guid.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Configuration_id", Name="configuration_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Configuration_id
		{
			get
			{
				return this._Configuration_id;
			}
			set
			{
				// The guard skips hooks and events when the same value is assigned again, e.g.
				// setting an id equal to the current one changes nothing and notifies no one.
				if ((this._Configuration_id != value))
				{					
					// The hook runs first, so an exception thrown here stops the assignment before
					// any event fires or the field changes.
					this.OnConfiguration_idChanging(value);
					// Raised before the write so listeners still see the old value, e.g. a change
					// tracker can copy the original state.
					this.SendPropertyChanging();
					this._Configuration_id = value;
					// Raised after the write with the exact property name, so handlers that look
					// properties up by name read the new value.
					this.SendPropertyChanged("Configuration_id");
					this.OnConfiguration_idChanged();
				}
			}
		}
		
		/// <summary>
		/// The setter does not check length, so the 10-character limit is enforced only by the
		/// database when changes are saved.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Language_code", Name="language_code", DbType="NVarChar(10)")]
		public string Language_code
		{
			get
			{
				return this._Language_code;
			}
			set
			{
				// String inequality compares contents ordinally, so null and "" count as different
				// and switching between them raises both events.
				if ((this._Language_code != value))
				{
					this.OnLanguage_codeChanging(value);
					this.SendPropertyChanging();
					this._Language_code = value;
					this.SendPropertyChanged("Language_code");
					this.OnLanguage_codeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email_server", Name="email_server", DbType="NVarChar(80)")]
		public string Email_server
		{
			get
			{
				return this._Email_server;
			}
			set
			{
				if ((this._Email_server != value))
				{
					this.OnEmail_serverChanging(value);
					this.SendPropertyChanging();
					this._Email_server = value;
					this.SendPropertyChanged("Email_server");
					this.OnEmail_serverChanged();
				}
			}
		}
		
		/// <summary>
		/// The port is kept as text, so any string up to 10 characters is accepted here and turning
		/// it into a number is left to its reader.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email_port", Name="email_port", DbType="NVarChar(10)")]
		public string Email_port
		{
			get
			{
				return this._Email_port;
			}
			set
			{
				if ((this._Email_port != value))
				{
					this.OnEmail_portChanging(value);
					this.SendPropertyChanging();
					this._Email_port = value;
					this.SendPropertyChanged("Email_port");
					this.OnEmail_portChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email_username", Name="email_username", DbType="NVarChar(80)")]
		public string Email_username
		{
			get
			{
				return this._Email_username;
			}
			set
			{
				if ((this._Email_username != value))
				{
					this.OnEmail_usernameChanging(value);
					this.SendPropertyChanging();
					this._Email_username = value;
					this.SendPropertyChanged("Email_username");
					this.OnEmail_usernameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email_password", Name="email_password", DbType="NVarChar(80)")]
		public string Email_password
		{
			get
			{
				return this._Email_password;
			}
			set
			{
				if ((this._Email_password != value))
				{
					this.OnEmail_passwordChanging(value);
					this.SendPropertyChanging();
					this._Email_password = value;
					this.SendPropertyChanged("Email_password");
					this.OnEmail_passwordChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Passed_qc_since", Name="passed_qc_since", DbType="Int")]
		public global::System.Nullable<int> Passed_qc_since
		{
			get
			{
				return this._Passed_qc_since;
			}
			set
			{
				// Nullable comparison is lifted: null != 5 is true and null != null is false, so
				// only a real change between null and a number, or between two numbers, runs the
				// sequence.
				if ((this._Passed_qc_since != value))
				{
					this.OnPassed_qc_sinceChanging(value);
					this.SendPropertyChanging();
					this._Passed_qc_since = value;
					this.SendPropertyChanged("Passed_qc_since");
					this.OnPassed_qc_sinceChanged();
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL maps to a plain bool, so the value is never null and starts as false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enable_failed_qc_assays", Name="enable_failed_qc_assays", DbType="Bit NOT NULL")]
		public bool Enable_failed_qc_assays
		{
			get
			{
				return this._Enable_failed_qc_assays;
			}
			set
			{
				if ((this._Enable_failed_qc_assays != value))
				{
					this.OnEnable_failed_qc_assaysChanging(value);
					this.SendPropertyChanging();
					this._Enable_failed_qc_assays = value;
					this.SendPropertyChanged("Enable_failed_qc_assays");
					this.OnEnable_failed_qc_assaysChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enable_expired_assays", Name="enable_expired_assays", DbType="Bit NOT NULL")]
		public bool Enable_expired_assays
		{
			get
			{
				return this._Enable_expired_assays;
			}
			set
			{
				if ((this._Enable_expired_assays != value))
				{
					this.OnEnable_expired_assaysChanging(value);
					this.SendPropertyChanging();
					this._Enable_expired_assays = value;
					this.SendPropertyChanged("Enable_expired_assays");
					this.OnEnable_expired_assaysChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable Int column; null and 0 are distinct, so assigning 0 over null counts as a
		/// change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timeout_EC", Name="timeout_EC", DbType="Int")]
		public global::System.Nullable<int> Timeout_EC
		{
			get
			{
				return this._Timeout_EC;
			}
			set
			{
				if ((this._Timeout_EC != value))
				{
					this.OnTimeout_ECChanging(value);
					this.SendPropertyChanging();
					this._Timeout_EC = value;
					this.SendPropertyChanged("Timeout_EC");
					this.OnTimeout_ECChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timeout_StandBy", Name="timeout_StandBy", DbType="Int")]
		public global::System.Nullable<int> Timeout_StandBy
		{
			get
			{
				return this._Timeout_StandBy;
			}
			set
			{
				if ((this._Timeout_StandBy != value))
				{
					this.OnTimeout_StandByChanging(value);
					this.SendPropertyChanging();
					this._Timeout_StandBy = value;
					this.SendPropertyChanged("Timeout_StandBy");
					this.OnTimeout_StandByChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timeout_Normal", Name="timeout_Normal", DbType="Int")]
		public global::System.Nullable<int> Timeout_Normal
		{
			get
			{
				return this._Timeout_Normal;
			}
			set
			{
				if ((this._Timeout_Normal != value))
				{
					this.OnTimeout_NormalChanging(value);
					this.SendPropertyChanging();
					this._Timeout_Normal = value;
					this.SendPropertyChanged("Timeout_Normal");
					this.OnTimeout_NormalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Excel_key", Name="excel_key", DbType="NVarChar(50)")]
		public string Excel_key
		{
			get
			{
				return this._Excel_key;
			}
			set
			{
				if ((this._Excel_key != value))
				{
					this.OnExcel_keyChanging(value);
					this.SendPropertyChanging();
					this._Excel_key = value;
					this.SendPropertyChanged("Excel_key");
					this.OnExcel_keyChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL DateTime; comparison is on the full DateTime value, so two times that differ
		/// only in milliseconds still count as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Created_date", Name="created_date", DbType="DateTime NOT NULL")]
		public System.DateTime Created_date
		{
			get
			{
				return this._Created_date;
			}
			set
			{
				if ((this._Created_date != value))
				{
					this.OnCreated_dateChanging(value);
					this.SendPropertyChanging();
					this._Created_date = value;
					this.SendPropertyChanged("Created_date");
					this.OnCreated_dateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Updated_date", Name="updated_date", DbType="DateTime NOT NULL")]
		public System.DateTime Updated_date
		{
			get
			{
				return this._Updated_date;
			}
			set
			{
				if ((this._Updated_date != value))
				{
					this.OnUpdated_dateChanging(value);
					this.SendPropertyChanging();
					this._Updated_date = value;
					this.SendPropertyChanged("Updated_date");
					this.OnUpdated_dateChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL text of up to 255 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Updated_by", Name="updated_by", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Updated_by
		{
			get
			{
				return this._Updated_by;
			}
			set
			{
				if ((this._Updated_by != value))
				{
					this.OnUpdated_byChanging(value);
					this.SendPropertyChanging();
					this._Updated_by = value;
					this.SendPropertyChanged("Updated_by");
					this.OnUpdated_byChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email_tech_support", Name="email_tech_support", DbType="NVarChar(80)")]
		public string Email_tech_support
		{
			get
			{
				return this._Email_tech_support;
			}
			set
			{
				if ((this._Email_tech_support != value))
				{
					this.OnEmail_tech_supportChanging(value);
					this.SendPropertyChanging();
					this._Email_tech_support = value;
					this.SendPropertyChanged("Email_tech_support");
					this.OnEmail_tech_supportChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email_evtebex", Name="email_evtebex", DbType="NVarChar(80)")]
		public string Email_evtebex
		{
			get
			{
				return this._Email_evtebex;
			}
			set
			{
				if ((this._Email_evtebex != value))
				{
					this.OnEmail_evtebexChanging(value);
					this.SendPropertyChanging();
					this._Email_evtebex = value;
					this.SendPropertyChanged("Email_evtebex");
					this.OnEmail_evtebexChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Last_backup_date", Name="last_backup_date", DbType="DateTime")]
		public System.Nullable<System.DateTime> Last_backup_date
		{
			get
			{
				return this._Last_backup_date;
			}
			set
			{
				// Lifted comparison on a nullable DateTime, so clearing a set date to null, or
				// setting one from null, raises both events.
				if ((this._Last_backup_date != value))
				{
					this.OnLast_backup_dateChanging(value);
					this.SendPropertyChanging();
					this._Last_backup_date = value;
					this.SendPropertyChanged("Last_backup_date");
					this.OnLast_backup_dateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Qc_warn_days", Name="qc_warn_days", DbType="Int")]
		public global::System.Nullable<int> Qc_warn_days
		{
			get
			{
				return this._Qc_warn_days;
			}
			set
			{
				if ((this._Qc_warn_days != value))
				{
					this.OnQc_warn_daysChanging(value);
					this.SendPropertyChanging();
					this._Qc_warn_days = value;
					this.SendPropertyChanged("Qc_warn_days");
					this.OnQc_warn_daysChanged();
				}
			}
		}
		
		/// <summary>
		/// Three states: true, false, or null when the column holds NULL; assigning false over null
		/// counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Auto_print", Name="auto_print", DbType="Bit")]
		public global::System.Nullable<bool> Auto_print
		{
			get
			{
				return this._Auto_print;
			}
			set
			{
				if ((this._Auto_print != value))
				{
					this.OnAuto_printChanging(value);
					this.SendPropertyChanging();
					this._Auto_print = value;
					this.SendPropertyChanged("Auto_print");
					this.OnAuto_printChanged();
				}
			}
		}
		
		/// <summary>
		/// Setting the same short value again is ignored by the guard, as with the other columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Db_version", Name="db_version", DbType="SmallInt NOT NULL")]
		public short Db_version
		{
			get
			{
				return this._Db_version;
			}
			set
			{
				if ((this._Db_version != value))
				{
					this.OnDb_versionChanging(value);
					this.SendPropertyChanging();
					this._Db_version = value;
					this.SendPropertyChanged("Db_version");
					this.OnDb_versionChanged();
				}
			}
		}
		
		/// <summary>
		/// Raised with the shared empty-name args before any column field is overwritten.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a column field is overwritten, carrying that property's name.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual, so a derived class can change how or whether the pre-change notice goes out;
		/// with no subscribers the call does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Passes the shared static args rather than a new object carrying the property's
				// name.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new args on each call because the name differs per property; with no
		/// subscribers nothing is allocated and the call does nothing.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// The name passed in comes from the setter's string literal, so renaming a
				// property without updating that literal sends handlers a stale name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
