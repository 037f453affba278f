using ralraRex.ARMCasher.VelvoNia._2.Data.Common;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
	/// <summary>
	/// Buyer details under tag 1256; every value, including the birth date, is a string.
	/// </summary>
	public class CustomerData
	{
		/// <summary>
		/// Наименование
		/// </summary>
		[XmlExraData("1227", DataType.String)]
        public string Name { get; set; }

		/// <summary>
		/// ИНН
		/// </summary>
        [XmlExraData("1228", DataType.String)]
        public string INN { get; set; }

		/// <summary>
		/// Дата рождения
		/// </summary>
        [XmlExraData("1243", DataType.String)]
        public string DateOfBirth { get; set; }

		/// <summary>
		/// ISO 3166-1-alpha-2 буквенный код страны
		/// </summary>
        [XmlExraData("1244", DataType.String)]
        public string Citizenship { get; set; }

		/// <summary>
		/// Код вида документа, удостоверяющего личность
		/// </summary>
        [XmlExraData("1245", DataType.String)]
        public string DocumentCode { get; set; }

		/// <summary>
		/// Данные документа, удостоверяющего личность
		/// </summary>
        [XmlExraData("1246", DataType.String)]
        public string DocumentData { get; set; }

		/// <summary>
		/// Адрес
		/// </summary>
        [XmlExraData("1254", DataType.String)]
        public string Address { get; set; }
	}
}
