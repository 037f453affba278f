using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Common
{
    /// <summary>
    /// Запрос повтора ответов для отображения оператору и печати
    /// </summary>
    [Serializable]
    public class POSAnswerRepeatRequestData : ArmData
    {
        /// <summary>
        /// Идентификатор запроса, по которому нужно повторить данные
        /// </summary>
        [XmlExraData("cmdToRepeatRequestID", DataConverter.DataType.String)]
        public Guid RepeatRequestID { get; set; }
    }
}
