/*
 * Carries one expected-result row: n/s values for two pairs, a sample type, the expected
 * conclusion and an expected e_qc_result, all public fields set once by the constructor. Code
 * inside class test sees its own nested test_item instead.
 */
using measure.conclusions;

namespace measure
{
    public class test_item
    {
        public double n1;
        public double s1;
        public double n2;
        public double s2;
        public e_conclusion conc;
        public e_user_sample_type user_sample_type;
        public e_qc_result qc_result;
        public test_item(e_user_sample_type p_user_sample_type, double p_n1, double p_s1, double p_n2, double p_s2, e_conclusion p_conc, e_qc_result p_qc_result)
        {
            user_sample_type = p_user_sample_type;
            n1 = p_n1;
            s1 = p_s1;
            n2 = p_n2;
            s2 = p_s2;
            conc = p_conc;
            qc_result = p_qc_result;
        }
    }    
}
