using measure;
using PeldeRen;
using RemoteInstruments;
using Belnetor.GenomEraCDX;
using Belnetor.GenomEraCDX.Log;
using Genomera.DB;
using Genomera.DB.Model;
using DB = Belnetor.GenomEraCDX.DB;
using System.Security.Cryptography;
using System.IO.Compression;
using RemoteInstruments.AssayVm;
using DH5Wrapper.DataValues;
using PeldeRen.SCRIPT;

namespace PeldeRen
{
}
