/*
 * Holds one entry of a condition's value list: a numeric key, a string ID, a name and a global
 * GUID.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.Pricing.BusinessObjects
{
    [Serializable]
    public class PRICING_CONDITION_IDS
    {
        public long ID_PRICING_CONDITION { get; set; }

        public string ID { get; set; }

        public string NAME { get; set; }

        public Guid ID_PRICING_CONDITION_GLOBAL { get; set; }

        [XmlIgnore]
        public long IdAsLong { get; set; }

        [XmlIgnore]
        public Guid IdAsGuid 
        { 
            // Guid.Parse throws if ID is null or not GUID text. IdAsLong is separate storage and
            // is not derived from ID.
            get { return Guid.Parse(ID); } 
            set { ID = value.ToString(); }
        }
    }
}
