/*
 * Event-argument types that carry one or two typed objects, each paired with an integer index
 * where -1 means no index. The generic bases store the values and expose them only through
 * internal accessors. The collection-button subclasses republish those accessors as public,
 * button-named properties. The double variant extends the single one, so its first object and
 * index live in the base class and the second pair is stored beside them, fitting events that
 * report a before/after pair of buttons.
 */
using System;

namespace ralraRex.Controls.NewControls
{
    /// <summary>
    /// Класс-предок аргументов события, содержащих один объект
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObjectEventArgsBase<T> : EventArgs
    {
        T obj = default(T);
        int index = -1; // -1 - нет индекса

        /// <summary>
        /// Internal, so code outside this assembly reads the value only through a typed subclass
        /// such as CollectionButtonEventArgs.
        /// </summary>
        internal T Obj
        {
            get { return this.obj; }
        }
        internal int Index
        {
            get { return this.index; }
        }

        #region Constructors

        /// <summary>
        /// The parameterless form leaves the index at its -1 initializer, so such arguments report
        /// no position.
        /// </summary>
        public ObjectEventArgsBase()
        {
            this.obj = default(T);
        }
        public ObjectEventArgsBase(T pObj, int pIndex)
        {
            this.obj = pObj;
            this.index = pIndex;
        }

        #endregion
    }


    /// <summary>
    /// Аргументы события, содержащие кнопку коллекции и его индекс
    /// </summary>
    public class CollectionButtonEventArgs : ObjectEventArgsBase<ralraRexCollectionButton>
    {
        /// <summary>
        /// Read-only: the button and index are fixed once the constructor passes them to the base
        /// class.
        /// </summary>
        public ralraRexCollectionButton Button
        {
            get { return base.Obj; }
        }
        public int ButtonIndex
        {
            get { return base.Index; }
        }

        public CollectionButtonEventArgs(ralraRexCollectionButton pButton, int pIndex)
            : base(pButton, pIndex)
        {

        }
    }



    /// <summary>
    /// Класс-предок аргументов события, содержащих два объекта
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DoubleObjectEventArgsBase<T> : ObjectEventArgsBase<T>
    {
        T obj2 = default(T);
        int index2 = -1; // -1 - нет индекса

        internal T Obj2
        {
            get { return this.obj2; }
        }
        internal int Index2
        {
            get { return this.index2; }
        }

        #region Constructors

        /// <summary>
        /// Implicitly chains to the parameterless base constructor, so both objects stay at the
        /// default of T and both indices at -1.
        /// </summary>
        public DoubleObjectEventArgsBase()
        {
            this.obj2 = default(T);
        }
        public DoubleObjectEventArgsBase(T pObj1, int pIndex1, T pObj2, int pIndex2)
            : base(pObj1, pIndex1)
        {
            this.obj2 = pObj2;
            this.index2 = pIndex2;
        }

        #endregion
    }

    /// <summary>
    /// Аргументы события, содержащие кнопки коллекции и их индексы
    /// </summary>
    public class CollectionButtonDoubleEventArgs : DoubleObjectEventArgsBase<ralraRexCollectionButton>
    {
        /// <summary>
        /// The Before properties map to the base pair (Obj, Index), and the After properties map to
        /// the second pair (Obj2, Index2).
        /// </summary>
        public ralraRexCollectionButton ButtonBefore
        {
            get { return base.Obj; }
        }
        public ralraRexCollectionButton ButtonAfter
        {
            get { return base.Obj2; }
        }
        public int ButtonBeforeIndex
        {
            get { return base.Index; }
        }
        public int ButtonAfterIndex
        {
            get { return base.Index2; }
        }

        /// <summary>
        /// The fourth argument becomes ButtonAfterIndex; the order is before-button, its index,
        /// after-button, its index.
        /// </summary>
        public CollectionButtonDoubleEventArgs(ralraRexCollectionButton pButtonBefore,
            int pButtonBeforeIndex,
            ralraRexCollectionButton pButtonAfter,
            int pButtonAfterAfter)
            : base(pButtonBefore, pButtonBeforeIndex, pButtonAfter, pButtonAfterAfter)
        {

        }
    }
}
