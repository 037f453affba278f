/*
 * Describes the payload of a money-operation response, which the element converter maps through
 * XmlExraData tags, with the class itself tagged as a struct. Typed values such as the date, the
 * cash sums and the operation type sit in XmlIgnore properties. Tagged string or int companions
 * format them on read and parse them on write, so both views share one stored value. Footer and
 * HeaderText keep raw fields but return them through ArmUtils.NonZeroLengthString.
 */
namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
	using System;
	using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
	using global::ralraRex.KKMWrapper;
	using ralraRex.ARMCasher.VelvoNia._2.Data.Request;
	using System.Xml.Serialization;

	[XmlExraData("200007", DataType.Struct)]
	[Serializable]
	public class ArmMoneyOperationResponseData : ArmData
	{
        /// <summary>
        /// The backing fields start empty rather than null, so an unset footer or header reaches
        /// NonZeroLengthString as an empty string.
        /// </summary>
        [XmlIgnore]
        private string _footer = string.Empty;
        [XmlIgnore]
        private string _headerText = string.Empty;

		/// <summary>
		/// Место расчетов
		/// </summary>
		[XmlExraData("1009", DataType.String)]
		public string AddressOfCalculation { get; set; }

        /// <summary>
        /// Дата и время
        /// </summary>
        [XmlIgnore]
        public DateTime DateTime { get; set; }

        [XmlExraData("1012", DataType.DateTime)]
        public string DateTimeString
        {
            // Fractional seconds are dropped, so a round trip through this property truncates
            // DateTime to whole seconds.
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
		/// <summary>
		/// ИНН
		/// </summary>
		[XmlExraData("1018", DataType.String)]
		public string Inn { get; set; }
		/// <summary>
		/// Кассир
		/// </summary>
		[XmlExraData("1021", DataType.String)]
		public string Cashier { get; set; }
		/// <summary>
		/// Регистрационный номер ККТ
		/// </summary>
		[XmlExraData("1037", DataType.String)]
		public string KKTRegNumber { get; set; }
		/// <summary>
		/// наименование пользователя
		/// </summary>
		[XmlExraData("1048", DataType.String)]
		public string UserName { get; set; }
		/// <summary>
		/// Место расчетов
		/// </summary>
		[XmlExraData("1187", DataType.String)]
		public string PlaceOfCalculation { get; set; }

        /// <summary>
        /// сумма Выручки в кассе
        /// </summary>
        [XmlIgnore]
        public decimal CashSumm { get; set; }

        /// <summary>
        /// This field is tagged by name rather than by number, and the converter sees only this
        /// string form of CashSumm.
        /// </summary>
        [XmlExraData("CashSumm", DataType.Currency)]
        public string CashSummString
        {
            get { return CashSumm.FormatDecimal(); }
            set { CashSumm = ArmUtils.ParseDecimalInvariant(value); }
        }

        
        /// <summary>
        /// Сумма денежных средств после операции внесения или выемки
        /// </summary>
        [XmlIgnore]
        public decimal CashSummAfter { get; set; }

        [XmlExraData("CashSummAfter", DataType.Currency)]
        public string CashSummAfterString
        {
            get { return CashSummAfter.FormatDecimal(); }
            set { CashSummAfter = ArmUtils.ParseDecimalInvariant(value); }
        }
        
        
        /// <summary>
        /// Сумма денежных средств перед операцией внесения или выемки
        /// </summary>
        [XmlIgnore]
        public decimal CashSummBefore { get; set; }

        [XmlExraData("CashSummBefore", DataType.Currency)]
        public string CashSummBeforeString
        {
            get { return CashSummBefore.FormatDecimal(); }
            set { CashSummBefore = ArmUtils.ParseDecimalInvariant(value); }
        }

		/// <summary>
		/// Нижний колонтитул
		/// </summary>
		[XmlExraData("Footer", DataType.String)]
		public string Footer
		{
			get
			{
				// Readers, the converter included, get the helper's result rather than the raw
				// field.
				return ArmUtils.NonZeroLengthString(_footer);
			}
			set
			{
				// Stores the value unchanged, null included; any substitution happens only on
				// read.
				_footer = value;
			}
		}

		/// <summary>
		/// Верхний колонтитул
		/// </summary>
		[XmlExraData("HeaderText", DataType.String)]
		public string HeaderText
		{
			get
			{
				return ArmUtils.NonZeroLengthString(_headerText);
			}
			set
			{
				_headerText = value;
			}
		}

        /// <summary>
        /// тип денежной операции
        /// </summary>
        [XmlIgnore]
        public MoneyOperationType MoneyOperationType { get; set; }

        [XmlExraData("MoneyOperationType", DataType.Uint)]
        public int MoneyOperationTypeInt
        {
            // Yields the enum's underlying integer, so a member declared as 2 is written as 2.
            get { return Convert.ToInt32(MoneyOperationType); }
            // The cast does not check the value, so an integer with no matching member is stored
            // as is.
            set { MoneyOperationType = (MoneyOperationType)value; }
        }
	}
}
