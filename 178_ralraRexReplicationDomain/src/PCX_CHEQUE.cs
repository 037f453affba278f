/*
 * Holds a replicated cheque header identified by a global Guid. It carries client, partner,
 * location and terminal identifiers as strings, a transaction id with a parent transaction id,
 * status, card number, and nullable decimal sums and scores.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица [PCX_CHEQUE] со стороны программного модуля (здесь только логика)
    /// </summary>
    public class PCX_CHEQUE : IBaseRepl2Entity
    {
        public Guid ID_CHEQUE_GLOBAL { get; set; }

        public int CLIENT_ID_TYPE { get; set; }

        public string OPER_TYPE { get; set; }

        public string CLIENT_ID { get; set; }

        public string TRANSACTION_ID { get; set; }

        public string TRANSACTION_ID_PARENT { get; set; }

        public string PARTNER_ID { get; set; }

        public string LOCATION { get; set; }

        public string TERMINAL { get; set; }

        /// <summary>
        /// The five amount and score fields are nullable decimals, so a missing figure stays null
        /// rather than turning into 0.
        /// </summary>
        public Nullable<decimal> SUMM { get; set; }

        public Nullable<decimal> SUMM_MONEY { get; set; }

        public Nullable<decimal> SUMM_SCORE { get; set; }

        public Nullable<decimal> SCORE { get; set; }

        public Nullable<decimal> CARD_SCORE { get; set; }

        public string STATUS { get; set; }

        public string CARD_NUMBER { get; set; }
    }
}
