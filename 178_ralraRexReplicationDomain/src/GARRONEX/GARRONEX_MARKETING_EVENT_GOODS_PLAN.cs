/*
 * Describes one goods line of a marketing event plan for a department, with event, goods and
 * department references, plan and fact quantities, bonuses and prices, and scripts a #T staging
 * table with the same columns in the same order.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_EVENT_GOODS_PLAN : IBaseRepl2Entity
    {
        public int ID_EVENT { get; set; }
        public System.Guid GUID_ES { get; set; }
        public int ID_DEPARTMENT { get; set; }
        /// <summary>
        /// HINT_TEXT and PRODUCER map to varchar, which stores text in the column collation's code
        /// page rather than as Unicode, unlike the nvarchar used for NAME.
        /// </summary>
        public string HINT_TEXT { get; set; }
        public string NAME { get; set; }
        public string PRODUCER { get; set; }
        public System.Nullable<long> CODE_ES { get; set; }
        /// <summary>
        /// QUANTITY_PLAN is a decimal stored as money while QUANTITY_FACT is an int, so plan
        /// quantities keep up to four decimal places but fact quantities are whole numbers.
        /// </summary>
        public System.Nullable<decimal> QUANTITY_PLAN { get; set; }
        public System.Nullable<decimal> BONUS_MEMBER { get; set; }
        public System.Nullable<int> QUANTITY_FACT { get; set; }
        public System.Nullable<decimal> PRICE_REF { get; set; }
        public System.Nullable<int> PRIORITY { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }
        public System.Nullable<System.Guid> ID_GOODS_GLOBAL { get; set; }
        public System.Nullable<System.Guid> ID_CONTRACTOR_GLOBAL { get; set; }
        public System.Nullable<decimal> BONUS_PROVISOR { get; set; }
        public string MESSAGE { get; set; }
        /// <summary>
        /// Only ID_EVENT, GUID_ES, ID_DEPARTMENT, ID_EVENT_TYPE and QUANTITY_PLAN_PROVISOR are NOT
        /// NULL; every other column accepts NULL.
        /// </summary>
        public int ID_EVENT_TYPE { get; set; }
        public int QUANTITY_PLAN_PROVISOR { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID_EVENT] [int] NOT NULL,
	[GUID_ES] [uniqueidentifier] NOT NULL,
	[ID_DEPARTMENT] [int] NOT NULL,
	[HINT_TEXT] [varchar](249) NULL,
	[NAME] [nvarchar](256) NULL,
	[PRODUCER] [varchar](150) NULL,
	[CODE_ES] [bigint] NULL,
	[QUANTITY_PLAN] [money] NULL,
	[BONUS_MEMBER] [money] NULL,
	[QUANTITY_FACT] [int] NULL,
	[PRICE_REF] [money] NULL,
	[PRIORITY] [int] NULL,
	[DATE_MODIFIED] [datetime] NULL,
	[ID_GOODS_GLOBAL] [uniqueidentifier] NULL,
	[ID_CONTRACTOR_GLOBAL] [uniqueidentifier] NULL,
	[BONUS_PROVISOR] [money] NULL,
    [MESSAGE] [nvarchar](255) NULL,
	[ID_EVENT_TYPE] [int] NOT NULL,
	[QUANTITY_PLAN_PROVISOR] [int] NOT NULL
)";
        }

    }
}
