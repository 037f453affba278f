/*
 * Rabbit configuration read from an app-config section. On top of what the base class loads, it
 * requires one extra setting, DeadRequestAutoResponseExchange.
 */
using System;
using System.Configuration;
using ralraRex.Nuget._40;
using ralraRex.Rabbit.Configurations;


namespace ralraRex.EShop.Service.Infrastructure
{
    public class MasterReserveRabbitConfiguration : AppConfigRabbitConfiguration
    {
        public string DeadRequestAutoResponseExchange { get; set; }

        public MasterReserveRabbitConfiguration(string sectionName) : base(sectionName)
        {
        }

        public MasterReserveRabbitConfiguration(Configuration configuration, string sectionName) : base(configuration, sectionName)
        {
        }

        public override void Load()
        {
            base.Load();

            var appConfigSection = (AppSettingsSection)Configuration.GetSection(SectionName);

            // A missing key throws here instead of leaving the property null, so loading fails
            // early; the base settings have already been loaded by then.
            if (!appConfigSection.KeyExists(nameof(DeadRequestAutoResponseExchange)))
                throw new InvalidOperationException("Config-файл не содержит DeadRequestAutoResponseExchange");
            DeadRequestAutoResponseExchange = appConfigSection.GetValue(nameof(DeadRequestAutoResponseExchange), (string) null);
        }
    }
}
