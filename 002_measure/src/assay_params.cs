/*
 * Holds the parameters for one assay run: a chip_params entry for each chip slot, the qec and qoc
 * results, optical parameters and a leakage correction. The constructor gives every field its
 * starting value.
 */
namespace measure
{
    public class assay_params
    {
        public enum limit
        {
            /// <summary>
            /// Fixes the length of chip_tab and the bound of the constructor loop, so changing it
            /// changes both together.
            /// </summary>
            max_chips       = 4,

        } // end limit

        public enum assay_type
        {
            not_defined             = 0,
            qualitative             = 1,
            quantitative            = 2,
            allelic_discrimination  = 3,
            multiplex               = 4,
            standby                 = 5,
            electronic_check        = 6,
            optical_check           = 7,
            cleaning                = 8,
            qualitative_special     = 9,
            real_time               = 10,

        } // end assay_type

        public chip_params[] chip_tab;
        public measure.conclusions.e_quick_ec_result qec_result;
        public measure.conclusions.e_quick_oc_result qoc_result;
        public optical_parameters oc_params;
        public measure.conclusions.leakage_correction leakage_correction1;

        /*-----+----------------------------------------------------------*/
        /*     | assay_params constructor                                 */
        /*-----+----------------------------------------------------------*/
        public assay_params()
        {
            // Each slot is filled right after the array is made, so no chip_tab entry is null
            // after construction.
            chip_tab = new chip_params[(int)assay_params.limit.max_chips];

            for ( int n_chip = 0; n_chip < (int)assay_params.limit.max_chips; n_chip++ )
            {
                chip_tab[n_chip] = new chip_params();
            }
            // Both results start as no_result until a later step sets them.
            qec_result = measure.conclusions.e_quick_ec_result.qec_no_result;
            qoc_result = measure.conclusions.e_quick_oc_result.qoc_no_result;

            oc_params = new optical_parameters();
            // Stays null until something assigns it, so any reader must handle null.
            leakage_correction1 = null;
        } // end assay_params constructor

    } // end class assay_params
} // end namespace
