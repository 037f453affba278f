/*
 * Links an int distributor ID to a GUID contractor ID and scripts a matching two-column #T table;
 * neither column accepts NULL.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_DISTRIBUTOR_MAP : IBaseRepl2Entity
    {
        public int ID_DISTRIBUTOR { get; set; }
        public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID_DISTRIBUTOR] [int] NOT NULL,
	[ID_CONTRACTOR_GLOBAL] [uniqueidentifier] NOT NULL
)";
        }

    }
}
