/*
 * Wraps a non-empty local file path; null or empty throws ArgumentNullException. Shows only the
 * file name, so C:\a\b.txt displays as b.txt.
 */
using System;
using System.IO;

namespace ralraRex.UpdateManagmentPlan
{
    internal class FileItem
    {
        public string LocalPath { get; private set; }

        public FileItem(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");
            LocalPath = path;
        }

        public override string ToString()
        {
            return Path.GetFileName(LocalPath);
        }
    }
}
