/*
 * Server-side data access for bills: loading a bill with its lines, saving through XML, loading
 * lines from an XML parameter set, and changing state through stored procedures. Reads go through
 * DataService_BL.Execute or a SqlDataAdapter and are mapped to objects by SqlLoader instances
 * created once in the constructor. Writes build an XmlDocument with an "XML" root and send its
 * InnerXml as an NText parameter over a new SqlConnection on each call. Posting, unposting,
 * deleting and restoring pass the bill's Guid and the current user's Guid from SecurityContextEx.
 * A system option flag is also read here.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Client;
using ralraRex.InvoiceOut.Bill.New.BusinessObject;
using ralraRex.Gardelia;

namespace ralraRex.InvoiceOut.Bill.New.Server
{
    /// <summary>
    /// Бизнес-логика накладных.
    /// </summary>
    public class BILL_BL
    {
        /// <summary>
        /// Бизнес-логика уровня БД.
        /// </summary>
        private DataService_BL bl;
        /// <summary>
        /// Загрузка накладной.
        /// </summary>
        private SqlLoader<BILL> loader;

        /// <summary>
        /// Maps rows to bill lines. It is shared by Load and LoadItems.
        /// </summary>
        private SqlLoader<BILL_ITEM> itemsLoader;
        
        /// <summary>
        /// Конструктор накладных.
        /// </summary>
        public BILL_BL()
        {
            // One DataService_BL and two loaders are created per instance and reused by every
            // method.
            bl = new DataService_BL();
            loader = new SqlLoader<BILL>();
            itemsLoader = new SqlLoader<BILL_ITEM>();
        }

        /// <summary>
        /// Загрузка накладной.
        /// </summary>
        /// <param name="id_global">Гобальный ID накладной.</param>
        /// <param name="isCopy">Если true - операция копирования.</param>
        /// <returns>Загруженная накладная.</returns>
        public BILL Load(Guid id_global, bool isCopy)
        {
            // The Guid and the copy flag are formatted into the procedure call text by BlUtils.
            DataSet ds = bl.Execute(string.Format("USP_BILL_LOAD_NEW {0}, {1}", 
                BlUtils.GuidToString(id_global),
                BlUtils.Bool2String(isCopy)));
            // Returns null unless the first result table holds exactly one header row.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count != 1)
            {
                return null;
            }

            // The header comes from the first table and its lines from the second table.
            BILL result = loader.GetList(ds.Tables[0])[0];
            result.Items.AddRange(itemsLoader.GetList(ds.Tables[1]));

            return result;
        }

        /// <summary>
        /// Сохранение накладной.
        /// </summary>
        /// <param name="item">Сохраняемая накладная.</param>
        public void Save(BILL item)
        {
            // напоминалка о том, что сессия для учета открыта должно быть проверено до выполнения сохранения параметров выполнения (IsServerProcedure)
            InventorySessionLock.CheckExistsOpenedInventorySession();

            // Header fields are written onto the root node by BILL.ToXml. Each line becomes a
            // child ITEM node, so the procedure receives the whole bill in one XML document.
            XmlDocument doc = new XmlDocument();
            XmlNode xBills = Utils.AddNode(doc, "XML");

            item.ToXml(xBills);
            foreach (BILL_ITEM bi in item.Items)
            {
                XmlNode xItem = Utils.AddNode(xBills, "ITEM");
                bi.ToXml(xItem);
            } 

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_BILL_SAVE_NEW", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The bill's global ID and the current user's Guid are sent with the XML.
                    // Nothing is read back.
                    cmd.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = item.ID_BILL_GLOBAL;
                    cmd.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = SecurityContextEx.USER_GUID;
                    cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Загрузка строк накладной.
        /// </summary>
        /// <param name="doc">XML-документ для загрузки.</param>
        /// <returns>Загруженные строки накладной.</returns>
        public List<BILL_ITEM> LoadItems(XmlDocument doc)
        {
            List<BILL_ITEM> result = new List<BILL_ITEM>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_BILL_ITEM_LOAD_PARAMS", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                    // Fill opens and closes the connection itself, which is why conn.Open is not
                    // called here. The lines are taken from the first result table.
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        da.Fill(ds);
                        result.AddRange(itemsLoader.GetList(ds.Tables[0]));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Проведение накладной.
        /// </summary>
        /// <param name="item">Данные накладной.</param>
        public void Proc(DataRowItem item)
        {
            // Posts the bill identified by item.Guid on behalf of the current user. The same call
            // pattern is used by UnProc, Delete and Restore, each with its own procedure.
            bl.Execute(string.Format("EXEC USP_BILL_PROC_NEW {0}, {1}",
                BlUtils.GuidToString(item.Guid),
                BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        /// <summary>
        /// Расроведение накладной.
        /// </summary>
        /// <param name="item">Данные накладной.</param>
        public void UnProc(DataRowItem item)
        {
            bl.Execute(string.Format("EXEC USP_BILL_UNPROC_NEW {0}, {1}",
                BlUtils.GuidToString(item.Guid),
                BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        /// <summary>
        /// Удаление накладной.
        /// </summary>
        /// <param name="item">Удаляемая накладная.</param>
        public void Delete(DataRowItem item)
        {
            bl.Execute(string.Format("EXEC USP_BILL_DEL_NEW {0}, {1}",
                BlUtils.GuidToString(item.Guid),
                BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        /// <summary>
        /// Восстановление.
        /// </summary>
        /// <param name="item">Восстанавливаемая накладная</param>
        public void Restore(DataRowItem item)
        {
            bl.Execute(string.Format("EXEC USP_BILL_RESTORE_NEW {0}, {1}",
                BlUtils.GuidToString(item.Guid),
                BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        #region Загрузка константы Monitoring_Compliance_Contracts

        public Boolean Get_Monitoring_Compliance_Contracts_Const()
        {
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(@"SELECT TOP 1 VALUE FROM SYS_OPTION WHERE CODE='MONITORING_COMPLIANCE_CONTRACTS'", conn))
                {
                    string s = (string)command.ExecuteScalar();
                    // Returns false only when the option value equals "Нет". Any other value,
                    // including null when no row exists, gives true.
                    return (string)command.ExecuteScalar() == "Нет" ? false : true;
                }
            }
        }


        #endregion

        /// <summary>
        /// Загрузка накладных с просрочкой оплаты.
        /// </summary>
        /// <returns>Загруженные накладные.</returns>
        public List<DataRowItem> LoadOutdate()
        {
            // Each row of the first result table is mapped to a generic DataRowItem.
            DataSet ds = bl.Execute("EXEC USP_BILL_OVERDUE_LIST");
            SqlLoader<DataRowItem> loader = new SqlLoader<DataRowItem>();
            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Снятие резервов по накладным.
        /// </summary>
        /// <param name="guids"></param>
        public void Unreserved(List<Guid> guids)
        {
            XmlDocument xml = new XmlDocument();
            XmlNode root = Utils.AddNode(xml, "XML");

            // Empty Guids are skipped. If the list holds none, the procedure still runs with only
            // the root node.
            foreach (Guid guid in guids)
            {
                if (guid != Guid.Empty)
                {
                    Utils.AddNode(root, "ID_BILL_GLOBAL", guid);
                }
            }

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_UNRESERV_BILL", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xml.InnerXml;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
