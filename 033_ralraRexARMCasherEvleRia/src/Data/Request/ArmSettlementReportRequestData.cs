/*
 * Settlement report request payload: a struct node named 21 holding the cashier login as string
 * node 1021.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    [Serializable]
    [XmlExraData("21", DataType.Struct)]
    public class ArmSettlementReportRequestData : ArmData
    {
        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }
    }
}
