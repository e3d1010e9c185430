/*
 * Gathers the notes that belong to report rows and then writes a matching footnote block under the
 * sheet. add_row runs once per result row: it reads the naming, barcode and conclusion columns,
 * puts a star marker and a cell comment on the row, and sets instance flags that record which
 * notes appeared anywhere in the report. add_oc_warning, add_oc_failed and add_ec_failed set
 * further flags, and the first two also store an instrument name. add_footnotes must run after all
 * of these calls, because it only reads the accumulated flags; nothing ever clears them, so one
 * instance serves one report.
 */
using System;
using System.Text;
using System.Data.SqlServerCe;
using FlexCel.Core;
using measure.Localisation;
using measure.conclusions.Text;
using measure.conclusions;



namespace measure
{
    public class report_notes
    {
        /// <summary>
        /// Each of the three add_oc/ec methods overwrites this, so the last call wins; it is
        /// printed only in the OC warning and OC failed footnotes.
        /// </summary>
        private string instrument_name = "";

        /// <summary>
        /// Becomes true once any row gets a cell comment; together with comment_missing_barcode it
        /// decides whether the formatted footnote block is written at all.
        /// </summary>
        private bool comments = false;
        /// <summary>
        /// These flags are report-wide and stay true once set; several have locals of the same name
        /// inside add_row, which is why add_row assigns them through this.
        /// </summary>
        private bool comment_ans = false;
        private bool comment_exc = false;
        private bool comment_msi = false;
        private bool comment_msi_and_ans = false;
        private bool comment_pcr = false;
        private bool comment_bor = false;
        private bool comment_fai = false;
        private bool oc_warning = false;
        private bool oc_failed = false;
        private bool ec_failed = false;
        /// <summary>
        /// Set for any row without a barcode, even one that gets no cell comment, so the no-barcode
        /// footnote still appears.
        /// </summary>
        private bool comment_missing_barcode = false;

        
        /// <summary>
        /// Add notes in the report
        /// </summary>
        public void add_row(SqlCeResultSet reader, ExcelFile exc, int report_row, int column, report.report_assay_type rat_add)
        {
            bool automatically_named_sample = Convert.ToBoolean(reader["automatically_named_sample"]);
            bool manual_sample_info = Convert.ToBoolean(reader["manual_sample_info"]);
            bool missing_barcode = (bool)reader["missing_barcode"];
            // Only the auto-named flag is cleared here, so a row without a barcode can still show
            // the manual-sample-info marker.
            if (missing_barcode)
            {
                // "ans" and "msi" should be blank since we couldnt read the barcode
                comment_missing_barcode = true;
                automatically_named_sample = false;
            }
            // Local decision for this row only. Because both source flags are then cleared, at
            // most one of the three naming flags stays true, and the row gets at most one star
            // marker.
            bool comment_msi_and_ans = automatically_named_sample && manual_sample_info;
            if (comment_msi_and_ans)
            {
                automatically_named_sample = false;
                manual_sample_info = false;
            }
            // Both result columns are stored as shorts and cast straight to the conclusion enum,
            // so their values must match the enum's numbers.
            short result = (short)reader["result"];
            short result2 = (short)reader["result2"];

            conclusions.e_conclusion res = (conclusions.e_conclusion)result;
            conclusions.e_conclusion res2 = (conclusions.e_conclusion)result2;


            // pcr inhibition
            bool comment_pcr = false;
            if (res == conclusions.e_conclusion.pcr_inhibition)
            {
                comment_pcr = true;
            }

            // pcr inhibition for multiplex
            if (rat_add == report.report_assay_type.multiplex_independent || rat_add == report.report_assay_type.multiplex_triplex)
            {
                // result2 only matters for the two multiplex types; for every other assay type it
                // is read but ignored.
                if (res2 == conclusions.e_conclusion.pcr_inhibition)
                {
                    comment_pcr = true;
                }
            }

            bool comment_bor = false;
            if (res == conclusions.e_conclusion.borderline)
            {
                comment_bor = true;
            }
            // For this assay type and for triplex below, the single-result check above is
            // replaced, not combined with.
            if (rat_add == report.report_assay_type.multiplex_independent)
            {
                //  ha bor vagy kettőn és nem pos vagy kettőből
                bool either_one_borderline = res == conclusions.e_conclusion.borderline || res2 == conclusions.e_conclusion.borderline;
                bool either_one_positive = res == conclusions.e_conclusion.positive || res2 == conclusions.e_conclusion.positive;

                // Borderline is noted only when no result is positive: res borderline and res2
                // negative gives true, while res borderline and res2 positive gives false.
                comment_bor = either_one_borderline && !either_one_positive;
             }
            if (rat_add == report.report_assay_type.multiplex_triplex)
            {
                // The triplex borderline decision comes entirely from a wrapper built on the same
                // reader row.
                ConclusionWrapper conclusionWrapper = new ConclusionWrapper(reader);
                comment_bor = conclusionWrapper.IsChipBorderline;
            }
            


            bool comment_fai = false;
            if (res == conclusions.e_conclusion.failed)
            {
                if (missing_barcode == false) // żeby nie duplikować "no barcode" z "failed"
                {
                    comment_fai = true;
                }
            }
            // A failed second result also raises the failed note for multiplex rows, again skipped
            // when the barcode is missing.
            if (rat_add == report.report_assay_type.multiplex_independent || rat_add == report.report_assay_type.multiplex_triplex) // multiplex only
            {
                if (res2 == conclusions.e_conclusion.failed)
                {
                    if (missing_barcode == false) // żeby nie duplikować "no barcode" z "failed"
                    {
                        comment_fai = true;
                    }
                }
            }

            // Text for the row's cell comment; every note ends in a newline, so the comment shows
            // one note per line.
            string s_out = "";
            if ((automatically_named_sample == true) || (manual_sample_info == true) || (comment_msi_and_ans == true) ||
                (comment_pcr == true) || (comment_bor == true) || (comment_fai == true))
            {
                comments = true;

                // Notes are appended in the order failed, borderline, PCR, then the naming note;
                // the two-part messages are joined on a single line here, while the footnotes put
                // each part on its own row.
                if (comment_fai == true)
                {
                    s_out += LanguageResource.GetString("report_failed_result1") + LanguageResource.GetString("report_failed_result2") + "\n";
                    this.comment_fai = true;
                }
                if (comment_bor == true)
                {
                    s_out += LanguageResource.GetString("report_borderline_result1") + LanguageResource.GetString("report_borderline_result2") + "\n";
                    this.comment_bor = true;
                }
                if (comment_pcr == true)
                {
                    s_out += LanguageResource.GetString("report_pcr_inhibition1") + LanguageResource.GetString("report_pcr_inhibition2") + "\n";
                    this.comment_pcr = true;
                }
                if (automatically_named_sample == true)
                {
                    s_out += LanguageResource.GetString("report_comment_automatically_named") + "\n";
                    this.comment_ans = true;
                    // The marker goes into the same cell that carries the comment; "*", "**" and
                    // "***" correspond to the three naming notes.
                    exc.SetCellValue(report_row, column, "*");
                }
                if (manual_sample_info == true)
                {
                    s_out += LanguageResource.GetString("report_comment_manual_sample_info") + "\n";
                    // No local shadows comment_msi, so this sets the report-wide field directly.
                    comment_msi = true;
                    exc.SetCellValue(report_row, column, "**");
                }
                if (comment_msi_and_ans == true)
                {
                    s_out += LanguageResource.GetString("report_comment_manual_and_auto") + "\n";
                    this.comment_msi_and_ans = true;
                    exc.SetCellValue(report_row, column, "***");
                }
                // Written only when at least one note applies, so rows without notes never get an
                // empty comment.
                exc.SetComment(report_row, column, s_out);
            }
            else
            {
                // A row without notes gets an empty marker cell, and a missing-barcode-only row
                // also ends up here.
                exc.SetCellValue(report_row, column, "");
            }
        }

