/*
 * Describes one bonus-unit row for replication and returns the SQL Server script for a #T temp
 * table whose columns match the properties by name and order, so rows can be staged there.
 */
using System;



namespace ralraRex.Replication.Domain.GARRONEX
{
    /// <summary>
    /// Типы бонусного вознаграждения организации
    /// </summary>
    public class GARRONEX_BONUS_UNIT : IBaseRepl2Entity
    {
        public int ID { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        public int ID_BONUS_TYPE { get; set; }
        public int ID_EVENT_TYPE { get; set; }
        public string DESCRIPTION { get; set; }
        public bool DELETED { get; set; }
        public System.Guid GID { get; set; }
        public System.Nullable<System.DateTime> DATE_MODIFIED { get; set; }

        static new public string GetTempTableScript()
        {
            // CODE and NAME hold at most 50 characters and DESCRIPTION 255; every column but
            // DATE_MODIFIED is NOT NULL, so a null string fails the insert.
            return
            @"CREATE TABLE #T
(
	[ID] [int] NOT NULL,
	[CODE] [nvarchar](50) NOT NULL,
	[NAME] [nvarchar](50) NOT NULL,
	[ID_BONUS_TYPE] [int] NOT NULL,
	[ID_EVENT_TYPE] [int] NOT NULL,
	[DESCRIPTION] [nvarchar](255) NOT NULL,
	[DELETED] [bit] NOT NULL,
	[GID] [uniqueidentifier] NOT NULL,
	[DATE_MODIFIED] [datetime] NULL
)";
        }

    }
}
