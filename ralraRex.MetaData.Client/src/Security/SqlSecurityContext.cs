/*
 * Implements the security context on top of an ISecurityProvider. Login finds the user by name and
 * compares the stored hash. Assigning User loads the permissions of that user's active roles into
 * a cached list. TryPermission and the other checks then answer from that cache without querying
 * again: admins are always allowed, and with no user nothing is allowed. UserInterface loads the
 * user's menu and toolbar and hides entries whose plugin the user cannot open. The cache is
 * refreshed only when User is assigned again.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Security
{
    /// <summary>
    /// Контекст безопасности на пользователях и правах базы данных: вход по логину и паролю,
    /// права ролей пользователя, его меню без недоступных команд.
    /// </summary>
    public class SqlSecurityContext : ISecurityContext
    {
        /// <summary>Попыток ввести пароль за один вход.</summary>
        private const int LoginAttempts = 3;

        /// <summary>
        /// Every database read and write of this class goes through this provider. It is never null
        /// after construction.
        /// </summary>
        private readonly ISecurityProvider securityProvider;
        private User user;
        /// <summary>
        /// Permissions of the current user's roles. The whole list is replaced on each User
        /// assignment and is empty when there is no user.
        /// </summary>
        private List<Permission> permissions = new List<Permission>();

        /// <summary>
        /// Пользователи и права в базе, с которой работает программа.
        /// </summary>
        public SqlSecurityContext()
            : this(new SqlSecurityProvider())
        {
        }

        public SqlSecurityContext(string connectionString)
            : this(new SqlSecurityProvider(connectionString))
        {
        }

        /// <summary>
        /// A null provider throws immediately, so the other members never check it.
        /// </summary>
        public SqlSecurityContext(ISecurityProvider securityProvider)
        {
            if (securityProvider == null)
                throw new ArgumentNullException("securityProvider");
            this.securityProvider = securityProvider;
        }

        public ISecurityProvider SecurityProvider
        {
            get { return securityProvider; }
        }

        /// <summary>
        /// Пользователь контекста; вместе с ним загружаются права его ролей.
        /// </summary>
        public User User
        {
            get { return user; }
            // The list is emptied before anything else, so assigning null leaves no permissions
            // from a previous user behind.
            set
            {
                user = value;
                permissions = new List<Permission>();
                if (user == null)
                    return;
                List<string> roles = new List<string>();
                foreach (User2Role userRole in securityProvider.User2RoleByUser(user.Id_user_global))
                {
                    // Only links with Value above zero count. For example, links (R1, 1) and (R2,
                    // 0) give the roles [R1].
                    if (userRole.Value > 0)
                        roles.Add(userRole.Id_role);
                }
                // An empty role list comes back as an empty permission list; the provider does not
                // query in that case.
                permissions = securityProvider.PermissionsLoadByRoles(roles);
            }
        }

        public User TryUser
        {
            get { return user; }
        }

        /// <summary>
        /// Shows a fresh login form up to LoginAttempts times, and each failure message appears on
        /// the next form. Cancelling on any attempt throws SecurityExceptionCancelLogin. After the
        /// last failed attempt, that attempt's message is thrown as a SecurityException.
        /// </summary>
        public void Login()
        {
            string error = null;
            for (int attempt = 0; attempt < LoginAttempts; attempt++)
            {
                using (LoginForm form = new LoginForm())
                {
                    form.ErrorText = error;
                    if (form.ShowDialog() != DialogResult.OK)
                        throw new SecurityExceptionCancelLogin();
                    try
                    {
                        Login(form.UserName, form.Password);
                        return;
                    }
                    catch (SecurityException ex)
                    {
                        // Only SecurityException is caught. Any other error, such as a database
                        // failure, leaves the loop at once.
                        error = ex.Message;
                    }
                }
            }
            throw new SecurityException(error);
        }

        /// <summary>
        /// Вход пользователя name с паролем password. Неверный логин или пароль, заблокированный
        /// пользователь - SecurityException.
        /// </summary>
        public void Login(string name, string password)
        {
            User found = securityProvider.UserLoadByName(name);
            // The hash is computed from the stored name and the typed password, and a null stored
            // hash is compared as an empty string. An unknown name and a wrong password raise the
            // same message.
            if (found == null || !string.Equals(found.Password_hash ?? string.Empty, User.PasswordHash(found.Name, password), StringComparison.Ordinal))
                throw new SecurityException("Неверное имя пользователя или пароль");
            // DateTime.MinValue means not blocked and any other date means blocked. This is
            // checked only after the password has matched.
            if (found.Date_deleted != DateTime.MinValue)
                throw new SecurityException(string.Format("Пользователь {0} заблокирован", found.Name));
            // Assigning through the property, not the field, is what loads the permissions.
            User = found;
        }

        /// <summary>
        /// Loads the target user by id, shows the double-entry form, and writes only when it closes
        /// with OK. The provider does the hashing. The method itself checks no permission.
        /// </summary>
        public void ChangePassword(string idUser)
        {
            User target = securityProvider.UserLoad(idUser);
            if (target == null)
                throw new InvalidOperationException(string.Format("Пользователь {0} не найден", idUser));
            using (ChangePasswordForm form = new ChangePasswordForm(target.ToString()))
            {
                if (form.ShowDialog() == DialogResult.OK)
                    securityProvider.UserSetPassword(idUser, form.Password);
            }
        }

        /// <summary>
        /// False with no user and true for an admin. Otherwise a cached permission grants access
        /// when its Value is positive, its plugin and action match (ignoring case and surrounding
        /// spaces), and its Covers accepts idCatalog.
        /// </summary>
        public bool TryPermission(string idPlugin, string idCatalog, string idAction)
        {
            if (user == null)
                return false;
            if (user.Is_admin)
                return true;
            foreach (Permission permission in permissions)
            {
                if (permission.Value > 0 && SameId(permission.Id_plugin, idPlugin)
                    && SameId(permission.Id_action, idAction) && permission.Covers(idCatalog))
                    return true;
            }
            return false;
        }

        public void CheckPermission(string idPlugin, string idCatalog, string idAction)
        {
            if (!TryPermission(idPlugin, idCatalog, idAction))
                throw new SecurityException("Недостаточно прав для выполнения действия");
        }

        /// <summary>
        /// Like TryPermission but compares only the action, so a positive permission for that
        /// action on any plugin or catalog is enough.
        /// </summary>
        public bool TryPermissionActionExact(string idAction)
        {
            if (user == null)
                return false;
            if (user.Is_admin)
                return true;
            foreach (Permission permission in permissions)
            {
                if (permission.Value > 0 && SameId(permission.Id_action, idAction))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Может ли пользователь открыть форму плагина.
        /// </summary>
        public bool CanOpen(MetaPlugin plugin)
        {
            // The action id is the EnumValue text of EventPermission.Open, checked with catalog
            // "0". A null plugin is never openable.
            return plugin != null && TryPermission(plugin.Id, "0", EnumValueAttribute.Get(EventPermission.Open));
        }

        /// <summary>
        /// Интерфейс пользователя из хранилища метаданных, нет его там - из базы (META_INTERFACE);
        /// команды и кнопки форм, которые роли пользователя открывать не дают, скрыты.
        /// </summary>
        public MetaUserInterface UserInterface
        {
            get
            {
                // With no user the result is null, not an empty interface.
                if (user == null)
                    return null;
                // MetaStoreBl is tried first, and LocalStoreBl only when it returns null. An empty
                // Id_interface skips both. A stored object that is not a MetaUserInterface becomes
                // null through the cast.
                MetaUserInterface userInterface = string.IsNullOrEmpty(user.Id_interface)
                    ? null
                    : (AppManager.MetaStoreBl.Load(user.Id_interface, typeof(MetaUserInterface))
                        ?? AppManager.LocalStoreBl.Load(user.Id_interface, typeof(MetaUserInterface))) as MetaUserInterface;
                // The empty fallback means every logged-in user gets a non-null object.
                if (userInterface == null)
                    userInterface = new MetaUserInterface();
                // Each entry of MenuItems and ToolBarButtons is checked as it stands;
                // HideForbidden does not look into nested items.
                foreach (MetaAction item in userInterface.MenuItems)
                    HideForbidden(item);
                foreach (MetaAction button in userInterface.ToolBarButtons)
                    HideForbidden(button);
                return userInterface;
            }
        }

        /// <summary>
        /// Entries with no plugin code, or whose code finds no plugin, keep their visibility. Only
        /// a plugin that exists but cannot be opened hides the entry. Visible is only ever set to
        /// false here, never back to true.
        /// </summary>
        private void HideForbidden(MetaAction action)
        {
            if (string.IsNullOrEmpty(action.PluginCode))
                return;
            MetaPlugin plugin = AppManager.MetaStoreBl.LoadByCode(action.PluginCode, typeof(MetaPlugin)) as MetaPlugin;
            if (plugin != null && !CanOpen(plugin))
                action.Visible = false;
        }

        /// <summary>
        /// null counts as an empty string, and spaces and case are ignored. For example, " Open "
        /// equals "open", and null equals "".
        /// </summary>
        private static bool SameId(string a, string b)
        {
            return string.Equals((a ?? string.Empty).Trim(), (b ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
