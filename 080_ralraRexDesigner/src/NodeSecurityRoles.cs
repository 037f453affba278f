/*
 * Shows the folder that lists all roles. RefreshChilds drops every child node and rebuilds one
 * NodeSecurityRole per role returned by the security provider, in list order. It runs at
 * construction, after a role is created from this folder's menu, and when a child role node
 * reports a create or copy.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.Administration;
using ralraRex.MetaData.Client;

namespace ralraRex.Designer
{
	public class NodeSecurityRoles: ITreeNode
	{
		private TreeNode treeNode;
		private MainTree parentForm;

		public NodeSecurityRoles(MainTree parentForm)
		{
			this.parentForm = parentForm;
			// Image index 0 is shown normally and index 1 when the node is selected.
			this.treeNode = new TreeNode(null,0,1);
			this.treeNode.Tag = this;
			this.treeNode.Text = "Роли пользователей";

			RefreshChilds();
		}

		public void RefreshChilds()
		{
			// Clearing before reloading keeps deleted or renamed roles from lingering and stops
			// roles from appearing twice.
			treeNode.Nodes.Clear();

			List<Role> roleList = SecurityContextEx.Context.SecurityProvider.RoleList();
			NodeSecurityRole itemNode;
			foreach (Role user in roleList)
			{
				itemNode = new NodeSecurityRole(user);
				treeNode.Nodes.Add(itemNode.TreeNode);
			}
		}


		#region ITreeNode Members

		public TreeNode TreeNode
		{
			get { return treeNode; }
		}

		public ContextMenu ContextMenu
		{
			get
			{
				ContextMenu menu = new ContextMenu();
				MenuItem menuAdd = new MenuItem("Новая роль",new EventHandler(menuAdd_Click));
				menu.MenuItems.Add(menuAdd);
				return menu;
			}
		}

		public void DoubleClick()
		{
		}

		private void menuAdd_Click(object sender, EventArgs e)
		{
			FormEditRole form = new FormEditRole();
			// A null role id in Create mode starts the form with no source role.
			form.InitForm(null,EEditMode.Create);
			form.ShowDialog();
			if (form.DialogResult == DialogResult.OK)
			{
				this.RefreshChilds();
			}
		}

		#endregion
	}
}
