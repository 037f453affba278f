using System;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Server;

namespace ralraRex.ImportExport.SpravkaExport.Server
{
    /// <summary>
    /// Данные обработчиков экспорта справочников (ESFIExporter): выборки экспорта по параметрам
    /// обработчика и хранение настроек обработчика под ключом записи EXT_REF_EXPORT. Имена
    /// процедур наши: ни один файл их не называет.
    /// </summary>
    public class ESFIExporter_BL
    {
        /// <summary>
        /// Строки выгрузки МДВ (DRUG_ID, QTTY, PRICE, ORG_ID, DEPT_NUM).
        /// </summary>
        public DataSet GetDataMDV(XmlDocument doc)
        {
            return CustomDataService.ExecStoredProc("USP_EXT_REF_EXPORT_MDV",
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, doc.InnerXml)).AsDataSet();
        }

        /// <summary>
        /// Прайс-лист поставщика (ID_SUPPLIER параметров): первая таблица - дата (DATE), вторая -
        /// строки (SUP_CODE, EGK_CODE, GOODS, PRODUCER, COUNTRY, PRICE_SAL, PRICE_SUP, QTY).
        /// </summary>
        public DataSet GetDataSoyuzFarma(XmlDocument doc)
        {
            return CustomDataService.ExecStoredProc("USP_EXT_REF_EXPORT_SOYUZ_FARMA",
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, doc.InnerXml)).AsDataSet();
        }

        public void SaveHandlerSettings(Guid idExtRefExport, XmlDocument settings)
        {
            CustomDataService.ExecStoredProc("USP_EXT_REF_EXPORT_HANDLER_SETTINGS_SAVE",
                CustomDataService.CreateSqlParameter("@ID_EXT_REF_EXPORT", SqlDbType.UniqueIdentifier, idExtRefExport),
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, settings.InnerXml)).AsNonQuery();
        }

        /// <summary>
        /// Сохранённые настройки; нет их - null.
        /// </summary>
        public XmlDocument LoadHandlerSettings(Guid idExtRefExport)
        {
            DataSet ds = CustomDataService.ExecStoredProc("USP_EXT_REF_EXPORT_HANDLER_SETTINGS_LOAD",
                CustomDataService.CreateSqlParameter("@ID_EXT_REF_EXPORT", SqlDbType.UniqueIdentifier, idExtRefExport)).AsDataSet();
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][0] == DBNull.Value)
                return null;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml((string)ds.Tables[0].Rows[0][0]);
            return doc;
        }
    }
}
