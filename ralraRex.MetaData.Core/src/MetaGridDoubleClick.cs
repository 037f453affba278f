using System;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Обработчик события таблицы: Двойной щелчок по строке (IPluginGridAction для строки).
    /// </summary>
    [Serializable]
    public class MetaGridDoubleClick : MetaGridEvent
    {
    }
}
