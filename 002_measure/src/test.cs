/*
 * Runs fixed tables of input cases through the conclusion logic in the conclusions namespace and
 * logs whether each case gives the expected result. conclusion_test is the entry point and calls
 * five table methods in turn: qualitative, allelic discrimination, and multiplex under the
 * independent, both_positive and either_positive interpretations. Each table method builds its own
 * chip_params and a fresh conclusions.conclusion bound to dev1. It then feeds its rows through one
 * by one and stops at the first mismatch. The only state shared between calls is the two
 * references given to the constructor, and conclusion_test reports outcomes solely as RunLog
 * lines.
 */
using System;
using measure.conclusions;

namespace measure
{
    /// <summary>
    /// Beyond the two constructor arguments every table method builds what it needs afresh, so the
    /// tables can be run in any order or on their own.
    /// </summary>
    class test
    {
        private top_level_object tlo1;
        private IDevice dev1;

        /// <summary>
        /// Both references are stored without checks. A null p_dev would surface only later, as an
        /// exception on the first RunLog call or when dev1 is handed to a conclusion instance.
        /// </summary>
        public test(top_level_object p_god, IDevice p_dev)
        {
            tlo1            = p_god;    
            dev1            = p_dev;            
        }

        /// <summary>
        /// Each table method sits in its own try/catch, so an exception thrown inside one,
        /// including from the conclusion code it calls, is logged with message and stack trace and
        /// the remaining tables still run. A false result is only logged, so the caller learns the
        /// outcome from the log alone.
        /// </summary>
        public void conclusion_test()
        {
            try
            {
                if (conclusion_test_qualitative())
                {
                    dev1.RunLog("qualitative conclusion test successfull");
                }
                else
                {
                    dev1.RunLog("qualitative conclusion test failed");
                }
            }
            catch (Exception exception1)
            {
                // The catch wraps both the table call and its success or failure logging. The same
                // pattern repeats for each of the five tables.
                dev1.RunLog("test threw an exception: " + exception1.Message + " " + exception1.StackTrace);
            }

            try
            {
                if (conclusion_test_ad())
                {
                    dev1.RunLog("ad conclusion test successfull");
                }
                else
                {
                    dev1.RunLog("ad conclusion test failed");
                }
            }
            catch (Exception exception1)
            {
                dev1.RunLog("test threw an exception: " + exception1.Message + " " + exception1.StackTrace);
            }

            try
            {
                if (conclusion_test_multiplex_independent())
                {
                    dev1.RunLog("multiplex independent conclusion test successfull");
                }
                else
                {
                    dev1.RunLog("multiplex independent conclusion test failed");
                }
            }
            catch (Exception exception1)
            {
                dev1.RunLog("test threw an exception: " + exception1.Message + " " + exception1.StackTrace);
            }

            try
            {
                if (conclusion_test_multiplex_both_positive())
                {
                    dev1.RunLog("multiplex both positive conclusion test successfull");
                }
                else
                {
                    dev1.RunLog("multiplex both positive conclusion test failed");
                }
            }
            catch (Exception exception1)
            {
                dev1.RunLog("test threw an exception: " + exception1.Message + " " + exception1.StackTrace);
            }

            try
            {
                if (conclusion_test_multiplex_either_positive())
                {
                    dev1.RunLog("multiplex either positive conclusion test successfull");
                }
                else
                {
                    dev1.RunLog("multiplex either positive conclusion test failed");
                }
            }
            catch (Exception exception1)
            {
                dev1.RunLog("test threw an exception: " + exception1.Message + " " + exception1.StackTrace);
            }
        }

        /// <summary>
        /// One two-channel case, used by the qualitative and allelic-discrimination tables, holding
        /// the inputs plus the single conclusion the code must return. No Equals override is
        /// defined, so instances compare by reference, which the index lookup in the loops relies
        /// on.
        /// </summary>
        public class test_item
        {
            public double n1;
            public double s1;
            public double n2;
            public double s2;
            /// <summary>
            /// Compared with pos_item.conclusion after the call; any other value in pos_item is
            /// ignored.
            /// </summary>
            public e_conclusion conc;
            public e_user_sample_type user_sample_type;

