using System;
using measure;
using System.Threading;
using DocNode = measure .node;
using RemoteInstruments;

namespace Belnetor.GenomEraCDX
{
    /// <summary>
    /// Each value is the size of the return value in bytes.
    /// </summary>
    public enum AssayRetSize
    {
        Void = 0,
        UInt8 = 1,
        UInt16 = 2,
        UInt32 = 4
    }

    public enum HeaterId
    {
        Block_1,
        Block_2,
        Block_3,
        Peltier,
        Measurement,
        Sealer,
        Top
    }

    /// <summary>
    /// Opcode numbers are part of the assay program format. Keep them fixed and in order.
    /// </summary>
    public enum AssayOpCode
    {
        Move = 0,
        Add = 1,
        Sub = 2,
        Mul = 3,
        Div = 4,
        Equal = 5,
        NotEqual = 6,
        Less = 7,
        LessEqual = 8,
        Call = 9,
        Jump = 10,
        JumpTrue = 11,
        JumpFalse = 12,
        Exit = 13
    }

    /// <summary>
    /// Register numbers run from 0 to 19 and stay below RegCount, which is 32.
    /// </summary>
    public enum AssayRegister
    {
        Result = 0,
        Temp = 1,
        XPos = 2,
        YPos = 3,
        SealTemp = 4,
        Time = 5,
        Return = 6,
        MeasFlag = 7,
        Cycle = 8,
        Loop = 9,
        SealTime = 10,
        Timeout = 11,
        ExcRet = 12,
        Temperature = 13,
        SealSeconds = 14,
        CycleBackup = 15,
        SealPos0 = 16,
        SealPos1 = 17,
        SealPos2 = 18,
        SealPos3 = 19,
    }

    /// <summary>
    /// These start at 32, above every register number, so one byte can hold either a register or an
    /// argument kind.
    /// </summary>
    public enum AssayArgType
    {
        RegCount = 32,
        Immediate = 33,
        None = 34
    }

    /// <summary>
    /// Event codes an assay program writes to the instrument log from a register
    /// (Analyser's codes; InstrumentServer.ProcessResults reads them back).
    /// </summary>
    public enum LogRegister : ushort
    {
        Error1 = Analyser.HeaterErrorCode,
        Temperature = Analyser.HeaterCode,
        Chassis = Analyser.ChassisTempCode,
        AssayEvent = Analyser.ChipIndexCode,
        AssayEvent0 = Analyser.TRFChip1Code,
        AssayEvent4 = Analyser.PromptChip1Code,
        AssayI = Analyser.RunId0Code,
        AssayI2 = Analyser.RunId1Code,
        LabelNumber = Analyser.LabelCode,
        LabelName = Analyser.LabelIndexCode,
        SealSpeed = Analyser.SealChip1Code
    }

    /// <summary>
    /// Event codes an assay program writes to the instrument log with an immediate value.
    /// </summary>
    public enum LogType : ushort
    {
        Flashes = Analyser.FlashCountCode,
        EmissionFilter = Analyser.EmissFilterCode,
        ExcitationFilter = Analyser.ExcitFilterCode,
        WindowLow = Analyser.TRLowWinCode,
        WindowHigh = Analyser.TRHighWinCode,
        BlockNumber = Analyser.OperationCode,
        HeaterTemp = Analyser.HeaterTargetCode
    }

    /// <summary>
    /// Event codes of the assay's own steps.
    /// </summary>
    public enum LogEvent : ushort
    {
        AssayFailure = Analyser.MalfunctionCode,
        CycleID = Analyser.CycleCode,
        StartOfIncubation = Analyser.ClutchClosingCode,
        EndOfIncubation = Analyser.ClutchClosedCode,
        ReturnToStart = Analyser.ClutchOpeningCode,
        ReturnToEnd = Analyser.ClutchOpenedCode
    }

    /// <summary>
    /// Filter numbers run from 1 to 4.
    /// </summary>
    public enum FilterNumber : ushort
    {
        OpenFilter = 1,
        TRFilter3 = 4
    }

}

namespace measure
{
    /// <summary>
    /// The values are explicit and have gaps, so never renumber them.
    /// </summary>
    public enum e_sample_type : int
    {
        unknown = 1,
        unknown_v2 = 2,
        electronic_control = 5,
        dummy = 6,
        optical_check = 7,
        cleaning = 8,
        /// <summary>
        /// No barcode decodes to this: a chip position whose signals are copied by the debug
        /// multiplication, and that gets no chip data of its own.
        /// </summary>
        debug_multiplication = 9
    }
}
