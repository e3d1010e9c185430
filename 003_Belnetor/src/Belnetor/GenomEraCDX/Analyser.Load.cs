/*
 * Connects to the analyser, drains its event log into host-side entries, and runs hardware
 * self-tests. Connect sends a sync, then accepts the device only if its interface version lies
 * between MinFirmware and MaxFirmware. It then reads the device's time of reset into
 * m_logBaseTime, so each later log entry's relative seconds can become an absolute time.
 * CollectLog calls GetOneLogEntry repeatedly; each entry's code and info word are turned into text
 * by GetExceptionDescription and buffered in m_log until GetLog hands them out. CheckHardware and
 * CheckEncoderBoard query boards, voltages, temperatures and ADCs and stop at the first failed
 * check through ThrowMalfunction.
 */
using System;
using System.Threading;
using RemoteInstruments;
using PacketType = RemoteInstruments.Arpc.PacketType;
using Entry = RemoteInstruments.EventLog.Entry;
using ExceptionClass = RemoteInstruments.EventLog.ExceptionClass;

namespace Belnetor.GenomEraCDX
{
    public partial class Analyser
    {
        /// <summary>
        /// Request kinds; with default enum numbering None is 0 and SafelyRemove is 1.
        /// </summary>
        protected enum Request
        {
            None,
            SafelyRemove
        }

        /// <summary>
        /// Base time for device log timestamps: an entry's time is this value plus its seconds
        /// offset. It starts as the construction time, Connect replaces it with the device's time
        /// of reset, and UpdateTime replaces it with the PC clock.
        /// </summary>
        private DateTime m_logBaseTime = DateTime.Now;

        // Constructor
        public Analyser()
        {
        }

        // Constructor
        public Analyser(measure.ftdi commInterface)
            : base("GenomEraCDX", commInterface, new Crc(0xffff))
        {
        }

        // Destructor
        ~Analyser()
        {
            // Passes false, the dispose-pattern flag for a call that comes from the finalizer
            // rather than from user code.
            Dispose(false);
        }

        // This function must be called to build a connection.
        public virtual bool Connect()
        {
            // The lock is held for the whole handshake so no other thread's command can run
            // between the sync, the version query and the reset-time query.
            lock (m_arpcInterfaceLock)
            {
                // Firmware exceptions stay off during the handshake and are switched back on at
                // both exits: the version-mismatch return and the success path.
                FwExceptionsEnabled = false;
                // Set before any traffic, so it stays true even when the version check below
                // rejects the device.
                IsAccessed = true;
                SendSync();
                // GetInterfaceVersion takes the same lock again; C# locks are re-entrant for the
                // owning thread, so this does not block.
                m_firmwareVersion = GetInterfaceVersion();

                // Protocol version mismatch
                if (m_firmwareVersion < MinFirmware || MaxFirmware < m_firmwareVersion)
                {
                    // MinFirmware and MaxFirmware are both 32, so any other version is rejected; a
                    // device reporting 31 logs "Firmware version mismatch: 31, 32, 32."
                    AddLogException(
                        "Firmware version mismatch: " +
                        m_firmwareVersion +
                        ", " +
                        MinFirmware +
                        ", " + MaxFirmware + "."
                    );
                    FwExceptionsEnabled = true;
                    // Returns before the reset time is read, so m_logBaseTime keeps its earlier
                    // value.
                    return false;
                }

                ushort year;
                byte month, day, hour, minute, second;
                // The device measures its log entries in seconds from this reset instant, which
                // makes it the base for converting them.
                EventLogGetTimeOfReset(out year, out month, out day, out hour, out minute, out second);
                // The DateTime constructor throws ArgumentOutOfRangeException if the device
                // returns an impossible field, such as month 0.
                m_logBaseTime = new DateTime(year, month, day, hour, minute, second);
                FwExceptionsEnabled = true;
                AddLogDetail("Connected");
            }
            // Reached only after the version was accepted and the reset time was stored.
            return true;
        }

