/*
 * Holds one queued operation for a device: either a named e_function with its parameter and reset
 * flag, or an arbitrary Action. The call methods later run it against an IDevice. Each enum member
 * maps to the matching IDevice method, which is wrapped in a call_func_d and given the stored
 * parameter. Dispatch uses the function passed in, and call(dev) takes that function from the
 * stored field.
 */
using System;
using Belnetor.GenomEraCDX;

namespace measure
{
    public class func_call
    {        
        /// <summary>
        /// The explicit numbers fix each member's integer value. set_service_mode has no branch in
        /// call, so a func_call holding it does nothing when run.
        /// </summary>
        public enum e_function
        {
            exit = 0,
            add_test_data_to_db = 1,
            set_ftdi = 2,
            run_assay_sequence_instrument = 3,
            close_usb_device = 4,
            run_ec = 5,
            run_oc = 6,
            run_cleaning = 7,
            set_instrument_name = 8,
            save_parameters = 9,
            move_sled_up = 10,
            move_sled_down = 11,
            move_sled_left = 12,
            move_sled_right = 13,
            set_auto_eject = 14,
            get_auto_eject = 15,
            enable_lid_checking = 16,
            get_enable_lid_checking = 17,
            move_sled = 18,
            set_service_mode = 19,
            altAction = 20
        }
        e_function function;
        object param;
        bool reset;
        Action altAction;

        /// <summary>
        /// Builds an entry that only runs the given action; param stays null and reset stays false.
        /// </summary>
        public func_call(Action altAction)
        {
            this.altAction = altAction;
            function = e_function.altAction;
        }

        public func_call(e_function function_p, object param_p, bool reset_p)
        {
            function = function_p;
            param = param_p;
            reset = reset_p;
        }

        /// <summary>
        /// Each test is a separate if, not an else-if, but every branch checks a different member,
        /// so at most one runs. A member without a branch, such as set_service_mode, is ignored
        /// without error. Passing a p_function different from the stored one runs that operation
        /// with the stored param.
        /// </summary>
        public void call(IDevice dev, e_function p_function)
        {
            if (p_function == e_function.altAction)
            {
                // altAction is set only by the Action constructor; reaching here on an entry built
                // with the other constructor invokes a null delegate and throws
                // NullReferenceException.
                altAction();
            }
            if (p_function == e_function.exit)
            {
                new call_func_d(dev.exit)(param);              
            }            
            if (p_function == e_function.close_usb_device)
            {
                new call_func_d(dev.close_usb_device)(param);
            }
            if (p_function == e_function.add_test_data_to_db)
            {
                new call_func_d(dev.add_test_data_to_db)(param);
            }
            if (p_function == e_function.set_ftdi)
            {
                new call_func_d(dev.set_ftdi)(param);
            }
            if (p_function == e_function.run_assay_sequence_instrument)
            {
                // This member runs RunAssayAndWriteLogFile, not a method named after the enum
                // member.
                new call_func_d(dev.RunAssayAndWriteLogFile)(param);
            }
            if (p_function == e_function.run_ec)
            {
                new call_func_d(dev.run_ec)(param);
            }
            if (p_function == e_function.run_oc)
            {
                new call_func_d(dev.run_oc)(param);
            }
            if (p_function == e_function.run_cleaning)
            {
                new call_func_d(dev.run_cleaning)(param);
            }
            if (p_function == e_function.set_instrument_name)
            {
                new call_func_d(dev.set_instrument_name)(param);
            }
            if (p_function == e_function.save_parameters)
            {
                new call_func_d(dev.save_parameters)(param);
            }
            if (p_function == e_function.move_sled_up)
            {
                new call_func_d(dev.move_sled_up)(param);
            }
            if (p_function == e_function.move_sled_down)
            {
                new call_func_d(dev.move_sled_down)(param);
            }
            if (p_function == e_function.move_sled_left)
            {
                new call_func_d(dev.move_sled_left)(param);
            }
            if (p_function == e_function.move_sled_right)
            {
                new call_func_d(dev.move_sled_right)(param);
            }
            if (p_function == e_function.set_auto_eject)
            {
                new call_func_d(dev.set_auto_eject)(param);
            }
            if (p_function == e_function.get_auto_eject)
            {
                new call_func_d(dev.get_auto_eject)(param);
            }
            if (p_function == e_function.enable_lid_checking)
            {
                new call_func_d(dev.enable_lid_checking)(param);
            }
            if (p_function == e_function.get_enable_lid_checking)
            {
                new call_func_d(dev.get_enable_lid_checking)(param);
            }
            if (p_function == e_function.move_sled)
            {
                new call_func_d(dev.move_sled)(param);
            }
        }

        /// <summary>
        /// Runs the function chosen at construction; for an Action entry this runs the action.
        /// </summary>
        public void call(IDevice dev)
        {
            call(dev, function);
        }
        
    }
}
