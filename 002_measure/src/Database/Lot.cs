/*
 * Maps one row of the SQL table "lot" onto a LINQ to SQL entity. Each property wraps a private
 * backing field named in the Storage of its Column attribute. Reads return the field as stored.
 * Every setter first compares the incoming value with the field, and only when they differ does it
 * raise PropertyChanging, write the field, then raise PropertyChanged with the property's name. A
 * DataContext that tracks this object listens to PropertyChanging to snapshot the entity before
 * its first edit, and SubmitChanges later turns the changed fields into an UPDATE. Because Storage
 * points at the fields, rows read from the database are loaded straight into them without running
 * the setters or raising events.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace measure.Database
{
	/// <summary>
	/// LINQ to SQL builds its queries and commands from this table name together with each
	/// property's Column name and DbType. The DbType strings also shape the schema if the database
	/// is created from this mapping.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="lot")]
	public class Lot : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared argument object with an empty property name is passed to every
		/// PropertyChanging handler, so no allocation happens per change. Handlers therefore cannot
		/// tell from it which property is about to change, only that this entity is.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// LINQ to SQL writes these backing fields directly when it materializes a row, and the
		/// setters write them otherwise. Each name must match the Storage value on its property's
		/// Column attribute, since that string is how the mapping finds the field.
		/// </summary>
		private string _Lot_id;
		private string _Assay_id;
		/// <summary>
		/// Nullable value types carry the nullable columns: a null here is written as a database
		/// NULL, and a NULL read back becomes null rather than zero.
		/// </summary>
		private System.Nullable<short> _Lot_type;
		private System.Nullable<double> _Label1_hl_value;
		private System.Nullable<double> _Label1_high_failure_limit;
		private System.Nullable<double> _Label2_hl_value;
		private System.Nullable<double> _Label2_high_failure_limit;
		private System.Nullable<double> _A1;
		private System.Nullable<double> _A2;
		private System.Nullable<double> _C1;
		private System.Nullable<double> _C2;
		private System.Nullable<double> _Failed_limit;
		private string _Expiration_code;
		private System.Nullable<System.DateTime> _Expiration_date;
		/// <summary>
		/// Created_date and Updated_date are plain DateTime because their columns are NOT NULL, so
		/// a new Lot holds DateTime.MinValue in both until a caller assigns them.
		/// </summary>
		private System.DateTime _Created_date;
		private System.DateTime _Updated_date;
		private string _Updated_by;
		private System.Nullable<double> _Label3_hl_value;
		private string _Analyte_id1;
		private string _Analyte_id2;
		private System.Nullable<double> _Label3_high_failure_limit;
		private System.Nullable<double> _Label1_failed_limit;
		private System.Nullable<double> _Label2_failed_limit;
		private System.Nullable<double> _Label3_failed_limit;
		private System.Nullable<double> _Label1_low_failure_limit;
		private System.Nullable<double> _Label2_low_failure_limit;
		private System.Nullable<double> _Label3_low_failure_limit;
		private System.Nullable<int> _Oc_signal_label1;
		private System.Nullable<int> _Oc_signal_label2;
		private System.Nullable<int> _Oc_signal_label3;
		private string _Analyte_id3;
		private System.Nullable<double> _Label4_hl_value;
		private System.Nullable<double> _Label5_hl_value;
		private System.Nullable<double> _Label6_hl_value;
		private System.Nullable<double> _Label4_high_failure_limit;
		private System.Nullable<double> _Label5_high_failure_limit;
		private System.Nullable<double> _Label6_high_failure_limit;
		private System.Nullable<double> _Label4_low_failure_limit;
		private System.Nullable<double> _Label5_low_failure_limit;
		private System.Nullable<double> _Label6_low_failure_limit;
		private System.Nullable<double> _Label4_failed_limit;
		private System.Nullable<double> _Label5_failed_limit;
		private System.Nullable<double> _Label6_failed_limit;
		private System.Nullable<double> _Oc_signal_label4;
		private System.Nullable<double> _Oc_signal_label5;
		private System.Nullable<double> _Oc_signal_label6;
		/// <summary>
		/// Analyte_id4 to 6 are mapped NOT NULL with CanBeNull=false and a length of 30, unlike
		/// Analyte_id1 to 3, which allow NULL and a length of 10.
		/// </summary>
		private string _Analyte_id4;
		private string _Analyte_id5;
		private string _Analyte_id6;

		/// <summary>
		/// Sets nothing and raises no events, so every string and nullable field starts null and
		/// both DateTime fields start at DateTime.MinValue. Callers must fill Lot_id, Assay_id,
		/// Updated_by and Analyte_id4 to 6 before an insert, since their columns reject NULL. They
		/// must also set both dates, since the SQL Server datetime type cannot hold year 1.
		/// </summary>
		public Lot()
		{
		}

		/// <summary>
		/// Primary key of the row: LINQ to SQL uses it to identify this object in the DataContext's
		/// identity cache and to locate the row for updates and deletes. The column holds at most
		/// 10 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="lot_id", Storage="_Lot_id", DbType="NVarChar(10) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string Lot_id
		{
			get
			{
				return this._Lot_id;
			}
			set
			{
				// String inequality compares contents, so assigning an equal but separate string
				// raises no events. Null against null is also equal, while null against an empty
				// string counts as a change.
				if ((this._Lot_id != value))
				{
					// PropertyChanging fires before the field is written so a tracking DataContext
					// can copy the original values first. If the write came first, the snapshot
					// would already contain the new value and no difference would be found at
					// submit.
					this.SendPropertyChanging();
					this._Lot_id = value;
					// The literal must equal the property name exactly, because binding and
					// handlers that filter on the name match against this string rather than the
					// property itself.
					this.SendPropertyChanged("Lot_id");
				}
			}
		}

		/// <summary>
		/// Required column (NOT NULL, CanBeNull=false), but the setter itself accepts null and does
		/// no check of its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="assay_id", Storage="_Assay_id", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		public string Assay_id
		{
			get
			{
				return this._Assay_id;
			}
			set
			{
				if ((this._Assay_id != value))
				{
					this.SendPropertyChanging();
					this._Assay_id = value;
					this.SendPropertyChanged("Assay_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="lot_type", Storage="_Lot_type", DbType="SmallInt")]
		public System.Nullable<short> Lot_type
		{
			get
			{
				return this._Lot_type;
			}
			set
			{
				// This is lifted inequality on nullable values: null equals null, null differs
				// from any value, and two values compare as shorts. So setting 3 over 3 does
				// nothing, while setting null over 3 raises both events.
				if ((this._Lot_type != value))
				{
					this.SendPropertyChanging();
					this._Lot_type = value;
					this.SendPropertyChanged("Lot_type");
				}
			}
		}

		/// <summary>
		/// Label1 to Label6 each carry the same four nullable double columns: hl_value,
		/// high_failure_limit, low_failure_limit and failed_limit. They are spread through the
		/// class rather than grouped, and each follows the same setter pattern.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label1_hl_value", Storage="_Label1_hl_value", DbType="Float")]
		public System.Nullable<double> Label1_hl_value
		{
			get
			{
				return this._Label1_hl_value;
			}
			set
			{
				// Nullable double inequality follows floating-point rules. NaN is unequal to
				// itself, so assigning NaN over a stored NaN raises both events again. Also 0.0
				// and -0.0 compare equal, so switching between them raises none and the field
				// keeps the old sign.
				if ((this._Label1_hl_value != value))
				{
					this.SendPropertyChanging();
					this._Label1_hl_value = value;
					this.SendPropertyChanged("Label1_hl_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label1_high_failure_limit", Storage="_Label1_high_failure_limit", DbType="Float")]
		public System.Nullable<double> Label1_high_failure_limit
		{
			get
			{
				return this._Label1_high_failure_limit;
			}
			set
			{
				if ((this._Label1_high_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label1_high_failure_limit = value;
					this.SendPropertyChanged("Label1_high_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label2_hl_value", Storage="_Label2_hl_value", DbType="Float")]
		public System.Nullable<double> Label2_hl_value
		{
			get
			{
				return this._Label2_hl_value;
			}
			set
			{
				if ((this._Label2_hl_value != value))
				{
					this.SendPropertyChanging();
					this._Label2_hl_value = value;
					this.SendPropertyChanged("Label2_hl_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label2_high_failure_limit", Storage="_Label2_high_failure_limit", DbType="Float")]
		public System.Nullable<double> Label2_high_failure_limit
		{
			get
			{
				return this._Label2_high_failure_limit;
			}
			set
			{
				if ((this._Label2_high_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label2_high_failure_limit = value;
					this.SendPropertyChanged("Label2_high_failure_limit");
				}
			}
		}

		/// <summary>
		/// A1, A2, C1 and C2 are four independent nullable double columns, and nothing in this
		/// class relates them to each other or checks their values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="a1", Storage="_A1", DbType="Float")]
		public System.Nullable<double> A1
		{
			get
			{
				return this._A1;
			}
			set
			{
				if ((this._A1 != value))
				{
					this.SendPropertyChanging();
					this._A1 = value;
					this.SendPropertyChanged("A1");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="a2", Storage="_A2", DbType="Float")]
		public System.Nullable<double> A2
		{
			get
			{
				return this._A2;
			}
			set
			{
				if ((this._A2 != value))
				{
					this.SendPropertyChanging();
					this._A2 = value;
					this.SendPropertyChanged("A2");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="c1", Storage="_C1", DbType="Float")]
		public System.Nullable<double> C1
		{
			get
			{
				return this._C1;
			}
			set
			{
				if ((this._C1 != value))
				{
					this.SendPropertyChanging();
					this._C1 = value;
					this.SendPropertyChanged("C1");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="c2", Storage="_C2", DbType="Float")]
		public System.Nullable<double> C2
		{
			get
			{
				return this._C2;
			}
			set
			{
				if ((this._C2 != value))
				{
					this.SendPropertyChanging();
					this._C2 = value;
					this.SendPropertyChanged("C2");
				}
			}
		}

		/// <summary>
		/// Failed_limit is a separate column from the per-label failed limits, and setting one
		/// leaves the others as they are.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="failed_limit", Storage="_Failed_limit", DbType="Float")]
		public System.Nullable<double> Failed_limit
		{
			get
			{
				return this._Failed_limit;
			}
			set
			{
				if ((this._Failed_limit != value))
				{
					this.SendPropertyChanging();
					this._Failed_limit = value;
					this.SendPropertyChanged("Failed_limit");
				}
			}
		}

		/// <summary>
		/// Nullable text of up to 10 characters; the length is enforced only by the database, not
		/// by this setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="expiration_code", Storage="_Expiration_code", DbType="NVarChar(10)")]
		public string Expiration_code
		{
			get
			{
				return this._Expiration_code;
			}
			set
			{
				if ((this._Expiration_code != value))
				{
					this.SendPropertyChanging();
					this._Expiration_code = value;
					this.SendPropertyChanged("Expiration_code");
				}
			}
		}

		/// <summary>
		/// Unlike the two audit dates below, this one is nullable, so null is stored as NULL.
		/// DateTime comparison looks only at ticks and ignores Kind, so the same ticks with a
		/// different Kind raise no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="expiration_date", Storage="_Expiration_date", DbType="DateTime")]
		public System.Nullable<System.DateTime> Expiration_date
		{
			get
			{
				return this._Expiration_date;
			}
			set
			{
				if ((this._Expiration_date != value))
				{
					this.SendPropertyChanging();
					this._Expiration_date = value;
					this.SendPropertyChanged("Expiration_date");
				}
			}
		}

		/// <summary>
		/// Nothing in this class stamps Created_date or Updated_date, so whatever code saves a Lot
		/// has to assign them.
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
		/// Assigning a timestamp with the same ticks as the stored one raises no events, so the
		/// tracker still sees the entity as unchanged.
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
		/// Required text of up to 255 characters that, like the other NOT NULL strings, is null on
		/// a fresh Lot until assigned.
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label3_hl_value", Storage="_Label3_hl_value", DbType="Float")]
		public System.Nullable<double> Label3_hl_value
		{
			get
			{
				return this._Label3_hl_value;
			}
			set
			{
				if ((this._Label3_hl_value != value))
				{
					this.SendPropertyChanging();
					this._Label3_hl_value = value;
					this.SendPropertyChanged("Label3_hl_value");
				}
			}
		}

		/// <summary>
		/// Analyte_id1 to 3 are nullable and limited to 10 characters in the mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte_id1", Storage="_Analyte_id1", DbType="NVarChar(10)")]
		public string Analyte_id1
		{
			get
			{
				return this._Analyte_id1;
			}
			set
			{
				if ((this._Analyte_id1 != value))
				{
					this.SendPropertyChanging();
					this._Analyte_id1 = value;
					this.SendPropertyChanged("Analyte_id1");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte_id2", Storage="_Analyte_id2", DbType="NVarChar(10)")]
		public string Analyte_id2
		{
			get
			{
				return this._Analyte_id2;
			}
			set
			{
				if ((this._Analyte_id2 != value))
				{
					this.SendPropertyChanging();
					this._Analyte_id2 = value;
					this.SendPropertyChanged("Analyte_id2");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label3_high_failure_limit", Storage="_Label3_high_failure_limit", DbType="Float")]
		public System.Nullable<double> Label3_high_failure_limit
		{
			get
			{
				return this._Label3_high_failure_limit;
			}
			set
			{
				if ((this._Label3_high_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label3_high_failure_limit = value;
					this.SendPropertyChanged("Label3_high_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label1_failed_limit", Storage="_Label1_failed_limit", DbType="Float")]
		public System.Nullable<double> Label1_failed_limit
		{
			get
			{
				return this._Label1_failed_limit;
			}
			set
			{
				if ((this._Label1_failed_limit != value))
				{
					this.SendPropertyChanging();
					this._Label1_failed_limit = value;
					this.SendPropertyChanged("Label1_failed_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label2_failed_limit", Storage="_Label2_failed_limit", DbType="Float")]
		public System.Nullable<double> Label2_failed_limit
		{
			get
			{
				return this._Label2_failed_limit;
			}
			set
			{
				if ((this._Label2_failed_limit != value))
				{
					this.SendPropertyChanging();
					this._Label2_failed_limit = value;
					this.SendPropertyChanged("Label2_failed_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label3_failed_limit", Storage="_Label3_failed_limit", DbType="Float")]
		public System.Nullable<double> Label3_failed_limit
		{
			get
			{
				return this._Label3_failed_limit;
			}
			set
			{
				if ((this._Label3_failed_limit != value))
				{
					this.SendPropertyChanging();
					this._Label3_failed_limit = value;
					this.SendPropertyChanged("Label3_failed_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label1_low_failure_limit", Storage="_Label1_low_failure_limit", DbType="Float")]
		public System.Nullable<double> Label1_low_failure_limit
		{
			get
			{
				return this._Label1_low_failure_limit;
			}
			set
			{
				if ((this._Label1_low_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label1_low_failure_limit = value;
					this.SendPropertyChanged("Label1_low_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label2_low_failure_limit", Storage="_Label2_low_failure_limit", DbType="Float")]
		public System.Nullable<double> Label2_low_failure_limit
		{
			get
			{
				return this._Label2_low_failure_limit;
			}
			set
			{
				if ((this._Label2_low_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label2_low_failure_limit = value;
					this.SendPropertyChanged("Label2_low_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label3_low_failure_limit", Storage="_Label3_low_failure_limit", DbType="Float")]
		public System.Nullable<double> Label3_low_failure_limit
		{
			get
			{
				return this._Label3_low_failure_limit;
			}
			set
			{
				if ((this._Label3_low_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label3_low_failure_limit = value;
					this.SendPropertyChanged("Label3_low_failure_limit");
				}
			}
		}

		/// <summary>
		/// An Int column, so Oc_signal_label1 to 3 take nullable int values and hold only whole
		/// numbers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_label1", Storage="_Oc_signal_label1", DbType="Int")]
		public System.Nullable<int> Oc_signal_label1
		{
			get
			{
				return this._Oc_signal_label1;
			}
			set
			{
				if ((this._Oc_signal_label1 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_label1 = value;
					this.SendPropertyChanged("Oc_signal_label1");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_label2", Storage="_Oc_signal_label2", DbType="Int")]
		public System.Nullable<int> Oc_signal_label2
		{
			get
			{
				return this._Oc_signal_label2;
			}
			set
			{
				if ((this._Oc_signal_label2 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_label2 = value;
					this.SendPropertyChanged("Oc_signal_label2");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_label3", Storage="_Oc_signal_label3", DbType="Int")]
		public System.Nullable<int> Oc_signal_label3
		{
			get
			{
				return this._Oc_signal_label3;
			}
			set
			{
				if ((this._Oc_signal_label3 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_label3 = value;
					this.SendPropertyChanged("Oc_signal_label3");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte_id3", Storage="_Analyte_id3", DbType="NVarChar(10)")]
		public string Analyte_id3
		{
			get
			{
				return this._Analyte_id3;
			}
			set
			{
				if ((this._Analyte_id3 != value))
				{
					this.SendPropertyChanging();
					this._Analyte_id3 = value;
					this.SendPropertyChanged("Analyte_id3");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label4_hl_value", Storage="_Label4_hl_value", DbType="Float")]
		public System.Nullable<double> Label4_hl_value
		{
			get
			{
				return this._Label4_hl_value;
			}
			set
			{
				if ((this._Label4_hl_value != value))
				{
					this.SendPropertyChanging();
					this._Label4_hl_value = value;
					this.SendPropertyChanged("Label4_hl_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label5_hl_value", Storage="_Label5_hl_value", DbType="Float")]
		public System.Nullable<double> Label5_hl_value
		{
			get
			{
				return this._Label5_hl_value;
			}
			set
			{
				if ((this._Label5_hl_value != value))
				{
					this.SendPropertyChanging();
					this._Label5_hl_value = value;
					this.SendPropertyChanged("Label5_hl_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label6_hl_value", Storage="_Label6_hl_value", DbType="Float")]
		public System.Nullable<double> Label6_hl_value
		{
			get
			{
				return this._Label6_hl_value;
			}
			set
			{
				if ((this._Label6_hl_value != value))
				{
					this.SendPropertyChanging();
					this._Label6_hl_value = value;
					this.SendPropertyChanged("Label6_hl_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label4_high_failure_limit", Storage="_Label4_high_failure_limit", DbType="Float")]
		public System.Nullable<double> Label4_high_failure_limit
		{
			get
			{
				return this._Label4_high_failure_limit;
			}
			set
			{
				if ((this._Label4_high_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label4_high_failure_limit = value;
					this.SendPropertyChanged("Label4_high_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label5_high_failure_limit", Storage="_Label5_high_failure_limit", DbType="Float")]
		public System.Nullable<double> Label5_high_failure_limit
		{
			get
			{
				return this._Label5_high_failure_limit;
			}
			set
			{
				if ((this._Label5_high_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label5_high_failure_limit = value;
					this.SendPropertyChanged("Label5_high_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label6_high_failure_limit", Storage="_Label6_high_failure_limit", DbType="Float")]
		public System.Nullable<double> Label6_high_failure_limit
		{
			get
			{
				return this._Label6_high_failure_limit;
			}
			set
			{
				if ((this._Label6_high_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label6_high_failure_limit = value;
					this.SendPropertyChanged("Label6_high_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label4_low_failure_limit", Storage="_Label4_low_failure_limit", DbType="Float")]
		public System.Nullable<double> Label4_low_failure_limit
		{
			get
			{
				return this._Label4_low_failure_limit;
			}
			set
			{
				if ((this._Label4_low_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label4_low_failure_limit = value;
					this.SendPropertyChanged("Label4_low_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label5_low_failure_limit", Storage="_Label5_low_failure_limit", DbType="Float")]
		public System.Nullable<double> Label5_low_failure_limit
		{
			get
			{
				return this._Label5_low_failure_limit;
			}
			set
			{
				if ((this._Label5_low_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label5_low_failure_limit = value;
					this.SendPropertyChanged("Label5_low_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label6_low_failure_limit", Storage="_Label6_low_failure_limit", DbType="Float")]
		public System.Nullable<double> Label6_low_failure_limit
		{
			get
			{
				return this._Label6_low_failure_limit;
			}
			set
			{
				if ((this._Label6_low_failure_limit != value))
				{
					this.SendPropertyChanging();
					this._Label6_low_failure_limit = value;
					this.SendPropertyChanged("Label6_low_failure_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label4_failed_limit", Storage="_Label4_failed_limit", DbType="Float")]
		public System.Nullable<double> Label4_failed_limit
		{
			get
			{
				return this._Label4_failed_limit;
			}
			set
			{
				if ((this._Label4_failed_limit != value))
				{
					this.SendPropertyChanging();
					this._Label4_failed_limit = value;
					this.SendPropertyChanged("Label4_failed_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label5_failed_limit", Storage="_Label5_failed_limit", DbType="Float")]
		public System.Nullable<double> Label5_failed_limit
		{
			get
			{
				return this._Label5_failed_limit;
			}
			set
			{
				if ((this._Label5_failed_limit != value))
				{
					this.SendPropertyChanging();
					this._Label5_failed_limit = value;
					this.SendPropertyChanged("Label5_failed_limit");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label6_failed_limit", Storage="_Label6_failed_limit", DbType="Float")]
		public System.Nullable<double> Label6_failed_limit
		{
			get
			{
				return this._Label6_failed_limit;
			}
			set
			{
				if ((this._Label6_failed_limit != value))
				{
					this.SendPropertyChanging();
					this._Label6_failed_limit = value;
					this.SendPropertyChanged("Label6_failed_limit");
				}
			}
		}

		/// <summary>
		/// A Float column, so Oc_signal_label4 to 6 take nullable double values, including
		/// fractions that Oc_signal_label1 to 3 cannot hold.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_label4", Storage="_Oc_signal_label4", DbType="Float")]
		public System.Nullable<double> Oc_signal_label4
		{
			get
			{
				return this._Oc_signal_label4;
			}
			set
			{
				if ((this._Oc_signal_label4 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_label4 = value;
					this.SendPropertyChanged("Oc_signal_label4");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_label5", Storage="_Oc_signal_label5", DbType="Float")]
		public System.Nullable<double> Oc_signal_label5
		{
			get
			{
				return this._Oc_signal_label5;
			}
			set
			{
				if ((this._Oc_signal_label5 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_label5 = value;
					this.SendPropertyChanged("Oc_signal_label5");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="oc_signal_label6", Storage="_Oc_signal_label6", DbType="Float")]
		public System.Nullable<double> Oc_signal_label6
		{
			get
			{
				return this._Oc_signal_label6;
			}
			set
			{
				if ((this._Oc_signal_label6 != value))
				{
					this.SendPropertyChanging();
					this._Oc_signal_label6 = value;
					this.SendPropertyChanged("Oc_signal_label6");
				}
			}
		}

		/// <summary>
		/// NOT NULL with CanBeNull=false, so a row read back never yields null here. A new Lot
		/// still starts with null and must be assigned before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte_id4", Storage="_Analyte_id4", DbType="NVarChar(30) NOT NULL", CanBeNull=false)]
		public string Analyte_id4
		{
			get
			{
				return this._Analyte_id4;
			}
			set
			{
				if ((this._Analyte_id4 != value))
				{
					this.SendPropertyChanging();
					this._Analyte_id4 = value;
					this.SendPropertyChanged("Analyte_id4");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte_id5", Storage="_Analyte_id5", DbType="NVarChar(30) NOT NULL", CanBeNull=false)]
		public string Analyte_id5
		{
			get
			{
				return this._Analyte_id5;
			}
			set
			{
				if ((this._Analyte_id5 != value))
				{
					this.SendPropertyChanging();
					this._Analyte_id5 = value;
					this.SendPropertyChanged("Analyte_id5");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte_id6", Storage="_Analyte_id6", DbType="NVarChar(30) NOT NULL", CanBeNull=false)]
		public string Analyte_id6
		{
			get
			{
				return this._Analyte_id6;
			}
			set
			{
				if ((this._Analyte_id6 != value))
				{
					this.SendPropertyChanging();
					this._Analyte_id6 = value;
					this.SendPropertyChanged("Analyte_id6");
				}
			}
		}

		/// <summary>
		/// Raised before a changed value is written, always with the shared empty-named argument. A
		/// tracking DataContext attaches here to learn that the entity is about to be modified.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raised after the field is written, carrying the property's name, for data binding and
		/// other observers.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual, so a derived class can add behaviour before each write. An override that skips
		/// this base call keeps PropertyChanging from firing, and a tracking DataContext then never
		/// snapshots the original values.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber, nothing is tracking or bound, so the call does nothing.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Raises PropertyChanged with the name the setter passes in, once the setter has already
		/// written the new value.
		/// </summary>
		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A fresh argument is built for each change; handlers reading the property at this
				// point see the new value.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
