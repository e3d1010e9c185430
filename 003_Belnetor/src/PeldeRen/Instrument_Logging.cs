using Belnetor.GenomEraCDX;
using Belnetor.GenomEraCDX.Log;
using PeldeRen.SCRIPT;
using measure;
using RemoteInstruments;
using System.IO.Compression;
using System.Security.Cryptography;
using DB = Belnetor.GenomEraCDX.DB;

namespace PeldeRen
{
}
