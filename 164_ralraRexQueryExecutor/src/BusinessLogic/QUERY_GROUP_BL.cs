using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.QueryExecutor.BusinessObject;
using ralraRex.MetaData.Core.Interfaces;

namespace ralraRex.QueryExecutor.BusinessLogic
{
    /// <summary>
    /// Обеспечивает хранение и обработку данных о группе запросов на стороне сервера
    /// </summary>
    public class QUERY_GROUP_BL : ServerComponent
    {
        /// <summary>
        /// Объект доступа к данным
        /// </summary>
        private DataService_BL _dataService;
        
        /// <summary>
        /// Объект доступа к данным
        /// </summary>
        private DataService_BL DataService
        {
            get { return _dataService ?? (_dataService = new DataService_BL()); }
        }

        /// <summary>
        /// Загрузчик
        /// </summary>
        private SqlLoader<QUERY_GROUP> _loader;

        /// <summary>
        /// Загрузчик
        /// </summary>
        private SqlLoader<QUERY_GROUP> Loader
        {
            get { return _loader ?? (_loader = new SqlLoader<QUERY_GROUP>(DataService)); }
        }

        /// <summary>
        /// Возвращает список групп запросов
        /// </summary>
        /// <returns>Список групп запросов</returns>
        public List<QUERY_GROUP> List()
        {
            var data = DataService.Execute(@"EXEC USP_QUERY_GROUP_LIST");
            if (data == null || data.Tables.Count < 1 || data.Tables[0].Rows.Count < 1)
                return new List<QUERY_GROUP>();
            return Loader.GetList(data.Tables[0]);
        }

        /// <summary>
        /// Проверяет возможность удаления группы запросов.
        /// </summary>
        /// <returns>
        /// Сообщение, объясняющее отказ или <c>null</c> - удаление возможно.
        /// </returns>
        public string CheckCanDelete(Guid itemId)
        {
            // An empty result means the group can be deleted; otherwise the first cell holds the
            // reason for refusing.
            var data = DataService.Execute(string.Format(@"EXEC USP_QUERY_GROUP_CAN_DELETE '{0}'", itemId));
            if (data == null || data.Tables.Count < 1 || data.Tables[0].Rows.Count < 1)
                return null;
            return Utils.GetString(data.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// Выполняет сохранение записи.
        /// </summary>
        public void Save(IList<QUERY_GROUP> items)
        {
            // Every group in the list goes into one XML document, with one ROW element each.
            var document = new XmlDocument();
            var xmp = Utils.AddNode(document, "XML");
            foreach (var queryGroup in items)
            {
                queryGroup.ToXml(Utils.AddNode(xmp, "ROW"));
            }
            using (var conn = new SqlConnection(DataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_QUERY_GROUP_SAVE", conn))
            {
                // The modifier is the global id of the current user, taken at save time.
                cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, document.InnerXml);
                cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
