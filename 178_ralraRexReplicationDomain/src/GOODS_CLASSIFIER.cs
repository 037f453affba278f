/*
 * Holds one goods classifier entry for replication and returns the T-SQL for a temp table #T keyed
 * by ID_GOODS_CLASSIFIER.
 */
namespace ralraRex.Replication.Domain
{
    using System;
    using System.Runtime.Serialization;

    [Serializable, DataContract]
    public class GOODS_CLASSIFIER : IBaseRepl2Entity
    {
        public Guid ID_GOODS_CLASSIFIER { get; set; }
        public string NAME { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public int? ID_SOURCE_SYSTEM { get; set; }
        public int? ID_GARRONEX_GOODS_CATEGORY { get; set; }
        /// <summary>
        /// Stored as nvarchar(50), while NAME is varchar(256). CODE keeps Unicode text, but NAME
        /// depends on the column collation's code page.
        /// </summary>
        public string CODE { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
                (
	                [ID_GOODS_CLASSIFIER] [uniqueidentifier] NOT NULL primary key clustered,
	                [NAME] [varchar](256) NOT NULL,
	                [DATE_DELETED] [datetime] NULL,
                    [ID_SOURCE_SYSTEM] int NULL,
	                [ID_GARRONEX_GOODS_CATEGORY] [int] NULL,
                    [CODE] nvarchar(50) NULL
                )";
        }
    }
}
