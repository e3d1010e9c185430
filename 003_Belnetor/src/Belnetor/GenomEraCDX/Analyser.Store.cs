using RemoteInstruments;

namespace Belnetor.GenomEraCDX
{
    public partial class Analyser : DeviceClient
    {
    }
}
