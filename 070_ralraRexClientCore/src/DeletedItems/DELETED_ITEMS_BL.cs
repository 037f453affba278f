using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.Client.Core.DeletedItems
{
    /// <summary>
    /// Бизнес логика для удаленных объектов
    /// </summary>
	public class DELETED_ITEMS_BL
    {
        /// <summary>
        /// Класс с методами БД
        /// </summary>
        DataService_BL bl = new DataService_BL();

        /// <summary>
        /// Загрузчик документов
        /// </summary>
        SqlLoader<DELETED_DOCUMENT> docLoader = new SqlLoader<DELETED_DOCUMENT>();

        /// <summary>
        /// Загрузчик справочников
        /// </summary>
        SqlLoader<DELETED_DICT> dictLoader = new SqlLoader<DELETED_DICT>();

        /// <summary>
        /// Метод получения данных в локальной базе по удаленным документам и справочникам
        /// </summary>
        /// <param name="docList">удаляемые документы (результат)</param>
        /// <param name="dictList">удаляемые справочники (результат)</param>
        public void GetDeleted(out List<DELETED_DOCUMENT> docList, out List<DELETED_DICT> dictList)
        {
            docList = new List<DELETED_DOCUMENT>();
            dictList = new List<DELETED_DICT>();

            // The procedure returns documents in the first result set and reference entries in the
            // second; missing sets leave the matching list empty.
            var tables = bl.Execute("EXEC UTL_GET_DELETED");
            if (tables.Tables.Count > 0)
            {
                docList = docLoader.GetList(tables.Tables[0]);
            }
            if (tables.Tables.Count > 1)
            {
                dictList = dictLoader.GetList(tables.Tables[1]);
            }
        }

        /// <summary>
        /// Метод очистки выбранных объектов
        /// </summary>
        /// <param name="docList">список документов для удаления</param>
        /// <param name="dictList">список справочников для удаления</param>
        public void ClearDeleted(List<DELETED_DOCUMENT> docList, List<DELETED_DICT> dictList)
        {
            // Both lists must be non-null; empty lists still send a document with empty DOCUMENTS
            // and DICTS nodes.
            var doc = GetDocument(docList, dictList);
            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                // With this set to false, server errors are raised as exceptions, not delivered
                // through InfoMessage.
                conn.FireInfoMessageEventOnUserErrors = false;
                conn.InfoMessage += new SqlInfoMessageEventHandler(OnInfoMessage);
                var cmd = new SqlCommandEx("UTL_CLEAR_DELETED", conn);
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				// The whole selection goes to the procedure in a single XML parameter, in the
				// layout built by GetDocument.
				cmd.Parameters.Add(new SqlParameter("@XMLDATA", System.Data.SqlDbType.NText)).Value = doc.InnerXml;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Событие возвращения сообщения от сервера SQL
        /// </summary>
        public event SqlInfoMessageEventHandler InfoMessage;
        /// <summary>
        /// Forwards server messages, such as PRINT output, to subscribers with this object as
        /// sender.
        /// </summary>
        private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            if (InfoMessage != null)
            {
                InfoMessage(this, e);
            }
        }

        /// <summary>
        /// Получение документа
        /// </summary>
        /// <param name="docList">список документов</param>
        /// <param name="dictList">список справочников</param>
        /// <returns>XML документ</returns>
        private XmlDocument GetDocument(List<DELETED_DOCUMENT> docList, List<DELETED_DICT> dictList)
        {
            var result = new XmlDocument();
            var root = Utils.AddNode(result, "XML");
            var docsNode = Utils.AddNode(root, "DOCUMENTS");
            var dictsNode = Utils.AddNode(root, "DICTS");
            foreach (var doc in docList)
            {
                doc.ToXml(docsNode);
            }
            foreach (var dict in dictList)
            {
                dict.ToXml(dictsNode);
            }
            return result;
        }
    }
}
