/*
 * Reads and writes users, roles, role links and permissions as SQL text run through IDataService,
 * with every value passed as a MetaParameter. Rows and FirstRow return the first result table as
 * rows, or an empty collection when nothing comes back. Exec runs statements and ignores their
 * result. Lookups by id parse the id text first and return null on bad input, while deletes and
 * state changes convert it with Utils.GetGuid. Permission catalogs are the rows of the FOLDER
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Security
{
    /// <summary>
    /// Пользователи, роли и права в базе данных: META_USER, META_ROLE, META_USER2ROLE,
    /// META_PERMISSION; каталоги прав - папки FOLDER.
    /// </summary>
    public class SqlSecurityProvider : ISecurityProvider
    {
        /// <summary>
        /// Every query of the class runs through this service; it is never null after construction.
        /// </summary>
        private readonly IDataService dataService;

        /// <summary>
        /// База, с которой работает программа.
        /// </summary>
        public SqlSecurityProvider()
            : this(new DataService_BL())
        {
        }

        public SqlSecurityProvider(string connectionString)
            : this(new DataService_BL(connectionString))
        {
        }

        public SqlSecurityProvider(IDataService dataService)
        {
            if (dataService == null)
                throw new ArgumentNullException("dataService");
            this.dataService = dataService;
        }

        public IDataService DataService
        {
            get { return dataService; }
        }

        #region Пользователи

        /// <summary>
        /// With withBlocked false, only rows with no DATE_DELETED are returned. Both cases are
        /// sorted by NAME.
        /// </summary>
        public List<User> UserList(bool withBlocked)
        {
            string query = "SELECT * FROM META_USER" +
                (withBlocked ? string.Empty : " WHERE DATE_DELETED IS NULL") + " ORDER BY NAME";
            List<User> list = new List<User>();
            foreach (DataRow row in Rows(query))
                list.Add(new User(row));
            return list;
        }

        /// <summary>
        /// Text that is not a Guid returns null without querying; for example, "abc" gives null.
        /// </summary>
        public User UserLoad(string idUser)
        {
            Guid id;
            if (!Guid.TryParse(idUser, out id))
                return null;
            DataRow row = FirstRow("SELECT * FROM META_USER WHERE ID_USER = @ID_USER", Param("@ID_USER", EDbType.Guid, id));
            return row == null ? null : new User(row);
        }

        /// <summary>
        /// A null name is searched as an empty string. If several rows match, the first one wins.
        /// </summary>
        public User UserLoadByName(string name)
        {
            DataRow row = FirstRow("SELECT * FROM META_USER WHERE NAME = @NAME", Param("@NAME", EDbType.String, name ?? string.Empty));
            return row == null ? null : new User(row);
        }

        public void UserDelete(string idUser)
        {
            // The user's role links are deleted before the user, in one batch that shares the same
            // parameter.
            Exec(@"DELETE FROM META_USER2ROLE WHERE ID_USER = @ID_USER
DELETE FROM META_USER WHERE ID_USER = @ID_USER", Param("@ID_USER", EDbType.Guid, Utils.GetGuid(idUser)));
        }

        public void UserEnable(string idUser)
        {
            // Clearing DATE_DELETED unblocks the user; UserDisable below sets it to the server's
            // current time instead. Both update DATE_MODIFIED.
            Exec("UPDATE META_USER SET DATE_DELETED = NULL, DATE_MODIFIED = GETDATE() WHERE ID_USER = @ID_USER",
                Param("@ID_USER", EDbType.Guid, Utils.GetGuid(idUser)));
        }

        public void UserDisable(string idUser)
        {
            Exec("UPDATE META_USER SET DATE_DELETED = GETDATE(), DATE_MODIFIED = GETDATE() WHERE ID_USER = @ID_USER",
                Param("@ID_USER", EDbType.Guid, Utils.GetGuid(idUser)));
        }

        public void UserSetPassword(string idUser, string password)
        {
            // The user is loaded first so that the hash uses the stored name, which is how Login
            // checks it. An unknown id throws before anything is written.
            User user = UserLoad(idUser);
            if (user == null)
                throw new InvalidOperationException(string.Format("Пользователь {0} не найден", idUser));
            // The WHERE clause uses the loaded user's Id_user_global, and PASSWORD_CHANGED records
            // the time of the change.
            Exec(@"UPDATE META_USER SET PASSWORD_HASH = @PASSWORD_HASH, PASSWORD_CHANGED = GETDATE(),
    DATE_MODIFIED = GETDATE() WHERE ID_USER = @ID_USER",
                Param("@PASSWORD_HASH", EDbType.String, User.PasswordHash(user.Name, password)),
                Param("@ID_USER", EDbType.Guid, user.Id_user_global));
        }

        #endregion

        #region Роли

        public List<Role> RoleList()
        {
            List<Role> list = new List<Role>();
            foreach (DataRow row in Rows("SELECT * FROM META_ROLE ORDER BY NAME"))
                list.Add(new Role(row));
            return list;
        }

        public Role RoleLoad(string idRole)
        {
            Guid id;
            // Same rule as UserLoad: text that is not a Guid gives null without a query.
            if (!Guid.TryParse(idRole, out id))
                return null;
            DataRow row = FirstRow("SELECT * FROM META_ROLE WHERE ID_ROLE = @ID_ROLE", Param("@ID_ROLE", EDbType.Guid, id));
            return row == null ? null : new Role(row);
        }

        public void RoleDelete(string idRole)
        {
            Guid id = Utils.GetGuid(idRole);
            // META_PERMISSION keeps the role id as text, so it gets the Guid's default string
            // form, while the links and the role itself are matched by the Guid parameter.
            // Dependent rows are deleted before the role.
            Exec(@"DELETE FROM META_PERMISSION WHERE ID_ROLE = @ID_ROLE_TEXT
DELETE FROM META_USER2ROLE WHERE ID_ROLE = @ID_ROLE
DELETE FROM META_ROLE WHERE ID_ROLE = @ID_ROLE",
                Param("@ID_ROLE_TEXT", EDbType.String, id.ToString()),
                Param("@ID_ROLE", EDbType.Guid, id));
        }

        public List<User2Role> User2RoleByUser(Guid idUser)
        {
            List<User2Role> list = new List<User2Role>();
            foreach (DataRow row in Rows("SELECT * FROM META_USER2ROLE WHERE ID_USER = @ID_USER",
                Param("@ID_USER", EDbType.Guid, idUser)))
                list.Add(new User2Role(row));
            return list;
        }

        #endregion

        #region Права

        /// <summary>
        /// A null plugin id is searched as an empty string.
        /// </summary>
        public List<Permission> PermissionsLoad(string idPlugin)
        {
            List<Permission> list = new List<Permission>();
            foreach (DataRow row in Rows("SELECT * FROM META_PERMISSION WHERE ID_PLUGIN = @ID_PLUGIN",
                Param("@ID_PLUGIN", EDbType.String, idPlugin ?? string.Empty)))
                list.Add(new Permission(row));
            return list;
        }

        public List<Permission> PermissionsLoadByRoles(IEnumerable<string> idRoles)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            StringBuilder names = new StringBuilder();
            foreach (string idRole in idRoles)
            {
                string name = "@ID_ROLE" + parameters.Count;
                names.Append(names.Length == 0 ? name : ", " + name);
                parameters.Add(Param(name, EDbType.String, idRole));
            }
            List<Permission> list = new List<Permission>();
            if (parameters.Count == 0)
                return list;
            string query = string.Format("SELECT * FROM META_PERMISSION WHERE VALUE > 0 AND ID_ROLE IN ({0})", names);
            foreach (DataRow row in Rows(query, parameters.ToArray()))
                list.Add(new Permission(row));
            return list;
        }

        /// <summary>
        /// Replaces all permissions of the plugin with the ROW elements of the XML, in a single
        /// batch framed by BEGIN TRAN and COMMIT TRAN: one delete, then one insert per row. With no
        /// ROW elements the batch only deletes. Malformed XML throws in LoadXml before any SQL
        /// runs.
        /// </summary>
        public void SavePermissions(string idPlugin, string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(Param("@ID_PLUGIN", EDbType.String, idPlugin));
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("BEGIN TRAN");
            sql.AppendLine("DELETE FROM META_PERMISSION WHERE ID_PLUGIN = @ID_PLUGIN");
            int n = 0;
            foreach (XmlNode rowNode in doc.DocumentElement.SelectNodes("ROW"))
            {
                Permission permission = Permission.FromXml(rowNode);
                sql.AppendFormat(@"INSERT INTO META_PERMISSION (ID_PERMISSION, ID_PLUGIN, ID_CATALOG, ID_ROLE, ID_ACTION, VALUE)
VALUES (NEWID(), @ID_PLUGIN, @ID_CATALOG{0}, @ID_ROLE{0}, @ID_ACTION{0}, @VALUE{0})", n);
                sql.AppendLine();
                // Row n uses @ID_CATALOGn and the matching parameters, so the second row uses
                // @ID_CATALOG1. A missing catalog is stored as "0".
                parameters.Add(Param("@ID_CATALOG" + n, EDbType.String, permission.Id_catalog ?? "0"));
                parameters.Add(Param("@ID_ROLE" + n, EDbType.String, permission.Id_role));
                parameters.Add(Param("@ID_ACTION" + n, EDbType.String, permission.Id_action));
                parameters.Add(Param("@VALUE" + n, EDbType.Integer, permission.Value));
                n++;
            }
            sql.AppendLine("COMMIT TRAN");
            Exec(sql.ToString(), parameters.ToArray());
        }

        /// <summary>
        /// Every folder is returned whatever the plugin; idPlugin is only copied onto each node.
        /// </summary>
        public List<CatalogNode> CatalogList(string idPlugin)
        {
            List<CatalogNode> list = new List<CatalogNode>();
            foreach (DataRow row in Rows("SELECT ID_FOLDER, ID_PARENT_FOLDER, NAME FROM FOLDER ORDER BY NAME"))
            {
                CatalogNode node = new CatalogNode();
                node.Id_catalog = row.GetString("ID_FOLDER");
                node.Id_parent = row.GetString("ID_PARENT_FOLDER");
                node.Name = row.GetString("NAME");
                node.Id_plugin = idPlugin;
                list.Add(node);
            }
            return list;
        }

        #endregion

        #region Запросы

        private static MetaParameter Param(string name, EDbType type, object value)
        {
            MetaParameter parameter = new MetaParameter();
            parameter.Name = name;
            parameter.Type = type;
            // null becomes DBNull.Value, so the parameter is sent as SQL NULL.
            parameter.Value2 = value ?? DBNull.Value;
            return parameter;
        }

        private DataRowCollection Rows(string query, params MetaParameter[] parameters)
        {
            // A null result, or one with no tables, yields the rows of a new empty table, so
            // callers can always enumerate. Only the first table is used.
            DataSet ds = dataService.Execute(query, new List<MetaParameter>(parameters));
            if (ds == null || ds.Tables.Count == 0)
                return new DataTable().Rows;
            return ds.Tables[0].Rows;
        }

        private DataRow FirstRow(string query, params MetaParameter[] parameters)
        {
            DataRowCollection rows = Rows(query, parameters);
            // Returns the first row, or null when there are no rows.
            return rows.Count == 0 ? null : rows[0];
        }

        private void Exec(string query, params MetaParameter[] parameters)
        {
            // The returned DataSet is discarded.
            dataService.Execute(query, new List<MetaParameter>(parameters));
        }

        #endregion
    }
}
