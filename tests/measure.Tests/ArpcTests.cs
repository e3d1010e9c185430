/*
 * Tests the packet link by putting InstrumentDouble under an Analyser in place of a real
 * instrument. Each Analyser call reaches the double's Write, which checks the frame and queues a
 * framed reply. GetRxBytesAvailable and Read then hand those bytes back. Public fields on the
 * double let a test corrupt replies or set status bits, and read back how many commands were
 * rejected and which assay instructions are held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Belnetor.GenomEraCDX;
using FTD2XX_NET;
using RemoteInstruments;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace measure.Tests
{
    /// <summary>
    /// Plays the instrument's end of the packet link on a listed FTDI device: checks each
    /// command's CRC, answers with the counter and reply size the command expects, and keeps the
    /// assay instructions it is sent; an added one is answered with the program counter after it.
    /// Addresses asked for are answered with the function number.
    /// </summary>
    class InstrumentDouble : FTDI
    {
        public const string Serial = "Ge000001";
        /// <summary>
        /// Functions whose reply value is cut to its low two bytes; every other function gets all
        /// four bytes of the little-endian value.
        /// </summary>
        static readonly int[] TwoByteReplies = { 148, 150, 246, 250, 254 };
        readonly Queue<byte> replies = new Queue<byte>();
        /// <summary>
        /// Assay instructions as sent, one argument block per slot; a slot's index is its program
        /// counter.
        /// </summary>
        public readonly List<byte[]> Program = new List<byte[]>();
        /// <summary>
        /// Counts commands whose length byte or CRC did not match; these get no reply at all.
        /// </summary>
        public int BadCommands;
        public byte StatusBits;
        /// <summary>
        /// Flips the lowest bit of every reply's high CRC byte, so every reply fails its check.
        /// </summary>
        public bool CorruptReply;

        public static ftdi Open(InstrumentDouble device)
        {
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", Serial);
            device.OpenBySerialNumber(Serial);
            return new ftdi(device, 1);
        }

        /// <summary>
        /// A command frame is length, counter, packet type, function low, function high, arguments,
        /// CRC low, CRC high, with the CRC taken over all bytes before it. A rejected frame still
        /// reports every byte written and FT_OK, so the caller meets only silence.
        /// </summary>
        public override FT_STATUS Write(byte[] data, int n, ref uint written)
        {
            written = (uint)n;
            var crc = new Crc(0xffff);
            crc.Start();
            crc.AddBlock(data, n - 2);
            if (n != data[0] || crc.Value != data[n - 2] + 256 * data[n - 1])
            {
                ++BadCommands;
                return FT_STATUS.FT_OK;
            }
            // Starts with a length placeholder, the echoed counter and the status bits; a packet
            // that is not a command gets only these and the CRC.
            var reply = new List<byte> { 0, data[1], StatusBits };
            if (data[2] == (byte)Arpc.PacketType.Command)
            {
                reply[2] |= (byte)Arpc.PacketType.Acknowledge;
                int function = data[3] + 256 * data[4];
                uint value = (uint)function;
                // The n - 7 argument bytes lie between the function number and the CRC.
                byte[] args = data.Skip(5).Take(n - 7).ToArray();
                // 246 appends and answers the new count, so a first instruction answers 1. 250
                // answers the count unchanged. 254 replaces the slot named by its first two
                // argument bytes and answers that slot.
                if (function == 246)
                    Program.Add(args);
                if (function == 254)
                    Program[args[0] + 256 * args[1]] = args.Skip(2).ToArray();
                if (function == 246 || function == 250)
                    value = (uint)Program.Count;
                if (function == 254)
                    value = (uint)(args[0] + 256 * args[1]);
                reply.Add(0);
                reply.AddRange(BitConverter.GetBytes(value).Take(TwoByteReplies.Contains(function) ? 2 : 4));
            }
            // Counts the two CRC bytes still to come: a two-byte command reply of 3 + 1 + 2 bytes
            // is sent as 8.
            reply[0] = (byte)(reply.Count + 2);
            crc.Start();
            crc.AddBlock(reply.ToArray(), reply.Count);
            reply.Add((byte)(crc.Value & 0xff));
            reply.Add((byte)((crc.Value >> 8) ^ (CorruptReply ? 1 : 0)));
            reply.ForEach(replies.Enqueue);
            return FT_STATUS.FT_OK;
        }

        public override FT_STATUS GetRxBytesAvailable(ref uint count)
        {
            count = (uint)replies.Count;
            return FT_STATUS.FT_OK;
        }

        public override FT_STATUS Read(byte[] buffer, uint count, ref uint read)
        {
            for (read = 0; read < count && replies.Count > 0; read++)
                buffer[read] = replies.Dequeue();
            return FT_STATUS.FT_OK;
        }
    }

    public class ArpcTests
    {
        [Fact]
        public void Crc16_GivesTheCheckValueOfItsPolynomialAndSeed()
        {
            var crc = new Crc(0xffff);
            crc.Start();
            crc.AddBlock(Encoding.ASCII.GetBytes("123456789"), 9);
            // The check value of this CRC with seed 0xffff over the nine ASCII digits.
            Assert.Equal(0x6F91, crc.Value);
        }

        [Fact]
        public void Call_IsFramedWithCounterAndCrc_AndReplyIsDecoded()
        {
            var device = new InstrumentDouble();
            using (var analyser = new Analyser(InstrumentDouble.Open(device)))
            {
                // The double answers an address request with the function number, so 39 is the
                // function the Analyser sent.
                Assert.Equal(39u, analyser.AddressOfMoverGoto());
                // One instruction is added, and a top of 1 matches the one slot the double then
                // holds.
                analyser.AssayAddInstruction(new List<byte> { 13 });
                Assert.Equal(1, analyser.AssayGetTop());
                Assert.Equal(0, device.BadCommands);
                Assert.True(analyser.IsStatusOk);
            }
        }

        [Fact]
        public void ReplyWithWrongCrc_IsRejected()
        {
            var device = new InstrumentDouble { CorruptReply = true };
            // With one retry and every reply corrupted, the call runs out of attempts and throws
            // DeviceFailure after logging the CRC mismatch.
            using (var analyser = new Analyser(InstrumentDouble.Open(device)) { TransmitRetryCount = 1 })
            {
                Assert.Throws<DeviceFailure>(() => analyser.AssayGetTop());
                var log = analyser.Log;
                Assert.Contains(Enumerable.Range(0, log.EntryCount), i => log[i].Description.Contains("incorrect CRC"));
            }
        }

        [Theory]
        [InlineData(0x40, false)]
        [InlineData(0xC0, true)]
        public void FirmwareFault_IsTheExceptionBitAlone(byte statusBits, bool ok)
        {
            // 0x40 alone makes the call throw DeviceException and clears IsStatusOk; with 0x80
            // also set, the call succeeds.
            var device = new InstrumentDouble { StatusBits = statusBits };
            using (var analyser = new Analyser(InstrumentDouble.Open(device)))
            {
                if (ok)
                    analyser.AssayGetTop();
                else
                    Assert.Throws<DeviceException>(() => analyser.AssayGetTop());
                Assert.Equal(ok, analyser.IsStatusOk);
            }
        }

        [Fact]
        public void Connect_FailsWhenNoInstrumentAnswers()
        {
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", InstrumentDouble.Serial);
            // Built without an InstrumentDouble, this link opens on the listed serial but gets no
            // answer; with one retry, Connect ends in DeviceFailure.
            var usb = new ftdi(1);
            Assert.Equal(ftdi.error.ok, usb.open_serial_number(InstrumentDouble.Serial));
            using (var analyser = new Analyser(usb) { TransmitRetryCount = 1 })
                Assert.Throws<DeviceFailure>(() => analyser.Connect());
        }
    }
}
