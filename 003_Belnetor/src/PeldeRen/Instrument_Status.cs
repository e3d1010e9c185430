using measure;
using PeldeRen;
using RemoteInstruments;
using Belnetor.GenomEraCDX;
using System.Security.Cryptography;
using System.IO.Compression;

namespace PeldeRen
{
}
