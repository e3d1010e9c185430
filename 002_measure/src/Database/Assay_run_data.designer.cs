using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System;

namespace measure.Database {
	[Table(Name="assay_run_data")]
	public class Assay_run_data
	{
		private System.Guid _Assay_run_id;
		
		private System.Nullable<int> _ExF;
		
		private System.Nullable<int> _EmF;
		
		private System.Nullable<int> _Cycle;
		
		private System.Nullable<int> _Cic;
		
		private System.Nullable<int> _Lab;
		
		private System.Nullable<int> _Chi;
		
		private System.Nullable<double> _Signal;
		
		private System.Nullable<double> _Light;
		
		private System.Nullable<int> _Flash;
		
		private System.Nullable<double> _Effi;
		
		private System.Nullable<double> _Etime;
		
		private System.Nullable<double> _Block1;
		
		private System.Nullable<double> _Block2;
		
		private System.Nullable<double> _Block3;
		
		private System.Nullable<double> _Peltier;
		
		private System.Nullable<double> _Conveyor;
		
		private System.Nullable<double> _Sealer;
		
		private System.Nullable<double> _Measure;
		
		private System.DateTime _Created_date;
		
		private System.DateTime _Updated_date;
		
		private string _Updated_by;
		
		private System.Nullable<System.Guid> _Data_id;
		
		private string _Label_name;
		
		private System.Nullable<int> _Valid_result;
		
		private System.Nullable<double> _Corrected_signal;
		
		private System.Nullable<short> _Pcr_cycle;

		public Assay_run_data()
		{
		}
		
