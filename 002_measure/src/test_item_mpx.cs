/*
 * Holds one test item's six double values (n1, s1 through n3, s3) together with two conclusions,
 * two user sample types and two QC results, all as public mutable fields. Both constructors only
 * store their arguments, and they differ only in whether the second sample type is passed
 * separately or copied from the first.
 */
using measure.conclusions;

namespace measure {
    public class test_item_mpx {
        public double n1;
        public double s1;
        public double n2;
        public double s2;
        public double n3;
        public double s3;
        public e_conclusion conc;
        public e_conclusion conc2;
        public e_user_sample_type user_sample_type;
        public e_user_sample_type user_sample_type2;
        public e_qc_result qc_result1;
        public e_qc_result qc_result2;

        /// <summary>
        /// Use this when both sample types are the same: user_sample_type2 receives
        /// p_user_sample_type, so the two fields start out equal.
        /// </summary>
        public test_item_mpx(e_user_sample_type p_user_sample_type,
            double p_n1, double p_s1, double p_n2, double p_s2, double p_n3, double p_s3, e_conclusion p_conc, e_conclusion p_conc2, e_qc_result p_qc_result1, e_qc_result p_qc_result2) {
            user_sample_type = p_user_sample_type;
            user_sample_type2 = p_user_sample_type;
            n1 = p_n1;
            s1 = p_s1;
            n2 = p_n2;
            s2 = p_s2;
            n3 = p_n3;
            s3 = p_s3;
            conc = p_conc;
            conc2 = p_conc2;
            qc_result1 = p_qc_result1;
            qc_result2 = p_qc_result2;
        }

        /// <summary>
        /// Use this when the two sample types differ; every other argument is stored exactly as in
        /// the single-type constructor.
        /// </summary>
        public test_item_mpx(e_user_sample_type p_user_sample_type, e_user_sample_type p_user_sample_type2,
            double p_n1, double p_s1, double p_n2, double p_s2, double p_n3, double p_s3, e_conclusion p_conc, e_conclusion p_conc2, e_qc_result p_qc_result1, e_qc_result p_qc_result2) {
            user_sample_type = p_user_sample_type;
            user_sample_type2 = p_user_sample_type2;
            n1 = p_n1;
            s1 = p_s1;
            n2 = p_n2;
            s2 = p_s2;
            n3 = p_n3;
            s3 = p_s3;
            conc = p_conc;
            conc2 = p_conc2;
            qc_result1 = p_qc_result1;
            qc_result2 = p_qc_result2;
        }
    }
}
