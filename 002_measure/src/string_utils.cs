/*
 * Checks whether a string contains at least one character from each of four fixed sets, and
 * IsValidPassword requires all four. Only ASCII letters and digits are counted, so accented
 * letters don't satisfy the case checks. An empty string fails every check, and a null string
 * throws NullReferenceException when Length is read.
 */
using System;

namespace measure
{
   public static class string_utils
    {
        public static bool ContainNumeric(string inputString)
        {
            string numericChars = "0123456789";

            for (int index = 0; index < inputString.Length; index++)
            {
                if (numericChars.IndexOf(inputString[index]) != -1)
                    return true;
            }

            return false;
        }
        public static bool ContainUpperCase(string inputString)
        {
            string upperCaseChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            for (int index = 0; index < inputString.Length; index++)
            {
                if (upperCaseChars.IndexOf(inputString[index]) != -1)
                    return true;
            }

            return false;
        }
        public static bool ContainLowerCase(string inputString)
        {
            string lowerCaseChars = "abcdefghijklmnopqrstuvwxyz";

            for (int index = 0; index < inputString.Length; index++)
            {
                if (lowerCaseChars.IndexOf(inputString[index]) != -1)
                    return true;
            }

            return false;
        }
        public static bool ContainSpecials(string inputString)
        {
            // Only these characters count as special; for example "-", "_", ".", "?" and "+" do
            // not, so "Passw0rd!" passes while "Passw0rd?" fails.
            string specialChars = "!*|,\":<>[]{}`';()@&$#%";

            for (int index = 0; index < inputString.Length; index++)
            {
                if (specialChars.IndexOf(inputString[index]) != -1)
                    return true;
            }

            return false;
        }
        public static bool IsValidPassword(string inputString)
        {
            // Each check stops at the first matching character, and && skips the remaining checks
            // once one fails.
            if (ContainNumeric(inputString) && 
                ContainUpperCase(inputString) &&  
                ContainLowerCase(inputString) &&
                ContainSpecials(inputString)
                )
                return true;
            else
                return false;
        }

    }
}
