namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
	using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
	using System.Xml.Serialization;
	using global::ralraRex.KKMWrapper;

	/// <summary>
	/// Shift cash counters; the operation counts are kept as raw strings and are never parsed into
	/// numbers.
	/// </summary>
	public class MoneyOperationCounters
	{
		/// <summary>
		/// Сумма денег в кассе
		/// </summary>
		[XmlIgnore]
		public decimal CashSumm { get; set; }

		[XmlExraData("CashSumm", DataType.Currency)]
		public string CashSummString
		{
			get { return CashSumm.FormatDecimal(); }
			set { CashSumm = ArmUtils.ParseDecimalInvariant(value); }
		}

		/// <summary>
		/// Счётчик операций внесения денег
		/// </summary>
		[XmlExraData("MOIncomeCount", DataType.Uint)]
		public string IncomeCount { get; set; }

		/// <summary>
		/// Сумма операций внесения денег
		/// </summary>
		[XmlIgnore]
		public decimal IncomeSum { get; set; }

		/// <summary>
		/// Deposit total, parsed invariantly; the matching count stays a string under
		/// MOIncomeCount.
		/// </summary>
		[XmlExraData("MOIncomeSum", DataType.Currency)]
		public string IncomeSumString
		{
			get { return IncomeSum.FormatDecimal(); }
			set { IncomeSum = ArmUtils.ParseDecimalInvariant(value); }
		}

		/// <summary>
		/// Счётчик операций выемки денег
		/// </summary>
		[XmlExraData("MOOutcomeCount", DataType.Uint)]
		public string OutcomeCount { get; set; }

		/// <summary>
		/// Сумма операций выемки денег
		/// </summary>
		[XmlIgnore]
		public decimal OutcomeSum { get; set; }

		/// <summary>
		/// Withdrawal total; the string form written out is whatever FormatDecimal produces for
		/// OutcomeSum.
		/// </summary>
		[XmlExraData("MOOutcomeSum", DataType.Currency)]
		public string OutcomeSumString
		{
			get { return OutcomeSum.FormatDecimal(); }
			set { OutcomeSum = ArmUtils.ParseDecimalInvariant(value); }
		}
	}
}
