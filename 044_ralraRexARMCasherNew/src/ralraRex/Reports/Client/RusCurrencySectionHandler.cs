/*
 * Reads a configuration section and registers each currency it finds with RusCurrency as a side
 * effect. Other child elements are skipped, and the handler returns null.
 */
using System.Configuration;
using System.Xml;

namespace ralraRex.Reports.Client
{
    public class RusCurrencySectionHandler : IConfigurationSectionHandler
    {
        #region IConfigurationSectionHandler Members

        public object Create(object parent, object configContext, XmlNode section)
        {
            foreach (XmlNode node in section.ChildNodes)
            {
                if (node.Name == "currency")
                {
                    // If senior or junior is missing, these are null, and the attribute reads
                    // below throw.
                    XmlNode senior = node["senior"];
                    XmlNode junior = node["junior"];
                    RusCurrency.Register(
                        node.Attributes["code"].InnerText,
                        node.Attributes["male"].InnerText == "1",                        
                        senior.Attributes["one"].InnerText,
                        senior.Attributes["two"].InnerText,
                        senior.Attributes["five"].InnerText,
                        junior.Attributes["one"].InnerText,
                        junior.Attributes["two"].InnerText,
                        junior.Attributes["five"].InnerText
                        );
                }
            }
            // There is no section object to return, because the data is held by the RusCurrency
            // registrations.
            return null;
        }

        #endregion
    }
}
