using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData;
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
            return Exec("USP_EXT_REF_EXPORT_MDV", new SqlParameter("@XMLDATA", SqlDbType.NText) { Value = doc.InnerXml });
        }

        /// <summary>
        /// Прайс-лист поставщика (ID_SUPPLIER параметров): первая таблица - дата (DATE), вторая -
        /// строки (SUP_CODE, EGK_CODE, GOODS, PRODUCER, COUNTRY, PRICE_SAL, PRICE_SUP, QTY).
        /// </summary>
        public DataSet GetDataSoyuzFarma(XmlDocument doc)
        {
            return Exec("USP_EXT_REF_EXPORT_SOYUZ_FARMA", new SqlParameter("@XMLDATA", SqlDbType.NText) { Value = doc.InnerXml });
        }

        public void SaveHandlerSettings(Guid idExtRefExport, XmlDocument settings)
        {
            Exec("USP_EXT_REF_EXPORT_HANDLER_SETTINGS_SAVE",
                new SqlParameter("@ID_EXT_REF_EXPORT", SqlDbType.UniqueIdentifier) { Value = idExtRefExport },
                new SqlParameter("@XMLDATA", SqlDbType.NText) { Value = settings.InnerXml });
        }

        /// <summary>
        /// Сохранённые настройки; нет их - null.
        /// </summary>
        public XmlDocument LoadHandlerSettings(Guid idExtRefExport)
        {
            DataSet ds = Exec("USP_EXT_REF_EXPORT_HANDLER_SETTINGS_LOAD",
                new SqlParameter("@ID_EXT_REF_EXPORT", SqlDbType.UniqueIdentifier) { Value = idExtRefExport });
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][0] == DBNull.Value)
                return null;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml((string)ds.Tables[0].Rows[0][0]);
            return doc;
        }

        private static DataSet Exec(string procedure, params SqlParameter[] parameters)
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            using (var command = new SqlCommand(procedure, connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddRange(parameters);
                connection.OpenConnection();
                var ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                return ds;
            }
        }
    }
}
