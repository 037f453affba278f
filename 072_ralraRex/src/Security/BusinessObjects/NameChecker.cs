namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// Checks of user-entered names.
	/// </summary>
	public static class NameChecker
	{
		/// <summary>
		/// True when the name holds only Latin and Russian letters and digits (an empty name too).
		/// </summary>
		public static bool CheckLatinRusDigitName(string name)
		{
			if (name == null)
				return true;
			foreach (char c in name)
			{
				bool latin = (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
				bool rus = (c >= 'а' && c <= 'я') || (c >= 'А' && c <= 'Я') || c == 'ё' || c == 'Ё';
				if (!latin && !rus && !(c >= '0' && c <= '9'))
					return false;
			}
			return true;
		}
	}
}
