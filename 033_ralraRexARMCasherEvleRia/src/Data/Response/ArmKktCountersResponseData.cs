/*
 * Counters response payload made of two nested struct groups, each serialized recursively under
 * its own attribute name.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    [Serializable]
    [XmlExraData("200008", DataType.Struct)]
    public class ArmKktCountersResponseData : ArmData
    {
        [XmlExraData("1194", DataType.Struct)]
        public ShiftTotalCounters ShiftTotalCounters { get; set; }
        [XmlExraData("MOCounters", DataType.Struct)]
        public MoneyOperationCounters MoneyOperationCounters { get; set; }
    }
}
