/*
 * Replication record for one line of a wholesale bid, tied to the bid by ID_WHOLESALE_BID and to
 * goods by global GUID, with quantity, optional money price, status and optional reserved count;
 * its static method returns the matching T-SQL script for temporary table #T.
 */
using System;

namespace ralraRex.Replication.Domain.P_List
{
    public class WHOLESALE_BID_ITEM : IBaseRepl2Entity
    {
        public Guid ID_WHOLESALE_BID_ITEM { get; set; }

        public Guid ID_WHOLESALE_BID { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public int QUANTITY { get; set; }

        public decimal? PRICE { get; set; }

        public int STATUS { get; set; }

        public int? RESERVED { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
	[ID_WHOLESALE_BID_ITEM] [uniqueidentifier] NOT NULL,
	[ID_WHOLESALE_BID] [uniqueidentifier] NOT NULL,
	[ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL,
	[QUANTITY] [int] NOT NULL,
	[PRICE] [money] NULL,
	[STATUS] [int] NOT NULL,
	[RESERVED] [int] NULL
)";

            return qqq;
        }
    }
}
