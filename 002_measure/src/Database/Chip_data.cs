/*
 * Maps one row of the chip_data table to an object that LINQ to SQL can load, track and save, and
 * reports each field change through the standard property-change events. Every column setter
 * follows the same order: it compares the new value with the stored one, raises PropertyChanging,
 * writes the field, then raises PropertyChanged with the property's name. Two links to other
 * entities share the key fields. Assay_run is a single parent reference whose setter keeps both
 * sides and the Assay_run_id key in step. Assay_run_results is a child collection whose attach and
 * detach callbacks point each added or removed result back at this object.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ComponentModel;

namespace measure.Database
{
	/// <summary>
	/// The table mapping takes the row key from the two properties marked IsPrimaryKey,
	/// Chip_result_id and Assay_run_id. A row is therefore identified by the pair, not by either
	/// Guid alone. Both change-notification interfaces are implemented so a DataContext can track
	/// edits from events instead of comparing whole copies of each entity.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="chip_data")]
	public class Chip_data : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging call, so
		/// no allocation happens per change. Listeners learn only that some property is about to
		/// change, never which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// One half of the composite key; it is also the local side of the Assay_run_results
		/// association.
		/// </summary>
		private System.Guid _Chip_result_id;
		
		/// <summary>
		/// Written by the Assay_run_id property and also directly by the Assay_run setter. The
		/// second path skips this property's own notifications.
		/// </summary>
		private System.Guid _Assay_run_id;
		
		private short _Chip_position;
		
		private string _Sample_name;
		
		private string _Lot_id;
		
		private string _Chip_serial_number;
		
		/// <summary>
		/// Nullable shorts hold the SmallInt columns that allow NULL. A null here is stored as
		/// database NULL, not as 0.
		/// </summary>
		private System.Nullable<short> _Sample_type;
		
		private string _Notes;
		
		private System.Nullable<short> _Result;
		
		private System.Nullable<int> _Days_since_last_qc;
		
		private System.Nullable<bool> _Expired_chip;
		
		private System.Nullable<bool> _Manual_sample_info;
		
		private System.Nullable<bool> _Automatically_named_sample;
		
		private System.DateTime _Created_date;
		
		private System.DateTime _Updated_date;
		
		private string _Updated_by;
		
		private System.Nullable<short> _User_sample_type;
		
		private System.Nullable<short> _Qc_result;
		
		private System.Nullable<short> _Qc_result2;
		
		private System.Nullable<short> _Result2;
		
		private System.Nullable<short> _Assay_type;
		
		private System.Nullable<short> _User_sample_type2;
		
		private System.Nullable<short> _Qc_result3;
		
		private System.Nullable<short> _Oc_noise_qc_result1;
		
		private System.Nullable<short> _Oc_signal_qc_result1;
		
		private System.Nullable<short> _Oc_noise_qc_result2;
		
		private System.Nullable<short> _Oc_signal_qc_result2;
		
		private System.Nullable<short> _Oc_noise_qc_result3;
		
		private System.Nullable<short> _Oc_signal_qc_result3;
		
		private System.Nullable<bool> _Missing_barcode;
		
		/// <summary>
		/// The Pallura through Pallura6 strings map to NVarChar(10) columns. The length limit lives
		/// only in the mapping; no setter here trims or checks length.
		/// </summary>
		private string _Pallura;
		
		private string _Pallura2;
		
		private System.Nullable<bool> _Defined;
		
		/// <summary>
		/// Result through Result6, Qc_result through Qc_result6, User_sample_type through
		/// User_sample_type6, and the two Oc_ series each form a run of six numbered columns.
		/// Nothing in this class decides which slot gets filled.
		/// </summary>
		private System.Nullable<short> _Result3;
		
		private System.Nullable<short> _Result4;
		
		private System.Nullable<short> _Result5;
		
		private System.Nullable<short> _Result6;
		
		private System.Nullable<short> _Qc_result4;
		
		private System.Nullable<short> _Qc_result5;
		
		private System.Nullable<short> _Qc_result6;
		
		private System.Nullable<short> _User_sample_type3;
		
		private System.Nullable<short> _User_sample_type4;
		
		private System.Nullable<short> _User_sample_type5;
		
		private System.Nullable<short> _User_sample_type6;
		
		private System.Nullable<short> _Oc_noise_qc_result4;
		
		private System.Nullable<short> _Oc_noise_qc_result5;
		
		private System.Nullable<short> _Oc_noise_qc_result6;
		
		private System.Nullable<short> _Oc_signal_qc_result4;
		
		private System.Nullable<short> _Oc_signal_qc_result5;
		
		private System.Nullable<short> _Oc_signal_qc_result6;
		
		private string _Pallura3;
		
		private string _Pallura4;
		
		private string _Pallura5;
		
		private string _Pallura6;
		
		/// <summary>
		/// Starts as default(EntityRef), which holds no entity and reports HasLoadedOrAssignedValue
		/// as false until the parent is loaded or assigned.
		/// </summary>
		private EntityRef<Assay_run> _Assay_run;
		
		/// <summary>
		/// Child results whose Result_id matches Chip_result_id. The instance is created once in
		/// the constructor and is never replaced, so its callbacks stay wired.
		/// </summary>
		private EntitySet<Assay_run_result> _Assay_run_results;
		
		public Chip_data()
		{
			// Resets the parent reference to the empty state, so the first assignment through
			// Assay_run always passes that setter's change check.
			this._Assay_run = default(EntityRef<Assay_run>);
			// Adding to or removing from this set runs attach_Assay_run_results or
			// detach_Assay_run_results, which set the other side's Chip_data reference to this
			// object or to null.
			this._Assay_run_results = new EntitySet<Assay_run_result>(new Action<Assay_run_result>(this.attach_Assay_run_results), new Action<Assay_run_result>(this.detach_Assay_run_results));
		}
		
		/// <summary>
		/// If this key is left unset, it stays Guid.Empty. Together with Assay_run_id it must be
		/// unique per row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="chip_result_id", Storage="_Chip_result_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Chip_result_id
		{
			get
			{
				return this._Chip_result_id;
			}
			set
			{
				// The check stops repeated writes of the same Guid from raising events. Without
				// events, the tracker sees no change and nothing is sent on submit.
				if ((this._Chip_result_id != value))
				{
					// PropertyChanging must come before the write so a tracker listening to it can
					// still read the old value. Swapping this line with the next would leave the
					// tracker with the new value as the original.
					this.SendPropertyChanging();
					this._Chip_result_id = value;
					// The string must match the property name exactly; bindings and listeners look
					// the property up by this text.
					this.SendPropertyChanged("Chip_result_id");
				}
			}
		}
		
		/// <summary>
		/// Setting this key alone leaves any loaded Assay_run reference untouched. Assigning
		/// through the Assay_run property instead updates both the reference and this key in one
		/// step.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="assay_run_id", Storage="_Assay_run_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Assay_run_id
		{
			get
			{
				return this._Assay_run_id;
			}
			set
			{
				if ((this._Assay_run_id != value))
				{
					this.SendPropertyChanging();
					this._Assay_run_id = value;
					this.SendPropertyChanged("Assay_run_id");
				}
			}
		}
		
		/// <summary>
		/// A non-nullable short matches the NOT NULL SmallInt column, whose range is -32768 to
		/// 32767. A new object holds 0 until it is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="chip_position", Storage="_Chip_position", DbType="SmallInt NOT NULL")]
		public short Chip_position
		{
			get
			{
				return this._Chip_position;
			}
			set
			{
				if ((this._Chip_position != value))
				{
					this.SendPropertyChanging();
					this._Chip_position = value;
					this.SendPropertyChanged("Chip_position");
				}
			}
		}
		
		/// <summary>
		/// The column is NOT NULL and at most 150 characters, but the setter itself accepts any
		/// string, including null and longer text.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="sample_name", Storage="_Sample_name", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
		public string Sample_name
		{
			get
			{
				return this._Sample_name;
			}
			set
			{
				// String != compares by value with ordinal rules. Setting "A1" over an equal "A1"
				// from another instance raises nothing, while "A1" over "a1" raises both events.
				if ((this._Sample_name != value))
				{
					this.SendPropertyChanging();
					this._Sample_name = value;
					this.SendPropertyChanged("Sample_name");
				}
			}
		}
		
		/// <summary>
		/// Unlike Sample_name, this column has no NOT NULL, so null is a valid stored value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="lot_id", Storage="_Lot_id", DbType="NVarChar(10)")]
		public string Lot_id
		{
			get
			{
				return this._Lot_id;
			}
			set
			{
				if ((this._Lot_id != value))
				{
					this.SendPropertyChanging();
					this._Lot_id = value;
					this.SendPropertyChanged("Lot_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="chip_serial_number", Storage="_Chip_serial_number", DbType="NVarChar(20)")]
		public string Chip_serial_number
		{
			get
			{
				return this._Chip_serial_number;
			}
			set
			{
				if ((this._Chip_serial_number != value))
				{
					this.SendPropertyChanging();
					this._Chip_serial_number = value;
					this.SendPropertyChanged("Chip_serial_number");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="sample_type", Storage="_Sample_type", DbType="SmallInt")]
		public System.Nullable<short> Sample_type
		{
			get
			{
				return this._Sample_type;
			}
			set
			{
				// The lifted != treats null as a value of its own. Null to 0 raises events, 0 to 0
				// does not, and null to null does not.
				if ((this._Sample_type != value))
				{
					this.SendPropertyChanging();
					this._Sample_type = value;
					this.SendPropertyChanged("Sample_type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="notes", Storage="_Notes", DbType="NVarChar(255)")]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				if ((this._Notes != value))
				{
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="result", Storage="_Result", DbType="SmallInt")]
		public System.Nullable<short> Result
		{
			get
			{
				return this._Result;
			}
			set
			{
				if ((this._Result != value))
				{
					this.SendPropertyChanging();
					this._Result = value;
					this.SendPropertyChanged("Result");
				}
			}
		}
		
		/// <summary>
		/// The only Int column here; as a nullable int it covers the full 32-bit range plus NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="days_since_last_qc", Storage="_Days_since_last_qc", DbType="Int")]
		public System.Nullable<int> Days_since_last_qc
		{
			get
			{
				return this._Days_since_last_qc;
			}
			set
			{
				if ((this._Days_since_last_qc != value))
				{
					this.SendPropertyChanging();
					this._Days_since_last_qc = value;
					this.SendPropertyChanged("Days_since_last_qc");
				}
			}
		}
		
		/// <summary>
		/// Bit maps to a nullable bool, so the column has three states: true, false and NULL.
		/// Readers must not treat null as false without choosing to.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="expired_chip", Storage="_Expired_chip", DbType="Bit")]
		public System.Nullable<bool> Expired_chip
		{
			get
			{
				return this._Expired_chip;
			}
			set
			{
				if ((this._Expired_chip != value))
				{
					this.SendPropertyChanging();
					this._Expired_chip = value;
					this.SendPropertyChanged("Expired_chip");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="manual_sample_info", Storage="_Manual_sample_info", DbType="Bit")]
		public System.Nullable<bool> Manual_sample_info
		{
			get
			{
				return this._Manual_sample_info;
			}
			set
			{
				if ((this._Manual_sample_info != value))
				{
					this.SendPropertyChanging();
					this._Manual_sample_info = value;
					this.SendPropertyChanged("Manual_sample_info");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="automatically_named_sample", Storage="_Automatically_named_sample", DbType="Bit")]
		public System.Nullable<bool> Automatically_named_sample
		{
			get
			{
				return this._Automatically_named_sample;
			}
			set
			{
				if ((this._Automatically_named_sample != value))
				{
					this.SendPropertyChanging();
					this._Automatically_named_sample = value;
					this.SendPropertyChanged("Automatically_named_sample");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable, so a new object holds DateTime.MinValue until it is set. That value is
		/// below the lowest value the SQL Server datetime type accepts, so it must be assigned
		/// before a save.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="created_date", Storage="_Created_date", DbType="DateTime NOT NULL")]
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
					this.SendPropertyChanging();
					this._Created_date = value;
					this.SendPropertyChanged("Created_date");
				}
			}
		}
		
		/// <summary>
		/// Nothing in this class refreshes Updated_date or Updated_by when other properties change;
		/// whoever edits the row must set them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="updated_date", Storage="_Updated_date", DbType="DateTime NOT NULL")]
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
					this.SendPropertyChanging();
					this._Updated_date = value;
					this.SendPropertyChanged("Updated_date");
				}
			}
		}
		
		/// <summary>
		/// Marked CanBeNull=false in the mapping, which tells LINQ to SQL the column rejects NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="updated_by", Storage="_Updated_by", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._Updated_by = value;
					this.SendPropertyChanged("Updated_by");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="user_sample_type", Storage="_User_sample_type", DbType="SmallInt")]
		public System.Nullable<short> User_sample_type
		{
			get
			{
				return this._User_sample_type;
			}
			set
			{
				if ((this._User_sample_type != value))
				{
					this.SendPropertyChanging();
					this._User_sample_type = value;
					this.SendPropertyChanged("User_sample_type");
				}
			}
		}
		
		/// <summary>
		/// Qc_result and its numbered siblings are plain nullable SmallInt columns with no rule
		/// linking them to the Result columns in this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="qc_result", Storage="_Qc_result", DbType="SmallInt")]
		public System.Nullable<short> Qc_result
		{
			get
			{
				return this._Qc_result;
			}
			set
			{
				if ((this._Qc_result != value))
				{
					this.SendPropertyChanging();
					this._Qc_result = value;
					this.SendPropertyChanged("Qc_result");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="qc_result2", Storage="_Qc_result2", DbType="SmallInt")]
		public System.Nullable<short> Qc_result2
		{
			get
			{
				return this._Qc_result2;
			}
			set
			{
				if ((this._Qc_result2 != value))
				{
					this.SendPropertyChanging();
					this._Qc_result2 = value;
					this.SendPropertyChanged("Qc_result2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="result2", Storage="_Result2", DbType="SmallInt")]
		public System.Nullable<short> Result2
		{
			get
			{
				return this._Result2;
			}
			set
			{
				if ((this._Result2 != value))
				{
					this.SendPropertyChanging();
					this._Result2 = value;
					this.SendPropertyChanged("Result2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="assay_type", Storage="_Assay_type", DbType="SmallInt")]
		public System.Nullable<short> Assay_type
		{
			get
			{
				return this._Assay_type;
			}
			set
			{
				if ((this._Assay_type != value))
				{
					this.SendPropertyChanging();
					this._Assay_type = value;
					this.SendPropertyChanged("Assay_type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="user_sample_type2", Storage="_User_sample_type2", DbType="SmallInt")]
		public System.Nullable<short> User_sample_type2
		{
			get
			{
				return this._User_sample_type2;
			}
			set
			{
				if ((this._User_sample_type2 != value))
				{
					this.SendPropertyChanging();
					this._User_sample_type2 = value;
					this.SendPropertyChanged("User_sample_type2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="qc_result3", Storage="_Qc_result3", DbType="SmallInt")]
		public System.Nullable<short> Qc_result3
		{
			get
			{
				return this._Qc_result3;
			}
			set
			{
				if ((this._Qc_result3 != value))
				{
					this.SendPropertyChanging();
					this._Qc_result3 = value;
					this.SendPropertyChanged("Qc_result3");
				}
			}
		}
		
		/// <summary>
		/// The Oc_noise and Oc_signal columns come in matching pairs numbered 1 to 6, each pair
		/// separately nullable.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_noise_qc_result1", Storage="_Oc_noise_qc_result1", DbType="SmallInt")]
		public System.Nullable<short> Oc_noise_qc_result1
		{
			get
			{
				return this._Oc_noise_qc_result1;
			}
			set
			{
				if ((this._Oc_noise_qc_result1 != value))
				{
					this.SendPropertyChanging();
					this._Oc_noise_qc_result1 = value;
					this.SendPropertyChanged("Oc_noise_qc_result1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_qc_result1", Storage="_Oc_signal_qc_result1", DbType="SmallInt")]
		public System.Nullable<short> Oc_signal_qc_result1
		{
			get
			{
				return this._Oc_signal_qc_result1;
			}
			set
			{
				if ((this._Oc_signal_qc_result1 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_qc_result1 = value;
					this.SendPropertyChanged("Oc_signal_qc_result1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_noise_qc_result2", Storage="_Oc_noise_qc_result2", DbType="SmallInt")]
		public System.Nullable<short> Oc_noise_qc_result2
		{
			get
			{
				return this._Oc_noise_qc_result2;
			}
			set
			{
				if ((this._Oc_noise_qc_result2 != value))
				{
					this.SendPropertyChanging();
					this._Oc_noise_qc_result2 = value;
					this.SendPropertyChanged("Oc_noise_qc_result2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_qc_result2", Storage="_Oc_signal_qc_result2", DbType="SmallInt")]
		public System.Nullable<short> Oc_signal_qc_result2
		{
			get
			{
				return this._Oc_signal_qc_result2;
			}
			set
			{
				if ((this._Oc_signal_qc_result2 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_qc_result2 = value;
					this.SendPropertyChanged("Oc_signal_qc_result2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_noise_qc_result3", Storage="_Oc_noise_qc_result3", DbType="SmallInt")]
		public System.Nullable<short> Oc_noise_qc_result3
		{
			get
			{
				return this._Oc_noise_qc_result3;
			}
			set
			{
				if ((this._Oc_noise_qc_result3 != value))
				{
					this.SendPropertyChanging();
					this._Oc_noise_qc_result3 = value;
					this.SendPropertyChanged("Oc_noise_qc_result3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_qc_result3", Storage="_Oc_signal_qc_result3", DbType="SmallInt")]
		public System.Nullable<short> Oc_signal_qc_result3
		{
			get
			{
				return this._Oc_signal_qc_result3;
			}
			set
			{
				if ((this._Oc_signal_qc_result3 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_qc_result3 = value;
					this.SendPropertyChanged("Oc_signal_qc_result3");
				}
			}
		}
		
		/// <summary>
		/// Another three-state Bit column, where null differs from false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="missing_barcode", Storage="_Missing_barcode", DbType="Bit")]
		public System.Nullable<bool> Missing_barcode
		{
			get
			{
				return this._Missing_barcode;
			}
			set
			{
				if ((this._Missing_barcode != value))
				{
					this.SendPropertyChanging();
					this._Missing_barcode = value;
					this.SendPropertyChanged("Missing_barcode");
				}
			}
		}
		
		/// <summary>
		/// First of the six NVarChar(10) Pallura columns; nothing in its setter validates the
		/// value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="pallura", Storage="_Pallura", DbType="NVarChar(10)")]
		public string Pallura
		{
			get
			{
				return this._Pallura;
			}
			set
			{
				if ((this._Pallura != value))
				{
					this.SendPropertyChanging();
					this._Pallura = value;
					this.SendPropertyChanged("Pallura");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="pallura2", Storage="_Pallura2", DbType="NVarChar(10)")]
		public string Pallura2
		{
			get
			{
				return this._Pallura2;
			}
			set
			{
				if ((this._Pallura2 != value))
				{
					this.SendPropertyChanging();
					this._Pallura2 = value;
					this.SendPropertyChanged("Pallura2");
				}
			}
		}
		
		/// <summary>
		/// Nullable Bit, so Defined can be true, false or unknown.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="defined", Storage="_Defined", DbType="Bit")]
		public System.Nullable<bool> Defined
		{
			get
			{
				return this._Defined;
			}
			set
			{
				if ((this._Defined != value))
				{
					this.SendPropertyChanging();
					this._Defined = value;
					this.SendPropertyChanged("Defined");
				}
			}
		}
		
		/// <summary>
		/// Result3 to Result6 continue the Result series with the same null handling as Result and
		/// Result2.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="result3", Storage="_Result3", DbType="SmallInt")]
		public System.Nullable<short> Result3
		{
			get
			{
				return this._Result3;
			}
			set
			{
				if ((this._Result3 != value))
				{
					this.SendPropertyChanging();
					this._Result3 = value;
					this.SendPropertyChanged("Result3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="result4", Storage="_Result4", DbType="SmallInt")]
		public System.Nullable<short> Result4
		{
			get
			{
				return this._Result4;
			}
			set
			{
				if ((this._Result4 != value))
				{
					this.SendPropertyChanging();
					this._Result4 = value;
					this.SendPropertyChanged("Result4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="result5", Storage="_Result5", DbType="SmallInt")]
		public System.Nullable<short> Result5
		{
			get
			{
				return this._Result5;
			}
			set
			{
				if ((this._Result5 != value))
				{
					this.SendPropertyChanging();
					this._Result5 = value;
					this.SendPropertyChanged("Result5");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="result6", Storage="_Result6", DbType="SmallInt")]
		public System.Nullable<short> Result6
		{
			get
			{
				return this._Result6;
			}
			set
			{
				if ((this._Result6 != value))
				{
					this.SendPropertyChanging();
					this._Result6 = value;
					this.SendPropertyChanged("Result6");
				}
			}
		}
		
		/// <summary>
		/// Qc_result4 to Qc_result6 continue the Qc series.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="qc_result4", Storage="_Qc_result4", DbType="SmallInt")]
		public System.Nullable<short> Qc_result4
		{
			get
			{
				return this._Qc_result4;
			}
			set
			{
				if ((this._Qc_result4 != value))
				{
					this.SendPropertyChanging();
					this._Qc_result4 = value;
					this.SendPropertyChanged("Qc_result4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="qc_result5", Storage="_Qc_result5", DbType="SmallInt")]
		public System.Nullable<short> Qc_result5
		{
			get
			{
				return this._Qc_result5;
			}
			set
			{
				if ((this._Qc_result5 != value))
				{
					this.SendPropertyChanging();
					this._Qc_result5 = value;
					this.SendPropertyChanged("Qc_result5");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="qc_result6", Storage="_Qc_result6", DbType="SmallInt")]
		public System.Nullable<short> Qc_result6
		{
			get
			{
				return this._Qc_result6;
			}
			set
			{
				if ((this._Qc_result6 != value))
				{
					this.SendPropertyChanging();
					this._Qc_result6 = value;
					this.SendPropertyChanged("Qc_result6");
				}
			}
		}
		
		/// <summary>
		/// User_sample_type3 to User_sample_type6 continue the user sample type series, each a
		/// nullable SmallInt.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="user_sample_type3", Storage="_User_sample_type3", DbType="SmallInt")]
		public System.Nullable<short> User_sample_type3
		{
			get
			{
				return this._User_sample_type3;
			}
			set
			{
				if ((this._User_sample_type3 != value))
				{
					this.SendPropertyChanging();
					this._User_sample_type3 = value;
					this.SendPropertyChanged("User_sample_type3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="user_sample_type4", Storage="_User_sample_type4", DbType="SmallInt")]
		public System.Nullable<short> User_sample_type4
		{
			get
			{
				return this._User_sample_type4;
			}
			set
			{
				if ((this._User_sample_type4 != value))
				{
					this.SendPropertyChanging();
					this._User_sample_type4 = value;
					this.SendPropertyChanged("User_sample_type4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="user_sample_type5", Storage="_User_sample_type5", DbType="SmallInt")]
		public System.Nullable<short> User_sample_type5
		{
			get
			{
				return this._User_sample_type5;
			}
			set
			{
				if ((this._User_sample_type5 != value))
				{
					this.SendPropertyChanging();
					this._User_sample_type5 = value;
					this.SendPropertyChanged("User_sample_type5");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="user_sample_type6", Storage="_User_sample_type6", DbType="SmallInt")]
		public System.Nullable<short> User_sample_type6
		{
			get
			{
				return this._User_sample_type6;
			}
			set
			{
				if ((this._User_sample_type6 != value))
				{
					this.SendPropertyChanging();
					this._User_sample_type6 = value;
					this.SendPropertyChanged("User_sample_type6");
				}
			}
		}
		
		/// <summary>
		/// Oc_noise_qc_result4 to Oc_noise_qc_result6 continue the noise series begun with
		/// Oc_noise_qc_result1.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_noise_qc_result4", Storage="_Oc_noise_qc_result4", DbType="SmallInt")]
		public System.Nullable<short> Oc_noise_qc_result4
		{
			get
			{
				return this._Oc_noise_qc_result4;
			}
			set
			{
				if ((this._Oc_noise_qc_result4 != value))
				{
					this.SendPropertyChanging();
					this._Oc_noise_qc_result4 = value;
					this.SendPropertyChanged("Oc_noise_qc_result4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_noise_qc_result5", Storage="_Oc_noise_qc_result5", DbType="SmallInt")]
		public System.Nullable<short> Oc_noise_qc_result5
		{
			get
			{
				return this._Oc_noise_qc_result5;
			}
			set
			{
				if ((this._Oc_noise_qc_result5 != value))
				{
					this.SendPropertyChanging();
					this._Oc_noise_qc_result5 = value;
					this.SendPropertyChanged("Oc_noise_qc_result5");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_noise_qc_result6", Storage="_Oc_noise_qc_result6", DbType="SmallInt")]
		public System.Nullable<short> Oc_noise_qc_result6
		{
			get
			{
				return this._Oc_noise_qc_result6;
			}
			set
			{
				if ((this._Oc_noise_qc_result6 != value))
				{
					this.SendPropertyChanging();
					this._Oc_noise_qc_result6 = value;
					this.SendPropertyChanged("Oc_noise_qc_result6");
				}
			}
		}
		
		/// <summary>
		/// Oc_signal_qc_result4 to Oc_signal_qc_result6 complete the signal series.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_qc_result4", Storage="_Oc_signal_qc_result4", DbType="SmallInt")]
		public System.Nullable<short> Oc_signal_qc_result4
		{
			get
			{
				return this._Oc_signal_qc_result4;
			}
			set
			{
				if ((this._Oc_signal_qc_result4 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_qc_result4 = value;
					this.SendPropertyChanged("Oc_signal_qc_result4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_qc_result5", Storage="_Oc_signal_qc_result5", DbType="SmallInt")]
		public System.Nullable<short> Oc_signal_qc_result5
		{
			get
			{
				return this._Oc_signal_qc_result5;
			}
			set
			{
				if ((this._Oc_signal_qc_result5 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_qc_result5 = value;
					this.SendPropertyChanged("Oc_signal_qc_result5");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_qc_result6", Storage="_Oc_signal_qc_result6", DbType="SmallInt")]
		public System.Nullable<short> Oc_signal_qc_result6
		{
			get
			{
				return this._Oc_signal_qc_result6;
			}
			set
			{
				if ((this._Oc_signal_qc_result6 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_qc_result6 = value;
					this.SendPropertyChanged("Oc_signal_qc_result6");
				}
			}
		}
		
		/// <summary>
		/// Pallura3 to Pallura6 repeat the same NVarChar(10) mapping as Pallura and Pallura2.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="pallura3", Storage="_Pallura3", DbType="NVarChar(10)")]
		public string Pallura3
		{
			get
			{
				return this._Pallura3;
			}
			set
			{
				if ((this._Pallura3 != value))
				{
					this.SendPropertyChanging();
					this._Pallura3 = value;
					this.SendPropertyChanged("Pallura3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="pallura4", Storage="_Pallura4", DbType="NVarChar(10)")]
		public string Pallura4
		{
			get
			{
				return this._Pallura4;
			}
			set
			{
				if ((this._Pallura4 != value))
				{
					this.SendPropertyChanging();
					this._Pallura4 = value;
					this.SendPropertyChanged("Pallura4");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="pallura5", Storage="_Pallura5", DbType="NVarChar(10)")]
		public string Pallura5
		{
			get
			{
				return this._Pallura5;
			}
			set
			{
				if ((this._Pallura5 != value))
				{
					this.SendPropertyChanging();
					this._Pallura5 = value;
					this.SendPropertyChanged("Pallura5");
				}
			}
		}
		
		/// <summary>
		/// Last column property; after it come the two associations, which route through the shared
		/// key fields.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="pallura6", Storage="_Pallura6", DbType="NVarChar(10)")]
		public string Pallura6
		{
			get
			{
				return this._Pallura6;
			}
			set
			{
				if ((this._Pallura6 != value))
				{
					this.SendPropertyChanging();
					this._Pallura6 = value;
					this.SendPropertyChanged("Pallura6");
				}
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as the holder of the key, so Assay_run_id on this row
		/// refers to the Assay_run_id of the parent run.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="assay_run_chip_data", Storage="_Assay_run", ThisKey="Assay_run_id", OtherKey="Assay_run_id", IsForeignKey=true)]
		public Assay_run Assay_run
		{
			get
			{
				return this._Assay_run.Entity;
			}
			set
			{
				// The old parent is captured before anything changes, because it is needed to take
				// this object out of its collection.
				Assay_run previousValue = this._Assay_run.Entity;
				// The second test lets the first assignment through even when both values are
				// null, because an untouched EntityRef has never recorded a value.
				if (((previousValue != value) 
							|| (this._Assay_run.HasLoadedOrAssignedValue == false)))
				{
					// Raised once for the whole switch, before the reference, the old collection,
					// the new collection or the key is touched.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the Remove call. If that removal calls
						// back into this setter with null, the stored value already matches, and
						// the call returns without repeating the work.
						this._Assay_run.Entity = null;
						// Takes this object out of the old run's Chip_datas so the old parent no
						// longer lists it.
						previousValue.Chip_datas.Remove(this);
					}
					this._Assay_run.Entity = value;
					if ((value != null))
					{
						// Adds this object to the new run's Chip_datas so both sides agree.
						value.Chip_datas.Add(this);
						// Copies the parent's key straight into the field, so Assay_run_id follows
						// the reference. For example, a run with id X makes this row's
						// Assay_run_id X.
						this._Assay_run_id = value.Assay_run_id;
					}
					else
					{
						// With no parent, the key falls back to Guid.Empty, which does not match
						// any real run id.
						this._Assay_run_id = default(System.Guid);
					}
					// Only the Assay_run name is announced, even though the Assay_run_id field may
					// also have changed.
					this.SendPropertyChanged("Assay_run");
				}
			}
		}
		
		/// <summary>
		/// Joins this row's Chip_result_id to each result's Result_id. Only one of the two
		/// composite key fields takes part in the match.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="chip_data_result", Storage="_Assay_run_results", ThisKey="Chip_result_id", OtherKey="Result_id", DeleteRule="NO ACTION")]
		public EntitySet<Assay_run_result> Assay_run_results
		{
			get
			{
				return this._Assay_run_results;
			}
			set
			{
				// Assign replaces the contents of the existing set with the given items instead of
				// swapping the set itself. This keeps the attach and detach callbacks in force for
				// the new members.
				this._Assay_run_results.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called from every setter and both collection callbacks before any state changes. It does
		/// nothing when no listener is subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Passes the shared empty-name arguments, so a handler cannot tell which property
				// is about to change.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// The property name given here is passed on unchanged. A new args object is created per
		/// call because each carries its own name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a result joins Assay_run_results. It signals a change on this object, then
		/// points the result back here.
		/// </summary>
		private void attach_Assay_run_results(Assay_run_result entity)
		{
			this.SendPropertyChanging();
			// Setting the child's reference keeps both ends of the link the same after an add.
			entity.Chip_data = this;
		}
		
		/// <summary>
		/// Runs when a result leaves Assay_run_results and is the mirror of the attach callback.
		/// </summary>
		private void detach_Assay_run_results(Assay_run_result entity)
		{
			this.SendPropertyChanging();
			// Clears the child's back-reference so the removed result no longer points to this
			// chip row.
			entity.Chip_data = null;
		}
	}
}
#pragma warning restore 1591
