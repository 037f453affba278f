/*
 * Links one contractor to one contractor group through their global Guids and supplies a #T script
 * for staging such links.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class CONTRACTOR_2_CONTRACTOR_GROUP : IBaseRepl2Entity
    {
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public Guid ID_CONTRACTOR_GROUP_GLOBAL { get; set; }
        public Guid ID_CONTRACTOR_2_CONTRACTOR_GROUP_GLOBAL { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        /// <summary>
        /// DATE_MODIFIED is non-nullable here to match its NOT NULL column, unlike DATE_DELETED.
        /// </summary>
        public DateTime DATE_MODIFIED { get; set; }
        public Guid? ID_REPLICATION_NETWORK { get; set; }
        /// <summary>
        /// The script gives bigint ID_CONTRACTOR and ID_CONTRACTOR_GROUP columns where the class
        /// holds Guids. It declares no primary key, so duplicate link rows are accepted.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
            (
                [ID_CONTRACTOR] [bigint] NOT NULL,
                [ID_CONTRACTOR_GROUP] [bigint] NOT NULL,
                [ID_CONTRACTOR_2_CONTRACTOR_GROUP_GLOBAL] [uniqueidentifier] NOT NULL,
                [DATE_DELETED] [datetime] NULL,
                [DATE_MODIFIED] [datetime] NOT NULL,
                [ID_REPLICATION_NETWORK] [uniqueidentifier] NULL,
            )";
        }
    }
}
