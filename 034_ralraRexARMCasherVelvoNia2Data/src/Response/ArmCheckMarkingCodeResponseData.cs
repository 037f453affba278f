using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.ARMCasher.VelvoNia._2.Data.Request;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    /// <summary>
    /// Класс для представления и сериализации ответа - Проверка КМ
    /// </summary>
    [Serializable]
    [XmlExraData("200017", DataConverter.DataType.Struct)]
    public class ArmCheckMarkingCodeResponseData : ArmData
    {
        /// <summary>
        /// Дата и время формирования данных в ККТ (сформированных ФН и ОФД).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// The response time travels as text in the yyyy-MM-dd HH:mm:ss pattern and is parsed with
        /// the invariant helper into the ignored DateTime property.
        /// </summary>
        [XmlExraData("1012", DataConverter.DataType.DateTime)]
        public string DateTimeString
        {
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }

        /// <summary>
        /// Количество товара
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Quantity is written with three decimals, e.g. 1.5 becomes 1.500, so finer fractions are
        /// rounded on output; reading parses invariant text so the decimal separator does not
        /// depend on culture.
        /// </summary>
        [XmlExraData("1023", DataConverter.DataType.Amount)]
        public string QuantityString
        {
            get { return Quantity.FormatDecimal(3); }
            set { Quantity = ArmUtils.ParseDecimalInvariant(value); }
        }

        /// <summary>
        /// Код товара
        /// </summary>
        [XmlExraData("1163", DataConverter.DataType.Struct)]
        public Barcode Barcode { get; set; }

        /// <summary>
        /// Tag 1291 is nested as a structure of its own rather than flattened into this message.
        /// </summary>
        [XmlExraData("1291", DataConverter.DataType.Struct)]
        public FractionalQuantity FractionalQuantity { get; set; }

        /// <summary>
        /// Марочный КМ
        /// </summary>
        [XmlExraData("2000", DataConverter.DataType.String)]
        public string MarkingCode { get; set; }

        /// <summary>
        /// Признак позиционного статуса
        /// </summary>
        [XmlExraData("2003", DataConverter.DataType.Uint)]
        public int PlannedItemStatus { get; set; }

        /// <summary>
        /// Результат проверки КМ в локальной базе
        /// </summary>
        [XmlExraData("2004", DataConverter.DataType.Uint)]
        public int MarkingCodeCheckResult { get; set; }

        /// <summary>
        /// Результат обработки КМ в ФН
        /// </summary>
        [XmlExraData("2005", DataConverter.DataType.Uint)]
        public int MarkingCodeProcessingResult { get; set; }

        /// <summary>
        /// Тип КМ
        /// </summary>
        [XmlExraData("2100", DataConverter.DataType.Uint)]
        public int MarkingCodeType { get; set; }

        /// <summary>
        /// Ассоциированный GTIN КМ
        /// </summary>
        [XmlExraData("2101", DataConverter.DataType.String)]
        public string GoodsId { get; set; }

        /// <summary>
        /// Системный режим работы при обработке КМ в ФН
        /// </summary>
        [XmlExraData("2102", DataConverter.DataType.Uint)]
        public int MarkingCodeProcessingRegime { get; set; }

        /// <summary>
        /// Код режима обработки запроса
        /// </summary>
        [XmlExraData("2105", DataConverter.DataType.Uint)]
        public int RequestProcessingCode { get; set; }

        /// <summary>
        /// Результат сверки учетных данных режима 2 (Сверка позиционного статуса).
        /// </summary>
        [XmlExraData("2106", DataConverter.DataType.Uint)]
        public int GoodsCheckResult { get; set; }

        /// <summary>
        /// Мера количества предмета расчета.
        /// </summary>
        [XmlExraData("2108", DataConverter.DataType.Uint)]
        public int Measurement { get; set; }

        /// <summary>
        /// Результат проверки КМ в ОИСМ
        /// </summary>
        [XmlExraData("2109", DataConverter.DataType.Uint)]
        public int OISMResponse { get; set; }

        /// <summary>
        /// Дата и время локального формирования запроса (для режима 2 или 3)
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime DateTimeOfRequest { get; set; }

        /// <summary>
        /// Same fixed pattern as tag 1012; an unset DateTimeOfRequest is written as 0001-01-01
        /// 00:00:00 rather than omitted.
        /// </summary>
        [XmlExraData("2114", DataConverter.DataType.DateTime)]
        public string DateTimeOfRequestString
        {
            get { return DateTimeOfRequest.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTimeOfRequest = ArmUtils.ParseDateTimeInvariant(value); }
        }

        /// <summary>
        /// Контрольный код КМ
        /// </summary>
        [XmlExraData("2115", DataConverter.DataType.String)]
        public string MarkingControlCode { get; set; }
    }
}
