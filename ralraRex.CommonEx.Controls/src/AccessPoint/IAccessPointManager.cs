using System.Collections.Generic;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Передача файлов через точку доступа. Удалённое имя - имя относительно каталога точки
    /// (или полный путь в нём).
    /// </summary>
    public interface IAccessPointManager
    {
        ACCESS_POINT AccessPoint { get; }

        void Send(string localFile, string remoteName);

        void Send(string localFile, string remoteFolder, string remoteName);

        void Receive(string remoteName, string localFile);

        void Delete(string remoteName);

        bool Exists(string remoteName);

        /// <summary>
        /// Файлы каталога точки по маске (* и ?).
        /// </summary>
        List<string> GetFiles(string mask);

        /// <summary>
        /// Подкаталоги каталога точки.
        /// </summary>
        List<string> GetDirectories();

        void CreateRemoteFolder(string root, string name);
    }
}
