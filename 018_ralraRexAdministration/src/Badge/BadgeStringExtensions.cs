using System.Text;

namespace ralraRex.Administration.Badge
{
	/// <summary>
	/// Преобразование строки для штрих-кода бейджа.
	/// </summary>
	public static class BadgeStringExtensions
	{
		/// <summary>
		/// Переворачивает строку и складывает (XOR) каждый символ с предыдущим символом перевёрнутой
		/// строки; первый символ остаётся как есть. ASCII-строка остаётся ASCII-строкой.
		/// </summary>
		public static string ReverseXor(this string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;
			StringBuilder result = new StringBuilder(value.Length);
			char previous = '\0';
			for (int i = value.Length - 1; i >= 0; i--)
			{
				char current = value[i];
				result.Append((char)(current ^ previous));
				previous = current;
			}
			return result.ToString();
		}
	}
}
