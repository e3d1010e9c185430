/*
 * Decodes a 10-character chip barcode into lot number, chip serial number and sample type. decode
 * first tries the newer layout, recognised by its last digit, and otherwise falls back to the
 * older split of 5 lot characters, 4 serial characters and one sample-type digit that must be one
 * of a few accepted types. Main decodes two sample codes and discards the results.
 */
using System;

namespace measure
{
    public class chip_barcode
    {
        public string lot_number;
        public string chip_serial_number;
        public e_sample_type sample_type;

        public string barcode;

        public bool defined;
        public bool exists;

        public chip_barcode()
        {
            lot_number = "";
            chip_serial_number = "";
            sample_type = e_sample_type.unknown;

            barcode = "";

            defined = false;
            exists = false;
        }

        public enum error {ok, wrong_string_length, unknown_sample_type, empty_barcode}
        /// <summary>
        /// Clears the decoded fields first, so a failed decode never leaves values from an earlier
        /// code. An empty string reports empty_barcode, and any other length but 10 reports
        /// wrong_string_length.
        /// </summary>
        public error decode(string code)
        {
            lot_number = "";
            chip_serial_number = "";
            sample_type = e_sample_type.unknown;
            if (code.Length != 10)
            {
                defined = false;
                chip_serial_number = "";
                if (code.Length == 0)
                    return error.empty_barcode;

                return error.wrong_string_length;
            }

            // A match on the newer layout has already filled all the fields.
            if (DecodeChipTypeV2(code))
                return error.ok;

            lot_number = code.Substring(0, 5);
            chip_serial_number = code.Substring(5, 4);
            string sample = code.Substring(9, 1);
            // A non-digit last character is reported as an unknown sample type.
            int sample_value;
            if (!int.TryParse(sample, out sample_value))
            {
                defined = false;
                return error.unknown_sample_type;
            }
            // The digit is cast straight to the enum and then checked against the accepted types;
            // anything else resets the type to unknown.
            sample_type = (e_sample_type)sample_value;

            if ((sample_type != e_sample_type.cleaning) &&
                (sample_type != e_sample_type.optical_check) &&
                (sample_type != e_sample_type.electronic_control) &&
                (sample_type != e_sample_type.unknown) &&
                (sample_type != e_sample_type.dummy))
            {
                defined = false;
                sample_type = e_sample_type.unknown;
                return error.unknown_sample_type;
            }
            else
            {
                return error.ok;
            }
        }

        /// <summary>
        /// Returns true only when the last digit converts to unknown_v2. The first 4 digits plus
        /// 26000 then give the lot and characters 4 to 8 the serial, so "0123" followed by "45678"
        /// yields lot 26123 and serial 45678. Parse errors return false, leaving the code to the
        /// older layout.
        /// </summary>
        private bool DecodeChipTypeV2(string code)
        {
            try
            {
                sample_type = (e_sample_type)int.Parse(code.Substring(9, 1));
                if (sample_type == e_sample_type.unknown_v2)
                {
                    sample_type = e_sample_type.unknown;
                    lot_number = (26000 + int.Parse(code.Substring(0, 4))).ToString();
                    chip_serial_number = code.Substring(4, 5);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void Main()
        {
            chip_barcode bc1 = new chip_barcode();
            bc1.decode("0012001232");

            chip_barcode bc2 = new chip_barcode();
            bc2.decode("2601201231");
        }
    }
}
