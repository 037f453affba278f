/*
 * Runs one export pass to a courier: it wires up data managers and an FTP exporter in an Autofac
 * container, then sends lists, orders and interfirm movings changed since a stored database
 * timestamp. The stored value is "LastTS" in appSettings. Before exporting, the current @@DBTS is
 * captured, and it is written back to config only after all three exports finish. Any exception is
 * logged in Main and ends the run before that save, so the next run starts again from the old
 * timestamp.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using Autofac;
using Dapper;
using ralraRex.DeliveryList.Data.DataManagers.ExportToCourier;
using ralraRex.DeliveryList.Data.DataManagers.ExportToCourier.Exporters;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.DataManager;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;
using ralraRex.MetaData.Server;
using ralraRex.Messaging;
using NLog;

namespace ralrarex.DeliveryList.ExportToCourier
{
    class Program
    {
        private static IContainer _container;

        internal static ILogger Logger = LogManager.GetLogger(typeof(Program).ExplainName(false));

        static void Main()
        {
            try
            {
                // The container must exist before Export, since Export and GetCurrentDBTS both
                // resolve from the static field.
                _container = BuildContainer();
                Export();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static void Export()
        {
            var manager = _container.Resolve<IExportListsToCourierDataManager>();
            var ordersManager = _container.ResolveNamed<IExportDocumentsToCourierDataManager>("orders");
            var movingsManager = _container.ResolveNamed<IExportDocumentsToCourierDataManager>("interfirmMovings");
            var exporter = _container.Resolve<IExporterToCourier>();

            // Convert.ToInt64 returns 0 for a missing key, so everything is exported; a
            // non-numeric value throws and is logged by Main.
            var lastTs = Convert.ToInt64(ConfigurationManager.AppSettings["LastTS"]);
            // Read before exporting, so rows that change during the export have a later rowversion
            // and are picked up by the next run instead of being skipped.
            var dbTs = GetCurrentDBTS();

            Logger.Info("Экспорт экспедиционных листов.");
            exporter.ExportLists(manager.GetListsForExport(lastTs).ToList());

            Logger.Info("Экспорт заказов интернет-магазина.");
            exporter.ExportOrders(ordersManager.GetDocumentsForExport(lastTs).ToList());
            
            Logger.Info("Экспорт перемещений между подразделениями.");
            exporter.ExportInerfirmMovings(movingsManager.GetDocumentsForExport(lastTs).ToList());
            
            Logger.Info("Экспорт документов успешно завершен.");
            // Reached only if every export call returned without throwing.
            SaveLastTS(dbTs);
        }

        private static IContainer BuildContainer()
        {
            Logger.Debug("Инициализация контейнера.");

            var builder = new ContainerBuilder();
            // One provider instance is shared by all data managers and by GetCurrentDBTS.
            builder.RegisterInstance(ConnectionStringProvider.Current).As<IConnectionStringProvider>().SingleInstance();
            // The parameter is matched by constructor argument name, so renaming
            // "connectionStringProvider" in the manager breaks resolution.
            builder.RegisterType<ExportListsToCourierDataManager>()
                .WithParameter((p, c) => p.Name == "connectionStringProvider", (p, c) => c.Resolve<IConnectionStringProvider>())
                .As<IExportListsToCourierDataManager>()
                .SingleInstance();

            // The two document managers share one interface, so they are told apart only by the
            // names "orders" and "interfirmMovings" that Export resolves.
            builder.RegisterType<ExportOrdersToCourierDataManager>()
                .WithParameter((p, c) => p.Name == "connectionStringProvider", (p, c) => c.Resolve<IConnectionStringProvider>())
                .Named<IExportDocumentsToCourierDataManager>("orders")
                .SingleInstance();

            builder.RegisterType<ExportInterfirmMovingsToCourierDataManager>()
                .WithParameter((p, c) => p.Name == "connectionStringProvider", (p, c) => c.Resolve<IConnectionStringProvider>())
                .Named<IExportDocumentsToCourierDataManager>("interfirmMovings")
                .SingleInstance();

            builder.RegisterType<FtpExporter>()
                .WithParameter((p, c) => p.Name == "host", (p, c) => ConfigurationManager.AppSettings["FtpHost"])
                .WithParameter((p, c) => p.Name == "login", (p, c) => ConfigurationManager.AppSettings["Login"])
                .WithParameter((p, c) => p.Name == "password", (p, c) => ConfigurationManager.AppSettings["Password"])
                .As<IExporterToCourier>()
                .SingleInstance();

            var container = builder.Build();

            Logger.Debug("Контейнер успешно инициализирован.");
            return container;
        }

        private static void SaveLastTS(long timestamp)
        {
            // Opens the executable's own .config file, so the new timestamp is what the next run
            // reads from AppSettings.
            var configurationFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var timestampString = Convert.ToString(timestamp);

            // Updates the existing key, or adds it if the config has none.
            if (configurationFile.AppSettings.Settings["LastTS"] != null)
            {
                configurationFile.AppSettings.Settings["LastTS"].Value = timestampString;
            }
            else
            {
                configurationFile.AppSettings.Settings.Add("LastTS", timestampString);
            }

            configurationFile.Save();
        }

        private static long GetCurrentDBTS()
        {
            long result;

            using (var connection = new SqlConnection(_container.Resolve<IConnectionStringProvider>().ConnectionString))
            {
                // @@DBTS is the database's last-used rowversion, cast so it can be compared with
                // the stored LastTS as a number.
                result = connection.ExecuteScalar<long>("SELECT CAST(@@DBTS AS BIGINT)");
            }

            return result;
        }
    }
}
