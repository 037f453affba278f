using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    /// <summary>
    /// Входной экстра параметр для операции закрытия смены
    /// </summary>
    [Serializable]
    [XmlExraData("5", DataType.Struct)]
    public class ArmShiftCloseRequestData:ArmData
    {
        /// <summary>
        /// Cпособ наименования кассира, регистрирующего кассира.
        /// Отдается в чеке (ФФД 1.05)
        /// </summary>
        [XmlExraData("1021", DataType.String)] 
        public string UserLoginName { get; set; }
        /// <summary>
        /// ИНН кассира - физического лица, регистрирующего кассира
        /// </summary>
        [XmlExraData("1203", DataType.String)] 
        public string UserInn { get; set; }
        /// <summary>
        /// Верхняя часть кассового документа(HeaderText)
        /// </summary>
        [XmlExraData("HeaderText", DataType.String)]
        public string Header { get; set; }
        /// <summary>
        /// Нижняя часть кассового документа(Footer)
        /// </summary>
        [XmlExraData("Footer", DataType.String)] 
        public string Footer { get; set; }
    }
}
