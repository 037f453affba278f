using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Класс для представления и сериализации запроса - закрытие смены
    /// </summary>
    [Serializable]
    [XmlExraData("5", DataConverter.DataType.Struct)]
    public class ArmShiftCloseRequestData : ArmData
    {
        /// <summary>
        /// Логин оператора.
        /// </summary>
        [XmlExraData("1021", DataConverter.DataType.String)]
        public string UserLoginName { get; set; }

        /// <summary>
        /// ИНН оператора.
        /// </summary>
        [XmlExraData("1203", DataConverter.DataType.String)]
        public string UserInn { get; set; }

        /// <summary>
        /// Текст в шапке чека
        /// </summary>
        [XmlExraData("HeaderText", DataConverter.DataType.String)]
        public string Header { get; set; }

        /// <summary>
        /// Текст в подвале чека
        /// </summary>
        [XmlExraData("Footer", DataConverter.DataType.String)]
        public string Footer { get; set; }
    }
}
