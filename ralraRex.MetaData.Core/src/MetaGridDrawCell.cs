using System;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Обработчик события таблицы: Отрисовка ячейки (IPluginGridActionEx с GridActionParameterDrawCell).
    /// </summary>
    [Serializable]
    public class MetaGridDrawCell : MetaGridEvent
    {
    }
}
