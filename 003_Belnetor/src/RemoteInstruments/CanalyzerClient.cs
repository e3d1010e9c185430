/*
 * Holds the caller side of the packet protocol. Commands are built in m_arpcCommand, a derived
 * worker thread is woken through m_arpcWakeUp to send them, and the caller blocks on
 * m_arpcComplete, then checks the reply type and length. A command is laid out as length, packet
 * counter, type, function index low and high bytes, arguments, and two CRC bytes. Crc is a seeded
 * bitwise 16-bit checksum fed one byte at a time, and Buffer is a fixed-size ring of bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices; // Marshal
using System.Threading;
using System.Windows.Forms; // Timer
using FTD2XX_NET;
using RemoteInstruments;

namespace RemoteInstruments
{
    /// <summary>
    /// Client side of the packet based remote procedure call protocol.
    /// </summary>
    public abstract class ArpcClient
    {
        public int TransmitRetryCount = 40;

        protected bool m_arpcSuccess;
        protected byte m_arpcPacketCounter;
        protected int m_arpcTimeout;
        protected bool m_arpcActive = true;
        protected readonly object m_arpcInterfaceLock = new object();
        protected readonly byte[] m_arpcCommand = new byte[Arpc.CommandSize];
        protected readonly byte[] m_arpcReply = new byte[Arpc.ReplySize];
        protected readonly AutoResetEvent m_arpcWakeUp = new AutoResetEvent(false);
        protected readonly AutoResetEvent m_arpcComplete = new AutoResetEvent(false);
        private readonly StringBuilder m_stringArg = new StringBuilder();

        protected ArpcClient()
        {
        }

        protected abstract void ArpcFailure();

        protected abstract void ArpcCheckStatus();

        protected virtual bool ArpcParseReply()
        {
            return false;
        }

        /// <summary>
        /// Matches the reply type to the command: a Sync answers a Sync, an Acknowledge or a Reply
        /// answers a Command, and a Reply also needs a command of at least 7 bytes and a derived
        /// ArpcParseReply returning true. Only on success does the counter advance, wrapping from
        /// 255 to 0, so a retried command still carries the same number.
        /// </summary>
        protected virtual void ArpcProcessReply()
        {
            if (m_arpcSuccess)
            {
                switch ((Arpc.PacketType)m_arpcReply[2])
                {
                    case Arpc.PacketType.Sync:
                        m_arpcSuccess = (m_arpcCommand[2] == (byte)Arpc.PacketType.Sync);
                        break;
                    case Arpc.PacketType.Acknowledge:
                        m_arpcSuccess = (m_arpcCommand[2] == (byte)Arpc.PacketType.Command);
                        break;
                    case Arpc.PacketType.Reply:
                        if (m_arpcCommand[0] >= 7 && m_arpcCommand[2] == (byte)Arpc.PacketType.Command)
                            m_arpcSuccess = ArpcParseReply();
                        else
                            m_arpcSuccess = false;
                        break;
                    default:
                        m_arpcSuccess = false;
                        break;
                }
            }
            if (m_arpcSuccess)
                m_arpcPacketCounter++;
        }

        protected void ArpcSendAndWaitForReply(int timeout)
        {
            m_arpcTimeout = timeout;
            // Resetting m_arpcComplete before the wake-up keeps an old signal from ending this
            // wait early.
            m_arpcComplete.Reset();
            m_arpcWakeUp.Set();
            if (m_arpcActive)
            {
                // The wait limit covers every retry; with timeout 2000 and 40 retries it is 3000 +
                // 3 * 40 * 2200 = 267000 ms.
                if (!m_arpcComplete.WaitOne(3000 + 3 * TransmitRetryCount * (timeout + 200), false) || !m_arpcSuccess)
                    ArpcFailure();
            }
            ArpcCheckStatus();
        }

        protected void ArpcSendSpecialAndWaitForReply(int timeout, Arpc.PacketType type)
        {
            ArpcSendAndWaitForReply(timeout);
            // Special packets carry no payload, so a valid answer is exactly 5 bytes of the
            // expected type.
            if (m_arpcReply[0] != 5 || m_arpcReply[2] != (byte)type)
                ArpcFailure();
        }

        protected void ArpcSendAndWaitForReply(int timeout, int length, Arpc.PacketType type)
        {
            ArpcSendAndWaitForReply(timeout);
            // The expected length adds 4 header bytes and 2 CRC bytes to the payload, so 4 data
            // bytes need a length byte of 10.
            if (m_arpcReply[0] != (byte)(4 + length + 2) || m_arpcReply[2] != (byte)type)
                ArpcFailure();
        }

        protected void ArpcPrepareCommand(int argSize, int functionIndex)
        {
            // Five header bytes plus arguments plus two CRC bytes. With argSize 4 and function
            // 0x0102, the length is 11, bytes 3 and 4 are 0x02 and 0x01, the arguments go in bytes
            // 5 to 8, and the worker fills the CRC into bytes 9 and 10.
            int length = 7 + argSize;
            if (length > Arpc.CommandSize)
                throw new ArgumentException("Too long Arpc command specified.");
            m_arpcCommand[0] = (byte)length;
            m_arpcCommand[1] = m_arpcPacketCounter;
            m_arpcCommand[2] = (byte)Arpc.PacketType.Command;
            m_arpcCommand[3] = (byte)(functionIndex & 0xff);
            m_arpcCommand[4] = (byte)(functionIndex >> 8);
        }

        /// <summary>
        /// Writes each character as its low byte, followed by a zero terminator, so the caller must
        /// reserve str.Length + 1 argument bytes.
        /// </summary>
        protected void ArpcEncodeString(int pos, string str)
        {
            foreach (char c in str)
            {
                m_arpcCommand[pos++] = (byte)c;
            }
            m_arpcCommand[pos] = 0;
        }

        protected string ArpcDecodeString(int pos)
        {
            m_stringArg.Length = 0;
            // Reading stops at a zero byte or where the CRC begins, whichever comes first.
            int end = m_arpcReply[0] - 2;
            for (int i = pos; i < end; i++)
            {
                if (m_arpcReply[i] == 0)
                    break;
                m_stringArg.Append((char)m_arpcReply[i]);
            }
            return m_stringArg.ToString();
        }

        protected void SendSync()
        {
            // Restarts the sequence at 0 so the device and the client count from the same point;
            // the 5-byte packet carries no function index.
            m_arpcPacketCounter = 0;
            m_arpcCommand[0] = 5;
            m_arpcCommand[1] = m_arpcPacketCounter;
            m_arpcCommand[2] = (byte)Arpc.PacketType.Sync;
            ArpcSendSpecialAndWaitForReply(2000, Arpc.PacketType.Sync);
        }
    }

    public class Crc
    {
        public ushort Value;
        const ushort CRC_POLY = 33800;

        private readonly ushort m_seed;

        public Crc(ushort seed)
        {
            m_seed = seed;
        }

        /// <summary>
        /// Must be called before each packet, since AddByte keeps accumulating into Value.
        /// </summary>
        public void Start()
        {
            Value = m_seed;
        }

        public void AddByte(byte data)
        {
            // Bits are taken least significant first; when the low bit of Value differs from the
            // data bit, the shifted value is XORed with CRC_POLY.
            for (int i = 0; i < 8; i++)
            {
                if (((Value & 1) ^ (data & 1)) != 0)
                    Value = (ushort)((Value >> 1) ^ CRC_POLY);
                else
                    Value >>= 1;
                data >>= 1;
            }
        }

        public void AddBlock(byte[] block, int length)
        {
            for (int i = 0; i < length; i++)
            {
                AddByte(block[i]);
            }
        }
    }

    /// <summary>
    /// Cyclic buffer used in communication protocols.
    /// </summary>
    public class Buffer
    {
        readonly byte[] m_block;
        readonly int m_size;
        int m_bottom;
        int m_top;

        public Buffer(int size)
        {
            m_block = new byte[size];
            m_size = size;
            Clear();
        }

        public static int NextPos(int pos, int size) { return (pos + 1) % size; }

        public void Clear() { m_bottom = 0; m_top = 0;  }

        /// <summary>
        /// Counts the stored bytes; with size 8, bottom 6 and top 2 it gives (2 + 8 - 6) % 8 = 4.
        /// </summary>
        public int ReservedSpace { get { return (m_top + m_size - m_bottom) % m_size; } }

        /// <summary>
        /// One slot is kept in reserve so a full buffer differs from an empty one; size 8 with
        /// nothing stored gives 7.
        /// </summary>
        public int FreeSpace { get { return (m_bottom + m_size - m_top - 1) % m_size; } }

        /// <summary>
        /// Neither Add nor Remove checks space, so callers must test FreeSpace or ReservedSpace
        /// first.
        /// </summary>
        public void Add(byte data)
        {
            m_block[m_top++] = data;
            m_top %= m_size;
        }

        public byte Remove()
        {
            byte data = m_block[m_bottom++];
            m_bottom %= m_size;
            return data;
        }
    }
}
