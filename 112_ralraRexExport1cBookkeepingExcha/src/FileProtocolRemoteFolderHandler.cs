using System;
using System.IO;
using System.Linq;
using ralraRex.CommonEx.AccessPoint;


namespace ralraRex.Export1c.BookkeepingExchange
{	
	/// <summary>
	/// Класс для обработки удаленного каталога в протоколе типа FILE
	/// </summary>
	public class FileProtocolRemoteFolderHandler : RemoteFolderHandler 
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public FileProtocolRemoteFolderHandler(IAccessPointManager pointManager) : base(pointManager)
		{
			// Only FILE endpoints are accepted, because the paths below are built with
			// Path.Combine on FILE_DIRECTORY.
			if (pointManager.AccessPoint.ACTIVE_PROTOCOL !="FILE")
			{
				throw new InvalidOperationException(string.Format("Конечная точка '{0}' имеет неподходящий тип протокола -  '{1}'. Требуется конечная точка с типом протокола 'FILE'", pointManager.AccessPoint.MNEMOCODE, pointManager.AccessPoint.ACTIVE_PROTOCOL));
			}
		}

		/// <summary>
		/// Проверить наличие каталога в конечной точке
		/// </summary>		
		public override bool IsFolderExists(string folderName)
		{
			var currentFolders = _pointManager.GetDirectories();

			var pathToSearch = Path.Combine(_pointManager.AccessPoint.FILE_DIRECTORY, folderName);
			// Path.Combine with one argument returns it unchanged, so this is an exact,
			// case-sensitive string match against the full path.
			var result = currentFolders.FirstOrDefault(x => Path.Combine(x) == pathToSearch);

			return !string.IsNullOrEmpty(result);
		}

		/// <summary>
		/// Создает каталог в конечной точке
		/// </summary>
		/// <param name="name">Имя создаваемого каталога</param>
		public override bool CreateRemoteFolder(string name)
		{
			var folderExist = IsFolderExists(name);

			if (folderExist == false)
			{
				try
				{
					// Path.Combine with one argument just returns FILE_DIRECTORY.
					var root = Path.Combine(_pointManager.AccessPoint.FILE_DIRECTORY);
					_pointManager.CreateRemoteFolder(root, name);
					folderExist = true;

				}
				catch (Exception)
				{	
					folderExist = false;
				}				
			}

			return folderExist;
		}

		/// <summary>
		/// Полный путь к каталогу в конечной точке
		/// </summary>		
		public override string GetRemoteFolderPath(string folderName)
		{
			return Path.Combine(_pointManager.AccessPoint.FILE_DIRECTORY, folderName);
		}
	}
}
