using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Обмен контрагента с внешним модулем заказа (е-Заказ): каталоги и файлы модулей, ключи
	/// запуска обмена. Строковые свойства по имени заполняет форма контрагента.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_IMPORT_EXPORT
	{
		public string PATH_ORDER { get; set; }

		public string FILE_ORDER { get; set; }

		public string PATH_MODULE_CALL { get; set; }

		public string FILE_MODULE_CALL { get; set; }

		public string FILE_MODULE_FARMHELP { get; set; }

		public string FILE_PRICE { get; set; }

		public string PATH_EXPORT_MEDICAL { get; set; }

		public string PATH_EXPORT_ORDER { get; set; }

		public string PATH_EXPORT_PRICE { get; set; }

		public string PATH_IMPORT_ORDER { get; set; }

		public string PATH_IMPORT_REPORT { get; set; }

		public string KEY_EXPORT_ORDER { get; set; }

		public string KEY_EXPORT_REPORT { get; set; }

		public string KEY_IMPORT_MEDICAL { get; set; }

		public string KEY_IMPORT_ORDER { get; set; }

		public string KEY_IMPORT_PRICE { get; set; }
	}
}
