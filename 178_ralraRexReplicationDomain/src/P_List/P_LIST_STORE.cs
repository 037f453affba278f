/*
 * Replication record assigning a price list to a store by GUID with an integer priority and a
 * deleted flag; GetTempTableScript returns a T-SQL script creating temporary table #T with the
 * same five non-null columns.
 */
using System;

namespace ralraRex.Replication.Domain.P_List
{
    public class P_LIST_STORE : IBaseRepl2Entity
    {
        public Guid ID_P_LIST_STORE { get; set; }

        public Guid ID_P_LIST { get; set; }

        public Guid ID_STORE_GLOBAL { get; set; }

        public int PRIORITY { get; set; }

        public bool IS_DELETED { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
	[ID_P_LIST_STORE] [uniqueidentifier] NOT NULL,
	[ID_P_LIST] [uniqueidentifier] NOT NULL,
	[ID_STORE_GLOBAL] [uniqueidentifier] NOT NULL,
	[PRIORITY] [int] NOT NULL,
    [IS_DELETED] [bit] NOT NULL
)";

            return qqq;
        }
    }
}
