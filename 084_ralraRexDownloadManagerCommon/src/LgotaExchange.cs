/*
 * Starts the Lgota exchange background work. On start it builds a remoting proxy to the local
 * exchange service, reads the settings, and stops at once if the service is not installed.
 * Otherwise it announces the enabled features and launches each exchanger through an asynchronous
 * delegate call. Each exchanger repeats Run and then waits through the host's WaitDisconnect for
 * its own interval, until CancelRun is set. Exchangers get their own proxies and wrappers and
 * share only this object, used for cancellation and for relaying notifications.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Messaging;
using ralraRex.Hosts;
using ralraRex.DownloadManager.Common.Lgota;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaExchange: BaseDownloadManagerService
	{
		/// <summary>
		/// Signature used to run RunExchanger asynchronously through BeginInvoke and EndInvoke.
		/// </summary>
		private delegate void RunExchangerDelegate(ILgotaExchanger exchanger, int timeout);

		private readonly IDownloadManagerServiceHost _serviceHost;
		/// <summary>
		/// Created in StartService. It is null before that, so the handlers check it before
		/// notifying.
		/// </summary>
		private LgotaExchangeService _settingsAndNotifyService;


		public LgotaExchange(IDownloadManagerServiceHost serviceHost)
			: base(serviceHost)
		{
			_serviceHost = serviceHost;
		}

		/// <summary>
		/// Set only when RunLgotaRecipeExchange runs, so it stays null if the service is not
		/// installed or startup failed earlier.
		/// </summary>
		public LgotaRecipeExchange RecipeExchange { get; private set; }

		protected override void StartService()
		{
			// Activator.GetObject only builds a proxy; an unreachable service first shows up at
			// the GetSettings call below.
			string lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaExchangeService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = (ILgotaExchangeService) Activator.GetObject(typeof(ILgotaExchangeService), lgotaServiceUri);
			_settingsAndNotifyService = new LgotaExchangeService(service);
			try
			{
				LgotaRecipeServiceSettings settings = _settingsAndNotifyService.GetSettings();
				// Returning here starts no exchanger at all.
				if (!settings.IsServiceInstalled)
					return;

				string message = GetStartMessage(settings);
				_settingsAndNotifyService.Notify(message);

				// Each Run* call starts its exchanger immediately. An exception in a later call
				// leaves the earlier exchangers running and skips the rest.
				RunLgotaRecipeExchange(settings);
				RunLgotaRecipeResponder(settings);

				if (settings.GetRecipeReestr)
				{
					RunLgotaRecipeReestrExchnage(settings);
				}
					
				RunLgotaDrugstoreExchange(settings);
				RunLgotaContractExchange(settings);
				RunLgotaDocumentHashExchange(settings);
				// The hash calculator takes no settings and no remote service; it works only with
				// the local contract service.
				RunLgotaDocumentHashCalculate();
				RunLgotaReplicationInfoExchange(settings);
				RunLgotaAgreementExchange(settings);
			}
			catch (Exception e)
			{
				if (_settingsAndNotifyService != null)
					_settingsAndNotifyService.TryNotify("{0}:{1}", "Ошибка при запуске сервиса обмена с льготой", e.Message);
			}
		}

		/// <summary>
		/// Example: with only RecipeExchange and SendRemain set, the result is the base text
		/// followed directly by "(обмен рецептами, отправка остатков)". With no flags set, the base
		/// text is returned alone.
		/// </summary>
		private static string GetStartMessage(LgotaRecipeServiceSettings settings)
		{
			string message = "Сервис обмена с льготой запущен";
			List<string> features = new List<string>();
			if (settings.RecipeExchange)
				features.Add("обмен рецептами");
			if (settings.SendRemain)
				features.Add("отправка остатков");
			if (settings.GetGosContract)
				features.Add("загрузка госконтрактов");
			if (settings.ShipmentAndOrderExchange)
				features.Add("обмен заказами от покупателей, отгрузками и договорами");
			if (settings.ReplicationInfoExchange)
				features.Add("отправка информации о репликации");
			if (settings.LoadMedAppointments)
				features.Add("обмен мед. назначениями");
			if (features.Count > 0)
				message = message + "(" + String.Join(", ", features.ToArray()) + ")";
			return message;
		}

		private void BeginRunExchanger(ILgotaExchanger exchanger, int timeout)
		{
			var runDelegate = new RunExchangerDelegate(RunExchanger);
			var cb = new AsyncCallback(EndRunExchanger);
			// The exchanger is passed as the async state so EndRunExchanger can name it in an
			// error message.
			runDelegate.BeginInvoke(exchanger, timeout, cb, exchanger);
		}

		private void EndRunExchanger(IAsyncResult ar)
		{
			var runDelegate = (RunExchangerDelegate) ((AsyncResult) ar).AsyncDelegate;
			try
			{
				// EndInvoke rethrows whatever ended RunExchanger. An exception escaping an
				// exchanger's Run therefore ends that exchanger's loop for good and is reported
				// here once.
				runDelegate.EndInvoke(ar);
			}
			catch (Exception e)
			{
				if (_settingsAndNotifyService != null)
					_settingsAndNotifyService.TryNotify("Сервис обмена с льготой:{1} неожиданно завершил работу. Ошибка: {0}", e.Message, ((ILgotaExchanger)ar.AsyncState).Name);
			}
		}

		private void RunExchanger(ILgotaExchanger exchanger, int timeout)
		{
			// Subscribed once per exchanger before its loop and never removed.
			exchanger.Notify += OnNotify;
			while (!CancelRun)
			{
				exchanger.Run();
				// Pauses between runs for the timeout given by the caller: 60000 for most
				// exchangers, 60*60*1000 for the hourly ones.
				_serviceHost.WaitDisconnect(timeout);
			}
		}

		private void OnNotify(object sender, LgotaExchangeNotifyEventArgs e)
		{
			if (_settingsAndNotifyService != null)
				_settingsAndNotifyService.Notify(e.Message, e.Args);
		}

		private void RunLgotaRecipeExchange(LgotaRecipeServiceSettings settings)
		{
			// Each Run* method builds a fresh proxy and wrapper, so exchangers never share a
			// service instance.
			string lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaRecipeService((ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), lgotaServiceUri));
			var remote = new RemoteLgotaRecipeService(settings);
			RecipeExchange = new LgotaRecipeExchange(this, service, remote, settings);
			BeginRunExchanger(RecipeExchange, 60000);
		}

		private void RunLgotaRecipeResponder(LgotaRecipeServiceSettings settings)
		{
			string lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaRecipeService((ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), lgotaServiceUri));
			var remote = new RemoteLgotaRecipeService(settings);
			var exchange = new LgotaRecipeResponder(this, service, remote, settings);

			BeginRunExchanger(exchange, 60000);
		}

		private void RunLgotaRecipeReestrExchnage(LgotaRecipeServiceSettings settings)
		{
			var lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaRecipeService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaRecipeService((ILgotaRecipeService)Activator.GetObject(typeof(ILgotaRecipeService), lgotaServiceUri));
			var remote = new RemoteLgotaRecipeService(settings);
			var exchange = new LgotaRecipeReestrExchange(this, service, remote, settings);
			BeginRunExchanger(exchange, 60000);
		}

		private void RunLgotaDrugstoreExchange(LgotaRecipeServiceSettings settings)
		{
			string lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaDrugstoreService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaDrugstoreService((ILgotaDrugstoreService)Activator.GetObject(typeof(ILgotaDrugstoreService), lgotaServiceUri));
			var remote = new RemoteLgotaDrugstoreService(settings);
			var exchange = new LgotaDrugstoreExchange(this, service, remote, settings);

			BeginRunExchanger(exchange, 60000);
		}

		private void RunLgotaReplicationInfoExchange(LgotaRecipeServiceSettings settings)
		{
			var lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaDrugstoreService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaDrugstoreService((ILgotaDrugstoreService)Activator.GetObject(typeof(ILgotaDrugstoreService), lgotaServiceUri));
			var remote = new RemoteLgotaDrugstoreService(settings);
			var exchange = new LgotaReplicationInfoExchange(this, service, remote, settings);

			// Replication info uses the longer 60*60*1000 interval instead of 60000.
			BeginRunExchanger(exchange, 60 * 60 * 1000);
		}

		private void RunLgotaContractExchange(LgotaRecipeServiceSettings settings)
		{
			string lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaContractService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaContractService((ILgotaContractService)Activator.GetObject(typeof(ILgotaContractService), lgotaServiceUri));
			var remote = new RemoteLgotaContractService(settings);
			var exchange = new LgotaContractExchange(this, service, remote, settings);

			BeginRunExchanger(exchange, 60000);
		}

		private void RunLgotaDocumentHashExchange(LgotaRecipeServiceSettings settings)
		{
			string lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaContractService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaContractService((ILgotaContractService)Activator.GetObject(typeof(ILgotaContractService), lgotaServiceUri));
			var remote = new RemoteLgotaContractService(settings);
			// Built without settings or this object, unlike the other exchangers.
			var exchanger = new DocumentHashesExchanger(service, remote);

			BeginRunExchanger(exchanger, 60000);
		}

		private void RunLgotaDocumentHashCalculate()
		{
			string lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaContractService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaContractService((ILgotaContractService)Activator.GetObject(typeof(ILgotaContractService), lgotaServiceUri));
			var calculator = new DocumentHashesCalculator(service);

			BeginRunExchanger(calculator, 60*60*1000);
		}

		private void RunLgotaAgreementExchange(LgotaRecipeServiceSettings settings)
		{
			string lgotaServiceUri = LgotaRecipeServiceUtils.GetLocalLgotaContractService(_serviceHost.UpdateHost, _serviceHost.UpdatePort);
			var service = new LgotaContractService((ILgotaContractService)Activator.GetObject(typeof(ILgotaContractService), lgotaServiceUri));
			var remote = new RemoteLgotaContractService(settings);
			var exchange = new LgotaAgreementExchange(this, service, remote, settings);

			BeginRunExchanger(exchange, 60*60*1000);
		}
	}
}
