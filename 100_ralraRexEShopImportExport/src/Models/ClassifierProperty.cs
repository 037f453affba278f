/*
 * Describes one classifier property for XML under Russian element names, with its version,
 * deletion flag, value type, and Bitrix code and settings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.EShop.ImportExport.Models.Dictionaries.Сlassifier;

namespace ralraRex.EShop.ImportExport.Models
{
	public class ClassifierProperty
	{
		[XmlElement("Ид")]
		public string Id { get; set; }

		[XmlElement("НомерВерсии")]
		public string VersionNumber { get; set; }

		[XmlElement("ПометкаУдаления")]
		public bool DeletionFlag { get; set; }

		[XmlElement("Наименование")]
		public string Name { get; set; }

		[XmlElement("БитриксКод")]
		public string BitrixCode { get; set; }

		[XmlElement("Множественное")]
		public bool IsMultiple { get; set; }

		[XmlElement("ТипЗначений")]
		public string ValueType { get; set; }

		[XmlElement("Внешний")]
		public bool IsExternal { get; set; }

		[XmlElement("БитриксНастройкиРасширенияТипа")]
		public string BitrixSettings { get; set; }

		/// <summary>
		/// Written as a ВариантыЗначений wrapper with one Справочник element per value option.
		/// </summary>
		[XmlArray("ВариантыЗначений")]
		[XmlArrayItem("Справочник")]
		public List<ValueOption> ValueOptionList { get; set; }
	}
}
