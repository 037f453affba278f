/*
 * An obsolete TreeView that builds a tree from a flat list whose items carry a key field, a
 * parent-key field and a display field, read through property descriptors of an ITypedList source.
 * PopulateNodes builds the nodes in one pass; CreateTreeNode records each node by key in nodesHash
 * and by list position in indexHash. When the source is an IBindingList, its add, delete and
 * change notifications update single nodes through those two tables. Dragging a node with Ctrl
 * held onto another node reparents it and writes the new parent key back into the item, and
 * selection moves the binding position to the selected item.
 */
using System;

namespace ralraRex.Controls.Controls
{
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for ralraRexTreeView.
    /// </summary>
    [ToolboxItem(false)]
    [System.Obsolete]
    public class ralraRexTreeView : TreeView
    {        
        /// <summary>
        /// The three field names must be set before DataSource, since assigning it builds the nodes
        /// and throws if any name is null or not found.
        /// </summary>
        private System.ComponentModel.Container components = null;

        // Attributes
        private object dataSource;
        private string keyFieldName;
        private string parentFieldName;
        private string displayFieldName;
        /// <summary>
        /// Tracks whether Ctrl was down at the last key event; a drag starts only when it is true.
        /// </summary>
        private bool controlDown;

        private System.ComponentModel.IBindingList bindingList;
        private System.ComponentModel.PropertyDescriptor keyDescriptor;
        private System.ComponentModel.PropertyDescriptor parentDescriptor;
        private System.ComponentModel.PropertyDescriptor displayDescriptor;
        /// <summary>
        /// nodesHash maps key values to nodes and indexHash maps list positions to nodes; both are
        /// filled by CreateTreeNode and read by the list-change handlers.
        /// </summary>
        private Hashtable nodesHash;
        private Hashtable indexHash;

        public ralraRexTreeView(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public ralraRexTreeView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region event handler
        private void OnItemDeleted(int index)
        {
            // Finds the node by its old list position, removes it from the tree and both tables,
            // then moves every later position down one so indexHash matches the list again.
            TreeNode node = indexHash != null ? indexHash[index] as TreeNode : null;
            if (node != null)
            {
                object nodeId = KeyDescriptor.GetValue(node.Tag);
                node.Remove();
                indexHash.Remove(index);
                nodesHash.Remove(nodeId);
            }
            // Example: deleting index 2 shifts the nodes recorded at 3 and 4 to 2 and 3; this also
            // runs when no node was recorded for the deleted row.
            this.ShiftIndexes(index + 1, -1);
        }

        private void ShiftIndexes(int from, int delta)
        {
            if (indexHash == null)
            {
                return;
            }
            // Builds a new table rather than editing indexHash while enumerating it. Example: from
            // 3, delta -1 turns keys 2, 3, 5 into 2, 2, 4 is avoided because only keys at or above
            // 3 move, giving 2, 2 only if a key 3 and 2 both existed; otherwise keys shift without
            // collisions.
            Hashtable shifted = new Hashtable();
            foreach (DictionaryEntry entry in indexHash)
            {
                int position = (int)entry.Key;
                shifted[position >= from ? position + delta : position] = entry.Value;
            }
            indexHash = shifted;
        }

        private void OnItemChanged(int index)
        {
            object item = bindingList[index];
            if (item == null)
            {
                return;
            }
            // Items with no key are ignored; otherwise only the text of the node with that key is
            // refreshed, while its position in the tree is not changed even if the parent field
            // changed.
            object id = KeyDescriptor.GetValue(item);
            if (id == null)
            {
                return;
            }
            object title = DisplayDescriptor.GetValue(item);
            TreeNode node = nodesHash[id] as TreeNode;
            if (node != null)
            {
                node.Text = title.ToString();
            }
        }

        /// <summary>
        /// A new item with no parent (null or 0) is added at the top level; otherwise it appears
        /// only when its parent key already maps to a node.
        /// </summary>
        private void OnItemAdded(int newIndex)
        {
            // Positions at and above the new index move up one first, so the new node can be
            // recorded at newIndex. Example: inserting at 1 moves existing entries 1 and 2 to 2
            // and 3.
            this.ShiftIndexes(newIndex, 1);
            object item = bindingList[newIndex];
            if (item == null)
            {
                return;
            }
            object id = KeyDescriptor.GetValue(item);
            object parentId = ParentDescriptor.GetValue(item);
            object title = DisplayDescriptor.GetValue(item);
            // Equals on a boxed value matches only a long 0, so the parent field is treated as a
            // long; a child whose parent has no node yet is not shown.
            if (parentId == null || parentId.Equals(0L))
            {
                this.Nodes.Add(this.CreateTreeNode(id, title.ToString(), item, newIndex));
                return;
            }
            TreeNode parent = nodesHash != null ? nodesHash[parentId] as TreeNode : null;
            if (parent != null)
            {
                parent.Nodes.Add(this.CreateTreeNode(id, title.ToString(), item, newIndex));
            }
        }

        private void OnDataSourceListChanged(object sender, ListChangedEventArgs e)
        {
            // Only add, delete and change notifications are handled; other kinds, such as a reset,
            // leave the tree as it is.
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    this.OnItemAdded(e.NewIndex);
                    break;

                case ListChangedType.ItemDeleted:
                    this.OnItemDeleted(e.NewIndex);
                    break;
                default:
                    break;
                case ListChangedType.ItemChanged:
                    this.OnItemChanged(e.NewIndex);
                    break;
            }
        }

