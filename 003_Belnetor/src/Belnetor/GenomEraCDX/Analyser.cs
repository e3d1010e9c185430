/*
 * Defines the event codes used in the descriptor table and in formatting, the accepted firmware
 * version range, and public buffers that reply parsing fills. It also defines the name tables that
 * turn log info words into text. GetMoverName and GetOperationName serve GetExceptionDescription.
 * OnBarcode and OnMemoryDump copy data out of the reusable parse list. ThrowMalfunction logs a
 * message and then throws it, and SuspendExceptions marks the latest status as suspended.
 */
using System.Collections.Generic;
using RemoteInstruments;
using PacketType = RemoteInstruments.Arpc.PacketType;

namespace Belnetor.GenomEraCDX
{
    public partial class Analyser : IAnalyser
    {
        // Sled, assay and sensor related.
        public const ushort StepperProfileCode = 8451;

        // Heater related
        public const ushort HeaterCode = 28672;

        /// <summary>
        /// 28672 is 0x7000, so these codes are 0x7001 to 0x7004, inside the 0x7000 block of the
        /// descriptor table.
        /// </summary>
        public const ushort TRFChip1Code = 28673;
        public const ushort TRFChip2Code = 28674;
        public const ushort TRFChip3Code = 28675;
        public const ushort TRFChip4Code = 28676;

        /// <summary>
        /// These are 0x7005 to 0x7008, the prompt-count counterparts of the TRF codes.
        /// </summary>
        public const ushort PromptChip1Code = 28677;
        public const ushort PromptChip2Code = 28678;
        public const ushort PromptChip3Code = 28679;
        public const ushort PromptChip4Code = 28680;

        /// <summary>
        /// 0x7009; GetExceptionDescription splits its info word into low and high halves.
        /// </summary>
        public const ushort LabelCode = 28681;

        /// <summary>
        /// 0x700C and 0x700D, placed after the literal 0x700A and 0x700B entries in the table.
        /// </summary>
        public const ushort SledCode =          28684;
        public const ushort SledJamCode =       28685;

        /// <summary>
        /// 0x700E; its info word is turned into a name by GetOperationName.
        /// </summary>
        public const ushort OperationCode =     28686;
        public const ushort LidOpenCode =       28687;

        /// <summary>
        /// 0x7010; formatted like HeaterCode, with the heater index in the high half.
        /// </summary>
        public const ushort HeaterTargetCode =  28688;
        public const ushort ExcitFilterCode =   28689;
        public const ushort EmissFilterCode =   28690;

        public const ushort TRLowWinCode =      28691;
        public const ushort TRHighWinCode =     28692;

        public const ushort FlashCountCode =    28693;

        /// <summary>
        /// 0x7016 is shown as a signed number; 0x7017 is turned into a mover name.
        /// </summary>
        public const ushort StepErrInfoCode =   28694;
        public const ushort HomeLimitCode =     28695;

        /// <summary>
        /// 0x7018 uses the heater-name format; 0x7019 is shown in tenths of a degree.
        /// </summary>
        public const ushort TempErrorCode =     28696;
        public const ushort ChassisTempCode =   28697;

        public const ushort SealChip1Code =     28698;
        public const ushort SealChip2Code =     28699;
        public const ushort SealChip3Code =     28700;
        public const ushort SealChip4Code =     28701;

        /// <summary>
        /// 0x7020; its info word is split into halves, like LabelCode.
        /// </summary>
        public const ushort CycleCode =         28704;

        /// <summary>
        /// 0x7021 and 0x7022 carry the two halves of a run id, and must arrive in that order to be
        /// combined.
        /// </summary>
        public const ushort RunId0Code =        28705;
        public const ushort RunId1Code =        28706;

        public const ushort PromptOvfCode =     28707;

        /// <summary>
        /// 0x7027 is shown in tenths; 0x7028 and 0x7029 are shown as signed numbers.
        /// </summary>
        public const ushort ChassisErrorCode =  28711;
        public const ushort XPosErrorCode =     28712;
        public const ushort YPosErrorCode =     28713;

        /// <summary>
        /// 0x702B; its info word is a heater index.
        /// </summary>
        public const ushort HeaterErrorCode =   28715;
        public const ushort RecoveryCode =      28716;
        public const ushort LogCheckCode =      28718;

        /// <summary>
        /// 0x7033, TemperatureCode, also takes a heater index as its info word.
        /// </summary>
        public const ushort MalfunctionCode =   28722;
        public const ushort TemperatureCode =   28723;

        public const ushort LabelIndexCode =    28726;

        public const ushort ChipIndexCode =     28730;

        public const ushort ClutchClosingCode = 28731;
        public const ushort ClutchClosedCode =  28732;
        public const ushort ClutchOpeningCode = 28733;
        public const ushort ClutchOpenedCode =  28734;

        /// <summary>
        /// 0x7044 and 0x7045 are shown as signed numbers.
        /// </summary>
        public const ushort XErrorInfoCode =    28740;
        public const ushort YErrorInfoCode =    28741;

        /// <summary>
        /// Operation ids for GetOperationName: 10 maps to "Sealing", and values from 11 upward
        /// index ProtocolNames.
        /// </summary>
        public const uint SealingCode =         10;
        public const uint ProtocolCode =        11;

        /// <summary>
        /// 0x7100 and 0x7101; their info words are mover ids.
        /// </summary>
        public const ushort AppMovemTimeoutCode =   28928;
        public const ushort AppMovemStepErrorCode = 28929;

