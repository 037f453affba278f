/*
 * Holds one line of a replicated cheque, identified by its own global Guid. It carries the
 * transaction and client ids, the operation type and status, and its sums as doubles.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица [PCX_CHEQUE_ITEM] со стороны программного модуля (здесь только логика)
    /// </summary>
    public class PCX_CHEQUE_ITEM : IBaseRepl2Entity
    {
        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }

        /// <summary>
        /// SUMM is a non-nullable double while SUMM_SCORE may be null; the header uses nullable
        /// decimals for the same kind of figures.
        /// </summary>
        public double SUMM { get; set; }

        public string OPER_TYPE { get; set; }

        public Nullable<double> SUMM_SCORE { get; set; }

        public string TRANSACTION_ID { get; set; }

        public string CLIENT_ID { get; set; }

        public int CLIENT_ID_TYPE { get; set; }

        public string STATUS { get; set; }
    }
}
