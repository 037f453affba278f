/*
 * Replication record for a price list, linking it by GUID to a list type, a pricing model and
 * optionally a base list; its static method returns a T-SQL script for temporary table #T with the
 * same columns.
 */
using System;

namespace ralraRex.Replication.Domain.P_List
{
    public class P_LIST : IBaseRepl2Entity
    {
        public Guid ID_P_LIST { get; set; }

        public Guid ID_P_LIST_TYPE { get; set; }

        public Guid ID_PRICING_PRICING_MODEL_GLOBAL { get; set; }

        public Guid? ID_BASE_LIST { get; set; }

        public string NAME { get; set; }

        public string DESCRIPTION { get; set; }

        public bool IS_ACTIVE { get; set; }

        public bool IS_DEFAULT { get; set; }

        /// <summary>
        /// DELETED holds a datetime rather than a flag; null matches the NULL column.
        /// </summary>
        public DateTime? DELETED { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
	[ID_P_LIST] [uniqueidentifier] NOT NULL,
	[ID_P_LIST_TYPE] [uniqueidentifier] NOT NULL,
	[ID_PRICING_PRICING_MODEL_GLOBAL] [uniqueidentifier] NOT NULL,
	[ID_BASE_LIST] [uniqueidentifier] NULL,
	[NAME] [varchar](250) NOT NULL,
	[DESCRIPTION] [varchar](1000) NULL,
	[IS_ACTIVE] [bit] NOT NULL,
	[IS_DEFAULT] [bit] NOT NULL,
	[DELETED] [datetime] NULL
)";

            return qqq;
        }
    }
}
