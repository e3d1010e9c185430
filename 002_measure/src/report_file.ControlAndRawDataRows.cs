/*
 * Writes rows of an Excel report through FlexCel, taking each row's data from the current record
 * of a SqlCeResultSet. The private methods lay out electronics check and optical check results.
 * Each one first copies cell styles from the template row or rows at firstReportRowIndex onto
 * reportRowIndex. It then fills cells with localized pass and fail text, numbers and colored
 * conclusions, and advances reportRowIndex. reportRowIndex is shared state, so each call writes
 * below the rows of the call before it. The optical check methods look up per-well signals in
 * assay_run_data and turn each chip into three report rows. add_row_raw_data writes header rows
 * only while reportRowIndex is 1 or 2, so it must begin on the first row to get headers.
 */
using System;
using System.Text;
using System.Drawing;
using System.Data.SqlServerCe;
using FlexCel.Core;
using measure;
using measure.conclusions;
using measure.Localisation;
using System.Windows.Forms;

namespace measure
{
    /// <summary>
    /// A class for support of Excel Reports
    /// </summary>
    public partial class report_file
    {
        #region private member routines

        /// <summary>
        /// add electronics check to an electronic control report
        /// </summary>
        /// <param name="reader"></param>
        private void add_row_ec_qc(SqlCeResultSet reader)
        {
        // Sheet 1 is made active before any cell is touched, because every later GetCellFormat,
        // SetCellValue and AutofitRow call works on the active sheet.
        excelFile.ActiveSheet = 1;
            for (int col = 1; col <= 15; col++)
            {
                // The style comes from the template row at firstReportRowIndex, not from the row
                // above. Each appended row therefore gets the template's look for columns 1 to 15,
                // whatever colors set_cell_color put on earlier rows.
                int style = excelFile.GetCellFormat(firstReportRowIndex, col);

                excelFile.SetCellFormat(reportRowIndex, col, style);
            }

            short qc_result;
            // These are unboxing casts, so the result and qc_result columns must hold boxed 16-bit
            // values. A DBNull or a wider integer type throws InvalidCastException here.
            short result = (short)reader["result"];
            // Both branches below replace the value read here with a result built from the three
            // checks. Only that derived result reaches column 8.
            qc_result = (short)reader["qc_result"];

            // QC title, operator and instrument
            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());
            excelFile.SetCellValue(reportRowIndex, 3, LanguageResource.GetString(@"electronics_check"));
            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());
            // The insert check column defaults to passed, and only the no_insert code changes it
            // to failed. Any other result code therefore shows as passed in column 5.
            string rs = LanguageResource.GetString(@"passed");
            if (result == (short)e_ec_qc_result.no_insert)
            {
                rs = LanguageResource.GetString(@"failed");
            }
            excelFile.SetCellValue(reportRowIndex, 5, rs);

            // The quick EC column defaults the other way: it shows failed unless the converted
            // quick_ec_result equals qec_passed exactly.
            string qs = LanguageResource.GetString(@"failed");
            conclusions.e_quick_ec_result qec_result = (conclusions.e_quick_ec_result)mainReport.to_int(reader["quick_ec_result"]);
            if (qec_result == conclusions.e_quick_ec_result.qec_passed)
            {
                qs = LanguageResource.GetString(@"passed");
            }
            excelFile.SetCellValue(reportRowIndex, 6, qs);
 
            // The quick OC column follows the same rule as quick EC: it shows failed unless
            // quick_oc_result converts to qoc_passed.
            string os = LanguageResource.GetString(@"failed");
            conclusions.e_quick_oc_result qoc_result = (conclusions.e_quick_oc_result)mainReport.to_int(reader["quick_oc_result"]);
            if (qoc_result == conclusions.e_quick_oc_result.qoc_passed)
            {
                os = LanguageResource.GetString(@"passed");
            }
            excelFile.SetCellValue(reportRowIndex, 7, os);

            // The overall QC passes only when all three parts pass. For example, result passed and
            // quick EC passed with quick OC failed gives QC_failed. A result code that is neither
            // passed nor no_insert shows "passed" in column 5, yet it still fails here, because
            // this test needs passed exactly.
            if (result == (short)e_ec_qc_result.passed &&
                qec_result == conclusions.e_quick_ec_result.qec_passed &&
                qoc_result == conclusions.e_quick_oc_result.qoc_passed)
            {
                qc_result = (short)e_qc_result.QC_passed;
            }
            else
            {
                qc_result = (short)e_qc_result.QC_failed;
                // Each failing record adds one failed-electronics note for its instrument name, so
                // an instrument with two failing records is passed to reportNotes twice.
                reportNotes.add_ec_failed(reader["instrument_name"].ToString());
            }

