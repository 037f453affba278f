/*
 * Holds one department's share of a marketing event: three pairs of plan amount and member bonus,
 * a deleted flag and an optional fact amount, plus the script for a matching #T staging table.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Аптеки события
    /// </summary>
    public class GARRONEX_MARKETING_EVENT_DEPARTMENT : IBaseRepl2Entity
    {
        public int ID_EVENT { get; set; }
        public int ID_DEPARTMENT { get; set; }
        public decimal AMOUNT_PLAN1 { get; set; }
        public decimal BONUS_MEMBER1 { get; set; }
        public decimal AMOUNT_PLAN2 { get; set; }
        public decimal BONUS_MEMBER2 { get; set; }
        public decimal AMOUNT_PLAN3 { get; set; }
        public decimal BONUS_MEMBER3 { get; set; }
        public bool DELETED { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }

        /// <summary>
        /// AMOUNT_FACT is the only nullable amount and maps to a money NULL column; the three plan
        /// and bonus pairs are all money NOT NULL.
        /// </summary>
        public System.Nullable<decimal> AMOUNT_FACT { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID_EVENT] [int] NOT NULL,
	[ID_DEPARTMENT] [int] NOT NULL,
	[AMOUNT_PLAN1] [money] NOT NULL,
	[BONUS_MEMBER1] [money] NOT NULL,
	[AMOUNT_PLAN2] [money] NOT NULL,
	[BONUS_MEMBER2] [money] NOT NULL,
	[AMOUNT_PLAN3] [money] NOT NULL,
	[BONUS_MEMBER3] [money] NOT NULL,
	[DELETED] [bit] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL,
    [AMOUNT_FACT] [money] NULL
)";
        }
    }
}
