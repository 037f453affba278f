using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Содержимое справочной информации о товаре в том виде, в каком оно хранится в колонке
	/// INFORMATION (текстом).
	/// </summary>
	[Serializable]
	public class GOODS_INFORMATION_CONTENT
	{
		private string text = string.Empty;

		/// <summary>
		/// Takes the content from its stored text; null gives empty content.
		/// </summary>
		public void ObjectFromString(string value)
		{
			text = value ?? string.Empty;
		}

		/// <summary>
		/// The content as the text to store.
		/// </summary>
		public string ObjectToString()
		{
			return text;
		}
	}
}
