/*
 * Turns a set of user-chosen filter flags and values into SQL Server Compact query text for assay
 * runs, chips and their results. Callers set the public fields, then call select_query_string,
 * which asks where_string for a WHERE clause and wraps it in one of two SELECT statements. Text
 * values are pasted into the SQL as quoted literals through sql_text, while dates and the
 * sample-name pattern go out as SqlCeParameter objects that the caller must attach to the command.
 * Two extra builders make fixed queries for one run's raw data and for graph data of chosen chips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace measure
{
    public class query_options
    {
        top_level_object tlo1;
        /// <summary>
        /// Master switch for the four run selectors below (latest_run, date, run_number,
        /// last_runs); when false, none of them adds a condition whatever its own flag says.
        /// </summary>
        public bool scope;
        public bool latest_run;
        public bool date;
        public bool last_runs;
        /// <summary>
        /// Count of newest runs used only when last_runs is set.
        /// </summary>
        public int run_amount;
        /// <summary>
        /// Sent as parameters rather than pasted into the text, so their values keep their DateTime
        /// type.
        /// </summary>
        public DateTime begin_date;
        public DateTime end_date;

        public bool run_number;
        /// <summary>
        /// Kept as strings and written into the SQL as quoted literals.
        /// </summary>
        public string begin_run_number;
        public string end_run_number;
        public bool analyte;
        public List<string> analyte_list;

        public bool sample;
        /// <summary>
        /// Each of these control flags adds one or more user_sample_type codes to a single OR group
        /// in where_string.
        /// </summary>
        public bool positive_control;
        public bool negative_control;
        public bool qualitative;
        public bool ad;
		public bool optical_control;
        public bool gt_xx_control;
        public bool mpx_p_p;
        public bool mpx_n_p;
        public bool mpx_p_n;
        public bool mpx_n_n;
		 
        public bool automatic;
        public bool lot;
        public string lot_id;
        public bool operaattori;
        public List<string> operator_list;
        /// <summary>
        /// Enables the contains-style sample_name filter that uses word_in_sample_name.
        /// </summary>
        public bool b_word_in_sample_name;
        public string word_in_sample_name;
        public List<string> instrument_list;
        public bool instrument;
        /// <summary>
        /// Master switch; with it on but none of chip_position_1 to chip_position_4 set, no chip
        /// condition is added.
        /// </summary>
        public bool chip_position;
        public bool chip_position_1;
        public bool chip_position_2;
        public bool chip_position_3;
        public bool chip_position_4;
        public bool include_graph;

        /// <summary>
        /// Creates the three lists empty so the Count checks in where_string never see null; every
        /// bool filter starts false.
        /// </summary>
        public query_options(top_level_object p_god)
        {
            tlo1 = p_god;
            operator_list = new List<string>();
            instrument_list = new List<string>();
            analyte_list = new List<string>();
            automatic = false;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one SQL string literal, e.g. it's
        /// becomes it''s; null becomes an empty string, giving the literal ''.
        /// </summary>
        private static string sql_text(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Collects one parenthesized condition per active filter and joins them with AND; the date
        /// and sample-name filters also add their SqlCeParameter to parameter_list. When qc is set
        /// and no control flag is on, this call sets control fields on the object, and later calls
        /// see the changed values.
        /// </summary>
        public string where_string(
            main_form main_form1,
            bool qc,
            out List<SqlCeParameter> parameter_list,
            report.report_type rt)
        {
            List<string> where_list = new List<string>();
            parameter_list = new List<SqlCeParameter>();

            if (scope)
            {
                if (latest_run)
                {
                    // Only the newest run is matched, by exact run number.
                    string run_number = measure.assay_run.GetLatestRunNumber();
                    where_list.Add("(run_number = '" + sql_text(run_number) + "')");
                }
                if (date)
                {
                    string s_begin_date = begin_date.ToString();
                    string s_end_date = end_date.ToString();

                    string ss =
                        "( run_started >= @run_started_begin AND   run_started <= @run_started_end) ";
                    where_list.Add(ss);

                    parameter_list.Add(new SqlCeParameter("@run_started_begin", begin_date));
                    parameter_list.Add(new SqlCeParameter("@run_started_end", end_date));
                }
                if (run_number)
                {
                    // Inclusive range on both ends; a null bound becomes '' through sql_text.
                    string ss =
                        "( run_number >= '" + sql_text(begin_run_number) + "' AND   " +
                        "run_number <= '" + sql_text(end_run_number) + "')";
                    where_list.Add(ss);

                }
                if (last_runs)
                {
                    string run_number1;
                    string run_number2;
                    // run_number1 is the oldest and run_number2 the newest of the latest
                    // run_amount runs, so the range between them selects those runs. The qc flag
                    // is passed through to the lookup.
                    assay_run.GetLatestNRunNumbers(run_amount, out run_number1, out run_number2, qc);
                    string ss =
                        "( run_number >= '" + sql_text(run_number1) + "' AND   " +
                        "run_number <= '" + sql_text(run_number2) + "')";
                    where_list.Add(ss);
                }
            }

            if (analyte)
            {
                // With the flag on but the list empty, no analyte condition is added, so all
                // analytes pass. The operator and instrument filters below work the same way.
                if (analyte_list.Count > 0)
                {
                    string ss = "(";
                    for (int i = 0; i < analyte_list.Count; i++)
                    {
                        if (i == 0)
                        {
                            ss += "analyte.name = '" + sql_text(analyte_list[i]) + "' ";
                        }
                        else
                        {
                            ss += " OR analyte.name = '" + sql_text(analyte_list[i]) + "' ";
                        }
                    }
                    ss += ")";
                    where_list.Add(ss);
                }
            }

            // A QC query with no control chosen defaults to positive, negative and optical
            // controls. Tracing that default gives (user_sample_type = '4' OR user_sample_type2 =
            // '4' OR user_sample_type = '3' OR user_sample_type2 = '3' OR user_sample_type =
            // '10').
            if (qc && !positive_control && !negative_control && !optical_control && !gt_xx_control && !ad)
            {
                positive_control = true;
                negative_control = true;
                optical_control = true;
                gt_xx_control = false;
            }
            if (positive_control || negative_control || qualitative || ad || optical_control || gt_xx_control)
            {
                // ss starts as "(", so a Length above 1 means an earlier term exists and the next
                // one needs a leading OR.
                string ss = "(";
                if (positive_control)
                {
                    ss += "user_sample_type = '4'";
					// Positive, negative and qualitative also match on user_sample_type2, while
					// optical, ad and the gt_xx codes test user_sample_type only.
					ss += " OR user_sample_type2 = '4'";

				}
				if (negative_control)
                {
                    if (ss.Length > 1)
                    {
                        ss += " OR user_sample_type = '3'";
                    }
                    else
                    {
                        ss += "user_sample_type = '3'";
                    }
					ss += " OR user_sample_type2 = '3'";
                }
				if (optical_control)
				{
					if (ss.Length > 1)
					{
						ss += " OR user_sample_type = '10'";
					}
					else
					{
						ss += "user_sample_type = '10'";
					}
				}
				if (qualitative)
                {
                    if (ss.Length > 1)
                    {
                        ss += " OR (user_sample_type = '1')";
                    }
                    else
                    {
                        ss += " (user_sample_type = '1')";
                    }
					ss += " OR (user_sample_type2 = '1')";
				}
				if (ad)
                {
                    if (ss.Length > 1)
                    {
                        ss += " OR (user_sample_type = '2')";
                    }
                    else
                    {
                        ss += " (user_sample_type = '2')";
                    }
                }
                // gt_xx_control alone adds three codes, '7', '8' and '9', as three separate OR
                // terms.
                if (gt_xx_control)
                {
                    if (ss.Length > 1)
                    {
                        ss += " OR (user_sample_type = '7')";
                    }
                    else
                    {
                        ss += " (user_sample_type = '7')";
                    }
                }
                if (gt_xx_control)
                {
                    if (ss.Length > 1)
                    {
                        ss += " OR (user_sample_type = '8')";
                    }
                    else
                    {
                        ss += " (user_sample_type = '8')";
                    }
                }
                if (gt_xx_control)
                {
                    if (ss.Length > 1)
                    {
                        ss += " OR (user_sample_type = '9')";
                    }
                    else
                    {
                        ss += " (user_sample_type = '9')";
                    }
                }
                ss += ")";
                where_list.Add(ss);
            }

            if (lot)
            {
                string ss =
                    "( chip_data.lot_id = '" + sql_text(lot_id)  + "') ";
                where_list.Add(ss);
            }


            // operator
            if (operaattori)
            {
                if (operator_list.Count > 0)
                {
                    string ss = "(";
                    for (int i = 0; i < operator_list.Count; i++)
                    {
                        if (i == 0)
                        {
                            ss += "operator_name = '" + sql_text(operator_list[i]) + "' ";
                        }
                        else
                        {
                            ss += " OR operator_name = '" + sql_text(operator_list[i]) + "' ";
                        }
                    }
                    ss += ")";
                    where_list.Add(ss);
                }
            }
            // sample name includes string
            if (b_word_in_sample_name)
            {
                where_list.Add("(sample_name LIKE @word_in_sample_name )");

                // Removing % and _ keeps the user's text from acting as LIKE wildcards; wrapping
                // it in % makes a contains match, e.g. a_b% becomes %ab%.
                string sample_name_pattern = word_in_sample_name;
                sample_name_pattern = sample_name_pattern.Replace("%", "");
                sample_name_pattern = sample_name_pattern.Replace("_", "");
                sample_name_pattern = "%" + sample_name_pattern + "%";
                parameter_list.Add(new SqlCeParameter("@word_in_sample_name", sample_name_pattern));
            }

            if (instrument)
            {
                if (instrument_list.Count > 0)
                {
                    string ss = "(";
                    for (int i = 0; i < instrument_list.Count; i++)
                    {
                        if (i == 0)
                        {
                            ss += "instrument_name = '" + sql_text(instrument_list[i]) + "' ";
                        }
                        else
                        {
                            ss += " OR instrument_name = '" + sql_text(instrument_list[i]) + "' ";
                        }
                    }
                    ss += ")";
                    where_list.Add(ss);
                }
            }
            if (chip_position)
            {
                if (
                    chip_position_1 ||
                    chip_position_2 ||
                    chip_position_3 ||
                    chip_position_4)
                {
                    // Same leading-OR scheme as the sample type group; e.g. positions 2 and 4 give
                    // "( chip_position = '2' OR chip_position = '4')".
                    string ss = "(";
                    if (chip_position_1)
                    {
                        if (ss.Length > 1)
                        {
                            ss += " OR chip_position = '1'";
                        }
                        else
                        {
                            ss += " chip_position = '1'";
                        }
                    }
                    if (chip_position_2)
                    {
                        if (ss.Length > 1)
                        {
                            ss += " OR chip_position = '2'";
                        }
                        else
                        {
                            ss += " chip_position = '2'";
                        }
                    }
                    if (chip_position_3)
                    {
                        if (ss.Length > 1)
                        {
                            ss += " OR chip_position = '3'";
                        }
                        else
                        {
                            ss += " chip_position = '3'";
                        }
                    }
                    if (chip_position_4)
                    {
                        if (ss.Length > 1)
                        {
                            ss += " OR chip_position = '4'";
                        }
                        else
                        {
                            ss += " chip_position = '4'";
                        }
                    }
                    ss += ")";
                    where_list.Add(ss);
                }
            }

			// Outside QC, the archives report leaves out rows with user_sample_type '10', the code
			// the optical_control flag selects.
			if (!qc && rt == report.report_type.archives)
			{
                where_list.Add(" user_sample_type != '10' ");
            }

            {
                // Added unconditionally, so where_list always has at least this entry, only
                // finished runs are returned, and the result always starts with " WHERE ".
                string ss = " (run_finished = 'true') ";
                where_list.Add(ss);
            }

            string where = "";

            if (where_list.Count > 0)
            {
                where += " WHERE ";
            }

            // All conditions are combined with AND; alternatives exist only inside each
            // parenthesized OR group.
            for (int i = 0; i < where_list.Count; i++)
            {
                if (i > 0)
                {
                    where += " AND ";
                }
                where += where_list[i];
            }

            return where;
        }

        /// <summary>
        /// Builds the WHERE clause first so parameter_list is filled before the SELECT text is
        /// chosen; main_form1, qc and rt pass straight through to where_string.
        /// </summary>
        public string select_query_string(
            main_form main_form1,
            bool qc,
            bool raw_data, 
            out List<SqlCeParameter> parameter_list,
            report.report_type rt)
        {
            string where = where_string(main_form1, qc, out parameter_list, rt);
            string query = "";
            if (raw_data)
            {
                // Raw mode joins only the per-cycle data table, one row per stored data point of
                // each run.
                query +=
                    "SELECT * FROM assay_run INNER JOIN assay_run_data ON assay_run.assay_run_id = assay_run_data.assay_run_id ";
            }
            else
            {
                // The analyte join accepts either of the lot's two analyte slots, so a lot with
                // two analytes can produce one row per analyte for the same chip.
                query +=
                    "SELECT * FROM assay_run" +
                    " INNER JOIN chip_data" +
					"        ON assay_run.assay_run_id = chip_data.assay_run_id" +
					
					" INNER JOIN lot" +
					"              ON chip_data.lot_id = lot.lot_id" +
					
					" INNER JOIN analyte" +
					"          ON (lot.analyte_id1 = analyte.analyte_id) OR (lot.analyte_id2 = analyte.analyte_id)" +
					
					" INNER JOIN assay_run_result" +
					" ON chip_data.chip_result_id = assay_run_result.result_id ";
            }
            // The WHERE text begins with a space, so it can follow the join text directly.
            query += where;
            if (raw_data)
            {
                // The order matches select_raw_data_query_string, so both raw-data queries return
                // rows in the same sequence.
                query += " ORDER BY Cycle, chi, lab;";
            }
            else
            {
                query += " ORDER BY run_started ASC, chip_position;";
            }
            return query;
        }

        /// <summary>
        /// Returns raw data rows for a single run, with the run id quoted through sql_text.
        /// </summary>
        public string select_raw_data_query_string(string assay_run_id)
        {
            return
                "SELECT * FROM assay_run_data where assay_run_id = '" +
                sql_text(assay_run_id) + "'" +
                " ORDER BY Cycle, chi, lab;";
        }

        /// <summary>
        /// Each entry of lstChipIDs is expected as "runid;position", split on ';' into a run id and
        /// a chip position; lstAssayRunIDs is not read. The fixed conditions exclude sample_type 5
        /// and results 5 and 6.
        /// </summary>
        public string select_graph_data_query_string(ArrayList lstAssayRunIDs, ArrayList lstChipIDs)
        {
            string whereClause = "WHERE (sample_type <> 5) AND (result <> 5) AND (result <> 6) AND (";
            foreach (string id in lstChipIDs)
            {
                string[] tmp = id.Split(';');
                // Each chip adds an AND pair followed by " OR ", and all pairs sit inside the
                // parenthesis opened above.
                whereClause += "(assay_run.assay_run_id='" + sql_text(tmp[0].ToString()) + "' AND chip_data.chip_position='" + sql_text(tmp[1].ToString()) + "') OR ";
            }
            // Cuts the trailing " OR " (four characters). For ["12;3"] the clause ends in AND
            // ((assay_run.assay_run_id='12' AND chip_data.chip_position='3')).
            whereClause = whereClause.Remove(whereClause.Length - 4, 4);
            whereClause += ")";
            // Uses nested join syntax: lot joins chip_data on lot_id, and that pair joins the
            // results on run id and chip number = chip position. The RIGHT OUTER JOIN then keeps
            // assay_run as the outer side.
            return
            "SELECT * FROM assay_run_result INNER JOIN lot INNER JOIN chip_data ON lot.lot_id = chip_data.lot_id ON assay_run_result.assay_run_id = chip_data.assay_run_id AND assay_run_result.chip_number = chip_data.chip_position RIGHT OUTER JOIN assay_run ON assay_run_result.assay_run_id = assay_run.assay_run_id " + whereClause +
            " ORDER BY assay_run.run_number ASC, chip_data.chip_position;";
        }
    }
}
