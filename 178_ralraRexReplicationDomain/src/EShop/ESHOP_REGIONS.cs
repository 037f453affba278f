/*
 * Describes a delivery region as a replication record and returns the T-SQL for a temp table #T
 * with the same eight columns. REGION_NAME and MNEMOCODE are the string columns that must be
 * non-null.
 */
namespace ralraRex.Replication.Domain.EShop
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = false)]
    public class ESHOP_REGIONS : IBaseRepl2Entity
    {
        public Guid ID_ESHOP_REGIONS_GLOBAL { get; set; }
        public string REGION_NAME { get; set; }
        /// <summary>
        /// A nullable short that matches the smallint NULL column. DELIVERY_DAYS_FROM_STORE follows
        /// the same rule.
        /// </summary>
        public short? DELIVERY_DAYS_IN_REGION { get; set; }
        public short? DELIVERY_DAYS_FROM_STORE { get; set; }
        public string MNEMOCODE { get; set; }
        public Guid? ID_P_LIST { get; set; }
        public DateTime? DELETED { get; set; }
        public bool IS_RESERVE_BELOW_COST { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_ESHOP_REGIONS_GLOBAL] [uniqueidentifier] NOT NULL,
	[REGION_NAME] [varchar](128) NOT NULL,
	[DELIVERY_DAYS_IN_REGION] [smallint] NULL,
	[DELIVERY_DAYS_FROM_STORE] [smallint] NULL,
	[MNEMOCODE] [varchar](50) NOT NULL,
	[ID_P_LIST] [uniqueidentifier] NULL,
    [DELETED] [datetime] null,
    [IS_RESERVE_BELOW_COST] [bit] NOT NULL
)";
        }
    }
}
