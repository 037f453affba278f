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
            // Only Enqueue takes the lock. Dequeue and Count read the queue without it.
            lock (_queue)
            {
                _queue.Enqueue(item);
            }
        }

        public T Dequeue()
        {
            // Throws InvalidOperationException when the queue is empty, and does not wait for an
            // item.
            return _queue.Dequeue();
        }

        public int Count
        {
            get { return _queue.Count; }
        }
    }
}
