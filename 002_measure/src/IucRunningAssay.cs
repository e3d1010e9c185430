/*
 * Contract for the panel that shows a running assay: per-chip sample names, barcodes and analytes,
 * run number and status, remaining time, results and LIS messages. Five per-chip methods take a
 * count n_chips together with a chip_params array, while enabling and disabling sample names take
 * the count alone.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace measure
{
    public interface IucRunningAssay
    {
        void                            clear_remaining_time();
        void                            clear_remaining_time_end();
        void                            clear_results();
        void                            disable_lacked_barcodes(int n_chips, chip_params[] chip_tab);
        void                            disable_sample_names(int n_chips);
        void                            enable_sample_names(int n_chips);
        void                            get_sample_names(int n_chips, chip_params[] chip_tab);
        void                            HandleLisAfterSuccessfulRun();
        void                            hide_unused_chips(int n_chips, chip_params[] chip_tab);
        void                            select_close_button();
        void                            set_position_invoke(bool initial, assay_params asp);
        /// <summary>
        /// Takes an estimate and a remaining time, both in seconds as doubles.
        /// </summary>
        void                            set_remaining_time(double estimate_s, double remaining_s);
        void                            set_result(string result, bool failed_result);
        void                            set_run_number(string run_number);
        void                            set_run_status(string status);
        void                            set_sample_names(int n_chips, chip_params[] chip_tab, assay_params asp1, bool run_ended);
        /// <summary>
        /// withRetryButton says whether a retry button goes with the LIS text.
        /// </summary>
        void                            ShowLisInfoText(string text, bool withRetryButton);
        void                            show_analytes(int n_chips, chip_params[] chip_tab);
        /// <summary>
        /// Results are shown from the assay_params together with a list of conclusions.pos_item
        /// entries.
        /// </summary>
        void                            show_results(assay_params asp, List<conclusions.pos_item> positivity_list);
        void                            update_interrupt_button(DeviceAssayStatus run_status);
    }
}
