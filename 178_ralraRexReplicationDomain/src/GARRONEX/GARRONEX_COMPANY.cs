/*
 * Holds one company row for replication, along with a script that creates a matching #T staging
 * table whose columns follow the properties by name and order.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Юр.лица организации
    /// </summary>
    public class GARRONEX_COMPANY : IBaseRepl2Entity
    {
        public int ID_COMPANY { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        public string INN { get; set; }
        public string KPP { get; set; }
        public string JURIDICAL_ADDRESS_DESCRIPTION { get; set; }
        public bool DELETED { get; set; }
        public System.Guid ID_COMPANY_GLOBAL { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }

        public static new string GetTempTableScript()
        {
            // Only CODE and DATE_MODIFIED accept NULL; INN and KPP hold at most 12 characters and
            // NAME at most 512.
            return
            @"CREATE TABLE #T
(
    [ID_COMPANY] [int] NOT NULL,
	[CODE] [nvarchar](50) NULL,
	[NAME] [nvarchar](512) NOT NULL,
	[INN] [nvarchar](12) NOT NULL,
	[KPP] [nvarchar](12) NOT NULL,
	[JURIDICAL_ADDRESS_DESCRIPTION] [nvarchar](1000) NOT NULL,
	[DELETED] [bit] NOT NULL,
	[ID_COMPANY_GLOBAL] [uniqueidentifier] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL
)";
        }

    }
}
