/*
 * Defines numeric error codes and turns each one into a short fixed English message. The enum and
 * the message function are kept in step by hand. Each member except unknown_error has its own
 * branch, and anything else falls through to the generic text.
 */
using System;
using System.Linq;

namespace measure
{
    public class error
    {
        /// <summary>
        /// Every member has an explicit value, so casting between int and error_code keeps the same
        /// meaning even if members are reordered or new ones are inserted in the middle. ok is 0,
        /// and the values run without gaps up to unknown_error at 28.
        /// </summary>
        public enum error_code
        {
            ok = 0,
            busy = 1,
            no_response_from_device = 2,
            menu_problem = 3,
            load_protocol_failed = 4,
            test_status = 5,
            timeout = 6,
            error_prompt = 7,
            break_requested = 8,
            measurement_not_found = 9,
            open_com_port_failed = 10,
            assay_parameter_error = 11,
            already_in_standby_mode = 12,
            not_in_standby_mode = 13,
            device_error = 14,
            not_enough_measurements = 15,
            xml_read_failed = 16,
            protocol_not_found = 17,
            expression_evaluation_failed = 18,
            not_enough_measurement_results = 19,
            invalid_result_line = 20,
            lid_open = 21,
            quantitative_assay_not_supported = 22,
            invalid_assay_type = 23,
            exception = 24,
            chip_does_not_exist = 25,
            conclusion_error = 26,
            incompatible_assay_types = 27,
            unknown_error = 28
        };

        /// <summary>
        /// Tests err against each member in turn and returns the text of the first match; the order
        /// of the branches does not change the result, because every branch tests a distinct
        /// member.
        /// </summary>
        public static string error_msg(error_code err)
        {
            if (err == error_code.ok)
            {
                return "Ok";
            }
            // This if starts a new chain, but because the ok branch returns, the result is the
            // same as with an else-if.
            if (err == error_code.busy)
            {
                return "Busy";
            }
            else if (err == error_code.load_protocol_failed)
            {
                return "Load protocol failed";
            }
            else if (err == error_code.no_response_from_device)
            {
                return "No response from device";
            }
            else if (err == error_code.menu_problem)
            {
                return "Menu problem";
            }
            else if (err == error_code.test_status)
            {
                return "Device in test status";
            }
            else if (err == error_code.timeout)
            {
                return "Communication protocol timeout";
            }
            else if (err == error_code.error_prompt)
            {
                // error_prompt and device_error give similar texts, "Device error" and "Device
                // reported error", so only the code, not the message, tells them apart.
                return "Device error";
            }
            else if (err == error_code.break_requested)
            {
                // This is the only message written as a full sentence ending in a period; the
                // others are short phrases.
                return "The assay run was interrupted by the user.";
            }
            else if (err == error_code.measurement_not_found)
            {
                return "Measurement not found";
            }
            else if (err == error_code.open_com_port_failed)
            {
                return "Serial port open failed";
            }
            else if (err == error_code.assay_parameter_error)
            {
                return "Assay parameter error";
            }
            else if (err == error_code.already_in_standby_mode)
            {
                return "Already in standby mode";
            }
            else if (err == error_code.not_in_standby_mode)
            {
                return "Not in standby mode";
            }
            else if (err == error_code.device_error)
            {
                return "Device reported error";
            }
            else if (err == error_code.not_enough_measurements)
            {
                return "Not enough measurements";
            }
            else if (err == error_code.xml_read_failed)
            {
                return "Xml read failed. Analyte or assay parameter nonreadable.";
            }
            else if (err == error_code.protocol_not_found)
            {
                return "Protocol not found";
            }
            else if (err == error_code.expression_evaluation_failed)
            {
                // The text for expression_evaluation_failed names C# manipulation in the assay
                // manager instead of repeating the member name.
                return "C# manipulation in assay manager contains errors";
            }
            else if (err == error_code.not_enough_measurement_results)
            {
                return "Not enough measurement results";
            }
            else if (err == error_code.invalid_result_line)
            {
                return "Invalid result line. Impossible label or cycle number";
            }
            else if (err == error_code.lid_open)
            {
                return "Lid open";
            }
            else if (err == error_code.quantitative_assay_not_supported)
            {
                return "Quantitative assay type not supported";
            }
            else if (err == error_code.invalid_assay_type)
            {
                return "Invalid assay type number. The assay type does not exist";
            }
            else if (err == error_code.incompatible_assay_types) {
                return "Incompatible assay types";
            }
            else if (err == error_code.exception)
            {
                return "Exception";
            }
            else if (err == error_code.chip_does_not_exist)
            {
                return "Chip does not exist";
            }
            else if (err == error_code.conclusion_error)
            {
                return "Error in conclusion logic";
            }
            // Reached for unknown_error and for any integer cast to error_code that has no member,
            // such as (error_code)99; no exception is thrown.
            return "Unknown error";
        }
    }
}
