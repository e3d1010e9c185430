/*
 * Each public method wraps one numbered ARPC command. Under m_arpcInterfaceLock it calls
 * ArpcPrepareCommand with the payload byte count and the command id, and writes the arguments
 * little-endian into m_arpcCommand from index 5. It then calls ArpcSendAndWaitForReply with a
 * timeout and, when data comes back, the expected reply byte count and PacketType.AutoReply, and
 * decodes little-endian fields from m_arpcReply starting at index 4. Reading the reply inside the
 * same lock keeps another thread's command from overwriting the shared buffers first. Each
 * AddressOf method uses the id one above the command it is named after. ArpcParseReply handles
 * function codes 49 and 50.
 */
using System.Collections.Generic;
using PacketType = RemoteInstruments.Arpc.PacketType;

namespace Belnetor.GenomEraCDX
{
    public partial class Analyser
    {
        /// <summary>
        /// Command 0 has no payload and a 2-byte reply. Reply bytes 0x20 0x00 give 32, the only
        /// version Connect accepts.
        /// </summary>
        public ushort GetInterfaceVersion()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 0);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                // The low byte is at index 4 and the high byte at index 5; the byte is promoted to
                // int before the shift, so no bits are lost.
                return (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
        }

        /// <summary>
        /// Command 1 has no payload and the same 2-byte little-endian reply as command 0; Connect
        /// does not check this value.
        /// </summary>
        public ushort GetImplementationVersion()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 1);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                return (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
        }

        /// <summary>
        /// Command 2 carries the 4-byte key and returns no data. For example, key 0x12345678 is
        /// sent as 0x78, 0x56, 0x34, 0x12.
        /// </summary>
        public void AbortAssay(uint key)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 2);
                // The masks 255, 65280 (0xFF00), 16711680 (0xFF0000) and 4278190080 (0xFF000000)
                // each isolate one byte before the shift moves it down; every 32-bit argument in
                // this file is encoded the same way.
                m_arpcCommand[5] = (byte)((key) & 255);
                m_arpcCommand[6] = (byte)(((key) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((key) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((key) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 3 sends the 16-bit error code low byte first, for example 0x0102 as 0x02, 0x01,
        /// and reads no reply data.
        /// </summary>
        public void AckError(ushort error)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 3);
                m_arpcCommand[5] = (byte)((error) & 255);
                m_arpcCommand[6] = (byte)(((error) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 5, one above CheckSealing's 4, takes no payload and returns a 32-bit value
        /// assembled from reply bytes 4 to 7.
        /// </summary>
        public uint AddressOfCheckSealing()
        {
            uint addressOfCheckSealing;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 5);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                // Shifting a byte left by 24 gives an int that is negative when that byte is 0x80
                // or more. The cast to uint in the default unchecked context keeps the bit
                // pattern, so bytes 0, 0, 0, 0x80 give 0x80000000.
                addressOfCheckSealing = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfCheckSealing;
        }

        /// <summary>
        /// Command 4 sends a 2-byte time value and waits for an acknowledgement with no data.
        /// </summary>
        public void CheckSealing(ushort time)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 4);
                m_arpcCommand[5] = (byte)((time) & 255);
                m_arpcCommand[6] = (byte)(((time) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 7, the companion of CheckSealingPositions (6), returns a 4-byte little-endian
        /// value.
        /// </summary>
        public uint AddressOfCheckSealingPositions()
        {
            uint addressOfCheckSealingPositions;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 7);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfCheckSealingPositions = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfCheckSealingPositions;
        }

        /// <summary>
        /// Command 6 has no payload and a 1-byte reply; any nonzero byte becomes true.
        /// </summary>
        public bool CheckSealingPositions()
        {
            bool previousAssayWasSealingCheck;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 6);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                previousAssayWasSealingCheck = ((m_arpcReply[4] == 0) ? false : true);

            }
            return previousAssayWasSealingCheck;
        }

        /// <summary>
        /// Command 9, the companion of CheckSealingSensors (8), returns a 4-byte value.
        /// </summary>
        public uint AddressOfCheckSealingSensors()
        {
            uint addressOfCheckSealingSensors;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 9);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfCheckSealingSensors = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfCheckSealingSensors;
        }

        /// <summary>
        /// Command 8 has no payload; the 2-byte reply is returned as the clutch sensor value.
        /// </summary>
        public ushort CheckSealingSensors()
        {
            ushort clutchSensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                clutchSensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return clutchSensor;
        }

        /// <summary>
        /// Command 11, the companion of Delay (10), returns a 4-byte value.
        /// </summary>
        public uint AddressOfDelay()
        {
            uint addressOfDelay;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 11);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfDelay = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfDelay;
        }

        /// <summary>
        /// Command 10 sends the full 32-bit delay. The host still waits with its fixed 2000
        /// timeout, independent of the value requested.
        /// </summary>
        public void Delay(uint milliseconds)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 10);
                m_arpcCommand[5] = (byte)((milliseconds) & 255);
                m_arpcCommand[6] = (byte)(((milliseconds) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((milliseconds) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((milliseconds) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 13, the companion of EnableCommunication (12), returns a 4-byte value.
        /// </summary>
        public uint AddressOfEnableCommunication()
        {
            uint addressOfEnableCommunication;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 13);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfEnableCommunication = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfEnableCommunication;
        }

        /// <summary>
        /// Command 12 sends one byte, 1 to enable or 0 to disable, and reads no reply data.
        /// </summary>
        public void EnableCommunication(bool doEnable)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 12);
                m_arpcCommand[5] = (byte)(doEnable ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 15, the companion of EnableTempLogging (14), returns a 4-byte value.
        /// </summary>
        public uint AddressOfEnableTempLogging()
        {
            uint addressOfEnableTempLogging;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 15);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfEnableTempLogging = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfEnableTempLogging;
        }

        /// <summary>
        /// Command 14 sends a one-byte flag, 1 or 0.
        /// </summary>
        public void EnableTempLogging(bool doEnable)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 14);
                m_arpcCommand[5] = (byte)(doEnable ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 17, the companion of EnableXExit (16), returns a 4-byte value.
        /// </summary>
        public uint AddressOfEnableXExit()
        {
            uint addressOfEnableXExit;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 17);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfEnableXExit = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfEnableXExit;
        }

        /// <summary>
        /// Command 16 sends a one-byte flag, 1 or 0, with no reply data.
        /// </summary>
        public void EnableXExit(bool doEnable)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 16);
                m_arpcCommand[5] = (byte)(doEnable ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 19, the companion of EnableYRetries (18), returns a 4-byte value.
        /// </summary>
        public uint AddressOfEnableYRetries()
        {
            uint addressOfEnableYRetries;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 19);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfEnableYRetries = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfEnableYRetries;
        }

        /// <summary>
        /// Command 18 sends a one-byte flag, 1 or 0.
        /// </summary>
        public void EnableYRetries(bool doEnable)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 18);
                m_arpcCommand[5] = (byte)(doEnable ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 20 has no payload and no reply data; it only waits for the acknowledgement.
        /// </summary>
        public void ForceTempLogging()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 20);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 21 has no payload and a 2-byte little-endian sensor reading.
        /// </summary>
        public ushort GetBlock1LeftSensor()
        {
            ushort block1LeftSensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 21);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                block1LeftSensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return block1LeftSensor;
        }

        /// <summary>
        /// Command 22 has the same shape as command 21: no payload and a 2-byte reading.
        /// </summary>
        public ushort GetBlock1RightSensor()
        {
            ushort block1RightSensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 22);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                block1RightSensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return block1RightSensor;
        }

        /// <summary>
        /// Command 23 has no payload and a 2-byte reading.
        /// </summary>
        public ushort GetChipSensor()
        {
            ushort chipSensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 23);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                chipSensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return chipSensor;
        }

        /// <summary>
        /// Command 24 sends the heater id as one byte. The 5-byte reply holds the target in bytes 4
        /// to 5, the current temperature in bytes 6 to 7 and an on flag in byte 8, where nonzero
        /// means on.
        /// </summary>
        public void GetHeaterData(out ushort targetTemp, out ushort temp, HeaterId heater, out bool isOn)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 24);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                ArpcSendAndWaitForReply(2000, 5, PacketType.AutoReply);
                targetTemp = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));
                temp = (ushort)(m_arpcReply[6] | (m_arpcReply[7] << 8));
                isOn = ((m_arpcReply[8] == 0) ? false : true);

            }
        }

        /// <summary>
        /// Command 25 returns the device's 32-bit key; SetKey (69) writes it.
        /// </summary>
        public uint GetKey()
        {
            uint key;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 25);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                key = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return key;
        }

        /// <summary>
        /// Command 26 has no payload and a 2-byte lid sensor reading.
        /// </summary>
        public ushort GetLidSensor()
        {
            ushort lidSensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 26);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                lidSensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return lidSensor;
        }

        /// <summary>
        /// Command 27 sends the 4-byte key and returns a 2-byte value.
        /// </summary>
        public ushort GetMinFreeStack(uint key)
        {
            ushort minFreeStack;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 27);
                m_arpcCommand[5] = (byte)((key) & 255);
                m_arpcCommand[6] = (byte)(((key) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((key) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((key) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                minFreeStack = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return minFreeStack;
        }

        /// <summary>
        /// Command 28 sends the 32-bit mover id and returns a 32-bit movement value.
        /// </summary>
        public uint GetMovement(uint mover)
        {
            uint movement;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 28);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                movement = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return movement;
        }

        /// <summary>
        /// Command 29 uses a 1500 timeout, shorter than the usual 2000. The 7-byte reply holds the
        /// program counter in bytes 4 to 5, the key in bytes 6 to 9 and a processing flag in byte
        /// 10.
        /// </summary>
        public ushort GetPC(out uint key, out bool isProcessing)
        {
            ushort PC;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 29);
                ArpcSendAndWaitForReply(1500, 7, PacketType.AutoReply);
                PC = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));
                key = (uint)(m_arpcReply[6] | (m_arpcReply[7] << 8) | (m_arpcReply[8] << 16) | (m_arpcReply[9] << 24));
                isProcessing = ((m_arpcReply[10] == 0) ? false : true);

            }
            return PC;
        }

        /// <summary>
        /// Command 30 has no payload and returns a 32-bit value.
        /// </summary>
        public uint GetRandom()
        {
            uint random;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 30);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                random = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return random;
        }

        /// <summary>
        /// Command 31 reads the 2-byte counter that SetRetryCounter (75) writes.
        /// </summary>
        public ushort GetRetryCounter()
        {
            ushort retryCounter;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 31);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                retryCounter = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return retryCounter;
        }

        /// <summary>
        /// Command 32 sends a 9-byte payload: mover in bytes 5 to 8, the edge flag as 1 or 0 in
        /// byte 9, and limit in bytes 10 to 13. It waits with the longer 15000 timeout used by
        /// movement commands and returns a 2-byte sensor value.
        /// </summary>
        public ushort GotoSensor(uint mover, bool comingEdge, uint limit)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(9, 32);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)(comingEdge ? 1 : 0);
                m_arpcCommand[10] = (byte)((limit) & 255);
                m_arpcCommand[11] = (byte)(((limit) & 65280) >> 8);
                m_arpcCommand[12] = (byte)(((limit) & 16711680) >> 16);
                m_arpcCommand[13] = (byte)(((limit) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 33 uses exactly the same 9-byte layout, 15000 timeout and 2-byte reply as
        /// GotoSensor (32).
        /// </summary>
        public ushort HaltAtSensor(uint mover, bool comingEdge, uint limit)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(9, 33);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)(comingEdge ? 1 : 0);
                m_arpcCommand[10] = (byte)((limit) & 255);
                m_arpcCommand[11] = (byte)(((limit) & 65280) >> 8);
                m_arpcCommand[12] = (byte)(((limit) & 16711680) >> 16);
                m_arpcCommand[13] = (byte)(((limit) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 35, the companion of Measure (34), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMeasure()
        {
            uint addressOfMeasure;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 35);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMeasure = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMeasure;
        }

        /// <summary>
        /// Command 34 sends four ushorts in order (pulse count, channel count, interval, window
        /// start) as 8 bytes, waits up to 4000, and returns a 32-bit result.
        /// </summary>
        public uint Measure(ushort pulseCount, ushort channelCount, ushort measInterval, ushort windowStart)
        {
            uint resultValue;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(8, 34);
                m_arpcCommand[5] = (byte)((pulseCount) & 255);
                m_arpcCommand[6] = (byte)(((pulseCount) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((channelCount) & 255);
                m_arpcCommand[8] = (byte)(((channelCount) & 65280) >> 8);
                m_arpcCommand[9] = (byte)((measInterval) & 255);
                m_arpcCommand[10] = (byte)(((measInterval) & 65280) >> 8);
                m_arpcCommand[11] = (byte)((windowStart) & 255);
                m_arpcCommand[12] = (byte)(((windowStart) & 65280) >> 8);
                ArpcSendAndWaitForReply(4000, 4, PacketType.AutoReply);
                resultValue = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return resultValue;
        }

        /// <summary>
        /// Command 37, the companion of MeasureTRF (36), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMeasureTRF()
        {
            uint addressOfMeasureTRF;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 37);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMeasureTRF = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMeasureTRF;
        }

        /// <summary>
        /// Command 36 sends only channel count and window start (4 bytes); unlike Measure (34) it
        /// carries no pulse count or interval. Timeout 4000, 32-bit result.
        /// </summary>
        public uint MeasureTRF(ushort channelCount, ushort windowStart)
        {
            uint resultValue;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 36);
                m_arpcCommand[5] = (byte)((channelCount) & 255);
                m_arpcCommand[6] = (byte)(((channelCount) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((windowStart) & 255);
                m_arpcCommand[8] = (byte)(((windowStart) & 65280) >> 8);
                ArpcSendAndWaitForReply(4000, 4, PacketType.AutoReply);
                resultValue = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return resultValue;
        }

        /// <summary>
        /// Command 39, the companion of MoverGoto (38), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMoverGoto()
        {
            uint addressOfMoverGoto;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 39);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMoverGoto = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMoverGoto;
        }

        /// <summary>
        /// Command 38 sends mover and position as two 32-bit values, 8 bytes in all, waits up to
        /// 15000, and reads no reply data.
        /// </summary>
        public void MoverGoto(uint mover, uint position)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(8, 38);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((position) & 255);
                m_arpcCommand[10] = (byte)(((position) & 65280) >> 8);
                m_arpcCommand[11] = (byte)(((position) & 16711680) >> 16);
                m_arpcCommand[12] = (byte)(((position) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000);

            }
        }

        /// <summary>
        /// Command 40 sends the mover id and returns a 2-byte sensor value with the 15000 movement
        /// timeout. It has no AddressOf companion, since id 41 is MoverHomeAndCheck.
        /// </summary>
        public ushort MoverHome(uint mover)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 40);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 42, the companion of MoverHomeAndCheck (41), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMoverHomeAndCheck()
        {
            uint addressOfMoverHomeAndCheck;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 42);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMoverHomeAndCheck = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMoverHomeAndCheck;
        }

        /// <summary>
        /// Command 41 has the same payload, timeout and reply shape as MoverHome (40).
        /// </summary>
        public ushort MoverHomeAndCheck(uint mover)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 41);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 44, the companion of MoverMove (43), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMoverMove()
        {
            uint addressOfMoverMove;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 44);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMoverMove = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMoverMove;
        }

        /// <summary>
        /// Command 43 sends mover and a signed offset. The offset goes out as two's complement, so
        /// -1 becomes four 0xFF bytes (the int is widened to long for the uint mask). Timeout
        /// 15000, no reply data.
        /// </summary>
        public void MoverMove(uint mover, int offset)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(8, 43);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((offset) & 255);
                m_arpcCommand[10] = (byte)(((offset) & 65280) >> 8);
                m_arpcCommand[11] = (byte)(((offset) & 16711680) >> 16);
                m_arpcCommand[12] = (byte)(((offset) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000);

            }
        }

        /// <summary>
        /// Command 46, the companion of MoverReset (45), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMoverReset()
        {
            uint addressOfMoverReset;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 46);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMoverReset = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMoverReset;
        }

        /// <summary>
        /// Command 45 sends the mover id and returns a 2-byte sensor value, waiting up to 15000.
        /// </summary>
        public ushort MoverReset(uint mover)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 45);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 48, the companion of MoverRunObserving (47), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMoverRunObserving()
        {
            uint addressOfMoverRunObserving;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 48);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMoverRunObserving = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMoverRunObserving;
        }

        /// <summary>
        /// Command 47 has the same 8-byte mover-plus-position layout as MoverGoto (38) and reads no
        /// reply data.
        /// </summary>
        public void MoverRunObserving(uint mover, uint position)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(8, 47);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((position) & 255);
                m_arpcCommand[10] = (byte)(((position) & 65280) >> 8);
                m_arpcCommand[11] = (byte)(((position) & 16711680) >> 16);
                m_arpcCommand[12] = (byte)(((position) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000);

            }
        }

        /// <summary>
        /// Command 51 sends a 2-byte channel id and returns a 2-byte reading; CheckHardware uses
        /// channels 0x80 and 0xA0 with a limit of 3000.
        /// </summary>
        public ushort ReadADC(ushort channelId)
        {
            ushort adcValue;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 51);
                m_arpcCommand[5] = (byte)((channelId) & 255);
                m_arpcCommand[6] = (byte)(((channelId) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                adcValue = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return adcValue;
        }

        /// <summary>
        /// Command 52 sends the 2-byte timeout argument, and the host waits up to 4000. No reply
        /// data is read here; Barcode is filled only by the function-code-49 branch of
        /// ArpcParseReply.
        /// </summary>
        public void ReadBarcode(ushort timeout)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 52);
                m_arpcCommand[5] = (byte)((timeout) & 255);
                m_arpcCommand[6] = (byte)(((timeout) & 65280) >> 8);
                ArpcSendAndWaitForReply(4000);

            }
        }

        /// <summary>
        /// Command 53 sends a 4-byte address and a 2-byte size (6 bytes) and reads no reply data
        /// here; MemoryBlock is filled only by the function-code-50 branch of ArpcParseReply.
        /// </summary>
        public void ReadMemory(uint address, ushort size)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 53);
                m_arpcCommand[5] = (byte)((address) & 255);
                m_arpcCommand[6] = (byte)(((address) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((address) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((address) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((size) & 255);
                m_arpcCommand[10] = (byte)(((size) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 54 adds the 4-byte key in front of ReadMemory's address and size, giving a
        /// 10-byte payload: key in bytes 5 to 8, address in bytes 9 to 12, size in bytes 13 to 14.
        /// </summary>
        public void ReadMemorySafe(uint key, uint address, ushort size)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(10, 54);
                m_arpcCommand[5] = (byte)((key) & 255);
                m_arpcCommand[6] = (byte)(((key) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((key) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((key) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((address) & 255);
                m_arpcCommand[10] = (byte)(((address) & 65280) >> 8);
                m_arpcCommand[11] = (byte)(((address) & 16711680) >> 16);
                m_arpcCommand[12] = (byte)(((address) & 4278190080) >> 24);
                m_arpcCommand[13] = (byte)((size) & 255);
                m_arpcCommand[14] = (byte)(((size) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 55 returns a single byte, which is passed on unchanged.
        /// </summary>
        public byte ReadPosSensors()
        {
            byte sensors;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 55);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                sensors = m_arpcReply[4];

            }
            return sensors;
        }

        /// <summary>
        /// Command 57, the companion of RequestEmissionFilter (56), returns a 4-byte value.
        /// </summary>
        public uint AddressOfRequestEmissionFilter()
        {
            uint addressOfRequestEmissionFilter;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 57);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfRequestEmissionFilter = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfRequestEmissionFilter;
        }

        /// <summary>
        /// Command 56 sends a 2-byte filter id, waits up to 7000, and returns a 2-byte sensor
        /// value.
        /// </summary>
        public ushort RequestEmissionFilter(ushort filter)
        {
            ushort sensorValue;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 56);
                m_arpcCommand[5] = (byte)((filter) & 255);
                m_arpcCommand[6] = (byte)(((filter) & 65280) >> 8);
                ArpcSendAndWaitForReply(7000, 2, PacketType.AutoReply);
                sensorValue = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensorValue;
        }

        /// <summary>
        /// Command 59, the companion of RequestExcitationFilter (58), returns a 4-byte value.
        /// </summary>
        public uint AddressOfRequestExcitationFilter()
        {
            uint addressOfRequestExcitationFilter;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 59);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfRequestExcitationFilter = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfRequestExcitationFilter;
        }

        /// <summary>
        /// Command 58 mirrors RequestEmissionFilter: a 2-byte filter id, 7000 timeout and a 2-byte
        /// reply.
        /// </summary>
        public ushort RequestExcitationFilter(ushort filter)
        {
            ushort sensorValue;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 58);
                m_arpcCommand[5] = (byte)((filter) & 255);
                m_arpcCommand[6] = (byte)(((filter) & 65280) >> 8);
                ArpcSendAndWaitForReply(7000, 2, PacketType.AutoReply);
                sensorValue = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensorValue;
        }

        /// <summary>
        /// Command 60 sends the 4-byte key and reads no reply data.
        /// </summary>
        public void Reset(uint key)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 60);
                m_arpcCommand[5] = (byte)((key) & 255);
                m_arpcCommand[6] = (byte)(((key) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((key) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((key) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 62, the companion of ResetExcitationFilter (61), returns a 4-byte value.
        /// </summary>
        public uint AddressOfResetExcitationFilter()
        {
            uint addressOfResetExcitationFilter;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 62);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfResetExcitationFilter = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfResetExcitationFilter;
        }

        /// <summary>
        /// Command 61 has no payload and no reply data, but waits up to 7000.
        /// </summary>
        public void ResetExcitationFilter()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 61);
                ArpcSendAndWaitForReply(7000);

            }
        }

        /// <summary>
        /// Command 64, the companion of SelectEmissionFilter (63), returns a 4-byte value.
        /// </summary>
        public uint AddressOfSelectEmissionFilter()
        {
            uint addressOfSelectEmissionFilter;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 64);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfSelectEmissionFilter = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfSelectEmissionFilter;
        }

        /// <summary>
        /// Command 63 sends a 2-byte filter id and returns a 2-byte sensor value; its 4000 timeout
        /// is shorter than the 7000 used by RequestEmissionFilter.
        /// </summary>
        public ushort SelectEmissionFilter(ushort filter)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 63);
                m_arpcCommand[5] = (byte)((filter) & 255);
                m_arpcCommand[6] = (byte)(((filter) & 65280) >> 8);
                ArpcSendAndWaitForReply(4000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 66, the companion of SelectExcitationFilter (65), returns a 4-byte value.
        /// </summary>
        public uint AddressOfSelectExcitationFilter()
        {
            uint addressOfSelectExcitationFilter;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 66);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfSelectExcitationFilter = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfSelectExcitationFilter;
        }

        /// <summary>
        /// Command 65 has the same 2-byte id, 4000 timeout and 2-byte reply as
        /// SelectEmissionFilter.
        /// </summary>
        public ushort SelectExcitationFilter(ushort filter)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 65);
                m_arpcCommand[5] = (byte)((filter) & 255);
                m_arpcCommand[6] = (byte)(((filter) & 65280) >> 8);
                ArpcSendAndWaitForReply(4000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 68, the companion of SendWakeUp (67), returns a 4-byte value.
        /// </summary>
        public uint AddressOfSendWakeUp()
        {
            uint addressOfSendWakeUp;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 68);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfSendWakeUp = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfSendWakeUp;
        }

        /// <summary>
        /// Command 67 has no payload and no reply data.
        /// </summary>
        public void SendWakeUp()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 67);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 69 sends the 4-byte key that GetKey (25) reads back.
        /// </summary>
        public void SetKey(uint key)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 69);
                m_arpcCommand[5] = (byte)((key) & 255);
                m_arpcCommand[6] = (byte)(((key) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((key) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((key) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 70 sends the colour as a single byte, so only the low 8 bits of the
        /// AnalyserConstant value reach the device.
        /// </summary>
        public void SetLed(AnalyserConstant colour)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 70);
                m_arpcCommand[5] = (byte)(((byte)colour));
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 71 sends a 2-byte limit, low byte first, and reads no reply data.
        /// </summary>
        public void SetMaxSledError(ushort limit)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 71);
                m_arpcCommand[5] = (byte)((limit) & 255);
                m_arpcCommand[6] = (byte)(((limit) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 72 sends a 2-byte limit for X, with the same layout as command 71.
        /// </summary>
        public void SetMaxSledXError(ushort limit)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 72);
                m_arpcCommand[5] = (byte)((limit) & 255);
                m_arpcCommand[6] = (byte)(((limit) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 73 sends a 2-byte limit for Y, with the same layout as command 71.
        /// </summary>
        public void SetMaxSledYError(ushort limit)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 73);
                m_arpcCommand[5] = (byte)((limit) & 255);
                m_arpcCommand[6] = (byte)(((limit) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 74 sends a 2-byte position and reads no reply data.
        /// </summary>
        public void SetRecoveryXPos(ushort pos)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 74);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 75 writes the 2-byte counter that GetRetryCounter (31) reads.
        /// </summary>
        public void SetRetryCounter(ushort value)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 75);
                m_arpcCommand[5] = (byte)((value) & 255);
                m_arpcCommand[6] = (byte)(((value) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 76 sends a 2-byte limit and reads no reply data.
        /// </summary>
        public void SetRetryLimit(ushort limit)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 76);
                m_arpcCommand[5] = (byte)((limit) & 255);
                m_arpcCommand[6] = (byte)(((limit) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 77 sends a 2-byte target value and reads no reply data.
        /// </summary>
        public void SetSealerTargetBackup(ushort target)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 77);
                m_arpcCommand[5] = (byte)((target) & 255);
                m_arpcCommand[6] = (byte)(((target) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 79, the companion of SetTRFParameters (78), returns a 4-byte value.
        /// </summary>
        public uint AddressOfSetTRFParameters()
        {
            uint addressOfSetTRFParameters;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 79);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfSetTRFParameters = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfSetTRFParameters;
        }

        /// <summary>
        /// Command 78 sends pulse count then interval, two ushorts (4 bytes), and reads no reply
        /// data.
        /// </summary>
        public void SetTRFParameters(ushort pulseCount, ushort measInterval)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 78);
                m_arpcCommand[5] = (byte)((pulseCount) & 255);
                m_arpcCommand[6] = (byte)(((pulseCount) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((measInterval) & 255);
                m_arpcCommand[8] = (byte)(((measInterval) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 80 sends a 2-byte encoder position.
        /// </summary>
        public void SetXEncoderHome(ushort pos)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 80);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 81 sends a 2-byte encoder position, laid out like command 80.
        /// </summary>
        public void SetYEncoderHome(ushort pos)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 81);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 82 sends a 2-byte Y position and reads no reply data.
        /// </summary>
        public void SetYPositionForXReset(ushort position)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 82);
                m_arpcCommand[5] = (byte)((position) & 255);
                m_arpcCommand[6] = (byte)(((position) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 84, the companion of SledGoto (83), returns a 4-byte value.
        /// </summary>
        public uint AddressOfSledGoto()
        {
            uint addressOfSledGoto;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 84);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfSledGoto = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfSledGoto;
        }

        /// <summary>
        /// Command 83 sends X then Y destinations as two 32-bit values, waits up to 15000, and
        /// returns a 2-byte sensor value.
        /// </summary>
        public ushort SledGoto(uint xDest, uint yDest)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(8, 83);
                m_arpcCommand[5] = (byte)((xDest) & 255);
                m_arpcCommand[6] = (byte)(((xDest) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((xDest) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((xDest) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((yDest) & 255);
                m_arpcCommand[10] = (byte)(((yDest) & 65280) >> 8);
                m_arpcCommand[11] = (byte)(((yDest) & 16711680) >> 16);
                m_arpcCommand[12] = (byte)(((yDest) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(15000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 86, the companion of StartSealingTimeCheck (85), returns a 4-byte value.
        /// </summary>
        public uint AddressOfStartSealingTimeCheck()
        {
            uint addressOfStartSealingTimeCheck;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 86);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfStartSealingTimeCheck = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfStartSealingTimeCheck;
        }

        /// <summary>
        /// Command 85 has no payload and no reply data.
        /// </summary>
        public void StartSealingTimeCheck()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 85);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 88, the companion of ToPushPosition (87), returns a 4-byte value.
        /// </summary>
        public uint AddressOfToPushPosition()
        {
            uint addressOfToPushPosition;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 88);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfToPushPosition = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfToPushPosition;
        }

        /// <summary>
        /// Command 87 sends a 32-bit position and returns 2 bytes of status flags, within the
        /// normal 2000 timeout.
        /// </summary>
        public ushort ToPushPosition(uint pos)
        {
            ushort statusFlags;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 87);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((pos) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((pos) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                statusFlags = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return statusFlags;
        }

        /// <summary>
        /// Command 90, the companion of ToSealingPosition (89), returns a 4-byte value.
        /// </summary>
        public uint AddressOfToSealingPosition()
        {
            uint addressOfToSealingPosition;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 90);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfToSealingPosition = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfToSealingPosition;
        }

        /// <summary>
        /// Command 89 sends a 5-byte payload. The retry flag takes byte 5, so the position shifts
        /// to bytes 6 to 9 rather than starting at byte 5 as in the other methods.
        /// </summary>
        public ushort ToSealingPosition(bool retry, uint pos)
        {
            ushort statusFlags;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(5, 89);
                m_arpcCommand[5] = (byte)(retry ? 1 : 0);
                m_arpcCommand[6] = (byte)((pos) & 255);
                m_arpcCommand[7] = (byte)(((pos) & 65280) >> 8);
                m_arpcCommand[8] = (byte)(((pos) & 16711680) >> 16);
                m_arpcCommand[9] = (byte)(((pos) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                statusFlags = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return statusFlags;
        }

        /// <summary>
        /// Command 92, the companion of ToSealingSensor (91), returns a 4-byte value.
        /// </summary>
        public uint AddressOfToSealingSensor()
        {
            uint addressOfToSealingSensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 92);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfToSealingSensor = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfToSealingSensor;
        }

        /// <summary>
        /// Command 91 sends a 32-bit sensor position and returns 2 bytes of status flags.
        /// </summary>
        public ushort ToSealingSensor(uint sensorPosition)
        {
            ushort statusFlags;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 91);
                m_arpcCommand[5] = (byte)((sensorPosition) & 255);
                m_arpcCommand[6] = (byte)(((sensorPosition) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((sensorPosition) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((sensorPosition) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                statusFlags = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return statusFlags;
        }

        /// <summary>
        /// Command 94, the companion of TryGotoX (93), returns a 4-byte value.
        /// </summary>
        public uint AddressOfTryGotoX()
        {
            uint addressOfTryGotoX;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 94);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfTryGotoX = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfTryGotoX;
        }

        /// <summary>
        /// Command 93 sends a 4-byte destination and a 2-byte encoder value (6 bytes) and returns
        /// one byte, nonzero meaning true. It uses the 2000 timeout rather than the 15000 of the
        /// movement commands.
        /// </summary>
        public bool TryGotoX(uint destination, ushort encoder)
        {
            bool sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 93);
                m_arpcCommand[5] = (byte)((destination) & 255);
                m_arpcCommand[6] = (byte)(((destination) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((destination) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((destination) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((encoder) & 255);
                m_arpcCommand[10] = (byte)(((encoder) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                sensor = ((m_arpcReply[4] == 0) ? false : true);

            }
            return sensor;
        }

        /// <summary>
        /// Command 96, the companion of TryGotoY (95), returns a 4-byte value.
        /// </summary>
        public uint AddressOfTryGotoY()
        {
            uint addressOfTryGotoY;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 96);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfTryGotoY = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfTryGotoY;
        }

        /// <summary>
        /// Command 95 takes the destination as a ushort, so its payload is 4 bytes against
        /// TryGotoX's 6: destination in bytes 5 to 6, encoder in bytes 7 to 8.
        /// </summary>
        public bool TryGotoY(ushort destination, ushort encoder)
        {
            bool sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 95);
                m_arpcCommand[5] = (byte)((destination) & 255);
                m_arpcCommand[6] = (byte)(((destination) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((encoder) & 255);
                m_arpcCommand[8] = (byte)(((encoder) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                sensor = ((m_arpcReply[4] == 0) ? false : true);

            }
            return sensor;
        }

        /// <summary>
        /// Command 98, the companion of TryGotoYSpec (97), returns a 4-byte value.
        /// </summary>
        public uint AddressOfTryGotoYSpec()
        {
            uint addressOfTryGotoYSpec;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 98);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfTryGotoYSpec = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfTryGotoYSpec;
        }

        /// <summary>
        /// Command 97 sends one 32-bit destination spec and returns a 1-byte flag as bool.
        /// </summary>
        public bool TryGotoYSpec(uint destSpec)
        {
            bool sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 97);
                m_arpcCommand[5] = (byte)((destSpec) & 255);
                m_arpcCommand[6] = (byte)(((destSpec) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((destSpec) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((destSpec) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                sensor = ((m_arpcReply[4] == 0) ? false : true);

            }
            return sensor;
        }

        /// <summary>
        /// Command 100, the companion of TrySledGoto (99), returns a 4-byte value.
        /// </summary>
        public uint AddressOfTrySledGoto()
        {
            uint addressOfTrySledGoto;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 100);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfTrySledGoto = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfTrySledGoto;
        }

        /// <summary>
        /// Command 99 uses the same 8-byte X/Y layout as SledGoto (83) but waits only 2000 instead
        /// of 15000.
        /// </summary>
        public ushort TrySledGoto(uint xDest, uint yDest)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(8, 99);
                m_arpcCommand[5] = (byte)((xDest) & 255);
                m_arpcCommand[6] = (byte)(((xDest) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((xDest) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((xDest) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((yDest) & 255);
                m_arpcCommand[10] = (byte)(((yDest) & 65280) >> 8);
                m_arpcCommand[11] = (byte)(((yDest) & 16711680) >> 16);
                m_arpcCommand[12] = (byte)(((yDest) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 101 sends a payload of 4 + block.Count bytes: the address in bytes 5 to 8, then
        /// the block from byte 9. A 3-byte block gives a 7-byte payload with data in bytes 9 to 11.
        /// A null block throws at block.Count.
        /// </summary>
        public void WriteMemory(uint address, List<byte> block)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand((4 + block.Count), 101);
                m_arpcCommand[5] = (byte)((address) & 255);
                m_arpcCommand[6] = (byte)(((address) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((address) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((address) & 4278190080) >> 24);
                int i = 9;
                foreach (byte Item in block)
                {
                    // Bytes are copied in list order; the & 255 leaves a byte unchanged.
                    m_arpcCommand[i++] = ((byte)((Item) & 255));
                }
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 103, the companion of XGotoAndCheck (102), returns a 4-byte value.
        /// </summary>
        public uint AddressOfXGotoAndCheck()
        {
            uint addressOfXGotoAndCheck;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 103);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfXGotoAndCheck = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfXGotoAndCheck;
        }

        /// <summary>
        /// Command 102 sends a 4-byte destination and a 2-byte encoder value and returns 2 bytes of
        /// status flags.
        /// </summary>
        public ushort XGotoAndCheck(uint destination, ushort encoder)
        {
            ushort statusFlags;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 102);
                m_arpcCommand[5] = (byte)((destination) & 255);
                m_arpcCommand[6] = (byte)(((destination) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((destination) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((destination) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((encoder) & 255);
                m_arpcCommand[10] = (byte)(((encoder) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                statusFlags = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return statusFlags;
        }

        /// <summary>
        /// Command 105, the companion of YGotoAndCheck (104), returns a 4-byte value.
        /// </summary>
        public uint AddressOfYGotoAndCheck()
        {
            uint addressOfYGotoAndCheck;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 105);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfYGotoAndCheck = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfYGotoAndCheck;
        }

        /// <summary>
        /// Command 104 has the same 6-byte payload and 2-byte flag reply as XGotoAndCheck.
        /// </summary>
        public ushort YGotoAndCheck(uint destination, ushort encoder)
        {
            ushort statusFlags;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 104);
                m_arpcCommand[5] = (byte)((destination) & 255);
                m_arpcCommand[6] = (byte)(((destination) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((destination) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((destination) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((encoder) & 255);
                m_arpcCommand[10] = (byte)(((encoder) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                statusFlags = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return statusFlags;
        }

        /// <summary>
        /// Command 107, the companion of EventLogAddEntry (106), returns a 4-byte value.
        /// </summary>
        public uint AddressOfEventLogAddEntry()
        {
            uint addressOfEventLogAddEntry;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 107);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfEventLogAddEntry = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfEventLogAddEntry;
        }

        /// <summary>
        /// Command 106 sends a 2-byte code and a 4-byte info word, the same pair that
        /// GetOneLogEntry later reads back and formats.
        /// </summary>
        public void EventLogAddEntry(ushort code, uint info)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 106);
                m_arpcCommand[5] = (byte)((code) & 255);
                m_arpcCommand[6] = (byte)(((code) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((info) & 255);
                m_arpcCommand[8] = (byte)(((info) & 65280) >> 8);
                m_arpcCommand[9] = (byte)(((info) & 16711680) >> 16);
                m_arpcCommand[10] = (byte)(((info) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 109, the companion of EventLogForceEntry (108), returns a 4-byte value.
        /// </summary>
        public uint AddressOfEventLogForceEntry()
        {
            uint addressOfEventLogForceEntry;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 109);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfEventLogForceEntry = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfEventLogForceEntry;
        }

        /// <summary>
        /// Command 108 has the same 6-byte code-plus-info layout as EventLogAddEntry.
        /// </summary>
        public void EventLogForceEntry(ushort code, uint info)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 108);
                m_arpcCommand[5] = (byte)((code) & 255);
                m_arpcCommand[6] = (byte)(((code) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((info) & 255);
                m_arpcCommand[8] = (byte)(((info) & 65280) >> 8);
                m_arpcCommand[9] = (byte)(((info) & 16711680) >> 16);
                m_arpcCommand[10] = (byte)(((info) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 110 returns 10 bytes: time in bytes 4 to 7, code in bytes 8 to 9 and info in
        /// bytes 10 to 13. GetOneLogEntry uses it when clearing and treats code 0 as an empty log.
        /// </summary>
        public void EventLogGetEntryAndClear(out uint time, out ushort code, out uint info)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 110);
                ArpcSendAndWaitForReply(2000, 10, PacketType.AutoReply);
                time = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));
                code = (ushort)(m_arpcReply[8] | (m_arpcReply[9] << 8));
                info = (uint)(m_arpcReply[10] | (m_arpcReply[11] << 8) | (m_arpcReply[12] << 16) | (m_arpcReply[13] << 24));

            }
        }

        /// <summary>
        /// Command 111 returns a 2-byte count, to which CollectLog adds one before reading.
        /// </summary>
        public ushort EventLogGetEntryCount()
        {
            ushort entryCount;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 111);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                entryCount = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return entryCount;
        }

        /// <summary>
        /// Command 112 returns the same 10-byte time, code and info layout as command 110;
        /// GetOneLogEntry uses it when not clearing.
        /// </summary>
        public void EventLogGetOldestEntry(out uint time, out ushort code, out uint info)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 112);
                ArpcSendAndWaitForReply(2000, 10, PacketType.AutoReply);
                time = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));
                code = (ushort)(m_arpcReply[8] | (m_arpcReply[9] << 8));
                info = (uint)(m_arpcReply[10] | (m_arpcReply[11] << 8) | (m_arpcReply[12] << 16) | (m_arpcReply[13] << 24));

            }
        }

        /// <summary>
        /// Command 113 has no payload and returns a 32-bit value.
        /// </summary>
        public uint EventLogGetRunCounterAddress()
        {
            uint runCounterAddress;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 113);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                runCounterAddress = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return runCounterAddress;
        }

        /// <summary>
        /// Command 114 returns 7 bytes: a 2-byte year, then one byte each for month, day, hour,
        /// minute and second. Connect builds its log base time from them.
        /// </summary>
        public void EventLogGetTimeOfReset(out ushort year, out byte month, out byte day, out byte hour, out byte minute, out byte second)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 114);
                ArpcSendAndWaitForReply(2000, 7, PacketType.AutoReply);
                year = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));
                month = m_arpcReply[6];
                day = m_arpcReply[7];
                hour = m_arpcReply[8];
                minute = m_arpcReply[9];
                second = m_arpcReply[10];

            }
        }

        /// <summary>
        /// Command 115 sends the same 7-byte layout that command 114 returns; UpdateTime sends the
        /// PC clock with it.
        /// </summary>
        public void EventLogResetTime(ushort year, byte month, byte day, byte hour, byte minute, byte second)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(7, 115);
                m_arpcCommand[5] = (byte)((year) & 255);
                m_arpcCommand[6] = (byte)(((year) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((month) & 255);
                m_arpcCommand[8] = (byte)((day) & 255);
                m_arpcCommand[9] = (byte)((hour) & 255);
                m_arpcCommand[10] = (byte)((minute) & 255);
                m_arpcCommand[11] = (byte)((second) & 255);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 117, the companion of ErrorGetAndClear (116), returns a 4-byte value.
        /// </summary>
        public uint AddressOfErrorGetAndClear()
        {
            uint addressOfErrorGetAndClear;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 117);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfErrorGetAndClear = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfErrorGetAndClear;
        }

        /// <summary>
        /// Command 116 has no payload and returns a 2-byte error code.
        /// </summary>
        public ushort ErrorGetAndClear()
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 116);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 119, the companion of ErrorSetLastError (118), returns a 4-byte value.
        /// </summary>
        public uint AddressOfErrorSetLastError()
        {
            uint addressOfErrorSetLastError;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 119);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfErrorSetLastError = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfErrorSetLastError;
        }

        /// <summary>
        /// Command 118 sends a 2-byte error code and reads no reply data.
        /// </summary>
        public void ErrorSetLastError(ushort error)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 118);
                m_arpcCommand[5] = (byte)((error) & 255);
                m_arpcCommand[6] = (byte)(((error) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 120 returns 5 bytes. The 2-byte sum in bytes 4 to 5 is the return value; result,
        /// min and max follow in bytes 6, 7 and 8, although they are assigned before the sum.
        /// CheckHardware fails on any nonzero sum.
        /// </summary>
        public ushort CymenoCpuFindComparatorThreshold(out byte result, out byte min, out byte max)
        {
            ushort sum;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 120);
                ArpcSendAndWaitForReply(2000, 5, PacketType.AutoReply);
                result = m_arpcReply[6];
                min = m_arpcReply[7];
                max = m_arpcReply[8];
                sum = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sum;
        }

        /// <summary>
        /// Command 121 returns a 2-byte value; CheckHardware tests its bits 0x100 and 0x400.
        /// </summary>
        public ushort CymenoCpuGetMultiCS2()
        {
            ushort value;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 121);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                value = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return value;
        }

        /// <summary>
        /// Command 122 returns a 2-byte status; CheckHardware tests bits 0x10 and 0x20.
        /// </summary>
        public ushort CymenoCpuGetSensorStatus()
        {
            ushort status;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 122);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                status = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return status;
        }

        /// <summary>
        /// Command 123 returns two ushorts: pos0 from bytes 4 to 5 and pos1 from bytes 6 to 7.
        /// </summary>
        public void CymenoCpuReadEncoders(out ushort pos0, out ushort pos1)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 123);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                pos0 = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));
                pos1 = (ushort)(m_arpcReply[6] | (m_arpcReply[7] << 8));

            }
        }

        /// <summary>
        /// Command 124 sends address, connector and delay as three ushorts (6 bytes). A nonzero
        /// 1-byte reply is returned as true, which CheckHardware treats as a board failure.
        /// </summary>
        public bool CymenoCpuReadSensorInput(ushort address, ushort connector, ushort delay)
        {
            bool error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 124);
                m_arpcCommand[5] = (byte)((address) & 255);
                m_arpcCommand[6] = (byte)(((address) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((connector) & 255);
                m_arpcCommand[8] = (byte)(((connector) & 65280) >> 8);
                m_arpcCommand[9] = (byte)((delay) & 255);
                m_arpcCommand[10] = (byte)(((delay) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                error = ((m_arpcReply[4] == 0) ? false : true);

            }
            return error;
        }

        /// <summary>
        /// Command 125 sends one byte; CheckHardware sends 0 and later 0x80.
        /// </summary>
        public void CymenoCpuSetDynodeVoltage(byte value)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 125);
                m_arpcCommand[5] = (byte)((value) & 255);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 126 sends a 2-byte value and reads no reply data.
        /// </summary>
        public void CymenoCpuWriteCommandIo(ushort value)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 126);
                m_arpcCommand[5] = (byte)((value) & 255);
                m_arpcCommand[6] = (byte)(((value) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 128, the companion of BinarySensorIsSensing (127), returns a 4-byte value.
        /// </summary>
        public uint AddressOfBinarySensorIsSensing()
        {
            uint addressOfBinarySensorIsSensing;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 128);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfBinarySensorIsSensing = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfBinarySensorIsSensing;
        }

        /// <summary>
        /// Command 127 sends a 2-byte sensor id and returns a 1-byte flag as bool.
        /// </summary>
        public bool BinarySensorIsSensing(ushort sensor)
        {
            bool isSensing;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 127);
                m_arpcCommand[5] = (byte)((sensor) & 255);
                m_arpcCommand[6] = (byte)(((sensor) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                isSensing = ((m_arpcReply[4] == 0) ? false : true);

            }
            return isSensing;
        }

        /// <summary>
        /// Command 129 sends a 2-byte motor id and returns a 32-bit value.
        /// </summary>
        public uint MotorGetAccelDV(ushort motor)
        {
            uint velocityChange;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 129);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                velocityChange = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return velocityChange;
        }

        /// <summary>
        /// Command 130 has the same shape as command 129: a 2-byte motor id in, a 32-bit value out.
        /// </summary>
        public uint MotorGetDecelDV(ushort motor)
        {
            uint velocityChange;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 130);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                velocityChange = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return velocityChange;
        }

        /// <summary>
        /// Command 131 sends the motor id and returns a 2-byte value; MotorSetHoldPower (138)
        /// writes it.
        /// </summary>
        public ushort MotorGetHoldPower(ushort motor)
        {
            ushort percentage;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 131);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                percentage = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return percentage;
        }

        /// <summary>
        /// Command 132 sends the motor id and returns a 32-bit speed.
        /// </summary>
        public uint MotorGetMinSpeed(ushort motor)
        {
            uint speed;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 132);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                speed = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return speed;
        }

        /// <summary>
        /// Command 133 sends the motor id and returns a 32-bit position; MotorSetPosition (141)
        /// writes it.
        /// </summary>
        public uint MotorGetPosition(ushort motor)
        {
            uint position;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 133);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                position = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return position;
        }

        /// <summary>
        /// Command 134 returns the 2-byte value that MotorSetPower (142) writes.
        /// </summary>
        public ushort MotorGetPower(ushort motor)
        {
            ushort percentage;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 134);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                percentage = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return percentage;
        }

        /// <summary>
        /// Command 135 returns the 32-bit speed that MotorSetSpeed (143) writes.
        /// </summary>
        public uint MotorGetSpeed(ushort motor)
        {
            uint speed;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 135);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                speed = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return speed;
        }

        /// <summary>
        /// Command 136 sends the motor id (2 bytes) and a 32-bit value (6 bytes in all) and returns
        /// a 2-byte error code from the device.
        /// </summary>
        public ushort MotorSetAccelDV(ushort motor, uint velocityChange)
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 136);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((velocityChange) & 255);
                m_arpcCommand[8] = (byte)(((velocityChange) & 65280) >> 8);
                m_arpcCommand[9] = (byte)(((velocityChange) & 16711680) >> 16);
                m_arpcCommand[10] = (byte)(((velocityChange) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 137 has the same 6-byte layout and 2-byte error reply as command 136.
        /// </summary>
        public ushort MotorSetDecelDV(ushort motor, uint velocityChange)
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 137);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((velocityChange) & 255);
                m_arpcCommand[8] = (byte)(((velocityChange) & 65280) >> 8);
                m_arpcCommand[9] = (byte)(((velocityChange) & 16711680) >> 16);
                m_arpcCommand[10] = (byte)(((velocityChange) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 139, the companion of MotorSetHoldPower (138), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMotorSetHoldPower()
        {
            uint addressOfMotorSetHoldPower;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 139);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMotorSetHoldPower = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMotorSetHoldPower;
        }

        /// <summary>
        /// Command 138 sends motor and percentage as two ushorts and returns a 2-byte error code.
        /// </summary>
        public ushort MotorSetHoldPower(ushort motor, ushort percentage)
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 138);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((percentage) & 255);
                m_arpcCommand[8] = (byte)(((percentage) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 140 sends the motor id and a 32-bit speed and returns a 2-byte error code.
        /// </summary>
        public ushort MotorSetMinSpeed(ushort motor, uint speed)
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 140);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((speed) & 255);
                m_arpcCommand[8] = (byte)(((speed) & 65280) >> 8);
                m_arpcCommand[9] = (byte)(((speed) & 16711680) >> 16);
                m_arpcCommand[10] = (byte)(((speed) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 141 sends the motor id and a 32-bit position and returns a 2-byte error code.
        /// </summary>
        public ushort MotorSetPosition(ushort motor, uint position)
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 141);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((position) & 255);
                m_arpcCommand[8] = (byte)(((position) & 65280) >> 8);
                m_arpcCommand[9] = (byte)(((position) & 16711680) >> 16);
                m_arpcCommand[10] = (byte)(((position) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 142 sends motor and percentage as two ushorts and returns a 2-byte error code.
        /// </summary>
        public ushort MotorSetPower(ushort motor, ushort percentage)
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 142);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((percentage) & 255);
                m_arpcCommand[8] = (byte)(((percentage) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 144, the companion of MotorSetSpeed (143), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMotorSetSpeed()
        {
            uint addressOfMotorSetSpeed;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 144);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMotorSetSpeed = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMotorSetSpeed;
        }

        /// <summary>
        /// Command 143 sends the motor id and a 32-bit speed (6 bytes) and returns a 2-byte error
        /// code.
        /// </summary>
        public ushort MotorSetSpeed(ushort motor, uint speed)
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 143);
                m_arpcCommand[5] = (byte)((motor) & 255);
                m_arpcCommand[6] = (byte)(((motor) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((speed) & 255);
                m_arpcCommand[8] = (byte)(((speed) & 65280) >> 8);
                m_arpcCommand[9] = (byte)(((speed) & 16711680) >> 16);
                m_arpcCommand[10] = (byte)(((speed) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 146, the companion of StepperSetHoldPower (145), returns a 4-byte value.
        /// </summary>
        public uint AddressOfStepperSetHoldPower()
        {
            uint addressOfStepperSetHoldPower;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 146);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfStepperSetHoldPower = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfStepperSetHoldPower;
        }

        /// <summary>
        /// Command 145 sends stepper and percentage as two ushorts and returns a 2-byte error code.
        /// </summary>
        public ushort StepperSetHoldPower(ushort stepper, ushort percentage)
        {
            ushort error;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 145);
                m_arpcCommand[5] = (byte)((stepper) & 255);
                m_arpcCommand[6] = (byte)(((stepper) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((percentage) & 255);
                m_arpcCommand[8] = (byte)(((percentage) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                error = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return error;
        }

        /// <summary>
        /// Command 147 sends a 32-bit movement id and returns a 32-bit position.
        /// </summary>
        public uint MovementGetHomePosition(uint movement)
        {
            uint homePosition;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 147);
                m_arpcCommand[5] = (byte)((movement) & 255);
                m_arpcCommand[6] = (byte)(((movement) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((movement) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((movement) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                homePosition = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return homePosition;
        }

        /// <summary>
        /// Command 148 sends a 32-bit movement id and returns a 2-byte motor id, the width the
        /// Motor methods take.
        /// </summary>
        public ushort MovementGetMotor(uint movement)
        {
            ushort motor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 148);
                m_arpcCommand[5] = (byte)((movement) & 255);
                m_arpcCommand[6] = (byte)(((movement) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((movement) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((movement) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                motor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return motor;
        }

        /// <summary>
        /// Command 149 sends a 32-bit movement id and returns a 32-bit position.
        /// </summary>
        public uint MovementGetSavedPosition(uint movement)
        {
            uint position;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 149);
                m_arpcCommand[5] = (byte)((movement) & 255);
                m_arpcCommand[6] = (byte)(((movement) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((movement) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((movement) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                position = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return position;
        }

        /// <summary>
        /// Command 150 sends a 32-bit movement id and returns a 2-byte sensor id.
        /// </summary>
        public ushort MovementGetSensor(uint movement)
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 150);
                m_arpcCommand[5] = (byte)((movement) & 255);
                m_arpcCommand[6] = (byte)(((movement) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((movement) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((movement) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 151 sends a 32-bit mover id and returns a 32-bit speed; AppMovemSetHomeSpeed
        /// (154) writes it.
        /// </summary>
        public uint AppMovemGetHomeSpeed(uint mover)
        {
            uint homeSpeed;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 151);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                homeSpeed = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return homeSpeed;
        }

        /// <summary>
        /// Command 152 sends a 32-bit mover id and returns a 1-byte flag, nonzero meaning true.
        /// </summary>
        public bool AppMovemIsPositionKnown(uint mover)
        {
            bool result;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 152);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                result = ((m_arpcReply[4] == 0) ? false : true);

            }
            return result;
        }

        /// <summary>
        /// Command 153 sends mover and a signed distance, both 4 bytes; a negative distance goes
        /// out as two's complement. Returns a 2-byte result.
        /// </summary>
        public ushort AppMovemSetHomeDist(uint mover, int distance)
        {
            ushort result;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(8, 153);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((distance) & 255);
                m_arpcCommand[10] = (byte)(((distance) & 65280) >> 8);
                m_arpcCommand[11] = (byte)(((distance) & 16711680) >> 16);
                m_arpcCommand[12] = (byte)(((distance) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                result = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return result;
        }

        /// <summary>
        /// Command 154 sends mover and speed as two 32-bit values and returns a 2-byte result.
        /// </summary>
        public ushort AppMovemSetHomeSpeed(uint mover, uint speed)
        {
            ushort result;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(8, 154);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((speed) & 255);
                m_arpcCommand[10] = (byte)(((speed) & 65280) >> 8);
                m_arpcCommand[11] = (byte)(((speed) & 16711680) >> 16);
                m_arpcCommand[12] = (byte)(((speed) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                result = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return result;
        }

        /// <summary>
        /// Command 155 sends a 4-byte mover and a 2-byte limit (6 bytes) and reads no reply data.
        /// </summary>
        public void AppMovemSetStepErrorLimit(uint mover, ushort limit)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 155);
                m_arpcCommand[5] = (byte)((mover) & 255);
                m_arpcCommand[6] = (byte)(((mover) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((mover) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((mover) & 4278190080) >> 24);
                m_arpcCommand[9] = (byte)((limit) & 255);
                m_arpcCommand[10] = (byte)(((limit) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 156 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint XMoverGetMover()
        {
            uint mover;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 156);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                mover = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return mover;
        }

        /// <summary>
        /// Command 157 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint YMoverGetMover()
        {
            uint mover;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 157);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                mover = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return mover;
        }

        /// <summary>
        /// Command 158 has no payload and no reply data.
        /// </summary>
        public void EmissionFilterClearFilterPos()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 158);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 159 returns the 2-byte position that EmissionFilterSetFilterPos (162) writes.
        /// </summary>
        public ushort EmissionFilterGetFilterPos()
        {
            ushort filterPos;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 159);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                filterPos = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return filterPos;
        }

        /// <summary>
        /// Command 160 has no payload and returns a 32-bit value.
        /// </summary>
        public uint EmissionFilterGetIdMover()
        {
            uint result;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 160);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                result = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return result;
        }

        /// <summary>
        /// Command 161 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint EmissionFilterGetMover()
        {
            uint result;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 161);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                result = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return result;
        }

        /// <summary>
        /// Command 162 sends a 2-byte filter position and reads no reply data.
        /// </summary>
        public void EmissionFilterSetFilterPos(ushort pos)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 162);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 163 has no payload and no reply data, like the emission-filter command 158.
        /// </summary>
        public void ExcitationFilterClearFilterPos()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 163);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 164 returns the 2-byte position that ExcitationFilterSetFilterPos (169) writes.
        /// </summary>
        public ushort ExcitationFilterGetFilterPos()
        {
            ushort filterPos;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 164);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                filterPos = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return filterPos;
        }

        /// <summary>
        /// Command 165 has no payload and returns a 2-byte sensor id; the emission filter has no
        /// matching command here.
        /// </summary>
        public ushort ExcitationFilterGetHomeSensor()
        {
            ushort homeSensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 165);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                homeSensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return homeSensor;
        }

        /// <summary>
        /// Command 166 has no payload and returns a 32-bit value.
        /// </summary>
        public uint ExcitationFilterGetIdMover()
        {
            uint result;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 166);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                result = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return result;
        }

        /// <summary>
        /// Command 167 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint ExcitationFilterGetMover()
        {
            uint result;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 167);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                result = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return result;
        }

        /// <summary>
        /// Command 168 has no payload and returns a 2-byte sensor value.
        /// </summary>
        public ushort ExcitationFilterGetSensor()
        {
            ushort sensor;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 168);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                sensor = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sensor;
        }

        /// <summary>
        /// Command 169 sends a 2-byte filter position and reads no reply data.
        /// </summary>
        public void ExcitationFilterSetFilterPos(ushort pos)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 169);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 170 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint SealerGetMover()
        {
            uint mover;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 170);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                mover = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return mover;
        }

        /// <summary>
        /// Command 171 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint SealerGetSealingMover()
        {
            uint mover;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 171);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                mover = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return mover;
        }

        /// <summary>
        /// Command 172 sends a 2-byte distance and reads no reply data.
        /// </summary>
        public void SealerSetStopDistance(ushort dist)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 172);
                m_arpcCommand[5] = (byte)((dist) & 255);
                m_arpcCommand[6] = (byte)(((dist) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 174, the companion of SealerToSealingPosition (173), returns a 4-byte value.
        /// </summary>
        public uint AddressOfSealerToSealingPosition()
        {
            uint addressOfSealerToSealingPosition;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 174);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfSealerToSealingPosition = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfSealerToSealingPosition;
        }

        /// <summary>
        /// Command 173 sends a 32-bit position and reads no reply data, using the 2000 timeout
        /// rather than 15000.
        /// </summary>
        public void SealerToSealingPosition(uint pos)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 173);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((pos) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((pos) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 175 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint PusherGetMover()
        {
            uint mover;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 175);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                mover = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return mover;
        }

        /// <summary>
        /// Command 176 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint PusherGetPushingMover()
        {
            uint mover;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 176);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                mover = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return mover;
        }

        /// <summary>
        /// Command 177 sends a 2-byte distance and reads no reply data.
        /// </summary>
        public void PusherSetStopDistance(ushort dist)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 177);
                m_arpcCommand[5] = (byte)((dist) & 255);
                m_arpcCommand[6] = (byte)(((dist) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 179, the companion of PusherToPushPosition (178), returns a 4-byte value.
        /// </summary>
        public uint AddressOfPusherToPushPosition()
        {
            uint addressOfPusherToPushPosition;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 179);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfPusherToPushPosition = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfPusherToPushPosition;
        }

        /// <summary>
        /// Command 178 sends a 32-bit position and reads no reply data.
        /// </summary>
        public void PusherToPushPosition(uint pos)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 178);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(((pos) & 16711680) >> 16);
                m_arpcCommand[8] = (byte)(((pos) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 180 has no payload and returns a 32-bit mover id.
        /// </summary>
        public uint ClutchGetMover()
        {
            uint mover;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 180);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                mover = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return mover;
        }

        /// <summary>
        /// Command 182, the companion of HeaterEnable (181), returns a 4-byte value.
        /// </summary>
        public uint AddressOfHeaterEnable()
        {
            uint addressOfHeaterEnable;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 182);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfHeaterEnable = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfHeaterEnable;
        }

        /// <summary>
        /// Command 181 sends the heater id as a ushort (2 bytes) plus a flag byte, 3 bytes in all.
        /// HeaterSetOn (199) instead sends a HeaterId as one byte.
        /// </summary>
        public void HeaterEnable(ushort heaterId, bool doEnable)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 181);
                m_arpcCommand[5] = (byte)((heaterId) & 255);
                m_arpcCommand[6] = (byte)(((heaterId) & 65280) >> 8);
                m_arpcCommand[7] = (byte)(doEnable ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 183 sends the heater id as one byte and returns a single byte.
        /// </summary>
        public byte HeaterGetAveragePower(HeaterId heater)
        {
            byte avgPower;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 183);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                avgPower = m_arpcReply[4];

            }
            return avgPower;
        }

        /// <summary>
        /// Command 184 sends a 2-byte connector and returns a 1-byte flag as bool; CheckHardware
        /// passes 0x800 and 0x100.
        /// </summary>
        public bool HeaterGetBoardState(ushort connector)
        {
            bool isErrorStateFlagSet;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 184);
                m_arpcCommand[5] = (byte)((connector) & 255);
                m_arpcCommand[6] = (byte)(((connector) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                isErrorStateFlagSet = ((m_arpcReply[4] == 0) ? false : true);

            }
            return isErrorStateFlagSet;
        }

        /// <summary>
        /// Command 185 returns the 2-byte value that HeaterSetMaxWaitTime (194) writes.
        /// </summary>
        public ushort HeaterGetMaxWaitTime(HeaterId heaterId)
        {
            ushort seconds;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 185);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                seconds = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return seconds;
        }

        /// <summary>
        /// Command 186 returns the 2-byte coefficient that HeaterSetPCoefficient (203) writes.
        /// </summary>
        public ushort HeaterGetPCoefficient(HeaterId heater)
        {
            ushort pCoeff;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 186);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                pCoeff = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return pCoeff;
        }

        /// <summary>
        /// Command 187 returns the 2-byte target that HeaterSetTargetTemperature (208) writes.
        /// </summary>
        public ushort HeaterGetTargetTemperature(HeaterId heater)
        {
            ushort temperature;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 187);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                temperature = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return temperature;
        }

        /// <summary>
        /// Command 189, the companion of HeaterGetTemperature (188), returns a 4-byte value.
        /// </summary>
        public uint AddressOfHeaterGetTemperature()
        {
            uint addressOfHeaterGetTemperature;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 189);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfHeaterGetTemperature = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfHeaterGetTemperature;
        }

        /// <summary>
        /// Command 188 returns a raw ushort; CheckHardware reads it as hundredths of a degree and
        /// accepts 1000 to 25000.
        /// </summary>
        public ushort HeaterGetTemperature(HeaterId heater)
        {
            ushort temperature;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 188);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                temperature = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return temperature;
        }

        /// <summary>
        /// Command 190 sends a one-byte heater id and returns a 1-byte flag as bool.
        /// </summary>
        public bool HeaterIsOn(HeaterId heater)
        {
            bool isOn;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 190);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                isOn = ((m_arpcReply[4] == 0) ? false : true);

            }
            return isOn;
        }

        /// <summary>
        /// Command 191 sends a one-byte heater id and returns a 2-byte value.
        /// </summary>
        public ushort HeaterReadADC(HeaterId heaterId)
        {
            ushort sum;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 191);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                sum = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return sum;
        }

        /// <summary>
        /// Command 192 sends a one-byte heater id and a 2-byte limit (3 bytes) and reads no reply
        /// data.
        /// </summary>
        public void HeaterSetErrorLimit(HeaterId heaterId, ushort limit)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 192);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                m_arpcCommand[6] = (byte)((limit) & 255);
                m_arpcCommand[7] = (byte)(((limit) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 193 has the same id-plus-ushort layout as command 192.
        /// </summary>
        public void HeaterSetMaxReheatTime(HeaterId heaterId, ushort seconds)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 193);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                m_arpcCommand[6] = (byte)((seconds) & 255);
                m_arpcCommand[7] = (byte)(((seconds) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 195, the companion of HeaterSetMaxWaitTime (194), returns a 4-byte value.
        /// </summary>
        public uint AddressOfHeaterSetMaxWaitTime()
        {
            uint addressOfHeaterSetMaxWaitTime;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 195);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfHeaterSetMaxWaitTime = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfHeaterSetMaxWaitTime;
        }

        /// <summary>
        /// Command 194 sends a one-byte heater id and 2-byte seconds; HeaterGetMaxWaitTime (185)
        /// reads the value back.
        /// </summary>
        public void HeaterSetMaxWaitTime(HeaterId heaterId, ushort seconds)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 194);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                m_arpcCommand[6] = (byte)((seconds) & 255);
                m_arpcCommand[7] = (byte)(((seconds) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 197, the companion of HeaterSetMeasTempCheck (196), returns a 4-byte value.
        /// </summary>
        public uint AddressOfHeaterSetMeasTempCheck()
        {
            uint addressOfHeaterSetMeasTempCheck;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 197);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfHeaterSetMeasTempCheck = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfHeaterSetMeasTempCheck;
        }

        /// <summary>
        /// Command 196 sends a single flag byte, 1 or 0.
        /// </summary>
        public void HeaterSetMeasTempCheck(bool on)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 196);
                m_arpcCommand[5] = (byte)(on ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 198 sends a signed offset. The short is promoted to int, so -2 goes out as 0xFE,
        /// 0xFF.
        /// </summary>
        public void HeaterSetOffset(HeaterId heaterId, short offset)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 198);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                m_arpcCommand[6] = (byte)((offset) & 255);
                m_arpcCommand[7] = (byte)(((offset) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 199 sends a one-byte heater id and a flag byte.
        /// </summary>
        public void HeaterSetOn(HeaterId heater, bool on)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 199);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                m_arpcCommand[6] = (byte)(on ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 200 sends a one-byte heater id and a 2-byte value.
        /// </summary>
        public void HeaterSetParamA(HeaterId heaterId, ushort a)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 200);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                m_arpcCommand[6] = (byte)((a) & 255);
                m_arpcCommand[7] = (byte)(((a) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 201 has the same layout as command 200.
        /// </summary>
        public void HeaterSetParamB(HeaterId heaterId, ushort b)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 201);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                m_arpcCommand[6] = (byte)((b) & 255);
                m_arpcCommand[7] = (byte)(((b) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 202 has the same layout as commands 200 and 201.
        /// </summary>
        public void HeaterSetParamC(HeaterId heaterId, ushort c)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 202);
                m_arpcCommand[5] = (byte)(((byte)heaterId) & 255);
                m_arpcCommand[6] = (byte)((c) & 255);
                m_arpcCommand[7] = (byte)(((c) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 203 writes the coefficient that HeaterGetPCoefficient (186) reads.
        /// </summary>
        public void HeaterSetPCoefficient(HeaterId heater, ushort pCoeff)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 203);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                m_arpcCommand[6] = (byte)((pCoeff) & 255);
                m_arpcCommand[7] = (byte)(((pCoeff) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 204 sends one byte with no heater id.
        /// </summary>
        public void HeaterSetPeltierVoltage(byte voltage)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 204);
                m_arpcCommand[5] = (byte)((voltage) & 255);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 205 sends the heater id and power as one byte each.
        /// </summary>
        public void HeaterSetPower(HeaterId heater, byte power)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 205);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                m_arpcCommand[6] = ((byte)((power) & 255));
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 207, the companion of HeaterSetTarget (206), returns a 4-byte value.
        /// </summary>
        public uint AddressOfHeaterSetTarget()
        {
            uint addressOfHeaterSetTarget;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 207);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfHeaterSetTarget = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfHeaterSetTarget;
        }

        /// <summary>
        /// Command 206 sends a 2-byte heater id and a 2-byte temperature (4 bytes).
        /// HeaterSetTargetTemperature (208) instead sends a HeaterId as one byte.
        /// </summary>
        public void HeaterSetTarget(ushort heaterId, ushort temperature)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 206);
                m_arpcCommand[5] = (byte)((heaterId) & 255);
                m_arpcCommand[6] = (byte)(((heaterId) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((temperature) & 255);
                m_arpcCommand[8] = (byte)(((temperature) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 208 sends a one-byte heater id and a 2-byte temperature, 3 bytes in all.
        /// </summary>
        public void HeaterSetTargetTemperature(HeaterId heater, ushort temperature)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(3, 208);
                m_arpcCommand[5] = (byte)(((byte)heater) & 255);
                m_arpcCommand[6] = (byte)((temperature) & 255);
                m_arpcCommand[7] = (byte)(((temperature) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 210, the companion of HeaterSetUpdatingInterval (209), returns a 4-byte value.
        /// </summary>
        public uint AddressOfHeaterSetUpdatingInterval()
        {
            uint addressOfHeaterSetUpdatingInterval;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 210);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfHeaterSetUpdatingInterval = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfHeaterSetUpdatingInterval;
        }

        /// <summary>
        /// Command 209 sends a 2-byte heater id and a 2-byte interval.
        /// </summary>
        public void HeaterSetUpdatingInterval(ushort heaterId, ushort interval)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(4, 209);
                m_arpcCommand[5] = (byte)((heaterId) & 255);
                m_arpcCommand[6] = (byte)(((heaterId) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((interval) & 255);
                m_arpcCommand[8] = (byte)(((interval) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 211 sends a flag byte, 1 or 0; TempControlIsEnabled (215) reads it back.
        /// </summary>
        public void TempControlEnable(bool doEnable)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 211);
                m_arpcCommand[5] = (byte)(doEnable ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 212 returns the 2-byte target that TempControlSetTargetTemperature (222) writes.
        /// </summary>
        public ushort TempControlGetTargetTemperature()
        {
            ushort targetTemperature;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 212);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                targetTemperature = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return targetTemperature;
        }

        /// <summary>
        /// Command 214, the companion of TempControlGetTemperature (213), returns a 4-byte value.
        /// </summary>
        public uint AddressOfTempControlGetTemperature()
        {
            uint addressOfTempControlGetTemperature;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 214);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfTempControlGetTemperature = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfTempControlGetTemperature;
        }

        /// <summary>
        /// Command 213 has no payload and returns a 2-byte temperature.
        /// </summary>
        public ushort TempControlGetTemperature()
        {
            ushort temperature;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 213);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                temperature = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return temperature;
        }

        /// <summary>
        /// Command 215 has no payload and returns a 1-byte flag, nonzero meaning true.
        /// </summary>
        public bool TempControlIsEnabled()
        {
            bool isEnabled;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 215);
                ArpcSendAndWaitForReply(2000, 1, PacketType.AutoReply);
                isEnabled = ((m_arpcReply[4] == 0) ? false : true);

            }
            return isEnabled;
        }

        /// <summary>
        /// Command 216 sends a flag byte, 1 or 0.
        /// </summary>
        public void TempControlSetFan(bool on)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 216);
                m_arpcCommand[5] = (byte)(on ? 1 : 0);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 217 sends a 2-byte offset and reads no reply data.
        /// </summary>
        public void TempControlSetFanOffset(ushort offset)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 217);
                m_arpcCommand[5] = (byte)((offset) & 255);
                m_arpcCommand[6] = (byte)(((offset) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 218 sends a 2-byte temperature limit.
        /// </summary>
        public void TempControlSetMaxTemp(ushort temperature)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 218);
                m_arpcCommand[5] = (byte)((temperature) & 255);
                m_arpcCommand[6] = (byte)(((temperature) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 219 sends a 2-byte seconds value.
        /// </summary>
        public void TempControlSetMinFanTime(ushort seconds)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 219);
                m_arpcCommand[5] = (byte)((seconds) & 255);
                m_arpcCommand[6] = (byte)(((seconds) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 220 sends a 2-byte temperature limit, laid out like command 218.
        /// </summary>
        public void TempControlSetMinTemp(ushort temperature)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 220);
                m_arpcCommand[5] = (byte)((temperature) & 255);
                m_arpcCommand[6] = (byte)(((temperature) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 221 sends a signed 2-byte offset as two's complement.
        /// </summary>
        public void TempControlSetOffset(short offset)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 221);
                m_arpcCommand[5] = (byte)((offset) & 255);
                m_arpcCommand[6] = (byte)(((offset) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 222 writes the target that TempControlGetTargetTemperature (212) reads.
        /// </summary>
        public void TempControlSetTargetTemperature(ushort temperature)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 222);
                m_arpcCommand[5] = (byte)((temperature) & 255);
                m_arpcCommand[6] = (byte)(((temperature) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 223 sends a 2-byte seconds value.
        /// </summary>
        public void TempControlSetTempCheckTime(ushort seconds)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 223);
                m_arpcCommand[5] = (byte)((seconds) & 255);
                m_arpcCommand[6] = (byte)(((seconds) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 224 sends a 2-byte flash count and waits up to 5000, longer than the usual 2000.
        /// </summary>
        public void MeasurementDoFlashes(ushort flashCount)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 224);
                m_arpcCommand[5] = (byte)((flashCount) & 255);
                m_arpcCommand[6] = (byte)(((flashCount) & 65280) >> 8);
                ArpcSendAndWaitForReply(5000);

            }
        }

        /// <summary>
        /// Command 225 returns the 2-byte offset that MeasurementSetFluorescenceOffset (238)
        /// writes.
        /// </summary>
        public ushort MeasurementGetFluorescenceOffset()
        {
            ushort offset;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 225);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                offset = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return offset;
        }

        /// <summary>
        /// Command 226 has no payload and returns a 32-bit value.
        /// </summary>
        public uint MeasurementGetLatestReference()
        {
            uint reference;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 226);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                reference = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return reference;
        }

        /// <summary>
        /// Command 227 has no payload and returns a 32-bit value.
        /// </summary>
        public uint MeasurementGetResultAddress()
        {
            uint resultAddress;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 227);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                resultAddress = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return resultAddress;
        }

        /// <summary>
        /// Command 229, the companion of MeasurementMeasurePrompt (228), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMeasurementMeasurePrompt()
        {
            uint addressOfMeasurementMeasurePrompt;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 229);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMeasurementMeasurePrompt = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMeasurementMeasurePrompt;
        }

        /// <summary>
        /// Command 228 sends a 2-byte flash count and returns a 32-bit result within 2000, unlike
        /// the 5000 allowed for MeasurementDoFlashes.
        /// </summary>
        public uint MeasurementMeasurePrompt(ushort flashCount)
        {
            uint resultValue;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 228);
                m_arpcCommand[5] = (byte)((flashCount) & 255);
                m_arpcCommand[6] = (byte)(((flashCount) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                resultValue = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return resultValue;
        }

        /// <summary>
        /// Command 231, the companion of MeasurementSetComparatorThreshold (230), returns a 4-byte
        /// value.
        /// </summary>
        public uint AddressOfMeasurementSetComparatorThreshold()
        {
            uint addressOfMeasurementSetComparatorThreshold;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 231);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMeasurementSetComparatorThreshold = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMeasurementSetComparatorThreshold;
        }

        /// <summary>
        /// Command 230 sends a 2-byte voltage and reads no reply data.
        /// </summary>
        public void MeasurementSetComparatorThreshold(ushort voltage)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 230);
                m_arpcCommand[5] = (byte)((voltage) & 255);
                m_arpcCommand[6] = (byte)(((voltage) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 232 sends a single gain byte.
        /// </summary>
        public void MeasurementSetDigitalGain(byte gain)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 232);
                m_arpcCommand[5] = (byte)((gain) & 255);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 233 sends a single gain byte.
        /// </summary>
        public void MeasurementSetExcitationFilterGain(byte gain)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(1, 233);
                m_arpcCommand[5] = (byte)((gain) & 255);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 235, the companion of MeasurementSetFlashHighLimit (234), returns a 4-byte
        /// value.
        /// </summary>
        public uint AddressOfMeasurementSetFlashHighLimit()
        {
            uint addressOfMeasurementSetFlashHighLimit;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 235);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMeasurementSetFlashHighLimit = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMeasurementSetFlashHighLimit;
        }

        /// <summary>
        /// Command 234 sends a 2-byte limit and reads no reply data.
        /// </summary>
        public void MeasurementSetFlashHighLimit(ushort limit)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 234);
                m_arpcCommand[5] = (byte)((limit) & 255);
                m_arpcCommand[6] = (byte)(((limit) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 237, the companion of MeasurementSetFlashLowLimit (236), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMeasurementSetFlashLowLimit()
        {
            uint addressOfMeasurementSetFlashLowLimit;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 237);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMeasurementSetFlashLowLimit = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMeasurementSetFlashLowLimit;
        }

        /// <summary>
        /// Command 236 sends a 2-byte limit, laid out like command 234.
        /// </summary>
        public void MeasurementSetFlashLowLimit(ushort limit)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 236);
                m_arpcCommand[5] = (byte)((limit) & 255);
                m_arpcCommand[6] = (byte)(((limit) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 238 writes the offset that MeasurementGetFluorescenceOffset (225) reads.
        /// </summary>
        public void MeasurementSetFluorescenceOffset(ushort offset)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 238);
                m_arpcCommand[5] = (byte)((offset) & 255);
                m_arpcCommand[6] = (byte)(((offset) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 240, the companion of MeasurementSetHV (239), returns a 4-byte value.
        /// </summary>
        public uint AddressOfMeasurementSetHV()
        {
            uint addressOfMeasurementSetHV;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 240);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                addressOfMeasurementSetHV = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return addressOfMeasurementSetHV;
        }

        /// <summary>
        /// Command 239 sends a 2-byte voltage; CheckHardware sends 800.
        /// </summary>
        public void MeasurementSetHV(ushort voltage)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 239);
                m_arpcCommand[5] = (byte)((voltage) & 255);
                m_arpcCommand[6] = (byte)(((voltage) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 241 sends a 2-byte pulse length.
        /// </summary>
        public void MeasurementSetPulseLength(ushort pulseLength)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 241);
                m_arpcCommand[5] = (byte)((pulseLength) & 255);
                m_arpcCommand[6] = (byte)(((pulseLength) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 242 has no payload and returns a 32-bit value.
        /// </summary>
        public uint StorageGetAddress()
        {
            uint address;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 242);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                address = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return address;
        }

        /// <summary>
        /// Command 243 has no payload and returns a 32-bit value.
        /// </summary>
        public uint StorageGetLogAddress()
        {
            uint logAddress;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 243);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                logAddress = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return logAddress;
        }

        /// <summary>
        /// Command 244 has no payload and returns a 2-byte size.
        /// </summary>
        public ushort StorageGetLogSize()
        {
            ushort logSize;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 244);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                logSize = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return logSize;
        }

        /// <summary>
        /// Command 245 has no payload and returns a 2-byte size.
        /// </summary>
        public ushort StorageGetSize()
        {
            ushort size;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 245);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                size = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return size;
        }

        /// <summary>
        /// Command 246 sends only the instruction bytes, starting at byte 5, so the payload length
        /// equals instruction.Count. It returns a 2-byte program counter.
        /// </summary>
        public ushort AssayAddInstruction(List<byte> instruction)
        {
            ushort pc;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand((instruction.Count), 246);
                int i = 5;
                foreach (byte Item in instruction)
                {
                    m_arpcCommand[i++] = ((byte)((Item) & 255));
                }
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                pc = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return pc;
        }

        /// <summary>
        /// Command 247 has no payload and no reply data.
        /// </summary>
        public void AssayClear()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 247);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 248 sends a 2-byte position and reads no reply data.
        /// </summary>
        public void AssayClearAt(ushort position)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 248);
                m_arpcCommand[5] = (byte)((position) & 255);
                m_arpcCommand[6] = (byte)(((position) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 249 sends a 2-byte register id and returns a 32-bit value; AssaySetRegister
        /// (252) writes it.
        /// </summary>
        public uint AssayGetRegister(ushort regId)
        {
            uint value;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 249);
                m_arpcCommand[5] = (byte)((regId) & 255);
                m_arpcCommand[6] = (byte)(((regId) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000, 4, PacketType.AutoReply);
                value = (uint)(m_arpcReply[4] | (m_arpcReply[5] << 8) | (m_arpcReply[6] << 16) | (m_arpcReply[7] << 24));

            }
            return value;
        }

        /// <summary>
        /// Command 250 has no payload and returns a 2-byte value.
        /// </summary>
        public ushort AssayGetTop()
        {
            ushort top;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 250);
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                top = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return top;
        }

        /// <summary>
        /// Command 251 sends a 2-byte program counter and reads no reply data.
        /// </summary>
        public void AssaySetPC(ushort pc)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(2, 251);
                m_arpcCommand[5] = (byte)((pc) & 255);
                m_arpcCommand[6] = (byte)(((pc) & 65280) >> 8);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 252 sends a 2-byte register id and a 32-bit value (6 bytes).
        /// </summary>
        public void AssaySetRegister(ushort regId, uint value)
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(6, 252);
                m_arpcCommand[5] = (byte)((regId) & 255);
                m_arpcCommand[6] = (byte)(((regId) & 65280) >> 8);
                m_arpcCommand[7] = (byte)((value) & 255);
                m_arpcCommand[8] = (byte)(((value) & 65280) >> 8);
                m_arpcCommand[9] = (byte)(((value) & 16711680) >> 16);
                m_arpcCommand[10] = (byte)(((value) & 4278190080) >> 24);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 253 has no payload and no reply data.
        /// </summary>
        public void AssayStart()
        {
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand(0, 253);
                ArpcSendAndWaitForReply(2000);

            }
        }

        /// <summary>
        /// Command 254 puts the 2-byte position in bytes 5 to 6 and the instruction from byte 7, so
        /// the payload is 2 + instruction.Count bytes. Returns a 2-byte program counter.
        /// </summary>
        public ushort AssayStoreInstruction(ushort pos, List<byte> instruction)
        {
            ushort pc;
            lock (m_arpcInterfaceLock)
            {
                ArpcPrepareCommand((2 + instruction.Count), 254);
                m_arpcCommand[5] = (byte)((pos) & 255);
                m_arpcCommand[6] = (byte)(((pos) & 65280) >> 8);
                int i = 7;
                foreach (byte Item in instruction)
                {
                    m_arpcCommand[i++] = ((byte)((Item) & 255));
                }
                ArpcSendAndWaitForReply(2000, 2, PacketType.AutoReply);
                pc = (ushort)(m_arpcReply[4] | (m_arpcReply[5] << 8));

            }
            return pc;


        }

        // Reply phase helper to be specilized in the iheritances
        protected override bool ArpcParseReply()
        {
            // Handles replies by their 16-bit function code in bytes 3 and 4, low byte first. Code
            // 49 is passed to OnBarcode and code 50 to OnMemoryDump, each returning true; every
            // other code returns false.
            int functionCode = m_arpcReply[3] + 256 * m_arpcReply[4];
            switch (functionCode)
            {
                case 49:
                    {
                        // Byte 0 is used as the packet length, and a packet shorter than 7 is
                        // rejected.
                        if (m_arpcReply[0] < 7)
                        {
                            return false;
                        }
                        // The scratch list is shared by both branches, so it is emptied before
                        // reuse; OnBarcode copies its contents out.
                        m_arpcListByte.Clear();
                        // Data runs from index 5 up to reply[0] - 3. For example, reply[0] = 10
                        // gives bytes 5, 6 and 7, while the minimum length 7 gives an empty list.
                        int lastI = m_arpcReply[0] - 2;
                        for (int i = 5; i < lastI; ) m_arpcListByte.Add(m_arpcReply[i++]);
                        OnBarcode(m_arpcListByte);
                        return true;
                    }

                case 50:
                    {
                        if (m_arpcReply[0] < 7)
                        {
                            return false;
                        }
                        // Emptied before reuse, as in the barcode branch.
                        m_arpcListByte.Clear();
                        // Uses the same bounds as the barcode branch.
                        int lastI = m_arpcReply[0] - 2;
                        for (int i = 5; i < lastI; ) m_arpcListByte.Add(m_arpcReply[i++]);
                        OnMemoryDump(m_arpcListByte);
                        return true;
                    }
            }
            // Any other function code is left unhandled and reported as false.
            return false;
        }
    }
}
