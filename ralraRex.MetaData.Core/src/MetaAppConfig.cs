using System;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Настройки приложения (часть MetaApplication): код и название приложения.
    /// </summary>
    [Serializable]
    public class MetaAppConfig : MetaBaseObject
    {
    }
}
