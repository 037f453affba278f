using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.QueryExecutor.BusinessObject;
using Role = ralraRex.QueryExecutor.BusinessObject.Role;

namespace ralraRex.QueryExecutor.BusinessLogic
{
    /// <summary>
    /// Обеспечивает хранение и обработку данных о запросе на стороне сервера
    /// </summary>
    public class QUERY_BL : ServerComponent
    {
        /// <summary>
        /// Загрузчик прав доступа
        /// </summary>
        private SqlLoader<Role> _permissionsLoader;

        /// <summary>
        /// Загрузчик журнала запроса
        /// </summary>
        private SqlLoader<QUERY_LOG> _logLoader;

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
        private SqlLoader<QUERY> _loader;

        /// <summary>
        /// Загрузчик
        /// </summary>
        private SqlLoader<QUERY> Loader
        {
            get { return _loader ?? (_loader = new SqlLoader<QUERY>(DataService)); }
        }

        /// <summary>
        /// Загрузчик прав доступа
        /// </summary>
        private SqlLoader<Role> PermissionsLoader
        {
            get { return _permissionsLoader ?? (_permissionsLoader = new SqlLoader<Role>(DataService)); }
        }

        /// <summary>
        /// Загрузчик журнала запроса
        /// </summary>
        private SqlLoader<QUERY_LOG> LogLoader
        {
            get { return _logLoader ?? (_logLoader = new SqlLoader<QUERY_LOG>(DataService)); }
        }


        /// <summary>
        /// Выполняет загрузку указанного запроса
        /// </summary>
        /// <param name="itemId">Идентификатор запроса для загрузки</param>
        public QUERY Load(Guid itemId)
        {
            // An empty id is passed as NULL. The first result set holds the query, the second its
            // log and the third its role rights; missing sets are skipped.
            var data = DataService.Execute(string.Format(@"EXEC USP_QUERY_LOAD {0}",
                                          itemId != Guid.Empty ? string.Format("'{0}'", itemId) : "NULL"));
            if (data == null || data.Tables.Count < 1 || data.Tables[0].Rows.Count < 1)
                return null;
            // Only the first row is used when several come back.
            var result = Loader.GetList(data.Tables[0])[0];
            if (data.Tables.Count > 1 && data.Tables[1].Rows.Count > 0)
                result.Items.AddRange(LogLoader.GetList(data.Tables[1]));
            if (data.Tables.Count > 2 && data.Tables[2].Rows.Count > 0)
                result.Permissions.AddRange(PermissionsLoader.GetList(data.Tables[2]));
            return result;
        }

        /// <summary>
        /// Возвращает права доступа для указанного запроса
        /// </summary>
        /// <param name="queryId">Идентификатор запроса</param>
        public List<Role> LoadRolePermissions(Guid queryId)
        {
            var data = DataService.Execute(string.Format(@"EXEC USP_QUERY_PERMISSIONS_LOAD '{0}'", queryId));
            // No result or no rows gives an empty list, never null.
            return data == null || data.Tables.Count < 1 || data.Tables[0].Rows.Count < 1
                       ? new List<Role>()
                       : PermissionsLoader.GetList(data.Tables[0]);
        }
        
        /// <summary>
        /// Возвращает права доступа для всех запросов текущего пользователя
        /// </summary>
        public Dictionary<Guid, QueryLogMode> LoadUserPermissions()
        {
            return LoadUserPermissions(SecurityContextEx.Context.User.Id_user_global);
        }


        /// <summary>
        /// Возвращает права доступа для всех запросов указанного пользователя
        /// </summary>
        public Dictionary<Guid, QueryLogMode> LoadUserPermissions(Guid userId)
        {
            // One query may appear in several rows, once per role. Their action bits are OR-ed
            // together, so the user gets the union of all role rights: Save from one role plus
            // Exec from another gives Save|Exec.
            var data = DataService.Execute(string.Format(@"EXEC USP_USER_PERMISSIONS_LOAD '{0}'", userId));
            var result = new Dictionary<Guid, QueryLogMode>();

            if (data == null || data.Tables.Count < 1 || data.Tables[0].Rows.Count < 1)
            {
                return result;
            }
            var loadResult = PermissionsLoader.GetList(data.Tables[0]);
            foreach (var permission in loadResult)
            {
                if (!result.ContainsKey(permission.ID_DOCUMENT))
                    result.Add(permission.ID_DOCUMENT, (QueryLogMode)permission.ACTIONS);
                else
                    result[permission.ID_DOCUMENT] |= (QueryLogMode)permission.ACTIONS;
            }
            return result;
        }

