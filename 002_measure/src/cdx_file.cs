namespace measure
{
    /// <summary>
    /// Layout of the report files.
    /// </summary>
    public class cdx_file
    {
        /// <summary>
        /// The columns of the two-row multiplex (triplex and both-special) report rows, 1-based
        /// as the report_file RPT_QC_* columns.
        /// </summary>
        public enum evite_mpxt_report_columns
        {
            run_number = 1,
            operator_name,
            sample_name,
            instrument_name,
            position,
            lot_id,
            chip_serial,
            sample_type,
            exp_date,
            notes,
            analyte,
            result_text,
            pd,
            dd,
            evaluation,
            __last_evite_col_enum = evaluation
        }
    }
}
