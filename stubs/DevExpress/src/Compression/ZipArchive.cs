// Stand-in for DevExpress.Compression.ZipArchive: reads a zip file (System.IO.Compression) and lists its items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;

namespace DevExpress.Compression
{
    public class ZipArchive : IEnumerable<ZipItem>, IDisposable
    {
        private readonly System.IO.Compression.ZipArchive archive;

        private ZipArchive(System.IO.Compression.ZipArchive archive) { this.archive = archive; }

        public static ZipArchive Read(string fileName) { return new ZipArchive(ZipFile.OpenRead(fileName)); }

        public IEnumerator<ZipItem> GetEnumerator()
        {
            foreach (ZipArchiveEntry e in archive.Entries) yield return new ZipItem(e);
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Dispose() { archive.Dispose(); }
    }
}
