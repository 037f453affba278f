/*
 * Carries one contract header linked to a contractor by Guid, with required DATE and START_DATE,
 * an optional END_DATE, a SUMM amount and optional funding, lot and protocol details.
 */
using System;
namespace ralraRex.Replication.Domain
{
    public class GOS_CONTRACT : IBaseRepl2Entity
    {
        public System.Guid ID_GOS_CONTRACT { get; set; }
        public string NAME { get; set; }
        public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public System.DateTime DATE { get; set; }
        public System.DateTime START_DATE { get; set; }
        /// <summary>
        /// END_DATE may be null, while DATE and START_DATE, being non-nullable, always hold a
        /// value.
        /// </summary>
        public Nullable<System.DateTime> END_DATE { get; set; }
        public double SUMM { get; set; }
        public string COMMENT { get; set; }
        public Nullable<System.DateTime> DATE_DELETED { get; set; }
        public Nullable<System.DateTime> DATE_MODIFIED { get; set; }
        public string CODE { get; set; }
        public Nullable<System.Guid> ID_TASK_PROGRAM { get; set; }
        public string FUNDING_SOURCE { get; set; }
        /// <summary>
        /// BALANCE, is_lgota and REFERENT_PRICE are nullable bools, so each may be true, false or
        /// unset.
        /// </summary>
        public Nullable<bool> BALANCE { get; set; }
        public string LOT_NUM { get; set; }
        public string PROTOKOL { get; set; }
        public Nullable<System.DateTime> PROTOKOL_DATE { get; set; }
        /// <summary>
        /// This is a second, optional contractor link alongside the required ID_CONTRACTOR_GLOBAL.
        /// </summary>
        public Nullable<System.Guid> ID_CONTRACTOR_LOT_WINNER_GLOBAL { get; set; }
        /// <summary>
        /// A nullable int kept separately from the FUNDING_SOURCE text.
        /// </summary>
        public Nullable<int> ID_GOS_CONTRACT_FUNDING_SOURCE { get; set; }
        public Nullable<bool> is_lgota { get; set; }
        public Nullable<bool> REFERENT_PRICE { get; set; }
    }
}
