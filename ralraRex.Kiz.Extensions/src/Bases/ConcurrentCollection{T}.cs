using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Потокобезопасная очередь, перебор которой забирает элементы: каждый добавленный элемент
    /// выдается перебором один раз.
    /// </summary>
    public class ConcurrentCollection<T> : IEnumerable<T>
    {
        readonly ConcurrentQueue<T> _items = new ConcurrentQueue<T>();

        public int Count
        {
            get { return _items.Count; }
        }

        public void Add(T item)
        {
            _items.Enqueue(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            T item;
            while (_items.TryDequeue(out item))
                yield return item;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
