using System;

namespace ralraRex.ARMCasher.EvleRia.Data
{
    /// <summary>
    /// Данные запроса или ответа ККТ; без свойств — пустые данные команды.
    /// </summary>
    [Serializable]
    public class ArmData
    {
    }
}
