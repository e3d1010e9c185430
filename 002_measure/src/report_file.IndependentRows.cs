/*
 * Writes one database record from a SqlCeResultSet into the spreadsheet report held by
 * report_file, using one of several row layouts for multiplex assays. Each method starts on sheet
 * 1, sets the current rows' cell formats, writes identity columns, turns result codes into colored
 * report text, writes rounded label values, and records run and chip keys in assayRunIDList and
 * chipIDList. When graphs are requested, a method calls graph_sheet_row and then switches back to
 * sheet 1. It then autofits its rows and moves reportRowIndex past them. The "automatic" layouts
 * put run, operator and instrument in a fixed header block at rows 14 to 16 of column 2, while the
 * "archives" and "qc" layouts write them into each row. The methods depend on reportRowIndex,
 * graphReportRowIndex, firstReportRowIndex and previous_run_number keeping their values from one
 * call to the next.
 */
using System;
using System.Linq;

using System.Drawing;

using System.Data.SqlServerCe;
using FlexCel.Core;
using FlexCel.Render;

using FlexCel.Pdf;

using measure.conclusions;



namespace measure
{
	/// <summary>
	/// Summary description for report_file.
	/// </summary>
	public partial class report_file
	{
        /// <summary>
        /// Fills two rows for a record whose single conclusion covers both analytes. Only the first
        /// row gets a conclusion, in column 9, while label values and the param strings are split
        /// across the two rows. When missing_barcode is true, the sample name, lot, sample type,
        /// expiry, analyte, label and graph output are all skipped.
        /// </summary>
        private void add_row_multiplex_both_special_automatic(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
        {
            // Sheet 1 holds the tabular report, and graph_sheet_row is followed by another reset
            // to sheet 1 further down, so each call sets the sheet first.
            excelFile.ActiveSheet = 1;

            // The direct cast needs a non-null bool column; a DBNull here throws
            // InvalidCastException before anything else is read.
            bool missing_barcode = (bool)reader["missing_barcode"];

            // For customer users, charts are deleted and three fixed template cells are blanked:
            // row 30 columns 2 and 9, and row 49 column 1. This repeats on every call, not only
            // the first.
            if (UserCredentials.is_customer_user())
            {
                delete_charts();
                excelFile.SetCellValue(30, 2, "");
                excelFile.SetCellValue(30, 9, "");
                excelFile.SetCellValue(49, 1, "");
            }


            // Called before any value is written, so it acts on the current rows before they are
            // filled.
            SetCurrentRowsCellFormats();


            // Project data

            excelFile.SetCellValue(14, 2, reader["run_number"].ToString());
            // Together with the run number above, these fill the fixed header block in column 2,
            // rows 14 to 16. Each record overwrites the block, so after many records it shows the
            // values of the last one written.
            excelFile.SetCellValue(15, 2, reader["operator_name"].ToString());
            excelFile.SetCellValue(16, 2, reader["instrument_name"].ToString());

            // Test data

            // Don't send sample name and lot_id to techsupport, as both columns contain just unit testing information, no real data

            if (!send_to_tech_support && !missing_barcode)
				excelFile.SetCellValue(reportRowIndex, 1, reader["sample_name"]);

            // chip_position goes through mainReport.to_int so the cell holds a number rather than
            // the raw column object; the same value later sets the graph row.
            excelFile.SetCellValue(reportRowIndex, 2, mainReport.to_int(reader["chip_position"]));

            if (!missing_barcode)
				excelFile.SetCellValue(reportRowIndex, 3, reader["lot_id"]);      // See above comment
            
            // Written even when the barcode is missing, unlike the lot and sample columns around
            // it.
            excelFile.SetCellValue(reportRowIndex, 4, chip_serial_number(reader));

            // These are direct string casts, so a DBNull in param1 or param2 throws, unlike
            // user_sample_type, which is null-checked below.
            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];

            string sample_type = "1";        // default to "unknown_qualitative"

            // A null user_sample_type keeps the default code "1"; otherwise the stored value is
            // used in its string form before device.sample_type_str maps it.
            if (reader["user_sample_type"] != DBNull.Value)
                sample_type = reader["user_sample_type"].ToString();

            // Fixed to true and passed to both sample_type_str and get_report_text, so both use
            // the qualitative form in this layout.
            bool qualitative_sample_types = true;
            sample_type = device.sample_type_str(sample_type, param1, param2, qualitative_sample_types);
            if (!missing_barcode)
				excelFile.SetCellValue(reportRowIndex, 5, sample_type);
            
            // Convert.ToDateTime throws on a null expiration_date. The cell shows the month
            // without a leading zero, then a slash and the full year, for example month 3 gives
            // "3/" followed by the year.
            DateTime dt = Convert.ToDateTime(reader["expiration_date"]);
            if (!missing_barcode)
				excelFile.SetCellValue(reportRowIndex, 6, dt.Month.ToString() + "/" + dt.Year.ToString());

            // notes

            reportNotes.add_row(reader, excelFile, reportRowIndex, 7, rat_add);


            // Set cell value for analyte name like FLU/RSV or FV-II-PT.

            string analyte1_name = reader["analyte1_name"].ToString();
            // The analyte name is read even with a missing barcode, but it is only written when
            // the barcode is present.
            if (!missing_barcode)
				excelFile.SetCellValue(reportRowIndex, 8, analyte1_name);


            // Set cell values for for both rows of analyte data

            conclusions.e_conclusion res = (conclusions.e_conclusion)(short)reader["result"];

            // get_report_text sets c, and that color is then applied to the same cell it filled.
            Color c;
            // The conclusion cell is written even when the barcode is missing; the flag goes to
            // get_report_text together with both params.
            excelFile.SetCellValue(reportRowIndex, 9, conclusions.conclusion.get_report_text(res, param1, param2, out c, qualitative_sample_types, missing_barcode));

            set_cell_color(reportRowIndex, 9, c);



            // Columns 10 and 11 of both rows are written only when the result is neither
            // pcr_inhibition nor failed and a barcode exists. Otherwise they are left untouched
            // rather than blanked.
            if (res != conclusions.e_conclusion.pcr_inhibition && res != conclusions.e_conclusion.failed && !missing_barcode)
            {
                // Math.Round with no mode rounds halves to even before the int cast, so 12.5 gives
                // 12 and 13.5 gives 14; label_value then formats the integer.
                int label1_value = (int)Math.Round(mainReport.to_double(reader["label1_value"]));

                excelFile.SetCellValue(reportRowIndex, 10, label_value(label1_value));

                // label3_value fills the second row; this layout reads no other label column for
                // it.
                int label3_value = (int)Math.Round(mainReport.to_double(reader["label3_value"]));

                excelFile.SetCellValue(reportRowIndex + 1, 10, label_value(label3_value));

				excelFile.SetCellValue(reportRowIndex, 11, param1);		// Ct value
                excelFile.SetCellValue(reportRowIndex + 1, 11, param2);	// Ct value
            }


            // Set cell value for days_since last qc, the higher the better

            string days_since_last_qc_text = reader["days_since_last_qc"].ToString();
            // The raw text goes through days_since_last_qc_str, and the result is written only to
            // the first row's column 12.
            string days_since_last_qc = mainReport.days_since_last_qc_str(days_since_last_qc_text).ToString();

            excelFile.SetCellValue(reportRowIndex, 12, days_since_last_qc);

            // Keeps one entry per distinct assay run; the Contains check before Add prevents
            // duplicates at the cost of a linear search per record.
            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }

