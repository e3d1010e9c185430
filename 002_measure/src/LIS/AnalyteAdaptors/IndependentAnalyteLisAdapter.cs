/*
 * Turns a two-character analyte symbol into a two-slot conclusion, resolving each character on its
 * own against a fixed table of positive, borderline, negative and failed entries. The constructor
 * points the inherited conclusionTable at the shared static list, which the ConclusionText getter
 * then searches through FindConclusionText.
 */
namespace measure.LIS.AnalyteAdaptors
{
    using conclusions;
    using Localisation;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class IndependentAnalyteLisAdapter : AnalyteLisAdapter
    {
        internal IndependentAnalyteLisAdapter()
        {
            this.conclusionTable = conclusionTable = sConclusions;
        }

        /// <summary>
        /// One entry per single-character symbol; every instance's conclusionTable refers to this
        /// same list object, so a change to it is seen by all of them.
        /// </summary>
        public static readonly List<ConclusionText> sConclusions = new ConclusionText[] {
            new ConclusionText("+", "+ ", "positive_conclusion", conclusion.PositiveColor),
            new ConclusionText("B", "? ", "borderline_conclusion", conclusion.BorderlineReportColor),
            new ConclusionText("-", "- ", "negative_conclusion", conclusion.NegativeColor),
            new ConclusionText("F", "! ", "analyte_failed_conclusion", conclusion.FailedColor)
        }.ToList();

        public override ConclusionText ConclusionText
        {
            get
            {
                ConclusionText conclusionText = new ConclusionText();
                string symbol = this.SymbolString;
                // Exactly two characters are needed, one per result slot; any other length throws
                // before any lookup.
                if (symbol.Length != 2)
                {
                    throw new ApplicationException("Illegal symbol string length: " + symbol.Length);
                }
                // Each character is looked up alone and copied into slot i from slot 0 of its
                // match; for "+F" the result gets symbolString "+F", slot 0 from the '+' entry and
                // slot 1 from the 'F' entry. An unknown character leaves its slot unset and is
                // left out of symbolString.
                for (int i = 0; i < 2; i++)
                {
                    ConclusionText subConclusion = FindConclusionText(symbol[i].ToString());
                    if (subConclusion != null)
                    {
                        conclusionText.symbolString += symbol[i];
                        conclusionText.resultTarget[i] = subConclusion.resultTarget[0];
                        conclusionText.conclusionRawText[i] = subConclusion.conclusionRawText[0];
                        conclusionText.colors[i] = subConclusion.colors[0];
                    }
                }
                // Fails only when neither character matched.
                if (conclusionText.symbolString == "")
                {
                    throw new ApplicationException(this.GetType().Name + " does not have conclusion match for: " + symbol);
                }
                return conclusionText;
            }
        }

        public override bool IsApplicableTo(System.Data.DataRow dataRow)
        {
            return IsMatch(dataRow, assay.e_multiplex_assay_interpretation.independent);
        }
    }
}
