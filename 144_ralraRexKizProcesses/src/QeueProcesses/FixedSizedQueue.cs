/*
 * Keeps only the most recent items, up to Limit, for concurrent writers and readers.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
namespace ralraRex.Kiz.Processes.QeueProcesses
{
    public class FixedSizedQueue<T>
    {
        ConcurrentQueue<T> q = new ConcurrentQueue<T>();
        private object lockObject = new object();

        public int Limit { get; set; }

        public FixedSizedQueue(int limit)
        {
            this.Limit = limit;
        }

        /// <summary>
        /// Trimming drops the oldest items first: with Limit 3 holding a, b, c, enqueuing d removes
        /// a. A Limit of zero or below leaves the queue empty.
        /// </summary>
        public void Enqueue(T obj)
        {
            q.Enqueue(obj);
            T discard;
            lock(lockObject)
            {
                while (q.Count > this.Limit && q.TryDequeue(out discard)) ;
            }
        }

        public List<T> GetList()
        {
            List<T> result;
            lock(lockObject)
            {
                result = q.ToList();
            }
            return result;
        }
    }
}
