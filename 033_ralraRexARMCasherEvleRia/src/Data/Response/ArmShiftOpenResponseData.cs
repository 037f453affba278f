using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    /// <summary>
    /// Результат операции "Открытие смены"
    /// </summary>
    [Serializable]
    [XmlExraData("2", DataType.Struct)]
    public class ArmShiftOpenResponseData : ArmData
    {
        /// <summary>
        /// Адрес расчетов
        /// </summary>
        [XmlExraData("1009", DataType.String)]
        public string AddressOfCalculation { get; set; }

        /// <summary>
        /// Дата и время открытия смены
        /// </summary>
        [XmlIgnore]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Дата и время открытия смены
        /// </summary>
        [XmlExraData("1012", DataType.DateTime)]
        public string DateTimeString
        {
            // The shift open time is rendered as yyyy-MM-dd HH:mm:ss with 24-hour hours, for
            // example 2019-03-05 09:00:00. Seconds are the finest unit kept.
            get
            {
                return DateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            // The value is parsed with the invariant helper, matching the format written by the
            // getter.
            set
            {
                DateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }

        /// <summary>
        /// ИНН организации пользователя ККТ
        /// </summary>
        [XmlExraData("1018", DataType.String)]
        public string UserInn { get; set; }

        /// <summary>
        /// Кассир.
        /// Фамилия И.О.кассира при регистрации без указания ИНН кассира - физического лица
        /// </summary>
        [XmlExraData("1021", DataType.String)]
        public string Сashier { get; set; }

        /// <summary>
        /// Регистрационный номер ККТ
        /// </summary>
        [XmlExraData("1037", DataType.String)]
        public string KKTRegNumber { get; set; }

        /// <summary>
        /// Номер смены
        /// </summary>
        [XmlExraData("1038", DataType.Uint)]
        public long ShiftNumber { get; set; }

        /// <summary>
        /// Номер ФД
        /// </summary>
        [XmlExraData("1040", DataType.String)]
        public long FiscalDocNumber { get; set; }

        /// <summary>
        /// фискальный признак документа
        /// </summary>
        [XmlExraData("1041", DataType.String)]
        public long FiscalSign { get; set; }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        [XmlExraData("1048", DataType.String)]
        public string UserName { get; set; }

        /// <summary>
        /// Номер ФН
        /// </summary>
        [XmlExraData("1077", DataType.Uint)]
        public string FPD { get; set; }

        /// <summary>
        /// Адрес расчетов
        /// </summary>
        [XmlExraData("1187", DataType.String)]
        public string PlaceOfCalculation { get; set; }

        /// <summary>
        /// Версия ККТ
        /// </summary>
        [XmlExraData("1188", DataType.String)]
        public string KKTVersion { get; set; }

        /// <summary>
        /// Версия ФФД
        /// </summary>
        [XmlExraData("1189", DataType.String)]
        public string FFDVersion { get; set; }

        /// <summary>
        /// ИНН кассира - физического лица, регистрирующего кассира
        /// </summary>
        [XmlExraData("1203", DataType.String)]
        public string СashierInn { get; set; }
    }
}
