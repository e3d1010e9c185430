/*
 * Lists the four TRF-count and four prompt-count event codes as arrays, so chip n (1 to 4) is at
 * index n - 1.
 */
namespace Belnetor.GenomEraCDX
{
    public partial class Analyser
    {
        // TRF and prompt chips address table
        public static readonly uint[] TRFChipCodes =
            {
                TRFChip1Code,
                TRFChip2Code,
                TRFChip3Code,
                TRFChip4Code
            };
        /// <summary>
        /// Uses the same chip order as TRFChipCodes, so one index selects the same chip in both
        /// arrays.
        /// </summary>
        public static readonly uint[] PromptChipCodes =
            {
                PromptChip1Code,
                PromptChip2Code,
                PromptChip3Code,
                PromptChip4Code
            };
    }
}
