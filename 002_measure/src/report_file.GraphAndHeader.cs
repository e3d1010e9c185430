/*
 * Fills the data, header and chart areas of a report workbook through the shared excelFile and a
 * set of row-index fields. graph_sheet_row turns one result-set record into one row of the
 * GraphData sheet. It chooses the columns by assay type, sample type, result and the pallura
 * strings, and passes multiplex types to separate set_graph_sheet_row_* methods. report_header
 * writes the title, file-name formula and date cells and sets firstReportRowIndex, reportRowIndex
 * and graphReportRowIndex; too_many_rows measures reportRowIndex against firstReportRowIndex, so
 * its count starts at the report's first row only after the header has run. get_template_type maps
 * an assay and report type to a template kind, the calc_qc_rows methods turn the shared result
 * counters into percentage cells, scale_chart points every chart series on the Graph sheet at a
 * given GraphData row range, and delete_charts removes unnamed objects from the Report sheet.
 */
using System;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using measure.Localisation;
using FlexCel.Core;

namespace measure
{
    public partial class report_file
    {
        /// <summary>
        /// Writes one record of the reader into one row of the GraphData sheet. The value lands
        /// only in the columns that match the record's sample type, result and pallura characters,
        /// so most cells of a row stay empty and each chart series picks up only its own kind of
        /// point. The labelx_value argument is used as given except for multiplex_both and
        /// multiplex_either, where it is recomputed from the reader. The tlo1 argument is not read
        /// here.
        /// </summary>
        public void graph_sheet_row(top_level_object tlo1, int report_row, 
                                    string previous_run_number, SqlCeResultSet reader,
                                    double labelx_value, report.report_assay_type rat_add)
        {
            // Rows on GraphData are offset by three from the caller's index, so a caller index of
            // 0 writes sheet row 3, index 1 writes row 4, and so on.
            report_row = report_row + 3;

            // The ranges are set from the shifted row before any cell of the row is written.
            set_ranges(report_row);
            // A shifted row of 3 means a caller index of 0, so this block runs once per report, on
            // the first record.
            if (report_row == 3)
            {
                // Only for the ad assay types, and not in automatic reports, are the two axis
                // captions copied from the first record onto the Graph sheet.
                if ((rat_add == report.report_assay_type.ad1 ||
                     rat_add == report.report_assay_type.ad2 ||
                     rat_add == report.report_assay_type.ad3 ||
                     rat_add == report.report_assay_type.ad4 ||
                     rat_add == report.report_assay_type.ad5) && reportType != report.report_type.automatic)
                {
                    excelFile.ActiveSheetByName = "Graph";
                    string label1_desc = (string)reader["param1"];
                    string label2_desc = (string)reader["param2"];
                    // The captions go in crosswise: param2 lands in row 24, column C and param1 in
                    // row 37, column G.
                    excelFile.SetCellValue(24, col("C"), label2_desc);
                    excelFile.SetCellValue(37, col("G"), label1_desc);
                }
            }
            // Every later write in this method goes to GraphData, even after the Graph sheet was
            // made active above.
            excelFile.ActiveSheetByName = "GraphData";

            string run_number = reader["run_number"].ToString();

            // The run number is prefixed only when it differs from the previous record's run and
            // the report is not automatic. For example, a previous run "12" and a current run "13"
            // give "13 <chip_number text> <position>", while a repeated run gives only the chip
            // text. Automatic reports never carry the run number.
            if (!previous_run_number.Equals(run_number) && reportType != report.report_type.automatic)
            {
                excelFile.SetCellValue(report_row, 1, run_number + " " + 
                    LanguageResource.GetString("chip_number") + " " +
                                       reader["chip_position"].ToString());
            }
            else
            {
                excelFile.SetCellValue(report_row, 1, LanguageResource.GetString("chip_number") + " " + 
                                      reader["chip_position"].ToString());
            }

            // These columns are read with direct casts; a null sample type is read as
            // unknown_qualitative, as the report rows read it. A DBNull in the other columns or a
            // type other than Int16 in the result set throws here before any cell of the row is
            // written.
            conclusions.e_user_sample_type user_sample_type = reader["user_sample_type"] != DBNull.Value ?
                (conclusions.e_user_sample_type)(System.Int16)reader["user_sample_type"] : conclusions.e_user_sample_type.unknown_qualitative;

            conclusions.e_user_sample_type user_sample_type2 = reader["user_sample_type2"] != DBNull.Value ?
                (conclusions.e_user_sample_type)(System.Int16)reader["user_sample_type2"] : conclusions.e_user_sample_type.unknown_qualitative;

            // The result columns are cast directly to Int16, so they must be present for every
            // record, including sample types that never use them.
            conclusions.e_conclusion result =
                (conclusions.e_conclusion)(System.Int16)reader["result"];

            conclusions.e_conclusion result2 =
                (conclusions.e_conclusion)(System.Int16)reader["result2"];

            // All three label values are read for every record, whichever of them the chosen
            // branch writes.
            double label1_value = (Double)reader["label1_value"];
            double label2_value = (Double)reader["label2_value"];
            double label3_value = (Double)reader["label3_value"];

            // The multiplex branches of the switch below check this per-record assay type rather
            // than rat_add.
            assay_params.assay_type assay_type = (assay_params.assay_type)(Int16)reader["assay_type"];

            // The pallura strings are searched for single characters ('+', '-', 'C', 'F', 'D') in
            // the switch below, and a string can hold several of them.
            string pallura = (string)(reader["pallura"]);
            string pallura2 = (string)(reader["pallura2"]);

            if (rat_add == report.report_assay_type.multiplex_both)
            {
                // For multiplex_both, the value passed in is overwritten through the out
                // parameter, computed from the reader and the first sample type.
                get_label_value_both(reader, out labelx_value, user_sample_type);
            }

            if (rat_add == report.report_assay_type.multiplex_either)
            {
                // For multiplex_either, the value is recomputed but there is no early return, so
                // these records still go through the sample-type switch below with the new value.
                get_label_value_either(reader, out labelx_value);
            }

            // From here each multiplex type other than multiplex_either writes its row in its own
            // method and returns, so the switch below never runs for those types.
            if (rat_add == report.report_assay_type.multiplex_both)
            {
                set_graph_sheet_row_multiplex_both(report_row, result, user_sample_type, labelx_value, label3_value);
                return;
            }

            if (rat_add == report.report_assay_type.multiplex_both_special)
            {
                set_graph_sheet_row_multiplex_both_special(report_row, pallura, pallura2, user_sample_type,
                                                            labelx_value, label3_value);
                return;
            }

            if (rat_add == report.report_assay_type.multiplex_independent)
            {
                set_graph_sheet_row_multiplex_independent(report_row,
                                                          pallura, pallura2,
                                                          result, result2,
                                                          user_sample_type,
                                                          user_sample_type2,
                                                          labelx_value, label3_value);
                return;
            }

            // Triplex writes two passes into the same row: first the second channel (pallura2,
            // qc_result2, label3_value) with index 0, then the first channel (pallura, qc_result,
            // label1_value) with index 1. The two qc_result columns are cast from Int16 here, so
            // they must be present for triplex records.
            if (rat_add == report.report_assay_type.multiplex_triplex)
            {
                set_graph_sheet_row_multiplex_triplex(report_row, pallura2,
                                                      (conclusions.e_qc_result)(Int16)reader["qc_result2"],
                                                      label3_value, 0);

                set_graph_sheet_row_multiplex_triplex(report_row, pallura,
                                                      (conclusions.e_qc_result)(Int16)reader["qc_result"],
                                                      label1_value, 1);
                return;
            }

            // Sample types with no case here get only the column-A label written for this row.
            switch (user_sample_type)
            {
                // Positive controls use the first channel's value for every pallura character. '+'
                // writes column C alone; '-' and 'F' write L and Q; 'C' writes G, Q and L. A
                // string holding several of these characters fills every matching column, and the
                // shared columns are overwritten with the same value.
                case conclusions.e_user_sample_type.positive_ctrl:
                    if (pallura.Contains<char>('+'))
                    {
                        excelFile.SetCellValue(report_row, col("C"), labelx_value);
                    }
                    if (pallura.Contains<char>('-'))
                    {
                        excelFile.SetCellValue(report_row, col("L"), labelx_value);
                        excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                    }
                    if (pallura.Contains<char>('C'))
                    {
                        excelFile.SetCellValue(report_row, col("G"), labelx_value);
                        excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                        excelFile.SetCellValue(report_row, col("L"), labelx_value);
                    }
                    if (pallura.Contains<char>('F'))
                    {
                        excelFile.SetCellValue(report_row, col("L"), labelx_value);
                        excelFile.SetCellValue(report_row, col("Q"), labelx_value);
                    }
                    // The second block is written only when the record's own assay type is
                    // multiplex. It uses label3_value and pallura2 and has no 'F' case.
                    if (assay_type == assay_params.assay_type.multiplex)
                    {
                        if (pallura2.Contains<char>('+'))
                        {
                            excelFile.SetCellValue(report_row, col("W"), label3_value);
                        }
                        if (pallura2.Contains<char>('-'))
                        {
                            excelFile.SetCellValue(report_row, col("AF"), label3_value);
                            excelFile.SetCellValue(report_row, col("AK"), label3_value);
                        }
                        if (pallura2.Contains<char>('C'))
                        {
                            excelFile.SetCellValue(report_row, col("AA"), label3_value);
                            excelFile.SetCellValue(report_row, col("AF"), label3_value);
                            excelFile.SetCellValue(report_row, col("AK"), label3_value);
                        }
                    }
                    break;
                // Negative controls mirror the positive case one column to the right. '-' writes D
                // alone; '+' and 'F' write M and R; 'C' writes H, R and M.
                case conclusions.e_user_sample_type.negative_ctrl:
                    if (pallura.Contains<char>('-'))
                    {
                        excelFile.SetCellValue(report_row, col("D"), labelx_value);
                    }
                    if (pallura.Contains<char>('+'))
                    {
                        excelFile.SetCellValue(report_row, col("M"), labelx_value);
                        excelFile.SetCellValue(report_row, col("R"), labelx_value);
                    }
                    if (pallura.Contains<char>('F'))
                    {
                        excelFile.SetCellValue(report_row, col("M"), labelx_value);
                        excelFile.SetCellValue(report_row, col("R"), labelx_value);
                    }
                    if (pallura.Contains<char>('C'))
                    {
                        excelFile.SetCellValue(report_row, col("H"), labelx_value);
                        excelFile.SetCellValue(report_row, col("R"), labelx_value);
                        excelFile.SetCellValue(report_row, col("M"), labelx_value);
                    }
                    if (assay_type == assay_params.assay_type.multiplex)
                    {
                        // In the second block, '+' writes AG and AL, '-' writes X alone, and 'C'
                        // writes AB and AL.
                        if (pallura2.Contains<char>('+'))
                        {
                            excelFile.SetCellValue(report_row, col("AG"), label3_value);
                            excelFile.SetCellValue(report_row, col("AL"), label3_value);
                        }
                        if (pallura2.Contains<char>('-'))
                        {
                            excelFile.SetCellValue(report_row, col("X"), label3_value);
                        }
                        if (pallura2.Contains<char>('C'))
                        {
                            excelFile.SetCellValue(report_row, col("AB"), label3_value);
                            excelFile.SetCellValue(report_row, col("AL"), label3_value);
                        }
                    }
                    break;
                // Unknown samples are written by column number: 2 is the same column as B and 6
                // the same as F. 'D' and 'C' are the only characters checked, so a pallura with
                // neither leaves the row empty apart from column A.
                case conclusions.e_user_sample_type.unknown_qualitative:
                    if (pallura.Contains<char>('D'))
                    {
                        excelFile.SetCellValue(report_row, 2, labelx_value);
                    }
                    if (pallura.Contains<char>('C'))
                    {
                        excelFile.SetCellValue(report_row, 6, labelx_value);
                    }
                    if (assay_type == assay_params.assay_type.multiplex)
                    {
                        if (pallura2.Contains<char>('D'))
                        {
                            excelFile.SetCellValue(report_row, col("V"), label3_value);
                        }
                        if (pallura2.Contains<char>('C'))
                        {
                            excelFile.SetCellValue(report_row, col("Z"), label3_value);
                        }
                    }
                    break;
                // Unknown ad samples always get label1 in column B and label2 in column P,
                // whatever the pallura strings hold. A borderline result adds a second copy in G
                // and U.
                case conclusions.e_user_sample_type.unknown_ad:
                    excelFile.SetCellValue(report_row, 2, label1_value);
                    excelFile.SetCellValue(report_row, col("P"), label2_value);
                    if (result == conclusions.e_conclusion.borderline)
                    {
                        excelFile.SetCellValue(report_row, col("G"), label1_value);
                        excelFile.SetCellValue(report_row, col("U"), label2_value);
                    }
                    break;

                case conclusions.e_user_sample_type.gt_11_control:
                    // Each gt control writes label1 into one set of columns and label2 into the
                    // matching set fourteen columns further right. A pcr_inhibition result writes
                    // nothing, a borderline result writes three pairs, a result that equals the
                    // control's own type writes one pair, and any other result writes two pairs.
                    if (result == conclusions.e_conclusion.borderline)
                    {
                        excelFile.SetCellValue(report_row, col("H"), label1_value);
                        excelFile.SetCellValue(report_row, col("V"), label2_value);
                        excelFile.SetCellValue(report_row, col("L"), label1_value);
                        excelFile.SetCellValue(report_row, col("Z"), label2_value);
                        excelFile.SetCellValue(report_row, col("C"), label1_value);
                        excelFile.SetCellValue(report_row, col("Q"), label2_value);
                    }
                    else if (result == conclusions.e_conclusion.pcr_inhibition)
                    {
                    }
                    else if (result == conclusions.e_conclusion.gt_11)
                    {
                        excelFile.SetCellValue(report_row, col("C"), label1_value);
                        excelFile.SetCellValue(report_row, col("Q"), label2_value);
                    }
                    else
                    {
                        excelFile.SetCellValue(report_row, col("L"), label1_value);
                        excelFile.SetCellValue(report_row, col("Z"), label2_value);
                        excelFile.SetCellValue(report_row, col("C"), label1_value);
                        excelFile.SetCellValue(report_row, col("Q"), label2_value);
                    }
                    break;

                // Same scheme as gt_11_control, shifted one column right: D/R, M/AA and I/W in
                // place of C/Q, L/Z and H/V.
                case conclusions.e_user_sample_type.gt_12_control:
                    if (result == conclusions.e_conclusion.borderline)
                    {
                        excelFile.SetCellValue(report_row, col("I"), label1_value);
                        excelFile.SetCellValue(report_row, col("W"), label2_value);
                        excelFile.SetCellValue(report_row, col("M"), label1_value);
                        excelFile.SetCellValue(report_row, col("AA"), label2_value);
                        excelFile.SetCellValue(report_row, col("D"), label1_value);
                        excelFile.SetCellValue(report_row, col("R"), label2_value);
                    }
                    else if (result == conclusions.e_conclusion.pcr_inhibition)
                    {
                    }
                    else if (result == conclusions.e_conclusion.gt_12)
                    {
                        excelFile.SetCellValue(report_row, col("D"), label1_value);
                        excelFile.SetCellValue(report_row, col("R"), label2_value);
                    }
                    else
                    {
                        excelFile.SetCellValue(report_row, col("M"), label1_value);
                        excelFile.SetCellValue(report_row, col("AA"), label2_value);
                        excelFile.SetCellValue(report_row, col("D"), label1_value);
                        excelFile.SetCellValue(report_row, col("R"), label2_value);
                    }
                    break;

                // Same scheme again, shifted one more column: E/S, N/AB and J/X.
                case conclusions.e_user_sample_type.gt_22_control:
                    if (result == conclusions.e_conclusion.borderline)
                    {
                        excelFile.SetCellValue(report_row, col("J"), label1_value);
                        excelFile.SetCellValue(report_row, col("X"), label2_value);
                        excelFile.SetCellValue(report_row, col("N"), label1_value);
                        excelFile.SetCellValue(report_row, col("AB"), label2_value);
                        excelFile.SetCellValue(report_row, col("E"), label1_value);
                        excelFile.SetCellValue(report_row, col("S"), label2_value);
                    }
                    else if (result == conclusions.e_conclusion.pcr_inhibition)
                    {
                    }
                    else if (result == conclusions.e_conclusion.gt_22)
                    {
                        excelFile.SetCellValue(report_row, col("E"), label1_value);
                        excelFile.SetCellValue(report_row, col("S"), label2_value);
                    }
                    else
                    {
                        excelFile.SetCellValue(report_row, col("N"), label1_value);
                        excelFile.SetCellValue(report_row, col("AB"), label2_value);
                        excelFile.SetCellValue(report_row, col("E"), label1_value);
                        excelFile.SetCellValue(report_row, col("S"), label2_value);
                    }
                    break;
            }
        }

