/*
 * Defines the row shape for goods linked to document items in replication, plus the T-SQL for a
 * temp table #T whose columns follow the properties in the same order. The two empty subclasses
 * below inherit both the properties and the script. They add no members, so all three types carry
 * identical data and differ only in their runtime type.
 */
namespace ralraRex.Replication.Domain
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = true)]
    public class ES_DOCUMENT_GOODS_BASE : IBaseRepl2Entity
    {
        public Guid ID_DOCUMENT_ITEM { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        public Guid? ID_SCALING_RATIO_GLOBAL { get; set; }
        public Guid? ID_SCALING_RATIO_GLOBAL2 { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        public int? ID_TABLE { get; set; }
        public Guid? ID_CONTRACTOR_GLOBAL_TO { get; set; }
        public Guid? ID_CONTRACTOR_GLOBAL_FROM { get; set; }

        /// <summary>
        /// Returns the same fixed text on every call. #T is a session-local temp table with a fixed
        /// name, so running this twice on one connection fails unless #T has been dropped in
        /// between.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
                (
                    [ID_DOCUMENT_ITEM] [uniqueidentifier] NOT NULL,
                    [ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL,
                    [ID_SCALING_RATIO_GLOBAL] [uniqueidentifier] NULL,
                    [ID_SCALING_RATIO_GLOBAL2] [uniqueidentifier] NULL,
                    [DATE_MODIFIED] [datetime] NOT NULL,
                    [ID_TABLE] int,
                    [ID_CONTRACTOR_GLOBAL_TO] [uniqueidentifier] NULL,
                    [ID_CONTRACTOR_GLOBAL_FROM] [uniqueidentifier] NULL
                )";
        }
    }

    [Serializable]
    [DataContract(IsReference = true)]
    public class ES_DOCUMENT_GOODS_ALL : ES_DOCUMENT_GOODS_BASE { }

    [Serializable]
    [DataContract(IsReference = true)]
    public class ES_DOCUMENT_GOODS_APi : ES_DOCUMENT_GOODS_BASE { }
    
}
