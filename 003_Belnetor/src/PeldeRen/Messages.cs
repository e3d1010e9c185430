/*
 * Declares the heater event callback, taking a heater and event type, and the instrument flag
 * names.
 */
using RemoteInstruments;


namespace PeldeRen
{
    public delegate void HeaterEventHandler(Heater heater, HeaterEventType eventType); 

    public enum InstrumentFlag
    {
        SledResetted,
        IsTester,
        Slackless,
        IgnorePusher,
        IgnoreSealer,
        IgnoreClutch,
        BlockCollisionSafe
    }   
}
