/*
 * Holds a replicated movement request header. It is identified by a global Guid and carries a
 * type, number, date and state as strings, the sending and receiving contractors' global ids, an
 * optional best-before date, a deletion date, a comment and a modification date.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица [MOVEMENT_REQUEST] со стороны программного модуля (здесь только логика)
    /// </summary>
    public class MOVEMENT_REQUEST : IBaseRepl2Entity
    {
        public Guid ID_MOVEMENT_REQUEST_GLOBAL { get; set; }

        public string MOVEMENT_REQUEST_TYPE { get; set; }

        public string DOC_NUM { get; set; }

        public DateTime DOC_DATE { get; set; }

        public string DOC_STATE { get; set; }

        /// <summary>
        /// The from and to contractors are plain Guids, so both are always present on a row. An
        /// unset value is Guid.Empty rather than null.
        /// </summary>
        public Guid ID_CONTRACTOR_FROM_GLOBAL { get; set; }

        public Guid ID_CONTRACTOR_TO_GLOBAL { get; set; }

        public DateTime? BEST_BEFORE { get; set; }

        public DateTime? DATE_DELETED { get; set; }

        public string COMMENT { get; set; }

        public DateTime? DATE_MODIFIED { get; set; }
    }
}
