using measure;
using Genomera.DB.Model;
using Genomera.DB.Util;
using Belnetor.GenomEraCDX.Gen2;
using Belnetor.GenomEraCDX.Gen2.Setup;
using Belnetor.GenomEraCDX;
using Belnetor.GenomEraCDX.Log;
using RemoteInstruments.AssayVm;
using RemoteInstruments;
using DH5Wrapper;

namespace PeldeRen
{
}
