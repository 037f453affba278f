using System;
using System.Xml.Serialization;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;
using ralraRex.ARMCasher.EvleRia.Data.Request;

namespace ralraRex.ARMCasher.EvleRia.Data.Response
{
    /// <summary>
    /// Результат операции "Отчет о состоянии расчетов" (Сменный)
    /// </summary>
    [Serializable]
    [XmlExraData("21", DataType.Struct)]
    public class ArmSettlementReportResponseData : ArmData
    {
        /// <summary>
        /// Адрес расчетов
        /// </summary>
        [XmlExraData("1009", DataType.String)]
        public string Address { get; set; }

        /// <summary>
        /// Дата и время прихода запроса сменного отчета
        /// </summary>
        [XmlIgnore]
        public DateTime DateTime { get; set; }
        /// <summary>
        /// Дата и время прихода запроса сменного отчета
        /// </summary>
        [XmlExraData("1012", DataType.DateTime)]
        public string DateTimeString { get
            {
                // The text is built with a fixed pattern, year-month-day then 24-hour time, for
                // example 2019-03-05 14:07:09. The pattern has no offset and drops fractional
                // seconds and the DateTime kind. A round trip through this property therefore
                // loses milliseconds. Separators still come from the current culture, because no
                // format provider is passed.
                return DateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            // Incoming text is parsed invariantly by ArmUtils and replaces the whole DateTime
            // value.
            set
            {
                DateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }
        
        /// <summary>
        /// Не определен
        /// </summary>
        [XmlExraData("1013", DataType.String)]
        public string UnDefined { get; set; }

        /// <summary>
        /// ИНН организации пользователя ККТ
        /// </summary>
        [XmlExraData("1018", DataType.String)]
        public string INN { get; set; }

        /// <summary>
        /// Кассир. 
        /// Cпособ наименования кассира, регистрирующего чек. 
        /// 0 - регистрация без участия кассира
        /// &lt;>0 - именем кассира, подтянутого из команды регистрации чека.
        /// </summary>
        [XmlExraData("1021", DataType.String)]
        public string UserLoginName { get; set; }

        /// <summary>
        /// Регистрационный номер ККТ
        /// </summary>
        [XmlExraData("1037", DataType.String)]
        public string KKTRegNumber { get; set; }

        /// <summary>
        /// Номер ФД
        /// </summary>
        [XmlExraData("1040", DataType.Uint)]
        public long FiscalDocNumber { get; set; }

        /// <summary>
        /// фискальный признак документа
        /// </summary>
        [XmlExraData("1041", DataType.Uint)]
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
        public long FPD { get; set; }

        /// <summary>
        /// Количество неотправленных документов в очереди ФН
        /// </summary>
        [XmlExraData("1097", DataType.Uint)]
        public int OFDQueueLegth { get; set; }

        /// <summary>
        /// Дата и время первого неотправленного документа ФН
        /// </summary>
        [XmlIgnore]
        public DateTime OFDFirstQueueDocDateTime { get; set; }
        /// <summary>
        /// Дата и время первого неотправленного документа ФН
        /// </summary>
        [XmlExraData("1098", DataType.DateTime)]
        public string OFDFirstQueueDocDateTimeString
        {
            // This uses the same fixed year-month-day 24-hour pattern as the other date fields. A
            // DateTime that was never set serializes as 0001-01-01 00:00:00 rather than being
            // omitted, so an empty queue still produces a date.
            get
            {
                return OFDFirstQueueDocDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            // Parsing goes through ArmUtils.ParseDateTimeInvariant, so the date the service sends
            // does not depend on the local culture.
            set
            {
                OFDFirstQueueDocDateTime = ArmUtils.ParseDateTimeInvariant(value);
            }
        }

        /// <summary>
        /// Номер документа в ОФД
        /// </summary>
        [XmlExraData("1116", DataType.Uint)]
        public int OFDFirstQueueDocNumber { get; set; }

        /// <summary>
        /// Адрес расчетов
        /// </summary>
        [XmlExraData("1187", DataType.String)]
        public string PlaceOfCalculation { get; set; }

        /// <summary>
        /// Данные о счетчиках ККМ
        /// </summary>
        [XmlExraData("MOCounters", DataType.Struct)]
        public MoneyOperationCounters MoneyOperationCounters { get; set; }
    }
}
