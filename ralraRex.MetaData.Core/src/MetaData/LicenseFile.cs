/*
 * Reads a license file whole as UTF-8 text in the constructor and keeps the path together with the
 * License built from that text; read errors from File.ReadAllText reach the caller.
 */
using System;
using System.IO;
using System.Text;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Файл лицензии и лицензия, прочитанная из него.
    /// </summary>
    public class LicenseFile
    {
        private readonly string fileName;
        private readonly License license;

        public LicenseFile(string fileName)
        {
            this.fileName = fileName;
            license = new License(File.ReadAllText(fileName, Encoding.UTF8));
        }

        public string FileName
        {
            get { return fileName; }
        }

        public License License
        {
            get { return license; }
        }
    }
}
