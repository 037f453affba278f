/*
 * Publishes a local file under a given name through an access point manager: any existing file of
 * that name is removed first, then the local one is sent.
 */
using System;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.CommonEx.DbfUpload
{
    /// <summary>
    /// Конечная точка - точка доступа (каталог, FTP, HTTP или почта).
    /// </summary>
    public class DbfAccessPointFileReplacer : IDbfFileReplacer
    {
        private readonly IAccessPointManager _manager;

        public DbfAccessPointFileReplacer(IAccessPointManager manager)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");
            _manager = manager;
        }

        public void Replace(string localFile, string fileName)
        {
            // A missing file is not an error; deletion runs only when one exists.
            if (_manager.Exists(fileName))
                _manager.Delete(fileName);
            _manager.Send(localFile, fileName);
        }
    }
}
