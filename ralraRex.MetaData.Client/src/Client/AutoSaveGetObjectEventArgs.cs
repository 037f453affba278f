using System;
using System.Xml;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Запрос документа для автосохранения: подписчик кладёт документ и его идентификатор.
    /// </summary>
    public class AutoSaveGetObjectEventArgs : EventArgs
    {
        /// <summary>Документ; null - сохранять нечего.</summary>
        public XmlDocument Document { get; set; }

        /// <summary>Идентификатор документа (имя черновика).</summary>
        public Guid Unique { get; set; }
    }
}
