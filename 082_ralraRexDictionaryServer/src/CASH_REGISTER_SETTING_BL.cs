/*
 * Loads and saves cash register settings through stored procedures. Load and List run procedures
 * by text through DataService_BL and map the first result table with SqlLoader. Save serialises a
 * single setting into an XML document and passes it to the save procedure over its own connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Контроллер таблицы CASH_REGISTER_SETTING
    /// </summary>
    public class CASH_REGISTER_SETTING_BL
    {
        DataService_BL dataService_BL = new DataService_BL();
        SqlLoader<CASH_REGISTER_SETTING> loader = new SqlLoader<CASH_REGISTER_SETTING>();

        /// <summary>
        /// Загружает единицу данных
        /// </summary>
        /// <param name="idContractor">ID отделения</param>
        /// <returns></returns>
        public CASH_REGISTER_SETTING Load(long idContractor)
        {
            // idContractor is a long, so it is formatted into the command text as a plain number.
            DataSet ds = dataService_BL.Execute(string.Format("USP_CASH_REGISTER_SETTING_LOAD {0}", idContractor));
            List<CASH_REGISTER_SETTING> list = loader.GetList(ds.Tables[0]);
            // Only the first mapped row is used; when the procedure returns no rows the result is
            // null.
            if (list.Count > 0)
                return list[0];
            else
                return null;
        }

        /// <summary>
        /// SELECT-запрос к таблице CASH_REGISTER_SETTING
        /// </summary>
        public List<CASH_REGISTER_SETTING> List()
        {
            // Only the first table of the returned DataSet is mapped.
            DataSet ds = dataService_BL.Execute(string.Format("USP_CASH_REGISTER_SETTING_LIST"));
            List<CASH_REGISTER_SETTING> list = loader.GetList(ds.Tables[0]);
            return list;
        }

        /// <summary>
        /// Сохраняет данные в таблице CASH_REGISTER_SETTING
        /// </summary>
        public void Save(CASH_REGISTER_SETTING crSetting)
        {
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            // AddNode's result is reassigned, so ToXml writes into the node returned for ROW,
            // which is added to the node returned for XML.
            System.Xml.XmlNode myObjectNodeTemplate = Utils.AddNode(xmlDocument, "XML");
            myObjectNodeTemplate = Utils.AddNode(myObjectNodeTemplate, "ROW");

            crSetting.ToXml(myObjectNodeTemplate);

            // The using block closes the connection even when ExecuteNonQuery throws.
            using (SqlConnection SC_Con = new SqlConnection(dataService_BL.ConnectionString))
            {
                SC_Con.Open();
                SqlCommand SC_Com = new SqlCommand("USP_CASH_REGISTER_SETTING_SAVE", SC_Con);
                SC_Com.CommandType = CommandType.StoredProcedure;
                // The whole document, including the root element, is sent as a single NText string
                // for the procedure to read.
                SC_Com.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xmlDocument.InnerXml;
                SC_Com.ExecuteNonQuery();
            }

        }


    }
}
