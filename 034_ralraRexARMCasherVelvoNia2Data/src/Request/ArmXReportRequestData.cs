/*
 * Holds the X-report request, tagged 200015 as a struct: the operator login plus footer and header
 * texts. The texts are stored raw and pass through ArmUtils.NonZeroLengthString each time they are
 * read.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Класс для представления и сериализации запроса - печатать X-отчета
    /// </summary>
    [Serializable]
    [XmlExraData("200015", DataConverter.DataType.Struct)]
    public class ArmXReportRequestData : ArmData
    {
        /// <summary>
        /// Логин оператора.
        /// </summary>
        [XmlExraData("1021", DataConverter.DataType.String)]
        public string UserLoginName { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so the getter has a string to pass on until
        /// a value is set.
        /// </summary>
        private string _footerReport = string.Empty;
        /// <summary>
        /// Текст внизу отчета.
        /// </summary>
        [XmlExraData("Footer", DataConverter.DataType.String)]
        public string FooterReport
        {
            get
            {
                // The stored text is never returned directly, only as the NonZeroLengthString
                // result; the setter keeps the raw value, null included.
                return ArmUtils.NonZeroLengthString(_footerReport);
            }

            set
            {
                _footerReport = value;
            }
        }

        private string _headerReport = string.Empty;
        /// <summary>
        /// Текст вверху отчета.
        /// </summary>
        [XmlExraData("HeaderText", DataConverter.DataType.String)]
        public string HeaderReport 
        {
            get
            {
                // Same read path as the footer: raw text stored, transformed on every read.
                return ArmUtils.NonZeroLengthString(_headerReport);
            }

            set
            {
                _headerReport = value;
            }
        }
    }
}