            /// <summary>
            /// Parameters are taken n before s for each channel, while the loops pass them on as s
            /// before n. A new row must follow this constructor's order, not the order of the
            /// method being checked.
            /// </summary>
            public test_item(e_user_sample_type p_user_sample_type, double p_n1, double p_s1, double p_n2, double p_s2, e_conclusion p_conc)
            {
                user_sample_type = p_user_sample_type;
                n1 = p_n1;
                s1 = p_s1;
                n2 = p_n2;
                s2 = p_s2;
                conc = p_conc;
            }
        }
        /// <summary>
        /// One three-channel multiplex case with an expected value for each of the two conclusions
        /// the multiplex method reports.
        /// </summary>
        public class test_item_mpx
        {
            public double n1;
            public double s1;
            public double n2;
            public double s2;
            public double n3;
            public double s3;
            public e_conclusion conc;
            /// <summary>
            /// Matched against pos_item.conclusion2, while conc is matched against
            /// pos_item.conclusion; a row passes only if both match.
            /// </summary>
            public e_conclusion conc2;
            public e_user_sample_type user_sample_type;
            public test_item_mpx(e_user_sample_type p_user_sample_type, double p_n1, double p_s1, double p_n2, double p_s2, double p_n3, double p_s3, e_conclusion p_conc, e_conclusion p_conc2)
            {
                user_sample_type = p_user_sample_type;
                n1 = p_n1;
                s1 = p_s1;
                n2 = p_n2;
                s2 = p_s2;
                n3 = p_n3;
                s3 = p_s3;
                conc = p_conc;
                conc2 = p_conc2;
            }
        }
        /// <summary>
        /// Returns true only if every row's conclusion equals its expected value. The first
        /// mismatch logs that row's index and returns false at once, so later rows are neither run
        /// nor logged.
        /// </summary>
        public bool conclusion_test_qualitative()
        {
            bool res = true;            

            // Rows come in pairs that hold the first channel fixed and set the second to 40000 or
            // 57000. At 29000 the second channel decides between pcr_inhibition and negative. At
            // 30000 it decides between pcr_inhibition and borderline. At 41000 both rows expect
            // positive, so the table pins the outcome on each side of those first-channel steps.
            test_item[] arr_tests = new test_item[]
            {
                new test_item(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 40000, e_conclusion.pcr_inhibition),
                new test_item(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000, 57000, e_conclusion.negative),
                new test_item(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 40000, e_conclusion.pcr_inhibition),
                new test_item(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000, 57000, e_conclusion.borderline),
                new test_item(e_user_sample_type.unknown_qualitative, 100000, 41000, 100000, 40000, e_conclusion.positive),
                new test_item(e_user_sample_type.unknown_qualitative, 100000, 41000, 100000, 57000, e_conclusion.positive)
            };

            // One chip_params instance serves every row, and only user_sample_type is rewritten in
            // the loop, so any other value set here applies to all rows of this table.
            chip_params chip_params1 = new chip_params();
            // Read as arithmetic the expression is S*100/N. With every n at 100000, each s becomes
            // a percentage: s1 = 29000 gives 29000*100/100000 = 29.
            chip_params1.expr1 = "#S*100/#N";
            chip_params1.expr2 = "#S*100/#N";
            // Every raw value in this table, from 29000 to 100000, lies between these low limits
            // (1500, 2300) and high limits (200000, 350000).
            chip_params1.raw_data_low_limit_label1 = 1500;
            chip_params1.raw_data_low_limit_label2 = 2300;
            chip_params1.raw_data_high_limit_label1 = 200000;
            chip_params1.raw_data_high_limit_label2 = 350000;
            chip_params1.analyte_type1 = "Salmonella";
            chip_params1.label1_failed_limit = 120;
            chip_params1.label2_failed_limit = 140;
            chip_params1.label3_failed_limit = 100;
            chip_params1.higher_limit_label1 = 35;
            chip_params1.higher_limit_label2 = 42;
            chip_params1.higher_limit_label3 = 42;
  
            // A single conclusion instance, given dev1, is reused for all rows of this table.
            conclusions.conclusion test_conclusion = new conclusions.conclusion(dev1);
            foreach (test_item t in arr_tests)
            {
                // IndexOf compares references here, and each row is a distinct instance, so it
                // returns the row's position, for example 0 for the first row. The search is
                // linear, so the lookup scans the array up to that row.
                int index = Array.IndexOf(arr_tests, t);
                // Set per row so a row can carry its own sample type; every row in this table uses
                // unknown_qualitative.
                chip_params1.user_sample_type = t.user_sample_type;
                double n1;
                double s1;
                conclusions.pos_item res1;
                // Both flags are fixed for every row, so no row in this table runs with control
                // limits ignored or with a control signal reported as bad.
                bool is_ignore_control_limits = false;
                bool is_control_signal_ok = true;
                // Arguments go s before n for each channel. The s1 and n1 out values are received
                // but never inspected; only res1.conclusion decides the row.
                test_conclusion.calculate_positivity_qualitative(t.s1, t.n1, t.s2, t.n2, is_control_signal_ok, chip_params1, out s1, out n1, out res1, is_ignore_control_limits);
                if (res1.conclusion != t.conc)
                {
                    dev1.RunLog("test " + index.ToString() + " failed!");
                    // Returning here skips all remaining rows, so the log shows passes up to the
                    // failing index and nothing after it.
                    return false;
                }
                else
                {
                    dev1.RunLog("test " + index.ToString() + " passed");
                }
            }
            // Reached only when every row matched; res still holds its initial true.
            return res;
        }

