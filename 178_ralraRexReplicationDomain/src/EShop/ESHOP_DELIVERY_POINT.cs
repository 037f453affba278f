/*
 * Ties a contractor to an online-shop region as a delivery point with default and active flags,
 * schedule text and a deletion stamp, plus a #T staging script.
 */
using System;

namespace ralraRex.Replication.Domain.EShop
{
    public class ESHOP_DELIVERY_POINT : IBaseRepl2Entity
    {
        public Guid ID_ESHOP_DELIVERY_POINT { get; set; }
        public Guid ID_ESHOP_REGIONS_GLOBAL { get; set; }
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public bool IS_DEFAULT { get; set; }
        public bool IS_ACTIVE { get; set; }
        public string SCHEDULE { get; set; }
        public DateTime? DELETED { get; set; }

        /// <summary>
        /// The script has no column for ID_ESHOP_DELIVERY_POINT and no primary key, and SCHEDULE
        /// holds at most 750 characters.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_ESHOP_REGIONS_GLOBAL] [uniqueidentifier] NOT NULL,
	[ID_CONTRACTOR_GLOBAL] [uniqueidentifier] NOT NULL,
	[IS_DEFAULT] [bit] NOT NULL,
	[IS_ACTIVE] [bit] NOT NULL,
    [SCHEDULE] [varchar](750) NULL,
    [DELETED] datetime NULL
)";
        }
    }
}
