/*
 * Response payload carrying a device date and time; the DateTime value is excluded from XML and
 * travels only as a string parsed by ArmUtils.ParseDateTimeInvariant.
 */
using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    [Serializable]
    [XmlExraData("200001", DataType.Struct)]
    public class ArmGetDateTimeResponseData : ArmData
    {
        [XmlIgnore]
        public DateTime DateTime { get; set; }
        [XmlExraData("DateTime", DataType.DateTime)]
        public string DateTimeString
        {
            get { return DateTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set { DateTime = ArmUtils.ParseDateTimeInvariant(value); }
        }
    }
}
