/*
 * Holds a department's plan for one goods item in a marketing event: member and provisor
 * quantities and bonuses, retail price and optional fact figures, with a script for a #T staging
 * table in the same order.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_EVENT_PLAN_DEPARTMENT : IBaseRepl2Entity
    {
        public int ID_EVENT { get; set; }
        public System.Guid ID_GOODS_ES_GLOBAL { get; set; }
        public int ID_DEPARTMENT { get; set; }
        public int QUANTITY_PLAN_MEMBER { get; set; }
        public decimal BONUS_MEMBER { get; set; }
        public int QUANTITY_PLAN_PROVISOR { get; set; }
        public decimal BONUS_PROVISOR { get; set; }
        public decimal PRICE_RETAIL { get; set; }
        /// <summary>
        /// The fact quantity and fact amount are the only nullable measures, so a row can carry
        /// plan figures with no facts; every other figure is NOT NULL.
        /// </summary>
        public System.Nullable<int> QUANTITY_FACT_MEMBER { get; set; }
        public System.Nullable<decimal> AMOUNT_FACT_MEMBER { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID_EVENT] [int] NOT NULL,
	[ID_GOODS_ES_GLOBAL] [uniqueidentifier] NOT NULL,
	[ID_DEPARTMENT] [int] NOT NULL,
	[QUANTITY_PLAN_MEMBER] [int] NOT NULL,
	[BONUS_MEMBER] [money] NOT NULL,
	[QUANTITY_PLAN_PROVISOR] [int] NOT NULL,
	[BONUS_PROVISOR] [money] NOT NULL,
	[PRICE_RETAIL] [money] NOT NULL,
	[QUANTITY_FACT_MEMBER] [int] NULL,
	[AMOUNT_FACT_MEMBER] [money] NULL,
	[DATE_MODIFIED] [datetime] NULL 
)";
        }        

    }
}