        // Check connection by sending sync
        public void CheckConnection()
        {
            // Sends a sync under the interface lock so it cannot split another caller's command
            // and reply.
            lock (m_arpcInterfaceLock)
            {
                SendSync();
            }
        }

        /// <summary>
        /// Takes the PC clock as the new log base and writes the same instant to the device with
        /// command 115, so later entry offsets count from this moment on both sides.
        /// </summary>
        public void UpdateTime()
        {
            m_logBaseTime = DateTime.Now;
            EventLogResetTime(
                (ushort)m_logBaseTime.Year,
                (byte)m_logBaseTime.Month,
                (byte)m_logBaseTime.Day,
                (byte)m_logBaseTime.Hour,
                (byte)m_logBaseTime.Minute,
                (byte)m_logBaseTime.Second
            );
        }

        /// <summary>
        /// Holds the version read by Connect; it is 0 until Connect has run.
        /// </summary>
        public uint FirmwareVersion { get { return m_firmwareVersion; } }

        /// <summary>
        /// Formats a run id from its two 32-bit halves, part0 from a RunId0 entry and part1 from
        /// the following RunId1 entry.
        /// </summary>
        public delegate string RunIdDelegate(uint part0, uint part1);
        /// <summary>
        /// Optional; while it is null, a RunId1 entry is shown as "part0, part1".
        /// </summary>
        public RunIdDelegate RunIdToString;

        /// <summary>
        /// Scans m_exceptionDescriptions for the first descriptor with a matching code and builds
        /// "Description. InfoDescription: value", formatting the info word according to the code.
        /// An unknown code logs a malfunction and returns an empty string.
        /// </summary>
        public string GetExceptionDescription(int code, uint info, out ExceptionClass excClass)
        {
            // The default is set before the search so the out parameter is assigned on the
            // unknown-code path too.
            excClass = ExceptionClass.Detail;
            foreach (ExceptionDescriptor e in m_exceptionDescriptions)
            {
                if (e.Code == code)
                {
                    excClass = e.ExceptionClass;
                    string description = e.InfoDescription;
                    // An empty info description means the info word carries nothing, so only the
                    // main description is returned.
                    if (string.IsNullOrEmpty(e.InfoDescription))
                    {
                        return e.Description;
                    }

                    string infoValue;
                    switch (code)
                    {
                        case RunId0Code:
                            // Caches the first half so the RunId1 entry that follows can combine
                            // both halves; until a RunId0 entry is seen, the cached value is 0.
                            m_latestRunId0 = info;
                            infoValue = info.ToString();
                            break;

                        case RunId1Code:
                            // Falls back to plain text when there is no formatter or no cached
                            // first half; for example, part0 0 and info 77 give "0, 77".
                            if (RunIdToString == null || m_latestRunId0 == 0)
                            {
                                infoValue = m_latestRunId0 + ", " + info;
                            }
                            else
                            {
                                infoValue = RunIdToString(m_latestRunId0, info);
                            }
                            break;

                        case LabelCode:
                        case CycleCode:
                            // The low 16 bits are the value and the high 16 bits are shown in
                            // parentheses. For example, info 0x00030005 gives "5 (3) ", including
                            // the trailing space.
                            infoValue = (info & 0xffff) + " (" + (info >> 16) + ") ";
                            break;

                        case HeaterCode:
                        case HeaterTargetCode:
                        case TempErrorCode:
                            // The high half selects one of the six heater names and the low half
                            // is a temperature in hundredths of a degree. For example, (1 << 16) |
                            // 3725 gives "Temperature of Block2" and "37.25" in the current
                            // culture's decimal format.
                            uint id = info >> 16;
                            string heater = (id < m_heaterNames.Length) ? m_heaterNames[id] : "unknown";
                            description = string.Format(description, heater);
                            infoValue = ((info & 0xffff) / 100.0).ToString(@"f2");
                            break;

                        case HeaterErrorCode:
                        case TemperatureCode:
                            // Here the whole info word is the heater index; values of 6 or more
                            // give "unknown".
                            infoValue = (info < m_heaterNames.Length) ? m_heaterNames[info] : "unknown";
                            break;

                        case ChassisTempCode:
                        case ChassisErrorCode:
                            // The value is in tenths of a degree, so 253 becomes "25.3".
                            infoValue = (info / 10.0).ToString(@"f1");
                            break;

                        case AppMovemTimeoutCode:
                        case AppMovemStepErrorCode:
                        case HomeLimitCode:
                        case StepperProfileCode:
                            // An exact mover id gives its name, for example 29184 gives "Sled
                            // X-mover". Any other value falls back to info / 256, so 29300 gives
                            // "114".
                            infoValue = GetMoverName((int)info);
                            if (infoValue == null)
                            {
                                infoValue = (info / 256).ToString();
                            }
                            break;

                        case XPosErrorCode:
                        case YPosErrorCode:
                        case XErrorInfoCode:
                        case YErrorInfoCode:
                        case StepErrInfoCode:
                            // Reinterprets the word as signed so negative errors read naturally;
                            // 0xFFFFFFFE becomes "-2".
                            infoValue = ((int)info).ToString();
                            break;

                        case OperationCode:
                            // Small values map to heater names, 10 maps to the sealing operation,
                            // and 11 or more index ProtocolNames; see GetOperationName.
                            infoValue = GetOperationName(info);
                            break;

                        default:
                            infoValue = info.ToString();
                            break;
                    }
                    // For example: "Heater temperature info. Temperature of Block2: 37.25".
                    return e.Description + ". " + description + ": " + infoValue;
                }
            }

            // unknown description type
            AddLogMalfunction("Unexpected exception code received: " + code + ".");
            // In this case excClass stays Detail, the default set at the top.
            return string.Empty;
        }

