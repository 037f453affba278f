/*
 * Autofac registrations shared by the service: connection string, environment, message store,
 * serializers, data managers and node configuration. It also holds the names used as configuration
 * section names and as keys for named registrations in the other modules.
 */
using System;
using Autofac;
using ralraRex.Assembler.Data.DataManagers;
using ralraRex.Assembler.Interfaces.DataManagers;
using ralraRex.EShop.Core.Infrastructure;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Queues;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.EShop.Interfaces.Interfaces.Reserve;
using ralraRex.Messaging.Infrastructure;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Messaging.Interfaces.Messages;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Interfaces;
using ralraRex.PList.Data.Managers;
using ralraRex.Serialization;
using ralraRex.Serialization.Interfaces;
using ralraRex.Serialization.Models;
using ralraRex.WholesaleBid.Data;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Managers;

namespace ralraRex.EShop.Service.Ioc
{
    public class CommonModule : Module
    {
        /// <summary>
        /// App-config section name read by AppConfigNodeConfiguration below.
        /// </summary>
        public static string NodeConfiguration = "NodeConfiguration";
        /// <summary>
        /// Key for the named master registrations in MasterFailoverModule and MasterOrderModule,
        /// and prefix of their instance Ids.
        /// </summary>
        public static readonly string Master = "Master";
        public static readonly string Slave = "Slave";
        public static readonly string MasterReserveRabbitConfiguration = "MasterReserveRabbitConfiguration"; 

        protected override void Load(ContainerBuilder builder)
        {
            // строка подключения из конфига сервиса
            builder.RegisterInstance(ConnectionStringProvider.Current)
                   .As<IConnectionStringProvider>()
                   .ExternallyOwned();

            builder.RegisterType<EshopEnvironment>().As<IEshopEnvironment>().SingleInstance();
            builder.RegisterType<ContractorCodeProvider>().As<IContractorCodeProvider>().SingleInstance();

            builder.RegisterType<LockManager>().SingleInstance();

            // One shared store serves all four services, so message stores resolved by any of
            // these types share the same cached data.
            builder.RegisterType<CachedMessageStore>()
                   .As<IMessageStore<IMessage>>()
                   .As<IMessageStore<ReserveRequestMessage>>()
                   .As<IMessageStore<ReserveResponseMessage>>()
                   .As<MessageStore>()
                   .SingleInstance();

            builder.Register(context => new Func<ContentType, IEntitySerializer>(type =>
                                                                                     {
                                                                                         // Plane content gets plain JSON; any other content
                                                                                         // type gets JSON wrapped in the zip serializer.
                                                                                         if (ContentType.Plane ==type)
                                                                                             return new JsonSerializer();
                                                                                         return new ZipSerializer(new JsonSerializer());
                                                                                     }))
                   .As<Func<ContentType, IEntitySerializer>>()
                   .InstancePerDependency();

            builder.RegisterType<EShopOrderDataManager>().As<IEShopOrderDataManager>().InstancePerDependency();
            builder.RegisterType<WholesaleBidDataManager>().As<IWholesaleBidDataManager>().InstancePerDependency();
            builder.RegisterType<PListDataManager>().As<IPListDataManager>().InstancePerDependency();
            builder.RegisterType<Ean13CodeGenerator>().As<IBarCodeGenerator>().InstancePerDependency();
            builder.RegisterType<ReserveLevelManager>().As<IReserveLevelManager>().InstancePerDependency();

            builder.RegisterType<WholesaleStatusChangingPolicy>().As<IStatusChangingPolicy>().InstancePerDependency();
            builder.RegisterType<BidFactory>().InstancePerDependency();

            // Per dependency, so every resolve creates and loads a new node configuration from the
            // app config.
            builder.Register(context =>
                             {
                                 var nodeConfiguration = new AppConfigNodeConfiguration(NodeConfiguration);
                                 nodeConfiguration.Load();
                                 return nodeConfiguration;
                             })
                   .As<INodeConfiguration>().InstancePerDependency();

            builder.RegisterType<EShopDataManager>().As<IEShopDataManager>().InstancePerDependency();
            builder.RegisterType<DeliveryPointDataManager>().As<DeliveryPointDataManager>().InstancePerDependency();
            builder.RegisterType<RegionDataManager>().As<IRegionDataManager>().InstancePerDependency();

            // The connection string is read once, when this module loads, and is passed as the
            // constructor's connectionString argument.
            builder.RegisterType<AssemblerDataManager>()
                   .As<IAssemblerDataManager>()
                   .WithParameter("connectionString", ConnectionStringProvider.Current.ConnectionString)
                   .InstancePerDependency();
        }
    }
}
