using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models
{
	/// <summary>
	/// Tax rate given as a whole number.
	/// </summary>
	public class TaxRate
	{
		/// <summary>
		/// Название налога
		/// </summary>
		[XmlElement("Наименование")]
		public string Name { get; set; }

		/// <summary>
		///  Ставка налога
		///  </summary>
		[XmlElement("Ставка")]
		public int Rate { get; set; }
	}
}
