/*
 * Pairs an int department ID with a GUID contractor ID and provides the script for a three-column
 * #T table to stage those pairs; the table has no key, so repeated pairs are kept.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Сопоставление аптек
    /// </summary>
    public class GARRONEX_DEPARTMENT_MAP : IBaseRepl2Entity
    {
        public int ID_DEPARTMENT { get; set; }
        public System.Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID_DEPARTMENT] [int] NOT NULL,
	[ID_CONTRACTOR_GLOBAL] [uniqueidentifier] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL 
)";
        }

    }
}
