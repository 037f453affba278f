using System;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Обработчик события таблицы: Смена текущей строки (IPluginGridAction для новой строки).
    /// </summary>
    [Serializable]
    public class MetaGridRowFocusedChanged : MetaGridEvent
    {
    }
}
