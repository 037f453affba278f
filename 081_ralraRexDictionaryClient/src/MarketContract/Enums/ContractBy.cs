/*
 * Whether a contract is counted by sum or by quantity; Sum is 0.
 */
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    public enum ContractBy
    {
        [EnumDescription("По сумме")]
        Sum, 
        [EnumDescription("По количеству")]
        Quantity
    }
}