        /// <summary>
        /// Compares the number of report rows written since firstReportRowIndex with a limit that
        /// depends on the assay type, and returns true once the limit is reached.
        /// </summary>
        public bool too_many_rows(report.report_assay_type rat_add)
        {
            if (rat_add == report.report_assay_type.oc)
            {
                int diff = (reportRowIndex - firstReportRowIndex);

                // For oc the limit is three times max_rows. For example, with max_rows 10 and
                // firstReportRowIndex 21, this returns true once reportRowIndex reaches 51.
                return diff >= max_rows * 3;
            }

            // The three multiplex types with two channels per row get twice the limit: with
            // max_rows 10, the limit is a difference of 20.
            if (rat_add == report.report_assay_type.multiplex_both_special ||
                rat_add == report.report_assay_type.multiplex_independent ||
                rat_add == report.report_assay_type.multiplex_triplex)
            {
                int diff = (reportRowIndex - firstReportRowIndex);

                return diff >= max_rows * 2;
            }

            // Every other assay type, including multiplex_both and multiplex_either, gets the
            // plain max_rows limit.
            return (reportRowIndex - firstReportRowIndex) >= max_rows;
        }

        /// <summary>
        /// Maps an assay type and report type pair to a template kind by checking pairs in turn.
        /// multiplex_both and multiplex_either share the qualitative templates, and each other
        /// assay type has its own automatic, archives and qc kind.
        /// </summary>
        static e_type get_template_type(report.report_assay_type assay_type, report.report_type p_report_type)
        {
            if (assay_type == report.report_assay_type.qualitative && p_report_type == report.report_type.automatic)
            {
                return e_type.qualitative_automatic;
            }

            if (assay_type == report.report_assay_type.qualitative && p_report_type == report.report_type.archives)
            {
                return e_type.qualitative_archives;
            }

            if (assay_type == report.report_assay_type.qualitative && p_report_type == report.report_type.qc)
            {
                return e_type.qualitative_qc;
            }

            if (assay_type == report.report_assay_type.multiplex_independent &&
                p_report_type == report.report_type.automatic)
            {
                return e_type.multiplex_independent_automatic;
            }

            if (assay_type == report.report_assay_type.multiplex_independent &&
                p_report_type == report.report_type.archives)
            {
                return e_type.multiplex_independent_archives;
            }

            if (assay_type == report.report_assay_type.multiplex_independent && 
                p_report_type == report.report_type.qc)
            {
                return e_type.multiplex_independent_qc;
            }

            // multiplex_both has no template kinds of its own and returns the qualitative ones for
            // all three report types.
            if (assay_type == report.report_assay_type.multiplex_both &&
                p_report_type == report.report_type.automatic)
            {
                return e_type.qualitative_automatic;
            }

            if (assay_type == report.report_assay_type.multiplex_both &&
                p_report_type == report.report_type.archives)
            {
                return e_type.qualitative_archives;
            }

            if (assay_type == report.report_assay_type.multiplex_both &&
                p_report_type == report.report_type.qc)
            {
                return e_type.qualitative_qc;
            }

            if (assay_type == report.report_assay_type.multiplex_both_special &&
                p_report_type == report.report_type.automatic)
            {
                return e_type.multiplex_both_special_automatic;
            }

            if (assay_type == report.report_assay_type.multiplex_both_special &&
                p_report_type == report.report_type.archives)
            {
                return e_type.multiplex_both_special_archives;
            }

            if (assay_type == report.report_assay_type.multiplex_both_special &&
                p_report_type == report.report_type.qc)
            {
                return e_type.multiplex_both_special_qc;
            }

            if (assay_type == report.report_assay_type.multiplex_triplex &&
                p_report_type == report.report_type.automatic)
            {
                return e_type.multiplex_triplex_automatic;
            }

            if (assay_type == report.report_assay_type.multiplex_triplex &&
                p_report_type == report.report_type.archives)
            {
                return e_type.multiplex_triplex_archives;
            }

            if (assay_type == report.report_assay_type.multiplex_triplex &&
                p_report_type == report.report_type.qc)
            {
                return e_type.multiplex_triplex_qc;
            }

            // multiplex_either likewise falls back to the qualitative kinds.
            if (assay_type == report.report_assay_type.multiplex_either &&
                p_report_type == report.report_type.automatic)
            {
                return e_type.qualitative_automatic;
            }

            if (assay_type == report.report_assay_type.multiplex_either &&
                p_report_type == report.report_type.archives)
            {
                return e_type.qualitative_archives;
            }

            if (assay_type == report.report_assay_type.multiplex_either &&
                p_report_type == report.report_type.qc)
            {
                return e_type.qualitative_qc;
            }

            if (assay_type == report.report_assay_type.ad1 && 
                p_report_type == report.report_type.automatic)
            {
                return e_type.ad1_automatic;
            }

            if (assay_type == report.report_assay_type.ad1 && 
                p_report_type == report.report_type.archives)
            {
                return e_type.ad1_archives;
            }

            if (assay_type == report.report_assay_type.ad1 && 
                p_report_type == report.report_type.qc)
            {
                return e_type.ad1_qc;
            }

            if (assay_type == report.report_assay_type.ad2 && 
                p_report_type == report.report_type.automatic)
            {
                return e_type.ad2_automatic;
            }

            if (assay_type == report.report_assay_type.ad2 &&
                p_report_type == report.report_type.archives)
            {
                return e_type.ad2_archives;
            }

            if (assay_type == report.report_assay_type.ad2 && 
                p_report_type == report.report_type.qc)
            {
                return e_type.ad2_qc;
            }

            if (assay_type == report.report_assay_type.ad3 && 
                p_report_type == report.report_type.automatic)
            {
                return e_type.ad3_automatic;
            }

            if (assay_type == report.report_assay_type.ad3 && 
                p_report_type == report.report_type.archives)
            {
                return e_type.ad3_archives;
            }

            if (assay_type == report.report_assay_type.ad3 && 
                p_report_type == report.report_type.qc)
            {
                return e_type.ad3_qc;
            }

            if (assay_type == report.report_assay_type.ad4 && 
                p_report_type == report.report_type.automatic)
            {
                return e_type.ad4_automatic;
            }

            if (assay_type == report.report_assay_type.ad4 && 
                p_report_type == report.report_type.archives)
            {
                return e_type.ad4_archives;
            }

            if (assay_type == report.report_assay_type.ad4 && 
                p_report_type == report.report_type.qc)
            {
                return e_type.ad4_qc;
            }

            if (assay_type == report.report_assay_type.ad5 && 
                p_report_type == report.report_type.automatic)
            {
                return e_type.ad5_automatic;
            }

            if (assay_type == report.report_assay_type.ad5 && 
                p_report_type == report.report_type.archives)
            {
                return e_type.ad5_archives;
            }

            if (assay_type == report.report_assay_type.ad5 && 
                p_report_type == report.report_type.qc)
            {
                return e_type.ad5_qc;
            }

            if (assay_type == report.report_assay_type.ec && 
                p_report_type == report.report_type.automatic)
            {
                return e_type.ec_automatic;
            }

            if (assay_type == report.report_assay_type.ec &&
                p_report_type == report.report_type.archives)
            {
                return e_type.ec_archives;
            }

            if (assay_type == report.report_assay_type.ec && 
                p_report_type == report.report_type.qc)
            {
                return e_type.ec_qc;
            }

            if (assay_type == report.report_assay_type.oc && 
                p_report_type == report.report_type.automatic)
            {
                return e_type.oc_automatic;
            }

            if (assay_type == report.report_assay_type.oc && 
                p_report_type == report.report_type.archives)
            {
                return e_type.oc_archives;
            }

            if (assay_type == report.report_assay_type.oc && 
                p_report_type == report.report_type.qc)
            {
                return e_type.oc_qc;
            }

            // Every earlier check needs automatic, archives or qc, so any raw report reaches this
            // line and gets raw_data whatever its assay type.
            if (p_report_type == report.report_type.raw)
            {
                return e_type.raw_data;
            }

            // Any pair not matched above, such as a report type outside the four checked, is given
            // the qualitative archives template.
            return e_type.qualitative_archives;
        }

