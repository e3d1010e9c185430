namespace measure {
    /// <summary>
    /// These defaults stay in effect until read is called.
    /// </summary>
    public class configuration_obj {

        public int timeout_Normal = 0;
        public int timeout_StandBy = 60;

        public int rack_size = 4;
        public bool enable_expired_assays = true;

        // Enable failed QC assays.  Failed QC assays have run over the QC limit 
        // since the assay'd last passed QC.
        public bool enable_failed_qc_assays = true;

        // Enable failed QC period.  Number of days since the assay last passed QC.
        public int passed_qc_since = 10;

        /// <summary>
        /// Copies the stored values from conf1.row. rack_size is not read and always keeps its
        /// default of 4.
        /// </summary>
        public void read(configuration conf1) {
            timeout_StandBy = conf1.row.timeout_StandBy;
            enable_expired_assays = conf1.row.enable_expired_assays;
            enable_failed_qc_assays = conf1.row.enable_failed_qc_assays;
            passed_qc_since = conf1.row.passed_qc_since;
            timeout_Normal = conf1.row.timeout_Normal;
        }
    }
}
