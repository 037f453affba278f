using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Класс для представления и сериализации запроса - печать отчёта о состоянии расчётов
    /// </summary>
    [Serializable]
    [XmlExraData("21", DataConverter.DataType.Struct)]
    public class ArmSettlementReportRequestData : ArmData
    {
        /// <summary>
        /// Логин оператора.
        /// </summary>
        [XmlExraData("1021", DataConverter.DataType.String)]
        public string UserLoginName { get; set; }
    }
}
