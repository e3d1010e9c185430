using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FlexCel.Core;
using System.Data.SqlServerCe;
using measure.Localisation;
namespace measure
{
    public partial class report_file
    {
        /// <summary>
        /// Returns the display text for the label picked by the first entry of the multiplex table
        /// whose three positivity values equal this row's label conclusions, and sets labelx_value
        /// to that label's rounded value. When no entry matches, or the entry picks no label, the
        /// text is empty and labelx_value stays 666.
        /// </summary>
        private string get_label_value_both(SqlCeResultSet reader, out double labelx_value, measure.conclusions.e_user_sample_type user_control_type)
        {
            measure.conclusions.e_positivity label1 = (measure.conclusions.e_positivity)reader["label1_conclusion"];
            measure.conclusions.e_positivity label2 = (measure.conclusions.e_positivity)reader["label2_conclusion"];
            measure.conclusions.e_positivity label3 = (measure.conclusions.e_positivity)reader["label3_conclusion"];
            // 666 is what the caller receives whenever no label value is reported.
            labelx_value = 666;
            // The positive table is the default; only a negative control switches to the negative
            // table, so every other sample type is matched against the positive one.
            List<measure.conclusions.label_select_multiplex> ls_multiplex = mainReport.conc1.label_sel_multiplex_both_tab_pos;
            if (user_control_type == measure.conclusions.e_user_sample_type.negative_ctrl)
            {
                ls_multiplex = mainReport.conc1.label_sel_multiplex_both_tab_neg;
            }
            
            // The first match wins, so the order of entries in the table decides the result when
            // two entries share the same three conclusions.
            foreach (measure.conclusions.label_select_multiplex ls in ls_multiplex)
            {
                if (ls.label1_pos == label1 && ls.label2_pos == label2 && ls.label3_pos == label3)
                {
                    // Only labels 1 and 3 have a value column read here; label 2 and any other
                    // number fall to default and return empty text.
                    switch (ls.label)
                    {
                        case 0: return "";
                        case 1: // label1
                            {
                                // Math.Round rounds to even on a tie, so 12.5 gives 12 and 13.5
                                // gives 14 before the int cast.
                                int temp_value = (int)Math.Round((double)reader["label1_value"]);
                                labelx_value = temp_value;
                                return label_value(temp_value);
                            }
                        case 3:// label3
                            {
                                int temp_value = (int)Math.Round((double)reader["label3_value"]);
                                labelx_value = temp_value;
                                return label_value(temp_value);
                            }
                        default: return "";
                    }
                }
            }
            return "";
        }

        // result - how lab considers this result
        // user_contol_type row in db
        private void IncrementCounters(short s_user_sample_type, short result, ref int accurate_results, ref int false_positive_results, ref int false_negative_results, ref int inconclusive_results, ref int failed_results)
        {
            switch (s_user_sample_type)
            {
                // For a blank, positive and negative both count as accurate and borderline counts
                // as inconclusive; nothing counts as false.
                case (short)measure.conclusions.e_user_sample_type.blank:
                    switch (result)
                    {
                        // lab presents correct result
                        case (short)measure.conclusions.e_conclusion.positive: accurate_results++; break;
                        // lab presents specified result
                        case (short)measure.conclusions.e_conclusion.negative: accurate_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.borderline: inconclusive_results++; break;
                        // Any conclusion not listed for the sample type counts as failed,
                        // including a failed conclusion itself.
                        default: failed_results++; break;
                    }
                    break;
                case (short)measure.conclusions.e_user_sample_type.positive_ctrl:
                    switch (result)
                    {
                        // lab presents correct result
                        case (short)measure.conclusions.e_conclusion.positive: accurate_results++; break;
                        // lab presents false negative
                        case (short)measure.conclusions.e_conclusion.negative: false_negative_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.borderline: inconclusive_results++; break;
                        case (short)measure.conclusions.e_conclusion.pcr_inhibition: inconclusive_results++; break;
                        default: failed_results++; break;
                    }
                    break;
                case (short)measure.conclusions.e_user_sample_type.negative_ctrl:
                    switch (result)
                    {
                        // lab presents correct result
                        case (short)measure.conclusions.e_conclusion.negative: accurate_results++; break;
                        // lab presents false positive
                        case (short)measure.conclusions.e_conclusion.positive: false_positive_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.borderline: inconclusive_results++; break;
                        case (short)measure.conclusions.e_conclusion.pcr_inhibition: inconclusive_results++; break;
                        default: failed_results++; break;
                    }
                    break;
                // For the three both-label types, exactly one of the three pos_rif_* conclusions
                // is accurate and the other two count as false positive; borderline and PCR
                // inhibition count as inconclusive.
                case (short)measure.conclusions.e_user_sample_type.both_tb_pos:   // both positive
                    switch (result)
                    {
                        // lab presents correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_neg_inh_neg: accurate_results++; break;
                        // lab presents false positive, but the "other label" has the correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_pos_inh_neg: false_positive_results++; break;
                        // lab presents false positive, but the "other label" has the correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_neg_inh_pos: false_positive_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.borderline: inconclusive_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.pcr_inhibition: inconclusive_results++; break;
                        default: failed_results++; break;
                    }
                    break;
                case (short)measure.conclusions.e_user_sample_type.both_tb_rif_pos:
                    switch (result)
                    {
                        // lab presents false positive, but the "other label" has the correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_neg_inh_neg: false_positive_results++; break;
                        // lab presents correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_pos_inh_neg: accurate_results++; break;
                        // lab presents false positive, but the "other label" has the correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_neg_inh_pos: false_positive_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.borderline: inconclusive_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.pcr_inhibition: inconclusive_results++; break;
                        default: failed_results++; break;
                    }
                    break;
                case (short)measure.conclusions.e_user_sample_type.both_tb_inh_pos:
                    switch (result)
                    {
                        // lab presents false positive, but the "other label" has the correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_neg_inh_neg: false_positive_results++; break;
                        // lab presents false positive, but the "other label" has the correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_pos_inh_neg: false_positive_results++; break;
                        // lab presents correct result
                        case (short)measure.conclusions.e_conclusion.pos_rif_neg_inh_pos: accurate_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.borderline: inconclusive_results++; break;
                        // lab presents grey zone result
                        case (short)measure.conclusions.e_conclusion.pcr_inhibition: inconclusive_results++; break;
                        default: failed_results++; break;
                    }
                    break;

                // A sample type with no case here counts as inconclusive rather than failed.
                default: inconclusive_results++; break;
            }
        }

        /// <summary>
        /// Report kinds: each assay family has an automatic, an archives and a QC form, plus one
        /// raw_data kind. No explicit values are given, so inserting a member renumbers every
        /// member after it.
        /// </summary>
        private enum e_type
        {
            qualitative_automatic,
            qualitative_archives,
            qualitative_qc,

            multiplex_independent_automatic,
            multiplex_independent_archives,
            multiplex_independent_qc,

            multiplex_both_special_automatic,
            multiplex_both_special_archives,
            multiplex_both_special_qc,

            multiplex_triplex_automatic,
            multiplex_triplex_archives,
            multiplex_triplex_qc,

            ad1_automatic,
            ad1_archives,
            ad1_qc,

            ad2_automatic,
            ad2_archives,
            ad2_qc,

            ad3_automatic,
            ad3_archives,
            ad3_qc,

            ad4_automatic,
            ad4_archives,
            ad4_qc,

            ad5_automatic,
            ad5_archives,
            ad5_qc,

            ec_automatic,
            ec_archives,
            ec_qc,

            oc_automatic,
            oc_archives,
            oc_qc,

            raw_data,
        }
    }
}
