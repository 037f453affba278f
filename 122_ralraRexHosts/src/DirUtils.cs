/*
 * Creates, empties, removes and lock-marks directories, mostly under the program's base folder. A
 * session directory is "Temp" under LocalDir (created on demand) plus a random name, emptied by
 * ClearDir before use. A directory is locked by a file named "lock" inside it: LockDir creates it,
 * IsLockedDir tests for it, and UnlockDir deletes it.
 */
using System.IO;
using System.Diagnostics;

namespace ralraRex.Hosts
{
    public static class DirUtils
    {
        public static void RemoveDir(string dir)
        {
			if (Directory.Exists(dir))
			{
				// Every file at any depth is reset to Normal first, because File.Delete throws on
				// read-only files.
				string[] FILES = Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories);
				foreach (string file in FILES)
				{
					File.SetAttributes(file, FileAttributes.Normal);
					File.Delete(file);
				}
				// By now only empty folders are left, and the recursive delete removes them.
				Directory.Delete(dir, true);
			}
        }

        public static void ClearDir(string dir)
        {
            // The result is an existing, empty directory, whether or not dir existed before.
            RemoveDir(dir);
            Directory.CreateDirectory(dir);
        }

        public static string GetDir(string dir)
        {
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return dir;
        }

        public static string CreateLocalSessionDir()
        {
            return CreateSessionDir(DirUtils.LocalDir);
        }

        private static string CreateSessionDir(string dir)
        {
            string tempPath = GetDir(Path.Combine(dir, "Temp"));
            string sessionPPath = Path.Combine(tempPath, Path.GetRandomFileName());
            // Clearing covers the case where the random name matches a folder left from an earlier
            // run.
            ClearDir(sessionPPath);
            return sessionPPath;
        }

        public static string LocalDir
        {
            get
            {
                // The program's own folder: under Mono the process's main module is the mono runtime.
                return System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            }
        }

		private static readonly string _lockFileName = "lock";

		/// <summary>
		/// Проверяет, заблокирован ли каталог dir
		/// </summary>
		/// <param name="dir">Проверяемый каталог</param>
		public static bool IsLockedDir(string dir)
		{
			string lockFileName = Path.Combine(dir, _lockFileName);
			if (File.Exists(lockFileName))
				return true;
			return false;
		}

		/// <summary>
		/// Блокирует каталог dir
		/// </summary>
		/// <param name="dir"></param>
		public static void LockDir(string dir)
		{
			string lockFileName = Path.Combine(dir, _lockFileName);
			try
            {
                // FileMode.CreateNew throws if the lock file already exists, so the existence
                // check and the creation happen as one step. The empty using block closes the
                // handle at once, so only the file's presence holds the lock.
                using (var str = new FileStream(lockFileName, FileMode.CreateNew)) { }
            }
            catch (IOException err)
            {
                // Any IOException becomes this locked-folder error, including a missing directory.
                throw new System.Exception("Папка заблокирована", err);
			}
		}

		/// <summary>
		/// Снимает блокировку с каталога
		/// </summary>
		/// <param name="dir"></param>
		public static void UnlockDir(string dir)
		{
			string lockFileName = Path.Combine(dir, _lockFileName);
			if (File.Exists(lockFileName))
				File.Delete(lockFileName);
		}

        public static string GetLocalDir(string dir)
        {
            // An absolute dir is kept as given by Path.Combine, and a relative one is placed under
            // LocalDir.
            return GetDir(Path.Combine(LocalDir, dir));
        }
    }
}
