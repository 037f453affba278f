/*
 * Holds one SERIES row as typed properties keyed by ID_SERIES_GLOBAL and linked to goods through
 * ID_GOODS_GLOBAL; it has no temp-table script.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Представление таблицы SERIES
    /// <para/>Доменного уровня
    /// </summary>
    public class SERIES : IBaseRepl2Entity
    {
        public DateTime? BEST_BEFORE { get; set; }
        public DateTime? CERTIFIED { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        public string SERIES_NUMBER { get; set; }
        /// <summary>
        /// A Guid here, unlike the text MNEMOCODE in the other entities.
        /// </summary>
        public Guid MNEMOCODE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public Guid ID_SERIES_GLOBAL { get; set; }
        public string CERTIFICATE_FILE { get; set; }
        public DateTime? DATE_PRODUCTION { get; set; } 
    }
}
