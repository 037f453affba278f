// Stand-in for DevExpress.Compression.ZipItem: a file in a zip archive.
using System.IO;
using System.IO.Compression;

namespace DevExpress.Compression
{
    public class ZipItem
    {
        private readonly ZipArchiveEntry entry;

        internal ZipItem(ZipArchiveEntry entry) { this.entry = entry; }

        /// <summary>The item's path inside the archive.</summary>
        public string Name { get { return entry.FullName; } }

        /// <summary>Writes the item under the folder, keeping its path, over an existing file.</summary>
        public void Extract(string path)
        {
            string target = Path.Combine(path, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
            if (entry.FullName.EndsWith("/")) { Directory.CreateDirectory(target); return; }
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            entry.ExtractToFile(target, true);
        }
    }
}
