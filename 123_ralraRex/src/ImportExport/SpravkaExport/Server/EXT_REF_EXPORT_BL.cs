/*
 * Loads and saves the list of reference export parameter records through stored procedures.
 * LoadList maps the first result table into records. SaveList writes all records into one XML
 * document and saves them in one procedure call. Only after that call does SaveList ask each
 * record's attached export handler to save its settings.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.ImportExport.SpravkaExport.BusinessObjects;
using System.Xml;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.ImportExport.SpravkaExport.Server
{
    /// <summary>
    /// Класс-провайдер данных для таблицы "Параметры экспорта справочников в ЛИС"
    /// </summary>
    public class EXT_REF_EXPORT_BL
    {
        private DataService_BL bl;
        /// <summary>
        /// Maps result table rows to EXT_REF_EXPORT records.
        /// </summary>
        private SqlLoader<EXT_REF_EXPORT> exportLoader;

        public String ConnectionString
        {
            get { return this.bl.ConnectionString; }
        }

        public EXT_REF_EXPORT_BL()
        {
            this.bl = new DataService_BL();
            this.exportLoader = new SqlLoader<EXT_REF_EXPORT>();
        }

        /// <summary>
        /// Загрузить список параметров экспорта справочников
        /// </summary>
        /// <returns>Список параметров экспорта справочников</returns>
        public List<EXT_REF_EXPORT> LoadList()
        {
            DataSet ds = bl.Execute("EXEC USP_EXT_REF_EXPORT_LOAD_LIST");

            // Returns an empty list, never null, when the procedure yields no result table.
            if (ds.Tables.Count > 0)
            {
                List<EXT_REF_EXPORT> list = exportLoader.GetList(ds.Tables[0]);

                return list;
            }

            return new List<EXT_REF_EXPORT>();
        }

        /// <summary>
        /// Сохранить список параметров экспорта справочников
        /// </summary>
        /// <param name="list">Список параметров экспорта справочников</param>
        public void SaveList(List<EXT_REF_EXPORT> list)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");

            // Each record writes itself under its own EXT_REF_EXPORT element, so the whole list is
            // saved in one procedure call.
            foreach (EXT_REF_EXPORT rec in list)
            {
                XmlNode item = Utils.AddNode(root, "EXT_REF_EXPORT");
                rec.ToXml(item);
            }

            using (SqlConnection sqlConnection = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx sqlCommand = new SqlCommandEx("USP_EXT_REF_EXPORT_SAVE_LIST", sqlConnection);
                sqlCommand.CommandType = CommandType.StoredProcedure;
                sqlCommand.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;

                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();
            }

            // Runs only after the list save has succeeded; an exception from ExecuteNonQuery skips
            // all handler saves. Records without a handler instance are skipped.
            foreach (EXT_REF_EXPORT rec in list)
            {
                if (rec.HandlerInstance != null)
                    rec.HandlerInstance.DeferredSettingsSave(rec.ID_EXT_REF_EXPORT);
            }
        }

    }
}
