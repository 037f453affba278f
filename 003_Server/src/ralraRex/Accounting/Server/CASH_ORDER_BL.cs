/*
 * Manages CASH_ORDER documents through a SqlLoader and a DataService_BL that share one data
 * service. Loading and saving go through stored procedures: Load asks USP_CASH_ORDER_LOAD for one
 * row, and Save passes the order as XML and writes the generated id back into the object. Two
 * helpers propose the next document number for each of the two cash order types.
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
    public class CASH_ORDER_BL : ServerComponent
    {
        DataService_BL dataService;
        SqlLoader<CASH_ORDER> loader;


        public CASH_ORDER_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<CASH_ORDER>("CASH_ORDER", dataService);
        }

        public List<CASH_ORDER> List()
        {
            return loader.GetList();
        }

        public CASH_ORDER Load(Int64 itemId)
        {
            return Load(itemId, false);
        }


        /// <summary>
        /// An id of 0 is sent as SQL NULL, so the procedure receives no id; isCopy is sent as 1 or
        /// 0. Taking index [0] means an empty first result table throws instead of returning null.
        /// </summary>
        public CASH_ORDER Load(Int64 itemId, bool isCopy)
        {
            DataSet ds = dataService.Execute(string.Format("EXEC USP_CASH_ORDER_LOAD {0}, {1}",
                itemId == 0 ? "NULL" : itemId.ToString(), isCopy ? 1 : 0));
            return loader.GetList(ds.Tables[0])[0];
        }

        public Int64 Insert(CASH_ORDER item)
        {
            return loader.Insert(item);
        }

        public void Update(CASH_ORDER item)
        {
            loader.Update(item);
        }

        public void Delete(Int64 itemId)
        {
            // Deletes through USP_CASH_ORDER_DEL, while Restore calls USP_CASH_ORDER_RESTORE with
            // the same id.
            string sql = string.Format("exec USP_CASH_ORDER_DEL {0}", itemId);
            dataService.Execute(sql);
        }

        public void Restore(Int64 itemId)
        {
            string sql = string.Format("exec USP_CASH_ORDER_RESTORE {0}", itemId);
            dataService.Execute(sql);
        }
        
        public Int64 Save(CASH_ORDER item)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRoot = xmlDoc.AddNode("XML");
            XmlNode xmlRowsNode = xmlRoot.AddNode("ROW");
            item.ToXml(xmlDoc, xmlRowsNode);

            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();

                // prepare db command
                using (SqlCommandEx command = new SqlCommandEx("USP_CASH_ORDER_SAVE", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // The output parameter has to be added before ExecuteNonQuery so that its
                    // Value holds the procedure's id afterwards.
                    SqlParameter param = new SqlParameter();
                    param.ParameterName = "@ITEM_ID";
                    param.Direction = ParameterDirection.Output;
                    param.SqlDbType = SqlDbType.BigInt;
                    command.Parameters.Add(param);
                    
                    command.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDoc.InnerXml);
                    command.ExecuteNonQuery();

                    item.ID_CASH_ORDER = Convert.ToInt64(param.Value);
                }
            }

            return 0;
        }
        /// <summary>
        /// Returns one more than the highest NUMBER among INVOICE_CASH_ORDER rows, for example 42
        /// when the maximum is 41. With no matching rows MAX yields DBNull, which becomes 0, so the
        /// first number is 1.
        /// </summary>
        public Int64 GetMaxInvoiceCashOrderNumber()
        {
            string sql = string.Format(@"SELECT MAX(NUMBER) FROM CASH_ORDER WHERE DOC_TYPE = 'INVOICE_CASH_ORDER'");
            DataSet ds = dataService.Execute(sql);
            Int64 number = Convert.ToInt64(ds.Tables[0].Rows[0][0] == DBNull.Value ? 0 : ds.Tables[0].Rows[0][0]);
            return number + 1;
        }
        /// <summary>
        /// Works like GetMaxInvoiceCashOrderNumber but counts only EXPENSE_CASH_ORDER rows, so each
        /// document type has its own number sequence.
        /// </summary>
        public Int64 GetMaxExpenseCashOrderNumber()
        {
            string sql = string.Format(@"SELECT MAX(NUMBER) FROM CASH_ORDER WHERE DOC_TYPE = 'EXPENSE_CASH_ORDER'");
            DataSet ds = dataService.Execute(sql);
            Int64 number = Convert.ToInt64(ds.Tables[0].Rows[0][0] == DBNull.Value ? 0 : ds.Tables[0].Rows[0][0]);
            return number + 1;
        }

    }
}
