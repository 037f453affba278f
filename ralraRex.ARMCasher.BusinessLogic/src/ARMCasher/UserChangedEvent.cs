using System;
using ralraRex.MetaData.Client;

namespace ralraRex.ARMCasher
{
    /// <summary>
    /// Смена пользователя кассы: OldUser — вышедший (null — первый вход), NewUser — вошедший
    /// (null — выход без входа другого).
    /// </summary>
    public class UserChangedEvent : EventArgs
    {
        public UserChangedEvent(User oldUser, User newUser)
        {
            OldUser = oldUser;
            NewUser = newUser;
        }

        public User OldUser { get; private set; }

        public User NewUser { get; private set; }
    }
}
