/*
 * Turns each chip's raw signal and noise readings into label positivities, conclusions, QC results
 * and display text. The constructor fills the lookup tables. CalculateChipPositivity then reads
 * one chip's six values via get_s_n_values, calls the calculator for the chip's assay type and
 * appends the resulting pos_item to the caller's list. Calculators derive relative values with
 * calculate_label or calculate_IAC_label, classify each label, apply limit checks and, for
 * table-driven assays, copy outcomes from a matching row. get_display_text and the log writers
 * render those items, and static helpers map enums to text and colour and load runs and lots from
 * the database.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Drawing;
using System.Text.RegularExpressions;
using measure.conclusions.Text;
using measure.Database;
using static measure.lot_barcode;


namespace measure.conclusions
{
    public class conclusion
    {
        /// <summary>
        /// Relative file name, so it resolves against the process's current directory.
        /// DebugMultiplication reads it only when it exists. Its text must be comma-separated
        /// numbers in invariant-culture format, such as "1,2.5,0.8", with one factor per label
        /// number.
        /// </summary>
        public static readonly string debugFile = "debug.txt";
        /// <summary>
        /// Lot barcode string from which demoLotId is cut. Changing its length or the characters
        /// after the first one changes which lot the demo and debug paths recognise.
        /// </summary>
        public static readonly string demoLotCode = "39999898998998000009999999950000000999999995000000099999999500099944";

        /// <summary>
        /// Takes the five characters starting at index 1, skipping the first character of
        /// demoLotCode, and recomputes them on every access. DemoMultiplication runs only when
        /// every chip's Lot_id equals this value. DebugMultiplication stays off when any chip's
        /// Lot_id does.
        /// </summary>
        public static string demoLotId { get { return demoLotCode.Substring(1, 5); } }

        /// <summary>
        /// Colours used by get_report_text, get_report_qc_text, get_display_text and colorList.
        /// colorList holds BorderlineScreenColor rather than BorderlineReportColor, so GetColor and
        /// SetExtraTextAndColor tint borderline text differently from the report text.
        /// </summary>
        public static readonly Color FailedColor = Color.DarkRed;
        public static readonly Color BorderlineReportColor = Color.Orange;
        public static readonly Color BorderlineScreenColor = Color.Yellow;
        public static readonly Color PositiveColor = Color.Red;
        public static readonly Color NegativeColor = Color.Green;
        public static readonly Color PCRInhibitionColor = Color.Purple;
        public static readonly Color QCPassedColor = Color.DarkGreen;
        public static readonly Color QCFailedColor = Color.DarkRed;
        public static readonly Color NAColor = Color.Black;
        /// <summary>
        /// The three genotype colours are the same green. get_report_text picks one per genotype
        /// conclusion, so each can be changed on its own.
        /// </summary>
        public static readonly Color GT11Color = Color.Green;
        public static readonly Color GT12Color = Color.Green;
        public static readonly Color GT22Color = Color.Green;

        /// <summary>
        /// GetColor takes this lock around its array lookup so that concurrent callers run one at a
        /// time. No other code in this class locks it.
        /// </summary>
        public static readonly object colorLock = new object();

        /// <summary>
        /// Each row is {e_conclusion, short tag, colour}. ConclusionToString and ConclusionToColor
        /// take the first row whose element 0 equals the argument. A value with no row here, such
        /// as gt_11, makes Find return null, and the indexer then throws NullReferenceException.
        /// These colours are separate from the static colour fields above.
        /// </summary>
        public static readonly List<object[]> conclusionTable = new List<object[]>
        {
            new object[] {e_conclusion.not_defined,  "", Color.Black},
            new object[] {e_conclusion.positive, "POS (+)", Color.Red},
            new object[] {e_conclusion.negative, "NEG (-)", Color.Green},
            new object[] {e_conclusion.borderline, "BOR (?)", Color.Orange},
            new object[] {e_conclusion.pcr_inhibition, "INH (x)", Color.Purple},
            new object[] {e_conclusion.failed, "FAILED (!)", Color.Black}
        };
        /// <summary>
        /// Uses the same {value, tag, colour} layout as conclusionTable and serves QCResultToString
        /// and QCResultToColor. Every colour here is black. A value missing from the table makes
        /// those methods throw NullReferenceException.
        /// </summary>
        public static readonly List<object[]> qcTable = new List<object[]>
        {
            new object[] {e_qc_result.QC_no_result, "", Color.Black},
            new object[] {e_qc_result.QC_failed, "QC FAIL", Color.Black},
            new object[] {e_qc_result.QC_passed, "QC PASS", Color.Black}
        };

        /// <summary>
        /// GetColor reads entry i for the e_conclusion whose integer value is i, so this order must
        /// follow the enum's numbering. Inserting or reordering entries, here or in the enum,
        /// shifts every colour after that point.
        /// </summary>
        private static readonly Color[] colorList =
        {
            NAColor,
            PositiveColor,
            NegativeColor,
            BorderlineScreenColor,
            PCRInhibitionColor,
            FailedColor,
            GT11Color,
            GT12Color,
            GT22Color
        };

        /// <summary>
        /// Returns the colour for a conclusion by its array position. SetExtraTextAndColor uses it
        /// to tint the extra-text box.
        /// </summary>
        public static Color GetColor(e_conclusion matchingConclusion)
        {
            lock (colorLock)
            {
                try
                {
                    // Values outside 0..8 throw IndexOutOfRangeException. The catch logs it and
                    // returns the black NA colour.
                    return colorList[(int)matchingConclusion];
                }
                catch (Exception exception)
                {
                    Program.LogError(exception.Message + "\r\n" + exception.StackTrace);
                    return NAColor;
                }
            }
        }

        /// <summary>
        /// Finds the table row for the conclusion and returns its tag. For example, borderline
        /// gives "BOR (?)" and not_defined gives an empty string.
        /// </summary>
        public static string ConclusionToString(e_conclusion conclusion)
        {
            return conclusionTable
              .Find(c => conclusion == (e_conclusion)c[0])[1]
              .ToString();
        }

        public static Color ConclusionToColor(e_conclusion conclusion)
        {
            return (Color)conclusionTable
              .Find(c => conclusion == (e_conclusion)c[0])[2];
        }

        /// <summary>
        /// Positive controls get a leading "+", so QC_passed becomes "+QC PASS" and QC_no_result
        /// becomes just "+". Every other sample type gets the bare tag.
        /// </summary>
        public static string QCResultToString(e_qc_result qcResult, e_user_sample_type userSampleType)
        {
            return (userSampleType == e_user_sample_type.positive_ctrl ? "+" : "")
              + qcTable.Find(c => qcResult == (e_qc_result)c[0])[1].ToString();
        }

        public static Color QCResultToColor(e_qc_result qcResult)
        {
            return (Color)qcTable.Find(c => qcResult == (e_qc_result)c[0])[2];
        }

        /// <summary>
        /// ad_limit is the allelic-discrimination threshold.
        /// calculate_positivity_allelic_discrimination calls a sample borderline when both label
        /// values are at most 10 and not both below 0.
        /// </summary>
        enum limit
        {
            qualitative_limit = 0,
            ad_limit = 10
        };

        //--------conclusion calculation initializations----------//
        //these tables are used to convert (pos_label r1, pos_label r3, user_sample_type) triads to (r3_conclusion, qc_test_result) pairs
        //which are used for qualitative assays

        private IDevice dev;
        /// <summary>
        /// Each flag is reset to false at the start of its method and set true only after the
        /// duplicated results were appended. After a call, it tells the caller whether that call
        /// changed the list.
        /// </summary>
        public bool signalsDemoMultiplied = false;
        public bool signalsDebugMultiplied = false;

        /// <summary>
        /// Single-plex qualitative table, searched by calculate_positivity_qualitative on sample
        /// type plus label 1 and label 2 positivity. The first matching row supplies conclusion,
        /// qc_result1 and pallura.
        /// </summary>
        public List<pos_item> pos_tab;
        /// <summary>
        /// Multiplex tables for non-control samples, one per interpretation mode.
        /// calculate_positivity_multiplex matches them on all three label positivities.
        /// </summary>
        public List<pos_item> pos_tab_multiplex_independent;
        public List<pos_item> pos_tab_multiplex_both;
        public List<pos_item> pos_tab_multiplex_both_special;
        public List<pos_item> pos_tab_multiplex_either;
        /// <summary>
        /// Control tables for multiplex assays, chosen by interpretation mode and by whether the
        /// sample is a positive or negative control. They set QC results as well as conclusions.
        /// </summary>
        public List<pos_item> pos_tab_multiplex_independent_positive_control;
        public List<pos_item> pos_tab_multiplex_independent_negative_control;
        public List<pos_item> pos_tab_multiplex_both_positive_control;
        public List<pos_item> pos_tab_multiplex_both_negative_control;
        public List<pos_item> pos_tab_multiplex_both_special_positive_control;
        public List<pos_item> pos_tab_multiplex_both_special_negative_control;
        public List<pos_item> pos_tab_multiplex_either_positive_control;
        public List<pos_item> pos_tab_multiplex_either_negative_control;
        //used to convert (pos_label r1, pos_label r3, pos_label r3) ->  sample label to be used as result value on ports
        public List<label_select_multiplex> label_sel_multiplex_either_tab; //either
        public List<label_select_multiplex> label_sel_multiplex_both_tab_pos; //both for positive e_user_sample_type
        public List<label_select_multiplex> label_sel_multiplex_both_tab_neg; //both for negative e_user_sample_type

        private int rack_size = 4;

        /// <summary>
        /// Builds every lookup table, so an instance is ready for calculations as soon as it is
        /// constructed. p_dev may be null, as TestQualitative and TestMultiplex pass, and RunLog
        /// then drops all messages. Each init method fills only its own lists, so their order does
        /// not matter.
        /// </summary>
        public conclusion(IDevice p_dev)
        {
            dev = p_dev;
            init_positivity_tab();
            init_positivity_tab_multiplex();
            init_positivity_tab_multiplex_independent_positive_control();
            init_positivity_tab_multiplex_independent_negative_control();
            init_positivity_tab_multiplex_both_positive_control();
            init_positivity_tab_multiplex_both_negative_control();
            init_positivity_tab_multiplex_both_special_positive_control();
            init_positivity_tab_multiplex_both_special_negative_control();
            init_positivity_tab_multiplex_either_positive_control();
            init_positivity_tab_multiplex_either_negative_control();
            init_label_select_tabs();
        }

        /// <summary>
        /// Rows list sample type, two positivities, conclusion, QC result and pallura string. For
        /// an unknown sample, the row (negative, positive) yields negative with "D", and (negative,
        /// negative) yields pcr_inhibition with "". A borderline first positivity yields borderline
        /// with "DC" only when the second is positive. Combinations with no row, such as
        /// electronic_control with a borderline first positivity, leave the caller's defaults.
        /// </summary>
        private void init_positivity_tab()
        {
            pos_tab = new List<pos_item>();
            // The last column is copied into pos.pallura when this row matches.
            pos_tab.Add(new pos_item(e_user_sample_type.unknown_qualitative, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_qc_result.QC_no_result, "D"));
            pos_tab.Add(new pos_item(e_user_sample_type.unknown_qualitative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, ""));
            pos_tab.Add(new pos_item(e_user_sample_type.unknown_qualitative, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_qc_result.QC_no_result, "D"));
            pos_tab.Add(new pos_item(e_user_sample_type.unknown_qualitative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_qc_result.QC_no_result, "D"));
            pos_tab.Add(new pos_item(e_user_sample_type.unknown_qualitative, e_positivity.borderline, e_positivity.positive, e_conclusion.borderline, e_qc_result.QC_no_result, "DC"));
            pos_tab.Add(new pos_item(e_user_sample_type.unknown_qualitative, e_positivity.borderline, e_positivity.negative, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, ""));
            // Positive controls pass QC only when the first positivity is positive, whatever the
            // second. Negative controls pass only for (negative, positive).
            pos_tab.Add(new pos_item(e_user_sample_type.positive_ctrl, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_qc_result.QC_passed, "+"));
            pos_tab.Add(new pos_item(e_user_sample_type.positive_ctrl, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, ""));
            pos_tab.Add(new pos_item(e_user_sample_type.positive_ctrl, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_qc_result.QC_passed, "+"));
            pos_tab.Add(new pos_item(e_user_sample_type.positive_ctrl, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_qc_result.QC_failed, "-F"));
            pos_tab.Add(new pos_item(e_user_sample_type.positive_ctrl, e_positivity.borderline, e_positivity.positive, e_conclusion.borderline, e_qc_result.QC_failed, "+CF"));
            pos_tab.Add(new pos_item(e_user_sample_type.positive_ctrl, e_positivity.borderline, e_positivity.negative, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, ""));
            pos_tab.Add(new pos_item(e_user_sample_type.negative_ctrl, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_qc_result.QC_failed, "+F"));
            pos_tab.Add(new pos_item(e_user_sample_type.negative_ctrl, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, ""));
            pos_tab.Add(new pos_item(e_user_sample_type.negative_ctrl, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_qc_result.QC_failed, "+F"));
            pos_tab.Add(new pos_item(e_user_sample_type.negative_ctrl, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_qc_result.QC_passed, "-"));
            pos_tab.Add(new pos_item(e_user_sample_type.negative_ctrl, e_positivity.borderline, e_positivity.positive, e_conclusion.borderline, e_qc_result.QC_failed, "+CF"));
            pos_tab.Add(new pos_item(e_user_sample_type.negative_ctrl, e_positivity.borderline, e_positivity.negative, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, ""));
            // Electronic controls pass QC only on the (negative, negative) row, which also
            // concludes pcr_inhibition. Every other electronic-control row fails.
            pos_tab.Add(new pos_item(e_user_sample_type.electronic_control, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_qc_result.QC_failed, "+F"));
            pos_tab.Add(new pos_item(e_user_sample_type.electronic_control, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_qc_result.QC_passed, ""));
            pos_tab.Add(new pos_item(e_user_sample_type.electronic_control, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_qc_result.QC_failed, "+F"));
            pos_tab.Add(new pos_item(e_user_sample_type.electronic_control, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_qc_result.QC_failed, "-F"));
        }

        /// <summary>
        /// Fills the four non-control multiplex tables. Each row gives three positivities, then two
        /// conclusions, two QC results and two pallura strings. Every table covers all 18
        /// combinations of negative, borderline or positive for the first and third positivity with
        /// negative or positive for the second. All QC results here are QC_no_result.
        /// </summary>
        private void init_positivity_tab_multiplex()
        {
            pos_tab_multiplex_independent = new List<pos_item>();
            // Independent mode gives each outer analyte its own conclusion. For example,
            // (positive, negative, negative) gives positive and negative, while (borderline,
            // negative, negative) gives pcr_inhibition for both. The all-negative combination is
            // listed twice with identical values, so either match gives the same result.
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.borderline, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.negative, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_independent.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));

            pos_tab_multiplex_both = new List<pos_item>();
            // Both-positive mode gives one shared result, which is positive only when the first
            // and third positivities are both positive; (positive, positive, negative) is
            // negative. A borderline outer positivity gives borderline when the other outer one is
            // positive. With the other outer one negative or borderline, the result is negative or
            // borderline respectively when the second is positive, and pcr_inhibition when it is
            // negative.
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_both.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));

            pos_tab_multiplex_both_special = new List<pos_item>();
            // Same conclusions as the both-positive table, but the second pallura string is filled
            // too. "DC" goes to the side whose outer positivity is borderline and "D" to the
            // other, and pcr_inhibition rows carry empty strings.
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "DC"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", "DC"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "DC"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", "D"));
            pos_tab_multiplex_both_special.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", "DC"));


            pos_tab_multiplex_either = new List<pos_item>();
            // In either-positive mode, one positive outer positivity is enough for positive, even
            // with a negative second one, as in (negative, negative, positive). Without a positive
            // outer one, a borderline outer one gives borderline when the second is positive and
            // pcr_inhibition when it is negative.
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "DC", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
            pos_tab_multiplex_either.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result, "D", ""));
        }

        /// <summary>
        /// In the independent positive control, qc_result1 passes only when the first positivity is
        /// positive and qc_result2 only when the third is, regardless of the second. For example,
        /// (positive, negative, borderline) passes side 1 and fails side 2.
        /// </summary>
        private void init_positivity_tab_multiplex_independent_positive_control()
        {
            pos_tab_multiplex_independent_positive_control = new List<pos_item>();
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_passed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.negative, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.borderline, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_passed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
        }

        /// <summary>
        /// In the independent negative control, a side passes QC when its outer positivity is
        /// negative, except in pcr_inhibition rows. For example, (negative, positive, borderline)
        /// passes side 1 and fails side 2, while (negative, negative, borderline) fails both.
        /// </summary>
        private void init_positivity_tab_multiplex_independent_negative_control()
        {
            pos_tab_multiplex_independent_negative_control = new List<pos_item>();
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.negative, e_conclusion.borderline, e_qc_result.QC_passed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.borderline, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_independent_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
        }

        /// <summary>
        /// In the both-positive positive control, both QC results pass only for (positive,
        /// negative, positive) and (positive, positive, positive). Every other row fails both
        /// sides. Non-empty pallura strings are "D" or "DC".
        /// </summary>
        private void init_positivity_tab_multiplex_both_positive_control()
        {
            pos_tab_multiplex_both_positive_control = new List<pos_item>();
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "DC", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "DC"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "D", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "DC"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "DC"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "D"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "D", "DC"));
            pos_tab_multiplex_both_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "D", "D"));
        }

        /// <summary>
        /// Same conclusions and QC outcomes as the both-positive positive-control table, with
        /// different pallura strings. They are "+" for a pass, "+F" for a fail and "+FC" on a side
        /// whose outer positivity is borderline, with empty strings for pcr_inhibition rows.
        /// </summary>
        private void init_positivity_tab_multiplex_both_special_positive_control()
        {
            pos_tab_multiplex_both_special_positive_control = new List<pos_item>();
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", "+F"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "+FC", "+F"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", "+F"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", "+FC"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", "+"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", "+F"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", "+FC"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", "+F"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "+FC", "+F"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "+FC", "+FC"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "+FC", "+F"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", "+F"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", "+FC"));
            pos_tab_multiplex_both_special_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", "+"));
        }

        /// <summary>
        /// In the both-positive negative control, both QC results pass exactly on the rows
        /// concluded negative. They fail on every borderline, positive and pcr_inhibition row. All
        /// pallura strings here are empty.
        /// </summary>
        private void init_positivity_tab_multiplex_both_negative_control()
        {
            pos_tab_multiplex_both_negative_control = new List<pos_item>();
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
        }

        /// <summary>
        /// Like the both-positive negative-control table, except that (negative, positive,
        /// borderline) concludes negative and passes QC here. Pallura strings are "-" for a pass
        /// and "-F" for a fail, with a trailing "C" on a side whose outer positivity is borderline.
        /// pcr_inhibition rows stay empty.
        /// </summary>
        private void init_positivity_tab_multiplex_both_special_negative_control()
        {
            pos_tab_multiplex_both_special_negative_control = new List<pos_item>();
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "-", "-"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "-FC", "-F"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "-", "-"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", "-FC"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", "-F"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "-", "-"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "-", "-C"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "-", "-"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "-C", "-"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "-FC", "-FC"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "-FC", "-F"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "-", "-"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", "-FC"));
            pos_tab_multiplex_both_special_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", "-F"));
        }

        /// <summary>
        /// In the either-positive positive control, both QC results pass exactly on the rows
        /// concluded positive. Only the first pallura string is used: "+" on a pass, "+F" or "+FC"
        /// on a fail, and empty for pcr_inhibition.
        /// </summary>
        private void init_positivity_tab_multiplex_either_positive_control()
        {
            pos_tab_multiplex_either_positive_control = new List<pos_item>();
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed, "+F", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "+FC", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "+FC", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "+FC", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
            pos_tab_multiplex_either_positive_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed, "+", ""));
        }

        /// <summary>
        /// In the either-positive negative control, QC passes only for (negative, positive,
        /// negative). Any positive outer positivity concludes positive and fails. A borderline
        /// outer positivity without a positive one fails as borderline or pcr_inhibition.
        /// </summary>
        private void init_positivity_tab_multiplex_either_negative_control()
        {
            pos_tab_multiplex_either_negative_control = new List<pos_item>();
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.negative, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed, "", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.negative, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.borderline, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.negative, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.negative, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed, "-", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "-FC", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.negative, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.negative, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "-FC", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed, "-FC", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.borderline, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.negative, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.borderline, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
            pos_tab_multiplex_either_negative_control.Add(new pos_item(e_positivity.positive, e_positivity.positive, e_positivity.positive, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed, "-F", ""));
        }

        /// <summary>
        /// These tables select which label's value get_label_value_either and get_label_value_both
        /// print for a given positivity triple. The trailing integer is compared with
        /// e_labels_selected.lab1 and lab3. A number equal to neither makes those methods return
        /// "?".
        /// </summary>
        private void init_label_select_tabs()
        {
            label_sel_multiplex_either_tab = new List<label_select_multiplex>();
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.negative, 0));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.borderline, 0));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.positive, 3));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.negative, 0));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, 0));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.positive, 3));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.negative, 1));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.borderline, 1));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.positive, 1));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.negative, 1));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.borderline, 3));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.positive, 3));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.negative, 1));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, 1));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.positive, 3));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.negative, 1));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.borderline, 1));
            label_sel_multiplex_either_tab.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.positive, 1));

            // get_label_value_both uses this table for every sample type except negative_ctrl.
            label_sel_multiplex_both_tab_pos = new List<label_select_multiplex>();
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.negative, 0));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.borderline, 0));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.negative, 0));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, 0));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.negative, 3));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.borderline, 3));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.negative, 1));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.borderline, 1));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.negative, 3));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, 1));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.negative, 3));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.borderline, 3));
            label_sel_multiplex_both_tab_pos.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.positive, 1));

            // Differs from the positive-control table only in the (negative, positive, borderline)
            // row.
            label_sel_multiplex_both_tab_neg = new List<label_select_multiplex>();
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.negative, 0));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.borderline, 0));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.negative, e_positivity.negative, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.negative, 0));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.borderline, 0));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.negative, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.negative, 3));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.borderline, 3));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.positive, e_positivity.negative, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.negative, 1));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.borderline, 3));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.negative, e_positivity.positive, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.negative, 3));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.borderline, 1));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.borderline, e_positivity.positive, e_positivity.positive, 1));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.negative, 3));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.borderline, 3));
            label_sel_multiplex_both_tab_neg.Add(new label_select_multiplex(e_positivity.positive, e_positivity.positive, e_positivity.positive, 1));
        }

        /// <summary>
        /// Reads the first "&gt;" followed by optional whitespace and a run of digits, and returns
        /// those digits as a number. With the expression in TestQualitative this is 5. Decimals are
        /// cut at the point, so "&gt; 5.5" gives 5. With no such match the group is empty and
        /// Double.Parse throws FormatException, and a null expression makes Regex.Match throw.
        /// </summary>
        public static double GetAnalyteBorderline(string calculationEquation)
        {
            var matchedBorderline = Regex.Match(calculationEquation, @"(>\s*)(\d+)", RegexOptions.CultureInvariant);

            return Double.Parse(matchedBorderline.Groups[2].Value);
        }

        /// <summary>
        /// Uses the same pattern for the first "*" followed by digits, so "result = result * 2"
        /// gives 2. With no match, Double.Parse throws FormatException.
        /// </summary>
        public static double GetAnalyteMultiplier(string calculationEquation)
        {
            var matchedMultiplier = Regex.Match(calculationEquation, @"(\*\s*)(\d+)", RegexOptions.CultureInvariant);

            return Double.Parse(matchedMultiplier.Groups[2].Value);
        }

        /// <summary>
        /// Applies an expression's effect without running it: values above the borderline are
        /// multiplied, and the result is clamped to -15..100. With borderline 5 and multiplier 2,
        /// 30 becomes 60 and 70 becomes 140, which is cut to 100. 4 stays 4, and -40 is raised to
        /// -15. Only the first "&gt;" and the first "*" in the text count, and the clamp bounds are
        /// fixed here, not read from the text.
        /// </summary>
        public static double GetModifiedHD(string calculationEquation, double unmodifiedHD)
        {
            // An empty expression skips parsing and the clamp entirely, which is how
            // calculate_positivity_qualitative_special gets an unscaled label 2 value from
            // calculate_label. A null expression passes this test and then throws during parsing.
            if (calculationEquation != "")
            {
                double borderline = GetAnalyteBorderline(calculationEquation);
                double multiplier = GetAnalyteMultiplier(calculationEquation);

                return Math.Max(-15, Math.Min(100, (unmodifiedHD) * (unmodifiedHD > borderline ? multiplier : 1)));
            }
            else
            {
                return unmodifiedHD;
            }
        }

        //--------conclusion result interpretations----------//
        public static string get_report_qc_text(e_qc_result qc_result, e_user_sample_type user_sample_type, out Color color)
        {
            // Electronic controls and optical checks have their own texts, and for them
            // QC_no_result falls back to the failed text in black. Other sample types get the
            // generic QC texts, or "?" in black when there is no QC result.
            if (user_sample_type == e_user_sample_type.electronic_control)
            {
                if (qc_result == e_qc_result.QC_passed)
                {
                  color = QCPassedColor;
                  return Localisation.LanguageResource.GetString("ec_passed");
                }

                if (qc_result == e_qc_result.QC_failed)
                {
                    color = QCFailedColor;
                    return Localisation.LanguageResource.GetString("ec_failed");
                }

                color = NAColor;
                return Localisation.LanguageResource.GetString("ec_failed");
            }

            if (user_sample_type == e_user_sample_type.optical_check)
            {
                if (qc_result == e_qc_result.QC_passed)
                {
                  color = QCPassedColor;
                  return Localisation.LanguageResource.GetString("oc_passed");
                }

                if (qc_result == e_qc_result.QC_failed)
                {
                  color = QCFailedColor;
                  return Localisation.LanguageResource.GetString("oc_failed");
                }

                color = NAColor;
                return Localisation.LanguageResource.GetString("oc_failed");
            }


            if (qc_result == e_qc_result.QC_passed)
            {
              color = QCPassedColor;
              return Localisation.LanguageResource.GetString("qc_passed");
            }

            if (qc_result == e_qc_result.QC_failed)
            {
              color = QCFailedColor;
              return Localisation.LanguageResource.GetString("qc_failed");
            }

            color = NAColor;
            return "?";
        }

        /// <summary>
        /// Overload for callers that need only the combined text and colour. The separate parts are
        /// discarded.
        /// </summary>
        public static string get_report_text(e_conclusion conclusion, string gt1, string gt2, out Color color, bool report_mode,
                                             bool missing_barcode)
        {
            string res1, res2;
            return get_report_text(conclusion, gt1, gt2, out color, out res1, out res2, report_mode, missing_barcode);
        }

        /// <summary>
        /// Checks run in a fixed order, and a missing barcode wins over any conclusion with the
        /// default black colour. res1 holds the main text and res2 only the genotype pair, and
        /// report_mode adds a marker prefix to the single-word conclusions. For example, gt_12 with
        /// gt1 "A" and gt2 "G" sets res2 to "A/G" and returns the genotype word followed by " A/G".
        /// </summary>
        public static string get_report_text(e_conclusion conclusion, string gt1, string gt2, out Color color,
                                             out string res1, out string res2, bool report_mode, bool missing_barcode)
        {
            // These defaults leave every out parameter assigned, even on the early missing-barcode
            // return.
            color = Color.Black;
            res1 = "";
            res2 = "";


            if (missing_barcode)
            {
                res1 = Localisation.LanguageResource.GetString("no_barcode");
                return res1;
            }


            if (conclusion == e_conclusion.pcr_inhibition)
            {
                // This uses Color.DarkViolet directly rather than PCRInhibitionColor, so changing
                // that field does not change this text's colour.
                color = Color.DarkViolet;
                res1 = Localisation.LanguageResource.GetString("pcr_inhibition_conclusion");

                if (report_mode)
                {
                    res1 = "! " + Localisation.LanguageResource.GetString("pcr_inhibition_conclusion_report");
                }

                return res1;
            }

            if (conclusion == e_conclusion.failed)
            {
                // A failed conclusion always carries the "! " prefix, whether or not report_mode
                // is set.
                color = FailedColor;
                res1 = "! " + Localisation.LanguageResource.GetString("failed_conclusion");
                return res1;
            }

            if (conclusion == e_conclusion.borderline)
            {
                color = BorderlineReportColor;
                res1 = Localisation.LanguageResource.GetString("borderline_conclusion");

                if (report_mode)
                {
                    res1 = "? " + Localisation.LanguageResource.GetString("borderline_conclusion_report");
                }

                return res1;
            }

            if (conclusion == e_conclusion.negative)
            {
                color = NegativeColor;
                res1 = Localisation.LanguageResource.GetString("negative_conclusion");

                if (report_mode)
                {
                    res1 = "- " + Localisation.LanguageResource.GetString("negative_conclusion");
                }

                return res1;
            }

            if (conclusion == e_conclusion.positive)
            {
                color = PositiveColor;
                res1 = Localisation.LanguageResource.GetString("positive_conclusion");

                if (report_mode)
                {
                    res1 = "+ " + Localisation.LanguageResource.GetString("positive_conclusion");
                }

                return res1;
            }


            if (conclusion == e_conclusion.gt_11)
            {
                color = GT11Color;
                res1 = Localisation.LanguageResource.GetString("genotype");
                res2 = gt1 + "/" + gt1;
                return (res1 + " " + res2);
            }

            if (conclusion == e_conclusion.gt_12)
            {
                color = GT12Color;
                res1 = Localisation.LanguageResource.GetString("genotype");
                res2 = gt1 + "/" + gt2;
                return (res1 + " " + res2);
            }

            if (conclusion == e_conclusion.gt_22)
            {
                color = GT22Color;
                res1 = Localisation.LanguageResource.GetString("genotype");
                res2 = gt2 + "/" + gt2;
                return (res1 + " " + res2);
            }

            // Any other value, such as not_defined, ends here with the localised error text in all
            // three strings and a black colour.
            res1 = Localisation.LanguageResource.GetString("error");
            res2 = Localisation.LanguageResource.GetString("error");
            return Localisation.LanguageResource.GetString("error");
        }

        /// <summary>
        /// Returns true for electronic and optical checks, genotype controls and positive or
        /// negative controls. Returns false for dummy, unknown qualitative and unknown
        /// allelic-discrimination samples, and for any type not listed.
        /// </summary>
        public static bool is_qc_type(e_user_sample_type user_sample_type)
        {
            if (user_sample_type == e_user_sample_type.dummy)
            {
                return false;
            }


            if (user_sample_type == e_user_sample_type.electronic_control
                || user_sample_type == e_user_sample_type.optical_check)
            {
                return true;
            }

            if (user_sample_type == e_user_sample_type.gt_11_control
                || user_sample_type == e_user_sample_type.gt_12_control
                || user_sample_type == e_user_sample_type.gt_22_control)
            {
                return true;
            }

            if (user_sample_type == e_user_sample_type.unknown_qualitative
                || user_sample_type == e_user_sample_type.unknown_ad)
            {
                return false;
            }
            if (user_sample_type == e_user_sample_type.negative_ctrl
                || user_sample_type == e_user_sample_type.positive_ctrl)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For optical check chips, replaces an invalid or zero "Fam" signal (prompt saturation)
        /// with the corrected prompt value and marks the result as valid.
        /// </summary>
        public static void  CorrectOCPromptSaturation(List<result> resultList, Assay_run assayRun)
        {
            // For each optical-check chip, the whole result list is scanned. Only that chip's
            // "Fam" results that are invalid or have a zero signal get the corrected prompt value
            // and are marked valid. Chips of other sample types are left alone.
            assayRun.Chip_datas.ToList().FindAll(c => c.Sample_type.Value == (int)measure.e_sample_type.optical_check).ForEach(c =>
            {
                resultList.ForEach( r =>
                {
                    if (r.label_name == "Fam" && (!r.valid_result || r.signal == 0))
                    {
                        if (c.Chip_position == r.chip)
                        {
                            r.signal = RealTimeAssayResultParser.correctedPromptValue;
                            r.valid_result = true;
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Appends a second, scaled copy of a single-cycle result set when debug scaling is
        /// enabled. Each result is cloned, moved to the next cycle and multiplied by its label's
        /// factor from the file. For example, with factors "1,2,0.5" a label-2 signal of 1000 gives
        /// a copy with 2000.
        /// </summary>
        public void DebugMultiplication(List<result> resultList, Assay_run assayRun)
        {
            try
            {
                signalsDebugMultiplied = false;

				// Any one of these stops the method before the flag can be set: neither the user
				// check nor the AllowDebugFile setting permits it, the file is absent, or a chip
				// uses the demo lot.
				if ((!UserCredentials.IsBelnetor() && !Properties.Settings.Default.AllowDebugFile)
                    || !File.Exists(debugFile) || assayRun.Chip_datas.Any(c => c.Lot_id == demoLotId))
                {
                    return;
                }

                // An empty list forms zero groups and also returns here. So does a list that
                // already holds two cycles, so a second call does not add a third cycle.
                if (resultList.GroupBy(r => r.cycle).Count() != 1)
                {
                    return;
                }

                // Parsing uses the invariant culture, so decimals must use a point. A blank or
                // non-numeric entry throws FormatException, which the catch logs.
                var channeledCalibration =
                    File.ReadAllText(debugFile)
                        .Split(new char[] { ',' })
                        .Select(s1 => double.Parse(s1, CultureInfo.InvariantCulture))
                        .ToArray();

                var dupliChipList = resultList.Select(r => r.Clone()).ToList();

                for (int index = 0; index < dupliChipList.Count(); index++)
                {
                    dupliChipList[index].cycle++;
                    // The file needs at least one factor per label number, and label N uses entry
                    // N-1. Any problem reading it is logged and leaves signalsDebugMultiplied
                    // false.
                    dupliChipList[index].signal *= channeledCalibration[dupliChipList[index].label - 1];
                }

				// The copies are appended only after every one was scaled, so an exception in the
				// loop leaves resultList unchanged.
				resultList.AddRange(dupliChipList);

                signalsDebugMultiplied = true;
            }
            catch (Exception e)
            {
                Program.LogError(e);
            }
        }

        /// <summary>
        /// Appends a second cycle for demo lots: every result is cloned with its cycle raised by
        /// one. On the copies, the "Tb" label of chips numbered below 3 is tripled, so 1000 becomes
        /// 3000. Other copies keep their signal.
        /// </summary>
        public void DemoMultiplication(List<result> resultList, Assay_run assayRun)
        {
            try
            {
                signalsDemoMultiplied = false;

                // Enumerable.All is true for an empty sequence, so a run with no chip data also
                // counts as a demo run.
                if (!assayRun.Chip_datas.All(c => c.Lot_id == demoLotId))
                {
                    return;
                }

                var dupliChipList = resultList.Select(r => r.Clone()).ToList();

                for (int index = 0; index < dupliChipList.Count; index++)
                {
                    dupliChipList[index].cycle++;

                    if (dupliChipList[index].label_name == "Tb" && dupliChipList[index].chip < 3)
                    {
                        dupliChipList[index].signal *= 3;
                    }
                }

                //we cannot modify the list while we are iterating over it
                resultList.AddRange(dupliChipList);

                signalsDemoMultiplied = true;
            }
            catch (Exception e)
            {
                // The error is logged as message plus stack trace and not rethrown, so
                // signalsDemoMultiplied stays false.
                Program.LogError(e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Loads the single run whose Run_number equals the result's assay_run_id, and throws when
        /// none or several exist. Count() and First() each run the query against the database.
        /// </summary>
        public static Assay_run GetAssayRun(DatabaseContext context, assay_result assayResult)
        {

            var query = from a in context.Assay_runs where a.Run_number == assayResult.assay_run_id select a;
            
            if (query == null || query.Count() == 0)
            {
                throw new Exception("Can not calculate results - assay run not found in database with run number: " +
                                    assayResult.assay_run_id);
            }

            if (query.Count() > 1)
            {
                throw new Exception("Can not calculate results - more than one run found in database with run number: " +
                                    assayResult.assay_run_id);
            }

            return query.First();
        }

        /// <summary>
        /// Opens a new DatabaseContext on the configured connection string for each call.
        /// </summary>
        public static Assay_run GetAssayRun(assay_result assayResult)
        {
            return GetAssayRun(new DatabaseContext(DatabaseConfig.db_connection_string), assayResult);
        }

        /// <summary>
        /// Looks up the first lot with the given id and converts its stored Lot_type number to
        /// e_lot_type. A lot id with no match throws with the id in the message.
        /// </summary>
        public static lot_barcode.e_lot_type GetLotType(string lotId)
        {
            DatabaseContext context = new DatabaseContext(DatabaseConfig.db_connection_string);

            Lot lot = context.Lots.FirstOrDefault(l => l.Lot_id == lotId);

            if (lot == null)
            {
                throw new Exception("Lot no found: " + lotId);
            }

            return (e_lot_type)(lot.Lot_type.Value);
        }

        /// <summary>
        /// Evaluates one chip: gathers its six raw values, runs the calculator for cp.assay_type
        /// and, on success, appends one pos_item to positivity_list. A non-ok code from a
        /// calculator returns without appending. Quantitative assays always return
        /// quantitative_assay_not_supported, and standby or cleaning types append nothing but
        /// return ok. The log writers read positivity_list by chip index, so chips must be
        /// processed in chip_tab order.
        /// </summary>
        public error.error_code CalculateChipPositivity(List<result> result_list, chip_params cp, List<pos_item> positivity_list, bool log_results, assay_params asp)
        {
            //PERFORM GENERIC CALCULATIONS
            double s1, n1, s2, n2, s3, n3;
            int error_code;
            bool valid_result;
            // With check_exists true, a chip marked as not existing makes get_s_n_values return
            // chip_does_not_exist, which lands in the final else branch.
            const bool check_exists = true;
            error_code = (int)get_s_n_values(out s1, out n1, out s2, out n2, out s3, out n3, out valid_result, result_list, check_exists, cp);

            //NOW DO ASSAY SPECIFIC CALCULATIONS
            if (error_code == (int)error.error_code.ok)
            {
                //POSITIVITY CLASSIFICATIONS
                if (cp.assay_type == assay_params.assay_type.qualitative_special)
                {
                    // The qualitative-special calculator receives all six values in s1, n1, s2,
                    // n2, s3, n3 order and stores the raw values on the pos_item itself.
                    pos_item qs_pos;
                    error_code = (int)calculate_positivity_qualitative_special(
						new double[] { s1, n1, s2, n2, s3, n3 },
                        valid_result, cp, out qs_pos, log_results);

                    if (error_code != (int)error.error_code.ok)
                    {
                        return (error.error_code)error_code;
                    }

                    positivity_list.Add(qs_pos);
                }

                if (cp.assay_type == assay_params.assay_type.qualitative)
                {
                    double res1;
                    double res2;
                    pos_item pos; // positivity
                    error_code = (int)calculate_positivity_qualitative(s1, n1, s2, n2, valid_result, cp, out res1, out res2, out pos, log_results);
                    if (error_code != (int)error.error_code.ok)
                    {
                        return (error.error_code)error_code;
                    }

                    // Raw values are copied onto the pos_item so that LogNormalizedSignals and
                    // write_result_values_to_log can print them later.
                    pos.s1 = s1;
                    pos.s2 = s2;
                    pos.s3 = s3;
                    pos.n1 = n1;
                    pos.n2 = n2;
                    pos.n3 = n3;
                    positivity_list.Add(pos);
                }

                if (cp.assay_type == assay_params.assay_type.quantitative)
                {
                    return error.error_code.quantitative_assay_not_supported;
                }

                if (cp.assay_type == assay_params.assay_type.allelic_discrimination)
                {
                    double res1;
                    double res2;
                    pos_item pos; // positivity
                    error_code = (int)calculate_positivity_allelic_discrimination(s1, n1, s2, n2, valid_result, cp, out res1, out res2,
                                                                                  out pos, log_results);
                    if (error_code != (int)error.error_code.ok)
                    {
                        return (error.error_code)error_code;
                    }

                    pos.s1 = s1;
                    pos.s2 = s2;
                    pos.s3 = s3;
                    pos.n1 = n1;
                    pos.n2 = n2;
                    pos.n3 = n3;
                    positivity_list.Add(pos);
                }

                if (cp.assay_type == assay_params.assay_type.multiplex)
                {
                    double res1;
                    double res2;
                    double res3;
                    pos_item pos; // positivity
                    error_code = (int)calculate_positivity_multiplex(s1, n1, s2, n2, s3, n3, valid_result, cp, out res1, out res2, out res3, out pos, log_results);
                    if (error_code != (int)error.error_code.ok) { return (error.error_code)error_code; }

                    pos.s1 = s1;
                    pos.s2 = s2;
                    pos.s3 = s3;
                    pos.n1 = n1;
                    pos.n2 = n2;
                    pos.n3 = n3;
                    positivity_list.Add(pos);
                }

                if (cp.assay_type == assay_params.assay_type.electronic_check)
                {
                    double res1;
                    double res2;
                    pos_item pos; // positivity
                    error_code = (int)calculate_positivity_ec(s1, n1, s2, n2, valid_result, cp, out res1, out res2, out pos, log_results);
                    if (error_code != (int)error.error_code.ok) { return (error.error_code)error_code; }

                    pos.s1 = s1;
                    pos.s2 = s2;
                    pos.s3 = s3;
                    pos.n1 = n1;
                    pos.n2 = n2;
                    pos.n3 = n3;
                    positivity_list.Add(pos);
                }

                if (cp.assay_type == assay_params.assay_type.optical_check)
                {
                    pos_item pos; // positivity
                    error_code = (int)calculate_positivity_oc(s1, n1, s2, n2, s3, n3, valid_result, cp, out pos, asp);
                    if (error_code != (int)error.error_code.ok) { return (error.error_code)error_code; }
                    pos.s1 = s1;
                    pos.s2 = s2;
                    pos.s3 = s3;
                    pos.n1 = n1;
                    pos.n2 = n2;
                    pos.n3 = n3;
                    positivity_list.Add(pos);
                }

                return error.error_code.ok;
            }
            else if (error_code == (int)error.error_code.invalid_result_line)
            {
                // Malformed result lines and missing measurements are passed back without adding a
                // pos_item.
                return (error.error_code)error_code;
            }
            else if (error_code == (int)error.error_code.not_enough_measurement_results)
            {
                return (error.error_code)error_code;
            }
            else
            {
                // The only other code, chip_does_not_exist, still appends a placeholder that
                // carries only the analyte names and reports ok. This keeps one entry per chip in
                // the list.
                positivity_list.Add(new pos_item(cp.analyte_type1, cp.analyte_type2));
                return error.error_code.ok;
            }
        }


		/// <summary>
		/// Formats the six stored raw values of each pos_item. posList and chipList are parallel
		/// arrays, and chipList must be at least as long as posList or indexing throws.
		/// </summary>
		public static string LogNormalizedSignals(pos_item[] posList, int[] chipList)
		{
			var msg = new List<string>();
			for (int i = 0; i < posList.Length; i++)
			{
				msg.Add(LogNormalizedSignals(new double[] { posList[i].s1, posList[i].s2, posList[i].s3, posList[i].n1, posList[i].n2, posList[i].n3 }, chipList[i]));
			}

			return String.Join("", msg);
		}

        /// <summary>
        /// sn holds s1, s2, s3, n1, n2, n3 in that order. Indexes 0..2 are named s1..s3 and 3..5
        /// n1..n3, so index 4 prints as "n2". Each value's line ends with CR/LF.
        /// </summary>
        private static string LogNormalizedSignals(double[] sn, int chipPos)
        {
            var msg = "";
            for (int label = 0; label < 6; label++)
            {
                var signalLabel = ((label < 3) ? "s" : "n") + ((label % 3) + 1).ToString();
                msg += "Normalized data - chip " + chipPos.ToString() + " - " + signalLabel + " = " + sn[label].ToString() + "\r\n";
            }
            return msg;
        }

        /// <summary>
        /// Any call throws, whatever the arguments.
        /// </summary>
        [Obsolete]
		public error.error_code calculate_positivity(assay_params asp, assay_result assayResult, List<pos_item> positivity_list, bool log_results, device.assay_start_type assay_start_type1)
		{
			throw new Exception("DEPRECATED");
		}

        /// <summary>
        /// Single-analyte assay with three labels. signals must be in s1, n1, s2, n2, s3, n3 order,
        /// and label 3 serves as the internal control deciding between a real negative and
        /// pcr_inhibition. Label 2 is always positive unless its raw limits fail. Only labels 1 and
        /// 3 are checked against the max RV limit.
        /// </summary>
        public error.error_code calculate_positivity_qualitative_special(double[] signals,
            bool valid_result, chip_params chipParameters, out pos_item pos, bool log_results)
		{
			pos = new pos_item(chipParameters.analyte_type1, chipParameters.analyte_type2);

			double[] res = new double[6];
			// A label error returns at once, leaving pos with only what its constructor set.
			var errorCode = calculate_label(chipParameters.expr1, signals[0], signals[1], chipParameters.higher_limit_label1, out res[0], log_results, 1, out res[1]);
			if (errorCode != error.error_code.ok) return errorCode;

			// Label 2 gets an empty expression, so calculate_label returns its plain relative
			// value with no multiplier or clamp.
			errorCode = calculate_label("", signals[2], signals[3], chipParameters.higher_limit_label2, out res[2], log_results, 2, out res[3]);
			if (errorCode != error.error_code.ok) return errorCode;

			errorCode = calculate_IAC_label(signals[4], signals[5], chipParameters.higher_limit_label3, out res[4], log_results, 3, out res[5]);
			if (errorCode != error.error_code.ok) return errorCode;

			// Once all three labels are computed, the item gets a baseline of failed positivities,
			// pcr_inhibition conclusions, QC_no_result and empty pallura strings, which the steps
			// below refine.
			pos.s1 = signals[0];
			pos.s2 = signals[2];
			pos.s3 = signals[4];
			pos.n1 = signals[1];
			pos.n2 = signals[3];
			pos.n3 = signals[5];
			pos.pos_label1 = e_positivity.failed;
			pos.pos_label2 = e_positivity.failed;
			pos.pos_label3 = e_positivity.failed;
			pos.label1_value = res[0];
			pos.label1_value_unmodified = res[1];
			pos.label2_value = res[2];
			pos.label2_value_unmodified = res[3];
			pos.label3_value = res[4];
			pos.label3_value_unmodified = res[5];
			pos.expr1 = chipParameters.expr1;
			pos.expr2 = chipParameters.expr2;
			pos.user_sample_type = chipParameters.user_sample_type;
			pos.analyte_type1 = chipParameters.analyte_type1;
			pos.analyte_type2 = chipParameters.analyte_type2;
			pos.conclusion = e_conclusion.pcr_inhibition;
			pos.conclusion2 = e_conclusion.pcr_inhibition;
			pos.qc_result1 = e_qc_result.QC_no_result;
			pos.qc_result2 = e_qc_result.QC_no_result;
			pos.pallura = "";
			pos.pallura2 = "";

			// Throws FormatException when expr1 lacks a "> number" part, and
			// CalculateChipPositivity does not catch it.
			double analyte1Borderline = GetAnalyteBorderline(chipParameters.expr1);

			// Invalid data marks the conclusion failed, but classification continues so the item
			// still records label positivities.
			if (!valid_result)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
			}
			// Borderline covers the closed band from -B to B. With B = 5, -7 is negative, -5 and 5
			// are borderline, and 6 is positive.
			pos.pos_label1 = e_positivity.negative;
			if (pos.label1_value >= -analyte1Borderline) { pos.pos_label1 = e_positivity.borderline; }
			if (pos.label1_value > analyte1Borderline) { pos.pos_label1 = e_positivity.positive; }

			// Each limit check can overwrite this label's positivity with failed and set both
			// conclusions to failed.
			CheckHighLowLimits(signals, chipParameters, pos, 1);
			pos.pos_label2 = e_positivity.positive; CheckHighLowLimits(signals, chipParameters, pos, 2);
			// Label 3 is positive when its relative value is above 0, that is, when
			// signal*100/noise exceeds higher_limit_label3.
			pos.pos_label3 = (pos.label3_value > 0) ? e_positivity.positive : e_positivity.negative; CheckHighLowLimits(signals, chipParameters, pos, 3);

			// Label 2 is left out of the max RV check.
			CheckMaxRVLimit(chipParameters, pos, 1);
			CheckMaxRVLimit(chipParameters, pos, 3);

			// Failed items return here and keep QC_no_result and empty pallura strings.
			if (pos.conclusion == e_conclusion.failed || pos.conclusion2 == e_conclusion.failed) { return error.error_code.ok; }

			if (pos.pos_label3 == e_positivity.positive)
			{
				// The cast maps by integer value: the conclusion becomes the e_conclusion member
				// whose number equals pos_label1's. The two enums must keep matching numbers for
				// negative, borderline and positive.
				pos.conclusion = (e_conclusion)pos.pos_label1;
				pos.conclusion2 = (e_conclusion)pos.pos_label1;
			}

			// With a negative internal control, only a positive label 1 still counts. A negative
			// or borderline label 1 becomes pcr_inhibition.
			if (pos.pos_label3 == e_positivity.negative)
			{
				if (pos.pos_label1 == e_positivity.positive)
				{
					pos.conclusion = e_conclusion.positive;
					pos.conclusion2 = e_conclusion.positive;
				}
				else
				{
					pos.conclusion = e_conclusion.pcr_inhibition;
					pos.conclusion2 = e_conclusion.pcr_inhibition;
				}
			}

			// Unknown samples get pallura "D", or "DC" when borderline, and no QC result.
			// pcr_inhibition keeps an empty pallura.
			if (pos.user_sample_type == e_user_sample_type.unknown_qualitative)
			{
				if (pos.conclusion == e_conclusion.pcr_inhibition)
				{
					return error.error_code.ok;
				}
				if (pos.conclusion == e_conclusion.borderline)
				{
					pos.pallura = "DC";
					return error.error_code.ok;
				}
				pos.pallura = "D";
				return error.error_code.ok;
			}
			var ctrlFlag = (pos.user_sample_type == e_user_sample_type.positive_ctrl)
						|| (pos.user_sample_type == e_user_sample_type.negative_ctrl);

			// A control showing pcr_inhibition fails QC with no pallura, before the
			// control-specific checks below.
			if (pos.conclusion == e_conclusion.pcr_inhibition && ctrlFlag)
			{
				pos.qc_result1 = e_qc_result.QC_failed;
				return error.error_code.ok;
			}
			// A positive control passes as "+" when label 1 is positive, and fails as "+F" when it
			// is negative or "+FC" when it is borderline.
			if (pos.user_sample_type == e_user_sample_type.positive_ctrl)
			{
				if (pos.pos_label1 == e_positivity.positive)
				{
					pos.qc_result1 = e_qc_result.QC_passed; pos.pallura = "+";
				}
				if (pos.pos_label1 == e_positivity.negative)
				{
					pos.qc_result1 = e_qc_result.QC_failed; pos.pallura = "+F";
				}
				if (pos.pos_label1 == e_positivity.borderline)
				{
					pos.qc_result1 = e_qc_result.QC_failed; pos.pallura = "+FC";
				}
				return error.error_code.ok;
			}
			// A negative control mirrors this: negative passes as "-", positive fails as "-F", and
			// borderline fails as "-FC".
			if (pos.user_sample_type == e_user_sample_type.negative_ctrl)
			{
				if (pos.pos_label1 == e_positivity.positive)
				{
					pos.qc_result1 = e_qc_result.QC_failed; pos.pallura = "-F";
				}
				if (pos.pos_label1 == e_positivity.negative)
				{
					pos.qc_result1 = e_qc_result.QC_passed; pos.pallura = "-";
				}
				if (pos.pos_label1 == e_positivity.borderline)
				{
					pos.qc_result1 = e_qc_result.QC_failed; pos.pallura = "-FC";
				}
				return error.error_code.ok;
			}

			// Any other sample type, for example electronic_control, throws ApplicationException,
			// which CalculateChipPositivity lets propagate.
			throw new ApplicationException("Qualitative special conclusion calculation failed. Illegal sample type: " + pos.user_sample_type.ToString());
		}

        /// <summary>
        /// Fails a label whose unmodified value, taken before GetModifiedHD's clamp to 100, exceeds
        /// its max limit. With limit 110, an unmodified 150 fails even though the clamped value
        /// shows 100. Fields are found by built names such as "label3_value_unmodified" and
        /// "label3_failed_limit". Renaming those fields makes GetField return null and this method
        /// throw.
        /// </summary>
        private void CheckMaxRVLimit(chip_params chipParams, pos_item positivity, int labelIndex)
        {
            var labelValueUnmodified = (double)typeof(pos_item).GetField("label" + labelIndex.ToString() + "_value_unmodified").GetValue(positivity);
            var labelMaxRVLimit = (double)typeof(chip_params).GetField("label" + labelIndex.ToString() + "_failed_limit").GetValue(chipParams);
            if (labelValueUnmodified > labelMaxRVLimit)
            {
                RunLog("Label " + labelIndex.ToString() + " max RV limit (a.k.a. failed limit) exceeded: " + labelValueUnmodified.ToString() + " > " + labelMaxRVLimit.ToString());
                typeof(pos_item).GetField("pos_label" + labelIndex.ToString()).SetValue(positivity, e_positivity.failed);
                positivity.conclusion = e_conclusion.failed;
                positivity.conclusion2 = e_conclusion.failed;
            }
        }

        /// <summary>
        /// Checks a label's signal and noise against its raw high and low limits, found by names
        /// such as "raw_data_high_limit_label2". For label index k, the checked entries are 2(k-1)
        /// and 2(k-1)+1, so label 3 uses signals[4] and signals[5]. Comparisons are strict, so a
        /// value equal to a limit passes, and every breach is logged.
        /// </summary>
        private void CheckHighLowLimits(double[] signals, chip_params chipParams, pos_item positivity, int labelIndex)
        {
            string[] variants = { "high", "low" };
            for (int i = 0; i < 2; i++)
            {
                double limit = (double)chipParams.GetType().GetField("raw_data_" + variants[i] + "_limit_label" + labelIndex.ToString()).GetValue(chipParams);
                for (int j = 0; j < 2; j++)
                {
                    int signalIndex = (labelIndex - 1) * 2 + j;
                    bool testResult = (i == 0) ? (limit < signals[signalIndex]) : (limit > signals[signalIndex]);
                    if (testResult)
                    {
                        RunLog("Label " + labelIndex.ToString() + " raw signal broke " + variants[i] + " limit: " + limit.ToString() + " (" + signals[signalIndex].ToString() + ")");
                        positivity.GetType().GetField("pos_label" + labelIndex.ToString()).SetValue(positivity, e_positivity.failed);
                        positivity.conclusion = e_conclusion.failed;
                        positivity.conclusion2 = e_conclusion.failed;
                    }
                }
            }
        }

        /// <summary>
        /// Single-plex qualitative calculation: label 1 is the analyte with expr1, and label 2 is
        /// the internal control with no expression. After classification and limit checks, the
        /// first pos_tab row matching sample type and both positivities supplies conclusion,
        /// qc_result1 and pallura. A failed item skips the lookup and keeps qc_result1 at
        /// QC_failed.
        /// </summary>
        public error.error_code calculate_positivity_qualitative(double s1, double n1, double s2, double n2, bool valid_result, chip_params cp, out double res1, out double res2, out pos_item pos, bool log_results)
		{
			pos = new pos_item(cp.analyte_type1, cp.analyte_type2);
			// These defaults remain when no table row matches, for example for an electronic
			// control with a borderline label 1.
			pos.conclusion = e_conclusion.pcr_inhibition;
			pos.qc_result1 = e_qc_result.QC_failed;
			pos.qc_result2 = e_qc_result.QC_no_result;
			pos.user_sample_type = cp.user_sample_type;
			res1 = 0;
			res2 = 0;
			double analyte1Unmodified = 0;
			double label2Unmodified = 0;

			error.error_code ret_val = calculate_label(cp.expr1, s1, n1, cp.higher_limit_label1, out res1, log_results, 1, out analyte1Unmodified);
			if (ret_val != error.error_code.ok) { return ret_val; }
			ret_val = calculate_IAC_label(s2, n2, cp.higher_limit_label2, out res2, log_results, 2, out label2Unmodified);
			if (ret_val != error.error_code.ok) { return ret_val; }
			if (log_results) { RunLog("expression: " + cp.expr1); }

			pos.label1_value = res1;
			pos.label1_value_unmodified = analyte1Unmodified;
			pos.label2_value = res2;
			pos.label2_value_unmodified = label2Unmodified;
			pos.expr1 = cp.expr1;
			pos.expr2 = cp.expr2;
			pos.user_sample_type = cp.user_sample_type;
			pos.analyte_type1 = cp.analyte_type1;
			pos.analyte_type2 = cp.analyte_type2;

			// Parsed after the labels are computed, so an expr1 without a "> number" part throws
			// here rather than in calculate_label.
			double analyte1Borderline = GetAnalyteBorderline(cp.expr1);

			if (!valid_result)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
			}

			pos.pos_label1 = e_positivity.negative;
			// Same closed borderline band from -B to B as in the qualitative-special calculation.
			if (res1 >= -analyte1Borderline) { pos.pos_label1 = e_positivity.borderline; }
			if (res1 > analyte1Borderline) { pos.pos_label1 = e_positivity.positive; }

			// The item fails when either the signal or the noise falls outside the label's raw
			// window. The positivity labels themselves are kept for logging.
			if (n1 < cp.raw_data_low_limit_label1 || s1 < cp.raw_data_low_limit_label1)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("Label 1 raw data low limit failed.");
			}
			if (n1 > cp.raw_data_high_limit_label1 || s1 > cp.raw_data_high_limit_label1)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("Label 1 raw data high limit failed.");
			}

			pos.pos_label2 = e_positivity.negative;
			// With higher_limit_label2 at 20, s2 3000 and n2 1000 give 300 - 20 = 280, which is
			// positive. s2 150 and n2 1000 give 15 - 20 = -5, which is negative.
			if (res2 > 0) { pos.pos_label2 = e_positivity.positive; }

			if (n2 < cp.raw_data_low_limit_label2 || s2 < cp.raw_data_low_limit_label2)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("Label 2 raw data low limit failed.");
			}
			if (n2 > cp.raw_data_high_limit_label2 || s2 > cp.raw_data_high_limit_label2)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("Label 2 raw data high limit failed.");
			}

			// Unmodified values are used so that the clamp in GetModifiedHD cannot hide an
			// out-of-range label.
			if (pos.label1_value_unmodified > cp.label1_failed_limit || pos.label2_value_unmodified > cp.label2_failed_limit)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("Label 1 or 2 failed limit fail.");
			}



			// The failed check sits inside the condition, so a failed item never matches and keeps
			// its failed conclusion.
			foreach (pos_item posI in pos_tab)
			{
				if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.user_sample_type == cp.user_sample_type
					&& pos.conclusion != e_conclusion.failed)
				{
					pos.conclusion = posI.conclusion;
					pos.qc_result1 = posI.qc_result1;
					pos.pallura = posI.pallura;
					return error.error_code.ok;
				}
			}
			return error.error_code.ok;

		}

		/// <summary>
		/// Genotype calculation: both labels use expr1 with their own higher limit. Both values
		/// below 0 give pcr_inhibition. Otherwise, both at most ad_limit (10) give borderline, and
		/// any other point is compared with two lines. Limit and validity failures are applied last
		/// and override the conclusion but not qc_result1, and conclusion2 keeps its borderline
		/// default.
		/// </summary>
		public error.error_code calculate_positivity_allelic_discrimination(double s1, double n1, double s2, double n2, bool valid_result, chip_params cp, out double res1, out double res2, out pos_item pos, bool log_results)
		{
			pos = new pos_item(cp.analyte_type1, cp.analyte_type2);
			pos.conclusion = e_conclusion.borderline;
			pos.conclusion2 = e_conclusion.borderline;
			pos.qc_result1 = e_qc_result.QC_no_result;
			pos.qc_result2 = e_qc_result.QC_no_result;
			res1 = 0;
			res2 = 0;
			double label1Unmodified = 0;
			double label2Unmodified = 0;

			error.error_code ret_val;
			ret_val = calculate_label(cp.expr1, s1, n1, cp.higher_limit_label1, out res1, log_results, 1, out label1Unmodified);
			if (ret_val != error.error_code.ok) return ret_val;
			ret_val = calculate_label(cp.expr1, s2, n2, cp.higher_limit_label2, out res2, log_results, 2, out label2Unmodified);
			if (ret_val != error.error_code.ok) return ret_val;

			pos.label1_value = res1; pos.label1_value_unmodified = label1Unmodified;
			pos.label2_value = res2; pos.label2_value_unmodified = label2Unmodified;
			pos.expr1 = cp.expr1; pos.expr2 = cp.expr2;
			pos.user_sample_type = cp.user_sample_type;
			pos.analyte_type1 = cp.analyte_type1; pos.analyte_type2 = cp.analyte_type2;

			bool belowLine1 = false;
			bool belowLine2 = false;
			if (pos.label2_value < pos.label1_value * cp.a1 + cp.c1) belowLine1 = true;
			if (pos.label2_value < pos.label1_value * cp.a2 + cp.c2) belowLine2 = true;


			// Unknown samples pass QC here. Genotype controls fail because they expect a genotype
			// call.
			if (pos.label1_value < 0 && pos.label2_value < 0)
			{
				pos.conclusion = e_conclusion.pcr_inhibition;
				pos.qc_result1 = e_qc_result.QC_passed;
				if (pos.user_sample_type == e_user_sample_type.gt_11_control
					|| pos.user_sample_type == e_user_sample_type.gt_12_control
					|| pos.user_sample_type == e_user_sample_type.gt_22_control)
				{
					pos.qc_result1 = e_qc_result.QC_failed;
				}
			}
			else if (pos.label1_value <= (int)limit.ad_limit && pos.label2_value <= (int)limit.ad_limit)
			{
				// For example, values 8 and -3 are not both below 0 but are both at most 10, so
				// the result is borderline.
				pos.conclusion = e_conclusion.borderline;
				pos.qc_result1 = e_qc_result.QC_passed;
				if (pos.user_sample_type == e_user_sample_type.gt_11_control
					|| pos.user_sample_type == e_user_sample_type.gt_12_control
					|| pos.user_sample_type == e_user_sample_type.gt_22_control)
				{
					pos.qc_result1 = e_qc_result.QC_failed;
				}
			}
			else
			{
				if (belowLine1) { pos.conclusion = e_conclusion.gt_11; pos.qc_result1 = e_qc_result.QC_passed; }
				else if (belowLine2) { pos.conclusion = e_conclusion.gt_12; pos.qc_result1 = e_qc_result.QC_passed; }
				else { pos.conclusion = e_conclusion.gt_22; pos.qc_result1 = e_qc_result.QC_passed; }
				if (pos.user_sample_type == e_user_sample_type.gt_11_control)
				{
					if (pos.conclusion == e_conclusion.gt_11) { pos.qc_result1 = e_qc_result.QC_passed; }
					else { pos.qc_result1 = e_qc_result.QC_failed; }
				}
				if (pos.user_sample_type == e_user_sample_type.gt_12_control)
				{
					if (pos.conclusion == e_conclusion.gt_12) { pos.qc_result1 = e_qc_result.QC_passed; }
					else { pos.qc_result1 = e_qc_result.QC_failed; }
				}
				if (pos.user_sample_type == e_user_sample_type.gt_22_control)
				{
					if (pos.conclusion == e_conclusion.gt_22) { pos.qc_result1 = e_qc_result.QC_passed; }
					else { pos.qc_result1 = e_qc_result.QC_failed; }
				}
			}

			// The item fails when any of the four raw values is outside its label's window.
			if (n1 < cp.raw_data_low_limit_label1 || n1 > cp.raw_data_high_limit_label1
				 || n2 < cp.raw_data_low_limit_label2 || n2 > cp.raw_data_high_limit_label2
				 || s1 < cp.raw_data_low_limit_label1 || s1 > cp.raw_data_high_limit_label1
				 || s2 < cp.raw_data_low_limit_label2 || s2 > cp.raw_data_high_limit_label2)
			{
				pos.conclusion = e_conclusion.failed;
				RunLog("raw_data limit exceeded");
			}

			if (!valid_result) pos.conclusion = e_conclusion.failed;

			if (pos.label1_value_unmodified > cp.label1_failed_limit || pos.label2_value_unmodified > cp.label2_failed_limit)
			{
				pos.conclusion = e_conclusion.failed;
				RunLog("labelx_failed_limit limit exceeded");
			}

			return error.error_code.ok;
		}

		/// <summary>
		/// Three-label multiplex: labels 1 and 3 are analytes with expr1 and expr2, and label 2 is
		/// the internal control. Any limit breach turns that label failed, which fails the whole
		/// item. Triplex hands off to ConclusionWrapper. Otherwise, controls use the control tables
		/// and other samples the unknown tables for cp.ma_interpretation. In the both, both_special
		/// and either modes, a missing row returns conclusion_error.
		/// </summary>
		public error.error_code calculate_positivity_multiplex(double s1, double n1, double s2, double n2, double s3, double n3, bool valid_result, chip_params cp, out double res1, out double res2, out double res3, out pos_item pos, bool log_results)
		{
			pos = new pos_item(cp.analyte_type1, cp.analyte_type2);
			pos.conclusion = e_conclusion.pcr_inhibition;
			// conclusion2 starts as failed. In independent mode, a second sample type that is
			// neither a control nor unknown_qualitative keeps this value.
			pos.conclusion2 = e_conclusion.failed;
			pos.qc_result1 = e_qc_result.QC_no_result;
			pos.qc_result2 = e_qc_result.QC_no_result;
			pos.user_sample_type = cp.user_sample_type;
			pos.user_sample_type2 = cp.user_sample_type2;
			res1 = 0;
			res2 = 0;
			res3 = 0;
			double label1Unmodified = 0;
			double label2Unmodified = 0;
			double label3Unmodified = 0;

			if (log_results)
			{
				RunLog("s1 = " + s1.ToString()); RunLog("n1 = " + n1.ToString());
				RunLog("s2 = " + s2.ToString()); RunLog("n2 = " + n2.ToString());
				RunLog("s3 = " + s3.ToString()); RunLog("n3 = " + n3.ToString());
			}

			// Both expressions must contain a "> number" part. Otherwise FormatException is thrown
			// before any label is computed.
			double analyte1Borderline = GetAnalyteBorderline(cp.expr1);
			double analyte3Borderline = GetAnalyteBorderline(cp.expr2);

			error.error_code retVal;
			retVal = calculate_label(cp.expr1, s1, n1, cp.higher_limit_label1, out res1, log_results, 1, out label1Unmodified);
			if (retVal != error.error_code.ok) return retVal;
			retVal = calculate_IAC_label(s2, n2, cp.higher_limit_label2, out res2, log_results, 2, out label2Unmodified);
			if (retVal != error.error_code.ok) return retVal;
			retVal = calculate_label(cp.expr2, s3, n3, cp.higher_limit_label3, out res3, log_results, 3, out label3Unmodified);
			if (retVal != error.error_code.ok) return retVal;

			pos.label1_value = res1;
			pos.label1_value_unmodified = label1Unmodified;
			pos.label2_value = res2;
			pos.label2_value_unmodified = label2Unmodified;
			pos.label3_value = res3;
			pos.label3_value_unmodified = label3Unmodified;
			pos.expr1 = cp.expr1;
			pos.expr2 = cp.expr2;
			pos.user_sample_type = cp.user_sample_type;
			pos.analyte_type1 = cp.analyte_type1;
			pos.analyte_type2 = cp.analyte_type2;

			pos.pos_label1 = e_positivity.negative;
			if (res1 >= -analyte1Borderline) { pos.pos_label1 = e_positivity.borderline; }
			if (res1 > analyte1Borderline) { pos.pos_label1 = e_positivity.positive; }

			// Raw and max-limit breaches mark only this label as failed. The combined check below
			// turns that into a failed item.
			if (n1 < cp.raw_data_low_limit_label1 || s1 < cp.raw_data_low_limit_label1) { RunLog("Label 1 raw data low limit failed."); pos.pos_label1 = e_positivity.failed; }
			if (n1 > cp.raw_data_high_limit_label1 || s1 > cp.raw_data_high_limit_label1) { RunLog("Label 1 raw data high limit failed."); pos.pos_label1 = e_positivity.failed; }
			if (pos.label1_value_unmodified > cp.label1_failed_limit) { RunLog("Label 1 failed limit fail."); pos.pos_label1 = e_positivity.failed; }

			pos.pos_label2 = e_positivity.negative;
			// The internal-control label has no borderline band, so the lookups only ever see
			// negative or positive for label 2.
			if (res2 > 0) { pos.pos_label2 = e_positivity.positive; }

			if (n2 < cp.raw_data_low_limit_label2 || s2 < cp.raw_data_low_limit_label2) { RunLog("Label 2 raw data low limit failed."); pos.pos_label2 = e_positivity.failed; }
			if (n2 > cp.raw_data_high_limit_label2 || s2 > cp.raw_data_high_limit_label2) { RunLog("Label 2 raw data high limit failed."); pos.pos_label2 = e_positivity.failed; }
			if (pos.label2_value_unmodified > cp.label2_failed_limit) { RunLog("Label 2 failed limit fail."); pos.pos_label2 = e_positivity.failed; }

			pos.pos_label3 = e_positivity.negative;
			if (res3 >= -analyte3Borderline) { pos.pos_label3 = e_positivity.borderline; }
			if (res3 > analyte3Borderline) { pos.pos_label3 = e_positivity.positive; }

			if (n3 < cp.raw_data_low_limit_label3 || s3 < cp.raw_data_low_limit_label3) { RunLog("Label 3 raw data low limit failed."); pos.pos_label3 = e_positivity.failed; }
			if (n3 > cp.raw_data_high_limit_label3 || s3 > cp.raw_data_high_limit_label3) { RunLog("Label 3 raw data high limit failed."); pos.pos_label3 = e_positivity.failed; }
			if (pos.label3_value_unmodified > cp.label3_failed_limit) { RunLog("Label 3 failed limit fail."); pos.pos_label3 = e_positivity.failed; }

			// Because failed labels return here, every triple that reaches the tables below is one
			// of the 18 they cover.
			if (pos.pos_label1 == e_positivity.failed || pos.pos_label2 == e_positivity.failed || pos.pos_label3 == e_positivity.failed)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				pos.qc_result1 = e_qc_result.QC_failed;
				pos.qc_result2 = e_qc_result.QC_failed;
				return error.error_code.ok;
			}

			// Limit failures are handled first. Invalid data produces the same all-failed item.
			if (!valid_result)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				pos.qc_result1 = e_qc_result.QC_failed;
				pos.qc_result2 = e_qc_result.QC_failed;
				return error.error_code.ok;
			}

			if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.triplex)
			{
				try
				{
					// ConclusionWrapper fills pos from both sample types. Any exception is logged
					// and reported as conclusion_error.
					ConclusionWrapper.CopyConclusionsTo(pos, new e_user_sample_type[] { cp.user_sample_type, cp.user_sample_type2 });
					return error.error_code.ok;
				}
				catch (Exception e)
				{
					RunLog("Triplex result interpretation failed: " + e.Message);
					return error.error_code.conclusion_error;
				}
			}

			//pallura: uses in template reporting
			if (cp.user_sample_type == e_user_sample_type.positive_ctrl || cp.user_sample_type2 == e_user_sample_type.positive_ctrl || cp.user_sample_type == e_user_sample_type.negative_ctrl || cp.user_sample_type2 == e_user_sample_type.negative_ctrl)
			{
				// Control branch. QC results start as failed, so a side not covered by a lookup
				// keeps failing.
				pos.qc_result1 = e_qc_result.QC_failed;
				pos.qc_result2 = e_qc_result.QC_failed;
				// Independent mode looks each side up separately, so one side can be a control and
				// the other a sample. These loops do not stop at a match, so the last matching row
				// wins. No return follows, so an unknown_qualitative side is still filled by the
				// unknown table further down.
				if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.independent)
				{

					if (cp.user_sample_type == e_user_sample_type.positive_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_independent_positive_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{ pos.conclusion = posI.conclusion; pos.qc_result1 = posI.qc_result1; }
						}
					}
					// Side 2 reads conclusion2 and qc_result2 from the same rows, so each control
					// row holds results for both sides.
					if (cp.user_sample_type2 == e_user_sample_type.positive_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_independent_positive_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{ pos.conclusion2 = posI.conclusion2; pos.qc_result2 = posI.qc_result2; }
						}
					}
					if (cp.user_sample_type == e_user_sample_type.negative_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_independent_negative_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{ pos.conclusion = posI.conclusion; pos.qc_result1 = posI.qc_result1; }
						}
					}
					if (cp.user_sample_type2 == e_user_sample_type.negative_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_independent_negative_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{ pos.conclusion2 = posI.conclusion2; pos.qc_result2 = posI.qc_result2; }
						}
					}
				}

				// In the shared modes, only the first sample type selects a control table. If only
				// user_sample_type2 is a control, execution falls through to the unknown tables,
				// which overwrite the QC results just set.
				if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.both_positive)
				{
					if (cp.user_sample_type == e_user_sample_type.positive_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_both_positive_control)
						{
							if (posI.pos_label1 == pos.pos_label1
								&& posI.pos_label2 == pos.pos_label2
								&& posI.pos_label3 == pos.pos_label3)
							{
								pos.conclusion = posI.conclusion;
								pos.conclusion2 = posI.conclusion2;
								pos.qc_result1 = posI.qc_result1;
								pos.qc_result2 = posI.qc_result2;
								pos.pallura = posI.pallura;
								pos.pallura2 = posI.pallura2;
								return error.error_code.ok;
							}
						}
						return error.error_code.conclusion_error;
					}
					if (cp.user_sample_type == e_user_sample_type.negative_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_both_negative_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{
								pos.conclusion = posI.conclusion;
								pos.conclusion2 = posI.conclusion2;
								pos.qc_result1 = posI.qc_result1;
								pos.qc_result2 = posI.qc_result2;
								pos.pallura = posI.pallura;
								pos.pallura2 = posI.pallura2;
								return error.error_code.ok;
							}
						}
						return error.error_code.conclusion_error;
					}
				}

				if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.both_special)
				{
					if (cp.user_sample_type == e_user_sample_type.positive_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_both_special_positive_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{
								pos.conclusion = posI.conclusion;
								pos.conclusion2 = posI.conclusion2;
								pos.qc_result1 = posI.qc_result1;
								pos.qc_result2 = posI.qc_result2;
								pos.pallura = posI.pallura;
								pos.pallura2 = posI.pallura2;
								return error.error_code.ok;
							}
						}
						return error.error_code.conclusion_error;
					}
					if (cp.user_sample_type == e_user_sample_type.negative_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_both_special_negative_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{
								pos.conclusion = posI.conclusion;
								pos.conclusion2 = posI.conclusion2;
								pos.qc_result1 = posI.qc_result1;
								pos.qc_result2 = posI.qc_result2;
								pos.pallura = posI.pallura;
								pos.pallura2 = posI.pallura2;
								return error.error_code.ok;
							}
						}
						return error.error_code.conclusion_error;
					}
				}

				if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.either_positive)
				{
					if (cp.user_sample_type == e_user_sample_type.positive_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_either_positive_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{
								pos.conclusion = posI.conclusion;
								pos.conclusion2 = posI.conclusion2;
								pos.qc_result1 = posI.qc_result1;
								pos.qc_result2 = posI.qc_result2;
								pos.pallura = posI.pallura;
								pos.pallura2 = posI.pallura2;
								return error.error_code.ok;
							}
						}
						return error.error_code.conclusion_error;
					}
					if (cp.user_sample_type == e_user_sample_type.negative_ctrl)
					{
						foreach (pos_item posI in this.pos_tab_multiplex_either_negative_control)
						{
							if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
							{
								pos.conclusion = posI.conclusion;
								pos.conclusion2 = posI.conclusion2;
								pos.qc_result1 = posI.qc_result1;
								pos.qc_result2 = posI.qc_result2;
								pos.pallura = posI.pallura;
								pos.pallura2 = posI.pallura2;
								return error.error_code.ok;
							}
						}
						return error.error_code.conclusion_error;
					}
				}
			}


			// Unknown-sample lookup. Independent mode fills each unknown_qualitative side and
			// returns ok even when no row matches. The other modes copy all six outputs from the
			// first matching row.
			if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.independent)
			{
				if (cp.user_sample_type == e_user_sample_type.unknown_qualitative)
				{
					foreach (pos_item posI in this.pos_tab_multiplex_independent)
					{
						if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
						{ pos.conclusion = posI.conclusion; pos.qc_result1 = posI.qc_result1; }
					}
				}
				if (cp.user_sample_type2 == e_user_sample_type.unknown_qualitative)
				{
					foreach (pos_item posI in this.pos_tab_multiplex_independent)
					{
						if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
						{ pos.conclusion2 = posI.conclusion2; pos.qc_result2 = posI.qc_result2; }
					}
				}
			}
			else if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.both_positive)
			{
				foreach (pos_item posI in this.pos_tab_multiplex_both)
				{
					if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
					{
						pos.conclusion = posI.conclusion;
						pos.conclusion2 = posI.conclusion2;
						pos.qc_result1 = posI.qc_result1;
						pos.qc_result2 = posI.qc_result2;
						pos.pallura = posI.pallura;
						pos.pallura2 = posI.pallura2;
						return error.error_code.ok;
					}
				}
				return error.error_code.conclusion_error;
			}
			else if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.both_special)
			{
				foreach (pos_item posI in this.pos_tab_multiplex_both_special)
				{
					if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
					{
						pos.conclusion = posI.conclusion;
						pos.conclusion2 = posI.conclusion2;
						pos.qc_result1 = posI.qc_result1;
						pos.qc_result2 = posI.qc_result2;
						pos.pallura = posI.pallura;
						pos.pallura2 = posI.pallura2;
						return error.error_code.ok;
					}
				}
				return error.error_code.conclusion_error;
			}
			else if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.either_positive)
			{
				foreach (pos_item posI in this.pos_tab_multiplex_either)
				{
					if (posI.pos_label1 == pos.pos_label1 && posI.pos_label2 == pos.pos_label2 && posI.pos_label3 == pos.pos_label3)
					{
						pos.conclusion = posI.conclusion;
						pos.conclusion2 = posI.conclusion2;
						pos.qc_result1 = posI.qc_result1;
						pos.qc_result2 = posI.qc_result2;
						pos.pallura = posI.pallura;
						pos.pallura2 = posI.pallura2;
						return error.error_code.ok;
					}
				}
				return error.error_code.conclusion_error;
			}
			// Reached for independent mode and for interpretation values not handled above.
			return error.error_code.ok;
		}

		/// <summary>
		/// Clears the extra text when one side is borderline without a QC result and the other side
		/// is positive, so the borderline note is not shown next to a positive result.
		/// </summary>
		private void HideBorderlineExtraText(pos_item pos, RichTextBox extra)
		{
			bool borderline1 = (pos.conclusion == e_conclusion.borderline && pos.qc_result1 == e_qc_result.QC_no_result) || (pos.conclusion2 == e_conclusion.borderline && pos.qc_result2 == e_qc_result.QC_no_result);
			bool positive = pos.conclusion == e_conclusion.positive || pos.conclusion2 == e_conclusion.positive;
			if (borderline1 && positive)
			{
				extra.Text = "";
				extra.ForeColor = NAColor;
			}
		}

		//---------display functions----------
		public void get_display_text(Label textbox1, Label textbox2, RichTextBox extra, assay_params asp, pos_item pos, Color line_color1, Color line_color2, chip_params cp)
		{
			// The second line and the extra text are cleared first. Every return path below either
			// sets them or leaves them empty.
			textbox2.Text = "";
			extra.Text = "";

			// A missing barcode overrides every conclusion, and only the first line is filled.
			if (cp.missing_barcode)
			{
				textbox1.Text = Localisation.LanguageResource.GetString("missing_barcode3");
				return;
			}

			// ConclusionWrapper renders the triplex case entirely, including the extra text.
			if (cp.assay_type == assay_params.assay_type.multiplex && cp.ma_interpretation == assay.e_multiplex_assay_interpretation.triplex)
			{
				var text = new ConclusionWrapper(pos, cp);
				var ctls = text.GetDisplayText();
				ctls.ConvertToLabels(textbox1, textbox2);
				text.AddExtraTextTo(extra);
				return;
			}

			// Both-special mode shows one line naming both parameters with the label 1 and label 3
			// values.
			if ((cp.assay_type == assay_params.assay_type.multiplex) && (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.both_special))
			{
				SetExtraTextAndColor(pos.conclusion, pos.conclusion2, extra);
				textbox1.Text = conclusion_string_mpx_special(pos, asp, line_color1, line_color2, cp);
				textbox1.ForeColor = line_color1;
				return;
			}

			// In the other multiplex modes, the first line shows label 1's value by default. The
			// both and either modes pick the label through the selection tables and leave the
			// second line empty. Independent mode adds label 3 on the second line.
			if (cp.assay_type == assay_params.assay_type.multiplex)
			{
				string a = result_value(pos.label1_value);

				if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.both_positive)
				{
					a = get_label_value_both(pos, cp.user_sample_type);
					// The shared modes pass the one conclusion twice, so the extra text reflects
					// only it.
					SetExtraTextAndColor(pos.conclusion, pos.conclusion, extra);
				}
				if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.either_positive)
				{
					a = get_label_value_either(pos);
					SetExtraTextAndColor(pos.conclusion, pos.conclusion, extra);
				}

				textbox1.Text = conclusion_string_mpx(pos, pos.conclusion, pos.qc_result1, pos.analyte_type1, a, line_color1, cp.user_sample_type);
				textbox1.ForeColor = line_color1;

				if (cp.ma_interpretation == assay.e_multiplex_assay_interpretation.independent)
				{
					// Independent mode's second line uses label 3 with conclusion2, qc_result2 and
					// the second sample type.
					a = result_value(pos.label3_value);

					textbox2.Text = conclusion_string_mpx(pos, pos.conclusion2, pos.qc_result2, pos.analyte_type2, a, line_color2, cp.user_sample_type2);
					textbox2.ForeColor = line_color2;

					SetExtraTextAndColor(pos.conclusion, pos.conclusion2, extra);
				}
				return;
			}

			// Allelic discrimination: unknown samples show the call with both label values, and
			// genotype controls show the expected genotype with a QC verdict. Any other sample
			// type shows "?".
			if (cp.assay_type == assay_params.assay_type.allelic_discrimination)
			{
				if (pos.user_sample_type == e_user_sample_type.unknown_ad)
				{
					string l1 = result_value(pos.label1_value);
					string l2 = result_value(pos.label2_value);
					// For example, label values 42.6 and -3.2 give " (+43/-3)".
					string label_result_values = " (" + l1 + "/" + l2 + ")";

					SetExtraTextAndColor(pos.conclusion, pos.conclusion, extra);

					if (pos.conclusion == e_conclusion.pcr_inhibition)
					{
						textbox1.Text = Localisation.LanguageResource.GetString("pcr_inhibition1") + " "
						+ pos.analyte_type1 + " "
						+ Localisation.LanguageResource.GetString("pcr_inhibition2");
						textbox1.ForeColor = line_color1;
						return;
					}
					if (pos.conclusion == e_conclusion.failed)
					{
						textbox1.Text = Localisation.LanguageResource.GetString("failed_long1") + " "
						+ pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("failed_long2");
						textbox1.ForeColor = line_color1;
						return;
					}

					if (pos.conclusion == e_conclusion.borderline)
					{
						textbox1.Text = Localisation.LanguageResource.GetString("borderline_ad1")
						+ " " + pos.analyte_type1
						+ " " + Localisation.LanguageResource.GetString("borderline_ad2");

						textbox1.ForeColor = line_color1;
						return;
					}
					if (pos.conclusion == e_conclusion.gt_11 || pos.conclusion == e_conclusion.gt_12
						|| pos.conclusion == e_conclusion.gt_22)
					{
						string gt = "";
						// gt_11 prints param1/param1, gt_12 prints param1/param2 and gt_22 prints
						// param2/param2. get_report_text uses the same mapping with gt1 and gt2.
						if (pos.conclusion == e_conclusion.gt_11) gt = cp.param1 + "/" + cp.param1;
						if (pos.conclusion == e_conclusion.gt_12) gt = cp.param1 + "/" + cp.param2;
						if (pos.conclusion == e_conclusion.gt_22) gt = cp.param2 + "/" + cp.param2;
                        textbox1.Text = pos.analyte_type1 + " " +
                            Localisation.LanguageResource.GetString("genotype_small") + " " +
                            gt + " " + Localisation.LanguageResource.GetString("detected") + " " +
                            label_result_values;

                        textbox1.ForeColor = line_color1;
						return;
					}
				}

				// For genotype controls, conclusion states are checked before QC. pcr_inhibition,
				// borderline and failed each add an explanatory extra text coloured through
				// SelectionColor.
				if ((pos.user_sample_type == e_user_sample_type.gt_11_control)
					|| (pos.user_sample_type == e_user_sample_type.gt_12_control)
					|| (pos.user_sample_type == e_user_sample_type.gt_22_control))
				{
					string l1 = result_value(pos.label1_value);
					string l2 = result_value(pos.label2_value);
					string label_result_values = " (" + l1 + "/" + l2 + ")";
					string gt_control_sample = "";
					if ((pos.user_sample_type == e_user_sample_type.gt_11_control))
					{
						gt_control_sample = cp.param1 + "/" + cp.param1;
					}
					if ((pos.user_sample_type == e_user_sample_type.gt_12_control))
					{
						gt_control_sample = cp.param1 + "/" + cp.param2;
					}
					if ((pos.user_sample_type == e_user_sample_type.gt_22_control))
					{
						gt_control_sample = cp.param2 + "/" + cp.param2;
					}
					if (pos.conclusion == e_conclusion.gt_11 && pos.user_sample_type == e_user_sample_type.unknown_ad)
					{
						string gt = cp.param1 + "/" + cp.param1;
						textbox1.Text = pos.analyte_type1 + " " +
                            Localisation.LanguageResource.GetString("genotype_small") + " "
                            + gt + label_result_values;

						textbox1.ForeColor = line_color1;
						return;
					}

					if (pos.conclusion == e_conclusion.gt_12 && pos.user_sample_type == e_user_sample_type.unknown_ad)
					{
						string gt = cp.param1 + "/" + cp.param2;
						textbox1.Text = pos.analyte_type1 + " " +
                            Localisation.LanguageResource.GetString("genotype_small") + " "
                            + gt + label_result_values;
						textbox1.ForeColor = line_color1;
						return;
					}

					if (pos.conclusion == e_conclusion.gt_22 && pos.user_sample_type == e_user_sample_type.unknown_ad)
					{
						string gt = cp.param2 + "/" + cp.param2;
						textbox1.Text = pos.analyte_type1 + " "
                            + Localisation.LanguageResource.GetString("genotype_small") + " "
                            + gt + label_result_values;
						textbox1.ForeColor = line_color1;
						return;
					}
					if (pos.conclusion == e_conclusion.pcr_inhibition)
					{
						textbox1.Text = pos.analyte_type1 + " "
                            + Localisation.LanguageResource.GetString("genotype_small") + " "
                            + gt_control_sample + " "
                            + Localisation.LanguageResource.GetString("qc_failed_pcr");
						textbox1.ForeColor = line_color1;
						extra.Text = Localisation.LanguageResource.GetString("pcr_inhibition_extra");
						extra.SelectAll();
						extra.SelectionColor = line_color1;
						return;
					}
					if (pos.conclusion == e_conclusion.borderline)
					{
						textbox1.Text = pos.analyte_type1 + " "
                              + Localisation.LanguageResource.GetString("genotype_small") + " "
                              + gt_control_sample + " "
                              + Localisation.LanguageResource.GetString("qc_failed_border_single") + " "
                              + label_result_values;
						textbox1.ForeColor = line_color1;
						extra.Text = Localisation.LanguageResource.GetString("borderline_extra");
						extra.SelectAll();
						extra.SelectionColor = line_color1;
						return;
					}
					if (pos.conclusion == e_conclusion.failed)
					{
						textbox1.Text = Localisation.LanguageResource.GetString("failed_qc1") + " "
						+ pos.analyte_type1 + " "
                        + Localisation.LanguageResource.GetString("failed_qc2");
						textbox1.ForeColor = line_color1;
						extra.Text = Localisation.LanguageResource.GetString("assay_failed_extra");
						extra.SelectAll();
						extra.SelectionColor = line_color1;
						return;
					}
					// A genotype call on a control is shown as a QC verdict for the expected
					// genotype, in the QC colours rather than line_color1.
					if (pos.qc_result1 == e_qc_result.QC_failed)
					{
						textbox1.Text = pos.analyte_type1 + " "
                            + Localisation.LanguageResource.GetString("genotype_small") + " "
                            + gt_control_sample + " "
                            + Localisation.LanguageResource.GetString("qc_failed") + " "
                            + label_result_values;
						textbox1.ForeColor = QCFailedColor;
						return;
					}
					if (pos.qc_result1 == e_qc_result.QC_passed)
					{
						textbox1.Text = pos.analyte_type1 + " "
                            + Localisation.LanguageResource.GetString("genotype_small") + " "
                            + gt_control_sample + " "
                            + Localisation.LanguageResource.GetString("qc_passed") + " "
                            + label_result_values;
						textbox1.ForeColor = QCPassedColor;
						return;
					}
				}
				textbox1.Text = "?";
				return;
			}



			//if all special cases caught already above, remaining assay type is qualitative
			if (pos.user_sample_type == e_user_sample_type.unknown_qualitative)
			{
				// Qualitative and qualitative-special unknowns. A conclusion not handled here,
				// such as a genotype value, falls through to the checks below.
				SetExtraTextAndColor(pos.conclusion, pos.conclusion, extra);
				if (pos.conclusion == e_conclusion.pcr_inhibition)
				{
					textbox1.Text = Localisation.LanguageResource.GetString("pcr_inhibition1") + " "
					+ pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("pcr_inhibition2");
					textbox1.ForeColor = line_color1;
					return;
				}
				if (pos.conclusion == e_conclusion.failed)
				{
					textbox1.Text = Localisation.LanguageResource.GetString("failed_long1") + " "
					+ pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("failed_long2");
					textbox1.ForeColor = line_color1;
					return;
				}
				if (pos.conclusion == e_conclusion.borderline)
				{
					string r1 = result_value(pos.label1_value);
					textbox1.Text = Localisation.LanguageResource.GetString("borderline")
                                        + " " + pos.analyte_type1 + " (" + r1 + ")";
					textbox1.ForeColor = line_color1;
					return;
				}
				if (pos.conclusion == e_conclusion.negative)
				{
					string r1 = result_value(pos.label1_value);
					textbox1.Text = "- " + pos.analyte_type1
						+ " " + Localisation.LanguageResource.GetString("not_detected")
						+ " (" + r1 + ")";
					textbox1.ForeColor = line_color1;
					return;
				}
				if (pos.conclusion == e_conclusion.positive)
				{
					string r1 = result_value(pos.label1_value);
					textbox1.Text = "+ " + pos.analyte_type1
						+ " " + Localisation.LanguageResource.GetString("detected")
						+ " (" + r1 + ")";
					textbox1.ForeColor = line_color1;
					return;
				}
			}

			if (pos.user_sample_type == e_user_sample_type.electronic_control)
			{
                // The UI after end of the assay must be a consolidated EC response
                // (2 electronic + 1 optical switch).
				if (pos.qc_result1 == e_qc_result.QC_passed &&
					asp.qec_result == e_quick_ec_result.qec_passed &&
					asp.qoc_result == e_quick_oc_result.qoc_passed)
				{
					// All three results must pass. Any other combination shows the failed text
					// plus a long explanation.
					textbox1.Text = Localisation.LanguageResource.GetString("ec_passed");
					textbox1.ForeColor = QCPassedColor;
					return;
				}
				else
				{
					textbox1.Text = Localisation.LanguageResource.GetString("ec_failed");
					textbox1.ForeColor = QCFailedColor;
					extra.Text = Localisation.LanguageResource.GetString("ec_failed_long");
					extra.ForeColor = QCFailedColor;
					return;
				}
			}

			if (pos.user_sample_type == e_user_sample_type.optical_check)
			{
				// Passes only when the QC result of each of the three optical labels passed.
				// QC_no_result, which invalid data produces, counts as failed.
				bool oc_passed = false;

				if (pos.qc_result1 == e_qc_result.QC_passed &&
					pos.qc_result2 == e_qc_result.QC_passed &&
					pos.qc_result3 == e_qc_result.QC_passed)
				{
					oc_passed = true;
				}

				if (oc_passed)
				{
					textbox1.Text = Localisation.LanguageResource.GetString("oc_passed");
					textbox1.ForeColor = QCPassedColor;
				}
				else
				{
					textbox1.Text = Localisation.LanguageResource.GetString("oc_failed");
					textbox1.ForeColor = QCFailedColor;
					extra.Text = Localisation.LanguageResource.GetString("oc_failed1") + " " + Localisation.LanguageResource.GetString("oc_failed2");
					extra.ForeColor = QCFailedColor;
				}
				return;
			}

			// For the remaining qualitative controls, failed, pcr_inhibition and borderline are
			// shown before the QC verdict, each with an extra text.
			if (pos.conclusion == e_conclusion.failed)
			{
				textbox1.Text = Localisation.LanguageResource.GetString("failed_qc1") + " "
				+ pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("failed_qc2");
				textbox1.ForeColor = line_color1;
				extra.Text = Localisation.LanguageResource.GetString("assay_failed_extra");
				extra.ForeColor = line_color1;
				return;
			}

			if (pos.conclusion == e_conclusion.pcr_inhibition)
			{
				textbox1.Text = pos.analyte_type1 + " "
                    + Localisation.LanguageResource.GetString("pcr_inhibition_qc_1");
				textbox1.ForeColor = line_color1;
				extra.Text = Localisation.LanguageResource.GetString("pcr_inhibition_extra");
				extra.ForeColor = line_color1;
				return;
			}

			if (pos.conclusion == e_conclusion.borderline)
			{
				string r1 = result_value(pos.label1_value);
				textbox1.Text = pos.analyte_type1 + " "
                    + Localisation.LanguageResource.GetString("qc_failed_border_single")
                    + " (" + r1 + ")";
				textbox1.ForeColor = line_color1;
				extra.Text = Localisation.LanguageResource.GetString("borderline_extra");
				extra.ForeColor = line_color1;
				return;
			}

			if (pos.qc_result1 == e_qc_result.QC_passed)
			{
				string r1 = result_value(pos.label1_value);
				textbox1.Text = pos.analyte_type1 + " "
                    + Localisation.LanguageResource.GetString("qc_passed")
                    + " (" + r1 + ")";
				textbox1.ForeColor = QCPassedColor;
				return;
			}

			if (pos.qc_result1 == e_qc_result.QC_failed)
			{
				string r1 = result_value(pos.label1_value);
				textbox1.Text = pos.analyte_type1 + " "
                    + Localisation.LanguageResource.GetString("qc_failed")
                    + " (" + r1 + ")";
				textbox1.ForeColor = QCFailedColor;
				return;
			}

			// Reached when no branch applied, for example a control whose qc_result1 is
			// QC_no_result.
			textbox1.Text = "?";
		}

		/// <summary>
		/// Logs one line per existing chip with its three positivities and its on-screen text,
		/// produced by running get_display_text into throwaway controls. positivity_list and
		/// asp.chip_tab are indexed by the same chip number, so the list must hold one entry per
		/// chip in chip order.
		/// </summary>
		public void write_conclusions_to_log(assay_params asp, List<pos_item> positivity_list)
		{
			string s = "";
			string balance;

			for (int chip = 0; chip < positivity_list.Count; chip++)
			{
				chip_params cp = asp.chip_tab[chip];
				pos_item pos = positivity_list[chip];
				if (cp.exists)
				{
					s = "";
					s += "Chip " + (chip + 1).ToString() + " - ";
					s += "Label1 " + pos.to_string(pos.pos_label1) + " - ";
					s += "Label2 " + pos.to_string(pos.pos_label2) + " - ";
					s += "Label3 " + pos.to_string(pos.pos_label3) + " - ";
					s += "Conclusion ";
					Label conc1 = new Label();
					Label conc2 = new Label();
					RichTextBox textBox3 = new RichTextBox();

					// Black is passed for both line colours because only the text is used.
					get_display_text(conc1, conc2, textBox3, asp, pos, Color.Black, Color.Black, asp.chip_tab[chip]);
					balance = conc1.Text + " " + conc2.Text;
					s += balance;
					RunLog(s);

				}
			}
		}

		/// <summary>
		/// Writes the run's details in sections: assay types, raw results, raw values per chip,
		/// limits, sample types, then the calculated and unmodified values per label and chip.
		/// result is indexed [label, chip]. Unmodified values exist for only three labels, so with
		/// n_labels above 3 a label's unmodified line has no value.
		/// </summary>
		public void write_result_values_to_log(double[,] result, int n_chips, int n_labels, assay_params asp, List<result> result_list, List<pos_item> positivity_list)
		{
			string s;

			//write assay types to log
			for (int chip = 0; chip < n_chips; chip++)
			{
				chip_params cp = asp.chip_tab[chip];
				if (cp.assay_type == assay_params.assay_type.qualitative_special)
				{
					RunLog("chip " + (chip + 1).ToString() + " assay type = qualitative special");
				}
				if (cp.assay_type == assay_params.assay_type.qualitative)
				{
					RunLog("chip " + (chip + 1).ToString() + " assay type = qualitative");
				}
				if (cp.assay_type == assay_params.assay_type.quantitative)
				{
					RunLog("chip " + (chip + 1).ToString() + " assay type = quantitative");
				}
				if (cp.assay_type == assay_params.assay_type.allelic_discrimination)
				{
					RunLog("chip " + (chip + 1).ToString() + " assay type = allelic discrimination");
				}
				if (cp.assay_type == assay_params.assay_type.multiplex)
				{
					RunLog("chip " + (chip + 1).ToString() + " assay type = multiplex");
				}
				if (cp.assay_type == assay_params.assay_type.electronic_check)
				{
					RunLog("chip " + (chip + 1).ToString() + " assay type = EC");
				}
				if (cp.assay_type == assay_params.assay_type.optical_check)
				{
					RunLog("chip " + (chip + 1).ToString() + " assay type = OC");
				}
			}

			//write raw data 
			for (int i = 0; i < result_list.Count; i++)
			{
				// Chip numbers here come straight from the results, which are 1-based like the
				// chip+1 counters in the other sections.
				s = "Raw data - ";
				s += "Chip " + result_list[i].chip.ToString() + " - ";
				s += "Label " + result_list[i].label.ToString() + " - ";
				s += "Data = " + result_list[i].signal.ToString();
				RunLog(s);
			}

			//write normalised data 
			for (int i = 0; i < n_chips; i++)
			{
				// Only existing chips are printed, but positivity_list must still have an entry at
				// each existing chip's index.
				if (asp.chip_tab[i].exists)
				{
					pos_item pos = positivity_list[i];
					RunLog("Normalized data - chip " + (i + 1).ToString() + " - s1 = " + pos.s1.ToString());
					RunLog("Normalized data - chip " + (i + 1).ToString() + " - s2 = " + pos.s2.ToString());
					RunLog("Normalized data - chip " + (i + 1).ToString() + " - s3 = " + pos.s3.ToString());
					RunLog("Normalized data - chip " + (i + 1).ToString() + " - n1 = " + pos.n1.ToString());
					RunLog("Normalized data - chip " + (i + 1).ToString() + " - n2 = " + pos.n2.ToString());
					RunLog("Normalized data - chip " + (i + 1).ToString() + " - n3 = " + pos.n3.ToString());
				}
			}

			//write raw data limits to log
			for (int i = 0; i < n_chips; i++)
			{
				if (asp.chip_tab[i].exists)
				{
					s = "raw_data_low_limit_label1 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].raw_data_low_limit_label1.ToString();
					RunLog(s);
					s = "raw_data_high_limit_label1 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].raw_data_high_limit_label1.ToString();
					RunLog(s);
					s = "raw_data_low_limit_label2 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].raw_data_low_limit_label2.ToString();
					RunLog(s);
					s = "raw_data_high_limit_label2 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].raw_data_high_limit_label2.ToString();
					RunLog(s);
					s = "raw_data_low_limit_label3 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].raw_data_low_limit_label3.ToString();
					RunLog(s);
					s = "raw_data_high_limit_label3 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].raw_data_high_limit_label3.ToString();
					RunLog(s);
					s = "label1_failed_limit chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].label1_failed_limit.ToString();
					RunLog(s);
					s = "label2_failed_limit chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].label2_failed_limit.ToString();
					RunLog(s);
					s = "label3_failed_limit chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].label3_failed_limit.ToString();
					RunLog(s);
					s = "higher limit label1 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].higher_limit_label1.ToString();
					RunLog(s);
					s = "higher limit label2 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].higher_limit_label2.ToString();
					RunLog(s);
					s = "higher limit label3 chip" + (i + 1).ToString() + " = " + asp.chip_tab[i].higher_limit_label3.ToString();
					RunLog(s);
				}
			}

			//write user sample types to log
			for (int i = 0; i < n_chips; i++)
			{
				// The sample-type text comes from device.sample_type_str, and only its reportText
				// output is logged.
				if (asp.chip_tab[i].exists)
				{
					s = "Sample type - ";
					s += "Chip " + (i + 1).ToString() + " = ";
					string reportText;
					bool rep_mode = false;
					string conclusion;
					const bool log = true;
					device.sample_type_str(asp.chip_tab[i].user_sample_type, asp.chip_tab[i].param1, asp.chip_tab[i].param2, "", log, out reportText, out conclusion, true, rep_mode);
					s += reportText;
					RunLog(s);
				}
			}


			//write result values to log
			for (int label = 0; label < n_labels; label++)
			{
				for (int chip = 0; chip < n_chips; chip++)
				{
					if (asp.chip_tab[chip].exists)
					{
						s = "Calculation result - ";
						s += "Chip " + (chip + 1).ToString() + " - ";
						s += "Label " + (label + 1).ToString() + " - ";
						s += "value = " + result[label, chip].ToString();
						RunLog(s);

						s = "Unmodified data - ";
						s += "Chip " + (chip + 1).ToString() + " - ";
						s += "Label " + (label + 1).ToString() + " - ";
						if (label == 0) { s += "Value = " + positivity_list[chip].label1_value_unmodified.ToString(); }
						if (label == 1) { s += "Value = " + positivity_list[chip].label2_value_unmodified.ToString(); }
						if (label == 2) { s += "Value = " + positivity_list[chip].label3_value_unmodified.ToString(); }
						RunLog(s);
					}
				}
			}

			return;
		}

		/// <summary>
		/// Electronic check: passes when 0.5*n1 &lt; s1 &lt; 2*n1, with both bounds strict. With n1
		/// = 1000, s1 = 600 passes, while 500 and 2000 fail. Raw limits on both labels and invalid
		/// data are checked first; a failure there keeps qc_result1 at QC_failed and skips the
		/// ratio test. The label 1 relative value is stored but does not decide the conclusion.
		/// </summary>
		private error.error_code calculate_positivity_ec(double s1, double n1, double s2, double n2, bool valid_result, chip_params cp, out double res1, out double res2, out pos_item pos, bool log_results)
		{
			pos = new pos_item(cp.analyte_type1, cp.analyte_type2);
			pos.conclusion = e_conclusion.pcr_inhibition;
			pos.qc_result1 = e_qc_result.QC_failed;
			pos.qc_result2 = e_qc_result.QC_no_result;
			pos.user_sample_type = cp.user_sample_type;
			res1 = 0;
			res2 = 0;
			double label1Unmodified = 0;
			double label2Unmodified = 0;

			error.error_code ret_val;
			ret_val = calculate_label(cp.expr1, s1, n1, cp.higher_limit_label1, out res1, log_results, 1, out label1Unmodified);
			if (ret_val != error.error_code.ok) return ret_val;
			pos.label1_value = res1;
			pos.label1_value_unmodified = label1Unmodified;
			// res2 and label2Unmodified are still 0 here because label 2 is never run through
			// calculate_label in this method.
			pos.label2_value = res2;
			pos.label2_value_unmodified = label2Unmodified;
			pos.expr1 = cp.expr1;
			pos.expr2 = cp.expr2;
			pos.user_sample_type = cp.user_sample_type;
			pos.analyte_type1 = cp.analyte_type1;
			pos.analyte_type2 = cp.analyte_type2;

			pos.pos_label1 = e_positivity.negative;
			// Preliminary. The ratio test below overwrites pos_label1 whenever the item has not
			// already failed.
			if (res1 > 0) { pos.pos_label1 = e_positivity.positive; }


			if (n1 < cp.raw_data_low_limit_label1 || s1 < cp.raw_data_low_limit_label1)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("raw_data_low_limit_label1 limit exceeded");
			}

			if (n1 > cp.raw_data_high_limit_label1 || s1 > cp.raw_data_high_limit_label1)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("raw_data_high_limit_label1 limit exceeded");
			}

			// Label 2's signal and noise are checked against the label 2 limits.
			if (n2 < cp.raw_data_low_limit_label2 || s2 < cp.raw_data_low_limit_label2)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("raw_data_low_limit_label2 limit exceeded");
			}

			if (n2 > cp.raw_data_high_limit_label2 || s2 > cp.raw_data_high_limit_label2)
			{
				pos.conclusion = e_conclusion.failed;
				pos.conclusion2 = e_conclusion.failed;
				RunLog("raw_data_high_limit_label2 limit exceeded");
			}

			if (!valid_result) { pos.conclusion = e_conclusion.failed; pos.conclusion2 = e_conclusion.failed; }
			pos.pos_label2 = e_positivity.negative;

			// Reached only when no raw limit or validity failure occurred. The result is then
			// either positive with both QC passed or failed with both QC failed.
			if (pos.conclusion != e_conclusion.failed)
			{
				if (0.5 * n1 < s1 && s1 < 2 * n1)
				{
					pos.pos_label1 = e_positivity.positive;
					pos.pos_label2 = e_positivity.positive;
					pos.conclusion = e_conclusion.positive;
					pos.qc_result1 = e_qc_result.QC_passed;
					pos.qc_result2 = e_qc_result.QC_passed;
					return error.error_code.ok;
				}
				else
				{
					pos.pos_label1 = e_positivity.failed;
					pos.pos_label2 = e_positivity.failed;
					pos.conclusion = e_conclusion.failed;
					pos.qc_result1 = e_qc_result.QC_failed;
					pos.qc_result2 = e_qc_result.QC_failed;
					return error.error_code.ok;
				}
			}
			return error.error_code.ok;

		}

		/// <summary>
		/// One row of the optical-check decision table: a noise verdict, a signal verdict and the
		/// quick OC result together give a QC result.
		/// </summary>
		public class oc_logic
		{
			public e_oc_result noise_result; public e_oc_result signal_result; public e_quick_oc_result oc_result; public e_qc_result qc_result;
		}

		private error.error_code calculate_positivity_oc(double s1, double n1, double s2, double n2, double s3, double n3, bool valid_result, chip_params cp, out pos_item pos, assay_params asp)
		{
			// With the quick OC passed, a label passes when neither its noise nor its signal
			// verdict is failed. With the quick OC failed, every row fails. Each noise, signal and
			// quick-OC triple appears exactly once.
			oc_logic[] logic = new oc_logic[] {	new oc_logic { noise_result = e_oc_result.failed, signal_result = e_oc_result.passed, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.failed, signal_result = e_oc_result.warning, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.failed, signal_result = e_oc_result.failed, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.passed, signal_result = e_oc_result.passed, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_passed },
												new oc_logic { noise_result = e_oc_result.passed, signal_result = e_oc_result.warning, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_passed },
												new oc_logic { noise_result = e_oc_result.passed, signal_result = e_oc_result.failed, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.warning, signal_result = e_oc_result.passed, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_passed },
												new oc_logic { noise_result = e_oc_result.warning, signal_result = e_oc_result.warning, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_passed },
												new oc_logic { noise_result = e_oc_result.warning, signal_result = e_oc_result.failed, oc_result = e_quick_oc_result.qoc_passed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.passed, signal_result = e_oc_result.failed, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.passed, signal_result = e_oc_result.warning, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.passed, signal_result = e_oc_result.passed, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.warning, signal_result = e_oc_result.failed, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.warning, signal_result = e_oc_result.warning, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.warning, signal_result = e_oc_result.passed, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.failed, signal_result = e_oc_result.failed, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.failed, signal_result = e_oc_result.warning, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed },
												new oc_logic { noise_result = e_oc_result.failed, signal_result = e_oc_result.passed, oc_result = e_quick_oc_result.qoc_failed, qc_result = e_qc_result.QC_failed } };

			// Optical checks produce no relative values. Label values stay 0, and the verdicts
			// come only from comparing raw values with the oc_params limits.
			pos = new pos_item(cp.analyte_type1, cp.analyte_type2);
			pos.conclusion = e_conclusion.failed;
			pos.qc_result1 = e_qc_result.QC_failed;
			pos.qc_result2 = e_qc_result.QC_no_result;
			pos.user_sample_type = cp.user_sample_type;
			pos.label1_value = 0;
			pos.label2_value = 0;
			pos.label3_value = 0;
			pos.expr1 = cp.expr1;
			pos.expr2 = cp.expr2;
			pos.user_sample_type = cp.user_sample_type;
			pos.analyte_type1 = cp.analyte_type1;
			pos.analyte_type2 = cp.analyte_type2;
			pos.analyte_type3 = cp.analyte_type3;
			pos.pos_label1 = e_positivity.negative;
			pos.oc_noise_result1 = e_oc_result.passed;
			pos.oc_signal_result1 = e_oc_result.passed;

			asp.oc_params.bg_warn_limit1();
			asp.oc_params.bg_fail_limit1();
			asp.oc_params.oc_warn_limit1();
			asp.oc_params.oc_fail_limit1();

			// The fail check runs after the warning check, so it wins. With warn 500 and fail 800,
			// n1 = 600 is a warning and 900 is failed. Signals are judged the other way, against
			// lower limits.
			if (n1 > asp.oc_params.bg_warn_limit1()) { pos.oc_noise_result1 = e_oc_result.warning; }
			if (n1 > asp.oc_params.bg_fail_limit1()) { pos.oc_noise_result1 = e_oc_result.failed; }
			if (s1 < asp.oc_params.oc_warn_limit1()) { pos.oc_signal_result1 = e_oc_result.warning; }
			if (s1 < asp.oc_params.oc_fail_limit1()) { pos.oc_signal_result1 = e_oc_result.failed; }

			pos.pos_label2 = e_positivity.negative;
			pos.oc_noise_result2 = e_oc_result.passed;
			pos.oc_signal_result2 = e_oc_result.passed;

			if (n2 > asp.oc_params.bg_warn_limit2()) { pos.oc_noise_result2 = e_oc_result.warning; }
			if (n2 > asp.oc_params.bg_fail_limit2()) { pos.oc_noise_result2 = e_oc_result.failed; }
			if (s2 < asp.oc_params.oc_warn_limit2()) { pos.oc_signal_result2 = e_oc_result.warning; }
			if (s2 < asp.oc_params.oc_fail_limit2()) { pos.oc_signal_result2 = e_oc_result.failed; }

			pos.pos_label3 = e_positivity.negative;
			pos.oc_noise_result3 = e_oc_result.passed;
			pos.oc_signal_result3 = e_oc_result.passed;

			if (n3 > asp.oc_params.bg_warn_limit3()) { pos.oc_noise_result3 = e_oc_result.warning; }
			if (n3 > asp.oc_params.bg_fail_limit3()) { pos.oc_noise_result3 = e_oc_result.failed; }
			if (s3 < asp.oc_params.oc_warn_limit3()) { pos.oc_signal_result3 = e_oc_result.warning; }
			if (s3 < asp.oc_params.oc_fail_limit3()) { pos.oc_signal_result3 = e_oc_result.failed; }


			pos.qc_result1 = e_qc_result.QC_no_result;
			pos.qc_result2 = e_qc_result.QC_no_result;
			pos.qc_result3 = e_qc_result.QC_no_result;

			// Invalid data stops here with no QC verdicts, after the per-label noise and signal
			// verdicts have been recorded.
			if (!valid_result)
			{
				pos.qc_result1 = e_qc_result.QC_no_result;
				pos.qc_result2 = e_qc_result.QC_no_result;
				pos.qc_result3 = e_qc_result.QC_no_result;
				return error.error_code.ok;
			}


			// A quick OC result other than passed or failed matches no row and leaves
			// QC_no_result.
			for (int i = 0; i < logic.Length; i++)
			{
				if (logic[i].noise_result == pos.oc_noise_result1 && logic[i].signal_result == pos.oc_signal_result1 && logic[i].oc_result == asp.qoc_result) { pos.qc_result1 = logic[i].qc_result; }
			}
			for (int i = 0; i < logic.Length; i++)
			{
				if (logic[i].noise_result == pos.oc_noise_result2 && logic[i].signal_result == pos.oc_signal_result2 && logic[i].oc_result == asp.qoc_result) { pos.qc_result2 = logic[i].qc_result; }
			}
			for (int i = 0; i < logic.Length; i++)
			{
				if (logic[i].noise_result == pos.oc_noise_result3 && logic[i].signal_result == pos.oc_signal_result3 && logic[i].oc_result == asp.qoc_result) { pos.qc_result3 = logic[i].qc_result; }
			}

			return error.error_code.ok;
		}



		/// <summary>
		/// Forwards each line of msg to the device log. A null device, as in the tests, drops the
		/// message. Splitting on '\n' alone leaves a trailing '\r' on lines from CR/LF text, such
		/// as LogNormalizedSignals output.
		/// </summary>
		private void RunLog(string msg)
		{
			if (this.dev == null) { return; }
			char[] delimit = { '\n' };
			string[] msgs = msg.Split(delimit);
			for (int i = 0; i < msgs.Length; i++)
			{
				dev.RunLog(msgs[i]);
			}
		}

		/// <summary>
		/// Returns the signal at list position cycle, not the result whose cycle field equals
		/// cycle. An out-of-range position gives 0 and false.
		/// </summary>
		private bool find_measured_value(out double s, int cycle, List<result> result_list)
		{
			if ((result_list.Count - 1 < cycle) || (cycle < 0))
			{
				s = 0;
				return false;
			}

			s = result_list[cycle].signal;
			return true;
		}

		/// <summary>
		/// Computes signal*100/noise - label_higher_limit, then passes it through GetModifiedHD.
		/// Signal 3000, noise 1000 and higher limit 20 give 280, which stays in result_unmodified.
		/// With borderline 5 and multiplier 2, result becomes 560 and is clamped to 100. Zero noise
		/// is replaced by 1 and logged, so the divisor is never zero.
		/// </summary>
		private error.error_code calculate_label(string analyte_expr, double signal, double noise, double label_higher_limit, out double result, bool log_results, int label, out double result_unmodified)
		{
			result = 0;
			result_unmodified = 0;
			if (noise == 0) { noise = 1; RunLog("zero noise, added 1 cps to label " + label.ToString()); }
			// Exceptions, mainly FormatException from an expression lacking a "> number" or "*
			// number" part, become conclusion_error.
			try
			{
                result = signal * 100 / noise;
                result = result - label_higher_limit;
                result_unmodified = result;

                result = GetModifiedHD(analyte_expr, result);

                if (log_results)
                {
                    RunLog("label " + label.ToString() + " calculation: result = expr((signal * 100 / noise) - label_higher_limit)");
                    RunLog("unmodified result = " + result_unmodified.ToString());
                    RunLog("result = " + result.ToString());
                    RunLog("signal = " + signal.ToString());
                    RunLog("noise = " + noise.ToString());
                    RunLog("label_higher_limit = " + label_higher_limit.ToString());
                    // Whitespace runs are collapsed to one space so that a multi-line expression
                    // logs on one line.
                    RunLog("expr = " + Regex.Replace(analyte_expr, @"\s+", " ").Replace("\r\n", ""));
                }

                return error.error_code.ok;
            }
            catch (Exception)
            {
                return error.error_code.conclusion_error;
            }
        }

        /// <summary>
        /// Same relative value as calculate_label without the expression step, so internal-control
        /// values are never multiplied or clamped, and result equals result_unmodified.
        /// </summary>
        private error.error_code calculate_IAC_label(double signal,
            double noise, double label_higher_limit, out double result, bool log_results, int label, out double result_unmodified)
        {
            result = 0;
            result_unmodified = 0;
            if (noise == 0) { noise = 1; RunLog("zero noise, added 1 cps to label " + label.ToString()); }
            try
            {
                result = signal * 100 / noise;
                result -= label_higher_limit;
                result_unmodified = result;

                if (log_results)
                {
                    RunLog("IAC label " + label.ToString() + " calculation: result = (signal * 100 / noise) - label_higher_limit");
                    RunLog("unmodified result = " + result_unmodified.ToString());
                    RunLog("result = " + result.ToString());
                    RunLog("signal = " + signal.ToString());
                    RunLog("noise = " + noise.ToString());
                    RunLog("label_higher_limit = " + label_higher_limit.ToString());
                }
                return error.error_code.ok;
            }
            catch (Exception)
            {
                return error.error_code.conclusion_error;
            }
        }

        /// <summary>
        /// Returns 3 labels for qualitative, multiplex, optical check and qualitative special, and
        /// 2 for the other listed types. An unlisted type throws ApplicationException.
        /// </summary>
        private int get_n_labels(assay_params.assay_type a)
        {
            switch (a)
            {
                case assay_params.assay_type.qualitative:
                case assay_params.assay_type.multiplex:
                case assay_params.assay_type.optical_check:
                case assay_params.assay_type.qualitative_special:
                    return 3;
                case assay_params.assay_type.quantitative:
                case assay_params.assay_type.allelic_discrimination:
                case assay_params.assay_type.standby:
                case assay_params.assay_type.electronic_check:
                case assay_params.assay_type.cleaning:
                    return 2;
                default:
                    throw new ApplicationException("Unknown assay type: " + a.ToString());
            }
        }


		/// <summary>
		/// Checks that every existing chip with a barcode needs the same label count. n_labels
		/// takes the first such chip's count and stays 0 when there is none. A mismatch returns
		/// false, with n_labels still holding the first chip's count.
		/// </summary>
		private bool get_n_labels(assay_params asp, int n_chips, out int n_labels, device.assay_start_type assay_start_type1)
		{
			n_labels = 0;
			bool found = false;
			for (int i = 0; i < n_chips; i++)
			{
				chip_params cp = asp.chip_tab[i];
				if (cp.exists && !cp.missing_barcode)
				{
					int temp = get_n_labels(asp.chip_tab[i].assay_type);
					if (!found) { n_labels = temp; }
					found = true;
					if (temp != n_labels) { return false; }
				}
			}
			return true;
		}

		/// <summary>
		/// Collects one chip's raw values in list order. The first row for a chip and label gives
		/// s, and any later row for that pair gives n, with the last one winning. So cycle-1 rows
		/// followed by cycle-2 rows give s from cycle 1 and n from cycle 2, the layout that
		/// DemoMultiplication and DebugMultiplication create by appending next-cycle copies. Label
		/// 1 and 2 noise must exist, plus label 3 noise for optical check and multiplex.
		/// </summary>
		private error.error_code get_s_n_values(out double s1, out double n1, out double s2, out double n2, out double s3, out double n3, out bool valid_result, List<result> result_list, bool check_exists, chip_params cp)
		{
			// chip_position is 1-based, while chip_index is 0-based.
			int chip_index = cp.chip_position - 1;
			RunLog("*******************************");
			RunLog("CALCULATING SIGNALS FOR CHIP #" + (chip_index + 1).ToString());
			RunLog("*******************************");

			valid_result = true;

			s1 = 0;
			s2 = 0;
			s3 = 0;
			n1 = 0;
			n2 = 0;
			n3 = 0;

			// A non-existing chip returns before the scan, with all outputs 0 and valid_result
			// true.
			if ((!cp.exists) & (check_exists)) return error.error_code.chip_does_not_exist;

			bool n1found = false;
			bool n2found = false;
			bool n3found = false;
			bool s1found = false;
			bool s2found = false;
			bool s3found = false;

			for (int row = 0; row < result_list.Count; row++)
			{
				result dt = result_list[row];
				// Any invalid row for this chip marks the whole result invalid, but values are
				// still collected.
				if ((dt.chip - 1 == chip_index) && (dt.valid_result == false))
				{
					valid_result = false;
					RunLog("invalid data in results. chip=" + (chip_index + 1).ToString() + " label=" + dt.label.ToString() + " cycle=" + dt.cycle.ToString());
				}

				if (dt.label == 1 && dt.chip == chip_index + 1 && !s1found)
				{
					s1 = dt.signal;
					s1found = true;
				}
				else if (dt.label == 2 && dt.chip == chip_index + 1 && !s2found)
				{
					s2 = dt.signal;
					s2found = true;
				}
				else if (dt.label == 3 && dt.chip == chip_index + 1 && !s3found)
				{
					s3 = dt.signal;
					s3found = true;
				}
				else if (dt.label == 1 && dt.chip == chip_index + 1 && s1found)
				{
					n1 = dt.signal;
					n1found = true;
				}
				else if (dt.label == 2 && dt.chip == chip_index + 1 && s2found)
				{
					n2 = dt.signal;
					n2found = true;
				}
				else if (dt.label == 3 && dt.chip == chip_index + 1 && s3found)
				{
					n3 = dt.signal;
					n3found = true;
				}

				// This check runs for every row, including other chips' rows, so one bad line
				// anywhere in the list aborts the calculation for this chip. Cycles must lie
				// within 1..1000 and labels within 1..channelCount.
				if (dt.label < 1 || dt.label > DatabaseConfig.channelCount || dt.cycle < 1 || dt.cycle > 1000)
				{
					RunLog("invalid result: label= " + dt.label.ToString() + " cycle = " + dt.cycle.ToString());
					return error.error_code.invalid_result_line;
				}

			}

			//qualitative assay needs 2 channels
			if (!(n1found & n2found)) { return error.error_code.not_enough_measurement_results; }
			//Multiplex
			if (cp.assay_type == assay_params.assay_type.optical_check
				|| cp.assay_type == assay_params.assay_type.multiplex)
			{
				if (!(n3found))
				{
					return error.error_code.not_enough_measurement_results;
				}
			}
			return error.error_code.ok;
		}

		/// <summary>
		/// Picks the extra text by priority: failed, then pcr_inhibition, then borderline, checking
		/// both conclusions each time. For example, borderline with failed shows the failed text.
		/// The colour comes from GetColor, and if neither conclusion matches, the text is left
		/// empty in black.
		/// </summary>
		private void SetExtraTextAndColor(e_conclusion c1, e_conclusion c2, RichTextBox extra)
		{
			extra.Text = "";
			extra.ForeColor = NAColor;

			e_conclusion[] conc = { e_conclusion.failed, e_conclusion.pcr_inhibition, e_conclusion.borderline };
			string[] extra_resource = { "assay_failed_extra", "pcr_inhibition_extra", "borderline_extra" };

			for (int i = 0; i < conc.Length; i++)
			{
				if (c1 == conc[i] || c2 == conc[i])
				{
					extra.Text = Localisation.LanguageResource.GetString(extra_resource[i]);
					extra.ForeColor = GetColor(conc[i]);
					return;
				}
			}
		}

		/// <summary>
		/// Formats one multiplex line. Controls show a QC verdict first. A control whose QC is
		/// QC_no_result, or failed with a conclusion not handled there, gets the ordinary detected
		/// or not-detected text. "??? error" means no case matched.
		/// </summary>
		private string conclusion_string_mpx(pos_item pos, e_conclusion conc, e_qc_result qc_result, string analyte, string label_value,
											Color line_color, e_user_sample_type user_sample_type)
		{
			string s = label_value;
			if (user_sample_type == e_user_sample_type.positive_ctrl || user_sample_type == e_user_sample_type.negative_ctrl)
			{
				if (qc_result == e_qc_result.QC_passed) { return analyte + " " + Localisation.LanguageResource.GetString("qc_passed") + " (" + s + ")"; }
				if (qc_result == e_qc_result.QC_failed)
				{
					if ((conc == e_conclusion.negative) || (conc == e_conclusion.positive)) { return analyte + " " + Localisation.LanguageResource.GetString("qc_failed") + " (" + s + ")"; }
					if (conc == e_conclusion.pcr_inhibition) { return analyte + " " + Localisation.LanguageResource.GetString("qc_failed_pcr"); }
					if (conc == e_conclusion.borderline) { return analyte + " " + Localisation.LanguageResource.GetString("qc_failed_border_single") + " (" + s + ")"; }
					if (pos.conclusion == e_conclusion.failed) { return Localisation.LanguageResource.GetString("failed_qc1") + " " + analyte + " " + Localisation.LanguageResource.GetString("failed_qc2"); }
				}
			}
			if (conc == e_conclusion.positive) { return "+ " + analyte + " " + Localisation.LanguageResource.GetString("detected") + " (" + s + ")"; }
			if (conc == e_conclusion.negative) { return "- " + analyte + " " + Localisation.LanguageResource.GetString("not_detected") + " (" + s + ")"; }
			if (conc == e_conclusion.pcr_inhibition) { return Localisation.LanguageResource.GetString("pcr_inhibition1") + " " + analyte + " " + Localisation.LanguageResource.GetString("pcr_inhibition2"); }
			if (conc == e_conclusion.borderline) { return Localisation.LanguageResource.GetString("borderline") + " " + analyte + " (" + s + ")"; }
			if (conc == e_conclusion.failed) { return Localisation.LanguageResource.GetString("failed_long1") + " " + analyte + " " + Localisation.LanguageResource.GetString("failed_long2"); }
			return "??? error";
		}

		/// <summary>
		/// Checks only pos.user_sample_type and qc_result1, and names both parameters with the
		/// label 1 and label 3 values, giving text such as "&lt;param1&gt; (+12), &lt;param2&gt;
		/// (-4)".
		/// </summary>
		private string conclusion_string_mpx_special(pos_item pos, assay_params asp, Color line_color1, Color line_color2, chip_params cp)
		{
			string r1 = result_value(pos.label1_value);
			string r3 = result_value(pos.label3_value);
			if (pos.user_sample_type == e_user_sample_type.positive_ctrl || pos.user_sample_type == e_user_sample_type.negative_ctrl)
			{
				if (pos.qc_result1 == e_qc_result.QC_passed)
					return pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("qc_passed") + ": " + cp.param1 + " (" + r1 + "), " + cp.param2 + " (" + r3 + ")";
				if (pos.qc_result1 == e_qc_result.QC_failed)
				{
					if (pos.conclusion == e_conclusion.negative || pos.conclusion == e_conclusion.positive)
						return pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("qc_failed") + ": "
						+ cp.param1 + " (" + r1 + "), " + cp.param2 + " (" + r3 + ")";
					if (pos.conclusion == e_conclusion.pcr_inhibition)
						return pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("qc_failed_pcr");
					if (pos.conclusion == e_conclusion.borderline)
						return pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("qc_failed_borderline") + " "
						+ cp.param1 + " (" + r1 + "), " + cp.param2 + " (" + r3 + ")";
					if (pos.conclusion == e_conclusion.failed)
						return Localisation.LanguageResource.GetString("failed_qc1") + " "
						+ pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("failed_qc2");
				}
				return "??? error";
			}
			if (pos.conclusion == e_conclusion.positive)
				return "+ " + pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("detected") + ": "
				+ cp.param1 + " (" + r1 + "), " + cp.param2 + " (" + r3 + ")";
			if (pos.conclusion == e_conclusion.negative)
				return "- " + pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("not_detected") + ": " + cp.param1 + " (" + r1 + "), " + cp.param2 + " (" + r3 + ")";
			if (pos.conclusion == e_conclusion.pcr_inhibition)
				return Localisation.LanguageResource.GetString("pcr_inhibition1") + " " + pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("pcr_inhibition2");
			if (pos.conclusion == e_conclusion.borderline)
				return Localisation.LanguageResource.GetString("borderline") + " " + pos.analyte_type1 + ": "
				+ cp.param1 + " (" + r1 + "), " + cp.param2 + " (" + r3 + ")";
			if (pos.conclusion == e_conclusion.failed)
				return Localisation.LanguageResource.GetString("failed_qualitative1") + " "
				+ pos.analyte_type1 + " " + Localisation.LanguageResource.GetString("failed_qualitative2");
			return "??? error";
		}

		/// <summary>
		/// Finds the triple in the either table and prints label 1 or label 3 accordingly. Returns
		/// "?" when the row selects neither or the triple is absent, for example when a label
		/// failed.
		/// </summary>
		private string get_label_value_either(pos_item pos)
		{
			foreach (label_select_multiplex item in this.label_sel_multiplex_either_tab)
			{
				if (item.label1_pos == pos.pos_label1 && item.label2_pos == pos.pos_label2 && item.label3_pos == pos.pos_label3)
				{
					int l = item.label;
					if (l == (int)e_labels_selected.lab1) { return result_value(pos.label1_value); }
					if (l == (int)e_labels_selected.lab3) { return result_value(pos.label3_value); }
					return "?";
				}
			}
			return "?";
		}

		/// <summary>
		/// Uses the negative-control table only for negative_ctrl, then reads the row the same way
		/// as get_label_value_either.
		/// </summary>
		private string get_label_value_both(pos_item pos, e_user_sample_type user_control_type)
		{

			List<label_select_multiplex> labelSelMpxList = this.label_sel_multiplex_both_tab_pos;
			if (user_control_type == e_user_sample_type.negative_ctrl)
			{
				labelSelMpxList = this.label_sel_multiplex_both_tab_neg;
			}

			foreach (label_select_multiplex item in labelSelMpxList)
			{
				if (item.label1_pos == pos.pos_label1 && item.label2_pos == pos.pos_label2 && item.label3_pos == pos.pos_label3)
				{
					int l = item.label;
					if (l == (int)e_labels_selected.lab1) { return result_value(pos.label1_value); }
					if (l == (int)e_labels_selected.lab3) { return result_value(pos.label3_value); }
					return "?";
				}
			}
			return "?";
		}

		/// <summary>
		/// Rounds with Math.Round's default to-even rule and adds "+" to positive numbers. 2.5
		/// prints "+2", 3.5 prints "+4", -0.4 prints "0" and -7 prints "-7". Values beyond the
		/// Int32 range make Convert.ToInt32 throw OverflowException.
		/// </summary>
		private string result_value(double d_value)
		{
			int val = System.Convert.ToInt32(Math.Round(d_value));
			if (val > 0) { return "+" + val.ToString(); }
			return val.ToString();
		}

		/// <summary>
		/// Integer-divides the result count by circuit_cycles and returns 3 when the quotient
		/// exceeds 2, otherwise 2. 12 results at 4 per cycle give 3, so it returns 3; 8 results
		/// give 2. A circuit_cycles of 0 throws DivideByZeroException.
		/// </summary>
		private int last_cycle(int circuit_cycles, List<result> result_list)
		{
			int last_cycle = result_list.Count / circuit_cycles;
			if (last_cycle > 2) { return 3; }
			return 2;
		}

		/// <summary>
		/// Writes a grid of qualitative calculations to "result test.txt" in the current directory,
		/// replacing any earlier file. The instance has no device, so nothing is logged. Only grid
		/// points where each label's signal is not above its noise are calculated.
		/// </summary>
		public static void TestQualitative()
		{
			var sw = new StreamWriter("result test.txt", false);

			conclusion conc = new conclusion(null);

			double[] s = { 1, 1, 1, 1 };
			double res1, res2;
			chip_params cp = new chip_params();
			cp.user_sample_type = e_user_sample_type.unknown_qualitative;
			cp.raw_data_low_limit_label1 = 1000; cp.raw_data_high_limit_label1 = 10000; cp.raw_data_low_limit_label2 = 1000; cp.raw_data_high_limit_label2 = 10000;

			cp.higher_limit_label1 = 20; cp.higher_limit_label2 = 20; cp.label1_failed_limit = 110; cp.label2_failed_limit = 110;

			// Only the "> 5" and "* 2" in this text matter to GetModifiedHD. The later "> 100" and
			// "< -15" lines are not read, and the clamp bounds are fixed in code.
			cp.expr1 = "\r\n        if (result > 5)\r\n        {\r\n            result = result * 2;\r\n        }\r\n        if (result > 100)\r\n        {\r\n            result = 100;\r\n        }\r\n        if (result < -15)\r\n        {\r\n            result = -15;\r\n        }\r\n        return result;";

			pos_item pos = new pos_item(e_user_sample_type.unknown_qualitative);

			for (s[0] = 1000; s[0] < 10000; s[0] += 500)
			{
				for (s[1] = 1000; s[1] < 10000; s[1] += 4000)
				{
					for (s[2] = 1000; s[2] < 10000; s[2] += 1000)
					{
						for (s[3] = 1000; s[3] < 10000; s[3] += 4000)
						{
							if (s[0] <= s[1] && s[2] <= s[3])
							{
								// Rows that break the raw limits are still written, showing
								// conclusion failed.
								conc.calculate_positivity_qualitative(s[0], s[1], s[2], s[3], true, cp, out res1, out res2, out pos, false);
								sw.WriteLine(string.Join(", ",
                                    s.ToList()
                                        .Select(d => d.ToString())
                                        .ToArray())
                                        + " | r1: " + ((int)res1).ToString()
                                        + " | r2: " + ((int)res2).ToString()
                                        + " | " + pos.pos_label1.ToString() + " " + pos.pos_label2.ToString() + " " + pos.pos_label3.ToString()
                                        + "  | " + pos.conclusion.ToString() + " " + pos.conclusion2.ToString()
                                        + "  | " + pos.qc_result1.ToString() + " " + pos.qc_result2.ToString()
                                        + " ");
								sw.Flush();
							}

						} //s3 loop

					} //s2 loop

				} //s1 loop

			} //s0 loop

			sw.Close();

		}

		/// <summary>
		/// Writes the same kind of grid for multiplex in either-positive mode, also to "result
		/// test.txt", so running both tests keeps only this method's output. Starting at 999, just
		/// below the 1000 raw low limit, makes the first step of each loop fail. Label 2 steps by
		/// 10 over 999..1099 with s2 at least n2, so its relative value stays near 0, the
		/// positive/negative boundary.
		/// </summary>
		public static void TestMultiplex()
		{
			var sw = new StreamWriter("result test.txt", false);

			conclusion conc = new conclusion(null);

			double[] s = { 1, 1, 1, 1, 1, 1 };
			double res1, res2, res3;
			chip_params cp = new chip_params();
			cp.user_sample_type = e_user_sample_type.unknown_qualitative;
			cp.ma_interpretation = assay.e_multiplex_assay_interpretation.either_positive;
			cp.raw_data_low_limit_label1 = 1000; cp.raw_data_high_limit_label1 = 8000;
			cp.raw_data_low_limit_label2 = 1000; cp.raw_data_high_limit_label2 = 8000;
			cp.raw_data_low_limit_label3 = 1000; cp.raw_data_high_limit_label3 = 8000;
			cp.higher_limit_label1 = 50; cp.higher_limit_label2 = 100; cp.higher_limit_label3 = 50;
			cp.label1_failed_limit = 110; cp.label2_failed_limit = 110; cp.label3_failed_limit = 110;

			pos_item pos = new pos_item(e_user_sample_type.unknown_qualitative);

			for (s[0] = 999; s[0] < 10000; s[0] += 3000)
			{
				for (s[1] = 999; s[1] < 10000; s[1] += 3000)
				{
					for (s[2] = 999; s[2] < 1100; s[2] += 10)
					{
						for (s[3] = 999; s[3] < 1100; s[3] += 10)
						{
							for (s[4] = 999; s[4] < 10000; s[4] += 3000)
							{
								for (s[5] = 999; s[5] < 10000; s[5] += 3000)
								{
									if (s[0] <= s[1] && s[2] >= s[3] && s[4] <= s[5])
									{
										conc.calculate_positivity_multiplex(s[0], s[1], s[2], s[3], s[4], s[5], true, cp, out res1, out res2, out res3, out pos, false);
										sw.WriteLine(string.Join(", ", s.
                                            ToList()
                                            .Select(d => d.ToString())
                                            .ToArray())
                                            + " | RV1: " + res1.ToString("f2")
                                            + " | RV2: " + res2.ToString("f2")
                                            + " | RV3: " + res3.ToString("f2")
                                            + " | " + pos.pos_label1.ToString() + " " + pos.pos_label2.ToString() + " " + pos.pos_label3.ToString()
                                            + "  | " + pos.conclusion.ToString() + " " + pos.conclusion2.ToString()
                                            + "  | " + pos.qc_result1.ToString() + " " + pos.qc_result2.ToString()
                                            + " ");
										sw.Flush();
									}

								} //s5

							} //s4

						} //s3

					} //s2

				} //s1

			} //s0
			sw.Close();

		}

		/// <summary>
		/// Empty entry point; calling it has no effect.
		/// </summary>
		public static void Main(string[] args)
		{
		}
	}
}
