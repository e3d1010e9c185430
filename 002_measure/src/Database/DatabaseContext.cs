/*
 * Gives typed access to the mapped tables of the SQL CE database through one LINQ to SQL context.
 * Queries and inserts made through any of its table properties share this context's connection and
 * change tracking. SubmitChanges writes what they have collected in one call.
 */
namespace measure.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data.SqlServerCe;

    /// <summary>
    /// LINQ to SQL context over the program's database. It is given a SqlCeConnection, so that
    /// LINQ to SQL writes SQL CE's dialect and its commands run through that connection.
    /// </summary>
    public partial class DatabaseContext : global::System.Data.Linq.DataContext
    {
        /// <summary>
        /// Built once from the mapping attributes on the entity classes and shared by every
        /// context, so the mapping is not read again for each new context.
        /// </summary>
        private static global::System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// The string is a connection string. It is wrapped in a new SqlCeConnection for each
        /// context, so contexts do not share a connection.
        /// </summary>
        public DatabaseContext(string connection) :
                base(new SqlCeConnection(connection), mappingSource)
        {
        }

        /// <summary>
        /// GetTable returns this context's table for the entity type. Rows inserted through it are
        /// written only when SubmitChanges is called on the same context.
        /// </summary>
        public Table<Lot> Lots
        {
            get
            {
                return this.GetTable<Lot>();
            }
        }

        public Table<Assay_run> Assay_runs
        {
            get
            {
                return this.GetTable<Assay_run>();
            }
        }

        public Table<Chip_data> Chip_datas
        {
            get
            {
                return this.GetTable<Chip_data>();
            }
        }

        public Table<Assay_run_data> Assay_run_datas
        {
            get
            {
                return this.GetTable<Assay_run_data>();
            }
        }

        public Table<Assay_run_result> Assay_run_results
        {
            get
            {
                return this.GetTable<Assay_run_result>();
            }
        }

        public Table<Counter> Counters
        {
            get
            {
                return this.GetTable<Counter>();
            }
        }

        public Table<Device> Devices
        {
            get
            {
                return this.GetTable<Device>();
            }
        }

        public Table<Chip> Chips
        {
            get
            {
                return this.GetTable<Chip>();
            }
        }

        public Table<Analyte> Analytes
        {
            get
            {
                return this.GetTable<Analyte>();
            }
        }

        public Table<Assay> Assays
        {
            get
            {
                return this.GetTable<Assay>();
            }
        }

        public Table<Configuration> Configurations
        {
            get
            {
                return this.GetTable<Configuration>();
            }
        }
    }
}
