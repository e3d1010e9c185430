using System;
using RemoteInstruments;

namespace Belnetor.GenomEraCDX
{
    public interface IGenomeraLog
    {
        void Info(string msg);
        void Error(string msg);
        void Warn(string msg);
        void Debug(string msg);
    }

    public interface ILogMonitor
    {
        void HandleLogEntry(string description);
    }

    /// <summary>
    /// The analyser calls a session's user makes beside the instrument interface (chassis
    /// temperature, LED, versions), so a simulated instrument can answer them too.
    /// </summary>
    public interface IAnalyser
    {
        ushort TempControlGetTemperature();
        void SetLed(AnalyserConstant colour);
        ushort GetInterfaceVersion();
        ushort GetImplementationVersion();
    }

    /// <summary>
    /// Wrapper for the driver protocol
    /// </summary>
    public interface InstrumentInterface : IDisposable
    {        
        //PROPERTIES

        uint SessionKey { get; }

        ILogMonitor LogMonitor { set; }

        /// <summary>
        /// Write-only, with one flag per position.
        /// </summary>
        bool[] SealedPositions { set; }

        EventLog.Entry StartOfLatestRun { get; }

        bool EnableParameterUpdate { set; }

        bool WaitForMeasurementTemperature { set; }

        bool MonitorTemperatureDuringMeasurement { set; }

        bool LidCheckEnabled { set; get; }

        bool AutoEjectOnError { set; get; }


        /// <summary>
        /// Read-only arrays coming from the instrument.
        /// </summary>
        uint[] NormalizedBackground { get; }

        ushort[] FlashCount { get; }

        double LeakageTbEu { get; }

        /// <summary>
        /// Connects to the instrument. To be used in case we do not know what COM port we are connectiong to.
        /// If Communications had been previously initialised it will be disposed and reinitialised.
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError Connect(out measure.assay_result unsavedResults, Action preBusyAction);


        /// <summary>
        /// Confirm active connection with the instrument. Raises InstrumentConnectionFailedEvent on problem.
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError CheckConnection();

        /// <summary>
        /// Pings the instrument. Displays a fault if no reply was received
        /// </summary>
        /// <returns></returns>
        bool IsResponding();

        /// <summary>
        /// Specifies the instruments serial number
        /// </summary>
        uint SerialNumber { get; }

        /// <summary>
        /// Checks parameter file on instrument
        /// </summary>
        /// <param name="parameters">The string version of the 16-bit CRC</param>
        /// <returns>Result</returns>
        InstrumentError CheckParameters(ref string parameters);

        /// <summary>
        /// Home the sled (do not measure)
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError SledHome();

        /// <summary>
        /// Move sled to a location
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError MoveSled(InstrumentSledLocation destination);

        /// <summary>
        /// Move sled by relative amount
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError MoveSled(int xSteps, int ySteps);

        /// <summary>
        /// Opens the clutch
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError OpenClutch();

        /// <summary>
        /// Closes the clutch
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError CloseClutch();

        /// <summary>
        /// Go to sealer home position
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError SealerHome();

        /// <summary>
        /// Go to sealing position
        /// </summary>
        /// <returns>Result</returns>
        InstrumentError MoveSealerToSealingPosition();

        /// <summary>
        /// Returns temperature of heater
        /// </summary>
        /// <param name="heater"></param>
        /// <param name="temperature">C</param>
        /// <returns></returns>
        InstrumentError GetHeaterTemperature(InstrumentHeaterId heater, out double temperature);

        string Name { set; get; }    

        /// <summary>
        /// The methods return InstrumentError, where Success is 0 and every other value is a
        /// failure.
        /// </summary>
        InstrumentError StartUp();

        bool IsReady { get; }

        InstrumentError PerformShortOC();

        InstrumentError PerformEC();

        InstrumentError CheckLid();

        /// <summary>
        /// The barcodes are written into the chip_barcodes object passed in.
        /// </summary>
        InstrumentError ReadBarcodes(measure.chip_barcodes bc);

        /// <summary>
        /// Results go into the assay_result object the caller supplies.
        /// </summary>
        InstrumentError RunAssay(measure.node assay, measure.assay_result results);

        /// <summary>
        /// Stop and AbortCleaning return nothing, so a caller cannot see whether they worked.
        /// </summary>
        void Stop();

        InstrumentError EjectChips();

        bool NeedsDisposing{ get; }

        InstrumentError StartCleaning();

        void AbortCleaning();

        InstrumentSettings Settings { get; }

        InstrumentParameters Parameters { get; }

        IAnalyser Device { get; }

        void CollectLog();

        uint GetRunCounter();
    }

}
