/*
 * Links a goods item to a goods group as a replication record, and returns the T-SQL for a temp
 * table #T keyed by the link identifier.
 */
namespace ralraRex.Replication.Domain
{
    using System;
    using System.Runtime.Serialization;

    [Serializable, DataContract]
    public class GOODS_2_GROUP : IBaseRepl2Entity
    {
        public Guid ID_GOODS_2_GROUP_GLOBAL { get; set; }
        public Guid ID_GOODS_GROUP_GLOBAL { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        public bool? IS_ALL_DELETED_IN_GROUP { get; set; }

        /// <summary>
        /// The clustered primary key on ID_GOODS_2_GROUP_GLOBAL makes #T reject two rows with the
        /// same link id.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
            (
	            [ID_GOODS_2_GROUP_GLOBAL] [uniqueidentifier] NOT NULL primary key clustered,
                [ID_GOODS_GROUP_GLOBAL] [uniqueidentifier] NOT NULL,
	            [ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL,
	            [DATE_DELETED] [datetime] NULL,
	            [DATE_MODIFIED] [datetime] NOT NULL,
	            [IS_ALL_DELETED_IN_GROUP] [bit] NULL
            )";
        }
    }
}
