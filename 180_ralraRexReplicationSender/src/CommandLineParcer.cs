using NDesk.Options;
using System;
using System.Collections.Generic;

namespace ralraRex.Replication.Sender
{
	/// <summary>
	/// Парсер параметров командной строки
	/// </summary>
	static class CommandLineParcer
	{
		/// <summary>
		/// All options are parsed once, on first access to any member, from the process command
		/// line rather than from the arguments passed to Main.
		/// </summary>
		static CommandLineParcer()
		{
			ToGlobalCode = null;
			IsNolock = false;
			IsHelp = false;
			FullOnlyMarketing = false;
			GarronexMarketingOff = false;
			GarronexMarketingOnly = false;
			ClassicDictionaryShort = false;
			ClassicDictionaryFull = false;
			ClassicDocumentShort = false;
			ClassicDocumentFull = false;

			// Flags are set to true only when the option is present, since NDesk passes null for
			// an absent or negated switch; unknown arguments are ignored.
			var p = new OptionSet()
				.Add("h|?|help",
					"Показать параметры командной строки",
					v => IsHelp = v != null)
				.Add("FullToGlobalCode=",
					"Полная выгрузка для глобального кода",
					v => ToGlobalCode = v)
				.Add("nolock",
					"Запуск без наложения блокировки",
					v => IsNolock = v != null)
				.Add("FullOnlyMarketing",
					"Используется совместно с FullToGlobalCode. Тогда по основным таблицам выгружается дельта, а по маркетингу все изменения.",
					v => FullOnlyMarketing = v != null)
				.Add("GarronexMarketing_Target_Off",
					"Запуск без выгрузки маркетинга фармадаты",
					v => GarronexMarketingOff = v != null)
				.Add("GarronexMarketing_Target_Only",
					"Запуск для выгрузки только маркетинга фармадаты",
					v => GarronexMarketingOnly = v != null)
				.Add("ClassicDictionaryShort",
					"Запуск для выгрузки только справочников (сокращенный список)",
					v => ClassicDictionaryShort = v != null)
				.Add("ClassicDictionaryFull",
					"Запуск для выгрузки только справочников (полный список)",
					v => ClassicDictionaryFull = v != null)
				.Add("ClassicDocumentShort",
					"Запуск для выгрузки только документов (только изменения)",
					v => ClassicDocumentShort = v != null)
				.Add("ClassicDocumentFull",
					"Запуск для выгрузки только документов (Все документы)",
					v => ClassicDocumentFull = v != null);

			P = p;
			// GetCommandLineArgs includes the executable path as its first element; it matches no
			// option and is discarded with any other leftovers.
			P.Parse(Environment.GetCommandLineArgs());
		}

		/// <summary>
		/// Структура OptionSet
		/// </summary>
		public static OptionSet P { get; private set; }

		/// <summary>
		/// Never assigned here, so it stays null; the value returned by Parse is not stored.
		/// </summary>
		public static List<string> ExtraParam { get; private set; }

		/// <summary>
		/// Код Глобальки (для полной синхронизации)
		/// </summary>
		public static string ToGlobalCode { get; private set; }
		/// <summary>
		/// Показать параметры коммандной строки
		/// </summary>
		public static bool IsHelp { get; private set; }
		/// <summary>
		/// Запуск без блокировки уровня приложения
		/// </summary>
		public static bool IsNolock { get; private set; }

		/// <summary>
		/// Используется совместно с FullToGlobalCode. Тогда по основным таблицам выгружается дельта, а по маркетингу все изменения.
		/// </summary>
		public static bool FullOnlyMarketing { get; private set; }

		/// <summary>
		/// Выключение выгрузки маркетинга
		/// </summary>
		public static bool GarronexMarketingOff { get; private set; }

		/// <summary>
		/// Выгрузка только маркетинга
		/// </summary>
		public static bool GarronexMarketingOnly { get; private set; }

		/// <summary>
		/// Выгрузка словарей (сокращенный список)
		/// </summary>
		public static bool ClassicDictionaryShort { get; private set; }

		/// <summary>
		/// Выгрузка словарей (полный список)
		/// </summary>
		public static bool ClassicDictionaryFull { get; private set; }

		/// <summary>
		/// Выгрузка документов (Только изменения)
		/// </summary>
		public static bool ClassicDocumentShort { get; private set; }

		/// <summary>
		/// Выгрузка документов (Все документы)
		/// </summary>
		public static bool ClassicDocumentFull { get; private set; }
	}
}
