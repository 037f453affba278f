using System;
using System.Text;

namespace ralraRex.RecipeAPI.Common
{
	/// <summary>
	/// Общие функции транспорта РЯ
	/// </summary>
	public static class RecipeApiCommonUtils
	{
		/// <summary>
		/// Текст запроса или ответа в Base64 (UTF-8), как он пишется в журнал при IsBase64Encode
		/// </summary>
		public static string Base64Encode(string text)
		{
			if (text == null)
				return null;
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}
	}
}
