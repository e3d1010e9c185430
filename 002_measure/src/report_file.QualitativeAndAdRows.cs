/*
 * Writes one database record into a FlexCel report workbook as a report row, in five layouts: AD
 * QC, AD automatic, qualitative archives, qualitative QC and qualitative automatic. Each method
 * copies cell formats from the template row or rows at firstReportRowIndex onto reportRowIndex,
 * fills the columns on sheet 1 from the current record of the SqlCeResultSet, and colours the
 * result cells. It then records distinct assay run and chip keys and, when
 * queryOptions.include_graph is set, adds a row to the graph sheet. Finally it autofits the rows
 * and advances reportRowIndex. The methods share the class fields excelFile, reportRowIndex,
 * graphReportRowIndex, previous_run_number, assayRunIDList, chipIDList and the result counters, so
 * the caller must invoke one method per record, in order, with the reader positioned on that
 * record.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using FlexCel.Core;
using measure.conclusions;
using System.Data.SqlServerCe;
using measure;

namespace measure
{
    public partial class report_file
    {
        #region class section - add_row_ad1_qc

        /// <summary>
        /// Writes one AD QC record as a pair of rows, reportRowIndex and reportRowIndex + 1, across
        /// columns 1 to 15. The top row carries the general values and param1/label1, and the
        /// bottom row carries the specific sample type, param2 and label2. Unlike the automatic
        /// variants, it also updates the accuracy counters, bumps totalRowCount and appends to
        /// rowItemList. It advances reportRowIndex by 2.
        /// </summary>
        void add_row_ad1_qc(SqlCeResultSet reader, bool send_to_tech_support, measure.report.report_assay_type rat_add)
        {
            // The row_item is created empty and only appended to rowItemList at the end; nothing
            // on it is set in this method.
            row_item row = new row_item();

            if (queryOptions.include_graph)
            {
                // set_ad_lines runs for every record when graphs are included, even for records
                // that the next check keeps off the graph sheet.
                set_ad_lines(reader);

                measure.conclusions.e_conclusion graph_result = (measure.conclusions.e_conclusion)(Int16)reader["result"];
                // As in the other variants, a run with no barcode, a failed or an inhibited run
                // gets no graph row.
                if (graph_result != e_conclusion.failed && graph_result != e_conclusion.pcr_inhibition && !(bool)reader["missing_barcode"])
                {
                    string run_number = reader["run_number"].ToString();
                    // The graph row is placed relative to firstReportRowIndex, and
                    // previous_run_number is passed before it is updated, so graph_sheet_row sees
                    // the run number of the previously graphed record.
                    graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex, previous_run_number, reader, rat_add);

                    graphReportRowIndex++;
                    // Sheet 1 is made active again so that the cell writes below land on the
                    // report sheet, whatever sheet graph_sheet_row left active.
                    excelFile.ActiveSheet = 1;

                    // previous_run_number ends up holding the run number of the last record that
                    // was actually graphed; skipped records leave it unchanged.
                    if (run_number != previous_run_number)
                    {
                        previous_run_number = run_number;
                    }
                }
            }

            excelFile.ActiveSheet = 1;

            // Copies the formats of the two template rows onto the new pair. For example, with
            // firstReportRowIndex 20 and reportRowIndex 24, row 20's formats go to row 24 and row
            // 21's go to row 25, for columns 1 to 15.
            for (int x = 1; x <= 15; ++x)
            {
                int v1 = excelFile.GetCellFormat(firstReportRowIndex, x);
                excelFile.SetCellFormat(reportRowIndex, x, v1);
                int v2 = excelFile.GetCellFormat(firstReportRowIndex + 1, x);
                excelFile.SetCellFormat(reportRowIndex + 1, x, v2);
            }

            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            // When sending to tech support, column 3 is not written, so the sample name never
            // reaches the file; the cell keeps only its copied format.
            if (!send_to_tech_support)
            {
                excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);
            }

            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());
            excelFile.SetCellValue(reportRowIndex, 5, reader["chip_position"].ToString());
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"].ToString());
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];

            // If user_sample_type is DBNull, the run is treated as an unknown AD sample, and the string "2"
            // is passed to the formatter. The numeric value and the string must agree, since the
            // number drives the QC text and the counters while the string drives the sample type
            // text.
            Int16 user_sample_type = (Int16)e_user_sample_type.unknown_ad;
            string user_sample_type_str = "2";
            if (reader["user_sample_type"] != DBNull.Value)
            {
                user_sample_type = (Int16)reader["user_sample_type"];
                user_sample_type_str = reader["user_sample_type"].ToString();
            }

            bool include_sample_type = true;
            // sample_type_str_ad yields two texts, one for each row of the pair. The general text
            // overwrites user_sample_type_str and goes to the top row, and the specific text goes
            // to the row below.
            device.sample_type_str_ad(user_sample_type_str, param1, param2, include_sample_type, out user_sample_type_str, out string specific_sample_type_str);
            excelFile.SetCellValue(reportRowIndex, 8, user_sample_type_str);
            excelFile.SetCellValue(reportRowIndex + 1, 8, specific_sample_type_str);

            // The expiry is shown as month/year without zero padding, so month 3 gives "3/"
            // followed by the four-digit year.
            DateTime d = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 9, d.Month.ToString() + "/" + d.Year.ToString());
            // reportNotes writes this record's notes into column 10 of the top row.
            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

            string antibiotic = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 11, antibiotic);

            Int16 result = (Int16)reader["result"];
            Int16 qc_result = (Int16)reader["qc_result"];

            System.Drawing.Color text_color;
            string sampleResult, specificSampleResult;

            bool missing_barcode = (bool)reader["missing_barcode"];
            // One colour comes back for both result texts, so both cells of column 12 share it.
            conclusion.get_report_text((measure.conclusions.e_conclusion)result, param1, param2, out text_color, out sampleResult,
                out specificSampleResult, include_sample_type, missing_barcode);
            excelFile.SetCellValue(reportRowIndex, 12, sampleResult);
            set_cell_color(reportRowIndex, 12, text_color);
            excelFile.SetCellValue(reportRowIndex + 1, 12, specificSampleResult);
            set_cell_color(reportRowIndex + 1, 12, text_color);

            e_conclusion res = (e_conclusion)result;
            // Failed, PCR-inhibited or barcode-less records have their label values and parameter
            // names blanked in both rows of columns 13 and 14. This is the same condition that
            // keeps them off the graph sheet.
            if ((res == measure.conclusions.e_conclusion.pcr_inhibition || res == measure.conclusions.e_conclusion.failed) || missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 13, "");
                excelFile.SetCellValue(reportRowIndex + 1, 13, "");
                excelFile.SetCellValue(reportRowIndex, 14, "");
                excelFile.SetCellValue(reportRowIndex + 1, 14, "");
            }
            else
            {
                // Label values are rounded to whole numbers before label_value formats them.
                // Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
                int label1_value = (int)Math.Round((double)reader["label1_value"]);
                excelFile.SetCellValue(reportRowIndex, 13, label_value(label1_value));
                int label2_value = (int)Math.Round((double)reader["label2_value"]);
                excelFile.SetCellValue(reportRowIndex + 1, 13, label_value(label2_value));
                excelFile.SetCellValue(reportRowIndex, 14, param1);
                excelFile.SetCellValue(reportRowIndex + 1, 14, param2);
            }

            // The QC text goes only into the top row. It depends on both qc_result and the numeric
            // user sample type, and it reuses text_color for its own colour.
            excelFile.SetCellValue(reportRowIndex, 15, conclusion.get_report_qc_text((measure.conclusions.e_qc_result)qc_result, (e_user_sample_type)user_sample_type, out text_color));
            set_cell_color(reportRowIndex, 15, text_color);

            // assayRunIDList keeps each assay run id once; Contains is a linear search over the
            // list.
            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }

            // Chips are keyed as "assay_run_id;chip_position", for example "17;3", so the same
            // chip position in two different runs counts as two chips.
            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }

            // The counters are passed by reference and updated from the numeric user sample type
            // and the raw result code.
            IncrementCounters(user_sample_type, result, ref accurate_results, ref falsePositiveResultCount,
                ref falseNegativeResultCount, ref inconclusiveResultCount, ref failedResultCount);

            // Both rows are autofitted only after every value is written, so their heights match
            // the final content.
            excelFile.AutofitRow(reportRowIndex, forceAutofit: true, paddingFactor: 1.0f);
            excelFile.AutofitRow(reportRowIndex + 1, forceAutofit: true, paddingFactor: 1.0f);
            reportRowIndex += 2;
            totalRowCount++;
            rowItemList.Add(row);
        }
        #endregion

        #region class section - add_row_ad1_automatic
        /// <summary>
        /// Writes one AD record in the automatic layout: a pair of rows with columns shifted left,
        /// since the sample name is in column 1. Run number, operator and instrument go to fixed
        /// cells in rows 14 to 16 of column 2 rather than into the row. No counters, totalRowCount
        /// change or rowItemList entry is made here apart from totalRowCount++ at the end. The
        /// graph row, if any, is written after the cells.
        /// </summary>
        void add_row_ad1_automatic(
            SqlCeResultSet reader,
            bool send_to_tech_support,
            measure.report.report_assay_type rat_add)
        {
            
            excelFile.ActiveSheet = 1;
            
            for (int x = 1; x <= 15; ++x)
            {
                int v1 = excelFile.GetCellFormat(firstReportRowIndex, x);
                excelFile.SetCellFormat(reportRowIndex, x, v1);
                int v2 = excelFile.GetCellFormat(firstReportRowIndex + 1, x);
                excelFile.SetCellFormat(reportRowIndex + 1, x, v2);
            }

            // These header cells are overwritten by every record, so they end up holding the last
            // record's run number, operator and instrument.
            excelFile.SetCellValue(14, 2, reader["run_number"].ToString());

            excelFile.SetCellValue(15, 2, reader["operator_name"].ToString());

            excelFile.SetCellValue(16, 2, reader["instrument_name"].ToString());

            if (!send_to_tech_support)
                excelFile.SetCellValue(reportRowIndex, 1, reader["sample_name"]);

            // The chip position is written as an integer via mainReport.to_int, not as text as in
            // the QC layouts.
            excelFile.SetCellValue(reportRowIndex, 2, mainReport.to_int(reader["chip_position"]));
            excelFile.SetCellValue(reportRowIndex, 3, reader["lot_id"]);
            excelFile.SetCellValue(reportRowIndex, 4, chip_serial_number(reader));

            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];

            // Only the string form of the sample type is needed here, because this layout has no
            // QC text or counters; a null value falls back to "2".
            string user_sample_type = "2";
            if (reader["user_sample_type"] != DBNull.Value)
            {
                user_sample_type = reader["user_sample_type"].ToString();
            }

            bool include_sample_type = true;
            device.sample_type_str_ad(user_sample_type, param1, param2, include_sample_type, out string sampleType, out string specificSampleType);
            
            excelFile.SetCellValue(reportRowIndex, 5, sampleType);
            excelFile.SetCellValue(reportRowIndex + 1, 5, specificSampleType);
            DateTime d = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 6, d.Month.ToString() + "/" + d.Year.ToString());
            reportNotes.add_row(reader, excelFile, reportRowIndex, 7, rat_add);

            string antibiotic = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 8, antibiotic);

            Int16 result = (Int16)reader["result"];

            System.Drawing.Color text_color;
            string sampleResult, specificSampleResult;
            bool missing_barcode = (bool)reader["missing_barcode"];
            conclusion.get_report_text((measure.conclusions.e_conclusion)result, param1, param2, out text_color, out sampleResult, out specificSampleResult, include_sample_type, missing_barcode);
            excelFile.SetCellValue(reportRowIndex, 9, sampleResult);
            set_cell_color(reportRowIndex, 9, text_color);
            excelFile.SetCellValue(reportRowIndex + 1, 9, specificSampleResult);
            set_cell_color(reportRowIndex + 1, 9, text_color);

            measure.conclusions.e_conclusion res = (measure.conclusions.e_conclusion)result;
            // Failed, PCR-inhibited or barcode-less records get empty label and parameter cells
            // instead of values.
            if ( (res == measure.conclusions.e_conclusion.failed || res == measure.conclusions.e_conclusion.pcr_inhibition)
                || missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 10, "");
                excelFile.SetCellValue(reportRowIndex, 11, "");
                excelFile.SetCellValue(reportRowIndex + 1, 11, "");
            }
            else
            {
                int label1_value = (int)Math.Round((double)reader["label1_value"]);
                excelFile.SetCellValue(reportRowIndex, 10, label_value(label1_value));
                int label2_value = (int)Math.Round((double)reader["label2_value"]);
                excelFile.SetCellValue(reportRowIndex+1, 10, label_value(label2_value));
                excelFile.SetCellValue(reportRowIndex, 11, param1);
                excelFile.SetCellValue(reportRowIndex + 1, 11, param2);
            }
            // Instead of a QC result, this layout shows the text that
            // mainReport.days_since_last_qc_str builds from the days_since_last_qc column, in
            // column 12 of the top row.
            string days_since_last_qc = reader["days_since_last_qc"].ToString();
            string qc_status = mainReport.days_since_last_qc_str(days_since_last_qc).ToString();
            excelFile.SetCellValue(reportRowIndex, 12, qc_status);

            // param2 and param1 go to fixed cells outside the row area, in row 39 and row 51; each
            // record overwrites them, so the last record's names remain.
            excelFile.SetCellValue(39, col("B"), param2);
            excelFile.SetCellValue(51, col("F"), param1);

            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }

            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }

            // Here the graph step comes after all row cells are written. set_ad_lines still runs
            // for every record, and only the graph row itself is skipped for failed, inhibited or
            // barcode-less records.
            if (queryOptions.include_graph)
            {
                set_ad_lines(reader);

                if (res != e_conclusion.failed && res != e_conclusion.pcr_inhibition && !missing_barcode)
                {
                    string run_number = reader["run_number"].ToString();
                    graph_sheet_row(tlo1, graphReportRowIndex - firstReportRowIndex, previous_run_number, reader, rat_add);

                    graphReportRowIndex++;

                    if (run_number != previous_run_number)
                    {
                        previous_run_number = run_number;
                    }
                }
                // The active sheet is reset only inside the include_graph branch, after the
                // optional graph write.
                excelFile.ActiveSheet = 1;
            }

            excelFile.AutofitRow(reportRowIndex, forceAutofit: true, paddingFactor: 1.0f);
            excelFile.AutofitRow(reportRowIndex + 1, forceAutofit: true, paddingFactor: 1.0f);
            // The AD layout consumes two sheet rows per record, but totalRowCount counts it as
            // one.
            reportRowIndex += 2;
            totalRowCount++;
        }
        #endregion

        #region class section - add_row_qualitative_archives
        /// <summary>
        /// Writes one qualitative archive record as a single row across columns 1 to 14. A missing
        /// barcode blanks the sample name, lot, sample type, expiry, antibiotic name and label
        /// value, while run, operator, instrument, chip position, serial number, notes and result
        /// are still written. It changes no counters, totalRowCount or rowItemList, and it advances
        /// reportRowIndex by 1.
        /// </summary>
        void add_row_qualitative_archives(
            SqlCeResultSet reader,
            bool send_to_tech_support,
            measure.report.report_assay_type rat_add)
        {
            excelFile.ActiveSheet = 1;
            
            // Only the first template row's formats are copied, since this layout uses one row per
            // record.
            for (int x = 1; x <= 15; ++x)
            {
                int v1 = excelFile.GetCellFormat(firstReportRowIndex, x);
                excelFile.SetCellFormat(reportRowIndex, x, v1);
            }

            bool missing_barcode = (bool)reader["missing_barcode"];
            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());

            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            // The sample name is withheld for tech support regardless of the barcode. Otherwise,
            // it is blanked when the barcode is missing.
            if (!send_to_tech_support)
            {
                if (missing_barcode)
                {
                    excelFile.SetCellValue(reportRowIndex, 3, "");
                }
                else
                {
                    excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);
                }
            }

            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());
            excelFile.SetCellValue(reportRowIndex, 5, mainReport.to_int(reader["chip_position"]));

            if (missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 6, "");
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"]);
            }

            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];
            // A null user_sample_type falls back to "1", the same string the QC variant pairs with
            // e_user_sample_type.unknown_qualitative.
            string user_sample_type = "1";
            if (reader["user_sample_type"] != DBNull.Value)
            {
                user_sample_type = reader["user_sample_type"].ToString();
            }

            bool include_sample_type = true;
            // The single-text sample_type_str replaces the raw code with its display text, which
            // is written to column 8.
            user_sample_type = device.sample_type_str(user_sample_type, param1, param2, include_sample_type);

            if (missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 8, "");
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 8, user_sample_type);
            }

            // The expiry date is converted even when the barcode is missing; in that case the
            // value is simply not written.
            DateTime d = Convert.ToDateTime(reader["expiration_date"]);

            if (missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 9, "");
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 9, d.Month.ToString() + "/" + d.Year.ToString());
            }
            
            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

            string antibiotic = reader["name"].ToString();
            if (missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 11, "");
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 11, antibiotic);
            }

            Int16 result = (Int16)reader["result"];

            System.Drawing.Color text_color;

            // The single-text overload of get_report_text returns one result string, and its
            // colour is applied to column 12.
            excelFile.SetCellValue(reportRowIndex, 12, conclusion.get_report_text((measure.conclusions.e_conclusion)result, param1, param2, out text_color, include_sample_type, missing_barcode));
            set_cell_color(reportRowIndex, 12, text_color);
            measure.conclusions.e_conclusion res = (measure.conclusions.e_conclusion)result;
            if ( (res == measure.conclusions.e_conclusion.pcr_inhibition || res == measure.conclusions.e_conclusion.failed)
                || missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 13, "");
            }
            else
            {
                int label1_value = (int)Math.Round((double)reader["label1_value"]);
                excelFile.SetCellValue(reportRowIndex, 13, label_value(label1_value));
            }

            // As in the AD automatic layout, column 14 shows the days-since-last-QC text instead
            // of a QC result.
            string days_since_last_qc = reader["days_since_last_qc"].ToString();
            string qc_status = mainReport.days_since_last_qc_str(days_since_last_qc).ToString();
            excelFile.SetCellValue(reportRowIndex, 14, qc_status);

            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }

            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }

            // The result and barcode are checked before include_graph here. Unlike the AD
            // variants, no set_ad_lines call is made.
            if (res != measure.conclusions.e_conclusion.failed && res != measure.conclusions.e_conclusion.pcr_inhibition
                && !missing_barcode)
            {
                if (queryOptions.include_graph)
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
            }
            excelFile.AutofitRow(reportRowIndex, forceAutofit: true, paddingFactor: 1.0f);
            // One sheet row per record.
            reportRowIndex++;
        }
        #endregion

        #region class section - add_row_qualitative_qc
        /// <summary>
        /// Writes one qualitative QC record as a single row across columns 1 to 14, with the QC
        /// result text in column 14. It updates the accuracy counters and totalRowCount, appends to
        /// rowItemList, and advances reportRowIndex by 1.
        /// </summary>
        void add_row_qualitative_qc(
            SqlCeResultSet reader, bool send_to_tech_support, measure.report.report_assay_type rat_add)
        {
            row_item row = new row_item();
            // The result is read and cast to the conclusion enum up front, because it is used for
            // the report text, the blanking check, the counters and the graph gate.
            measure.conclusions.e_conclusion result = (measure.conclusions.e_conclusion)(Int16)reader["result"];
            bool missing_barcode = (bool)reader["missing_barcode"];

            excelFile.ActiveSheet = 1;

            for (int x = 1; x <= 15; ++x)
            {
                int v1 = excelFile.GetCellFormat(firstReportRowIndex, x);
                excelFile.SetCellFormat(reportRowIndex, x, v1);
            }

            excelFile.SetCellValue(reportRowIndex, 1, reader["run_number"].ToString());
            excelFile.SetCellValue(reportRowIndex, 2, reader["operator_name"].ToString());

            if (!send_to_tech_support)
            {
                excelFile.SetCellValue(reportRowIndex, 3, reader["sample_name"]);
            }

            excelFile.SetCellValue(reportRowIndex, 4, reader["instrument_name"].ToString());
            excelFile.SetCellValue(reportRowIndex, 5, reader["chip_position"].ToString());
            excelFile.SetCellValue(reportRowIndex, 6, reader["lot_id"].ToString());
            excelFile.SetCellValue(reportRowIndex, 7, chip_serial_number(reader));

            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];

            // The numeric type defaults to unknown_qualitative and the string to "1". The number
            // feeds the QC text, the multiplex label lookup and the counters, and the string feeds
            // the sample type text.
            Int16 user_sample_type = (Int16)e_user_sample_type.unknown_qualitative;
            string user_sample_type_str = "1";
            if (reader["user_sample_type"] != DBNull.Value)
            {
                user_sample_type = (Int16)reader["user_sample_type"];
                user_sample_type_str = reader["user_sample_type"].ToString();
            }

            bool include_sample_type = true;
            // Only the display string is replaced; user_sample_type keeps the numeric code for
            // later use.
            user_sample_type_str = device.sample_type_str(user_sample_type_str, param1, param2, include_sample_type);
            
            excelFile.SetCellValue(reportRowIndex, 8, user_sample_type_str);

            DateTime d = Convert.ToDateTime(reader["expiration_date"]);
            excelFile.SetCellValue(reportRowIndex, 9, d.Month.ToString() + "/" + d.Year.ToString());
            reportNotes.add_row(reader, excelFile, reportRowIndex, 10, rat_add);

            string antibiotic = reader["name"].ToString();
            excelFile.SetCellValue(reportRowIndex, 11, antibiotic);

            Int16 qc_result = (Int16)reader["qc_result"];
            System.Drawing.Color color;
            // The returned colour is applied to column 12; the variable is then reused for the QC
            // text colour.
            excelFile.SetCellValue(reportRowIndex, 12, conclusion.get_report_text(result, param1, param2, out color, include_sample_type, missing_barcode));
            set_cell_color(reportRowIndex, 12, color);

            if ((result == measure.conclusions.e_conclusion.pcr_inhibition || result == measure.conclusions.e_conclusion.failed)
                || missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 13, "");
            }
            else
            {
                // label1_value first takes the plain column value. For multiplex_both or
                // multiplex_either, the matching helper overwrites it through its out parameter.
                // rat_add holds one value, so at most one of the two helpers runs.
                double label1_value = (double)reader["label1_value"];
                if (rat_add == measure.report.report_assay_type.multiplex_both)
                    get_label_value_both(reader, out label1_value, (measure.conclusions.e_user_sample_type)user_sample_type);

                if (rat_add == measure.report.report_assay_type.multiplex_either)
                    get_label_value_either(reader, out label1_value);

                int label1_value_int = (int)Math.Round(label1_value);
                excelFile.SetCellValue(reportRowIndex, 13, label_value(label1_value_int));
            }

            // color is reused here for the QC text, so column 14 gets the colour for qc_result,
            // independent of column 12.
            excelFile.SetCellValue(reportRowIndex, 14, conclusion.get_report_qc_text((measure.conclusions.e_qc_result)qc_result, (e_user_sample_type)user_sample_type, out color));
            set_cell_color(reportRowIndex, 14, color);

            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }

            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }

            // The enum result is cast back to Int16 to match the numeric parameter of
            // IncrementCounters.
            IncrementCounters(user_sample_type, (Int16)result, ref accurate_results, ref falsePositiveResultCount,
                ref falseNegativeResultCount, ref inconclusiveResultCount, ref failedResultCount);

            // Here the row is autofitted before the graph step, and sheet 1 is made active again
            // only if a graph row is written.
            excelFile.AutofitRow(reportRowIndex, forceAutofit: true, paddingFactor: 1.0f);

            if (queryOptions.include_graph)
            {
                if (result != measure.conclusions.e_conclusion.failed
                    && result != measure.conclusions.e_conclusion.pcr_inhibition && !missing_barcode)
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
            }
            reportRowIndex++;
            totalRowCount++;
            rowItemList.Add(row);
        }
        #endregion

        #region class section - add_row_qualitative_automatic
        /// <summary>
        /// Writes one qualitative record in the automatic layout: a single row whose sample name is
        /// in column 1, with run number, operator and instrument in fixed header cells at rows 14
        /// to 16 of column 2. A missing barcode blanks the sample name, lot, sample type, expiry,
        /// antibiotic name and label value. It changes no counters, totalRowCount or rowItemList.
        /// </summary>
        void add_row_qualitative_automatic(
            SqlCeResultSet reader,
            bool send_to_tech_support,
            measure.report.report_assay_type rat_add)
        {
            excelFile.ActiveSheet = 1;

            for (int x = 1; x <= 15; ++x)
            {
                int v1 = excelFile.GetCellFormat(firstReportRowIndex, x);
                excelFile.SetCellFormat(reportRowIndex, x, v1);
            }

            bool missing_barcode = (bool)reader["missing_barcode"];

            // Every record overwrites these header cells, so they show the last record's values.
            excelFile.SetCellValue(14, 2, reader["run_number"].ToString());

            excelFile.SetCellValue(15, 2, reader["operator_name"].ToString());

            excelFile.SetCellValue(16, 2, reader["instrument_name"].ToString());

            if (!send_to_tech_support)
            {
                if (missing_barcode)
                {
                    excelFile.SetCellValue(reportRowIndex, 1, "");
                }
                else
                {
                    excelFile.SetCellValue(reportRowIndex, 1, reader["sample_name"]);
                }
            }

            excelFile.SetCellValue(reportRowIndex, 2, mainReport.to_int(reader["chip_position"]));

            if (missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 3, "");
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 3, reader["lot_id"]);
            }

            excelFile.SetCellValue(reportRowIndex, 4, chip_serial_number(reader));

            string param1 = (string)reader["param1"];
            string param2 = (string)reader["param2"];
            string user_sample_type = "1";
            if (reader["user_sample_type"] != DBNull.Value)
            {
                user_sample_type = reader["user_sample_type"].ToString();
            }

            bool include_sample_type = true;
            user_sample_type = device.sample_type_str(user_sample_type, param1, param2, include_sample_type);

            if (missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 5, "");
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 5, user_sample_type);
            }

            DateTime d = Convert.ToDateTime(reader["expiration_date"]);

            if (missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 6, "");
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 6, d.Month.ToString() + "/" + d.Year.ToString());
            }

            reportNotes.add_row(reader, excelFile, reportRowIndex, 7, rat_add);

            string antibiotic = reader["name"].ToString();

            if (missing_barcode)
            {
                excelFile.SetCellValue(reportRowIndex, 8, "");
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 8, antibiotic);
            }

            Int16 result = (Int16)reader["result"];
            System.Drawing.Color color;
            excelFile.SetCellValue(reportRowIndex, 9, conclusion.get_report_text((measure.conclusions.e_conclusion)result, param1, param2, out color, include_sample_type, missing_barcode));
            set_cell_color(reportRowIndex, 9, color);

            measure.conclusions.e_conclusion res = (measure.conclusions.e_conclusion)result;
            // The condition is the negation of the blanking check used in the other layouts, so
            // the label value is written only for records that are not failed or inhibited and do
            // have a barcode.
            if (!((res == measure.conclusions.e_conclusion.pcr_inhibition || res == measure.conclusions.e_conclusion.failed))
                && !missing_barcode)
            {
                int label1_value = (int)Math.Round((double)reader["label1_value"]);
                excelFile.SetCellValue(reportRowIndex, 10, label_value(label1_value));
            }
            else
            {
                excelFile.SetCellValue(reportRowIndex, 10, "");
            }

            // Column 11 shows the days-since-last-QC text built by
            // mainReport.days_since_last_qc_str.
            string days_since_last_qc = reader["days_since_last_qc"].ToString();
            string qc_status = mainReport.days_since_last_qc_str(days_since_last_qc).ToString();
            excelFile.SetCellValue(reportRowIndex, 11, qc_status);

            if (!assayRunIDList.Contains(reader["assay_run_id"].ToString()))
            {
                assayRunIDList.Add(reader["assay_run_id"].ToString());
            }

            if (!chipIDList.Contains(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString()))
            {
                chipIDList.Add(reader["assay_run_id"].ToString() + ";" + reader["chip_position"].ToString());
            }

            // Only a missing barcode keeps a record off the graph sheet here; failed and
            // PCR-inhibited records are still graphed in this layout.
            if (!missing_barcode)
            {
                if (queryOptions.include_graph)
                {
                    string run_number = reader["run_number"].ToString();
                    // The graph row position comes from the chip position, not a running counter.
                    // For example, chip position 3 gives offset 2, so records land on the graph
                    // sheet by chip position regardless of the order they arrive in, and
                    // graphReportRowIndex is never incremented here.
                    graphReportRowIndex = mainReport.to_int(reader["chip_position"]);

                    graph_sheet_row(tlo1, graphReportRowIndex - 1, previous_run_number, reader, rat_add);

                    excelFile.ActiveSheet = 1;

                    if (run_number != previous_run_number)
                    {
                        previous_run_number = run_number;
                    }
                }
            }
            excelFile.AutofitRow(reportRowIndex, forceAutofit: true, paddingFactor: 1.0f);
            // One sheet row per record.
            reportRowIndex++;
        }
        #endregion
    }
}
