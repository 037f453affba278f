/*
 * Builds the change-log user from the Windows account running the process and, when someone is
 * logged into the program, from that user's login and full name.
 */
using System;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.MetaData.Client;

namespace ralraRex.MetaData.ChangeLog
{
    /// <summary>
    /// Пользователь журнала изменений: вошедший пользователь программы и пользователь Windows.
    /// </summary>
    public class UserInfoProvider : IUserInfoProvider
    {
        public UserInfo GetUserInfo()
        {
            UserInfo info = new UserInfo();
            info.OsUser = Environment.UserDomainName + "\\" + Environment.UserName;
            // Without a program login, the app login and name are left unset here.
            if (SecurityContextEx.IsLogin())
            {
                User user = SecurityContextEx.Context.User;
                info.AppLogin = user.Name;
                info.AppHumanName = user.Full_name;
            }
            return info;
        }
    }
}
