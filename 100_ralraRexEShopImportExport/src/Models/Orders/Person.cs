/*
 * Implements IPerson as an in-memory carrier of customer data.
 */
using System;
using System.Xml.Serialization;
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.ImportExport.Models.Orders
{
    public class Person : IPerson
    {
        /// <summary>
        /// Every property here is marked XmlIgnore, so XmlSerializer writes a Person as an element
        /// with no content and reads none of these values back.
        /// </summary>
        [XmlIgnore]
        public string Id { get; set; }
        [XmlIgnore]
        public string Name { get; set; }
        [XmlIgnore]
        public string FullName { get; set; }
        [XmlIgnore]
        public string Phone { get; set; }
        [XmlIgnore]
        public string Address { get; set; }
        [XmlIgnore]
        public string Email { get; set; }
        [XmlIgnore]
        public Guid IdRegion { get; set; }
        [XmlIgnore]
        public PersonType Type { get; set; }
    }
}
