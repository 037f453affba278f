/*
 * Contract organizer kinds, producer or supplier; Producer is the default 0.
 */
using ralraRex.MetaData;

namespace ralraRex.Dictionary.Client.MarketContract.Enums
{
    public enum OrganizerType 
    {
        [EnumDescription("Производитель")]
        Producer,
        [EnumDescription("Поставщик")]
        Supplier
    }
}
