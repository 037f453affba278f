// Written for the build: the form was missing from the first commit. It shows the drugstores and
// networks as a tree with check boxes and reports the checked ones on OK.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.UpdateManagmentPlan
{
    /// <summary>
    /// Builds a checkable tree from DrugstoreTreeItem objects and, on OK, reports the GUIDs of the
    /// checked nodes through DrugstoresSelected.
    /// </summary>
    internal class DrugstoreTreeForm : Form
    {
        private readonly TreeView _tree = new TreeView { CheckBoxes = true, Dock = DockStyle.Fill };

        public event EventHandler<DrugstoreGuidsSelectedEventArgs> DrugstoresSelected;

        public DrugstoreTreeForm()
        {
            Text = "Аптеки и аптечные сети";
            var okBtn = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(_tree);
            Controls.Add(okBtn);
            AcceptButton = okBtn;
            _tree.AfterCheck += (sender, e) =>
            {
                // Only user actions pass this test, because Checked set from code reports Unknown.
                // So the initial states set by AddNodes trigger nothing, and a click updates only
                // the node's direct children, whose own AfterCheck is then skipped.
                if (e.Action != TreeViewAction.Unknown)
                    foreach (TreeNode child in e.Node.Nodes)
                        child.Checked = e.Node.Checked;
            };
        }

        public void ShowDialog(List<DrugstoreTreeItem> items)
        {
            // The tree is rebuilt on every call, starting from each item's IsChecked.
            _tree.Nodes.Clear();
            AddNodes(_tree.Nodes, items);
            _tree.ExpandAll();
            if (ShowDialog() == DialogResult.OK && DrugstoresSelected != null)
            {
                var args = new DrugstoreGuidsSelectedEventArgs();
                CollectChecked(_tree.Nodes, args.DrugstoreGuids);
                DrugstoresSelected(this, args);
            }
        }

        /// <summary>
        /// Each node keeps its item in Tag so CollectChecked can read ID_GLOBAL back, and the
        /// recursion follows Children to any depth.
        /// </summary>
        private static void AddNodes(TreeNodeCollection nodes, List<DrugstoreTreeItem> items)
        {
            foreach (var item in items)
            {
                var node = nodes.Add(item.NAME);
                node.Tag = item;
                node.Checked = item.IsChecked;
                AddNodes(node.Nodes, item.Children);
            }
        }

        /// <summary>
        /// Walks the whole tree parent first and adds every checked node, so a checked network and
        /// each of its checked drugstores each add their own GUID.
        /// </summary>
        private static void CollectChecked(TreeNodeCollection nodes, List<Guid> result)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                    result.Add(((DrugstoreTreeItem)node.Tag).ID_GLOBAL);
                CollectChecked(node.Nodes, result);
            }
        }
    }
}
