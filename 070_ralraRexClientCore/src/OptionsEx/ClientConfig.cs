/*
 * Serves system options from a static table keyed by option code. The table is loaded in one go
 * from SYS_OPTION_BL and rebuilt when more than three seconds have passed since the last load. The
 * typed getters all fetch through GetSysOption and convert the stored text with Utils; an unknown
 * code throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Server.Core;

namespace ralraRex.Client.Core.OptionsEx
{
	public class ClientConfig
	{
		private static Hashtable hashTable = null;
		private static DateTime loadDate = DateTime.MinValue;

		public static SYS_OPTION GetSysOption(string valueName)
		{
			// у нас есть постоянно обновляемый кэш настроек.
			// Если обновления кэша не было последние несколько секунд, то кэш сбрасывается.
			double d = DateTime.Now.Subtract(loadDate).TotalSeconds;
			Hashtable table = hashTable;

			// Math.Abs also forces a reload if the clock has moved back by more than three
			// seconds.
			if (Math.Abs(d) > 3)
			{
				table = null;
			}

			if (table == null)
			{
				table = new Hashtable();
				SYS_OPTION_BL bl = new SYS_OPTION_BL();
				List<SYS_OPTION> list = bl.List();

				loadDate = DateTime.Now;
				foreach (SYS_OPTION v in list)
				{
					// Заполняем кэш
					table[v.CODE] = v;
				}
				hashTable = table;
			}

			{
				SYS_OPTION tAdsOption = table[valueName] as SYS_OPTION;
				if (tAdsOption == null)
				{
					throw new Exception(String.Format("Не найдена константа {0}", valueName));
				}

				// Decryption writes into the cached object and clears its flag, so later lookups
				// until the next reload reuse the plain value instead of decrypting again.
				if (tAdsOption.IS_ENCRIPTED)
				{
					tAdsOption.VALUE = Utils.Decrypt(tAdsOption.VALUE);
					tAdsOption.IS_ENCRIPTED = false;
				}
				
				return tAdsOption;
			}
		}

		/// <summary>
		/// Dropping the table makes the next GetSysOption reload from the store, regardless of the
		/// three-second window.
		/// </summary>
		public static void ClearCache()
		{
			if (hashTable != null)
			{
				hashTable.Clear();
				hashTable = null;
			}
		}

		public static DateTime GetDate(string valueName)
		{
			SYS_OPTION v = GetSysOption(valueName);
			return Utils.GetDate(v.VALUE);
		}

		public static int GetInt(string valueName)
		{
			SYS_OPTION v = GetSysOption(valueName);
			return Utils.GetInt(v.VALUE);
		}

		public static long GetLong(string valueName)
		{
			SYS_OPTION v = GetSysOption(valueName);
			return Utils.GetLong(v.VALUE);
		}

		public static string GetString(string valueName)
		{
			SYS_OPTION v = GetSysOption(valueName);
			return v.VALUE;
		}

		public static decimal GetDecimal(string valueName)
		{
			SYS_OPTION v = GetSysOption(valueName);
			return Utils.GetDecimal(v.VALUE);
		}

		public static SYS_OPTION_FTP GetFtp(string valueName)
		{
			SYS_OPTION v = GetSysOption(valueName);
			return new SYS_OPTION_FTP(v);
		}
	}
}
