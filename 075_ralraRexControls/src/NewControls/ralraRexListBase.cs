using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Controls.NewControls {
    /// <summary>
    /// Base Collection Class
    /// </summary>
    /// <typeparam name="T">Type of generic</typeparam>
    public class ralraRexListBase<T> : IList<T>, IList, ICloneable {
        /// <summary>
        /// Predeclaration of event handlers
        /// </summary>
        /// <param name="sender">Object is generated this event</param>
        /// <param name="e">Generic arguments</param>
        protected delegate void ObjectAddEventHandler ( object sender , ObjectEventArgsBase<T> e );

        /// <summary>
        /// Raised after a slot is overwritten; the arguments carry the old item and the new item,
        /// both at the same index.
        /// </summary>
        protected delegate void ObjectReplaceEventHandler ( object sender , DoubleObjectEventArgsBase<T> e );

        /// <summary>
        /// Raised after an item has left the list; the index is -1 when the item was removed by
        /// value rather than by position.
        /// </summary>
        protected delegate void ObjectRemoveEventHandler ( object sender , ObjectEventArgsBase<T> e );

        /// <summary>
        /// Raised after the list has been emptied; the arguments carry none of the removed items.
        /// </summary>
        protected delegate void ListClearEventHandler ( object sender , EventArgs e );

        #region Объявление переменных

        //Становится возможным синхронизация COM-объекта при доступе из нескольких потоков
        private bool synchronized = false;

        //Получает или устанавливает объект, который может быть использован для синхронизации доступа к объекту ICollection [COM-specific]
        private object syncRoot = null;

        /// <summary>
        /// Checked first by every mutating member, so a read-only list neither changes nor raises
        /// any event.
        /// </summary>
        private bool readOnly = false;

        private ObjectAddEventHandler objectAddEvent;

        private ObjectReplaceEventHandler objectReplaceEvent;

        private ObjectRemoveEventHandler objectRemoveEvent;

        private ListClearEventHandler listClearEvent;

        /// <summary>
        /// Reported through IList.IsFixedSize only; it does not block Add, Insert or Remove.
        /// </summary>
        private bool fixedSize = false;

        /// <summary>
        /// Holds the items themselves; the designer serializes its contents rather than the
        /// reference.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        //     ralraRexListBase имеет двойное назначение.
        //     1. Может быть обобщенным
        //     2. Может быть использован в Контроллах как базовый.
        private List<T> objectList = new List<T>();

        #endregion

        #region Объявление свойств

        /// <summary>
        /// Отражает состояние коллекции
        /// Обеспечивает запрет на вставку, удаления, изменения объектов
        /// Если установлено true, функции изменения станут не доступны
        /// Установка свойства может произойти в любой момент
        /// </summary>
        [Description("Виртуальное свойство - \"Только для чтения?\"")]
        [DefaultValue(false)]
        [DisplayName("Только чтение?")]
        [Browsable(true)]
        protected virtual bool ReadOnly {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Событие-триггер: добавление объекта
        /// </summary>
        protected event ObjectAddEventHandler ObjectAddEvent {
            add { objectAddEvent += value; }
            remove { objectAddEvent -= value; }
        }

        /// <summary>
        /// Событие-триггер: замена объекта
        /// </summary>
        protected event ObjectReplaceEventHandler ObjectReplaceEvent {
            add { objectReplaceEvent += value; }
            remove { objectReplaceEvent -= value; }
        }

        /// <summary>
        /// Событие-триггер: удаление объекта
        /// </summary>
        protected event ObjectRemoveEventHandler ObjectRemoveEvent {
            add { objectRemoveEvent += value; }
            remove { objectRemoveEvent -= value; }
        }

        /// <summary>
        /// Событие-триггер: очистка коллекции
        /// </summary>
        protected event ListClearEventHandler ListClearEvent {
            add { listClearEvent += value; }
            remove { listClearEvent -= value; }
        }
        #endregion

        #region Переопределения методов для обобщений

        /// <summary>
        /// .Net 4.0
        /// 
        /// Determines the index of a specific item in the IList<T> (Generic List) 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf ( T item ) {
            return objectList.IndexOf ( item );
        }

        /// <summary>
        /// Inserts an item to the IList at the specified index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void Insert ( int index , T item ) {
            // The guard comes before the insert, so a rejected call leaves both the list and the
            // subscribers untouched.
            if (readOnly) {
                throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
            }

            // The list changes before the event is raised, so a handler already sees the item at
            // the index it is given.
            objectList.Insert ( index , item );
            if (objectAddEvent != null) {
                objectAddEvent ( this , new ObjectEventArgsBase<T> ( item , index ) );
            }
        }

        /// <summary>
        /// Removes the IList item at the specified index
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt ( int index ) {
            if (readOnly) {
                throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
            }

            // The item is captured before removal because the event reports the item itself, which
            // is no longer reachable by index afterwards.
            T tmp = objectList[index];
            objectList.RemoveAt ( index );
            if (objectRemoveEvent != null) {
                objectRemoveEvent ( this , new ObjectEventArgsBase<T> ( tmp , index ) );
            }
        }

        /// <summary>
        /// Gets or sets the item in the index position of the IList<br/>
        /// (maybe pre-CLR 4.0, CLR suppoters indexer in implicit method)
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public T this [ int index ] {
            get { return objectList[index]; }
            set {
                // This setter is reached by the generic indexer and by callers typed as IList<T>,
                // so it needs its own read-only check.
                if (readOnly) {
                    throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
                }

                // The old value must be read before the slot is overwritten, or the replace event
                // could only report the new one.
                T tmpObjA = objectList[index];
                objectList[index] = value;
                if (objectReplaceEvent != null) {
                    objectReplaceEvent ( this , new DoubleObjectEventArgsBase<T> ( tmpObjA , index , value , index ) );
                }

            }
        }

        /// <summary>
        /// Добавление объекта в конец коллекции
        /// </summary>
        /// <param name="item">Объект для вставки</param>
        public void Add ( T item ) {
            if (readOnly) {
                throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
            }

            objectList.Add ( item );
            if (objectAddEvent != null) {
                // The new item is always the last one, so its index is Count - 1 even when
                // duplicates exist.
                objectAddEvent ( this , new ObjectEventArgsBase<T> ( item , objectList.Count - 1 ) );
            }
        }

        /// <summary>
        /// Сброс коллекции для обеспечения освобождения памяти
        /// </summary>
        public void Clear () {
            if (readOnly) {
                throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
            }

            // Only the clear event is raised here; no remove event fires for each item.
            objectList.Clear ();
            if (listClearEvent != null) { listClearEvent ( this , EventArgs.Empty ); }
        }

        /// <summary>
        /// Поиск отдельного объекта
        /// </summary>
        /// <param name="item">Искомый объект</param>
        /// <returns>TRUE - найден, FALSE - не найден</returns>
        public bool Contains ( T item ) {
            return objectList.Contains ( item );
        }

        /// <summary>
        /// Копируем объект в указанный массив
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo ( T[] array , int arrayIndex ) {
            objectList.CopyTo ( array , arrayIndex );
        }
        /// <summary>
        /// Учитывая количество элементов закреплённых в коллекции
        /// </summary>
        [Browsable(false)]
        public int Count { get { return objectList.Count; } }

        /// <summary>
        /// Коллекция доступна только для чтения?
        /// </summary>
        [Browsable(false)]
        public bool IsReadOnly { get { return readOnly; } }

        /// <summary>
        /// Удаление объекта из коллекции
        /// </summary>
        /// <param name="item">Удаляемый объект</param>
        /// <returns>TRUE - элемент найден и удалён, FALSE - не найден</returns>
        public bool Remove ( T item ) {
            // The read-only check runs before the lookup, so a read-only list throws even for an
            // item it does not hold.
            if (readOnly) {
                throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
            }

            T tmpObj = item;
            bool rc = objectList.Remove ( item );

            if (rc && objectRemoveEvent != null) {
                // The position is not looked up before removal, so -1 is passed in place of an
                // index.
                objectRemoveEvent ( this , new ObjectEventArgsBase<T> ( tmpObj , -1 ) );
            }

            return rc;

        }

        /// <summary>
        /// Обеспечивает работу оператора foreach с коллекцией
        /// </summary>
        /// <returns></returns>
        public IEnumerator<T> GetEnumerator () {
            // The List<T> enumerator is used directly, so changing the list during foreach throws
            // InvalidOperationException on the next step.
            return (IEnumerator<T>)objectList.GetEnumerator ();
        }

        /// <summary>
        /// Указанный метод поддерживается в целях расширения
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator () {
            return (IEnumerator)objectList.GetEnumerator ();
        }

        #endregion

        #region Реализация ICollection

        /// <summary>
        /// Копируем весь массив в коллекцию, начиная с заданного индекса, массива назначения
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public void CopyTo ( Array array , int index ) {
            // An array of exactly T[] is copied directly; any other array is handed to the
            // non-generic copy, which accepts it when the items fit.
            if (array.GetType () != typeof ( T[] )) { ((ICollection)objectList).CopyTo ( array , index ); return; }
            objectList.CopyTo ( array as T[] , index );
        }

        /// <summary>
        /// Получает значение, отражающее, является ли ICollection объекта синхронизируемым.
        /// </summary>
        [Browsable(false)]
        public bool IsSynchronized { get { return synchronized; } }
        /// <summary>
        /// Получает объект, с помощью которого можно синхронизировать безопасный доступ к ICollection [COM specific]
        /// </summary>
        [Browsable(false)]
        public object SyncRoot { get { return syncRoot; } }

        #endregion

        #region Реализация IList

        /// <summary>
        /// Добавление объекта в коллекцию
        /// </summary>
        /// <param name="value"></param>
        /// <returns>
        /// Индекс добавленного элемента
        /// </returns>
        public int Add ( object value ) {
            // This is the non-generic path used by designers and data binding; it applies the same
            // rules as Add(T) and adds a type check.
            if (readOnly) {
                throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
            }

            // Any instance of T or of a type derived from it is accepted. A null value is
            // rejected before any change is made.
            if (value is T) {
                objectList.Add ( (T)value );
                if (objectAddEvent != null) {
                    objectAddEvent ( this , new ObjectEventArgsBase<T> ( (T)value , objectList.Count - 1 ) );
                }
                // The returned index is the new last slot, even when duplicates exist.
                return objectList.Count - 1;
            } else {
                throw new Exception ( string.Format ( "Поддерживаются только элементы типа {0}!" , typeof ( T ).Name ) );
            }
        }

        /// <summary>
        /// Определяет, содержится ли какой-либо элемент в IList.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>True, если объект найден - False в противном случае</returns>
        public bool Contains ( object value ) {
            // The same type rule applies to lookups: a value that is not a T throws instead of
            // returning false.
            if (value is T) {
                return objectList.Contains ( (T)value );
            } else {
                throw new Exception ( string.Format ( "Поддерживаются только элементы типа {0}!" , typeof ( T ).Name ) );
            }
        }

        /// <summary>
        /// Возвращает значение индекса для указанного объекта
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int IndexOf ( object value ) {
            if (value is T) {
                return objectList.IndexOf ( (T)value );
            } else {
                throw new Exception ( string.Format ( "Поддерживаются только элементы типа {0}!" , typeof ( T ).Name ) );
            }
        }

        /// <summary>
        /// Вставка объекта
        /// </summary>
        /// <param name="index">Индекс позиции вставки</param>
        /// <param name="value">Объект для вставки</param>
        public void Insert ( int index , object value ) {
            if (readOnly) {
                throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
            }

            // The type is checked before the insert, so a wrong type leaves the list unchanged and
            // raises no event.
            if (value is T) {
                objectList.Insert ( index , (T)value );
                if (objectAddEvent != null) {
                    objectAddEvent ( this , new ObjectEventArgsBase<T> ( (T)value , index ) );
                }
            } else {
                throw new Exception ( string.Format ( "Поддерживаются только элементы типа {0}!" , typeof ( T ).Name ) );
            }
        }

        /// <summary>
        /// Получает значение, показывающее, имеет ли коллекция фиксированный размер
        /// </summary>
        [Browsable(false)]
        public bool IsFixedSize { get { return fixedSize; } }

        /// <summary>
        /// Удаление объекта
        /// </summary>
        /// <param name="value">Удаляемый объект</param>
        public void Remove ( object value ) {
            if (readOnly) {
                throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
            }

            // The item is captured before removal so the event can report it. As in Remove(T), the
            // index is given as -1.
            if (value is T) {
                T tmpObj = (T)value;
                bool rc = objectList.Remove ( (T)value );
                if (rc && objectRemoveEvent != null) {
                    objectRemoveEvent ( this , new ObjectEventArgsBase<T> ( tmpObj , -1 ) );
                }
            } else {
                throw new Exception ( string.Format ( "Поддерживаются только элементы типа {0}!" , typeof ( T ).Name ) );
            }
        }

        /// <summary>
        /// Индексатор (Gets or sets the item in the index position of the IList<br/>
        /// maybe pre-CLR 4.0, CLR suppoters indexer in implicit method
        /// </summary>
        /// <param name="index">Индекс реквйруемого элемента</param>
        /// <returns></returns>
        object IList.this [ int index ] {
            get { return objectList[index]; }
            set {
                if (readOnly) {
                    throw new Exception ( "Коллекция доступна только для чтения. Изменение невозможно!" );
                }

                // The type check comes before the old value is read, so a rejected assignment
                // changes nothing.
                if (value is T) {
                    T tmpObjA = objectList[index];
                    objectList[index] = (T)value;
                    if (objectReplaceEvent != null) {
                        objectReplaceEvent ( this , new DoubleObjectEventArgsBase<T> ( tmpObjA , index , (T)value , index ) );
                    }
                } else {
                    throw new Exception ( string.Format ( "Поддерживаются только элементы типа {0}!" , typeof ( T ).Name ) );
                }
            }
        }
        #endregion

        #region Реализация ICloneable

        /// <summary>
        /// Deep или Shallow копирование? - По умолчанию Shallow
        /// </summary>
        /// <returns></returns>
        public object Clone () {
            // The clone gets its own list, so adding to or removing from either one does not
            // affect the other. The items themselves are shared.
            ralraRexListBase<T> obj = new ralraRexListBase<T> ( );
            // Only the items are copied; the clone starts with no event subscribers and with
            // ReadOnly false.
            obj.objectList = new List<T> ( this.objectList );
            return (object)obj;
        }

        #endregion
    }

}