        /// <summary>
        /// Reads one entry from the device and appends it to m_log. With clear set it uses command
        /// 110 (read and clear); otherwise it uses command 112 (read oldest). Returns false when
        /// not connected or when the device reports code 0, and true after an entry has been added.
        /// </summary>
        public bool GetOneLogEntry(bool clear)
        {
            lock (m_arpcInterfaceLock)
            {
                if (!IsConnected)
                {
                    return false;
                }
                ushort code;
                uint t0, info;
                // Sets the Suspended bit in m_latestStatus; CollectLog clears it again when
                // draining ends.
                SuspendExceptions();
                if (clear)
                {
                    EventLogGetEntryAndClear(out t0, out code, out info);
                }
                else
                {
                    EventLogGetOldestEntry(out t0, out code, out info);
                }
                // Code 0 is the device's marker for an empty log, so nothing is added.
                if (code == 0)
                {
                    return false; // no more entries left
                }
                ExceptionClass excClass;
                // t0 is the entry's offset in seconds from m_logBaseTime.
                TimeSpan t = new TimeSpan(0, 0, (int)t0);
                // The info word is passed on as the event info.
                Entry entry = new Entry(m_identifier, m_logBaseTime + t, code, info, GetExceptionDescription(code, info, out excClass));
                // The class comes from the matching descriptor, or is Detail when the code is
                // unknown.
                entry.Class = excClass;
                // Entries stay buffered here until GetLog moves them to a caller's log.
                m_log.Add(entry);
            }
            return true;

        }
        // ------------------------------------------------
        // Log handling
        // ------------------------------------------------

