using System;
using System.Xml.Serialization;
using System.IO;

namespace ralraRex.Common.Ras
{
    /// <summary>
    /// Настройки соединения
    /// </summary>
    public class InternetSettings
    {
        /// <summary>
        /// Название созданного соединения
        /// </summary>
        public string EntityName = string.Empty;
        /// <summary>
        /// Сотовый телефонный номер
        /// </summary>
        public string PhoneNumber = string.Empty;
        /// <summary>
        /// логин
        /// </summary>
        public string UserName=string.Empty;
        /// <summary>
        /// пароль
        /// </summary>
        public string Password=string.Empty;
        /// <summary>
        /// Количество попыток подключения
        /// </summary>
        public int RepeatAttempCount=1;
        /// <summary>
        /// Интервал между попытками в секундах
        /// </summary>
        public int IntervalSeconds=1;

      

        /// <summary>
        /// Загрузить настройки
        /// </summary>
        public static InternetSettings LoadSettings()
        {
            try
            {
                XmlSerializer x = new XmlSerializer(typeof(InternetSettings));
                // Relative path, so the file is looked up in the process's current directory, not
                // necessarily beside the executable.
                using (Stream stm = new FileStream("rasdial.xml", FileMode.Open, FileAccess.Read))
                {
                    return (InternetSettings)x.Deserialize(stm);
                }
            }
            catch (Exception ex)
            {
                ralraRex.MetaData.Core.Logger.Info("Ошибка при чтении натсроек модемного соединения из rasdial.xml " + ex.ToString());
                // A missing or unreadable file yields defaults: empty strings, one attempt,
                // one-second interval.
                return new InternetSettings();
            }


           
        }

        /// <summary>
        /// Сохранить настройки
        /// </summary>
        /// <param name="settings">Сохраняемые настройки</param>
        public static void SaveSettings(InternetSettings settings)
        {
            XmlSerializer x = new XmlSerializer(typeof(InternetSettings));
            // OpenOrCreate keeps existing bytes, so the length is cut to zero before writing;
            // otherwise a shorter document would leave stale trailing XML.
            using (Stream stm = new FileStream("rasdial.xml", FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                stm.SetLength(0);
                // All public fields, including the password, are written as plain XML.
                x.Serialize(stm, settings);
                stm.Flush();
                stm.Close();

            }
        }
    }
}
