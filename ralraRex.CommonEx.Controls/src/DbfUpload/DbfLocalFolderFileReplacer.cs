/*
 * Copies a finished DBF file into a fixed local or network folder. The folder is created on first
 * use, and an existing file of the same name is overwritten.
 */
using System;
using System.IO;

namespace ralraRex.CommonEx.DbfUpload
{
    /// <summary>
    /// Конечная точка - локальный (или сетевой) каталог.
    /// </summary>
    public class DbfLocalFolderFileReplacer : IDbfFileReplacer
    {
        private readonly string _folder;

        public DbfLocalFolderFileReplacer(string folder)
        {
            // An empty folder is rejected here rather than on the first upload.
            if (string.IsNullOrEmpty(folder))
                throw new ArgumentNullException("folder");
            _folder = folder;
        }

        public void Replace(string localFile, string fileName)
        {
            // CreateDirectory does nothing if the folder already exists, so it is safe to repeat
            // on every call.
            Directory.CreateDirectory(_folder);
            File.Copy(localFile, Path.Combine(_folder, fileName), true);
        }
    }
}
