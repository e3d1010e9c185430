/*
 * Names heaters, blocks, sled positions, fluorescence labels and command targets, and declares
 * delegates for command, enquiry and init events. Each enum takes default values counting up from
 * zero.
 */
using Belnetor.GenomEraCDX;
namespace PeldeRen
{        
   /// <summary>
   /// Matches Block numerically for Block1 to Measurement (0 to 4); Sealer is 5 and Chassis 6,
   /// which Block lacks.
   /// </summary>
   public enum Heater
    {
        Block1,
        Block2,
        Block3,
        Peltier,
        Measurement,
        Sealer,
        Chassis
    }

    public enum Block
    {
        Block1,
        Block2,
        Block3,
        Peltier,
        Measurement
    }

    public enum HeaterEventType
    {
        Target,
        On,
        Off,
        WaitTime
    }

    public enum InstrumentCommand
    {
        SetMoverSpeed,
        GetMoverSpeed
    }

    public enum CommunicationTarget
    {
        Mover,
        Heater,
        Optics,
        Sensor
    }

    public enum CommandName
    {
        HeaterGetTarget,
        HeaterGetTemperatureInCelcius
    }


    public enum FluorescenceLabel
    {
        Terbium,
        Europium,
        Fam
    }

    /// <summary>
    /// Numeric and text data arrive as separate arrays for one target.
    /// </summary>
    public delegate void InstrumentCommandEvent(CommunicationTarget target, double[] numericData, string[] textData);

    public delegate void InstrumentEnqueryEvent(CommunicationTarget target, double[] numericData, string[] textData);

    public enum EncodedPosition
    {
        Block1,
        Block2,
        Block3,
        Peltier,
        Measure1,
        Measure2,
        Measure3,
        Measure4,
        Sealer1,
        Sealer2,
        Sealer3,
        Sealer4
    }

    public enum StepUnit
    {
        Encoder,
        Motor
    }

    public enum SledDirection
    {
        X,
        Y
    }

    //name compatibility is encoded inside the enum names
    public enum TeachablePosition
    {
        /// <summary>
        /// Values 0 to 11 line up with EncodedPosition; Barcode, ChipSensor and Loading add 12 to
        /// 14.
        /// </summary>
        Block1,
        Block2,
        Block3,
        Peltier,
        Measure1,
        Measure2,
        Measure3,
        Measure4,
        Sealer1,
        Sealer2,
        Sealer3,
        Sealer4,
        Barcode,
        ChipSensor,
        Loading
    }

    public delegate void InstrumentInitEventHandler();
}
