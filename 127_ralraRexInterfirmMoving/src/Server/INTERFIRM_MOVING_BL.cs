using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Бизнес-логика перемещения товаров между юр. лицами: загрузка, сохранение и пометка на
    /// удаление (то, что вызывает обработка заказов интернет-магазина).
    /// </summary>
    public class INTERFIRM_MOVING_BL
    {
        DataService_BL dataService;

        public INTERFIRM_MOVING_BL()
        {
            dataService = new DataService_BL();
        }

        /// <summary>
        /// Загружает перемещение с его строками: таблица 0 — заголовок, таблица 1 — строки.
        /// </summary>
        public INTERFIRM_MOVING Load(Guid id, bool viewOnly)
        {
            DataSet dataSet = CustomDataService.ExecStoredProc("USP_INTERFIRM_MOVING_LOAD",
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, id),
                CustomDataService.CreateSqlParameter("@VIEW_ONLY", SqlDbType.Bit, viewOnly)).AsDataSet();
            INTERFIRM_MOVING item = new SqlLoaderEx<INTERFIRM_MOVING>().LoadItem(dataSet.Tables[0]);
            List<INTERFIRM_MOVING_ITEM> list = new SqlLoaderEx<INTERFIRM_MOVING_ITEM>().GetList(dataSet.Tables[1]);
            item.Items.AddRange(list);
            return item;
        }

        /// <summary>
        /// Помечает перемещение на удаление.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            CustomDataService.ExecStoredProc("USP_INTERFIRM_MOVING_DELETE",
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
        }

        /// <summary>
        /// Сохраняет перемещение со строками одним XML-документом.
        /// </summary>
        public void Save(INTERFIRM_MOVING item)
        {
            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();
                Save(item, connection, null);
            }
        }

        /// <summary>
        /// Сохраняет перемещение в соединении и транзакции вызывающего.
        /// </summary>
        public void Save(INTERFIRM_MOVING item, SqlConnection connection, SqlTransaction transaction)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode node = Utils.AddNode(xmlDocument, "XML", null);
            XmlNode subNode = Utils.AddNode(node, "INTERFIRM_MOVING", null);
            item.ToXml(subNode);

            SqlCommand command = new SqlCommand("USP_INTERFIRM_MOVING_SAVE", connection, transaction);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xmlDocument.InnerXml;
            command.ExecuteNonQuery();
        }
    }
}
