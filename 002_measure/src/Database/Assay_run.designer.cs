using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;
using System;

namespace measure.Database {
	[Table(Name="assay_run")]
	public class Assay_run : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private System.Guid _Assay_run_id;
		
		private string _Run_number;
		
		private string _Assay_id;
		
		private string _Instrument_name;
		
		private string _Operator_name;
		
		private string _Notes;
		
		private System.DateTime _Run_started;
		
		private System.DateTime _Run_ended;
		
		private System.DateTime _Created_date;
		
		private System.DateTime _Updated_date;
		
		private string _Updated_by;
		
		private System.Nullable<bool> _Run_finished;
		
		private System.Nullable<short> _Quick_ec_result;
		
		private System.Nullable<short> _Quick_oc_result;
		
		private string _Oc_parameters;
		
		private string _Instrument_serial_number;
		
		private EntitySet<Chip_data> _Chip_datas;

		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		public Assay_run()
		{
			this._Chip_datas = new EntitySet<Chip_data>(new Action<Chip_data>(this.attach_Chip_datas), new Action<Chip_data>(this.detach_Chip_datas));
		}
		
		[Column(Name="assay_run_id", Storage="_Assay_run_id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
		
		[Column(Name="run_number", Storage="_Run_number", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		public string Run_number
		{
			get
			{
				return this._Run_number;
			}
			set
			{
				if ((this._Run_number != value))
				{
					this.SendPropertyChanging();
					this._Run_number = value;
					this.SendPropertyChanged("Run_number");
				}
			}
		}
		
		[Column(Name="assay_id", Storage="_Assay_id", DbType="NVarChar(15)")]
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

		[Column(Name="instrument_name", Storage="_Instrument_name", DbType="NVarChar(80) NOT NULL", CanBeNull=false)]
		public string Instrument_name
		{
			get
			{
				return this._Instrument_name;
			}
			set
			{
				if ((this._Instrument_name != value))
				{
					this.SendPropertyChanging();
					this._Instrument_name = value;
					this.SendPropertyChanged("Instrument_name");
				}
			}
		}
		
		[Column(Name="operator_name", Storage="_Operator_name", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
		public string Operator_name
		{
			get
			{
				return this._Operator_name;
			}
			set
			{
				if ((this._Operator_name != value))
				{
					this.SendPropertyChanging();
					this._Operator_name = value;
					this.SendPropertyChanged("Operator_name");
				}
			}
		}
		
		[Column(Name="notes", Storage="_Notes", DbType="NVarChar(255)")]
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
		
		[Column(Name="run_started", Storage="_Run_started", DbType="DateTime NOT NULL")]
		public System.DateTime Run_started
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
		
		[Column(Name="run_ended", Storage="_Run_ended", DbType="DateTime NOT NULL")]
		public System.DateTime Run_ended
		{
			get
			{
				return this._Run_ended;
			}
			set
			{
				if ((this._Run_ended != value))
				{
					this.SendPropertyChanging();
					this._Run_ended = value;
					this.SendPropertyChanged("Run_ended");
				}
			}
		}
		
		[Column(Name="created_date", Storage="_Created_date", DbType="DateTime NOT NULL")]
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
		
		[Column(Name="updated_date", Storage="_Updated_date", DbType="DateTime NOT NULL")]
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
		
		[Column(Name="updated_by", Storage="_Updated_by", DbType="NVarChar(255) NOT NULL", CanBeNull=false)]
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
		
		[Column(Name="run_finished", Storage="_Run_finished", DbType="Bit")]
		public System.Nullable<bool> Run_finished
		{
			get
			{
				return this._Run_finished;
			}
			set
			{
				if ((this._Run_finished != value))
				{
					this.SendPropertyChanging();
					this._Run_finished = value;
					this.SendPropertyChanged("Run_finished");
				}
			}
		}
		
		[Column(Name="quick_ec_result", Storage="_Quick_ec_result", DbType="SmallInt")]
		public System.Nullable<short> Quick_ec_result
		{
			get
			{
				return this._Quick_ec_result;
			}
			set
			{
				if ((this._Quick_ec_result != value))
				{
					this.SendPropertyChanging();
					this._Quick_ec_result = value;
					this.SendPropertyChanged("Quick_ec_result");
				}
			}
		}
		
		[Column(Name="quick_oc_result", Storage="_Quick_oc_result", DbType="SmallInt")]
		public System.Nullable<short> Quick_oc_result
		{
			get
			{
				return this._Quick_oc_result;
			}
			set
			{
				if ((this._Quick_oc_result != value))
				{
					this.SendPropertyChanging();
					this._Quick_oc_result = value;
					this.SendPropertyChanged("Quick_oc_result");
				}
			}
		}
		
		[Column(Name="oc_parameters", Storage="_Oc_parameters", DbType="NVarChar(300)")]
		public string Oc_parameters
		{
			get
			{
				return this._Oc_parameters;
			}
			set
			{
				if ((this._Oc_parameters != value))
				{
					this.SendPropertyChanging();
					this._Oc_parameters = value;
					this.SendPropertyChanged("Oc_parameters");
				}
			}
		}
		
		[Column(Name="instrument_serial_number", Storage="_Instrument_serial_number", DbType="NVarChar(100)")]
		public string Instrument_serial_number
		{
			get
			{
				return this._Instrument_serial_number;
			}
			set
			{
				if ((this._Instrument_serial_number != value))
				{
					this.SendPropertyChanging();
					this._Instrument_serial_number = value;
					this.SendPropertyChanged("Instrument_serial_number");
				}
			}
		}
		
		[Association(Name="assay_run_chip_data", Storage="_Chip_datas", ThisKey="Assay_run_id", OtherKey="Assay_run_id", DeleteRule="NO ACTION")]
		public EntitySet<Chip_data> Chip_datas
		{
			get
			{
				return this._Chip_datas;
			}
			set
			{
				this._Chip_datas.Assign(value);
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

		private void attach_Chip_datas(Chip_data entity)
		{
			this.SendPropertyChanging();
			entity.Assay_run = this;
		}
		
		private void detach_Chip_datas(Chip_data entity)
		{
			this.SendPropertyChanging();
			entity.Assay_run = null;
		}
	}
}