		[Column(Name="assay_run_id", Storage="_Assay_run_id", DbType="UniqueIdentifier NOT NULL")]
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
					this._Assay_run_id = value;
				}
			}
		}
		
		[Column(Storage="_ExF", DbType="Int")]
		public System.Nullable<int> ExF
		{
			get
			{
				return this._ExF;
			}
			set
			{
				if ((this._ExF != value))
				{
					this._ExF = value;
				}
			}
		}
		
		[Column(Storage="_EmF", DbType="Int")]
		public System.Nullable<int> EmF
		{
			get
			{
				return this._EmF;
			}
			set
			{
				if ((this._EmF != value))
				{
					this._EmF = value;
				}
			}
		}
		
		[Column(Storage="_Cycle", DbType="Int")]
		public System.Nullable<int> Cycle
		{
			get
			{
				return this._Cycle;
			}
			set
			{
				if ((this._Cycle != value))
				{
					this._Cycle = value;
				}
			}
		}
		
		[Column(Storage="_Cic", DbType="Int")]
		public System.Nullable<int> Cic
		{
			get
			{
				return this._Cic;
			}
			set
			{
				if ((this._Cic != value))
				{
					this._Cic = value;
				}
			}
		}
		
		[Column(Storage="_Lab", DbType="Int")]
		public System.Nullable<int> Lab
		{
			get
			{
				return this._Lab;
			}
			set
			{
				if ((this._Lab != value))
				{
					this._Lab = value;
				}
			}
		}
		
		[Column(Storage="_Chi", DbType="Int")]
		public System.Nullable<int> Chi
		{
			get
			{
				return this._Chi;
			}
			set
			{
				if ((this._Chi != value))
				{
					this._Chi = value;
				}
			}
		}
		
		[Column(Storage="_Signal", DbType="Float")]
		public System.Nullable<double> Signal
		{
			get
			{
				return this._Signal;
			}
			set
			{
				if ((this._Signal != value))
				{
					this._Signal = value;
				}
			}
		}
		
		[Column(Storage="_Light", DbType="Float")]
		public System.Nullable<double> Light
		{
			get
			{
				return this._Light;
			}
			set
			{
				if ((this._Light != value))
				{
					this._Light = value;
				}
			}
		}
		
		[Column(Storage="_Flash", DbType="Int")]
		public System.Nullable<int> Flash
		{
			get
			{
				return this._Flash;
			}
			set
			{
				if ((this._Flash != value))
				{
					this._Flash = value;
				}
			}
		}
		
		[Column(Storage="_Effi", DbType="Float")]
		public System.Nullable<double> Effi
		{
			get
			{
				return this._Effi;
			}
			set
			{
				if ((this._Effi != value))
				{
					this._Effi = value;
				}
			}
		}
		
		[Column(Storage="_Etime", DbType="Float")]
		public System.Nullable<double> Etime
		{
			get
			{
				return this._Etime;
			}
			set
			{
				if ((this._Etime != value))
				{
					this._Etime = value;
				}
			}
		}
		
		[Column(Storage="_Block1", DbType="Float")]
		public System.Nullable<double> Block1
		{
			get
			{
				return this._Block1;
			}
			set
			{
				if ((this._Block1 != value))
				{
					this._Block1 = value;
				}
			}
		}
		
		[Column(Storage="_Block2", DbType="Float")]
		public System.Nullable<double> Block2
		{
			get
			{
				return this._Block2;
			}
			set
			{
				if ((this._Block2 != value))
				{
					this._Block2 = value;
				}
			}
		}
		
		[Column(Storage="_Block3", DbType="Float")]
		public System.Nullable<double> Block3
		{
			get
			{
				return this._Block3;
			}
			set
			{
				if ((this._Block3 != value))
				{
					this._Block3 = value;
				}
			}
		}
		
		[Column(Storage="_Peltier", DbType="Float")]
		public System.Nullable<double> Peltier
		{
			get
			{
				return this._Peltier;
			}
			set
			{
				if ((this._Peltier != value))
				{
					this._Peltier = value;
				}
			}
		}
		
		[Column(Storage="_Conveyor", DbType="Float")]
		public System.Nullable<double> Conveyor
		{
			get
			{
				return this._Conveyor;
			}
			set
			{
				if ((this._Conveyor != value))
				{
					this._Conveyor = value;
				}
			}
		}
		
		[Column(Storage="_Sealer", DbType="Float")]
		public System.Nullable<double> Sealer
		{
			get
			{
				return this._Sealer;
			}
			set
			{
				if ((this._Sealer != value))
				{
					this._Sealer = value;
				}
			}
		}
		
		[Column(Storage="_Measure", DbType="Float")]
		public System.Nullable<double> Measure
		{
			get
			{
				return this._Measure;
			}
			set
			{
				if ((this._Measure != value))
				{
					this._Measure = value;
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
					this._Created_date = value;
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
					this._Updated_date = value;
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
					this._Updated_by = value;
				}
			}
		}
		
		[Column(Name="data_id", Storage="_Data_id", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> Data_id
		{
			get
			{
				return this._Data_id;
			}
			set
			{
				if ((this._Data_id != value))
				{
					this._Data_id = value;
				}
			}
		}

		[Column(Name="label_name", Storage="_Label_name", DbType="NVarChar(10)")]
		public string Label_name
		{
			get
			{
				return this._Label_name;
			}
			set
			{
				if ((this._Label_name != value))
				{
					this._Label_name = value;
				}
			}
		}
		
		[Column(Name="valid_result", Storage="_Valid_result", DbType="Int")]
		public System.Nullable<int> Valid_result
		{
			get
			{
				return this._Valid_result;
			}
			set
			{
				if ((this._Valid_result != value))
				{
					this._Valid_result = value;
				}
			}
		}
		
		[Column(Storage="_Corrected_signal", DbType="Float")]
		public System.Nullable<double> Corrected_signal
		{
			get
			{
				return this._Corrected_signal;
			}
			set
			{
				if ((this._Corrected_signal != value))
				{
					this._Corrected_signal = value;
				}
			}
		}
		
		[Column(Storage="_Pcr_cycle", DbType="SmallInt")]
		public System.Nullable<short> Pcr_cycle
		{
			get
			{
				return this._Pcr_cycle;
			}
			set
			{
				if ((this._Pcr_cycle != value))
				{
					this._Pcr_cycle = value;
				}
			}
		}
	}
}
