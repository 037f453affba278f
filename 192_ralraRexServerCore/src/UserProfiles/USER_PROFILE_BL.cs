/*
 * Exposes UserProfileDALC as a server plugin: menus return as the configuration's XML string,
 * plugins as a table keyed by tag.
 */
using ralraRex.Interfaces;
using ralraRex.Server.Core;
using System.Collections;


namespace ralraRex.Server.Core.UserProfiles
{
    [DisplayNameEx("Профиль пользователя")]
    [BLCategory("Системные")]
    public class USER_PROFILE_BL : ServerPluginBase
    {
        public string LoadMenus(long userId)
        {
            return _dalc.LoadMenus(userId).InnerXml;
        }

        public Hashtable LoadPlugins(long userId)
        {
            return _dalc.LoadPlugins(userId);
        }

        UserProfileDALC _dalc = new UserProfileDALC();
    }
}
