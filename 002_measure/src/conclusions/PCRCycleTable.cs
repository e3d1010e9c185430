using System;

namespace measure.conclusions
{
    /// <summary>
    /// The real PCR cycle of each measurement of a real-time run. The labels are measured at
    /// different steps of the protocol: labels 1 and 3 every fourth PCR cycle from cycle 9,
    /// label 2 every second cycle from 9, labels 4 and 5 every fourth cycle from 11, the tenth
    /// and last of them two cycles earlier (RealTimeAssayResultParser.PCRCycle_V1). All assays the
    /// program knows share this table, so the assay id picks no other.
    /// </summary>
    public static class PCRCycleTable
    {
        /// <summary>
        /// The PCR cycle of the result at the index of the label's cycle-ordered list.
        /// </summary>
        public static int GetPCRCycle(RealTimeAssayResultParser.OrderedSingleLabelResultList list, int index, string assayId)
        {
            return RealTimeAssayResultParser.PCRCycle_V1(list, index);
        }

        /// <summary>
        /// PCR cycles between the first result of the list and the result at the index.
        /// </summary>
        public static double CycleDiffFromFirst(RealTimeAssayResultParser.OrderedSingleLabelResultList list, int index, string assayId)
        {
            return GetPCRCycle(list, index, assayId) - GetPCRCycle(list, 0, assayId);
        }
    }
}
