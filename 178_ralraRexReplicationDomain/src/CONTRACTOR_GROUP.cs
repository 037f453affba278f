/*
 * Describes a contractor group that may point to a parent group by Guid, and supplies a #T script
 * for staging groups keyed by their global Guid.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class CONTRACTOR_GROUP : IBaseRepl2Entity
    {
        public string NAME { get; set; }
        public string MNEMOCODE { get; set; }
        public string DESCRIPTION { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        /// <summary>
        /// A null value leaves the group with no parent. The script stages this link as a bigint
        /// ID_PARENT_GROUP column rather than a Guid.
        /// </summary>
        public Guid? ID_PARENT_GROUP_GLOBAL { get; set; }
        public bool? IS_SYSTEM { get; set; }
        public Guid ID_CONTRACTOR_GROUP_GLOBAL { get; set; }
        /// <summary>
        /// KPRIB and KSP map to decimal(18, 2), so staged values keep two digits after the point.
        /// </summary>
        public decimal? KPRIB { get; set; }
        public decimal? KSP { get; set; }
        public string ID_EXTERNAL { get; set; }
        /// <summary>
        /// MNEMOCODE is NOT NULL in #T and ID_CONTRACTOR_GROUP_GLOBAL is its clustered primary key,
        /// so each staged group needs a mnemocode and a distinct Guid.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
            (
                [NAME] [varchar](100) NULL,
                [MNEMOCODE] [varchar](40) NOT NULL,
                [DESCRIPTION] [varchar](500) NULL,
                [DATE_MODIFIED] [datetime] NULL,
                [DATE_DELETED] [datetime] NULL,
                [ID_PARENT_GROUP] [bigint] NULL,
                [IS_SYSTEM] [bit] NULL,
                [ID_CONTRACTOR_GROUP_GLOBAL] [uniqueidentifier] NOT NULL PRIMARY KEY CLUSTERED,
                [KPRIB] [decimal](18, 2) NULL,
                [KSP] [decimal](18, 2) NULL,
                [ID_EXTERNAL] [nvarchar](40) NULL,
            )";
        }
    }
}
