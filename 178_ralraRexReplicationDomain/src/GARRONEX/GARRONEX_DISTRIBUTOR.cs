/*
 * Describes one distributor row, along with the script for a #T staging table whose columns mirror
 * the properties by name and order.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Дистрибьюторы организации
    /// </summary>
    public class GARRONEX_DISTRIBUTOR : IBaseRepl2Entity
    {
        public int ID_DISTRIBUTOR { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        public bool DELETED { get; set; }
        public System.Guid ID_DISTRIBUTOR_GLOBAL { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }

        public static new string GetTempTableScript()
        {
            // CODE holds at most 50 characters and NAME 512; only DATE_MODIFIED may be NULL.
            return
            @"CREATE TABLE #T
(
    [ID_DISTRIBUTOR] [int] NOT NULL,
	[CODE] [nvarchar](50) NOT NULL,
	[NAME] [nvarchar](512) NOT NULL,
	[DELETED] [bit] NOT NULL,
	[ID_DISTRIBUTOR_GLOBAL] [uniqueidentifier] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL
)";
        }

    }
}
