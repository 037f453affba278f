/*
 * Represents one role as a tree node and offers its context-menu commands. Create, copy and modify
 * all go through EditCommand, which opens FormEditRole as a modal dialog. A modified role is
 * retitled in place, while a created or copied role makes the parent roles node reload all its
 * children. Delete asks for confirmation, calls the security provider and then detaches the node.
 * Another command writes permission-grant SQL to the log rather than running it.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.Administration;
using ralraRex.MetaData.Client;

namespace ralraRex.Designer
{
	public class NodeSecurityRole: ITreeNode
	{
		Role role;
		private TreeNode thisNode;

		public NodeSecurityRole(Role role)
		{
			this.role = role;
			// Image index 3 is used both when the node is unselected and when it is selected; the
			// text starts empty and RefreshNode fills it in.
			this.thisNode = new TreeNode(null,3,3);
			this.thisNode.Tag = this;

			this.RefreshNode(role);
		}

		#region ITreeNode Members

		public TreeNode TreeNode
		{
			get { return thisNode; }
		}

		public void RefreshNode(Role role)
		{
			this.thisNode.Text = role.ToString();
		}

		public ContextMenu ContextMenu
		{
			get
			{
				// A new menu is built on every read, so each handler acts on the role this node
				// holds at that moment.
				ContextMenu menu = new ContextMenu();
				MenuItem menuAdd = new MenuItem("Новая роль",new EventHandler(userAdd_Click));
				menu.MenuItems.Add(menuAdd);
				MenuItem menuItem = new MenuItem("Изменить",new EventHandler(userEdit_Click));
				menu.MenuItems.Add(menuItem);
				MenuItem menuCopy = new MenuItem("Копировать",new EventHandler(userCopy_Click));
				menu.MenuItems.Add(menuCopy);
				MenuItem menuDelete = new MenuItem("Удалить",new EventHandler(menuDelete_Click));
				menu.MenuItems.Add(menuDelete);				
				MenuItem menuPermission = new MenuItem("Скрипт прав на плагины", new EventHandler(menuPermission_Click));
				menu.MenuItems.Add(menuPermission);

				return menu;
			}
		}

		public void DoubleClick()
		{
			this.EditCommand(role.Id_role, EEditMode.Modify);
		}

		private void userAdd_Click(object sender, EventArgs e)
		{
			this.EditCommand(role.Id_role, EEditMode.Create);
		}

		private void userCopy_Click(object sender, EventArgs e)
		{
			this.EditCommand(this.role.Id_role, EEditMode.Copy);
		}

		private void userEdit_Click(object sender, EventArgs e)
		{
			this.EditCommand(this.role.Id_role, EEditMode.Modify);
		}

		public void EditCommand(string roleId, EEditMode editMode)
		{
			using (FormEditRole form = new FormEditRole())
			{
				form.InitForm(roleId, editMode);
				form.ShowDialog();
				if (form.DialogResult == DialogResult.OK)
				{
					if (editMode == EEditMode.Modify)
					{
						// Only Modify changes this node's own role, so the form's edited role
						// replaces it and the title is refreshed; Create and Copy produce another
						// role, which the parent's reload adds as a new child.
						this.role = form.EditRole;
						RefreshNode(this.role);
					}
					else
					{
						// The as-cast yields null when the parent's Tag is not a
						// NodeSecurityRoles, and in that case the refresh is skipped.
						NodeSecurityRoles parentNode = this.TreeNode.Parent.Tag as NodeSecurityRoles;
						if (parentNode != null)
						{
							parentNode.RefreshChilds();
						}
					}
				}
			}
		}

		private void menuPermission_Click(object sender, EventArgs e)
		{
			// Single quotes in the name are doubled so it stays a valid T-SQL literal: O'Neil
			// becomes O''Neil. A null name becomes an empty literal. The DELETE line is emitted
			// commented out.
			Logger.Info(string.Format(
				@"-- DELETE FROM META_PERMISSION
DECLARE @ID_OPERATOR UNIQUEIDENTIFIER
SELECT @ID_OPERATOR = ID_ROLE FROM META_ROLE WHERE NAME = '{0}'", (this.role.Name ?? string.Empty).Replace("'", "''")));

			foreach (MetaTypedObject item in AppManager.MetaObjects)
			{
				// Each plugin metaobject gets one INSERT, guarded by IF NOT EXISTS, so running the
				// script again adds no duplicate rows for the same role, plugin and action.
				if (item.Type == MetaData.Core.Enums.EMetaType.Plugin)
				{
					Logger.Info(string.Format(
						@"
-- {2}
IF NOT EXISTS(SELECT 1 FROM META_PERMISSION WHERE ID_ROLE = @ID_OPERATOR
    AND ID_PLUGIN = '{0}'  AND ID_ACTION = '{1}')
    INSERT INTO META_PERMISSION ([ID_PERMISSION], [ID_PLUGIN], [ID_CATALOG], [ID_ROLE], [ID_ACTION], [VALUE])
    VALUES (NEWID(), '{0}', '0', @ID_OPERATOR, '{1}', 1)", item.Id, "2f205815-d00d-4f73-90ac-1051a76e7c2a", item.Name));
				}
			}

			MessageBox.Show("Для просмотра скриптов откройте лог файл, находящийся в папке Logs", "Скрипты сгенерированы", MessageBoxButtons.OK);
		}

		private void menuDelete_Click(object sender, EventArgs e)
		{
			string message = "Удалить роль [" + this.role.ToString() + "]?";
			DialogResult result = MessageBox.Show(message, "Удаление", MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				// The provider deletes the role before the node is detached; if that call throws,
				// the node stays in the tree.
				SecurityContextEx.Context.SecurityProvider.RoleDelete(role.Id_role);
				this.thisNode.Remove();
			}
		}

		#endregion
	}
}
