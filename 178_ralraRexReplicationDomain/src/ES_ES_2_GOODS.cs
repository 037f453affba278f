/*
 * Describes one link row between C_ES and a goods item as replicated data, plus the T-SQL for a
 * temp table #T with the same eight columns in the same order.
 */
namespace ralraRex.Replication.Domain
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = true)]
    public class ES_ES_2_GOODS : IBaseRepl2Entity
    {
        public Guid C_ES { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        public Guid GUID_ES_ES_2_GOODS { get; set; }
        public DateTime UPDATED { get; set; }
        /// <summary>
        /// Must fit the varchar(4) STATE column of #T, and COMMENT is likewise bounded to 256
        /// characters.
        /// </summary>
        public string STATE { get; set; }
        public string COMMENT { get; set; }
        public bool IS_PROCESSED { get; set; }
        /// <summary>
        /// Nullable, matching the only datetime column of #T that allows NULL.
        /// </summary>
        public DateTime? DELETED { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
                (
                    [C_ES] [uniqueidentifier] NOT NULL,
                    [ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL,
                    [GUID_ES_ES_2_GOODS] [uniqueidentifier] NOT NULL,
                    [UPDATED] [datetime] NOT NULL,
                    [STATE] [varchar](4) NULL,
                    [COMMENT] [varchar](256) NULL,
                    [IS_PROCESSED] [bit] NOT NULL,
                    [DELETED] [datetime] NULL
                )";
        }
    }
}
