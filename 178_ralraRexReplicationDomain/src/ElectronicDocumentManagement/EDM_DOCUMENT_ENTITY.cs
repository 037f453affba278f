/*
 * Holds one EDM document status row for replication and supplies the SQL that creates a matching
 * #T temp table.
 */
using System;

namespace ralraRex.Replication.Domain.ElectronicDocumentManagement
{
    ///<summary>
    ///EDM_DOCUMENT_ENTITY
    ///</summary>
    public class EDM_DOCUMENT_ENTITY:IBaseRepl2Entity
    {
        public Guid ID_EDM_DOCUMENT_ENTITY { get; set; }
        public Guid? ID_DOCUMENT { get; set; }
        public int DOCUMENT_TYPE { get; set; }
        public string EXTERNAL_ID { get; set; }
        public string STATUS { get; set; }
        public string COMMENT { get; set; }
        public string SIGNER { get; set; }
        public string ERROR { get; set; }
        public string RESPONSE { get; set; }
        public Guid? ID_USER { get; set; }
        public DateTime DATE_MODIFIED_STATUS { get; set; }
        /// <summary>
        /// The #T columns follow the eleven properties in order; unlike BAR_CODE's table it has no
        /// primary key, so repeated ID_EDM_DOCUMENT_ENTITY values are accepted, and only the id,
        /// DOCUMENT_TYPE and DATE_MODIFIED_STATUS are NOT NULL, matching the non-nullable
        /// properties.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
    [ID_EDM_DOCUMENT_ENTITY] [uniqueidentifier] NOT NULL,
    [ID_DOCUMENT] [uniqueidentifier] NULL,
    [DOCUMENT_TYPE] [int] NOT NULL,
    [EXTERNAL_ID] [varchar](100) NULL,
    [STATUS] [varchar](250) NULL,
    [COMMENT] [varchar](max) NULL,
    [SIGNER] [varchar](1000) NULL,
    [ERROR] [varchar](max) NULL,
    [RESPONSE] [varchar](max) NULL,
    [ID_USER] [uniqueidentifier] NULL,
    [DATE_MODIFIED_STATUS] [datetime] NOT NULL
)";
        }
    }
}
