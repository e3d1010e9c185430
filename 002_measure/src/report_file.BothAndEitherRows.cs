/*
 * Writes one test record from a SqlCeResultSet into sheet 1 of the FlexCel workbook `excelFile`.
 * There are QC, automatic and archive variants for the multiplex "either" and "both" layouts, and
 * a two-row layout for ad1 archives. Each method copies cell formats from the template row at
 * `firstReportRowIndex`, fills its columns, and records the assay run id and run;position keys in
 * `assayRunIDList` and `chipIDList`. For graphable results it optionally adds a graph row through
 * `graph_sheet_row`, then advances `reportRowIndex`. The methods share `reportRowIndex`,
 * `graphReportRowIndex` and `previous_run_number` across calls, so records must be fed one at a
 * time in report order with the reader already positioned on a row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using FlexCel.Core;
using FlexCel.XlsAdapter;
using measure.conclusions;


namespace measure
{
    public partial class report_file
    {
        /// <summary>
        /// Fills columns 1 to 14 of the current row for an "either" QC report, formatting the
        /// concentration with `get_label_value_either`. Unlike the automatic and archive variants,
        /// it also updates the result counters, `totalRowCount` and `rowItemList`. The sample name
        /// is always written here because there is no `send_to_tech_support` switch.
        /// </summary>
        private void add_row_multiplex_either_qc(SqlCeResultSet reader,
            report.report_assay_type rat_add)
        {
            // Nothing is assigned to this item before it is appended at the end, so `rowItemList`
            // gains exactly one entry per QC row written.
            row_item row = new row_item();
            // Every cell write below targets sheet 1, and this is set before any of them. After
            // each graph call the sheet is selected again, because later writes must not land on
            // whatever sheet the graph code left active.
            excelFile.ActiveSheet = 1;

            // copy "template" cell formatting to current row
            // this is required to get 1_color_background to show alternatingly by row
            for (int col = 1; col <= 15; col++)
            {
                // The format index is read from the template row and applied to the same column of
                // the current row, for columns 1 to 15 only. Later `SetCellValue` calls keep that
                // format, which is how the template's alternating background carries down.
                int fmt = excelFile.GetCellFormat(firstReportRowIndex, col);
                excelFile.SetCellFormat(reportRowIndex, col, fmt);
            }

            // COLUMN 1: RUN#
            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());

            // COLUMN 2: OP
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            // COLUMN 3: SAMPLE
            excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);

            // COLUMN 4: INSTRUMENT
            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());

            // COLUMN 5: CHIP POSITION
            excelFile.SetCellValue(reportRowIndex, 5, reader["chip_position"].ToString());

            // COLUMN 6: LOT ID
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"].ToString());

            // COLUMN 7: CHIP SERIAL #
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            // get prm1 and prm2 values
            string prm1 = (string)reader["param1"];
            // Both parameter columns are cast directly to string, so a DBNull in either would
            // raise `InvalidCastException` before any later column is written.
            string prm2 = (string)reader["param2"];

            // COLUMN 8: SAMPLE TYPE
            short this_user_sample_type = (short)e_user_sample_type.unknown_qualitative;
            // When user_sample_type is DBNull, both the numeric value and the text fall back to 1 (unknown).
            // The counters and the QC text then treat the sample as unknown.
            string sample_type_str = "1";
            if (reader["user_sample_type"] != DBNull.Value)
            {
                // The unboxing cast requires the column to come back as a 16-bit integer. The
                // numeric value feeds the QC text and `IncrementCounters`, and the string form
                // feeds the sample-type text.
                this_user_sample_type = (short)reader["user_sample_type"];
                sample_type_str = (reader["user_sample_type"]).ToString();
            }
            // This flag is fixed to true and is passed to both `device.sample_type_str` and
            // `conclusion.get_report_text`, so every row is formatted as three-fold diluted.
            bool dilute_three_fold = true;

            // no longer showing prm1 and prm2 on spreadsheet
            sample_type_str = device.sample_type_str(sample_type_str, prm1, prm2,
                dilute_three_fold);
            // The value written is the text that `device.sample_type_str` built from the numeric
            // code and the two parameters, not the raw code read above.
            excelFile.SetCellValue(reportRowIndex, 8, sample_type_str);

            // COLUMN 9: CHIP EXP
            DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
            // Only month and year are shown, with no zero padding: a month of 3 produces "3/"
            // followed by the four-digit year.
            excelFile.SetCellValue(reportRowIndex, 9,
                (exp_date.Month.ToString() + "/" + exp_date.Year.ToString()));

            // COLUMN 10 is the notes column
            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

            // COLUMN 11: ASSAY
            string assay_name = reader["name"].ToString();
            // The assay name is converted with `ToString()`, so a DBNull would print as an empty
            // cell rather than throw.
            excelFile.SetCellValue(reportRowIndex, 11, assay_name);

            // COLUMN 12: RESULT
            short result = (short)reader["result"];
            // This is cast and unboxed like `result` and converted to `e_qc_result` only for the
            // column 14 text.
            short qc_result = (short)reader["qc_result"];

            // In this method the colour from `get_report_text` is overwritten by the QC call
            // before it is used, so only column 14 is painted and column 12 keeps its template
            // format.
            Color cell_color;
            bool missing_barcode_contr = (bool)reader["missing_barcode"];
            excelFile.SetCellValue(reportRowIndex, 12,
                conclusion.get_report_text((e_conclusion)result,
                prm1, prm2, out cell_color, dilute_three_fold, missing_barcode_contr));

            // COLUMN 13: CONC., 14: QC
            double raw_label_percent;
            // The display string goes to column 13. The raw percentage is not used again here,
            // because this variant calls the `graph_sheet_row` overload that takes no label value.
            string label_value_str = get_label_value_either(reader, out raw_label_percent);
            excelFile.SetCellValue(reportRowIndex, 13, label_value_str);

            // The QC text depends on both the QC outcome and the sample type. For a DBNull sample
            // type, the defaulted `unknown_qualitative` value is used.
            excelFile.SetCellValue(reportRowIndex, 14,
                conclusion.get_report_qc_text((e_qc_result)qc_result,
                (e_user_sample_type)this_user_sample_type, out cell_color));
            set_cell_color(reportRowIndex, 14, cell_color);

            // also a good idea to add graph here, in case user already misplaced the "graph"
            // sheet (accidentally deleted, etc.)
            if (queryOptions.include_graph)
            {
                // Failed, PCR-inhibited and missing-barcode results get no graph row, so the graph
                // sheet holds only results with a usable label value.
                if ((e_conclusion)result != e_conclusion.failed &&
                    (e_conclusion)result != e_conclusion.pcr_inhibition &&
                    !missing_barcode_contr)
                {
            		string this_run_number = reader["run_number"].ToString();
                    // The graph row index is relative to the first report row: when
                    // `graphReportRowIndex` equals `firstReportRowIndex`, the index is 0.
                    // `previous_run_number` is passed before it is updated, so the graph code can
                    // tell when the run changes.
                    graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex,
                        previous_run_number, reader, rat_add);
                    // The index only advances when a graph row is actually written, so skipped
                    // results leave no gaps on the graph sheet.
                    graphReportRowIndex += 1;
                    // This switches back to the report sheet after the graph call, so the writes
                    // that follow land on sheet 1.
                    excelFile.ActiveSheet = 1;
            	    // these are just flags for whether or not to print the page header
            	    if (this_run_number != previous_run_number)
            	    {
            	    	// The run number of the last graphed record is stored here and compared on
            	    	// the next graphed record.
            	    	previous_run_number = this_run_number;
            	    }
                }
            }

            // Each assay run id is recorded once, however many rows share it, so the list holds
            // distinct runs seen in this report.
            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }
            // The key joins run id and chip position with a semicolon; for example, run id 42 at
            // position 3 gives "42;3". A chip therefore counts once even if several assay rows
            // belong to it.
            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" +
                reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" +
                    reader["chip_position"].ToString());
            }

            // The counters are fields passed by reference and are classified from the sample type
            // and the result. Only the two QC methods in this document call this, so automatic and
            // archive rows do not affect the counts.
            IncrementCounters(this_user_sample_type, result, ref accurate_results,
                ref falsePositiveResultCount, ref falseNegativeResultCount,
                ref inconclusiveResultCount, ref failedResultCount);
            // Row height is refitted after all cells are filled, so wrapped notes or result text
            // stay visible.
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            // Both indices advance by one per record. `totalRowCount` is updated only by the QC
            // methods.
            reportRowIndex += 1;
            totalRowCount += 1;

            rowItemList.Add(row);
        }

        /// <summary>
        /// This "either" automatic layout writes the run number, operator and instrument into fixed
        /// header cells in column 2 of rows 14, 15 and 16. Those cells are rewritten on every call,
        /// so the last record processed wins. The per-row columns run from 1 to 11.
        /// </summary>
        private void add_row_multiplex_either_automatic(SqlCeResultSet reader, bool send_to_tech_support,
            report.report_assay_type rat_add)
        {
            // Sheet 1 is selected first because the previous call's graph write may have changed
            // the active sheet.
            excelFile.ActiveSheet = 1;

            // copy "template" cell formatting to current row
            // this is required to get 1_color_background to show alternatingly by row
            for (int col = 1; col <= 15; col++)
            {
                int fmt = excelFile.GetCellFormat(firstReportRowIndex, col);
                excelFile.SetCellFormat(reportRowIndex, col, fmt);
            }

            // HEADER: RUN #
            excelFile.SetCellValue(14, 2, reader["run_number"].ToString());

            // HEADER: OP
            excelFile.SetCellValue(15, 2, reader["operator_name"].ToString());

            // HEADER: INSTRUMENT
            excelFile.SetCellValue(16, 2, reader["instrument_name"].ToString());

            // COLUMN 1: SAMPLE
            if (!send_to_tech_support)
            {
                // When `send_to_tech_support` is true the sample name is left out, and the cell
                // keeps only its copied template format.
                excelFile.SetCellValue(reportRowIndex, 1, reader["sample_name"]);
            }

            // COLUMN 2: CHIP POSITION
            excelFile.SetCellValue(reportRowIndex, 2, mainReport.to_int(reader["chip_position"]));

            // COLUMN 3: LOT ID
            excelFile.SetCellValue(reportRowIndex, 3, reader["lot_id"]);

            // COLUMN 4: CHIP SERIAL #
            excelFile.SetCellValue(reportRowIndex, 4, chip_serial_number(reader));

            // get prm1 and prm2 values
            string prm1 = (string)reader["param1"];
            string prm2 = (string)reader["param2"];

            // COLUMN 5: SAMPLE TYPE
            string sample_type_str = "1";
            // This variant keeps only the text form of the sample type; the fallback "1" is used
            // when the column is DBNull.
            if (reader["user_sample_type"] != DBNull.Value)
            {
                sample_type_str = (reader["user_sample_type"]).ToString();
            }
            bool dilute_three_fold = true;

            // no longer showing prm1 and prm2 on spreadsheet
            sample_type_str = device.sample_type_str(sample_type_str, prm1, prm2,
                dilute_three_fold);
            // Column 5 receives the device-formatted sample-type text rather than the raw code.
            excelFile.SetCellValue(reportRowIndex, 5, sample_type_str);

            // COLUMN 6: CHIP EXP
            DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 6,
                (exp_date.Month.ToString() + "/" + exp_date.Year.ToString()));

            // COLUMN 7 is the notes column
            reportNotes.add_row(reader, excelFile, reportRowIndex, 7, rat_add);

            // COLUMN 8: ASSAY
            string assay_name = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 8, assay_name);

            // COLUMN 9: RESULT
            e_conclusion result = (e_conclusion)((short)reader["result"]);

            Color cell_color;
            bool missing_barcode_contr = (bool)reader["missing_barcode"];
            excelFile.SetCellValue(reportRowIndex, 9,
                conclusion.get_report_text(result,
                prm1, prm2, out cell_color, dilute_three_fold, missing_barcode_contr));
            // Unlike the QC variant, the result cell itself is coloured here with the colour
            // returned by `get_report_text`.
            set_cell_color(reportRowIndex, 9, cell_color);

            // COLUMN 10: QC CONC, COLUMN 11:  DAYS SINCE LAST QC
            double raw_label_percent = 0;
            // A label value is written only for graphable results. Otherwise column 10 stays empty
            // and `raw_label_percent` stays 0.
            if ((result != e_conclusion.failed) &&
                (result != e_conclusion.pcr_inhibition) &&
                (!missing_barcode_contr))
            {
                // COLUMN 10: QC label value to print on spreadsheet
                string label_value_str = get_label_value_either(reader,
                    out raw_label_percent);
                excelFile.SetCellValue(reportRowIndex, 10, label_value_str);
            }

            string tmp_str = reader["days_since_last_qc"].ToString();
            // The raw text is passed through `mainReport.days_since_last_qc_str`, and that
            // helper's result is converted to a string for column 11.
            string days_since_last_qc = mainReport.days_since_last_qc_str(tmp_str).ToString();
            excelFile.SetCellValue(reportRowIndex, 11, days_since_last_qc);

            // This uses the same distinct-run bookkeeping as the QC variant; the lists are shared
            // by all the row writers.
            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }
            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" +
                reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" +
                    reader["chip_position"].ToString());
            }

            if ((result != e_conclusion.failed) &&
                (result != e_conclusion.pcr_inhibition) && (!missing_barcode_contr))
            {
                if (queryOptions.include_graph)
                {
                    string this_run_number = reader["run_number"].ToString();
                    // In this layout the graph row comes from the chip position rather than
                    // arrival order: position 3 gives graph index 2. Records may therefore arrive
                    // in any order.
                    graphReportRowIndex = mainReport.to_int(reader["chip_position"]);

                    // This overload also receives `raw_label_percent`, which is the computed value
                    // here because this branch only runs for graphable results.
                    graph_sheet_row(tlo1, graphReportRowIndex - 1,
                        previous_run_number, reader, raw_label_percent, rat_add);

                    excelFile.ActiveSheet = 1;

                    // these are just flags for whether or not to print the page header
                    if (this_run_number != previous_run_number)
                    {
                        previous_run_number = this_run_number;
                    }
                    // The increment is overwritten by the position-based assignment on the next
                    // graphed record.
                    graphReportRowIndex += 1;
                }
            }

            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            // This advances to the next report row without touching `totalRowCount` or the
            // counters.
            reportRowIndex += 1;
        }

        /// <summary>
        /// This archive layout for "both" assays fills columns 1 to 14, with run, operator and
        /// instrument inside the row rather than in a header. The concentration comes from
        /// `get_label_value_both` and is written for every result, including failed ones.
        /// </summary>
        private void add_row_multiplex_both_archives(SqlCeResultSet reader,
            bool send_to_tech_support, report.report_assay_type rat_add)
        {
            excelFile.ActiveSheet = 1;

            // copy "template" cell formatting to current row
            // this is required to get 1_color_background to show alternatingly by row
            for (int col = 1; col <= 15; col++)
            {
                int fmt = excelFile.GetCellFormat(firstReportRowIndex, col);
                excelFile.SetCellFormat(reportRowIndex, col, fmt);
            }

            // COLUMN 1: RUN#
            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());

            // COLUMN 2: OP
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            // COLUMN 3: SAMPLE
            if (!send_to_tech_support)
            {
                // The sample name is suppressed when `send_to_tech_support` is true, as in the
                // automatic variants.
                excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);
            }

            // COLUMN 4: INSTRUMENT
            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());

            // COLUMN 5: CHIP POSITION
            excelFile.SetCellValue(reportRowIndex, 5, mainReport.to_int(reader["chip_position"]));

            // COLUMN 6: LOT ID
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"]);

            // COLUMN 7: CHIP SERIAL #
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            // get prm1 and prm2 values
            string prm1 = (string)reader["param1"];
            string prm2 = (string)reader["param2"];

            // COLUMN 8: SAMPLE TYPE
            string sample_type_str = "1";
            // The DBNull fallback text is "1", matching the `unknown_qualitative` fallback used
            // for the label value below.
            if (reader["user_sample_type"] != DBNull.Value)
            {
                sample_type_str = (reader["user_sample_type"]).ToString();
            }
            bool dilute_three_fold = true;

            // no longer showing prm1 and prm2 on spreadsheet
            sample_type_str = device.sample_type_str(sample_type_str, prm1, prm2,
                dilute_three_fold);
            excelFile.SetCellValue(reportRowIndex, 8, sample_type_str);

            // COLUMN 9: CHIP EXP
            DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 9,
                (exp_date.Month.ToString() + "/" + exp_date.Year.ToString()));

            // COLUMN 10 is the notes column
            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

            // COLUMN 11: ASSAY
            string assay_name = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 11, assay_name);

            // COLUMN 12: RESULT
            short result = (short)reader["result"];

            Color cell_color;
            bool missing_barcode_contr = (bool)reader["missing_barcode"];
            excelFile.SetCellValue(reportRowIndex, 12,
                conclusion.get_report_text((e_conclusion)result,
                prm1, prm2, out cell_color, dilute_three_fold, missing_barcode_contr));
            // The result cell is coloured with the colour from `get_report_text`.
            set_cell_color(reportRowIndex, 12, cell_color);

            // COLUMN 13: label value
            e_user_sample_type user_st = (e_user_sample_type)((reader["user_sample_type"] != DBNull.Value) ?
                (short)reader["user_sample_type"] : (short)e_user_sample_type.unknown_qualitative);
            // `user_st` falls back to `unknown_qualitative` on DBNull, so `get_label_value_both`
            // always receives a sample type.
            double raw_label_percent;
            string label_value_str = get_label_value_both(reader, out raw_label_percent,
                user_st);
            excelFile.SetCellValue(reportRowIndex, 13, label_value_str);

            // COLUMN 14:  DAYS SINCE LAST QC
            string tmp_str = reader["days_since_last_qc"].ToString();
            // Column 14 shows days since the last QC as formatted by
            // `mainReport.days_since_last_qc_str`.
            string days_since_last_qc = mainReport.days_since_last_qc_str(tmp_str).ToString();
            excelFile.SetCellValue(reportRowIndex, 14, days_since_last_qc);

            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }
            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" +
                reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" +
                    reader["chip_position"].ToString());
            }

            // The stored short is converted once here for the graph eligibility test below.
            e_conclusion result_con = (e_conclusion)result; 
            if ((result_con != e_conclusion.failed) &&
                (result_con != e_conclusion.pcr_inhibition) && 
                (!missing_barcode_contr))
            {
                if (queryOptions.include_graph)
                {
                    string this_run_number = reader["run_number"].ToString();
                    // The graph row is relative to `firstReportRowIndex`, as in the QC variants.
                    // The raw label percentage is passed along.
                    graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex,
                        previous_run_number, reader, raw_label_percent, rat_add);

                    excelFile.ActiveSheet = 1;

                    // these are just flags for whether or not to print the page header
                    if (this_run_number != previous_run_number)
                    {
                        previous_run_number = this_run_number;
                    }
                    // The index advances only after a graph row is written.
                    graphReportRowIndex += 1;
                }
            }

            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            // Each record occupies a single report row, and the counters are not updated.
            reportRowIndex += 1;            
        }

        /// <summary>
        /// This QC layout for "both" assays matches the "either" QC variant, except that column 13
        /// uses `get_label_value_both` with the record's sample type. It also updates the counters,
        /// `totalRowCount` and `rowItemList`.
        /// </summary>
        private void add_row_multiplex_both_qc(SqlCeResultSet reader,
            report.report_assay_type rat_add)
        {
            // This is the item appended to `rowItemList` at the end, so the list grows by one per
            // QC row.
            row_item row = new row_item();

            excelFile.ActiveSheet = 1;

            // copy "template" cell formatting to current row
            // this is required to get 1_color_background to show alternatingly by row
            for (int col = 1; col <= 15; col++)
            {
                int fmt = excelFile.GetCellFormat(firstReportRowIndex, col);
                excelFile.SetCellFormat(reportRowIndex, col, fmt);
            }

            // COLUMN 1: RUN#
            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());

            // COLUMN 2: OP
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            // COLUMN 3: SAMPLE
            excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);

            // COLUMN 4: INSTRUMENT
            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());

            // COLUMN 5: CHIP POSITION
            excelFile.SetCellValue(reportRowIndex, 5, reader["chip_position"].ToString());

            // COLUMN 6: LOT ID
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"].ToString());

            // COLUMN 7: CHIP SERIAL #
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            // get prm1 and prm2 values
            string prm1 = (string)reader["param1"];
            string prm2 = (string)reader["param2"];

            // COLUMN 8: SAMPLE TYPE
            short this_user_sample_type = (short)e_user_sample_type.unknown_qualitative;
            // The text fallback "1" goes with the numeric fallback `unknown_qualitative` set just
            // above.
            string sample_type_str = "1";
            if (reader["user_sample_type"] != DBNull.Value)
            {
                this_user_sample_type = (short)reader["user_sample_type"];
                sample_type_str = (reader["user_sample_type"]).ToString();
            }
            bool dilute_three_fold = true;

            // The raw code string is replaced by the device-formatted text before it is written.
            sample_type_str = device.sample_type_str(sample_type_str, prm1, prm2,
                dilute_three_fold);
            excelFile.SetCellValue(reportRowIndex, 8, sample_type_str);

            // COLUMN 9: CHIP EXP
            DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 9,
                (exp_date.Month.ToString() + "/" + exp_date.Year.ToString()));

            // COLUMNS 10 IS THE NOTES COLUMN
            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

            // COLUMN 11: ASSAY
            string assay_name = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 11, assay_name);

            // COLUMN 12: RESULT, 13: CONC., 14: QC
            short result = (short)reader["result"];
            short qc_result = (short)reader["qc_result"];

            Color cell_color;
            bool missing_barcode_contr = (bool)reader["missing_barcode"];
            // As in the other QC variant, column 12 is not coloured. `cell_color` is overwritten
            // by the QC text call before `set_cell_color` is used.
            excelFile.SetCellValue(reportRowIndex, 12,
                conclusion.get_report_text((e_conclusion)result,
                prm1, prm2, out cell_color, dilute_three_fold, missing_barcode_contr));

            // this_user_sample_type holds the DBNull-defaulted value.
            e_user_sample_type user_st = (e_user_sample_type)this_user_sample_type;
            // The raw percentage is computed but goes unused, because the graph call below uses
            // the overload without it.
            double raw_label_percent;
            string label_value_str = get_label_value_both(reader, out raw_label_percent,
                user_st);
            excelFile.SetCellValue(reportRowIndex, 13, label_value_str);

            // The QC text uses the same defaulted sample type as the label value and the counters.
            excelFile.SetCellValue(reportRowIndex, 14,
                conclusion.get_report_qc_text((e_qc_result)qc_result,
                (e_user_sample_type)this_user_sample_type, out cell_color));
            set_cell_color(reportRowIndex, 14, cell_color);

            // also a good idea to add graph here, in case user already misplaced the "graph"
            // sheet (accidentally deleted, etc.)
            if (queryOptions.include_graph)
            {
                // Failed, PCR-inhibited and missing-barcode results are excluded from the graph
                // sheet.
                e_conclusion this_result = (e_conclusion)result;
                if (this_result != e_conclusion.failed &&
                    this_result != e_conclusion.pcr_inhibition &&
                    !missing_barcode_contr)
                {
                    string this_run_number = reader["run_number"].ToString();
                    graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex,
                        previous_run_number, reader, rat_add);

                    // The graph index advances before the sheet is switched back and the run
                    // number is updated. It moves only when a graph row was written.
                    graphReportRowIndex += 1;
                    excelFile.ActiveSheet = 1;

                    // these are just flags for whether or not to print the page header
                    if (this_run_number != previous_run_number)
                    {
                        previous_run_number = this_run_number;
                    }
                }
            }

            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }
            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" +
                reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" +
                    reader["chip_position"].ToString());
            }

            // The classification feeds the accurate, false-positive, false-negative, inconclusive
            // and failed totals held in fields.
            IncrementCounters(this_user_sample_type, result, ref accurate_results,
                    ref falsePositiveResultCount, ref falseNegativeResultCount,
                    ref inconclusiveResultCount, ref failedResultCount);
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            reportRowIndex += 1;
            totalRowCount += 1;

            rowItemList.Add(row);
        }

        /// <summary>
        /// This automatic layout for "both" assays fills header cells in rows 14 to 16 and per-row
        /// columns 1 to 11. It writes the label value only for graphable results and places graph
        /// rows by chip position.
        /// </summary>
        private void add_row_multiplex_both_automatic(SqlCeResultSet reader, 
            bool send_to_tech_support, report.report_assay_type rat_add)
        {
            excelFile.ActiveSheet = 1;

            // copy "template" cell formatting to current row
            // this is required to get 1_color_background to show alternatingly by row
            for (int col = 1; col <= 15; col++)
            {
                int fmt = excelFile.GetCellFormat(firstReportRowIndex, col);
                excelFile.SetCellFormat(reportRowIndex, col, fmt);
            }

            // HEADER: RUN#
            excelFile.SetCellValue(14, 2, reader["run_number"].ToString());

            // HEADER: OP
            excelFile.SetCellValue(15, 2, reader["operator_name"].ToString());

            // HEADER: INSTRUMENT
            excelFile.SetCellValue(16, 2, reader["instrument_name"].ToString());

            // COLUMN 1: SAMPLE
            if (!send_to_tech_support)
            {
                // The sample name is written only when the report is not being sent to tech
                // support.
                excelFile.SetCellValue(reportRowIndex, 1, reader["sample_name"]);
            }

            // COLUMN 2: CHIP POSITION
            excelFile.SetCellValue(reportRowIndex, 2, mainReport.to_int(reader["chip_position"]));

            // COLUMN 3: LOT ID
            excelFile.SetCellValue(reportRowIndex, 3, reader["lot_id"]);

            // COLUMN 4: CHIP SERIAL #
            excelFile.SetCellValue(reportRowIndex, 4, chip_serial_number(reader));

            // get prm1 and prm2 values
            string prm1 = (string)reader["param1"];
            string prm2 = (string)reader["param2"];

            // COLUMN 5: SAMPLE TYPE
            string sample_type_str = "1";
            // The text fallback "1" applies to the sample-type column when the database value is
            // DBNull.
            if (reader["user_sample_type"] != DBNull.Value)
            {
                sample_type_str = (reader["user_sample_type"]).ToString();
            }
            bool dilute_three_fold = true;

            sample_type_str = device.sample_type_str(sample_type_str, prm1, prm2,
                dilute_three_fold);
            excelFile.SetCellValue(reportRowIndex, 5, sample_type_str);

            // COLUMN 6: CHIP EXP
            DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 6,
                (exp_date.Month.ToString() + "/" + exp_date.Year.ToString()));

            // COLUMN 7 is the notes column
            reportNotes.add_row(reader, excelFile, reportRowIndex, 7, rat_add);

            // COLUMN 8: ASSAY
            string assay_name = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 8, assay_name);

            // COLUMN 9: RESULT, 10: CONC., 11: DAYS SINCE LAST QC
            e_conclusion result = (e_conclusion)((short)reader["result"]);

            Color cell_color;
            bool missing_barcode_contr = (bool)reader["missing_barcode"];
            excelFile.SetCellValue(reportRowIndex, 9,
                conclusion.get_report_text(result,
                prm1, prm2, out cell_color, dilute_three_fold, missing_barcode_contr));
            // The result cell is coloured directly from `get_report_text`.
            set_cell_color(reportRowIndex, 9, cell_color);

            // COLUMN 10: LABEL VALUE
            double raw_label_percent = 0;
            // The sample type and label value are computed only for graphable results. Otherwise
            // column 10 stays blank and `raw_label_percent` is 0.
            if ((result != e_conclusion.failed) &&
                (result != e_conclusion.pcr_inhibition) &&
                (!missing_barcode_contr))
            {
                // This uses the same DBNull fallback to `unknown_qualitative` as the archive
                // variant.
                e_user_sample_type user_st = (e_user_sample_type)((reader["user_sample_type"] != DBNull.Value) ?
                    (short)reader["user_sample_type"] : (short)e_user_sample_type.unknown_qualitative);
                string label_value_str = get_label_value_both(reader, out raw_label_percent,
                    user_st);
                excelFile.SetCellValue(reportRowIndex, 10, label_value_str);
            }

            string tmp_str = reader["days_since_last_qc"].ToString();
            string days_since_last_qc = mainReport.days_since_last_qc_str(tmp_str).ToString();
            // Days since the last QC is written for every result, graphable or not.
            excelFile.SetCellValue(reportRowIndex, 11, days_since_last_qc);

            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }
            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" +
                reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" +
                    reader["chip_position"].ToString());
            }
            
            if ((result != e_conclusion.failed) &&
                (result != e_conclusion.pcr_inhibition) &&
                (!missing_barcode_contr))
            {
                if (queryOptions.include_graph)
                {
                    string this_run_number = reader["run_number"].ToString();
                    // The graph row is derived from chip position, so position 1 maps to graph
                    // index 0.
                    graphReportRowIndex = mainReport.to_int(reader["chip_position"]);

                    graph_sheet_row(tlo1, graphReportRowIndex - 1,
                        previous_run_number, reader, raw_label_percent, rat_add);

                    excelFile.ActiveSheet = 1;

                    // these are just flags for whether or not to print the page header
                    if (this_run_number != previous_run_number)
                    {
                        previous_run_number = this_run_number;
                    }
                }
                // This runs for every graphable result even when graphs are off. Its effect is
                // replaced on the next graphed record, which reassigns `graphReportRowIndex` from
                // the chip position.
                graphReportRowIndex += 1;
            }

            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            // Each record takes one report row; no counters change here.
            reportRowIndex += 1;
        }

        /// <summary>
        /// The ad1 archive layout spreads each record over two spreadsheet rows: `reportRowIndex`
        /// holds the first label and parameter, and the row below holds the second. Columns run
        /// from 1 to 15. The sample-type text fallback here is "2", not "1".
        /// </summary>
        private void add_row_ad1_archives(SqlCeResultSet reader, 
            bool send_to_tech_support, report.report_assay_type rat_add)
        {
            excelFile.ActiveSheet = 1;

            // copy "template" cell formatting to current row
            // this is required to get 1_color_background to show alternatingly by row
            for (int col = 1; col <= 15; col++)
            {
                int fmt = excelFile.GetCellFormat(firstReportRowIndex, col);
                excelFile.SetCellFormat(reportRowIndex, col, fmt);
                // A second template row is copied onto the second record row, so the two-row pair
                // keeps the template's formatting pattern.
                int fmt2 = excelFile.GetCellFormat(firstReportRowIndex + 1, col);
                excelFile.SetCellFormat(reportRowIndex + 1, col, fmt2);
            }

            // COLUMN 1: RUN#
            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());

            // COLUMN 2: OP
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            // COLUMN 3: SAMPLE
            if (!send_to_tech_support)
            {
                excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);
            }

            // COLUMN 4: INSTRUMENT
            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());

            // COLUMN 5: CHIP POSITION
            excelFile.SetCellValue(reportRowIndex, 5, mainReport.to_int(reader["chip_position"]));

            // COLUMN 6: LOT ID
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"]);

            // COLUMN 7: CHIP SERIAL #
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            // get prm1 and prm2 values
            string prm1 = (string)reader["param1"];
            string prm2 = (string)reader["param2"];

            // COLUMN 8: SAMPLE TYPE
            string sample_type_str = "2";
            // The fallback "2" is kept only when the column is DBNull.
            if (reader["user_sample_type"] != DBNull.Value)
            {
                sample_type_str = (reader["user_sample_type"]).ToString();
            }
            bool dilute_three_fold = true;

            string sample_type_str2;
            // The same variable is passed as input and as the first out parameter, so after the
            // call it holds the first-row text and `sample_type_str2` holds the second-row text.
            device.sample_type_str_ad(sample_type_str, prm1, prm2,
                dilute_three_fold, out sample_type_str, out sample_type_str2);
            excelFile.SetCellValue(reportRowIndex, 8, sample_type_str);
            excelFile.SetCellValue(reportRowIndex + 1, 8, sample_type_str2);

            // COLUMN 9: CHIP EXP
            DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 9,
                (exp_date.Month.ToString() + "/" + exp_date.Year.ToString()));

            // COLUMN 10 is the notes column
            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

            // COLUMN 11: ASSAY
            string assay_name = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 11, assay_name);

            // COLUMN 12: RESULT
            short result = (short)reader["result"];

            Color cell_color;
            string notes_1;
            string notes_2;
            bool missing_barcode_contr = (bool)reader["missing_barcode"];
            // This overload splits the result text into `notes_1` and `notes_2` for the two rows,
            // and its return value is not used.
            conclusion.get_report_text((e_conclusion)result,
                prm1, prm2, out cell_color, out notes_1, out notes_2,
                dilute_three_fold, missing_barcode_contr);

            excelFile.SetCellValue(reportRowIndex, 12, notes_1);
            set_cell_color(reportRowIndex, 12, cell_color);

            // Both rows of the pair get the same colour, so the record reads as one coloured
            // block.
            excelFile.SetCellValue(reportRowIndex + 1, 12, notes_2);
            set_cell_color(reportRowIndex + 1, 12, cell_color);

            e_conclusion result_con = (e_conclusion)result;
            // For results without a usable label, columns 13 and 14 are set to empty strings on
            // both rows. This clears anything the template row may have carried in those cells.
            if ((result_con == e_conclusion.pcr_inhibition) ||
                (result_con == e_conclusion.failed) ||
                missing_barcode_contr)
            {
                excelFile.SetCellValue(reportRowIndex, 13, "");
                excelFile.SetCellValue(reportRowIndex + 1, 13, "");
                excelFile.SetCellValue(reportRowIndex, 14, "");
                excelFile.SetCellValue(reportRowIndex + 1, 14, "");
            }
            else
            {
                // COLUMN 13: LABEL VALUES, COLUMN 14: PARAMETERS
                int label1_int = (int)Math.Round((double)reader["label1_value"]);
                // The label value is rounded before `label_value` formats it. `Math.Round` uses
                // banker's rounding, so 2.5 gives 2 and 3.5 gives 4. The unboxing cast requires
                // the column to be a double and non-null.
                excelFile.SetCellValue(reportRowIndex, 13, label_value(label1_int));
                int label2_int = (int)Math.Round((double)reader["label2_value"]);
                excelFile.SetCellValue(reportRowIndex + 1, 13, label_value(label2_int));

                // The first and second parameters go into column 14 beside their matching label
                // values.
                excelFile.SetCellValue(reportRowIndex, 14, prm1);
                excelFile.SetCellValue(reportRowIndex + 1, 14, prm2);
            }


            // COLUMN 15: DAYS SINCE LAST QC
            string tmp_str = reader["days_since_last_qc"].ToString();
            string days_since_last_qc = mainReport.days_since_last_qc_str(tmp_str).ToString();
            // Days since the last QC is written only on the first row of the pair.
            excelFile.SetCellValue(reportRowIndex, 15, days_since_last_qc);

            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }
            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" +
                reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" +
                    reader["chip_position"].ToString());
            }

            // `set_ad_lines` runs whenever graphs are included, even for failed or missing-barcode
            // results, and before the eligibility test.
            if (queryOptions.include_graph)
            {
                set_ad_lines(reader);
                if ((result_con != e_conclusion.failed) &&
                    (result_con != e_conclusion.pcr_inhibition) &&
                    (!missing_barcode_contr))
                {
            	    string this_run_number = reader["run_number"].ToString();
                    // The graph row is relative to `firstReportRowIndex`, so each graphed record
                    // takes one graph row even though it uses two report rows.
                    graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex,
			            previous_run_number, reader, rat_add);

            	    excelFile.ActiveSheet = 1;

            	    // these are just flags for whether or not to print the page header
            	    if (this_run_number != previous_run_number)
            	    {
            	    	previous_run_number = this_run_number;
            	    }
                    graphReportRowIndex += 1;
                }
            }

            // Both rows of the pair are refitted, since notes or result text may wrap on either
            // row.
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            excelFile.AutofitRow(reportRowIndex+1, true, 1.0f);
            reportRowIndex += 2;   // two rows on spreadsheet for result, hence 2
        }
    }
}
