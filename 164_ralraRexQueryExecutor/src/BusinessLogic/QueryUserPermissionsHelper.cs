using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.QueryExecutor.BusinessObject;

namespace ralraRex.QueryExecutor.BusinessLogic
{
    /// <summary>
    /// Помощник для разрешения действий над запросом пользователю
    /// </summary>
    public class QueryUserPermissionsHelper
    {
        /// <summary>
        /// Ограничения прав для запросов на основе ролей, в которые входит данный пользователь
        /// </summary>
        private Dictionary<Guid, QueryLogMode> _queryPermissions;

        /// <summary>
        /// Бизнес-уровень для запросов
        /// </summary>
        private readonly QUERY_BL _queryBl;

        /// <summary>
        /// Признак того, что текущий пользователь является администратором
        /// </summary>
        private bool _isAdmin;

        /// <summary>
        /// Идентификатор пользователя, для которого определять права доступа
        /// </summary>
        private readonly Guid _userId;

        /// <summary>
        /// Инициализирует новый объект для проверки прав пользователя
        /// </summary>
        public QueryUserPermissionsHelper() : 
            this(SecurityContextEx.Context.User.Id_user_global)
        {
            
        }

        /// <summary>
        /// Инициализирует новый объект для проверки прав пользователя с указанным идентификатором
        /// </summary>
        public QueryUserPermissionsHelper(Guid userId)
        {
            // The business object must exist before RefreshPermissions runs, because that call
            // loads rights through it.
            _queryBl = new QUERY_BL();
            _userId = userId;
            RefreshPermissions();
        }
        /// <summary>
        /// Заново загружает права пользователя
        /// </summary>
        public void RefreshPermissions()
        {
            // Rights are read once here and cached; changes made to roles later are seen only
            // after another call to this method.
            _queryPermissions = _queryBl.LoadUserPermissions(_userId);
            // Administrator rights need both the admin flag of the current security context and a
            // center database; on any other database an admin is checked against roles like any
            // user. The admin flag comes from the logged-in user even when the helper was built
            // for another userId.
            _isAdmin = SecurityContextEx.Context.User.Is_admin && _queryBl.IsCenter();
        }

        /// <summary>
        /// Возвращает признак того, что текущий пользователь является администратор
        /// </summary>
        public bool IsAdmin { get { return _isAdmin; }}

        /// <summary>
        /// Возвращает признак того, что текущий пользователь может сохранять запросы
        /// </summary>
        public bool AllowedSave(QUERY query)
        {
            // A null query is never allowed, so callers need no null check of their own.
            return query != null && Allowed(query.ID_QUERY_GLOBAL, QueryLogMode.Save);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может сохранять запросы
        /// </summary>
        public bool AllowedSave(QueryWrapper query)
        {
            // A wrapper without an inner query is refused the same way as a null wrapper.
            return query != null && query.Query != null && Allowed(query.Query.ID_QUERY_GLOBAL, QueryLogMode.Save);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может сохранять запросы
        /// </summary>
        public bool AllowedSave(Guid queryId)
        {
            return Allowed(queryId, QueryLogMode.Save);
        }

        /// <summary>
        /// Возвращает признак того, что текущий пользователь может проводить запросы
        /// </summary>
        public bool AllowedProc(QUERY query)
        {
            return query != null && Allowed(query.ID_QUERY_GLOBAL, QueryLogMode.Proc);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может проводить запросы
        /// </summary>
        public bool AllowedProc(QueryWrapper query)
        {
            return query != null && query.Query != null && Allowed(query.Query.ID_QUERY_GLOBAL, QueryLogMode.Proc);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может проводить запросы
        /// </summary>
        public bool AllowedProc(Guid queryId)
        {
            return Allowed(queryId, QueryLogMode.Proc);
        }
        
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может отменять проведения запросов
        /// </summary>
        public bool AllowedUnproc(QUERY query)
        {
            return query != null && Allowed(query.ID_QUERY_GLOBAL, QueryLogMode.Unproc);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может отменять проведения запросов
        /// </summary>
        public bool AllowedUnproc(QueryWrapper query)
        {
            return query != null && query.Query != null && Allowed(query.Query.ID_QUERY_GLOBAL, QueryLogMode.Unproc);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может отменять проведения запросов
        /// </summary>
        public bool AllowedUnproc(Guid queryId)
        {
            return Allowed(queryId, QueryLogMode.Unproc);
        }

        /// <summary>
        /// Возвращает признак того, что текущий пользователь может удалять запросы
        /// </summary>
        public bool AllowedDel(QUERY query)
        {
            return query != null && Allowed(query.ID_QUERY_GLOBAL, QueryLogMode.Del);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может удалять запросы
        /// </summary>
        public bool AllowedDel(QueryWrapper query)
        {
            return query != null && query.Query != null && Allowed(query.Query.ID_QUERY_GLOBAL, QueryLogMode.Del);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может удалять запросы
        /// </summary>
        public bool AllowedDel(Guid queryId)
        {
            return Allowed(queryId, QueryLogMode.Del);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может выполнять запросы
        /// </summary>
        public bool AllowedExec(QUERY query)
        {
            return query != null && Allowed(query.ID_QUERY_GLOBAL, QueryLogMode.Exec);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может выполнять запросы
        /// </summary>
        public bool AllowedExec(QueryWrapper query)
        {
            return query != null && query.Query != null && Allowed(query.Query.ID_QUERY_GLOBAL, QueryLogMode.Exec);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь может выполнять запросы
        /// </summary>
        public bool AllowedExec(Guid queryId)
        {
            return Allowed(queryId, QueryLogMode.Exec);
        }

        /// <summary>
        /// Возвращает признак того, что текущий пользователь имеет указанные права
        /// </summary>
        public bool Allowed(QUERY query, QueryLogMode mode)
        {
            return query != null && Allowed(query.ID_QUERY_GLOBAL, mode);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь имеет указанные права
        /// </summary>
        public bool Allowed(QueryWrapper query, QueryLogMode mode)
        {
            return query != null && query.Query != null && Allowed(query.Query.ID_QUERY_GLOBAL, mode);
        }
        /// <summary>
        /// Возвращает признак того, что текущий пользователь имеет указанные права
        /// </summary>
        public bool Allowed(Guid queryId, QueryLogMode mode)
        {
            // Admins pass every check. For everyone else the query must be in the dictionary and
            // every bit of mode must be set: if the stored rights are Save|Exec, asking for
            // Save|Del fails because Del is missing. An unknown queryId, including Guid.Empty, is
            // refused.
            return _isAdmin || _queryPermissions.ContainsKey(queryId) && (_queryPermissions[queryId] & mode) == mode;
        }
    }
}
