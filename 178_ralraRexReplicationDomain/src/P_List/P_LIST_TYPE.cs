/*
 * Replication record for a price list type with a name, an integer code and a nullable deletion
 * timestamp, plus a static method returning the matching T-SQL script for temporary table #T.
 */
using System;

namespace ralraRex.Replication.Domain.P_List
{
    public class P_LIST_TYPE : IBaseRepl2Entity
    {
        public Guid ID_P_LIST_TYPE { get; set; }

        public string NAME { get; set; }

        public int CODE { get; set; }

        public DateTime? DELETED { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
    [ID_P_LIST_TYPE] [uniqueidentifier] NOT NULL,
	[NAME] [varchar](250) NOT NULL,
	[CODE] [int] NOT NULL,
	[DELETED] [datetime] NULL
)";

            return qqq;
        }
    }
}
