/*
 * Writes each chip's conclusions for a finished run into the assay_run_result table through a
 * typed adapter. The constructor loads the whole existing table with GetData. add_run_results then
 * appends one row per existing chip that already has a chip_data row, linking it through that
 * row's chip_result_id and the 1-based chip number. Conclusions, label values and analyte names
 * are taken from positivity_list at the chip's 0-based index. add_test_run calls it after
 * assay_run_data has stored the readings, sharing the same chip_data lookup.
 */
using System;
using System.Collections.Generic;
using static measure.db;
using log4net;

namespace measure
{
    class assay_run_result
    {
		private top_level_object tlo1;
		private dbTableAdapters.assay_run_resultTableAdapter adapter;
		public assay_run_resultDataTable table;

		/// <summary>
		/// Has an empty body, so calling it changes nothing.
		/// </summary>
		public static void UpdateToNChannels()
        {
        }

		public assay_run_result(top_level_object p_god)
		{
			tlo1 = p_god;
			adapter = new dbTableAdapters.assay_run_resultTableAdapter();
			adapter.Connection.ConnectionString = DatabaseConfig.db_connection_string;
			table = adapter.GetData();
		}
		

        public enum error { ok, record_not_found, db_exception };
        
        /// <summary>
        /// chip_params needs at least n_chips entries and positivity_list an entry for each
        /// existing chip below n_chips; an empty positivity_list returns ok without writing
        /// anything.
        /// </summary>
        public error add_run_results(assay_runRow run_row, List<conclusions.pos_item> positivity_list, device dev, chip_params[] chip_params, int n_chips, chip_data chip_data1)
		{
			try
			{
				if (positivity_list.Count == 0) return error.ok;
				for (int chip = 0; chip < n_chips; chip++)
				{
					if (chip_params[chip].exists)
					{
						chip_dataRow data_run_row = chip_data1.find_chip_data(run_row, chip + 1);

						if (data_run_row != null)
						{
							assay_run_resultRow r1 = (assay_run_resultRow)table.NewRow();
							r1.assay_run_id = run_row.assay_run_id;
							r1.chip_number = chip + 1;
							r1.created_date = DateTime.Now;
							r1.final_conclusion = (int)positivity_list[chip].conclusion;
							r1.label1_conclusion = (int)positivity_list[chip].pos_label1;
							r1.label1_value = positivity_list[chip].label1_value;
							r1.label2_conclusion = (int)positivity_list[chip].pos_label2;
							r1.label2_value = positivity_list[chip].label2_value;
							r1.label3_value = positivity_list[chip].label3_value;
							r1.label3_conclusion = (int)positivity_list[chip].pos_label3;
							r1.result_id = data_run_row.chip_result_id;
							r1.updated_by = UserCredentials.userName;
							r1.updated_date = DateTime.Now;
							r1.analyte1_name = positivity_list[chip].analyte_type1; 
							r1.analyte2_name = positivity_list[chip].analyte_type2;
							r1.analyte3_name = positivity_list[chip].analyte_type3;
							table.Rows.Add(r1);
							// Each row is saved as soon as it is added, so rows written before a
							// later failure stay in the database.
							adapter.Update(table);
						}
					}
				}

			}
			catch (Exception e)
			{
				// Any failure, such as an index past the end of positivity_list, comes back as
				// db_exception without being logged.
				return error.db_exception;
			}
			return error.ok;
        }
    }
}