        #endregion Event Handler

        #region Properties
        public object DataSource
        {
            get 
            {
                return this.dataSource;
            }
            set
            {
                // Unsubscribes from the previous binding list first so an old source no longer
                // edits this tree.
                if (bindingList != null)
                {
                    bindingList.ListChanged -= new ListChangedEventHandler(OnDataSourceListChanged);
                }
                this.dataSource = value;
                bindingList = dataSource as IBindingList;
                if (bindingList != null)
                {
                    bindingList.ListChanged += new ListChangedEventHandler(this.OnDataSourceListChanged);
                }
                // Existing nodes are replaced by the new ones. A source that is not an ITypedList
                // adds nothing.
                this.Nodes.Clear();
                PopulateNodes(null, this.dataSource);
            }
        }

        public object KeyFieldValue
        {
            // Reads the key of the selected node's item; GetNodeKeyFieldValue dereferences
            // node.Tag, so a selection is expected.
            get { return this.GetNodeKeyFieldValue(this.SelectedNode); }
        }

        public object GetNodeKeyFieldValue(TreeNode node)
        {
            if (KeyDescriptor != null)
            {
                return KeyDescriptor.GetValue(node.Tag);
            }
            return null;
        }

        public string KeyFieldName
        {
            get { return keyFieldName; }
            set { keyFieldName = value; }
        }

        public string ParentFieldName
        {
            get { return parentFieldName; }
            set { parentFieldName = value; }
        }

