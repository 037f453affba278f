/*
 * Contract types by what they cover: stock, purchases, sales, or a mix of these.
 */
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    public enum ContractType
    {
        [EnumDescription("Остатки")]
        Store,
        [EnumDescription("Закупки")]
        Purchase,
        [EnumDescription("Продажи")]
        Sale,
        [EnumDescription("Смешанный")]
        Mixed
    }
}
