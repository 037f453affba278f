using System.IO;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client.Settings
{
    /// <summary>
    /// Именованные настройки пользователя (XML-документ) в его папке настроек: файл NAME.xml.
    /// </summary>
    public static class SettingsManager
    {
        private static string FileName(string name)
        {
            object user = SecurityContextEx.IsLogin() ? SecurityContextEx.Context.User : null;
            return Utils.ConfigFile(user, name + ".xml");
        }

        /// <summary>Сохранённые настройки name; null - если их ещё нет.</summary>
        public static XmlDocument LoadSessings(string name)
        {
            string fileName = FileName(name);
            if (!File.Exists(fileName))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            return doc;
        }

        public static void SaveSessings(string name, XmlDocument settings)
        {
            settings.Save(FileName(name));
        }
    }
}
