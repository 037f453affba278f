/*
 * Checks how a user's menu follows their roles. The constructor writes two plugins and an
 * interface with three menu items to a temp metadata file, then installs a store over that file as
 * AppManager.MetaStoreBl. It fills an in-memory security provider with three users, one role link
 * and two permissions, and Dispose restores the store and deletes the file. The test saves a
 * second interface only to an in-memory META_INTERFACE table and points the first user at it. It
 * swaps AppManager.LocalStoreBl while logging in and expects only the menu items the user's role
 * may open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Security;
using Xunit;

namespace ralraRex.MetaData.Client.Tests
{
    public class MenuByRoleTests : IDisposable
    {
        /// <summary>
        /// The action id carried by both permissions.
        /// </summary>
        private const string OpenAction = "2f205815-d00d-4f73-90ac-1051a76e7c2a";

        /// <summary>Users, roles and permissions kept in memory instead of the META_* tables.</summary>
        private class MemoryProvider : ISecurityProvider
        {
            public readonly List<User> Users = new List<User>();
            public readonly List<User2Role> Links = new List<User2Role>();
            public readonly List<Permission> Permissions = new List<Permission>();

            /// <summary>
            /// withBlocked is ignored, so the blocked user is listed too.
            /// </summary>
            public List<User> UserList(bool withBlocked) { return Users; }
            public User UserLoad(string idUser) { return Users.FirstOrDefault(u => u.Id_user == idUser); }
            public User UserLoadByName(string name) { return Users.FirstOrDefault(u => u.Name == name); }
            public void UserDelete(string idUser) { }
            public void UserEnable(string idUser) { }
            public void UserDisable(string idUser) { }
            public void UserSetPassword(string idUser, string password) { }
            public List<Role> RoleList() { return new List<Role>(); }
            public Role RoleLoad(string idRole) { return null; }
            public void RoleDelete(string idRole) { }
            public List<User2Role> User2RoleByUser(Guid idUser) { return Links.Where(l => l.Id_user == idUser.ToString()).ToList(); }
            public List<Permission> PermissionsLoad(string idPlugin) { return Permissions.Where(p => p.Id_plugin == idPlugin).ToList(); }
            /// <summary>
            /// The manager permission on the users plugin belongs to a role no user is linked to,
            /// so it grants nothing here.
            /// </summary>
            public List<Permission> PermissionsLoadByRoles(IEnumerable<string> idRoles) { return Permissions.Where(p => idRoles.Contains(p.Id_role)).ToList(); }
            public void SavePermissions(string idPlugin, string xml) { }
            public List<CatalogNode> CatalogList(string idPlugin) { return new List<CatalogNode>(); }
        }

        /// <summary>The META_INTERFACE table kept in memory: rows written by the store's save, read by its select.</summary>
        private class MemoryInterfaceTable : IDataService
        {
            private readonly DataTable table = new DataTable("META_INTERFACE");

            public MemoryInterfaceTable()
            {
                table.Columns.Add("ID_INTERFACE", typeof(Guid));
                table.Columns.Add("NAME");
                table.Columns.Add("XMLDATA");
            }

            public string ConnectionString { get { return null; } }
            /// <summary>
            /// Any query without parameters returns a copy of the whole table, whatever its text.
            /// </summary>
            public DataSet Execute(string query) { var ds = new DataSet(); ds.Tables.Add(table.Copy()); return ds; }
            public DataSet Execute(string query, List<MetaParameter> parameters)
            {
                // Every call with parameters appends a new row, never updating one. Values are
                // placed by position, so they land in ID_INTERFACE, NAME and XMLDATA in the order
                // the parameters come.
                table.Rows.Add(parameters.Select(p => p.Value2).ToArray());
                return new DataSet();
            }
            public object ExecuteScalar(string query) { return null; }
        }

        /// <summary>
        /// A separate file per test instance, removed in Dispose.
        /// </summary>
        private readonly string storeFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        private readonly MemoryProvider provider = new MemoryProvider();
        /// <summary>
        /// Captured when the test class is built so Dispose can put the shared static store back.
        /// </summary>
        private readonly MetaStoreXml_BL previousStore = AppManager.MetaStoreBl;
        private readonly string interfaceId = Guid.NewGuid().ToString();

        public MenuByRoleTests()
        {
            var store = new MetaStoreXml_BL(storeFile);
            store.Save(new MetaPlugin { Id = "plugin-invoice", Mnemocode = "INVOICE", Name = "Приходные накладные" });
            store.Save(new MetaPlugin { Id = "plugin-users", Mnemocode = "META_USER", Name = "Пользователи" });
            var ui = new MetaUserInterface { Id = interfaceId, Name = "Аптека" };
            ui.MenuItems.Add(new MetaAction { Text = "Накладные", PluginCode = "INVOICE" });
            ui.MenuItems.Add(new MetaAction { Text = "Пользователи", PluginCode = "META_USER" });
            ui.MenuItems.Add(new MetaActionAppMenu { Text = "О программе" });
            store.Save(ui);
            // A fresh store over the same file, so the interface is read back from what was saved.
            AppManager.MetaStoreBl = new MetaStoreXml_BL(storeFile);

            provider.Users.Add(NewUser("kassir", "1", false));
            provider.Users.Add(NewUser("admin", "2", true));
            var blocked = NewUser("old", "3", false);
            // Date_deleted is set on the user named old, the one the test treats as blocked.
            blocked.Date_deleted = new DateTime(2020, 1, 1);
            provider.Users.Add(blocked);
            // Only the first user, kassir, has a role: role-pharmacist.
            provider.Links.Add(new User2Role { Id_user = provider.Users[0].Id_user, Id_role = "role-pharmacist", Value = 1 });
            provider.Permissions.Add(new Permission { Id_plugin = "plugin-invoice", Id_catalog = "0", Id_role = "role-pharmacist", Id_action = OpenAction, Value = 1 });
            provider.Permissions.Add(new Permission { Id_plugin = "plugin-users", Id_catalog = "0", Id_role = "role-manager", Id_action = OpenAction, Value = 1 });
        }

        private User NewUser(string name, string password, bool admin)
        {
            Guid id = Guid.NewGuid();
            // The hash is built from name and password, and every user shares the file's interface
            // until a test changes it.
            return new User { Id_user = id.ToString(), Id_user_global = id, Name = name, Is_admin = admin, Id_interface = interfaceId, Password_hash = User.PasswordHash(name, password) };
        }

        public void Dispose()
        {
            AppManager.MetaStoreBl = previousStore;
            File.Delete(storeFile);
        }

        private static string[] VisibleMenu(ISecurityContext context)
        {
            // Texts of the visible items, in menu order.
            return context.UserInterface.MenuItems.Where(i => i.Visible).Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// A user's interface kept only in the database (META_INTERFACE, where the designer's local
        /// interfaces and the exchange put it), not in the metadata file, gives the user's menu.
        /// </summary>
        [Fact]
        public void AnInterfaceOnlyInTheDatabaseGivesTheUsersMenu()
        {
            var table = new MemoryInterfaceTable();
            var local = new MetaUserInterface { Id = Guid.NewGuid().ToString(), Name = "Аптека 2" };
            local.MenuItems.Add(new MetaAction { Text = "Накладные (база)", PluginCode = "INVOICE" });
            local.MenuItems.Add(new MetaAction { Text = "Пользователи (база)", PluginCode = "META_USER" });
            // Saved through one LocalMetaStore_BL and read through another over the same table.
            new LocalMetaStore_BL(table).Save(local);
            // Pointing the user at the database-only interface, so the file's interface no longer
            // builds this menu.
            provider.Users[0].Id_interface = local.Id;
            LocalMetaStore_BL previousLocal = AppManager.LocalStoreBl;
            AppManager.LocalStoreBl = new LocalMetaStore_BL(table);
            try
            {
                var context = new SqlSecurityContext(provider);
                context.Login("kassir", "1");

                // role-pharmacist may open only plugin-invoice (code INVOICE), so the users item
                // stays hidden.
                Assert.Equal(new[] { "Накладные (база)" }, VisibleMenu(context));
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the swapped store in
                // place.
                AppManager.LocalStoreBl = previousLocal;
            }
        }
    }
}