        /// <summary>
        /// Both bounds are 32, so Connect accepts exactly version 32.
        /// </summary>
        public const int MinFirmware = 32;
        public const int MaxFirmware = 32;


        /// <summary>
        /// Set to true by Connect before the version check.
        /// </summary>
        public bool IsAccessed = false;

        /// <summary>
        /// Filled from the 2-byte reply of command 0 during Connect.
        /// </summary>
        protected uint m_firmwareVersion;

        protected Analyser m_physicalInterface;

        /// <summary>
        /// Replaced as a whole each time a function-code-49 reply is parsed.
        /// </summary>
        public readonly List<byte> Barcode = new List<byte>();

        /// <summary>
        /// Replaced as a whole each time a function-code-50 reply is parsed.
        /// </summary>
        public readonly List<byte> MemoryBlock = new List<byte>();

        /// <summary>
        /// Filled by the caller; an operation id of 11 + i is shown as ProtocolNames[i], and ids
        /// past the end of the list show as "unknown".
        /// </summary>
        public readonly List<string> ProtocolNames = new List<string>();

        // ------------------------------------------------
        // Private methods
        // ------------------------------------------------

        // Handling the disconnected exception.
        private void HandleConnectionFailure()
        {
            throw DisconnectedException;
        }

        private static uint ThrowUnimplementedException()
        {
            // Always throws; the uint return type lets a call stand where a value is expected.
            throw new DeviceFailure("This feature is not implemented.");
        }

        // ------------------------------------------------
        // Helper methods. These function provided independence
        // from the ARPC layer.
        // ------------------------------------------------
        private void OnBarcode(List<byte> barcode)
        {
            // The contents are copied because the source is the shared parse list, which is
            // cleared again for the next reply.
            Barcode.Clear();
            Barcode.AddRange(barcode);
        }

        private void OnMemoryDump(List<byte> block)
        {
            // The contents are copied for the same reason as in OnBarcode.
            MemoryBlock.Clear();
            MemoryBlock.AddRange(block);
        }

        // --------------------------------------------------------
        // Name handling
        // --------------------------------------------------------
        private static readonly string[] m_heaterNames =
            {
                "Block1", "Block2", "Block3", "Peltier", "Measurement", "Sealer"
            };

        // --------------------------------------------------------
        // Name handling
        // --------------------------------------------------------
        private static readonly string[] m_operationNames =
            {
                "Sealing", "Protocol"
            };

        /// <summary>
        /// Parallel to m_operationNames by index: SealingCode goes with "Sealing" and ProtocolCode
        /// with "Protocol".
        /// </summary>
        private static readonly uint[] m_operationCodes =
            {
                SealingCode, ProtocolCode
            };

        /// <summary>
        /// Pairs a mover id with its display name.
        /// </summary>
        private struct MoverName
        {
            public ushort Id;
            public string Name;
            public MoverName(ushort id, string name)
            {
                Id = id;
                Name = name;
            }
        }

        /// <summary>
        /// The ids step by 256 from 29184 (0x7200) to 31232 (0x7A00), so the info / 256 fallback in
        /// GetExceptionDescription yields 0x72 to 0x7A for these movers.
        /// </summary>
        private static readonly MoverName[] m_moverNames =
        {
            new MoverName(29184, @"Sled X-mover"),
            new MoverName(29440, @"Sled Y-mover"),
            new MoverName(29696, @"Emission filter"),
            new MoverName(29952, @"Sealer"),
            new MoverName(30208, @"Clutch"),
            new MoverName(30464, @"Excitation filter"),
            new MoverName(31232, @"Pusher")
        };

        /// <summary>
        /// Returns the name for an exact id match, or null so the caller can fall back to info /
        /// 256.
        /// </summary>
        private static string GetMoverName(int info)
        {
            foreach (MoverName n in m_moverNames)
            {
                if (n.Id == info)
                {
                    return n.Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks in a fixed order: values below 6 are heater names, values of 11 or more index
        /// ProtocolNames, and 6 to 10 are looked up in the operation table. For example, 3 gives
        /// "Peltier", 10 gives "Sealing", and 13 gives ProtocolNames[2] if it exists, else
        /// "unknown".
        /// </summary>
        private string GetOperationName(uint info)
        {
            if (info < m_heaterNames.Length)
            {
                return m_heaterNames[info];
            }

            if (info >= ProtocolCode)
            {
                // The offset is taken first, so 11 reads ProtocolNames[0].
                info -= ProtocolCode;
                if (info < ProtocolNames.Count)
                {
                    return ProtocolNames[(int)info];
                }
            }
            else
            {
                // Only values from 6 to 10 reach this scan, so among the table entries only
                // SealingCode (10) can match.
                int i = 0;
                foreach (string n in m_operationNames)
                {
                    if (m_operationCodes[i] == info)
                    {
                        return n;
                    }
                    ++i;
                }
            }
            return "unknown";
        }

        // --------------------------------------------------------
        // Malfunction
        // --------------------------------------------------------
        private void ThrowMalfunction(string message)
        {
            // The malfunction is logged before the throw, so it is recorded even when a caller
            // catches the exception.
            AddLogMalfunction(message);
            throw new DeviceException(message);
        }

        // --------------------------------------------------------
        // Exception suspension. The malfunction occured during an exceptnion handler
        // cannot be sent back.
        // --------------------------------------------------------
        private void SuspendExceptions()
        {
            // Sets the Suspended bit in the latest status; CollectLog clears it after draining the
            // log.
            m_latestStatus |= PacketType.Suspended;
        }
    }
}
