/*
 * Holds the application settings and calendar of the metadata store as one typed object of kind
 * Application. Both parts are written after the base fields as the child elements AppConfig and
 * Calendar. Both properties replace null with a new empty object, so Serialize never meets null.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Параметры приложения в хранилище метаданных: настройки приложения и его календарь.
    /// </summary>
    [Serializable]
    public class MetaApplication : MetaTypedObject
    {
        private MetaAppConfig appConfig = new MetaAppConfig();
        private MetaData.MetaCalendar calendar = new MetaData.MetaCalendar();

        public MetaApplication()
            : base(EMetaType.Application)
        {
        }

        public MetaAppConfig AppConfig
        {
            get { return appConfig; }
            set { appConfig = value ?? new MetaAppConfig(); }
        }

        public MetaData.MetaCalendar Calendar
        {
            get { return calendar; }
            set { calendar = value ?? new MetaData.MetaCalendar(); }
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            appConfig.Serialize(Utils.AddNode(node, "AppConfig"));
            calendar.Serialize(Utils.AddNode(node, "Calendar"));
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // Each part is recreated before reading, so an element missing from the XML gives
            // default settings or an empty calendar instead of what the object held before.
            appConfig = new MetaAppConfig();
            XmlNode configNode = node.SelectSingleNode("AppConfig");
            if (configNode != null)
                appConfig.Deserialize(configNode);
            calendar = new MetaData.MetaCalendar();
            XmlNode calendarNode = node.SelectSingleNode("Calendar");
            if (calendarNode != null)
                calendar.Deserialize(calendarNode);
        }
    }
}
