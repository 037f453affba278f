/*
 * Shows the export structures of one table as a tree built from parent-name links, and lets the
 * user edit, add and remove them while objectsList is kept in step with the tree. Every change
 * follows the same cycle: Control2Objects reads the list back from the tree in display order, the
 * list is changed, and Rebuild redraws the whole tree from it. Tree nodes carry the structure
 * objects in Tag, so the property grid edits the same instances that sit in the list.
 */
namespace ReplicationLib
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using ralraRex.MetaData.Core;

	/// <summary>
	/// Дерево экспорта таблицы: структуры экспорта, подчинённые таблице (TableNameParent равно
	/// имени таблицы), и под каждой — подчинённые ей (TableNameParent равно её TableNameLocal).
	/// Выбранная структура правится в сетке свойств; «Добавить» создаёт новую через CreateItem,
	/// «Удалить» убирает выбранную с её поддеревом. Control2Objects собирает список из дерева.
	/// </summary>
	public class UCConfigTableTree : UserControl
	{
		private readonly TreeView tree;
		private readonly PropertyGrid properties;
		/// <summary>
		/// Rebuild draws the tree from this list. Initialize and Control2Objects replace it with a
		/// new list, so a reference taken earlier from ObjectsList stops following the control.
		/// </summary>
		private List<RepTableExportStructure> objectsList = new List<RepTableExportStructure>();
		private string tableName;

		public event CreateItemDelegate CreateItem;

		public UCConfigTableTree()
		{
			tree = new TreeView { Dock = DockStyle.Left, Width = 360, HideSelection = false };
			properties = new PropertyGrid { Dock = DockStyle.Fill };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30 };
			var bAdd = new Button { Text = "Добавить" };
			var bDelete = new Button { Text = "Удалить" };
			bAdd.Click += (s, e) => AddItem();
			bDelete.Click += (s, e) => DeleteSelected();
			tree.AfterSelect += (s, e) => properties.SelectedObject = SelectesItem;
			// Editing TableNameParent or TableNameLocal can move a structure to another place in
			// the hierarchy, so after every value change the list is read back and the tree
			// redrawn.
			properties.PropertyValueChanged += (s, e) => { Control2Objects(); Rebuild(); };
			buttons.Controls.Add(bAdd);
			buttons.Controls.Add(bDelete);
			Controls.Add(properties);
			Controls.Add(tree);
			Controls.Add(buttons);
		}

		/// <summary>
		/// Выбранная структура; null, если выбран корень или ничего.
		/// </summary>
		public RepTableExportStructure SelectesItem
		{
			get { return tree.SelectedNode == null ? null : tree.SelectedNode.Tag as RepTableExportStructure; }
		}

		public List<RepTableExportStructure> ObjectsList
		{
			get { return objectsList; }
		}

		public void Initialize(RepConfiguration parent, string tableName, List<RepTableExportStructure> exportTables)
		{
			this.tableName = tableName;
			// The list is copied, so adding or removing here leaves the caller's list untouched;
			// the structure objects themselves are shared.
			objectsList = new List<RepTableExportStructure>(exportTables ?? new List<RepTableExportStructure>());
			Rebuild();
		}

		/// <summary>
		/// Список структур в порядке дерева (сверху вниз).
		/// </summary>
		public void Control2Objects()
		{
			var result = new List<RepTableExportStructure>();
			foreach (TreeNode node in tree.Nodes)
				Collect(node, result);
			objectsList = result;
		}

		private static void Collect(TreeNode node, List<RepTableExportStructure> result)
		{
			var item = node.Tag as RepTableExportStructure;
			// Contains keeps a structure from being added twice.
			if (item != null && !result.Contains(item))
				result.Add(item);
			foreach (TreeNode child in node.Nodes)
				Collect(child, result);
		}

		private void Rebuild()
		{
			tree.BeginUpdate();
			tree.Nodes.Clear();
			var placed = new HashSet<RepTableExportStructure>();
			// The root shows the table name and has no Tag. Selecting it makes SelectesItem null,
			// so Delete then does nothing.
			TreeNode root = tree.Nodes.Add(tableName ?? string.Empty);
			AddChildren(root, tableName, placed);
			// Структуры, не связанные с деревом таблицы, показываются под корнем, чтобы не потерялись.
			foreach (RepTableExportStructure item in objectsList)
				if (!placed.Contains(item))
				{
					placed.Add(item);
					// Each orphan also brings its own children along beneath it, matched through
					// its TableNameLocal.
					AddChildren(root.Nodes.Add(item.ToString()), item, placed);
				}
			root.ExpandAll();
			tree.EndUpdate();
			properties.SelectedObject = null;
		}

		private void AddChildren(TreeNode node, RepTableExportStructure item, HashSet<RepTableExportStructure> placed)
		{
			node.Tag = item;
			AddChildren(node, item.TableNameLocal, placed);
		}

		/// <summary>
		/// Names are matched without regard to case. The placed set ends cycles: if A's parent is B
		/// and B's parent is A, each is added once and the recursion stops.
		/// </summary>
		private void AddChildren(TreeNode node, string parentTable, HashSet<RepTableExportStructure> placed)
		{
			foreach (RepTableExportStructure item in objectsList)
				if (!placed.Contains(item) && string.Equals(item.TableNameParent, parentTable, StringComparison.OrdinalIgnoreCase))
				{
					placed.Add(item);
					AddChildren(node.Nodes.Add(item.ToString()), item, placed);
				}
		}

		private void AddItem()
		{
			if (CreateItem == null)
				return;
			// The handler can cancel by returning null or an object of another type; nothing then
			// changes.
			var item = CreateItem(this) as RepTableExportStructure;
			if (item == null)
				return;
			Control2Objects();
			objectsList.Add(item);
			Rebuild();
		}

		private void DeleteSelected()
		{
			if (SelectesItem == null)
				return;
			var removed = new List<RepTableExportStructure>();
			// Gathers the selected node and its whole subtree, so children are removed together
			// with their parent.
			Collect(tree.SelectedNode, removed);
			// The list is read back from the tree before removal, so its order matches the tree.
			Control2Objects();
			objectsList.RemoveAll(removed.Contains);
			Rebuild();
		}
	}
}
