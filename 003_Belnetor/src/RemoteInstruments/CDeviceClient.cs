/*
 * Runs the PC side of a request and reply exchange with an instrument over an FTDI serial link,
 * and keeps an event log of incidents and faults. A dedicated communication thread waits for the
 * base client's wake-up signal, appends a CRC to the prepared command, sends it with retries,
 * assembles and checks the reply, then signals completion. The status byte of each accepted reply
 * is kept in m_latestStatus. When that status turns into a fault, a second thread is woken to call
 * the registered exception handler, and ArpcCheckStatus can throw FirmwareException. Dispose must
 * clear m_arpcActive and wake both threads before joining them.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices; // Marshal
using System.Threading;
using System.Windows.Forms; // Timer
using FTD2XX_NET;
using RemoteInstruments;

namespace RemoteInstruments
{
    /// <summary>
    /// DeviceException derives from this class, so catching DeviceFailure also catches firmware
    /// exceptions, while a lost connection is thrown as a plain DeviceFailure.
    /// </summary>
    public class DeviceFailure : ApplicationException
    {
        public DeviceFailure(string description)
            : base(description)
        {
        }
    }

    public class DeviceException : DeviceFailure
    {
        public DeviceException(string description)
            : base(description)
        {
        }
    }

    /// <summary>
    /// Holds the serial number and name that DeviceClient passes into every log entry it creates;
    /// DeviceClient starts it with serial number 0, and the client's SerialNumber property writes
    /// through to this same object.
    /// </summary>
    public class DeviceIdentifier
    {
        uint m_serialNumber;
        string m_name;

        public DeviceIdentifier()
        {
            m_serialNumber = 0;
            m_name = string.Empty;
        }

        public DeviceIdentifier(uint serialNumber, string name)
        {
            m_serialNumber = serialNumber;
            m_name = name;
        }

        public uint SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
    }

    /// <summary>
    /// Immutable record of one exception code with its text, class and technology category. The
    /// constructors chain so that each longer overload adds one field to the shorter one.
    /// </summary>
    public struct ExceptionDescriptor
    {
        public enum TechnologyCategory
        {
            Unspecified,
            Mechanics,
            Electronics,
            Optics
        };

        /// Class of the exception (see EventLog.ExceptionClass).
        public readonly EventLog.ExceptionClass ExceptionClass;

        /// Text description of the exception.
        public readonly string Description;

        /// Binary part of ID code for the exception.
        public readonly ushort Code;

        /// Optional information database
        public readonly string InfoDescription;

        public readonly TechnologyCategory Technology;

        /// <summary>
        /// Every other constructor passes through here, so a field left out falls back to the
        /// Detail class, null info text and Unspecified technology.
        /// </summary>
        public ExceptionDescriptor(ushort code, string descr)
        {
            ExceptionClass = EventLog.ExceptionClass.Detail; Code = code; Description = descr;
            InfoDescription = null; Technology = TechnologyCategory.Unspecified;
        }
        public ExceptionDescriptor(ushort code, string descr, string info) 
            : this(code, descr)
        {
            InfoDescription = info;
        }
        public ExceptionDescriptor(ushort code, string descr, string info, EventLog.ExceptionClass excClass)
            : this(code, descr, info)
        {
            ExceptionClass = excClass;
        }
        public ExceptionDescriptor(ushort code, string descr, string info, EventLog.ExceptionClass excClass, TechnologyCategory technology)
            : this(code, descr, info, excClass)
        {
            Technology = technology;
        }
    }

    public abstract class DeviceClient : ArpcClient, IDisposable
    {
        /// <summary>
        /// Both exception objects are created once per client and the same instances are thrown
        /// each time, so a caller can compare a caught exception against these fields by reference.
        /// </summary>
        public readonly DeviceFailure DisconnectedException = new DeviceFailure("Connection lost.");
        public readonly DeviceException FirmwareException = new DeviceException("Firmware exception has occurred, see the event log for details.");
        /// <summary>
        /// When false, ArpcCheckStatus does not throw on a new firmware fault, but CommThread still
        /// wakes the exception thread.
        /// </summary>
        public bool FwExceptionsEnabled = true;

        /// <summary>
        /// Taken by Dispose while it clears m_arpcActive and sets the events, and by
        /// TryToSendCommand around its reset, so a reset cannot land after Dispose's Set.
        /// </summary>
        protected readonly object m_disposeLock = new object();
        protected readonly DeviceIdentifier m_identifier;
        protected readonly measure.ftdi m_commInterface;
        protected readonly EventLog m_log = new EventLog();
        /// <summary>
        /// Full status byte of the last accepted reply, including the two upper bits that are
        /// cleared in m_arpcReply[2]; CommThread reads it before each send, and IsStatusOk reads it
        /// too.
        /// </summary>
        protected Arpc.PacketType m_latestStatus;
        protected readonly Crc m_crc;
        protected Thread m_commThread;

        AutoResetEvent m_packetReceived = new AutoResetEvent(false);
        /// <summary>
        /// Scratch buffer for each raw read from the driver, one reply long. Bytes are copied from
        /// here into m_arpcReply, and its length also caps how many bytes the retry loop drains.
        /// </summary>
        private readonly byte[] m_recBuffer = new byte[Arpc.ReplySize];
        /// <summary>
        /// Next write index into m_arpcReply, reset to 0 before each transmit attempt.
        /// </summary>
        private int m_recPos;
        /// <summary>
        /// Set only when the current exchange moved the status from non-fault to fault on a command
        /// other than Sync; ArpcCheckStatus reads it.
        /// </summary>
        private bool m_isNewException;
        /// <summary>
        /// Set true at the start of each send; ArpcFailure clears it so that the receive loop and
        /// the retry loop stop at their next check.
        /// </summary>
        private bool m_waitForReply;

        #region Exceptions

        public event ExceptionDelegate ExceptionEvent;
        readonly AutoResetEvent m_exceptionEvent = new AutoResetEvent(false);
        Thread m_exceptionThread;

        public delegate void ExceptionDelegate();

        #endregion

        /// <summary>
        /// Polls the driver in 10 ms steps, builds one reply in m_arpcReply and sets m_arpcSuccess
        /// from the checks. On failure it logs an incident and returns with m_arpcSuccess false; it
        /// does not throw.
        /// </summary>
        private void GetAndCheckReply(int timeout)
        {
            m_crc.Start();
            bool finished = false;
            int timeElapsed = 0;
            // Wait for responsiveness of the device.
            Thread.Sleep(0);
            // Time spent waiting for the first byte counts toward the same timeout as the
            // reception loop. With a timeout of 100 and a first byte after 60 ms, about 40 ms
            // remain to finish the packet.
            for (timeElapsed = 0; 0 == m_commInterface.n_chars_to_read() && timeElapsed < timeout; timeElapsed += 10)
            {
                Thread.Sleep(10);
            }
            while (!finished && m_waitForReply && timeElapsed < timeout)
            {
                int bytesAvailable;
                while (!finished && (bytesAvailable = m_commInterface.n_chars_to_read()) != 0)
                {
                    var ftdiStatus = m_commInterface.ReadBlock(m_recBuffer, (uint)bytesAvailable);
                    if (ftdiStatus != measure.ftdi.error.ok)
                    {
                        m_arpcSuccess = false;
                        AddLogIncident("Data reception failed on the PC side. Ftdi status: " + m_commInterface.GetLineStatus());
                        return;
                    }
                    // Byte 0 of the reply is its total length, so the packet is complete once
                    // m_recPos reaches it, and bytes in the same chunk beyond that length are
                    // dropped. A length byte of 0 or 1 ends reception at once and is then rejected
                    // by the bounds check.
                    for (int i = 0; i < bytesAvailable && !finished; i++)
                    {
                        if (m_recPos < m_arpcReply.Length)
                        {
                            m_arpcReply[m_recPos++] = m_recBuffer[i];
                            if (m_recPos >= m_arpcReply[0])
                                finished = true;
                        }
                    }
                }
                if (!finished)
                {
                    Thread.Sleep(10);
                }
                timeElapsed += 10;
            }

            if (!finished)
            {
                m_arpcSuccess = false;
                AddLogIncident("Timeout occurred in packet reception. Ftdi status: " + m_commInterface.GetLineStatus());
                return;
            }

            // Reply layout is length, counter, status, payload, CRC low, CRC high, with the CRC
            // over every byte before the last two. For a 7-byte reply the loop adds bytes 0 to 4,
            // then at i = 5 reads crc = byte5 + 256 * byte6 and stops.
            int reportedLength = m_arpcReply.Length;
            ushort receivedCrc = 0;
            for (int i = 0; i < reportedLength; i++)
            {
                byte data = m_arpcReply[i];
                if (i == 0)
                {
                    // Adjust the expected block length by the reported length.
                    reportedLength = data;
                    // A packet shorter than 5 bytes cannot hold the length, counter and status
                    // bytes plus the two CRC bytes.
                    if (reportedLength < 5 || reportedLength > m_arpcReply.Length)
                    {
                        m_arpcSuccess = false;
                        AddLogIncident("The length of a received packet is out of bounds (" + reportedLength + ").");
                        return;
                    }
                }
                if (i + 2 == reportedLength)
                {
                    receivedCrc = (ushort)(data + 256 * m_arpcReply[i + 1]);
                    break;
                }
                m_crc.AddByte(data);
                m_arpcReply[i] = data;
            }

            // The full status byte is kept for m_latestStatus, while the copy left in the reply
            // keeps only its low six bits. The mask is applied whether or not the reply is
            // accepted.
            var status = (Arpc.PacketType)m_arpcReply[2];
            m_arpcReply[2] &= 0x3f;
            // A reply is accepted only when its CRC matches and byte 1 echoes the command's packet
            // counter, and m_latestStatus changes only on acceptance. A matching CRC with a wrong
            // counter is logged as out of sequence.
            m_arpcSuccess = (m_crc.Value == receivedCrc && m_arpcReply[1] == m_arpcPacketCounter);
            if (m_arpcSuccess)
            {
                m_latestStatus = status;
            }
            else
            {
                if (m_crc.Value == receivedCrc)
                {
                    AddLogIncident("PC received a packet out of sequence.");
                }
                else
                {
                    AddLogIncident("PC received a packet with an incorrect CRC.");
                }
            }
        }

        /// <summary>
        /// Sends the CRC-completed command up to TransmitRetryCount times. Each attempt writes
        /// m_arpcCommand[0] bytes, waits for a reply and, if it checks out, passes it to
        /// ArpcProcessReply. The loop ends on success or once ArpcFailure has cleared
        /// m_waitForReply, and a final failure is logged as an exception entry.
        /// </summary>
        private void TryToSendCommand()
        {
            lock (m_disposeLock)
            {
                if (m_arpcActive)
                {
                    // Must do these things under the lock, not to conflict with dispose actions.
                    m_packetReceived.Reset();
                }
            }
            m_waitForReply = true;
            for (int i = 0; i < TransmitRetryCount; i++)
            {
                m_arpcSuccess = true;
                m_recPos = 0;
                m_commInterface.read_existing();
                m_arpcSuccess = (m_commInterface.Write(m_arpcCommand, m_arpcCommand[0]) == measure.ftdi.error.ok);
                if (m_arpcSuccess)
                {
                    GetAndCheckReply(m_arpcTimeout);
                }
                if (m_arpcSuccess)
                {
                    ArpcProcessReply();
                }
                if (m_arpcSuccess || !m_waitForReply)
                    break;

                AddLogIncident("Packet transmission retried on the PC side. Ftdi status: " + m_commInterface.GetLineStatus());
                // After a failed attempt this waits 200 ms, then reads and discards pending bytes
                // one at a time, at most m_recBuffer.Length of them, before the next try.
                Thread.Sleep(200);

                // Clean the output buffer in order to prevent flooding.
                for (int bytesLeft = 0; bytesLeft < m_recBuffer.Length && m_commInterface.n_chars_to_read() > 0; ++bytesLeft)
                {
                    m_commInterface.ReadByte(m_recBuffer);
                }
            }
            if (!m_arpcSuccess)
            {
                AddLogException("Device did not respond correctly. Ftdi status: " + m_commInterface.GetLineStatus());
            }
        }

        // The communication thread is called CommThread.
        private void CommThread()
        {
            // Serves one command per m_arpcWakeUp signal and exits when woken with m_arpcActive
            // false, which is how Dispose stops it. m_arpcComplete is set after each command,
            // failed or not, as long as no exception other than IOException escapes.
            while (true)
            {
                m_arpcWakeUp.WaitOne();
                if (!m_arpcActive)
                    break; // Shutting down...
                // Status of the previous reply, read before sending so it can be compared
                // afterwards. A fault counts as new only when this was not Exception and the new
                // reply's status is.
                Arpc.ServerStatus status = 
                    (Arpc.ServerStatus)((int)m_latestStatus & (int)Arpc.PacketType.ExceptionMask);
                m_isNewException = false;
                bool sync = (m_arpcCommand[2] == (int)Arpc.PacketType.Sync);
                m_crc.Start();
                // m_arpcCommand[0] is the total length including the two CRC bytes. A length of 6
                // puts the CRC over bytes 0 to 3 and stores it low byte first in bytes 4 and 5,
                // the same order that is checked on replies.
                int commandLength = m_arpcCommand[0] - 2;
                for (int i = 0; i < commandLength; i++)
                {
                    byte data = m_arpcCommand[i];
                    m_crc.AddByte(data);
                }
                m_arpcCommand[commandLength] = (byte)(m_crc.Value & 0xff);
                m_arpcCommand[commandLength + 1] = (byte)(m_crc.Value >> 8);
                try
                {
                    TryToSendCommand();
                }
                catch (System.IO.IOException)
                {
                    AddLogException("I/O exception occurred.");
                    m_arpcSuccess = false;
                }
                if (m_arpcSuccess && status != Arpc.ServerStatus.Exception)
                {
                    if (!IsStatusOk)
                    {
                        // A Sync command still wakes the exception thread but does not mark the
                        // fault as new, so ArpcCheckStatus will not throw for it.
                        m_isNewException = !sync;
                        m_exceptionEvent.Set();
                    }
                }
                m_arpcComplete.Set();
            }
        }

        /// <summary>
        /// Calls the registered handler on its own thread each time m_exceptionEvent is set, so
        /// handlers run outside the communication thread. The handler is copied to a local before
        /// the null check, and m_arpcActive is tested again because Dispose sets the event just to
        /// let this loop end.
        /// </summary>
        private void ExceptionThread()
        {
            while (m_arpcActive)
            {
                m_exceptionEvent.WaitOne();
                
                ExceptionDelegate handler = ExceptionEvent; 
                if(handler != null)
                    if (m_arpcActive)
                        handler();
            }
        }

        /// <summary>
        /// Clearing m_waitForReply before throwing makes GetAndCheckReply and the retry loop in
        /// TryToSendCommand stop at their next check. After shutdown, with m_arpcActive false, it
        /// does nothing and throws no DisconnectedException.
        /// </summary>
        protected override void ArpcFailure()
        {
            if (m_arpcActive)
            {
                m_waitForReply = false;
                AddLogException("Instrument failed to respond on time. Ftdi status: " + m_commInterface.GetLineStatus());
                throw DisconnectedException;
            }
        }

        /// <summary>
        /// Throws only after an exchange that newly entered the fault state; a fault that persists
        /// over later commands does not throw again.
        /// </summary>
        protected override void ArpcCheckStatus()
        {
            if (m_isNewException && !IsStatusOk && FwExceptionsEnabled)
                throw FirmwareException;
        }

        /// <summary>
        /// Logs an exception entry with a caller-given code and an empty description, unlike the
        /// text overload, which uses DefaultException.
        /// </summary>
        protected void AddLogException(int code)
        {
            var logEntry = new EventLog.Entry(m_identifier, code, 0, "");
            logEntry.Class = EventLog.ExceptionClass.Exception;
            m_log.Add(logEntry);
        }

        /// <summary>
        /// Leaves the identifier, interface and CRC null and starts no threads, so Dispose skips
        /// both joins.
        /// </summary>
        public DeviceClient()
        {
        }

        /// <summary>
        /// Starts both worker threads at once; the communication thread runs at highest priority
        /// and blocks until m_arpcWakeUp is set.
        /// </summary>
        public DeviceClient(string name, measure.ftdi commInterface, Crc crc)
        {
            m_identifier = new DeviceIdentifier(0, name);
            m_commInterface = commInterface;
            m_crc = crc;

            m_commThread = new Thread(CommThread);
            m_commThread.Priority = ThreadPriority.Highest;
            m_commThread.Start();

            m_exceptionThread = new Thread(ExceptionThread);
            m_exceptionThread.Start();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer runs the same shutdown as Dispose, including joining both threads.
        /// </summary>
        ~DeviceClient()
        {
            Dispose(false);
        }

        /// <summary>
        /// Clears m_arpcActive before waking the threads, so each one sees the flag and exits
        /// before Join. Without this, Join would block forever. The joins wait outside the lock,
        /// which the communication thread takes in TryToSendCommand.
        /// </summary>
        protected virtual void Dispose(bool explicitly)
        {
            lock (m_disposeLock)
            {
                m_arpcActive = false;
                m_packetReceived.Set();
                m_exceptionEvent.Set();
            }
            // The null checks make a second Dispose call skip the joins.
            if (m_commThread != null)
            {
                m_arpcWakeUp.Set();
                m_commThread.Join();
                m_commThread = null;
            }
            if (m_exceptionThread != null)
            {
                m_exceptionThread.Join();
                m_exceptionThread = null;
            }
        }

        public virtual bool IsConnected { get { return m_arpcActive; } }

        public DeviceIdentifier Identifier { get { return m_identifier; } }

        /// <summary>
        /// Writes into the same identifier object that Identifier returns and that log entries are
        /// given.
        /// </summary>
        public virtual uint SerialNumber
        {
            get { return m_identifier.SerialNumber; }
            set { m_identifier.SerialNumber = value; }
        }

        /// <summary>
        /// A fault shows as the Exception status bit set, with the other status bit clear.
        /// </summary>
        public bool IsStatusOk { get { return (Arpc.ServerStatus)(m_latestStatus & Arpc.PacketType.ExceptionMask) != Arpc.ServerStatus.Exception; } }

        #region EXCEPTIONS

        /// <summary>
        /// A value assigned while a handler is already set is ignored without notice; subscribing
        /// through ExceptionEvent directly has no such limit.
        /// </summary>
        public ExceptionDelegate ExceptionHandler
        {
            set
            {
                if (ExceptionEvent == null) // Allow only once as of now.
                    ExceptionEvent = value;
            }
        }

        public EventLog Log { get { return m_log; } }

        /// <summary>
        /// Detail entries carry code 0 instead of DefaultException, as do process info entries
        /// below.
        /// </summary>
        public virtual void AddLogDetail(string description)
        {
            m_log.Add(new EventLog.Entry(m_identifier, 0, 0, description));
        }

        public void AddProcessInfo(string description)
        {
          var logEntry = new EventLog.Entry(m_identifier, 0, 0, description);
          logEntry.Class = EventLog.ExceptionClass.ProcessInfo;
          m_log.Add(logEntry);
        }

        /// <summary>
        /// Add an exception.
        /// </summary>
        /// <param name="description">Exception description.</param>
        public void AddLogException(string description)
        {
            var logEntry = new EventLog.Entry(m_identifier, DefaultException, 0, description);
            logEntry.Class = EventLog.ExceptionClass.Exception;
            m_log.Add(logEntry);
        }

        /// <summary>
        /// Add an incident without any further actions.
        /// </summary>
        /// <param name="description">Incident description.</param>
        public void AddLogIncident(string description)
        {
            var logEntry = new EventLog.Entry(m_identifier, DefaultException, 0, description);
            logEntry.Class = EventLog.ExceptionClass.Incident;
            m_log.Add(logEntry);
        }

        /// <summary>
        /// Add a failure.
        /// </summary>
        /// <param name="description">Failure description.</param>
        public void AddLogFailure(string description)
        {
            var logEntry = new EventLog.Entry(m_identifier, DefaultException, 0, description);
            logEntry.Class = EventLog.ExceptionClass.Failure;
            m_log.Add(logEntry);
        }

        /// <summary>
        /// Add a malfunction (critical failure).
        /// </summary>
        /// <param name="description">Malfunction description.</param>
        public void AddLogMalfunction(string description)
        {
            var logEntry = new EventLog.Entry(m_identifier, DefaultException, 0, description);
            logEntry.Class = EventLog.ExceptionClass.Malfunction;
            m_log.Add(logEntry);
        }

        /// <summary>
        /// Audits are messages that do not require any further attention.
        /// </summary>
        /// <param name="description">Audit message.</param>
        public void AddLogAudit(string description)
        {
            var logEntry = new EventLog.Entry(m_identifier, DefaultException, 0, description);
            logEntry.Class = EventLog.ExceptionClass.Audit;
            m_log.Add(logEntry);
        }
        #endregion

        /// <summary>
        /// Code given to every entry made by the text-only AddLog methods for exceptions,
        /// incidents, failures, malfunctions and audits.
        /// </summary>
        public const int DefaultException = 0xffff;
    }
}
