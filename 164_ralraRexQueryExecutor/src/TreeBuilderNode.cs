using System.Collections;
using System.Collections.Generic;

namespace ralraRex.QueryExecutor
{
    /// <summary>
    /// Функция создания графических объектов
    /// </summary>
    public delegate void TreeBuilderCreateNodeFunction<T>(TreeBuilderNode<T> treeBuilderNode) 
        where T : class, INodeObject;
    /// <summary>
    /// Узел дерева
    /// </summary>
    public sealed class TreeBuilderNode<T> where T : class, INodeObject
    {
        /// <summary>
        /// Объект коллекции
        /// </summary>
        private T _item;
        /// <summary>
        /// Графический объект элемента дерева
        /// </summary>
        private object _node;
        /// <summary>
        /// Графические объекты дочерних элементов
        /// </summary>
        private IList _nodes;
        /// <summary>
        /// Идентификатор элемента
        /// </summary>
        private readonly object _id;
        /// <summary>
        /// Узлы дерева
        /// </summary>
        private readonly List<TreeBuilderNode<T>> _items;
        /// <summary>
        /// Инициализация
        /// </summary>
        public TreeBuilderNode(object id, T item)
        {
            _id = id;
            _item = item;
            // Items collects child nodes even while the graphic Nodes list is null, so children
            // can be attached later.
            _items = new List<TreeBuilderNode<T>>();
        }
        /// <summary>
        /// Возвращает идентификатор
        /// </summary>
        public object Id
        {
            get { return _id; }
        }
        /// <summary>
        /// Возвращает и устанавливает объект списка
        /// </summary>
        public T Item
        {
            get { return _item; }
            set { _item = value; }
        }
        /// <summary>
        /// Возвращает дочерние узлы
        /// </summary>
        public List<TreeBuilderNode<T>> Items
        {
            get { return _items; }
        }
        /// <summary>
        /// Возвращает и устанавливает значение графического объекта элемента
        /// </summary>
        public object Node
        {
            get { return _node; }
            set { _node = value; }
        }
        /// <summary>
        /// Возвращает и устанавливает значение графических объектов
        /// дочерних элементов
        /// </summary>
        public IList Nodes
        {
            get { return _nodes; }
            set { _nodes = value; }
        }
    }
}
