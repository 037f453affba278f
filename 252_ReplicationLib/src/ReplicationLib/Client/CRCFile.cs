/*
 * Computes the MD5 hash of a file's bytes as a 32-character uppercase hex string. It then either
 * wraps the hash with the file's name in an immutable CRCFile or writes it to a side file. Both
 * public entry points check that the file exists and then read the whole file through
 * CalculateChecksum.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace ReplicationLib.Client
{
    public class CRCFile
    {
        private readonly string crc;

        public string FileName { get; private set; }

        public string Crc { get { return crc; } }


        /// <summary>
        /// Name and hash are fixed at creation. The name loses its directory and only its last
        /// extension, so "C:\data\a.tar.gz" becomes "a.tar".
        /// </summary>
        public static CRCFile Create(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException("Файл не найден", filePath);
            }

            var aFileName = Path.GetFileNameWithoutExtension(filePath);

            var aCrc = CalculateChecksum(filePath);

            return new CRCFile(aFileName, aCrc);
        }

        public static string GenerateCheckSumFile(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Файл не найден", path);
            }

            var aCalculateChecksum = CalculateChecksum(path);

            // The side file sits next to the source with its last extension replaced by crc, so
            // data.bin becomes data.crc.
            var aCrcFileNameFull = Path.ChangeExtension(path, "crc");

            if (File.Exists(aCrcFileNameFull))
            {
                // Attributes are reset before deleting so that an existing read-only .crc file can
                // still be removed and rewritten.
                File.SetAttributes(aCrcFileNameFull, FileAttributes.Normal);

                File.Delete(aCrcFileNameFull);
            }

            using (var aStreamWriter = new StreamWriter(aCrcFileNameFull, false))
            {
                // Written with no trailing newline, so the file holds exactly the hex characters
                // of the hash.
                aStreamWriter.Write(aCalculateChecksum);
            }

            return aCrcFileNameFull;
        }

        private static string CalculateChecksum(string path)
        {
            MD5 hasher = new MD5CryptoServiceProvider();

            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Файл не найден", path);
            }

            byte[] aHashBytes;

            using (FileStream aFileStream = File.OpenRead(path))
            {
                aHashBytes = hasher.ComputeHash(aFileStream);
            }

            StringBuilder aSb = new StringBuilder(32);

            foreach (byte currByte in aHashBytes)
            {
                // Each of the 16 MD5 bytes becomes two uppercase hex digits, so 0x0A gives "0A".
                // That makes up the 32 characters the builder is sized for.
                aSb.Append(currByte.ToString("x2").ToUpperInvariant());
            }

            return aSb.ToString();
        }

        private CRCFile(string aFileName, string aCrc)
        {
            FileName = aFileName;
            crc = aCrc;
        }
    }
}
