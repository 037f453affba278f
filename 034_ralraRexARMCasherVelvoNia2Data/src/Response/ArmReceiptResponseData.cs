namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
	using System;
	using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
	using global::ralraRex.KKMWrapper;
	using System.Xml.Serialization;

	/// <summary>
	/// Receipt answer under struct tag 3; the numeric fields use long so that large unsigned tag
	/// values still fit.
	/// </summary>
	[XmlExraData("3", DataType.Struct)]
	[Serializable]
	public class ArmReceiptResponseData : ArmData
	{
		/// <summary>
		/// дата и время документа
		/// </summary>
		[XmlIgnore]
		public DateTime DateTime { get; set; }

		/// <summary>
		/// The timestamp is exchanged as a string in the fixed pattern, and parsing goes through
		/// the invariant helper.
		/// </summary>
		[XmlExraData("1012", DataType.DateTime)]
		public string DateTimeString
		{
			get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
			set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
		}

		/// <summary>
		/// порядковый номер смены
		/// </summary>
		[XmlExraData("1038", DataType.Uint)]
		public long ShiftNumber { get; set; }
		/// <summary>
		/// номер фискального документа
		/// </summary>
		[XmlExraData("1040", DataType.Uint)]
		public long FiscalDocNumber { get; set; }
		/// <summary>
		/// порядковый номер чека/бланка строгой отчетности за смену
		/// </summary>
		[XmlExraData("1042", DataType.Uint)]
		public long ReceiptNumber { get; set; }
		/// <summary>
		/// фискальный признак документа
		/// </summary>
		[XmlExraData("1077", DataType.Uint)]
		public long FiscalSign { get; set; }
	}
}
