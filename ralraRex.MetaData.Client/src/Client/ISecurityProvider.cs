using System;
using System.Collections.Generic;
using ralraRex.MetaData.Security;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Хранилище пользователей, ролей и прав.
    /// </summary>
    public interface ISecurityProvider
    {
        /// <summary>Пользователи; withBlocked - вместе с заблокированными.</summary>
        List<User> UserList(bool withBlocked);

        /// <summary>Пользователь по идентификатору; null, если его нет.</summary>
        User UserLoad(string idUser);

        /// <summary>Пользователь по логину; null, если его нет.</summary>
        User UserLoadByName(string name);

        void UserDelete(string idUser);

        /// <summary>Снимает блокировку пользователя.</summary>
        void UserEnable(string idUser);

        /// <summary>Блокирует пользователя: он больше не сможет войти.</summary>
        void UserDisable(string idUser);

        /// <summary>Записывает новый пароль пользователя.</summary>
        void UserSetPassword(string idUser, string password);

        List<Role> RoleList();

        Role RoleLoad(string idRole);

        void RoleDelete(string idRole);

        /// <summary>Роли, в которые включён пользователь.</summary>
        List<User2Role> User2RoleByUser(Guid idUser);

        /// <summary>Права всех ролей на плагин.</summary>
        List<Permission> PermissionsLoad(string idPlugin);

        /// <summary>Права ролей на все плагины.</summary>
        List<Permission> PermissionsLoadByRoles(IEnumerable<string> idRoles);

        /// <summary>
        /// Заменяет права на плагин правами из xml (корень xml, по строке ROW на право).
        /// </summary>
        void SavePermissions(string idPlugin, string xml);

        /// <summary>Каталоги плагина, по которым раздаются права.</summary>
        List<CatalogNode> CatalogList(string idPlugin);
    }
}
