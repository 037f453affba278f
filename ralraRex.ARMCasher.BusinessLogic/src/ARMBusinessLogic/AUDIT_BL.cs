/*
 * Reads, from the pharmacy server database, documents that have stayed unprocessed longer than a
 * configured period. GetUnprocExpiredDocuments first takes the pharmacy's own contractor. It then
 * reads the period through GetAlarmOfUnprocDocumentsSettings, which deserializes an XML option or
 * falls back to defaults. Finally it queries AUDIT_UNPROC_DOCUMENTS for documents older than the
 * cut-off date. Each query opens and closes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Dapper;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMUtils;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Консолидированный аудит аптеки на сервере: документы, не обработанные в срок, и настройка
    /// срока (ALARM_OF_UNPROC_DOCUMENTS).
    /// </summary>
    public class AUDIT_BL
    {
        private const string DocumentsSql =
            "SELECT ID_DOCUMENT_GLOBAL, DOC_TYPE, MNEMOCODE, DOC_DATE, STORE_NAME " +
            "FROM dbo.AUDIT_UNPROC_DOCUMENTS(@idContractorGlobal) WHERE DOC_DATE < @alarmDate ORDER BY DOC_DATE";

        private const string SettingsSql = "SELECT TOP 1 VALUE FROM SYS_OPTION WHERE CODE = 'ALARM_OF_UNPROC_DOCUMENTS'";

        /// <summary>Документы аптеки, не обработанные дольше AlarmPeriod дней (старые первыми).</summary>
        public List<UNPROC_EXPIRED_DOCUMENT> GetUnprocExpiredDocuments()
        {
            ContractorSelf self = DataSyncBL.Instance.ContractorSelf;
            // Without the pharmacy's own contractor there is nothing to filter by, so an empty
            // list is returned and no database call is made.
            if (self == null)
                return new List<UNPROC_EXPIRED_DOCUMENT>();
            // The cut-off is at midnight: with AlarmPeriod 3 and today the 10th, alarmDate is the
            // 7th at 00:00, so only documents dated before the 7th are returned.
            DateTime alarmDate = DateTime.Today.AddDays(-GetAlarmOfUnprocDocumentsSettings().AlarmPeriod);
            using (SqlConnection connection = new SqlConnection(DBUtils.ConnectionString))
                return connection.Query<UNPROC_EXPIRED_DOCUMENT>(DocumentsSql, new { idContractorGlobal = self.ID_CONTRACTOR_GLOBAL, alarmDate }).ToList();
        }

        /// <summary>Настройка сроков; без настройки — сроки по умолчанию.</summary>
        public AlarmOfUnprocDocumentsSettings GetAlarmOfUnprocDocumentsSettings()
        {
            string xml;
            using (SqlConnection connection = new SqlConnection(DBUtils.ConnectionString))
                xml = connection.Query<string>(SettingsSql).FirstOrDefault();
            // A missing row gives null from FirstOrDefault; null or blank text both mean default
            // settings.
            if (string.IsNullOrWhiteSpace(xml))
                return new AlarmOfUnprocDocumentsSettings();
            using (StringReader reader = new StringReader(xml))
                return (AlarmOfUnprocDocumentsSettings)new XmlSerializer(typeof(AlarmOfUnprocDocumentsSettings)).Deserialize(reader);
        }
    }
}
