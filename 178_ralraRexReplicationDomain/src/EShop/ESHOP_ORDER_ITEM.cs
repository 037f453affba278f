/*
 * Represents one order line as a replication record, linked to its order by ID_ESHOP_ORDER, with
 * the T-SQL for a temp table #T holding the same eight columns in the same order.
 */
namespace ralraRex.Replication.Domain.EShop
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = false)]
    public class ESHOP_ORDER_ITEM : IBaseRepl2Entity
    {
        public Guid ID_ESHOP_ORDER_ITEM { get; set; }
        public Guid ID_ESHOP_ORDER { get; set; }
        public Guid ID_P_LIST_GOODS_ITEM { get; set; }
        public int QUANTITY { get; set; }
        /// <summary>
        /// Kept in a money column, so only four decimal places survive.
        /// </summary>
        public decimal PRICE { get; set; }
        public int STATUS { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        public byte TYPE { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_ESHOP_ORDER_ITEM] [uniqueidentifier] NOT NULL,
	[ID_ESHOP_ORDER] [uniqueidentifier] NOT NULL,
	[ID_P_LIST_GOODS_ITEM] [uniqueidentifier] NOT NULL,
	[QUANTITY] [int] NOT NULL,
	[PRICE] [money] NOT NULL,
	[STATUS] [int] NOT NULL,
    [DATE_MODIFIED] [datetime] NOT NULL,
    [TYPE] [tinyint] NOT NULL
)";
        }
    }
}
