using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Класс для представления и сериализации запроса - открытие смены
    /// </summary>
    [Serializable]
    [XmlExraData("2", DataConverter.DataType.Struct)]
    public class ArmShiftOpenRequestData : ArmData
    {
        /// <summary>
        /// Логин оператора.
        /// </summary>
        [XmlExraData("1021", DataConverter.DataType.String)]
        public string UserName { get; set; }

        /// <summary>
        /// ИНН оператора.
        /// </summary>
        [XmlExraData("1203", DataConverter.DataType.String)]
        public string UserInn { get; set; }

        /// <summary>
        /// Место расчетов.
        /// </summary>
        [XmlExraData("1187", DataConverter.DataType.String)]
        public string PlaceOfCalculation { get; set; }
    }
}
