/*
 * Wraps the refusal-act stored procedures through one DataService_BL created in the constructor.
 * Reads return DataSets that SqlLoaderEx maps onto INTERFIRM_MOVING_REFUSAL_ACT and its items.
 * Save serializes the act to XML and sends it as a single NText parameter over its own
 * SqlConnection. Proc and UnProc also pass the current user's GUID. AllowUnproc treats an empty
 * check result as permission.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.InterfirmMoving.Client;

using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;

using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.InterfirmMoving.Server
{
    public class INTERFIRM_MOVING_REFUSAL_ACT_BL
    {

        #region DataService
        private readonly DataService_BL dataService;

        public INTERFIRM_MOVING_REFUSAL_ACT_BL()
        {
            dataService = new DataService_BL();
        }
        #endregion


        #region List
        /// <summary>
        /// Maps only the first table of the procedure's result into the returned list.
        /// </summary>
        public List<INTERFIRM_MOVING_REFUSAL_ACT> List()
        {
            string sql = "EXEC USP_INTERFIRM_MOVING_REFUSAL_ACT_LIST";

            DataSet ds = dataService.Execute(sql);

            SqlLoaderEx<INTERFIRM_MOVING_REFUSAL_ACT> loader = new SqlLoaderEx<INTERFIRM_MOVING_REFUSAL_ACT>();

            List<INTERFIRM_MOVING_REFUSAL_ACT> ret = loader.GetList(ds.Tables[0]);



            return ret;
        }
        #endregion

        /// <summary>
        /// Expects the result sets in a fixed order: the act header in table 0, the item rows in
        /// table 1, and optional marking data in table 2.
        /// </summary>
        public INTERFIRM_MOVING_REFUSAL_ACT Load(Guid itemId, Guid interfirmMovingId)
        {
            // An empty itemId is sent as SQL NULL, giving for example "EXEC
            // USP_INTERFIRM_MOVING_REFUSAL_ACT_LOAD NULL, '<moving guid>'". The moving id is
            // always sent quoted.
            string sql = string.Format("EXEC USP_INTERFIRM_MOVING_REFUSAL_ACT_LOAD {0}, '{1}'", itemId == Guid.Empty ? "NULL" : "'" + itemId + "'", interfirmMovingId);

            DataSet ds = dataService.Execute(sql);

            SqlLoaderEx<INTERFIRM_MOVING_REFUSAL_ACT> loader = new SqlLoaderEx<INTERFIRM_MOVING_REFUSAL_ACT>();
            SqlLoaderEx<INTERFIRM_MOVING_REFUSAL_ACT_ITEM> loader1 = new SqlLoaderEx<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>();

            INTERFIRM_MOVING_REFUSAL_ACT result = loader.LoadItem(ds.Tables[0]);

            var items = loader1.GetList(ds.Tables[1]);

            result.Items = items;

            // Receives null instead of a table when the procedure returned only two result sets.
            Kiz.Presentations.BasePresentations.GTINUtilsEx.AllocKiz(Kz.Ext, items, ds.Tables.Count > 2 ? ds.Tables[2] : null);

            // When the system option KizInterfirmMovingWithoutScanSysOption is off, each item's
            // KizItems is replaced by an OnlyConfirmList built from item.Kiz. When the option is
            // on, the items keep what AllocKiz gave them.
            if (!Server.INTERFIRM_MOVING_BL.KizInterfirmMovingWithoutScanSysOption)
            {
                foreach (var item in items)
                {
                    ((IKizItems)item).KizItems = new Kiz.Presentations.BasePresentations.OnlyConfirmList(item.Kiz);
                }
            }

            return result;
        }

        /// <summary>
        /// Delete and Restore both send the row's Guid in quotes and ignore any result.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            string sql = string.Format("EXEC USP_INTERFIRM_MOVING_REFUSAL_ACT_DELETE '{0}'", item.Guid);
            dataService.Execute(sql);
        }

        public void Restore(DataRowItem item)
        {
            string sql = string.Format("EXEC USP_INTERFIRM_MOVING_REFUSAL_ACT_RESTORE '{0}'", item.Guid);
            dataService.Execute(sql);
        }

        /// <summary>
        /// Builds the document as an XML root holding one INTERFIRM_MOVING_REFUSAL_ACT node, which
        /// item.ToXml fills. The stored procedure parses InnerXml.
        /// </summary>
        public void Save(INTERFIRM_MOVING_REFUSAL_ACT item)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode root = xmlDoc.AddNode("XML");
            XmlNode node = root.AddNode("INTERFIRM_MOVING_REFUSAL_ACT");

            item.ToXml(node);

            // The using block closes the connection even when ExecuteNonQuery throws.
            using (SqlConnection conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();

                SqlCommand cmd = new SqlCommand("USP_INTERFIRM_MOVING_REFUSAL_ACT_SAVE", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xmlDoc.InnerXml;

                cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// Proc and UnProc format both the row Guid and SecurityContextEx.USER_GUID through
        /// BlUtils.GuidToString, so the procedure knows which user acted.
        /// </summary>
        public void Proc(DataRowItem item)
        {
            dataService.Execute(String.Format("EXEC USP_INTERFIRM_MOVING_REFUSAL_ACT_PROC {0}, {1}",
                                BlUtils.GuidToString(item.Guid),
                                BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        public void UnProc(DataRowItem item)
        {
            dataService.Execute(String.Format("EXEC USP_INTERFIRM_MOVING_REFUSAL_ACT_UNPROC {0}, {1}",
                                BlUtils.GuidToString(item.Guid),
                                BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        /// <summary>
        /// Any row in the first result table blocks unprocessing. A null DataSet, no tables, or
        /// zero rows all return true, so one returned row gives false.
        /// </summary>
        public bool AllowUnproc(DataRowItem item)
        {
            DataSet ds = dataService.Execute(String.Format("EXEC USP_INTERFIRM_MOVING_REFUSAL_ACT_UNPROC_CHECK {0}", BlUtils.GuidToString(item.Guid)));

            return ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0;
        }
    }
}
