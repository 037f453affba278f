/*
 * Handles data access for contractor codes. Reads go through a SqlLoader bound to
 * MV_CONTRACTOR_CODE, which uses a DataService_BL. Deletes, saves and the XML-driven list call
 * stored procedures on connections built from ConfigSystem.Configuration.ConnectionString. Save
 * serialises the item into an xml/row document and passes it as NText, then reads the resulting id
 * back from an in/out parameter. Every method opens its own connection, and the using block closes
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Xml;
using ralraRex.Common;
using ralraRex.Common.ConfigSystem;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Класс для работы с кодами контрагентов
    /// </summary>
    internal class CONTRACTOR_CODE_DALC
    {
        private DataService_BL dataService;
        /// <summary>
        /// Created once in the constructor and shared by List and Load.
        /// </summary>
        private SqlLoader<CONTRACTOR_CODE> loader;

        public CONTRACTOR_CODE_DALC()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<CONTRACTOR_CODE>("MV_CONTRACTOR_CODE", dataService);
        }

        /// <summary>
        /// Возвращает список кодов контрагентов по параметрам фильтра
        /// </summary>
        /// <param name="filter">параметры фильтра</param>
        /// <returns>список кодов контрагентов</returns>
        public IList<CONTRACTOR_CODE> List(string filter)
        {
            return loader.GetList(filter);
        }

        /// <summary>
        /// Возвращает объект кода контрагента по его ID
        /// </summary>
        /// <param name="itemId">ID кода контрагента</param>
        /// <returns>кода контрагента</returns>
        public CONTRACTOR_CODE Load(long itemId)
        {
            return loader.LoadById(itemId);
        }

        /// <summary>
        /// Удаление
        /// </summary>
        public void Delete(long itemId, bool deleting)
        {
            // Sends the id and the deleting flag to USP_CONTRACTOR_CODE_DEL; nothing is returned.
            using (SqlConnection cnn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cnn.Open();
                using (SqlCommandEx spCmd = new SqlCommandEx("USP_CONTRACTOR_CODE_DEL", cnn))
                {
                    spCmd.AddParameterIn("@itemId", System.Data.SqlDbType.BigInt, itemId);
                    spCmd.AddParameterIn("@deleting", System.Data.SqlDbType.Bit, deleting);
                    spCmd.CommandType = System.Data.CommandType.StoredProcedure;
                    spCmd.ExecuteNonQuery();
                }
            }
        }

        public long Save(int userId, CONTRACTOR_CODE item)
        {

            // Builds a root xml node with one row child and lets the item write its fields into
            // that row.
            XmlDocument doc = new XmlDocument();
            XmlNode xml = doc.AddNode(doc, "xml", null);
            XmlNode row = doc.AddNode(xml, "row", null);
            item.ToXml(doc, row);

            using (SqlConnection cnn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cnn.Open();
                SqlCommandEx spCmd = new SqlCommandEx("USP_CONTRACTOR_CODE_SAVE", cnn);
                // An in/out parameter: it carries the item's current id in and the saved id back
                // out.
                spCmd.AddParameterIO("@itemId", System.Data.SqlDbType.BigInt, 8, item.ID_CONTRACTOR_CODE);
                spCmd.AddParameterIn("@userID", System.Data.SqlDbType.BigInt, userId);
                spCmd.AddParameterIn("@xmlData", System.Data.SqlDbType.NText, doc.InnerXml);
                spCmd.CommandType = System.Data.CommandType.StoredProcedure;
                spCmd.ExecuteNonQuery();

                // The value is read only after ExecuteNonQuery; a DBNull output would make the
                // cast to long throw.
                long result = (long)spCmd.Parameters["@itemId"].Value;

                return result;
            }
        }

        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public IList<CONTRACTOR_CODE> GetListByContractorsID(string pXMLData)
        {
            using (SqlConnection cnn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cnn.Open();

                SqlCommand spCmd = new SqlCommand("USP_CONTRACTOR_CODE_LIST_BY_CONTRACTOR_ID", cnn);

                // The caller's XML text is passed unchanged as the procedure's only parameter.
                DalcUtils.AddParameterIn(spCmd, "@XML_DATA", System.Data.SqlDbType.NText, pXMLData);
                spCmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlDataReader results = spCmd.ExecuteReader();
                List<CONTRACTOR_CODE> codes = new List<CONTRACTOR_CODE>();

                // Builds one CONTRACTOR_CODE per result row, copying each column by name.
                while (results.Read())
                {
                    CONTRACTOR_CODE item = new CONTRACTOR_CODE();
                    item.ID_CONTRACTOR_CODE = Utils.GetLong(results["ID_CONTRACTOR_CODE"]);
                    item.ID_CONTRACTOR = Utils.GetLong(results["ID_CONTRACTOR"]);
                    item.ID_CONTRACTOR_PROVIDER = Utils.GetLong(results["ID_CONTRACTOR_PROVIDER"]);
                    item.CONTRACTOR_NAME = Utils.GetString(results["CONTRACTOR_NAME"]);
                    item.CONTRACTOR_OUT_NAME = Utils.GetString(results["CONTRACTOR_OUT_NAME"]);
                    item.CODE = Utils.GetString(results["CODE"]);
                    item.CODE_TYPE = Utils.GetString(results["CODE_TYPE"]);
                    // A NULL DATE_DELETED becomes the default DateTime value rather than a null.
                    if (results["DATE_DELETED"].Equals(DBNull.Value))
                        item.DATE_DELETED = new DateTime();
                    else
                        item.DATE_DELETED = Utils.GetDate(results["DATE_DELETED"]);
                    codes.Add(item);
                }
                return codes;
            }
        }
    }
}
