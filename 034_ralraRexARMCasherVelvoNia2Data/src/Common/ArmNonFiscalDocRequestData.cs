/*
 * Request payload carrying one free non-fiscal text string, tagged with converter keys and derived
 * from ArmData.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Common
{
    [Serializable]
    [XmlExraData("200003", DataType.Struct)]
    public class ArmNonFiscalDocRequestData : ArmData
    {
        [XmlExraData("NonFiscalText", DataType.String)]
        public string NonFiscalText { get; set; }
    }
}
