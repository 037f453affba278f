using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Constants.F3Mobile
{
    /// <summary>
    /// Константа сохранения значения настроек в SystemOption для таблицы RegDevice2F3Mobile.
    /// </summary>
    public class SysOptionRegDevice2F3Mobile
    {
        /// <summary>
        /// Список регистраций устройств.
        /// </summary>
        public System.Collections.Generic.List<RegDevice2F3Mobile> RegDevice2F3MobileList { get; set; }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public SysOptionRegDevice2F3Mobile()
        {
            this.RegDevice2F3MobileList = new System.Collections.Generic.List<RegDevice2F3Mobile>();
        }

        /// <summary>
        /// Загрузка значений в объект из xml-строки
        /// </summary>
        /// <param name="xml">Строка в xml</param>
        /// <returns >Объект, заполненный значениями из переданного xml</returns>
        public static SysOptionRegDevice2F3Mobile FromXml(string xml)
        {
            // Parse throws on null or malformed XML.
            var doc = System.Xml.Linq.XDocument.Parse(xml);

            var result = new SysOptionRegDevice2F3Mobile();

            // A root other than "value" makes values null and the next line throws a
            // NullReferenceException.
            var values = doc.Element("value");
            var section = values.Element("ArrayOfRegDevice2F3Mobile");
            // With no "ArrayOfRegDevice2F3Mobile" section, the empty list from the constructor is
            // returned.
            if (section != null)
            {
                result.RegDevice2F3MobileList = Utils.FromXml<List<RegDevice2F3Mobile>>(section.ToString());
            }

            return result;
        }

        /// <summary>
        /// Сконвертировать класс в xml-строку.
        /// </summary>
        /// <returns>Класс, представленный xml-строкой</returns>
        public string ToXml()
        {
            var subStr = Utils.ToXml(RegDevice2F3MobileList);
            var xElement = System.Xml.Linq.XElement.Load(new System.IO.StringReader(subStr));
            // The list is wrapped in a "value" root, the same shape FromXml reads back.
            var doc = new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("value", xElement));
            return doc.ToString();
        }
    }

    /// <summary>
    /// Описывает регистрации телефонов, подключенных к системе.
    /// </summary>
    [System.Serializable()]
    public class RegDevice2F3Mobile
    {
        /// <summary>
        /// Written by the IdUserGlobal setter; the getter falls back to it when UserSelector
        /// has no Value.
        /// </summary>
        private Guid idUserGlobal;
        private string userName;

        /// <summary>
        /// IMEI.
        /// </summary>
        public string IMEI { get; set; }

        /// <summary>
        /// Пользователь, на которого зарегистрирован телефон.
        /// </summary>
        public Guid IdUserGlobal
        {
            // The id comes from the selector's current Value, or from the stored id when the
            // dictionary cannot resolve the code.
            get
            {
                if (UserSelector != null && UserSelector.Value != null)
                    return UserSelector.Value.Guid;
                else
                    return idUserGlobal;
            }
            set
            {
                // Setting Code drives the lookup of Value. UserSelector must be non-null here,
                // unlike in the getters, and assigning null to it first makes this line throw.
                UserSelector.Code = value.ToString();

                if (UserSelector.Value != null)
                    userName = UserSelector.Value.Text;

                idUserGlobal = value;
            }
        }

        /// <summary>
        /// Фамилия, имя и отчество пользователя.
        /// </summary>
        public string UserName
        {
            get
            {
                if (UserSelector != null && UserSelector.Value != null)
                    return UserSelector.Value.Text;

                return string.Empty;
            }
        }

        /// <summary>
        /// Выбор пользователя по назначенному проекту.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl UserSelector { get; set; }

        /// <summary>
        /// Комментарий.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public RegDevice2F3Mobile()
        {
            // The selector is created before deserialization sets IdUserGlobal, so the setter has
            // a control to write to.
            UserSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            UserSelector.PluginMnemocode = "USERS";
        }

        /// <summary>
        /// Очистка пользователя.
        /// </summary>
        public void UserClear()
        {
            // This goes through the setter, so the selector's Code becomes the text of Guid.Empty,
            // not an empty string.
            IdUserGlobal = Guid.Empty;
        }
    }

}
