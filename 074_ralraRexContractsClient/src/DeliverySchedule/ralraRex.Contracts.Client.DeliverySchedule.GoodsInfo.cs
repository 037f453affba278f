/*
 * Holds one goods row for a delivery schedule (id, name, quantity, price and two totals) as plain
 * properties with no logic.
 */
namespace ralraRex.Contracts.Client.DeliverySchedule
{
    internal class GoodsInfo
    {
        public long ID_GOODS { get; set; }
        public string GOODS_NAME { get; set; }
        public int QUANTITY { get; set; }
        public decimal PRICE { get; set; }
        public int TOTAL_QUANTITY { get; set; }
        public decimal TOTAL_SUM { get; set; }
    }
}
