/*
 * Entry point of the replication receiver. It either prints the option help, or takes the
 * application lock on the replication resource (unless -nolock is given), builds the RabbitMQ
 * receiver from configuration and processes its queues. Any exception that escapes is logged here
 * and not rethrown, so the process ends normally.
 */
using System;
using System.Diagnostics;
using ralraRex.ChangeLog.Models;
using ralraRex.Rabbit;
using ralraRex.Replication.Common;
using ralraRex.Replication.Domain;
using ralraRex.Replication.Domain.AppLock;
using ralraRex.Replication.Domain.Configuration;
using ralraRex.Replication.Domain.DAL;
using ralraRex.Serialization;
using Newtonsoft.Json;
using NLog;
using RabbitMQ.Client;

namespace ralraRex.Replication.Receiver
{
    class Program
    {
        public static Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// True only when this process actually obtained the lock; it stays false under -nolock, so
        /// ReleaseAppLock then does nothing.
        /// </summary>
        private static bool IsLocked { get; set; }

        static void Main(string[] args)
        {
            try
            {
                if (CommandLineParcer.IsHelp)
                {
                    ShowHelp();
                    return;
                }


                // A false result means the lock could not be taken, and the run ends without
                // touching any queue.
                if (GetAppLockIfNecessary())
                {
                    Execute();
                    ReleaseAppLock();
                }
            }
            catch (Exception e)
            {
                Log.Error(e.ToString());
            }
        }

        private static void ShowHelp()
        {
            Console.WriteLine("Репликация (загрузка).\n");
            Console.WriteLine("Параметры:");
            CommandLineParcer.P.WriteOptionDescriptions(Console.Out);
        }

        private static bool GetAppLockIfNecessary()
        {
            // Reset before each attempt so ReleaseAppLock never acts on a lock that was not
            // obtained.
            IsLocked = false;
            if (CommandLineParcer.IsNolock)
            {
                Log.Debug("Блокировка репликации не используется (-nolock)");
                return true;
            }

            string applockMessage;
            // GetAppLock returns whether the lock was obtained and reports its status text through
            // the out parameter; that text is logged in both outcomes.
            IsLocked = PrinotoAppLock.GetAppLock(EAppLockResource.ReplicationProcessing, out applockMessage);
            Log.Debug(applockMessage);
            return IsLocked;
        }

        private static void ReleaseAppLock()
        {
            if (IsLocked)
            {
                PrinotoAppLock.ReleaseAppLock(EAppLockResource.ReplicationProcessing);
                Log.Debug("Блокировка освобождена");
            }
        }

        static void Execute()
        {
            Log.Info("Конфигурирование");

            // Loading happens before the try block, so ErrorConfig is available to the catch
            // below; a failure while loading goes straight to the handler in Main.
            var rabbitConfigurationManager = new RabbitConfigurationManager(EReplicationRmDirection.Receiver)
                .Load();

            Log.Info("Обработка сообщений [host={0}, queue={1}]", rabbitConfigurationManager.Receiver.Host,
                rabbitConfigurationManager.QueueName);

            try
            {
                var stopWatch = Stopwatch.StartNew();

                var replReceiver = new ReplRabbitReceiver(
                    rabbitConfigurationManager
                );
                replReceiver.ProcessQueues();
                Log.Info("Обработка завершена [time={0}, records={1}]", stopWatch.Elapsed,
                    replReceiver.RecordsProcessed);
            }
            catch (Exception e)
            {
                // The exception is first sent through the configured error channel, then rethrown
                // so that Main also logs it.
                ErrorSender.SendException(e, DbAccessor.SelfGlobalCode, rabbitConfigurationManager.ErrorConfig);

                throw;
            }
        }
    }
}
