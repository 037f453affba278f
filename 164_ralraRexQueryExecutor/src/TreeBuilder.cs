using System.Collections.Generic;

namespace ralraRex.QueryExecutor
{
    /// <summary>
    /// Строит иерархическую структуру для вывода в дереве
    /// </summary>
    /// <typeparam name="T">Обрабатываемый объект, который удовлетворяет интерфейсу <see cref="INodeObject"/></typeparam>
    public class TreeBuilder<T> where T : class, INodeObject
    {
        /// <summary>
        /// Список созданных узлов дерева
        /// </summary>
        private readonly Dictionary<object, TreeBuilderNode<T>> _treeBuilderNodes;
        /// <summary>
        /// Функция создания графических объектов
        /// </summary>
        private readonly TreeBuilderCreateNodeFunction<T> _createNodeFunction;
        /// <summary>
        /// Корневой узел дерева
        /// </summary>
        private TreeBuilderNode<T> _topTreeBuilderNode;
        /// <summary>
        /// Обрабатываемый коллекция
        /// </summary>
        private readonly IList<T> _source;
        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        public TreeBuilder(IList<T> source, TreeBuilderCreateNodeFunction<T> createNodeFunction)
        {
            if (createNodeFunction == null)
                throw new System.ArgumentNullException("createNodeFunction");
            if (source == null)
                throw new System.ArgumentNullException("source");
            _treeBuilderNodes = new Dictionary<object, TreeBuilderNode<T>>();
            _createNodeFunction = createNodeFunction;
            _source = source;
        }
        /// <summary>
        /// Выполняет построение иерархической структуры исходной коллекции
        /// </summary>
        public void Build()
        {
            foreach (T item in _source)
            {
                Append(item);
            }
        }
        /// <summary>
        /// Вставка объекта в иерархическую структуру
        /// </summary>
        /// <param name="nodeObject">Вставляемый объект</param>
        private void Append(T nodeObject)
        {
            //создаем корневой узел
            if (_topTreeBuilderNode == null)
            {
                // The root has no id or item and stands for a null id or parent. It is created
                // once, on the first Append, and the node function is called for it before any
                // child.
                _topTreeBuilderNode = new TreeBuilderNode<T>(null, null);
                _createNodeFunction(_topTreeBuilderNode);
            }
            //создаем иерархические элементы
            bool found = nodeObject.Id == null || _treeBuilderNodes.ContainsKey(nodeObject.Id);
            // An id that appears twice reuses the same node. The later item replaces the earlier
            // one, and the node is added to its parent's Items again.
            if (!found)
                _treeBuilderNodes.Add(nodeObject.Id, new TreeBuilderNode<T>(nodeObject.Id, null));
            var treeBuilderNode = nodeObject.Id != null ? _treeBuilderNodes[nodeObject.Id] : _topTreeBuilderNode;
            treeBuilderNode.Item = nodeObject;
            _createNodeFunction(treeBuilderNode);
            // Children that arrived before their parent have no parent Nodes list yet, so their
            // graphic nodes are attached once the parent's graphics exist.
            if (found)
                foreach (var item in treeBuilderNode.Items)
                    treeBuilderNode.Nodes.Add(item.Node);
            //создаем элементы родителей
            found = nodeObject.ParentId == null || _treeBuilderNodes.ContainsKey(nodeObject.ParentId);
            // A parent not yet seen gets a placeholder with no item. Its Nodes stay null until
            // that parent itself is appended.
            if (!found)
                _treeBuilderNodes.Add(nodeObject.ParentId, new TreeBuilderNode<T>(nodeObject.ParentId, null));
            var parentTreeBuilderNode = nodeObject.ParentId != null ? _treeBuilderNodes[nodeObject.ParentId] : _topTreeBuilderNode;
            parentTreeBuilderNode.Items.Add(treeBuilderNode);
            if (parentTreeBuilderNode.Nodes != null)
                parentTreeBuilderNode.Nodes.Add( treeBuilderNode.Node);
        }
    }
}
