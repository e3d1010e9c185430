using System;
using System.Collections.Generic;
using System.Linq;
using measure.Database;

namespace measure.conclusions
{
    /// <summary>
    /// Threshold cycles (Ct) of real-time curves.
    /// </summary>
    public static class CtCalculator
    {
        /// <summary>
        /// The slope Ct of one label's curve: the PCR cycle where the tangent of the steepest
        /// rise between two measurements crosses the baseline, the first signal. Signals are taken
        /// relative to the first one, against their PCR cycles (PCRCycleTable). For example
        /// relative signals 1.0, 1.0, 1.5, 3.0 at cycles 9, 13, 17, 21 rise most between 17 and
        /// 21 (0.375 a cycle), and the tangent there meets 1.0 at cycle 17 - 0.5 / 0.375 = 15.7.
        /// A curve that never rises has no Ct: 0.
        /// </summary>
        public static double CalculateSlopeCt(RealTimeAssayResultParser.OrderedSingleLabelResultList list, string assayId)
        {
            List<result> r = list.List;
            if (r.Count < 2 || r[0].signal == 0)
            {
                return 0;
            }
            double bestSlope = 0;
            double ct = 0;
            for (int i = 0; i + 1 < r.Count; i++)
            {
                double c0 = PCRCycleTable.GetPCRCycle(list, i, assayId);
                double c1 = PCRCycleTable.GetPCRCycle(list, i + 1, assayId);
                if (c1 <= c0)
                {
                    continue;
                }
                double y0 = r[i].signal / r[0].signal;
                double slope = (r[i + 1].signal / r[0].signal - y0) / (c1 - c0);
                if (slope > bestSlope)
                {
                    bestSlope = slope;
                    ct = c0 - (y0 - 1.0) / slope;
                }
            }
            return Math.Round(ct, 1);
        }

        /// <summary>
        /// The slope Ct of each label of a chip, from the stored signals of its measurements
        /// (the corrected signal where the run saved one).
        /// </summary>
        public static double[] GetCts(Guid chipResultId, int[] labels, Lot lot)
        {
            DatabaseContext db = DatabaseConfig.GetNewContext();
            var rows = db.Assay_run_datas.Where(a => a.Data_id == chipResultId).ToList();
            return labels.Select(labelIndex =>
            {
                List<result> results = rows.Where(a => a.Lab == labelIndex).Select(a => new result
                {
                    label = labelIndex,
                    cycle = a.Cycle ?? 0,
                    signal = a.Corrected_signal ?? a.Signal ?? 0
                }).ToList();
                return CalculateSlopeCt(new RealTimeAssayResultParser.OrderedSingleLabelResultList(results, labelIndex), lot.Assay_id);
            }).ToArray();
        }
    }
}
