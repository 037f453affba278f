/*
 * Manages PAYMENT_ORDER headers together with their PAYMENT_ORDER_ITEM lines, using one SqlLoader
 * for each and a shared DataService_BL. Loading runs stored procedures through CustomDataService
 * with typed parameters. The header comes from the first result table and its lines from the
 * second. Save sends the header and every item as one XML document and writes the generated id
 * back onto the order.
 */
using System;
using System.Collections.Generic;
using ralraRex.Accounting.BusinessObjects;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Accounting.Server
{
    public class PAYMENT_ORDER_BL : ServerComponent
    {
        DataService_BL dataService;
        SqlLoader<PAYMENT_ORDER> loader;
        /// <summary>
        /// Builds item rows from result tables for Load, LoadItem and LoadItems.
        /// </summary>
        SqlLoader<PAYMENT_ORDER_ITEM> loaderDetail;

        public PAYMENT_ORDER_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<PAYMENT_ORDER>("PAYMENT_ORDER", dataService);
            loaderDetail = new SqlLoader<PAYMENT_ORDER_ITEM>("PAYMENT_ORDER_ITEM", dataService);
        }

        public List<PAYMENT_ORDER> List()
        {
            return loader.GetList();
        }

        public PAYMENT_ORDER Load(Int64 itemId)
        {
            return Load(itemId, false);
        }

        /// <summary>
        /// An id of 0 is passed as DBNull and isCopy as a bit. The procedure must return the header
        /// in table 0 and its lines in table 1. The lines are appended to retVal.Items, so the
        /// loader has to create that list.
        /// </summary>
        public PAYMENT_ORDER Load(Int64 itemId, bool isCopy)
        {
            const string fnName = "USP_PAYMENT_ORDER_LOAD";
            var ds = CustomDataService.ExecStoredProc(fnName,
                CustomDataService.CreateSqlParameter("@ID_PAYMENT_ORDER", SqlDbType.BigInt, itemId == 0 ? System.DBNull.Value : (object)itemId),
                CustomDataService.CreateSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy ? 1 : 0)).AsDataSet();
            var retVal = loader.GetList(ds.Tables[0])[0];
            retVal.Items.AddRange(loaderDetail.GetList(ds.Tables[1]));
            return retVal;
        }

        /// <summary>
        /// Builds a single payment line from an invoice. When the procedure returns no rows it
        /// returns null, and when it returns several it keeps only the first.
        /// </summary>
        public PAYMENT_ORDER_ITEM LoadItem(Int64 idInvoice)
        {
            const string fnName = "USP_PAYMENT_ORDER_LOAD_ITEM_FROM_INVOICE";
            var ds = CustomDataService.ExecStoredProc(fnName,
                CustomDataService.CreateSqlParameter("@ID_INVOICE", SqlDbType.BigInt, idInvoice)).AsDataSet();
            var list = loaderDetail.GetList(ds.Tables[0]);
            if (list.Count <= 0) return null;
            return list[0];
        }

        /// <summary>
        /// Looks up lines by the order's global GUID instead of its numeric id.
        /// </summary>
        private List<PAYMENT_ORDER_ITEM> LoadItems(System.Guid idPaymentOrderGlobal)
        {
            const string fnName = "USP_PAYMENT_ORDER_LOAD_ITEMS";
            var ds = CustomDataService.ExecStoredProc(fnName,
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, idPaymentOrderGlobal)).AsDataSet();
            return loaderDetail.GetList(ds.Tables[0]);
        }

        public Int64 Insert(PAYMENT_ORDER item)
        {
            return loader.Insert(item);
        }

        public void Update(PAYMENT_ORDER item)
        {
            loader.Update(item);
        }

        public void Delete(Int64 itemId)
        {
            string sql = string.Format(string.Format("exec USP_PAYMENT_ORDER_DELETE {0}", itemId));
            dataService.Execute(sql);
        }

        public void Restore(Int64 itemId)
        {
            string sql = string.Format(string.Format("exec USP_PAYMENT_ORDER_RESTORE {0}", itemId));
            dataService.Execute(sql);
        }

        /// <summary>
        /// Proposes the next number across all payment orders: a highest NUMBER of 7 gives 8, and
        /// an empty table gives 1 because MAX returns DBNull there.
        /// </summary>
        public Int64 GetMaxNumber()
        {
            string sql = string.Format(@"SELECT MAX(NUMBER) FROM PAYMENT_ORDER");
            DataSet ds = dataService.Execute(sql);
            Int64 number = Convert.ToInt64(ds.Tables[0].Rows[0][0] == DBNull.Value ? 0 : ds.Tables[0].Rows[0][0]);
            return number + 1;
        }

        /// <summary>
        /// The XML layout is XML/ROW holding the header fields plus an ITEMS node with one ITEM per
        /// line. ITEMS is always written, so a null or empty Items list still sends an empty
        /// element.
        /// </summary>
        public Int64 Save(PAYMENT_ORDER item)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRoot = xmlDoc.AddNode("XML");
            XmlNode xmlRowsNode = xmlRoot.AddNode("ROW");
            item.ToXml(xmlDoc, xmlRowsNode);
            XmlNode xmlItems = xmlRowsNode.AddNode("ITEMS");
            if (item.Items != null)
            {
                foreach (PAYMENT_ORDER_ITEM detail in item.Items)
                {
                    XmlNode xmlItem = xmlItems.AddNode("ITEM");
                    detail.ToXml(xmlDoc, xmlItem);
                }
            }

            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();

                // prepare db command
                using (SqlCommandEx command = new SqlCommandEx("USP_PAYMENT_ORDER_SAVE", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // The procedure fills the @ITEM_ID output parameter, and its value becomes
                    // item.ID_PAYMENT_ORDER after execution.
                    SqlParameter param = new SqlParameter();
                    param.ParameterName = "@ITEM_ID";
                    param.Direction = ParameterDirection.Output;
                    param.SqlDbType = SqlDbType.BigInt;
                    command.Parameters.Add(param);
                    
                    command.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDoc.InnerXml);
                    command.ExecuteNonQuery();

                    item.ID_PAYMENT_ORDER = Convert.ToInt64(param.Value);
                }
            }

            return 0;
        }
    }
}
