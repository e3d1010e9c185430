using PeldeRen;
using measure;
using RemoteInstruments;

namespace Belnetor.GenomEraCDX
{
    //NOTE: we may encode inside the enum values nessesary things to speed up translation
    public enum InstrumentSledLocation
    {
        Block1,
        Block2,
        Block3,
        Peltier,
        Measurement,
        Sealer
    }

    /// <summary>
    /// Same order as HeaterId, but without Top.
    /// </summary>
    public enum InstrumentHeaterId
    {
        Block_1,
        Block_2,
        Block_3,
        Peltier,
        Measurement,
        Sealer,
    }
}
