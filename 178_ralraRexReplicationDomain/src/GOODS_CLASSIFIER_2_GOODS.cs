/*
 * Links a classifier to a goods item for replication and returns the T-SQL for a temp table #T.
 * Its clustered primary key on ID_GOODS_CLASSIFIER_2_GOODS rejects duplicate link ids.
 */
namespace ralraRex.Replication.Domain
{
    using System;
    using System.Runtime.Serialization;

    [Serializable, DataContract]
    public class GOODS_CLASSIFIER_2_GOODS : IBaseRepl2Entity
    {
        public Guid ID_GOODS_CLASSIFIER_2_GOODS { get; set; }
        public Guid ID_GOODS_CLASSIFIER { get; set; }
        public Guid ID_GOODS { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        /// <summary>
        /// Nullable int, matching the NULL RAITING column of #T.
        /// </summary>
        public int? RAITING { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_GOODS_CLASSIFIER_2_GOODS] [uniqueidentifier] NOT NULL primary key clustered,
	[ID_GOODS_CLASSIFIER] [uniqueidentifier] NOT NULL,
	[ID_GOODS] [uniqueidentifier] NOT NULL,
	[DATE_DELETED] [datetime] NULL,
	[DATE_MODIFIED] [datetime] NOT NULL,
	[RAITING] [int] NULL
)";
        }
    }
}
