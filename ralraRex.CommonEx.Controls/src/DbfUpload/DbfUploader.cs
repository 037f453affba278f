/*
 * Writes each table of a DataSet to its own temporary DBF file, then hands that file to an
 * IDbfFileReplacer, one table at a time. The temporary file is deleted whether writing or
 * replacing succeeded or failed, so the replacer must be finished with it before Replace returns.
 * An exception on one table stops the loop, and the tables after it are not sent.
 */
using System;
using System.Data;
using System.IO;

namespace ralraRex.CommonEx.DbfUpload
{
    /// <summary>
    /// Выгружает таблицы набора данных в DBF-файлы и передаёт их в конечную точку: первая
    /// таблица - под именем fileName, следующие - под тем же именем с номером таблицы
    /// (TO7.dbf, TO7_1.dbf, ...).
    /// </summary>
    public class DbfUploader
    {
        private readonly IDbfFileReplacer _replacer;

        public DbfUploader(IDbfFileReplacer replacer)
        {
            if (replacer == null)
                throw new ArgumentNullException("replacer");
            _replacer = replacer;
        }

        public void Execute(DataSet ds, string fileName)
        {
            if (ds == null)
                throw new ArgumentNullException("ds");
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                // Only table 0 keeps fileName as given. The others take the extension from
                // fileName, so a name without an extension gives "TO7_1" with no extension.
                string name = i == 0 ? fileName
                    : Path.GetFileNameWithoutExtension(fileName) + "_" + i + Path.GetExtension(fileName);
                // A fresh Guid name keeps concurrent uploads and tables of the same set from
                // sharing a temp file.
                string localFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dbf");
                try
                {
                    // The stream is closed before Replace is called, so the replacer sees the
                    // complete file.
                    using (FileStream stream = File.Create(localFile))
                        DbfWriter.Write(ds.Tables[i], stream);
                    _replacer.Replace(localFile, name);
                }
                finally
                {
                    if (File.Exists(localFile))
                        File.Delete(localFile);
                }
            }
        }
    }
}
