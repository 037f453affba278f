/*
 * Describes a goods group linked to a parent group through ID_PARENT_GROUP_GLOBAL, and returns the
 * T-SQL for a temp table #T keyed by ID_GOODS_GROUP_GLOBAL.
 */
namespace ralraRex.Replication.Domain
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = true)]
    public class GOODS_GROUP : IBaseRepl2Entity
    {
        public Guid ID_GOODS_GROUP_GLOBAL { get; set; }
        public Guid ID_PARENT_GROUP_GLOBAL { get; set; }
        /// <summary>
        /// Required and limited to varchar(250) in #T. COMMENT allows NULL and up to 256
        /// characters.
        /// </summary>
        public string NAME { get; set; }
        public string COMMENT { get; set; }
        public Guid ID_MODIFIER { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        /// <summary>
        /// DATE_DELETED and DELETED are separate nullable timestamps, each mapped to its own NULL
        /// column.
        /// </summary>
        public DateTime? DATE_DELETED { get; set; }
        public Guid? ID_ES_GROUP_GLOBAL { get; set; }
        public DateTime? DELETED { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
            (
	            [ID_GOODS_GROUP_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
                [ID_PARENT_GROUP_GLOBAL] [uniqueidentifier] NULL,
	            [NAME] [varchar](250) NOT NULL,
	            [COMMENT] [varchar](256) NULL,
	            [ID_MODIFIER] [uniqueidentifier] NULL,
	            [DATE_MODIFIED] [datetime] NULL,
	            [DATE_DELETED] [datetime] NULL,
	            [ID_ES_GROUP_GLOBAL] [uniqueidentifier] NULL,
	            [DELETED] [datetime] NULL
            )";
        }
    }
}
