/*
 * Represents one department row, tied to a company through ID_COMPANY, and gives the script for a
 * #T staging table that matches its properties column for column.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Аптеки организации
    /// </summary>
    public class GARRONEX_DEPARTMENT : IBaseRepl2Entity
    {
        public int ID_DEPARTMENT { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        public int ID_COMPANY { get; set; }
        public string ADDRESS_DESCRIPTION { get; set; }
        public bool DELETED { get; set; }
        /// <summary>
        /// BUY_AMOUNT and SALE_AREA each come with an int ID beside the text value; both text
        /// columns are NOT NULL and hold at most 50 characters.
        /// </summary>
        public int ID_BUY_AMOUNT { get; set; }
        public string BUY_AMOUNT { get; set; }
        public int ID_SALE_AREA { get; set; }
        public string SALE_AREA { get; set; }
        public System.Guid ID_DEPARTMENT_GLOBAL { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }

        public static new string GetTempTableScript()
        {
            // The table has no key or index, so duplicate department rows are accepted.
            return
            @"CREATE TABLE #T
(
    [ID_DEPARTMENT] [int] NOT NULL,
	[CODE] [nvarchar](50) NULL,
	[NAME] [nvarchar](512) NOT NULL,
	[ID_COMPANY] [int] NOT NULL,
	[ADDRESS_DESCRIPTION] [nvarchar](1000) NOT NULL,
	[DELETED] [bit] NOT NULL,
	[ID_BUY_AMOUNT] [int] NOT NULL,
	[BUY_AMOUNT] [nvarchar](50) NOT NULL,
	[ID_SALE_AREA] [int] NOT NULL,
	[SALE_AREA] [nvarchar](50) NOT NULL,
	[ID_DEPARTMENT_GLOBAL] [uniqueidentifier] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL 
)";
        }

    }
}
