using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.VelvoNia._2.Data.Common;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
	/// <summary>
	/// Operational requisite under tag 1270.
	/// </summary>
	public class ChequeOperationalRequisite
	{

		/// <summary>
		/// Выбранная при регистрации система НО
		/// </summary>
        [XmlExraData("1271", DataType.Uint)]
        public int TaxSystem { get; set; }

		/// <summary>
		/// Значение операционного реквизита
		/// </summary>
        [XmlExraData("1272", DataType.String)]
        public string OperationData { get; set; }


		/// <summary>
		/// Excluded from XML; it travels only as DateTimeString.
		/// </summary>
		[XmlIgnore]
        public DateTime DateTime { get; set; }
		/// <summary>
		/// Дата и время печати чека
		/// </summary>
        [XmlExraData("1273", DataType.DateTime)]
        public string DateTimeString
        {
            // Fixed 24-hour format with no time zone or fraction of a second: for example
            // "2024-03-05 14:07:09". Milliseconds are dropped.
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss");}
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
	}
}
