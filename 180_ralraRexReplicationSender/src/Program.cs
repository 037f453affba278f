using ralraRex.Replication.Common;
using ralraRex.Replication.Domain;
using ralraRex.Replication.Domain.AppLock;
using ralraRex.Replication.Domain.Configuration;
using ralraRex.Replication.Domain.DAL;
using ralraRex.Replication.Sender.Interfaces;
using NLog;
using System;
using System.Diagnostics;

namespace ralraRex.Replication.Sender
{
	class Program
	{
		private static readonly Logger Log = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Точка входа в программу (Отправитель)
		/// </summary>
		/// <param name="args">Параметры командной строки</param>
		static void Main(string[] args)
		{
			try
			{
				// Logging the options first reads CommandLineParcer, which triggers parsing before
				// any flag is checked.
				ShowCommandLineArguments();
				if (CommandLineParcer.IsHelp)
				{
					ShowHelp();
					return;
				}

				//блокировка на уровне Приложения
				if (GetAppLockIfNecessary())
				{
					// If Execute throws, ReleaseAppLock is skipped and the lock stays held by this
					// process until whatever PrinotoAppLock does on exit.
					Execute();
					//снять блокировку
					ReleaseAppLock();
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex.ToString());
			}
		}

		/// <summary>
		/// показать параметры коммандной строки
		/// </summary>
		private static void ShowCommandLineArguments()
		{
			Log.Info("--------------------------------------------------------");
			Log.Info("Программа запущена с параметрами:");
			Log.Info("--------------------------------------------------------");
			Log.Info("ToGlobalCode:  = {0}", CommandLineParcer.ToGlobalCode);
			Log.Info("IsNolock:  = {0}", CommandLineParcer.IsNolock);
			Log.Info("IsHelp:  = {0}", CommandLineParcer.IsHelp);
			Log.Info("FullOnlyMarketing:  = {0}", CommandLineParcer.FullOnlyMarketing);
			Log.Info("GarronexMarketing_Target_Off:  = {0}", CommandLineParcer.GarronexMarketingOff);
			Log.Info("GarronexMarketing_Target_Only:  = {0}", CommandLineParcer.GarronexMarketingOnly);
			Log.Info("ClassicDictionaryShort:  = {0}", CommandLineParcer.ClassicDictionaryShort);
			Log.Info("ClassicDictionaryFull:  = {0}", CommandLineParcer.ClassicDictionaryFull);
			Log.Info("ClassicDocumentShort:  = {0}", CommandLineParcer.ClassicDocumentShort);
			Log.Info("ClassicDocumentFull:  = {0}", CommandLineParcer.ClassicDocumentFull);
		}

		/// <summary>
		/// показать справку
		/// </summary>
		private static void ShowHelp()
		{
			Console.WriteLine("Репликация (Выгрузка).\n");
			Console.WriteLine("Параметры:");
			CommandLineParcer.P.WriteOptionDescriptions(Console.Out);
		}

		/// <summary>
		/// Взять блокировку приложения
		/// </summary>
		/// <returns></returns>
		private static bool IsLocked { get; set; }
		private static bool GetAppLockIfNecessary()
		{
			// Reset first so ReleaseAppLock releases only a lock this run actually took; with
			// -nolock it stays false.
			IsLocked = false;
			if (CommandLineParcer.IsNolock)
			{
				Log.Debug("Блокировка репликации не используется (-nolock)");
				return true;
			}

			string msg;
			IsLocked = PrinotoAppLock.GetAppLock(EAppLockResource.ReplicationSender, out msg);
			Log.Debug(msg);
			return IsLocked;
		}

		/// <summary>
		/// Снять блокировку
		/// </summary>
		private static void ReleaseAppLock()
		{
			if (IsLocked)
			{
				PrinotoAppLock.ReleaseAppLock(EAppLockResource.ReplicationSender);
				Log.Debug("Блокировка освобождена");
			}
		}



	    /// <summary>
	    /// Выполнить выгрузку
	    /// </summary>
	    private static void Execute()
		{
			var timer = Stopwatch.StartNew();

			//Получить настройки репликации
			var manager = new RabbitConfigurationManager(EReplicationRmDirection.Sender).Load();

			try
		    {
		        var arg = new SenderFactoryArg(manager);
                //Создать выгрузчик, который соответствует запущенной конфигурации
			    ISender sender = new SenderFactory().CreateSender(arg);

				//Выгрузить сформировать и выгрузить сообщения
				sender.Send();
				Log.Info("Время обработки: {0}", timer.Elapsed);
			}
			catch (Exception ex)
			{
				// The current site's code is attached to the error report, so the failing site can
				// be identified.
				var code = DbAccessor.SelfGlobalCode; //код текущей аптеки
				ErrorSender.SendException(ex, code, manager.ErrorConfig);
				// Rethrown so Main logs the full exception after the error has been reported.
				throw;
			}

			// Reached only after a successful send, clearing the stored hash of the last reported
			// error.
			ErrorSender.ResetLastErrorHash();
		}

	}

}
