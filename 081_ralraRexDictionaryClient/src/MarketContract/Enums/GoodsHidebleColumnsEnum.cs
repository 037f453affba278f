/*
 * Column names for sale and purchase quantity and bonus, plus bonus by contractor for each.
 */
namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    internal enum GoodsHidebleColumnsEnum
    {
        SaleQty,
        SaleBonus,
        SaleBonusByContractor,
        PurchaseQty,
        PurchaseBonus,
        PurchaseBonusByContractor
    }
}
