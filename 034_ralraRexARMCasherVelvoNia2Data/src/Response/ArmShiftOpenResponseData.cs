using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Response
{
    /// <summary>
    /// Answer to shift opening, struct tag 2.
    /// </summary>
    [XmlExraData("2", DataType.Struct)]
    [Serializable]
    public class ArmShiftOpenResponseData : ArmData
    {
        /// <summary>
        /// Адрес расчетов
        /// </summary>
        [XmlExraData("1009", DataType.String)]
        public string AddressOfCalculation { get; set; }

        /// <summary>
        /// Serialized only through DateTimeString in the fixed invariant format.
        /// </summary>
        [XmlIgnore]
        public DateTime DateTime { get; set; }
        [XmlExraData("1012", DataType.DateTime)]
        public string DateTimeString
        {
            get
            {
                return DateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }

            set
            {
                DateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }

        /// <summary>
        /// ИНН кассира
        /// </summary>
        [XmlExraData("1018", DataType.String)]
        public string UserInn { get; set; }

        /// <summary>
        /// ФИО кассира
        /// </summary>
        [XmlExraData("1021", DataType.String)]
        public string Сashier { get; set; }

        /// <summary>
        /// Регистрационный номер ККМ
        /// </summary>
        [XmlExraData("1037", DataType.String)]
        public string KKTRegNumber { get; set; }

        /// <summary>
        /// Номер смены
        /// </summary>
        [XmlExraData("1038", DataType.Uint)]
        public long ShiftNumber { get; set; }

        /// <summary>
        /// Номер фискального документа
        /// </summary>
        [XmlExraData("1040", DataType.String)]
        public long FiscalDocNumber { get; set; }

        /// <summary>
        /// Фискальный признак документа
        /// </summary>
        [XmlExraData("1041", DataType.String)]
        public long FiscalSign { get; set; }

        /// <summary>
        /// ФИО кассира
        /// </summary>
        [XmlExraData("1048", DataType.String)]
        public string UserName { get; set; }

        /// <summary>
        /// Фискальный признак смены (администратора)
        /// </summary>
        [XmlExraData("1077", DataType.Uint)]
        public string FPD { get; set; }

        /// <summary>
        /// Место расчетов
        /// </summary>
        [XmlExraData("1187", DataType.String)]
        public string PlaceOfCalculation { get; set; }

        /// <summary>
        /// Версия ККТ
        /// </summary>
        [XmlExraData("1188", DataType.String)]
        public string KKTVersion { get; set; }

        /// <summary>
        /// Версия ФФД для работы с ФН
        /// </summary>
        [XmlExraData("1189", DataType.String)]
        public string FFDVersion { get; set; }

        /// <summary>
        /// ИНН кассира
        /// </summary>
        [XmlExraData("1203", DataType.String)]
        public string СashierInn { get; set; }
    }
}
