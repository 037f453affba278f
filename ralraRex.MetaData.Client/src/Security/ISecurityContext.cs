using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Security
{
    /// <summary>
    /// Контекст безопасности: вошедший пользователь, его права и его интерфейс.
    /// </summary>
    public interface ISecurityContext
    {
        /// <summary>Вошедший пользователь; null до входа.</summary>
        User User { get; set; }

        /// <summary>Вошедший пользователь или null (без исключений).</summary>
        User TryUser { get; }

        ISecurityProvider SecurityProvider { get; }

        /// <summary>Меню и панель пользователя, без команд, на которые у него нет прав.</summary>
        MetaUserInterface UserInterface { get; }

        /// <summary>
        /// Вход в программу с запросом логина и пароля. Отказ от входа -
        /// SecurityExceptionCancelLogin.
        /// </summary>
        void Login();

        /// <summary>Смена пароля пользователя с запросом нового пароля.</summary>
        void ChangePassword(string idUser);

        /// <summary>Есть ли у пользователя право на действие плагина в каталоге.</summary>
        bool TryPermission(string idPlugin, string idCatalog, string idAction);

        /// <summary>То же, но без права - SecurityException.</summary>
        void CheckPermission(string idPlugin, string idCatalog, string idAction);

        /// <summary>Дано ли пользователю действие idAction хотя бы на одном плагине.</summary>
        bool TryPermissionActionExact(string idAction);
    }
}
