/*
 * Declares the enumerations used by the revaluation client: the kind of price recalculation, a
 * plus or minus direction, and whether the adprice or the price entry is targeted.
 */
namespace ralraRex.ActRevaluation2.Client
{
    public enum PricingRecalculationType
    {
        /// <summary>
        /// Every value is numbered explicitly, and UPDATE below shares 0 with Model.
        /// </summary>
        Model = 0,
        OldPrice = 1,
        Price = 2,
        Percent = 3,
        VATPlus = 4,
        PlusPercent = 5,
        PlusPrice = 6,
        MinusPercent = 7,
        MinusPrice = 8,
        MultiPercent = 9,
        MultiPrice = 10,
        DividePercent = 11,
        DividePrice = 12,
        MostRecentPrice4Goods = 13,
        MaxPrice4Goods = 14,
        MinPrice4Goods = 15,
        AvgPrice4Goods = 16,
        StorePrice4Goods = 17,
        SupplierPrice = 18,
        Quantity = 19,

        // Синоним: пересчет по модели ценообразования (автопереоценка).
        UPDATE = Model
    }

    /// <summary>
    /// Members are unnumbered, so Plus is 0 and Minus is 1.
    /// </summary>
    public enum RecalcPlusMinus
    {
        Plus,
        Minus
    }

    public enum RecalcEntry
    {
        Adprice,
        Price
    }
}
