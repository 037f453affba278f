/*
 * Represents a contractor by id, display name, global Guid and import provider. Equality uses the
 * name and provider, while hashing uses the name alone, so instances can serve as dictionary keys.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    [Serializable]
    public class Contragent
    {
        public long Id { get; set; }
        /// <summary>
        /// Name is excluded from XML serialization, so only Id, IdGlobal and ImportProvider are
        /// written out.
        /// </summary>
        [XmlIgnore]
        public string Name { get; set; }
        public Guid IdGlobal { get; set; }
        public string ImportProvider { get; set; }

        public Contragent()
        {
        }

        public Contragent(long id, string name)
        {
            Id = id;
            Name = name;
        }

        public Contragent(long id, string name, Guid idGlobal)
            : this(id, name)
        {
            IdGlobal = idGlobal;
        }
        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            // Hashing on Name alone stays consistent with Equals because equal instances share a
            // Name. A null Name throws here.
            return Name.GetHashCode();
        }
        public override bool Equals(object o)
        {
            var c = o as Contragent;
            return c != null && Name == c.Name && string.Compare(ImportProvider,c.ImportProvider) == 0;
        }
    }
}
