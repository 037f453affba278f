/*
 * Replication record tying a price list to one global goods item by GUID, with a static method
 * returning the matching three-column T-SQL script for temporary table #T.
 */
using System;

namespace ralraRex.Replication.Domain.P_List
{
    public class P_LIST_GOODS_ITEM : IBaseRepl2Entity
    {
        public Guid ID_P_LIST_GOODS_ITEM { get; set; }

        public Guid ID_P_LIST { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
	[ID_P_LIST_GOODS_ITEM] [uniqueidentifier] NOT NULL,
	[ID_P_LIST] [uniqueidentifier] NOT NULL,
	[ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL
)";

            return qqq;
        }
    }
}
