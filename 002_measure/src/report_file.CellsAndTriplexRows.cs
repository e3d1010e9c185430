/*
 * Fills a FlexCel workbook from SQL Server CE result sets. Each database record takes a pair of
 * rows, and there are several multiplex and triplex report layouts. Small helpers wait for a file
 * to be free, open it with the desktop, print, protect and hide the GraphData sheet, and recolour
 * cells. The row writers share instance state: firstReportRowIndex is the template pair whose
 * formats are copied onto every new pair, reportRowIndex moves down two rows per record,
 * graphReportRowIndex and previous_run_number track the graph sheet, and counters and ID lists
 * gather QC totals. set_ranges then points the named chart ranges at GraphData rows 3 through a
 * given row.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Media;
using FlexCel.Core;
using FlexCel.Render;
using Control = System.Windows.Forms.Control;
using System.Drawing.Imaging;
using Microsoft.SharePoint.Client;


namespace measure
{
	public partial class report_file
	{
		/// <summary>
		/// Blocks until the file can be opened for reading, retrying with no delay or limit while it
		/// is held, so that FlexCel only touches the file once no other process holds it. A missing
		/// or unreadable file ends the wait at once.
		/// </summary>
		void check_file(string file_name)
		{
			// FlexCel gets lost if another process (Excel) is writing the file at the same time. So we try to block.
			bool file_unlocked = false;
			while (file_unlocked == false)
			{
				System.IO.FileStream fs = null;
				try
				{
					fs = System.IO.File.OpenRead(file_name);
					// Set only after OpenRead has succeeded, so a held file throws first and the
					// loop tries again at once.
					file_unlocked = true;
				}
				catch (Exception ex)
				{
					if (ex is System.IO.FileNotFoundException || ex is System.IO.DirectoryNotFoundException || ex is System.UnauthorizedAccessException) return;
				}
				finally
				{
					// Closes the test handle straight away, so this process does not itself hold
					// the file that FlexCel or the viewer opens next.
					if (fs != null) fs.Close();
				}
			}
		}
		
		void start_process(string file_name)
		{
			// Makes at most five attempts. Each failure is logged and retried at once, and the
			// first success returns, so the closing error is logged only after all five attempts
			// have failed.
			for (int retries = 0; retries < 5; retries++)
			{
				try	// Windows internal bug.  Sometimes the "Process" command fails randomly with nonsense error messages.
				{
					Program.OpenWithDesktop(file_name);
				}
				catch (Exception ex)
				{
					tlo1.log.Error(Localisation.LanguageResource.GetString("report_exception") + " " + ex.ToString());
					continue;
				}
				return;
			}
			tlo1.log.Error("Too many retries while trying to start report viewer. Report not created");
		}
		
		void protect_excel_file()
		{
			// Runs only when the report includes a graph. GetSheetIndex with false returns -1 for
			// a missing GraphData sheet instead of throwing, and that case is skipped.
			if (queryOptions.include_graph)
			{
				int sheet = excelFile.GetSheetIndex("GraphData", false);
				if (sheet != -1)
				{
					// The sheet protection and SheetVisible calls below act on the active sheet,
					// so GraphData must be made active first. It is left as the active sheet
					// afterwards.
					excelFile.ActiveSheet = sheet;
					TSheetProtectionOptions sheet_protection = new TSheetProtectionOptions();
					sheet_protection.Contents = true;
					excelFile.Protection.SetSheetProtection("SHEET_PASSWORD_PLACEHOLDER", sheet_protection);
					excelFile.Protection.SetWorkbookProtection("SHEET_PASSWORD_PLACEHOLDER", new TWorkbookProtectionOptions(false, true));
					excelFile.SheetVisible = TXlsSheetVisible.Hidden;
				}
			}
		}

		void print(string file_name)
		{
			try
			{
				// Prints the whole workbook held in excelFile. A failure is shown to the user and
				// logged but not rethrown, so report creation carries on.
				FlexCelPrintDocument doc = new FlexCel.Render.FlexCelPrintDocument(excelFile);
				doc.Print();
			}
			catch (Exception ex)
			{
				tlo1.main_form1.show_main_win_message(Localisation.LanguageResource.GetString("printing_failed"));
				tlo1.log.Error("printing failed: " + ex.ToString());
			}
		}
		
		int col(string letter)
		{
			// Turns a bare column letter into a cell reference so TCellAddress can parse it. For
			// example, "AB" becomes "AB1" and gives the 1-based column 28.
			letter += "1";
			TCellAddress address = new TCellAddress(letter);
			return address.Col;
		}
		
		void set_one_range(string range_name, int row, string column)
		{
			// A name that is not in the workbook returns null and is skipped silently, so a
			// template without that range still works.
			TXlsNamedRange range = excelFile.GetNamedRange(range_name, 0);
			if (range != null)
			{
				// For column "G" and row 12 this builds ='GraphData'!$G$3:$G$12. Data therefore
				// always starts at row 3 of GraphData.
				range.RangeFormula = "='GraphData'!$" + column + "$3:$" + column + "$" + Convert.ToString(row);
				excelFile.SetNamedRange(range);
			}
		}
		
		void set_ranges(int report_row)
		{
			// Every named range ends at the same row. The first block maps to columns A to R and
			// the QC block maps to columns V to AL.
			int max_row = report_row;
			
			set_one_range("run_numbers", max_row, "A");
			set_one_range("unknown_samples", max_row, "B");
			set_one_range("borderline_pos", max_row, "G");
			set_one_range("borderline_neg", max_row, "H");
			set_one_range("borderline_ala", max_row, "J");
			set_one_range("borderline_ylä", max_row, "I");
			set_one_range("positive_control", max_row, "C");
			set_one_range("negative_control", max_row, "D");
			set_one_range("borderline_result", max_row, "F");
			set_one_range("failed_control", max_row, "L");
			set_one_range("positive_control_flagged", max_row, "Q");
			set_one_range("failed_neg_control", max_row, "M");
			set_one_range("neg_control_flagged", max_row, "R");

			// QC report
			set_one_range("unknown_samples_2", max_row, "V");
			set_one_range("borderline_pos_2", max_row, "AA");
			set_one_range("borderline_neg_2", max_row, "AB");
			set_one_range("borderline_ala_2", max_row, "AD");
			set_one_range("borderline_ylä_2", max_row, "AC");
			set_one_range("positive_control_2", max_row, "W");
			set_one_range("negative_control_2", max_row, "X");
			set_one_range("borderline_result_2", max_row, "Z");
			set_one_range("failed_control_2", max_row, "AF");
			set_one_range("positive_control_flagged_2", max_row, "AK");
			set_one_range("failed_neg_control_2", max_row, "AG");
			set_one_range("neg_control_flagged_2", max_row, "AL");
		}
		
		void set_cell_color(int report_row, int column, Color color)
		{
			// Starts from the cell's current format, so only the font colour changes. The new
			// format goes to this one cell, so other cells that share the old format keep their
			// colour.
			int cflx = excelFile.GetCellFormat(report_row, column);
			TFlxFormat flx = excelFile.GetFormat(cflx);

			flx.Font.Color = color;
			int new_cf = excelFile.AddFormat(flx);
			excelFile.SetCellFormat(report_row, column, new_cf);
			cflx = excelFile.GetCellFormat(report_row, column);
			flx = excelFile.GetFormat(cflx);
		}

		void set_borders(int report_row, int first_column, int last_column, bool top, bool bottom)
		{
			// Builds on the workbook default format, not on each cell's own, so all earlier
			// formatting in the range is replaced. With both flags false the range just gets the
			// plain default.
			TFlxFormat DefFmt = excelFile.GetDefaultFormat;
            TFlxOneBorder border = new TFlxOneBorder(TFlxBorderStyle.Hair, Color.LightGray);
			
			if (top) DefFmt.Borders.Top = border;
			if (bottom) DefFmt.Borders.Bottom = border;
			int defFmtIndex = excelFile.AddFormat(DefFmt);
			excelFile.SetCellFormat(report_row, first_column, report_row, last_column, defFmtIndex);
		}
		
		string label_value(int value)
		{
			string s = Convert.ToString(value);
			// Zero counts as positive. For example, 5 gives "+5", 0 gives "+0" and -3 gives "-3".
			if (value >= 0) s = "+" + s;
			return s;
		}
		
		// QC Report excel columns
		const int RPT_QC_RUN_NUMBER_COLUMN = 1;
		const int RPT_QC_OPERATOR_NAME_COLUMN = 2;
		const int RPT_QC_SAMPLE_NAME_COLUMN = 3;
		const int RPT_QC_POSITION_COLUMN = 5;
		const int RPT_QC_LOT_ID_COLUMN = 6;
		const int RPT_QC_CHIP_SERIAL_COLUMN = 7;
		const int RPT_QC_SAMPLE_TYPE_COLUMN = 8;
		const int RPT_QC_EXP_DATE_COLUMN = 9;
		const int RPT_QC_NOTES_COLUMN = 10;
		const int RPT_QC_RNA_COLUMN = 11;
		const int RPT_QC_RESULT_TEXT_COLUMN = 12;
		const int RPT_QC_PD_COLUMN = 13;
		const int RPT_QC_DD_COLUMN = 14;
		const int RPT_QC_EVALUATION = 15;
		
		string chip_serial_number(SqlCeResultSet reader)
		{
			string cs = (string)reader["chip_serial_number"];
			// An empty serial number is shown as "-" so the cell is not left blank.
			if (cs == "") return "-";
			return cs;
		}

		string oc_result_string(conclusions.e_oc_result result)
		{
			// Any value other than passed, failed or warning falls through to the no_result text.
			if (result == conclusions.e_oc_result.passed) return Localisation.LanguageResource.GetString("passed");
			if (result == conclusions.e_oc_result.failed) return Localisation.LanguageResource.GetString("failed");
			if (result == conclusions.e_oc_result.warning) return Localisation.LanguageResource.GetString("warning");
			return Localisation.LanguageResource.GetString("no_result");
		}
		string quick_oc_result_string(conclusions.e_quick_oc_result result)
		{
			// Only qoc_passed and qoc_failed have their own text; every other value shows
			// no_result.
			if (result == conclusions.e_quick_oc_result.qoc_passed) return Localisation.LanguageResource.GetString("passed");
			if (result == conclusions.e_quick_oc_result.qoc_failed) return Localisation.LanguageResource.GetString("failed");
			return Localisation.LanguageResource.GetString("no_result");
		}
		string get_oc_value(double value, int valid_result)
		{
			string text;
			// Only a valid_result of exactly 1 shows the number. Every other value shows the
			// too_high text.
			if (valid_result == 1) text = Convert.ToString(value);
			else text = Localisation.LanguageResource.GetString("too_high");
			return text;
		}
		
		void SetCurrentRowsCellFormats()
		{
			// Copies both template rows onto the current pair, column by column, up to the last
			// report column. Every record then looks like the first pair, whatever formatting the
			// template rows carry.
			for (int column_index = 1; column_index <= (int)cdx_file.evite_mpxt_report_columns.__last_evite_col_enum; ++column_index)
			{
				int firstCf = excelFile.GetCellFormat(firstReportRowIndex, column_index);
				excelFile.SetCellFormat(reportRowIndex, column_index, firstCf);
				int secondCf = excelFile.GetCellFormat(firstReportRowIndex + 1, column_index);
				excelFile.SetCellFormat(reportRowIndex + 1, column_index, secondCf);
				}
		}

		void add_row_multiplex_triplex_general(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add, bool isQCReport)
		{
			bool missing_barcode = (bool)reader["missing_barcode"];
			// The report rows live on sheet 1. The active sheet is set here because the graph
			// writing further down goes through a different sheet.
			excelFile.ActiveSheet = 1;

			SetCurrentRowsCellFormats();
			excelFile.SetCellValue(reportRowIndex, RPT_QC_RUN_NUMBER_COLUMN, reader["run_number"].ToString());
			excelFile.SetCellValue(reportRowIndex, RPT_QC_OPERATOR_NAME_COLUMN, reader["operator_name"].ToString());
            // With send_to_tech_support set, the sample name is left out of the row.
            if (!send_to_tech_support)
                excelFile.SetCellValue(reportRowIndex, RPT_QC_SAMPLE_NAME_COLUMN, reader["sample_name"]);
            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());
	        excelFile.SetCellValue(reportRowIndex, RPT_QC_POSITION_COLUMN, reader["chip_position"].ToString());
            excelFile.SetCellValue(reportRowIndex, RPT_QC_LOT_ID_COLUMN, reader["lot_id"].ToString());
            excelFile.SetCellValue(reportRowIndex, RPT_QC_CHIP_SERIAL_COLUMN, chip_serial_number(reader));
            
			conclusions.Text.ConclusionWrapper conclusionWrapper = new conclusions.Text.ConclusionWrapper(reader);

            excelFile.SetCellValue(reportRowIndex, RPT_QC_SAMPLE_TYPE_COLUMN, conclusionWrapper.GetReportSampleType());
            DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
            // The expiration date is shown as month/year without zero padding, for example 3/2025.
            excelFile.SetCellValue(reportRowIndex, RPT_QC_EXP_DATE_COLUMN, exp_date.Month.ToString() + "/" + exp_date.Year.ToString());
            
            reportNotes.add_row(reader, excelFile, reportRowIndex, RPT_QC_NOTES_COLUMN, rat_add);

            excelFile.SetCellValue(reportRowIndex, RPT_QC_RNA_COLUMN, conclusionWrapper.GetReportAnalyteName());

			// Without a barcode the result text is not written, and both rows of the PD and DD
			// columns are cleared.
			if (missing_barcode)
			{
				excelFile.SetCellValue(reportRowIndex, RPT_QC_PD_COLUMN, "");
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_PD_COLUMN, "");
				excelFile.SetCellValue(reportRowIndex, RPT_QC_DD_COLUMN, "");
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_DD_COLUMN, "");
			}	
			else
			{
                conclusions.Text.TextPair cr = conclusionWrapper.GetReportText();
                excelFile.SetCellValue(reportRowIndex, RPT_QC_RESULT_TEXT_COLUMN, cr.text0);
                excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_RESULT_TEXT_COLUMN, cr.text1);
                // Result text colours are applied only in the archive layout. In the QC layout,
                // colour is used for the evaluation cell instead.
                if (!isQCReport)
                {
                    set_cell_color(reportRowIndex, RPT_QC_RESULT_TEXT_COLUMN, cr.color0);
                    set_cell_color(reportRowIndex + 1, RPT_QC_RESULT_TEXT_COLUMN, cr.color1);
                }
                // The upper row gets HD index 2 and parameter index 1; the lower row gets HD index
                // 0 and parameter index 0.
                excelFile.SetCellValue(reportRowIndex, RPT_QC_PD_COLUMN, conclusionWrapper.GetReportHD(2));
                excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_PD_COLUMN, conclusionWrapper.GetReportHD(0));
                excelFile.SetCellValue(reportRowIndex, RPT_QC_DD_COLUMN, conclusionWrapper.GetReportParam(1));
                excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_DD_COLUMN, conclusionWrapper.GetReportParam(0));
			}

			// Holds both results of the record side by side. A NULL sample type counts as
			// unknown_qualitative, so the counter check below still sees a value.
			Int16[] results = { (short)reader["result"], (short)reader["result2"] };
			Int16[] user_sample_types = {
				reader["user_sample_type"] != DBNull.Value ? (short)reader["user_sample_type"] : (short)conclusions.e_user_sample_type.unknown_qualitative,
				reader["user_sample_type2"] != DBNull.Value ? (short)reader["user_sample_type2"] : (short)conclusions.e_user_sample_type.unknown_qualitative };
			if (isQCReport)
			{
				Label qcResultLabel = conclusionWrapper.GetQCResultText();
				excelFile.SetCellValue(reportRowIndex, RPT_QC_EVALUATION, qcResultLabel.Text);
				set_cell_color(reportRowIndex, RPT_QC_EVALUATION, qcResultLabel.ForeColor);

				// also add some counters
				for (int result_index = 0; result_index < 2; ++result_index)
				{
					// Each of the two results is counted on its own, and only when its sample type
					// is unknown_qualitative or control_sample. Other types leave the totals
					// unchanged.
					if (user_sample_types[result_index] == (int)conclusions.e_user_sample_type.unknown_qualitative ||
						user_sample_types[result_index] == (int)conclusions.e_user_sample_type.control_sample)
					{
						IncrementCounters(user_sample_types[result_index], results[result_index], ref accurate_results, ref falsePositiveResultCount, ref falseNegativeResultCount, ref inconclusiveResultCount, ref failedResultCount);
					}
				}
			}
			else
			{
				// The non-QC layout shows days since the last QC in the evaluation column.
				excelFile.SetCellValue(reportRowIndex, RPT_QC_EVALUATION, mainReport.days_since_last_qc_str("" + reader["days_since_last_qc"]));
			}

			// Only records whose first result is neither failed nor pcr_inhibition, that have a
			// barcode, and where graphs are on, get a graph row.
			if ((results[0] != (int)conclusions.e_conclusion.failed) && (results[0] != (int)conclusions.e_conclusion.pcr_inhibition) && (!missing_barcode && queryOptions.include_graph))
			{
				string run_number = reader["run_number"].ToString();
				// The graph row is counted from the first report row. graphReportRowIndex only
				// grows for graphed records, so graph rows stay packed without gaps.
				// previous_run_number is passed before it is updated, so the call sees the prior
				// run.
				graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex, previous_run_number, reader, rat_add);
				graphReportRowIndex++;
				// Sheet 1 is made active again so the rest of this method writes to the report
				// sheet.
				excelFile.ActiveSheet = 1;
				if (run_number != previous_run_number)
				{
					previous_run_number = run_number;
				}
			}
			// Both rows are autofitted because either one can hold wrapped text. The index then
			// moves to the next free pair.
			excelFile.AutofitRow(reportRowIndex, true, 1.0f);
			excelFile.AutofitRow(reportRowIndex + 1, true, 1.0f);
			reportRowIndex += 2;
		}

		void add_row_multiplex_triplex_archives(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
		{
			add_row_multiplex_triplex_general(reader, send_to_tech_support, rat_add, false);
		}

		void add_row_multiplex_triplex_qc(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
		{
			add_row_multiplex_triplex_general(reader, send_to_tech_support, rat_add, true);
		}
		
		void add_row_multiplex_triplex_automatic(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
		{
			excelFile.ActiveSheet = 1;

			bool missing_barcode = (bool)reader["missing_barcode"];

			// For customer users the charts are removed and three fixed template cells are emptied
			// before the row is written.
			if (UserCredentials.is_customer_user())
			{
				delete_charts();

				// Clear chart image titles on report
				excelFile.SetCellValue(30, 2, "");
				
				// Clear logo
				excelFile.SetCellValue(30, 9, "");
				
				// Clear copyright message
				excelFile.SetCellValue(49, 1, "");
			}


			SetCurrentRowsCellFormats();

			// These header cells sit at fixed rows 14 to 16 of column 2 and are rewritten on every
			// record, so they end up holding the last record's values.
			excelFile.SetCellValue(14, 2, reader["run_number"].ToString());
			excelFile.SetCellValue(15, 2, reader["operator_name"].ToString());
			excelFile.SetCellValue(16, 2, reader["instrument_name"].ToString());

            // The sample name is written only when the report is not for tech support and the
            // record has a barcode.
            if (!send_to_tech_support && !missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 1, reader["sample_name"]);
            }

			excelFile.SetCellValue(reportRowIndex, 2, mainReport.to_int(reader["chip_position"]));

			excelFile.SetCellValue(reportRowIndex, 4, chip_serial_number(reader));
			
			string lot_id = (string)reader["lot_id"];
			string days_since_last_qc = reader["days_since_last_qc"].ToString();
			DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);

            reportNotes.add_row(reader, excelFile, reportRowIndex, 7, rat_add);

			// A record with no barcode shows the no_barcode text in black. Lot, sample type,
			// expiration, analyte, PD and DD are then left unwritten.
			if (missing_barcode)
			{
				excelFile.SetCellValue(reportRowIndex, 9, Localisation.LanguageResource.GetString("no_barcode"));
				set_cell_color(reportRowIndex, 9, Color.Black);
			}
			else
			{
				conclusions.Text.ConclusionWrapper conclusionWrapper = new conclusions.Text.ConclusionWrapper(reader);
				excelFile.SetCellValue(reportRowIndex, 3, lot_id);

                excelFile.SetCellValue(reportRowIndex, 5, conclusionWrapper.GetReportSampleType());
                excelFile.SetCellValue(reportRowIndex, 6, exp_date.Month.ToString() + "/" + exp_date.Year.ToString());
                excelFile.SetCellValue(reportRowIndex, 8, conclusionWrapper.GetReportAnalyteName());

                conclusions.Text.TextPair PCRResult = conclusionWrapper.GetReportText();
                excelFile.SetCellValue(reportRowIndex, 9, PCRResult.text0);
                // The lower row of the result column carries the second text with its own colour.
                set_cell_color(reportRowIndex, 9, PCRResult.color0);

                excelFile.SetCellValue(reportRowIndex + 1, 9, PCRResult.text1);
                set_cell_color(reportRowIndex + 1, 9, PCRResult.color1);

                // The HD and parameter indices follow the same upper and lower order as in
                // add_row_multiplex_triplex_general.
                excelFile.SetCellValue(reportRowIndex, 10, conclusionWrapper.GetReportHD(2));
                excelFile.SetCellValue(reportRowIndex + 1, 10, conclusionWrapper.GetReportHD(0));
				
				excelFile.SetCellValue(reportRowIndex, 11, conclusionWrapper.GetReportParam(1));
				excelFile.SetCellValue(reportRowIndex + 1, 11, conclusionWrapper.GetReportParam(0));
			}
			
			string date_str = mainReport.days_since_last_qc_str(days_since_last_qc).ToString();
            excelFile.SetCellValue(reportRowIndex, 12, date_str);

			if (!missing_barcode && queryOptions.include_graph)
			{
				string run_number = reader["run_number"].ToString();

				// The graph row comes from the chip position, not from a running count. Position 1
				// maps to graph index 0, and graphReportRowIndex is not incremented here.
				graphReportRowIndex = mainReport.to_int(reader["chip_position"]); // Yes, I'm assuming that the chip positions are ordered and there are no missing new_chips in the list.

				graph_sheet_row(tlo1, graphReportRowIndex - 1, previous_run_number, reader, rat_add);
	
				excelFile.ActiveSheet = 1;
				if (run_number != previous_run_number)
				{
					previous_run_number = run_number;
				}
			}

			excelFile.AutofitRow(reportRowIndex, true, 1.0f);
			excelFile.AutofitRow(reportRowIndex + 1, true, 1.0f);
			reportRowIndex += 2;
		}
		
		void add_row_multiplex_both_special_archives(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
		{
			excelFile.ActiveSheet = 1;

			// Same template-format copy as SetCurrentRowsCellFormats, written inline.
			for (int column_index = 1; column_index <= (int)cdx_file.evite_mpxt_report_columns.__last_evite_col_enum; ++column_index)
			{
				int firstCf = excelFile.GetCellFormat(firstReportRowIndex, column_index);
				excelFile.SetCellFormat(reportRowIndex, column_index, firstCf);
				int secondCf = excelFile.GetCellFormat(firstReportRowIndex + 1, column_index);
				excelFile.SetCellFormat(reportRowIndex + 1, column_index, secondCf);
				}

			bool missing_barcode = (bool)reader["missing_barcode"];

			excelFile.SetCellValue(reportRowIndex, RPT_QC_RUN_NUMBER_COLUMN, reader["run_number"].ToString());
			excelFile.SetCellValue(reportRowIndex, RPT_QC_OPERATOR_NAME_COLUMN, reader["operator_name"].ToString());
            // Sample name, lot, sample type, expiration and analyte are skipped when the barcode
            // is missing, but run, operator, instrument, position and serial are always written.
            if (!send_to_tech_support && !missing_barcode)
                excelFile.SetCellValue(reportRowIndex,RPT_QC_SAMPLE_NAME_COLUMN, reader["sample_name"]);
			excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());
			excelFile.SetCellValue(reportRowIndex, 5, mainReport.to_int(reader["chip_position"]));
            if (!missing_barcode)
            	excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"]);
			excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

			string param1 = (string)reader["param1"];
			string param2 = (string)reader["param2"];
			// A NULL user sample type falls back to type 1 (unknown).
			string sample_type_str = "1"; // unknown
			if (reader["user_sample_type"] != DBNull.Value)
			{
				sample_type_str = reader["user_sample_type"].ToString();
			}
			bool longForm = true;
			sample_type_str = device.sample_type_str(sample_type_str, param1, param2, longForm);
            if (!missing_barcode)
                excelFile.SetCellValue(reportRowIndex, 8, sample_type_str);

			DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
			if (!missing_barcode)
                excelFile.SetCellValue(reportRowIndex, RPT_QC_EXP_DATE_COLUMN, exp_date.Month.ToString() + "/" + exp_date.Year.ToString());
			
			reportNotes.add_row(reader, excelFile, reportRowIndex, RPT_QC_NOTES_COLUMN, rat_add);

			string analyte1_name = reader["analyte1_name"].ToString();
            
			if (!missing_barcode)
                excelFile.SetCellValue(reportRowIndex, RPT_QC_RNA_COLUMN, analyte1_name);
			
			short result = (short)reader["result"];
            Color result_color;
            // get_report_text returns the text and, through result_color, the colour applied on
            // the next line. missing_barcode is passed so the text can reflect it.
            excelFile.SetCellValue(reportRowIndex, RPT_QC_RESULT_TEXT_COLUMN, conclusions.conclusion.get_report_text((conclusions.e_conclusion)result, param1, param2, out result_color, longForm, missing_barcode));
			set_cell_color(reportRowIndex, RPT_QC_RESULT_TEXT_COLUMN, result_color);

			conclusions.e_conclusion result_as_enum = (conclusions.e_conclusion)result;


			// A failed or PCR-inhibited result, or a missing barcode, leaves the PD and DD cells
			// empty on both rows.
			if (result_as_enum == conclusions.e_conclusion.pcr_inhibition || result_as_enum == conclusions.e_conclusion.failed || missing_barcode)
			{
				excelFile.SetCellValue(reportRowIndex, RPT_QC_PD_COLUMN, ""); // PCR Inhibition or Failed
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_PD_COLUMN, "");// PCR Inhibition or Failed
				excelFile.SetCellValue(reportRowIndex, RPT_QC_DD_COLUMN, "");// PCR Inhibition or Failed
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_DD_COLUMN, "");// PCR Inhibition or Failed
			}
			else
			{
				// Label values are rounded to whole numbers with Math.Round, which rounds halves
				// to even. For example, 12.5 becomes 12 and shows as "+12", while 13.5 becomes 14.
				int  label1_value = (int)Math.Round(mainReport.to_double(reader["label1_value"]));
				excelFile.SetCellValue(reportRowIndex, RPT_QC_PD_COLUMN, label_value(label1_value));
				int  label3_value = (int)Math.Round(mainReport.to_double(reader["label3_value"]));
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_PD_COLUMN, label_value(label3_value));
				excelFile.SetCellValue(reportRowIndex, RPT_QC_DD_COLUMN, param1);
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_DD_COLUMN, param2);
			}
			string days_since_last_qc = reader["days_since_last_qc"].ToString();
			string date_str = mainReport.days_since_last_qc_str(days_since_last_qc).ToString();
            excelFile.SetCellValue(reportRowIndex, RPT_QC_EVALUATION, date_str);
			// Each assay run ID is stored once.
			if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
				assayRunIDList.Add(reader["assay_run_id"].ToString());
			// Chips are keyed as "run id;position", for example "17;3", so the same position in
			// different runs counts as separate chips.
			if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
				chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());

			if ((result_as_enum != conclusions.e_conclusion.failed) && (result_as_enum != conclusions.e_conclusion.pcr_inhibition) && (!missing_barcode && queryOptions.include_graph))
			{
				string run_number = reader["run_number"].ToString();
				// Graph rows are counted from the first report row and only advance for graphed
				// records, as in the general triplex writer.
				graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex, previous_run_number, reader, rat_add);
				graphReportRowIndex++;
				excelFile.ActiveSheet = 1;
				if (run_number != previous_run_number)
				{
					previous_run_number = run_number;
				}
			}
			excelFile.AutofitRow(reportRowIndex, true, 1.0f);
			excelFile.AutofitRow(reportRowIndex + 1, true, 1.0f);
			reportRowIndex += 2;
		}
		
		void add_row_multiplex_both_special_qc(SqlCeResultSet reader, bool send_to_tech_support, report.report_assay_type rat_add)
		{
			row_item ri = new row_item();
			// The result column is read as Int16 and cast to the conclusion enum.
			conclusions.e_conclusion result_as_enum = (conclusions.e_conclusion)(Int16)reader["result"]; 

			bool missing_barcode = (bool)reader["missing_barcode"];
			
			excelFile.ActiveSheet = 1;

			for (int column_index = 1; column_index <= (int)cdx_file.evite_mpxt_report_columns.__last_evite_col_enum; ++column_index)
			{
				int firstCf = excelFile.GetCellFormat(firstReportRowIndex, column_index);
				excelFile.SetCellFormat(reportRowIndex, column_index, firstCf);
				int secondCf = excelFile.GetCellFormat(firstReportRowIndex + 1, column_index);
				excelFile.SetCellFormat(reportRowIndex + 1, column_index, secondCf);
				}

			excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
			excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());
            if (!send_to_tech_support)
				excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);
			excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());
			excelFile.SetCellValue(reportRowIndex, 5, reader["chip_position"].ToString());
			excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"].ToString());
			excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

			string param1 = (string)reader["param1"];
			string param2 = (string)reader["param2"];
			// A NULL sample type falls back to unknown_qualitative, both as the numeric type used
			// for the QC text and counters and as the string "1".
			short sample_type = (short)conclusions.e_user_sample_type.unknown_qualitative;
			string sample_type_str = "1";
			if (reader["user_sample_type"] != DBNull.Value)
			{
				sample_type = (short)reader["user_sample_type"];
				sample_type_str = reader["user_sample_type"].ToString();
			}
			bool longForm = true;
			sample_type_str = device.sample_type_str(sample_type_str, param1, param2, longForm);
			excelFile.SetCellValue(reportRowIndex, 8, sample_type_str);

			DateTime exp_date = Convert.ToDateTime(reader["expiration_date"]);
			excelFile.SetCellValue(reportRowIndex, 9, exp_date.Month.ToString() + "/" + exp_date.Year.ToString());

			reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

			// The analyte name comes from the "name" column here, while the archive layout reads
			// "analyte1_name".
			string analyte1_name = reader["name"].ToString();
			excelFile.SetCellValue(reportRowIndex, 11, analyte1_name);

			short qc_result = (short)reader["qc_result"];

			Color result_color;
			// The colour returned here is overwritten by get_report_qc_text below, so only the
			// evaluation cell gets coloured.
			excelFile.SetCellValue(reportRowIndex, RPT_QC_RESULT_TEXT_COLUMN, conclusions.conclusion.get_report_text(result_as_enum, param1, param2, out result_color, longForm, missing_barcode));

			if (result_as_enum == conclusions.e_conclusion.pcr_inhibition || result_as_enum == conclusions.e_conclusion.failed || missing_barcode)
			{
				excelFile.SetCellValue(reportRowIndex, RPT_QC_PD_COLUMN, ""); // PCR Inhibition or Failed
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_PD_COLUMN, ""); // PCR Inhibition or Failed
				excelFile.SetCellValue(reportRowIndex, RPT_QC_DD_COLUMN, ""); // PCR Inhibition or Failed
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_DD_COLUMN, ""); // PCR Inhibition or Failed
			}
			else
			{
				// Label values are cast straight to double, so these columns must hold a double
				// whenever the result is neither failed nor inhibited and a barcode is present.
				int  label1_value = (int)Math.Round((double)reader["label1_value"]);
				excelFile.SetCellValue(reportRowIndex, RPT_QC_PD_COLUMN, label_value(label1_value));
				int  label3_value = (int)Math.Round((double)reader["label3_value"]);
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_PD_COLUMN, label_value(label3_value));
				excelFile.SetCellValue(reportRowIndex, RPT_QC_DD_COLUMN, param1);
				excelFile.SetCellValue(reportRowIndex + 1, RPT_QC_DD_COLUMN, param2);
			}
			// The QC evaluation text depends on both the QC result and the sample type, and it
			// sets the colour applied next.
			excelFile.SetCellValue(reportRowIndex, RPT_QC_EVALUATION, conclusions.conclusion.get_report_qc_text((conclusions.e_qc_result)qc_result, (conclusions.e_user_sample_type)sample_type, out result_color));
			set_cell_color(reportRowIndex, RPT_QC_EVALUATION, result_color);

			if ((result_as_enum != conclusions.e_conclusion.pcr_inhibition) && (result_as_enum != conclusions.e_conclusion.failed) && (!missing_barcode && queryOptions.include_graph))
			{
				string run_number = reader["run_number"].ToString();

				graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex, previous_run_number, reader, rat_add);
				graphReportRowIndex++;
				excelFile.ActiveSheet = 1;
				if (run_number != previous_run_number)
				{
					previous_run_number = run_number;
				}
			}
			if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
				assayRunIDList.Add(reader["assay_run_id"].ToString());
			if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
				chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
			// Unlike add_row_multiplex_triplex_general, every record is counted here, whatever its
			// sample type.
			IncrementCounters(sample_type, (short)result_as_enum, ref accurate_results, ref falsePositiveResultCount, ref falseNegativeResultCount, ref inconclusiveResultCount, ref failedResultCount);
			
			excelFile.AutofitRow(reportRowIndex, true, 1.0f);
			excelFile.AutofitRow(reportRowIndex + 1, true, 1.0f);
			reportRowIndex += 2;
			// Counts written records and adds one list entry per record.
			++totalRowCount;
			rowItemList.Add(ri);
		}
	}
}
