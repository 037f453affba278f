using System;
using System.IO;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Файлы лицензии программы: *.lic в папке программы. Здесь только их поиск и чтение.
    /// </summary>
    public static partial class LicenseChecker
    {
        private const string LicenseFileMask = "*.lic";

        /// <summary>
        /// Файлы лицензии в папке программы; пустой массив, если их нет.
        /// </summary>
        public static string[] GetLicenseFiles
        {
            get { return Directory.GetFiles(Utils.AppDir(), LicenseFileMask); }
        }

        /// <summary>
        /// Первый файл лицензии в папке программы; null, если его нет.
        /// </summary>
        public static LicenseFile GetLicenseFile()
        {
            string[] files = GetLicenseFiles;
            if (files.Length == 0)
                return null;
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            return new LicenseFile(files[0]);
        }
    }
}