        public void add_oc_warning(string p_instrument_name)
        {
            instrument_name = p_instrument_name;
            oc_warning = true;
        }

        public void add_oc_failed(string p_instrument_name)
        {
            instrument_name = p_instrument_name;
            oc_failed = true;
        }

        public void add_ec_failed(string p_instrument_name)
        {
            instrument_name = p_instrument_name;
            ec_failed = true;
        }


        /// <summary>
        /// Add footnotes
        /// </summary>
        public void add_footnotes(ExcelFile exc, int report_row, report.report_type rt, report.report_assay_type rat)
        {
            // Normally the footnotes start two rows below report_row, which leaves one empty row
            // between.
            int row = report_row + 2;
            // A raw report has a fixed layout, so its footnotes start at a fixed row instead of
            // following report_row.
            if (rt == report.report_type.raw)
            {
                // raw data report is a single page, so row 50 is the last row
                row = 51;
                if (rat == report.report_assay_type.ad1 || rat == report.report_assay_type.ad2 || rat == report.report_assay_type.ad3 || rat == report.report_assay_type.ad4 || rat == report.report_assay_type.ad5)
                {
                    row = 56;
                }
            }
            // This block uses the small Arial format; the instrument lines further down are
            // written whether or not this block runs.
            if (comments == true || comment_missing_barcode == true)
            {
                TFlxFormat fmt = exc.GetDefaultFormat;
                fmt.WrapText = false;
                fmt.Font.Size20 = 160; // 8pt
                fmt.Font.Name = "Arial";
                // AddFormat registers the format with the workbook and returns the index that
                // SetCellFormat needs.
                int footnoteFormat = exc.AddFormat(fmt);
                if (comment_ans == true)
                {
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_comment_automatically_named"));
                    exc.SetCellFormat(row, 1, footnoteFormat);
                    row++;
                }
                if (comment_exc == true)
                {
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_comment_expired_chip"));
                    exc.SetCellFormat(row, 1, footnoteFormat);
                    
                    row++;
                }
                if (comment_msi == true)
                {
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_comment_manual_sample_info"));
                    exc.SetCellFormat(row, 1, footnoteFormat);
                    
                    row++;
                }
                if (comment_msi_and_ans == true)
                {
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_comment_manual_and_auto"));
                    exc.SetCellFormat(row, 1, footnoteFormat);
                    
                    row++;
                }
                // Two-part notes take two rows, and row is advanced after each one so later notes
                // continue below.
                if (comment_pcr == true)
                {
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_pcr_inhibition1"));
                    exc.SetCellFormat(row, 1, footnoteFormat);                    
                    row++;
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_pcr_inhibition2"));
                    exc.SetCellFormat(row, 1, footnoteFormat);                    
                    row++;
                }
                if (comment_bor == true)
                {
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_borderline_result1"));
                    exc.SetCellFormat(row, 1, footnoteFormat);                    
                    row++;
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_borderline_result2"));
                    exc.SetCellFormat(row, 1, footnoteFormat);                    
                    row++;
                }
                if (comment_fai == true)
                {
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_failed_result1"));
                    exc.SetCellFormat(row, 1, footnoteFormat);                    
                    row++;
                    exc.SetCellValue(row, 1, LanguageResource.GetString("report_failed_result2"));
                    exc.SetCellFormat(row, 1, footnoteFormat);                    
                    row++;
                }
                // The missing-barcode footnote comes last in the formatted block.
                if (comment_missing_barcode == true)
                {
                    exc.SetCellValue(row, 1, LanguageResource.GetString("no_barcode_extra"));
                    exc.SetCellFormat(row, 1, footnoteFormat);
                    row++;
                }
            }
            // Instrument notes continue from whatever row the block above reached, and they keep
            // the sheet's default format.
            if (oc_warning == true)
            {
                // Built as oc_warning1_extra, oc_warning1, the instrument name and oc_warning2,
                // separated by single spaces; a second line with oc_warning3 follows.
                string s_to_display = LanguageResource.GetString("oc_warning1_extra") + " " + LanguageResource.GetString("oc_warning1") + " " + instrument_name + " " + LanguageResource.GetString("oc_warning2");
                exc.SetCellValue(row, 1, s_to_display);
                row++;
                exc.SetCellValue(row, 1, LanguageResource.GetString("oc_warning3"));
                row++;
            }
            if (oc_failed == true)
            {
                string s_to_display = LanguageResource.GetString("oc_failed1_extra") + " " + LanguageResource.GetString("oc_failed1") + " " + instrument_name + " " + LanguageResource.GetString("oc_failed2");
                exc.SetCellValue(row, 1, s_to_display);
                row++;
            }
            if (ec_failed == true)
            {
                // The external-control note is a single fixed text that does not include the
                // instrument name.
                string s_to_display = LanguageResource.GetString("ec_failed_long");
                exc.SetCellValue(row, 1, s_to_display);
                row++;
            }
        }

    }
}
