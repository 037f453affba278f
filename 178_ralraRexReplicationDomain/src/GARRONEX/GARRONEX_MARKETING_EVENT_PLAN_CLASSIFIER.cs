/*
 * Ties a goods GUID to a classifier, a marketing event and a facing place, with a minimum quantity
 * and a member bonus, and scripts a matching #T table.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_EVENT_PLAN_CLASSIFIER : IBaseRepl2Entity
    {
        public System.Guid ID_GOODS_ES_GLOBAL { get; set; }
        public int ID_CLASSIFIER { get; set; }
        public int ID_EVENT { get; set; }
        public int QUANTITY_MIN { get; set; }
        /// <summary>
        /// BONUS_MEMBER goes to a money column; all six columns reject NULL.
        /// </summary>
        public decimal BONUS_MEMBER { get; set; }
        public int ID_FACING_PLACE { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID_GOODS_ES_GLOBAL] [uniqueidentifier] NOT NULL,
	[ID_CLASSIFIER] [int] NOT NULL,
	[ID_EVENT] [int] NOT NULL,
	[QUANTITY_MIN] [int] NOT NULL,
	[BONUS_MEMBER] [money] NOT NULL,
	[ID_FACING_PLACE] [int] NOT NULL
)";
        }

    }
}
