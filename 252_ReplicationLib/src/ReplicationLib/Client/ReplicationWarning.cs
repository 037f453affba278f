/*
 * Collects warnings from preliminary file checks in one process-wide buffer and ships them as a
 * log file. Write appends timestamped lines. Send writes the buffer to a file under the
 * application directory and uploads it through the access point named in the error settings. Once
 * Send gets past its empty check it always ends with Reset, which clears the buffer.
 */
using ralraRex.CommonEx.AccessPoint;
using ralraRex.MetaData.Core;
using ReplicationLib.ReplConfig;
using System;
using System.IO;
using System.Text;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Класс предназначен для регистрации ошибок по "предварительным" проверкам файлов
    /// </summary>
    public class ReplicationWarning
    {
        /// <summary>
        /// Static, so warnings from all callers accumulate until Send or Reset.
        /// </summary>
        static StringBuilder sb = new StringBuilder(string.Empty);
		
        /// <summary>
        /// Запись ошибки в лог
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Write(string message, params object[] args)
        {
            // message is a format string, so literal braces in it must be doubled or string.Format
            // throws.
            sb.AppendLine(string.Format("[{0:dd.MM.yyyy HH:mm:ss}] {1}", DateTime.Now, string.Format(message, args)));
        }

        /// <summary>
        /// Сброс ошибок
        /// </summary>
        public static void Reset()
        {
            sb.Length = 0;
        }

        /// <summary>
        /// Каталог для создания файла с ошибками
        /// </summary>
		private static string WarningDir
		{
			get
			{
				// Returns null when the application directory is missing, and Send then writes
				// nothing. The Replication and Warning subfolders are created on demand.
				var tDir = Utils.AppDir();
				if (!Directory.Exists(tDir))
				{
					return null;
				}
				var replDir = Path.Combine(tDir, "Replication");
				if (!Directory.Exists(replDir))
				{
					Directory.CreateDirectory(replDir);
				}
				var warningDir = Path.Combine(replDir, "Warning");
				if (!Directory.Exists(warningDir))
				{
					Directory.CreateDirectory(warningDir);
				}
				return warningDir;
			}
		}

        public static bool Empty
        {
            get
            {
                return string.IsNullOrEmpty(sb.ToString());
            }
        }

        /// <summary>
        /// Отправка файла с ошибками на инфо сервер
        /// </summary>
        /// <param name="errorSettings"></param>
        public static void Send(REPLICATION_ERROR_SETTINGS errorSettings)
        {
            if (Empty)
            {
                return;
            }
			
			AccessPointManager manager = null;
			try
			{
				var dir = WarningDir;
				if (dir == null)
				{
					return;
				}
				if (!Directory.Exists(dir))
				{
					return;
				}
				// The name has minute precision and the writer overwrites, so two sends in the
				// same minute keep only the later file.
				var fileName = string.Format("Warning_{0:yyyyMMddHHmm}.log", DateTime.Now);
				var fullPath = Path.Combine(dir, fileName);
				// Written in code page 1251.
				using (var sw = new StreamWriter(fullPath, false, Encoding.GetEncoding(1251)))
				{
					sw.WriteLine(sb.ToString());
				}

				if (!File.Exists(fullPath))
                {
					return;
				}

				if (errorSettings == null)
                {
					return;
				}

				var strAp = errorSettings.AP_ERROR;
				if (string.IsNullOrEmpty(strAp))
                {
					return;
				}
				try
				{
					// If the constructor throws for the settings string, the send ends silently
					// and the file stays on disk.
					manager = new AccessPointManager(strAp);
				}
				catch
                {
					manager = null;
					return;
				}

				manager.StartSession();
				manager.Send(fullPath, Path.GetFileName(fullPath), false);
			}
            finally
            {
				// EndSession runs only for a manager that was created. Reset runs on every path
				// here, so warnings are dropped even when the upload is skipped or fails.
				if (manager != null)
				{
					manager.EndSession();
				}
                Reset();
            }
        }
    }
}
