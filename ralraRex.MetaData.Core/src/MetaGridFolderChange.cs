using System;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Обработчик события таблицы: Смена папки (узла каталога) таблицы.
    /// </summary>
    [Serializable]
    public class MetaGridFolderChange : MetaGridEvent
    {
    }
}
