/*
 * Holds one contract row for replication: contractor, dates, delay terms, amounts, procurement
 * details, codes and flags, keyed by ID_CONTRACTS_GLOBAL. Nullable<T> as written here means the
 * same as T? in the other entities.
 */
using System;

namespace ralraRex.Replication.Domain
{

    /// <summary>
    /// Договоры
    /// </summary>
    public class CONTRACTS : IBaseRepl2Entity
    {
        public System.Guid ID_CONTRACTS_GLOBAL { get; set; }
        public string NAME { get; set; }
        public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public string TYPE { get; set; }
        /// <summary>
        /// START_DATE is non-nullable, so an unset value reads DateTime.MinValue, while END_DATE
        /// may stay null.
        /// </summary>
        public System.DateTime START_DATE { get; set; }
        public Nullable<System.DateTime> END_DATE { get; set; }
        public Nullable<int> DAYS_OF_DELAY { get; set; }
        /// <summary>
        /// TYPE_OF_DELAY has only two states and is always present, while DAYS_OF_DELAY may be
        /// null.
        /// </summary>
        public bool TYPE_OF_DELAY { get; set; }
        public string COMMENT { get; set; }
        public Nullable<System.Guid> ID_TASK_PROGRAM_GLOBAL { get; set; }
        public Nullable<System.Guid> ID_FEE_SCALE_TYPE_GLOBAL { get; set; }
        public bool ENTRY { get; set; }
        public Nullable<System.DateTime> DATE_DELETED { get; set; }
        public Nullable<double> REQ_AMOUNT { get; set; }
        public Nullable<bool> CHECK_SUM { get; set; }
        /// <summary>
        /// A nullable Guid; the class does not check it against any ID_CONTRACTS_GLOBAL.
        /// </summary>
        public Nullable<System.Guid> ID_CONTRACTS_PARENT { get; set; }
        public string CONTRACTOR_CODE { get; set; }
        public string FUNDING_SOURCE { get; set; }
        public bool BALANCE { get; set; }
        public Nullable<System.DateTime> DATE_CONTRACTS { get; set; }
        public string PERIOD { get; set; }
        public Nullable<int> PLAN_TYPE { get; set; }
        /// <summary>
        /// DAY_TREATMENT and PERCENT_SERVICE are non-nullable, so unset values read 0.
        /// </summary>
        public int DAY_TREATMENT { get; set; }
        public double PERCENT_SERVICE { get; set; }
        public Nullable<System.DateTime> DATE_MODIFIED { get; set; }
        public string LOT_NUM { get; set; }
        public string PROTOKOL { get; set; }
        public Nullable<System.DateTime> PROTOKOL_DATE { get; set; }
        public Nullable<System.Guid> ID_CONTRACTOR_LOT_WINNER_GLOBAL { get; set; }
        public Nullable<bool> IS_DEFAULT { get; set; }
        public Nullable<double> SUM_TOTAL { get; set; }
        public string NOTICE_NUM { get; set; }
        public Nullable<System.DateTime> NOTICE_DATE { get; set; }
        public Nullable<System.Guid> ID_MANAGER { get; set; }
        /// <summary>
        /// ID_EXTERNAL is text, unlike the Guid identifiers around it.
        /// </summary>
        public string ID_EXTERNAL { get; set; }
        public bool IS_BONUS { get; set; }
        public string CODE { get; set; }
        public string CODE_SUPPLIER { get; set; }
    }
}
