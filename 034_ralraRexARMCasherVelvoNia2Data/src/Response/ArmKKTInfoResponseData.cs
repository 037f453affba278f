using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    /// <summary>
    /// Класс для представления и сериализации ответа - сведения о ККТ (команда 58). Ответ читается
    /// по тегам полей; имя структуры при чтении не сверяется.
    /// </summary>
    [Serializable]
    [XmlExraData("KKTInfo", DataType.Struct)]
    public class ArmKKTInfoResponseData : ArmData
    {
        /// <summary>
        /// Заводской номер ККТ
        /// </summary>
        [XmlExraData("1013", DataType.String)]
        public string KKTFactoryNumber { get; set; }
    }
}
