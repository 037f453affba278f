/*
 * Provides a helper that returns a file's name without its extension, or an empty string when
 * there is no file or no name.
 */
using System.IO;

namespace ralraRex.Common.ImpExp
{
	/// <summary>
	/// Класс вспомогательных методов для функционала ralraRex.Common.ImpExp
	/// </summary>
	public class ImpExpUtils
	{
		/// <summary>
		/// Описание класса
		/// </summary>
		public static readonly string Description = @"Утилиты импорта экспорта данных";

		public static string FileNameWithoutExtension(FileInfo pFileInfo)
		{
			string res = string.Empty;			
			
			if (pFileInfo == null)
			{
				return res;
			}
			
			if (string.IsNullOrEmpty(pFileInfo.Name))
			{
				return res;
			}
			
			res = pFileInfo.Name;
			
			if (!string.IsNullOrEmpty(pFileInfo.Extension))
			{
				// Only the last extension is removed: "data.2.dbf" has Extension ".dbf", which is
				// 4 characters, so "data.2" is returned.
				return res.Substring(0, res.Length - pFileInfo.Extension.Length);
			}
			
			return res;
		}
	}
}