            System.Drawing.Color qc_color;
            // get_report_qc_text returns the cell text and, through the out parameter, the color
            // that set_cell_color applies to the same cell. The two calls must stay paired on the
            // same row and column.
            excelFile.SetCellValue(reportRowIndex, 8, 
                conclusion.get_report_qc_text((e_qc_result)qc_result, conclusions.e_user_sample_type.electronic_control, out qc_color));
            set_cell_color(reportRowIndex, 8, qc_color);
            // The row is refit to its content before reportRowIndex moves on by exactly one, so
            // the caller's next record lands on the next row.
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);

            reportRowIndex++;
        }

        /// <summary>
        /// add electronics automatic to an electronic control report
        /// </summary>
        /// <param name="reader"></param>
        private void add_row_ec_automatic(SqlCeResultSet reader)
        {
        // The automatic electronics layout uses the same one-row template copy as add_row_ec_qc.
        // Its result cells are three columns further left, and its run details go into fixed
        // header cells.
        excelFile.ActiveSheet = 1;
            for (int col = 1; col <= 15; col++)
            {
                int style = excelFile.GetCellFormat(firstReportRowIndex, col);

                excelFile.SetCellFormat(reportRowIndex, col, style);
            }

            short qc_result;
            // The same unboxing rule applies: result and qc_result must be stored as 16-bit
            // values.
            short result = (short)reader["result"];
            qc_result = (short)reader["qc_result"];

            // As in add_row_ec_qc, only no_insert turns the insert check into failed, here in
            // column 3.
            string rs = LanguageResource.GetString(@"passed");
            if (result == (short)e_ec_qc_result.no_insert)
            {
                rs = LanguageResource.GetString(@"failed");
            }
            excelFile.SetCellValue(reportRowIndex, 3, rs);

            // Quick EC shows failed unless it converts to qec_passed, written to column 4.
            string qs = LanguageResource.GetString(@"failed");
            conclusions.e_quick_ec_result qec_result = (conclusions.e_quick_ec_result)mainReport.to_int(reader["quick_ec_result"]);
            if (qec_result == conclusions.e_quick_ec_result.qec_passed)
            {
                qs = LanguageResource.GetString(@"passed");
            }
            excelFile.SetCellValue(reportRowIndex, 4, qs);

            // Quick OC shows failed unless it converts to qoc_passed, written to column 5.
            string os = LanguageResource.GetString(@"failed");
            conclusions.e_quick_oc_result qoc_result =
                (conclusions.e_quick_oc_result)mainReport.to_int(reader["quick_oc_result"]);
            if (qoc_result == conclusions.e_quick_oc_result.qoc_passed)
            {
                os = LanguageResource.GetString(@"passed");
            }
            excelFile.SetCellValue(reportRowIndex, 5, os);

            // The overall result follows the same all-three-pass rule as add_row_ec_qc. On
            // failure, this layout adds no reportNotes entry and writes the long text into a fixed
            // cell below instead.
            if (result == (short)e_ec_qc_result.passed &&
                qec_result == conclusions.e_quick_ec_result.qec_passed &&
                qoc_result == conclusions.e_quick_oc_result.qoc_passed)
            {
                qc_result = (short)e_qc_result.QC_passed;
            }
            else
            {
                qc_result = (short)e_qc_result.QC_failed;
            }

            System.Drawing.Color qc_color;
            // The conclusion text and its color go to column 6 of the current row.
            excelFile.SetCellValue(reportRowIndex, 6,
                conclusion.get_report_qc_text((e_qc_result)qc_result, conclusions.e_user_sample_type.electronic_control, out qc_color));
            set_cell_color(reportRowIndex, 6, qc_color);

            string ec_failed_long1;
            ec_failed_long1 = LanguageResource.GetString(@"ec_failed_long");
            // The long failure text goes to the fixed cell at row 27, column 1. It is written
            // again for each failing record, and nothing here clears it. Once any record fails,
            // the text stays even if later records pass.
            if (qc_result == (short)e_qc_result.QC_failed)
            {
                excelFile.SetCellValue(27, 1, ec_failed_long1);
            }

            // The run, operator and instrument header cells at rows 15 to 17, column 2, are
            // overwritten by every call. After several records they show the last record's values.
            excelFile.SetCellValue(15, 2, reader["run_number"].ToString());
            excelFile.SetCellValue(16, 2, reader["operator_name"].ToString());
            excelFile.SetCellValue(17, 2, reader["instrument_name"].ToString());

            // Only the row just written is refit. reportRowIndex then advances by one.
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            reportRowIndex++;
        }

        /// <summary>
        /// add optical check for multiplex
        /// </summary>
        /// <param name="reader"></param>
        private void add_row_oc_qc(SqlCeResultSet reader)
        {
        // Each chip produces three report rows, one per label and well row, so three template rows
        // are copied. Styles from firstReportRowIndex plus 0, 1 and 2 go to reportRowIndex plus 0,
        // 1 and 2.
        excelFile.ActiveSheet = 1;
            for (int col = 1; col <= 15; col++)
            {
                int style = excelFile.GetCellFormat(firstReportRowIndex, col);

                excelFile.SetCellFormat(reportRowIndex, col, style);
                style = excelFile.GetCellFormat(firstReportRowIndex + 1, col);

                excelFile.SetCellFormat(reportRowIndex + 1, col, style);
                style = excelFile.GetCellFormat(firstReportRowIndex + 2, col);

                excelFile.SetCellFormat(reportRowIndex + 2, col, style);
            }

            // optical parameters

            optical_parameters optical_parameters;
            string optical_parameters_string;

            // optical_parameters is filled from the record's oc_parameters string. Its per-label
            // warn and fail limit methods supply the limit columns on each of the three rows.
            optical_parameters = new optical_parameters();
            // This is a direct string cast, so a DBNull in oc_parameters throws before anything is
            // written to the row.
            optical_parameters_string = (string)reader["oc_parameters"];
            optical_parameters.set(optical_parameters_string);

            // QC title, operator and instrument

            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());
            excelFile.SetCellValue(reportRowIndex, 3, reader["instrument_name"].ToString());

            // chip number and optical check type

            Int16 chip_position;
            // oc_warning and oc_failed collect results from all three rows. They decide which
            // notes are added once the chip is complete.
            Guid assay_run_id;
            string assay_run_id_string;
            string label1_name;
            string label2_name;
            string label3_name;
            bool oc_warning;
            bool oc_failed;

            // chip_position and assay_run_id are unboxing casts, so the columns must hold a 16-bit
            // integer and a Guid.
            chip_position = (Int16)reader["chip_position"];
            assay_run_id = (Guid)reader["assay_run_id"];
            assay_run_id_string = assay_run_id.ToString();
            label1_name = reader["label1_long_name"].ToString();
            label2_name = reader["label2_long_name"].ToString();
            label3_name = reader["label3_long_name"].ToString();
            oc_warning = false;
            oc_failed = false;

            excelFile.SetCellValue(reportRowIndex, 4, chip_position);
            excelFile.SetCellValue(reportRowIndex, 5, label1_name);

            // chip row 1 label 1 background
            int well_row;
            db.assay_run_dataRow assay_run_data_row;
            double label1_background_signal;
            double label1_bg_eu;
            double label1_oc_signal;
            string label1_background_valid_result;

            // A new assay_run_data over tlo1 serves every lookup for this chip. Each lookup is
            // keyed by the run id string, the chip position, the well row and a type. Type 3 feeds
            // the background columns and type 2 feeds the optical check columns.
            assay_run_data assay_run_data = new assay_run_data(tlo1);

            well_row = 1;
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row, 3);
            // The values are reset before the lookup. When no type-3 record exists, column 6 gets
            // an empty string instead of a formatted value.
            label1_background_signal = 0;
            label1_background_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_background_signal = assay_run_data_row.Signal;
                label1_background_valid_result = get_oc_value(label1_background_signal, assay_run_data_row.valid_result);
            }

            // chip row 1 label 1 optical check result and valid result
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row, 2);
            // label1_bg_eu starts at zero, so if row 1 has no type-2 record, row 2's correction
            // below receives zero as its third argument.
            label1_oc_signal = 0;
            label1_bg_eu = 0;
            if (assay_run_data_row != null)
            {
                label1_oc_signal = assay_run_data_row.Signal;
                // Row 1's raw type-2 signal is kept in label1_bg_eu so that row 2 can pass it to
                // GetTbCorrectedEuSignal. It must be set before row 2 is processed.
                label1_bg_eu = label1_oc_signal;
            }
            excelFile.SetCellValue(reportRowIndex, 6, label1_background_valid_result);
            excelFile.SetCellValue(reportRowIndex, 7, optical_parameters.bg_warn_limit1());
            excelFile.SetCellValue(reportRowIndex, 8, optical_parameters.bg_fail_limit1());
            conclusions.e_oc_result oc_noise_qc_result;
            // A failed noise result sets oc_failed. A noise warning never sets oc_warning; only
            // the signal results further down do that.
            oc_noise_qc_result = (conclusions.e_oc_result)mainReport.to_int(reader["oc_noise_qc_result1"]);
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            string cell_value;
            // oc_result_string turns the enum into the text shown in the cell.
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 9, cell_value);
            // chip row 1 label 1 optical check result and valid result

            string label1_valid_result;
            // get_oc_value combines the signal with the valid_result of the record found by the
            // type-2 lookup just above.
            label1_valid_result = get_oc_value(label1_oc_signal, assay_run_data_row.valid_result);
            excelFile.SetCellValue(reportRowIndex, 10, label1_valid_result);
            excelFile.SetCellValue(reportRowIndex, 11, optical_parameters.oc_warn_limit1());
            excelFile.SetCellValue(reportRowIndex, 12, optical_parameters.oc_fail_limit1());
            // The same variable now holds the signal QC result. Unlike the noise result, both a
            // failure and a warning raise their flags.
            oc_noise_qc_result = (conclusions.e_oc_result)mainReport.to_int(reader["oc_signal_qc_result1"]);
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            if (oc_noise_qc_result == conclusions.e_oc_result.warning)
            {
                oc_warning = true;
            }
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 13, cell_value);

            // row 1 quick optical check result

            conclusions.e_quick_oc_result quick_oc_result;
            // The quick OC result appears only on the chip's first row, in column 14.
            quick_oc_result = (conclusions.e_quick_oc_result)mainReport.to_int(reader["quick_oc_result"]);
            cell_value = quick_oc_result_string(quick_oc_result);
            excelFile.SetCellValue(reportRowIndex, 14, cell_value);

            // conclusion text 
            System.Drawing.Color conclusion_color;
            e_qc_result oc_qc_result;
            // get_oc_qc_result works out the overall optical check result from the whole record.
            // Its text and color are written once per chip, on the first row in column 15.
            oc_qc_result = get_oc_qc_result(reader);
            excelFile.SetCellValue(reportRowIndex, 15,
                conclusion.get_report_qc_text(oc_qc_result, conclusions.e_user_sample_type.optical_check, out conclusion_color));
            set_cell_color(reportRowIndex, 15, conclusion_color);
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);

            // The index now moves to the chip's second row. Columns 1 to 4 stay empty there, so
            // run, operator, instrument and chip appear only on the first row.
            reportRowIndex++;

            // chip row 2 label 2 background

            well_row = 2;
            excelFile.SetCellValue(reportRowIndex, 5, label2_name);
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row, 3);
            // Row 2 reuses the label1_ variables. They are reset so that a missing record shows
            // blank instead of row 1's value.
            label1_background_signal = 0;
            label1_background_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_background_signal = assay_run_data_row.Signal;
                label1_background_valid_result = get_oc_value(label1_background_signal, assay_run_data_row.valid_result);
            }

            // chip row 2 label 2 optical check result and valid result

            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row, 2);
            label1_oc_signal = 0;
            if (assay_run_data_row != null)
            {
                // Only row 2's signal passes through GetTbCorrectedEuSignal, using the instrument
                // serial number and row 1's signal held in label1_bg_eu. Rows 1 and 3 show the raw
                // Signal.
                label1_oc_signal = instrumentParameterReader.GetTbCorrectedEuSignal(
                    reader["instrument_serial_number"].ToString(),
                    assay_run_data_row.Signal, label1_bg_eu);
            }
            excelFile.SetCellValue(reportRowIndex, 6, label1_background_valid_result);
            excelFile.SetCellValue(reportRowIndex, 7, optical_parameters.bg_warn_limit2());
            excelFile.SetCellValue(reportRowIndex, 8, optical_parameters.bg_fail_limit2());
            // Row 2 reads the second set of noise and signal QC columns and uses the second set of
            // limits, matching well row 2.
            oc_noise_qc_result = (conclusions.e_oc_result)mainReport.to_int(reader["oc_noise_qc_result2"]);
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 9, cell_value);
            label1_valid_result = get_oc_value(label1_oc_signal, assay_run_data_row.valid_result);
            excelFile.SetCellValue(reportRowIndex, 10, label1_valid_result);
            excelFile.SetCellValue(reportRowIndex, 11, optical_parameters.oc_warn_limit2());
            excelFile.SetCellValue(reportRowIndex, 12, optical_parameters.oc_fail_limit2());
            oc_noise_qc_result = (conclusions.e_oc_result)mainReport.to_int(reader["oc_signal_qc_result2"]);
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            if (oc_noise_qc_result == conclusions.e_oc_result.warning)
            {
                oc_warning = true;
            }
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 13, cell_value);

            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            reportRowIndex++;

            // chip row 3 label 3 background
            well_row = 3;
            // Row 3 repeats the pattern with the third label name, limits and QC columns. Its
            // optical signal is uncorrected.
            excelFile.SetCellValue(reportRowIndex, 5, label3_name);
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row, 3);
            label1_background_signal = 0;
            label1_background_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_background_signal = assay_run_data_row.Signal;
                label1_background_valid_result = get_oc_value(label1_background_signal, assay_run_data_row.valid_result);
            }

            // chip row 3 label 3 optical check result and valid result

            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row, 2);
            label1_oc_signal = 0;
            if (assay_run_data_row != null)
            {
                label1_oc_signal = assay_run_data_row.Signal;
            }
            excelFile.SetCellValue(reportRowIndex, 6, label1_background_valid_result);
            excelFile.SetCellValue(reportRowIndex, 7, optical_parameters.bg_warn_limit3());
            excelFile.SetCellValue(reportRowIndex, 8, optical_parameters.bg_fail_limit3());
            // A failed noise result on row 3 sets oc_failed, the same as on rows 1 and 2.
            oc_noise_qc_result = (conclusions.e_oc_result)mainReport.to_int(reader["oc_noise_qc_result3"]);
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 9, cell_value);
            label1_valid_result = get_oc_value(label1_oc_signal, assay_run_data_row.valid_result);
            excelFile.SetCellValue(reportRowIndex, 10, label1_valid_result);
            excelFile.SetCellValue(reportRowIndex, 11, optical_parameters.oc_warn_limit3());
            excelFile.SetCellValue(reportRowIndex, 12, optical_parameters.oc_fail_limit3());
            // Row 3's signal QC result can set either flag, just as on the first two rows.
            oc_noise_qc_result = (conclusions.e_oc_result)mainReport.to_int(reader["oc_signal_qc_result3"]);
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            if (oc_noise_qc_result == conclusions.e_oc_result.warning)
            {
                oc_warning = true;
            }
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 13, cell_value);

            // note oc warnings

            if (oc_warning)
            {
                // Notes are added at most once per chip, after all three rows. A chip with a
                // warning on one row and a failure on another adds both notes.
                reportNotes.add_oc_warning(reader["instrument_name"].ToString());
            }

            if (oc_failed)
            {
                reportNotes.add_oc_failed(reader["instrument_name"].ToString());
            }

            // Fixed row 19 is refit on every call, as well as the chip's last row. The first two
            // rows were refit as they were written.
            excelFile.AutofitRow(19, true, 1.0f);
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            // After this increment, reportRowIndex has moved three rows in total for the chip.
            reportRowIndex++;
        }

        /// <summary>
        /// add optical check for non-multiplex
        /// </summary>
        /// <param name="reader"></param>
        private void add_row_oc_automatic(SqlCeResultSet reader)
        {
        // The three-row template copy is the same as in add_row_oc_qc, because this layout also
        // writes three rows per chip.
        excelFile.ActiveSheet = 1;
            for (int col = 1; col <= 15; col++)
            {
                int style = excelFile.GetCellFormat(firstReportRowIndex, col);

                excelFile.SetCellFormat(reportRowIndex, col, style);
                style = excelFile.GetCellFormat(firstReportRowIndex + 1, col);

                excelFile.SetCellFormat(reportRowIndex + 1, col, style);
                style = excelFile.GetCellFormat(firstReportRowIndex + 2, col);

                excelFile.SetCellFormat(reportRowIndex + 2, col, style);
            }

            short result;
            short qc_result;
            short qc_result2;
            short qc_result3;
            string run_number;
            Guid assay_run_id;
            string assay_run_id_string;
            Int16 chip_position;
            double label1_background_signal;
            double label1_oc_signal;
            double label1_bg_eu;
            string label1_background_valid_result;
            db.assay_run_dataRow assay_run_data_row;
            assay_run_data assay_run_data;
            string label1_name;
            string label2_name;
            string label3_name;
            bool oc_warning;
            bool oc_failed;
            optical_parameters optical_parameters;

            // result and qc_result

            result = (short)reader["result"];
            qc_result = (short)reader["qc_result"];
            qc_result2 = (short)reader["qc_result2"];
            qc_result3 = (short)reader["qc_result3"];

            run_number = (string)reader["run_number"];

            // chip number and optical check type

            assay_run_id = (Guid)reader["assay_run_id"];
            assay_run_id_string = assay_run_id.ToString();
            chip_position = (Int16)reader["chip_position"];

            label1_name = reader["label1_long_name"].ToString();
            label2_name = reader["label2_long_name"].ToString();
            label3_name = reader["label3_long_name"].ToString();
            oc_warning = false;
            oc_failed = false;

            // The optical limits come from the record's own oc_parameters string, parsed the same
            // way as in add_row_oc_qc.
            optical_parameters = new optical_parameters();
            string optical_parameters_string;
            optical_parameters_string = (string)reader["oc_parameters"];
            optical_parameters.set(optical_parameters_string);

            // This layout starts with the chip position in column 1 and the label in column 2.
            // Run, operator and instrument go into fixed header cells near the end of the method.
            excelFile.SetCellValue(reportRowIndex, 1, chip_position);
            excelFile.SetCellValue(reportRowIndex, 2, label1_name);

            // chip row 1 label 1 optical check result and valid result

            int well_row_count;
            well_row_count = 1;
            assay_run_data = new assay_run_data(tlo1);
            // The type-2 optical check record for well row 1 is read before the background.
            // label1_bg_eu is therefore set before row 2 needs it for the correction.
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row_count, 2);
            label1_background_signal = 0;
            label1_oc_signal = 0;
            label1_bg_eu = 0;
            string label1_oc_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_oc_signal = assay_run_data_row.Signal;
                label1_bg_eu = label1_oc_signal;
                label1_oc_valid_result = get_oc_value(label1_oc_signal, assay_run_data_row.valid_result);
            }

            // chip row 1 label 1 background
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row_count, 3);
            label1_background_signal = 0;
            label1_background_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_background_signal = assay_run_data_row.Signal;
                label1_background_valid_result = get_oc_value(label1_background_signal, assay_run_data_row.valid_result);
            }
            excelFile.SetCellValue(reportRowIndex, 3, label1_background_valid_result);
            excelFile.SetCellValue(reportRowIndex, 4, optical_parameters.bg_warn_limit1());
            excelFile.SetCellValue(reportRowIndex, 5, optical_parameters.bg_fail_limit1());
            conclusions.e_oc_result oc_noise_qc_result;
            // Here the QC columns are unboxed straight to short instead of going through
            // mainReport.to_int. They must hold 16-bit values, and a DBNull throws.
            oc_noise_qc_result = (conclusions.e_oc_result)(short)reader["oc_noise_qc_result1"];
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            string cell_value;
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 6, cell_value);

            // chip row 1 label 1 optical check result and valid result
            excelFile.SetCellValue(reportRowIndex, 7, label1_oc_valid_result);
            excelFile.SetCellValue(reportRowIndex, 8, optical_parameters.oc_warn_limit1());
            excelFile.SetCellValue(reportRowIndex, 9, optical_parameters.oc_fail_limit1());
            conclusions.e_oc_result oc_signal_qc_result;
            // A failed signal QC result sets oc_failed, and a warning sets oc_warning, for the
            // chip as a whole.
            oc_signal_qc_result = (conclusions.e_oc_result)(short)reader["oc_signal_qc_result1"];
            if (oc_signal_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            if (oc_signal_qc_result == conclusions.e_oc_result.warning)
            {
                oc_warning = true;
            }
            cell_value = oc_result_string(oc_signal_qc_result);
            excelFile.SetCellValue(reportRowIndex, 10, cell_value);

            // row 1 quick optical check result
            conclusions.e_quick_oc_result quick_oc_result;
            // The quick OC result is also unboxed from a 16-bit column and shown only on the first
            // row, in column 11.
            quick_oc_result = (conclusions.e_quick_oc_result)(short)reader["quick_oc_result"];
            cell_value = quick_oc_result_string(quick_oc_result);
            excelFile.SetCellValue(reportRowIndex, 11, cell_value);

            // conclusion text
            System.Drawing.Color conclusion_color;
            e_qc_result oc_qc_result;
            // The overall optical conclusion and its color go to column 12 of the chip's first
            // row.
            oc_qc_result = get_oc_qc_result(reader);
            excelFile.SetCellValue(reportRowIndex, 12,
                conclusion.get_report_qc_text(oc_qc_result, conclusions.e_user_sample_type.optical_check, out conclusion_color));
            set_cell_color(reportRowIndex, 12, conclusion_color);
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            reportRowIndex++;

            // chip row 2 label 2 optical check result and valid result
            well_row_count = 2;
            excelFile.SetCellValue(reportRowIndex, 2, label2_name);
            // For row 2, the type-2 record's signal is corrected with GetTbCorrectedEuSignal
            // against row 1's signal and shown in column 7. The type-3 record's raw signal is
            // formatted for column 3.
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row_count, 2);
            label1_background_signal = 0;
            string label2_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_background_signal = instrumentParameterReader.GetTbCorrectedEuSignal(
                    reader["instrument_serial_number"].ToString(), assay_run_data_row.Signal, label1_bg_eu);
                label2_valid_result = get_oc_value(label1_background_signal, assay_run_data_row.valid_result);
            }

            // chip row 2 label 2 background
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row_count, 3);
            label1_oc_signal = 0;
            string label2_oc_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_oc_signal = assay_run_data_row.Signal;
                label2_oc_valid_result = get_oc_value(label1_oc_signal, assay_run_data_row.valid_result);
            }
            excelFile.SetCellValue(reportRowIndex, 3, label2_oc_valid_result);
            excelFile.SetCellValue(reportRowIndex, 4, optical_parameters.bg_warn_limit2());
            excelFile.SetCellValue(reportRowIndex, 5, optical_parameters.bg_fail_limit2());
            // Row 2 uses the second noise and signal QC columns and the second set of limits.
            oc_noise_qc_result = (conclusions.e_oc_result)(short)reader["oc_noise_qc_result2"];
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 6, cell_value);

            // chip row 2 label 2 optical check result and valid result
            excelFile.SetCellValue(reportRowIndex, 7, label2_valid_result);
            excelFile.SetCellValue(reportRowIndex, 8, optical_parameters.oc_warn_limit2());
            excelFile.SetCellValue(reportRowIndex, 9, optical_parameters.oc_fail_limit2());
            oc_signal_qc_result = (conclusions.e_oc_result)(short)reader["oc_signal_qc_result2"];
            if (oc_signal_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            if (oc_signal_qc_result == conclusions.e_oc_result.warning)
            {
                oc_warning = true;
            }
            cell_value = oc_result_string(oc_signal_qc_result);
            excelFile.SetCellValue(reportRowIndex, 10, cell_value);
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            reportRowIndex++;

            // chip row 3 label 3 optical check result and valid result
            well_row_count = 3;
            excelFile.SetCellValue(reportRowIndex, 2, label3_name);
            // Row 3 reads the same two record types as row 2, but both signals are shown raw. The
            // type-2 signal goes to column 7 and the type-3 signal to column 3.
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row_count, 2);
            label1_background_signal = 0;
            string label3_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_background_signal = assay_run_data_row.Signal;
                label3_valid_result = get_oc_value(label1_background_signal, assay_run_data_row.valid_result);
            }

            // chip row 3 label 3 background
            assay_run_data_row = assay_run_data.find_assay_run_data(
                assay_run_id_string, chip_position, well_row_count, 3);
            label1_oc_signal = 0;
            string label3_oc_valid_result = "";
            if (assay_run_data_row != null)
            {
                label1_oc_signal = assay_run_data_row.Signal;
                label3_oc_valid_result = get_oc_value(label1_oc_signal, assay_run_data_row.valid_result);
            }
            excelFile.SetCellValue(reportRowIndex, 3, label3_oc_valid_result);
            excelFile.SetCellValue(reportRowIndex, 4, optical_parameters.bg_warn_limit3());
            excelFile.SetCellValue(reportRowIndex, 5, optical_parameters.bg_fail_limit3());
            // Row 3's noise result can only raise oc_failed, as with the other rows.
            oc_noise_qc_result = (conclusions.e_oc_result)(short)reader["oc_noise_qc_result3"];
            if (oc_noise_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            cell_value = oc_result_string(oc_noise_qc_result);
            excelFile.SetCellValue(reportRowIndex, 6, cell_value);

            // chip row 3 label 3 optical check result and valid result
            excelFile.SetCellValue(reportRowIndex, 7, label3_valid_result);
            excelFile.SetCellValue(reportRowIndex, 8, optical_parameters.oc_warn_limit3());
            excelFile.SetCellValue(reportRowIndex, 9, optical_parameters.oc_fail_limit3());
            // Row 3's signal result can raise either flag, the last chance for this chip.
            oc_signal_qc_result = (conclusions.e_oc_result)(short)reader["oc_signal_qc_result3"];
            if (oc_signal_qc_result == conclusions.e_oc_result.failed)
            {
                oc_failed = true;
            }
            if (oc_signal_qc_result == conclusions.e_oc_result.warning)
            {
                oc_warning = true;
            }
            cell_value = oc_result_string(oc_signal_qc_result);
            excelFile.SetCellValue(reportRowIndex, 10, cell_value);

            // note oc warnings
            string oc_warning1_extra;
            string oc_warning1;
            string oc_warning2;
            string oc_warning_line1;
            string oc_warning_line2;

            // The warning line joins the extra prefix, the first warning text, the instrument name
            // and the closing text, with single spaces between them.
            oc_warning1_extra = LanguageResource.GetString(@"oc_warning1_extra") + " ";
            oc_warning1 = LanguageResource.GetString(@"oc_warning1") + " ";
            oc_warning2 = LanguageResource.GetString(@"oc_warning2");
            oc_warning_line1 = oc_warning1_extra + oc_warning1 + reader["instrument_name"].ToString() + " " + oc_warning2;
            oc_warning_line2 = LanguageResource.GetString(@"oc_warning3");
            // The two warning lines go to fixed rows 35 and 36 only when the chip has a warning
            // and no failure. A chip with both shows only the failure line in row 37. These cells
            // persist across calls, because nothing here clears them.
            if (oc_warning && !oc_failed)
            {
                excelFile.SetCellValue(35, 1, oc_warning_line1);
                excelFile.SetCellValue(36, 1, oc_warning_line2);
            }
            string oc_failed1;
            string oc_failed2;
            string oc_failed_line1;

            oc_failed1 = LanguageResource.GetString(@"oc_failed1");
            oc_failed2 = LanguageResource.GetString(@"oc_failed2");
            // The failure line places the instrument name between the two localized parts.
            oc_failed_line1 = oc_failed1 + " " + reader["instrument_name"].ToString() + " " + oc_failed2;
            if (oc_failed)
            {
                excelFile.SetCellValue(37, 1, oc_failed_line1);
            }

            // The header cells at rows 14 to 16, column 3, are overwritten on each call and keep
            // the last chip's run, operator and instrument. This layout uses different cells from
            // add_row_ec_automatic, which writes rows 15 to 17 of column 2.
            excelFile.SetCellValue(14, 3, reader["run_number"].ToString());
            excelFile.SetCellValue(15, 3, reader["operator_name"].ToString());
            excelFile.SetCellValue(16, 3, reader["instrument_name"].ToString());
            // Fixed row 19 and the chip's last row are refit. The final increment leaves
            // reportRowIndex three rows past where this call began.
            excelFile.AutofitRow(19, true, 1.0f);
            excelFile.AutofitRow(reportRowIndex, true, 1.0f);
            reportRowIndex++;
        }

        #endregion

        #region Interface Methods
        /// <summary>
        ///  add a row of raw data of a cycling result
        /// </summary>
        /// <param name="reader"></param>
        public void add_row_raw_data(SqlCeResultSet reader)
        {
            // reportRowIndex also tells this method whether headers are needed, and the two checks
            // fall through. Starting at 1, one call writes the instrument name in row 1, the
            // headings in row 2 and data in row 3, leaving the index at 4. If the index starts
            // above 2, no header is written.
            string cell_value;
            if (this.reportRowIndex == 1)
            {
                // The instrument name comes from the first record only and sits alone in column 5
                // of row 1.
                cell_value = reader["instrument_name"].ToString();
                excelFile.SetCellValue(reportRowIndex, 5, cell_value);
                this.reportRowIndex++;
            }
            if (this.reportRowIndex == 2)
            {
                // The localized headings in columns 1 to 14 follow the same order as the data
                // columns written below. The two lists must change together.
                cell_value = LanguageResource.GetString(@"report_run_number");
                excelFile.SetCellValue(reportRowIndex, 1, cell_value);
                cell_value = LanguageResource.GetString(@"report_chi");
                excelFile.SetCellValue(reportRowIndex, 2, cell_value);
                cell_value = LanguageResource.GetString(@"report_lab");
                excelFile.SetCellValue(reportRowIndex, 3, cell_value);
                cell_value = LanguageResource.GetString(@"report_cycle");
                excelFile.SetCellValue(reportRowIndex, 4, cell_value);
                cell_value = LanguageResource.GetString(@"report_signal");
                excelFile.SetCellValue(reportRowIndex, 5, cell_value);
                cell_value = LanguageResource.GetString(@"report_block1");
                excelFile.SetCellValue(reportRowIndex, 6, cell_value);
                cell_value = LanguageResource.GetString(@"report_block2");
                excelFile.SetCellValue(reportRowIndex, 7, cell_value);
                cell_value = LanguageResource.GetString(@"report_block3");
                excelFile.SetCellValue(reportRowIndex, 8, cell_value);
                cell_value = LanguageResource.GetString(@"report_peltier");
                excelFile.SetCellValue(reportRowIndex, 9, cell_value);
                cell_value = LanguageResource.GetString(@"report_conveyor");
                excelFile.SetCellValue(reportRowIndex, 10, cell_value);
                cell_value = LanguageResource.GetString(@"report_sealer");
                excelFile.SetCellValue(reportRowIndex, 11, cell_value);
                cell_value = LanguageResource.GetString(@"report_measure");
                excelFile.SetCellValue(reportRowIndex, 12, cell_value);
                cell_value = LanguageResource.GetString(@"report_label_name");
                excelFile.SetCellValue(reportRowIndex, 13, cell_value);
                cell_value = LanguageResource.GetString(@"report_valid_result");
                excelFile.SetCellValue(reportRowIndex, 14, cell_value);
                this.reportRowIndex++;
            }

            // Apart from run_number, the raw database values are passed through as objects with no
            // formatting or localization. The cell types follow the column types of the result
            // set.
            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
            excelFile.SetCellValue(reportRowIndex, 2, reader["Chi"]);
            excelFile.SetCellValue(reportRowIndex, 3, reader["Lab"]);
            excelFile.SetCellValue(reportRowIndex, 4, reader["Cycle"]);
            excelFile.SetCellValue(reportRowIndex, 5, reader["Signal"]);           
            excelFile.SetCellValue(reportRowIndex, 6, reader["Block1"]);
            excelFile.SetCellValue(reportRowIndex, 7, reader["Block2"]);
            excelFile.SetCellValue(reportRowIndex, 8, reader["Block3"]);
            excelFile.SetCellValue(reportRowIndex, 9, reader["Peltier"]);
            excelFile.SetCellValue(reportRowIndex, 10, reader["Conveyor"]);
            excelFile.SetCellValue(reportRowIndex, 11, reader["Sealer"]);
            excelFile.SetCellValue(reportRowIndex, 12, reader["Measure"]);
            excelFile.SetCellValue(reportRowIndex, 13, reader["label_name"]);
            excelFile.SetCellValue(reportRowIndex, 14, reader["valid_result"]);
            // Each call adds exactly one data row, plus any header rows on the first call.
            this.reportRowIndex++;
        }
        #endregion

        #region private data utilities
        /// <summary>
        /// get the label value label1_value, label2_value or label3_value depending on which label is 
        /// positive .. used for the either mode of quick result only
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="labelx_value">the value of the labelx_value</param>
        /// <returns>the text representation of the labelx_value</returns>
        private string get_label_value_either(SqlCeResultSet reader, out double labelx_value)
        {
            conclusions.e_positivity result1;
            conclusions.e_positivity result2;
            conclusions.e_positivity result3;

            // These unbox straight to e_positivity, so each conclusion column must hold a value of
            // the enum's underlying type.
            result1 = (conclusions.e_positivity)reader["label1_conclusion"];
            result2 = (conclusions.e_positivity)reader["label2_conclusion"];
            result3 = (conclusions.e_positivity)reader["label3_conclusion"];
            
            // labelx_value is set to zero first, so every path that returns an empty string,
            // including no match in the table, also yields zero.
            labelx_value = 0;
            // The table entries are checked in order, and the first one whose three positivity
            // values all equal the record's decides the result. Any later matching entry is
            // ignored.
            foreach (conclusions.label_select_multiplex lab_sel_mult in mainReport.conc1.label_sel_multiplex_either_tab)
            {
                if (lab_sel_mult.label1_pos == result1 &&
                    lab_sel_mult.label2_pos == result2 &&
                    lab_sel_mult.label3_pos == result3)
                {
                    int which_label;
                    which_label = lab_sel_mult.label;

                    // none gives an empty string, lab1 uses label1_value and lab3 uses
                    // label3_value. Any other selection value reaches the return below with an
                    // empty string and zero.
                    switch (which_label)
                    {
                        case (int)conclusions.e_labels_selected.none:
                            return "";
                        case (int)conclusions.e_labels_selected.lab1:
                            int label1_value;
                            // Math.Round uses round-half-to-even by default, so 2.5 becomes 2 and
                            // 3.5 becomes 4. The out value is this rounded integer, not the raw
                            // double.
                            label1_value = (int)Math.Round((double)reader["label1_value"]);
                            labelx_value = label1_value;
                            // label_value turns the rounded integer into the text this method
                            // returns.
                            return label_value(label1_value);
                        case (int)conclusions.e_labels_selected.lab3:
                            int label3_value;
                            label3_value = (int)Math.Round((double)reader["label3_value"]);
                            labelx_value = label3_value;
                            return label_value(label3_value);
                    }
                    return "";
                }
            }
            // This return is reached when no entry in label_sel_multiplex_either_tab matches all
            // three conclusions.
            return "";
        }
        #endregion
    }
}
