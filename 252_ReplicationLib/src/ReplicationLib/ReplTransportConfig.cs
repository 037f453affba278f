/*
 * Builds replication transport and logging settings, first from built-in defaults and then from
 * the REPLICATION_TRANSPORT_CONFIG system option, parsed as XML. Any failure while reading or
 * parsing is swallowed, so a config object can always be built and keeps whatever values were set
 * before the failure. The manager holds one config, and Load replaces it with a newly built one,
 * which reads the system option again.
 */
using System;
using System.Xml.Linq;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ReplicationLib
{
    [Serializable]
    public class ReplTransportConfig
    {
        public ReplTransportConfig()
        {
            InitDefault();

            // An error while reading the option is ignored, and the defaults from InitDefault stay
            // in place.
            try
            {
                String locSysOptionValue = ralraRex.Replication.Replication_BL.GetValueFromSysOption("REPLICATION_TRANSPORT_CONFIG");
                Init(locSysOptionValue);
            }
            catch
            {
            }
        }

        public void InitDefault()
        {
            IsCanUseRabbit = false;
            REPLICATION_LOG2_HistorySaveDays = 1;
            REPLICATION_TRANSPORT_LOG2_HistorySaveDays = 1;
            REPLICATION_LOG2_LogLevel = 0;
            REPLICATION_TRANSPORT_LOG2_LogLevel = 0;
        }

        /// <summary>
        /// Only the first element named XML, at any depth, is read. A text with no such element
        /// changes nothing. Inside it, a missing child falls back to the same values InitDefault
        /// uses. For example,
        /// &lt;XML&gt;&lt;IsCanUseRabbit&gt;true&lt;/IsCanUseRabbit&gt;&lt;/XML&gt; gives Rabbit
        /// on, both history spans 1 and both log levels 0. If a later child holds a value that
        /// cannot be converted, the cast throws: properties already assigned keep their new values
        /// and the rest keep their old ones.
        /// </summary>
        public void Init(String locSysOptionValue)
        {
            try
            {
                var xdoc = XDocument.Parse(locSysOptionValue);
                foreach (var tModelBag in xdoc.Descendants("XML"))
                {
                    IsCanUseRabbit = (bool?)tModelBag.Element("IsCanUseRabbit") ?? false;
                    REPLICATION_LOG2_HistorySaveDays = (int?)tModelBag.Element("REPLICATION_LOG2_HistorySaveDays") ?? 1;
                    REPLICATION_TRANSPORT_LOG2_HistorySaveDays = (int?)tModelBag.Element("REPLICATION_TRANSPORT_LOG2_HistorySaveDays") ?? 1; ;
                    REPLICATION_LOG2_LogLevel = (int?)tModelBag.Element("REPLICATION_LOG2_LogLevel") ?? 0;
                    REPLICATION_TRANSPORT_LOG2_LogLevel = (int?)tModelBag.Element("REPLICATION_TRANSPORT_LOG2_LogLevel") ?? 0;
                    break;
                }
            }
            catch
            {
            }
        }

        public bool IsCanUseRabbit { get; set; }

        public int REPLICATION_LOG2_HistorySaveDays { get; set; }

        public int REPLICATION_TRANSPORT_LOG2_HistorySaveDays { get; set; }

        public int REPLICATION_LOG2_LogLevel { get; set; }

        public int REPLICATION_TRANSPORT_LOG2_LogLevel { get; set; }
    }

    public class ReplTransportConfigManager
    {
        public ReplTransportConfig ReplicationTransportConfig { get; set; }

        /// <summary>
        /// The config is built at construction, so the property is set before Load is ever called.
        /// </summary>
        public ReplTransportConfigManager()
        {
            ReplicationTransportConfig = new ReplTransportConfig();
        }
        public void Load()
        {
            ReplicationTransportConfig = new ReplTransportConfig();
        }
    }
}
