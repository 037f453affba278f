using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Splits the KEYWORDS text of a dictionary item into its words.
	/// </summary>
	internal static class KeywordSplitter
	{
		private static readonly char[] Separators = { ',', ';', ' ', '\t', '\r', '\n' };

		/// <summary>
		/// The words of the text, empty ones left out; no words for null or empty text.
		/// </summary>
		public static string[] Split(string keywords)
		{
			if (string.IsNullOrEmpty(keywords))
				return new string[0];
			return keywords.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
