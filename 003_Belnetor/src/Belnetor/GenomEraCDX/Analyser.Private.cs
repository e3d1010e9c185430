/*
 * Holds the scratch byte list used when parsing unsolicited replies, the cached first half of a
 * run id, and the static table that maps device event codes to a description, an info description,
 * an ExceptionClass and an optional technology category. GetExceptionDescription and GetTechnology
 * scan the table from the start and use the first entry with a matching code. Entries with an
 * empty info description make the info word be ignored, and info descriptions containing {0} are
 * filled with a heater name. Named codes come from the constants in Analyser.cs, and the others
 * are literal values grouped by module.
 */
using System.Collections.Generic;
using RemoteInstruments;
using ExceptionClass = RemoteInstruments.EventLog.ExceptionClass;

namespace Belnetor.GenomEraCDX
{
    public partial class Analyser
    {
        // ------------------------------------------------
        // Private members
        // ------------------------------------------------

        private readonly List<byte> m_arpcListByte = new List<byte>();
        /// <summary>
        /// Written by the RunId0 branch of GetExceptionDescription and read by the RunId1 branch,
        /// so the two halves of a run id pair up only when the entries arrive in that order. A
        /// value of 0 means no first half has been seen yet, which selects the plain "part0, part1"
        /// format.
        /// </summary>
        private uint m_latestRunId0;

