/*
 * Computes, for one chip, a positivity per label from its per-cycle signal readings, then a
 * conclusion, a QC result and a plot symbol per analyte. A constructor keeps only the chip's
 * readings and calls Parse. Parse loads the chip's lot, picks the static AnalyteMap whose analyte
 * ids match the lot's, reads any lot STEYX limits, then runs four steps in a fixed order, each
 * reading the columns the one before wrote. Per label, readings are ordered by cycle, corrected in
 * place for an early linear drop, reduced to the ratio of the result-cycle signal to the first
 * signal, and judged against lot cutoffs, failure limits, baseline and internal-control checks and
 * the regression standard error (STEYX) of the curve. lotRow, analyteMap and the STEYX limit
 * arrays are shared by all steps, and label 1 is listed first in every map that has it because
 * later labels' corrections read its stored conclusion and value.
 */
using System;
using System.Collections.Generic;
using log4net;
using System.Linq;
using System.Data.Linq;
using System.IO;
using measure.Database;

namespace measure.conclusions
{
    /// <summary>
    /// Determines and sets assay run result analyte calculations.
    /// </summary>
    public class RealTimeAssayResultParser
    {
        /// <summary>
        /// A helper class to create sorted and single-labelindex lists.
        /// </summary>
        public class OrderedSingleLabelResultList
        {
            /// <summary>
            /// The labelindex of this class is the labelindex of the elements of the 
            /// List.
            /// </summary>
            public int LabelIndex { get; }

            /// <summary>
            /// This list contains results belonging to a single labelindex and are
            /// ordered by the cycle fields. (ascending).
            /// </summary>
            public List<result> List { get; }

            /// <summary>
            /// Creates an OrderedSingleLabelResultList object from a result list.
            /// </summary>
            /// <param name="oList">The list to be processed.</param>
            /// <param name="labelIndex">This label's results will be selected.</param>
            public OrderedSingleLabelResultList(List<result> oList, int labelIndex)
            {
                // An empty match throws below, so every later use of List[0] or First() on this
                // list has at least one reading. FindAll copies only the references, so changing a
                // reading's signal here also changes it in the source list.
                List = oList.FindAll(r => r.label == labelIndex);
                if (List == null || List.Count() == 0)
                {
                    throw new Exception("The given list does not contain items with labelIndex: " + labelIndex);
                }

                // OrderBy is a stable sort, so readings with equal cycles keep their source order;
                // code that pairs positions with database rows or cycle tables relies on this
                // ascending order.
                List = List.OrderBy(r => r.cycle).ToList();
                LabelIndex = labelIndex;
            }


        }

        /// <summary>
        /// Only the map definitions in this class set this value; none of the calculations here
        /// read it.
        /// </summary>
        public enum ReportType
        {
            RvCt, Ct, SimpleRv
        };

        /// <summary>
        /// Lot types of the real-time lots whose readings are checked differently. The values
        /// follow those of lot_barcode.e_lot_type, which has none of these lots, so they never
        /// equal a stored lot type but Unknown (not_defined).
        /// </summary>
        public enum e_lot_type
        {
            Unknown = 0,
            LOT_PLASMON = 10,
            /// <summary>
            /// CalculatePositivities compares the stored lot type with this value. For this type
            /// only the first reading of a label is tested against the high failure limit, instead
            /// of every reading.
            /// </summary>
            LOT_HORIZONTAL_PLASMON = 11,
            LOT_DETECTOR = 12
        };

        /// <summary>
        /// Chip assay types of the test data (assay_params.assay_type).
        /// </summary>
        public enum e_test_type
        {
            /// <summary>
            /// Test1 uses this value to pick the newest assay run that has a chip of the real-time
            /// assay type.
            /// </summary>
            NOROVIRUSPRUEBA = (int)assay_params.assay_type.real_time
        };

        /// <summary>
        /// Defines label/analyte mappings and listss which can be used to iterate over
        /// analytes/labels. it also holds some parameters which are analyte/label specific
        /// (like result cycles).
        /// </summary>
        public class AnalyteMap
        {
            /// <summary>
            /// Maps analyte indices (array indices) to label indices. The labels given as
            /// array elements are the labels belonging to the element's index.
            /// </summary>
            public int[] analyteLabelList;

            /// <summary>
            /// Use this list to iterate over labels.
            /// </summary>
            public int[] labelIndexList;

            /// <summary>
            /// Use this list to iterate over analyte panels.
            /// </summary>
            public int[] analyteIndexList;

            /// <summary>
            /// The cycles (magic numbers) where signals should be taken, indexed by labelindex-1
            /// </summary>
            public int[] resultCycles;

            /// <summary>
            /// The analyte ids of the analytes related to this map in an array.
            /// </summary>
            public string[] analyteIdList;


            /// <summary>
            /// An array containing the label indices for which a single positive is
            /// considered to establish a positive result in a multiple analyte map.
            /// A example is RSV F-Gene analyte of the men panel, which can have
            /// positive results with noninfluenza-negative result.
            /// </summary>
            public int[] singleFailLabelIndexList;

            /// <summary>
            /// Generalizing variant: borderline when signal > cutoff * borderline.
            /// </summary>
            public double borderline;

            /// <summary>
            /// The labelindex corresponding to the internal control label.
            /// </summary>
            public int iacLabelIndex;

            /// <summary>
            /// If correction will be applied then this parameter will be the multiplier
            /// </summary>
            public double euCutoffCorrection;

            /// <summary>
            /// Borderline STEYX limits are used instead of cutoffs.
            /// </summary>
            public double[] steyxBorderlineLabelLimits;

            /// <summary>
            /// Negative STEYX limits are used instead of failing limits.
            /// </summary>
            public double[] steyxNegativeLabelLimits;

            /// <summary>
            /// Type of report to produce
            /// </summary>
            public ReportType reportType = ReportType.SimpleRv;

            /// <summary>
            /// CheckIACMinPos fails the internal-control label when its first reading above cutoff
            /// times the first signal has a cycle below this value. Example: with 16, a reading
            /// above the threshold at cycle 14 fails the label.
            /// </summary>
            public int minIACPositiveCycle = 16;

            public int lotNumberPrefix;

            /// <summary>
            /// GetAnalyteMap uses this value only when more than one map has the lot's analyte id
            /// list; it then keeps the map whose assayId equals the lot's Assay_id.
            /// </summary>
            public string assayId = "32";

            /// <summary>
            /// CheckBaseline passes without testing for any label listed here. The empty default
            /// means every label is checked.
            /// </summary>
            public int[] baselineCheckDisabledLabels = new int[] { };

            /// <summary>
            /// When set, it maps (label index, stored label 1 value) to a factor for the cutoff of
            /// labels 2 and 4, applied only while label 1 is positive. When null, the cutoff stays
            /// as read from the lot.
            /// </summary>
            public Func<int, double, double> FamTexCutoffCoeff;

            /// <summary>
            /// Same pattern as FamTexCutoffCoeff, but the factor scales the STEYX borderline limit
            /// in GetSteyxBorderlineLabelLimit.
            /// </summary>
            public Func<int, double, double> FamTexSTBCoeff;

            /// <summary>
            /// analyteIndex is 1-based. Example for menPanelMap ({1,3,2,4}): analyte 2 reads
            /// element 1 and gives label 3. An index of 0 or above the list length throws.
            /// </summary>
            public int GetLabelIndex(int analyteIndex)
            {
                return analyteLabelList[analyteIndex - 1];
            }

            /// <summary>
            /// Inverse of GetLabelIndex. IndexOf gives -1 for a label no analyte uses, so the
            /// result is then 0. Example for menPanelMap: label 2 is at position 2, so the result
            /// is analyte 3.
            /// </summary>
            public int GetAnalyteIndex(int labelIndex)
            {
                return analyteLabelList.ToList().IndexOf(labelIndex) + 1;
            }
        };

        /// <summary>
        /// Tells IsSteyxCurved whether to compare against the borderline limit or the negative
        /// limit.
        /// </summary>
        public enum SteyxType { Borderline, Negative };

