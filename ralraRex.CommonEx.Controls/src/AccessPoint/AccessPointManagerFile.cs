/*
 * Implements the access point operations on a plain directory given by FILE_DIRECTORY, resolving
 * remote names against it with Path.Combine. Sessions need nothing here, so StartSession and
 * EndSession do nothing. Sending and receiving are overwriting file copies that create any missing
 * target directory first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Точка доступа - каталог на диске или в сети (FILE_DIRECTORY).
    /// </summary>
    public class AccessPointManagerFile : AccessPointManager
    {
        public AccessPointManagerFile(ACCESS_POINT accessPoint)
            : base(accessPoint, true)
        {
        }

        public string Directory
        {
            // Null becomes empty, so Path.Combine then leaves names relative to the process's
            // current directory.
            get { return AccessPoint.FILE_DIRECTORY ?? string.Empty; }
        }

        /// <summary>
        /// Полный путь удалённого имени: относительное имя - в каталоге точки.
        /// </summary>
        public string GetFullPath(string remoteName)
        {
            // Path.Combine returns a rooted remoteName unchanged, so an absolute name ignores the
            // point's directory; a relative one is appended, so D:\in with a.xml gives
            // D:\in\a.xml.
            return Path.Combine(Directory, remoteName ?? string.Empty);
        }

        public override void StartSession()
        {
        }

        public override void EndSession()
        {
        }

        public override void Send(string localFile, string remoteFolder, string remoteName)
        {
            string folder = string.IsNullOrEmpty(remoteFolder) ? Directory : Path.Combine(Directory, remoteFolder);
            System.IO.Directory.CreateDirectory(folder);
            // Without a remote name the local file name is kept.
            string target = Path.Combine(folder, remoteName ?? Path.GetFileName(localFile));
            // Copying a file onto itself is skipped, comparing full paths case-insensitively,
            // because File.Copy cannot copy a file over itself.
            if (!string.Equals(Path.GetFullPath(localFile), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
                File.Copy(localFile, target, true);
        }

        public override void Receive(string remoteName, string localFile)
        {
            string source = GetFullPath(remoteName);
            string directory = Path.GetDirectoryName(Path.GetFullPath(localFile));
            if (!string.IsNullOrEmpty(directory))
                System.IO.Directory.CreateDirectory(directory);
            if (!string.Equals(Path.GetFullPath(source), Path.GetFullPath(localFile), StringComparison.OrdinalIgnoreCase))
                File.Copy(source, localFile, true);
        }

        public override void Delete(string remoteName)
        {
            string path = GetFullPath(remoteName);
            // Deleting a missing file is not an error.
            if (File.Exists(path))
                File.Delete(path);
        }

        public override bool Exists(string remoteName)
        {
            return File.Exists(GetFullPath(remoteName));
        }

        /// <summary>
        /// Полные пути файлов каталога точки по маске.
        /// </summary>
        public override List<string> GetFiles(string mask)
        {
            // A missing directory gives an empty list instead of an exception; the names returned
            // are full paths sorted case-insensitively.
            if (!System.IO.Directory.Exists(Directory))
                return new List<string>();
            return System.IO.Directory.GetFiles(Directory)
                .Where(f => MatchMask(Path.GetFileName(f), mask))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        public override List<string> GetDirectories()
        {
            if (!System.IO.Directory.Exists(Directory))
                return new List<string>();
            return System.IO.Directory.GetDirectories(Directory).ToList();
        }

        public override void CreateRemoteFolder(string root, string name)
        {
            // An empty root means the point's own directory; CreateDirectory does nothing when the
            // folder already exists.
            System.IO.Directory.CreateDirectory(Path.Combine(string.IsNullOrEmpty(root) ? Directory : root, name));
        }
    }
}
