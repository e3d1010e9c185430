/*
 * Turns one result DataRow into LIS report pieces. Each subclass decides through IsApplicableTo
 * which rows it handles. The base class reads the row's "result" and "result2" conclusions and its
 * label1 and label3 values, and joins the two conclusion symbols into a key that is looked up in
 * conclusionTable. Because every property reads dataRow, the row must be stored there first.
 * ConclusionText pairs up to two analyte names with localisable text and colours for the matching
 * key.
 */
using measure.conclusions;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System;
using System.Linq;
using measure.Localisation;

namespace measure.LIS.AnalyteAdaptors
{
    public class UnknownAnalyteException : Exception { }

    public abstract class AnalyteLisAdapter
    {
        /// <summary>
        /// The row that every property reads; it has to be set before SymbolString, ShortResults,
        /// ResultValues or ConclusionText is used.
        /// </summary>
        public DataRow dataRow;
        /// <summary>
        /// Entries are keyed by symbolString. Nothing here fills the list, so it must be populated
        /// before FindConclusionText or ConclusionText runs.
        /// </summary>
        protected List<ConclusionText> conclusionTable;
        
        public abstract bool IsApplicableTo(DataRow dataRow);

        protected bool IsMatch(DataRow dataRow, assay_params.assay_type assayType, assay.e_multiplex_assay_interpretation interpretation)
        {
            // The column is unboxed as short, so the row must store it as a short value or the
            // cast throws InvalidCastException.
            var dataRowInterpretation = (assay.e_multiplex_assay_interpretation)(short)dataRow["interpretation"];
            return IsMatch(dataRow, assayType) && interpretation == dataRowInterpretation;
        }

        protected bool IsMatch(DataRow dataRow, assay_params.assay_type assayType)
        {
            var dataRowAssayType = (assay_params.assay_type)(short)dataRow["assay_type"];
            return assayType == dataRowAssayType;
        }

        protected bool IsMatch(DataRow dataRow, assay.e_multiplex_assay_interpretation interpretation)
        {
            // This overload assumes a multiplex assay, so it matches only when both the type and
            // the interpretation agree.
            return IsMatch(dataRow, assay_params.assay_type.multiplex, interpretation);
        }

        public static string ConclusionToSymbol(conclusions.e_conclusion conclusion)
        {
            // Positive and negative are tested through the parser first, so any conclusion it
            // counts as either maps to + or - before borderline and failed are checked. Anything
            // else throws.
            if (RealTimeAssayResultParser.IsPositive(conclusion))
            {
                return "+";
            }
            else if (RealTimeAssayResultParser.IsNegative(conclusion))
            {
                return "-";
            }
            else if (conclusion == conclusions.e_conclusion.borderline)
            {
                return "B";
            }
            else if (conclusion == conclusions.e_conclusion.failed)
            {
                return "F";
            }
            else
            {
                throw new System.ApplicationException("Only +/-/B/F conclusions are accepted. Not: " + conclusion.ToString());
            }
        }

        protected ConclusionText FindConclusionText(string symbolString)
        {
            // Returns the first entry with an identical key, or null when none matches.
            return conclusionTable.Find((ConclusionText c) => { return c.symbolString == symbolString; });
        }

        protected string RoundedResultValue(int labelIndex)
        {
            // Only labels 1 and 3 are accepted. The value is parsed with the current culture and
            // rounded with Math.Round's default to-even rule, so 2.5 becomes "2" and 3.5 becomes
            // "4". A DBNull cell turns into "", and double.Parse then throws.
            if (new int[] { 1, 3 }.Contains(labelIndex)) return Math.Round(double.Parse(dataRow["label" + labelIndex.ToString() + "_value"]?.ToString() ?? "")).ToString() ?? "";
            throw new System.ArgumentException("Illegal label index: " + labelIndex.ToString());
        }

        public virtual string SymbolString
        {
            get
            {
                // Concatenates both symbols, so a positive first result and a negative second one
                // give the key "+-".
                string s1 = ConclusionToSymbol((conclusions.e_conclusion)(short)dataRow["result"]), s2 = ConclusionToSymbol((conclusions.e_conclusion)(short)dataRow["result2"]);
                return s1 + s2;
            }
        }
        public virtual string[] ShortResults
        {
            get
            {
                // Each entry is the uppercased first three letters of the enum name; positive
                // gives "POS".
                return new string[] { (((conclusions.e_conclusion)(short)dataRow["result"]).ToString().Substring(0, 3)).ToUpper(),
                                      (((conclusions.e_conclusion)(short)dataRow["result2"]).ToString().Substring(0, 3)).ToUpper() };
            }
        }

        public virtual string[] ResultValues
        {
            get
            {
                string[] results = new string[] { RoundedResultValue(1), RoundedResultValue(3) };

                return results;
            }
        }

        public virtual ConclusionText ConclusionText
        {
            get
            {
                ConclusionText c = FindConclusionText(SymbolString);
                if (c == null)
                {
                    // A missing key is an error rather than a blank conclusion, and the message
                    // names the concrete adapter type.
                    throw new ApplicationException(GetType().Name + " has no match for conclusion: " + SymbolString);
                }
                return c;
            }
        }
    }

    /// <summary>
    /// Holds two slots, indexed 0 and 1; any other index into these arrays throws.
    /// </summary>
    public class ConclusionText
    {
        public string symbolString = "";
        public string[] resultTarget = new string[2];
        public string[] conclusionRawText = new string[2];
        public Color[] colors = new Color[2];

        public ConclusionText()
        {
        }

        public ConclusionText(string symbolString, string analyte0, string conclusionRawText0, Color color0)
        {
            this.symbolString = symbolString;
            resultTarget[0] = analyte0;
            conclusionRawText[0] = conclusionRawText0;
            colors[0] = color0;
        }

        public string GetText(int i)
        {
            // A slot with no target, or with null or empty text, yields "" instead of a partial
            // line.
            if (resultTarget[i] == null || conclusionRawText[i] == null || conclusionRawText[i] == "")
            {
                return "";
            }
            return resultTarget[i] + LanguageResource.GetString(conclusionRawText[i]);
        }

        /// <summary>
        /// Combines two single-slot texts: slot 0 of each becomes slot 0 and slot 1 here, while the
        /// key comes from c0 only.
        /// </summary>
        public ConclusionText(ConclusionText c0, ConclusionText c1)
        {
            symbolString = c0.symbolString;
            resultTarget[0] = c0.resultTarget[0];
            resultTarget[1] = c1.resultTarget[0];
            conclusionRawText[0] = c0.conclusionRawText[0];
            conclusionRawText[1] = c1.conclusionRawText[0];
            colors[0] = c0.colors[0];
            colors[1] = c1.colors[0];
        }
    }
}
