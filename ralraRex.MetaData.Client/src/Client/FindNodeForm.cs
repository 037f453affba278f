/*
 * Small dialog that finds a TreeView node whose text matches a wildcard mask. InitForm must pass
 * the tree first; until then FindNext does nothing and returns false. FindNext flattens the tree
 * in depth-first order, starts after the selected node, and selects the first match and scrolls it
 * into view. The Find button closes the dialog with OK only when a node was found, so repeated
 * FindNext calls walk through the matches one by one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Поиск узла дерева по маске текста (* - любые символы, ? - один символ, без учёта регистра).
    /// Найденный узел становится выбранным; FindNext ищет следующий после выбранного.
    /// </summary>
    public class FindNodeForm : Form
    {
        private readonly TextBox textMask = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// Set by InitForm; the form only refers to the tree and does not dispose it.
        /// </summary>
        private TreeView treeView;

        public FindNodeForm()
        {
            Text = "Поиск";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(320, 64);
            Button find = new Button { Text = "Найти", Dock = DockStyle.Bottom };
            find.Click += (s, e) =>
            {
                if (FindNext())
                    DialogResult = DialogResult.OK;
            };
            Controls.Add(find);
            Controls.Add(new Label { Text = "Маска текста узла:", Dock = DockStyle.Top });
            Controls.Add(textMask);
            // Moving the mask box to the front of the z-order makes it dock after the label, so it
            // sits below the label.
            textMask.BringToFront();
            AcceptButton = find;
        }

        public void InitForm(TreeView tree)
        {
            treeView = tree;
        }

        /// <summary>
        /// Следующий после выбранного узел, текст которого подходит под маску; false - не найден
        /// (сообщение пользователю).
        /// </summary>
        public bool FindNext()
        {
            if (treeView == null || string.IsNullOrEmpty(textMask.Text))
                return false;
            // Regex.Escape turns * into \* and ? into \?, which are then replaced with .* and a
            // single dot; every other character stays literal. For example, "Node?*" becomes
            // ^Node..*$, which matches "Node1" and "NodeAB" but not "Node".
            Regex mask = new Regex("^" + Regex.Escape(textMask.Text).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                RegexOptions.IgnoreCase);
            List<TreeNode> nodes = new List<TreeNode>();
            Collect(treeView.Nodes, nodes);
            // With nothing selected, start is -1 and the search begins at the first node. The
            // search does not wrap, so after the last match the next call reports not found.
            int start = treeView.SelectedNode == null ? -1 : nodes.IndexOf(treeView.SelectedNode);
            for (int i = start + 1; i < nodes.Count; i++)
            {
                if (mask.IsMatch(nodes[i].Text))
                {
                    treeView.SelectedNode = nodes[i];
                    nodes[i].EnsureVisible();
                    return true;
                }
            }
            MessageBox.Show(this, string.Format("Узел '{0}' не найден", textMask.Text), Text,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Pre-order walk: each node comes before its children, children in display order, and
        /// collapsed branches are included.
        /// </summary>
        private static void Collect(TreeNodeCollection nodes, List<TreeNode> result)
        {
            foreach (TreeNode node in nodes)
            {
                result.Add(node);
                Collect(node.Nodes, result);
            }
        }
    }
}
