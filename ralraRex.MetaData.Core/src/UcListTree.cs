using System.Windows.Forms;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Дерево элементов (например, кнопок панели) для правки в дизайнере.
    /// </summary>
    public class UcListTree : UserControl
    {
        private readonly TreeView treeView;

        public UcListTree()
        {
            treeView = new TreeView();
            treeView.Dock = DockStyle.Fill;
            treeView.HideSelection = false;
            Controls.Add(treeView);
        }

        public TreeView TreeView
        {
            get { return treeView; }
        }

        /// <summary>
        /// Объект выбранного узла; null, если ничего не выбрано.
        /// </summary>
        public object SelectedObject
        {
            get { return treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag; }
        }
    }
}
