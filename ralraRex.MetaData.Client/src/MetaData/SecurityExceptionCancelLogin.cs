using System;
using System.Security;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Пользователь отказался от входа (кнопка "Выход" на форме входа).
    /// </summary>
    [Serializable]
    public class SecurityExceptionCancelLogin : SecurityException
    {
        public SecurityExceptionCancelLogin()
            : base("Вход в программу отменён")
        {
        }
    }
}