        public void CollectLog()
        {
            // Drains the device log in up to three rounds. Each round reads at most one more entry
            // than the device reported, so the last read can confirm the log is empty, and it
            // stops early when GetOneLogEntry returns false. The count is re-read before each new
            // round.
            lock (m_arpcInterfaceLock)
            {
                if (!IsConnected)
                {
                    return;
                }
                // Firmware exceptions are off while draining and back on once the loop ends.
                FwExceptionsEnabled = false;
                const int LogRetryCount = 3;

                // Since the device count is a ushort, count is at least 1, so the count > 0 test
                // always passes and the loop runs all three rounds. For example, with 5 entries,
                // round one reads 5 and then gets code 0; rounds two and three each make one empty
                // read.
                int count = EventLogGetEntryCount() + 1;
                for (int retryCounter = 0; ++retryCounter <= LogRetryCount && count > 0; count = EventLogGetEntryCount() + 1)
                {
                    // The loop has an empty body; GetOneLogEntry(true) does the work and its false
                    // result ends the round.
                    for (int i = 0; i < count && GetOneLogEntry(true); ++i) ;
                }
                FwExceptionsEnabled = true;
                // Clears the Suspended bit that GetOneLogEntry set through SuspendExceptions.
                m_latestStatus &= ~PacketType.Suspended;
            }
        }

        public void GetLog(EventLog log)
        {
            lock (m_arpcInterfaceLock)
            {
                // Append and Clear happen under the same lock, so no entry can be added between
                // them and lost.
                log.Append(m_log);
                m_log.Clear();
            }
        }

        public void CheckEncoderBoard()
        {
            ushort pos0, pos1;
            // Command 123 returns both encoder positions; either one equal to DefaultException
            // counts as a board failure.
            CymenoCpuReadEncoders(out pos0, out pos1);
            if (pos0 == DefaultException || pos1 == DefaultException)
            {
                ThrowMalfunction("Encoder board failure.");
            }
        }

        /// <summary>
        /// Pairs a board address with a connector value for CymenoCpuReadSensorInput, plus the name
        /// used in the failure message.
        /// </summary>
        private struct MotorBoard
        {
            public ushort Address;
            public ushort Connector;
            public string Name;
            public MotorBoard(ushort address, ushort connector, string name)
            {
                Address = address;
                Connector = connector;
                Name = name;
            }
        };

        /// <summary>
        /// Eleven probes, checked in this order by CheckHardware. The two heater boards are each
        /// probed twice, at connector 0x800 and again at 0x100 (the entries labelled 24 V).
        /// </summary>
        private readonly MotorBoard[] m_boards = 
        { 
            new MotorBoard(0x28, 0x800, @"Top heater board"),
            new MotorBoard(0x50, 0x800, @"Under/side heater board"),
            new MotorBoard(0x28, 0x100, @"Top heater 24 V"),
            new MotorBoard(0x50, 0x100, @"Under/side heater 24 V"),
            new MotorBoard(0x20, 0x800, @"Emission filter motor board"),
            new MotorBoard(0x40, 0x800, @"Clutch motor board"),
            new MotorBoard(0x38, 0x800, @"Sealer motor board"),
            new MotorBoard(0x60, 0x800, @"Excitation filter motor board"),
            new MotorBoard(0x08, 0x800, @"Sled X motor board"),
            new MotorBoard(0x10, 0x800, @"Sled Y motor board"),
            new MotorBoard(0x18, 0x800, @"Pusher motor board")
        };

