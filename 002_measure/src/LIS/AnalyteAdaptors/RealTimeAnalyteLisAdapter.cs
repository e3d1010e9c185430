/*
 * Builds per-channel LIS values for real-time rows. ResultValues loads the row's lot and its
 * analyte map. For Ct or RvCt reports it also gets one Ct per analyte from GetCtList, which reads
 * the stored ct columns or recomputes them through CtCalculator. Channels with no conclusion or
 * with not_defined are skipped in both ResultValues and ShortResults, so their arrays can be
 * shorter than channelCount.
 */
using measure.conclusions;
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using measure.Localisation;
using measure.Database;

namespace measure.LIS.AnalyteAdaptors
{
    public class RealTimeAnalyteLisAdapter : QualitativeAnalyteLisAdapter
    {
        /// <summary>
        /// Returns one Ct per entry of the map's label list, in that order, with 0.0 for analytes
        /// that are not positive. For labels [1, 3] where only label 3 is positive with a stored
        /// ct3 of 27.46, posLabList is [3], ctList is [27.5] and the result is [0.0, 27.5].
        /// </summary>
        private double[] GetCtList(Lot lot, RealTimeAssayResultParser.AnalyteMap analyteMap)
        {
            // Which analytes are positive:
            int[] posList = analyteMap.analyteIndexList.ToList().
                ConvertAll(aIndex => (int)LISReport.GetAnalyteResult(dataRow, aIndex)).ToArray();
            // Only these labels are included:
            var posLabList = analyteMap.analyteLabelList.ToList().Where((x, i) => posList[i] == (int)e_conclusion.positive).ToList();
            
            // When no analyte is positive, every Ct is zero, one per analyte index, and no ct
            // column is read.
            if (posLabList.Count() == 0) return new double[analyteMap.analyteIndexList.Count()];

            // Attempt to read values from database:
            var ctList = posLabList
                .ConvertAll(a => dataRow["ct" + a.ToString()] == DBNull.Value ? Double.NaN : Math.Round((double)dataRow["ct" + a.ToString()], 1)).ToArray();
            // Let's calc missing values properly:
            bool missingValues = ctList.Any(a => Double.IsNaN(a));
            // A single missing stored Ct makes all positive labels be recomputed together, which
            // replaces the values already read.
            if (missingValues)
            {
                ctList = CtCalculator.GetCts((Guid)dataRow["chip_result_id"], posLabList.ToArray(), lot);
            }
            // Original order must be preserved (with zero for not included analytes)
            return analyteMap.analyteLabelList.Select((labelIndex) =>
                posLabList.Contains(labelIndex) ? ctList[posLabList.IndexOf(labelIndex)] : 0.0).ToArray();
        }


        public override string[] ResultValues
        {
            get
            {
                var context = DatabaseConfig.GetNewContext();
                // First throws when no lot matches the row's lot_id.
                var lot = context.Lots.First(l => l.Lot_id == dataRow["lot_id"].ToString());
                var analyteMap = RealTimeAssayResultParser.GetAnalyteMap(lot);

                double[] ctList = null;
                // Only Ct and RvCt reports need Ct values; for SimpleRv the list stays null
                // and is never read.
                if (analyteMap.reportType == RealTimeAssayResultParser.ReportType.Ct ||  analyteMap.reportType == RealTimeAssayResultParser.ReportType.RvCt ) {
                    ctList = GetCtList(lot, analyteMap);
                }

                List<string> values = new List<string>();

                // Channels are numbered from 1 in the row, hence i + 1. ctList is indexed by i,
                // which relies on the map listing labels in channel order.
                for (int i = 0; i < DatabaseConfig.channelCount; i++)
                {
                    var res = LISReport.GetAnalyteResult(dataRow, i + 1);
                    if (!res.HasValue || res == conclusions.e_conclusion.not_defined) continue;
                    
                    // SimpleRv writes fixed codes: "100" for positive, "-15" for negative, "0" for
                    // borderline and "" for failed.
                    if (analyteMap.reportType == RealTimeAssayResultParser.ReportType.SimpleRv)
                    {
                        if (res == conclusions.e_conclusion.positive) values.Add("100");
                        if (RealTimeAssayResultParser.IsNegative(res)) values.Add("-15");
                        if (res == conclusions.e_conclusion.borderline) values.Add("0");
                        if (res == conclusions.e_conclusion.failed) values.Add("");
                    }
                    else
                    {
                        var labelIndex = analyteMap.GetLabelIndex(i + 1);
                        string label = "label#_value".Replace("#", labelIndex.ToString());
                        var labelValue = dataRow[label];
                        // The DataRow indexer gives DBNull for an empty cell, and its text is "",
                        // so this test also rejects DBNull, which leads to the exception below.
                        if (labelValue != null && labelValue.ToString() != "")
                        {
                            // A failed channel still gets a zero placeholder in the shape of the
                            // report type.
                            if (res == conclusions.e_conclusion.failed) { values.Add(analyteMap.reportType == RealTimeAssayResultParser.ReportType.RvCt ? ("0.0/0.0" ) : ("0.0") ); continue; }
                            
                            // Invariant formatting keeps '.' as the decimal separator. With RvCt,
                            // a label value of 35.27 and a Ct of 28.04 give "35.3/28.0"; with Ct
                            // alone the result is "28.0".
                            values.Add( 
                                (analyteMap.reportType == RealTimeAssayResultParser.ReportType.RvCt ?
                                Math.Round(double.Parse(labelValue?.ToString() ?? ""), 1).ToString("f1", System.Globalization.NumberFormatInfo.InvariantInfo) + "/" :
                                "")
                                + Math.Round(ctList[i], 1).ToString("f1", System.Globalization.NumberFormatInfo.InvariantInfo)
                            );
                        }
                        else throw new Exception("Result value not found.");
                    }
                }
                
                return values.ToArray();
            }
        }

        public override string[] ShortResults
        {
            get
            {
                List<string> retVal = new List<string>();
                for (int i = 0; i < DatabaseConfig.channelCount; i++) {
                    var res = LISReport.GetAnalyteResult(dataRow, i + 1);
                    if (res.HasValue && res != conclusions.e_conclusion.not_defined) 
                        retVal.Add(res.Value.ToString().Substring(0, 3).ToUpper());
                }
                return retVal.ToArray();
            }
        }

        public override bool IsApplicableTo(DataRow dataRow)
        {
            // Matches on assay type alone, so any real-time row qualifies whatever its
            // interpretation.
            return IsMatch(dataRow, assay_params.assay_type.real_time);
        }
    }
}
