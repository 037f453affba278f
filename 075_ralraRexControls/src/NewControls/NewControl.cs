/*
 * Supplies a tab control and tab page that keep the base WinForms behaviour, and a tree view that
 * builds a hierarchy from a typed list using key, parent and display field names. The tree keeps
 * two lookup tables, one from key value to node and one from list position to node, so that later
 * ListChanged events from an IBindingList can find and update the matching node. KeyFieldName,
 * ParentFieldName and DisplayFieldName must be set before DataSource, because assigning DataSource
 * rebuilds the tree at once and throws when a name is missing or wrong. Dragging with Control held
 * re-parents a node and writes the new parent key back into the item, Ctrl+C copies the selected
 * node's path, and selecting a node moves the binding position.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Windows.Forms.Design;
using ralraRex.Common;
using ralraRex.MetaData.Core;

namespace ralraRex.Controls.NewControls
{
    /// <summary>
    /// Adds only a components container to the base TabControl; all tab behaviour comes from the
    /// base class.
    /// </summary>
    public class ralraRexTabControl : System.Windows.Forms.TabControl
    {
        private System.ComponentModel.Container components = null;

        public ralraRexTabControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// The components container is released only on the explicit dispose path, when disposing
        /// is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }



        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }


    /// <summary>
    /// Both constructors defer to TabPage; the text overload sets the tab caption.
    /// </summary>
    public class ralraRexTabPage : System.Windows.Forms.TabPage
    {
        public ralraRexTabPage()
        {
        }
        public ralraRexTabPage(string text)
            : base(text)
        {
        }
    }
    #region TreeView

    public class ralraRexTreeView : System.Windows.Forms.TreeView
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Population needs the source to be both ITypedList and IList, while live updates also
        /// need it to be an IBindingList.
        /// </summary>
        private object dataSource = null;
        private string keyFieldName = null;
        private string parentFieldName = null;
        private string displayFieldName = null;
        /// <summary>
        /// Holds the Control key state from the most recent KeyDown or KeyUp, and decides whether
        /// an item drag may start.
        /// </summary>
        private bool controlDown = false;
        private System.ComponentModel.IBindingList bindingList = null;
        private System.ComponentModel.PropertyDescriptor keyDescriptor = null;
        private System.ComponentModel.PropertyDescriptor parentDescriptor = null;
        private System.ComponentModel.PropertyDescriptor displayDescriptor = null;
        /// <summary>
        /// Maps a key field value to its node; OnItemChanged, OnItemAdded and PopulateNodes use it
        /// to find nodes and parents.
        /// </summary>
        private System.Collections.Hashtable nodesHash = null;
        /// <summary>
        /// Maps an int list position to its node; ShiftIndexes renumbers it as rows are inserted or
        /// removed.
        /// </summary>
        private System.Collections.Hashtable indexHash = null;

        /// <summary>
        /// Registering with the container lets the container dispose this control along with its
        /// other components.
        /// </summary>
        public ralraRexTreeView(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        public ralraRexTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// indexHash maps list positions captured at load or add time. After deletions and
        /// insertions the map is renumbered to follow the shifted positions.
        /// </summary>
        private void OnItemDeleted(int index)
        {
            // A position with no node, such as a row whose parent was never found, only triggers
            // the renumbering below.
            TreeNode node = indexHash != null ? indexHash[index] as TreeNode : null;

            if (node != null)
            {
                // The key is read from the node's Tag, the item object the node still holds after
                // it has left the list.
                object key = KeyDescriptor.GetValue(node.Tag);

                // Remove works for a top-level node as well as for a child.
                node.Remove();
                // Both maps are cleared for this row so that later lookups by key or position
                // cannot return the removed node.
                indexHash.Remove(index);
                nodesHash.Remove(key);
            }

            // Every later position moves down by one; deleting position 2 from entries 0 to 4
            // turns 3 into 2 and 4 into 3.
            ShiftIndexes(index + 1, -1);
        }

        /// <summary>
        /// Builds a new table instead of editing in place, because changing a Hashtable while
        /// enumerating it throws, and in-place moves could overwrite keys that have not been
        /// shifted yet. For example, keys {1, 2, 3} with fromIndex 2 and delta +1 become {1, 3, 4}.
        /// </summary>
        private void ShiftIndexes(int fromIndex, int delta)
        {
            if (indexHash == null)
            {
                return;
            }

            Hashtable shifted = new Hashtable();

            foreach (DictionaryEntry entry in indexHash)
            {
                int i = (int)entry.Key;
                // The cast relies on CreateTreeNode storing only int positions as keys.
                shifted[i >= fromIndex ? i + delta : i] = entry.Value;
            }

            indexHash = shifted;
        }

        /// <summary>
        /// Only the node text is refreshed; a changed parent value does not move the node.
        /// </summary>
        private void OnItemChanged(int index)
        {
            object obj = bindingList[index];

            if (obj == null)
            {
                return;
            }

            object key = KeyDescriptor.GetValue(obj);

            if (key == null)
            {
                return;
            }

            object text = DisplayDescriptor.GetValue(obj);

            // The node is found by key, not by position, so this works even when indexHash is out
            // of step.
            TreeNode node = nodesHash[key] as TreeNode;

            if (node != null)
            {
                node.Text = text.ToString();
            }
        }

        /// <summary>
        /// A new row with no parent (null or 0) is added at the top level; otherwise it is attached
        /// only when its parent already has a node. A row whose parent is missing stays off the tree.
        /// </summary>
        private void OnItemAdded(int newIndex)
        {
            // Shifting first frees the slot for the new row before CreateTreeNode records it;
            // inserting at 1 into {0, 1, 2} gives {0, 2, 3}, and then 1 is assigned.
            ShiftIndexes(newIndex, 1);

            object obj = bindingList[newIndex];

            if (obj == null)
            {
                return;
            }

            object key = KeyDescriptor.GetValue(obj);
            object parent = ParentDescriptor.GetValue(obj);
            object text = DisplayDescriptor.GetValue(obj);

            // Equals(0L) matches only a boxed Int64 zero, so the parent field is expected to hold
            // long values.
            if (parent == null || parent.Equals(0L))
            {
                Nodes.Add(CreateTreeNode(key, text.ToString(), obj, newIndex));
            }
            else
            {
                // The parent must already be in nodesHash; unlike PopulateNodes, rows that arrive
                // before their parent are not buffered.
                TreeNode parentNode = nodesHash != null ? nodesHash[parent] as TreeNode : null;

                if (parentNode != null)
                {
                    parentNode.Nodes.Add(CreateTreeNode(key, text.ToString(), obj, newIndex));
                }
            }
        }

        /// <summary>
        /// Reset and other change types are not handled, and ItemMoved only refreshes the text of
        /// the row at NewIndex.
        /// </summary>
        private void OnDataSourceListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case System.ComponentModel.ListChangedType.ItemAdded:
                    OnItemAdded(e.NewIndex);
                    break;

                case System.ComponentModel.ListChangedType.ItemDeleted:
                    OnItemDeleted(e.NewIndex);
                    break;

                case System.ComponentModel.ListChangedType.ItemChanged:
                case System.ComponentModel.ListChangedType.ItemMoved:
                    OnItemChanged(e.NewIndex);
                    break;
            }
        }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                // Unsubscribing from the previous list stops its changes from reaching this tree
                // after the source is replaced.
                if (bindingList != null)
                {
                    bindingList.ListChanged -= OnDataSourceListChanged;
                }

                dataSource = value;

                bindingList = dataSource as System.ComponentModel.IBindingList;

                if (bindingList != null)
                {
                    bindingList.ListChanged += OnDataSourceListChanged;
                }

                // A source that is not an ITypedList leaves the tree empty, because PopulateNodes
                // returns early.
                Nodes.Clear();
                PopulateNodes(null, dataSource);
            }
        }

        public object KeyFieldValue
        {
            get
            {
                // The key is taken from the selected node's Tag through GetNodeKeyFieldValue.
                return GetNodeKeyFieldValue(SelectedNode);
            }
        }

        /// <summary>
        /// Returns null when KeyDescriptor cannot be resolved, for example when the source is not
        /// an ITypedList or the field is not found.
        /// </summary>
        public object GetNodeKeyFieldValue(TreeNode node)
        {
            if (KeyDescriptor != null)
            {
                return KeyDescriptor.GetValue(node.Tag);
            }
            return null;
        }

        /// <summary>
        /// Changing a field name does not rebuild the tree; it applies on the next population, and
        /// an already cached key descriptor is kept.
        /// </summary>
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resolved lazily from the data source's item properties and then cached, and
        /// PopulateNodes overwrites the cache. It throws when the key name is null and returns null
        /// when no match can be found.
        /// </summary>
        public System.ComponentModel.PropertyDescriptor KeyDescriptor
        {
            get
            {
                if (keyDescriptor == null)
                {
                    if (keyFieldName == null)
                    {
                        throw new Exception("Key field name is null");
                    }

                    System.ComponentModel.ITypedList typedList = dataSource as System.ComponentModel.ITypedList;

                    if (typedList != null)
                    {
                        System.ComponentModel.PropertyDescriptorCollection pdc = typedList.GetItemProperties(new System.ComponentModel.PropertyDescriptor[] { });

                        keyDescriptor = pdc.Find(keyFieldName, false);
                    }

                }
                return keyDescriptor;
            }
        }

        /// <summary>
        /// Set only by PopulateNodes, so it stays null until a typed list has been loaded.
        /// </summary>
        public System.ComponentModel.PropertyDescriptor ParentDescriptor
        {
            get { return parentDescriptor; }
        }

        public System.ComponentModel.PropertyDescriptor DisplayDescriptor
        {
            get { return displayDescriptor; }
        }

        /// <summary>
        /// Because PopulateNodes starts a new nodesHash, only keys from this latest source can be
        /// found afterwards by key lookups.
        /// </summary>
        public void SetNodeDataSource(TreeNode startNode, object source)
        {
            PopulateNodes(startNode, source);
        }

        private void PopulateNodes(TreeNode startNode, object source)
        {
            TreeNodeCollection nodeCollection;

            // A null start node means the rows are loaded at the top level of the tree.
            if (startNode == null)
            {
                nodeCollection = Nodes;
            }
            else
            {
                nodeCollection = startNode.Nodes;
            }

            // Reset here; CreateTreeNode creates a new table when the first node is made.
            nodesHash = null;

            System.ComponentModel.ITypedList typedList = source as System.ComponentModel.ITypedList;

            if (typedList == null)
            {
                return;
            }

            // An empty accessor array asks for the properties of the list's own items rather than
            // those of a related child list.
            System.ComponentModel.PropertyDescriptorCollection pdc = typedList.GetItemProperties(new System.ComponentModel.PropertyDescriptor[] { });

            // Each name is checked for null and then must match a property; the first failure
            // throws and leaves the tree unchanged.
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

            // Holds, for each parent key not yet seen, the nodes that name it, so the list can be
            // read in one pass in any order.
            Hashtable topNodesHash = new Hashtable();

            TreeNode rootNode = null;

            // The source must also implement IList, otherwise this cast throws.
            System.Collections.IList list = (System.Collections.IList)source;

            // Iterate all objects in datasource
            for (int i = 0; i < list.Count; i++)
            {
                object obj = list[i];

                object key = keyDescriptor.GetValue(obj);
                object parent = parentDescriptor.GetValue(obj);
                object text = displayDescriptor.GetValue(obj);

                // check if the object is the root node (key = -1)
                if (key.Equals(-1L))
                {
                    // The row with key -1 is kept aside and added last, after its waiting children
                    // have been attached.
                    rootNode = CreateTreeNode(key, text.ToString(), obj, i);
                }
                else
                {
                    TreeNode newNode = CreateTreeNode(key, text.ToString(), obj, i);
                    TreeNode parentNode = null;

                    // check if parend node is not null
                    if (parent != null && parent.Equals(0L) == false)
                    {
                        // check the parent node is already node
                        parentNode = nodesHash[parent] as TreeNode;

                        // The parent has not appeared yet, so the node waits in topNodesHash under
                        // that parent key.
                        if (parentNode == null)
                        {
                            // node doesn't exist add as top node
                            ArrayList topLevelList = topNodesHash[parent] as ArrayList;

                            if (topLevelList == null)
                            {
                                topLevelList = new ArrayList();
                                topNodesHash[parent] = topLevelList;
                            }

                            topLevelList.Add(newNode);
                        }
                        else
                        {
                            // parent node exist add as child
                            parentNode.Nodes.Add(newNode);
                        }
                    }
                    else
                    {
                        // add as top node in the tree
                        nodeCollection.Add(newNode);
                    }

                    // After placing a node, it adopts earlier rows that named its key as parent.
                    // For example, the order C (parent 5), then B (key 5, parent 0) first buffers
                    // C under 5, then adds B at the top level and moves C under it.
                    ArrayList nodeList = topNodesHash[key] as ArrayList;

                    if (nodeList != null)
                    {
                        newNode.Nodes.AddRange((TreeNode[])nodeList.ToArray(typeof(TreeNode)));
                        // The list is cleared and removed so that its nodes cannot be attached a
                        // second time.
                        nodeList.Clear();
                        topNodesHash.Remove(key);
                    }
                }
            }

            // Only children buffered before the root appeared wait under -1; later ones find the
            // root through nodesHash. Buffered entries whose parent never appears are dropped and
            // get no visible node.
            if (rootNode != null)
            {
                ArrayList rootList = topNodesHash[-1L] as ArrayList;

                if (rootList != null)
                {
                    rootNode.Nodes.AddRange((TreeNode[])rootList.ToArray(typeof(TreeNode)));
                    topNodesHash.Remove(-1L);
                }

                // The root is added after all other rows, so it comes last among its siblings.
                nodeCollection.Add(rootNode);
            }
        }

        /// <summary>
        /// Registers the node under its key and its list position; a repeated key or position
        /// overwrites the earlier entry. The first image is used when the ImageList has images.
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

            TreeNode newNode = new TreeNode(text);
            newNode.Tag = tag;
            nodesHash[id] = newNode;
            indexHash[listIndex] = newNode;

            if (ImageList != null && ImageList.Images.Count > 0)
            {
                newNode.ImageIndex = 0;
                newNode.SelectedImageIndex = 0;
            }

            return newNode;
        }

        /// <summary>
        /// Walks depth-first in pre-order, adding each node before its children.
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
                nodes = Nodes;
            }

            foreach (TreeNode subNode in nodes)
            {
                target.Add(subNode);
                GetNodesRecursive(subNode, target);
            }

        }

        /// <summary>
        /// This flattened order is the numbering used by GetExpandedNodes and ExpandNodes.
        /// </summary>
        private TreeNode[] GetNodes()
        {
            ArrayList list = new ArrayList();
            GetNodesRecursive(null, list);
            return list.ToArray(typeof(TreeNode)) as TreeNode[];
        }

        /// <summary>
        /// Returns positions in the pre-order list; for a tree A(B, C), D with A and D expanded,
        /// the result is [0, 3]. The numbers only match when the tree has the same shape again.
        /// </summary>
        public int[] GetExpandedNodes()
        {
            ArrayList list = new ArrayList();
            TreeNode[] nodeList = GetNodes();

            for (int i = 0; i < nodeList.Length; i++)
            {
                if (nodeList[i].IsExpanded)
                {
                    list.Add(i);
                }
            }

            return list.ToArray(typeof(int)) as int[];
        }

        /// <summary>
        /// Uses the same pre-order numbering as GetExpandedNodes.
        /// </summary>
        public void ExpandNodes(int[] nodeIndexes)
        {
            TreeNode[] nodeList = GetNodes();
            foreach (int i in nodeIndexes)
            {
                nodeList[i].Expand();
            }
        }

        /// <summary>
        /// The drop point comes in screen coordinates and is converted to client coordinates before
        /// the node under it is found.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            TreeNode nodeToMove = drgevent.Data.GetData(typeof(TreeNode)) as TreeNode;
            TreeNode destinationNode = GetNodeAt(this.PointToClient(new System.Drawing.Point(drgevent.X, drgevent.Y)));

            if (destinationNode != null && nodeToMove != null)
            {
                MoveNode(nodeToMove, destinationNode);
            }
            base.OnDragDrop(drgevent);
        }



        /// <summary>
        /// Re-parents the tree node and writes the destination key into the item's parent field, so
        /// the list agrees with the tree. Dropping on itself, on its current parent or on any of
        /// its descendants is ignored.
        /// </summary>
        internal void MoveNode(TreeNode node, TreeNode destinationNode)
        {
            // Skips dropping a node on itself, on its current parent, or on one of its own
            // descendants, which would create a cycle.
            if (node != destinationNode && node.Parent != destinationNode && !IsAncestorOf(node, destinationNode))
            {
                node.Remove();
                destinationNode.Nodes.Add(node);

                object lstItem = node.Tag;
                object destinationItem = destinationNode.Tag;

                // The item's parent field receives the destination item's key, so a later rebuild
                // from the list places the node in the same spot.
                ParentDescriptor.SetValue(lstItem, KeyDescriptor.GetValue(destinationItem));
            }

        }

        /// <summary>
        /// Walks up from other through its ancestors; reaching node means other lies inside node's
        /// subtree.
        /// </summary>
        private static bool IsAncestorOf(TreeNode node, TreeNode other)
        {
            for (TreeNode current = other.Parent; current != null; current = current.Parent)
            {
                if (current == node)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the current item of the CurrencyManager that the BindingContext holds for
        /// DataSource.
        /// </summary>
        public object CurrentObject
        {
            get
            {
                if (DataSource != null)
                {
                    return this.BindingContext[DataSource].Current;
                }
                return null;
            }
        }

        /// <summary>
        /// A drag starts only while Control is held, and then uses the Link effect.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (controlDown)
            {
                DoDragDrop(e.Item, DragDropEffects.Link);
            }
        }

        /// <summary>
        /// Releasing Control clears the flag, so a later item drag does not start.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            controlDown = e.Control;
        }


        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            controlDown = e.Control;

            // Builds the path from the selected node up to the root; Root, then Child, then Leaf
            // gives "Root->Child->Leaf".
            if (controlDown && e.KeyCode == Keys.C)
            {
                string path = "";
                string delimiter = "";

                TreeNode currentNode = SelectedNode;

                while (currentNode != null)
                {
                    path = currentNode.Text + delimiter + path;
                    delimiter = "->";
                    currentNode = currentNode.Parent;
                }

                // The text is placed on the clipboard only while this key event is handled.
                Clipboard.SetDataObject(path);
            }
        }

        /// <summary>
        /// Selecting the node under the cursor highlights the drop target, and through
        /// OnAfterSelect it also moves the binding position.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            TreeNode node = GetNodeAt(this.PointToClient(new System.Drawing.Point(e.X, e.Y)));

            if (node != null)
            {
                SelectedNode = node;
                e.Effect = e.AllowedEffect;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AllowDrop = true;
        }
        #endregion

        /// <summary>
        /// Moves the CurrencyManager to the list position of the selected node's item, so controls
        /// bound to the same source follow the selection.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            System.ComponentModel.IBindingList bindingList = dataSource as System.ComponentModel.IBindingList;

            if (bindingList != null)
            {
                ((System.Windows.Forms.CurrencyManager)this.BindingContext[dataSource]).Position = bindingList.IndexOf(e.Node.Tag);
            }
            base.OnAfterSelect(e);
        }
    }

    #endregion TreeView
}
