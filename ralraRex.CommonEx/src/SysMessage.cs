using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// The messages of the system (table SYS_MESSAGE) by their code: texts the users may change,
	/// with places for arguments as string.Format has them. The texts are read once and kept.
	/// </summary>
	public static class SysMessage
	{
		private static readonly object Sync = new object();
		private static Dictionary<string, string> _values;

		private static Dictionary<string, string> Values
		{
			get
			{
				lock (Sync)
				{
					if (_values == null)
					{
						Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						DataSet ds = CustomDataService.ExecText("SELECT CODE, VALUE FROM SYS_MESSAGE").AsDataSet();
						if (ds.Tables.Count > 0)
						{
							foreach (DataRow row in ds.Tables[0].Rows)
								values[Convert.ToString(row["CODE"])] = row["VALUE"] == DBNull.Value ? null : Convert.ToString(row["VALUE"]);
						}
						_values = values;
					}
					return _values;
				}
			}
		}

		/// <summary>
		/// The text of the message; null when there is no message of the code.
		/// </summary>
		public static string GetLocalValue(string code)
		{
			if (code == null)
				return null;
			string value;
			return Values.TryGetValue(code, out value) ? value : null;
		}

		/// <summary>
		/// Puts the message's new text into the texts kept (after the user changed it).
		/// </summary>
		public static void UpdateLocalCacheValue(string code, string value)
		{
			lock (Sync)
				Values[code] = value;
		}

		/// <summary>
		/// The text shown for a code that has no message.
		/// </summary>
		public static string GetCodeNotFoundText(string code)
		{
			return string.Format("Не найдено системное сообщение с кодом {0}", code);
		}

		/// <summary>
		/// The message's text with the arguments put in.
		/// </summary>
		public static string GetMessage(string code, params object[] args)
		{
			string text = GetLocalValue(code);
			if (text == null)
				return GetCodeNotFoundText(code);
			return args == null || args.Length == 0 ? text : string.Format(CultureInfo.CurrentCulture, text, args);
		}
	}
}
