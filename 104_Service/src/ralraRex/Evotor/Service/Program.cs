/*
 * Console entry point that wires the Evotor exchange through an Autofac container and runs one
 * exchange pass. Main prints a hint and builds the container. It then resolves the exchange
 * service and the configuration, hooks Ctrl+C to the service's Stop, and calls Start, which blocks
 * until import and export finish. BuildContainer registers the data managers, configuration, API
 * client, importer, exporter and service, and Autofac fills each constructor from these
 * registrations.
 */
using System;
using Autofac;
using ralraRex.Evotor.Exchange;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.Evotor.Service.Interfaces;
using ralraRex.Cheque.Server;
using ralraRex.Cheque.Server.Interfaces;
using ralraRex.Evotor.Api;
using ralraRex.Evotor.Api.Interfaces;
using ralraRex.MetaData.Server;
using NLog;

namespace ralraRex.Evotor.Service
{
    public class Program
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private static void Main()
        {
            Greetings();
            var container = BuildContainer();
            var evotorExchangeService = container.Resolve<IEvotorExchangeService>();
            var evotorConfiguration = container.Resolve<IEvotorConfiguration>();
            // The handler is attached before Start because Start blocks. It leaves
            // eventArgs.Cancel at its default, so the process still ends after Stop cancels the
            // token.
            Console.CancelKeyPress += (sender, eventArgs) => { evotorExchangeService.Stop(); };
            evotorExchangeService.Start(evotorConfiguration.MaxProductsCount, evotorConfiguration.IsOnlyQuantities);
        }

        private static IContainer BuildContainer()
        {
            logger.Info("Инициализация контейнера");
            var builder = new ContainerBuilder();
            // ExternallyOwned keeps the container from disposing the shared provider instance.
            builder.RegisterInstance(ConnectionStringProvider.Current).As<IConnectionStringProvider>().ExternallyOwned();
            // ДБ приложения
            builder.RegisterType<StoreDataManager>().As<IStoreDataManager>();
            builder.RegisterType<DeviceDataManager>().As<IDeviceDataManager>();
            builder.RegisterType<EmployeeDataManager>().As<IEmployeeDataManager>();
            builder.RegisterType<ProductDataManager>().As<IProductDataManager>();
            builder.RegisterType<DocumentDataManager>().As<IDocumentDataManager>();
            builder.RegisterType<SessionDataManager>().As<ISessionDataManager>();
            // ДБ Cheque2
            builder.RegisterType<CASH_SESSION_BL>().As<ICashSessionDataManager>();
            builder.RegisterType<CHEQUE2_BL>().As<IChequeDataManager>();
            // Конфигурация
            builder.RegisterType<EvotorEnvironment>().As<IEvotorEnvironment>();
            // Under Autofac's default per-dependency lifetime this factory runs Load on every
            // resolve, so Main and the API client each get a separately loaded configuration.
            builder.Register(context =>
            {
                var configuration = new AppConfigEvotorConfiguration();
                configuration.Load();
                return configuration;
            }).As<IEvotorConfiguration>();
            // Доступ к API
            builder.Register(context =>
            {
                // The API client takes its base address and access token from a freshly resolved
                // configuration.
                var confiruration = context.Resolve<IEvotorConfiguration>();
                return new EvotorApiV1(confiruration.BaseAddress, confiruration.AccessToken);
            }).As<IEvotorApi>();
            // Поставщик загрузки из Эвотор
            builder.RegisterType<EvotorImporter>().As<IEvotorImporter>();
            // Поставщик выгрузки в Эвотор
            builder.RegisterType<EvotorExporter>().As<IEvotorExporter>();
            // Сервис
            builder.RegisterType<EvotorExchangeService>().As<IEvotorExchangeService>();
            return builder.Build();
        }

        private static void Greetings()
        {
            // The previous colour is saved and restored, so later console output keeps the
            // console's own colour.
            var fg = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Cyan;
            Console.WriteLine("Нажмите CTRL+C, CTRL+BREAK для завершения");
            Console.ForegroundColor = fg;
        }
    }
}
