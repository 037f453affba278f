/*
 * Polls for unprocessed orders once a second on a background task and passes some of them to a
 * blocking queue. Each pass sends the ids already held in Orders to INTERNET_ORDER_ONLINE_BL.Load
 * and appends whatever it returns to Orders. Only orders flagged IsRegister, IsRegistered or
 * IsDone are queued. Consumers take orders from QueueOrderRegisterOrRegistered. The loop never
 * exits, so the task returned by Run does not complete.
 */
using ralraRex.AtolOnline.API;
using ralraRex.AtolOnline.BusinessLogic;
using ralraRex.AtolOnline.DAL;
using ralraRex.AtolOnline.Transport;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ralraRex.AtolOnline.Jobs
{
    public class JobLoadUnprocessedOrders : Job
    {
        public List<INTERNET_ORDER_ONLINE> Orders = new List<INTERNET_ORDER_ONLINE>();
        public BlockingCollection<INTERNET_ORDER_ONLINE> QueueOrderRegisterOrRegistered = new BlockingCollection<INTERNET_ORDER_ONLINE>();
        public JobLoadUnprocessedOrders()
        {

        }

        public JobLoadUnprocessedOrders(Job producer) : base(producer)
        {

        }

        public async override Task Run()
        {
            await Task.Factory.StartNew(() =>
            {
                INTERNET_ORDER_ONLINE_BL BL = new INTERNET_ORDER_ONLINE_BL();
                Logger.Trace(string.Format($"Старт метода загрузки необработанных заказов"));

                while (true)
                {
                    // Находим необработанные заказы
                    List<long> loadedIds;
                    // Orders is read and changed only under its own lock, since the save job
                    // removes failed orders from it on its own thread.
                    lock (Orders)
                        loadedIds = Orders.Select(io => io.ID_INTERNET_ORDER_ONLINE).ToList();
                    // The id list is a snapshot taken under the lock, so the load runs without
                    // holding it.
                    var loadedOrders = BL.Load(loadedIds);
                    // A null result skips the pass, and an empty list adds and queues nothing.
                    if (loadedOrders != null)
                    {
                        lock (Orders)
                            Orders.AddRange(loadedOrders);

                        // Where is lazy, so this filter runs twice: once for Any and again for the
                        // foreach.
                        var list = loadedOrders.Where(io => io.IsRegister || io.IsRegistered || io.IsDone);
                        if (list.Any())
                        {
                            Logger.Trace(string.Format($"Добавляем необработанные заказы в очередь обработки"));
                        }
                        // На обработку пробивки чека заносим только заказы со статусом регистрации или завершен
                        foreach (INTERNET_ORDER_ONLINE order in list)
                        {
                            // No bound was set on the collection, so TryAdd never waits for space.
                            QueueOrderRegisterOrRegistered.TryAdd(order);
                        }
                    }
                    // Thread.Sleep blocks the pool thread running this loop between passes.
                    Thread.Sleep(1000);
                }
            });
        }
    }
}
