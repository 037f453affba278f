/*
 * Waits three seconds, then runs the update with the first command-line argument as the
 * destination subfolder. Any exception is sent through ErrorSender with the updater's error
 * settings and logged.
 */
using ralraRex.Replication.Common;
using ralraRex.Replication.Domain;
using ralraRex.Replication.Domain.Configuration;
using NLog;
using System;

namespace ralraRex.Replication.Updater
{
    class Program
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        static void Main(string[] args)
        {
            System.Threading.Thread.Sleep(3000);

            try
            {
                // With no argument, the empty subfolder makes Path.Combine put files straight into
                // the parent folder.
                var path = args.Length > 0 ? args[0] : "";
                RabbitUpdaterLogic.Update(path);
            }
            catch (Exception ex)
            {
                var rabbitConfig = new RabbitConfigurationManager(EReplicationRmDirection.Updater).Load();
                ErrorSender.SendException(ex, ralraRex.Replication.Domain.DAL.DbAccessor.SelfGlobalCode, rabbitConfig.ErrorConfig);
                Log.Error("Ошибка обновления");
                Log.Error(ex.ToString());
            }
        }

    }
}
