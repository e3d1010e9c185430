using Belnetor.GenomEraCDX;
using measure;
using RemoteInstruments;
using System.IO.Compression;
using System.Security.Cryptography;

namespace PeldeRen
{
}
