// A class of the CommerceML exchange document (schema version 2.021): a price of an offer
// (Module7, ПакетПредложенийПредложение.Цены). Members: the price type it belongs to and the unit
// price, in the schema's element names.
namespace ralraRex.Dictionary.Client
{
    [System.SerializableAttribute()]
    public class Цена
    {
        public string ИдТипаЦены { get; set; }

        public decimal ЦенаЗаЕдиницу { get; set; }
    }
}
