/*
 * Reads a two-character triplex symbol through the base conclusion lookup, then fills name
 * placeholders in the result text from the row. Symbols map to report texts such as a positive or
 * borderline call naming one of two analytes; the "B+" entry joins two conclusions, one per slot.
 * Placeholder tokens name row columns whose values hold two '/'-separated parts.
 */
namespace measure.LIS.AnalyteAdaptors
{
    using conclusions;
    using Localisation;
    using System.Collections.Generic;
    using System.Linq;

    public class TriplexAnalyteLisAdapter : AnalyteLisAdapter
    {
        /// <summary>
        /// Row column names that may appear in result text as name#0 or name#1.
        /// </summary>
        private List<string> placeholders = new List<string>(new string[] {
            "analyte1_name", "param1",
        });

        internal TriplexAnalyteLisAdapter()
        {
            conclusionTable = new ConclusionText[]
            {
                new ConclusionText("++", "+ analyte1_name#0 ", "positive_triplex_report", conclusion.PositiveColor),
                new ConclusionText(
                    new ConclusionText("B+", "+ analyte1_name#1 ", "positive_triplex_report", conclusion.PositiveColor),
                    new ConclusionText("B+", "? param1#0 ", "borderline_triplex_report", conclusion.BorderlineReportColor)
                ),
                new ConclusionText("-+", "+ analyte1_name#1 ", "positive_triplex_report", conclusion.PositiveColor),
                new ConclusionText("+B", "? analyte1_name#0 ", "borderline_triplex_report", conclusion.BorderlineReportColor),
                new ConclusionText("BB", "? analyte1_name#0 ", "borderline_triplex_report", conclusion.BorderlineReportColor),
                new ConclusionText("-B", "? analyte1_name#1 ", "borderline_triplex_report", conclusion.BorderlineReportColor),
                new ConclusionText("+-", "+ param1#1 ", "possible_lowercase", conclusion.BorderlineReportColor),
                new ConclusionText("B-", "- ", "negative_conclusion", conclusion.NegativeColor),
                new ConclusionText("--", "- ", "negative_conclusion", conclusion.NegativeColor),
            }.ToList();
        }

        private string SubstitutePlaceholder(string analyteString)
        {
            if (analyteString == null)
            {
                return null;
            }
            // A token name#k is swapped for part k of the column's value split on '/'; with
            // analyte1_name "A/B", "+ analyte1_name#1 " becomes "+ B ". The split is indexed only
            // when the token is present, but a value with no '/' makes #1 throw
            // IndexOutOfRangeException.
            placeholders.ForEach(s =>
            {
                for (int k = 0; k < 2; k++)
                {
                    if (analyteString.Contains(s + "#" + k))
                    {
                        analyteString = analyteString.Replace(s + "#" + k, dataRow[s].ToString().Split('/')[k]);
                    }
                }
            });
            return analyteString;
        }

        public override ConclusionText ConclusionText
        {
            get
            {
                // Substitution runs on both slots after the base lookup; a null slot passes
                // through unchanged.
                ConclusionText conclusion = base.ConclusionText;
                conclusion.resultTarget[0] = SubstitutePlaceholder(conclusion.resultTarget[0]);
                conclusion.resultTarget[1] = SubstitutePlaceholder(conclusion.resultTarget[1]);
                return conclusion;
            }
        }

        public override bool IsApplicableTo(System.Data.DataRow dataRow)
        {
            return IsMatch(dataRow, assay.e_multiplex_assay_interpretation.triplex);
        }
    }
}
