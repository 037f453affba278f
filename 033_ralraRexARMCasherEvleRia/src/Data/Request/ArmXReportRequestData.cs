/*
 * X report request payload with the cashier login plus footer and header texts, each written as a
 * string node.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Request
{
    [Serializable]
    [XmlExraData("200015", DataType.Struct)]
    public class ArmXReportRequestData : ArmData
    {
        /// <summary>
        /// Both backing fields start empty rather than null, so an unset value reaches
        /// ArmUtils.NonZeroLengthString as an empty string.
        /// </summary>
        private string _footerReport = string.Empty;
        private string _headerReport = string.Empty;
        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }
        [XmlExraData("Footer", DataType.String)]
        public string FooterReport
        {
            // The stored text is passed through ArmUtils.NonZeroLengthString on every read,
            // including the one made during serialization.
            get { return ArmUtils.NonZeroLengthString(_footerReport); }
            set { _footerReport = value; }
        }
        [XmlExraData("HeaderText", DataType.String)]
        public string HeaderReport
        {
            get { return ArmUtils.NonZeroLengthString(_headerReport); }
            set { _headerReport = value; }
        }
    }
}
