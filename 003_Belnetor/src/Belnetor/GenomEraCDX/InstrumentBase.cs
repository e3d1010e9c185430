/*
 * Drives an analyser instrument through its Analyser connection: it connects mover devices and
 * sensors, pushes settings and calibration to the firmware, stores calibration parameters in
 * device memory as CRC-checked blocks, runs a sled movement self test, and creates session keys
 * and service password pairs. Two background threads run for the object's life: one drains queued
 * log entries to the logger and an optional monitor, and the other writes the sealer temperature
 * when a three-second timer wakes it and m_logSealerTemp is set. m_analyser must be assigned
 * before the public operations run. ConnectService is expected before InitializeSettings, which
 * uses the mover objects it creates, and a service connection supplies the storage base and size
 * that LoadParameters and SaveParameters use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Security.Cryptography;

using RemoteInstruments;
using FTD2XX_NET;


using Belnetor.GenomEraCDX;
using Belnetor.CylaRex;

namespace Belnetor.GenomEraCDX
{
    public class InstrumentBase : IDisposable
	{
		/// <summary>
		/// Passed to HeaterSetMaxWaitTime for the sealer only when connected as a service program.
		/// </summary>
		public const ushort MaxSealerWaitTime = 80;
		public const ushort MediumSealerWaitTime = 200;
		public const ushort ShortSealerWaitTime = 200;

        #region Constructor

        /// <summary>
        /// Both threads start here and run from construction on, even before m_analyser is
        /// assigned; each blocks on its event until signalled. The timer first fires after 3000 ms
        /// and then every 3000 ms.
        /// </summary>
        public InstrumentBase()
		{
			this.logProcessor = new Thread(this.LogProcessor);
			logProcessor.Start();

			sealerLogger = new Thread(this.SealerLogger);
			sealerLogger.Priority = ThreadPriority.Highest;
			sealerLogger.Start();

			sealerTimer = new System.Threading.Timer(this.SealerTick, null, 3000, 3000);
        }

        /// <summary>
        /// The finalizer runs the same shutdown path as Dispose, including the thread joins,
        /// because Dispose(Boolean) does not branch on its argument.
        /// </summary>
        ~InstrumentBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The order of steps matters. The timer is disposed first so no tick can signal the sealer
        /// thread afterwards. The sealer thread is then stopped, woken and joined before the
        /// analyser is disposed. Only after m_analyser is nulled is the log thread woken, because
        /// LogProcessor returns only when it finds m_analyser null. Each step nulls its field, so a
        /// second call does nothing more.
        /// </summary>
        protected virtual void Dispose(Boolean explicitly)
        {
            if (sealerTimer != null)
            {
                sealerTimer.Dispose();
                sealerTimer = null;
            }

            if (sealerLogger != null)
            {
                sealerLoggerActive = false;
                // Wakes the sealer thread so it sees sealerLoggerActive false and leaves its loop;
                // without this Set the Join would wait for a timer tick that no longer comes.
                sealerEvent.Set();
                sealerLogger.Join();
                sealerLogger = null;
            }

            if (this.m_analyser != null)
            {
                this.m_analyser.Dispose();
                this.m_analyser = null;
            }

            if (logProcessor != null)
            {
                // LogProcessor exits on this wake only because m_analyser was nulled just above;
                // entries still queued at that point are not forwarded.
                logEvent.Set();
                logProcessor.Join();
                logProcessor = null;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indexed by (int)InstrumentParameters.MotorIndex; ConnectService fills the slots, and
        /// they stay null before it runs.
        /// </summary>
        public MoverDevice[] Movers
        {
            get { return m_movers; }
        }

        public Analyser Device
        {
			get { return this.m_analyser; }
        }

        public EventLog Log
        {
            get { return this.m_log; }
        }

        /// <summary>
        /// Write-only; LogProcessor copies the current value into a local before each use, so
        /// replacing or clearing it from another thread takes effect from the next entry.
        /// </summary>
        public ILogMonitor LogMonitor
        {
            set { this.logMonitor = value; }
        }

        public InstrumentParameters Parameters
        {
            get { return this.m_parameters; }
        }

        public InstrumentSettings Settings
        {
            get { return this.m_settings; }
        }

        /// <summary>
        /// The sensor numbers below are zero until ConnectService reads them from the device.
        /// </summary>
        public ushort LidSensor
		{
			get { return m_lidSensor; }
		}

        public ushort ChipSensor
        {
            get { return m_chipSensor; }
        }

        public ushort EmissionIdSensor
        {
            get { return m_emissionIdSensor; }
        }

        public ushort SealerDownSensor
		{
			get { return this.m_sealerDownSensor; }
		}
		public ushort PusherUpSensor
		{
			get { return this.m_pusherUpSensor; }
		}
		public ushort ExcitationHomeSensor
		{
			get { return this.m_excitHomeSensor; }
		}
		public ushort ExcitationSensor
        {
			get { return this.m_excitationSensor; }
        }

        /// <summary>
        /// The mover properties are null until ConnectService creates them.
        /// </summary>
        public MoverDevice EmissionFilter
		{
			get { return this.m_emissionFilter; }
		}
		public MoverDevice ExcitationFilter
		{
			get { return this.m_excitationFilter; }
		}
		public MoverDevice Clutch
        {
			get { return this.m_clutch; }
        }
        public MoverDevice Sealer
		{
			get { return this.m_sealer; }
		}
		public MoverDevice Pusher
		{
			get { return this.m_pusher; }
		}
		public MoverDevice XMover
		{
			get { return this.m_xMover; }
		}
		public MoverDevice YMover
		{
			get { return this.m_yMover; }
		}

		/// <summary>
		/// Write-only. Null is accepted, and any other array must have exactly four entries,
		/// otherwise an ApplicationException is thrown before the field changes.
		/// </summary>
		public bool[] SealedPositions
        {
            set
            {
                if (value != null && value.Length != 4)
                {
                    throw new ApplicationException("Incorrect number of sealing positions (" + value.Length.ToString() + ") specified.");
                }
                this.m_sealedPositions = value;
            }
        }

        #endregion

        #region Protected fields

        protected readonly InstrumentParameters m_parameters = new InstrumentParameters();
        protected readonly InstrumentSettings m_settings = new InstrumentSettings();

        protected readonly StringBuilder m_name = new StringBuilder();

        /// <summary>
        /// Disposed and nulled by Dispose. The log thread treats null as its signal to stop, while
        /// the sealer thread and every device method dereference it.
        /// </summary>
        protected Analyser m_analyser;
        /// <summary>
        /// Read from the device by ConnectService in service mode. Every parameter block address is
        /// an offset from m_storageBase, and CheckParameterBounds compares offsets against
        /// m_storageSize.
        /// </summary>
        protected uint m_storageBase;
        protected uint m_storageSize;
        /// <summary>
        /// Set by LoadSerial, which also copies it into the analyser and the parameters;
        /// CalculateKey mixes it into the session key.
        /// </summary>
        protected uint m_serialNumber;
        /// <summary>
        /// Session key written to the device by ConnectService; CheckKey compares device keys
        /// against it.
        /// </summary>
        protected uint m_sessionKey;
        /// <summary>
        /// Remembered from ConnectService so that InitializeSettings applies the service-only
        /// sealer wait time.
        /// </summary>
        protected bool m_serviceProgram;

        protected IGenomeraLog m_logger;

        protected readonly EventLog m_log = new EventLog();
        private ILogMonitor logMonitor;

        /// <summary>
        /// One slot per MotorIndex value, sized from the enum's member count.
        /// </summary>
        protected MoverDevice[] m_movers = new MoverDevice[Enum.GetValues(typeof(InstrumentParameters.MotorIndex)).Length];

        protected MoverDevice m_emissionFilter;
		protected MoverDevice m_excitationFilter;
        protected MoverDevice m_clutch;
        protected MoverDevice m_sealer;
        protected MoverDevice m_pusher;
        protected MoverDevice m_xMover;
        protected MoverDevice m_yMover;

        protected ushort m_chipSensor;
        protected ushort m_lidSensor;
		protected ushort m_emissionIdSensor;
		protected ushort m_sealerDownSensor;
		protected ushort m_pusherUpSensor;
        protected ushort m_excitHomeSensor;
        protected ushort m_excitationSensor;

		protected AssayParser m_assayParser;

        /// <summary>
        /// If <c>True</c> sealer's temperature is written to log with high frequency.
        /// </summary>
        protected bool m_logSealerTemp = false;

        /// <summary>
        /// Either null or four entries, as enforced by the SealedPositions setter.
        /// </summary>
        protected bool[] m_sealedPositions = null;

        #endregion

        #region CRC algorithm

        /// <summary>
        /// Shared running CRC. LoadBlock starts and feeds it, CheckCrc reads it and SaveBlock
        /// restarts it, so block loads and saves must not interleave on this object.
        /// </summary>
        private readonly Crc crc = new Crc(0xFFFF);
        #endregion

        #region Private fields

        /// <summary>
        /// Multiplier and addend used by GetPassword.
        /// </summary>
        private const ulong CryptoPrime0 = 3528473905;
        private const ulong CryptoPrime1 = 2095982407;

        /// <summary>
        /// Storage layout as offsets from m_storageBase: the 12-byte serial block at 0, the 32-byte
        /// base block at 12, then parameter blocks 1 to 7 back to back, each ending in a two-byte
        /// CRC. Block 1 therefore starts at 12 + 32 = 44. Changing any block size moves every later
        /// block, so data stored with the old layout no longer lines up.
        /// </summary>
        private const UInt16 ParamBlock1Addr = BaseBlockAddr + BaseBlockSize;
        /// <summary>
        /// Four bytes per sled position, plus 2 each for PushingPos, SealingPos, SledFreeXPos and
        /// the CRC. With 6 sled positions, for example, this is 6*4 + 8 = 32 bytes and block 2
        /// would start at 76.
        /// </summary>
        private static readonly UInt16 ParamBlock1Size = (UInt16)(Enum.GetValues(typeof(InstrumentParameters.SledPositionIndex)).Length * 4 + 2 + 2 + 2 + 2);

        private static readonly UInt16 ParamBlock2Addr = (UInt16)(ParamBlock1Addr + ParamBlock1Size);
        private static readonly UInt16 ParamBlock2Size = 36;

        private static readonly UInt16 ParamBlock3Addr = (UInt16)(ParamBlock2Addr + ParamBlock2Size);
        private static readonly UInt16 ParamBlock3Size = 26;

        private static readonly UInt16 ParamBlock4Addr = (UInt16)(ParamBlock3Addr + ParamBlock3Size);
        private static readonly UInt16 ParamBlock4Size = 32;

        private static readonly UInt16 ParamBlock5Addr = (UInt16)(ParamBlock4Addr + ParamBlock4Size);
        private static readonly UInt16 ParamBlock5Size = 38;

        private static readonly UInt16 ParamBlock6Addr = (UInt16)(ParamBlock5Addr + ParamBlock5Size);
        private static readonly UInt16 ParamBlock6Size = 26;

        private static readonly UInt16 ParamBlock7Addr = (UInt16)(ParamBlock6Addr + ParamBlock6Size);
        private static readonly UInt16 ParamBlock7Size = 18;

        private static readonly object settingsLock = new Object();

        #endregion

        #region Private methods

    	/// <summary>
    	/// Payload length of block 7 before its CRC: 16 + CrcSize = 18 = ParamBlock7Size.
    	/// </summary>
    	private const UInt16 ReservedParamSize = 16;
		/// <summary>
		/// Holds three four-byte copies of the serial number, read by LoadSerial.
		/// </summary>
		private const UInt16 SerialBlockSize = 12;
		private const UInt16 CrcSize = 2;
		private const UInt16 BaseBlockAddr = SerialBlockSize;
		private const UInt16 NameLength = 20;
        private const UInt16 BaseBlockSize = 32;

        /// <summary>
        /// Offsets are relative to m_storageBase. With a storage size of 256, a 38-byte block at
        /// offset 220 ends at 258 and is rejected. The UInt16 sum is computed as int, so it cannot
        /// wrap.
        /// </summary>
        private void CheckParameterBounds(UInt16 address, UInt16 size)
        {
            if (address + size > m_storageSize)
            {
				this.m_analyser.AddLogFailure("Parameter memory overflow has occurred.");
            	throw new DeviceException("");
            }
        }

        /// <summary>
        /// Reads the whole block, CRC included, into m_analyser.MemoryBlock and runs the CRC over
        /// every byte except the last two. The caller then consumes the payload field by field from
        /// the front of MemoryBlock and calls CheckCrc once only the stored CRC remains.
        /// </summary>
        private void LoadBlock(UInt16 address, UInt16 size)
        {
			CheckParameterBounds(address, size);
			m_analyser.ReadMemory(m_storageBase + address, size);

        	crc.Start();
			for (Int32 k = 0; k < size - CrcSize; ++k)
            {
				crc.AddByte(m_analyser.MemoryBlock[k]);
            }
        }

        /// <summary>
        /// Reads the next UInt16 from the front of MemoryBlock as the stored CRC, so the result is
        /// right only after every payload byte has been consumed. It compares that against the
        /// value computed by the preceding LoadBlock.
        /// </summary>
        private bool CheckCrc()
        {
			UInt16 crcValue;
        	InstrumentParameters.FromList(m_analyser.MemoryBlock, out crcValue);
        	return crc.Value == crcValue;
        }

        /// <summary>
        /// Takes the payload already assembled in MemoryBlock, computes its CRC, appends it and
        /// writes payload plus CRC at the block's offset. The payload must be exactly the block
        /// size minus 2 so that LoadBlock's CRC range covers the same bytes.
        /// </summary>
        private void SaveBlock(UInt16 address)
        {
            CheckParameterBounds(address, (UInt16)m_analyser.MemoryBlock.Count);

        	crc.Start();
            foreach (Byte value in m_analyser.MemoryBlock)
            {
				crc.AddByte(value);
            }

			InstrumentParameters.ToList(m_analyser.MemoryBlock, crc.Value);
			m_analyser.WriteMemory(m_storageBase + address, m_analyser.MemoryBlock);
		}

		#region Log forwarding

        /// <summary>
        /// Signalled by ForwardLog and Dispose. Being auto-reset, several Sets before a wait
        /// collapse into one wake, which loses nothing because each wake drains the whole queue.
        /// </summary>
        private readonly AutoResetEvent logEvent = new AutoResetEvent(false);

        /// <summary>
        /// Runs on its own thread for the object's life. Each wake either ends the thread, if
        /// m_analyser is null, or drains logStream oldest first, sending each entry's text to the
        /// logger at a level chosen by its class and then to the monitor.
        /// </summary>
        private void LogProcessor()
        {
            while (true)
            {
				logEvent.WaitOne();
                if (this.m_analyser == null)
                {
                    return;
                }

                while (this.logStream.Count > 0)
                {
					EventLog.Entry entry;

					// Only the removal is locked. ToString, the logger and the monitor run outside
					// the lock, so ForwardLog is not held up by slow logging.
					lock(this.logStream)
					{
						entry = this.logStream[0];
						this.logStream.RemoveAt(0);
					}

					String message = entry.ToString();

					// Failure, Malfunction and Exception go to Error, Incident to Warn,
					// ProcessInfo to Info, and any other class to Debug.
					switch(entry.Class)
					{
						case EventLog.ExceptionClass.Failure:
						case EventLog.ExceptionClass.Malfunction:
						case EventLog.ExceptionClass.Exception:
							// m_logger must be set by the time entries are forwarded, since this
							// thread uses it without a null check.
							this.m_logger.Error(message);
							break;
						case EventLog.ExceptionClass.Incident:
							this.m_logger.Warn(message);
							break;
						case EventLog.ExceptionClass.ProcessInfo:
							this.m_logger.Info(message);
							break;
						default:
							this.m_logger.Debug(message);
							break;
					}

					ILogMonitor monitor = logMonitor;
            		if (monitor != null)
            		{
                		monitor.HandleLogEntry(message);
              		}
                }
            }
        }

        #endregion

        #region Sealer's temperature

		private Thread sealerLogger = null;
		private Boolean sealerLoggerActive = true;
		private readonly AutoResetEvent sealerEvent = new AutoResetEvent(false);

		private System.Threading.Timer sealerTimer = null;

		/// <summary>
		/// Timer callback every three seconds. It wakes the logger thread only while high-frequency
		/// sealer logging is on; otherwise the logger stays idle.
		/// </summary>
		private void SealerTick(Object state)
		{
			if (this.m_logSealerTemp)
			{
				this.sealerEvent.Set();
			}
		}

		/// <summary>
		/// Loops on sealerEvent. It ends when Dispose clears sealerLoggerActive or when the
		/// analyser reports a bad status, and otherwise logs the sealer temperature if logging is
		/// still enabled. Any exception ends the thread and is logged as an exception.
		/// </summary>
		private void SealerLogger()
		{
			try
			{
				while(true)
				{
					this.sealerEvent.WaitOne();
					if (!sealerLoggerActive || !m_analyser.IsStatusOk)
					{
						break;
					}

					if (this.m_logSealerTemp)
					{
						// The raw reading is divided by 100 and shown with two decimals, so 8537
						// becomes 85.37.
						this.m_analyser.AddLogDetail("Sealer temperature: " +
							   (m_analyser.HeaterGetTemperature(HeaterId.Sealer) / 100.0).ToString("f2"));
					}
				}
			}
			catch(Exception e)
			{
				this.m_analyser.AddLogException("SealerLogger thread was terminated by exception: " + e.Message);
			}
		}

		#endregion

		#endregion

		#region Log auto forwarding

        /// <summary>
        /// Queue between ForwardLog, which adds, and the LogProcessor thread, which removes; both
        /// lock on the list itself.
        /// </summary>
        private List<EventLog.Entry> logStream = new List<EventLog.Entry>();
        private Thread logProcessor = null;

        #endregion

        #region Device management

		/// <summary>
		/// Adds the serial number and a time count (seconds + 60*minute + 3600*hour + 86400*day),
		/// then the month XORed with a random value from 0 to 254 and shifted into the top byte. It
		/// then XORs in a device random value and a 31-bit random value. Because + binds tighter
		/// than ^, all additions happen before the XORs, wrapping modulo 2^32. Serial 1000 at
		/// 10:20:30 on day 5 gives 1000 + 30 + 1200 + 36000 + 432000 = 470230 before the month
		/// term.
		/// </summary>
		protected UInt32 CalculateKey()
		{
			DateTime current = DateTime.Now;

			return
				(UInt32)m_serialNumber
				+ (UInt32)current.Second
				+ (UInt32)(60 * current.Minute)
				+ (UInt32)(60 * 60 * current.Hour)
				+ (UInt32)(24 * 60 * 60 * current.Day)
				+ (UInt32)((UInt32)((UInt32)current.Month ^ (NextRandomUInt32() % 0xFF)) << 24)
				^ (UInt32)this.m_analyser.GetRandom()
				^ (NextRandomUInt32() & 0x7FFFFFFF);
		}

        /// <summary>
        /// A mismatch with the key set by ConnectService is logged as a failure and thrown as
        /// DeviceFailure; a match returns silently.
        /// </summary>
        protected void CheckKey(UInt32 key)
        {
            if (key != this.m_sessionKey)
            {
				this.m_analyser.AddLogFailure("Instrument identification failed, potentially incorrect instrument connected.");
				throw new DeviceFailure("Session key mismatch.");
            }
        }

        /// <summary>
        /// Reads the key currently held by the device and checks it against the session key.
        /// </summary>
        protected void CheckKey()
        {
            CheckKey(this.m_analyser.GetKey());
        }

        #region Private methods

        /// <summary>
        /// Reads the 12-byte serial block, which holds three copies of the serial number, and
        /// settles on one value by majority.
        /// </summary>
        protected void LoadSerial()
		{
			UInt32 key;
			Boolean isProcessing;

			// The key returned by GetPC authorises ReadMemorySafe; the processing flag is ignored.
			this.m_analyser.GetPC(out key, out isProcessing);
			this.m_analyser.ReadMemorySafe(key, this.m_storageBase, SerialBlockSize);

			// FromList consumes from the front of MemoryBlock, so these three calls read the three
			// successive copies.
			InstrumentParameters.FromList(this.m_analyser.MemoryBlock, out this.m_serialNumber);

			UInt32 serialDuplicate0;
			InstrumentParameters.FromList(this.m_analyser.MemoryBlock, out serialDuplicate0);
			UInt32 serialDuplicate1;
			InstrumentParameters.FromList(this.m_analyser.MemoryBlock, out serialDuplicate1);

			// If the first two copies agree, the first is kept. Otherwise the second wins when it
			// matches the third, the first wins when it matches the third, and three different
			// values give 0. For example, 7,9,9 gives 9, 7,9,7 gives 7 and 7,8,9 gives 0.
			if (this.m_serialNumber != serialDuplicate0)
			{
				if (serialDuplicate0 == serialDuplicate1)
				{
					this.m_serialNumber = serialDuplicate0;
				}
				else if (this.m_serialNumber != serialDuplicate1)
				{
					this.m_serialNumber = 0;
				}
			}

			this.m_analyser.SerialNumber = this.m_serialNumber;
			this.m_parameters.SerialNumber = this.m_serialNumber;
		}

        #endregion

        #region Protected methods

        /// <summary>
        /// Queues the entries from index reportedCount to the end of m_log and wakes the log
        /// thread. For example, reportedCount 5 with 8 entries queues entries 5, 6 and 7; a count
        /// at or past the end queues nothing but still signals.
        /// </summary>
        protected void ForwardLog(Int32 reportedCount)
        {
			lock (this.logStream)
			{
				for (Int32 logIndex = reportedCount; logIndex < m_log.EntryCount; ++logIndex)
				{
					this.logStream.Add(m_log[logIndex]);
				}
			}
        	logEvent.Set();
        }

        #endregion

        #region Device setup

        /// <summary>
        /// Builds the mover objects, applies their motor parameters and reads the sensor numbers.
        /// With serviceProgram true it first aborts any running assay, reads the storage location,
        /// loads the serial number and installs a fresh session key. Without it, all of those steps
        /// are skipped, including the storage base and size.
        /// </summary>
        public void ConnectService(Boolean serviceProgram)
		{
            this.m_serviceProgram = serviceProgram;

			UInt32 xMoverAddr, yMoverAddr, sealerAddr,
            		pusherAddr, clutchAddr, emFilterAddr,
            		exFilterAddr;

            if (serviceProgram)
            {
				this.m_analyser.AddLogAudit("Service access started.");

                UInt32 key;
                Boolean ignored;
				// Any return other than ushort.MaxValue is treated as an assay in progress and
				// aborted using the key GetPC returned.
				if (m_analyser.GetPC(out key, out ignored) != ushort.MaxValue)
                {
					this.m_analyser.AddLogIncident("Aborting the assay in progress.");
					m_analyser.AbortAssay(key);
                }

                // Storage base and size must be set before LoadSerial and before any block load or
                // save, which offset and bound-check against them.
                m_storageBase = m_analyser.StorageGetAddress();
				m_storageSize = m_analyser.StorageGetSize();

                LoadSerial();

	        	// The key depends on the serial number, so it is computed only after LoadSerial.
	        	m_sessionKey = CalculateKey();
				m_analyser.SetKey(m_sessionKey);
            }

			// This and everything below run in both modes.
			m_analyser.UpdateTime();

            xMoverAddr = m_analyser.XMoverGetMover();
            yMoverAddr = m_analyser.YMoverGetMover();
            sealerAddr = m_analyser.SealerGetMover();
            pusherAddr = m_analyser.PusherGetMover();
            clutchAddr = m_analyser.ClutchGetMover();
            emFilterAddr = m_analyser.EmissionFilterGetMover();
            exFilterAddr = m_analyser.ExcitationFilterGetMover();

            this.m_xMover = new MoverDevice(m_analyser, xMoverAddr, InstrumentParameters.MotorIndex.X);
            this.m_yMover = new MoverDevice(m_analyser, yMoverAddr, InstrumentParameters.MotorIndex.Y);
            this.m_sealer = new MoverDevice(m_analyser, sealerAddr, InstrumentParameters.MotorIndex.Sealer);
            this.m_pusher = new MoverDevice(m_analyser, pusherAddr, InstrumentParameters.MotorIndex.Pusher);
            this.m_clutch = new MoverDevice(m_analyser, clutchAddr, InstrumentParameters.MotorIndex.Clutch);
            this.m_emissionFilter = new MoverDevice(m_analyser, emFilterAddr, InstrumentParameters.MotorIndex.EmissionFilter);
            this.m_excitationFilter = new MoverDevice(m_analyser, exFilterAddr, InstrumentParameters.MotorIndex.ExcitationFilter);

            m_movers[(int)InstrumentParameters.MotorIndex.X] = m_xMover;
            m_movers[(int)InstrumentParameters.MotorIndex.Y] = m_yMover;
            m_movers[(int)InstrumentParameters.MotorIndex.Sealer] = m_sealer;
            m_movers[(int)InstrumentParameters.MotorIndex.Pusher] = m_pusher;
            m_movers[(int)InstrumentParameters.MotorIndex.Clutch] = m_clutch;
            m_movers[(int)InstrumentParameters.MotorIndex.EmissionFilter] = m_emissionFilter;
            m_movers[(int)InstrumentParameters.MotorIndex.ExcitationFilter] = m_excitationFilter;
 
            // Applies m_parameters.Motors[i] to each created mover; the null check skips any
            // MotorIndex slot not assigned above.
            for (Int32 i = 0; i < Enum.GetValues(typeof(InstrumentParameters.MotorIndex)).Length; ++i)
            {
                if (m_movers[i] != null)
                {
                    m_movers[i].Parameters = m_parameters.Motors[i];
                    m_movers[i].SetMotorParameters();
                }
            }

            // The sealer-down, pusher-up and emission-ID sensors are each found by following a
            // mover to its movement and asking the movement for its sensor.
            UInt32 sealingMoverAddr = m_analyser.SealerGetSealingMover();
            UInt32 sealingMvAddr = this.m_analyser.GetMovement(sealingMoverAddr);
            this.m_sealerDownSensor = this.m_analyser.MovementGetSensor(sealingMvAddr);

            UInt32 pushingMoverAddr = m_analyser.PusherGetPushingMover();
            UInt32 pushingMvAddr = this.m_analyser.GetMovement(pushingMoverAddr);
            this.m_pusherUpSensor = this.m_analyser.MovementGetSensor(pushingMvAddr);

            this.m_excitHomeSensor = this.m_analyser.ExcitationFilterGetHomeSensor();
            this.m_excitationSensor = this.m_analyser.ExcitationFilterGetSensor();

            this.m_chipSensor = m_analyser.GetChipSensor();
            this.m_lidSensor = m_analyser.GetLidSensor();
			// m_assayParser must already exist here; it receives the lid sensor number.
			this.m_assayParser.LidSensor = this.m_lidSensor;

			UInt32 idMoverAddr = m_analyser.EmissionFilterGetIdMover();
			UInt32 idMvAddr = m_analyser.GetMovement(idMoverAddr);
			this.m_emissionIdSensor = m_analyser.MovementGetSensor(idMvAddr);
        }

        #endregion

        #region Persistent settings

		/// <summary>
		/// Pushes settings and stored parameters to the firmware. It uses m_clutch, m_xMover and
		/// m_yMover, so ConnectService must have run first. It also reads m_parameters, so
		/// parameters should be loaded beforehand for stored calibration to apply.
		/// </summary>
		public void InitializeSettings()
		{
            m_analyser.EnableXExit(m_settings.XRetriesEnabled != 0);
            m_analyser.EnableYRetries(m_settings.YRetriesEnabled != 0);

            m_analyser.HeaterEnable((ushort)HeaterId.Sealer, false);

            if (this.m_serviceProgram)
            {
				m_analyser.HeaterSetMaxWaitTime(HeaterId.Sealer, MaxSealerWaitTime);
            }

            // Chassis temperature control is disabled here and not re-enabled by this method. The
            // allowed band is target ± ChassisTempErrorLimit, so a target of 3700 with a limit of
            // 200 gives 3500 to 3900. The UInt16 casts wrap if the limit exceeds the target.
            m_analyser.TempControlEnable(false);
            m_analyser.TempControlSetTempCheckTime(m_settings.MaxChassisWaitTime);

            m_analyser.TempControlSetTargetTemperature(m_settings.ChassisTemperature);
            m_analyser.TempControlSetMinTemp((UInt16)(m_settings.ChassisTemperature - m_settings.ChassisTempErrorLimit));
            m_analyser.TempControlSetMaxTemp((UInt16)(m_settings.ChassisTemperature + m_settings.ChassisTempErrorLimit));
            m_analyser.TempControlSetFanOffset(m_settings.FanTempOffset);
            m_analyser.TempControlSetMinFanTime(m_settings.MinFanTime);
            m_analyser.TempControlSetOffset(m_parameters.ChassisTempOffset);

            m_analyser.HeaterSetErrorLimit(HeaterId.Block_1, m_settings.Block1TempErrorLimit);
			m_analyser.HeaterSetErrorLimit(HeaterId.Block_2, m_settings.Block2TempErrorLimit);
            m_analyser.HeaterSetErrorLimit(HeaterId.Block_3, m_settings.Block3TempErrorLimit);
            m_analyser.HeaterSetErrorLimit(HeaterId.Peltier, m_settings.PeltierTempErrorLimit);
            m_analyser.HeaterSetErrorLimit(HeaterId.Measurement, m_settings.MeasurementTempErrorLimit);
            m_analyser.HeaterSetErrorLimit(HeaterId.Sealer, m_settings.SealerTempErrorLimit);

			// Walks HeaterId from Block_1 to Sealer in enum order, disabling each heater and
			// setting its P coefficient (300 for Block_1, 4000 for Sealer, 220 for the rest). It
			// also sets the A, B and C parameters, indexed by the heater's numeric value.
			for (HeaterId heater = HeaterId.Block_1; heater <= HeaterId.Sealer; ++heater)
            {
                m_analyser.HeaterEnable((UInt16)heater, false);
                switch (heater)
                {
                    case HeaterId.Block_1:
                        m_analyser.HeaterSetPCoefficient(heater, 300);
                        break;
                    case HeaterId.Sealer:
                        m_analyser.HeaterSetPCoefficient(heater, 4000);
                        break;
                    default:
                        m_analyser.HeaterSetPCoefficient(heater, 220);
                        break;
                }
                m_analyser.HeaterSetParamA(heater, this.m_parameters.HeaterParamA[(int) heater]);
                m_analyser.HeaterSetParamB(heater, this.m_parameters.HeaterParamB[(int)heater]);
                m_analyser.HeaterSetParamC(heater, this.m_parameters.HeaterParamC[(int)heater]);
            }

            m_analyser.HeaterSetPeltierVoltage(m_settings.PeltierCurrent);

            m_analyser.MeasurementSetComparatorThreshold(m_parameters.Threshold);
			m_analyser.MeasurementSetDigitalGain(m_parameters.DigitalGain);
			m_analyser.MeasurementSetHV(this.m_parameters.FluorescenceHV);
			m_analyser.MeasurementSetFluorescenceOffset(this.m_parameters.PromptOffset);

            // Fixed mover tuning: a step error limit of 10 for the clutch and a home distance of
            // -4 for both sled axes.
            m_analyser.AppMovemSetStepErrorLimit(m_clutch.AppMover, 10);
            m_analyser.AppMovemSetHomeDist(m_xMover.AppMover, -4);
            m_analyser.AppMovemSetHomeDist(m_yMover.AppMover, -4);

		// Recovery uses the stored free X position and the Y of the Peltier sled position.
		m_analyser.SetRecoveryXPos(m_parameters.SledFreeXPos);
		m_analyser.SetYPositionForXReset(m_parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Peltier].Y);

            m_analyser.SealerSetStopDistance(1);

            // A non-zero ClutchAtMeas setting means true.
            this.m_assayParser.ClutchAtMeas = this.m_settings.ClutchAtMeas != 0;
            this.m_analyser.SetMaxSledError(7);


		}


        /// <summary>
        /// Turns a false result from LoadParameters into a DeviceException.
        /// </summary>
        internal void LoadAndCheckParameters()
        {
            if (!LoadParameters())
            {
                throw new DeviceException("Instrument parameters are corrupt.");
            }
        }

		/// <summary>
		/// Loads the base block and the seven parameter blocks into m_parameters in storage order,
		/// checking each block's CRC. A CRC mismatch returns false at once, and fields from earlier
		/// blocks are already overwritten by then. The base block's confirmation word must be 1 for
		/// a true result, but it is checked only at the end, so all blocks still load when it is
		/// not.
		/// </summary>
		public bool LoadParameters()
        {
			LoadBlock(BaseBlockAddr, BaseBlockSize);

			UInt16 areConfirmed;
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out areConfirmed);
			Boolean isValid = areConfirmed == 1;

			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.AreConfirmed);
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.Time);
            // The name area is always 20 bytes. Characters are taken up to the first zero byte,
            // but all 20 bytes are removed so that the CRC is left at the front. Each byte becomes
            // one char.
            m_name.Length = 0;
            Boolean appendChar = true;
            for (Int32 c = 0; c < NameLength; ++c)
            {
                if (appendChar)
                {
					Byte charValue = m_analyser.MemoryBlock[0];
                    if (charValue == 0)
                    {
                        appendChar= false;
                    }
                    else
                    {
                        m_name.Append((Char)charValue);
                    }
                }
                m_analyser.MemoryBlock.RemoveAt(0);
            }
			m_parameters.SetName(m_name.ToString());

			if (!CheckCrc())
			{
				return false;
			}

			LoadBlock(ParamBlock1Addr, ParamBlock1Size);

			UInt16 value;
			for (int i = 0; i < m_parameters.SledPositions.Length; ++i)
			{
				InstrumentParameters.SledPosition sledPosition = new InstrumentParameters.SledPosition();
				sledPosition.FromList(m_analyser.MemoryBlock);
				m_parameters.SledPositions[i] = sledPosition;
			}
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.PushingPos);
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.SealingPos);

			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.SledFreeXPos);

			if (!CheckCrc())
			{
				return false;
			}

			LoadBlock(ParamBlock2Addr, ParamBlock2Size);

			// Reads into the backing fields, while SaveParameters writes the FluorescenceHV and
			// TRFluorescenceHV properties.
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters._FluorescenceHV);
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters._TRFluorescenceHV);
			// Threshold and DigitalGain each occupy a single byte.
			m_parameters.Threshold = m_analyser.MemoryBlock[0];
			m_analyser.MemoryBlock.RemoveAt(0);
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.BackgroundLimit);
			m_parameters.DigitalGain = m_analyser.MemoryBlock[0];
			m_analyser.MemoryBlock.RemoveAt(0);

			for (int i = 0; i < m_parameters.NormalizedBackground.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.NormalizedBackground[i]);
			}

			for (int i = 0; i < m_parameters.FlashCount.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.FlashCount[i]);
			}

			// One UInt16 per FlashCount entry is read and dropped; SaveParameters writes zeros
			// here to keep the block layout.
			for (int i = 0; i < m_parameters.FlashCount.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out value);
			}

			if (!CheckCrc())
			{
				return false;
			}

			LoadBlock(ParamBlock3Addr, ParamBlock3Size);

			for (int i = 0; i < m_parameters.Reserved0.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.Reserved0[i]);
			}

			// Four UInt16 values are skipped; SaveParameters writes zeros in their place.
			for (int i = 0; i < 4; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out value);
			}

			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.LeakageTbEu);
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.ClutchClosedPos);

			if (!CheckCrc())
			{
				return false;
			}

			LoadBlock(ParamBlock4Addr, ParamBlock4Size);

			for (int i = 0; i < m_parameters.BlockEncoderPositions.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.BlockEncoderPositions[i]);
			}
			for (int i = 0; i < m_parameters.SealerEncoderPositions.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.SealerEncoderPositions[i]);
			}
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.BlockXEncoder);
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.SealerXEncoder);
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.MeasurementXEncoder);

			if (!CheckCrc())
			{
				return false;
			}

			LoadBlock(ParamBlock5Addr, ParamBlock5Size);

			// FlashRefLow and FlashRefHigh are stored interleaved, low then high, for each of four
			// indexes.
			for (int i = 0; i < 4; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.FlashRefLow[i]);
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.FlashRefHigh[i]);
			}
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.TestAndCalibMap);
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.PromptOffset);

			for (int i = 0; i < m_parameters.HeaterParamA.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.HeaterParamA[i]);
			}

			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.ChassisTempOffset);

			if (!CheckCrc())
			{
				return false;
			}

			LoadBlock(ParamBlock6Addr, ParamBlock6Size);

			for (int i = 0; i < m_parameters.HeaterParamB.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.HeaterParamB[i]);
			}
			for (int i = 0; i < m_parameters.HeaterParamC.Length; ++i)
			{
				InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.HeaterParamC[i]);
			}

			if (!CheckCrc())
			{
				return false;
			}

			LoadBlock(ParamBlock7Addr, ParamBlock7Size);

			// Only SubSchema 1 carries the LabelHVList payload; any other value leaves the list as
			// it was.
			InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.SubSchema);
			if (m_parameters.SubSchema == 1)
			{
				for (int k = 0; k < m_parameters.LabelHVList.Length; ++k)
				{
					InstrumentParameters.FromList(m_analyser.MemoryBlock, out m_parameters.LabelHVList[k]);
				}
			}
			// Drops whatever payload is still unread, keeping only the last two bytes, the CRC,
			// for the final check.
			m_analyser.MemoryBlock.RemoveRange(0, m_analyser.MemoryBlock.Count - CrcSize);

			return isValid && CheckCrc();
		}

		/// <summary>
		/// Writes the base block and parameter blocks 1 to 7 in the field order LoadParameters
		/// reads, building each in MemoryBlock and saving it with a CRC. It stamps
		/// m_parameters.Time with the current time and always writes a confirmation word of 1. Any
		/// field change here must be matched in LoadParameters and keep each payload at its block
		/// size minus 2.
		/// </summary>
		public void SaveParameters()
		{
			m_analyser.MemoryBlock.Clear();
			m_parameters.Time = DateTime.Now;
			InstrumentParameters.ToList(m_analyser.MemoryBlock, (UInt16)1);
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.AreConfirmed);
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.Time);
			// The name is cut to 20 characters and padded with zero bytes; the cast to Byte keeps
			// only each char's low 8 bits.
			for (int i = 0; i < NameLength; ++i)
			{
				if (i < m_parameters.InstrumentName.Length)
				{
					m_analyser.MemoryBlock.Add((Byte)m_parameters.InstrumentName[i]);
				}
				else
				{
					m_analyser.MemoryBlock.Add(0);
				}
			}
			SaveBlock(BaseBlockAddr);

			m_analyser.MemoryBlock.Clear();
			for (int i = 0; i < m_parameters.SledPositions.Length; ++i)
			{
				m_parameters.SledPositions[i].ToList(m_analyser.MemoryBlock);
			}
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.PushingPos);
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.SealingPos);

			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.SledFreeXPos);

			SaveBlock(ParamBlock1Addr);

			m_analyser.MemoryBlock.Clear();

			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.FluorescenceHV);
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.TRFluorescenceHV);
			m_analyser.MemoryBlock.Add((Byte)m_parameters.Threshold);

			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.BackgroundLimit);
			m_analyser.MemoryBlock.Add(m_parameters.DigitalGain);

			for (int i = 0; i < m_parameters.NormalizedBackground.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.NormalizedBackground[i]);
			}

			for (int i = 0; i < m_parameters.FlashCount.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.FlashCount[i]);
			}
			// value stays 0 and is reused for the placeholder words in blocks 2 and 3.
			UInt16 value = 0;
			for (int i = 0; i < m_parameters.FlashCount.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, value);
			}

			SaveBlock(ParamBlock2Addr);

			m_analyser.MemoryBlock.Clear();
			for (int i = 0; i < m_parameters.Reserved0.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.Reserved0[i]);
			}

			for (int i = 0; i < 4; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, value);
			}

			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.LeakageTbEu);
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.ClutchClosedPos);

			SaveBlock(ParamBlock3Addr);

			m_analyser.MemoryBlock.Clear();
			for (int i = 0; i < m_parameters.BlockEncoderPositions.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.BlockEncoderPositions[i]);
			}
			for (int i = 0; i < m_parameters.SealerEncoderPositions.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.SealerEncoderPositions[i]);
			}
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.BlockXEncoder);
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.SealerXEncoder);
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.MeasurementXEncoder);

			SaveBlock(ParamBlock4Addr);

			m_analyser.MemoryBlock.Clear();
			for (int i = 0; i < 4; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.FlashRefLow[i]);
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.FlashRefHigh[i]);
			}
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.TestAndCalibMap);
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.PromptOffset);

			for (int i = 0; i < m_parameters.HeaterParamA.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.HeaterParamA[i]);
			}
			InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.ChassisTempOffset);

			SaveBlock(ParamBlock5Addr);

			m_analyser.MemoryBlock.Clear();
			for (int i = 0; i < m_parameters.HeaterParamB.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.HeaterParamB[i]);
			}
			for (int i = 0; i < m_parameters.HeaterParamC.Length; ++i)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.HeaterParamC[i]);
			}

			SaveBlock(ParamBlock6Addr);

			m_analyser.MemoryBlock.Clear();

			// With any SubSchema other than 1, the SubSchema word itself is not written, so block
			// 7 is all zero bytes.
			if (m_parameters.SubSchema == 1)
			{
				InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.SubSchema);
				for (int k = 0; k < m_parameters.LabelHVList.Length; ++k)
				{
					InstrumentParameters.ToList(m_analyser.MemoryBlock, m_parameters.LabelHVList[k]);
				}
			}

			// Pads block 7 to 16 bytes so that, with its CRC, it fills ParamBlock7Size. A payload
			// over 16 bytes gives a negative array size and throws.
			m_analyser.MemoryBlock.AddRange(new byte[ReservedParamSize - m_analyser.MemoryBlock.Count]);

			SaveBlock(ParamBlock7Addr);
		}

		#endregion

		#endregion

        #region Self test

		/// <summary>
		/// Fails when the encoder change differs from 1.79 counts per step by more than 20. For 32
		/// steps the expected change is 57.28, so changes from 38 to 77 pass: 60 is off by 2.72 and
		/// passes, while 30 is off by 27.28 and fails. The UInt16 inputs are subtracted as int, so
		/// either direction works.
		/// </summary>
		private void CheckTestMovement(String dim, Int32 distance, UInt16 start, UInt16 end)
		{
			if (Math.Abs(Math.Abs(start - end) - 1.79 * distance) > 20)
			{
				this.m_analyser.AddLogMalfunction("Sled can not be moved in " + dim + "-dimension.");
				throw new DeviceException("");
			}
		}

		/// <summary>
		/// Reads the start encoder value (the first output for X, the second for Y) and sets the
		/// motor's logical position to 1500. Unless the home sensor is active, it then runs to
		/// 1468, which is 32 steps. If the mover did not end at 1468, the start is read again and a
		/// plain 32-step Move is made instead. The encoder change is then checked against 32 steps.
		/// </summary>
		private void TestMovement(MoverDevice mover, bool second)
		{
			UInt16 sensorPos, externalPos;

			m_analyser.CymenoCpuReadEncoders(out externalPos, out sensorPos);
			if (second)
			{
				externalPos = sensorPos;
			}

			m_analyser.MotorSetPosition(mover.Motor, 1500);
			if (!m_analyser.BinarySensorIsSensing(mover.HomeSensor))
			{
				m_analyser.MoverRunObserving(mover.AppMover, 1468);
			}

			if (mover.GetPosition() != 1468)
			{
				m_analyser.CymenoCpuReadEncoders(out externalPos, out sensorPos);
				if (second)
				{
					externalPos = sensorPos;
				}

				mover.Move(32);
			}

			UInt16 movedPos;

			m_analyser.CymenoCpuReadEncoders(out movedPos, out sensorPos);
			if (second)
			{
				movedPos = sensorPos;
			}

			CheckTestMovement(second ? "Y" : "X", 32, externalPos, movedPos);
		}

		/// <summary>
		/// X is tested before Y. A failure throws DeviceException from CheckTestMovement, so Y is
		/// not tried after an X failure.
		/// </summary>
		internal void TestSledMovement()
		{
			this.TestMovement(this.m_xMover, false);
			this.TestMovement(this.m_yMover, true);
		}

		#endregion

		#region Access control

		/// <summary>
		/// Four bytes from the cryptographic random generator, read as a UInt32 in machine byte
		/// order, so any 32-bit value can result.
		/// </summary>
		private static UInt32 NextRandomUInt32()
		{
			Byte[] bytes = new Byte[4];
			using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
			{
				rng.GetBytes(bytes);
			}
			return BitConverter.ToUInt32(bytes, 0);
		}

		/// <summary>
		/// password0 is random and password1 depends on it alone, so the same computation on
		/// password0 always reproduces password1. The product of two values below 2^32 fits in 64
		/// bits. XOR then folds the high 32 bits into the low half, since &gt;&gt; binds tighter
		/// than ^. CryptoPrime1 is added with wraparound and the result is shifted left 13 bits.
		/// Finally bits 32 to 44 are added back into the low bits, and the low 32 bits are
		/// returned.
		/// </summary>
		public void GetPassword(out UInt32 password0, out UInt32 password1)
		{
			password0 = NextRandomUInt32();

			UInt64 value = CryptoPrime0 * password0;
			value = (value ^ (value & 0xFFFFFFFF00000000UL) >> 32) + CryptoPrime1;
			value <<= 13;
			value += (value & 0x1FFF00000000UL) >> 32;

		password1 = (UInt32)(value);
		}

		#endregion
	}
}
