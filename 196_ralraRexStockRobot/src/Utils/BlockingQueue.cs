using System.Collections.Generic;

namespace ralraRex.StockRobot.Utils
{
    /// <summary>
    /// Блокируемая очередь.
    /// </summary>
    public class BlockingQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();

        /// <summary>
        /// Добавляем элемент в очередь.
        /// </summary>
        public void Enqueue(T item)
        {
            // Enqueue, Dequeue and Count all take the lock on the queue.
            lock (_queue)
            {
                _queue.Enqueue(item);
            }
        }

        public T Dequeue()
        {
            // Throws InvalidOperationException when the queue is empty, and does not wait for an
            // item.
            lock (_queue)
            {
                return _queue.Dequeue();
            }
        }

        public int Count
        {
            get { lock (_queue) { return _queue.Count; } }
        }
    }
}
