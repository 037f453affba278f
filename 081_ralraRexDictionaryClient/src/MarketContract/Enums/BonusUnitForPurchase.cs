/*
 * Purchase bonus units: a percent of the сип price, a fixed price, or a percent of the supplier
 * price without VAT.
 */
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    public enum  BonusUnitForPurchase
    {
        [EnumDescription("% от сип-цены")]
        PercFromSipPrice,
        [EnumDescription("Фиксированная цена")]
        FixedPrice,
        [EnumDescription("% от цены поставщика без НДС")]
        PercentFromSupPriceWithoutVAT
    }
}
