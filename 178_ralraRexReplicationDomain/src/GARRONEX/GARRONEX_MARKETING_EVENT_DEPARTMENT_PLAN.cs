/*
 * Carries per-department plan, fact and bonus sums for a marketing event together with department
 * and legal names, and scripts a #T staging table in the same column order.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN : IBaseRepl2Entity
    {
        public int ID_EVENT { get; set; }
        public int ID_DEPARTMENT { get; set; }
        /// <summary>
        /// Both names are NOT NULL and limited to 155 characters, while every sum and
        /// ID_CONTRACTOR_GLOBAL may be NULL; a null sum becomes a NULL money value.
        /// </summary>
        public string DEPARTMENT_NAME { get; set; }
        public string LEGAL_NAME { get; set; }
        public System.Nullable<decimal> PLAN_SUM { get; set; }
        public System.Nullable<decimal> FACT_SUM { get; set; }
        public System.Nullable<decimal> BONUS_PLAN_SUM { get; set; }
        public System.Nullable<decimal> BONUS_FACT_SUM { get; set; }
        public System.Nullable<decimal> BONUS_FORECAST_SUM { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }
        public System.Nullable<System.Guid> ID_CONTRACTOR_GLOBAL { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID_EVENT] [int] NOT NULL,
	[ID_DEPARTMENT] [int] NOT NULL,
	[DEPARTMENT_NAME] [nvarchar](155) NOT NULL,
	[LEGAL_NAME] [nvarchar](155) NOT NULL,
	[PLAN_SUM] [money] NULL,
	[FACT_SUM] [money] NULL,
	[BONUS_PLAN_SUM] [money] NULL,
	[BONUS_FACT_SUM] [money] NULL,
    [BONUS_FORECAST_SUM] [money] NULL, 
	[DATE_MODIFIED] [datetime] NULL,
	[ID_CONTRACTOR_GLOBAL] [uniqueidentifier] NULL
)";
        }
    }
}
