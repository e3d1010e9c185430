#pragma warning disable 1591

namespace measure.Database
{
	using System;
	using System.Data.Linq.Mapping;
	using System.Data.Linq;
	using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="assay_run_result")]
	public class Assay_run_result : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _Result_id;

		private System.Guid _Assay_run_id;

		private System.Nullable<int> _Chip_number;

		private System.Nullable<double> _Label1_value;

		private System.Nullable<double> _Label2_value;

		private string _Label1_expression;

		private string _Label2_expression;

		private System.Nullable<int> _Label1_conclusion;

		private System.Nullable<int> _Label2_conclusion;

		private System.Nullable<int> _Final_conclusion;

		private System.DateTime _Created_date;

		private System.DateTime _Updated_date;

		private string _Updated_by;

		private System.Nullable<double> _Label3_value;

		private System.Nullable<int> _Label3_conclusion;

		private string _Analyte1_name;

		private string _Analyte2_name;

		private string _Analyte3_name;

		private System.Nullable<double> _Label4_value;

		private System.Nullable<double> _Label5_value;

		private System.Nullable<double> _Label6_value;

		private string _Label3_expression;

		private string _Label4_expression;

		private string _Label5_expression;

		private string _Label6_expression;

		private System.Nullable<int> _Label4_conclusion;

		private System.Nullable<int> _Label5_conclusion;

		private System.Nullable<int> _Label6_conclusion;

		private string _Analyte4_name;

		private string _Analyte5_name;

		private string _Analyte6_name;

		private System.Nullable<double> _Ct1;

		private System.Nullable<double> _Ct2;

		private System.Nullable<double> _Ct3;

		private System.Nullable<double> _Ct4;

		private System.Nullable<double> _Ct5;

		private System.Nullable<double> _Ct6;

		private EntityRef<Chip_data> _Chip_data;

		public Assay_run_result()
		{
			this._Chip_data = default(EntityRef<Chip_data>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="result_id", Storage="_Result_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Result_id
		{
			get
			{
				return this._Result_id;
			}
			set
			{
				if ((this._Result_id != value))
				{
					this.SendPropertyChanging();
					this._Result_id = value;
					this.SendPropertyChanged("Result_id");
				}
			}
		}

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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="chip_number", Storage="_Chip_number", DbType="Int")]
		public System.Nullable<int> Chip_number
		{
			get
			{
				return this._Chip_number;
			}
			set
			{
				if ((this._Chip_number != value))
				{
					this.SendPropertyChanging();
					this._Chip_number = value;
					this.SendPropertyChanged("Chip_number");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label1_value", Storage="_Label1_value", DbType="Float")]
		public System.Nullable<double> Label1_value
		{
			get
			{
				return this._Label1_value;
			}
			set
			{
				if ((this._Label1_value != value))
				{
					this.SendPropertyChanging();
					this._Label1_value = value;
					this.SendPropertyChanged("Label1_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label2_value", Storage="_Label2_value", DbType="Float")]
		public System.Nullable<double> Label2_value
		{
			get
			{
				return this._Label2_value;
			}
			set
			{
				if ((this._Label2_value != value))
				{
					this.SendPropertyChanging();
					this._Label2_value = value;
					this.SendPropertyChanged("Label2_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label1_expression", Storage="_Label1_expression", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string Label1_expression
		{
			get
			{
				return this._Label1_expression;
			}
			set
			{
				if ((this._Label1_expression != value))
				{
					this.SendPropertyChanging();
					this._Label1_expression = value;
					this.SendPropertyChanged("Label1_expression");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label2_expression", Storage="_Label2_expression", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string Label2_expression
		{
			get
			{
				return this._Label2_expression;
			}
			set
			{
				if ((this._Label2_expression != value))
				{
					this.SendPropertyChanging();
					this._Label2_expression = value;
					this.SendPropertyChanged("Label2_expression");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label1_conclusion", Storage="_Label1_conclusion", DbType="Int")]
		public System.Nullable<int> Label1_conclusion
		{
			get
			{
				return this._Label1_conclusion;
			}
			set
			{
				if ((this._Label1_conclusion != value))
				{
					this.SendPropertyChanging();
					this._Label1_conclusion = value;
					this.SendPropertyChanged("Label1_conclusion");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label2_conclusion", Storage="_Label2_conclusion", DbType="Int")]
		public System.Nullable<int> Label2_conclusion
		{
			get
			{
				return this._Label2_conclusion;
			}
			set
			{
				if ((this._Label2_conclusion != value))
				{
					this.SendPropertyChanging();
					this._Label2_conclusion = value;
					this.SendPropertyChanged("Label2_conclusion");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="final_conclusion", Storage="_Final_conclusion", DbType="Int")]
		public System.Nullable<int> Final_conclusion
		{
			get
			{
				return this._Final_conclusion;
			}
			set
			{
				if ((this._Final_conclusion != value))
				{
					this.SendPropertyChanging();
					this._Final_conclusion = value;
					this.SendPropertyChanged("Final_conclusion");
				}
			}
		}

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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label3_value", Storage="_Label3_value", DbType="Float")]
		public System.Nullable<double> Label3_value
		{
			get
			{
				return this._Label3_value;
			}
			set
			{
				if ((this._Label3_value != value))
				{
					this.SendPropertyChanging();
					this._Label3_value = value;
					this.SendPropertyChanged("Label3_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label3_conclusion", Storage="_Label3_conclusion", DbType="Int")]
		public System.Nullable<int> Label3_conclusion
		{
			get
			{
				return this._Label3_conclusion;
			}
			set
			{
				if ((this._Label3_conclusion != value))
				{
					this.SendPropertyChanging();
					this._Label3_conclusion = value;
					this.SendPropertyChanged("Label3_conclusion");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte1_name", Storage="_Analyte1_name", DbType="NVarChar(40)")]
		public string Analyte1_name
		{
			get
			{
				return this._Analyte1_name;
			}
			set
			{
				if ((this._Analyte1_name != value))
				{
					this.SendPropertyChanging();
					this._Analyte1_name = value;
					this.SendPropertyChanged("Analyte1_name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte2_name", Storage="_Analyte2_name", DbType="NVarChar(40)")]
		public string Analyte2_name
		{
			get
			{
				return this._Analyte2_name;
			}
			set
			{
				if ((this._Analyte2_name != value))
				{
					this.SendPropertyChanging();
					this._Analyte2_name = value;
					this.SendPropertyChanged("Analyte2_name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte3_name", Storage="_Analyte3_name", DbType="NVarChar(40)")]
		public string Analyte3_name
		{
			get
			{
				return this._Analyte3_name;
			}
			set
			{
				if ((this._Analyte3_name != value))
				{
					this.SendPropertyChanging();
					this._Analyte3_name = value;
					this.SendPropertyChanged("Analyte3_name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label4_value", Storage="_Label4_value", DbType="Float")]
		public System.Nullable<double> Label4_value
		{
			get
			{
				return this._Label4_value;
			}
			set
			{
				if ((this._Label4_value != value))
				{
					this.SendPropertyChanging();
					this._Label4_value = value;
					this.SendPropertyChanged("Label4_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label5_value", Storage="_Label5_value", DbType="Float")]
		public System.Nullable<double> Label5_value
		{
			get
			{
				return this._Label5_value;
			}
			set
			{
				if ((this._Label5_value != value))
				{
					this.SendPropertyChanging();
					this._Label5_value = value;
					this.SendPropertyChanged("Label5_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label6_value", Storage="_Label6_value", DbType="Float")]
		public System.Nullable<double> Label6_value
		{
			get
			{
				return this._Label6_value;
			}
			set
			{
				if ((this._Label6_value != value))
				{
					this.SendPropertyChanging();
					this._Label6_value = value;
					this.SendPropertyChanged("Label6_value");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label3_expression", Storage="_Label3_expression", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string Label3_expression
		{
			get
			{
				return this._Label3_expression;
			}
			set
			{
				if ((this._Label3_expression != value))
				{
					this.SendPropertyChanging();
					this._Label3_expression = value;
					this.SendPropertyChanged("Label3_expression");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label4_expression", Storage="_Label4_expression", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string Label4_expression
		{
			get
			{
				return this._Label4_expression;
			}
			set
			{
				if ((this._Label4_expression != value))
				{
					this.SendPropertyChanging();
					this._Label4_expression = value;
					this.SendPropertyChanged("Label4_expression");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label5_expression", Storage="_Label5_expression", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string Label5_expression
		{
			get
			{
				return this._Label5_expression;
			}
			set
			{
				if ((this._Label5_expression != value))
				{
					this.SendPropertyChanging();
					this._Label5_expression = value;
					this.SendPropertyChanged("Label5_expression");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label6_expression", Storage="_Label6_expression", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string Label6_expression
		{
			get
			{
				return this._Label6_expression;
			}
			set
			{
				if ((this._Label6_expression != value))
				{
					this.SendPropertyChanging();
					this._Label6_expression = value;
					this.SendPropertyChanged("Label6_expression");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label4_conclusion", Storage="_Label4_conclusion", DbType="Int")]
		public System.Nullable<int> Label4_conclusion
		{
			get
			{
				return this._Label4_conclusion;
			}
			set
			{
				if ((this._Label4_conclusion != value))
				{
					this.SendPropertyChanging();
					this._Label4_conclusion = value;
					this.SendPropertyChanged("Label4_conclusion");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label5_conclusion", Storage="_Label5_conclusion", DbType="Int")]
		public System.Nullable<int> Label5_conclusion
		{
			get
			{
				return this._Label5_conclusion;
			}
			set
			{
				if ((this._Label5_conclusion != value))
				{
					this.SendPropertyChanging();
					this._Label5_conclusion = value;
					this.SendPropertyChanged("Label5_conclusion");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="label6_conclusion", Storage="_Label6_conclusion", DbType="Int")]
		public System.Nullable<int> Label6_conclusion
		{
			get
			{
				return this._Label6_conclusion;
			}
			set
			{
				if ((this._Label6_conclusion != value))
				{
					this.SendPropertyChanging();
					this._Label6_conclusion = value;
					this.SendPropertyChanged("Label6_conclusion");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte4_name", Storage="_Analyte4_name", DbType="NVarChar(40)")]
		public string Analyte4_name
		{
			get
			{
				return this._Analyte4_name;
			}
			set
			{
				if ((this._Analyte4_name != value))
				{
					this.SendPropertyChanging();
					this._Analyte4_name = value;
					this.SendPropertyChanged("Analyte4_name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte5_name", Storage="_Analyte5_name", DbType="NVarChar(40)")]
		public string Analyte5_name
		{
			get
			{
				return this._Analyte5_name;
			}
			set
			{
				if ((this._Analyte5_name != value))
				{
					this.SendPropertyChanging();
					this._Analyte5_name = value;
					this.SendPropertyChanged("Analyte5_name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="analyte6_name", Storage="_Analyte6_name", DbType="NVarChar(40)")]
		public string Analyte6_name
		{
			get
			{
				return this._Analyte6_name;
			}
			set
			{
				if ((this._Analyte6_name != value))
				{
					this.SendPropertyChanging();
					this._Analyte6_name = value;
					this.SendPropertyChanged("Analyte6_name");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ct1", Storage="_Ct1", DbType="Float")]
		public System.Nullable<double> Ct1
		{
			get
			{
				return this._Ct1;
			}
			set
			{
				if ((this._Ct1 != value))
				{
					this.SendPropertyChanging();
					this._Ct1 = value;
					this.SendPropertyChanged("Ct1");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ct2", Storage="_Ct2", DbType="Float")]
		public System.Nullable<double> Ct2
		{
			get
			{
				return this._Ct2;
			}
			set
			{
				if ((this._Ct2 != value))
				{
					this.SendPropertyChanging();
					this._Ct2 = value;
					this.SendPropertyChanged("Ct2");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ct3", Storage="_Ct3", DbType="Float")]
		public System.Nullable<double> Ct3
		{
			get
			{
				return this._Ct3;
			}
			set
			{
				if ((this._Ct3 != value))
				{
					this.SendPropertyChanging();
					this._Ct3 = value;
					this.SendPropertyChanged("Ct3");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ct4", Storage="_Ct4", DbType="Float")]
		public System.Nullable<double> Ct4
		{
			get
			{
				return this._Ct4;
			}
			set
			{
				if ((this._Ct4 != value))
				{
					this.SendPropertyChanging();
					this._Ct4 = value;
					this.SendPropertyChanged("Ct4");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ct5", Storage="_Ct5", DbType="Float")]
		public System.Nullable<double> Ct5
		{
			get
			{
				return this._Ct5;
			}
			set
			{
				if ((this._Ct5 != value))
				{
					this.SendPropertyChanging();
					this._Ct5 = value;
					this.SendPropertyChanged("Ct5");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="ct6", Storage="_Ct6", DbType="Float")]
		public System.Nullable<double> Ct6
		{
			get
			{
				return this._Ct6;
			}
			set
			{
				if ((this._Ct6 != value))
				{
					this.SendPropertyChanging();
					this._Ct6 = value;
					this.SendPropertyChanged("Ct6");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="chip_data_result", Storage="_Chip_data", ThisKey="Result_id", OtherKey="Chip_result_id", IsForeignKey=true)]
		public Chip_data Chip_data
		{
			get
			{
				return this._Chip_data.Entity;
			}
			set
			{
				Chip_data previousValue = this._Chip_data.Entity;
				if (((previousValue != value) 
							|| (this._Chip_data.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Chip_data.Entity = null;
						previousValue.Assay_run_results.Remove(this);
					}
					this._Chip_data.Entity = value;
					if ((value != null))
					{
						value.Assay_run_results.Add(this);
						this._Result_id = value.Chip_result_id;
					}
					else
					{
						this._Result_id = default(System.Guid);
					}
					this.SendPropertyChanged("Chip_data");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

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
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="chip")]
	public class Chip : INotifyPropertyChanging, INotifyPropertyChanged
	{

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private string _Serial_number;

		private string _Lot_id;

		private System.Nullable<short> _Sample_type;

		private string _Barcode;

		private System.Nullable<short> _Run_count;

		private System.Nullable<System.DateTime> _Run_started;

		public Chip()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="serial_number", Storage="_Serial_number", DbType="NVarChar(5)")]
		public string Serial_number
		{
			get
			{
				return this._Serial_number;
			}
			set
			{
				if ((this._Serial_number != value))
				{
					this.SendPropertyChanging();
					this._Serial_number = value;
					this.SendPropertyChanged("Serial_number");
				}
			}
		}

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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="sample_type", Storage="_Sample_type", DbType="SmallInt")]
		public System.Nullable<short> Sample_type
		{
			get
			{
				return this._Sample_type;
			}
			set
			{
				if ((this._Sample_type != value))
				{
					this.SendPropertyChanging();
					this._Sample_type = value;
					this.SendPropertyChanged("Sample_type");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="barcode", Storage="_Barcode", DbType="NVarChar(10) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string Barcode
		{
			get
			{
				return this._Barcode;
			}
			set
			{
				if ((this._Barcode != value))
				{
					this.SendPropertyChanging();
					this._Barcode = value;
					this.SendPropertyChanged("Barcode");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="run_count", Storage="_Run_count", DbType="SmallInt")]
		public System.Nullable<short> Run_count
		{
			get
			{
				return this._Run_count;
			}
			set
			{
				if ((this._Run_count != value))
				{
					this.SendPropertyChanging();
					this._Run_count = value;
					this.SendPropertyChanged("Run_count");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="run_started", Storage="_Run_started", DbType="DateTime")]
		public System.Nullable<System.DateTime> Run_started
		{
			get
			{
				return this._Run_started;
			}
			set
			{
				if ((this._Run_started != value))
				{
					this.SendPropertyChanging();
					this._Run_started = value;
					this.SendPropertyChanged("Run_started");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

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
	}
}
#pragma warning restore 1591