            // The key joins run id and chip position with ";", so run 7 at chip position 3 gives
            // "7;3", and the same position in another run counts as a separate chip.
            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }


            // If multi-sheet report.
            if (!missing_barcode && queryOptions.include_graph)
            {
                // Read before plotting so it can be compared with previous_run_number once
                // graph_sheet_row has used the old value.
                string run_number = reader["run_number"].ToString();

                // Point to correct row for the correct amplification curve graph.
                graphReportRowIndex = mainReport.to_int(reader["chip_position"]);

                // Plot charts.
                graph_sheet_row(tlo1, graphReportRowIndex - 1, previous_run_number, reader, rat_add);

                // graph_sheet_row gets graph row chip_position minus 1, so chip position 1 maps to
                // graph row 0. It also gets previous_run_number before the update below, and sheet
                // 1 is restored afterwards for the autofit calls.
                excelFile.ActiveSheet = 1;

                // Set pointer to new run.
                if (run_number != previous_run_number)
                {
                    // Assigning only when the values differ leaves the same result as assigning
                    // every time: after this the stored run matches the current record.
                    previous_run_number = run_number;
                }
            }

            // Both rows are autofitted and the index moves by 2. For example, a record written at
            // rows 20 and 21 leaves the next call starting at row 22.
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            excelFile.AutofitRow(reportRowIndex + 1, true, 1.0f);
            reportRowIndex += 2;


        }

        // MULTIPLEX independent 1 sample

        private void add_row_multiplex_independent_archives(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
        {
            // Archive layout for two independently concluded analytes. Run, operator, sample,
            // instrument, chip, lot and serial go into columns 1 to 7 of the first row, and the
            // second analyte's sample type, name, conclusion and label go on the row below.
            // missing_barcode does not hide the identity columns here; only send_to_tech_support
            // hides the sample name.
            excelFile.ActiveSheet = 1;

            SetCurrentRowsCellFormats();

            // Run and operator go into the row itself rather than into the header block used by
            // the automatic layouts.
            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            
            if (!send_to_tech_support)
				excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);

            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());

            excelFile.SetCellValue(reportRowIndex, 5, mainReport.to_int(reader["chip_position"]));
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"]);
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];

            string sample_type = "1";        // default to "unknown_qualitative"

            if (reader["user_sample_type"] != DBNull.Value)
                sample_type = reader["user_sample_type"].ToString();

            bool qualitative_sample_types = true;
            sample_type = device.sample_type_str(sample_type, param1, param2, qualitative_sample_types);

            excelFile.SetCellValue(reportRowIndex, 8, sample_type);

            // The second sample type falls back to "1" when user_sample_type2 is null, and it is
            // mapped with the same param1 and param2 as the first.
            string sample_type2 = device.sample_type_str(reader["user_sample_type2"] != DBNull.Value ? reader["user_sample_type2"].ToString() : "1", param1, param2, qualitative_sample_types);

            excelFile.SetCellValue(reportRowIndex + 1, 8, sample_type2);

            DateTime dt = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 9, dt.Month.ToString() + "/" + dt.Year.ToString());

            // notes

            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);



            // Set cell values analyte name for each of the two result rows

            string analyte1_name = reader["analyte1_name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 11, analyte1_name);

            string analyte2_name = reader["analyte2_name"].ToString();
            excelFile.SetCellValue(reportRowIndex + 1, 11, analyte2_name);


            // Set cell values for service results for both analytes.

            short shortresult = (short)reader["result"];

            Color c;
            // Read only after the identity columns are written, so here it affects only the
            // conclusions, labels and graph.
            bool missing_barcode = (bool)reader["missing_barcode"];
            excelFile.SetCellValue(reportRowIndex, 12, conclusions.conclusion.get_report_text((conclusions.e_conclusion)shortresult, param1, param2, out c, qualitative_sample_types, missing_barcode));

            set_cell_color(reportRowIndex, 12, c);


            // A direct cast, so a null result2 throws InvalidCastException.
            short shortresult2 = (short)reader["result2"];

            // c is reused: this call overwrites the first row's color before the second row is
            // colored.
            excelFile.SetCellValue(reportRowIndex + 1, 12, conclusions.conclusion.get_report_text((conclusions.e_conclusion)shortresult2, param1, param2, out c, qualitative_sample_types, missing_barcode));

            set_cell_color(reportRowIndex + 1, 12, c);



            // Set cell values for analyte 1 and 2 Ct values, except for pci and failed.

            conclusions.e_conclusion res = (conclusions.e_conclusion)shortresult;

            // Excluded results get an empty string written to column 13 rather than having the
            // cell skipped.
            if (res == conclusions.e_conclusion.pcr_inhibition || res == conclusions.e_conclusion.failed || missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 13, "");
            }
            else
            {
                int label1_value = (int)Math.Round(mainReport.to_double(reader["label1_value"]));

                excelFile.SetCellValue(reportRowIndex, 13, label_value(label1_value));
            }

			conclusions.e_conclusion res2 = (conclusions.e_conclusion)shortresult2;

            // The second row's label depends only on result2. For example, a failed result with a
            // normal result2 gives a blank first row and the label3 value on the second.
            if (res2 == conclusions.e_conclusion.pcr_inhibition || res2 == conclusions.e_conclusion.failed || missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex + 1, 13, "");
            }
            else
            {
                int label3_value = (int)Math.Round(mainReport.to_double(reader["label3_value"]));

                excelFile.SetCellValue(reportRowIndex + 1, 13, label_value(label3_value));
            }


            // Set cell value for days_since last qc, the higher the better

            string days_since_last_qc_text = reader["days_since_last_qc"].ToString();
            string days_since_last_qc = mainReport.days_since_last_qc_str(days_since_last_qc_text).ToString();

            excelFile.SetCellValue(reportRowIndex, 14, days_since_last_qc);



            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }

            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }

            // Plotting depends on the first result alone; result2 has no effect on whether a graph
            // row is produced.
            if (!missing_barcode && res != conclusions.e_conclusion.pcr_inhibition && res != conclusions.e_conclusion.failed && queryOptions.include_graph)
            {
                string run_number = reader["run_number"].ToString();

                // Plot charts.
                graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex, previous_run_number, reader, rat_add);

                // The graph row offset here is graphReportRowIndex minus firstReportRowIndex, not
                // the chip position. If both start equal, the first plotted record uses offset 0.
                excelFile.ActiveSheet = 1;

                // Set pointer to new run.
                if (run_number != previous_run_number)
                {
                    previous_run_number = run_number;
                }


                // Moves forward only for plotted records, so the offset counts graphs drawn, not
                // report rows.
                graphReportRowIndex++;

            }


            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            excelFile.AutofitRow(reportRowIndex + 1, true, 1.0f);
            reportRowIndex += 2;

        }


        /// <summary>
        /// Automatic layout for two independent analytes. Run, operator and instrument go to the
        /// header block, and each record fills two rows in columns 1 to 11, with the second
        /// analyte's sample type, name, conclusion and label on the second row.
        /// </summary>
        private void add_row_multiplex_independent_automatic(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
        {

            excelFile.ActiveSheet = 1;

            SetCurrentRowsCellFormats();

            // Project data
            excelFile.SetCellValue(14, 2, reader["run_number"].ToString());
            excelFile.SetCellValue(15, 2, reader["operator_name"].ToString());
            excelFile.SetCellValue(16, 2, reader["instrument_name"].ToString());

            // Test data

            // Don't send sample name and lot_id to techsupport, as both columns contain just unit testing information, no real data

            if (!send_to_tech_support)
				excelFile.SetCellValue(reportRowIndex, 1, reader["sample_name"]);
            excelFile.SetCellValue(reportRowIndex, 2, mainReport.to_int(reader["chip_position"]));
			
			// The lot is written whether or not the barcode is missing, unlike the both_special
			// layout.
			excelFile.SetCellValue(reportRowIndex, 3, reader["lot_id"]);
            excelFile.SetCellValue(reportRowIndex, 4, chip_serial_number(reader));

            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];

            string sample_type = "1";        // default to "unknown_qualitative"
            // Both analytes fall back to "1" when their sample type column is null.
            string sample_type2 = "1";

            if (reader["user_sample_type"] != DBNull.Value)
                sample_type = reader["user_sample_type"].ToString();


            if (reader["user_sample_type2"] != DBNull.Value)
                sample_type2 = reader["user_sample_type2"].ToString();


            bool qualitative_sample_types = true;
            sample_type = device.sample_type_str(sample_type, param1, param2, qualitative_sample_types);
            excelFile.SetCellValue(reportRowIndex, 5, sample_type);

            // Both analytes are mapped with the same param1 and param2; only the starting code
            // differs.
            sample_type2 = device.sample_type_str(sample_type2, param1, param2, qualitative_sample_types);
            excelFile.SetCellValue(reportRowIndex + 1, 5, sample_type2);
            
		
			DateTime dt = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 6, dt.Month.ToString() + "/" + dt.Year.ToString());

            // notes

            reportNotes.add_row(reader, excelFile, reportRowIndex, 7, rat_add);

            // Set cell value for analyte name like FLU/RSV or FV-II-PT.

            string analyte1_name = reader["analyte1_name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 8, analyte1_name);
            string analyte2_name = reader["analyte2_name"].ToString();
            excelFile.SetCellValue(reportRowIndex + 1, 8, analyte2_name);

            // result1 and result2

            conclusions.e_conclusion res1 = (conclusions.e_conclusion)(short)reader["result"];
            conclusions.e_conclusion res2 = (conclusions.e_conclusion)(short)reader["result2"];

            Color c;
            // Read after the identity columns, so a missing barcode here changes only the
            // conclusions, labels and graph.
            bool missing_barcode = (bool)reader["missing_barcode"];

            excelFile.SetCellValue(reportRowIndex, 9, conclusions.conclusion.get_report_text(res1, param1, param2,
                out c, qualitative_sample_types, missing_barcode));

            set_cell_color(reportRowIndex, 9, c);


            excelFile.SetCellValue(reportRowIndex + 1, 9, conclusions.conclusion.get_report_text(res2, param1, param2,
                out c, qualitative_sample_types, missing_barcode));

            set_cell_color(reportRowIndex + 1, 9, c);


            // Excluded results get an explicit empty string in column 10, unlike the both_special
            // layout, which leaves the cells alone.
            if (res1 != conclusions.e_conclusion.pcr_inhibition && res1 != conclusions.e_conclusion.failed && !missing_barcode)
            {
                int label1_value = (int)Math.Round(mainReport.to_double(reader["label1_value"]));

                excelFile.SetCellValue(reportRowIndex, 10, label_value(label1_value));
            }
            else
                excelFile.SetCellValue(reportRowIndex, 10, "");

            if (res2 != conclusions.e_conclusion.pcr_inhibition && res2 != conclusions.e_conclusion.failed && !missing_barcode)
            {
                int label3_value = (int)Math.Round(mainReport.to_double(reader["label3_value"]));

                excelFile.SetCellValue(reportRowIndex + 1, 10, label_value(label3_value));
            }
            else
                excelFile.SetCellValue(reportRowIndex + 1, 10, "");


            // Set cell value for days_since last qc, the higher the better

            string days_since_last_qc_text = reader["days_since_last_qc"].ToString();
            string days_since_last_qc = mainReport.days_since_last_qc_str(days_since_last_qc_text).ToString();

            // Days since last QC go on the first row only.
            excelFile.SetCellValue(reportRowIndex, 11, days_since_last_qc);


            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }



            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }


            // If multi-sheet report.
            if (!missing_barcode && queryOptions.include_graph)
            {
                // As in the both_special layout, the graph row comes from chip_position rather
                // than from a running counter.
                string run_number = reader["run_number"].ToString();

                // Point to correct row for the correct amplification curve graph.
                graphReportRowIndex = mainReport.to_int(reader["chip_position"]);

                // Plot charts.
                graph_sheet_row(tlo1, graphReportRowIndex - 1, previous_run_number, reader, rat_add);

                // Restores sheet 1 after graph_sheet_row so the autofit calls act on the report
                // sheet.
                excelFile.ActiveSheet = 1;

                // Set pointer to new run.
                if (run_number != previous_run_number)
                {
                    previous_run_number = run_number;
                }

            }

            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            excelFile.AutofitRow(reportRowIndex + 1, true, 1.0f);
            reportRowIndex += 2;

        }


        // MULTIPLEX independent 1 sample
        private void add_row_multiplex_independent_qc(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
        {
            // QC layout for two analytes. Every record fills two rows in columns 1 to 15,
            // conclusions, label values and QC text are written only for analytes whose type is
            // not unknown_qualitative, and control results are tallied into the accuracy counters.
            excelFile.ActiveSheet = 1;

            // Copies the formats of the two rows starting at firstReportRowIndex onto the two
            // current rows, so the first record's row pair serves as the template for every later
            // pair. On the first call the rows are copied onto themselves.
            for (int col = 1; col <= 15; col++)
            {
                int format_index = excelFile.GetCellFormat(firstReportRowIndex, col);
                excelFile.SetCellFormat(reportRowIndex, col, format_index);

                int format_index2 = excelFile.GetCellFormat(firstReportRowIndex + 1, col);
                excelFile.SetCellFormat(reportRowIndex + 1, col, format_index2);
            }


            // Project data

            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            // Test data

            // Don't send sample name and lot_id to techsupport, as both columns contain just unit testing information, no real data

            if (!send_to_tech_support)
				excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);

            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());
            excelFile.SetCellValue(reportRowIndex, 5, mainReport.to_int(reader["chip_position"]));
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"]);
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];

            // shorttype and the string "1" must stay in step. The short drives the QC text below,
            // and the string drives the display text.
            short shorttype = 1;
            string sample_type = "1";        // default to "unknown_qualitative"
            // A null column leaves the enum at dummy while shorttype and the string stay at 1. The
            // enum alone decides the QC columns and the counters further down.
            conclusions.e_user_sample_type user_sample_type = conclusions.e_user_sample_type.dummy;


            if (reader["user_sample_type"] != DBNull.Value)
            {
                // The column must hold a short. The same value feeds the display string, the enum
                // gate and the QC text below.
                shorttype = (short)reader["user_sample_type"];
                sample_type = reader["user_sample_type"].ToString();
                user_sample_type = (conclusions.e_user_sample_type)shorttype;
            }


            bool qualitative_sample_types = true;

            sample_type = device.sample_type_str(sample_type, param1, param2, qualitative_sample_types);

            excelFile.SetCellValue(reportRowIndex, 8, sample_type);




            // The second analyte keeps its own code, string and enum with the same defaults, so
            // each row is gated independently.
            string sample_type2 = "1";        // default to "unknown_qualitative"
            short shorttype2 = 1;
            conclusions.e_user_sample_type user_sample_type2 = conclusions.e_user_sample_type.dummy;


            if (reader["user_sample_type2"] != DBNull.Value)
            {
                shorttype2 = (short)reader["user_sample_type2"];
                sample_type2 = reader["user_sample_type2"].ToString();
                user_sample_type2 = (conclusions.e_user_sample_type)shorttype2;
            }

            sample_type2 = device.sample_type_str(sample_type2, param1, param2, qualitative_sample_types);

            excelFile.SetCellValue(reportRowIndex + 1, 8, sample_type2);



            // General

            DateTime dt = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 9, dt.Month.ToString() + "/" + dt.Year.ToString());

            // notes

            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

            // Both result codes are read up front; a null in either throws before any conclusion
            // is written.
            short shortresult = (short)reader["result"];
            short shortresult2 = (short)reader["result2"];

            bool missing_barcode = (bool)reader["missing_barcode"];


            string analyte1_name = reader["analyte1_name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 11, analyte1_name);


            // Columns 12 to 14 of the first row are written only when its type is not
            // unknown_qualitative; otherwise they keep whatever the copied format row left.
            if (user_sample_type != conclusions.e_user_sample_type.unknown_qualitative)
            {
                Color c;
                excelFile.SetCellValue(reportRowIndex, 12, conclusions.conclusion.get_report_text((conclusions.e_conclusion)shortresult, param1, param2, out c, qualitative_sample_types, missing_barcode));

                // Set Ct value

                if (shortresult != (short)conclusions.e_conclusion.pcr_inhibition && shortresult != (short)conclusions.e_conclusion.failed && !missing_barcode)
                {
                    int label1_value = (int)Math.Round(mainReport.to_double(reader["label1_value"]));

                    excelFile.SetCellValue(reportRowIndex, 13, label_value(label1_value));
                }

                // The QC text comes from qc_result combined with the original sample type code,
                // and the color returned with it is applied to column 14.
                short shortqcresult = (short)reader["qc_result"];


                excelFile.SetCellValue(reportRowIndex, 14, conclusions.conclusion.get_report_qc_text((conclusions.e_qc_result)shortqcresult, (conclusions.e_user_sample_type)shorttype, out c));

                set_cell_color(reportRowIndex, 14, c);


            }


            // ANALYTE 2

            string analyte2_name = reader["analyte2_name"].ToString();
            excelFile.SetCellValue(reportRowIndex + 1, 11, analyte2_name);

            if (user_sample_type2 != conclusions.e_user_sample_type.unknown_qualitative)
            {


                Color c;
                excelFile.SetCellValue(reportRowIndex + 1, 12, conclusions.conclusion.get_report_text((conclusions.e_conclusion)shortresult2, param1, param2,
                    out c, qualitative_sample_types, missing_barcode));

                // Set Ct value

                if (shortresult2 != (short)conclusions.e_conclusion.pcr_inhibition && shortresult2 != (short)conclusions.e_conclusion.failed && !missing_barcode)
                {
                    int label3_value = (int)Math.Round(mainReport.to_double(reader["label3_value"]));

                    excelFile.SetCellValue(reportRowIndex + 1, 13, label_value(label3_value));

                }


                // Read only inside the type gate, so a null qc_result2 throws only for analytes
                // that reach this point.
                short shortqcresult2 = (short)reader["qc_result2"];

                excelFile.SetCellValue(reportRowIndex + 1, 14, conclusions.conclusion.get_report_qc_text((conclusions.e_qc_result)shortqcresult2, (conclusions.e_user_sample_type)shorttype2, out c));

                set_cell_color(reportRowIndex + 1, 14, c);

            }


            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }

            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }



            // Plotting depends on the first result and the barcode only. The graph offset counts
            // plotted records from firstReportRowIndex.
            if (!missing_barcode && shortresult != (short)conclusions.e_conclusion.pcr_inhibition && shortresult != (short)conclusions.e_conclusion.failed && queryOptions.include_graph)
            {
                string run_number = reader["run_number"].ToString();

                // Plot charts.
                graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex, previous_run_number, reader, rat_add);


                graphReportRowIndex++;

                // Set after the counter moves, so the autofit calls run on sheet 1.
                excelFile.ActiveSheet = 1;

                // Set pointer to new run.
                if (run_number != previous_run_number)
                {
                    previous_run_number = run_number;
                }

            }

            // We do not tabulate unknowns results or inconclusive results

            if (user_sample_type == conclusions.e_user_sample_type.positive_ctrl || user_sample_type == conclusions.e_user_sample_type.negative_ctrl)
                IncrementCounters(shorttype, shortresult, ref accurate_results, ref falsePositiveResultCount, ref falseNegativeResultCount, ref inconclusiveResultCount, ref failedResultCount);


            // Only positive_ctrl or negative_ctrl analytes are tallied, each one separately, so
            // one record can add zero, one or two counts. Each call passes the matching code and
            // result pair.
            if (user_sample_type2 == conclusions.e_user_sample_type.positive_ctrl || user_sample_type2 == conclusions.e_user_sample_type.negative_ctrl)
                IncrementCounters(shorttype2, shortresult2, ref accurate_results, ref falsePositiveResultCount, ref falseNegativeResultCount, ref inconclusiveResultCount, ref failedResultCount);



            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            excelFile.AutofitRow(reportRowIndex + 1, true, 1.0f);
            reportRowIndex += 2;
            // Counts records, not rows: it goes up once per call even though two rows are written.
            totalRowCount++;

        }
        // MULTIPLEX either 1 sample


        private void add_row_multiplex_either_archives(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
        {
            // Archive layout for single-analyte records that fill one row. The analyte name comes
            // from the "name" column, and the label text and its numeric value come from
            // get_label_value_either; the numeric value is then passed on to the graph.
            excelFile.ActiveSheet = 1;

            // Only the first report row's formats for columns 1 to 15 are copied, since this
            // layout writes a single row per record.
            for (int col = 1; col <= 15; col++)
            {
                int format_index = excelFile.GetCellFormat(firstReportRowIndex, col);

                excelFile.SetCellFormat(reportRowIndex, col, format_index);
            }


            // Project data

            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            // Test data

            // Don't send sample name and lot_id to techsupport, as both columns contain just unit testing information, no real data

            if (!send_to_tech_support)
				excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);

            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());

            excelFile.SetCellValue(reportRowIndex, 5, mainReport.to_int(reader["chip_position"]));
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"]);
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));



            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];

            string sample_type = "1";        // default to "unknown_qualitative"

            if (reader["user_sample_type"] != DBNull.Value)
                sample_type = reader["user_sample_type"].ToString();

            bool qualitative_sample_types = true;

            sample_type = device.sample_type_str(sample_type, param1, param2, qualitative_sample_types);

            excelFile.SetCellValue(reportRowIndex, 8, sample_type);

            // General

            DateTime dt = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 9, dt.Month.ToString() + "/" + dt.Year.ToString());

            // notes

            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);


            // This layout reads the analyte name from "name" rather than from analyte1_name.
            string analyte1_name = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 11, analyte1_name);

            short shortresult = (short)reader["result"];


            Color c;
            bool missing_barcode = (bool)reader["missing_barcode"];

            excelFile.SetCellValue(reportRowIndex, 12, conclusions.conclusion.get_report_text((conclusions.e_conclusion)shortresult, param1, param2, out c, qualitative_sample_types, missing_barcode));

            set_cell_color(reportRowIndex, 12, c);

            // NOW DO Ct value


            double ct_value;
            // Returns the display text and puts the numeric value in ct_value; that value then
            // goes to the graph_sheet_row overload that takes it as an extra argument.
            string s1 = get_label_value_either(reader, out ct_value);

            excelFile.SetCellValue(reportRowIndex, 13, s1);

            // Set cell value for days_since last qc, the higher the better

            string days_since_last_qc_text = reader["days_since_last_qc"].ToString();
            string days_since_last_qc = mainReport.days_since_last_qc_str(days_since_last_qc_text).ToString();

            excelFile.SetCellValue(reportRowIndex, 14, days_since_last_qc);


            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }


            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }




            // include_graph is checked inside this block, so graphReportRowIndex still moves
            // forward for eligible results when graphs are turned off, which keeps later offsets
            // the same either way.
            if (shortresult != (short)conclusions.e_conclusion.failed && shortresult != (short)conclusions.e_conclusion.pcr_inhibition && !missing_barcode)
            {
                if (queryOptions.include_graph)
                {
                    string run_number = reader["run_number"].ToString();

                    graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex, previous_run_number, reader, ct_value, rat_add);

                    excelFile.ActiveSheet = 1;

                    // Set pointer to new run.
                    if (run_number != previous_run_number)
                    {
                        previous_run_number = run_number;
                    }
                }


                // Graph rows are counted only for results that are neither failed nor pcr_inhibition.
                graphReportRowIndex++;
            }

            // Only one row is autofitted and the index moves by 1, matching the single-row layout.
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            reportRowIndex++;


        }

    }
}
