/*
 * Ways to calculate back margin, each with a Russian caption: a percent of a fixed сип price, a
 * fixed price, or a percent of the supplier price with or without VAT.
 */
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    public enum BackMarginCalcType
    {
        [EnumDescription("% от фиксированной сип цены")]
        PercFromFixedSipPrice,
        [EnumDescription("Фиксированная цена")]
        FixedPrice,
        [EnumDescription("% от цены поставщика с НДС")]
        PercentFromSupPriceWithVAT,
        [EnumDescription("% от цены поставщика без НДС")]
        PercentFromSupPriceWithoutVAT
    }
}
