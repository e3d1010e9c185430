/*
 * Adapts rows of qualitative and qualitative-special assays, reading a single conclusion from the
 * row's result column and filling only the first of the two result slots.
 */
namespace measure.LIS.AnalyteAdaptors
{
    using conclusions;
    using Localisation;
    using System.Linq;

    public class QualitativeAnalyteLisAdapter : AnalyteLisAdapter
    {
        internal QualitativeAnalyteLisAdapter()
        {
            conclusionTable = new ConclusionText[] {
                new ConclusionText("+", "+ ", "positive_conclusion", conclusion.PositiveColor),
                new ConclusionText("B", "? ", "borderline_conclusion", conclusion.BorderlineReportColor),
                new ConclusionText("-", "- ", "negative_conclusion", conclusion.NegativeColor)
            }.ToList();
        }

        public override string SymbolString
        {
            get
            {
                // The result column must hold a boxed short for this unboxing to work; a
                // conclusion with no symbol gives an empty string instead of null.
                return ConclusionToSymbol((conclusions.e_conclusion)(short)dataRow["result"]) ?? "";
            }
        }

        public override string[] ShortResults
        {
            get
            {
                // Uses the first three letters of the conclusion's enum name in upper case, so a
                // name shorter than three characters throws.
                return new string[] { ((conclusions.e_conclusion)(short)dataRow["result"]).ToString().Substring(0, 3).ToUpper(), "" };
            }
        }

        public override string[] ResultValues
        {
            get
            {
                return new string[] { RoundedResultValue(1), "" };
            }
        }

        public override bool IsApplicableTo(System.Data.DataRow dataRow)
        {
            return IsMatch(dataRow, assay_params.assay_type.qualitative) || IsMatch(dataRow, measure.assay_params.assay_type.qualitative_special);
        }
    }
}
