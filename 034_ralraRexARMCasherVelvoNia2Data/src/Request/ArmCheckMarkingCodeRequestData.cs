using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Класс для представления и сериализации запроса - Проверка КМ (команда 76); теги те же, что
    /// у ответа ArmCheckMarkingCodeResponseData.
    /// </summary>
    [Serializable]
    [XmlExraData("200017", DataType.Struct)]
    public class ArmCheckMarkingCodeRequestData : ArmData
    {
        /// <summary>
        /// Код товара
        /// </summary>
        [XmlExraData("1163", DataType.Struct)]
        public Barcode Barcode { get; set; }

        /// <summary>
        /// Код маркировки
        /// </summary>
        [XmlExraData("2000", DataType.String)]
        public string MarkingCode { get; set; }

        /// <summary>
        /// Мера количества предмета расчета
        /// </summary>
        [XmlExraData("2108", DataType.Uint)]
        public int Measurement { get; set; }

        /// <summary>
        /// Количество товара
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public decimal Quantity { get; set; }

        [XmlExraData("1023", DataType.Amount)]
        public string QuantityString
        {
            get { return Quantity.FormatDecimal(3); }
            set { Quantity = ArmUtils.ParseDecimalInvariant(value); }
        }

        /// <summary>
        /// Планируемый статус товара
        /// </summary>
        [XmlExraData("2003", DataType.Uint)]
        public int PlannedItemStatus { get; set; }

        /// <summary>
        /// Режим обработки кода маркировки
        /// </summary>
        [XmlExraData("2102", DataType.Uint)]
        public int MarkingCodeProcessingRegime { get; set; }

        /// <summary>
        /// Дробное количество маркированного товара
        /// </summary>
        [XmlExraData("1291", DataType.Struct)]
        public FractionalQuantity FractionalQuantity { get; set; }
    }
}
