namespace measure.conclusions
{
    /// <summary>
    /// not_defined is 0, so it is the default value of an unset field.
    /// </summary>
    public enum e_conclusion
    {
        not_defined,
        positive,
        negative,
        borderline,
        pcr_inhibition,
        failed,
        gt_11,
        gt_12,
        gt_22,
        pos_rif_neg_inh_neg,
        pos_rif_pos_inh_neg,
        pos_rif_neg_inh_pos
    }

    /// <summary>
    /// no_result is 0, so it is the default.
    /// </summary>
    public enum e_oc_result
    {
        no_result,
        passed,
        failed,
        warning,
    }

    public enum e_positivity { not_defined, positive, negative, borderline, failed }

    /// <summary>
    /// No value is 0; qec_no_result comes after qec_failed and gets 3.
    /// </summary>
    public enum e_quick_ec_result
    {
        qec_passed = 1,
        qec_failed = 2,
        qec_no_result,
    }

    /// <summary>
    /// Numbered like e_quick_ec_result: QC_no_result is 3 and no value is 0.
    /// </summary>
    public enum e_qc_result
    {
        QC_passed = 1,
        QC_failed = 2,
        QC_no_result,
    }

    /// <summary>
    /// qoc_no_result is 3, so a zero-initialised field matches no named value.
    /// </summary>
    public enum e_quick_oc_result
    {
        qoc_passed = 1,
        qoc_failed = 2,
        qoc_no_result,
    }

    public enum e_user_sample_type
    {
        not_defined,
        unknown_qualitative,
        unknown_ad,
        negative_ctrl,
        positive_ctrl,
        electronic_control,
        dummy,
        gt_11_control,
        gt_12_control,
        gt_22_control,
        optical_check,
        cleaning,
        control_sample,
        blank,
        both_tb_pos,
        both_tb_rif_pos,
        both_tb_inh_pos,
    }

    /// <summary>
    /// The result an electronic check stores: the e_conclusion values positive (passed) and
    /// failed (no chip insert seen).
    /// </summary>
    public enum e_ec_qc_result
    {
        passed = e_conclusion.positive,
        no_insert = e_conclusion.failed,
    }

    /// <summary>
    /// The label whose value a multiplex report shows: label 1, label 3, or none.
    /// </summary>
    public enum e_labels_selected
    {
        none = 0,
        lab1 = 1,
        lab3 = 3,
    }

    /// <summary>
    /// The leakage correction an assay_params may carry; assay_params sets none.
    /// </summary>
    public class leakage_correction
    {
    }

    /// <summary>
    /// One row of a multiplex label selection table: the three label positivities and the label
    /// (an e_labels_selected value) whose value is shown for them.
    /// </summary>
    public class label_select_multiplex
    {
        public e_positivity label1_pos;
        public e_positivity label2_pos;
        public e_positivity label3_pos;
        public int label;

        public label_select_multiplex(e_positivity p_label1_pos, e_positivity p_label2_pos, e_positivity p_label3_pos, int p_label)
        {
            label1_pos = p_label1_pos;
            label2_pos = p_label2_pos;
            label3_pos = p_label3_pos;
            label = p_label;
        }
    }
}
