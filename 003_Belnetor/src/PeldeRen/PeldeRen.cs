using measure;
using Belnetor.GenomEraCDX;
using RemoteInstruments;

namespace PeldeRen
{
}
