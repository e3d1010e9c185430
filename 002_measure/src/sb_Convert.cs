/*
 * Converts between numbers and text with a dot as the decimal separator, whatever the current
 * culture.
 */
using System;
using System.Globalization;

namespace measure
{
    class sb_convert
    {
        /// <summary>
        /// used to make sure that 0.1 notation is used for double numbers
        /// </summary>
        NumberFormatInfo provider;
        public sb_convert()
        {
            provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";
        }
        public double to_double(string s)
        {
            // A comma is turned into a dot, so "1,5" parses as 1.5, while "1,234.5" becomes
            // "1.234.5" and fails.
            s = s.Replace(',', '.');
            try
            {
                return Convert.ToDouble(s, provider);
            }
            catch{}
            // Any parse failure, including empty text, yields 0 instead of an exception.
            return 0;
        }

        public double to_double(object o)
        {
            provider.NumberDecimalSeparator = ".";
            return Convert.ToDouble(o, provider);
        }

        public string double_to_str(double d)
        {
            return d.ToString(provider);
        }

        public int to_int(string s)
        {
            s = s.Replace(',', '.');
            try
            {
                // Int32 parsing rejects any decimal point, so "3,0" (becoming "3.0") returns 0
                // rather than 3.
                return Convert.ToInt32(s, provider);
            }
            catch { }
            return 0;
        }
    }
}
