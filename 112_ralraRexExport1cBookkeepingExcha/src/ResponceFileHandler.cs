/*
 * Processes response files at an endpoint. It makes sure the "Responces" folder exists, then
 * passes each file matching R*.dbf to the extractor in ascending file-number order and records on
 * each file whether extraction succeeded. A second step moves only the successful files into that
 * folder. FileInfoList is the state the two public methods share, so HandleResponceFilesInEndpoint
 * must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.AccessPoint;

namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Класс для обработки файлов-ответов
	/// </summary>
	public class ResponceFileHandler
	{
		/// <summary>
		/// Список файлов ответов
		/// </summary>
		public List<IResponceFileInfo> FileInfoList { get; private set; } 

		private const string ResponceFolderName = "Responces";

		private readonly IAccessPointManager _acessPointManager;
		private readonly RemoteFolderHandler _folderHandler;
		private readonly IResponseDataExtractor _extractor;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="manager">Менеджер необходимого протокола</param>
		/// <param name="factory">Фабрика RemoteFileHandler</param>
		/// <param name="extractor">Класс для извлечения из файлов необходимых данных</param>
		public ResponceFileHandler(IAccessPointManager manager,IRemoteFolderHandlerFactory factory,IResponseDataExtractor extractor)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}

			if (extractor == null)
			{
				throw new ArgumentNullException("extractor");
			}

			_acessPointManager = manager;
			// The factory throws for any protocol other than FILE, so unsupported endpoints fail
			// here.
			_folderHandler = factory.CreateRemoteFolderHandler(manager);
			_extractor = extractor;
			FileInfoList = new List<IResponceFileInfo>();
		}
				
		/// <summary>
		/// Обработать файлы ответов в конечной точке
		/// </summary>
		public void HandleResponceFilesInEndpoint()
		{
			// A missing folder that can't be created aborts the pass before any file is read.
			CheckResponcesFolder();

			FileInfoList.Clear();
			// The number is the name after its first letter, so "R12.dbf" gives 12 and R2 sorts
			// before R10; a non-numeric rest gives 0.
			FileInfoList.AddRange(_acessPointManager.GetFiles("R*.dbf")            
								.Select(x=> new FileProtocolResponceFileInfo(x))
								.OrderBy(x=> x.Number)
								.ToList());

			// A failing file stores its error and does not stop the rest.
			FileInfoList.ForEach(ExtractDataFromFile);
		}

		/// <summary>
		/// Переместить обработанные файлы ответов в папку 'Обработанные файлы ответов'
		/// </summary>
		public void ReplaceSuccessfullyHandledFiles()
		{
			foreach (var fileInfo in FileInfoList.Where(x => x.Status))
			{
				_acessPointManager.Send(fileInfo.FilePath, _folderHandler.GetRemoteFolderPath(ResponceFolderName), fileInfo.FileName);
				// Runs after Send, so if Send throws, the original stays at the endpoint.
				_acessPointManager.Delete(fileInfo.FilePath);
			}
		}
		
		private void CheckResponcesFolder()
		{
			if (_folderHandler.CreateRemoteFolder(ResponceFolderName) == false)
			{
				throw new InvalidOperationException("Конечная точка не содержит каталог для обработанных файлов ответов. Данный каталог не удается создать.");
			}
		}

		private void ExtractDataFromFile(IResponceFileInfo fileInfo)
		{
			try
			{
				_extractor.Extract(fileInfo);
				fileInfo.MarkAsHandled();
			}
			catch (Exception e)
			{
				fileInfo.MarkAsHandlingFaild(e);
			}
		}
	}
}
