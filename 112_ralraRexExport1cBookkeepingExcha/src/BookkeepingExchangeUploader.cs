using System;
using System.Data;
using ralraRex.CommonEx.DbfUpload;


namespace ralraRex.Export1c.BookkeepingExchange
{
	/// <summary>
	/// Выгружает данные в конечную точку
	/// </summary>
	public class BookkeepingExchangeUploader
	{
		private readonly UploadedFileInfoRepository _fileRepo;
		private readonly IDbfFileReplacer _replacer;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="replacer">Класс для помещения файла в конечную точку</param>
		public BookkeepingExchangeUploader(IDbfFileReplacer replacer)
		{
			if (replacer == null)
			{
				throw new ArgumentNullException("replacer");
			}

			_replacer = replacer;
			_fileRepo = new UploadedFileInfoRepository();
		}

		/// <summary>
		/// Поместить данные из датасета в конечную точку
		/// </summary> 
		/// <param name="ds">Датасет c данными для выгрузки</param> 
		public void Upload(DataSet ds)
		{
			// GetLastFileNumber already returns the highest stored number plus one, so this is the
			// number for the new file, not the last used one.
			var number = _fileRepo.GetLastFileNumber();
			var name = _fileRepo.GetNameWithNumber(number);

			var uploader = new DbfUploader(_replacer);
			uploader.Execute(ds, name);

			// The file record is saved only after Execute returns; if the upload throws, no row is
			// written and the next call reuses the same number.
			_fileRepo.SaveNewFileInfo(number);
		}
	}
}
