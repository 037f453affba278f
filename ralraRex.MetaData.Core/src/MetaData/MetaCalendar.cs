using System;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Календарь приложения (часть MetaApplication): код и название.
    /// </summary>
    [Serializable]
    public class MetaCalendar : MetaBaseObject
    {
    }
}
