/*
 * Server-side access to price-list types: loading, saving, deleting, restoring, and looking up a
 * lot price through stored procedures. Load, Delete and Restore build SQL text and run it through
 * the shared DataService_BL instance. Save and GetPrice pack their input into an XML document with
 * an XML root and send it as one NText parameter. They open their own connection, using the
 * service's connection string. Result tables are mapped to objects by SqlLoader.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.PriceList.PriceListType.BusinessObjects;
using ralraRex.CommonEx.Base.BlUtils;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using ralraRex.MetaData.Client;

namespace ralraRex.PriceList.PriceListType.Server
{
    /// <summary>
    /// Класс предоставляет доступ к типам прайс-листов
    /// </summary>
    public class PRICE_LIST_TYPE_BL
    {
        private DataService_BL bl = new DataService_BL();
        private SqlLoader<PRICE_LIST_TYPE> loader = new SqlLoader<PRICE_LIST_TYPE>();

        /// <summary>
        /// Чтение типа прайс-листа с сервера
        /// </summary>
        public PRICE_LIST_TYPE Load(Guid id_global, bool isCopy)
        {
            // The GUID and the flag are turned into SQL literals by BlUtils and spliced into the
            // procedure call text.
            String sql = String.Format("USP_PRICE_LIST_TYPE_LOAD {0}, {1}",
                BlUtils.GuidToString(id_global), BlUtils.Bool2String(isCopy));
            DataSet ds = bl.Execute(sql);

            // Table 0 holds the type rows; only the first row is used, and null is returned when
            // that table is empty.
            List<PRICE_LIST_TYPE> result = loader.GetList(ds.Tables[0]);

            PRICE_LIST_TYPE priceListType = null;
            if (result.Count > 0)
            {
                priceListType = result[0];

                // additional tables may be absent
                if (ds.Tables.Count > 1)
                {
                    var priceModelLoader = new SqlLoader<Int64>();
                    var taxClassLoader = new SqlLoader<DataRowItem>();

                    // Table 1 carries the store code in the first column of its first row; with no
                    // row there, ID_STORE keeps whatever table 0 supplied.
                    if (ds.Tables[1].Rows.Count != 0)
                    {
                        DataRow row = ds.Tables[1].Rows[0];
                        priceListType.ID_STORE = (Int64)row.ItemArray[0];
                    }

                    // The list is cleared before being refilled from table 2, so the result holds
                    // only rows from this load.
                    priceListType.ContractorList.Clear();
                    priceListType.ContractorList.AddRange(taxClassLoader.GetList(ds.Tables[2]));
                }
            }

            return priceListType;
        }

        /// <summary>
        /// Сохранение типа прайс-листа
        /// </summary>
        public void Save(PRICE_LIST_TYPE item)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            // The type writes its own fields under the root, and the whole document is then passed
            // as InnerXml text.
            item.ToXml(root);

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_PRICE_LIST_TYPE_SAVE", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;

                // The connection is opened only once the command is ready, and the using block
                // closes it even if execution throws.
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Удаление типа прайс-листа с сервера
        /// </summary>
        public void Delete(Guid id_global)
        {
            // The procedure runs through the shared service, and any data it returns is ignored.
            bl.Execute(String.Format("USP_PRICE_LIST_TYPE_DEL {0}", BlUtils.GuidToString(id_global)));
        }

        /// <summary>
        /// Восстановление из корзины типа прайс-листа
        /// </summary>
        public void Restore(Guid id_global)
        {
             bl.Execute(String.Format("USP_PRICE_LIST_TYPE_RESTORE {0}", BlUtils.GuidToString(id_global)));
        }

        /// <summary>
        /// Загрузка цен по прайс-листу
        /// </summary>
        /// <param name="priceListType">Код типа прайс-листа. Не передается, если пустой</param>
        /// <param name="lot">Код лота. Не передается, если пустой</param>
        /// <param name="priceDate">Дата цены. Передается, если находится в допустимом диапазоне</param>
        /// <returns>Результирующая цена</returns>
        public LotPrice GetPrice(Guid priceListType, Guid lot, DateTime priceDate)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");

            // Empty GUIDs are left out of the XML, so the procedure receives no element for them.
            if (lot != Guid.Empty)
                Utils.AddNode(root, "ID_LOT_GLOBAL", lot);

            // if price date should be overridden (not empty and within range)
            if (SqlDateTime.MinValue.Value < priceDate && priceDate < SqlDateTime.MaxValue.Value)
                Utils.AddNode(root, "PRICE_DATE", priceDate);

            if (priceListType != Guid.Empty)
                Utils.AddNode(root, "ID_PRICE_LIST_TYPE", priceListType);

            // read price
            var ds = new DataSet();

            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_PRICE_LIST_TYPE_GET_PRICE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@XMLPARAM", SqlDbType.NText).Value = doc.InnerXml;

                    // Fill opens the closed connection itself and closes it again after loading
                    // the result tables.
                    using (var adapter = new SqlDataAdapter(cmd.SqlCommand))
                    {
                        adapter.Fill(ds);
                    }
                }
            }

            var loader = new SqlLoader<LotPrice>();
            var result = loader.GetList(ds.Tables[0]);

            // Only a single row counts as the price; zero or several rows give null, so two
            // matching rows return null rather than the first one.
            if (result != null && result.Count == 1)
                return result[0];

            return null;
        }

    }
}
