using System;
using System.Security;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Security;

namespace ralraRex.ARMCasher
{
    /// <summary>
    /// Пользователь рабочего места кассира и его права на операции (ArmSecurityOperation).
    /// Администратору разрешено всё, остальным — операции, данные их ролям (код права — имя
    /// операции). Операцию без права можно подтвердить входом пользователя, у которого оно есть:
    /// контекст этого пользователя действует до RestoreSecurityContext.
    /// </summary>
    public static class ArmSecurityManager
    {
        /// <summary>Сменился пользователь кассы.</summary>
        public static event EventHandler<UserChangedEvent> UserChanged;

        /// <summary>
        /// Вход в программу: сначала before (подписка на события входа), затем запрос логина и
        /// пароля. Отказ от входа — SecurityExceptionCancelLogin.
        /// </summary>
        public static void AuthenticateBefore(Action before)
        {
            if (before != null)
                before();
            if (SecurityContextEx.Context == null)
                SecurityContextEx.Context = new SqlSecurityContext();
            User oldUser = SecurityContextEx.Context.TryUser;
            SecurityContextEx.Context.Login();
            OnUserChanged(oldUser, SecurityContextEx.Context.TryUser);
        }

        private static User CurrentUser
        {
            get { return SecurityContextEx.Context != null ? SecurityContextEx.Context.TryUser : null; }
        }

        public static bool CurrentUserIsAdmin
        {
            get
            {
                User user = CurrentUser;
                return user != null && user.Is_admin;
            }
        }

        /// <summary>Числовой код вошедшего пользователя (USER_NUM).</summary>
        public static long CurrentUserId
        {
            get
            {
                User user = CurrentUser;
                return user != null ? user.User_num : 0;
            }
        }

        public static string CurrentUserName
        {
            get
            {
                User user = CurrentUser;
                if (user == null)
                    return null;
                return string.IsNullOrEmpty(user.Full_name) ? user.Name : user.Full_name;
            }
        }

        /// <summary>ИНН вошедшего кассира (элемент INN его дополнительных данных), если задан.</summary>
        public static string CurrentUserInn
        {
            get
            {
                User user = CurrentUser;
                if (user == null || string.IsNullOrEmpty(user.Xml_data))
                    return null;
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(user.Xml_data);
                    XmlNode node = document.SelectSingleNode("//INN");
                    return node != null && !string.IsNullOrWhiteSpace(node.InnerText) ? node.InnerText.Trim() : null;
                }
                catch (XmlException)
                {
                    return null;
                }
            }
        }

        /// <summary>Пользователь может удалять отложенные чеки.</summary>
        public static bool AllowDeleteDeferredCheque
        {
            get { return OperationPermitionIsValid(ArmSecurityOperation.PrintAndDeleteCheque); }
        }

        /// <summary>
        /// Есть ли у вошедшего пользователя право на операцию (без запросов и исключений).
        /// </summary>
        public static bool OperationPermitionIsValid(ArmSecurityOperation operation)
        {
            ISecurityContext context = SecurityContextEx.Context;
            User user = context != null ? context.TryUser : null;
            if (user == null)
                return false;
            return user.Is_admin || context.TryPermissionActionExact(operation.ToString());
        }

        /// <summary>
        /// Проверка права на операцию. Без права при askAuthority предлагается вход пользователя,
        /// у которого оно есть (его контекст действует до RestoreSecurityContext); иначе или при
        /// отказе — SecurityException.
        /// </summary>
        public static void OperationPermitionValidation(ArmSecurityOperation operation, bool askAuthority = false)
        {
            OperationPermitionIsAllowed(operation, true, null, askAuthority);
        }

        /// <summary>
        /// Разрешена ли операция: право вошедшего пользователя или подтверждение входом
        /// пользователя с правом. Без разрешения при throwException — SecurityException с именем
        /// операции operationName.
        /// </summary>
        public static bool OperationPermitionIsAllowed(ArmSecurityOperation operation, bool throwException = true, string operationName = null)
        {
            return OperationPermitionIsAllowed(operation, throwException, operationName, true);
        }

        private static bool OperationPermitionIsAllowed(ArmSecurityOperation operation, bool throwException, string operationName, bool askAuthority)
        {
            if (OperationPermitionIsValid(operation))
                return true;

            if (askAuthority && SecurityContextEx.Context != null)
            {
                SecurityContextEx.PushContext();
                bool confirmed = false;
                try
                {
                    SqlSecurityContext authority = new SqlSecurityContext(SecurityContextEx.Context.SecurityProvider);
                    authority.Login();
                    SecurityContextEx.Context = authority;
                    confirmed = OperationPermitionIsValid(operation);
                }
                catch (SecurityException)
                {
                    confirmed = false;
                }
                finally
                {
                    if (!confirmed)
                        SecurityContextEx.PopContext();
                }
                if (confirmed)
                    return true;
            }

            if (throwException)
                throw new SecurityException(string.Format("Нет прав на операцию \"{0}\"", operationName ?? operation.ToString()));
            return false;
        }

        /// <summary>
        /// Возвращает контекст пользователя, действовавший до подтверждения операции другим
        /// пользователем.
        /// </summary>
        public static void RestoreSecurityContext()
        {
            SecurityContextEx.PopContext();
        }

        private static void OnUserChanged(User oldUser, User newUser)
        {
            EventHandler<UserChangedEvent> handler = UserChanged;
            if (handler != null)
                handler(null, new UserChangedEvent(oldUser, newUser));
        }
    }
}
