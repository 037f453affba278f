/*
 * Groups seven string values into one structure whose attribute key, 1223, matches the AgentData
 * property on ArmReceiptItem, so a receipt line can nest it.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    [Serializable]
    [XmlExraData("1223", DataType.Struct)]
    public class AgentData
    {
        /// <summary>
        /// Every property here is a plain string with no validation or default, so unset values
        /// stay null.
        /// </summary>
        [XmlExraData("1005", DataType.String)]
        public string TransactionOperatorAddress { get; set; }

        [XmlExraData("1016", DataType.String)]
        public string TransactionOperatorINN { get; set; }

        [XmlExraData("1026", DataType.String)]
        public string TransactionOperatorName { get; set; }

        [XmlExraData("1044", DataType.String)]
        public string PayingAgentOperation { get; set; }

        [XmlExraData("1073", DataType.String)]
        public string PayingAgentPhone { get; set; }

        [XmlExraData("1074", DataType.String)]
        public string PayingReceptionOperatorPhone { get; set; }

        [XmlExraData("1075", DataType.String)]
        public string MoneyTransferOperatorPhone { get; set; }
    }
}
