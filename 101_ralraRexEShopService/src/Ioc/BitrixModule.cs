/*
 * Autofac registrations for the Bitrix side: one shared configuration, a new shop session per
 * resolve, and one shared adapter.
 */
using Autofac;
using ralraRex.EShop.BitrixManager;
using ralraRex.EShop.BitrixPlugin;
using ralraRex.EShop.Core;
using ralraRex.EShop.Core.Infrastructure;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.ImportExport;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.Service.Ioc
{
    public class BitrixModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(
                context =>
                    {
                        // The configuration is built in layers. Hard-coded values are assigned
                        // into the database configuration before it loads, and the result is
                        // assigned into the app-config configuration before that loads. Single
                        // instance, so this runs once per container.
                        var databaseConfiguration = new DatabaseBitrixConfiguration(context.Resolve<IEShopDataManager>());
                        databaseConfiguration.Assign(new BitrixConfigurationHard());
                        databaseConfiguration.Load();
                        var configuration = new AppConfigBitrixConfiguration();
                        configuration.Assign(databaseConfiguration);
                        configuration.Load();
                        return configuration;
                    }).As<ImportExport.Interfaces.IBitrixConfiguration>().SingleInstance();

            builder.Register(
                context =>
                    {
                        INodeConfiguration nodeConfiguration = context.Resolve<INodeConfiguration>();
                        ImportExport.Interfaces.IBitrixConfiguration bitrixConfiguration =
                            context.Resolve<ImportExport.Interfaces.IBitrixConfiguration>();

                        // The manager takes its URL and credentials from the Bitrix configuration,
                        // and its outgoing-XML saving options from the node configuration.
                        var bitrixManager = new BitrixManager.BitrixManager(bitrixConfiguration.BaseUrl,
                                                                            bitrixConfiguration.Login,
                                                                            bitrixConfiguration.Password,
                                                                            nodeConfiguration.SaveOutgoingXml,
                                                                            nodeConfiguration.OutgoingXmlFolder,
                                                                            bitrixConfiguration);

                        var bitrixSession = new Session(bitrixManager, bitrixConfiguration.BaseUrl);

                        return bitrixSession;
                    }).As<IEShopSession>().InstancePerDependency();

            // One adapter per container, and so only one pair of timers.
            builder.RegisterType<BitrixAdapter>().SingleInstance();
        }
    }
}
