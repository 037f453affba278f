/*
 * Runs the master node's message processing. Run resolves the order, reserve response, reserve
 * request and remains sources from the Autofac container under the master name and subscribes
 * every matching subscriber to each. It then starts a timer that refuses orders whose reserve has
 * expired. Stop disposes the sources and then calls Dispose, which sets the disposed flag and
 * releases the timer. The timer callback and Dispose share that flag and the timer field, so a
 * tick arriving after shutdown does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.EShop.Service.Ioc;
using Autofac;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Handlers;
using NLog;
using System.Threading;

namespace ralraRex.EShop.Service
{
    using ralraRex.Messaging.Interfaces.Infrastructure;
    using ILogger = NLog.ILogger;
    using LogManager = NLog.LogManager;

    public class Master : IDisposable
    {
        private readonly IContainer _container;
        private static readonly ILogger Logger = LogManager.GetLogger(typeof (Master).ExplainName(false));

        /// <summary>
        /// Resolved sources, kept so Stop can dispose them. They are null before Run and after
        /// Stop.
        /// </summary>
        private List<IObservable<ESHOP_ORDER>> _orderQueues;
        private List<IObservable<ReserveResponseMessage>> _responseQueues;
        private List<IObservable<ReserveRequestMessage>> _requestQueues;
        private List<IObservable<RemainsMessage>> _remainQueues;
        
        /// <summary>
        /// Read by the timer callback on a thread-pool thread, so checks are skipped once Dispose
        /// has run.
        /// </summary>
        private bool _disposed = false;
        private Timer _oldReserveCheckTimer;

        public Master(IContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            _container = container;
        }

        public bool Run()
        {
            try
            {
                Logger.Info("Запуск master'а");

                Logger.Info("Инициализация очередей заказов");
                _orderQueues = _container.ResolveNamed<IEnumerable<IObservable<ESHOP_ORDER>>>(CommonModule.Master).ToList();
                // Subscribers are sorted ascending by Priority and subscribed in that order to
                // every queue. With 2 queues and 3 subscribers that is 6 Subscribe calls.
                var orderSubscribers = _container.ResolveNamed<IEnumerable<ISubscriber<ESHOP_ORDER>>>(CommonModule.Master).OrderBy(s => s.Priority).ToList();
                foreach (var queue in _orderQueues)
                {
                    orderSubscribers.ForEach(s => queue.Subscribe(s));
                }

                Logger.Info("Инициализация очередей ответов по резервированию");
                _responseQueues = _container.ResolveNamed<IEnumerable<IObservable<ReserveResponseMessage>>>(CommonModule.Master).ToList();
                var reserveResponseSubscribers = _container.ResolveNamed<IEnumerable<ISubscriber<ReserveResponseMessage>>>(CommonModule.Master).OrderBy(s => s.Priority).ToList();
                foreach (var queue in _responseQueues)
                {
                    reserveResponseSubscribers.ForEach(s => queue.Subscribe(s));
                }

                Logger.Info("Инициализация очередей запросов по резервированию");
                _requestQueues = _container.ResolveNamed<IEnumerable<IObservable<ReserveRequestMessage>>>(CommonModule.Master).ToList();
                var reserveRequestSubscribers = _container.ResolveNamed<IEnumerable<ISubscriber<ReserveRequestMessage>>>(CommonModule.Master).OrderBy(s => s.Priority).ToList();
                foreach (var queue in _requestQueues)
                {
                    reserveRequestSubscribers.ForEach(s => queue.Subscribe(s));
                }

                Logger.Info("Инициализация очередей остатков");
                _remainQueues = _container.ResolveNamed<IEnumerable<IObservable<RemainsMessage>>>(CommonModule.Master).ToList();
                var remainsSubscribers = _container.ResolveNamed<IEnumerable<ISubscriber<RemainsMessage>>>(CommonModule.Master).OrderBy(s => s.Priority).ToList();
                foreach (var queue in _remainQueues)
                {
                    remainsSubscribers.ForEach(s => queue.Subscribe(s));
                }

                // The first check runs after 5 minutes. The 30-minute period only matters until
                // that first callback, which replaces it with a one-shot schedule.
                _oldReserveCheckTimer = new Timer(
                    CheckReserveTime,
                    null,
                    new TimeSpan(0, 5, 0),
                    new TimeSpan(0, 30, 0)
                );
                Logger.Info("Master запущен");
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed resolve, makes Run return false. Sources
                // resolved before the failure stay in their fields, so Stop still disposes them.
                Logger.Fatal(ex);
                return false;
            }
        }

        public void Stop()
        {
            Logger.Info("Остановка master'а");
            if (_orderQueues != null)
            {
                Logger.Info("Остановка очередей заказов");
                // Each source is cast to IDisposable, so every resolved observable must implement
                // it. Otherwise the cast throws and the remaining steps of Stop are skipped.
                _orderQueues.ForEach(observable => ((IDisposable)observable).Dispose());
                // Clearing the field makes a second Stop skip this block.
                _orderQueues = null;
            }
            if (_responseQueues != null)
            {
                Logger.Info("Остановка очередей ответов по резервированию");
                _responseQueues.ForEach(observable => ((IDisposable)observable).Dispose());
                _responseQueues = null;
            }
            if (_requestQueues != null)
            {
                Logger.Info("Остановка очередей запросов по резервированию");
                _requestQueues.ForEach(observable => ((IDisposable)observable).Dispose());
                _requestQueues = null;
            }
            if (_remainQueues != null)
            {
                Logger.Info("Остановка очередей остатков");
                _remainQueues.ForEach(observable => ((IDisposable)observable).Dispose());
                _remainQueues = null;
            }
            Dispose();
            Logger.Info("Master остановлен");
        }

        private void CheckReserveTime(object state)
        {
            if (_disposed)
            {
                // проверка не проводится, если объект уже освобожден
                return;
            }

            // Suspends the timer so a long check cannot overlap with another tick.
            _oldReserveCheckTimer.Change(Timeout.Infinite, Timeout.Infinite);
            try
            {
                var orderDataManager = new EShopOrderDataManager(null);

                // Expired orders get their round incremented, their status set to Refused and a
                // return comment, in three separate calls over the same ids. An empty result gives
                // each call an empty array.
                var ordersNumberArray = orderDataManager.GetOrdersIdWithExpiredReserve();
                orderDataManager.IncrementOrderRound(ordersNumberArray.ToArray());
                orderDataManager.ChangeStatus(OrderStatus.Refused, ordersNumberArray.ToArray());
                orderDataManager.SetReturnComment("Заказ не подтвержден.", ordersNumberArray.ToArray());
                foreach (var number in ordersNumberArray)
                {
                    Logger.Debug("Срок резерва для заказа {0} истек, резерв будет отменен", number);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                try
                {
                    // A zero period makes this a single run after 30 minutes. Checks are therefore
                    // spaced 30 minutes after the previous one ends, not on a fixed clock.
                    _oldReserveCheckTimer.Change(new TimeSpan(0, 30, 0), TimeSpan.Zero);
                }
                catch (ObjectDisposedException)
                {
                    // The master was stopped during the check; there is nothing to rearm.
                }
            }
        }

        public void Dispose()
        {
            // The flag is set before the timer is disposed so that a callback already queued
            // returns early. The queues are released only through Stop.
            _disposed = true;

            if (_oldReserveCheckTimer != null)
            {
                _oldReserveCheckTimer.Dispose();
            }
        }
    }
}
