using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using log4net;
using static measure.db;

namespace measure
{
    [Obsolete]
    public partial class assay_run_data
    {
        /// <summary>
        /// Kept only so existing references still compile; the type is marked obsolete.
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
				table.Clear();
				foreach (result r in result_list)
				{
					chip_dataRow chip_row = chip_data1.find_chip_data(run_row, r.chip);
					if (chip_row == null)
						continue;
					assay_run_dataRow t_row = table.Newassay_run_dataRow();
					t_row.created_date = DateTime.Now;
					t_row.updated_by = UserCredentials.userName;
					t_row.updated_date = t_row.created_date;
					t_row.assay_run_id = run_row.assay_run_id;
					t_row.data_id = chip_row.chip_result_id;
					t_row.valid_result = r.valid_result ? 1 : 0;
					t_row.Signal = r.signal;
					t_row.Cycle = r.cycle;
					t_row.Chi = r.chip;
					t_row.label_name = r.label_name;
					t_row.Lab = r.label;
					t_row.Block1 = r.block1;
					t_row.Block2 = r.block2;
					t_row.Block3 = r.block3;
					t_row.Cic = r.cir;
					t_row.Conveyor = r.conveyor;
					t_row.Effi = r.effi;
					t_row.EmF = r.emf;
					t_row.Etime = r.etime;
					t_row.ExF = r.exf;
					t_row.Light = r.light;
					t_row.Measure = r.measure;
					t_row.Peltier = r.peltier;
					t_row.Sealer = r.sealer;
					table.Addassay_run_dataRow(t_row);
				}
				adapter.Update(table);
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