        public string DisplayFieldName
        {
            get { return displayFieldName; }
            set { displayFieldName = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lazily finds the key descriptor on the ITypedList source; it stays null when the source
        /// is not an ITypedList, which makes GetNodeKeyFieldValue return null.
        /// </summary>
        public PropertyDescriptor KeyDescriptor
        {
            get
            {
                if (keyDescriptor == null)
                {
                    if (keyFieldName == null)
                    {
                        throw new Exception("Key field name is null");
                    }
                    ITypedList typedList = dataSource as ITypedList;
                    if (typedList != null)
                    {
                        PropertyDescriptorCollection pdc = typedList.GetItemProperties(new PropertyDescriptor[0]);
                        keyDescriptor = pdc.Find(keyFieldName, false);
                    }
                }
                return keyDescriptor;
            }
        }

        public PropertyDescriptor ParentDescriptor
        {
            get { return parentDescriptor; }
        }

        public PropertyDescriptor DisplayDescriptor
        {
            get { return displayDescriptor; }
        }
        #endregion

        #region regular method
        public void SetNodeDataSource(TreeNode startNode, object source)
        {
            this.PopulateNodes(startNode, source);
        }

        /// <summary>
        /// Builds nodes under startNode, or at the top level when it is null, from an ITypedList
        /// source that must also be an IList. All three field names are checked and their
        /// descriptors cached before any item is read.
        /// </summary>
        private void PopulateNodes(TreeNode startNode, object source)
        {
            TreeNodeCollection nodes;
            if (startNode == null)
            {
                nodes = this.Nodes;
            }
            else
            {
                nodes = startNode.Nodes;
            }

            // Clears the key table so parent lookups see only nodes created in this pass.
            nodesHash = null;
            ITypedList typedList = source as ITypedList;
            if (typedList == null)
            {
                return;
            }
            PropertyDescriptorCollection pdc = typedList.GetItemProperties(new PropertyDescriptor[0]);
            if (keyFieldName == null)
            {
                throw new Exception("Key field name is null");
            }
            keyDescriptor = pdc.Find(keyFieldName, false);
            if (keyDescriptor == null)
            {
                throw new Exception("Key field name is incorrect");
            }
            if (parentFieldName == null)
            {
                throw new Exception("Parent field name is null");
            }
            parentDescriptor = pdc.Find(parentFieldName, false);
            if (parentDescriptor == null)
            {
                throw new Exception("Parent field name is incorrect");
            }
            if (displayFieldName == null)
            {
                throw new Exception("Display field name is null");
            }
            displayDescriptor = pdc.Find(displayFieldName, false);
            if (displayDescriptor == null)
            {
                throw new Exception("Display field name is incorrect");
            }            

            // Holds children whose parent has not been created yet, grouped by parent key, until
            // that parent appears later in the list.
            Hashtable hash = new Hashtable();
            TreeNode root = null;
            IList list = (IList)source;

            for (int i = 0; i < list.Count; i++)
            {
                object item = list[i];
                object id = keyDescriptor.GetValue(item);
                object parentId = parentDescriptor.GetValue(item);
                object title = displayDescriptor.GetValue(item);
                
                // An item whose key is a long -1 becomes a single root node that is added after
                // all other items, collecting children that were parked under -1.
                if (id.Equals(-1L))
                {
                    root = CreateTreeNode(id, title.ToString(), item, i);
                }
                else
                {
                    TreeNode node = this.CreateTreeNode(id, title.ToString(), item, i);
                    TreeNode parent = null;
                    // A parent key that is null or a long 0 puts the node at the top of the target
                    // collection; otherwise it is attached to its parent, or parked if that parent
                    // is still to come.
                    if (parentId != null && !parentId.Equals(0L))
                    {
                        parent = nodesHash[parentId] as TreeNode;
                        if (parent == null)
                        {
                            ArrayList children = hash[parentId] as ArrayList;
                            if (children == null)
                            {
                                children = new ArrayList();
                                hash[parentId] = children;
                            }
                            children.Add(node);
                        }
                        else
                        {
                            parent.Nodes.Add(node);
                        }
                    }
                    else
                    {
                        nodes.Add(node);
                    }

                    // Attaches children that arrived before this node. Example: items A (key 5,
                    // parent 7) then B (key 7, parent 0): A is parked under 7, B is added at the
                    // top, then A moves under B. Children whose parent never appears stay parked
                    // and are not shown.
                    ArrayList childs = hash[id] as ArrayList;
                    if (childs != null)
                    {
                        node.Nodes.AddRange((TreeNode[])childs.ToArray(typeof(TreeNode)));
                        childs.Clear();
                        hash.Remove(id);
                    }
                }
            }
            if (root != null)
            {
                ArrayList rootChilds = hash[-1L] as ArrayList;
                if (rootChilds != null)
                {
                    root.Nodes.AddRange((TreeNode[])rootChilds.ToArray(typeof(TreeNode)));
                    hash.Remove(-1L);
                }
                nodes.Add(root);
            }
        }

        /// <summary>
        /// Each created node is registered by key and by list position, which the change handlers
        /// depend on; if the ImageList has images, every node uses the first one.
        /// </summary>
        private TreeNode CreateTreeNode(object id, string text, object tag, int listIndex)
        {
            if (nodesHash == null)
            {
                nodesHash = new Hashtable();
            }
            if (indexHash == null)
            {
                indexHash = new Hashtable();
            }
            TreeNode node = new TreeNode(text);
            node.Tag = tag;
            nodesHash[id] = node;
            indexHash[listIndex] = node;
            if (ImageList != null && ImageList.Images.Count > 0)
            {
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
            }
            return node;
        }

        /// <summary>
        /// Collects nodes in depth-first pre-order, parents before their children; GetExpandedNodes
        /// and ExpandNodes both rely on this order.
        /// </summary>
        private void GetNodesRecursive(TreeNode node, ArrayList target)
        {
            TreeNodeCollection nodes = null;
            if (node != null)
            {
                nodes = node.Nodes;
            }
            else
            {
                nodes = this.Nodes;
            }

            foreach (TreeNode item in nodes)
            {
                target.Add(item);
                this.GetNodesRecursive(item, target);
            }
        }

        private TreeNode[] GetNodes()
        {
            ArrayList list = new ArrayList();
            this.GetNodesRecursive(null, list);
            return list.ToArray(typeof(TreeNode)) as TreeNode[];
        }

        /// <summary>
        /// Returns positions in the pre-order list, so they can be given back to ExpandNodes only
        /// while the tree keeps the same shape.
        /// </summary>
        public int[] GetExpandedNodes()
        {
            ArrayList list = new ArrayList();
            TreeNode[] nodes = GetNodes();
            for (int i = 0; i < nodes.Length; i++)
            {
                if (nodes[i].IsExpanded)
                {
                    list.Add(i);
                }
            }
            return list.ToArray(typeof(int)) as int[];
        }

        public void ExpandNodes(int[] nodeIndexes)
        {
            TreeNode[] nodes = GetNodes();
            foreach (int index in nodeIndexes)
            {
                nodes[index].Expand();
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            // A drop is acted on only when a TreeNode is carried and a node lies under the cursor,
            // converted from screen to client coordinates.
            TreeNode dropNode = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;
            TreeNode destinationNode = this.GetNodeAt(this.PointToClient(new Point(drgevent.X, drgevent.Y)));
            if ((destinationNode != null) && (dropNode != null))
            {
                MoveNode(dropNode, destinationNode);
            }
            base.OnDragDrop(drgevent);
        }

        /// <summary>
        /// Skips dropping a node on itself, on its current parent or on any node below it. After the
        /// move, the destination's key is written into the moved item's parent field so the list
        /// matches the tree.
        /// </summary>
        internal void MoveNode(TreeNode node, TreeNode destinationNode)
        {
            // IsDescendantOf walks up from the destination, so a node cannot be dropped into its
            // own subtree.
            if (node != destinationNode &&
                node.Parent != destinationNode &&
                !IsDescendantOf(destinationNode, node))
            {
                node.Remove();
                destinationNode.Nodes.Add(node);
                object sourceItem = node.Tag;
                object destinationItem = destinationNode.Tag;
                // Writes the destination item's key into the moved item's parent field so a
                // rebuild from the list produces the same tree.
                ParentDescriptor.SetValue(sourceItem, this.KeyDescriptor.GetValue(destinationItem));
            }
        }

        private static bool IsDescendantOf(TreeNode candidate, TreeNode ancestor)
        {
            for (TreeNode current = candidate.Parent; current != null; current = current.Parent)
            {
                if (current == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        public object CurrentObject
        {
            get
            {
                if (DataSource == null)
                {
                    return null;
                }
                // Uses the form's binding context for the source, so the result follows the
                // position set in OnAfterSelect.
                return this.BindingContext[DataSource].Current;
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // Dragging starts only while Ctrl is held, offering a Link effect.
            if (controlDown)
            {
                this.DoDragDrop(e.Item, DragDropEffects.Link);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            controlDown = e.Control;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Ctrl+C copies the path from the top node to the selection. Example: Root > A > B
            // builds "B", then "A->B", then "Root->A->B".
            controlDown = e.Control;
            if (controlDown && e.KeyCode == Keys.C)
            {
                string status = "";
                string crlf = "";
                for (TreeNode node = SelectedNode; node != null; node = node.Parent)
                {                    
                    status = node.Text + crlf + status;
                    crlf = "->";
                }
                Clipboard.SetDataObject(status);
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Selects the node under the cursor while dragging and accepts whatever effect the
            // source allows.
            TreeNode destinationNode = this.GetNodeAt(this.PointToClient(new Point(e.X, e.Y)));
            if (destinationNode != null)
            {
                this.SelectedNode = destinationNode;
                e.Effect = e.AllowedEffect;
            }
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AllowDrop = true;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            // Moves the binding position to the selected node's item, found by IndexOf on the
            // list, so CurrentObject and other bound controls follow the tree selection.
            IBindingList bindingList = dataSource as IBindingList;
            if (bindingList != null)
            {
                ((CurrencyManager)(this.BindingContext[dataSource])).Position = bindingList.IndexOf(e.Node.Tag);
            }
            base.OnAfterSelect(e);
        }
        #endregion
    }
}
