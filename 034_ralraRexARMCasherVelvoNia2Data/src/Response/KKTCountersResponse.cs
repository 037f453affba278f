using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    /// <summary>
    /// Класс для представления и сериализации ответа - счетчики
    /// </summary>
    [Serializable]
    [XmlExraData("200008", DataConverter.DataType.Struct)]
    public class ArmKktCountersResponseData : ArmData
    {
        /// <summary>
        /// Tags 1194 and MOCounters are nested structures, each mapped through its own tagged
        /// properties.
        /// </summary>
        [XmlExraData("1194", DataConverter.DataType.Struct)]
        public ShiftTotalCounters ShiftTotalCounters { get; set; }

        [XmlExraData("MOCounters", DataConverter.DataType.Struct)]
        public MoneyOperationCounters MoneyOperationCounters { get; set; }
    }

    /// <summary>
    /// Each counter group below is one OperationCounter structure, told apart only by its tag: 1129
    /// income, 1130 income return, 1131 outcome, 1132 outcome return.
    /// </summary>
    public class ShiftTotalCounters
    {
        /// <summary>
        /// Счетчик фискальных признаков смены
        /// </summary>
        [XmlExraData("1129", DataConverter.DataType.Struct)]
        public OperationCounter IncomeCounters { get; set; }

        /// <summary>
        /// Счетчик фискальных признаков смены
        /// </summary>
        [XmlExraData("1130", DataConverter.DataType.Struct)]
        public OperationCounter IncomeReturnCounters { get; set; }

        /// <summary>
        /// Счетчик фискальных признаков смены
        /// </summary>
        [XmlExraData("1131", DataConverter.DataType.Struct)]
        public OperationCounter OutcomeCounters { get; set; }

        /// <summary>
        /// Счетчик фискальных признаков смены
        /// </summary>
        [XmlExraData("1132", DataConverter.DataType.Struct)]
        public OperationCounter OutcomeReturnCounters { get; set; }

        /// <summary>
        /// Количество фискальных документов в смене
        /// </summary>
        [XmlExraData("1134", DataConverter.DataType.Uint)]
        public int TotalChequesQuantity { get; set; }
    }
}
