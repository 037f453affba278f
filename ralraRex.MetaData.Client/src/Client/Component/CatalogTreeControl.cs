using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client.Component
{
    /// <summary>
    /// Дерево каталогов: строки таблицы (идентификатор, родитель, название - первые три колонки)
    /// становятся узлами с CatalogItem в Tag.
    /// </summary>
    public class CatalogTreeControl : UserControl
    {
        private readonly TreeView treeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false };

        public CatalogTreeControl()
        {
            Controls.Add(treeView);
        }

        public TreeView TreeView
        {
            get { return treeView; }
        }

        /// <summary>Строит дерево заново; expand - раскрыть все узлы.</summary>
        public void Initialize(DataTable table, bool expand)
        {
            treeView.BeginUpdate();
            try
            {
                treeView.Nodes.Clear();
                InsertNodes(table, treeView.Nodes);
                if (expand)
                    treeView.ExpandAll();
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Добавляет узлы строк таблицы в nodes: узел, родителя которого среди строк нет, ставится
        /// прямо в nodes.
        /// </summary>
        public void InsertNodes(DataTable table, TreeNodeCollection nodes)
        {
            ArrayList items = CatalogItem.LoadList(table);
            Dictionary<long, TreeNode> byId = new Dictionary<long, TreeNode>();
            foreach (CatalogItem item in items)
                byId[item.Id] = new TreeNode(item.Name) { Tag = item, Name = item.Id.ToString() };
            foreach (CatalogItem item in items)
            {
                TreeNode node = byId[item.Id];
                TreeNode parent;
                if (item.ParentId != item.Id && byId.TryGetValue(item.ParentId, out parent))
                    parent.Nodes.Add(node);
                else
                    nodes.Add(node);
            }
        }
    }
}