        // ------------------------------------------------
        // Exception description
        // ------------------------------------------------
        private static readonly ExceptionDescriptor[] m_exceptionDescriptions =
        {
            // 1..10 pool module events
            new ExceptionDescriptor(0x0001, @"Pool module is out of memory.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x0002, @"Attempted to create too many pools.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x0003, @"Attempted to create too many objects", @"The pool accessed", ExceptionClass.Failure),
            new ExceptionDescriptor(0x0004, @"An invalid object has been specified", @"The pool accessed", ExceptionClass.Failure),
            new ExceptionDescriptor(0x0005, @"Some pool data is corrupt", @"Additional information", ExceptionClass.Failure),

            // 256..~1000 SysPrim events
            new ExceptionDescriptor(0x0100, @"SysPrim module function argument is out of bounds", @"Additional information", ExceptionClass.Failure),
            new ExceptionDescriptor(0x0101, @"Attempted to claim an interrupt that has already been claimed", @"The id of the interrupt", ExceptionClass.Failure),
            new ExceptionDescriptor(0x0102, @"Attempted to release a free interrupt", @"The id of the interrupt", ExceptionClass.Failure),
            new ExceptionDescriptor(0x0103, @"Stack overflow has occurred.", @"", ExceptionClass.Failure),

            // 512..1023 list module events
            new ExceptionDescriptor(0x0200, @"List module function argument is out of bounds", @"The related list object", ExceptionClass.Failure),
            new ExceptionDescriptor(0x0201, @"An invalid object argument has been specified", @"The list accessed", ExceptionClass.Failure),

            // 0x1400 Timer module events
            new ExceptionDescriptor(0x1400, @"Attempted to create too many timer objects.", @"", ExceptionClass.Failure),

            // 0x1500 Communication
            new ExceptionDescriptor(0x1500, @"Transmitting too many messages.", @"", ExceptionClass.Exception),
            new ExceptionDescriptor(0x1501, @"A function argument is out of bounds.", @"", ExceptionClass.Exception),
            new ExceptionDescriptor(0x1502, @"Timeout occurred in communication.", @"", ExceptionClass.Incident),
            new ExceptionDescriptor(0x1503, @"Communication packet length is out of bounds", @"The packet length detected", ExceptionClass.Incident),
            new ExceptionDescriptor(0x1504, @"Invalid command received", @"Command id", ExceptionClass.Exception),
            new ExceptionDescriptor(0x1505, @"The packet received is out of sequence.", @"", ExceptionClass.Exception),
            new ExceptionDescriptor(0x1506, @"CRC mismatch occurred in packet reception.", @"", ExceptionClass.Incident),
            new ExceptionDescriptor(0x1507, @"Unexpected inter-character interval detected", @"Interval information", ExceptionClass.Incident),
            new ExceptionDescriptor(0x1508, @"Single-character message detected", @"The character", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Electronics),

            // 0x1700 sensor object events
            new ExceptionDescriptor(0x1700, @"Attempted to access an invalid sensor object.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x1701, @"Attempted to activate too many sensors", "The sensor accessed", ExceptionClass.Failure),
            new ExceptionDescriptor(0x1702, @"Attempted to start an active sensor", "The sensor accessed", ExceptionClass.Failure),
            new ExceptionDescriptor(0x1703, @"Attempted to stop an inactive sensor", "The sensor accessed", ExceptionClass.Failure),

            // 0x1800 Motor Module events
            new ExceptionDescriptor(0x1800, @"Motor module function argument is out of bounds", @"The argument value", ExceptionClass.Failure),

            // 0x2000..0x20FF hardware timers
            new ExceptionDescriptor(0x2000, @"Attempted to claim too many hardware timers", @"The id of the related timer", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2001, @"An invalid hardware timer id has been specified", @"The id specified", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2002, @"Attempted to claim a hardware timer that has already been claimed", @"The id of the hardware timer", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2003, @"Attempted to release a free hardware timer", @"The id of the hardware timer", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2004, @"Attempted to access an invalid hardware timer object", @"Additional information", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2005, @"Attempted to release a running hardware timer", @"The id of the hardware timer", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2006, @"A hardware timer related function argument is out of bounds", @"The argument value", ExceptionClass.Failure),

            // 0x2100-0x21FF stepper driver events
            new ExceptionDescriptor(0x2100, @"No timer resource was available for a stepper.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2101, @"Attempted to start a running stepper.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2102, @"Attempted to stop an idle stepper.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2103, @"Motor speed change requested at an unexpected position", "The related motor", ExceptionClass.Exception),

            // 0x2200..0x22FF i196 timers
            new ExceptionDescriptor(0x2200, @"Claiming too many i196 timers", @"The id of the related timer", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2201, @"An invalid i196 timer id has been specified", @"The id specified", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2202, @"Attempted to claim an i196 timer that has already been claimed", @"The id of the timer", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2203, @"Attempted to release a free i196 timer", @"The id of the timer", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2204, @"Attempted to access an invalid i196 timer object", @"Additional information", ExceptionClass.Failure),

            // 0x2500 movement resource module evens
            new ExceptionDescriptor(0x2500, @"Movement module is out of memory.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x2501, @"Attempted to create too many Movement objects.", @"", ExceptionClass.Failure),

            // 0x2700 barcode io events
            new ExceptionDescriptor(0x2700, @"Error occurred in barcode character reception.", @"", ExceptionClass.Incident, ExceptionDescriptor.TechnologyCategory.Electronics),

            // 0x7000 heater unit and analyser events
            new ExceptionDescriptor(HeaterCode, @"Heater temperature info", @"Temperature of {0}", ExceptionClass.Detail),
            new ExceptionDescriptor(TRFChip1Code, "TRF counts", "Chip 1", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(TRFChip2Code, "TRF counts", "Chip 2", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(TRFChip3Code, "TRF counts", "Chip 3", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(TRFChip4Code, "TRF counts", "Chip 4", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(PromptChip1Code, "Prompt counts", "Chip 1", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(PromptChip2Code, "Prompt counts", "Chip 2", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(PromptChip3Code, "Prompt counts", "Chip 3", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(PromptChip4Code, "Prompt counts", "Chip 4", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(LabelCode, @"Label information", @"Id number", ExceptionClass.ProcessInfo), 

            new ExceptionDescriptor(0x700A, @"Emission filter is not initialized properly.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x700B, @"Excitation filter is not initialized properly.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(SledCode, @"Sled movement retried", @"Destination position id", ExceptionClass.Incident, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(SledJamCode, @"Sled jammed", @"Destination position id", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Mechanics),

            new ExceptionDescriptor(OperationCode, @"Operation started", @"Id", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(LidOpenCode, @"Lid is unexpectedly open.", @"", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Mechanics),

            new ExceptionDescriptor(HeaterTargetCode, @"Target temperature set", @"Target of {0}", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(EmissFilterCode, @"Emission filter selected", @"Filter id", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(ExcitFilterCode, @"Excitation filter selected", @"Filter id", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(TRLowWinCode, @"TR window parameter", @"Window start", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(TRHighWinCode, @"TR window parameter", @"Window end", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(FlashCountCode, @"Measurement parameter", @"Flash count", ExceptionClass.ProcessInfo),

            new ExceptionDescriptor(StepErrInfoCode, @"Step error info", @"The step error value", ExceptionClass.Detail),
            new ExceptionDescriptor(HomeLimitCode, @"Home sensor detected unexpectedly", @"The related movement", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),

            new ExceptionDescriptor(TempErrorCode, @"Excessive temperature error", @"The error of {0}", ExceptionClass.Malfunction),
            new ExceptionDescriptor(ChassisTempCode, @"Chassis temperature info", @"Temperature", ExceptionClass.Detail),

            new ExceptionDescriptor(SealChip1Code, @"Sealing chip 1.", @"", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(SealChip2Code, @"Sealing chip 2.", @"", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(SealChip3Code, @"Sealing chip 3.", @"", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(SealChip4Code, @"Sealing chip 4.", @"", ExceptionClass.ProcessInfo),

            new ExceptionDescriptor(0x701E, @"Unexpected sealing position", @"The sealer down sensor position", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(0x701F, @"Unexpected pushing position", @"The pusher up sensor position", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),

            new ExceptionDescriptor(CycleCode, @"Cycle information", @"Current cycle", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(RunId0Code, @"Run id component", @"Value", ExceptionClass.Detail),
            new ExceptionDescriptor(RunId1Code, @"Run identification", @"Id", ExceptionClass.ProcessInfo),
            new ExceptionDescriptor(PromptOvfCode, @"Excessive light intensity in prompt measurement.", @"", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Optics),

            new ExceptionDescriptor(0x7024, @"Pusher did not stay at the upper sensor position.", @"", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(0x7025, @"Sealer did not stay at the lower sensor position.", @"", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(0x7026, @"Chassis temperature is not rising.", @"", ExceptionClass.Malfunction),
            new ExceptionDescriptor(ChassisErrorCode, @"Chassis temperature is out of bounds", @"The current temperature", ExceptionClass.Malfunction),
            new ExceptionDescriptor(XPosErrorCode, @"Excessive X position error", @"The error", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(YPosErrorCode, @"Excessive Y position error", @"The error", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(0x702A, @"Sled could not be positioned correctly.", @"", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(HeaterErrorCode, @"Heater timeout occurred", @"The heater id", ExceptionClass.Malfunction),
            new ExceptionDescriptor(RecoveryCode, @"Exception recovery was successful.", @"", ExceptionClass.Detail),
            new ExceptionDescriptor(0x702D, @"Flash energy is out of bounds", @"Reference diode reading", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Optics),
            new ExceptionDescriptor(LogCheckCode, @"Instrument event log checked.", @"", ExceptionClass.Detail),
            new ExceptionDescriptor(0x702F, @"Pusher up position sensor failure.", @"", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Electronics),
            new ExceptionDescriptor(0x7030, @"Sealer down position sensor failure.", @"", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Electronics),
            new ExceptionDescriptor(0x7031, @"ADC failure during prompt measurement", @"Sample index", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Electronics),

            new ExceptionDescriptor(MalfunctionCode, @"Assay aborted due to malfunction.", @"", ExceptionClass.Malfunction),

            new ExceptionDescriptor(TemperatureCode, @"Heater temperature monitoring failed", @"The heater id", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Electronics),
            new ExceptionDescriptor(0x7034, @"Sealing time failure", @"Time elapsed", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(0x7035, @"Sealer target temperature failure", @"Target information", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(LabelIndexCode, @"Label name index information", @"Index", ExceptionClass.ProcessInfo, ExceptionDescriptor.TechnologyCategory.Unspecified),

            // event log only report
            new ExceptionDescriptor(0x7037, @"System is reset because of a severe failure", @"Priority level", ExceptionClass.Failure, ExceptionDescriptor.TechnologyCategory.Unspecified),

            new ExceptionDescriptor(0x7038, @"Unexpected delay value detected", @"Delay specified", ExceptionClass.Incident, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(0x7039, @"Delay value is out of bounds", @"Delay specified", ExceptionClass.Failure, ExceptionDescriptor.TechnologyCategory.Unspecified),

            // Measurement info
            new ExceptionDescriptor(ChipIndexCode, @"Measuring chip", @"Chip index", ExceptionClass.ProcessInfo, ExceptionDescriptor.TechnologyCategory.Unspecified),

            new ExceptionDescriptor(ClutchClosingCode, @"Closing clutch.", @"", ExceptionClass.Detail, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(ClutchClosedCode, @"Clutch closed.", @"", ExceptionClass.Detail, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(ClutchOpeningCode, @"Opening clutch.", @"", ExceptionClass.Detail, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(ClutchOpenedCode, @"Clutch opened.", @"", ExceptionClass.Detail, ExceptionDescriptor.TechnologyCategory.Unspecified),

            new ExceptionDescriptor(0x703F, @"Incorrect key specified", @"Key information", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(0x7040, @"Assay aborted", @"Assay position", ExceptionClass.Incident, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(0x7041, @"Reset command received", @"Assay position", ExceptionClass.Failure, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(0x7042, @"Abort command received with an invalid key", @"Key information", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Unspecified),
            new ExceptionDescriptor(0x7043, @"Reset command received with an invalid key", @"Key information", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Unspecified),

            new ExceptionDescriptor(XErrorInfoCode, @"X position error information", @"The error", ExceptionClass.Detail, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(YErrorInfoCode, @"Y position error information", @"The error", ExceptionClass.Detail, ExceptionDescriptor.TechnologyCategory.Mechanics),

            // AppMovemHandler events
            // exceptions
            new ExceptionDescriptor(AppMovemTimeoutCode, @"Sensor not found", @"The related movement", ExceptionClass.Exception),
            new ExceptionDescriptor(AppMovemStepErrorCode, @"Excessive step error occurred", @"The related movement", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),
 
            // FilterDriver events
            // exceptions
            new ExceptionDescriptor(0x7400, @"Emission filter could not be positioned correctly", @"Current position", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(0x7401, @"Unexpected number of emission filter sensor edges detected", @"Current motor position", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),

            new ExceptionDescriptor(0x7700, @"Excitation filter could not be positioned correctly", @"Current position", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),
            new ExceptionDescriptor(0x7701, @"Unexpected number of excitation filter sensor edges detected", @"Current motor position", ExceptionClass.Exception, ExceptionDescriptor.TechnologyCategory.Mechanics),

            // ADCDriver events
            // exceptions
            new ExceptionDescriptor(0x7900, @"Timeout occurred while reading an AD converter", @"AD converter information", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Electronics),

            // assay module
            new ExceptionDescriptor(0x7E00, @"Assay memory full.", @"", ExceptionClass.Failure),
            new ExceptionDescriptor(0x7E01, @"Unexpected assay instruction detected", @"Additional information", ExceptionClass.Failure),

            // Cymeno CPU
            new ExceptionDescriptor(0x7F00, @"AD converter is not working properly", @"Additional information", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Electronics),
            new ExceptionDescriptor(0x7F01, @"Comparator is not working properly", @"Additional information", ExceptionClass.Malfunction, ExceptionDescriptor.TechnologyCategory.Electronics)
        };
    }
}
