using System;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Контекст действия пользователя для журнала действий.
    /// </summary>
    [Serializable]
    public class ACTION_LOGGER_XML_CONTEXT
    {
        /// <summary>Форма (плагин), из которой выполнено действие.</summary>
        public string PLUGIN { get; set; }

        public Guid ID_USER { get; set; }

        /// <summary>Компьютер пользователя.</summary>
        public string HOST { get; set; }

        public string COMMENT { get; set; }
    }
}
