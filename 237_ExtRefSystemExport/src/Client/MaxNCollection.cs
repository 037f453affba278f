/*
 * Keeps the largest values added, up to a fixed count, in descending order in a fixed-size array.
 * Slots that hold default(T) count as empty, so Add rejects default values. Add scans from the end
 * to find where the value belongs, shifts the smaller items down, and drops the smallest one when
 * the array is full. The enumerator reads the live collection through the indexer, up to Length.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Упорядоченная коллекция с фиксированным колличеством элементов в порядке убывания.
    /// При добавлении элемента со значением по умолчанию исключение ArgumentException
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MaxNCollection<T> : IEnumerable<T> where T: IComparable<T>
    {
        private readonly T _default;
        /// <summary>
        /// Filled from index 0. Slots at or past Length hold default(T).
        /// </summary>
        private readonly T[] _array;

        /// <summary>
        /// Текущая длина
        /// </summary>
        public int Length { get; private set; }

        /// <summary>
        /// Максимальная длина
        /// </summary>
        public int MaxLength { get { return _array.Length; } }

        /// <summary>
        /// Индексатор
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public T this[int index]
        {
            get
            {
                // A negative index is rejected by the array access itself.
                if (index >= Length)
                    throw new IndexOutOfRangeException();
                return _array[index];
            }
        }

        /// <summary>
        /// Конструктор по умолчанию. Создает колекцию на 3 элемента
        /// </summary>
        public MaxNCollection(): this(3){}
        
        /// <summary>
        /// Конструктор
        /// </summary>
        public MaxNCollection(int maxLength)
        {
            _default = default(T);
            _array = new T[maxLength];
        }

        /// <summary>
        /// Добавление элемента
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Индекс добавленного элемента. Если не добавлен, то -1</returns>
        public int Add(T value)
        {
            if (Equals(_default, value)) throw new ArgumentException();
            int pos = _array.Length;
            // Walks up from the last slot while a slot is empty or holds a value that is not
            // greater, so pos ends just below the last greater item, and an equal value goes ahead
            // of its equals. Example with capacity 3 holding 9, 5 and one empty slot, adding 7:
            // the empty slot gives pos 2, 5 gives pos 1, and 9 stops the scan. Then 5 shifts to
            // slot 2 and 7 goes into slot 1, giving 9, 7, 5.
            for (int index = _array.Length - 1; index >= 0; index--)
            {
                var cur = _array[index];
                if (!Equals(_default, cur) && cur.CompareTo(value) > 0)
                    break;
                pos = index;
            }
            // The array is full and its last item is greater, as when adding 3 to 9, 7, 5. With a
            // capacity of 0 this path is always taken.
            if (pos == _array.Length) return -1;
            // Shifting overwrites the last slot, so a full collection loses its smallest item
            // while Length stays at MaxLength.
            for (int index = _array.Length - 1; index > pos; index--)
            {
                _array[index] = _array[index - 1];
            }
            _array[pos] = value;
            if (Length < _array.Length)
                this.Length++;
            return pos;
        }

        /// <summary>
        /// Возвращает перечислитель, перебирающий элементы в коллекции
        /// </summary>
        /// <returns></returns>
        public IEnumerator<T> GetEnumerator()
        {
            return new MaxNCollectionEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region Implementation

        private class MaxNCollectionEnumerator : IEnumerator<T>
        {
            private readonly MaxNCollection<T> _collection;
            private int _index;
            public MaxNCollectionEnumerator(MaxNCollection<T> collection)
            {
                _collection = collection;
                Reset();
            }
            #region IEnumerator<T> Members

            public void Dispose()
            {
            }

            #endregion

            #region IEnumerator Members

            public bool MoveNext()
            {
                // Length is read on every call, so items added during enumeration are seen.
                if (_index < _collection.Length - 1)
                {
                    _index++;
                    return true;
                }

                return false;
            }

            public void Reset()
            {
                // With index -1, reading Current before MoveNext throws from the array access.
                _index = -1;
            }

            public T Current
            {
                get { return _collection[_index];}
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            #endregion
        }
        #endregion
    }
}
