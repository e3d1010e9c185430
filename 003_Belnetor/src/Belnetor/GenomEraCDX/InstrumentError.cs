
/*
 * Lists instrument operation results: Success is 0 and later members count up by one, so inserting
 * a member renumbers those after it.
 */
namespace Belnetor.GenomEraCDX
{
    public enum InstrumentError
    {
        Success = 0,
        UnsupportedVersion,
        BadSerialNumber,
        ParametersMissing,
        NotInitialized,
        LidOpened,
        SledJammed,
        MechanicalFailure,
        ElectronicsFailure,
        OpticsFailure,
        Malfunction,
        SledBounds,
        Stopped,
        Disconnected
    }
}
