/*
 * Maps a pair of contractor and goods item to a code for replication. The T-SQL for temp table #T
 * declares no primary key, so duplicate pairs are accepted.
 */
namespace ralraRex.Replication.Domain
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = true)]
    public class GOODS_CODE : IBaseRepl2Entity
    {
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        /// <summary>
        /// Nullable nvarchar(64) in #T, so a null CODE is inserted as NULL.
        /// </summary>
        public string CODE { get; set; }    
        public DateTime? DATE_DELETED { get; set; }
        public Guid? ID_ES_SUPPLIER_CODE_GLOBAL { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
                (
	                [ID_CONTRACTOR_GLOBAL] [uniqueidentifier] NOT NULL,
	                [ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL,
                    [CODE] nvarchar(64) NULL,
	                [DATE_DELETED] [datetime] NULL,
                    [ID_ES_SUPPLIER_CODE_GLOBAL] [uniqueidentifier] NULL
                )";
        }
    }
}
