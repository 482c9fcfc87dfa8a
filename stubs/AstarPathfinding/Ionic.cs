// Replacement for the copy of DotNetZip that the A* Pathfinding Project bundles under Pathfinding.Ionic
// (absent): ZipFile, ZipEntry and ZlibStream as the game calls them, each passing the work to the
// DotNetZip package (Ionic.Zip, Ionic.Zlib).
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Pathfinding.Ionic.Zip
{
    public class ZipEntry
    {
        readonly global::Ionic.Zip.ZipEntry e;
        internal ZipEntry(global::Ionic.Zip.ZipEntry e) { this.e = e; }
        public string FileName { get { return e.FileName; } }
        public bool IsDirectory { get { return e.IsDirectory; } }
        public long CompressedSize { get { return e.CompressedSize; } }
        public void Extract(Stream stream) { e.Extract(stream); }
    }

    public class ZipFile : IEnumerable<ZipEntry>
    {
        readonly global::Ionic.Zip.ZipFile zip;
        ZipFile(global::Ionic.Zip.ZipFile zip) { this.zip = zip; }

        public static ZipFile Read(Stream zipStream) { return new ZipFile(global::Ionic.Zip.ZipFile.Read(zipStream)); }

        // The entry of that name, or null.
        public ZipEntry this[string fileName] { get { var e = zip[fileName]; return e == null ? null : new ZipEntry(e); } }

        public IEnumerator<ZipEntry> GetEnumerator() { foreach (var e in zip) yield return new ZipEntry(e); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Pathfinding.Ionic.Zlib
{
    public class ZlibStream
    {
        public static byte[] UncompressBuffer(byte[] compressed) { return global::Ionic.Zlib.ZlibStream.UncompressBuffer(compressed); }
    }
}