        /// <summary>
        /// Runs a fixed sequence of checks and throws through ThrowMalfunction at the first one
        /// that fails, so later checks do not run. Each device call takes the interface lock on its
        /// own; the sequence as a whole is not locked.
        /// </summary>
        public void CheckHardware()
        {
            uint info;
            byte result, min, max;
            ushort adcReading;
            foreach (MotorBoard board in m_boards)
            {
                // A nonzero reply byte from command 124, sent with delay 2, marks the board as
                // failed.
                if (CymenoCpuReadSensorInput(board.Address, board.Connector, 2))
                {
                    ThrowMalfunction(board.Name + " failure.");
                }
            }
            // Read once here and tested after the voltage checks, for bit 0x10 (analyser unit) and
            // bit 0x20 (heater board).
            info = CymenoCpuGetSensorStatus();

            // Bit 0x100 of the value must be set for the power supply check to pass.
            if ((CymenoCpuGetMultiCS2() & 0x100) == 0)
            {
                ThrowMalfunction("Analyser unit power supply failure.");
            }

            // Any nonzero sum fails; result, min and max are read but not tested.
            if (CymenoCpuFindComparatorThreshold(out result, out min, out max) != 0)
            {
                ThrowMalfunction("Comparator threshold failure.");
            }

            // With the dynode voltage at 0 and HV set to 800, bit 0x400 must read clear.
            CymenoCpuSetDynodeVoltage(0);
            MeasurementSetHV(800);
            try
            {
                if ((CymenoCpuGetMultiCS2() & 0x0400) != 0)
                {
                    ThrowMalfunction("Unable to switch off D1 voltage.");
                }
            }
            finally
            {
                // The finally block restores the dynode value 0x80 and waits 200 ms even when the
                // clear-bit check has thrown, so the voltage is not left off.
                CymenoCpuSetDynodeVoltage(0x80);
                Thread.Sleep(200);
            }
            // After the restore and the wait, bit 0x400 must now be set.
            if ((CymenoCpuGetMultiCS2() & 0x0400) == 0)
            {
                ThrowMalfunction("No voltage detected in D1.");
            }
            // A set bit 0x10 means the analyser unit was not detected.
            if ((info & 0x10) != 0)
            {
                ThrowMalfunction("Analyser unit is not detected.");
            }
            // A set bit 0x20 means the heater board was not detected.
            if ((info & 0x20) != 0)
            {
                ThrowMalfunction("Heater board is not detected.");
            }
            // A true result is the board's error flag for connector 0x800, the connector the
            // heater probes above use for the board itself.
            if (HeaterGetBoardState(0x800))
            {
                ThrowMalfunction("Heater board is not responding.");
            }
            // Connector 0x100 is the one the table labels 24 V, hence the power-supply message.
            if (HeaterGetBoardState(0x100))
            {
                ThrowMalfunction("Heater board power supply failure.");
            }

            // Steps through HeaterId values by incrementing, from Block_1 up to and including
            // Sealer.
            for (HeaterId id = HeaterId.Block_1; id <= HeaterId.Sealer; ++id)
            {
                ushort temp = HeaterGetTemperature(id);
                // Readings are in hundredths of a degree, so the accepted range is 10.00 to
                // 250.00; 950 fails and is shown as "9.5".
                if (temp < 1000 || temp > 25000)
                {
                    string tt = (temp / 100.0).ToString(@"f1");
                    ThrowMalfunction("Temperature reading is out ouf bounds. " + id + ", T = " + tt + " C");
                }
            }

            // The fluorescence ADC on channel 0x80 must not read above 3000.
            adcReading = ReadADC(0x80);
            if (adcReading > 3000)
            {
                ThrowMalfunction("Fluorescence ADC failure, reading: " + adcReading + ".");
            }

            // The reference diode ADC on channel 0xA0 has the same 3000 limit.
            adcReading = ReadADC(0xA0);
            if (adcReading > 3000)
            {
                ThrowMalfunction("Reference diode ADC failure, reading: " + adcReading + ".");
            }
        }

        /// <summary>
        /// Returns the technology category of the first descriptor whose code matches the entry, or
        /// Unspecified when none matches.
        /// </summary>
        public ExceptionDescriptor.TechnologyCategory GetTechnology(Entry entry)
        {
            foreach (ExceptionDescriptor d in m_exceptionDescriptions)
            {
                if (d.Code == entry.Code)
                {
                    return d.Technology;
                }
            }

            return ExceptionDescriptor.TechnologyCategory.Unspecified;
        }
    }
}
