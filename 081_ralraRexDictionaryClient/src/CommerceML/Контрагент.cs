// A class of the CommerceML exchange document (schema version 2.021): the owner of a catalog
// (Module1, Каталог.Владелец) or of an offer package (Module2, ПакетПредложений.Владелец).
// Members: the counterparty's identity, in the schema's element names.
namespace ralraRex.Dictionary.Client
{
    [System.SerializableAttribute()]
    public class Контрагент
    {
        public string Ид { get; set; }

        public string Наименование { get; set; }
    }
}
