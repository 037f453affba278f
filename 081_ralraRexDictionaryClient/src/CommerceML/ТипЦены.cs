// A class of the CommerceML exchange document (schema version 2.021): a price type of an offer
// package (Module8, ПакетПредложенийТипыЦен.ТипЦены). Members: its identity, in the schema's
// element names.
namespace ralraRex.Dictionary.Client
{
    [System.SerializableAttribute()]
    public class ТипЦены
    {
        public string Ид { get; set; }

        public string Наименование { get; set; }
    }
}
