/*
 * Gives subclasses a generic work queue with a table of delayed entries, a worker loop and timing
 * statistics. An id goes straight into the queue, or, when given a positive delay, into
 * differedQueue with a due time. A second loop moves due ids into the queue every ten seconds, and
 * the worker loop takes one id at a time and waits for the subclass's ProcessElement to finish
 * before taking the next. StartQueue starts both loops. Only the named constructor sets Name and
 * the statistics writer; the parameterless one leaves both unset.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using System.Collections.Concurrent;
using System;
using System.Linq;
using System.Threading.Tasks;
using ralraRex.Kiz.Processes.CacheProcess;
using System.Diagnostics;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System.Threading;
using ralraRex.Kiz.Extensions.ExchangeInfo;
using ralraRex.Kiz.AppConfig;

namespace ralraRex.Kiz.Processes.QeueProcesses
{
    public abstract class QueueManager<T>
    {
        /// <summary>
        /// Maps each id to the time it becomes due. An id can be in this table and in the queue at
        /// the same time, because ExistsRequest checks only the queue.
        /// </summary>
        private ConcurrentDictionary<T, DateTime> differedQueue = new ConcurrentDictionary<T, DateTime>();
        /// <summary>
        /// Protected, so subclasses can enqueue directly without the duplicate check.
        /// </summary>
        protected ConcurrentQueue<T> queue = new ConcurrentQueue<T>();
        protected abstract Task ProcessElement(T element);
        private byte parallelNumber = 1; // Кол-во одновременно обрабатываемых элементов
        

        // информация о статистике
        private FixedSizedQueue<long> processingTimeQueue = new FixedSizedQueue<long>(100);
        protected IExchangeInfoWriter infoWriter;
        
        public QueueManager()
        {
            
        }

        protected QueueManager(string name)
            :this()
        {
            Name = name;
            infoWriter = this.CreateExchangeInfoWriter();
        }


        // добавляем заявку в очередь
        public virtual bool AddRequest(T id)
        {
            if (ExistsRequest(id))
            {
                return false;
            }
            // Putting an id into the queue cancels any delayed entry that is waiting for it.
            queue.Enqueue(id);
            if (differedQueue.ContainsKey(id))
            {
                DateTime date;
                differedQueue.TryRemove(id, out date);
            }
            return true;
        }

        public virtual bool AddRequest(T id, int afterSeconds)
        {
            if (ExistsRequest(id))
            {
                return false;
            }
            // A zero or negative delay enqueues the id at once through AddRequest(T).
            if (afterSeconds > 0)
            {
                AddToDifferedQueue(id, DateTime.Now.AddSeconds(afterSeconds));
            }
            else
            {
                return AddRequest(id);
            }
            return true;
        }


        public virtual bool RepeatReqeust(T id, int afterSeconds)
        {
            return AddRequest(id, afterSeconds);
        }


        /// <summary>
        /// Due delayed ids come back to the queue through this virtual method, so an override
        /// changes how they are re-queued.
        /// </summary>
        public virtual bool RepeatReqeust(T id)
        {
            return AddRequest(id);
        }

        private void AddToDifferedQueue(T key, DateTime value)
        {
            // If the id is already delayed, the earlier due time wins. An id due in 30 seconds
            // that is re-added with 20 becomes due in 20; re-added with 60, it stays at 30.
            differedQueue.AddOrUpdate(key, value, (x, y) => differedQueue[x] > y ? y : differedQueue[x]);

        }
        protected bool ExistsRequest(T id)
        {
            // This is a linear scan over a snapshot of the queue.
            return queue.Contains(id);
        }

        // запуск задачи по обработке документов
        protected void StartQueue(byte parallelNumber)
        {
            SetParallelNumber(parallelNumber);
            // Each call starts another pair of endless loops, one for the queue and one for
            // delayed ids.
            var task = new Task( ProcessQueue) ;
            task.Start();
            var task1 = new Task( ProcessDefferedTasks );
            task1.Start();
        }


        protected void ProcessDefferedTasks()
        {
            while (true)
            {
                // An id is due once its time has passed. The check runs every 10 seconds, so an id
                // can start up to about 10 seconds late.
                var list = differedQueue.Where(x => x.Value < DateTime.Now).Select(x => x.Key).ToList();
                foreach (var item in list)
                {
                    DateTime date;
                    // TryRemove re-queues an id only if it is still in the table, which it no
                    // longer is when AddRequest(T) has already taken it out.
                    if (differedQueue.TryRemove(item, out date))
                    {
                        RepeatReqeust(item);
                    }
                }

                Thread.Sleep(10000);
            }
        }

        protected void RegisterProcessResponse( ExchangeInfoUnitSimple unit, AsyncResponse asyncResponse, Guid element )
        {
            // The wait has no timeout (-1) and fires only once. The callback receives the
            // response, the statistics unit and the request id, bundled in a RequestInfo.
            ThreadPool.RegisterWaitForSingleObject(asyncResponse.Handle, new WaitOrTimerCallback(ProcessResponse),
                    new RequestInfo()
                    {
                        Response = asyncResponse,
                        ExchangeUnit = unit,
                        RequestId = element
                    }, -1, true);
        }
        /// <summary>
        /// Does nothing here; it runs when a response registered through RegisterProcessResponse
        /// completes.
        /// </summary>
        protected virtual void ProcessResponse(object state, bool timedOut)
        {

        }


        // запись статитики
        private IExchangeInfoWriter CreateExchangeInfoWriter()
        {
            // The mode is compared in lower case, so "Database" matches "database". An unknown
            // mode, or a missing connection string or root path, falls back to a writer that
            // records nothing.
            var mode = GTINUtils.As<string>(Kz<StatisticsRecordingMode>.As).ToLower();
            var connectionString = GTINUtils.As<string>(Kz<KizServerConnectionString>.As);
            var rootPath = GTINUtils.As<string>(Kz<StatisticsRootPath>.As);
            IExchangeInfoWriter writer = null;
            if (mode == "database" && !string.IsNullOrEmpty(connectionString))
            {
                GTINUtils.Trace(Kz.Log, "Для записи статистики используется база данных");
                writer = new DatabaseLayer.SqlDatabaseExchangeInfoWriter(connectionString);
            }
            else if (mode == "file" && !string.IsNullOrEmpty(rootPath))
            {
                GTINUtils.Trace(Kz.Log, "Для записи статистики CSV файл");
                writer = FileCsvExchangeInfoWriter.Instance;

            }
            else
            {
                GTINUtils.Trace(Kz.Log, "Запись статистики не производится");
                writer = new DummyExchangeInfoWriter();
            }
            return writer;
        }
        // очередь веремни обработки
        public void AddProcessingTime(long time)
        {
            processingTimeQueue.Enqueue(time);
        }

        public int CalculateAvgTime()
        {
            var timePerElements = processingTimeQueue.GetList();
            if (!timePerElements.Any())
            {
                // -1 means no timings have been recorded yet.
                return -1;
            }
            var avgTimePerElement = timePerElements.Average();
            // The average is truncated, not rounded: times of 100, 101 and 101 average 100.67 and
            // give 100.
            return (int)avgTimePerElement;
        }

        public int GetQueueLength()
        {
            return queue.Count;
           
        }


        public QueueInfo GetInfo()
        {
            var info = new QueueInfo()
            {
                QueueName = Name,
                QueueLength = GetQueueLength(),
                AvgProcessingTimePerElementMilliseconds = CalculateAvgTime()
            };

            return info;
        }

        protected string Name { get; private set; }

        // параллельное число потоков обработки
        private void SetParallelNumber(byte value)
        {
            // The value is clamped to the range 1 to 10, so 0 becomes 1 and 25 becomes 10.
            if (value < 1)
            {
                parallelNumber = 1;
                return;
            }

            if (value > 10)
            {
                parallelNumber = 10;
                return;
            }

            parallelNumber = value;
        }




        protected void ProcessQueue()
        {
            GTINUtils.Trace(Kz.Log, "Запущена обработка очереди отправки сообщений [{0}]. Параллельных потоков: {1}", Name, parallelNumber);
            while (true)
            {
                // Elements are handled one at a time, since each ProcessElement task is waited on
                // before the next dequeue. When the queue is empty, the loop sleeps for one
                // second.
                if (queue.TryDequeue(out T element))
                {
                    try
                    {
                        var task = ProcessElement(element);
                        task.Wait();
                    }
                    catch(Exception ex)
                    {
                        // An exception from one element is logged and the loop goes on with the
                        // next.
                        GTINUtils.Trace(Kz.Log, ex.ToString());
                    }
                }
                else
                {
                    Thread.Sleep(1000);
                }
            }
        }

        private class DifferetObject 
        {
            public T value { get; set; }

            public DateTime ProcessingDate { get; set; }
        }


    }
}