        /// <summary>
        /// Runs the same loop as the qualitative table but calls the allelic-discrimination method
        /// and adds the a1, a2, c1 and c2 coefficients. It returns false at the first row whose
        /// conclusion differs.
        /// </summary>
        public bool conclusion_test_ad()
        {
            bool res = true;            
            
            // The 18 rows form two 3 by 3 grids. The first sets the first channel to 34000, 35000
            // or 40500 against second-channel values of 40000, 42000 or 47500. The second sets it
            // to 15000, 40000 or 85000 against 22000, 47000 or 92000. In each grid only the
            // lowest-lowest corner (34000/40000 and 15000/22000) expects pcr_inhibition, and the
            // other cells expect borderline or one of gt_11, gt_12 and gt_22.
            test_item[] arr_tests = new test_item[]
            {
                new test_item(e_user_sample_type.unknown_ad, 100000, 34000, 100000,  40000, e_conclusion.pcr_inhibition),
                new test_item(e_user_sample_type.unknown_ad, 100000, 34000, 100000,  42000, e_conclusion.borderline),
                new test_item(e_user_sample_type.unknown_ad, 100000, 34000, 100000,  47500, e_conclusion.gt_12),
                new test_item(e_user_sample_type.unknown_ad, 100000, 35000, 100000,  40000, e_conclusion.borderline),
                new test_item(e_user_sample_type.unknown_ad, 100000, 35000, 100000,  42000, e_conclusion.borderline),
                new test_item(e_user_sample_type.unknown_ad, 100000, 35000, 100000,  47500, e_conclusion.gt_12),
                new test_item(e_user_sample_type.unknown_ad, 100000, 40500, 100000,  40000, e_conclusion.gt_12),
                new test_item(e_user_sample_type.unknown_ad, 100000, 40500, 100000,  42000, e_conclusion.gt_12),
                new test_item(e_user_sample_type.unknown_ad, 100000, 40500, 100000,  47500, e_conclusion.gt_12),
                new test_item(e_user_sample_type.unknown_ad, 100000, 15000, 100000,  22000, e_conclusion.pcr_inhibition),
                new test_item(e_user_sample_type.unknown_ad, 100000, 15000, 100000,  47000, e_conclusion.borderline),
                new test_item(e_user_sample_type.unknown_ad, 100000, 15000, 100000,  92000, e_conclusion.gt_22),
                new test_item(e_user_sample_type.unknown_ad, 100000, 40000, 100000,  22000, e_conclusion.borderline),
                new test_item(e_user_sample_type.unknown_ad, 100000, 40000, 100000,  47000, e_conclusion.borderline),
                new test_item(e_user_sample_type.unknown_ad, 100000, 40000, 100000,  92000, e_conclusion.gt_22),
                new test_item(e_user_sample_type.unknown_ad, 100000, 85000, 100000,  22000, e_conclusion.gt_11),
                new test_item(e_user_sample_type.unknown_ad, 100000, 85000, 100000,  47000, e_conclusion.gt_11),
                new test_item(e_user_sample_type.unknown_ad, 100000, 85000, 100000,  92000, e_conclusion.gt_12)

            };
            
            // The base values match the qualitative table. For equal raw inputs, any difference in
            // outcome comes from the method called, the unknown_ad sample type and the four
            // coefficients below.
            chip_params chip_params1 = new chip_params();
            chip_params1.expr1 = "#S*100/#N";
            chip_params1.expr2 = "#S*100/#N";
            chip_params1.raw_data_low_limit_label1 = 1500;
            chip_params1.raw_data_low_limit_label2 = 2300;
            chip_params1.raw_data_high_limit_label1 = 200000;
            chip_params1.raw_data_high_limit_label2 = 350000;
            chip_params1.analyte_type1 = "Salmonella";
            chip_params1.label1_failed_limit = 120;
            chip_params1.label2_failed_limit = 140;
            chip_params1.label3_failed_limit = 100;
            chip_params1.higher_limit_label1 = 35;
            chip_params1.higher_limit_label2 = 42;
            chip_params1.higher_limit_label3 = 42;
            // Only this table sets these coefficients; the other tables leave them at whatever a
            // new chip_params holds.
            chip_params1.a1 = 0.2293;
            chip_params1.a2 = 1.4286;
            chip_params1.c1 = -5.220000;
            chip_params1.c2 = 14.286000;
            

            conclusions.conclusion test_conclusion = new conclusions.conclusion(dev1);
            foreach (test_item t in arr_tests)
            {
                int index = Array.IndexOf(arr_tests, t);
                chip_params1.user_sample_type = t.user_sample_type;
                double n1;
                double s1;
                conclusions.pos_item res1;
                bool is_ignore_control_limits = false;
                bool is_control_signal_ok = true;
                // Same call shape as the qualitative loop: s before n for each channel, fixed
                // control flags, and only res1.conclusion compared.
                test_conclusion.calculate_positivity_allelic_discrimination(t.s1, t.n1, t.s2, t.n2, is_control_signal_ok, chip_params1, out s1, out n1, out res1, is_ignore_control_limits);
                if (res1.conclusion != t.conc)
                {
                    dev1.RunLog("test " + index.ToString() + " failed!");
                    return false;
                }
                else
                {
                    dev1.RunLog("test " + index.ToString() + " passed");
                }
            }
            return res;
        }       


