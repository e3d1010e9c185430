using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlServerCe;
using log4net;
using static measure.db;

namespace measure
{
    [Obsolete]
    public partial class assay_run_data
    {
        /// <summary>
        /// What add_run_data returns.
        /// </summary>
        [Obsolete]
        public enum error { ok, record_not_found, db_exception };
        private top_level_object tlo1;
		private dbTableAdapters.assay_run_dataTableAdapter adapter;
		public assay_run_dataDataTable table;

		public assay_run_data(top_level_object p_god)
		{
			tlo1 = p_god;
			adapter = new dbTableAdapters.assay_run_dataTableAdapter();
			adapter.Connection.ConnectionString = DatabaseConfig.db_connection_string;
			table = new assay_run_dataDataTable();
		}

		/// <summary>
		/// Stores every result of the run, each under the chip_result_id of its chip's data row;
		/// results of a chip without a data row are not stored.
		/// </summary>
		public error add_run_data(assay_runRow run_row, List<result> result_list, List<conclusions.pos_item> positivity_list, device dev, chip_data chip_data1)
		{
			try
			{
				foreach (int chip in result_list.Select(r => r.chip).Distinct())
				{
					chip_dataRow chip_row = chip_data1.find_chip_data(run_row, chip);
					if (chip_row == null)
						continue;
					Database.DatabaseUtils.AddAssayRunDataObjects(new Database.Chip_data
					{
						Assay_run_id = run_row.assay_run_id,
						Chip_result_id = chip_row.chip_result_id,
						Chip_position = chip_row.chip_position
					}, result_list);
				}
			}
			catch (Exception e)
			{
				dev.RunLog("PC: Exception: " + e.Message + " " + e.StackTrace);
				return error.db_exception;
			}
			return error.ok;
		}

		/// <summary>
		/// The raw reading of the run's chip, label and cycle; null when there is none.
		/// </summary>
		public assay_run_dataRow find_assay_run_data(string assay_run_id, short chip, int label, int cycle)
		{
			table.Clear();
			using (SqlCeDataAdapter a = new SqlCeDataAdapter("SELECT * FROM assay_run_data WHERE assay_run_id = @assay_run_id AND Chi = @chip AND Lab = @label AND Cycle = @cycle", DatabaseConfig.db_connection_string))
			{
				a.SelectCommand.Parameters.AddWithValue("@assay_run_id", assay_run_id);
				a.SelectCommand.Parameters.AddWithValue("@chip", chip);
				a.SelectCommand.Parameters.AddWithValue("@label", label);
				a.SelectCommand.Parameters.AddWithValue("@cycle", cycle);
				a.Fill(table);
			}
			return table.Count > 0 ? table[0] : null;
		}
    }
}
