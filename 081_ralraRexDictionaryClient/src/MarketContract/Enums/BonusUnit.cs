/*
 * Bonus units, rubles (Rub) or percent (Pct); Rub is 0.
 */
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    public enum BonusUnit  
    { 
        [EnumDescription("Рубль")]
        Rub, 
        [EnumDescription("Процент")]
        Pct 
    };
}
