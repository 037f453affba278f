/*
 * Serves files from one base directory to remote callers over .NET Remoting: StartServer publishes
 * this very instance over TCP, and clients then call the read, write, size and listing methods
 * through a proxy. Caller-supplied names go through GetPathInBase, which rejects any path that
 * resolves outside the base directory. The base path is the only state, and setting Path changes
 * it for every connected client.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace ralraRex.Communication.FileProvider
{
	/// <summary>
	/// Поставщик файлов (сервер)
	/// </summary>
	public class FileProvider : MarshalByRefObject
	{
        /// <summary>
        /// Путь для получения файлов
        /// </summary>
        string path;

	    public string Path
	    {
		    get { return path; }
		    set { path = value; }
	    }

        /// <summary>
        /// Роль клсса
        /// </summary>
        private string serverUri = "FileProvider";

		/// <summary>
		/// Поставщик файлов (сервер)
		/// </summary>
		/// <param name="path">Путь к каталогу с файлами</param>
		public FileProvider(string path)
		{
            this.path = path;
        }

        /// <summary>
        /// Отключение автоматического ограничения по времени жизни объекта
        /// </summary>
        /// <returns>null</returns>
		public override object InitializeLifetimeService()
		{
			// Returning null gives the published object an unlimited lease, so remoting never
			// disconnects it for inactivity.
			return null;
		}
		
		/// <summary>
		/// Получение файла в формате сырых данных
		/// </summary>
		/// <param name="fileName">Имя файла</param>
		/// <returns>Файл в формате сырых данных</returns>
		public byte[] GetRawFile(string fileName)
		{
			byte[] bytes;
			
			using (var file = new FileStream(GetPathInBase(fileName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				bytes = new byte[file.Length];
				file.Read(bytes, 0, (int)file.Length);
			}
			
			return bytes;
		}
		
		/// <summary>
		/// Сохранение файла в формате сырых данных
		/// </summary>
		/// <param name="fileName">Имя файла</param>
		/// <param name="bytes">Файл в формате сырых данных</param>
		public void SaveRawFile(string fileName, byte[] bytes)
		{
			// FileMode.Create truncates an existing file, so a save replaces the whole file with
			// the given bytes.
			using (var file = new FileStream(GetPathInBase(fileName), FileMode.Create))
			{
			    file.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// Получение размер файла
		/// </summary>
		/// <param name="fileName">Имя файла</param>
		/// <returns>Размер файла (байт)</returns>
		public long GetFileSize(string fileName)
		{		
			var fileInfo = new FileInfo(GetPathInBase(fileName));
		    return fileInfo.Length;
		}

		/// <summary>
		/// Путь к файлу внутри каталога с файлами
		/// </summary>
		/// <param name="fileName">Имя файла</param>
		/// <returns>Путь, объединенный с каталогом с файлами</returns>
		private string GetPathInBase(string fileName)
		{
			string basePath = path ?? string.Empty;
			string combined = System.IO.Path.Combine(basePath, fileName);
			char[] separators = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
			// An empty base stands for the current directory, and trailing separators are trimmed
			// so both sides compare in the same form.
			string baseFull = System.IO.Path.GetFullPath(basePath.Length == 0 ? Directory.GetCurrentDirectory() : basePath).TrimEnd(separators);
			string full = System.IO.Path.GetFullPath(combined).TrimEnd(separators);

			// The added separator stops a sibling like C:\files2 from passing as inside C:\files.
			// Example: base C:\files and name ..\a.txt give C:\a.txt, which fails both tests and
			// throws. An absolute name fails too, since Path.Combine then returns it unchanged.
			if (!full.Equals(baseFull, StringComparison.OrdinalIgnoreCase) &&
				!full.StartsWith(baseFull + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
			{
				throw new UnauthorizedAccessException("Доступ за пределы каталога с файлами запрещен");
			}

			return combined;
		}

	    public string[] GetFileNames(string fileNamePattern)
	    {
	        return Directory.GetFiles(path, fileNamePattern);
	    }
        public string[] GetFileList(string path)
        {
            string actualPath;

            // An empty path lists the base directory itself.
            if (string.IsNullOrEmpty(path))
            {
                actualPath = this.path;
            }
            else
            {
                actualPath = GetPathInBase(path);
            }

            return Directory.GetFiles(actualPath);
        }

        public string[] GetDirectories(string path)
        {
            string actualPath;

            if (string.IsNullOrEmpty(path))
            {
                actualPath = this.path;
            }
            else
            {
                actualPath = GetPathInBase(path);
            }

            return Directory.GetDirectories(actualPath);
        }

		/// <summary>
		/// Создает и опубликоывает сервис с указанным тцп портом
		/// </summary>
		/// <param name="remotePort">Тцп порт</param>
		public void StartServer(int remotePort)
		{
			// Clients must build their tcp URI from this application name and serverUri to reach
			// the object.
			RemotingConfiguration.ApplicationName = "prinoToPlus";
			RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
			TcpChannel channel = new TcpChannel(remotePort);
			ChannelServices.RegisterChannel(channel);
			// The existing instance is published as a singleton, so all clients share it and its
			// Path.
			RemotingServices.Marshal(this, serverUri);
		}
	}
}