        /// <summary>
        /// Analytes 2 and 3 read labels 3 and 2. Because label 2 is in singleFailLabelIndexList, a
        /// failed label 2 does not fail the other analytes. STEYX limits are indexed by label minus
        /// one, so the negative limits apply to labels 2, 4 and 5 and the borderline limits to
        /// labels 2 and 4.
        /// </summary>
        public static readonly AnalyteMap menPanelMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 3, 2, 4 },
            labelIndexList = new int[] { 1, 2, 3, 4, 5 },
            analyteIndexList = new int[] { 1, 2, 3, 4 },
            resultCycles = new int[] { 21, 21, 21, 20, 20 },
            analyteIdList = new string[] { "050", "051", "052", "053" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 2.5,
            singleFailLabelIndexList = new int[] { 2 },
            steyxNegativeLabelLimits = new double[] { 0, 0.04, 0, 0.03, 0.03 },
            steyxBorderlineLabelLimits = new double[] { 0, 0.02, 0, 0.03, 0 },
            reportType = ReportType.Ct,
            lotNumberPrefix = 31
        };

        /// <summary>
        /// Has the same analyte id list as fluCoronaRSVMap, so GetAnalyteMap picks this map only
        /// for lots whose Assay_id is "33". Baseline checks are off for every label, and the
        /// internal control may turn positive from cycle 14.
        /// </summary>
        public static readonly AnalyteMap fluCoronaRSVMap2 = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 2, 3, 4 },
            labelIndexList = new int[] { 1, 2, 3, 4, 5 },
            analyteIndexList = new int[] { 1, 2, 3, 4 },
            resultCycles = new int[] { 21, 21, 20, 20, 20 },
            analyteIdList = new string[] { "055", "031", "032", "054" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1.5,
            steyxNegativeLabelLimits = new double[] { 0, 0.04, 0, 0.04, 0.03 },
            steyxBorderlineLabelLimits = new double[] { 0, 0.03, 0, 0.03, 0 },
            reportType = ReportType.Ct,
            minIACPositiveCycle = 14,
            lotNumberPrefix = 30,
            assayId = "33",
            baselineCheckDisabledLabels = new int[] { 1, 2, 3, 4, 5 }
        };

        /// <summary>
        /// Analyte 1 reads label 2 and analyte 2 reads label 1. Only labels 1, 2 and 5 are
        /// evaluated, although resultCycles has all five entries because it is indexed by label
        /// minus one.
        /// </summary>
        public static readonly AnalyteMap coronaMap2 = new AnalyteMap
        {
            analyteLabelList = new int[] { 2, 1 },
            labelIndexList = new int[] { 1, 2, 5 },
            analyteIndexList = new int[] { 1, 2 },
            resultCycles = new int[] { 21, 21, 20, 20, 20 },
            analyteIdList = new string[] { "059", "060" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1,
            steyxNegativeLabelLimits = new double[] { 0, 0.05, 0, 0, 0.01 },
            steyxBorderlineLabelLimits = new double[] { 0, 0.03, 0, 0, 0 },
            reportType = ReportType.Ct,
            minIACPositiveCycle = 14,
            lotNumberPrefix = 29,
            assayId = "33",
            baselineCheckDisabledLabels = new int[] { 1, 2, 3, 4, 5 }
        };

        /// <summary>
        /// The only map with FamTex factors. Worked cutoff factor: a label 1 value of 40 gives 1 +
        /// (40/80)^4 = 1.0625, and 80 or more is capped at 1.7. STEYX borderline factor: label 2
        /// with value 30 gives 1 + (30/30)^2 = 2, and label 4 needs 65 for the same factor.
        /// </summary>
        public static readonly AnalyteMap variantCoronaRUOMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 2, 4 },
            labelIndexList = new int[] { 1, 2, 4, 5 },
            analyteIndexList = new int[] { 1, 2, 3 },
            resultCycles = new int[] { 21, 21, 21, 20, 21 },
            analyteIdList = new string[] { "058", "056", "057" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1.0,
            FamTexCutoffCoeff = (labelIndex, tbRV) => Math.Min(1 + Math.Pow(tbRV / 80, 4), 1.7),
            FamTexSTBCoeff = (labelIndex, tbRV) => 1 + Math.Pow(tbRV / (labelIndex == 2 ? 30 : 65), 2),
            steyxNegativeLabelLimits = new double[] { 0, 0.05, 0, 0.04, 0.03 },
            steyxBorderlineLabelLimits = new double[] { 0, 0.02, 0, 0.02, 0 },
            reportType = ReportType.RvCt,
            lotNumberPrefix = 28
        };

        /// <summary>
        /// Has the same analyte id list as fluCoronaRSVMap2. Lots with any Assay_id other than "33"
        /// fall to this map through its default assayId "32" when the tie has to be broken.
        /// </summary>
        public static readonly AnalyteMap fluCoronaRSVMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 2, 3, 4 },
            labelIndexList = new int[] { 1, 2, 3, 4, 5 },
            analyteIndexList = new int[] { 1, 2, 3, 4 },
            resultCycles = new int[] { 21, 21, 21, 20, 21 },
            analyteIdList = new string[] { "055", "031", "032", "054" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1.5,
            steyxNegativeLabelLimits = new double[] { 0, 0.05, 0, 0.04, 0.03 },
            steyxBorderlineLabelLimits = new double[] { 0, 0.04, 0, 0.04, 0 },
            reportType = ReportType.RvCt,
            lotNumberPrefix = 27
        };

        /// <summary>
        /// Uses result cycle 21 for every label and a low STEYX negative limit (0.01) for the
        /// internal-control label 5.
        /// </summary>
        public static readonly AnalyteMap fluCoronaRSVRUOMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 2, 3, 4 },
            labelIndexList = new int[] { 1, 2, 3, 4, 5 },
            analyteIndexList = new int[] { 1, 2, 3, 4 },
            resultCycles = new int[] { 21, 21, 21, 21, 21 },
            analyteIdList = new string[] { "046", "035", "036", "049" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1.5,
            steyxNegativeLabelLimits = new double[] { 0, 0.05, 0, 0.04, 0.01 },
            steyxBorderlineLabelLimits = new double[] { 0, 0.04, 0, 0.04, 0 },
            reportType = ReportType.RvCt,
            lotNumberPrefix = 27,
        };

        /// <summary>
        /// No STEYX borderline limits are set, so those stay null and label 2 is judged borderline
        /// by the cutoff rule unless the lot supplies a STEYX borderline limit.
        /// </summary>
        public static readonly AnalyteMap menPanelRUOMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 3, 2, 4 },
            labelIndexList = new int[] { 1, 2, 3, 4, 5 },
            analyteIndexList = new int[] { 1, 2, 3, 4 },
            resultCycles = new int[] { 21, 21, 21, 20, 20 },
            analyteIdList = new string[] { "041", "042", "043", "044" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1.5,
            singleFailLabelIndexList = new int[] { 2 },
            steyxNegativeLabelLimits = new double[5] { 0, 0.04, 0, 0, 0 },
            reportType = ReportType.RvCt,
            lotNumberPrefix = 25
        };

        /// <summary>
        /// Analyte 1 reads label 4 and analyte 2 reads label 2. Label 1 is not evaluated, so no
        /// cutoff correction that depends on label 1 is applied through this map.
        /// </summary>
        public static readonly AnalyteMap coronaMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 4, 2 },
            labelIndexList = new int[] { 2, 4, 5 },
            analyteIndexList = new int[] { 1, 2 },
            resultCycles = new int[] { 21, 21, 21, 21, 21 },
            analyteIdList = new string[] { "047", "048" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1,
            steyxNegativeLabelLimits = new double[] { 0, 0.06, 0, 0.06, 0.01 },
            steyxBorderlineLabelLimits = new double[] { 0, 0.04, 0, 0.04, 0 },
            reportType = ReportType.RvCt,
            lotNumberPrefix = 26
        };

        /// <summary>
        /// Does not set reportType, so the default SimpleRv stays.
        /// </summary>
        public static readonly AnalyteMap coronaRUO2Map = new AnalyteMap
        {
            analyteLabelList = new int[] { 4, 2 },
            labelIndexList = new int[] { 2, 4, 5 },
            analyteIndexList = new int[] { 1, 2 },
            resultCycles = new int[] { 21, 21, 21, 21, 21 },
            analyteIdList = new string[] { "045", "046" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1,
            steyxNegativeLabelLimits = new double[] { 0, 0.01, 0, 0.02, 0.01 },
            // !!! Changed from the requested 0.3 -> 0.01 because otherwise IAC negative results in invalid lots !!!
            steyxBorderlineLabelLimits = new double[] { 0, 0.04, 0, 0.04, 0 },
            lotNumberPrefix = 26
        };

        /// <summary>
        /// A single analyte on label 2. steyxNegativeLabelLimits is null, so IsSteyxNegativeLabel
        /// is true only when the lot supplies a limit; that limit is then used and the null map
        /// array is never indexed.
        /// </summary>
        public static readonly AnalyteMap coronaRUOMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 2 },
            labelIndexList = new int[] { 2, 5 },
            analyteIndexList = new int[] { 1 },
            resultCycles = new int[] { 21, 21, 21, 21, 21 },
            analyteIdList = new string[] { "045" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 1,
            steyxBorderlineLabelLimits = new double[] { 0, 0.01, 0, 0, 0 },
            lotNumberPrefix = 26
        };


        /// <summary>
        /// Has no STEYX limits of its own, so STEYX rules apply only when a STEYX-type lot fills
        /// the instance limit arrays.
        /// </summary>
        public static readonly AnalyteMap flu2Map = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 3, 2, 4 },
            labelIndexList = new int[] { 1, 2, 3, 4, 5 },
            analyteIndexList = new int[] { 1, 2, 3, 4 },
            resultCycles = new int[] { 21, 21, 21, 20, 20 },
            analyteIdList = new string[] { "035", "036", "037", "038" },
            borderline = 0.95,
            iacLabelIndex = 5,
            euCutoffCorrection = 2,
            lotNumberPrefix = 24
        };

        /// <summary>
        /// Only three labels, with the internal control on label 2 and a lower borderline factor: a
        /// label with cutoff 1.5 is borderline above 1.2. Its resultCycles has three entries, which
        /// covers labels 1 to 3.
        /// </summary>
        public static readonly AnalyteMap noroMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 3 },
            labelIndexList = new int[] { 1, 2, 3 },
            analyteIndexList = new int[] { 1, 2 },
            resultCycles = new int[] { 21, 20, 21 },
            analyteIdList = new string[] { "029", "028" },
            borderline = 0.8,
            iacLabelIndex = 2,
            euCutoffCorrection = 1,
            lotNumberPrefix = 21
        };

        /// <summary>
        /// The internal control is label 2, while label 5 carries analyte 3. The borderline rule is
        /// therefore skipped for label 2 and applied to label 5.
        /// </summary>
        public static readonly AnalyteMap fluMap = new AnalyteMap
        {
            analyteLabelList = new int[] { 1, 3, 5, 4 },
            labelIndexList = new int[] { 1, 2, 3, 4, 5 },
            analyteIndexList = new int[] { 1, 2, 3, 4 },
            resultCycles = new int[] { 21, 21, 21, 20, 20 },
            analyteIdList = new string[] { "031", "032", "033", "034" },
            borderline = 0.95,
            iacLabelIndex = 2,
            euCutoffCorrection = 1.5,
            lotNumberPrefix = 23
        };
        #region analyteMaps

        // Lotnumber to analytemaps
        private static readonly AnalyteMap[] analyteMaps = new AnalyteMap[] {
            noroMap, fluMap, flu2Map, menPanelRUOMap, coronaRUOMap, coronaRUO2Map, coronaMap, fluCoronaRSVRUOMap, fluCoronaRSVMap, variantCoronaRUOMap, coronaMap2, fluCoronaRSVMap2, menPanelMap
        };

        #endregion // analyteMaps

        #region Fields

        /// <summary>
        /// CheckBaseline accepts a second-to-first signal ratio strictly between 1/1.3 (about
        /// 0.769) and 1.3.
        /// </summary>
        private static readonly double baselineMaxRatio = 0.3; // relative difference
        /// <summary>
        /// CorrectPromptSaturation replaces zero signals only at cycles of 13 and above.
        /// </summary>
        private static readonly int minPromptCorrectionCycle = 13; /* lower cycles will be corrected as well */

        /// <summary>
        /// Replacement signal that CorrectPromptSaturation writes over zero readings.
        /// </summary>
        public static readonly int correctedPromptValue = 31000;


        /// <summary>
        /// The same labels for which ParseSteyxLimits reads STEYX limits from a STEYX-type lot.
        /// </summary>
        public static readonly int[] lotSteyxLabels = new int[] { 2, 4, 5 };

        /// <summary>
        /// Indexed by label minus one and sized 6 by ParseSteyxLimits. A zero entry means the lot
        /// gives no limit, so the map's limit is used.
        /// </summary>
        private double[] steyxBorderlineLabelLimits;

        /// <summary>
        /// Filled from the lot's high failure limit column for labels 2, 4 and 5 when the lot is of
        /// STEYX type.
        /// </summary>
        private double[] steyxMinHdLimits;

        /// <summary>
        /// Same indexing and zero meaning as steyxBorderlineLabelLimits, filled from the lot's low
        /// failure limit column.
        /// </summary>
        private double[] steyxNegativeLabelLimits;

        /// <summary>
        /// A STEYX borderline label is borderline only if its result ratio is above 1.01, that is,
        /// the result-cycle signal is more than 1% above the first signal.
        /// </summary>
        private static readonly double minimumSteyxBorderlineLimit = 1.01;

        /// <summary>
        /// Each row is {label, lowest allowed position of the minimum, least count of readings
        /// below the first}. CorrectPromptLinearDrop corrects only labels 2, 4 and 5, and only when
        /// both thresholds of 4 are met.
        /// </summary>
        private static readonly int[][] linearCorrTable = new int[][]
        {
                new int[] {2, 4, 4},
                new int[] {4, 4, 4},
                new int[] {5, 4, 4}
        };



        /// <summary>
        /// The readings of this chip only; the constructors filter by chip position. Corrections
        /// change these reading objects in place.
        /// </summary>
        protected List<result> resultList;

        /// <summary>
        /// Copied from the analyte map in Parse; this order is the order in which labels are
        /// evaluated.
        /// </summary>
        protected List<int> labelIndexList = new List<int>();

        protected List<int> analyteIndexList = new List<int>();

        /// <summary>
        /// Loaded in Parse from chipData.Lot_id. It supplies cutoffs, failure limits, the assay id
        /// and the lot type.
        /// </summary>
        protected Lot lotRow;

        /// <summary>
        /// Receives each label's value, conclusion and Ct.
        /// </summary>
        protected Assay_run_result assayRunResult;

        /// <summary>
        /// Supplies each analyte's user sample type and receives Result#, Qc_result# and Pallura#.
        /// </summary>
        protected Chip_data chipData;

        protected AnalyteMap analyteMap;

        /// <summary>
        /// Set by CalculatePositivities when the chip has fewer than 6 distinct cycles. In that
        /// case the baseline and internal-control checks pass without testing, and the last signal
        /// serves as the result signal.
        /// </summary>
        private bool isDebugSignals = false;

        /// <summary>
        /// Use this to write log lines.
        /// </summary>
        protected Action<string> LogWriteLine;

        #endregion // Fields

        #region Construction

        /// <summary>
        /// After construction, conclusions and qc results are ready to go to the masterdata.
        /// </summary>
        /// <param name="fullResultList"></param>
        /// <param name="assayRunResult"></param>
        /// <param name="chipData"></param>
        /// <param name="logWriteLine">Action to do to write log lines. If debug run then Console.WriteLine can be used.</param>
        public RealTimeAssayResultParser(List<result> fullResultList, Assay_run_result assayRunResult,
            Chip_data chipData, Action<string> logWriteLine)
        {
            // Parse runs inside the constructor, so the passed assayRunResult and chipData already
            // hold all results when it returns. This constructor does not submit them; only the
            // corrected signals written during Parse are submitted.
            resultList = fullResultList.FindAll(r => r.chip == chipData.Chip_position);
            this.assayRunResult = assayRunResult;
            this.chipData = chipData;
            LogWriteLine = logWriteLine;
            // Must come after the fields are set, because Parse reads chipData and writes into
            // assayRunResult.
            Parse();
        }

        /// <summary>
        /// This constructor should be used only when no assay_run_result has been
        /// created for the chipData and no chipData has been saved meanwhile
        /// When this is the case, the createdataresult stored procedure would fail 
        /// for duplicate chipdatas. This ctor reconstructs the fritst constructor
        /// argument by querying chipData by id.
        /// A new assayrunresult is crated here.
        /// </summary>
        /// <param name="fullResultList"></param>
        /// <param name="chipData"></param>
        /// <param name="logWriteLine">Action to do to write log lines. If debug run then Console.WriteLine can be used.</param>
        public RealTimeAssayResultParser(List<result> fullResultList, Chip_data chipData,
            Action<string> logWriteLine)
        {
            resultList = fullResultList.FindAll(r => r.chip == chipData.Chip_position);
            // The chip data is reloaded through this context so that SubmitChanges at the end also
            // saves the columns Parse writes into it.
            DatabaseContext db = new DatabaseContext(DatabaseConfig.db_connection_string);
            this.chipData = db.Chip_datas.FirstOrDefault(d => d.Chip_result_id == chipData.Chip_result_id);
            LogWriteLine = logWriteLine;
            // The new assay run result is created from the reloaded chip data, before Parse fills
            // it.
            this.assayRunResult = DatabaseUtils.CreateAssayRunResult(this.chipData);

            // Parse runs before the insert, so the new row is stored already holding the
            // calculated values.
            Parse();

            // A single SubmitChanges saves both the inserted run result and the tracked changes to
            // the reloaded chip data.
            db.Assay_run_results.InsertOnSubmit(this.assayRunResult);
            db.SubmitChanges();
        }

        /// <summary>
        /// For derived classes. It runs no calculation and leaves every field unset.
        /// </summary>
        protected RealTimeAssayResultParser()
        {
                
        }


        #endregion //Construction

        #region Results

        /// <summary>
        /// Returns the analyte map of the given lot. 
        /// </summary>
        /// <param name="lot"></param>
        /// <returns></returns>
        public static AnalyteMap GetAnalyteMap(Lot lot)
        {
            try
            {
                // The analyte ids are joined without a separator and compared as one string, so
                // both the ids and their order must match a map's analyteIdList.
                string idList = String.Join("", DatabaseUtils.GetAnalyteIds(lot));
                var candidates = analyteMaps.Where(map => String.Join("", map.analyteIdList) == idList);
                // Example: a lot with ids 059 and 060 matches only coronaMap2 and returns at once.
                // Ids 055, 031, 032, 054 match two maps, so the assay id decides.
                if (candidates.Count() == 1)
                {
                    return candidates.First();
                }
                // If no candidate has the lot's Assay_id, or there were no candidates at all,
                // First throws. The catch logs the lot id and rethrows, so the whole parse fails.
                return candidates.Where(map => (map.assayId ?? "") == lot.Assay_id).First();
            }
            catch (Exception)
            {
                Program.LogError("No analyte map found for lot id " + lot.Lot_id);
                throw;
            }
        }


        #endregion //Results

        #region Calculations

        /// <summary>
        /// Parse STEYX borderline and negative labels from lot label limits
        /// </summary>
        private void ParseSteyxLimits()
        {
            // New zeroed arrays on every call. Size 6 lets label index minus one address labels 1
            // to 5, and zero means the lot sets no limit.
            steyxBorderlineLabelLimits = new double[6];
            steyxNegativeLabelLimits = new double[6];
            steyxMinHdLimits = new double[6];

            // STEYX limits are read from the lot only for the STEYX lot type. Otherwise the arrays stay
            // all zero, so the map's own limits are used.
            if (lotRow.Lot_type != (short)lot_barcode.e_lot_type.steyx)
            {
                return;
            }

            // The lot stores the STEYX limits of labels 2, 4 and 5 in its label columns 1, 3 and
            // 6. Example: label 5's negative limit is read from column 6's low failure limit.
            int[] steyxLabels = new int[] { 2, 4, 5 };
            int[] lotColumns = new int[] { 1, 3, 6 };

            for (int i = 0; i < 3; i++)
            {
                steyxBorderlineLabelLimits[steyxLabels[i] - 1] =
                    (double)DatabaseUtils.GetColumn(lotRow, lotColumns[i], "Label#_hl_value");
                steyxNegativeLabelLimits[steyxLabels[i] - 1] =
                    (double)DatabaseUtils.GetColumn(lotRow, lotColumns[i], "Label#_low_failure_limit");
                steyxMinHdLimits[steyxLabels[i] - 1] =
                    (double)DatabaseUtils.GetColumn(lotRow, lotColumns[i], "Label#_high_failure_limit");
            }
        }

        /// <summary>
        /// Sets zero prompt signals to correctedPromptValue from cycle minPromptCorrectionCycle on
        /// in the given list. The list should be the full result list.
        /// </summary>
        /// <param name="list"></param>
        public static void CorrectPromptSaturation(List<result> list)
        {
            // Changes the readings in place. The readings named Eu and Tb are never changed, and
            // every replaced reading is marked valid.
            list.ForEach(r =>
            {
                if (r.label_name != "Eu" && r.label_name != "Tb" && r.signal == 0 && r.cycle >= minPromptCorrectionCycle)
                {
                    r.signal = correctedPromptValue;
                    r.valid_result = true;
                }
            });
        }

        /// <summary>
        /// Does the calculation.
        /// </summary>
        private void Parse()
        {

            LogWriteLine("*********** RESULT CALCULATION FOR CHIP #" + chipData.Chip_position + " ***********");

            DatabaseContext dbContext = new DatabaseContext(DatabaseConfig.db_connection_string);
            // The lot is read through its own context. The map choice, the STEYX limits and all
            // cutoffs depend on this row.
            lotRow = dbContext.Lots.FirstOrDefault(l => l.Lot_id == chipData.Lot_id);
            analyteMap = GetAnalyteMap(lotRow);
            labelIndexList = analyteMap.labelIndexList.ToList();
            analyteIndexList = analyteMap.analyteIndexList.ToList();

            // Must run before CalculatePositivities, because the STEYX label tests and limits read
            // these arrays.
            ParseSteyxLimits();

            // The order is required: conclusions read the label conclusions, QC results read the
            // analyte results, and plot symbols read both results and QC results.
            CalculatePositivities();

            CalculateConclusions();

            CalculateQCResults();

            CalculatePlotSymbols();
        }

        private void CalculateAndSetCt(OrderedSingleLabelResultList oList)
        {
            // Runs on the readings after the linear-drop correction, so Ct reflects the corrected
            // signals.
            double res = CtCalculator.CalculateSlopeCt(oList, lotRow.Assay_id);
            DatabaseUtils.SetColumn(assayRunResult, oList.LabelIndex, "Ct#", res);
            LogWriteLine("ct: " + res);
        }

        private void PrintDebug()
        {
            GetResultsAsDebugString().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(l =>
            {
                ;
            });
        }

        /// <summary>
        /// Builds a multi-line text of each label's conclusion and value, each analyte's result and
        /// QC result with its analyte id from the lot, and the stored plot symbols.
        /// </summary>
        public string GetResultsAsDebugString()
        {
            StringWriter sw = new StringWriter();
            sw.WriteLine("POSITIVITIES:");
            labelIndexList.ForEach(labelIndex =>
            {
                sw.WriteLine("  Label: " + labelIndex);
                sw.WriteLine("    POS: " + (e_positivity)DatabaseUtils.GetColumn(assayRunResult, labelIndex, "Label#_conclusion"));
                sw.WriteLine("    VAL: " + DatabaseUtils.GetColumn(assayRunResult, labelIndex, "Label#_value"));
            });

            sw.WriteLine("RESULTS (conclusions):");
            analyteIndexList.ForEach(analyteIndex =>
            {
                sw.WriteLine("  Analyte: " + DatabaseUtils.GetColumn(lotRow, analyteIndex, "Analyte_id#"));
                sw.WriteLine("    RES: " + (e_conclusion)(short)DatabaseUtils.GetColumn(chipData, analyteIndex, "Result#"));
            });

            sw.WriteLine("QC RESULTS:");
            analyteIndexList.ForEach(analyteIndex =>
            {
                sw.WriteLine("  Label: " + DatabaseUtils.GetColumn(lotRow, analyteIndex, "Analyte_id#"));
                sw.WriteLine("    QC RES: " + (e_qc_result)(short)DatabaseUtils.GetColumn(chipData, analyteIndex, "Qc_result#"));
            });

            sw.WriteLine("PLOT SYMBOLS:");
            labelIndexList.ForEach(labelIndex =>
            {
                sw.WriteLine("  Label: " + labelIndex);
                sw.WriteLine("    PLOT: " + DatabaseUtils.GetColumn(chipData, labelIndex, "Pallura#"));
            });

            return sw.ToString();
        }

        private void CalculatePlotSymbols()
        {
            analyteIndexList.ForEach(analyteIndex =>
            {

                // Only unknown, positive-control and negative-control samples are accepted; any
                // other type throws and stops the rest of the calculation.
                var userSampleType = (e_user_sample_type)(short)DatabaseUtils.GetColumn(chipData, analyteIndex, "User_sample_type#");
                switch (userSampleType)
                {
                    case e_user_sample_type.unknown_qualitative:
                    case e_user_sample_type.positive_ctrl:
                    case e_user_sample_type.negative_ctrl:
                        break;
                    default:
                        throw new Exception("Illegal user sample type: " + userSampleType);
                }

                var res = (e_conclusion)(short)DatabaseUtils.GetColumn(chipData, analyteIndex, "Result#");
                var qcRes = (e_qc_result)(short)DatabaseUtils.GetColumn(chipData, analyteIndex, "Qc_result#");

                string plotSymbol = "";

                // Exactly one of the three sample letters is added, because the switch above
                // already rejected every other type.
                plotSymbol += userSampleType == e_user_sample_type.unknown_qualitative ? "D" : "";
                plotSymbol += userSampleType == e_user_sample_type.positive_ctrl ? "+" : "";
                plotSymbol += userSampleType == e_user_sample_type.negative_ctrl ? "-" : "";

                // Example: a positive control whose result is borderline failed QC, so its symbol
                // is "+CF". An unknown sample never gets "F", because its QC result is
                // QC_no_result.
                plotSymbol += (res == e_conclusion.borderline) ? "C" : "";
                plotSymbol += (qcRes == e_qc_result.QC_failed) ? "F" : "";
                DatabaseUtils.SetColumn(chipData, analyteIndex, "Pallura#", plotSymbol);
            });
        }

        /// <summary>
        /// A null argument gives false in all four of these tests.
        /// </summary>
        public static bool IsPositive(e_conclusion? c)
        {
            return c == e_conclusion.positive;
        }

        public static bool IsPositive(e_positivity? c)
        {
            return c == e_positivity.positive;
        }

        public static bool IsNegative(e_conclusion? c)
        {
            return c == e_conclusion.negative;
        }

        public static bool IsNegative(e_positivity? c)
        {
            return c == e_positivity.negative;
        }

        /// <summary>
        /// True only for the two results that mean no usable answer: PCR inhibition and failure.
        /// </summary>
        public static bool IsFailedOrInhibited(e_conclusion c)
        {
            return c == e_conclusion.pcr_inhibition || c == e_conclusion.failed;
        }

        private void CalculateQCResults()
        {
            analyteIndexList.ForEach(analyteIndex =>
            {
                var userSampleType = (e_user_sample_type)(short)DatabaseUtils.GetColumn(chipData, analyteIndex, "User_sample_type#");
                // Unknown samples get no QC verdict; only controls are checked against their
                // expected result.
                if (userSampleType == e_user_sample_type.unknown_qualitative)
                {
                    DatabaseUtils.SetColumn(chipData, analyteIndex, "Qc_result#", e_qc_result.QC_no_result);
                    return;
                }

                var conclusion = (e_conclusion)(short)DatabaseUtils.GetColumn(chipData, analyteIndex, "Result#");
                // A positive control passes only on a positive result, so a borderline result
                // fails QC; a negative control passes only on a negative result.
                if (userSampleType == e_user_sample_type.positive_ctrl)
                {
                    DatabaseUtils.SetColumn(chipData, analyteIndex, "Qc_result#",
                        IsPositive(conclusion) ? e_qc_result.QC_passed : e_qc_result.QC_failed);
                }
                else if (userSampleType == e_user_sample_type.negative_ctrl)
                {
                    DatabaseUtils.SetColumn(chipData, analyteIndex, "Qc_result#",
                        IsNegative(conclusion) ? e_qc_result.QC_passed : e_qc_result.QC_failed);
                }
                else
                {
                    throw new Exception("Illegal user sample type: " + userSampleType);
                }
            });
        }

        private void CalculateConclusions()
        {
            // Every analyte fails when some label fails that is not a single-fail label, or when
            // every label failed. Example: menPanelMap with only label 2 failed goes on to the
            // next case.
            if (labelIndexList.Any(labelIndex => FailsAllAnalytes(labelIndex))
                || labelIndexList.All(labelIndex => (e_positivity)DatabaseUtils.GetColumn(assayRunResult, labelIndex, "Label#_conclusion") == e_positivity.failed))
            {
                analyteIndexList.ForEach(analyteIndex =>
                {
                    DatabaseUtils.SetColumn(chipData, analyteIndex, "Result#", e_conclusion.failed);
                });
            }
            else if (labelIndexList.Any(labelIndex => IsPositive((e_positivity)DatabaseUtils.GetColumn(assayRunResult, labelIndex, "Label#_conclusion"))))
            {
                // Reached when no label fails all analytes and at least one label, including the
                // internal control, is positive. Each analyte then takes its own label's
                // positivity, and a failed label becomes PCR inhibition. The value is converted by
                // its number from e_positivity to e_conclusion.
                analyteIndexList.ForEach(analyteIndex =>
                {
                    // Example for menPanelMap: label 2 failed, label 5 positive, others negative
                    // gives analyte 3 (label 2) PCR inhibition and the rest negative.
                    var posit = (e_positivity)DatabaseUtils.GetColumn(assayRunResult,
                        analyteMap.GetLabelIndex(analyteIndex), "Label#_conclusion");
                    DatabaseUtils.SetColumn(chipData, analyteIndex, "Result#",
                        (e_conclusion)(posit == e_positivity.failed ? (e_positivity)e_conclusion.pcr_inhibition : posit));
                });
            }
            else
            {
                // No label at all is positive, not even the internal control, so every analyte
                // becomes PCR inhibition, even when an analyte label was borderline.
                analyteIndexList.ForEach(analyteIndex =>
                {
                    DatabaseUtils.SetColumn(chipData, analyteIndex, "Result#", e_conclusion.pcr_inhibition);
                });
            }
        }

        private bool FailsAllAnalytes(int labelIndex)
        {
            // A null singleFailLabelIndexList means every failed label fails all analytes.
            return (e_positivity)DatabaseUtils.GetColumn(assayRunResult, labelIndex, "Label#_conclusion") == e_positivity.failed &&
                (analyteMap.singleFailLabelIndexList == null ||
                 !analyteMap.singleFailLabelIndexList.Contains(labelIndex));
        }


        /// <summary>
        /// When the signals drop linearly at the start, subtract the linear drop from all signals
        /// </summary>
        /// <param name="oList"></param>
        /// <param name="analyteMap"></param>
        /// <param name="log"></param>
        /// <param name="assayId"></param>
        public static void CorrectPromptLinearDrop(OrderedSingleLabelResultList oList, AnalyteMap analyteMap,
            Action<string> log, string assayId)
        {
            // Only labels with a row in linearCorrTable (2, 4, 5) can be corrected; other labels
            // return unchanged.
            var dropInfo = linearCorrTable.ToList().Find(l => l[0] == oList.LabelIndex);
            if (dropInfo == null)
            {
                return;
            }

            // Only readings up to the map's result cycle are searched, so a drop after that cycle
            // does not count.
            List<result> searchList = oList.List.FindAll(r => r.cycle <= analyteMap.resultCycles[oList.LabelIndex - 1]);
            int countBelowFirst = searchList.Count(r => r.signal < searchList[0].signal);
            // The stable sort makes the earliest reading win when several have the lowest signal.
            result rMin = searchList.OrderBy(r => r.signal).First();
            double signalMin = rMin.signal;
            int indexOfSignalMin = searchList.IndexOf(rMin);

            // Example: a minimum at position 3, or only three readings below the first, leaves the
            // signals as they are.
            if (indexOfSignalMin < dropInfo[1] || countBelowFirst < dropInfo[2])
            {
                return;
            }

            // k is the slope of the drop from the first reading to the minimum, measured in cycles
            // from the first. Example: first 1000, minimum 960, 16 cycles apart gives k = -2.5.
            double k = (signalMin - oList.List[0].signal) / PCRCycleTable.CycleDiffFromFirst(oList, indexOfSignalMin, assayId);

            List<string> logSignals0 = new List<string>();
            List<string> logSignals1 = new List<string>();

            oList.List.ForEach(r =>
            {
                logSignals0.Add(r.signal.ToString());
                // Subtracting k times the cycle distance adds the drop back. With k = -2.5, a
                // reading 8 cycles from the first gains 20, and the minimum itself becomes 1000.
                // Changes reach every list that holds these reading objects.
                r.signal = r.signal - k * PCRCycleTable.CycleDiffFromFirst(oList, oList.List.IndexOf(r), assayId);
                r.signal = Math.Round(r.signal);
                logSignals1.Add(r.signal.ToString());
            });

            log("LINEAR SIGNAL CORRECTION: label = " + oList.LabelIndex +
                ", k = " + k.ToString("f2") +
                "\r\n" + String.Join("|", logSignals0) +
                "\r\n" + String.Join("|", logSignals1));
        }


        /// <summary>
        /// If the list contains any label, which should be unique in the list, this
        /// method throws a exception.
        /// </summary>
        /// <param name="sortedSignalList"></param>
        public static void EnsureSingleLabel(List<result> sortedSignalList)
        {
            // An empty list passes, because All never evaluates sortedSignalList[0] on it.
            if (!sortedSignalList.All(r => r.label == sortedSignalList[0].label))
            {
                throw new Exception("Single label list required.");
            }
        }

        private bool CheckBaseline(List<result> sortedSignalList, int labelIndex)
        {
            if (isDebugSignals || analyteMap.baselineCheckDisabledLabels.Contains(labelIndex))
            {
                return true;
            }

            // Needs at least two readings. Example: 1000 then 1250 gives 1.25 and passes; 1000
            // then 760 gives 0.76 and fails. A zero first signal gives an infinite or NaN ratio,
            // which fails both comparisons.
            double baselineRatio = sortedSignalList[1].signal / sortedSignalList[0].signal;
            if (!(baselineRatio < (1.0 + baselineMaxRatio) && baselineRatio > 1 / (1.0 + baselineMaxRatio)))
            {
                LogWriteLine("BASELINE CHECK FAILED: " + baselineRatio.ToString("f2"));
            }
            return baselineRatio < (1.0 + baselineMaxRatio) && baselineRatio > 1 / (1.0 + baselineMaxRatio);
        }

        private bool CheckIACMinPos(List<result> sortedSignalList, double cutoff, int labelIndex)
        {
            // Only the internal-control label is tested.
            if (labelIndex != analyteMap.iacLabelIndex || isDebugSignals)
            {
                return true;
            }

            // The cutoff is a ratio to the first signal, so it is turned into an absolute signal.
            // Example: cutoff 1.5 and first signal 10000 give 15000; a reading above that at cycle
            // 13 fails when minIACPositiveCycle is 16.
            double coSignal = cutoff * sortedSignalList[0].signal;
            result firstPosRes = sortedSignalList.Find(r => r.signal > coSignal);
            if (firstPosRes != null && firstPosRes.cycle < analyteMap.minIACPositiveCycle)
            {
                LogWriteLine("MINIMUM IAC POSITIVE CYCLE CHECK FAILED. Cycle: " + firstPosRes.cycle +
                    ", Signal: " + firstPosRes.signal +
                    ", Limit: " + coSignal);
                return false;
            }
            return true;
        }

        protected double EuCutoffCorrection(double originalCutoff, int labelIndex)
        {
            // Relies on label 1 having been evaluated earlier in this parse, which the label order
            // ensures. Example: fluMap's factor 1.5 raises a cutoff of 1.2 to 1.8. A factor of 1
            // or less never changes the cutoff.
            if (analyteMap.euCutoffCorrection > 1 && labelIndex == 3 && assayRunResult.Label1_conclusion == (int)e_positivity.positive) // positive Tb signal
            {
                LogWriteLine("EU CUTOFF CORRECTED: " + originalCutoff + " -> " + originalCutoff * analyteMap.euCutoffCorrection);
                return originalCutoff * analyteMap.euCutoffCorrection;
            }
            return originalCutoff;
        }

        protected double FamTexCorrection(double originalValue, int labelIndex, Func<int, double, double> coeffFunction)
        {
            // Without a coefficient function the value is returned unchanged; only
            // variantCoronaRUOMap supplies one.
            if (coeffFunction != null)
            {
                if (labelIndex == 2 || labelIndex == 4)
                {
                    if (assayRunResult.Label1_conclusion == (int)e_positivity.positive)
                    {
                        // The function gets label 1's stored value, which CalculatePositivities
                        // has already written because label 1 is evaluated first.
                        var cutoffCoeff = coeffFunction(labelIndex, (double)assayRunResult.Label1_value);
                        LogWriteLine("FAM/TEX CUTOFF/STEYX CORRECTED: " + originalValue +
                            " -> " + originalValue * cutoffCoeff);
                        return originalValue * cutoffCoeff;
                    }
                }
            }
            return originalValue;
        }

        public static void SaveCorrectedSignalsAndPCRCycles(OrderedSingleLabelResultList correctedResultList, Chip_data chipData, string assayId)
        {
            // Uses its own context. The stored readings of this chip result and label are ordered
            // by cycle so that they line up by position with the sorted list.
            DatabaseContext db = DatabaseConfig.GetNewContext();
            var dbResultList = (from a in db.Assay_run_datas
                                where a.Data_id == chipData.Chip_result_id && a.Lab == correctedResultList.LabelIndex
                                orderby a.Cycle
                                select a).ToList();
            // Needs at least as many stored rows as readings in the list, or the indexing throws;
            // extra stored rows are left unchanged.
            for (int i = 0; i < correctedResultList.List.Count; i++)
            {
                dbResultList[i].Corrected_signal = correctedResultList.List[i].signal;
                dbResultList[i].Pcr_cycle = (short)PCRCycleTable.GetPCRCycle(correctedResultList, i, assayId);
            }
            db.SubmitChanges();
        }

        /// <summary>
        /// Calulate and set positivities and values in assay run result.
        /// A full result list should be given.
        /// </summary>
        private void CalculatePositivities()
        {
            LogWriteLine("POSITIVITY CALCULATION:");
            // Fewer than 6 distinct cycles across the chip's readings switches to debug mode for
            // every label.
            isDebugSignals = resultList.GroupBy(r => r.cycle).Count() < 6;
            if (isDebugSignals)
            {
                LogWriteLine("!!!  USING DEBUG SIGNALS !!!");
            }

            labelIndexList.ForEach(labelIndex =>
            {
                LogWriteLine("*** LABEL INDEX: " + labelIndex + " ***");

                // cutoff concolusion

                double cutoff = (double)DatabaseUtils.GetColumn(lotRow, labelIndex, "Label#_hl_value");
                // Order of the corrections: the lot cutoff is first scaled for label 3 and then
                // for labels 2 and 4; each applies only while label 1 is positive.
                cutoff = EuCutoffCorrection(cutoff, labelIndex);
                cutoff = FamTexCorrection(cutoff, labelIndex, analyteMap.FamTexCutoffCoeff);
                LogWriteLine("Cutoff: " + cutoff);

                // failed limits

                double rawHigh = (double)DatabaseUtils.GetColumn(lotRow, labelIndex, "Label#_high_failure_limit");
                double rawLow = (double)DatabaseUtils.GetColumn(lotRow, labelIndex, "Label#_low_failure_limit");
                LogWriteLine("Raw high: " + rawHigh);
                LogWriteLine("Raw low: " + rawLow);

                // sorted signal list
                OrderedSingleLabelResultList oList = new OrderedSingleLabelResultList(resultList, labelIndex);
                // oList.List is this same list object, so the in-place correction below also
                // changes sortedSignalList.
                List<result> sortedSignalList = oList.List;
                LogWriteLine("Sorted signals:");
                LogWriteLine(String.Join("|", sortedSignalList.ConvertAll(r => r.cycle + "").ToArray()));
                LogWriteLine(String.Join("|", sortedSignalList.ConvertAll(r => r.signal + "").ToArray()));
                // The logged signals above are the raw ones; every later step uses the corrected
                // signals.
                CorrectPromptLinearDrop(oList, analyteMap, LogWriteLine, lotRow.Assay_id);

                // Outside debug mode, a label with no reading at exactly its result cycle makes
                // Find return null and throws here.
                double sResult = isDebugSignals ? sortedSignalList.Last().signal : sortedSignalList.Find(r =>
                    r.cycle == analyteMap.resultCycles[labelIndex - 1]).signal;

                LogWriteLine("s_first: " + sortedSignalList.First().signal);
                LogWriteLine("s_result: " + sResult);
                // Example: first signal 10000 and result signal 14567 give 1.457.
                double relSResult = Math.Round(sResult / sortedSignalList.First().signal, 3);
                LogWriteLine("s_result / s_first: " + relSResult);

                // The value, the Ct and the corrected signals are stored before the failure
                // checks, so failed labels keep them too.
                DatabaseUtils.SetColumn(assayRunResult, labelIndex, "Label#_value", relSResult);
                CalculateAndSetCt(oList);
                SaveCorrectedSignalsAndPCRCycles(oList, chipData, lotRow.Assay_id);

                result failedHighRes = null;
                // A null lot type is treated as Unknown.
                if (((e_lot_type?)lotRow.Lot_type ?? e_lot_type.Unknown) == e_lot_type.LOT_HORIZONTAL_PLASMON)
                {
                    if (sortedSignalList[0].signal > rawHigh)
                    {
                        failedHighRes = sortedSignalList[0];
                    }
                }
                else
                {
                    failedHighRes = sortedSignalList.Find(r => r.signal > rawHigh);
                }
                if (failedHighRes != null)
                {
                    LogWriteLine("Failed high limit: " + failedHighRes.cycle + " " + failedHighRes.signal);
                }

                // Any reading below the low limit fails the label, whatever its cycle.
                result failedLowRes = sortedSignalList.Find(r => r.signal < rawLow);
                if (failedLowRes != null)
                {
                    LogWriteLine("Failed low limit: " + failedLowRes.cycle + " " + failedLowRes.signal);
                }

                // The checks short-circuit, so the baseline and internal-control checks run only
                // when no failure limit was hit.
                if (failedHighRes != null || failedLowRes != null || !CheckBaseline(sortedSignalList, labelIndex)
                    || !CheckIACMinPos(sortedSignalList, cutoff, labelIndex))
                {
                    DatabaseUtils.SetColumn(assayRunResult, labelIndex, "Label#_conclusion", e_positivity.failed);
                    LogWriteLine(" => FAILED");
                    return;
                }

                // The comparison is strict: a ratio equal to the cutoff is not positive.
                bool isPos = relSResult > cutoff;
                // IsSteyxCurved runs only for labels with a STEYX negative limit. A positive ratio
                // with a curve flat enough (STEYX at or under the limit) is made negative.
                bool isSteyxNeg = IsSteyxNegativeLabel(labelIndex) &&
                    !IsSteyxCurved(sortedSignalList, labelIndex, SteyxType.Negative);

                if (isPos & isSteyxNeg)
                {
                    DatabaseUtils.SetColumn(assayRunResult, labelIndex, "Label#_conclusion", e_positivity.negative);
                    LogWriteLine("=> STEYX NEGATIVE");
                    return;
                }

                if (isPos)
                {
                    DatabaseUtils.SetColumn(assayRunResult, labelIndex, "Label#_conclusion", e_positivity.positive);
                    LogWriteLine(" => POSITIVE");
                    return;
                }

                // For STEYX borderline labels the cutoff-times-borderline rule is never applied;
                // if their curve is not curved or their ratio is 1.01 or less, they fall through
                // to negative.
                if (IsSteyxBorderlineLabel(labelIndex))
                {
                    // Example: a label with ratio 1.2 below a 1.5 cutoff and STEYX 0.05 above a
                    // 0.04 limit is borderline.
                    if (IsSteyxCurved(sortedSignalList, labelIndex, SteyxType.Borderline) &&
                        relSResult > minimumSteyxBorderlineLimit)
                    {
                        DatabaseUtils.SetColumn(assayRunResult, labelIndex, "Label#_conclusion", e_positivity.borderline);
                        LogWriteLine("=> STEYX BORDERLINE");
                        return;
                    }
                }
                else if (relSResult > (cutoff * analyteMap.borderline) && labelIndex != analyteMap.iacLabelIndex)
                {
                    // Example: cutoff 1.5 and borderline 0.95 make ratios above 1.425 and up to
                    // 1.5 borderline. The internal-control label is never borderline.
                    DatabaseUtils.SetColumn(assayRunResult, labelIndex, "Label#_conclusion", e_positivity.borderline);
                    LogWriteLine(" => BORDERLINE");
                    return;
                }

                // Every remaining case ends here, including STEYX borderline labels that did not
                // qualify.
                DatabaseUtils.SetColumn(assayRunResult, labelIndex, "Label#_conclusion", e_positivity.negative);
                LogWriteLine(" => NEGATIVE");
            });
        }

        private bool IsSteyxNegativeLabel(int labelIndex)
        {
            // Either source makes the label a STEYX label: a positive map limit or a positive lot
            // limit. A null map array counts as no limit.
            bool l1 = analyteMap.steyxNegativeLabelLimits != null &&
                analyteMap.steyxNegativeLabelLimits[labelIndex - 1] > 0;

            bool l2 = steyxNegativeLabelLimits != null &&
                steyxNegativeLabelLimits[labelIndex - 1] > 0;

            return l1 || l2;
        }

        private bool IsSteyxBorderlineLabel(int labelIndex)
        {
            bool l1 = analyteMap.steyxBorderlineLabelLimits != null &&
                analyteMap.steyxBorderlineLabelLimits[labelIndex - 1] > 0;

            bool l2 = steyxBorderlineLabelLimits != null &&
                steyxBorderlineLabelLimits[labelIndex - 1] > 0;

            return l1 || l2;
        }

        private bool IsSteyxCurved(List<result> r, int labelIndex, SteyxType steyxType)
        {
            double steyx = GetSTEYX(r, labelIndex);
            // The limit is compared strictly, so a STEYX equal to the limit counts as not curved.
            // A NaN STEYX is never curved.
            double limit = steyxType == SteyxType.Borderline ? GetSteyxBorderlineLabelLimit(labelIndex) : GetSteyxNegativeLabelLimit(labelIndex);
            var result = steyx > limit;
            LogWriteLine(steyxType.ToString() + " STEYX VALUE: " + steyx.ToString("f5") +
                " (limit = " + limit +
                ") CURVED: " + result);
            return result;
        }

        private double GetSteyxBorderlineLabelLimit(int labelIndex)
        {
            // A positive lot limit wins over the map's. The chosen limit is then scaled for labels
            // 2 and 4 while label 1 is positive. Example: variantCoronaRUOMap label 2 with limit
            // 0.02 and label 1 value 15 gives 0.02 * 1.25 = 0.025.
            var steyxBorderlineLabelLimit = (steyxBorderlineLabelLimits != null &&
                steyxBorderlineLabelLimits[labelIndex - 1] > 0) ?
                steyxBorderlineLabelLimits[labelIndex - 1] : analyteMap.steyxBorderlineLabelLimits[labelIndex - 1];
            return FamTexCorrection(steyxBorderlineLabelLimit, labelIndex, analyteMap.FamTexSTBCoeff);
        }

        private double GetSteyxNegativeLabelLimit(int labelIndex)
        {
            // A positive lot limit wins; otherwise the map's limit is used. Callers check
            // IsSteyxNegativeLabel first, so a null map array is only reached when the lot
            // supplies a limit.
            return (steyxNegativeLabelLimits != null && steyxNegativeLabelLimits[labelIndex - 1] > 0) ?
                steyxNegativeLabelLimits[labelIndex - 1] : analyteMap.steyxNegativeLabelLimits[labelIndex - 1];
        }

        public static double GetSTEYX(List<result> list, int labelIndex)
        {
            // Keeps only readings of the given label, in list order, so callers must pass readings
            // sorted by cycle.
            List<double> signals = list.Where(r => r.label == labelIndex).ToList().ConvertAll(r => r.signal);
            // x is the reading's position (0, 1, 2...), not its cycle number, so uneven cycle
            // steps are ignored; y is the signal relative to the first signal.
            List<double[]> points = signals.Select((r, i) => new double[] { i, r / signals[0] }).ToList();

            double x_avg = points.Average(r => r[0]);
            double y_avg = points.Average(r => r[1]);

            // Least-squares slope and intercept of the relative signals. Example: y = 1, 1, 1.3
            // gives mean x 1, mean y 1.1, m = 0.3 / 2 = 0.15 and b = 0.95.
            double m = points.Sum(r => (r[0] - x_avg) * (r[1] - y_avg)) /
                        points.Sum(r => Math.Pow((r[0] - x_avg), 2));
            double b = y_avg - m * x_avg;

            // The standard error of the estimate, with n - 2 degrees of freedom. For the example,
            // the residuals 0.05, -0.1 and 0.05 give sqrt(0.015 / 1) ≈ 0.122. Two readings give
            // 0/0, that is NaN; a straight line gives 0.
            double STEYX = Math.Sqrt(points.Sum(r => Math.Pow(r[1] - m * r[0] - b, 2)) / (points.Count() - 2));
            return STEYX;
        }

        #endregion //Calculations

        #region Tests

        private static void Test1()
        {
            var analyteRunList = new DatabaseContext(DatabaseConfig.db_connection_string).Assay_runs;

            // The newest assay run that has a real-time chip provides the chip data to parse
            // against.
            Assay_run ar = analyteRunList.Where(a => a.Chip_datas.Any(c => c.Assay_type == (short)e_test_type.NOROVIRUSPRUEBA)).OrderByDescending(a => a.Created_date).FirstOrDefault();

            Random r = new Random();

            List<result> l = new List<result>();
            double lastSignal = 10000;
            int startCycle = 12;
            int cyNum = 11;

            // Six series with label indices 1 to 6 per chip. Series 4 to 6 get one cycle fewer,
            // and the maps never evaluate label 6.
            string[] labels = new string[] { "Tb", "Fam", "Eu", "Tex", "Fam", "Hil" };

            for (int chipIndex = 1; chipIndex < 5; chipIndex++)
            {
                for (int labIndex = 1; labIndex < labels.Count() + 1; labIndex++)
                {
                    lastSignal = 10000;
                    for (int ci = 0; ci < cyNum; ci++)
                    {

                        if (ci == cyNum - 1 && labIndex > 3)
                            break;
                        l.Add(new result());
                        l.Last().chip = chipIndex;
                        l.Last().label = labIndex;
                        l.Last().label_name = labels[labIndex - 1];
                        l.Last().cycle = startCycle + ci;
                        // Each cycle grows by about 5% of the previous signal plus a random offset
                        // within ±10% of it, truncated to an integer.
                        l.Last().signal = (int)(lastSignal * 1.05) + r.Next((int)(lastSignal * -0.1), (int)(lastSignal * 0.1));
                        lastSignal = l.Last().signal;
                    }
                }
            }

            // The three-argument constructor reloads the chip data and inserts a new assay run
            // result, so running this test writes to the database.
            new RealTimeAssayResultParser(l, ar.Chip_datas[0], (s) => { });
        }

        private static void Test2()
        {
            Random r = new Random();

            List<result> l = new List<result>();
            int startCycle = 12;
            int cyNum = 10;
            double signal = 0;

            string[] labels = new string[] { "Tb", "Fam", "Eu", "Tex", "Fam", "Hil" };
            // Two series share label 2, so label 2 gets readings from both, some with equal
            // cycles.
            int[] labelIndex = new int[] { 1, 2, 3, 4, 2, 5 };
            // After this cycle a series' signal is tripled; 100 keeps a series flat at about 10000
            // over cycles 12 to 21.
            int[] cutoffCycle = new int[] { 17, 100, 18, 100, 100, 100 };

            #region get_data
            for (int chipIndex = 0; chipIndex < 1; chipIndex++)
            {
                for (int labIndex = 0; labIndex < labels.Count(); labIndex++)
                {
                    for (int ci = 0; ci < cyNum; ci++)
                    {
                        if (ci == cyNum - 1 && labIndex > 2)
                            break;
                    }

                    for (int ci = 0; ci < cyNum; ci++)
                    {

                        if (ci == cyNum - 1 && labIndex > 2)
                            break;
                        l.Add(new result());
                        l.Last().chip = chipIndex + 1;
                        l.Last().label = labelIndex[labIndex];
                        l.Last().label_name = labels[labIndex];
                        l.Last().cycle = startCycle + ci;
                        signal = 10000;
                        signal *= 1 + (r.NextDouble() - 0.5) * 0.2;
                        signal *= l.Last().cycle > cutoffCycle[labIndex] ? 3 : 1;
                        signal = Math.Round(signal);
                        l.Last().signal = signal;
                    }
                }
            }
            #endregion

            Device2.CorrectTbLeakDebug(l, 0.07, 110, 100, (string s) => { });

            Chip_data cd = new Chip_data();
            cd.Chip_position = 1;
            // Uses the first lot whose first analyte id is "031", so GetAnalyteMap must find a map
            // for that lot.
            cd.Lot_id = new DatabaseContext(DatabaseConfig.db_connection_string).Lots.First(z => z.Analyte_id1 == "031").Lot_id;
            cd.User_sample_type = 1;
            cd.User_sample_type2 = 1;
            cd.User_sample_type3 = 4;
            cd.User_sample_type4 = 3;

            // The in-memory chip data and run result receive the calculated columns; PrintDebug
            // then formats them.
            var rtRes = new RealTimeAssayResultParser(l, new Assay_run_result(), cd, s => { });
            rtRes.PrintDebug();
        }

        public static void LinearDropTest()
        {
            Random r = new Random();

            int labelNum = 5;
            int cycleNum = 21;

            List<result> l = new List<result>();

            for (int i = 0; i < cycleNum * labelNum; i++)
            {
                result rl = new result();
                rl.signal = 4000 + r.Next(50000);
                // i / labelNum gives cycles 1 to 21 and i % labelNum gives labels 1 to 5, so each
                // cycle holds one reading per label.
                rl.cycle = i / labelNum + 1;
                rl.label = i % labelNum + 1;
                rl.chip = 1;
                l.Add(rl);
            }

            for (int li = 0; li < labelNum; li++)
            {
                var sl = l.Where(a => a.label == li + 1).OrderBy(a => a.cycle).ToList();
            }

        }

        private static void TestGetAnalyteMap()
        {
            DatabaseContext dbContext = new DatabaseContext(DatabaseConfig.db_connection_string);
            dbContext.Lots.ToList().ForEach(l =>
            {
                if ((((e_lot_type?)l.Lot_type) ?? e_lot_type.Unknown) == e_lot_type.LOT_PLASMON ||
                    (((e_lot_type?)l.Lot_type) ?? e_lot_type.Unknown) == e_lot_type.LOT_DETECTOR)
                {
                    ;
                }
            });
        }

        private static void TestLinearDrop()
        {
            List<result> l = new List<result>();
            int[] labelIndexes = new int[] { 2, 4, 5 };
            for (int ci = 9; ci < 46; ci++)
            {
                int cyNum = 12 + (ci - 9) / 4;
                for (int li = 0; li < labelIndexes.Count(); li++)
                {
                    int labelIndex = labelIndexes[li];
                    // Label 2 gets a reading at every odd step from 9 to 45. Labels 4 and 5 get
                    // one every fourth step from 11 to 43 and a last one at 45.
                    if ((ci - 11) % 4 == 0 ||
                        (labelIndex == 2 && (ci - 9) % 4 == 0) ||
                        (labelIndex != 2 && ci == 45))
                    {
                        result r = new result();
                        r.label = labelIndex;
                        // Each series falls by 10 per step from 1000, counted from its first step,
                        // and label 5's last reading is cut by a further 5%.
                        r.signal = 1000 - 10 * (ci - (labelIndex == 2 ? 9 : 11));
                        if (labelIndex == 5 && ci == 45)
                        {
                            r.signal *= 0.95;
                        }
                        // Several steps map to the same cycle number through the integer division,
                        // so cycle values repeat within a label.
                        r.cycle = cyNum;
                        l.Add(r);
                    }
                }
            }

            // Each run gets cloned readings, so the in-place correction for one map does not
            // change the input of the next.
            labelIndexes.ToList().ForEach(labelIndex =>
            {
                CorrectPromptLinearDrop(
                    new OrderedSingleLabelResultList(l.ConvertAll(r => r.Clone()), labelIndex),
                    coronaMap, s => { }, "32");
            });

            labelIndexes.ToList().ForEach(labelIndex =>
            {
                CorrectPromptLinearDrop(
                    new OrderedSingleLabelResultList(l.ConvertAll(r => r.Clone()), labelIndex),
                    fluMap, s => { }, "32");
            });

        }

        public static void TestCorrectionFunctions()
        {
            for(var i = 0; i < 100; i++)
            {

            }
        }

        #region pcrCycleTest

        /// <summary>
        /// Reutrns the real pcr cycle value of the result.
        /// </summary>
        /// <param name="index">result index</param>
        /// <returns></returns>
        public static int PCRCycle_V1(OrderedSingleLabelResultList osList, int index)
        {
            // Out-of-range positions throw instead of returning a cycle.
            if (index < 0 || index > osList.List.Count - 1)
            {
                throw new Exception(
                    "Index is out of bounds: " +
                    index +
                    " (count = " + osList.List.Count + ")");
            }

            int labelIndex = osList.List[0].label;

            // The label of the first reading decides the cycle scheme for the whole list.
            switch (labelIndex)
            {
                case 1:
                case 3:
                    return index * 4 + 9;
                case 2:
                    return index * 2 + 9;
                case 4:
                case 5:
                    // Example: for label 4 with 10 readings, position 9 gives 11 + 36 - 2 = 45,
                    // the last step TestLinearDrop uses; with 11 readings, position 9 gives 47.
                    return index * 4 + 11 - (index == osList.List.Count - 1 && index == 9 ? 2 : 0);
                default:
                    throw new Exception("Illegal label");
            }
        }


        public static void TestPCRCycles()
        {
        }

        #endregion //pcrCycleTest

        #endregion //Tests

        #region DebugPlays
        /// <summary>
        /// Runs only TestGetAnalyteMap, which reads every lot from the database.
        /// </summary>
        public static void Main()
        {
            TestGetAnalyteMap();
        }

        #endregion
    }
}
