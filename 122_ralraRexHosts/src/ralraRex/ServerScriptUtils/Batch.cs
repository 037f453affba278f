/*
 * Holds the trimmed SQL parts of one script file and fingerprints them. ScriptRunner fills Scripts
 * after splitting a file on GO lines, then sends Hash to the database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace ralraRex.ServerScriptUtils
{
    public class Batch
    {
        private readonly string fileName;

        public string FileName
        {
            get { return fileName; }
        }

        public List<string> Scripts
        {
            get { return scripts; }
        }
        private readonly List<string> scripts = new List<string>();

        public Batch(string fileName)
        {
            this.fileName = fileName;
        }

        public string Hash
        {
            get { return GetHash(); }
        }

        private string GetHash()
        {
            // Recomputed on every read. The directory is dropped and the name upper-cased, so
            // "C:\a\x.sql" and "D:\x.SQL" with equal parts give the same hash.
            string dataString = Path.GetFileName(FileName).ToUpper() + string.Join("\n", scripts);

            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.Unicode.GetBytes(dataString));
                // The 16 MD5 bytes of the UTF-16 text become a 24-character Base64 string.
                return Convert.ToBase64String(hash);
            }
        }
    }
}
