using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    /// <summary>
    /// Входной экстра параметр для операции создания чека клиента
    /// </summary>
    [Serializable]
    [XmlExraData("3", DataType.Struct)]
    public class ArmReceiptRequestData : ArmData
    {
        /// <summary>
        /// Адрес электронной почты или номер телефона клиента для отправки электронного чека. При отсутствии эл.почты вернет телефон формата 7-1234567890.
        /// </summary>
        [XmlExraData("1008", DataType.String)]
        public string CustomerAddress { get; set; }
        /// <summary>
        /// Имя кассира, регистрирующий чек.
        /// </summary>
        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }

        /// <summary>
        /// Сумма по чеку наличными
        /// </summary>
        [XmlIgnore]
        public decimal CashSumm { get; set; }
        /// <summary>
        /// Сумма по чеку наличными
        /// </summary>
        [XmlExraData("1031", DataType.Currency)]
        public string CashSummString { get { return CashSumm.FormatDecimal(2); } set { CashSumm = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Вид чека
        /// </summary>
        [XmlIgnore]
        public ReceiptType ReceiptType { get; set; }
        /// <summary>
        /// Вид чека
        /// </summary>
        [XmlExraData("1054", DataType.Uint)]
        public Int32 ReceiptTypeInt { get { return Convert.ToInt32(ReceiptType); } set { ReceiptType = (ReceiptType)value; } }

        /// <summary>
        /// СНО для данного чека
        /// </summary>
        [XmlExraData("1055", DataType.Uint)]
        public int TaxSystem { get; set; }

        /// <summary>
        /// Строки чека
        /// </summary>
        [XmlExraData("1059", DataType.Array)]
        public List<ArmReceiptItem> ReceiptItems { get; set; }

        /// <summary>
        /// Сумма по чеку электронными
        /// </summary>
        [XmlIgnore]
        public decimal NonCashSumm { get; set; }
        /// <summary>
        /// Сумма по чеку электронными
        /// </summary>
        [XmlExraData("1081", DataType.Currency)]
        public string NonCashSummString { get { return NonCashSumm.FormatDecimal(2); } set { NonCashSumm = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Дополнительный реквизит пользователя
        /// </summary>
        [XmlExraData("1084", DataType.Struct)]
        public UserExtraRequisite UserExtraRequisite { get; set; }

        /// <summary>
        /// ИНН кассира
        /// </summary>
        [XmlExraData("1203", DataType.String)]
        public string CashierInn { get; set; }

        /// <summary>
        /// Признак субъекта расчета 
        /// </summary>
        [XmlExraData("1212", DataType.Uint)]
        public Int32 SubjectSign { get; set; }

        /// <summary>
        /// Признак способа расчета
        /// </summary>
        [XmlExraData("1214", DataType.Uint)]
        public Int32 CalculationSign { get; set; }

        /// <summary>
        /// Сумма зачета предоплаты
        /// </summary>
        [XmlIgnore]
        public decimal OncomingSumm { get; set; }
        /// <summary>
        /// Сумма зачета предоплаты
        /// </summary>
        [XmlExraData("1215", DataType.Currency)]
        public string OncomingSummString { get { return OncomingSumm.FormatDecimal(2); } set { OncomingSumm = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Сумма в оплату, вносимая в кассу, до окончательного расчета. Второй аванс.
        /// </summary>
        [XmlIgnore]
        public decimal PostcomingSumm { get; set; }
        /// <summary>
        /// Сумма в оплату, вносимая в кассу, до окончательного расчета. Второй аванс.
        /// </summary>
        [XmlExraData("1216", DataType.Currency)]
        public string PostcomingSummString { get { return PostcomingSumm.FormatDecimal(2); } set { PostcomingSumm = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Сумма встречным предоставлением
        /// </summary>
        [XmlIgnore]
        public decimal СonsiderationSumm { get; set; }
        /// <summary>
        /// Сумма встречным предоставлением
        /// </summary>
        [XmlExraData("1217", DataType.Currency)]
        public string СonsiderationSummString { get { return СonsiderationSumm.FormatDecimal(2); } set { СonsiderationSumm = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Footer
        /// </summary>
        [XmlExraData("Footer", DataType.String)]
        public string Footer { get; set; }

        /// <summary>
        /// Шапка чека. Передается в чеке после заголовка чека и до его содержимого.
        /// </summary>
        [XmlExraData("HeaderText", DataType.String)]
        public string HeaderText { get; set; }

        /// <summary>
        /// POS номер устройства
        /// </summary>
        [XmlExraData("PosNum", DataType.String)]
        public string PosNum { get; set; }

        /// <summary>
        /// POS номер чека
        /// </summary>
        [XmlExraData("PosReceiptNum", DataType.Uint)]
        public int PosReceiptNum { get; set; }

        /// <summary>
        /// POS номер смены
        /// </summary>
        [XmlExraData("PosShiftNum",DataType.Uint)]
        public int PosShiftNum { get; set; }

        /// <summary>
        /// Текст после документа.
        /// </summary>
        [XmlExraData("TextAfterDoc", DataType.String)]
        public string TextAfterDoc { get; set; }
    }

    /// <summary>
    /// Дополнительный реквизит пользователя
    /// </summary>
    [Serializable]
    [XmlExraData("1084", DataType.Struct)]
    public class UserExtraRequisite
    {
        /// <summary>
        /// Имя дополнительного реквизита пользователя для печати в чеке
        /// </summary>
        [XmlExraData("1085", DataType.String)]
        public string UserExtraRequisiteName { get; set; }

        /// <summary>
        /// Значение дополнительного реквизита пользователя для печати в чеке. Максимум 64 символа.
        /// </summary>
        [XmlExraData("1086", DataType.String)]
        public string UserExtraRequisiteValue { get; set; }
    }

    /// <summary>
    /// Параметры строки чека
    /// </summary>
    [Serializable]
    [XmlExraData("1059", DataType.Struct)]
    public class ArmReceiptItem
    {
        /// <summary>
        /// Количество товара в чеке
        /// </summary>
        [XmlIgnore]
        public decimal Quantity { get; set; }
        /// <summary>
        /// Количество товара в чеке
        /// </summary>
        [XmlExraData("1023", DataType.Amount)]
        public string QuantityString { get { return Quantity.FormatDecimal(3); } set { Quantity = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Название товара/услуги
        /// </summary>
        [XmlExraData("1030", DataType.String)]
        public string ItemName { get; set; }

        /// <summary>
        /// Цена товара/услуги
        /// </summary>
        [XmlIgnore]
        public decimal Price { get; set; }
        /// <summary>
        /// Цена товара/услуги
        /// </summary>
        [XmlExraData("1079", DataType.Currency)]
        public string PriceString { get { return Price.FormatDecimal(2); } set { Price = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Артикул товара
        /// </summary>
        [XmlExraData("1162", DataType.String)]
        public string ItemArticle { get; set; }

        /// <summary>
        /// Доп.реквизит предмета расчета
        /// </summary>
        [XmlExraData("1191", DataType.String)]
        public string CalculationSubjectExtraRequisite { get; set; }

        /// <summary>
        /// Единица измерения предмета расчета
        /// </summary>
        [XmlExraData("1197", DataType.String)]
        public string MeasurementUnit { get; set; }

        /// <summary>
        /// Ставка НДС
        /// </summary>
        [XmlIgnore]
        public TaxType TaxType { get; set; }
        /// <summary>
        /// Ставка НДС
        /// </summary>
        [XmlExraData("1199", DataType.Uint)]
        public Int32 TaxTypeInt { get { return Convert.ToInt32(TaxType); } set { TaxType = (TaxType)value; } }

        /// <summary>
        /// Признак способа расчета
        /// </summary>
        [XmlExraData("1214", DataType.Uint)]
        public Int32 CalculationSign { get; set; }

        /// <summary>
        /// Скидки, наценки
        /// </summary>
        [XmlExraData("ItemDiscounts", DataType.Array)]
        public List<ItemDiscount> ItemDiscounts { get; set; }

        /// <summary>
        /// Текст ниже строки
        /// </summary>
        [XmlExraData("ItemText", DataType.String)]
        public string ItemText { get; set; }
    }

    /// <summary>
    /// Скидки, наценки
    /// </summary>
    [XmlExraData("ItemDiscounts", DataType.Struct)]
    public class ItemDiscount
    {
        /// <summary>
        /// Name is exposed through NonZeroLengthString rather than returned raw, so the serialized
        /// discount name goes through that normalization instead of passing through whatever was
        /// assigned. The field starts as an empty string, not null, so the getter always has a
        /// value to work on even when Name was never set. Every string wrapper in this file follows
        /// the same pattern. A decimal property is marked XmlIgnore and paired with a string
        /// property that carries the fiscal tag. The string form is what gets converted to XML.
        /// Currency values are formatted with two decimals and quantities with three. Reading goes
        /// through ArmUtils.ParseDecimalInvariant, so parsing does not depend on the workstation's
        /// culture settings. A stored price of 12.5 is emitted as the two-decimal currency text,
        /// and the same text read back yields 12.5 again. If you add a money field, keep the
        /// decimal for code and give the tagged string wrapper the same number of decimals as its
        /// data type expects.
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Название скидки, наценки, акцизного сбора.
        /// </summary>
        [XmlExraData("Name", DataType.String)]
        public string Name { get { return _name.NonZeroLengthString(); } set { _name = value; } }

        /// <summary>
        /// Сумма скидки, наценки, акцизного сбора.
        /// </summary>
        [XmlIgnore]
        public decimal Value { get; set; }
        /// <summary>
        /// Сумма скидки, наценки, акцизного сбора.
        /// </summary>
        [XmlExraData("Value", DataType.Currency)]
        public string ValueString { get { return Value.FormatDecimal(2); } set { Value = ArmUtils.ParseDecimalInvariant(value); } }
    }


    /// <summary>
    /// Суммы сумм по ставкам ндс
    /// </summary>
    [Serializable]
    public class ArmReceiptTax
    {
        /// <summary>
        /// Ставка НДС 18%
        /// </summary>
        [XmlIgnore]
        public decimal NDS18 { get; set; }
        /// <summary>
        /// Ставка НДС 18%
        /// </summary>
        [XmlElement("nds18", Order = 1)]
        public string NDS18String { get { return NDS18.FormatDecimal(2); } set { NDS18 = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Ставка НДС 10%
        /// </summary>
        [XmlIgnore]
        public decimal NDS10 { get; set; }
        /// <summary>
        /// Ставка НДС 10%
        /// </summary>
        [XmlElement("nds10", Order = 2)]
        public string NDS10String { get { return NDS10.FormatDecimal(2); } set { NDS10 = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// Ставка НДС 0%
        /// </summary>
        [XmlIgnore]
        public decimal NDS0 { get; set; }
        /// <summary>
        /// Ставка НДС 0%
        /// </summary>
        [XmlElement("nds00", Order = 3)]
        public string NDS0String { get { return NDS0.FormatDecimal(2); } set { NDS0 = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// НДС не облагается
        /// </summary>
        [XmlIgnore]
        public decimal NDSNO { get; set; }
        /// <summary>
        /// НДС не облагается
        /// </summary>
        [XmlElement("ndsNo", Order = 4)]
        public string NDSNOString { get { return NDSNO.FormatDecimal(2); } set { NDSNO = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// НДС с рассчитанной суммой согласно ставке 18/118
        /// </summary>
        [XmlIgnore]
        public decimal NDS18_118 { get; set; }
        /// <summary>
        /// НДС с рассчитанной суммой согласно ставке 18/118
        /// </summary>
        [XmlElement("nds18_118", Order = 5)]
        public string NDS18_118String { get { return NDS18_118.FormatDecimal(2); } set { NDS18_118 = ArmUtils.ParseDecimalInvariant(value); } }

        /// <summary>
        /// НДС с рассчитанной суммой согласно ставке 10/110
        /// </summary>
        [XmlIgnore]
        public decimal NDS10_110 { get; set; }
        /// <summary>
        /// НДС с рассчитанной суммой согласно ставке 10/110
        /// </summary>
        [XmlElement("nds10_110", Order = 6)]
        public string NDS10_110String { get { return NDS10_110.FormatDecimal(2); } set { NDS10_110 = ArmUtils.ParseDecimalInvariant(value); } }
    }
}
