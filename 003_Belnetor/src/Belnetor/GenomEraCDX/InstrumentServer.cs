/*
 * Drives one analyser instrument over a USB connection as a state machine: Connect identifies the
 * instrument and picks up any assay still running on it, CheckParameters reconciles instrument
 * parameters with a client copy, StartUp resets the mechanics and runs self checks, and
 * ReadBarcodes and RunAssay then work from the Ready state. Public operations serialize on
 * m_interfaceLock and check m_state first, while Stop takes only m_stopLock so another thread can
 * turn Running into Stopping during a long operation. A timer signals m_measTick every 4 s and
 * counts down m_delayTick, which paces PollAssay and WaitForResults and gives them a 60 s stall
 * timeout. A sleeper thread lowers heater targets once the Ready instrument has been idle past its
 * sleep time, RunAssay restores the saved standby targets, and ProcessResults rebuilds assay
 * results from the instrument event log.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using measure;
using RemoteInstruments;
using static RemoteInstruments.EventLog;
using Belnetor.CylaRex;

namespace Belnetor.GenomEraCDX
{
    /// <summary>
    /// Device errors are reported as InstrumentError values: a DeviceException generally leads to
    /// the Failed state through OnDeviceException, and a DeviceFailure leads to Disconnected
    /// through OnDeviceFailure.
    /// </summary>
    public class InstrumentServer : InstrumentBase, InstrumentInterface, IDisposable
    {
        /// <summary>
        /// Lifecycle of the instrument. Connect ends in Connected, CheckParameters in Initialized,
        /// StartUp in Ready; ReadBarcodes and RunAssay switch to Running, Stop turns Running into
        /// Stopping, and PollAssay turns an abort in progress into Stopped.
        /// </summary>
        public enum State
        {
            /// <summary>
            /// Set by Connect on success, and restored by CheckParameters when parameters are
            /// missing or a check throws.
            /// </summary>
            Connected,
            Initialized,
            /// <summary>
            /// Required by PerformEC, PerformShortOC, PerformSelfChecks, ReadBarcodes, RunAssay and
            /// EjectChips; IsStopped also resets the state to this value.
            /// </summary>
            Ready,
            /// <summary>
            /// Loops in CheckChips, ReadBarcodes, WaitForResults and PollAssay keep going only
            /// while the state stays Running.
            /// </summary>
            Running,
            /// <summary>
            /// Set by Stop and by IsProceeding on a stall; PollAssay reacts by sending the abort
            /// command.
            /// </summary>
            Stopping,
            /// <summary>
            /// Set by PollAssay after the abort command is sent; polling continues until the assay
            /// program ends or the abort countdown runs out.
            /// </summary>
            Stopped,
            Failed,
            /// <summary>
            /// Initial state; Connect only does work from here, and OnDeviceFailure returns to it.
            /// </summary>
            Disconnected,
            /// <summary>
            /// Set first by Dispose so that PollAssay returns false instead of polling again.
            /// </summary>
            Disposing
        }

        /// <summary>
        /// Body passed to ServiceOperation, which wraps it in the state check and error mapping.
        /// </summary>
        private delegate void ServiceDelegate();
        /// <summary>
        /// One step of the cleaning sequence built in StartCleaning.
        /// </summary>
        private delegate void CleaningCommand();

        /// <summary>
        /// Number of chip positions visited by CheckChips, ReadBarcodes and CheckIfChipsArePresent;
        /// ProcessResults also uses it to accept a chip index from the log.
        /// </summary>
        public const int ChipCount = 4;
        public const int LabelCount = 3;
        /// <summary>
        /// Y step between neighbouring chip positions; chip n sits at the first chip position plus
        /// n * 198, so the fourth chip is 594 steps further.
        /// </summary>
        public const ushort ChipDistance = 198;
        /// <summary>
        /// X position where the sled is moved before Y moves, so the sled is out of the way while
        /// travelling in Y.
        /// </summary>
        public const ushort FreeXPosition = 1100;
        public const ushort FreeYPosition = 1400;
        /// <summary>
        /// Relative sealer move used by StopSealing to lift it clear.
        /// </summary>
        public const int SealerFreeDist = -40;
        /// <summary>
        /// Relative pusher move used by StopSealing to lower it clear.
        /// </summary>
        public const int PusherFreeDist = -100;
        public const double TexFamConstant = 1.13;
        /// <summary>
        /// Must match the 4000 ms period of m_measTimer, because every timer tick is counted as
        /// this many seconds of elapsed time.
        /// </summary>
        private const int MeasWaitTick = 4;                     // [s]
        /// <summary>
        /// Stall and abort timeout; m_delayTick is armed with AssayTimeout / MeasWaitTick = 60 / 4
        /// = 15 ticks.
        /// </summary>
        private const int AssayTimeout = 60;                    // [s]

        /// <summary>
        /// Serializes every device conversation; Monitor locks are re-entrant, so PerformSelfChecks
        /// can call PerformEC and PerformShortOC while holding it.
        /// </summary>
        private readonly object m_interfaceLock = new object();
        private readonly ftdi m_commInterface;
        /// <summary>
        /// Holds the client-side parameter string parsed in CheckParameters, so its serial number
        /// and time can be compared with those of the instrument.
        /// </summary>
        private readonly InstrumentParameters m_dataBaseParameters = new InstrumentParameters();
        private Assay m_assay;
        /// <summary>
        /// Signalled by OnMeasTick every 4 s and by Stop; also used as the lock object that guards
        /// m_delayTick.
        /// </summary>
        private readonly AutoResetEvent m_measTick = new AutoResetEvent(false);
        /// <summary>
        /// Wakes the sleeper thread before its 30 s wait ends, so Dispose does not wait for a full
        /// period.
        /// </summary>
        private readonly AutoResetEvent m_sleeperEvent = new AutoResetEvent(false);
        /// <summary>
        /// Fires OnMeasTick on a thread pool thread, first after 4 s and then every 4 s.
        /// </summary>
        private System.Threading.Timer m_measTimer;
        /// <summary>
        /// Countdown in timer ticks, decremented by OnMeasTick and never below zero; zero means the
        /// stall or abort timeout has passed.
        /// </summary>
        private int m_delayTick = 0;
        /// <summary>
        /// When false, LidIsClosed reports the lid closed without reading the sensor.
        /// </summary>
        private bool m_lidCheckEnabled = true;
        Thread m_sleeperThread;
        private State m_state = State.Disconnected;
        /// <summary>
        /// Reused by ReadBarcodes to turn barcode bytes into a string.
        /// </summary>
        private readonly StringBuilder m_barcode = new StringBuilder();
        /// <summary>
        /// Gates TryToEjectChips; when false no eject is tried after an error.
        /// </summary>
        private bool m_autoEject = true;
        private bool m_isHwComplete = true;
        /// <summary>
        /// Cleared by Dispose to end the sleeper thread loop.
        /// </summary>
        bool m_isActive = true;
        /// <summary>
        /// Starts true, so the sleeper thread does nothing until the first RunAssay wakes the
        /// instrument and clears it.
        /// </summary>
        private bool m_isSleeping = true;
        /// <summary>
        /// When false, the sleeper thread never switches to the sleep temperatures.
        /// </summary>
        private bool m_sleepingEnabled = true;
        /// <summary>
        /// Heater targets in degrees indexed like HeaterId, applied when waking from sleep; a zero
        /// switches that heater off, and index 5 is never applied by SetTargetTemps.
        /// </summary>
        private readonly double[] m_standbyTemps = new double[6];
        /// <summary>
        /// Guards the read-and-change of m_state between Stop, IsStopped and the error paths, so a
        /// Stop cannot slip between reading and resetting the state.
        /// </summary>
        private readonly Object m_stopLock = new object();
        /// <summary>
        /// A single preallocated instance used as a marker: MoveSled throws it when a request was
        /// clamped, ServiceOperation rethrows it without setting Failed, and the reference
        /// comparison turns it into InstrumentError.SledBounds.
        /// </summary>
        private readonly ArgumentOutOfRangeException m_sledBounds = new ArgumentOutOfRangeException();

        /// <summary>
        /// The measurement timer and the sleeper thread start here, so both run from construction
        /// until Dispose.
        /// </summary>
        public InstrumentServer(ftdi usbConnection, IGenomeraLog logger)
        {
            m_commInterface = usbConnection;
            m_analyser = new Analyser(usbConnection);
            m_parameters.Identifier = m_analyser.Identifier;

            // The assay builder and parser share the analyser, movers, parameters and settings
            // objects, so later parameter loads are seen by both.
            m_assay = new Assay(m_analyser, m_movers, m_parameters, m_settings);
            m_assayParser = new AssayParser(m_assay, AssayParserLogger);
            m_logger = logger;
            m_measTimer = new Timer(OnMeasTick, null, 4000, 4000);

            // Zero targets mean the first wake-up in RunAssay switches heaters 0 to 4 off until a
            // standby assay stores real targets.
            Array.Clear(m_standbyTemps, 0, m_standbyTemps.Length);
            // The first sleep is due three hours after construction.
            UpdateSleepTime();
            m_sleeperThread = new Thread(SleeperThread);
            m_sleeperThread.Start();
            
        }
        /// <summary>
        /// Keeps the key of an earlier session so that, while Connect waits for an assay left
        /// running, PollAssay can send AbortAssay or Reset with the key that assay was started
        /// under; Connect replaces it with a fresh key afterwards.
        /// </summary>
        public InstrumentServer(ftdi usbConnection, IGenomeraLog logger, uint previousSessionKey)
            : this(usbConnection, logger)
        {
            m_sessionKey = previousSessionKey;
        }

        public uint SessionKey
        {
            get
            {
                return m_sessionKey;
            }
        }

        /// <summary>
        /// Entry added to the analyser log by RunAssay just before the assay is sent, marking where
        /// the latest run begins.
        /// </summary>
        public Entry StartOfLatestRun
        {
            get
            {
                return m_startOfRun;
            }
        }
        /// <summary>
        /// One-shot permission: CheckParameters clears it the first time it restores instrument
        /// parameters from the client copy.
        /// </summary>
        public bool EnableParameterUpdate
        {
            set
            {
                m_enableParUpdate = value;
            }
        }

        /// <summary>
        /// Copied into the assay parser at the start of each RunAssay.
        /// </summary>
        public bool WaitForMeasurementTemperature
        {
            set
            {
                m_waitMeasTemp = value;
            }
        }

        /// <summary>
        /// Copied into the assay parser and sent to the heater check at the start of each RunAssay.
        /// </summary>
        public bool MonitorTemperatureDuringMeasurement
        {
            set
            {
                m_monitorMeasTemp = value;
            }
        }

        public bool AutoEjectOnError
        {
            get
            {
                return m_autoEject;
            }
            set
            {
                m_autoEject = value;
            }
        }

        public uint[] NormalizedBackground
        {
            get
            {
                return m_parameters.NormalizedBackground;
            }
        }

        public ushort[] FlashCount
        {
            get
            {
                return m_parameters.FlashCount;
            }
        }

        public double LeakageTbEu
        {
            get
            {
                return m_parameters.LeakageTbEu;
            }
        }

        private bool m_enableParUpdate = false;
        private Entry m_startOfRun;
        private bool m_waitMeasTemp;
        private bool m_monitorMeasTemp;
        private ushort m_assayPos; 
        private DateTime m_sleepTime;
        private bool isAbortCleaningRequested = false;
        /// <summary>
        /// Only acts from Disconnected; from any other state it returns Success at once and leaves
        /// unsavedResults as a fresh, empty result. The GetPC value tells whether an assay program
        /// is still on the instrument: if not, the results of the finished run are read from the
        /// log, otherwise preBusyAction runs and the call blocks in PollAssay until that assay
        /// ends. A new session key is then written and ConnectService runs before the state becomes
        /// Connected.
        /// </summary>
        public InstrumentError Connect(out assay_result unsavedResults, Action preBusyAction)
        {
            unsavedResults = null;
            lock (m_interfaceLock)
            {
                m_log.Clear();
                unsavedResults = new assay_result();
                unsavedResults.assay_run_id = string.Empty;
                unsavedResults.result_list = new List<result>();
                m_analyser.RunIdToString = unsavedResults.assay_run_id_string;
                m_analyser.ProtocolNames.Clear();

                // Any state other than Disconnected skips all device work, including the key
                // exchange.
                if (m_state == State.Disconnected)
                {
                    try
                    {
                        m_analyser.AddProcessInfo("Connecting to the instrument.");

                        // Running makes PollAssay and IsProceeding treat the wait for a previous
                        // assay as an active run, and lets Stop interrupt it.
                        m_state = State.Running;
                        if (!m_analyser.Connect())
                        {
                            // The reset to Disconnected goes through m_stopLock so it cannot
                            // interleave with a concurrent Stop.
                            lock (m_stopLock)
                            {
                                m_state = State.Disconnected;
                            }
                            LogException("Instrument firmware version is not supported.");
                            return InstrumentError.UnsupportedVersion;
                        }
                        // Firmware exceptions stay disabled while the log of an earlier run is
                        // read, and are enabled again before the key is set.
                        m_analyser.FwExceptionsEnabled = false;

                        // Read storage address and size:
                        m_storageBase = m_analyser.StorageGetAddress();
                        m_storageSize = m_analyser.StorageGetSize();

                        LoadSerial();
                        uint dummy;
                        bool processing;
                        // ushort.MaxValue is how GetPC reports that no assay program is executing.
                        if (m_analyser.GetPC(out dummy, out processing) == ushort.MaxValue)
                        {
                            // Request is for checking an assay that has already ended:
                            CollectLog();
                            if (CheckLog() == InstrumentError.Success)
                            {
                                // Assay is completed successfully, get the results:
                                ProcessResults(0, unsavedResults);
                            }
                        }
                        else
                        {
                            // Called only when an assay is still running, before the potentially
                            // long wait.
                            preBusyAction();
                            m_analyser.AddProcessInfo("Waiting for the previous assay to complete.");
                            // No measurement sequences are known for an assay started by another
                            // session, so PollAssay only polls the program counter and downloads
                            // log entries.
                            m_assayParser.MeasSequences.Clear();
                            m_analyser.FwExceptionsEnabled = true;
                            // Key checking is off here because this session has not yet written
                            // its own key.
                            if (!PollAssay(false))
                            {
                                throw m_analyser.DisconnectedException;
                            }
                            m_analyser.FwExceptionsEnabled = false;

                            // CheckLog runs before IsStopped, so a failure found in the log is not
                            // hidden by the state reset.
                            bool hasResults = (CheckLog() == InstrumentError.Success);
                            // IsStopped always leaves the state Ready, so it is forced to
                            // Disconnected right after; a stopped run returns with the state still
                            // Disconnected.
                            bool isStopped = IsStopped(); // Reset state as well.
                            m_state = State.Disconnected;
                            m_analyser.AddProcessInfo(isStopped ? "Assay run interrupted" : "Assay run finished");
                            CollectLog(false);
                            if (hasResults)
                            {
                                ProcessResults(0, unsavedResults);
                            }
                            if (isStopped)
                            {
                                m_analyser.SetLed(AnalyserConstant.LedColourRed);
                                m_analyser.FwExceptionsEnabled = true;
                                return InstrumentError.Stopped;
                            }
                        }

                        //read analyzer key information
                        m_analyser.AddProcessInfo("Performing initializations.");
                        m_analyser.HeaterEnable((ushort)HeaterId.Sealer, false);
                        m_analyser.SetLed(AnalyserConstant.LedColourYellow);
                        // From here on CheckKey compares the instrument key against m_sessionKey,
                        // so operations see a changed key when another session takes over the
                        // instrument.
                        m_sessionKey = CalculateKey();
                        m_analyser.SetKey(m_sessionKey);
                        m_analyser.FwExceptionsEnabled = true;
                        CollectLog();
                        ConnectService(false);
                        CollectLogAndCheck();
                        m_analyser.AddProcessInfo("Connecting complete.");
                        CollectLog(false);
                        m_state = State.Connected;
                    }
                    catch (DeviceFailure)
                    {
                        // A communication failure at any step leaves the state Disconnected.
                        return OnDeviceFailure();
                    }
                }
            }
            return InstrumentError.Success;
        }

        /// <summary>
        /// Probes the link with three transmit retries, then verifies the session key. The previous
        /// retry count is restored in the finally block even when the probe throws. Any
        /// DeviceFailure marks the instrument Disconnected; an instrument already Disconnected is
        /// not contacted and Disconnected is returned.
        /// </summary>
        public InstrumentError CheckConnection()
        {
            lock (m_interfaceLock)
            {
                if (m_state != State.Disconnected)
                {
                    try
                    {
                        int retryCount = m_analyser.TransmitRetryCount;
                        try
                        {
                            m_analyser.TransmitRetryCount = 3;
                            m_analyser.CheckConnection();
                        }
                        finally
                        {
                            m_analyser.TransmitRetryCount = retryCount;
                        }
                        CheckKey();
                        return InstrumentError.Success;
                    }
                    catch (DeviceFailure)
                    {
                    }
                    CollectLog(false);
                    m_state = State.Disconnected;
                }
            }
            return InstrumentError.Disconnected;
        }

        /// <summary>
        /// Same three-retry probe as CheckConnection but without the lock or key check and without
        /// changing the state; a failure only collects the log and returns false.
        /// </summary>
        public bool Ping()
        {
            try
            {
                int retryCount = m_analyser.TransmitRetryCount;
                try
                {
                    m_analyser.TransmitRetryCount = 3;
                    m_analyser.CheckConnection();
                }
                finally
                {
                    m_analyser.TransmitRetryCount = retryCount;
                }
                return true;
            }
            catch (DeviceFailure)
            {
            }
            CollectLog(false);
            return false;
        }

        public bool IsResponding()
        {
            return IsResponding(3);
        }

        /// <summary>
        /// Starts with an empty m_log, so only the entries collected here are forwarded. On failure
        /// the analyser log is copied into m_log and then cleared, discarding what the failed probe
        /// produced.
        /// </summary>
        public bool IsResponding(int retryCount)
        {
            lock (m_interfaceLock)
            {
                m_log.Clear();
                CollectLog(false);
                try
                {
                    int previousRetryCount = m_analyser.TransmitRetryCount;
                    try
                    {
                        m_analyser.TransmitRetryCount = retryCount;
                        m_analyser.CheckConnection();
                    }
                    finally
                    {
                        m_analyser.TransmitRetryCount = previousRetryCount;
                    }
                    return true;
                }
                catch (DeviceFailure)
                {
                }
                m_analyser.GetLog(m_log);
                m_log.Clear();
            }
            return false;
        }

        /// <summary>
        /// Keeps 10 and 12 byte codes as they are; 11 and 13 byte codes are kept only when the last
        /// byte is a carriage return, which is stripped, so 13 bytes ending in CR become 12. Any
        /// other length, including zero, empties the list, which callers treat as no barcode.
        /// </summary>
        private void ValidateBarcodeLength(List<byte> barcode)
        {
            switch (barcode.Count)
            {
                case 10:
                case 12:
                    break;
                case 11:
                case 13:
                    // Barcode must contain the terminating CR at the end.
                    if (barcode[barcode.Count - 1] == '\r')
                    {
                        barcode.RemoveAt(barcode.Count - 1);
                    }
                    else
                    {
                        barcode.Clear();
                    }
                    break;
                default:
                    barcode.Clear();
                    break;
            }
        }

        /// <summary>
        /// Runs only on 12 byte codes, after ValidateBarcodeLength; the last two characters are a
        /// decimal checksum. Each of the first ten digits is multiplied by the weights 1, 3, 7 in
        /// turn and the sum is taken modulo 100. For 1234567890 the products are 1, 6, 21, 4, 15,
        /// 42, 7, 24, 63, 0, summing to 183, so 123456789083 passes and is cut to 1234567890. A
        /// mismatch or a non-digit throws DeviceException.
        /// </summary>
        private void ValidateBarcodeChecksum(List<byte> barcode)
        {
            var barcodeAsString = "";
            try
            {
                if (barcode.Count != 12) return;

                var temp = new StringBuilder();
                for (var index = 0; index < barcode.Count; index++)
                {
                    temp.Append((char)barcode[index]);
                }
                barcodeAsString = temp.ToString();
                m_analyser.AddLogDetail("Confirming barcode checksum for: " + barcodeAsString);

                var checkSumGiven = int.Parse(((char)barcode[10]).ToString() + (char)barcode[11]);
                var checkSumCalculated = 0;
                var weight = new[] { 1, 3, 7 };
                for (var index = 0; index < barcode.Count - 2; index++)
                {
                    // int.Parse throws FormatException on a non-digit, which the catch below logs
                    // and turns into a DeviceException.
                    var tmpVal = int.Parse(((char)barcode[index]).ToString()) * weight[index % 3];
                    checkSumCalculated += tmpVal;
                }
                if (checkSumCalculated % 100 == checkSumGiven)
                {
                    // Only the ten payload digits remain after a match.
                    barcode.RemoveRange(10, 2);
                }
                else
                {
                    m_analyser.AddLogException("Barcode checksum is incorrect: " + barcodeAsString);
                    throw new DeviceException(string.Empty);
                }
            }
            catch (Exception exp)
            {
                // The mismatch case has already been logged, so it is passed on unchanged rather
                // than logged a second time.
                if (exp is DeviceException) throw;
                m_analyser.AddLogException(string.Format("Barcode check sumcheck failed for '{0}' due to {1} - {2}",
                    barcodeAsString, exp.GetType(), exp.Message));
                throw new DeviceException(string.Empty);
            }
        }

        /// <summary>
        /// Up to three reads at Y offsets 0, +16 and -16 from the starting position, stopping as
        /// soon as a non-empty code is validated. A checksum failure throws out of the loop, so no
        /// further attempts follow it.
        /// </summary>
        private void ReadBarcode()
        {
            for (int attempt = 0; attempt < 3; attempt++)
            {
                switch (attempt)
                {
                    case 0:
                        break;

                    case 2:
                        // The -32 step follows the +16 step of attempt 1, so the third read
                        // happens 16 steps before the starting position and the sled ends there.
                        m_yMover.Move(-32);
                        break;

                    default:
                        m_yMover.Move(16);
                        break;
                }

                try
                {
                    // Barcode mode is always restarted to get full timeout:
                    m_analyser.ReadBarcode(m_settings.BarcodeTimeout);
                }
                catch (DeviceException)
                {
                    // A read timeout only collects the log; CollectLogAndCheck throws only when
                    // the log cannot be downloaded, and the empty or partial barcode is then
                    // handled by the validation below.
                    CollectLogAndCheck();
                }

                ValidateBarcodeLength(m_analyser.Barcode);
                ValidateBarcodeChecksum(m_analyser.Barcode);

                if (m_analyser.Barcode.Count > 0) break;
            }
        }

        /// <summary>
        /// Returns false if the lid is open before or after moving X to the free position. When the
        /// lid opened during the move, HaltAtSensor is called on the X mover with FreeXPosition -
        /// 200, that is 900.
        /// </summary>
        private bool EnsureLidIsClosed()
        {
            if (!LidIsClosed())
            {
                return false;
            }

            m_xMover.Goto(FreeXPosition);
            if (LidIsClosed())
            {
                return true;
            }
            m_analyser.HaltAtSensor(m_xMover.AppMover, true, FreeXPosition - 200);
            return false;
        }

        /// <summary>
        /// Used when the sled stands where no chip can be under the sensor, so a sensing sensor
        /// means it is blocked or faulty and a DeviceException is thrown.
        /// </summary>
        private void EnsureChipSensorIsMissing()
        {
            if (m_analyser.BinarySensorIsSensing(m_chipSensor))
            {
                m_analyser.AddLogException("Chip sensor is damaged or blocked.");
                throw new DeviceException(string.Empty);
            }
        }

        /// <summary>
        /// Visits the four chip positions under the chip sensor, setting exists for each and
        /// logging the missing ones, and returns false if any chip is missing. The loop ends early
        /// when Stop changes the state, leaving later entries untouched. The sled finishes at Y =
        /// FreeYPosition + 100, that is 1500.
        /// </summary>
        private bool CheckChips(chip_barcode[] chipInfo)
        {
            ushort posX = m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.ChipSensor].X;
            ushort posY = m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.ChipSensor].Y;
            // Y is positioned before X, the same order used elsewhere before moving X into the
            // chip area.
            m_yMover.Goto(posY);
            m_xMover.Goto(posX);
            bool chipsAreOk = true;
            for (int chipId = 0; chipId < ChipCount && m_state == State.Running; chipId++)
            {
                if (chipId > 0)
                {
                    ToNextChip(posX, ref posY);
                }
                chipInfo[chipId].exists = m_analyser.BinarySensorIsSensing(m_chipSensor);
                if (chipInfo[chipId].exists)
                {
                    m_analyser.AddLogDetail("Chip " + (chipId + 1).ToString() + " is present.");
                }
                else
                {
                    m_analyser.AddLogException("Chip " + (chipId + 1).ToString() + " is missing.");
                    chipsAreOk = false;
                }
            }
            m_yMover.Goto(FreeYPosition + 100);
            return chipsAreOk;
        }

        /// <summary>
        /// Reads the chip barcodes at the four Y positions posY, posY + 198, posY + 396 and posY +
        /// 594, checking the session key before each read. A chip without a valid code gets defined
        /// false and an empty barcode string. The loop ends early when the state leaves Running.
        /// </summary>
        public void ReadBarcodes(chip_barcode[] chipInfo)
        {
            m_xMover.Goto(FreeXPosition);
            ushort posX = m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Barcode].X;
            ushort posY = m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Barcode].Y;
            m_yMover.Goto(posY);
            m_xMover.Goto(posX);

            for (int chipId = 0; chipId < ChipCount && m_state == State.Running; chipId++)
            {
                if (chipId > 0)
                {
                    ToNextChip(posX, ref posY);
                }
                CheckKey();
                ReadBarcode();
                chipInfo[chipId].defined = m_analyser.Barcode.Count > 0;
                if (chipInfo[chipId].defined)
                {
                    // For proper barcode truncation:
                    m_barcode.Length = 0;
                    foreach (byte digit in m_analyser.Barcode)
                    {
                        m_barcode.Append((char)digit);
                    }
                    chipInfo[chipId].barcode = m_barcode.ToString();

                    m_analyser.AddLogDetail("Chip " + (chipId + 1).ToString() + " barcode: '" + chipInfo[chipId].barcode + "'.");
                }
                else
                {
                    chipInfo[chipId].barcode = string.Empty;
                }
            }
        }

        /// <summary>
        /// Logs as an exception-class entry and forwards it without a new download.
        /// </summary>
        private void LogException(string message)
        {
            m_analyser.AddLogException(message);
            CollectLog(false);
        }

        private void HandleAssayException()
        {
            m_analyser.AddProcessInfo("An exception has occurred in the instrument, still retrying.");
            CollectLog(false);
        }

        private bool HandleAssayFailure()
        {
            m_analyser.AddLogMalfunction("PC failed to get instrument status, aborting.");
            CollectLog(false);
            return false;
        }

        /// <summary>
        /// Tracks whether the firmware program is still making progress and returns false once it
        /// has stalled for the timeout. Outside Running it always returns true, leaving stop
        /// handling to the caller. A change from processing to not processing arms a 15-tick (60 s)
        /// countdown; while the program stays idle, expiry of that countdown sets Stopping, logs a
        /// malfunction and returns false. Any processing report re-arms the check through progress.
        /// </summary>
        private bool IsProceeding(bool isProcessing, ref bool progress)
        {
            if (m_state != State.Running)
            {
                return true;
            }
            if (isProcessing)
            {
                progress = true;
            }
            else if (progress)
            {
                progress = false;
                lock (m_measTick)
                {
                    m_delayTick = AssayTimeout / MeasWaitTick;
                }
            }
            else
            {
                lock (m_measTick)
                {
                    if (m_delayTick == 0)
                    {
                        m_state = State.Stopping;
                        m_analyser.AddLogMalfunction("Assay is not proceeding correctly.");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fetches up to n log entries from the instrument, one per call, stopping when none is
        /// left. Only when something arrived is the analyser log merged into m_log and the entries
        /// after the previous count forwarded, so nothing is forwarded twice.
        /// </summary>
        private void DownloadLog(int n)
        {
            int count = 0;
            while (count < n && m_analyser.GetOneLogEntry(false))
            {
                ++count;
            }
            if (count > 0)
            {
                int entryCount = m_log.EntryCount;
                m_analyser.GetLog(m_log);
                ForwardLog(entryCount);
            }
        }

        /// <summary>
        /// Waits for a measurement sequence that the program counter has entered. Elapsed time
        /// advances 4 s per timer tick against Delay + Duration; during the first Delay - 8 s the
        /// counter is polled with one log entry downloaded per poll, then the loop blocks on each
        /// tick. For Delay 20 and Duration 30 it polls until 12 s and blocks until 52 s. It returns
        /// true only when the program has ended, and false when time runs out, the counter leaves
        /// the sequence, progress stops, the state changes or data is waiting on the USB link.
        /// </summary>
        private bool WaitForResults(AssayParser.MeasSequence seq, uint pc, bool checkKey, ref bool progress)
        {
            uint delay = seq.Delay;
            uint duration = seq.Duration;
            duration += delay;
            // Once the counter gets ten instructions past where this wait began, the wait is
            // shortened to the plain sequence Duration and polling stops.
            uint secondPCInBlockStart = pc + 10;
            // A Delay under 8 s leaves no polling window, so the loop blocks on ticks from the
            // start.
            if (delay < 8)
            {
                delay = 0;
            }
            else
            {
                delay -= 8;
            }
            // n_chars_to_read is checked before each round, so any pending incoming data ends the
            // wait and control returns to PollAssay.
            for (uint elapsedTime = 0; m_commInterface.n_chars_to_read() == 0 && elapsedTime < duration && m_state == State.Running; )
            {
                if (elapsedTime < delay)
                {
                    DownloadLog(1);
                    uint key;
                    bool isProcessing;
                    pc = m_analyser.GetPC(out key, out isProcessing);
                    if (checkKey)
                        CheckKey(key);
                    if (pc == ushort.MaxValue)
                    {
                        // PC is no more and there is no more to read, finishedOK!
                        return true;
                    }
                    if (!IsProceeding(isProcessing, ref progress) || pc >= seq.EndPos)
                    {
                        break;
                    }
                    if (pc >= secondPCInBlockStart)
                    {
                        delay = 0;
                        duration = seq.Duration;
                    }
                    // WaitOne(0) does not block; time is counted only when a tick has actually
                    // occurred since the last check.
                    if (m_measTick.WaitOne(0))
                    {
                        elapsedTime += MeasWaitTick;
                    }
                }
                else
                {
                    m_analyser.AddProcessInfo("PC is waiting for measurement results.");
                    CollectLog(false);
                    // Blocking here lets Stop end the wait early, since Stop sets m_measTick.
                    m_measTick.WaitOne();
                    elapsedTime += MeasWaitTick;
                }
            }
            return false;
        }

        /// <summary>
        /// Polls the firmware program counter until the assay program ends, returning true then and
        /// false on abort timeout, disposal, three exceptions in one polling round or a
        /// communication failure. Each outer round reads the counter once, waits in WaitForResults
        /// when the counter lies inside a known measurement sequence, and otherwise downloads a few
        /// log entries. A Stopping state leads to one AbortAssay command, after which the state is
        /// Stopped and the program has 15 ticks to end.
        /// </summary>
        private bool PollAssay(bool checkKey)
        {
            bool progress = true;     // indicates whether measurement is progressing, flag is reset in WaitForResults

            for (; ; )
            {
                // PC readout --------------------------------------------------

                uint pc = uint.MaxValue;
                bool measDone = false;
                int exceptionCount = 0;

                while (!measDone)
                {
                    try
                    {
                        try
                        {
                            // Running and Stopped read the counter; Disposing quits; every other
                            // state, in practice Stopping, sends the abort command.
                            switch (m_state)
                            {
                                case State.Running:
                                case State.Stopped:
                                    bool isProcessing;
                                    uint key;
                                    pc = m_analyser.GetPC(out key, out isProcessing);
                                    // With checkKey set, a changed key reported by the instrument
                                    // is handled by CheckKey.
                                    if (checkKey)
                                        CheckKey(key);
                                    if (pc == ushort.MaxValue)
                                    {
                                        // PC is no more, finished OK!
                                        return true;
                                    }
                                    if (!IsProceeding(isProcessing, ref progress))
                                    {
                                        // IsProceeding has set Stopping, so the next round takes
                                        // the abort branch.
                                        continue;
                                    }
                                    if (m_state == State.Stopped)
                                    {
                                        lock (m_measTick)
                                        {
                                            // The abort countdown armed below has run out without
                                            // the program ending, so the instrument is reset with
                                            // the session key and polling gives up.
                                            if (m_delayTick == 0)
                                            {
                                                m_analyser.AddLogMalfunction("Assay abortion failed, sending reset command and disconnecting.");
                                                try
                                                {
                                                    m_analyser.Reset(m_sessionKey);
                                                }
                                                catch (DeviceFailure)
                                                {
                                                    HandleAssayFailure();
                                                }
                                                return false;
                                            }
                                        }
                                    }
                                    measDone = true;
                                    break;

                                case State.Disposing:
                                    return false;

                                default:
                                    m_analyser.AddLogDetail("Aborting assay.");
                                    CollectLog(false);
                                    try
                                    {
                                        // A DeviceException from the abort is ignored and the
                                        // countdown still starts; a DeviceFailure ends polling at
                                        // once.
                                        m_analyser.AbortAssay(m_sessionKey);
                                    }
                                    catch (DeviceException)
                                    {
                                    }
                                    catch (DeviceFailure)
                                    {
                                        m_state = State.Stopped;
                                        return HandleAssayFailure();
                                    }
                                    m_state = State.Stopped;
                                    lock (m_measTick) // reset the delay tick counter, because we should wait for aborting the measurement.
                                    {
                                        m_delayTick = AssayTimeout / MeasWaitTick;
                                    }
                                    // Next round reads the counter in the Stopped state.
                                    continue;
                            }
                            // Reached only after measDone has been set, leaving the polling loop
                            // with a fresh counter value.
                            break;
                        }
                        catch (DeviceException)
                        {
                            HandleAssayException();
                            uint keyAfterException;
                            bool isProcessingAfterException;
                            // A second exception here is not caught by this handler and leaves
                            // PollAssay as it is.
                            pc = m_analyser.GetPC(out keyAfterException, out isProcessingAfterException);
                            if (pc == ushort.MaxValue)
                            {
                                // If the assay has already been ended, warnings should be ignored (e.g. assay-abort was resent):
                                // PC is no more, finished OK!
                                return true;
                            }
                            // exceptionCount starts at zero in each outer round, so three
                            // exceptions before one successful read end the run.
                            if (++exceptionCount >= 3)
                            {
                                // There are several consecutive failures: report fatal error and terminate assay run:
                                return false;
                            }
                            if (!IsProceeding(isProcessingAfterException, ref progress))
                            {
                                continue;
                            }
                        }
                    }
                    catch (DeviceFailure)
                    {
                        return HandleAssayFailure();
                    }
                }

                // if measurement is going on, wait for results ---------------

                if (!measDone)
                {
                    return false;
                }

                // find next start position

                uint nextStart = uint.MaxValue;
                // nextStart is the StartPos of the first sequence still ahead of pc. It decides
                // how many log entries to fetch below.
                foreach (AssayParser.MeasSequence seq in m_assayParser.MeasSequences)
                {
                    // Sequences are scanned in list order; the first one starting after pc sets
                    // nextStart.
                    if (nextStart == uint.MaxValue && seq.StartPos > pc)
                    {
                        nextStart = seq.StartPos;
                    }
                    if (pc < seq.EndPos && pc >= seq.StartPos)
                    {
                        // Reset then WaitOne makes WaitForResults start on a fresh 4 s tick, or
                        // sooner if Stop sets the event.
                        m_measTick.Reset();
                        m_measTick.WaitOne();
                        if (WaitForResults(seq, pc, checkKey, ref progress))
                        {
                            return true;
                        }
                        // Any state change ends the scan so the next round can handle the stop.
                        if (m_state != State.Running)
                        {
                            break;
                        }
                    }
                }

                // get rest data from log backup -------------------------------

                if (m_state == State.Running)
                {
                    try
                    {
                        // Four entries per round normally, one when the next measurement sequence
                        // starts within 50 instructions; with pc 200 and nextStart 240, 250 >= 240
                        // gives one. With no later sequence nextStart stays uint.MaxValue and four
                        // are fetched.
                        int n = 4;
                        if (pc + 50 >= nextStart)
                        {
                            n = 1;
                        }
                        DownloadLog(n);
                    }
                    catch (DeviceException)
                    {
                        HandleAssayException();
                    }
                    catch (DeviceFailure)
                    {
                        return HandleAssayFailure();
                    }
                }

                // Continue with polling PC -------------------------------------

            } // end of forever loop for polling pc
        }

        /// <summary>
        /// Linear search; index ends at the matching position, or at codeList.Length when none
        /// matches.
        /// </summary>
        private bool IsInList(uint[] codeList, int code, out int index)
        {
            index = 0;
            while (index < codeList.Length)
            {
                if (code == codeList[index])
                {
                    return true;
                }
                ++index;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the results from the event log. RunId0Code/RunId1Code carry the run-id halves.
        /// CycleCode, LabelCode and LabelIndexCode carry a 16 bit value written twice, in the low
        /// and high half. ChipIndexCode marks a checked chip. Chip codes come in pairs, and the second of a pair must repeat the
        /// first. expectedCount 0 means the number of results is unknown, and the count and run-id
        /// are then not checked.
        /// </summary>
        private void ProcessResults(int expectedCount, assay_result results)
		{
			// value and currentLabel keep the first half of a measurement pair so the second half
			// can be compared with it.
			uint labelNum = 0, currentLabel = 0, cycle = 0, value = 0;
			int resultCount = 0, currentIndex = 0, currentChip = -1, chipIdCheck = -1;
			uint currentRunId = 0;
            // LabelNames.Length is used as the marker for no label name index seen since the last
            // reset.
            uint labelNameIndex = (uint)m_parameters.LabelNames.Length;
            bool valid = false;

			// Walks the whole of m_log in order, so results depend on m_log holding only the
			// entries of this session's run.
			for (int i = 0; i < m_log.EntryCount; ++i)
			{
				Entry entry = m_log[i];

				switch(entry.Code)
				{
                    case Analyser.RunId0Code:
                        // The begin half is kept until the matching end half arrives.
                        currentRunId = entry.Info;
						continue;

					case Analyser.RunId1Code:
                        // An end half with no begin half before it is skipped and not counted.
                        if (currentRunId == 0)
						{
							continue;
						}
						if(resultCount > 0)
						{
							// Every run-id pair after the first must produce the same string as
							// the first; a mismatch is only logged.
							if (results.assay_run_id != results.assay_run_id_string(currentRunId, entry.Info))
							{
								m_analyser.AddLogMalfunction("Run-id is corrupt.");
							}
						}
						else
						{
							results.assay_run_id = results.assay_run_id_string(currentRunId, entry.Info);
						}
						currentRunId = 0;
						++resultCount;
						continue;

					case Analyser.CycleCode:
						// Low and high halves must agree, for example Info 0x00050005 gives cycle
						// 5, while 0x00050006 gives 6 and logs a corruption.
						cycle = entry.Info & 0xffff; 
						if (cycle != (entry.Info >> 16))
						{
							m_analyser.AddLogMalfunction("Cycle information is corrupt.");
						}
						continue;

					case Analyser.LabelCode:
						labelNum = entry.Info & 0xffff; 
						if (labelNum != (entry.Info >> 16))
						{
							m_analyser.AddLogMalfunction("Label information is corrupt.");
						}
						continue;

					case Analyser.LabelIndexCode:
                        // A name index still set here means the previous one was never cleared by
                        // a completed chip round.
                        if (labelNameIndex != m_parameters.LabelNames.Length)
						{
							m_analyser.AddLogMalfunction("Unexpected label name index information.");
						}
						labelNameIndex = entry.Info & 0xffff; 
                        if (labelNameIndex != (entry.Info >> 16))
						{
							m_analyser.AddLogMalfunction("Label name index information is corrupt.");
						}
						continue;

					case Analyser.ChipIndexCode:
						// Marks which chip the next measurement belongs to; a result is valid only
						// if its chip index matches this value.
						chipIdCheck = (int)entry.Info;
                        valid = true;
						continue;

					case Analyser.PromptOvfCode:
                        // An overflow invalidates the next result; it is logged as a failed prompt
                        // measurement only when no checked chip index is pending.
                        valid = false;
                        if (chipIdCheck >= 0 && chipIdCheck < ChipCount)
						{
							continue;
						}
						m_analyser.AddLogMalfunction("Prompt measurement failed.");
						continue;

					default:
						// it is detection value
						int chipIndex;
						if (IsInList(Analyser.TRFChipCodes, entry.Code, out chipIndex)
                            || IsInList(Analyser.PromptChipCodes, entry.Code, out chipIndex))
						{
							// currentIndex counts detection entries over the whole log, so even
							// positions start a pair and odd ones complete it.
							if (currentIndex % 2 == 0)
							{
								// first part of a double measurement
								if (labelNum == 0)
								{
									m_analyser.AddLogMalfunction("Label id is lost.");
								}
								value = entry.Info;
								result res = new result();
								// valid needs a ChipIndexCode for the same chip since the last
								// result and no overflow in between; chipIdCheck is then consumed
								// so the next result needs its own marker.
								res.valid_result = valid && chipIdCheck == chipIndex;
								chipIdCheck = -1;
								res.cycle = (int)cycle;
								currentLabel = labelNum;
								res.label = (int)labelNum;
								currentChip = chipIndex;
								// Chip numbers in results are 1-based.
								res.chip = chipIndex + 1;
								res.signal = value;
								// A missing or out of range name index yields an empty label name.
								if(labelNameIndex >= m_parameters.LabelNames.Length)
								{
									m_analyser.AddLogMalfunction("Label name is corrupt.");
									res.label_name = string.Empty;
								}
								else
								{
									res.label_name = m_parameters.LabelNames[labelNameIndex];
								}
								results.result_list.Add(res);
							}
							else
							{
								// second part of a double measurement
								if (currentLabel != labelNum || currentChip != chipIndex || value != entry.Info)
								{
									m_analyser.AddLogMalfunction("Results are corrupt.");
								}
								// After the last chip in TRFChipCodes the label and its name index
								// are cleared, so the next chip round needs new LabelCode and
								// LabelIndexCode entries.
								if(chipIndex+1 >= Analyser.TRFChipCodes.Length)
								{
									// all chips handled
									labelNum = 0;
									labelNameIndex = (uint)m_parameters.LabelNames.Length;
								}
							}
							++currentIndex;
						}
						break;
				}
			}

            // A complete run-id needs at least two RunId1Code entries in the log, that is begin and end
            // markers from the run plus a matching pair.
            if (resultCount < 2)
            {
                results.assay_run_id = string.Empty;
                if (expectedCount != 0)
                {
                    m_analyser.AddLogMalfunction("No run-id found.");
                }
            }
			// An unfinished pair at the end discards every result of the run.
			if (currentIndex % 2 != 0)
			{
				results.result_list.Clear();
			}
            // The check compares against currentIndex, which counts both halves of every pair.
            if (expectedCount != 0 && currentIndex != expectedCount)
            {
                m_analyser.AddLogMalfunction("Unexpected number of results: " + currentIndex.ToString() + ".");
            }
            // Forwards the malfunctions logged above and throws if the log cannot be downloaded.
            CollectLogAndCheck();
		}

        /// <summary>
        /// Timer callback on a thread pool thread. The countdown is changed under the m_measTick
        /// lock shared with IsProceeding and PollAssay, and stays at zero once reached. The Set
        /// releases one waiter on the auto-reset event.
        /// </summary>
        private void OnMeasTick(object dummy)
        {
            lock (m_measTick)
            {
                if (m_delayTick > 0)
                {
                    --m_delayTick;
                }
            }
            m_measTick.Set();
        }

        /// <summary>
        /// Downloads the log and maps the first malfunction or failure entry in m_log to an error
        /// by the technology category of that entry; an entry without a description counts as a
        /// malfunction. After a service operation exception-class entries are treated as
        /// malfunctions too, but the state is left as it is instead of becoming Failed. Any error
        /// turns the LED red.
        /// </summary>
        private InstrumentError CheckLog(bool afterServiceOp)
        {
            lock (m_interfaceLock)
            {
                CollectLog();

                for (int i = 0; i < m_log.EntryCount; i++)
                {
                    Entry entry = m_log[i];

                    if (string.IsNullOrEmpty(entry.Description))
                    {
                        m_state = State.Failed;
                        m_analyser.SetLed(AnalyserConstant.LedColourRed);
                        return InstrumentError.Malfunction;
                    }

                    ExceptionClass exceptionClass = entry.Class;
                    if (afterServiceOp && exceptionClass == ExceptionClass.Exception)
                    {
                        exceptionClass = ExceptionClass.Malfunction;
                    }
                    if (exceptionClass == ExceptionClass.Malfunction || exceptionClass == ExceptionClass.Failure)
                    {
                        if (!afterServiceOp)
                        {
                            m_state = State.Failed;
                        }
                        m_analyser.SetLed(AnalyserConstant.LedColourRed);
                        switch (m_analyser.GetTechnology(entry))
                        {
                            case ExceptionDescriptor.TechnologyCategory.Electronics:
                                return InstrumentError.ElectronicsFailure;
                            case ExceptionDescriptor.TechnologyCategory.Mechanics:
                                return InstrumentError.MechanicalFailure;
                            case ExceptionDescriptor.TechnologyCategory.Optics:
                                return InstrumentError.OpticsFailure;
                            default:
                                return InstrumentError.Malfunction;
                        }
                    }
                }

                return InstrumentError.Success;
            }
        }

        private InstrumentError CheckLog()
        {
            return CheckLog(false);
        }

        /// <summary>
        /// Reads and resets the state in one step under m_stopLock, returning true when it was
        /// Stopping or Stopped. The state is left Ready in every case, so callers that need another
        /// state set it afterwards.
        /// </summary>
        private bool IsStopped()
        {
            bool isStopped;
            State state;
            lock (m_stopLock)
            {
                state = m_state;
                m_state = State.Ready;
                isStopped = (state == State.Stopping || state == State.Stopped);
            }
            return isStopped;
        }

        /// <summary>
        /// Marks the instrument Failed with a red LED and a malfunction entry; if the log cannot
        /// then be downloaded, the result becomes Disconnected instead.
        /// </summary>
        private InstrumentError OnDeviceException()
        {
            m_state = State.Failed;
            try
            {
                m_analyser.SetLed(AnalyserConstant.LedColourRed);
                m_analyser.AddLogMalfunction("An unrecoverable exception has occurred.");
                CollectLogAndCheck();
                return InstrumentError.Malfunction;
            }
            catch (DeviceFailure)
            {
                return OnDeviceFailure();
            }
        }

        private InstrumentError OnDeviceFailure()
        {
            m_state = State.Disconnected;
            CollectLog(false);
            return InstrumentError.Disconnected;
        }

        /// <summary>
        /// The lid sensor senses when the lid is open, so a closed lid reads as not sensing.
        /// </summary>
        private bool LidIsClosed()
        {
            if (!m_lidCheckEnabled)
            {
                return true;
            }
            return !m_analyser.BinarySensorIsSensing(LidSensor);
        }

        /// <summary>
        /// Brings sealer, pusher and clutch home and then resets the sled, which moves the chips
        /// out. Sealer and pusher are reset only when not at home or when their end sensor is
        /// active; a clutch error is ignored. If either sled axis has an unknown position, the sled
        /// is not moved and the attempt counts as failed. DeviceExceptions are logged and absorbed,
        /// while a DeviceFailure reaches the caller, which is why callers wrap this call.
        /// </summary>
        private void TryToEjectChips()
        {
            if (!m_autoEject)
            {
                return;
            }

            try
            {
                m_analyser.AddProcessInfo("Trying to eject chips.");
                if (!m_analyser.BinarySensorIsSensing(m_sealer.HomeSensor) || m_analyser.BinarySensorIsSensing(m_sealerDownSensor))
                {
                    m_sealer.Reset();
                }
                if (!m_analyser.BinarySensorIsSensing(m_pusher.HomeSensor) || m_analyser.BinarySensorIsSensing(m_pusherUpSensor))
                {
                    m_pusher.Reset();
                }
                try
                {
                    m_clutch.Reset();
                }
                catch (DeviceException)
                {
                }
                if (m_analyser.AppMovemIsPositionKnown(m_xMover.AppMover) && m_analyser.AppMovemIsPositionKnown(m_yMover.AppMover))
                {
                    ResetSled(true);
                    m_analyser.AddProcessInfo("Chips ejected.");
                }
                else
                {
                    throw new DeviceException(string.Empty);
                }
            }
            catch (DeviceException)
            {
                m_analyser.AddLogMalfunction("Failed to eject chips.");
            }
        }

        /// <summary>
        /// Sends the fixed start of the assay program: a jump at address 0, an exception handler, a
        /// process block and the sealing operation. The jump is patched afterwards to m_assayPos,
        /// the end of this prefix, where RunAssay clears and appends each run's own instructions.
        /// </summary>
        private void InitializeAssay()
        {
            m_analyser.AssayClear();

            ushort ip = m_assay.AddJump(0);
            ip = m_assay.AddHandleException(ip);
            ip = m_assay.AddProcessBlock(ip, AssayRegister.XPos, AssayRegister.YPos, AssayRegister.Time, AssayRegister.Return);
            m_assayPos = m_assayParser.AddSealingOperation(ip);

            // Finalize jump:
            m_assay.StoreJump(0, m_assayPos);
        }

        private void AssayParserLogger(string message)
        {
            m_analyser.AddLogDetail(message);
            CollectLog(false);
        }

        /// <summary>
        /// Writes a check entry to the instrument event log and downloads it; getting nothing back
        /// means the event log does not work, which is a malfunction before the hardware check
        /// runs.
        /// </summary>
        private void CheckElectronics()
        {
            m_analyser.AddProcessInfo("Performing electronics checks.");
            m_analyser.EventLogAddEntry(Analyser.LogCheckCode, 0);
            CollectLog(true);
            if (m_log.EntryCount == 0)
            {
                m_analyser.AddLogMalfunction("Instrument event log failure detected.");
                throw new DeviceException(string.Empty);
            }
            m_analyser.CheckHardware();
            m_analyser.AddProcessInfo("Electronics checks complete.");
        }

		/// <summary>
		/// labelId is 1-based and selects NormalizedBackground[labelId - 1]. With a normalized
		/// background of 100, 350 counts only logs a warning, and 501 counts logs a malfunction and
		/// throws.
		/// </summary>
		private void CheckLabelBackground(uint counts, int labelId)
		{
			string backgroundName = "Label " + labelId + " background";
            int index = labelId - 1;
			if(counts > 5*m_parameters.NormalizedBackground[index])
			{
				m_analyser.AddLogMalfunction(backgroundName + " too high (" + counts + ").");
				throw new DeviceException(string.Empty);
			}
            if (counts > 3 * m_parameters.NormalizedBackground[index])
            {
                m_analyser.AddLogIncident(backgroundName + " exceeds the warning limit.");
            }
			m_analyser.AddLogDetail(backgroundName + ": " + counts + ", flash energy: " + m_analyser.MeasurementGetLatestReference() + ".");
		}

        /// <summary>
        /// id is 1-based; the flash lamp limits come from index id - 1.
        /// </summary>
        private void SelectExcitation(int id)
        {
            m_analyser.RequestExcitationFilter((ushort)id);
            m_analyser.MeasurementSetFlashLowLimit(m_parameters.FlashRefLow[id - 1]);
            m_analyser.MeasurementSetFlashHighLimit(m_parameters.FlashRefHigh[id - 1]);
        }

		/// <summary>
		/// Measures the background of the three labels: label 3 by prompt fluorescence with
		/// emission filter 3 and excitation 2, labels 2 and 1 by time-resolved fluorescence with
		/// emission filters 2 and 1 and excitation 1. FlashCount is indexed by label - 1.
		/// Excitation 1 stays selected for label 1.
		/// </summary>
		public void CheckOptics()
		{
			m_analyser.AddProcessInfo("Performing optics checks.");
			m_analyser.AddLogDetail("Checking measurement background and flash lamp.");
		
            m_analyser.RequestEmissionFilter(3);
            SelectExcitation(2);
            CheckLabelBackground(MeasurePrompt(m_parameters.FlashCount[2]), 3);

            m_analyser.RequestEmissionFilter(2);
            SelectExcitation(1);
            CheckLabelBackground(MeasureTRF(m_parameters.FlashCount[1], 40, 90), 2);

            m_analyser.RequestEmissionFilter(1);
            CheckLabelBackground(MeasureTRF(m_parameters.FlashCount[0], 40, 90), 1);

			m_analyser.AddProcessInfo("Optics checks complete.");
		}

		/// <summary>
		/// Temperature is in hundredths of a degree, so 6500 is logged as 65.00. The target is also
		/// stored as a backup on the instrument before the heater is enabled. Handed to the assay
		/// parser as its callback for starting the sealer.
		/// </summary>
		private void StartSealer(bool finalTarget, ushort temperature)
		{
			m_analyser.HeaterSetMaxWaitTime(HeaterId.Sealer, 80); // 80 s
            m_analyser.AddLogDetail("Setting sealer target temperature: " + (temperature / 100.0).ToString("f2") + ".");
            m_analyser.HeaterSetErrorLimit(HeaterId.Sealer, 1500); // 15 degree
            m_analyser.HeaterSetTargetTemperature(HeaterId.Sealer, temperature);
            m_analyser.SetSealerTargetBackup(temperature);
            m_analyser.AddProcessInfo("Sealer switched on.");
            m_analyser.HeaterEnable((ushort)HeaterId.Sealer, true);
		}

        private void AddIdleInfo()
        {
            m_analyser.AddProcessInfo("Instrument is idle.");
            CollectLog(false);
        }

        /// <summary>
        /// Checks the encoder board, resets sealer, pusher and clutch, then tests sled movement
        /// with the lid closed. An encoder failure gives ElectronicsFailure and a failed movement
        /// test SledJammed; both also go through OnDeviceException, which leaves the state Failed.
        /// </summary>
        private InstrumentError ClearAndTestSled()
        {
            try
            {
                m_analyser.CheckEncoderBoard();
            }
            catch (DeviceException)
            {
                // Give up if the encoder board is out:
                OnDeviceException();
                return InstrumentError.ElectronicsFailure;
            }
            m_sealer.Reset();
            m_pusher.Reset();
            m_clutch.Reset();
            if (!LidIsClosed())
            {
                return OnLidOpen("trying to move the sled");
            }
            try
            {
                TestSledMovement();
            }
            catch (DeviceException)
            {
                OnDeviceException();
                return InstrumentError.SledJammed;
            }
            return InstrumentError.Success;
        }

        /// <summary>
        /// A failure to set the LED is only logged, so the lid error is still reported.
        /// </summary>
        private InstrumentError OnLidOpen(string message)
        {
            try
            {
                m_analyser.SetLed(AnalyserConstant.LedColourRed);
            }
            catch (DeviceException)
            {
                CollectLogAndCheck();
            }
            LogException("Lid is open when " + message + ".");
            return InstrumentError.LidOpened;
        }

        /// <summary>
        /// The sled must not move unless the sealer is at home and its down sensor is clear.
        /// </summary>
        private void EnsureSealerIsUp()
        {
            if (!m_analyser.BinarySensorIsSensing(Sealer.HomeSensor) || m_analyser.BinarySensorIsSensing(m_sealerDownSensor))
            {
                LogException("Sealer is not up while trying to move the sled.");
                throw new DeviceException(string.Empty);
            }
        }

        /// <summary>
        /// Both sled axes must have a known position before relative or encoder moves.
        /// </summary>
        private void EnsureSledIsReset()
        {
            if (!m_analyser.AppMovemIsPositionKnown(XMover.AppMover) || !m_analyser.AppMovemIsPositionKnown(YMover.AppMover))
            {
                LogException("Sled is not initialized correctly.");
                throw new DeviceException(string.Empty);
            }
        }

        /// <summary>
        /// Runs a service action from Initialized or Ready and maps its errors. The state is set to
        /// Initialized and stays so after success. A DeviceException is classified through
        /// CheckLog(true), falling back to Malfunction when the log shows nothing; a DeviceFailure
        /// gives Disconnected. Any other exception marks the instrument Failed, except the
        /// m_sledBounds marker, and is rethrown.
        /// </summary>
        private InstrumentError ServiceOperation(ServiceDelegate method, string description)
        {
            lock (m_interfaceLock)
            {
                State entryState = m_state;
                if (entryState != State.Initialized && entryState != State.Ready)
                {
                    LogException("Instrument is not initialized when trying to " + description + ".");
                    return InstrumentError.NotInitialized;
                }
                m_state = State.Initialized;

                try
                {
                    method();
                    CollectLogAndCheck();
                }
                catch (DeviceException)
                {
                    InstrumentError error = CheckLog(true);
                    if (error != InstrumentError.Success)
                    {
                        return error;
                    }
                    m_analyser.AddLogMalfunction("An unrecoverable exception has occurred.");
                    CollectLog(false);
                    return InstrumentError.Malfunction;
                }
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
                }
                catch (Exception exception)
                {
                    if (exception != m_sledBounds)
                    {
                        m_state = State.Failed;
                    }
                    throw;
                }
            }
            return InstrumentError.Success;
        }

        /// <summary>
        /// Moves Y to its sensor at FreeYPosition - 380, that is 1020, then reads the Y encoder and
        /// stores it in the mover and on the instrument as the Y encoder home. The X encoder
        /// reading is discarded.
        /// </summary>
        private void DetermineYEncoderHome()
        {
            Thread.Sleep(100);
            m_analyser.GotoSensor(m_yMover.AppMover, false, FreeYPosition - 380);
            Thread.Sleep(100);
            ushort unusedXEncoder;
            m_analyser.CymenoCpuReadEncoders(out unusedXEncoder, out m_yMover.EncoderHome);
            m_analyser.SetYEncoderHome(m_yMover.EncoderHome);
        }

		/// <summary>
		/// Index i is applied to heater (HeaterId)i, with degrees turned into hundredths, so 65.00
		/// becomes 6500. A target of zero or less switches the heater off, and index 5 is skipped.
		/// </summary>
		private void SetTargetTemps(double[] targets)
		{
			for(int index = 0; index < targets.Length ; ++index)
			{
				if(index == 5)
				{
					// Do not control chassis temperature here.
					continue;
				}
                if (targets[index] > 0)
                {
                    m_analyser.HeaterSetTargetTemperature((HeaterId)index, (ushort)Math.Round(100*targets[index]));
                    m_analyser.HeaterSetOn((HeaterId)index, true);
                }
                else
                {
                    m_analyser.HeaterSetOn((HeaterId)index, false);
                }
			}
		}

        /// <summary>
        /// Sleep is due three hours from now; ReadBarcodes and RunAssay push it back.
        /// </summary>
        private void UpdateSleepTime()
        {
            const int SleepTimeout = 3;             // [h]
            m_sleepTime = DateTime.Now + new TimeSpan(SleepTimeout, 0, 0);
        }

        /// <summary>
        /// Background loop that wakes every 30 s, or at once when Dispose sets m_sleeperEvent, and
        /// leaves when m_isActive is cleared. When sleeping is enabled, the instrument is awake and
        /// Ready and the sleep time has passed, it applies the sleep heater targets.
        /// </summary>
        private void SleeperThread()
        {
            double[] targetTemperature = new double[]
            {
                65.00,  // Sealer
                65.00,  // Excitation lamp
                0,      // Laser
                32.00,  // Peltier
                0,      // Heat sink
                0       // Chassi - will not be handled here, controlled by the daemon.
            };

            while (true)
            {
                m_sleeperEvent.WaitOne(30000);
                if (!m_isActive)
                {
                    break;
                }
                if (!m_sleepingEnabled)
                {
                    continue;
                }
                if (m_isSleeping)
                {
                    continue;
                }
                // The unlocked check avoids waiting on the interface lock during long operations;
                // the state and time are checked again under the lock before acting.
                if (m_state == State.Ready)
                {
                    lock (m_interfaceLock)
                    {
                        if (m_state == State.Ready && m_sleepTime <= DateTime.Now)
                        {
                            try
                            {
                                // Set before the heaters are changed, so a communication failure
                                // still leaves the instrument counted as sleeping and the attempt
                                // is not repeated.
                                m_isSleeping = true;
                                SetTargetTemps(targetTemperature);
                                m_analyser.AddProcessInfo("Instrument is going to sleep mode.");
                                continue;
                            }
                            catch (DeviceFailure)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts an observed move and checks the mover home sensor after 200 ms; a sensing sensor
        /// means the sled hit something, so it is reset, the log is checked and false returned.
        /// </summary>
        private bool GuardedMove(MoverDevice mover, uint dest, string message)
        {
            m_analyser.MoverRunObserving(mover.AppMover, dest);
            Thread.Sleep(200);
            if (m_analyser.BinarySensorIsSensing(mover.HomeSensor))
            {
                m_analyser.AddLogMalfunction(message);
                ResetSled(false);
                CollectLogAndCheck();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Brings the sled from the Peltier position to the chip sensor position, stopping 50 steps
        /// short on each axis with GuardedMove so a collision is caught. The chip sensor is checked
        /// in between to be clear, since no chip is under it at that point.
        /// </summary>
        public bool VisitPeltier()
        {
            m_xMover.Goto(FreeXPosition);
            ushort posX = m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Peltier].X;
            ushort posY = m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Peltier].Y;
            m_yMover.Goto(posY);
            m_xMover.Goto(posX);
            Thread.Sleep(200);
            posX = m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.ChipSensor].X;
            posY = m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.ChipSensor].Y;
            if (!GuardedMove(m_xMover, posX - 50u, "Sled movement failed probably due to a chip collision."))
            {
                return false;
            }
            m_xMover.Goto(posX);
            EnsureChipSensorIsMissing();
            return GuardedMove(m_yMover, posY - 50u, "Sled movement failed.");
        }

        /// <summary>
        /// Sets Disposing so polling quits, stops the sleeper thread and waits for it, then
        /// disposes the base under the interface lock so no operation is in progress at that time.
        /// </summary>
        protected override void Dispose(bool explicitly)
        {
            m_state = State.Disposing;
            m_isActive = false;
            // Without this Set, Join could wait up to 30 s for the sleeper thread's next wake-up.
            m_sleeperEvent.Set();
            Stop();
            while (m_state == State.Stopping)
            {
                Thread.Sleep(300);
            }
            m_sleeperThread.Join();

            lock (m_interfaceLock)
            {
                base.Dispose(explicitly);
            }
        }

        ~InstrumentServer()
        {
            Dispose(false);
        }

        #region Diagnostic methods

        /// <summary>
        /// When false, Reset skips sealer, pusher and filter resets, and RunAssay skips the
        /// electronics and optics checks.
        /// </summary>
        internal bool IsHwComplete
        {
            set
            {
                m_isHwComplete = value;
            }
        }

        /// <summary>
        /// Reads eight bytes at the run counter address, which hold the counter twice, and returns
        /// the smaller value. A communication failure gives 0.
        /// </summary>
        public uint GetRunCounter()
        {
            try
            {
                m_analyser.ReadMemory(m_analyser.EventLogGetRunCounterAddress(), 2*sizeof(uint));
                uint counter;
                InstrumentParameters.FromList(m_analyser.MemoryBlock, out counter);
                uint counter2;
                InstrumentParameters.FromList(m_analyser.MemoryBlock, out counter2);
                return Math.Min(counter, counter2);
            }
            catch (DeviceFailure)
            {
            }
            return 0;
        }

        /// <summary>
        /// Writes the counter twice, matching the two copies GetRunCounter reads; a communication
        /// failure is ignored.
        /// </summary>
        internal void SetRunCounter(uint counter)
        {
            try
            {
                lock (m_interfaceLock)
                {
                    m_analyser.MemoryBlock.Clear();
                    InstrumentParameters.ToList(m_analyser.MemoryBlock, counter);
                    InstrumentParameters.ToList(m_analyser.MemoryBlock, counter);
                    m_analyser.WriteMemory(m_analyser.EventLogGetRunCounterAddress(), m_analyser.MemoryBlock);
                }
            }
            catch (DeviceFailure)
            {
            }
        }

        /// <summary>
        /// Also passed to the assay parser in RunAssay.
        /// </summary>
        public bool LidCheckEnabled
        {
            get
            {
                return m_lidCheckEnabled;
            }
            set
            {
                m_lidCheckEnabled = value;
            }
        }

        public bool SleepingEnabled
        {
            get
            {
                return m_sleepingEnabled;
            }
            set
            {
                m_sleepingEnabled = value;
            }
        }

        /// <summary>
        /// With download set, pulls new entries from the instrument first; either way the analyser
        /// log is merged into m_log and the entries after the previous count are forwarded. Returns
        /// false only when the download failed.
        /// </summary>
        public bool CollectLog(bool download)
        {
            bool communicationOk = true;
            lock (m_interfaceLock)
            {
                if (m_analyser != null)
                {
                    if (download)
                    {
                        try
                        {
                            m_analyser.CollectLog();
                        }
                        catch (DeviceFailure)
                        {
                            communicationOk = false;
                        }
                    }
                    int entryCount = m_log.EntryCount;
                    m_analyser.GetLog(m_log);
                    ForwardLog(entryCount);
                }
            }

            return communicationOk;
        }

        public void CollectLog()
        {
            CollectLog(true);
        }

        /// <summary>
        /// Turns a failed log download into the analyser's DisconnectedException.
        /// </summary>
        public void CollectLogAndCheck()
        {
            if (!CollectLog(true))
            {
                throw m_analyser.DisconnectedException;
            }
        }

        /// <summary>
        /// Sets Ready with no checks.
        /// </summary>
        public void StartService()
        {
            m_state = State.Ready;
        }

        public void Reset()
        {
            Reset(false);
        }

        public bool Reset(bool checkLid)
        {
            return Reset(checkLid, false);
        }

        /// <summary>
        /// Resets sealer, pusher, clutch, both filters and the sled, then resends the assay prefix.
        /// cleared set skips the sealer, pusher and clutch resets, as StartUp does after
        /// ClearAndTestSled. With checkLid, an open lid before or after the sled reset returns
        /// false and the prefix is not sent.
        /// </summary>
        public bool Reset(bool checkLid, bool cleared)
        {
            lock (m_interfaceLock)
            {
                if (!cleared)
                {
                    if (m_isHwComplete)
                    {
                        m_sealer.Reset();
                        m_pusher.Reset();
                    }
                    m_clutch.Reset();
                }
                if (m_isHwComplete)
                {
                    EmissionFilterReset();
                    ExcitationFilterReset();
                }
                if (checkLid && !LidIsClosed())
                {
                    return false;
                }
                if (!ResetSled(checkLid))
                {
                    return false;
                }
                Thread.Sleep(200);
                if (checkLid && !EnsureLidIsClosed())
                {
                    return false;
                }
                m_analyser.AddLogDetail("Sending assay components.");
                InitializeAssay();
            }
            return true;
        }

        /// <summary>
        /// Clears the stored filter position, homes the filter and records position 1.
        /// </summary>
        public void EmissionFilterReset()
        {
            m_analyser.EmissionFilterClearFilterPos();
            m_emissionFilter.Reset();
            m_analyser.EmissionFilterSetFilterPos(1);
        }

        public void ExcitationFilterReset()
        {
            m_analyser.ExcitationFilterClearFilterPos();
            m_excitationFilter.Reset();
            m_analyser.ExcitationFilterSetFilterPos(1);
        }

        /// <summary>
        /// Checks the four chip positions with relative Y steps, returning false at the first
        /// missing chip and leaving the sled there.
        /// </summary>
        public bool CheckIfChipsArePresent()
        {
            m_xMover.Goto(FreeXPosition);
            m_yMover.Goto(m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.ChipSensor].Y);
            m_xMover.Goto(m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.ChipSensor].X);
            for (int chipId = 0; chipId < ChipCount; chipId++)
            {
                if (chipId > 0)
                {
                    ToNextChip();
                }
                if (!m_analyser.BinarySensorIsSensing(m_chipSensor))
                {
                    return false;
                }
            }
            return true;
        }

        public void ResetSled()
        {
            ResetSled(false);
        }

        /// <summary>
        /// Homes X, steps it out 100 and checks the lid, then homes Y and finds the Y encoder home,
        /// steps Y out 200, homes X again and finds the X encoder home at FreeXPosition - 80, that
        /// is 1020. HaltAtSensor is then called with FreeXPosition - 110, that is 990. Returns
        /// false only for an open lid with checkLid set.
        /// </summary>
        public bool ResetSled(bool checkLid)
        {
            lock (m_interfaceLock)
            {
                m_xMover.Reset();
                Thread.Sleep(100);
                m_xMover.Move(100);
                Thread.Sleep(100);

                if (checkLid && !LidIsClosed())
                {
                    return false;
                }

                m_yMover.Reset();
                DetermineYEncoderHome();
                m_yMover.Move(200);
                m_xMover.Reset();
                Thread.Sleep(100);
                m_analyser.GotoSensor(m_xMover.AppMover, false, FreeXPosition - 80);
                Thread.Sleep(100);
                ushort unusedYEncoder;
                m_analyser.CymenoCpuReadEncoders(out m_xMover.EncoderHome, out unusedYEncoder);
                m_analyser.SetXEncoderHome(m_xMover.EncoderHome);
                m_analyser.HaltAtSensor(m_xMover.AppMover, true, FreeXPosition - 110);
            }
            return true;
        }

        /// <summary>
        /// Packs each encoder value into the upper 16 bits and the position into the lower 16;
        /// xDest 1100 with xEncoder 2 gives 2 * 65536 + 1100 = 132172.
        /// </summary>
        public void SledGoto(ushort xDest, ushort xEncoder, ushort yDest, ushort yEncoder)
        {
            m_analyser.SledGoto(65536u * xEncoder + xDest, 65536u * yEncoder + yDest);
        }

        public void ResetSealing()
        {
            m_sealer.Reset();
            m_pusher.Reset();
            ResetSled();
        }

        public void GetChipsOut()
        {
            m_sealer.Reset();
            m_pusher.Reset();
            GetChipsOut(false);
        }

        /// <summary>
        /// Moves X clear, then Y 400 steps past the loading position, and finishes with a sled
        /// reset.
        /// </summary>
        public bool GetChipsOut(bool checkLid)
        {
            m_xMover.Goto(FreeXPosition);
            if (checkLid && !IsLidClosed())
            {
                return false;
            }
            m_yMover.Goto(m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Loading].Y + 400u);
            ResetSled();
            return true;
        }

        public bool GotoSealingPos(bool checkLid)
        {
            // X goes to the sealer position before the lid check and Y moves only after it.
            m_xMover.Goto(m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Sealer].X);
            if (checkLid && !IsLidClosed())
            {
                return false;
            }
            m_yMover.Goto(m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Sealer].Y);
            return true;
        }

        public void PusherUp()
        {
            // The configured pusher speed is set again after the move to the push position.
            m_analyser.ToPushPosition(m_parameters.PushingPos);
            m_analyser.MotorSetSpeed(m_pusher.Motor, m_parameters.Motors[(int)InstrumentParameters.MotorIndex.Pusher].Speed);
        }

        public void SealerDown()
        {
            // The configured sealer speed is set again after the move to the sealing sensor.
            m_analyser.ToSealingSensor(m_parameters.SealingPos);
            m_analyser.MotorSetSpeed(m_sealer.Motor, m_parameters.Motors[(int)InstrumentParameters.MotorIndex.Sealer].Speed);
        }

        public void SealerSearchDownSensor()
        {
            m_analyser.ToSealingPosition(false, m_parameters.SealingPos);
            m_analyser.MotorSetSpeed(m_sealer.Motor, m_parameters.Motors[(int)InstrumentParameters.MotorIndex.Sealer].Speed);
        }

        public void StartSealing()
        {
            PusherUp();
            SealerDown();
        }

        public void StopSealing()
        {
            m_sealer.Move(SealerFreeDist);
            m_pusher.Move(PusherFreeDist);
        }

        public void ToNextChip()
        {
            m_yMover.Move(ChipDistance);
        }

        /// <summary>
        /// Absolute move to the next chip; y is advanced by ChipDistance so the caller keeps track
        /// of the position. x is not used.
        /// </summary>
        public void ToNextChip(ushort x, ref ushort y)
        {
            y += ChipDistance;
            m_yMover.Goto(y);
        }

        public void SelectEmissionFilter(uint filterId)
        {
            m_analyser.SelectEmissionFilter((ushort)filterId);
            m_analyser.MotorSetSpeed(m_emissionFilter.Motor, m_parameters.Motors[(int)InstrumentParameters.MotorIndex.EmissionFilter].Speed);
        }

        public void SelectExcitationFilter(uint filterId)
        {
            m_analyser.SelectExcitationFilter((ushort)filterId);
            m_analyser.MotorSetSpeed(m_excitationFilter.Motor, m_parameters.Motors[(int)InstrumentParameters.MotorIndex.ExcitationFilter].Speed);
        }

		/// <summary>
		/// High voltage and digital gain are set before every prompt measurement.
		/// </summary>
		public uint MeasurePrompt(int pulseCount)
		{
			m_analyser.MeasurementSetHV(m_parameters.FluorescenceHV);
            m_analyser.MeasurementSetDigitalGain(m_parameters.DigitalGain);
			return m_analyser.MeasurementMeasurePrompt((ushort)pulseCount);
		}

		/// <summary>
		/// Comparator threshold and high voltage are set before every time-resolved measurement.
		/// </summary>
		public uint MeasureTRF(ushort pulseCount, ushort winStart, ushort channelCount)
		{
            m_analyser.MeasurementSetComparatorThreshold(m_parameters.Threshold);
			m_analyser.MeasurementSetHV(m_parameters.TRFluorescenceHV);
			return m_analyser.Measure(pulseCount, channelCount, 10, winStart);
		}
        #endregion

        #region Service methods

        /// <summary>
        /// Writes the serial number three times at the start of instrument storage and updates the
        /// analyser and the parameter set.
        /// </summary>
        public uint SerialNumber
        {
            get
            {
                return m_serialNumber;
            }
            set
            {
                lock (m_interfaceLock)
                {
                    m_serialNumber = value;
                    m_analyser.MemoryBlock.Clear();
                    InstrumentParameters.ToList(m_analyser.MemoryBlock, m_serialNumber);
                    InstrumentParameters.ToList(m_analyser.MemoryBlock, m_serialNumber);
                    InstrumentParameters.ToList(m_analyser.MemoryBlock, m_serialNumber);
                    m_analyser.WriteMemory(m_storageBase, m_analyser.MemoryBlock);
                    m_analyser.SerialNumber = value;
                    m_parameters.SerialNumber = value;
                }
            }
        }

        /// <summary>
        /// Reconciles parameters between the instrument and the client string passed in. A zero
        /// serial number stops with BadSerialNumber. Confirmed instrument parameters win: they are
        /// returned through parameters when the client copy is missing, for another serial number
        /// or of another time, and null is returned when both match. Otherwise the client copy is
        /// written to the instrument only if EnableParameterUpdate was set, which is then cleared;
        /// failing that, ParametersMissing is returned with the state Connected. Success leaves the
        /// state Initialized.
        /// </summary>
        public InstrumentError CheckParameters(ref string parameters)
        {
            lock (m_interfaceLock)
            {
                m_log.Clear();
                if (m_state == State.Disconnected)
                {
                    LogException("Instrument is disconnected while trying to check the parameters.");
                    return InstrumentError.Disconnected;
                }

                try
                {
                    if (m_serialNumber == 0)
                    {
                        m_state = State.Connected;
                        LogException("Instrument serial number is corrupt.");
                        m_analyser.SetLed(AnalyserConstant.LedColourRed);
                        return InstrumentError.BadSerialNumber;
                    }
                    CheckKey();

                    m_analyser.AddProcessInfo("Checking instrument parameters.");
                    CollectLog();

                    // The client copy counts only if it parses and belongs to this instrument's
                    // serial number.
                    bool haveClientSideParameters = parameters != null && m_dataBaseParameters.ReadFromString(parameters) 
                        && m_dataBaseParameters.SerialNumber == m_serialNumber;
                    bool haveInstrumentParameters = LoadParameters();
                    if (haveInstrumentParameters && m_parameters.AreConfirmed)
                    {
                        if (!haveClientSideParameters || m_dataBaseParameters.Time != m_parameters.Time)
                        {
                            parameters = m_parameters.WriteToString();
                            m_analyser.AddLogIncident("The PC database did not contain the parameters of the instrument.");
                        }
                        else
                        {
                            // One shouldn't update identical parameters:
                            parameters = null;
                        }
                    }
                    else
                    {
                        bool restored = false;
                        if (haveClientSideParameters && m_enableParUpdate)
                        {
                            m_enableParUpdate = false;
                            m_parameters.ReadFromString(parameters);
                            SaveParameters();
                            m_analyser.AddProcessInfo("Instrument parameters restored from the database.");
                            restored = true;
                        }
                        else if (haveInstrumentParameters)
                        {
                            LogException("Instrument parameters have to be adjusted.");
                        }
                        else
                        {
                            LogException("Instrument parameters are missing.");
                        }
                        // null tells the caller there is nothing to store.
                        parameters = null;
                        m_state = State.Connected;
                        if (!restored)
                        {
                            return InstrumentError.ParametersMissing;
                        }
                    }

                    CollectLogAndCheck();
                    m_analyser.AddProcessInfo("Parameter check complete.");
                    m_state = State.Initialized;
                    return CheckLog();
                }
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
                }
                catch (Exception)
                {
                    // Any other exception drops the state back to Connected before being rethrown.
                    m_state = State.Connected;
                    throw;
                }
            }
        }

        /// <summary>
        /// Each cycle moves Y -20, +40, -20, ending where it began; the abort flag is checked
        /// between moves, so an abort can leave the sled 20 steps off its start.
        /// </summary>
        private void CleanBlock(int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (isAbortCleaningRequested)
                    break;
                YMover.Move(-20);
                if (isAbortCleaningRequested)
                    break;
                YMover.Move(40);
                if (isAbortCleaningRequested)
                    break;
                YMover.Move(-20);
            }
        }

        /// <summary>
        /// Brings the sled to a block position using encoder targets. runInside uses the parameter
        /// free X position instead of FreeXPosition. Block index 0 first sends Y to 1000. A block
        /// past Measurement throws ApplicationException, which ServiceOperation treats as a
        /// failure. Measurement uses its own X encoder, other blocks the block encoder; Y always
        /// uses that block's encoder entry.
        /// </summary>
        private void CleaningSledMove(InstrumentParameters.SledPositionIndex block, bool runInside)
        {
            if (runInside)
            {
                XMover.Goto(Parameters.SledFreeXPos);
            }
            else
            {
                XMover.Goto(InstrumentServer.FreeXPosition);
            }

            if ((int)block == 0)
            {
                YMover.Goto(1000); // hopefully not needed, but be safe
            }
            if (block > InstrumentParameters.SledPositionIndex.Measurement)
                throw new ApplicationException("Illegal block: " + block.ToString());
            ushort xEncoder = (block == InstrumentParameters.SledPositionIndex.Measurement) ?
                Parameters.MeasurementXEncoder :
                Parameters.BlockXEncoder;
            if (!Device.TryGotoY(Parameters.SledPositions[(int)block].Y, Parameters.BlockEncoderPositions[(int)block]))
            {
                throw new DeviceException("Y position error while cleaning.");
            }
            if (!Device.TryGotoX(Parameters.SledPositions[(int)block].X, xEncoder))
            {
                throw new DeviceException("X position error while cleaning.");
            }
        }

        /// <summary>
        /// Steps 20 out, moves 634 forward and back count times, then returns the 20 steps; an
        /// abort between moves skips the rest, including the return step.
        /// </summary>
        private void CleanMeasure(int count)
        {
            if (isAbortCleaningRequested)
                return;
            YMover.Move(-20); // step out from Hidex hole
            for (int i = 0; i < count; i++)
            {
                if (isAbortCleaningRequested)
                    break;
                YMover.Move(634); // distance between 2 x 16 holes
                if (isAbortCleaningRequested)
                    break;
                YMover.Move(-634);
            }
            if (isAbortCleaningRequested)
                return;
            YMover.Move(20); // return to home position
        }

        /// <summary>
        /// Runs twelve steps inside ServiceOperation: measurement, three blocks and the Peltier,
        /// each reached with CleaningSledMove and scrubbed with CleanMeasure or CleanBlock, ending
        /// with a sled reset. The abort flag is checked before each step and leads to a sled reset.
        /// The result is Stopped only for an abort on an otherwise successful run; any other result
        /// is returned as is after the completion message.
        /// </summary>
        public InstrumentError StartCleaning()
        {
            m_analyser.AddProcessInfo("Starting cleaning operation.");
            CollectLog(false);

            isAbortCleaningRequested = false;
            const int cleaningMoveCount = 20; // 20 times: in + out + in cycle
            CleaningCommand[] commands = new CleaningCommand[]
            {
                () => CleaningSledMove(InstrumentParameters.SledPositionIndex.Peltier, false),
                () => CleaningSledMove(InstrumentParameters.SledPositionIndex.Measurement, true),
                () => CleanMeasure(5),
                () => CleaningSledMove(InstrumentParameters.SledPositionIndex.Block1, true), // take the chips in the sled
                () => CleanBlock(cleaningMoveCount),
                () => CleaningSledMove(InstrumentParameters.SledPositionIndex.Block2, true),
                () => CleanBlock(cleaningMoveCount),
                () => CleaningSledMove(InstrumentParameters.SledPositionIndex.Block3, true),
                () => CleanBlock(cleaningMoveCount),
                () => CleaningSledMove(InstrumentParameters.SledPositionIndex.Peltier, true), // put tesf back
                () => CleanBlock(cleaningMoveCount), // clean TESF!
                () => ResetSled()
            };

            InstrumentError result = ServiceOperation(() =>
            {
                foreach (CleaningCommand command in commands)
                {
                    if (isAbortCleaningRequested)
                    {
                        ResetSled();
                        return;
                    }
                    command();
                }
            }, "perform cleaning procedure");

            if (result == InstrumentError.Success && isAbortCleaningRequested)
            {
                m_analyser.AddProcessInfo("Cleaning operation aborted.");
                CollectLog(false);
                return InstrumentError.Stopped;
            }
            else
            {
                m_analyser.AddProcessInfo("Cleaning operation is complete.");
                CollectLog(false);
                return result;
            }
        }

        /// <summary>
        /// Only sets the flag, without the lock, so it takes effect at the next check between
        /// moves.
        /// </summary>
        public void AbortCleaning()
        {
            isAbortCleaningRequested = true;
        }

        public InstrumentError SledHome()
        {
            return ServiceOperation(()=>
            {
                EnsureSealerIsUp();
                ResetSled();
            }, "move sled home");
        }

        /// <summary>
        /// Casts destination to an index into the position and encoder tables, so the location
        /// values must line up with those tables. X is first moved to the free position; the sealer
        /// uses SealerEncoderPositions[0] for Y.
        /// </summary>
        public InstrumentError MoveSled(InstrumentSledLocation destination)
        {
            return ServiceOperation(()=>
            {
                EnsureSealerIsUp();
                EnsureSledIsReset();
                XMover.Goto(m_parameters.SledFreeXPos);
                m_analyser.SetRetryCounter(0);
                bool toSealer = destination == InstrumentSledLocation.Sealer;
                int xEncoder = destination == InstrumentSledLocation.Measurement ? m_parameters.MeasurementXEncoder : toSealer ? m_parameters.SealerXEncoder : m_parameters.BlockXEncoder;
                SledGoto(m_parameters.SledPositions[(int)destination].X, (ushort)xEncoder, m_parameters.SledPositions[(int)destination].Y,
                    toSealer ? m_parameters.SealerEncoderPositions[0] : m_parameters.BlockEncoderPositions[(int)destination]);
            }, "move sled");
        }

        /// <summary>
        /// Moves the sled by relative motor steps, clamped to X 1000 to 1150 and Y 1000 to 5300,
        /// with the corner Y &lt; 1600 and X &lt; 1050 kept off limits. From current X 1100, Y
        /// 2000, a request of (-80, -500) gives X 1020, Y 1500 inside the corner; since the old Y
        /// was at least 1600, Y is held at 1600. The clamped move still happens, and then
        /// m_sledBounds is thrown so the caller gets SledBounds.
        /// </summary>
        public InstrumentError MoveSled(int xSteps, int ySteps)
        {
            try
            {
                return ServiceOperation(() =>
                {
                    EnsureSealerIsUp();
                    EnsureSledIsReset();
                    int newXPos = (int)m_analyser.MotorGetPosition(XMover.Motor);
                    int newYPos = (int)m_analyser.MotorGetPosition(YMover.Motor);
                    const int xMinPosition = 1000; // [motor step]
                    const int xMaxPosition = 1150; // [motor step]
                    const int yMinPosition = 1000; // [motor step]
                    const int yMaxPosition = 5300; // [motor step]

                    int oldXPos = newXPos;
                    int oldYPos = newYPos;
                    newXPos += xSteps;
                    newYPos += ySteps;
                    bool isBoundingBoxExceeded = false;
                    if (newXPos < xMinPosition)
                    {
                        newXPos = xMinPosition;
                        isBoundingBoxExceeded = true;
                    }
                    if (newYPos < yMinPosition)
                    {
                        newYPos = yMinPosition;
                        isBoundingBoxExceeded = true;
                    }

                    if (newXPos > xMaxPosition)
                    {
                        newXPos = xMaxPosition;
                        isBoundingBoxExceeded = true;
                    }
                    if (newYPos > yMaxPosition)
                    {
                        newYPos = yMaxPosition;
                        isBoundingBoxExceeded = true;
                    }
                    const int xPositionCheck = 1050; // [motor step]
                    const int yPositionCheck = 1600; // [motor step]
                    if (newYPos < yPositionCheck && newXPos < xPositionCheck)
                    {
                        if (oldYPos >= yPositionCheck)
                        {
                            newYPos = yPositionCheck;
                            isBoundingBoxExceeded = true;
                        }
                        else if (xSteps < 0)
                        {
                            isBoundingBoxExceeded = true;
                            newXPos = Math.Min(xPositionCheck, oldXPos);
                        }
                        else
                        {
                            // Entering the corner from low Y with X not moving down is allowed and
                            // clears any clamp flag set above.
                            isBoundingBoxExceeded = false;
                        }
                    }
                    // X moves before Y.
                    XMover.Goto((ushort)newXPos);
                    YMover.Goto((ushort)newYPos);
                    if (isBoundingBoxExceeded)
                    {
                        CollectLogAndCheck();
                        // Thrown after the move, so the sled stands at the clamped position when
                        // SledBounds is returned.
                        throw m_sledBounds;
                    }
                }, "move sled");
            }
            catch (ArgumentOutOfRangeException exception)
            {
                // Only the shared marker instance is mapped to SledBounds; any other out-of-range
                // exception is rethrown.
                if (exception == m_sledBounds)
                {
                    return InstrumentError.SledBounds;
                }
                throw;
            }
        }

        public InstrumentError OpenClutch()
        {
            return ServiceOperation(()=>
            {
                Clutch.Reset();
            }, "open clutch");
        }

        public InstrumentError CloseClutch()
        {
            return ServiceOperation(()=>
            {
                // Closing needs a known clutch position; a DeviceException is turned into an error
                // result by ServiceOperation.
                if (!m_analyser.AppMovemIsPositionKnown(Clutch.AppMover))
                {
                    LogException("Clutch is not initialized correctly.");
                    throw new DeviceException(string.Empty);
                }
                Clutch.Goto(m_parameters.ClutchClosedPos);
            }, "close clutch");
        }

        public InstrumentError SealerHome()
        {
            return ServiceOperation(()=>
            {
                Sealer.Reset();
            }, "moving sealer up");
        }

        public InstrumentError MoveSealerToSealingPosition()
        {
            return ServiceOperation(()=>
            {
                SealerDown();
            }, "moving sealer down");
        }

        /// <summary>
        /// The heater reads in hundredths of a degree, so 6512 is returned as 65.12. temperature
        /// stays 0 on failure.
        /// </summary>
        public InstrumentError GetHeaterTemperature(InstrumentHeaterId heater, out double temperature)
        {
            lock (m_interfaceLock)
            {
                temperature = 0.0;
                try
                {
                    temperature = m_analyser.HeaterGetTemperature((HeaterId)heater) / 100.0;
                }
                catch (DeviceException)
                {
                    m_analyser.AddLogMalfunction("An unrecoverable exception has occurred.");
                    CollectLog(false);
                    return InstrumentError.Malfunction;
                }
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
                }
                catch (Exception)
                {
                    m_state = State.Failed;
                    throw;
                }
            }
            return InstrumentError.Success;
        }

        /// <summary>
        /// Outside the service program the name can be set only in Initialized or Ready and is then
        /// saved to the instrument; in the service program it is only changed in memory.
        /// </summary>
        public string Name
        {
            get
            {
                return m_parameters.InstrumentName;
            }
            set
            {
                lock (m_interfaceLock)
                {
                    if (!m_serviceProgram)
                    {
                        State entryState = m_state;
                        if (entryState != State.Initialized && entryState != State.Ready)
                        {
                            m_analyser.AddLogMalfunction("Instrument is not initialized properly when trying to set the name.");
                            CollectLog(false);
                            return;
                        }
                    }

                    m_parameters.SetName(value);
                    if (!m_serviceProgram)
                    {
                        try
                        {
                            SaveParameters();
                        }
                        catch (DeviceException)
                        {
                            OnDeviceException();
                        }
                        catch (DeviceFailure)
                        {
                            m_analyser.AddLogMalfunction("Instrument disconnected, setting the name failed.");
                            OnDeviceFailure();
                        }
                    }
                }
            }
        }
        #endregion

        #region Server methods

        /// <summary>
        /// Connected gives NotInitialized and a red LED, and Disconnected is left unchanged; any
        /// other state runs the start-up. That path checks the key, reloads settings, needs a
        /// closed lid, tests and resets the mechanics, sets Ready and runs the self checks. A lid
        /// opened during self checks returns LidOpened with the state Initialized; other self-check
        /// errors go through the DeviceException path, which tries to eject chips and leaves
        /// Failed.
        /// </summary>
        public InstrumentError StartUp()
        {
            InstrumentError res;
            lock (m_interfaceLock)
            {
                m_log.Clear();

                switch (m_state)
                {
                    case State.Connected:
                        try
                        {
                            m_analyser.SetLed(AnalyserConstant.LedColourRed);
                        }
                        catch (DeviceFailure)
                        { }
                        LogException("Instrument is not initialized when trying to start-up.");
                        res = InstrumentError.NotInitialized;
                        break;

                    case State.Disconnected:
                        // Leave the state as it is:
                        LogException("Instrument is disconnected when trying to start-up.");
                        res = InstrumentError.Disconnected;
                        break;

                    default:
                        // A break inside this try leaves the switch with res already set.
                        try
                        {
                            CheckKey();

                            m_analyser.AddProcessInfo("Starting up.");
                            CollectLog();
                            InitializeSettings();

                            if (!LidIsClosed())
                            {
                                res = OnLidOpen("starting up");
                                break;
                            }
                            m_analyser.SetLed(AnalyserConstant.LedColourYellow);
                            m_state = State.Initialized;

                            m_analyser.EnableXExit(m_settings.XRetriesEnabled != 0);

                            {
                                InstrumentError testResult = ClearAndTestSled();
                                if (testResult != InstrumentError.Success)
                                {
                                    res = testResult;
                                    break;
                                }
                            }

                            if (!Reset(true, true))
                            {
                                res = OnLidOpen("starting up");
                                break;
                            }
                            // PerformSelfChecks refuses to run unless the state is Ready.
                            m_state = State.Ready;

                            {
                                InstrumentError checkResult = PerformSelfChecks();
                                if (checkResult != InstrumentError.Success)
                                {
                                    if (checkResult == InstrumentError.LidOpened)
                                    {
                                        m_state = State.Initialized;
                                        res = OnLidOpen("starting up");
                                        break;
                                    }
                                    throw new DeviceException(string.Empty);
                                }
                            }
                            
                            m_analyser.AddProcessInfo("Start-up complete.");
                            res = CheckLog();
                        }
                        catch (DeviceException)
                        {
                            try
                            {
                                TryToEjectChips();
                            }
                            catch (DeviceFailure)
                            {
                                res = OnDeviceFailure();
                                break;
                            }
                            res = OnDeviceException();
                        }
                        catch (DeviceFailure)
                        {
                            res = OnDeviceFailure();
                        }
                        catch (Exception)
                        {
                            m_state = State.Failed;
                            throw;
                        }
                        break;
                }
            }
            return res;
        }

        public bool IsReady
        {
            get
            {
                return m_state == State.Ready;
            }
        }

		/// <summary>
		/// Runs the optics checks from Ready with a closed lid, after checking the session key.
		/// </summary>
		public InstrumentError PerformShortOC()
		{
            lock (m_interfaceLock)
			{
                if (m_state != State.Ready)
                {
                    LogException("Instrument is not initialized when trying to check optics.");
                    return InstrumentError.NotInitialized;
				}

                CollectLog();
                if(!EnsureLidIsClosed())
                {
                    return OnLidOpen("trying to run optics checks");
                }

                try
				{
                    CheckKey();
					CheckOptics();
                    return CheckLog();
				}
                catch (DeviceException)
                {
                    m_analyser.AddLogException("Optics checks failed.");
                    return OnDeviceException();
				}
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
				}
			}
		}

        /// <summary>
        /// Returns NotInitialized outside Ready without logging anything.
        /// </summary>
        public InstrumentError PerformEC()
        {
            lock (m_interfaceLock)
            {
                if (m_state != State.Ready)
                {
                    return InstrumentError.NotInitialized;
                }

                try
                {
                    CheckKey();
                    CollectLog();
                    CheckElectronics();
                    return CheckLog();
                }
                catch (DeviceException)
                {
                    m_analyser.AddLogMalfunction("Electronics checks failed.");
                    return OnDeviceException();
                }
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
                }
            }
        }

        /// <summary>
        /// From Ready, runs the electronics checks, then drives each actuator to its working
        /// position and back while checking the sensors, runs the optics checks over the
        /// measurement position and compares sealer and chassis temperatures. PerformEC and
        /// PerformShortOC take the same interface lock again, which the re-entrant lock allows.
        /// </summary>
        public InstrumentError PerformSelfChecks()
        {
            lock (m_interfaceLock)
            {
                if (m_state != State.Ready)
                {
                    return InstrumentError.NotInitialized;
                }

                try
                {
                    CheckKey();
                    m_analyser.AddProcessInfo("Performing self checks.");

                    {
                        InstrumentError error = PerformEC();
                        if (error != InstrumentError.Success)
                        {
                            return error;
                        }
                    }

                    if (!EnsureLidIsClosed())
                    {
                        return OnLidOpen("trying to run self checks");
                    }

                    m_analyser.AddLogDetail("Checking movements.");
                    // At rest neither the sealer down nor the pusher up sensor may be sensing.
                    if (m_analyser.BinarySensorIsSensing(m_sealerDownSensor))
                    {
                        m_analyser.AddLogMalfunction("Sealer down sensor failure.");
                        throw new DeviceException(string.Empty);
                    }
                    if (m_analyser.BinarySensorIsSensing(m_pusherUpSensor))
                    {
                        m_analyser.AddLogMalfunction("Pusher up sensor failure.");
                        throw new DeviceException(string.Empty);
                    }

                    m_analyser.MotorSetHoldPower(m_sealer.Motor, 100);
                    m_analyser.ToSealingSensor(m_parameters.SealingPos);
                    m_analyser.Delay(200);
                    m_sealer.Reset();
                    m_analyser.ToPushPosition(m_parameters.PushingPos);
                    m_analyser.Delay(200);
                    m_pusher.Reset();
                    m_clutch.Goto(m_parameters.ClutchClosedPos);
                    m_analyser.Delay(400);
                    m_clutch.HomeAndCheck();
                    m_analyser.RequestEmissionFilter(4);
                    m_analyser.Delay(200);
                    m_emissionFilter.HomeAndCheck();
                    EmissionFilterReset();
                    m_analyser.RequestExcitationFilter(4);
                    m_analyser.Delay(200);
                    m_excitationFilter.HomeAndCheck();
                    ExcitationFilterReset();

                    EnsureChipSensorIsMissing();
                    m_yMover.Goto(m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Peltier].Y);
                    m_xMover.Goto(m_parameters.SledFreeXPos);
                    // Measurement position in X with its encoder, and in Y three chip distances,
                    // that is 594 steps, past the measurement position, using the last block
                    // encoder entry.
                    m_analyser.SledGoto(m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Measurement].X + 65536u * m_parameters.MeasurementXEncoder,
                        m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Measurement].Y + 3u * ChipDistance + 65536u * m_parameters.BlockEncoderPositions[m_parameters.BlockEncoderPositions.Length - 1]);
                    Thread.Sleep(100);
                    m_xMover.Goto(FreeXPosition);

                    {
                        InstrumentError error = PerformShortOC();
                        // The sled goes back even when the optics check failed.
                        GetChipsOut(false);
                        if (error != InstrumentError.Success)
                        {
                            return error;
                        }
                    }

                    m_analyser.AddLogDetail("Checking sealer temperature.");
                    // Sealer is read in hundredths of a degree and chassis in tenths, and the limit
                    // is in hundredths, so all are converted to degrees.
                    double diff = m_analyser.HeaterGetTemperature(HeaterId.Sealer)/100.0
                        - m_analyser.TempControlGetTemperature()/10.0;
                    // With the sealer at 6500 (65.00 degrees) and the chassis at 235 (23.5
                    // degrees), the difference is 41.5; a limit setting of 5000 allows up to 50
                    // degrees.
                    if (Math.Abs(diff) > m_settings.SealerChassisDifference/100.0)
                    {
                        m_analyser.AddLogMalfunction("Excessive difference between sealer and chassis temperatures: " + 
                            diff.ToString("f2") + ".");
                        throw new DeviceException(string.Empty);
                    }

                    m_analyser.AddProcessInfo("Self checks complete.");
                    return CheckLog();
                }
                catch (DeviceException)
                {
                    m_analyser.AddLogException("Self checks failed.");
                    return OnDeviceException();
                }
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
                }
            }
        }

        /// <summary>
        /// A DeviceException reads the sensor once more and returns that reading after marking the
        /// instrument failed; a second exception is not caught here. A DeviceFailure reports the
        /// lid as open.
        /// </summary>
        public bool IsLidClosed()
        {
            lock (m_interfaceLock)
            {
                try
                {
                    return LidIsClosed();
                }
                catch (DeviceException)
                {
                    bool result = LidIsClosed();
                    OnDeviceException();
                    return result;
                }
                catch (DeviceFailure)
                {
                    OnDeviceFailure();
                    return false;
                }
            }
        }

        /// <summary>
        /// Same retry as IsLidClosed, returning Success for a closed lid and LidOpened otherwise.
        /// </summary>
        public InstrumentError CheckLid()
        {
            lock (m_interfaceLock)
            {
                try
                {
                    if (LidIsClosed())
                    {
                        return InstrumentError.Success;
                    }
                }
                catch (DeviceException)
                {
                    bool result = LidIsClosed();
                    OnDeviceException();
                    if (result)
                    {
                        return InstrumentError.Success;
                    }
                }
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
                }
            }
            return InstrumentError.LidOpened;
        }

        /// <summary>
        /// From Ready with a closed lid, switches to Running so Stop can interrupt, checks that all
        /// chips are present and then reads their barcodes. When a chip is missing no barcode is
        /// read and every defined flag stays false. A stop ejects the chips and returns Stopped,
        /// with a green LED if the log shows no error. Otherwise the Y axis is homed again and its
        /// encoder home renewed.
        /// </summary>
        public InstrumentError ReadBarcodes(chip_barcodes bc)
        {
            lock (m_interfaceLock)
            {
                m_log.Clear();
                if (m_state != State.Ready)
                {
                    LogException("Instrument is not initialized when trying to read barcodes.");
                    return InstrumentError.NotInitialized;
                }

                try
                {
                    CollectLog();
                    if (!EnsureLidIsClosed())
                    {
                        return OnLidOpen("trying to read barcodes");
                    }
                    CheckKey();

                    // Reading barcodes counts as activity, so sleep is pushed back three hours.
                    UpdateSleepTime();
                    m_analyser.AddProcessInfo("Starting chip barcode reading.");
                    m_analyser.SetLed(AnalyserConstant.LedColourYellow);
                    m_state = State.Running;

                    foreach (chip_barcode entry in bc.bc_tab)
                    {
                        entry.defined = false;
                    }

                    if(!VisitPeltier())
                    {
                        return InstrumentError.MechanicalFailure;
                    }

                    m_analyser.SetRetryCounter(0);
                    m_analyser.AddProcessInfo("Checking chip presence.");
                    if (CheckChips(bc.bc_tab) && m_state == State.Running)
                    {
                        // CheckChips has moved Y past the chips, so the chip sensor must be clear
                        // here.
                        if (m_analyser.BinarySensorIsSensing(m_chipSensor))
                        {
                            m_analyser.AddLogException("Chip sensor is damaged or blocked.");
                            throw new DeviceException(string.Empty);
                        }

                        m_analyser.SetRetryCounter(0);
                        m_analyser.AddProcessInfo("Reading barcodes.");
                        ReadBarcodes(bc.bc_tab);
                    }

                    CollectLog();
                    // IsStopped leaves the state Ready whether or not a stop was requested.
                    if (IsStopped())
                    {
                        m_analyser.AddProcessInfo("Barcode reading interrupted.");
                        GetChipsOut(false);

                        if (CheckLog() == InstrumentError.Success)
                        {
                            m_analyser.SetLed(AnalyserConstant.LedColourGreen);
                        }
                        return InstrumentError.Stopped;
                    }
                    m_xMover.Goto(FreeXPosition);
                    // Y is run toward FreeYPosition - 350, that is 1050, before its home is
                    // checked and its encoder home measured again.
                    m_analyser.MoverRunObserving(m_yMover.AppMover, FreeYPosition - 350);
                    m_yMover.HomeAndCheck();
                    DetermineYEncoderHome();

                    m_analyser.AddProcessInfo("Barcode reading complete.");
                    return CheckLog();
                }
                catch (DeviceException)
                {
                    try
                    {
                        TryToEjectChips();
                    }
                    catch (DeviceFailure)
                    {
                        return OnDeviceFailure();
                    }
                    return OnDeviceException();
                }
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
                }
                catch (Exception)
                {
                    m_state = State.Failed;
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs one assay from Ready with a closed lid: sends the program after the fixed prefix,
        /// runs checks, starts it, waits in PollAssay and turns the event log into results. A stop
        /// ejects the chips and returns Stopped, or Failed for a stop during a standby assay. A
        /// DeviceException leaves Failed after an eject attempt, and a DeviceFailure leaves
        /// Disconnected. The single-round loop and the Stopped label give every path one exit.
        /// </summary>
        public InstrumentError RunAssay(node assay, assay_result results)
        {
            InstrumentError res;
            lock (m_interfaceLock)
            {
                results.result_list = new List<result>();
                // ProcessResults builds run-id strings through this converter.
                m_analyser.RunIdToString = results.assay_run_id_string;
                m_log.Clear();

                if (m_state != State.Ready)
                {
                    LogException("Instrument is not initialized when trying to run an assay.");
                    res = InstrumentError.NotInitialized;
                    goto Stopped;
                }

                CollectLog();
                if (!EnsureLidIsClosed())
                {
                    res = OnLidOpen("trying to run an assay");
                    goto Stopped;
                }
                m_state = State.Running;
                for (; ; ) // Single round loop for handling the assay, to ensure correct state handling:
                {
                    try
                    {
                        CheckKey();
                        m_analyser.SetLed(AnalyserConstant.LedColourYellow);

                        // Read chassis - chip holder temperature diff to ensure proper read of both:
                        for (int tempCount = 0; tempCount < 10; tempCount++)
                        {
                            m_analyser.TempControlGetTemperature();
                        }
                        m_analyser.TempControlEnable(true);
                        
                        // Clear all after existing instructions:
                        m_analyser.AssayClearAt(m_assayPos);

                        m_assayParser.WaitMeasTemp = m_waitMeasTemp;
                        m_assayParser.CheckMeasTemp = m_monitorMeasTemp;
                        m_analyser.HeaterSetMeasTempCheck(m_monitorMeasTemp);
                        m_analyser.SetRetryCounter(0);
                        m_analyser.UpdateTime();
                        m_startOfRun = new Entry(m_analyser.Identifier, 0, 0, "Preparing assay run.");
                        m_startOfRun.Class = ExceptionClass.ProcessInfo;
                        m_analyser.Log.Add(m_startOfRun);

                        m_analyser.AddProcessInfo("Sending assay to instrument.");
                        uint runId0 = 0;
                        uint runId1 = 0;
                        results.assay_run_id_int(out runId0, out runId1);
                        // Run-id halves are logged by the program itself, so ProcessResults can
                        // tie the log entries to this run.
                        m_assay.AddLogInfo(Analyser.RunId0Code, runId0); // Begin marker for the assay run-id at the log.
                        m_assay.AddLogInfo(Analyser.RunId1Code, runId1); // End marker for the assay run-id at the log.
                        try
                        {
                            // Waking restores the standby targets saved by the last standby assay,
                            // all zeros before any such assay.
                            if (m_isSleeping)
                            {
                                m_isSleeping = false;
                                SetTargetTemps(m_standbyTemps);
                            }
                            // The chassis target, which SetTargetTemps never applies, is handed to
                            // the parser.
                            m_assayParser.TargetTemperatures[5] = m_standbyTemps[5];
                            // Begin logging the sealer temperature
                            try
                            {
                                m_logSealerTemp = true;

                                m_assayParser.SealedPositions = m_sealedPositions;
                                // The sealed positions are handed to this parse only and are not
                                // reused by later runs.
                                m_sealedPositions = null;
                                m_assayParser.Parse(m_analyser, assay, runId0, runId1, m_lidCheckEnabled, StartSealer);
                            }
                            finally
                            {
                                // Stop logging the sealer temperature.
                                m_logSealerTemp = false;
                            }
                            // A standby assay's targets become the new standby targets for the
                            // next wake-up.
                            if (m_assayParser.StandBy)
                            {
                                Array.Copy(m_assayParser.TargetTemperatures, m_standbyTemps, m_standbyTemps.Length);
                            }
                        }
                        catch
                        { 
                            // Any error while preparing or parsing marks the instrument Failed and
                            // switches the sealer off before the exception reaches the handlers
                            // below.
                            m_state = State.Failed;
                            try
                            {
                                m_analyser.HeaterEnable((ushort)HeaterId.Sealer, false);
                            }
                            catch (DeviceFailure)
                            { }
                            throw;
                        }

                        // Standby assays and incomplete hardware skip the electronics and optics
                        // checks.
                        if (!m_assayParser.StandBy && m_isHwComplete)
                        {
                            CheckElectronics();
                            CheckOptics();
                        }

                        if (m_assayParser.IsSealing)
                        {
                            m_xMover.Goto(FreeXPosition);
                            m_analyser.AddProcessInfo("Sealing time: " + m_assayParser.SealingTime.ToString("f1") + " seconds.");
                            m_analyser.HeaterSetErrorLimit(HeaterId.Sealer, m_settings.SealerTempErrorLimit);
                        }
                        else
                        {
                            m_analyser.HeaterEnable((ushort)HeaterId.Sealer, false);
                        }

                        if (m_state == State.Running) // Possibility to stop before the actual assay start:
                        {
                            m_analyser.AddProcessInfo("Starting assay run.");
                            if (!m_assayParser.StandBy)
                            {
                                // Increment run counter if it is not a stand-by assay:
                                SetRunCounter(GetRunCounter() + 1);
                            }

                            m_assay.Start();
                            // PollAssay checks the session key on every read here.
                            if (!PollAssay(true))
                            {
                                throw m_analyser.DisconnectedException;
                            }
                            CheckKey();
                            UpdateSleepTime();
                        }

                        // The sealer is switched off after every run, stopped or not, and the
                        // motor parameters are set again.
                        m_analyser.HeaterEnable((ushort)HeaterId.Sealer, false);
                        
                        m_pusher.SetMotorParameters();
                        m_sealer.SetMotorParameters();

                        // Resets the state to Ready; the result only decides which branch follows.
                        bool isStopped = IsStopped();
                        CollectLog();
                        m_analyser.AddProcessInfo(isStopped ? "Assay run interrupted." : "Assay run finished.");
                        if (isStopped)
                        {
                            TryToEjectChips();
                            CollectLogAndCheck();
                            
                            // Last possibilty to report OK if it is a pure abortion:
                            if (CheckLog() == InstrumentError.Success)
                            {
                                if (m_assayParser.StandBy)
                                {
                                    // A stop during a standby assay is treated as a failure even
                                    // with a clean log.
                                    m_analyser.AddLogFailure("InstrumentServer.Stop called during a standby assay.");
                                    m_analyser.SetLed(AnalyserConstant.LedColourRed);
                                    m_state = State.Failed;
                                }
                                else
                                {
                                    m_analyser.SetLed(AnalyserConstant.LedColourGreen);
                                }
                                AddIdleInfo();
                                return InstrumentError.Stopped;
                            }
                            AddIdleInfo();
                            return OnDeviceException();
                        }
                        CheckKey();
                        // The expected count comes from the parser; a mismatch is logged and shows
                        // up in the CheckLog result below.
                        ProcessResults(m_assayParser.ResultCount, results);
                        InstrumentError checkresult = CheckLog();
                        if (checkresult == InstrumentError.Success)
                        {
                            GetChipsOut(false);
                            m_analyser.SetLed(AnalyserConstant.LedColourGreen);
                        }
                        else
                        {
                            // With errors in the log the chips are ejected only when
                            // AutoEjectOnError allows it.
                            TryToEjectChips();
                        }
                        AddIdleInfo();
                        return checkresult;
                    }
                    catch (DeviceException)
                    {
                        UpdateSleepTime();
                        m_analyser.AddProcessInfo("Assay run interrupted.");
                        // Failed is set under m_stopLock so it cannot interleave with a concurrent
                        // Stop.
                        lock (m_stopLock)
                        {
                            m_state = State.Failed;
                        }
                        try
                        {
                            m_analyser.HeaterEnable((ushort)HeaterId.Sealer, false);
                            TryToEjectChips();
                        }
                        catch (DeviceFailure)
                        {
                            res = OnDeviceFailure();
                            goto Stopped;
                        }
                        AddIdleInfo();
                        res = OnDeviceException();
                    }
                    catch (DeviceFailure)
                    {
                        lock (m_stopLock)
                        {
                            m_state = State.Disconnected;
                        }
                        res = OnDeviceFailure();
                    }
                    catch (Exception)
                    {
                        m_state = State.Failed;
                        throw;
                    }
                    break; // Single round, indeed...
                } // End of single round loop, to allow using Stopped label:
            }

        Stopped:
            return res;
        }

        /// <summary>
        /// From Ready, moves the chips out with lid checks; an open lid at either check gives
        /// LidOpened. The LED goes green only if CheckLog left the state Ready.
        /// </summary>
        public InstrumentError EjectChips()
        {
            lock (m_interfaceLock)
            {
                if (m_state != State.Ready)
                {
                    LogException("Instrument is not initialized when trying to eject chips.");
                    return InstrumentError.NotInitialized;
                }
                try
                {
                    if (!LidIsClosed() || !GetChipsOut(true))
                    {
                        return OnLidOpen("trying to eject chips");
                    }

                    InstrumentError result = CheckLog();
                    if (m_state == State.Ready)
                    {
                        m_analyser.SetLed(AnalyserConstant.LedColourGreen);
                    }
                    return result;
                }
                catch (DeviceException)
                {
                    return OnDeviceException();
                }
                catch (DeviceFailure)
                {
                    return OnDeviceFailure();
                }
            }
        }

        /// <summary>
        /// Takes only m_stopLock, so it works while another thread holds the interface lock in
        /// RunAssay, ReadBarcodes or Connect. Only Running changes, to Stopping; setting m_measTick
        /// ends a blocking wait at once so the running loop sees the new state.
        /// </summary>
        public void Stop()
        {
            lock (m_stopLock)
            {
                if (m_state == State.Running)
                {
                    m_state = State.Stopping;
                    m_measTick.Set();
                }
            }
        }

        /// <summary>
        /// True when the analyser has been used and the connection is lost.
        /// </summary>
        public bool NeedsDisposing
        {
            get
            {
                lock (m_interfaceLock)
                {
                    return m_analyser.IsAccessed && m_state == State.Disconnected;
                }
            }
        }

        IAnalyser InstrumentInterface.Device
        {
            get { return Device; }
        }

        /// <summary>
        /// Read without a lock, so the value can change right after it is returned.
        /// </summary>
        public State InstrumentState
        {
            get
            {
                return m_state;
            }
        }

        #endregion

    }
}
