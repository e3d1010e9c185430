/*
 * Turns a parsed measurement-protocol tree into instructions appended to an Assay, and records
 * what it finds: measurement sequences, the expected result count, whether there is a sealing
 * step, and the target temperatures. Parse resets the per-run state and zeroes the control
 * registers. It then walks each assay_run through ParseRun, ParseOperation, ParseProtocol and
 * ParseLabel, which emit heater setup, temperature and chassis retry checks, block moves, and TRF
 * or prompt fluorescence measurements. Fields such as m_temps, m_inMeasBlock, m_wasMeasurement,
 * m_measDelay and m_cycleCount carry context from one node to the next, so node order matters.
 * AddSealingOperation emits the sealing subroutine whose position AddSealing later calls, so it
 * has to run before a run with a seal is parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Globalization;

using System.IO;




namespace Belnetor.GenomEraCDX
{
    // Parse a measurement protocol into an assay.
    public class AssayParser
    {
        /// <summary>
        /// Filled by ParseLabel. The first label after the start or after a goto_block adds an
        /// entry, and every further label before the next goto_block extends that entry.
        /// </summary>
        public readonly List<MeasSequence> MeasSequences = new List<MeasSequence>();

        /// <summary>
        /// Stays true only while no label, goto_block or seal has been parsed. Parse then appends a
        /// final measurement-heater check.
        /// </summary>
        public bool StandBy;
        /// <summary>
        /// Raised by m_cycleCount * 2 * 4 per label: four positions, each logged twice in
        /// AddEndMeasurement. A label inside a call with cycle_count 10 adds 80.
        /// </summary>
        public int ResultCount;

        /// <summary>
        /// When false, AddTempChecks skips the measurement heater, even if it has a target
        /// temperature.
        /// </summary>
        public bool WaitMeasTemp = true;
        /// <summary>
        /// Passed to AddSetMeasTempCheck whenever the sled leaves the measurement block, either by
        /// a goto elsewhere or at the end of a call.
        /// </summary>
        public bool CheckMeasTemp = true;

        /// <summary>
        /// Inside the measurement block, closes the clutch before each of the four measurements and
        /// opens it after each one.
        /// </summary>
        public bool ClutchAtMeas = true;

        /// <summary>
        /// Read only by AddSealing. Null enables all four seal positions. Otherwise the first four
        /// entries are read in order and must exist.
        /// </summary>
        public bool[] SealedPositions;

        /// <summary>
        /// Sealing time in seconds. Replaced only by a sealer block's seal_time above 1, and
        /// AddSealing accepts only 2 to 30.
        /// </summary>
        double m_sealingTime = 15;

        /// <summary>
        /// Set on every Parse. When false, AddLidCheck emits nothing.
        /// </summary>
        bool m_checkLid = true;

        /// <summary>
        /// Run identifiers logged once before the first label. m_runId0 is zeroed afterwards, and a
        /// zero value suppresses the logging.
        /// </summary>
        uint m_runId0;
        uint m_runId1;
        /// <summary>
        /// True after a label until a goto_block. ParseLabel uses it to choose between extending
        /// the last MeasSequence and starting a new one.
        /// </summary>
        bool m_wasMeasurement;

        /// <summary>
        /// Reset by Parse. AddSealing throws when it is already set.
        /// </summary>
        bool m_isSealing;    // true if there's a sealing operation
        ushort m_sealingTemp; // sealing temperature if IsSealing == true
        /// <summary>
        /// Sensor index passed to AddCheckSensor in AddLidCheck. Written through the LidSensor
        /// property.
        /// </summary>
        ushort m_lidSensor;
        /// <summary>
        /// Instruction position passed to AddCall by AddSealing. It is stored only by
        /// AddSealingOperation.
        /// </summary>
        ushort m_sealingRoutine;

        /// <summary>
        /// Cycle count of the current call operation, validated to 1..255. ParseLabel reads it for
        /// ResultCount.
        /// </summary>
        uint m_cycleCount;
        /// <summary>
        /// Indexed both by HeaterId casts and by GetBlockIndex results, so the block-name order has
        /// to match the HeaterId values. ClearTemperatures leaves the sealer slot untouched.
        /// </summary>
        readonly double[] m_temps = new double[6];   // target temperatures
        /// <summary>
        /// The position in this array becomes the heater index, the m_temps slot, and the
        /// SledPositions and BlockEncoderPositions index used by goto_block.
        /// </summary>
        readonly string[] m_blockNames = new string[] { "block1", "block2", "block3", "peltier", "measure", "sealer" };
        /// <summary>
        /// True after a goto_block to "measure". Cleared by a goto elsewhere or when a call
        /// operation ends. It switches label code between in-block moves and plain measurement.
        /// </summary>
        bool m_inMeasBlock;
        /// <summary>
        /// Truncated heat_time of the last goto to the measurement block. Zeroed on leaving the
        /// block, or by a label outside it. It becomes the Delay of a new MeasSequence.
        /// </summary>
        uint m_measDelay;

        /// <summary>
        /// Fixed "." decimal separator, so seal_time, temp_target and heat_time parse the same
        /// under any thread culture.
        /// </summary>
        readonly NumberFormatInfo m_provider = new NumberFormatInfo();

        Analyser m_analyser;

        public delegate void LogDelegate(string message);
        LogDelegate m_logger;

        /// <summary>
        /// Called by AddSealing with finalTarget false and the sealer target encoded in hundredths.
        /// </summary>
        public delegate void SealingDelegate(bool finalTarget, ushort temperature);
        SealingDelegate m_sealer;

        Assay m_assay;

        // Construct.
        internal AssayParser(Assay assay, LogDelegate logger)
        {
            m_assay = assay;
            m_logger = logger;
            // Combined with NumberStyles.AllowDecimalPoint in the TryParse calls: a leading sign,
            // whitespace or thousands separators make parsing fail.
            m_provider.NumberDecimalSeparator = ".";
        }


        // Set the lid sensor index.
        public ushort LidSensor
        {
            // Write-only setter, so the value is only observable through the lid check code.
            set { m_lidSensor = value; }
        }


        // Returns an integer index for a known block or -1 if defined block is unknown.
        int GetBlockIndex(string blockName)
        {
            // Exact, case-sensitive comparison. "peltier" gives 3, while "Peltier" or an empty
            // string gives -1.
            for (int i = 0; i < m_blockNames.Length; i++)
            {
                if (blockName == m_blockNames[i])
                    return i;
            }
            return -1;
        }


        // Returns the sealing time.
        public double SealingTime { get { return m_sealingTime; } }


        // Parse an assay.
        public void Parse(Analyser analyser, measure.node assay, uint runId0, uint runId1, bool checkLid, SealingDelegate sealer)
        {
            // Kept for ParseOperation (protocol names) and AddSealing (sealer callback), which run
            // during this call.
            m_analyser = analyser;
            m_sealer = sealer;

            // ProtocolNames is cleared because its count supplies the protocol number logged by
            // each call operation.
            analyser.ProtocolNames.Clear();
            MeasSequences.Clear();
            m_runId0 = runId0;
            m_runId1 = runId1;

            // Every per-run flag is reset here, so one parser instance can parse several assays in
            // sequence.
            StandBy = true;
            ResultCount = 0;
            m_wasMeasurement = false;
            m_isSealing = false;
            m_sealingTemp = 0;
            m_checkLid = checkLid;
            m_inMeasBlock = false;

            // Only an assay_run root produces instructions. Any other root leaves the assay
            // unchanged apart from the cleared state.
            if (assay.type == measure.node.node_type.assay_run)
            {
                // These registers are zeroed before any operation, so the measurement flag, cycle
                // counters and retry timeout start from known values.
                m_assay.AddSetRegister(AssayRegister.MeasFlag, 0);
                m_assay.AddSetRegister(AssayRegister.Cycle, 0);
                m_assay.AddSetRegister(AssayRegister.CycleBackup, 0);
                m_assay.AddSetRegister(AssayRegister.Timeout, 0);
                // The whole sibling list is passed along, so FindProtocol can resolve a call to a
                // protocol defined anywhere in it.
                foreach (measure.node node in assay.node_list)
                {
                    ParseRun(assay.node_list, node);
                }
                // Waits for the last measurement sequence to finish before the program ends.
                m_assay.AddCheckMeasFlag();
                // In a standby run (no label, goto or seal), m_temps still holds the last call's
                // targets. A measurement target then gets a final check that retries from the
                // current top of the program.
                if (StandBy && m_temps[(int)HeaterId.Measurement] > 0)
                    AddTempCheck(HeaterId.Measurement, analyser.AssayGetTop());
            }
        }

        public bool IsSealing { get { return m_isSealing; } }


        // Zero out target temperatures.
        void ClearTemperatures()
        {
            // The sealer target survives protocol changes, so a seal after a call can still use a
            // sealer temperature read from an earlier protocol.
            for (int i = 0; i < m_temps.Length; i++)
                if (i != (int)HeaterId.Sealer)
                    m_temps[i] = 0;
        }


        // Get target temperatures from an XML element.
        void GetTemperatures(measure.node operation)
        {
            // Recurses only through protocol nodes. A temperature_block nested under any other
            // node type is ignored.
            switch(operation.type)
            {
                case measure.node.node_type.temperature_block:
                {
                    var blockName = operation.get_attribute("block_name");
                    if (string.IsNullOrEmpty(blockName))
                        throw new ApplicationException("Empty block name defined.");
                    var blockIndex = GetBlockIndex(blockName);
                    if (blockIndex < 0)
                        throw new ApplicationException("Unsupported block name: " + blockName + ".");

                    double tmp;
                    // seal_time is honoured only on the sealer block and only when above 1. For
                    // example, "12.5" sets 12.5 s, while "1" or "-3" keeps the previous value.
                    if (blockIndex == (int)HeaterId.Sealer && double.TryParse(operation.get_attribute("seal_time"), NumberStyles.AllowDecimalPoint, m_provider, out tmp) && tmp > 1)
                        m_sealingTime = tmp;

                    double temp = 0;
                    // A missing or unparsable temp_target leaves the slot as it was, which is zero
                    // after ClearTemperatures.
                    if (!double.TryParse(operation.get_attribute("temp_target"), NumberStyles.AllowDecimalPoint, m_provider, out temp))
                        break;
                    m_temps[blockIndex] = temp;
                    break;
                }
                case measure.node.node_type.protocol:
                    foreach (var attr in operation.node_list)
                        GetTemperatures(attr);
                    break;
            }
        }


        // Add lid check code.
        void AddLidCheck()
        {
            if (m_checkLid)
            {
                // If the sensor reads non-zero, Error1 is logged and the program exits. The
                // zero-jump is patched to land on the instruction after the exit, skipping the
                // error path.
                m_assay.AddCheckSensor(m_lidSensor);
                var notOpenLabel = m_assay.AddJumpZero();
                m_assay.AddLogRegister((ushort)LogRegister.Error1, 0U);
                m_assay.Instruction.SetExit();
                var afterCheck = m_assay.AddInstruction();
                m_assay.StoreJumpTrue(notOpenLabel, afterCheck);
            }
        }


        /// <summary>
        /// Packs the sled Y position into the low 16 bits and the encoder value for measurement
        /// position index (entries 4 to 7) into the high 16 bits. With y = 1000 and an encoder
        /// value of 3, the result is 1000 + 196608 = 197608.
        /// </summary>
        uint ConstructMeasYPosition(ushort y, int index)
        {
            return y + 65536U * m_assay.Parameters.BlockEncoderPositions[4 + index];
        }


        // Returns the offset for the line to get to the next measurement position.
        const ushort m_measurementYOffset = 198;


        /// <summary>
        /// Advances the caller's yPos by 198 before packing it, so each call targets the next row.
        /// ensure selects the ensuring move; otherwise only a checked move is emitted.
        /// </summary>
        ushort AddMoveToNextMeasPos(bool ensure, int index, ref ushort yPos)
        {
            yPos += m_measurementYOffset;
            m_assay.AddSetRegister(AssayRegister.YPos, ConstructMeasYPosition(yPos, index));
            return ensure
                ? m_assay.AddMoveAndEnsurePos(AssayRegister.XPos, AssayRegister.YPos)
                : m_assay.AddMoveAndCheckPos(AssayRegister.XPos, AssayRegister.YPos);
        }


        ushort AddOpenClutch()
        {
            // The clutch is opened by homing its mover, and the home instruction gets an exception
            // check. AddCloseClutch below has no such check.
            return m_assay.AddCheckException(m_assay.AddMoverHome(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Clutch]));
        }


        ushort AddCloseClutch()
        {
            return m_assay.AddMoverGoto(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Clutch], (uint)m_assay.Parameters.ClutchClosedPos);
        }


        /// <summary>
        /// Logs the position index first. Moves and clutch closing happen only in the measurement
        /// block; index 0 needs no move because ParseLabel already placed the sled. Each emitted
        /// step adds 1 to the duration estimate. A retries value of "0" gives a checked move, and
        /// any other value, including null, gives an ensuring move.
        /// </summary>
        void AddPrepareMeasurement(int index, string retries, ref ushort yPos, ref uint duration)
        {
            m_assay.AddLogRegister((ushort)LogRegister.AssayEvent, (uint)index);
            if (m_inMeasBlock)
            {
                // Move to next position if another measurement follows
                if (index > 0)
                {
                    AddMoveToNextMeasPos(retries != "0", index, ref yPos);
                    ++duration;
                }
                if (ClutchAtMeas)
                {
                    AddCloseClutch();
                    ++duration;
                }
            }
        }


        void AddEndMeasurement(ushort flashCount, ref ushort code, ref uint duration)
        {
            // Integer division: 100 flashes add (1000 + 1000) / 1000 = 2, and 50 flashes add 1500
            // / 1000 = 1.
            duration += ((uint)(flashCount * 10 + 1000)) / 1000;
            m_assay.AddLogRegister(code, AssayRegister.Result);
            // The result is logged twice to the same register, then code advances, so the four
            // measurements use four consecutive log registers.
            m_assay.AddLogRegister(code++, AssayRegister.Result);
            if (ClutchAtMeas && m_inMeasBlock)
                AddOpenClutch();
        }


        ushort ChooseHV(ushort exFilter, ushort emFilter)
        {
            // Every HV source passes through this limit, so any value above 1250 aborts parsing.
            Func<ushort, ushort> checkedReturn = (r) => { if (r > 1250) throw new Exception("HV out ouf range"); return r;  };

            // A non-zero HV from the debug file overrides the instrument parameters.
            var dbgHV = ChooseDebugHV(exFilter, emFilter);
            if (dbgHV > 0)
            {
               m_logger("Parsed debug HV: " + dbgHV);
               return checkedReturn(dbgHV);
            }
            
            //default genomeradx hv
            if (m_assay.Parameters.SubSchema == 0)
                return checkedReturn(exFilter == 1 ? m_assay.Parameters.TRFluorescenceHV : m_assay.Parameters.FluorescenceHV);
            else if (m_assay.Parameters.SubSchema == 1)
            {
                // The key is exFilter * 10 + emFilter: excitation 3 with emission 4 looks up 34.
                // The matching index then selects the entry in LabelHVList.
                int index = InstrumentParameters.FilterCombinations.ToList().IndexOf((exFilter * 10 + emFilter));
                if (index < 0 || index > m_assay.Parameters.LabelHVList.Length - 1)
                    throw new ApplicationException("Can not find HV for filter combination: " + exFilter + ", " + emFilter);
                return checkedReturn(m_assay.Parameters.LabelHVList[index]);
            }
            else
                throw new ApplicationException("Invalid SubSchema: " + m_assay.Parameters.SubSchema);
            
        }

        /// <summary>
        /// Reads debug-hv-list.txt from the current directory and takes the first line that starts
        /// with the two filter numbers written one after the other. It returns the number after the
        /// first colon, so the line "34:900" gives 900. A missing file, a missing line, a parse
        /// error or any other exception returns 0, which means no override.
        /// </summary>
        static ushort ChooseDebugHV(ushort exFilter, ushort emFilter)
        {
            try
            {
                if (!File.Exists("debug-hv-list.txt"))
                    return 0;

                string line = File.ReadAllLines("debug-hv-list.txt").ToList().Where(l => l.StartsWith((exFilter.ToString() + emFilter.ToString()))).FirstOrDefault();
                if (line == null)
                    return 0;

                return ushort.Parse(line.Split(':')[1]);
            }
            catch (Exception) { }
            return 0;
        }


        /// <summary>
        /// Indices above 2, including the not-found index when LabelNames has more than two
        /// entries, get a fixed 100 flashes. Indices 0 to 2 read the FlashCount table.
        /// </summary>
        ushort ChooseFC(int labelNameIndex)
        {
            if (labelNameIndex > 2)
                return 100;
            return m_assay.Parameters.FlashCount[labelNameIndex];
        }
        // Parse a label operation.
        void ParseLabel(measure.node protocolNode)
        {
            string labelNumber = protocolNode.get_attribute("label_number");
            string emitFilter = protocolNode.get_attribute("emission_filter");
            string excitationFilter = protocolNode.get_attribute("exitation_filter");
            string flashCount = protocolNode.get_attribute("flash_number");
            string retries = protocolNode.get_attribute("retries");
            string labelName = protocolNode.get_attribute("label_name");

            
            // Starts at one past the last name, meaning no match. This value is also what gets
            // logged as the label name when nothing matches.
            ushort labelNameIndex = (ushort)m_assay.Parameters.LabelNames.Length;
            ushort label;
            // Label number must parse as an unsigned 16-bit value and be non-zero.
            if (!ushort.TryParse(labelNumber, out label) || label == 0)
                throw new ApplicationException("Invalid label id: " + labelNumber + ".");

            if (!string.IsNullOrEmpty(labelName))
            {
              // Case-insensitive comparison through ToUpper. The first matching name wins.
              for (ushort i=0; i < m_assay.Parameters.LabelNames.Length; i++)
                if (labelName.ToUpper() == m_assay.Parameters.LabelNames[i].ToUpper())
                {
                    labelNameIndex = i;
                    break;
                }
            }
            ushort flashCounts = ChooseFC(labelNameIndex);
            // Rejects a zero flash count from the FlashCount table.
            if (flashCounts == 0)
                throw new ApplicationException("Invalid flash count: " + flashCounts + ".");
            ushort emFilter;
            // Both filters must lie in the FilterNumber range from OpenFilter to TRFilter3.
            if (!ushort.TryParse(emitFilter, out emFilter) || emFilter < (ushort)FilterNumber.OpenFilter || emFilter > (ushort)FilterNumber.TRFilter3)
                throw new ApplicationException("Invalid emission filter: " + emitFilter + ".");
            ushort exFilter;
            if (!ushort.TryParse(excitationFilter, out exFilter) || exFilter < (ushort)FilterNumber.OpenFilter || exFilter > (ushort)FilterNumber.TRFilter3)
                throw new ApplicationException("Invalid excitation filter: " + excitationFilter + ".");

            ushort hv = ChooseHV(exFilter, emFilter);

            // The position of the instruction that raises MeasFlag. It becomes StartPos of a new
            // MeasSequence. Outside the measurement block, m_measDelay is reset so a new sequence
            // records no delay.
            ushort measFlagIndex = m_assay.AddSetRegister(AssayRegister.MeasFlag, 1);
            if (m_inMeasBlock)
                measFlagIndex -= 60;
            else
                m_measDelay = 0;
            // The run identifier pair is logged twice, and only before the first label of the
            // parse.
            if (m_runId0 != 0)
            {
                m_assay.AddLogRegister((ushort)LogRegister.AssayI, m_runId0);
                m_assay.AddLogRegister((ushort)LogRegister.AssayI2, m_runId1);
                m_assay.AddLogRegister((ushort)LogRegister.AssayI, m_runId0);
                m_assay.AddLogRegister((ushort)LogRegister.AssayI2, m_runId1);
                m_runId0 = 0;
            }
            m_assay.AddLogCycleId();
            // The value is duplicated into both 16-bit halves: label 3 gives 3 + 196608 = 196611.
            m_assay.AddLogRegister((ushort)LogRegister.LabelNumber, (uint)label + 65536U * label);
            m_assay.AddLogRegister((ushort)LogRegister.LabelName , (uint)labelNameIndex + 65536U * labelNameIndex);
            m_assay.AddLogInfo((ushort)LogType.Flashes, flashCounts);
            AddLidCheck();
            m_assay.AddCheckException(m_assay.AddSelectEmission(emFilter));
            m_assay.AddLogInfo((ushort)LogType.EmissionFilter, emFilter);
            // The flash reference limits are indexed by exFilter - 1.
            m_assay.AddCheckException(m_assay.AddSelectExcitation(exFilter, m_assay.Parameters.FlashRefLow[exFilter - 1], m_assay.Parameters.FlashRefHigh[exFilter - 1]));
            m_assay.AddLogInfo((ushort)LogType.ExcitationFilter, exFilter);
            m_assay.AddLogHeater(true);
            // Communication stays off for the whole measurement and is switched back on after the
            // trailing 12-unit delay.
            m_assay.AddEnableCommunication(false);
            m_assay.AddDelay(4);
            ResultCount += (int)m_cycleCount * 2 * 4;

            // Duration estimate starts at 8. In the measurement block with 100 flashes it grows to
            // 8 + (1 + 2) + 3 × (1 + 1 + 2) = 23. Outside the block with 100 flashes it reaches 8
            // + 4 × 2 = 16.
            uint ensMeasDuration = 8;
            string countingMode = protocolNode.get_attribute("counting_mode");
            ushort yPos = m_assay.Parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Measurement].Y;
            // In the measurement block, X and Y retries are switched off if either setting enables
            // them, and the sled moves to the first measurement position. The settings are
            // restored after the measurements.
            if (m_inMeasBlock)
            {
                if (m_assay.Settings.XRetriesEnabled != 0 || m_assay.Settings.YRetriesEnabled != 0)
                {
                    m_assay.AddEnableXRetries(false);
                    m_assay.AddEnableYRetries(false);
                }
                m_assay.AddSetRegister(AssayRegister.XPos, m_assay.Parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Measurement].X + 65536U * m_assay.Parameters.MeasurementXEncoder);
                m_assay.AddSetRegister(AssayRegister.YPos, ConstructMeasYPosition(yPos, 0));
                m_assay.AddMoveAndEnsurePos(AssayRegister.XPos, AssayRegister.YPos);
            }
            // Starts at the flag instruction. Each measurement overwrites it, so it ends as the
            // position of the fourth measurement and becomes the sequence EndPos.
            ushort measPosIndex = measFlagIndex;
            if (countingMode == "tr_fluoro")
            {
                m_logger("Sending TR-fluorescence measurement.");
                m_logger("HV set to: " + hv + " V.");

                string lowWindow = protocolNode.get_attribute("low_window");
                string highWindow = protocolNode.get_attribute("high_window");
                ushort l, h;
                // Both window edges must parse, h must not exceed 1000, and l / 10 must be below h
                // / 10 in integer arithmetic. For example, 400 and 800 pass as 40 and 80, while
                // 405 and 409 both become 40 and fail.
                if (!ushort.TryParse(lowWindow, out l) || !ushort.TryParse(highWindow, out h) || l / 10 >= h / 10 || h > 1000)
                    throw new ApplicationException("Invalid window: " + lowWindow + " - " + highWindow + ".");

                // TRF results are logged from AssayEvent0 and prompt results from AssayEvent4,
                // four registers each.
                ushort code = (ushort)LogRegister.AssayEvent0;

                m_assay.AddSetComparator(m_assay.Parameters.Threshold);     // comparator threshold voltage
                m_assay.AddSetHV(hv);
                m_assay.AddLogInfo((ushort)LogType.WindowLow, l);
                m_assay.AddLogInfo((ushort)LogType.WindowHigh, h);
                for (int i = 0; i < 4; i++)
                {
                    // Yields the time slice between the emitted measurement blocks.
                    Thread.Sleep(0);
                    AddPrepareMeasurement(i, retries, ref yPos, ref ensMeasDuration);
                    // The window is passed divided by ten, high edge first.
                    measPosIndex = m_assay.AddMeasTRF(flashCounts, (ushort)(h / 10), (ushort)(l / 10));
                    AddEndMeasurement(flashCounts, ref code, ref ensMeasDuration);
                }
            }
            else if (countingMode == "fluoro")
            {
                m_logger("Sending prompt-fluorescence measurement.");
                m_logger("HV set to: " + hv + " V.");

                ushort code = (ushort)LogRegister.AssayEvent4;
                m_assay.AddSetHV(hv);
                for (int i = 0; i < 4; i++)
                {
                    Thread.Sleep(0);
                    AddPrepareMeasurement(i, retries, ref yPos, ref ensMeasDuration);
                    measPosIndex = m_assay.AddMeasPrompt(flashCounts);
                    AddEndMeasurement(flashCounts, ref code, ref ensMeasDuration);
                }
            }
            else
                throw new ApplicationException("Invalid counting mode: " + countingMode + ".");

            // Restore moving to optical head.
            ushort errPos = m_assay.AddLogHeater(false);         // switch off heater
            // Inside the measurement block the retry settings are restored. Outside it, an
            // exception check is attached to the heater-off instruction instead.
            if (m_inMeasBlock)
            {
                m_assay.AddEnableXRetries(m_assay.Settings.XRetriesEnabled != 0);
                m_assay.AddEnableYRetries(m_assay.Settings.YRetriesEnabled != 0);
            }
            else
                m_assay.AddCheckException(errPos);

            m_assay.AddDelay(12);
            m_assay.AddEnableCommunication(true);

            // The lid is checked again after the measurement, in addition to the check before it.
            AddLidCheck();

            // Wait for measure flag is zero.
            if (m_wasMeasurement) // shall be at least previous measurement or prepare for it
            {
                // List<T> returns a copy of the struct, so the modified sequence must be written
                // back. The extra 3 is added on top of the measurement estimate.
                var seqCount = MeasSequences.Count;
                if (seqCount == 0)
                    throw new ApplicationException("An internal assay parser error occurred.");
                var lastSeq = MeasSequences[seqCount - 1];
                lastSeq.Duration += 3 + ensMeasDuration;
                lastSeq.EndPos = measPosIndex;
                MeasSequences[seqCount - 1] = lastSeq;
            }
            else
            {
                // First label since the start or the last goto_block: it opens a new sequence with
                // its own start, end, duration and delay.
                m_wasMeasurement = true;
                MeasSequence seq = new MeasSequence(measFlagIndex, measPosIndex, ensMeasDuration, m_measDelay);
                MeasSequences.Add(seq);
            }
        }


        // Go to measurement block.
        ushort AddGotoMeasBlock(uint delay)
        {
            // Expects XPos and YPos to be set already by the caller. After the move, the Y and X
            // movers go to fixed positions, the heater is logged on and the clutch is closed for
            // delay. Then the clutch is homed and the heater logged off, with an exception check
            // on that last instruction, whose position is returned.
            m_assay.AddMoveAndEnsurePos(AssayRegister.XPos, AssayRegister.YPos);
            m_assay.AddMoverGoto(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Y], (uint)m_assay.Parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Measurement].Y + 158);
            m_assay.AddMoverGoto(m_assay.Movers[(int)InstrumentParameters.MotorIndex.X], (uint)m_assay.Parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Peltier].X);
            m_assay.AddLogHeater(true);
            m_assay.AddMoverGoto(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Clutch], (uint)m_assay.Parameters.ClutchClosedPos);
            m_assay.AddDelay(delay);
            m_assay.AddMoverHome(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Clutch]);
            return m_assay.AddCheckException(m_assay.AddLogHeater(false));
        }


        // Parse a 'protocol' operation.
        void ParseProtocol(List<measure.node> nodes, measure.node protocolNode)
        {

            Thread.Sleep(0);
            switch (protocolNode.type)
            {
                case measure.node.node_type.label:
                    // A label or goto_block ends standby.
                    StandBy = false;
                    ParseLabel(protocolNode);
                    break;

                case measure.node.node_type.goto_block:
                    {
                        StandBy = false;
                        // Waits for running measurements before the sled moves. Clearing
                        // m_wasMeasurement makes the next label start a new MeasSequence.
                        m_assay.AddCheckMeasFlag();
                        m_wasMeasurement = false;
                        string target = protocolNode.get_attribute("target");
                        if (string.IsNullOrEmpty(target))
                                throw new ApplicationException("Empty goto target defined.");
                        string heatTimeString = protocolNode.get_attribute("heat_time");
                        int targetIndex = GetBlockIndex(target);
                        if (targetIndex < 0)
                            throw new ApplicationException("Incorrect 'goto' destination: " + target + ".");

                        m_logger("Sending goto " + target + ".");

                        AddChassisTempLog();
                        m_assay.AddLogInfo((ushort)LogType.BlockNumber, (uint)targetIndex);

                        bool isMeasurement = targetIndex == (int)HeaterId.Measurement;
                        // Leaving the measurement block: the delay is cleared, the measurement
                        // temperature check is restored to CheckMeasTemp, and X moves to the free
                        // position.
                        if (m_inMeasBlock && !isMeasurement)
                        {
                            m_measDelay = 0;
                            m_assay.AddSetMeasTempCheck(CheckMeasTemp);
                            m_assay.AddCheckException(m_assay.AddMoverGoto(InstrumentParameters.MotorIndex.X, (uint)m_assay.Parameters.SledFreeXPos));
                        }
                        double heatTime;
                        // heat_time must parse without a sign and lie between 0 and 300.
                        if (!double.TryParse(heatTimeString, NumberStyles.AllowDecimalPoint, m_provider, out heatTime) || heatTime < 0 || heatTime > 300)
                            throw new ApplicationException("Incorrect heating time: " + heatTimeString + ".");
                        uint duration = m_assay.ConvertDelay(heatTime);

                        // targetIndex indexes SledPositions and BlockEncoderPositions directly, so
                        // their order has to follow m_blockNames.
                        m_assay.AddSetRegister(AssayRegister.YPos, m_assay.Parameters.SledPositions[(int)targetIndex].Y + 65536U * m_assay.Parameters.BlockEncoderPositions[(int)targetIndex]);
                        // The measurement block uses its own X encoder and turns the measurement
                        // temperature check on. A zero converted duration gives a plain move;
                        // otherwise AddGotoMeasBlock runs with that delay and X stops 40 short of
                        // the measurement X.
                        if (isMeasurement)
                        {
                            m_assay.AddSetRegister(AssayRegister.XPos, m_assay.Parameters.SledPositions[(int)targetIndex].X + 65536U * m_assay.Parameters.MeasurementXEncoder);
                            m_assay.AddSetMeasTempCheck(true);
                            m_measDelay = (uint)heatTime;
                            if (duration == 0)
                                m_assay.AddMoveAndEnsurePos(AssayRegister.XPos, AssayRegister.YPos);
                            else
                            {
                                AddGotoMeasBlock(duration);
                                m_assay.AddMoverGoto(InstrumentParameters.MotorIndex.X, m_assay.Parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Measurement].X - 40U);
                            }
                        }
                        else
                        {
                            // Other blocks load the converted duration, as ticks, into the Time
                            // register and call the block routine.
                            m_assay.AddSetRegister(AssayRegister.XPos, m_assay.Parameters.SledPositions[(int)targetIndex].X + 65536U * m_assay.Parameters.BlockXEncoder);
                            ushort timeIndex = m_assay.AddSetRegister(AssayRegister.Time, m_assay.MillisecondsToTicks(duration));
                            m_assay.AddCall(timeIndex, m_assay.BlockRoutineStart);
                        }

                        // Updated only at the end, so the leaving check above sees the block the
                        // sled was in before this goto.
                        m_inMeasBlock = isMeasurement;
                        break;
                    }
                default:
                        // Any other node type, including nested protocol nodes, is searched
                        // recursively. Labels and gotos are therefore found at any depth.
                        foreach (var node in protocolNode.node_list)
                            ParseProtocol(nodes, node);
                        break;

            }
        }


        // Find protocol by name.
        measure.node FindProtocol(List<measure.node> nodes, string name)
        {
            // Depth-first, in document order. It descends into every non-matching node, including
            // protocols with other names, returns the first match, and returns null if there is
            // none.
            foreach(var node in nodes)
            {
                if (node.type == measure.node.node_type.protocol && node.get_attribute("protocol_name") == name)
                    return node;
                else
                {
                    var innerNode = FindProtocol(node.node_list, name);
                    if (innerNode != null)
                        return innerNode;
                }
            }
            return null;
        }


        void EnableHeaters(bool doEnable)
        {
            // Steps through HeaterId values from Block_1 to Sealer and emits an enable or disable
            // for every heater except the sealer.
            for (HeaterId index = HeaterId.Block_1; index <= HeaterId.Sealer; index++)
            {         
                if (index != HeaterId.Sealer)
                    m_assay.AddEnableHeater(index, doEnable);
            }
        }


        // Add sealing sequence.
        void AddSealing()
        {
            if (m_isSealing) // only one per assay run
                throw new ApplicationException("Only one sealing process allowed per assay run.");
            m_isSealing = true;

            // Retries after a failed temperature check lead back to this logging instruction.
            var resetPos = m_assay.AddLogInfo((ushort)LogType.BlockNumber, Analyser.SealingCode);

            // All active non-sealer heaters are checked first. The sealer itself then gets a retry
            // loop limited to 15 passes.
            resetPos = AddTempChecks(resetPos);
            resetPos = AddTempCheckStart(HeaterId.Sealer, resetPos, 15);

            // Encoded in hundredths: 170.0 gives 17000. The low check and the SealTemp register
            // both use 100 hundredths less, giving 16900.
            m_sealingTemp = EncodeTemp(m_temps[(int)HeaterId.Sealer]);
            AddTempLowCheck((ushort)(m_sealingTemp - 100), resetPos);
            m_sealer(false, m_sealingTemp);
            m_assay.AddSetRegister(AssayRegister.SealTemp, m_sealingTemp - 100U);

            // Converted to whole milliseconds: 15 s gives 15000, while 1.5 s gives 1500 and is
            // rejected. Anything above 30 s is rejected too.
            var sealingTime = (uint)Math.Truncate(1000*m_sealingTime);
            if (sealingTime < 2000 || 30 < m_sealingTime)
                throw new ApplicationException("Unsupported sealing time: " + m_sealingTime + ".");

            // With no position mask all 4 seal positions are enabled. A given mask holds 4 entries.
            if (SealedPositions == null)
            {
                // The four SealPos registers are consecutive enum values, so the loop writes
                // exactly four of them.
                for (AssayRegister code = AssayRegister.SealPos0; code <= AssayRegister.SealPos3; code++)
                    m_assay.AddSetRegister(code, 1);
            }
            else
            {
                int index = 0;
                for (AssayRegister code = AssayRegister.SealPos0; code <= AssayRegister.SealPos3; code++)
                    m_assay.AddSetRegister(code, SealedPositions[index++] ? (byte)1 : (byte)0);
            }

            // Whole seconds: 15.7 s gives 15700 / 1000 = 15.
            m_assay.AddSetRegister(AssayRegister.SealSeconds, sealingTime / 1000);

            // SealTime is one second shorter than the sealing time. AddSealingOperation waits a
            // fixed 1000 before waiting on SealTime, so the two together add up to the full time.
            var add = m_assay.AddSetRegister(AssayRegister.SealTime, m_assay.MillisecondsToTicks(sealingTime - 1000));
            m_assay.AddCall(add, m_sealingRoutine);
        }


        // Add a temperature low check instruction.
        public ushort AddTempLowCheck(ushort temp, ushort dest)
        {
            // Emits a comparison of the Temperature register with the constant temp and a
            // conditional jump to dest. The returned jump position becomes the retry target for
            // the next check in a chain.
            m_assay.AddLessThan(AssayRegister.Temperature, temp, 2);
            return m_assay.AddJumpTrue(dest);
        }


        // Add a temperature low check instruction.
        public ushort AddTempLowCheck(AssayRegister regId, ushort dest)
        {
            // Register version of the low check: compares Temperature with regId and jumps to dest
            // when the condition holds.
            m_assay.AddLessThan(AssayRegister.Temperature, regId);
            return m_assay.AddJumpTrue(dest);
        }


        // Add a temperature high check.
        ushort AddTempHighCheck(ushort temp, ushort dest)
        {
            // The operands are swapped compared with the low check, so this tests the constant
            // against Temperature, which serves as the upper limit.
            m_assay.AddLessThan(temp, 2, AssayRegister.Temperature);
            return m_assay.AddJumpTrue(dest);
        }


        // Add a temperature high check instruction sequence.
        ushort AddTempHighCheck(AssayRegister regId, ushort dest)
        {
            // Register version of the high check: regId is compared against Temperature and jumps
            // to dest.
            m_assay.AddLessThan(regId, AssayRegister.Temperature);
            return m_assay.AddJumpTrue(dest);
        }


        // Add a sequence for checking an instrument temperature.
        ushort AddTempCheckStart(HeaterId heater, ushort pos, byte limit)
        {
            // Emits a retry loop. The Timeout register is raised by one on each pass, and once it
            // is no longer below limit, Error1 is logged with the heater id and the program exits.
            // Otherwise it waits 4000, which StoreJump links to pos. It then reads the heater
            // temperature into Temperature and logs it with the heater id added in the high 16
            // bits. The returned tryStart is the jump target the following checks use.
            var tryStart = m_assay.AddJump(0);

            m_assay.AddRegisterAdd(AssayRegister.Timeout, 1);
            var checkIndex = m_assay.AddCompareAndJumpIfLess(AssayRegister.Timeout, limit);
            m_assay.AddLogRegister((ushort)LogRegister.Error1, (uint)heater);
            m_assay.Instruction.SetExit();
            var notFailedIndex = m_assay.AddInstruction();

            m_assay.StoreJumpTrue(checkIndex, notFailedIndex);

            var retryIndex = m_assay.AddDelay(4000);
            m_assay.StoreJump(pos, retryIndex);
            m_assay.AddGetHeaterTemp(heater);
            m_assay.AddMoveRegister(AssayRegister.Result, AssayRegister.Temperature);
            m_assay.AddMoveRegister(AssayRegister.Result, AssayRegister.Temp);
            // Adds heater * 65536 to the temperature, so the log entry carries the heater id in
            // its upper half.
            m_assay.AddRegisterAdd(AssayRegister.Temp, (uint)heater * 65536);
            m_assay.AddCheckException(m_assay.AddLogRegister((ushort)LogRegister.Temperature, AssayRegister.Temp));

            return tryStart;
        }


        // Add log of the instrument chassis temperature.
        ushort AddChassisTempLog()
        {
            // Reads the chassis temperature and logs it. The value remains in Result for callers
            // that need it.
            m_assay.AddGetChassisTemp();
            return m_assay.AddLogRegister((ushort)LogRegister.Chassis, AssayRegister.Result);
        }


        // Add a sequence for checking the instrument chassis temperature.
        ushort AddChassisCheckStart(ushort pos)
        {
            // Same retry pattern as AddTempCheckStart but without a timeout counter. The chassis
            // reading is copied into Temperature for the check that follows.
            var tryStart = m_assay.AddJump(0);
            var retryIndex = m_assay.AddDelay(4000);
            m_assay.AddCheckException(retryIndex);
            m_assay.StoreJump(pos, retryIndex);
            AddChassisTempLog();
            m_assay.AddMoveRegister(AssayRegister.Result, AssayRegister.Temperature);
            return tryStart;
        }


        // Encode a temperature in an instruction.
        ushort EncodeTemp(double temp)
        {
            // Truncates to hundredths: 95.678 gives 9567.
            return (ushort)Math.Truncate(100 * temp);
        }


        // Add a temperature check for an instrument.
        ushort AddTempCheck(HeaterId heater, ushort pos)
        {
            // Allows up to 200 retry passes. The window is ±70 hundredths: a 95.00 target gives
            // 9430 and 9570. The Peltier gets only the upper bound, the measurement heater only
            // the lower bound, and other heaters both, each jumping back to the same retry start.
            pos = AddTempCheckStart(heater, pos, 200);

            var targetTemp = EncodeTemp(m_temps[(int)heater]);
            if (heater == HeaterId.Peltier) // only an upper limit for the peltier
                pos = AddTempHighCheck((ushort)(targetTemp + 70), pos);
            else
            {
                var port = pos;
                pos = AddTempLowCheck((ushort)(targetTemp - 70), pos);
                if (heater != HeaterId.Measurement)
                    pos = AddTempHighCheck((ushort)(targetTemp + 70), port);
            } 
            return pos;
        }


        // Add temperature checks for all active instruments.
        ushort AddTempChecks(ushort pos)
        {
            // Walks m_temps and a HeaterId counter together, so the array order must match the
            // enum order. Zero targets and the sealer are skipped.
            HeaterId i = HeaterId.Block_1;
            foreach (var t in m_temps)
            {
                if (t > 0 && i != HeaterId.Sealer)
                {
                    if (i != HeaterId.Measurement || WaitMeasTemp)
                        pos = AddTempCheck(i, pos);
                }
                ++i;
            }
            return pos;
        }


        // Parse an assay operation node into assay instructions.
        void ParseOperation(List<measure.node> nodes, measure.node op)
        {
            // Only seal and call operations emit code. Other operation types are ignored.
            switch (op.type)
            {
                case measure.node.node_type.seal:
                    {
                        m_logger("Sending sealing operation.");

                        StandBy = false;
                        AddSealing();
                        break;
                    }
                case measure.node.node_type.call:
                    {
                        // The retry timeout starts at zero for each call.
                        m_assay.AddSetRegister(AssayRegister.Timeout, 0); // clear the timeout register
                        // Logged before the name is added, so the first call logs ProtocolCode +
                        // 0. Retry checks for this call lead back here.
                        ushort resetPos = m_assay.AddLogInfo((ushort)LogType.BlockNumber, Analyser.ProtocolCode + (uint)m_analyser.ProtocolNames.Count);

                        string protocolName = op.get_attribute("protocol");

                        m_logger("Sending protocol " + protocolName + ".");

                        string cycleCountString = op.get_attribute("cycle_count");
                        // The name is recorded before it is validated, so an empty name still
                        // appears in ProtocolNames when parsing throws.
                        m_analyser.ProtocolNames.Add(protocolName);

                        if (string.IsNullOrEmpty(protocolName))
                            throw new ApplicationException("Invalid protocol name.");
                        // cycle_count must be 1 to 255, which fits the byte passed to
                        // AddCycleStart.
                        if (!uint.TryParse(cycleCountString, out m_cycleCount) || m_cycleCount == 0 || m_cycleCount > 255)
                            throw new ApplicationException("Invalid cycle count: " + m_cycleCount + ".");

                        ClearTemperatures();
                        var protocol = FindProtocol(nodes, protocolName);
                        if (protocol == null)
                            throw new ApplicationException("Protocol definition missing: " + protocolName + ".");

                        // m_temps now holds only this protocol's targets, plus any sealer target
                        // kept from earlier.
                        GetTemperatures(protocol);
                        ushort heater = 0;
                        foreach (var t in m_temps)
                        {
                            // Check if temperature is possible to set.
                            if (t != 0 &&
                                (
                                    heater == (ushort)HeaterId.Peltier && (t < 10 || 35 < t) ||
                                    heater != (ushort)HeaterId.Peltier && (t < 20 || 250 <= t)
                                ))
                                throw new ApplicationException("Unsupported target temperature: " + t.ToString("f2") + ".");

                            // Convert to temperature register values
                            var tt = EncodeTemp(t);
                            // Accepted ranges: Peltier 10 to 35 inclusive, other heaters from 20
                            // up to but not including 250, and 0 means off. A target is set for
                            // all six heaters; it is logged only when non-zero, and heaters other
                            // than the sealer are enabled or disabled by it.
                            resetPos = m_assay.AddSetHeaterTarget((HeaterId)heater, tt);
                            if (t > 0)
                                resetPos = m_assay.AddLogInfo((ushort)LogType.HeaterTemp, 65536U * heater + tt);
                            if ((HeaterId)heater != HeaterId.Sealer)
                                resetPos = m_assay.AddEnableHeater((HeaterId)heater, t > 0);
                            ++heater;
                        }

                        // A protocol named "Return" does not wait for its heaters to reach their
                        // targets.
                        if (protocolName != "Return")
                            resetPos = AddTempChecks(resetPos);

                        // The chassis check retries while Temperature is below the configured
                        // chassis limit.
                        resetPos = AddChassisCheckStart(resetPos);
                        AddTempLowCheck(m_assay.Settings.ChassisTemperature, resetPos);

                        // Everything up to AddCycleEnd repeats m_cycleCount times.
                        ushort cycleStart = m_assay.AddCycleStart((byte)m_cycleCount);

                        // Do all operations defined in the protocol.
                        ParseProtocol(nodes, protocol);

                        // Waits for pending measurements, then moves the sled out of the
                        // measurement block if the protocol ended inside it, so the next cycle
                        // starts outside it.
                        m_assay.AddCheckMeasFlag(); // device should not be moved here if measurements were not finished
                        if (m_inMeasBlock)
                        {
                            m_measDelay = 0;
                            m_assay.AddSetMeasTempCheck(CheckMeasTemp);
                            m_assay.AddCheckException(m_assay.AddMoverGoto(InstrumentParameters.MotorIndex.X, (uint)m_assay.Parameters.SledFreeXPos));
                            m_inMeasBlock = false;
                        }

                        m_assay.AddCycleEnd(cycleStart);

                        break;
                    }
            }
        }


        // Parse an assay run node into assay instructions.
        void ParseRun(List<measure.node> nodes, measure.node run)
        {
            // Only assay_run nodes are expanded, with a chassis temperature log before and after
            // their operations.
            if (run.type == measure.node.node_type.assay_run)
            {
                AddChassisTempLog();
                foreach (var op in run.node_list)
                    ParseOperation(nodes, op);
                AddChassisTempLog();
            }
        }


        // Add a sealer temperature remote heater check for sealing.
        ushort AddSealerTempCheck(byte timeout)
        {
            // Limits above 50 are reduced by 50: 80 gives 30, while 40 stays 40.
            int tempLimit = m_assay.Settings.SealerTempErrorLimit;
            if (tempLimit > 50)
                tempLimit -= 50;

            // Timeout is zeroed, so each call gets its own retry budget. The band runs from
            // SealTemp up to SealTemp plus the limit: a 170.00 target with a limit of 80 gives
            // 16900 to 16930.
            var pos = m_assay.AddSetRegister(AssayRegister.Timeout , 0);                 // reset timeout variable
            pos = AddTempCheckStart(HeaterId.Sealer, pos, timeout);
            AddTempLowCheck(AssayRegister.SealTemp, pos);
            m_assay.AddMoveRegister(AssayRegister.SealTemp, AssayRegister.Temp);
            m_assay.AddRegisterAdd(AssayRegister.Temp, (ushort)tempLimit);
            pos = AddTempHighCheck(AssayRegister.Temp, pos);

            return pos;
        }


        // Add sealing operation.
        public ushort AddSealingOperation(ushort position)
        {
            // AddSealing calls this stored position. The code that follows forms the routine,
            // which ends with AddReturn.
            m_sealingRoutine = position;

            // Before the first position the sealer gets up to 25 retry passes. The checks at each
            // sealing step get 4.
            AddSealerTempCheck(25);
            m_assay.AddDelay(5000);
            m_assay.AddSetRegister(AssayRegister.XPos, m_assay.Parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Sealer].X + 65536U * m_assay.Parameters.SealerXEncoder);
            ushort yPos = m_assay.Parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Sealer].Y;
            m_assay.AddSetRegister(AssayRegister.YPos, yPos + 65536U * m_assay.Parameters.SealerEncoderPositions[0]);
            m_assay.AddMoveAndEnsurePos(AssayRegister.XPos, AssayRegister.YPos);
            m_assay.AddMotorSetHold(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Sealer].Motor, 100);
            m_assay.AddMotorSetHold(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Pusher].Motor, 100);
            m_assay.AddCheckException(m_assay.AddCheckSealingSensors());

            ushort errPos;
            ushort code = (ushort)LogRegister.SealSpeed;
            AssayRegister seal_pos = AssayRegister.SealPos0;

            // One pass per seal position. Rows after the first are 198 further on Y, each with its
            // own encoder value.
            for (int i = 0; i < 4; ++i)
            {
                ushort test;
                if (i > 0)
                {
                    yPos += m_measurementYOffset;
                    m_assay.AddSetRegister(AssayRegister.YPos, yPos + 65536U * m_assay.Parameters.SealerEncoderPositions[i]);

                    // A new cycle starts by checking if rows are not sealed previously.
                    ushort check1 = m_assay.AddTryMoveY(AssayRegister.YPos);
                    
                    m_assay.AddCheckException(m_assay.AddMoverReset(InstrumentParameters.MotorIndex.Pusher));
                    // If the try-move at check1 succeeds, StoreJumpTrue makes it jump straight to
                    // this ensuring move, skipping the pusher reset.
                    test = m_assay.AddMoveAndEnsurePos(AssayRegister.XPos, AssayRegister.YPos);

                    m_assay.StoreJumpTrue(check1, test);
                }
                // Perform sealing operation
                
                test = m_assay.AddCompareZero(seal_pos++, 1);

                AddSealerTempCheck(4);
                m_assay.AddLogInfo(code++, 0);

                m_assay.AddCheckException(m_assay.AddToPushingPos());

                AddSealerTempCheck(4);

                m_assay.AddCheckException(m_assay.AddToSealingPos());

                m_assay.AddStartSealingTimeCheck();
                m_assay.AddLogHeater(true);
                m_assay.AddDelay(1000);

                m_assay.AddCheckSealingPos();
                // If the sealing position is reached after the first second, execution jumps past
                // the recovery path to afterErrorCheck.
                ushort pos1 = m_assay.AddJumpNotZero();
                m_assay.AddLogHeater(false);

                // Recovery: both motors are reset and the push and seal moves are tried once more.
                // Error 28722 is raised only if the position is still not reached.
                errPos = m_assay.AddMoverReset(InstrumentParameters.MotorIndex.Sealer);
                m_assay.AddCheckException(errPos);
                errPos = m_assay.AddMoverReset(InstrumentParameters.MotorIndex.Pusher);
                m_assay.AddCheckException(errPos);

                m_assay.AddDelay(200);
                
                m_assay.AddCheckException(m_assay.AddToPushingPos());
                AddSealerTempCheck(4);

                m_assay.AddCheckException(m_assay.AddToSealingPos());
                m_assay.AddLogInfo(Analyser.RecoveryCode, 0);
                m_assay.AddLogHeater(true);
                m_assay.AddDelay(1000);

                m_assay.AddCheckSealingPos();
                ushort pos2 = m_assay.AddJumpNotZero();
                errPos = m_assay.AddSetError(28722); // SealSpeedErr
                ushort afterErrorCheck = m_assay.AddCheckException(errPos);
                m_assay.StoreJumpTrue(pos1, afterErrorCheck);
                m_assay.StoreJumpTrue(pos2, afterErrorCheck);    
                m_assay.AddSetSealerMaxWait(200);
                // Waits SealTime on top of the earlier 1000. The seal check then uses SealSeconds,
                // and the sealer and pusher move back by their free distances.
                m_assay.AddDelay(AssayRegister.SealTime);
                m_assay.AddLogHeater(false);

                m_assay.AddCheckSealing(AssayRegister.SealSeconds);
                m_assay.AddCheckSealingPos();
                pos1 = m_assay.AddJumpNotZero();
                errPos = m_assay.AddSetError(28722); // SealSpeedErr
                afterErrorCheck = m_assay.AddCheckException(errPos);
                m_assay.StoreJumpTrue(pos1, afterErrorCheck);
                m_assay.AddSetSealerMaxWait(200);
                m_assay.AddMoverMove(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Sealer], InstrumentServer.SealerFreeDist);
                m_assay.AddMoverMove(m_assay.Movers[(int)InstrumentParameters.MotorIndex.Pusher], InstrumentServer.PusherFreeDist);
                ushort checkErrorSensors = m_assay.AddCheckException(m_assay.AddCheckSealingSensors());
                m_assay.StoreJumpTrue(test, checkErrorSensors);
            }

            // After all four positions the sealer heater is switched off, holds released, motors
            // reset and X parked, then the routine returns.
            m_assay.AddEnableHeater(HeaterId.Sealer, false);
            m_assay.AddResetSealingHold();
            m_assay.AddMoverReset(InstrumentParameters.MotorIndex.Sealer);
            errPos = m_assay.AddMoverReset(InstrumentParameters.MotorIndex.Pusher);
            m_assay.AddCheckException(errPos);
            m_assay.AddDelay(2000);
            m_assay.AddMoverGoto(InstrumentParameters.MotorIndex.X, InstrumentServer.FreeXPosition);

            return m_assay.AddReturn();
        }


        /// <summary>
        /// Returns the internal array itself, so a caller's changes alter the parser's targets.
        /// </summary>
        public double[] TargetTemperatures { get { return m_temps; } }

        public static void Main()
        {
            // Prints the debug HV for excitation 3 and emission 4 twice. Each call rereads the
            // file.
            Console.WriteLine("DBHV:" + ChooseDebugHV(3, 4));
            Console.WriteLine("DBHV:" + ChooseDebugHV(3, 4));
        }

        /// <summary>
        /// StartPos and EndPos are instruction positions, Duration is the estimate summed in
        /// ParseLabel, and Delay is the truncated heat_time of the goto into the measurement block,
        /// or 0.
        /// </summary>
        public struct MeasSequence
        {
            public uint StartPos;
            public uint EndPos;
            public uint Duration;
            public uint Delay;

            public MeasSequence(uint startPos, uint endPos, uint duration, uint delay)
            {
                StartPos = startPos;
                EndPos = endPos;
                Duration = duration;
                Delay = delay;
            }
        }
    } // Belnetor.GenomEraCDX.AssayParser


}
