/*
 * Records one status value for an order with its insertion time and ROUND, and returns the T-SQL
 * for a temp table #T of the same four columns, all NOT NULL.
 */
namespace ralraRex.Replication.Domain.EShop
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = false)]
    public class ESHOP_ORDER_STATUS_HISTORY : IBaseRepl2Entity
    {
        public Guid ID_ESHOP_ORDER { get; set; }
        public int STATUS { get; set; }
        /// <summary>
        /// A datetime column rounds to steps of 1/300 second, so finer DateTime values lose
        /// precision.
        /// </summary>
        public DateTime INSERTED { get; set; }
        public short ROUND { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_ESHOP_ORDER] [uniqueidentifier] NOT NULL,
	[STATUS] [int] NOT NULL,
	[INSERTED] [datetime] NOT NULL,
    [ROUND] [smallint] NOT NULL
)";
        }
    }
}
