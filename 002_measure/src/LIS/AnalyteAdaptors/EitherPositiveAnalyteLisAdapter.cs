/*
 * Reports the larger of the label1 and label3 values for multiplex rows interpreted as
 * either_positive, and leaves the second value empty.
 */
using measure.conclusions;
using System.Data;

namespace measure.LIS.AnalyteAdaptors
{
    public class EitherPositiveAnalyteLisAdapter : QualitativeAnalyteLisAdapter
    {
        public override string[] ResultValues
        {
            get
            {
                double value1 = double.Parse(dataRow["label1_value"]?.ToString() ?? "");
                double value2 = double.Parse(dataRow["label3_value"]?.ToString() ?? "");

                // Ties keep label1; for values 12.4 and 30.6 the result is {"31", ""}.
                if (value2 > value1)
                {
                    return new string[] { RoundedResultValue(3), "" };
                }

                return new string[] { RoundedResultValue(1), "" };
            }
        }

        public override bool IsApplicableTo(DataRow dataRow)
        {
            return IsMatch(dataRow, assay.e_multiplex_assay_interpretation.either_positive);
        }
    }
}