        /// <summary>
        /// Writes the header cells on the first sheet and sets the row where report data starts. It
        /// then copies that start into reportRowIndex and graphReportRowIndex for automatic,
        /// archives and qc reports. The cell positions and the start row depend on both the report
        /// type and the assay type.
        /// </summary>
        void report_header()
        {
            CultureInfo originalculture = Thread.CurrentThread.CurrentCulture;

            // The thread culture is en-US until the end of this method. The date format below uses fixed
            // dots and colons.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // The header is always written on the first sheet, whichever sheet was active before.
            excelFile.ActiveSheet = 1;

            // Raw reports get no header cells. Data starts at row 1, and graphReportRowIndex is
            // left unchanged.
            if (reportType == report.report_type.raw)
            {
                firstReportRowIndex = 1;
                reportRowIndex = firstReportRowIndex;
            }

            if (reportType == report.report_type.automatic)
            {
                if (reportAssayType == report.report_assay_type.ec)
                {
                    excelFile.SetCellValue(12, 1, LanguageResource.GetString("report"));
                    // The Excel CELL("filename") formula makes the workbook show its own file path
                    // when it is opened, so the cell needs no file name at write time.
                    var cell = new TFormula("=CELL(\"filename\")");
                    excelFile.SetCellValue(12, 2, cell);
                    excelFile.SetCellValue(13, 1, LanguageResource.GetString("report_date"));
                    // The date is written as text in day.month.year hours:minutes form, not as an
                    // Excel date value.
                    excelFile.SetCellValue(13, 2, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                    // In automatic ec reports the header sits one row lower than in the other
                    // automatic layouts, and data starts at row 22.
                    firstReportRowIndex = 22;
                }
                else if (reportAssayType == report.report_assay_type.oc)
                {
                    // In automatic oc reports the header is written in column C and data starts at
                    // row 21.
                    excelFile.SetCellValue(11, 1, LanguageResource.GetString("report"));
                    var cell = new TFormula("=CELL(\"filename\")");
                    excelFile.SetCellValue(11, 3, cell);
                    excelFile.SetCellValue(12, 1, LanguageResource.GetString("report_date"));
                    excelFile.SetCellValue(12, 3, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                    firstReportRowIndex = 21;
                }
                else
                {
                    excelFile.SetCellValue(11, 1, LanguageResource.GetString("report"));
                    var cell = new TFormula("=CELL(\"filename\")");
                    excelFile.SetCellValue(11, 2, cell);
                    excelFile.SetCellValue(12, 1, LanguageResource.GetString("report_date"));
                    excelFile.SetCellValue(12, 2, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                    firstReportRowIndex = 20;
                }
                // Both indexes start at the same row, so data rows and graph rows count from one
                // shared point.
                reportRowIndex = firstReportRowIndex;
                graphReportRowIndex = reportRowIndex;
            }

            // All archive layouts put the header in rows 12 and 13. The assay type sets only the
            // start row: 17 for ad1 to ad5, ec, multiplex_both_special and multiplex_triplex; 18
            // for qualitative, multiplex_both, multiplex_either and multiplex_independent; and 21
            // for oc.
            if (reportType == report.report_type.archives)
            {
                excelFile.SetCellValue(12, 1, LanguageResource.GetString("report"));
                var cell = new TFormula("=CELL(\"filename\")");
                excelFile.SetCellValue(12, 2, cell);
                excelFile.SetCellValue(13, 1, LanguageResource.GetString("report_date"));
                excelFile.SetCellValue(13, 2, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                // An assay type not listed below leaves firstReportRowIndex at whatever value it
                // held before this call.
                if (reportAssayType == report.report_assay_type.ad1)
                {
                    firstReportRowIndex = 17;
                }
                if (reportAssayType == report.report_assay_type.ad2)
                {
                    firstReportRowIndex = 17;
                }
                if (reportAssayType == report.report_assay_type.ad3)
                {
                    firstReportRowIndex = 17;
                }
                if (reportAssayType == report.report_assay_type.ad4)
                {
                    firstReportRowIndex = 17;
                }
                if (reportAssayType == report.report_assay_type.ad5)
                {
                    firstReportRowIndex = 17;
                }
                if (reportAssayType == report.report_assay_type.ec)
                {
                    firstReportRowIndex = 17;
                }
                if (reportAssayType == report.report_assay_type.multiplex_both)
                {
                    firstReportRowIndex = 18;
                }
                if (reportAssayType == report.report_assay_type.multiplex_both_special)
                {
                    firstReportRowIndex = 17;
                }
                if (reportAssayType == report.report_assay_type.multiplex_triplex)
                {
                    firstReportRowIndex = 17;
                }
                if (reportAssayType == report.report_assay_type.multiplex_either)
                {
                    firstReportRowIndex = 18;
                }
                if (reportAssayType == report.report_assay_type.multiplex_independent)
                {
                    firstReportRowIndex = 18;
                }
                if (reportAssayType == report.report_assay_type.oc)
                {
                    firstReportRowIndex = 21;
                }
                if (reportAssayType == report.report_assay_type.qualitative)
                {
                    firstReportRowIndex = 18;
                }
                reportRowIndex = firstReportRowIndex;
                graphReportRowIndex = reportRowIndex;
            }

            // In qc reports the start row is set in two steps: the first branch sets it, and the
            // checks after it override it for the ad and multiplex types. The final starts are 17
            // for ec, 18 for oc, 21 for ad1 to ad5, 22 for multiplex_independent,
            // multiplex_both_special and multiplex_triplex, and 23 for the rest.
            if (reportType == report.report_type.qc)
            {
                if (reportAssayType == report.report_assay_type.ec)
                {
                    excelFile.SetCellValue(11, 1, LanguageResource.GetString("report_qc"));
                    var cell = new TFormula("=CELL(\"filename\")");
                    excelFile.SetCellValue(11, 2, cell);
                    excelFile.SetCellValue(12, 1, LanguageResource.GetString("report_date"));
                    excelFile.SetCellValue(12, 2, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                    firstReportRowIndex = 17;
                }
                else if (reportAssayType == report.report_assay_type.oc)
                {
                    // The oc branch writes no title text. It puts the file name and date in column
                    // C of rows 12 and 13.
                    var cell = new TFormula("=CELL(\"filename\")");
                    excelFile.SetCellValue(12, 3, cell);
                    excelFile.SetCellValue(13, 1, LanguageResource.GetString("report_date"));
                    excelFile.SetCellValue(13, 3, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                    firstReportRowIndex = 18;
                }
                else if (reportAssayType == report.report_assay_type.multiplex_independent)
                {
                    // The multiplex_independent branch also writes no title text. Its 22 equals
                    // the value the override below assigns again.
                    var cell = new TFormula("=CELL(\"filename\")");
                    excelFile.SetCellValue(12, 2, cell);
                    excelFile.SetCellValue(13, 1, LanguageResource.GetString("report_date"));
                    excelFile.SetCellValue(13, 2, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                    firstReportRowIndex = 22;
                }
                else
                {
                    excelFile.SetCellValue(12, 1, LanguageResource.GetString("report_qc"));
                    var cell = new TFormula("=CELL(\"filename\")");
                    excelFile.SetCellValue(12, 2, cell);
                    excelFile.SetCellValue(13, 1, LanguageResource.GetString("report_date"));
                    excelFile.SetCellValue(13, 2, DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                    firstReportRowIndex = 23;
                }

                // This and the two checks after it run after the branch above, so their values win
                // over the 23 set in its else branch.
                if (reportAssayType == report.report_assay_type.ad1 ||
                   reportAssayType == report.report_assay_type.ad2 ||
                   reportAssayType == report.report_assay_type.ad3 ||
                   reportAssayType == report.report_assay_type.ad4 ||
                   reportAssayType == report.report_assay_type.ad5)
                {
                    firstReportRowIndex = 21;
                }

                if (reportAssayType == report.report_assay_type.multiplex_independent ||
                   reportAssayType == report.report_assay_type.multiplex_both_special ||
                   reportAssayType == report.report_assay_type.multiplex_triplex)
                {
                    firstReportRowIndex = 22;
                }

                if (reportAssayType == report.report_assay_type.multiplex_both ||
                   reportAssayType == report.report_assay_type.multiplex_either)
                {
                    firstReportRowIndex = 23;
                }

                reportRowIndex = firstReportRowIndex;
                graphReportRowIndex = reportRowIndex;
            }

            // The thread culture is put back only when the method reaches this line.
            Thread.CurrentThread.CurrentCulture = originalculture;
        }

        /// <summary>
        /// Writes the QC summary for ad assays into rows 15 to 17 of column C. Row 15 holds the
        /// accurate count, row 16 the false positives and false negatives combined, and row 17 the
        /// inconclusive count, each as "count / total; percent". With a total of zero nothing is
        /// written and the template cells stay as they are.
        /// </summary>
        void calc_qc_rows_ad()
        {
            int total_results = accurate_results +
               falsePositiveResultCount +
               falseNegativeResultCount +
               inconclusiveResultCount;

            if (total_results > 0)
            {
                // The percentage is computed in decimal. For example, 1 accurate out of 3 gives
                // 33.333…, which the "#" format shows as "33".
                decimal x = ((decimal)accurate_results / (decimal)total_results) * 100;
                // The "#" custom format prints nothing for zero, so an exact zero is replaced with
                // "0%" in place of the empty string.
                string s = x.ToString("#");
                if (x == 0.0M)
                {
                    s = "0%";
                }
                else
                {
                    s = s + "%";
                }

                decimal y = ((decimal)falsePositiveResultCount / (decimal)total_results) * 100;
                string yy = y.ToString("#");
                if (y == 0.0M)
                {
                    yy = "0%";
                }
                else
                {
                    yy = yy + "%";
                }

                decimal z = ((decimal)falseNegativeResultCount / (decimal)total_results) * 100;
                string zz = z.ToString("#");
                if (z == 0.0M)
                {
                    zz = "0%";
                }
                else
                {
                    zz = zz + "%";
                }

                decimal a = ((decimal)inconclusiveResultCount / (decimal)total_results) * 100;
                string aa = a.ToString("#");
                if (a == 0.0M)
                {
                    aa = "0%";
                }
                else
                {
                    aa = aa + "%";
                }

                // In the ad layout the two kinds of false result share one row, so they are
                // counted together before the percentage.
                int total_false_results = falsePositiveResultCount + falseNegativeResultCount;

                // Rounded like the others: 2 false results out of 3 give 67.
                decimal c = ((decimal)total_false_results / (decimal)total_results) * 100;

                string cc = c.ToString("#");
                if (c == 0.0M)
                {
                    cc = "0%";
                }
                else
                {
                    cc = cc + "%";
                }

                // For example, 3 accurate results out of 4 give the text "3 / 4; 75%".
                excelFile.SetCellValue(15, 3, accurate_results.ToString() + " / " +
                                              total_results.ToString() + "; " + s);

                excelFile.SetCellValue(16, 3, total_false_results.ToString() + " / " +
                                              total_results.ToString() + "; " + cc);

                excelFile.SetCellValue(17, 3, inconclusiveResultCount.ToString() + " / " +
                                              total_results.ToString() + "; " + aa);
            }
        }

        /// <summary>
        /// Writes the QC summary for the other assay types into rows 15 to 18 of column C. It uses
        /// the same counters and formatting as the ad version, but false positives and false
        /// negatives each get their own row. Nothing is written when the total is zero.
        /// </summary>
        void calc_qc_rows_non_ad()
        {
            int total_results = accurate_results +
                                falsePositiveResultCount +
                                falseNegativeResultCount +
                                inconclusiveResultCount;

            if (total_results > 0)
            {
                decimal x = ((decimal)accurate_results / (decimal)total_results) * 100;
                string s = x.ToString("#");
                if (x == 0.0M)
                {
                    s = "0%";
                }
                else
                {
                    s = s + "%";
                }

                decimal y = ((decimal)falsePositiveResultCount / (decimal)total_results) * 100;
                string yy = y.ToString("#");
                if (y == 0.0M)
                {
                    yy = "0%";
                }
                else
                {
                    yy = yy + "%";
                }

                decimal z = ((decimal)falseNegativeResultCount / (decimal)total_results) * 100;
                string zz = z.ToString("#");
                if (z == 0.0M)
                {
                    zz = "0%";
                }
                else
                {
                    zz = zz + "%";
                }

                decimal a = ((decimal)inconclusiveResultCount / (decimal)total_results) * 100;
                string aa = a.ToString("#");
                if (a == 0.0M)
                {
                    aa = "0%";
                }
                else
                {
                    aa = aa + "%";
                }

                // Rows run accurate, false positive, false negative, inconclusive, each as "count
                // / total; percent". For example, 1 false positive out of 4 gives "1 / 4; 25%".
                excelFile.SetCellValue(15, 3, accurate_results.ToString() + " / " +
                                              total_results.ToString() + "; " + s);

                excelFile.SetCellValue(16, 3, falsePositiveResultCount.ToString() + " / " +
                                              total_results.ToString() + "; " + yy);

                excelFile.SetCellValue(17, 3, falseNegativeResultCount.ToString() + " / " +
                                              total_results.ToString() + "; " + zz);

                excelFile.SetCellValue(18, 3, inconclusiveResultCount.ToString() + " / " +
                                              total_results.ToString() + "; " + aa);
            }
        }

        /// <summary>
        /// Points each series of each chart on the Graph sheet at rows first_row to last_row of
        /// GraphData, keeping the column the series already uses. Objects are found by index from 1
        /// to ObjectCount, and only those whose name starts with "Chart" are changed.
        /// </summary>
        void scale_chart(int first_row, int last_row)
        {
            excelFile.ActiveSheetByName = "Graph";

            // The object count is read once, which is enough because this loop changes series but
            // does not add or remove objects.
            int count = excelFile.ObjectCount;

            for (int i = 1; i <= count; i++)
            {
                string str_start = "Chart";

                string objectName = excelFile.GetObjectName(i);

                // The shape properties are read for every object, but only their ObjectPath is
                // used, to load charts.
                TShapeProperties sp = excelFile.GetObjectProperties(i, true);

                if (objectName.StartsWith(str_start))
                {
                    ExcelChart ch = excelFile.GetChart(i, sp.ObjectPath);

                    int seriesNo = ch.SeriesCount;

                    for (int j = 1; j <= seriesNo; j++)
                    {
                        ChartSeries s = ch.GetSeries(j, true, true, true);

                        if (s.DataDefinition != null)
                        {
                            // The column letters of the current definition are read from the two
                            // characters starting at index 14. A '$' as the second character means
                            // a one-letter column, so only the first character is kept; for
                            // example, "C$" becomes "C", while "AB" stays as two letters.
                            string cell_index = s.DataDefinition.Substring(14, 2);

                            if (cell_index[1] == '$')
                            {
                                cell_index = s.DataDefinition.Substring(14, 1);
                            }

                            // For example, column C with first_row 4 and last_row 20 gives
                            // "'GraphData'!$C$4:$C$20".
                            string cell_range = "'GraphData'!$" + cell_index + "$" + first_row + ":$" +
                                                cell_index + "$" + last_row;

                            s.DataDefinition = cell_range;
                        }

                        // Each series is written back even when it has no data definition. The
                        // series is then read again right after it is set.
                        ch.SetSeries(j, s);
                        s = ch.GetSeries(j, true, true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every object with an empty name from the Report sheet, scanning indexes from 1
        /// to ObjectCount.
        /// </summary>
        void delete_charts()
        {
            excelFile.ActiveSheetByName = "Report";

            int count = excelFile.ObjectCount;

            for (int i = 1; i <= count; i++)
            {
                string name = excelFile.GetObjectName(i);

                TShapeProperties sp = excelFile.GetObjectProperties(i, true);
                // Only an exact empty name counts; named objects such as charts are left in place.
                if (name == "")
                {
                    excelFile.DeleteObject(i);
                    // After a delete the count is lowered and the index stepped back, so that the
                    // object now at this index is checked as well and the loop does not run past
                    // the last remaining object.
                    count--;
                    i--;
                }
            }
        }
    }
}
