/*
 * Builds the security branch of the designer tree: a root node whose Tag points back to this
 * object, with a users node and a roles node added beneath it in that order. The root has no
 * double-click action, and it has an empty context menu that is created once and reused.
 */
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.Administration;
using ralraRex.MetaData.Client;

namespace ralraRex.Designer
{
	public class NodeSecurity: ralraRex.MetaData.Core.ITreeNode
	{
		private TreeNode treeNode;
		private MainTree parentForm;
		private ContextMenu contextMenu = new ContextMenu();

		public NodeSecurity(MainTree parentForm)
		{
			this.parentForm = parentForm;
			this.treeNode = new TreeNode("Безопасность");
			this.treeNode.Tag = this;
			
			NodeSecurityUsers users = new NodeSecurityUsers(parentForm);
			this.treeNode.Nodes.Add(users.TreeNode);
			
			NodeSecurityRoles roles = new NodeSecurityRoles(parentForm);
			this.treeNode.Nodes.Add(roles.TreeNode);
		}
		#region ITreeNode Members

		public void DoubleClick()
		{
		}

		public TreeNode TreeNode
		{
			get { return treeNode; }
		}

		public ContextMenu ContextMenu
		{
			get { return contextMenu; }
		}
		#endregion
	}
}
