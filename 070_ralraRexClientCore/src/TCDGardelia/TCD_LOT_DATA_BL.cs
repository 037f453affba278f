/*
 * Database logic for lot data. It stores an STU code for a goods item through a stored procedure.
 * It also validates a list of TCD_LOT_DATA items by sending them as XML to
 * USP_CHECK_ERROR_INVENTORY_GOODS_GARDELIA and copying ERROR and ERROR_NUM back onto matching
 * items. DataService_BL supplies both command execution and the connection string, and SqlLoader
 * maps the returned table to items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.Client.Core.TCD.Gardelia;
using ralraRex.CommonEx.DataAccess;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.TCDGardelia
{
    /// <summary>
    /// класс БЛ для работы с данными
    /// </summary>
    public class TCD_LOT_DATA_BL
    {
        /// <summary>
        /// Сервис работы с БД
        /// </summary>
        private DataService_BL dataService;

        /// <summary>
        /// лоадер
        /// </summary>
        private SqlLoader<TCD_LOT_DATA> loader;

        public TCD_LOT_DATA_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<TCD_LOT_DATA>();
        }

        /// <summary>
        /// Добавление кода СТУ в базу
        /// </summary>
        public void AddSTUCode(long idGoods,string STUCode)
        {
            // The code is embedded in a string literal, so single quotes are doubled, e.g. O'K is
            // sent as 'O''K', and a null code is sent as an empty string.
            dataService.Execute(String.Format("EXEC USP_ADD_STU_CODE {0}, '{1}'",idGoods,(STUCode ?? String.Empty).Replace("'", "''")));
        }

        /// <summary>
        /// проверка входящих данных в бд
        /// </summary>
        public void CheckError(List<TCD_LOT_DATA> list)
        {
            // Each item writes itself under its own ITEM node inside one XML root, and the whole
            // document is passed as NText.
            XmlDocument requestDocument = new XmlDocument();

            XmlNode xmlListNode = Utils.AddNode(requestDocument, "XML");

            foreach (TCD_LOT_DATA item in list)
            {
                XmlNode xmlNode = Utils.AddNode(xmlListNode, "ITEM");
                item.ToXml(xmlNode);
            }

            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {

                using (SqlCommand command = new SqlCommand("USP_CHECK_ERROR_INVENTORY_GOODS_GARDELIA", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@XMLDATA",SqlDbType.NText).Value = requestDocument.InnerXml;

                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        DataSet dataSet = new DataSet();
                        adapter.Fill(dataSet);

                        if (dataSet.Tables.Count > 0)
                        {
                            // Only the first result set is read. If the procedure returns none, or
                            // the loader yields null, every item keeps its existing ERROR values.
                            List<TCD_LOT_DATA> listFromDB = loader.GetList(dataSet.Tables[0]);

                            if (listFromDB != null)
                            {
                                foreach (TCD_LOT_DATA item in list)
                                {
                                    foreach (TCD_LOT_DATA itemDB in listFromDB)
                                    {
                                        // Matching relies on TCD_LOT_DATA.Equals. The first match
                                        // wins, and items with no match stay unchanged. The nested
                                        // loops make the cost the list size times the result size.
                                        if (item.Equals(itemDB))
                                        {
                                            item.ERROR = itemDB.ERROR;
                                            item.ERROR_NUM = itemDB.ERROR_NUM;
                                            break;
                                        }
                                    }                                    
                                }
                            }

                        }
                    }
                }
            }
        }
    }
}
