/*
 * Holds the node's address and timing settings with built-in defaults, and lets a subclass fill
 * them from configuration. NodeConfiguration sets the defaults in its parameterless constructor,
 * and its Load does nothing. AppConfigNodeConfiguration reads an app-settings section of the exe
 * configuration in Load and overrides only the keys it finds there. Its constructors only remember
 * where to read from, so Load must be called before the values reflect the file.
 */
using System;
using System.Configuration;
using ralraRex.Nuget._40;
using ralraRex.EShop.Interfaces.Interfaces;


namespace ralraRex.EShop.Core.Infrastructure
{
    public class NodeConfiguration : INodeConfiguration
    {
        public NodeConfiguration()
        {
            // Defaults: requests time out after 10 minutes, and the unlimited timeout is 36500
            // days, about 100 years. Recovery runs every 2 minutes, orders are checked every
            // minute and remains every 10 minutes, and MaxErrorCount is 5.
            RequestTimeOut = TimeSpan.FromMinutes(10);
            UnlimitedTimeOut = TimeSpan.FromDays(36500);
            RecoveryInterval = TimeSpan.FromMinutes(2);
            CheckOrdersInterval = TimeSpan.FromMinutes(1);
            CheckRemainsInterval = TimeSpan.FromMinutes(10);
            MaxErrorCount = 5;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the defaults are in place before IdNode is
        /// set.
        /// </summary>
        public NodeConfiguration(string idNode) : this()
        {
            IdNode = idNode;
        }


        public string IdNode { get; set; }

        public TimeSpan RequestTimeOut { get; set; }

        public TimeSpan UnlimitedTimeOut { get; set; }

        public TimeSpan RecoveryInterval { get; set; }

        public TimeSpan CheckOrdersInterval { get; set; }

        public TimeSpan CheckRemainsInterval { get; set; }

        public int MaxErrorCount { get; set; }

        public string Source { get; set; }

        public bool SaveOutgoingXml { get; set; }

        public string OutgoingXmlFolder { get; set; }

        public virtual void Load()
        {
        }
    }


    public class AppConfigNodeConfiguration : NodeConfiguration
    {
        private readonly Configuration _configuration;
        private readonly string _sectionName;

        /// <summary>
        /// Opens the exe configuration at the per-user roaming-and-local level.
        /// </summary>
        public AppConfigNodeConfiguration(string sectionName)
            : this(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal), sectionName)
        {
        }

        /// <summary>
        /// The base parameterless constructor runs implicitly, so the defaults apply, but IdNode
        /// stays null until Load or a caller sets it. Source keeps the file path for error
        /// messages.
        /// </summary>
        public AppConfigNodeConfiguration(Configuration configuration, string sectionName)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }
            if (sectionName == null)
            {
                throw new ArgumentNullException("sectionName");
            }

            _configuration = configuration;
            _sectionName = sectionName;

            Source = _configuration.FilePath;
        }

        public override void Load()
        {
            base.Load();
            // A section of a type other than AppSettingsSection makes this cast throw.
            var section = (AppSettingsSection)_configuration.GetSection(_sectionName);

            // A missing section leaves every default in place and skips the IdNode check below.
            if (section == null)
            {
                return;
            }

            if (section.KeyExists("IdNode"))
            {
                IdNode = section.GetValue("IdNode", (string)null);
            }

            // Once the section exists, IdNode is required. If neither the key nor an earlier
            // assignment supplied it, this throws and names Source.
            if (string.IsNullOrEmpty(IdNode))
            {
                throw new InvalidOperationException(string.Format("Не задан адрес узла. Source = '{0}'", Source));
            }

            if (section.KeyExists("RequestTimeOut"))
            {
                // Each setting below is optional and parsed only when its key exists.
                // TimeSpan.Parse takes forms like "00:10:00" for 10 minutes, and malformed text
                // throws, leaving the keys before it already applied.
                RequestTimeOut = TimeSpan.Parse(section.GetValue("RequestTimeOut", (string)null));
            }

            if (section.KeyExists("UnlimitedTimeOut"))
            {
                UnlimitedTimeOut = TimeSpan.Parse(section.GetValue("UnlimitedTimeOut", (string)null));
            }

            if (section.KeyExists("RecoveryInterval"))
            {
                RecoveryInterval = TimeSpan.Parse(section.GetValue("RecoveryInterval", (string)null));
            }

            if (section.KeyExists("CheckOrdersInterval"))
            {
                CheckOrdersInterval = TimeSpan.Parse(section.GetValue("CheckOrdersInterval", (string)null));
            }

            if (section.KeyExists("CheckRemainsInterval"))
            {
                CheckRemainsInterval = TimeSpan.Parse(section.GetValue("CheckRemainsInterval", (string)null));
            }

            if (section.KeyExists("MaxErrorCount"))
            {
                // int.Parse and bool.Parse likewise throw on malformed text. bool.Parse accepts
                // "true" or "false" in any letter case.
                MaxErrorCount = int.Parse(section.GetValue("MaxErrorCount", (string)null));
            }

            if (section.KeyExists("SaveOutgoingXml"))
            {
                SaveOutgoingXml = bool.Parse(section.GetValue("SaveOutgoingXml", (string)null));
            }

            if (section.KeyExists("OutgoingXmlFolder"))
            {
                // The folder is taken as written, without checks. SaveOutgoingXml and
                // OutgoingXmlFolder get no defaults in the constructor, so they stay false and
                // null unless configured.
                OutgoingXmlFolder = section.GetValue("OutgoingXmlFolder", (string)null);
            }
        }
    }
}
