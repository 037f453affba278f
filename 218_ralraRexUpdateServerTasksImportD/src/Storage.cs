/*
 * A storage record with a numeric and a global ID. XML serialization writes Id and IdGlobal but
 * skips Name, and Name is what ToString returns.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    [Serializable]
    public class Storage
    {
        public Int64 Id;

        [XmlIgnore]
        public string Name;

        public Guid IdGlobal;

        /// <summary>
        /// XmlSerializer needs this constructor. Name stays null after deserialization.
        /// </summary>
        public Storage()
        {
        }

        public Storage( long id, string name, Guid idGlobal )
        {
            Id = id;
            Name = name;
            IdGlobal = idGlobal;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