        /// <summary>
        /// Checks the three-channel method with the interpretation set to independent. A row passes
        /// only if the call returns error_code.ok and both conclusions match.
        /// </summary>
        public bool conclusion_test_multiplex_independent()
        {
            bool res = true;

            // The rows form a 3 by 2 by 3 grid: first channel 29000, 30000 or 38000; second 40000
            // or 42500; third 36000, 42000 or 45000. pcr_inhibition is expected for both only when
            // the second is 40000, the first is 29000 or 30000 and the third is 36000 or 42000.
            // Otherwise conc follows the first channel alone (29000 negative, 30000 borderline,
            // 38000 positive), and conc2 follows the third alone (36000 negative, 42000
            // borderline, 45000 positive).
            test_item_mpx[] arr_tests = new test_item_mpx[]
            {
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 45000, e_conclusion.negative, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 45000, e_conclusion.borderline, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 36000, e_conclusion.positive, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 42000, e_conclusion.positive, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 42000, e_conclusion.negative, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 45000, e_conclusion.negative, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 36000, e_conclusion.borderline, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 45000, e_conclusion.borderline, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 36000, e_conclusion.positive, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 42000, e_conclusion.positive, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive)

            };

            // The limits match the two-channel tables, with label 3 raw limits added; the third
            // channel's values, 36000 to 100000, lie within them.
            chip_params chip_params1 = new chip_params();
            chip_params1.expr1 = "#S*100/#N";
            chip_params1.expr2 = "#S*100/#N";
            chip_params1.raw_data_low_limit_label1 = 1500;
            chip_params1.raw_data_low_limit_label2 = 2300;
            chip_params1.raw_data_low_limit_label3 = 2300;
            chip_params1.raw_data_high_limit_label1 = 200000;
            chip_params1.raw_data_high_limit_label2 = 350000;
            chip_params1.raw_data_high_limit_label3 = 350000;
            chip_params1.analyte_type1 = "Salmonella";
            chip_params1.label1_failed_limit = 120;
            chip_params1.label2_failed_limit = 140;
            chip_params1.label3_failed_limit = 100;
            chip_params1.higher_limit_label1 = 35;
            chip_params1.higher_limit_label2 = 42;
            chip_params1.higher_limit_label3 = 42;
            // This is the only setting that differs among the three multiplex tables, whose rows
            // use identical inputs. Comparing the tables row by row therefore shows what each
            // interpretation changes.
            chip_params1.ma_interpretation = assay.e_multiplex_assay_interpretation.independent;


