/*
 * Connects message queues to their handlers while the node runs as a slave, and tears them down on
 * shutdown. Run resolves three kinds of queues from the container under the CommonModule.Slave
 * name: reserve requests, reserve responses and remains. It also resolves the matching subscribers
 * for each kind and subscribes every subscriber to every queue of its kind. Stop disposes the
 * queues held in the fields. Program calls Run after taking the slave lock and Stop from a Ctrl+C
 * task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Service.Ioc;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Handlers;
using JetBrains.Annotations;
using NLog;

namespace ralraRex.EShop.Service
{
	using ralraRex.Messaging.Interfaces.Infrastructure;

	[UsedImplicitly]
	public class Slave
	{
		private static readonly ILogger Logger = LogManager.GetLogger(typeof(Slave).ExplainName());
		private readonly IContainer _container;

		/// <summary>
		/// Null until Run assigns them and again after Stop; Stop uses null to skip a kind.
		/// </summary>
		private List<IObservable<RemainsMessage>> _remainsQueues;
		private List<IObservable<ReserveRequestMessage>> _requestQueues;
		private List<IObservable<ReserveResponseMessage>> _responseQueues;

		public Slave([NotNull] IContainer container)
		{
			if (container == null) throw new ArgumentNullException("container");

			_container = container;
		}

		public bool Run()
		{
			try
			{
				Logger.Info("Запуск slave'а");

				Logger.Info("Инициализация очередей запросов на резервирование");
				_requestQueues = _container.ResolveNamed<IEnumerable<IObservable<ReserveRequestMessage>>>(CommonModule.Slave).ToList();
				var requestSubscribers = _container.ResolveNamed<IEnumerable<ISubscriber<ReserveRequestMessage>>>(CommonModule.Slave)
                          .OrderBy(s => s.Priority).ToList();
				_requestQueues.ForEach(queue => requestSubscribers.ForEach(s => queue.Subscribe(s)));

				Logger.Info("Инициализация очередей ответов по резервированию");
				_responseQueues = _container.ResolveNamed<IEnumerable<IObservable<ReserveResponseMessage>>>(CommonModule.Slave).ToList();
				var responseSubscribers = _container.ResolveNamed<IEnumerable<ISubscriber<ReserveResponseMessage>>>(CommonModule.Slave)
                          .OrderBy(s => s.Priority).ToList();
				_responseQueues.ForEach(queue => responseSubscribers.ForEach(s => queue.Subscribe(s)));

				Logger.Info("Инициализация очередей остатков");
				_remainsQueues = _container.ResolveNamed<IEnumerable<IObservable<RemainsMessage>>>(CommonModule.Slave).ToList();
				var remainsSubscribers = _container.ResolveNamed<IEnumerable<ISubscriber<RemainsMessage>>>(CommonModule.Slave)
                          .OrderBy(s => s.Priority).ToList();
				_remainsQueues.ForEach(queue => remainsSubscribers.ForEach(s => queue.Subscribe(s)));


				Logger.Info("Slave запущен");
				return true;
			}
			catch (Exception e)
			{
				Logger.Fatal(e);
				return false;
			}
		}

		/// <summary>
		/// A call before Run or a second call finds null lists and only logs.
		/// </summary>
		public void Stop()
		{
			Logger.Info("Остановка slave'а");

			if (_requestQueues != null)
			{
				Logger.Info("Остановка очередей запросов на резервирование");
				// Queues are disposed in the order request, response, remains, and each list is
				// cleared so later calls skip it.
				_requestQueues.ForEach(observable => observable.Dispose());
				_requestQueues = null;
			}

			if (_responseQueues != null)
			{
				Logger.Info("Остановка очередей ответов по резервированию");
				_responseQueues.ForEach(observable => observable.Dispose());
				_responseQueues = null;
			}

			if (_remainsQueues != null)
			{
				Logger.Info("Остановка очередей остатков");
				_remainsQueues.ForEach(observable => observable.Dispose());
				_remainsQueues = null;
			}

			Logger.Info("Slave остановлен");
		}
	}
}
