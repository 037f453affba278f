/*
 * Filter for a document list. Each criterion is nullable, so it can be left unset.
 */
using System;

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Фильтр списка документов
    /// </summary>
    [Serializable]
    public class mark_doc_filter
    {
        public int? doc_type { get; set; }

        public string receiver_id { get; set; }

        public DateTime? start_date { get; set; }
    }
}
