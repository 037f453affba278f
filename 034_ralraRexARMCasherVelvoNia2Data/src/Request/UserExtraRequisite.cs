/*
 * Pairs a user-defined requisite name with its value; key 1084 matches the property on
 * ArmReceiptRequestData that nests this structure.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    [Serializable]
    [XmlExraData("1084", DataType.Struct)]
    public class UserExtraRequisite
    {
        [XmlExraData("1085", DataType.String)]
        public string UserExtraRequisiteName { get; set; }

        [XmlExraData("1086", DataType.String)]
        public string UserExtraRequisiteValue { get; set; }
    }
}
