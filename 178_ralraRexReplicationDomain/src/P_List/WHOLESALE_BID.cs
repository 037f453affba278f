/*
 * Replication record for a wholesale bid with its date, number, recipient, status and optional
 * parent bid, price list, handler, comment and refusal reason, together with a static method
 * returning a T-SQL script for temporary table #T with the same eleven columns.
 */
using System;

namespace ralraRex.Replication.Domain.P_List
{
    public class WHOLESALE_BID : IBaseRepl2Entity
    {
        public Guid ID_WHOLESALE_BID { get; set; }

        /// <summary>
        /// GUID of another wholesale bid; null when the bid has no parent.
        /// </summary>
        public Guid? ID_PARENT { get; set; }

        public DateTime BID_DATE { get; set; }

        public string BID_NUMBER { get; set; }

        public string COMMENT { get; set; }

        public Guid? ID_P_LIST { get; set; }

        public Guid ID_RECIPIENT { get; set; }

        public Guid? ID_HANDLER { get; set; }

        public bool IS_AUTO { get; set; }

        public int STATUS { get; set; }

        public string REFUSAL_REASON { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
	[ID_WHOLESALE_BID] [uniqueidentifier] NOT NULL,
	[ID_PARENT] [uniqueidentifier] NULL,
	[BID_DATE] [datetime] NOT NULL,
	[BID_NUMBER] [varchar](100) NOT NULL,
	[COMMENT] [varchar](500) NULL,
	[ID_P_LIST] [uniqueidentifier] NULL,
	[ID_RECIPIENT] [uniqueidentifier] NOT NULL,
	[ID_HANDLER] [uniqueidentifier] NULL,
	[IS_AUTO] [bit] NOT NULL,
	[STATUS] [int] NOT NULL,
	[REFUSAL_REASON] [varchar](500) NULL
)";

            return qqq;
        }
    }
}
