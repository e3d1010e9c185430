/*
 * Declares mover and sled event callbacks; a mover event pairs a motor index with Position or
 * Parameter.
 */
using RemoteInstruments;
using Belnetor.GenomEraCDX;

namespace PeldeRen
{
    public delegate void MoverEventHandler(InstrumentParameters.MotorIndex motorIndex, MoverEventType eventType);

    public delegate void SledEventHandler();

    public enum MoverEventType
    {
        Position,
        Parameter
    }

        /// <summary>
        /// Values count from zero in listed order, from Lid as 0 to Clutch_Home as 12.
        /// </summary>
        public enum Sensor
    {
        Lid,
        Chip,
        Excitation_Filter,
        Excitation_Filter_Home,
        Emission_Filter_ID,
        Emission_Filter_Home,
        Sealer_Down,
        Sealer_Home,
        Puhsher_Up,
        Pusher_Home,
        Sled_X_Home,
        Sled_Y_Home,
        Clutch_Home
    }
}
