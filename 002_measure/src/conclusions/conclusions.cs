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
        gt_22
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
    }
}