            // A fresh instance for this table, so nothing carries over from the two-channel
            // tables.
            conclusions.conclusion test_conclusion = new conclusions.conclusion(dev1);
            foreach (test_item_mpx t in arr_tests)
            {
                int index = Array.IndexOf(arr_tests, t);
                chip_params1.user_sample_type = t.user_sample_type;
                double n1;
                double s1;
                double ch_control_sum;
                conclusions.pos_item res1;
                bool is_ignore_control_limits = false;
                bool is_control_signal_ok = true;
                // ch_control_sum, s1 and n1 are received but not checked.
                var res_multiplex = test_conclusion.calculate_positivity_multiplex(t.s1, t.n1, t.s2, t.n2, t.s3, t.n3, is_control_signal_ok, chip_params1, out s1, out n1, out ch_control_sum, out res1, is_ignore_control_limits);
                // A non-ok error code fails the row even when both conclusions match.
                if (res_multiplex != error.error_code.ok ||  res1.conclusion != t.conc || res1.conclusion2 != t.conc2)
                {
                    dev1.RunLog("test " + index.ToString() + " failed!");
                    return false;
                }
                else
                {
                    dev1.RunLog("test " + index.ToString() + " passed");
                }
            }
            return res;
        }
        /// <summary>
        /// Same procedure as the independent table, with the interpretation set to both_positive.
        /// </summary>
        public bool conclusion_test_multiplex_both_positive()
        {
            bool res = true;

            // Uses the same 18 inputs as the independent table, with the pcr_inhibition rows
            // unchanged. Elsewhere both conclusions are equal and take the lower of the two
            // independent results, ranking negative below borderline below positive. For example,
            // 38000/40000/36000 is positive and negative under independent and expects negative
            // here, while 38000/40000/42000 is positive and borderline and expects borderline.
            test_item_mpx[] arr_tests = new test_item_mpx[]
            {
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 45000, e_conclusion.negative, e_conclusion.negative),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 45000, e_conclusion.borderline, e_conclusion.borderline),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 36000, e_conclusion.negative, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 42000, e_conclusion.negative, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 45000, e_conclusion.negative, e_conclusion.negative),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 45000, e_conclusion.borderline, e_conclusion.borderline),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive)

            };

            chip_params chip_params1 = new chip_params();
            chip_params1.expr1 = "#S*100/#N";
            chip_params1.expr2 = "#S*100/#N";
            chip_params1.raw_data_low_limit_label1 = 1500;
            chip_params1.raw_data_low_limit_label2 = 2300;
            chip_params1.raw_data_low_limit_label3 = 2300;
            chip_params1.raw_data_high_limit_label1 = 200000;
            chip_params1.raw_data_high_limit_label2 = 350000;
            chip_params1.raw_data_high_limit_label3 = 350000;
            chip_params1.analyte_type1 = "Salmonella";
            chip_params1.label1_failed_limit = 120;
            chip_params1.label2_failed_limit = 140;
            chip_params1.label3_failed_limit = 100;
            chip_params1.higher_limit_label1 = 35;
            chip_params1.higher_limit_label2 = 42;
            chip_params1.higher_limit_label3 = 42;
            // Switches the combination rule only; every limit above is identical to the
            // independent table.
            chip_params1.ma_interpretation = assay.e_multiplex_assay_interpretation.both_positive;


            conclusions.conclusion test_conclusion = new conclusions.conclusion(dev1);
            foreach (test_item_mpx t in arr_tests)
            {
                int index = Array.IndexOf(arr_tests, t);
                chip_params1.user_sample_type = t.user_sample_type;
                double n1;
                double s1;
                double ch_control_sum;
                conclusions.pos_item res1;
                bool is_ignore_control_limits = false;
                bool is_control_signal_ok = true;
                var res_multiplex = test_conclusion.calculate_positivity_multiplex(t.s1, t.n1, t.s2, t.n2, t.s3, t.n3, is_control_signal_ok, chip_params1, out s1, out n1, out ch_control_sum, out res1, is_ignore_control_limits);
                // Same pass condition as the independent loop: ok error code and both conclusions
                // equal to the row's values.
                if (res_multiplex != error.error_code.ok || res1.conclusion != t.conc || res1.conclusion2 != t.conc2)
                {
                    dev1.RunLog("test " + index.ToString() + " failed!");
                    return false;
                }
                else
                {
                    dev1.RunLog("test " + index.ToString() + " passed");
                }
            }
            // Reached only when all 18 rows matched.
            return res;
        }

        /// <summary>
        /// Same procedure as the other multiplex tables, with the interpretation set to
        /// either_positive.
        /// </summary>
        public bool conclusion_test_multiplex_either_positive()
        {
            bool res = true;            

            // The inputs and pcr_inhibition rows again match the independent table. Elsewhere both
            // conclusions are equal and take the higher of the two independent results. For
            // example, 29000/40000/45000 is negative and positive under independent and expects
            // positive here. Likewise, 29000/42500/42000 is negative and borderline and expects
            // borderline.
            test_item_mpx[] arr_tests = new test_item_mpx[]
            {
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 36000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 42000, e_conclusion.pcr_inhibition, e_conclusion.pcr_inhibition),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 36000, e_conclusion.positive, e_conclusion.positive),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 42000, e_conclusion.positive, e_conclusion.positive),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  40000, 100000, 45000, e_conclusion.positive, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 36000, e_conclusion.negative, e_conclusion.negative),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 29000, 100000,  42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 36000, e_conclusion.borderline, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 42000, e_conclusion.borderline, e_conclusion.borderline),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 30000, 100000,  42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive),

                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 36000, e_conclusion.positive, e_conclusion.positive),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 42000, e_conclusion.positive, e_conclusion.positive),
                new test_item_mpx(e_user_sample_type.unknown_qualitative, 100000, 38000, 100000,  42500, 100000, 45000, e_conclusion.positive, e_conclusion.positive)

            };

            chip_params chip_params1 = new chip_params();
            chip_params1.expr1 = "#S*100/#N";
            chip_params1.expr2 = "#S*100/#N";
            chip_params1.raw_data_low_limit_label1 = 1500;
            chip_params1.raw_data_low_limit_label2 = 2300;
            chip_params1.raw_data_low_limit_label3 = 2300;
            chip_params1.raw_data_high_limit_label1 = 200000;
            chip_params1.raw_data_high_limit_label2 = 350000;
            chip_params1.raw_data_high_limit_label3 = 350000;
            chip_params1.analyte_type1 = "Salmonella";
            chip_params1.label1_failed_limit = 120;
            chip_params1.label2_failed_limit = 140;
            chip_params1.label3_failed_limit = 100;
            chip_params1.higher_limit_label1 = 35;
            chip_params1.higher_limit_label2 = 42;
            chip_params1.higher_limit_label3 = 42;
            // The last of the three interpretation values checked; it is the only difference from
            // the other multiplex parameter blocks.
            chip_params1.ma_interpretation = assay.e_multiplex_assay_interpretation.either_positive;


            conclusions.conclusion test_conclusion = new conclusions.conclusion(dev1);
            foreach (test_item_mpx t in arr_tests)
            {
                int index = Array.IndexOf(arr_tests, t);
                chip_params1.user_sample_type = t.user_sample_type;
                double n1;
                double s1;
                double ch_control_sum;
                conclusions.pos_item res1;
                bool is_ignore_control_limits = false;
                bool is_control_signal_ok = true;
                // Same call as the other multiplex loops; only the error code and the two
                // conclusions in res1 are examined.
                var res_multiplex = test_conclusion.calculate_positivity_multiplex(t.s1, t.n1, t.s2, t.n2, t.s3, t.n3, is_control_signal_ok, chip_params1, out s1, out n1, out ch_control_sum, out res1, is_ignore_control_limits);
                if (res_multiplex != error.error_code.ok || res1.conclusion != t.conc || res1.conclusion2 != t.conc2)
                {
                    dev1.RunLog("test " + index.ToString() + " failed!");
                    return false;
                }
                else
                {
                    dev1.RunLog("test " + index.ToString() + " passed");
                }
            }
            // Reached only when every row returned ok and matched both expected conclusions.
            return res;
        }        

    }
}
