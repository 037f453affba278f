namespace ralraRex.QueryExecutor.Client
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;

	using ralraRex.QueryExecutor.Properties;

	/// <summary>
	/// Представляет пользовательский элемент управления, который выводит список данных типа <see cref="T" /> в структуре "дерево"
	/// </summary>
	/// <typeparam name="T">Тип объекта, являющийся источником для узлов</typeparam>
	public partial class TreeViewUserControl<T> : UserControl, IEnumerable<TreeNode> where T : class, INodeObject, new()
	{
		#region Events

		/// <summary>
		/// Происходит при удалении узла
		/// </summary>
		public event TreeViewCancelEventHandler NodeDeleting;

		/// <summary>
		/// Происходит при редактировании узла
		/// </summary>
		public event TreeViewCancelEventHandler NodeEditing;

		/// <summary>
		/// Происходит при добавлении нового узла
		/// </summary>
		public event TreeViewCancelEventHandler NodeAdding;

		/// <summary>
		/// Происходит при изменении порядкового местоположения узла
		/// </summary>
		public event TreeViewCancelEventHandler NodeMoving;

		/// <summary>
		/// Происходит после удаления узла
		/// </summary>
		public event TreeViewEventHandler NodeDeleted;

		/// <summary>
		/// Происходит после редактирования узла
		/// </summary>
		public event TreeViewEventHandler NodeEdited;

		/// <summary>
		/// Происходит после добавления узла
		/// </summary>
		public event TreeViewEventHandler NodeAdded;

		/// <summary>
		/// Происходит после изменения порядкового местоположения узла
		/// </summary>
		public event TreeViewEventHandler NodeMoved;

		/// <summary>
		/// Происходит после сохранения данных
		/// </summary>
		public event EventHandler Saved;

		#endregion Events

		#region Private fields

		/// <summary>
		/// Имя узла, добавляемого по умолчанию
		/// </summary>
		private string _defaultName;

		/// <summary>
		/// Узел, перемещаемый в данный момент
		/// </summary>
		private TreeNode _dragNode;

		/// <summary>
		/// Источник данных
		/// </summary>
		private IList<T> _source;

		/// <summary>State объекта истоника</summary>
		private Guid? _state;

		#endregion Private fields

		#region Events methods

		/// <summary>
		/// Событие <see cref="Saved" />
		/// </summary>
		protected void OnSaved()
		{
			if (this.Saved != null)
			{
				this.Saved(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Событие <see cref="NodeDeleting" />
		/// </summary>
		/// <param name="node">Узел результирующего дерева</param>
		/// <returns>Возвращает true, если событие является обработанным</returns>
		protected virtual bool OnDeleting(TreeNode node)
		{
			if (this.NodeDeleting == null)
			{
				return false;
			}

			// The handler cancels the pending delete by setting Cancel; with no subscribers
			// nothing is cancelled and deletion proceeds.
			var e = new TreeViewCancelEventArgs(node, false, TreeViewAction.Unknown);
			this.NodeDeleting(this, e);
			return e.Cancel;
		}

		/// <summary>
		/// Событие <see cref="NodeEditing" />
		/// </summary>
		/// <param name="node">Узел результирующего дерева</param>
		/// <returns>Возвращает true, если событие является обработанным</returns>
		protected virtual bool OnEditing(TreeNode node)
		{
			if (this.NodeEditing == null)
			{
				return false;
			}

			// Returning Cancel lets a subscriber veto the edit; when no one listens the result is
			// false.
			var e = new TreeViewCancelEventArgs(node, false, TreeViewAction.Unknown);
			this.NodeEditing(this, e);
			return e.Cancel;
		}

		/// <summary>
		/// Событие <see cref="NodeAdding" />
		/// </summary>
		/// <param name="node">Узел результирующего дерева</param>
		/// <returns>Возвращает true, если событие является обработанным</returns>
		protected virtual bool OnAdding(TreeNode node)
		{
			if (this.NodeAdding == null)
			{
				return false;
			}

			// A true Cancel from a subscriber stops Add before the node is inserted into the tree.
			var e = new TreeViewCancelEventArgs(node, false, TreeViewAction.Unknown);
			this.NodeAdding(this, e);
			return e.Cancel;
		}

		/// <summary>
		/// Событие <see cref="NodeMoving" />
		/// </summary>
		/// <param name="node">Узел результирующего дерева</param>
		/// <returns>Возвращает true, если событие является обработанным</returns>
		protected virtual bool OnMoving(TreeNode node)
		{
			if (this.NodeMoving == null)
			{
				return false;
			}

			// Shared by Up, Down, ToLeft and ToRight; a true Cancel leaves the node where it is.
			var e = new TreeViewCancelEventArgs(node, false, TreeViewAction.Unknown);
			this.NodeMoving(this, e);
			return e.Cancel;
		}

		/// <summary>
		/// Событие <see cref="NodeDeleted" />
		/// </summary>
		/// <param name="node">Узел результирующего дерева</param>
		protected virtual void OnDeleted(TreeNode node)
		{
			if (this.NodeDeleted == null)
			{
				return;
			}

			this.NodeDeleted(this, new TreeViewEventArgs(node, TreeViewAction.Unknown));
		}

		/// <summary>
		/// Событие <see cref="NodeEdited" />
		/// </summary>
		/// <param name="node">Узел результирующего дерева</param>
		protected virtual void OnEdited(TreeNode node)
		{
			if (this.NodeEdited == null)
			{
				return;
			}

			this.NodeEdited(this, new TreeViewEventArgs(node, TreeViewAction.Unknown));
		}

		/// <summary>
		/// Событие <see cref="NodeAdded" />
		/// </summary>
		/// <param name="node">Узел результирующего дерева</param>
		protected virtual void OnAdded(TreeNode node)
		{
			if (this.NodeAdded == null)
			{
				return;
			}

			this.NodeAdded(this, new TreeViewEventArgs(node, TreeViewAction.Unknown));
		}

		/// <summary>
		/// Событие <see cref="NodeMoved" />
		/// </summary>
		/// <param name="node">Узел результирующего дерева</param>
		protected virtual void OnMoved(TreeNode node)
		{
			if (this.NodeMoved == null)
			{
				return;
			}

			this.NodeMoved(this, new TreeViewEventArgs(node, TreeViewAction.Unknown));
		}

		#endregion Events methods

		#region Controls events

		/// <summary>
		/// Создает и инициализирует экземпляр класса <see cref="TreeViewUserControl{T}" />
		/// </summary>
		public TreeViewUserControl()
		{
			this.InitializeComponent();

			// Images are added without keys, so the string keys set below are not guaranteed to
			// match any entry in this list.
			this.tree.ImageList = new ImageList();
			this.tree.ImageList.Images.AddRange(new[] { Resources.FolderClose, Resources.FolderOpen });
			this.tree.SelectedImageKey = "FolderOpen";
			this.tree.ImageKey = "FolderClose";
			this.tree.AfterLabelEdit += this.TreeAfterLabelEdit;
			this.tree.NodeMouseDoubleClick += TreeNodeMouseDoubleClick;
			this.tree.DrawMode = TreeViewDrawMode.Normal;
			this.tree.MouseUp += this.TreeMouseUp;
			// The timer drives SetStateControls, so button and menu availability follows the
			// current selection without explicit refresh calls.
			this.timer.Start();
		}

		/// <summary>
		/// Происходит после выбора узла
		/// </summary>
		public new event TreeViewEventHandler AfterSelect
		{
			add
			{
				this.tree.AfterSelect += value;
			}

			remove
			{
				this.tree.AfterSelect -= value;
			}
		}

		/// <summary>
		/// Происходит при завершении операции перетаскивания
		/// </summary>
		public event DragEventHandler DragDropTreeView
		{
			add
			{
				this.tree.DragDrop += value;
			}

			remove
			{
				this.tree.DragDrop -= value;
			}
		}

		/// <summary>
		/// Событие после редактирования текста узла
		/// </summary>
		/// <param name="sender">Объект дерева</param>
		/// <param name="e">Аргументы события редактирования текста узла</param>
		private void TreeAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// An empty or cancelled edit leaves the old text, yet NodeEdited is still raised.
			if (!string.IsNullOrEmpty(e.Label))
			{
				e.Node.Text = e.Label;
			}

			this.OnEdited(e.Node);
		}

		#endregion Controls events

		#region Controls

		/// <summary>
		/// Возвращает или задает значение, указывающее требуется ли отображать панель инструментов
		/// </summary>
		/// <value>
		/// Значение <b>true</b>, требуется отобразить панель инструментов, <b>false</b> - панель будет скрыта
		/// </value>
		public bool VisibleActions
		{
			get
			{
				return this.tools.Visible;
			}

			set
			{
				this.tools.Visible = value;
				// Hiding the toolbar also removes the context menu, so no edit commands stay
				// reachable by right click.
				this.tree.ContextMenuStrip = value ? this.popup : null;
			}
		}

		/// <summary>
		/// Возвращает текущий выбранный узел дерева
		/// </summary>
		public TreeNode CurrentNode
		{
			get
			{
				return this.tree.SelectedNode;
			}
		}

		/// <summary>
		/// Возвращает объект текущего узла дерева
		/// </summary>
		public T CurrentItem
		{
			get
			{
				if (this.tree.SelectedNode == null)
				{
					return null;
				}

				return this.tree.SelectedNode.Tag as T;
			}
		}

		/// <summary>
		/// Возвращает или задате имя узла отображаемое по умолчанию
		/// </summary>
		/// <value>Представлет имя узла отображаемое по умолчанию</value>
		public string DefaultName
		{
			get
			{
				return this._defaultName;
			}

			set
			{
				this._defaultName = value != null && value.Trim() != string.Empty ? value : "Новая папка";
			}
		}

		/// <summary>
		/// Возвращает или задает значение, указывающее на возможность перетаскивания узлов
		/// </summary>
		/// <value>Значение <b>true</b>, перетаскивание возможно, <b>false</b> - перетаскивание невозможно</value>
		public bool AllowDropTreeView
		{
			get
			{
				return this.tree.AllowDrop;
			}

			set
			{
				this.tree.AllowDrop = value;
				// Any highlight from an earlier drag is forgotten here, and handlers are detached
				// first so that repeated assignments never subscribe twice.
				this._dragNode = null;
				this.tree.DragDrop -= this.TreeDragDrop;
				this.tree.DragOver -= this.TreeDragOver;
				this.tree.DragEnter -= TreeDragEnter;

				if (!this.tree.AllowDrop)
				{
					return;
				}

				this.tree.DragDrop += this.TreeDragDrop;
				this.tree.DragOver += this.TreeDragOver;
				this.tree.DragEnter += TreeDragEnter;
			}
		}

		/// <summary>
		/// Возвращает или задает источник данных для дерева
		/// </summary>
		/// <value>Представляет коллекцию данных, выводимую на соответствующие узлы дерева</value>
		public IList<T> Source
		{
			get
			{
				// Reading Source first writes each node's position into its item, so the list
				// returned always carries the order seen in the tree.
				this.SetOrdinal();

				return this._source;
			}

			set
			{
				this._source = value;
				this.Build();
			}
		}

		/// <summary>
		/// Определяет порядковые значения дочерних узлов каждой папки
		/// </summary>
		private void SetOrdinal()
		{
			foreach (var node in this)
			{
				var item = node.Tag as INodeObject;
				if (item != null)
				{
					item.SetOrdinal(node.Index);
				}
			}
		}

		/// <summary>
		/// Строит дерево
		/// </summary>
		private void Build()
		{
			try
			{
				this.tree.Nodes.Clear();

				// An empty or null source leaves an empty tree; the finally block still ends the
				// update and records the state.
				if (this._source == null || this._source.Count == 0)
				{
					return;
				}

				this.tree.BeginUpdate();

				var collection = this._source;
				var createNodeFunction = new TreeBuilderCreateNodeFunction<T>(
					treeBuilderNode =>
					{
						// A builder node with no Id stands for the root, so its children go
						// straight into the tree's top level collection.
						if (treeBuilderNode.Id == null)
						{
							treeBuilderNode.Nodes = this.tree.Nodes;
							return;
						}

						var node = new TreeNode(treeBuilderNode.Item.ToString()) { Tag = treeBuilderNode.Item };
						treeBuilderNode.Node = node;
						treeBuilderNode.Nodes = node.Nodes;
					});

				var builder = new TreeBuilder<T>(collection, createNodeFunction);
				builder.Build();

				// The first top-level node is selected so that enumeration and commands have a
				// starting point.
				this.tree.SelectedNode = this.tree.Nodes[0];
			}
			finally
			{
				this.tree.EndUpdate();
				// The state snapshot is taken after every rebuild, making a freshly loaded tree
				// count as unchanged.
				this.SaveState();
			}
		}

		/// <summary>
		/// Сохраняет текущее состояние дерева
		/// </summary>
		public void SaveState()
		{
			// The tree is compared by its indented text, so only names and nesting matter; an item
			// change that leaves names and levels alone is not noticed.
			var state = this.ToString();
			var bytes = Encoding.Unicode.GetBytes(state);

			// An MD5 hash is 16 bytes, exactly what the Guid constructor needs, so the hash is
			// stored as a Guid.
			this._state = new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(bytes));
		}

		/// <summary>
		/// Проверяет изменилось ли состояние дерева с момента последнего сохранения
		/// </summary>
		/// <returns>Возвращает <c>true</c>, если состояние изменилось, <c>false</c> - состояние дерева не изменилось</returns>
		public bool IsChanged()
		{
			if (!this._state.HasValue)
			{
				// SaveState must run first; Build always calls it, so this throws only before any
				// Source has been assigned.
				throw new Exception(string.Format("Состояние объекта [{0}] не было сохранено методом [{0}.SaveState()]", this.GetType().FullName));
			}

			var state = this.ToString();
			var bytes = Encoding.Unicode.GetBytes(state);

			var guid = new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(bytes));

			return this._state != guid;
		}

		/// <summary>
		/// Событие дерева MouseUp
		/// </summary>
		/// <param name="sender">Объект дерева</param>
		/// <param name="e">Аргументы события мыши</param>
		private void TreeMouseUp(object sender, MouseEventArgs e)
		{
			if (this._dragNode == null)
			{
				return;
			}

			this._dragNode.ForeColor = this.tree.ForeColor;
			this._dragNode.BackColor = this.tree.BackColor;
			this._dragNode = null;
		}

		/// <summary>
		/// Событие дерева DragDrop
		/// </summary>
		/// <param name="sender">Объект дерева, в который перетаскивается узел</param>
		/// <param name="e">Аргументы события перетаскивания</param>
		private void TreeDragDrop(object sender, DragEventArgs e)
		{
			if (this._dragNode == null)
			{
				return;
			}

			this._dragNode.ForeColor = this.tree.ForeColor;
			this._dragNode.BackColor = this.tree.BackColor;
			this._dragNode = null;
		}

		/// <summary>
		/// Событие дерева DragEnter
		/// </summary>
		/// <param name="sender">Объект дерева, в который перетаскивается узел</param>
		/// <param name="e">Аргументы события перетаскивания</param>
		private static void TreeDragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Событие дерева DragOver
		/// </summary>
		/// <param name="sender">Объект дерева, в который перетаскивается узел</param>
		/// <param name="e">Аргументы события перетаскивания</param>
		private void TreeDragOver(object sender, DragEventArgs e)
		{
			var point = new Point(e.X, e.Y);
			var target = this.tree.PointToClient(point);
			// The node under the cursor becomes the new highlight, and the previous one gets its
			// normal colours back.
			var dragNode = this.tree.GetNodeAt(target.X, target.Y);

			if (this._dragNode != null && this._dragNode != dragNode)
			{
				this._dragNode.ForeColor = this.tree.ForeColor;
				this._dragNode.BackColor = this.tree.BackColor;
			}

			if (dragNode != null && dragNode != this._dragNode)
			{
				dragNode.BackColor = Color.FromKnownColor(KnownColor.ActiveCaption);
				dragNode.ForeColor = Color.FromKnownColor(KnownColor.ActiveCaptionText);
			}

			this._dragNode = dragNode;
		}

		/// <summary>
		/// Возвращает объект узла дерева по указанным координатам
		/// </summary>
		/// <param name="x">X-координата мыши</param>
		/// <param name="y">Y-координата мыши</param>
		/// <returns>Объект узла дерева</returns>
		public T GetItemAt(int x, int y)
		{
			var point = new Point(x, y);
			var target = this.tree.PointToClient(point);
			var node = this.tree.GetNodeAt(target.X, target.Y);
			if (node == null)
			{
				return null;
			}

			// The tag is cast directly, so a node whose tag is not a T throws instead of returning
			// null.
			return (T)node.Tag;
		}

		/// <summary>
		/// Событие кнопки ButtonSave
		/// </summary>
		/// <param name="sender">Объект, который структуры созадющий событие</param>
		/// <param name="e">Аргументы события нажатия кнопки</param>
		private void ButtonSaveClick(object sender, EventArgs e)
		{
			this.Save();
		}

		/// <summary>
		/// Сохранение
		/// </summary>
		public void Save()
		{
			this.OnSaved();
		}

		/// <summary>
		/// Событие кнопки ButtonAdd
		/// </summary>
		/// <param name="sender">Объект, который структуры созадющий событие</param>
		/// <param name="e">Аргументы события нажатия кнопки</param>
		private void ButtonAddClick(object sender, EventArgs e)
		{
			this.Add();
		}

		/// <summary>
		/// Добавление
		/// </summary>
		public void Add()
		{
			var nodes = this.tree.SelectedNode != null && this.tree.SelectedNode.Parent != null ? this.tree.SelectedNode.Parent.Nodes : this.tree.Nodes;
			// With no selection the index is Count + 1, one past the end of the top-level list.
			var index = this.tree.SelectedNode != null ? this.tree.SelectedNode.Index + 1 : this.tree.Nodes.Count + 1;

			var node = new TreeNode(this.GetUniqueName(nodes));
			var item = new T();
			// The item joins the source before the Adding handlers run, and is taken out of the
			// source again when the add is cancelled.
			this._source.Add(item);
			node.Tag = item;

			if (this.OnAdding(node))
			{
				this._source.Remove(item);
				return;
			}

			nodes.Insert(index, node);
			this.Show(node);

			this.OnAdded(node);

			// Show has just selected the new node, so CurrentNode is that node and its label opens
			// for renaming.
			this.CurrentNode.BeginEdit();
		}

		/// <summary>
		/// Событие кнопки ButtonDelete
		/// </summary>
		/// <param name="sender">Объект, который структуры созадющий событие</param>
		/// <param name="e">Аргументы события нажатия кнопки</param>
		private void ButtonDeleteClick(object sender, EventArgs e)
		{
			this.Delete();
		}

		/// <summary>
		/// Удаление
		/// </summary>
		public void Delete()
		{
			var node = this.tree.SelectedNode;
			if (node == null)
			{
				return;
			}

			var nodes = node.Parent != null ? node.Parent.Nodes : this.tree.Nodes;

			if (this.OnDeleting(node))
			{
				return;
			}

			// The previous sibling, or else the parent, is taken before removal, because the node
			// loses its links once removed.
			var selectNode = node.PrevNode ?? node.Parent;

			// The node and all its descendants leave the source, so no orphaned child items
			// remain.
			this.ClearSource(node);
			nodes.Remove(node);

			if (selectNode == null && this.tree.Nodes.Count > 0)
			{
				selectNode = this.tree.Nodes[0];
			}

			this.Show(selectNode);

			this.OnDeleted(node);
		}

		/// <summary>
		/// Удаление из источника данных
		/// </summary>
		/// <param name="node">Узел</param>
		private void ClearSource(TreeNode node)
		{
			ParameterizedThreadStart function = null;
			function = parameter =>
			{
				var parameters = (object[])parameter;
				var nodes = (IList)parameters[0];

				foreach (TreeNode item in nodes)
				{
					var nodeObject = item.Tag as T;
					if (nodeObject != null)
					{
						this._source.Remove(nodeObject);
					}

					function(new object[] { item.Nodes });
				}
			};

			// The root node is wrapped in an array so the same recursive routine handles the first
			// level and each child collection alike.
			function.Invoke(new object[] { new[] { node } });
		}

		/// <summary>
		/// Событие кнопки ButtonUp
		/// </summary>
		/// <param name="sender">Объект, который структуры созадющий событие</param>
		/// <param name="e">Аргументы события нажатия кнопки</param>
		private void ButtonUpClick(object sender, EventArgs e)
		{
			this.Up();
		}

		/// <summary>
		/// Перемещение вверх
		/// </summary>
		public void Up()
		{
			var node = this.tree.SelectedNode;
			if (node == null)
			{
				return;
			}

			var nodes = node.Parent != null ? node.Parent.Nodes : this.tree.Nodes;

			if (node.Index == 0)
			{
				return;
			}

			if (this.OnMoving(node))
			{
				return;
			}

			var index = node.Index;
			var i = index - 1;

			// Removing and re-inserting at Index - 1 swaps the node with its previous sibling; for
			// example Index 2 goes to 1.
			nodes.Remove(node);
			nodes.Insert(i, node);
			this.Show(node);

			this.OnMoved(node);
		}

		/// <summary>
		/// Событие кнопки ButtonDown
		/// </summary>
		/// <param name="sender">Объект, который структуры созадющий событие</param>
		/// <param name="e">Аргументы события нажатия кнопки</param>
		private void ButtonDownClick(object sender, EventArgs e)
		{
			this.Down();
		}

		/// <summary>
		/// Перемещение вниз
		/// </summary>
		public void Down()
		{
			var node = this.tree.SelectedNode;
			if (node == null)
			{
				return;
			}

			var nodes = node.Parent != null ? node.Parent.Nodes : this.tree.Nodes;

			if (node.Index == nodes.Count - 1)
			{
				return;
			}

			if (this.OnMoving(node))
			{
				return;
			}

			var index = node.Index;
			var i = index + 1;

			nodes.Remove(node);
			// After the removal the list is one shorter, so inserting at Index + 1 places the node
			// just after its former next sibling.
			nodes.Insert(i, node);
			this.Show(node);

			this.OnMoved(node);
		}

		/// <summary>
		/// Событие кнопки ButtonLeft
		/// </summary>
		/// <param name="sender">Объект, который структуры созадющий событие</param>
		/// <param name="e">Аргументы события нажатия кнопки</param>
		private void ButtonLeftClick(object sender, EventArgs e)
		{
			this.ToLeft();
		}

		/// <summary>
		/// Перемещение на уровень назад
		/// </summary>
		public void ToLeft()
		{
			var node = this.tree.SelectedNode;
			if (node == null)
			{
				return;
			}

			var parent = node.Parent;
			if (parent == null)
			{
				return;
			}

			if (this.OnMoving(node))
			{
				return;
			}

			// The node leaves its parent and is placed right after that parent one level up, so it
			// stays next to where it was.
			parent.Nodes.Remove(node);

			var nodes = parent.Parent != null ? parent.Parent.Nodes : this.tree.Nodes;
			var newItem = (INodeObject)node.Tag;
			var newParentItem = parent.Parent != null ? (INodeObject)parent.Parent.Tag : null;
			// ParentId follows the new position: null at the top level, otherwise the Id of the
			// grandparent item.
			newItem.ParentId = newParentItem != null ? (Guid?)newParentItem.Id : null;

			nodes.Insert(parent.Index + 1, node);
			this.Show(node);

			this.OnMoved(node);
		}

		/// <summary>
		/// Событие кнопки ButtonRight
		/// </summary>
		/// <param name="sender">Объект, который структуры созадющий событие</param>
		/// <param name="e">Аргументы события нажатия кнопки</param>
		private void ButtonRightClick(object sender, EventArgs e)
		{
			this.ToRight();
		}

		/// <summary>
		/// Перемещение на уровень вниз
		/// </summary>
		public void ToRight()
		{
			var node = this.tree.SelectedNode;
			if (node == null)
			{
				return;
			}

			var nodes = node.Parent != null ? node.Parent.Nodes : this.tree.Nodes;

			if (node.Index == 0)
			{
				return;
			}

			if (this.OnMoving(node))
			{
				return;
			}

			// The node becomes the last child of its previous sibling; this is why a first node
			// cannot move right.
			var prev = nodes[node.Index - 1];

			nodes.Remove(node);
			prev.Nodes.Add(node);

			var newItem = (INodeObject)node.Tag;
			var newParentItem = (INodeObject)prev.Tag;
			// ParentId is set to the new parent's Id so the item's parent link matches the tree.
			newItem.ParentId = newParentItem.Id;

			this.Show(node);

			this.OnMoved(node);
		}

		/// <summary>
		/// Возвращает уникальное наименование для нового объекта
		/// </summary>
		/// <param name="nodes">Коллекция узлов по которой выполняется сравнение</param>
		/// <returns>Уникальное имя новго объекта</returns>
		private string GetUniqueName(TreeNodeCollection nodes)
		{
			var dictionary = new Dictionary<string, TreeNode>();

			foreach (TreeNode node in nodes)
			{
				// Only names that begin with DefaultName count; any match means the plain name is
				// taken.
				if (node.Text.StartsWith(this.DefaultName))
				{
					dictionary[node.Text] = node;
				}
			}

			if (dictionary.Count <= 0)
			{
				return this.DefaultName;
			}

			string uniqueName;
			var index = 1;

			do
			{
				// Numbering starts at 2, so with "Новая папка" taken the next names are "Новая
				// папка (2)", "Новая папка (3)", and so on.
				uniqueName = string.Format("{0} ({1})", this.DefaultName, ++index);
			}
			while (dictionary.ContainsKey(uniqueName));

			return uniqueName;
		}

		/// <summary>
		/// Выделение указанного узла дерева
		/// </summary>
		/// <param name="node">Узел, подлежащий выделению</param>
		private void Show(TreeNode node)
		{
			if (node == null)
			{
				return;
			}

			this.tree.SelectedNode = node;
			this.tree.SelectedNode.EnsureVisible();
		}

		/// <summary>
		/// Событие для двойного клика мышкой
		/// </summary>
		/// <param name="sender">Объект узла дерева</param>
		/// <param name="e">Аргументы события <see cref="TreeNodeMouseClickEventArgs" /> узла дерева</param>
		private static void TreeNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			e.Node.BeginEdit();
		}

		/// <summary>
		/// Событие таймера TimerTick
		/// </summary>
		/// <param name="sender">Объект, который создает событие</param>
		/// <param name="e">Аргументы события</param>
		private void TimerTick(object sender, EventArgs e)
		{
			this.SetStateControls();
		}

		/// <summary>
		/// Устанавливает состояние элементов управления
		/// </summary>
		public void SetStateControls()
		{
			this.textSearch.Enabled = this.tree.Nodes.Count > 0;

			var node = this.tree.SelectedNode;
			// Everything that needs a selection is turned off first and then turned on again
			// below, case by case.
			this.buttonDelete.Enabled = this.buttonUp.Enabled = this.buttonDown.Enabled = this.buttonLeft.Enabled = this.buttonRight.Enabled =
				this.popupDelete.Enabled = this.popupUp.Enabled = this.popupDown.Enabled = this.popupLeft.Enabled = this.popupRight.Enabled = node != null;

			if (node == null)
			{
				return;
			}

			this.buttonUp.Enabled = this.popupUp.Enabled = node.Index > 0;
			var nodes = node.Parent != null ? node.Parent.Nodes : this.tree.Nodes;
			this.buttonDown.Enabled = this.popupDown.Enabled = node.Index < nodes.Count - 1;
			// Moving left needs a parent, so it is offered only below the top level.
			this.buttonLeft.Enabled = this.popupLeft.Enabled = nodes != this.tree.Nodes;
			this.buttonRight.Enabled = this.popupRight.Enabled = node.Index > 0;
		}

		/// <summary>
		/// Событие нажатия на клавишу <b>Enter</b> в TextBox для поиска
		/// </summary>
		/// <param name="sender">Объект, который структуры созадющий событие</param>
		/// <param name="e">Аргументы события <see cref="KeyEventArgs" /> нажатия клавиши</param>
		private void TextSearchKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData != Keys.Return)
			{
				return;
			}

			if (string.IsNullOrEmpty(this.textSearch.Text))
			{
				return;
			}

			this.Find(node => node.Text.StartsWith(this.textSearch.Text));
		}

		/// <summary>
		/// Обработка нажатия на клавишу клавитуры
		/// </summary>
		/// <param name="msg">Сообщение</param>
		/// <param name="keyData">Нажатая клавиша</param>
		/// <returns>Возвращает true, если событие является обработанным</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F3 && !string.IsNullOrEmpty(this.textSearch.Text))
			{
				this.Find(node => node.Text.StartsWith(this.textSearch.Text));
				// Returning false after the search lets F3 go on to normal key handling.
				return false;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion Controls

		#region Object overrides

		/// <summary>
		/// Возвращает структуру дерева в строковом преставлении
		/// </summary>
		/// <returns>Результирующую строку</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();

			ParameterizedThreadStart function = null;
			function = parameter =>
				{
					var parameters = (object[])parameter;
					var collection = (ICollection)parameters[0];
					var indent = (string)parameters[1];
					var nextIndent = string.Format("{0}\t", indent);

					foreach (TreeNode item in collection)
					{
						// Each level adds one tab of indent, so the text mirrors both order and
						// nesting; this string drives change detection.
						sb.AppendFormat("{0}{1}{2}", indent, item.Text, Environment.NewLine);
						function(new object[] { item.Nodes, nextIndent });
					}
				};

			function(new object[] { this.tree.Nodes, string.Empty });
			return sb.ToString();
		}

		#endregion Object overrides

		#region TreeView IEnumerable<TreeNode> methods

		/// <summary>
		/// Поиск узла
		/// </summary>
		/// <param name="predicate">Предикат условия поиска</param>
		public void Find(TreeViewUserControlFindNodeFunction predicate)
		{
			// The walk starts at the selected node, so repeated searches go on from the current
			// match and wrap around the tree.
			foreach (var node in this)
			{
				if (predicate(node))
				{
					this.Show(node);
					break;
				}
			}
		}

		/// <summary>
		/// Возвращает перечислитель узлов дерева
		/// </summary>
		/// <returns>Объект IEnumerator то <see cref="TreeNode" /></returns>
		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Возвращает перечислитель узлов дерева
		/// </summary>
		/// <returns>Объект IEnumerator то <see cref="TreeNode" /></returns>
		public IEnumerator<TreeNode> GetEnumerator()
		{
			// Enumeration starts at the selection, or at the first top-level node, and visits each
			// node once before wrapping back to the start.
			return new TreeViewUserControlEnumerator(this.tree.SelectedNode ?? (this.tree.Nodes.Count > 0 ? this.tree.Nodes[0] : null));
		}

		#endregion TreeView IEnumerable<TreeNode> methods

		#region IDisposable methods

		/// <summary>
		/// Освобождает ресурсы
		/// </summary>
		/// <param name="disposing"><b>true</b> для освобождения управляемых и неуправляемых ресурсов; <b>false</b> только для освобождения неуправляемых ресурсов</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion IDisposable methods
	}
}
