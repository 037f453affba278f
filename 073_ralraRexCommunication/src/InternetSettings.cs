/*
 * Modem dial-up settings stored as XML by XmlSerializer in rasdial.xml, resolved against the
 * current working directory. Loading does not throw: a failure is logged and a default instance is
 * returned. The public fields are what gets serialized.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using ralraRex.MetaData.Core;

namespace ralraRex.Communication
{
    /// <summary>
    /// Класс содержит настройки для модемного подключения.
    /// </summary>
    public class InternetSettings
    {
        public InternetSettings()
        { }

       
        //Подключение
        public string EntityName = string.Empty;
        public string PhoneNumber = string.Empty;
        public string UserName = string.Empty;
        public string Password = string.Empty;
        /// <summary>
        /// Defaults used when the file is missing or unreadable: one attempt, one-second interval.
        /// </summary>
        public int RepeatAttempCount = 1;
        public int IntervalSeconds = 1;

        /// <summary>
        /// Загрузить настройки модемного подключения
        /// из XML-файла rasdial.xml.
        /// </summary>
        public static InternetSettings LoadSettings()
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(InternetSettings));
                using (Stream s = new FileStream("rasdial.xml", FileMode.Open, FileAccess.Read))
                {
                    InternetSettings settings = (InternetSettings)xs.Deserialize(s);
                    return settings;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Ошибка при чтении натсроек модемного соединения из rasdial.xml " + e.ToString());
                // A missing file, malformed XML or wrong root element all end here with default
                // values.
                return new InternetSettings();
            }
        }       

        /// <summary>
        /// Сохранить модемные настройки в файл rasdial.xml.
        /// </summary>
        /// <param name="settings">настройки модемного подключения.</param>
        public static void SaveSettings(InternetSettings settings)
        {
            XmlSerializer xs = new XmlSerializer(typeof(InternetSettings));
            using (Stream s = new FileStream("rasdial.xml", FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                // OpenOrCreate keeps existing content, so the stream is truncated first; otherwise
                // a shorter document would leave the old file's tail behind.
                s.SetLength(0);
                xs.Serialize(s, settings);
                s.Flush();
                s.Close();
            }
        }


    }

    
}
