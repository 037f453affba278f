/*
 * Describes a marketing contract row, linked to a company and a customer by int IDs, and supplies
 * the script for a matching #T staging table.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_CONTRACT : IBaseRepl2Entity
    {
        public int ID { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        /// <summary>
        /// DATE is not nullable and maps to a datetime NOT NULL column; a default DateTime lies
        /// below the lowest value SQL Server datetime accepts, so it must be set before the insert.
        /// </summary>
        public System.DateTime DATE { get; set; }
        public int ID_COMPANY { get; set; }
        public int ID_CUSTOMER { get; set; }
        public int PRIORITY { get; set; }
        public string DESCRIPTION { get; set; }
        public bool DELETED { get; set; }
        public System.Guid GID { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }
        public bool NEED_ALL_EVENTS_COMPLETED { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID] [int] NOT NULL,
	[CODE] [nvarchar](50) NOT NULL,
	[NAME] [nvarchar](50) NOT NULL,
	[DATE] [datetime] NOT NULL,
	[ID_COMPANY] [int] NOT NULL,
	[ID_CUSTOMER] [int] NOT NULL,
	[PRIORITY] [int] NOT NULL,
	[DESCRIPTION] [nvarchar](255) NOT NULL,
	[DELETED] [bit] NOT NULL,
	[GID] [uniqueidentifier] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL,
    [NEED_ALL_EVENTS_COMPLETED] [bit] NOT NULL
)";
        }
    }
}
