/*
 * Describes one file to fetch from an access point and fetches it into a local directory, checking
 * its CRC-32 when a nonzero hash is given. Download builds a new AccessPointManager for the record
 * on each call, receives the file under LocalName, then compares the computed checksum with Hash.
 */
using System;
using System.IO;

namespace ralraRex.CommonEx.AccessPoint
{
    /// <summary>
    /// Файл на точке доступа, который надо скачать: удалённое имя, имя, под которым он ляжет
    /// локально, и его контрольная сумма (0 - не проверять).
    /// </summary>
    public class RemoteFile
    {
        public RemoteFile(ACCESS_POINT accessPoint, string remoteName)
            : this(accessPoint, remoteName, remoteName, 0)
        {
        }

        public RemoteFile(ACCESS_POINT accessPoint, string remoteName, string localName, long hash)
        {
            AccessPoint = accessPoint;
            RemoteName = remoteName;
            // A null or empty local name falls back to the remote one.
            LocalName = string.IsNullOrEmpty(localName) ? remoteName : localName;
            Hash = hash;
        }

        public static RemoteFile Create(ACCESS_POINT accessPoint, string remoteName)
        {
            return new RemoteFile(accessPoint, remoteName);
        }

        public static RemoteFile Create(ACCESS_POINT accessPoint, string remoteName, string localName, long hash)
        {
            return new RemoteFile(accessPoint, remoteName, localName, hash);
        }

        public ACCESS_POINT AccessPoint { get; private set; }

        public string RemoteName { get; private set; }

        public string LocalName { get; private set; }

        public long Hash { get; private set; }

        /// <summary>
        /// Скачивает файл в каталог localPath под локальным именем; возвращает полный путь.
        /// </summary>
        public string Download(string localPath)
        {
            string target = Path.Combine(localPath, LocalName);
            // The file is written to the target before the check, so a file whose checksum fails
            // is still on disk when the exception is thrown.
            new AccessPointManager(AccessPoint).Receive(RemoteName, target);
            // A hash of 0 skips the check.
            if (Hash != 0 && Crc32(target) != Hash)
                throw new InvalidDataException(string.Format("Контрольная сумма файла {0} не совпадает", RemoteName));
            return target;
        }

        /// <summary>
        /// CRC-32 файла (многочлен 0xEDB88320).
        /// </summary>
        public static long Crc32(string fileName)
        {
            // The register starts with all bits set, and each byte is folded in bit by bit, least
            // significant bit first.
            uint crc = 0xFFFFFFFF;
            // The whole file is read into memory at once.
            foreach (byte b in File.ReadAllBytes(fileName))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            // The final inversion gives a uint that is widened to long, so the result lies between
            // 0 and 4294967295 and is never negative.
            return ~crc;
        }
    }
}
