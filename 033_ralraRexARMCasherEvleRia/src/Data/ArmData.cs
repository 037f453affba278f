using System;

namespace ralraRex.ARMCasher.EvleRia.Data
{
    /// <summary>
    /// Данные запроса или ответа ККТ; без свойств — пустые данные команды.
    /// </summary>
    [Serializable]
    public class ArmData
    {
        /// <summary>
        /// XML документ данных: его запрос кладёт в RequestData, ответ — в ResponseData.
        /// </summary>
        public override string ToString()
        {
            return ArmUtils.SerializeObject(this, false);
        }
    }
}