        /// <summary>
        /// Возвращает список запросов.
        /// Если <paramref name="filter"/> не равно <c>null</c>, то
        /// фильтрует результат по полям "Краткое описание" и "Комментарий"
        /// по указанному шаблону. Шаблон может содержать символы "*" и "?".
        /// </summary>
        public List<QUERY> List(Guid groupId, string filter)
        {
            using (var conn = new SqlConnection(DataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_QUERY_LIST", conn))
            {
                // This procedure gets the short user id, while the save procedures get the global
                // one.
                cmd.AddParameterIn("@ID_USER", SqlDbType.VarChar, SecurityContextEx.Context.User.Id_user);
                cmd.AddParameterIn("@ID_QUERY_GROUP_GLOBAL", SqlDbType.UniqueIdentifier, groupId);
                cmd.AddParameterIn("@FILTER", SqlDbType.NVarChar, filter);
                cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
                var adapter = new SqlDataAdapter(cmd.SqlCommand);
                var data = new DataSet();
                conn.Open();
                adapter.Fill(data);
                if (data.Tables.Count < 1 || data.Tables[0].Rows.Count < 1)
                    return new List<QUERY>();
                return Loader.GetList(data.Tables[0]);
            }
        }

        /// <summary>
        /// Выполняет удаление объекта.
        /// </summary>
        /// <param name="itemId">Идентификатор объекта для удаления.</param>
        public void Remove(Guid itemId)
        {
            // Unlike Delete, no user id is passed here.
            DataService.Execute(string.Format(@"EXEC USP_QUERY_REMOVE '{0}'", itemId));
        }

        /// <summary>
        /// Выполняет удаление объекта.
        /// </summary>
        /// <param name="itemId">Идентификатор объекта для удаления.</param>
        public void Delete(Guid itemId)
        {
            DataService.Execute(string.Format(@"EXEC USP_QUERY_DELETE '{0}', '{1}'", itemId, 
                SecurityContextEx.Context.User.Id_user));
        }

        /// <summary>
        /// Выполняет восстановление объекта.
        /// </summary>
        /// <param name="itemId">Идентификатор объекта для восстановления.</param>
        public void Restore(Guid itemId)
        {
            DataService.Execute(string.Format(@"EXEC USP_QUERY_RESTORE '{0}', '{1}'", itemId, 
                SecurityContextEx.Context.User.Id_user));
        }

        /// <summary>
        /// Выполняет проведение объекта.
        /// </summary>
        /// <param name="itemId">Идентификатор объекта для проведения.</param>
        public void Proc(Guid itemId)
        {
            DataService.Execute(string.Format(@"EXEC USP_QUERY_PROC '{0}', '{1}'", itemId, 
                SecurityContextEx.Context.User.Id_user));
        }

        /// <summary>
        /// Выполняет отмену проведения объекта.
        /// </summary>
        /// <param name="itemId">Идентификатор объекта для отмены проведения.</param>
        public void Unproc(Guid itemId)
        {
            DataService.Execute(string.Format(@"EXEC USP_QUERY_UNPROC '{0}', '{1}'", itemId, 
                SecurityContextEx.Context.User.Id_user));
        }

        /// <summary>
        /// Выполняет перенос объекта в указанную группу
        /// </summary>
        /// <param name="groupId">Группа для переноса</param>
        /// <param name="queryId">Идентификатор объекта для переноса</param>
        public void ChangeGroup(Guid groupId, Guid queryId)
        {
            DataService.Execute(string.Format(@"EXEC USP_QUERY_CHANGE_GROUP '{0}', '{1}', '{2}'", groupId, queryId,
                SecurityContextEx.Context.User.Id_user));
        }

        /// <summary>
        /// Проверяет, является ли текущая база ЦБД
        /// </summary>
        /// <returns>Результат проверки</returns>
        public bool IsCenter()
        {
            var ds = DataService.Execute("SELECT DBO.REPL_REPL_CONFIG_SELF_IS_CENTER()");
            // False if no row comes back, so a missing answer never grants central rights.
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && Utils.GetBool(ds.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// Выполняет сохранение прав доступа к запросу
        /// </summary>
        /// <param name="items">Сохраняемые права доступа</param>
        public void SavePermissions(IList<Role> items)
        {
            // All rights are sent in one XML document with one ROW element each, so they are saved
            // in one procedure call.
            var document = new XmlDocument();
            var xmp = Utils.AddNode(document, "XML");
            foreach (var role in items)
            {
                role.ToXml(Utils.AddNode(xmp, "ROW"));
            }
            using (var conn = new SqlConnection(DataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_QUERY_PERMISSIONS_SAVE", conn))
            {
                cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, document.InnerXml);
                cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Выполняет сохранение объекта
        /// </summary>
        public void Save(QueryWrapper item)
        {
            // The wrapper state is stored into the query before it is written.
            item.SaveState();
            Save(item.Query);
        }

        /// <summary>
        /// Выполняет сохранение объекта
        /// </summary>
        public void Save(QUERY item)
        {
            var document = new XmlDocument();
            var xmp = Utils.AddNode(document, "XML");
            item.ToXml(Utils.AddNode(xmp, "ROW"));
            using (var conn = new SqlConnection(DataService.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_QUERY_SAVE", conn))
            {
                cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                // The signature hash and the command body travel as separate binary parameters,
                // not inside the XML.
                cmd.AddParameterIn("@SIGNED_HASH", SqlDbType.Binary, item.SIGNED_HASH);
                cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, document.InnerXml);
                cmd.AddParameterIn("@COMMAND", SqlDbType.Image, item.COMMAND);
                cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
