using System;

namespace ralraRex.CommonEx.DataAccess
{
	/// <summary>
	/// Connection strings of the OLE DB providers for files (DBF, Excel, Access).
	/// </summary>
	public static class DBFUtils
	{
		private const string Jet = "Microsoft.Jet.OLEDB.4.0";
		private const string Ace = "Microsoft.ACE.OLEDB.12.0";

		/// <summary>
		/// The connection string as the running process can use it: a 64-bit process has no Jet
		/// provider, so it gets the Access Database Engine (ACE) in its place (and the Excel 12.0
		/// format for Excel 8.0 files). Other connection strings are kept as they are.
		/// </summary>
		public static string FormatConnectionString(string connectionString)
		{
			if (connectionString == null || !Environment.Is64BitProcess)
				return connectionString;
			if (connectionString.IndexOf(Jet, StringComparison.OrdinalIgnoreCase) < 0)
				return connectionString;
			string result = Replace(connectionString, Jet, Ace);
			return Replace(result, "Excel 8.0", "Excel 12.0");
		}

		private static string Replace(string text, string oldValue, string newValue)
		{
			int index = text.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);
			while (index >= 0)
			{
				text = text.Substring(0, index) + newValue + text.Substring(index + oldValue.Length);
				index = text.IndexOf(oldValue, index + newValue.Length, StringComparison.OrdinalIgnoreCase);
			}
			return text;
		}
	}
}
