/*
 * Units for the provisor bonus: rubles, points, or a percent of sales.
 */
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    public enum ProvisorBonusUnit
    {
        [EnumDescription("Рубль")]
        Rub, 
        [EnumDescription("Балл")]
        Bal, 
        [EnumDescription("Процент продаж")]
        Pct
    }
}
