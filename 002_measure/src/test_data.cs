/*
 * Builds fixed tables of expected results for a sample-interpretation routine. Each public static
 * method creates a new chip_params and fills it with the same limits and expression string.
 * Through its out parameters it also returns a list that pairs a sample type and raw numbers with
 * the conclusion and QC verdict that should come out. The methods share no state and can be called
 * in any order, because every call builds new objects. The qualitative and AD methods return
 * test_item rows with one conclusion each; the three multiplex methods return test_item_mpx rows
 * with two conclusions and two QC verdicts, and they differ in how the two targets' calls combine.
 * Read together, the rows show the rules: in the qualitative and multiplex tables pcr_inhibition
 * appears only when no target is positive, and a control's QC passes only when its conclusion is
 * the one that control type expects.
 */
using System;
using System.Collections.Generic;
using measure.conclusions;

namespace measure
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing carries over from one call to the next.
    /// The six methods repeat one chip_params setup block almost line for line. A change to a
    /// shared limit or to the expression must be made in each method to keep the tables consistent
    /// with one another.
    /// </summary>
    public class test_data
    {
        /// <summary>
        /// Single-target qualitative set for one analyte. Rows vary only the second raw value
        /// (29000, 30000, 41000) and the fourth (40000, 57000). The same six pairs are repeated for
        /// unknown samples, positive controls and negative controls. Each pair therefore expects
        /// the same conclusion in all three groups, and only the QC verdict changes with the sample
        /// type.
        /// </summary>
        public static void get_test_data_qualitative(out chip_params cp, out List<test_item> test_tab)
        {
            // Assigned first because an out parameter must be set before the method returns; every
            // later line writes into this one object.
            cp = new chip_params();

            // Stored as text only; nothing in this method runs it. Traced as written, it doubles a
            // positive result and then clamps it to the range -20 to 150. For example, 40 gives
            // 80; 90 gives 180, which is cut to 150; 0 stays 0 because the doubling only applies
            // above zero; and -35 is raised to -20.
            String expr1 = "if (result > 0){ result = result * 2; } if (result > 150){ result = 150;} if (result < -20){ result = -20;} return result;";
            // Both labels receive the same expression string, so the tables cannot tell a
            // per-label difference in this step apart from the rest of the interpretation.
            cp.expr1 = expr1;
            cp.expr2 = expr1;

            // Low raw-data limits are set for labels 1 and 2 only; label 3 stays unset here,
            // unlike in the multiplex methods. Every raw value in this table, from 29000 to
            // 100000, lies between these low limits and the high limits below, so no row tests an
            // out-of-range reading.
            cp.raw_data_low_limit_label1 = 1500;
            cp.raw_data_low_limit_label2 = 2300;

            // Label 1 allows up to 200000 and label 2 up to 350000. Both are well above 100000,
            // the largest raw value used in any table in this file.
            cp.raw_data_high_limit_label1 = 200000;
            cp.raw_data_high_limit_label2 = 350000;

            // The chip-level sample type is fixed to unknown_qualitative, while each row below
            // carries its own sample type, including both control types.
            cp.user_sample_type = e_user_sample_type.unknown_qualitative;

            // Only the first analyte name is set, which matches rows that carry a single
            // conclusion.
            cp.analyte_type1 = "Salmonella";

            // All three failed limits are set even in this single-target set. The 120/140/100
            // values are the same in every method, so no table varies them.
            cp.label1_failed_limit = 120;
            cp.label2_failed_limit = 140;
            cp.label3_failed_limit = 100;

            // The higher limits 35/42/42 are also identical in all six methods, so none of these
            // tables shows how the expected calls would move if these limits changed.
            cp.higher_limit_label1 = 35;
            cp.higher_limit_label2 = 42;
            cp.higher_limit_label3 = 42;

            // The same fixed name and serial number strings are used in every method.
            cp.sample_name = "test sample name";
            cp.chip_serial_number = "1234";

            // List order is case order. The trailing test numbers restart in each sample-type
            // group, so they are labels rather than unique keys; use the list index to find a
            // case.
            test_tab = new List<test_item>();
            //salmonella samples 
            // inhibition
            test_tab.Add(new test_item(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result));//test 1
            // Same pair as the row above, except that the fourth value rises from 40000 to 57000,
            // and the expected call moves from pcr_inhibition to negative. With a low second
            // value, the fourth value alone decides between inhibition and a plain result. Every
            // unknown row in this group expects QC_no_result.
            test_tab.Add(new test_item(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 57000, e_conclusion.negative, e_qc_result.QC_no_result));//test 2

            // A second value of 30000, one step above 29000, still expects pcr_inhibition while
            // the fourth value stays at 40000.
            test_tab.Add(new test_item(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result));//test 3
            // With 57000, the 30000 case expects borderline where 29000 gave negative, so these
            // two rows mark the edge between negative and borderline.
            test_tab.Add(new test_item(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 57000, e_conclusion.borderline, e_qc_result.QC_no_result));//test 4

            // At 41000 the call is positive even with the fourth value at 40000, which gave
            // pcr_inhibition for the lower second values; a positive reading outranks the
            // inhibition call.
            test_tab.Add(new test_item(e_user_sample_type.unknown_qualitative, 100000, 41000, 100000, 40000, e_conclusion.positive, e_qc_result.QC_no_result));//test 5
            // Still positive with 57000, so once the second value reaches 41000, the fourth value
            // no longer changes the result.
            test_tab.Add(new test_item(e_user_sample_type.unknown_qualitative, 100000, 41000, 100000, 57000, e_conclusion.positive, e_qc_result.QC_no_result));//test 6

            //positive
            test_tab.Add(new test_item(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_failed));//test 1
            // Positive controls reuse the six unknown pairs with the same conclusions, and QC
            // passes only where the conclusion is positive. This row's conclusion is negative, so
            // its QC fails.
            test_tab.Add(new test_item(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 57000, e_conclusion.negative, e_qc_result.QC_failed));//test 2

            // Inhibition does not pass a positive control either; the verdict is QC_failed as for
            // the negative call.
            test_tab.Add(new test_item(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_failed));//test 3
            // Borderline is not enough: a positive control with a borderline call fails QC just as
            // a negative one does.
            test_tab.Add(new test_item(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 57000, e_conclusion.borderline, e_qc_result.QC_failed));//test 4

            // First passing positive-control row: a second value of 41000 gives positive with
            // fourth value 40000, so QC passes.
            test_tab.Add(new test_item(e_user_sample_type.positive_ctrl, 100000, 41000, 100000, 40000, e_conclusion.positive, e_qc_result.QC_passed));//test 5
            // Also positive with 57000, so this row passes as well, closing the group with two
            // passes out of six.
            test_tab.Add(new test_item(e_user_sample_type.positive_ctrl, 100000, 41000, 100000, 57000, e_conclusion.positive, e_qc_result.QC_passed));//test 6

            //negative
            test_tab.Add(new test_item(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_failed));//test 1
            // Negative controls pass only when the conclusion is negative. Of the six pairs, only
            // 29000 with 57000 gives that, so this is the group's single passing row.
            test_tab.Add(new test_item(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 57000, e_conclusion.negative, e_qc_result.QC_passed));//test 2

            // Inhibition fails a negative control, as in the first row of this group.
            test_tab.Add(new test_item(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_failed));//test 3
            // Borderline fails a negative control; only a clean negative call passes.
            test_tab.Add(new test_item(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 57000, e_conclusion.borderline, e_qc_result.QC_failed));//test 4

            // A positive call on a negative control fails QC.
            test_tab.Add(new test_item(e_user_sample_type.negative_ctrl, 100000, 41000, 100000, 40000, e_conclusion.positive, e_qc_result.QC_failed));//test 5
            // Both 41000 rows fail for the negative control, because the call is positive whatever
            // the fourth value is.
            test_tab.Add(new test_item(e_user_sample_type.negative_ctrl, 100000, 41000, 100000, 57000, e_conclusion.positive, e_qc_result.QC_failed));//test 6

        }

        /// <summary>
        /// Genotype set whose conclusions are gt_22, gt_12 and gt_11, besides pcr_inhibition and
        /// borderline. It extends the shared setup with a1, a2, c1 and c2, and sets the chip-level
        /// type to unknown_ad. The first eight rows are controls, and their QC passes only when the
        /// conclusion is the genotype named in the control's own type. The remaining 21 unknown_ad
        /// rows all expect QC_passed, unlike the qualitative unknowns, which expect QC_no_result.
        /// </summary>
        public static void get_test_data_ad(out chip_params cp, out List<test_item> test_tab)
        {
            cp = new chip_params();

            // Same expression text as every other method, so the clamping trace given for the
            // qualitative set applies here too.
            String expr1 = "if (result > 0){ result = result * 2; } if (result > 150){ result = 150;} if (result < -20){ result = -20;} return result;";
            cp.expr1 = expr1;
            cp.expr2 = expr1;

            // Raw limits match the qualitative set, and label 3 limits are again left unset.
            cp.raw_data_low_limit_label1 = 1500;
            cp.raw_data_low_limit_label2 = 2300;

            cp.raw_data_high_limit_label1 = 200000;
            cp.raw_data_high_limit_label2 = 350000;

            cp.analyte_type1 = "Salmonella";

            // The chip-level sample type is unknown_ad, matching the 21 unknown rows at the end of
            // the table; the control rows carry their own types.
            cp.user_sample_type = e_user_sample_type.unknown_ad;

            cp.label1_failed_limit = 120;
            cp.label2_failed_limit = 140;
            cp.label3_failed_limit = 100;

            cp.higher_limit_label1 = 35;
            cp.higher_limit_label2 = 42;
            cp.higher_limit_label3 = 42;

            // These four coefficients are set only in the two AD methods, and get_test_data_ad_qc
            // uses exactly the same values. The qualitative and multiplex setups do not touch
            // them.
            cp.a1 = 0.2293;
            cp.a2 = 1.4286;
            cp.c1 = -5.22;
            cp.c2 = 14.286;

            cp.sample_name = "test sample name";
            cp.chip_serial_number = "1234";

            // In the unknown_ad rows below, the second and fourth raw values decide the call. At
            // 34000, a fourth value of 40000 gives pcr_inhibition, 42000 gives borderline and
            // 47500 gives gt_12. At 35000, the 40000 case becomes borderline instead of
            // inhibition. At 40500, every fourth value tried gives gt_12. At 85000, 22000 and
            // 47000 give gt_11 while 92000 gives gt_12.
            test_tab = new List<test_item>();

            // ---------------------   va olid 022 ----------------------------------------
            // phDNA
            test_tab.Add(new test_item(e_user_sample_type.gt_22_control, 100000, 35000, 100000, 82000, e_conclusion.gt_22, e_qc_result.QC_passed));//test 1
            // Same raw pair and conclusion as the row above, but the type is gt_11_control, so QC
            // fails. The verdict depends on the control type as well as on the raw values.
            test_tab.Add(new test_item(e_user_sample_type.gt_11_control, 100000, 35000, 100000, 82000, e_conclusion.gt_22, e_qc_result.QC_failed));//test 2

            // hBD2
            test_tab.Add(new test_item(e_user_sample_type.gt_12_control, 100000, 55000, 100000, 62000, e_conclusion.gt_12, e_qc_result.QC_passed));//test 3
            // The pair 55000/62000 gives gt_12, which passes as a gt_12_control above but fails
            // when the row is labelled gt_22_control.
            test_tab.Add(new test_item(e_user_sample_type.gt_22_control, 100000, 55000, 100000, 62000, e_conclusion.gt_12, e_qc_result.QC_failed));//test 4

            // ALP
            test_tab.Add(new test_item(e_user_sample_type.gt_11_control, 100000, 75000, 100000, 42000, e_conclusion.gt_11, e_qc_result.QC_passed));//test 5
            // The pair 75000/42000 gives gt_11, which fails QC when the row is a gt_12_control.
            test_tab.Add(new test_item(e_user_sample_type.gt_12_control, 100000, 75000, 100000, 42000, e_conclusion.gt_11, e_qc_result.QC_failed));//test 6


            // ---------------------   niet voldoa 022 ----------------------------------------
            // phDNA
            test_tab.Add(new test_item(e_user_sample_type.gt_11_control, 100000, 34000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_failed));//test 7
            // With second value 34000, a fourth value of 40000 gave pcr_inhibition in the row
            // above and 42000 gives borderline here; neither matches gt_11, so both rows fail.
            // Further down, the unknown_ad rows also show that at 15000, 22000 gives
            // pcr_inhibition, 47000 borderline and 92000 gt_22, while at 40000, 22000 and 47000
            // give borderline and 92000 gives gt_22.
            test_tab.Add(new test_item(e_user_sample_type.gt_11_control, 100000, 34000, 100000, 42000, e_conclusion.borderline, e_qc_result.QC_failed));//test 8

            // ---------------------   onbepaald  -----------------------------------------
            //  022 va
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 35000, 100000, 82000, e_conclusion.gt_22, e_qc_result.QC_passed));//test 1


            //  012 va
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 55000, 100000, 62000, e_conclusion.gt_12, e_qc_result.QC_passed));//test 2

            //  011 va
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 75000, 100000, 42000, e_conclusion.gt_11, e_qc_result.QC_passed));//test 3

            //  022 nva 022 pcr 

            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 34000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_passed));//test 4

            //  022 nva 011

            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 34000, 100000, 42000, e_conclusion.borderline, e_qc_result.QC_passed));//test 5

            //  022 nva 012
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 34000, 100000, 47500, e_conclusion.gt_12, e_qc_result.QC_passed));//test 6

            //  011 nva 022  
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 35000, 100000, 40000, e_conclusion.borderline, e_qc_result.QC_passed));//test 7

            //  011 nva 011
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 35000, 100000, 42000, e_conclusion.borderline, e_qc_result.QC_passed));//test 8

            //  011 nva 012
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 35000, 100000, 47500, e_conclusion.gt_12, e_qc_result.QC_passed));//test 9

            //  012 nva 022
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 40500, 100000, 40000, e_conclusion.gt_12, e_qc_result.QC_passed));//test 10

            //  012 nva 011
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 40500, 100000, 42000, e_conclusion.gt_12, e_qc_result.QC_passed));//test 11

            //  012 nva 012
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 40500, 100000, 47500, e_conclusion.gt_12, e_qc_result.QC_passed));//test 12

            //  pcr nv 022 va
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 15000, 100000, 22000, e_conclusion.pcr_inhibition, e_qc_result.QC_passed));//test 13

            //  pcr nv 011 va
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 15000, 100000, 47000, e_conclusion.borderline, e_qc_result.QC_passed));//test 14

            //  pcr nv 012 va
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 15000, 100000, 92000, e_conclusion.gt_22, e_qc_result.QC_passed));//test 15

            //  borderline 022
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 40000, 100000, 22000, e_conclusion.borderline, e_qc_result.QC_passed));//test 16

            //  borderline  011
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 40000, 100000, 47000, e_conclusion.borderline, e_qc_result.QC_passed));//test 17

            //  borderline 012
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 40000, 100000, 92000, e_conclusion.gt_22, e_qc_result.QC_passed));//test 18

            //  011 borderline 022  
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 85000, 100000, 22000, e_conclusion.gt_11, e_qc_result.QC_passed));//test 19

            //  011 borderline  011
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 85000, 100000, 47000, e_conclusion.gt_11, e_qc_result.QC_passed));//test 20

            //  011 borderline 012
            test_tab.Add(new test_item(e_user_sample_type.unknown_ad, 100000, 85000, 100000, 92000, e_conclusion.gt_12, e_qc_result.QC_passed));//test 21

        }

        /// <summary>
        /// Control-only subset of get_test_data_ad. It uses the same chip_params values, except
        /// that the chip-level sample type is gt_11_control, and its eight rows are the first eight
        /// of that table unchanged. An edit to those shared rows must be made in both methods for
        /// the two sets to agree.
        /// </summary>
        public static void get_test_data_ad_qc(out chip_params cp, out List<test_item> test_tab)
        {
            cp = new chip_params();

            // Same expression and raw limits as get_test_data_ad, so the two sets differ only in
            // the chip-level sample type and the row count.
            String expr1 = "if (result > 0){ result = result * 2; } if (result > 150){ result = 150;} if (result < -20){ result = -20;} return result;";
            cp.expr1 = expr1;
            cp.expr2 = expr1;

            cp.raw_data_low_limit_label1 = 1500;
            cp.raw_data_low_limit_label2 = 2300;

            cp.raw_data_high_limit_label1 = 200000;
            cp.raw_data_high_limit_label2 = 350000;


            cp.analyte_type1 = "Salmonella";

            // The rows below also include gt_22_control and gt_12_control. A gt_22_control row
            // with a gt_22 call still expects QC_passed even though this field says gt_11_control,
            // so each row's own type decides the expected verdict.
            cp.user_sample_type = e_user_sample_type.gt_11_control;

            cp.label1_failed_limit = 120;
            cp.label2_failed_limit = 140;
            cp.label3_failed_limit = 100;

            cp.higher_limit_label1 = 35;
            cp.higher_limit_label2 = 42;
            cp.higher_limit_label3 = 42;

            // The coefficients repeat get_test_data_ad exactly.
            cp.a1 = 0.2293;
            cp.a2 = 1.4286;
            cp.c1 = -5.22;
            cp.c2 = 14.286;

            cp.sample_name = "test sample name";
            cp.chip_serial_number = "1234";

            // Eight rows: three expect QC_passed (gt_22, gt_12 and gt_11 each under its own
            // control type) and five expect QC_failed.
            test_tab = new List<test_item>();

            // ---------------------   va olid 022 ----------------------------------------
            // phDNA
            test_tab.Add(new test_item(e_user_sample_type.gt_22_control, 100000, 35000, 100000, 82000, e_conclusion.gt_22, e_qc_result.QC_passed));//test 1
            // As in the AD set, the same raw pair fails when its control type names a genotype
            // other than the conclusion.
            test_tab.Add(new test_item(e_user_sample_type.gt_11_control, 100000, 35000, 100000, 82000, e_conclusion.gt_22, e_qc_result.QC_failed));//test 2

            // hBD2
            test_tab.Add(new test_item(e_user_sample_type.gt_12_control, 100000, 55000, 100000, 62000, e_conclusion.gt_12, e_qc_result.QC_passed));//test 3
            // gt_12 under a gt_22_control fails, mirroring the AD table row for row.
            test_tab.Add(new test_item(e_user_sample_type.gt_22_control, 100000, 55000, 100000, 62000, e_conclusion.gt_12, e_qc_result.QC_failed));//test 4

            // ALP
            test_tab.Add(new test_item(e_user_sample_type.gt_11_control, 100000, 75000, 100000, 42000, e_conclusion.gt_11, e_qc_result.QC_passed));//test 5
            // gt_11 under a gt_12_control fails.
            test_tab.Add(new test_item(e_user_sample_type.gt_12_control, 100000, 75000, 100000, 42000, e_conclusion.gt_11, e_qc_result.QC_failed));//test 6


            // ---------------------   niet voldoa 022 ----------------------------------------
            // phDNA
            test_tab.Add(new test_item(e_user_sample_type.gt_11_control, 100000, 34000, 100000, 40000, e_conclusion.pcr_inhibition, e_qc_result.QC_failed));//test 7
            // Borderline cannot match any genotype control, so this row fails as the inhibition
            // row above does.
            test_tab.Add(new test_item(e_user_sample_type.gt_11_control, 100000, 34000, 100000, 42000, e_conclusion.borderline, e_qc_result.QC_failed));//test 8
        }

        /// <summary>
        /// Two-analyte set in which each target keeps its own conclusion and QC verdict. In the
        /// unknown rows, the first target's call follows the second raw value (29000 negative,
        /// 30000 borderline, 38000 positive), and the second target's call follows the sixth (36000
        /// negative, 42000 borderline, 45000 positive). The exception is that with fourth value
        /// 40000, both targets become pcr_inhibition whenever neither would be positive.
        /// </summary>
        public static void get_test_data_multiplex_independent(out chip_params cp, out List<test_item_mpx> test_tab)
        {
            cp = new chip_params();

            String expr1 = "if (result > 0){ result = result * 2; } if (result > 150){ result = 150;} if (result < -20){ result = -20;} return result;";
            cp.expr1 = expr1;
            cp.expr2 = expr1;

            // Unlike the single-target sets, label 3 receives low and high limits here, equal to
            // label 2's.
            cp.raw_data_low_limit_label1 = 1500;
            cp.raw_data_low_limit_label2 = 2300;
            cp.raw_data_low_limit_label3 = 2300;

            cp.raw_data_high_limit_label1 = 200000;
            cp.raw_data_high_limit_label2 = 350000;
            cp.raw_data_high_limit_label3 = 350000;


            // The chip-level sample type is unknown_qualitative even though the table also holds
            // positive and negative control rows.
            cp.user_sample_type = e_user_sample_type.unknown_qualitative;

            cp.analyte_type1 = "Salmonella";
            // Only this multiplex method names a second analyte; the both-positive and
            // either-positive methods set only the first.
            cp.analyte_type2 = "N. gonorrhoeae";

            cp.label1_failed_limit = 120;
            cp.label2_failed_limit = 140;
            cp.label3_failed_limit = 100;

            cp.higher_limit_label1 = 35;
            cp.higher_limit_label2 = 42;
            cp.higher_limit_label3 = 42;

            cp.sample_name = "test sample name";
            cp.chip_serial_number = "1234";

            // Unknown rows here use the constructor that takes one sample type, while the control
            // rows below pass their sample type twice.
            test_tab = new List<test_item_mpx>();
            //salmonella samples 
            //all pcr inhibition

            // LT < 100%
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 1
            // A sixth value of 42000 still expects pcr_inhibition for both targets, because
            // neither target reaches positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 1
            // A sixth value of 45000 makes the second target positive, which lifts the inhibition
            // for both targets; the first target now reads negative on its own pair.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 2

            // LT 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 1
            // Raising the second value to 30000 does not remove the inhibition while the sixth
            // value stays below 45000.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 2
            // First target borderline at 30000 and second positive at 45000; again, one positive
            // target is enough to drop pcr_inhibition.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 5

            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 7
            // At 38000 the first target is positive, so a fourth value of 40000 no longer causes
            // inhibition; the second target reads borderline from 42000.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 8
            // Both targets positive: 38000 for the first and 45000 for the second.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 9

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 11
            // With a fourth value of 42500, no row expects pcr_inhibition. Here 29000 reads
            // negative for the first target and 42000 reads borderline for the second.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.negative, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 12
            // First target negative and second positive; each target keeps its own call.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 14

            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.borderline, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 21
            // Both targets borderline, from 30000 and 42000.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 22
            // Borderline first target and positive second target, with no influence between them.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 23
            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 24
            // Positive first target at 38000 with borderline second target.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 25
            // Both positive, closing the unknown rows.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 26

            //----------------------

            //positive
            // LT < 100
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 1
            // Control rows repeat the unknown raw values with the same conclusions. For a positive
            // control, each target's QC passes only when that target's own conclusion is positive,
            // so inhibition fails both.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 2
            // Split verdict: the negative first target fails while the positive second target
            // passes.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_passed));//test 3
            // LT 100 - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 5
            // Inhibition on both targets gives two failures.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 6
            // The borderline first target fails, and the positive second target passes.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_passed));//test 7
            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_failed));//test 9
            // The positive first target passes, and the borderline second target fails.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_passed, e_qc_result.QC_failed));//test 10
            // Both targets positive, so both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 11

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 13
            // Negative and borderline calls both fail a positive control.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.negative, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 14
            // The negative first target fails, and the positive second target passes.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_passed));//test 15
            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.borderline, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 17
            // Both borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 18
            // The borderline first target fails, and the positive second target passes.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_passed));//test 19
            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_failed));//test 21
            // The positive first target passes, and the borderline second target fails.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_passed, e_qc_result.QC_failed));//test 22
            // Last positive-control row: both positive, both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 23

            //negative
            // LT < 100
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 1
            // For negative controls, each target's QC passes only when its own conclusion is
            // negative, so these inhibition rows fail on both targets.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 2
            // Mirror of the matching positive-control row: the negative first target passes and
            // the positive second target fails.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_failed));//test 3
            // LT 100 - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 5
            // Inhibition again fails both targets.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 6
            // Borderline and positive calls both fail a negative control.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 7
            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_passed));//test 9
            // A positive first target and a borderline second target both fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 10
            // Both targets positive, so both fail for a negative control.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 11

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 13
            // The negative first target passes, and the borderline second target fails.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.negative, e_conclusion.borderline, e_qc_result.QC_passed, e_qc_result.QC_failed));//test 14
            // The negative first target passes, and the positive second target fails.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.negative, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_failed));//test 15
            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.borderline, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_passed));//test 17
            // Both borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 18
            // Borderline and positive both fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.borderline, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 19
            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.positive, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_passed));//test 21
            // The positive first target fails, and the borderline second target fails too.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.positive, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 22
            // Both positive, so both fail, ending the independent table.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 23

        }
        /// <summary>
        /// Same raw cases as the independent set, but the two targets get one shared call, the
        /// weaker of the two in the order negative, borderline, positive. The shared call is
        /// positive only when both targets are positive, negative if either is negative, and
        /// borderline otherwise. The inhibition rows match the independent set, and QC is judged on
        /// the shared call, so the two verdicts in every row match.
        /// </summary>
        public static void get_test_data_multiplex_both_positive(out chip_params cp, out List<test_item_mpx> test_tab)
        {
            cp = new chip_params();

            String expr1 = "if (result > 0){ result = result * 2; } if (result > 150){ result = 150;} if (result < -20){ result = -20;} return result;";
            cp.expr1 = expr1;
            cp.expr2 = expr1;

            // Raw limits for all three labels, identical to the independent set.
            cp.raw_data_low_limit_label1 = 1500;
            cp.raw_data_low_limit_label2 = 2300;
            cp.raw_data_low_limit_label3 = 2300;

            cp.raw_data_high_limit_label1 = 200000;
            cp.raw_data_high_limit_label2 = 350000;
            cp.raw_data_high_limit_label3 = 350000;

            // No second analyte name and no chip-level sample type are set here; each row carries
            // its sample type.
            cp.analyte_type1 = "Salmonella";

            cp.label1_failed_limit = 120;
            cp.label2_failed_limit = 140;
            cp.label3_failed_limit = 100;

            cp.higher_limit_label1 = 35;
            cp.higher_limit_label2 = 42;
            cp.higher_limit_label3 = 42;

            cp.sample_name = "test sample name";
            cp.chip_serial_number = "1234";

            // Every row in this table uses the constructor that takes one sample type.
            test_tab = new List<test_item_mpx>();

            // LT < 100
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 1
            // Same inhibition as in the independent set, since neither target is positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 2
            // On their own these values give negative and positive; the negative target pulls the
            // shared call down to negative.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 3

            // LT 100 - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 4
            // Inhibition persists at 30000 while the sixth value is below 45000.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 5
            // Borderline plus positive gives borderline for both targets.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 6

            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 7
            // Positive plus borderline also gives borderline; the order of the targets does not
            // matter.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 8
            // Only when both targets are positive is the shared call positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 9

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 11
            // Negative plus borderline gives negative, so a single negative target decides the
            // shared call.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 12
            // Negative plus positive again gives negative.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 14

            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 21
            // Borderline plus borderline stays borderline.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 22
            // Borderline plus positive gives borderline.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 23

            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 24
            // Positive plus borderline gives borderline.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 25
            // Both positive gives positive, ending the unknown rows.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 26

            //positive
            // LT < 100
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 1
            // Positive-control QC passes only on a shared positive call, so both verdicts fail for
            // inhibition.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 2
            // On their own the two targets differ here (negative, positive). Combined, both are
            // negative, so both QC verdicts fail for the positive control.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 3

            // LT 100 - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 4
            // Inhibition again, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 5
            // A shared borderline call fails a positive control.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 6

            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 7
            // Positive first target, but the shared call is borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 8
            // One of only two passing rows in this group: both targets are positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 9

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 11
            // A negative first target makes the shared call negative, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 12
            // Still negative with the second target positive on its own, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 14

            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 21
            // The shared call is borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 22
            // Borderline plus positive shares borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 23

            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 24
            // Positive plus borderline shares borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 25
            // The second passing row: both targets positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 26
            //negative
            // LT < 100
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 1
            // Negative controls pass only on a shared negative call, so inhibition fails both.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 2
            // The shared call is negative even though the second target is positive on its own, so
            // this negative control passes, where the independent set failed that target.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 3

            // LT 100 - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 4
            // Inhibition fails both verdicts.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 5
            // A shared borderline call fails a negative control.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 6

            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 7
            // Positive plus borderline shares borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 8
            // Both positive, so the negative control fails.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 9

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 11
            // On their own the targets split here (negative, borderline). Combined, both are
            // negative and both QC verdicts pass together. QC
            // in this set is shared across the two targets.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 12
            // Negative plus positive still shares negative, so both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 14

            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 21
            // Both borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 22
            // Borderline plus positive shares borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 23

            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 24
            // Positive plus borderline shares borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 25
            // Both positive, so both verdicts fail, ending this table.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 26
        }

        /// <summary>
        /// Same raw cases again, but the two targets share the stronger call. The shared call is
        /// positive if either target is positive, borderline if either is borderline and neither is
        /// positive, and negative only when both are negative. The inhibition rows match the other
        /// multiplex sets, and as in the both-positive set the two QC verdicts in every row match.
        /// </summary>
        public static void get_test_data_multiplex_either_positive(out chip_params cp, out List<test_item_mpx> test_tab)
        {
            cp = new chip_params();

            String expr1 = "if (result > 0){ result = result * 2; } if (result > 150){ result = 150;} if (result < -20){ result = -20;} return result;";
            cp.expr1 = expr1;
            cp.expr2 = expr1;

            cp.raw_data_low_limit_label1 = 1500;
            cp.raw_data_low_limit_label2 = 2300;
            cp.raw_data_low_limit_label3 = 2300;

            cp.raw_data_high_limit_label1 = 200000;
            cp.raw_data_high_limit_label2 = 350000;
            cp.raw_data_high_limit_label3 = 350000;

            // Only the first analyte name is set, and there is no chip-level sample type.
            cp.analyte_type1 = "Salmonella";

            cp.label1_failed_limit = 120;
            cp.label2_failed_limit = 140;
            cp.label3_failed_limit = 100;

            cp.higher_limit_label1 = 35;
            cp.higher_limit_label2 = 42;
            cp.higher_limit_label3 = 42;

            cp.sample_name = "test sample name";
            cp.chip_serial_number = "1234";

            // Here the unknown rows use the two-sample-type constructor and the control rows the
            // single one, the reverse of the independent set.
            test_tab = new List<test_item_mpx>();

            // LT < 100
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 1
            // Inhibition, since neither target is positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 2
            // Negative plus positive gives positive for both, where the both-positive set gave
            // negative for the same values.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 3

            // LT 100 - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 4
            // Still inhibition at 30000 with the sixth value below 45000.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 5
            // Borderline plus positive shares positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 6

            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 7
            // Positive plus borderline shares positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 8
            // Both positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 9

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 11
            // Negative plus borderline shares borderline, where the both-positive set gave
            // negative.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 12
            // Negative plus positive shares positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 14

            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 21
            // Both borderline.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 22
            // Borderline plus positive shares positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 23

            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 24
            // Positive plus borderline shares positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 25
            // Both positive, ending the unknown rows.
            test_tab.Add(new test_item_mpx(e_user_sample_type.unknown_qualitative, e_user_sample_type.unknown_qualitative, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_no_result, e_qc_result.QC_no_result));//test 26

            //positive
            // LT < 100
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 1
            // Inhibition fails both verdicts of the positive control.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 2
            // Positive-control QC passes because the shared call is positive; in the both-positive
            // set these values failed.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 3

            // LT 100 - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 4
            // Inhibition fails both verdicts.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 5
            // One positive target is enough for the shared call, so QC passes.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 6

            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 7
            // The positive first target carries the shared call, so both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 8
            // Both positive, so both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 9

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 11
            // Negative plus borderline shares borderline, which fails a positive control.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 12
            // Negative plus positive shares positive, so both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 14

            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 21
            // Both borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 22
            // Borderline plus positive shares positive, so both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 23

            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 24
            // Positive plus borderline shares positive, so both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 25
            // Both positive, so both verdicts pass.
            test_tab.Add(new test_item_mpx(e_user_sample_type.positive_ctrl, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 26
            //negative
            // LT < 100
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 1
            // Inhibition fails a negative control on both verdicts.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 2
            // A negative control fails whenever either target reads positive.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 3

            // LT 100 - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 4
            // Inhibition fails both verdicts.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 5
            // The positive second target makes the shared call positive, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 6

            // LT >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 36000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 7
            // The positive first target makes the shared call positive, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 42000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 8
            // Both positive, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 9

            // EZ < 100 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative, e_qc_result.QC_passed, e_qc_result.QC_passed));//test 11
            // The row above, where both targets are negative, is this group's only pass; here a
            // borderline second target makes the shared call borderline and both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 12
            // Negative plus positive shares positive, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 29000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 14

            // EZ 100 % - 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 36000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 21
            // Both borderline, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 22
            // Borderline plus positive shares positive, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 30000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 23

            // EZ >= 120 %
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 36000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 24
            // Positive plus borderline shares positive, so both verdicts fail.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 42000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 25
            // Last row: both targets positive, so the negative control fails on both verdicts.
            test_tab.Add(new test_item_mpx(e_user_sample_type.negative_ctrl, 100000, 38000, 100000, 42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive, e_qc_result.QC_failed, e_qc_result.QC_failed));//test 26
        }
    }
}
