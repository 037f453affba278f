// A class of the CommerceML exchange document (schema version 2.021): a goods item of a catalog
// (Module1, Каталог.Товары); an offer (Module7, ПакетПредложенийПредложение) is a goods item with
// prices. Members: the item's identity, in the schema's element names.
namespace ralraRex.Dictionary.Client
{
    [System.SerializableAttribute()]
    public class Товар
    {
        public string Ид { get; set; }

        public string Наименование { get; set; }
    }
}
