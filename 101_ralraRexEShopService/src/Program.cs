/*
 * Starts the node's components and keeps the process alive until Ctrl+C. Main parses startup
 * parameters, builds an Autofac container from modules chosen by the NodeType flags, creates a
 * master, slave and Bitrix component for each flag set, and opens one SQL connection that the
 * persistent locks share. After a 700 ms window in which Ctrl+C can cancel, master and slave each
 * take their named lock before optional Rabbit configuration and startup. The Ctrl+C handler
 * starts Stop tasks and sets the break event; Main then waits for those tasks and releases the
 * locks and the connection. Invalid parameters skip all of this and only wait up to 10 seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.EShop.Service.Infrastructure;
using ralraRex.EShop.Service.Ioc;
using ralraRex.EShop.Service.Parameters;
using ralraRex.MetaData;
using ralraRex.MetaData.Locks;
using ralraRex.MetaData.Server;
using ralraRex.Messaging;
using JetBrains.Annotations;
using NLog;
using System.Data.SqlClient;

namespace ralraRex.EShop.Service
{
	internal class Program
	{
		internal static ILogger Logger = LogManager.GetLogger(typeof(Program).ExplainName());

		/// <summary>
		/// Entity and key together identify a lock; master and slave use different keys, so one
		/// process can hold both.
		/// </summary>
		internal const string LockEntity = "EShop.Adapter";
		internal const string LockKeySlave = "Slave";
		internal const string LockKeyMaster = "Master";
		/// <summary>
		/// Null only when parsing failed, in which case no component code runs; read later by
		/// CreateComponents, RunMaster and RunSlave.
		/// </summary>
		internal static StartupParameters StartupParameters;
		/// <summary>
		/// Opened in CreateComponents, shared by both locks, and closed in DisposeLocks after the
		/// locks are released.
		/// </summary>
		internal static SqlConnection LockConnection;

		/// <summary>
		/// Set by Lock and held until DisposeLocks.
		/// </summary>
		private static IPersistentConnectionLock _masterLock;
		private static IPersistentConnectionLock _slaveLock;

		[UsedImplicitly]
		private static void Main(string[] args)
		{
			IContainer container;
			RabbitConfigurator configurator;

			Greetings();
			// Signals shutdown; set by the Ctrl+C handler, or by Main itself when no component
			// started.
			var breakEvent = new ManualResetEvent(false);

			StartupParameters = ParseParameters();
			if (StartupParameters != null)
			{
				Master master;
				Slave slave;
				Bitrix bitrix;

				var tasks = new List<Task>();

				try
				{
					container = BuildContainer(StartupParameters);
					CreateComponents(container, out master, out slave, out bitrix, out configurator);

					// The handler captures the components, which are null for flags not set, and
					// the task list that Main waits on below.
					Console.CancelKeyPress += (sender, eventArgs) => CancelRequest(eventArgs, master, slave, bitrix, tasks, breakEvent);

					var compLocked = false;
					// If Ctrl+C already set the event within 700 ms, no component is run and
					// compLocked stays false.
					if(!breakEvent.WaitOne(TimeSpan.FromMilliseconds(700)))
						compLocked = RunComponents(container, master, slave, bitrix, configurator);

					// False when no component reported success, when none was created, or when
					// cancel came early; Main then sets the event itself and pauses 10 seconds
					// before shutting down.
					if(!compLocked)
					{
						breakEvent.Set();
						Thread.Sleep(TimeSpan.FromSeconds(10));
					}

					// Blocks until Ctrl+C; returns at once if the event is already set.
					breakEvent.WaitOne();
				}
				catch (Exception e)
				{
					Logger.Fatal(e);
				}
				// Also reached after an exception; with no Ctrl+C the list is empty and this
				// returns immediately.
				Task.WaitAll(tasks.ToArray());
				tasks.Clear();

				DisposeLocks();
			}
			else
			{
				Console.CancelKeyPress += (sender, eventArgs) =>
                                          {
                                              eventArgs.Cancel = true;
                                              breakEvent.Set();
                                              Logger.Info("Получен запрос на завершение");
                                          };
				breakEvent.WaitOne(TimeSpan.FromSeconds(10));
			}
		}

        /// <summary>
        /// Null checks cover a failure before the connection was opened or before a lock was taken;
        /// locks go first because they use the connection.
        /// </summary>
        private static void DisposeLocks()
        {
            if (_masterLock != null)
            {
                _masterLock.Dispose();
            }

            if (_slaveLock != null)
            {
                _slaveLock.Dispose();
            }

            if (LockConnection != null)
            {
                LockConnection.Close();
            }
        }

		/// <summary>
		/// Results are OR-ed, so one started component is enough: master false and slave true gives
		/// true. |= still calls RunSlave and bitrix.Run after a failed master.
		/// </summary>
		private static bool RunComponents(IContainer container, Master master, Slave slave, Bitrix bitrix, RabbitConfigurator configurator)
		{
			bool isConfigured = false;
            
			if (master != null)
				isConfigured = RunMaster(container, master, configurator);

			if (slave != null)
				isConfigured |= RunSlave(container, slave, configurator);

			if (bitrix != null)
				isConfigured |= bitrix.Run();

			return isConfigured;
		}

		/// <summary>
		/// Cancel = true stops the runtime from ending the process, so Main can finish shutdown.
		/// Tasks are added before the event is set, so Main sees them when it wakes; the Stop calls
		/// run concurrently.
		/// </summary>
		private static void CancelRequest(ConsoleCancelEventArgs eventArgs, Master master, Slave slave, Bitrix bitrix, List<Task> tasks, ManualResetEvent breakEvent)
		{
			eventArgs.Cancel = true;
			Logger.Info("Получен запрос на завершение");

			if (master != null)
				tasks.Add(Task.Factory.StartNew(master.Stop));
			if (slave != null)
				tasks.Add(Task.Factory.StartNew(slave.Stop));

			if (bitrix != null)
				tasks.Add(Task.Factory.StartNew(bitrix.Stop));

			breakEvent.Set();
		}

		private static bool RunMaster(IContainer container, Master master, RabbitConfigurator configurator)
		{
			// The lock is taken before configuration and startup, which run only after Lock
			// returns.
			Lock(ref _masterLock, LockKeyMaster);
			if (StartupParameters.Configure)
			{
				// The configurator is non-null here because CreateComponents builds it whenever
				// Configure is set; remains queues are configured only when Remains is also set.
				configurator.ConfugureReserveMaster(container.ResolveNamed<Rabbit.Interfaces.IRabbitConfiguration>(CommonModule.MasterReserveRabbitConfiguration));

				if (StartupParameters.Remains)
					configurator.ConfugureRemainsMaster(container.ResolveNamed<Rabbit.Interfaces.IRabbitConfiguration>(MasterRemainsModule.MasterRemainsRabbitConfiguration));
			}

			var isStarted = master.Run();
            
			return isStarted;
		}

		private static bool RunSlave(IContainer container, Slave slave, RabbitConfigurator configurator)
		{
			// Same order as RunMaster, under the slave key.
			Lock(ref _slaveLock, LockKeySlave);
			if (StartupParameters.Configure)
			{
				configurator.ConfugureReserveSlave(container.ResolveNamed<Rabbit.Interfaces.IRabbitConfiguration>(SlaveReserveModule.SlaveReserveRabbitConfiguration));

				if (StartupParameters.Remains)
					configurator.ConfugureRemainsSlave(container.ResolveNamed<Rabbit.Interfaces.IRabbitConfiguration>(SlaveRemainsModule.SlaveRemainsRabbitConfiguration));
			}

			var isStarted = slave.Run();
            
			return isStarted;
		}

		/// <summary>
		/// ref lets this replace the static field; a lock already held is disposed first, then a
		/// new one is made on the shared connection and taken with a 10-second timeout.
		/// </summary>
		private static void Lock(ref IPersistentConnectionLock @lock, string key)
		{
			if (@lock != null)
			{
				@lock.Dispose();
			}
			@lock = new MsSqlGetAppLockWrapper(LockConnection, LockEntity, key);
			@lock.Lock(TimeSpan.FromSeconds(10));
		}

		private static void CreateComponents(IContainer container, out Master master, out Slave slave, out Bitrix bitrix, out RabbitConfigurator configurator)
		{
			var provider = container.Resolve<IConnectionStringProvider>();

			// Opened before any component exists, so the locks taken later in RunComponents have a
			// connection.
			LockConnection = new SqlConnection(provider.ConnectionString);
			LockConnection.OpenConnection();

			master = null;
			slave = null;
			bitrix = null;
			configurator = null;

			// Each flag is checked on its own: NodeType 5 (Master|Bitrix) creates master and
			// bitrix and leaves slave null.
			if (StartupParameters.NodeType.HasFlag(NodeType.Master))
				master = new Master(container);
			if (StartupParameters.NodeType.HasFlag(NodeType.Slave))
				slave = new Slave(container);
			if (StartupParameters.NodeType.HasFlag(NodeType.Bitrix))
				bitrix = new Bitrix(container);
			// The configurator gets the loaded data and the full node list; without Configure it
			// stays null and is never used.
			if (StartupParameters.Configure)
			{
				var dataManager = container.Resolve<IEShopDataManager>();
				var data = dataManager.Load();
				configurator = new RabbitConfigurator(data, dataManager.GetAllNodes(), container.Resolve<INodeConfiguration>());
			}
		}

		/// <summary>
		/// Any exception from Init is logged by message only and turned into null, which sends Main
		/// to its wait-only path.
		/// </summary>
		private static StartupParameters ParseParameters()
		{
			var parameters = new StartupParameters();
			try
			{
				parameters.Init();
			}
			catch (Exception exception)
			{
				Logger.Error(exception.Message);
				return null;
			}

			return parameters;
		}

		private static IContainer BuildContainer(StartupParameters parameters)
		{
			Logger.Info("Инициализация контейнера");
			var builder = new ContainerBuilder();

			// CommonModule is always registered; the other modules follow the flags.
			builder.RegisterModule<CommonModule>();

			if (parameters.NodeType.HasFlag(NodeType.Bitrix))
				builder.RegisterModule<BitrixModule>();
            
			// Bitrix also needs the master modules, so NodeType 4 alone registers BitrixModule
			// plus all four master modules.
			if (parameters.NodeType.HasFlag(NodeType.Master) || parameters.NodeType.HasFlag(NodeType.Bitrix))
			{
				builder.RegisterModule<MasterOrderModule>();
				builder.RegisterModule<MasterReserveModule>();
				builder.RegisterModule<MasterRemainsModule>();
				builder.RegisterModule<MasterFailoverModule>();
			}

			if (parameters.NodeType.HasFlag(NodeType.Slave))
			{
				builder.RegisterModule<SlaveReserveModule>();
				builder.RegisterModule<SlaveRemainsModule>();
				builder.RegisterModule<SlaveFailoverModule>();
			}

			var container = builder.Build();

			return container;
		}

		private static void Greetings()
		{
			var consoleColor = Console.ForegroundColor;
			Console.ForegroundColor = ConsoleColor.Cyan;
			Console.WriteLine("Нажмите CTRL+C, CTRL+BREAK для завершения");
			// Restores the color that was set before the message.
			Console.ForegroundColor = consoleColor;
		}
	}
}
