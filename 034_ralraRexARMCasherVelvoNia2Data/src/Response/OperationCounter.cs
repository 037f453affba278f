namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
	using System.Xml.Serialization;
	using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
	using global::ralraRex.KKMWrapper;

	/// <summary>
	/// Per-operation shift counters; each decimal is exchanged as text through its paired String
	/// property, which carries the tag.
	/// </summary>
	public class OperationCounter
	{
		/// <summary>
		/// Количество чеков по операциям определённого типа за смену
		/// </summary>
		[XmlExraData("1135", DataType.Uint)]
		public int ChequesQuantity { get; set; }

		/// <summary>
		/// Итого выручка наличными с начала смены
		/// </summary>
		[XmlIgnore]
		public decimal CumulativeTotalCash { get; set; }

		/// <summary>
		/// The decimal itself is XmlIgnore, so only this string travels; the setter parses
		/// invariantly, so a dot separator works whatever the machine culture.
		/// </summary>
		[XmlExraData("1136", DataType.Currency)]
		public string CumulativeTotalCashString
		{
			get { return CumulativeTotalCash.FormatDecimal(); }
			set { CumulativeTotalCash = ArmUtils.ParseDecimalInvariant(value); }
		}

		/// <summary>
		/// Итого выручка безналичными с начала смены
		/// </summary>
		[XmlIgnore]
		public decimal CumulativeTotalCashless { get; set; }

		[XmlExraData("1138", DataType.Currency)]
		public string CumulativeTotalCashlessString
		{
			get { return CumulativeTotalCashless.FormatDecimal(); }
			set { CumulativeTotalCashless = ArmUtils.ParseDecimalInvariant(value); }
		}

		/// <summary>
		/// Итого с начала смены (суммой в т.ч. вычисленной как сумма денежных средств, указанных в полях 1136, 1138 по каждому из чеков/БСО в смене)
		/// </summary>
		[XmlIgnore]
		public decimal CumulativeTotal { get; set; }

		/// <summary>
		/// Tag 1201 is the shift total, described as the sum of the 1136 and 1138 amounts over the
		/// shift's receipts; the code does not check that relation.
		/// </summary>
		[XmlExraData("1201", DataType.Currency)]
		public string CumulativeTotalString
		{
			get { return CumulativeTotal.FormatDecimal(); }
			set { CumulativeTotal = ArmUtils.ParseDecimalInvariant(value); }
		}

        /// <summary>
        /// Итого выручка предоплатами (авансами) с начала смены
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalPrepay { get; set; }

        /// <summary>
        /// Same string-wrapper pattern as the other currency tags; reads and writes both go through
        /// the decimal property.
        /// </summary>
        [XmlExraData("1218", DataType.Currency)]
        public string CumulativeTotalPrepayString
        {
            get { return CumulativeTotalPrepay.FormatDecimal(); }
            set { CumulativeTotalPrepay = ArmUtils.ParseDecimalInvariant(value); }
        }

        /// <summary>
        /// Итого выручка доплатами/зачётами с начала смены
        /// </summary>
        [XmlIgnore]
        public decimal CumulativeTotalPostpay { get; set; }

        [XmlExraData("1219", DataType.Currency)]
        public string CumulativeTotalPostpayString
        {
            get { return CumulativeTotalPostpay.FormatDecimal(); }
            set { CumulativeTotalPostpay = ArmUtils.ParseDecimalInvariant(value); }
        }

        /// <summary>
        /// Сумма удержанная (зачисленная) в погашение существующей задолженности
        /// </summary>
        [XmlIgnore]
        public decimal MeetingProvision { get; set; }

        /// <summary>
        /// Amount kept or credited against existing debt, carried under tag 1220.
        /// </summary>
        [XmlExraData("1220", DataType.Currency)]
        public string MeetingProvisionString
        {
            get { return MeetingProvision.FormatDecimal(); }
            set { MeetingProvision = ArmUtils.ParseDecimalInvariant(value); }
        }
    }
}
