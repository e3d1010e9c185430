/*
 * Contract for one instrument: queuing calls, running assays, cleaning and checks, moving the
 * sled, reporting status and writing run logs. Many commands take a single object parameter and
 * return nothing, which fits the call_func_d delegate, so they can be passed as callbacks. Queued
 * work is given either as an Action or as a func_call.e_function value, with an optional parameter
 * and reset flag. GetTabPage and GetUcDevice give the UI parts tied to the instrument.
 */
using System;
using System.Collections.Generic;
using Crownwood.DotNetMagic.Controls;

namespace measure
{
    public interface IDevice
    {
        void                        abort_cleaning();
        void                        add_test_data_to_db(object param);
        void                        add_test_data_to_db_ad_sub(List<test_item> test_tab);
        void                        add_test_data_to_db_multiplex_sub(List<test_item_mpx> test_tab);
        /// <summary>
        /// add_test_data_to_db has three list variants for plain, ad and multiplex test items, and
        /// only the multiplex one takes test_item_mpx instead of test_item.
        /// </summary>
        void                        add_test_data_to_db_sub(List<test_item> test_tab);
        void                        break_run();
        void                        CheckForTemperatureErrors(string logMessage);
        void                        close_usb_device(object param);
        void                        enable_lid_checking(object param);
        void                        exit(object param);
        DeviceStatus                GetDeviceStatus();
        TabPage                     GetTabPage();
        ucDevice2                   GetUcDevice();
        void                        get_auto_eject(object param);
        void                        get_enable_lid_checking(object param);
        void                        get_parameters(out List<string> parameter_list);
        void                        handle_result(assay_result assayResult, error.error_code error1, string error_msg);
        /// <summary>
        /// Returns an error.error_code and hands back an assay_result through the out parameter,
        /// the same two types that handle_result takes.
        /// </summary>
        error.error_code            handle_run_assay_instrument(node assay_tree, assay_params asp, out assay_result assayResult);
        bool                        IsDemoAssay();
        bool                        is_assay_running();
        bool                        is_connected();
        bool                        is_idle();
        void                        LogGeneralData();
        void                        manual_sample_info_ok();
        void                        move_sled(object param);
        void                        move_sled_down(object param);
        void                        move_sled_left(object param);
        void                        move_sled_right(object param);
        void                        move_sled_up(object param);
        bool                        port_active();
        void                        queue_call(Action a);
        void                        queue_call(func_call.e_function function);
        void                        queue_call(func_call.e_function function, object param);
        /// <summary>
        /// The widest queue_call overload adds a reset flag to the function value and its
        /// parameter.
        /// </summary>
        void                        queue_call(func_call.e_function func, object param, bool reset);
        /// <summary>
        /// Gives the time left in seconds, the unit that IucRunningAssay.set_remaining_time uses
        /// for its remaining_s argument.
        /// </summary>
        double                      remaining_assay_time_s();
        void                        RunAssayAndWriteLogFile(object param);
        void                        RunLog(string msg);
        void                        RunLogError(string msg);
        /// <summary>
        /// Of the two run_assay overloads, this one returns bool from a start type alone, and the
        /// next also takes an assay id and returns an error.error_code.
        /// </summary>
        bool                        run_assay(device.assay_start_type start_type);
        error.error_code            run_assay(string assay_id, device.assay_start_type start_type1);
        void                        run_assay_sequence_instrument(object param);
        void                        run_cleaning(object param);
        void                        run_ec(object param);
        void                        run_oc(object param);
        void                        run_standby(object param);
        void                        save_parameters(object param);
        void                        send_command(object param);
        void                        SetDeviceStatus(DeviceStatus status);
        void                        set_auto_eject(object param);
        void                        set_ftdi(object param);
        void                        set_instrument_name(object param);
        void                        set_last_click(DeviceClick cl);
        void                        set_test_row(List<test_ds.testRow> test_rows);
        void                        start_thread();
        void                        test(object param);
        bool                        thread_is_running();
        double                      UpdateAndGetHeaterErrorInC();
        void                        wait_user_click();
        /// <summary>
        /// Overload of wait_user_click with a time limit given in seconds.
        /// </summary>
        void                        wait_user_click(int timeoutInSeconds);
    }
}
