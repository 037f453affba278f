/*
 * Builds the users branch of the designer tree. A NodeSecurityUsers root loads the users returned
 * by the current security provider and wraps each one in a NodeSecurityUser, adding that wrapper's
 * TreeNode as a child. Each wrapper stores itself in its node's Tag, and an edit on a child uses
 * this to find its parent and reload the list. Context menus are built on every request and route
 * clicks to edit dialogs, provider calls and badge printing. An Edit updates a single node in
 * place, while Add and Copy rebuild all the children from the provider.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Security;
using ralraRex.MetaData;
using ralraRex.Administration.Badge;

namespace ralraRex.Designer
{
    /// <summary>
    /// Wraps one User as a tree node. The user field is replaced after a successful edit, so later
    /// menu actions use the edited values.
    /// </summary>
    public class NodeSecurityUser : ITreeNode
    {
        private User user;
        private TreeNode thisNode;

        public NodeSecurityUser(User user)
        {
            this.user = user;
            // Any Date_deleted other than DateTime.MinValue picks image 4, otherwise image 2. The
            // normal and selected images start out the same.
            int imgIndex = user.Date_deleted != DateTime.MinValue ? 4 : 2;
            this.thisNode = new TreeNode(null, imgIndex, imgIndex);
            // Tag points back to this wrapper, so handlers holding only a TreeNode can recover the
            // object.
            this.thisNode.Tag = this;
            this.RefreshNode(user);
        }

        /// <summary>
        /// Получить узел дерева с соответствующим объектом метаданных
        /// </summary>
        public TreeNode TreeNode
        {
            get
            {
                return this.thisNode;
            }
        }

        /// <summary>
        /// Recomputes the image from the passed user and takes the text from its ToString. Only
        /// ImageIndex is set here; SelectedImageIndex keeps its earlier value.
        /// </summary>
        public void RefreshNode(User user)
        {
            this.thisNode.ImageIndex = user.Date_deleted != DateTime.MinValue ? 4 : 2;
            this.thisNode.Text = user.ToString();
        }
        /// <summary>
        /// Получить контекстное меню
        /// </summary>
        public ContextMenu ContextMenu
        {
            get
            {
                // A new menu is built on every read, so the provider check below is evaluated each
                // time the menu is requested.
                ContextMenu menu = new ContextMenu();
                MenuItem menuItem;

                menuItem = new MenuItem("Новый пользователь", userAdd_Click);
                menu.MenuItems.Add(menuItem);

                menuItem = new MenuItem("Изменить", userEdit_Click);
                menu.MenuItems.Add(menuItem);

                menuItem = new MenuItem("Копировать", userCopy_Click);
                menu.MenuItems.Add(menuItem);

                menuItem = new MenuItem("-");
                menu.MenuItems.Add(menuItem);

                // Block and unblock appear only when the active provider is a SqlSecurityProvider.
                // With any other provider these items are absent.
                if (SecurityContextEx.Context.SecurityProvider is SqlSecurityProvider)
                {
                    menuItem = new MenuItem("Заблокировать", menuDisable_Click);
                    menu.MenuItems.Add(menuItem);

                    menuItem = new MenuItem("Разблокировать", menuEnable_Click);
                    menu.MenuItems.Add(menuItem);
                }

                menuItem = new MenuItem("-");
                menu.MenuItems.Add(menuItem);
                menuItem = new MenuItem("Изменить пароль", menuChangePassword_Click);
                menu.MenuItems.Add(menuItem);

                menuItem = new MenuItem("-");
                menu.MenuItems.Add(menuItem);
                menuItem = new MenuItem("Напечатать бейдж", menuChangePrintBadge_Click);
                menu.MenuItems.Add(menuItem);

                return menu;
            }
        }

        public void DoubleClick()
        {
            EditCommand(user.Id_user, EEditMode.Edit);
        }

        private void userAdd_Click(object sender, EventArgs e)
        {
            EditCommand(user.Id_user, EEditMode.Add);
        }

        private void userCopy_Click(object sender, EventArgs e)
        {
            EditCommand(user.Id_user, EEditMode.Copy);
        }

        private void userEdit_Click(object sender, EventArgs e)
        {
            EditCommand(user.Id_user, EEditMode.Edit);
        }

        /// <summary>
        /// Opens the user form modally for the given id and mode, and acts only on an OK result.
        /// Example: Copy on a user returns OK, the parent reloads its list, and the copy appears as
        /// a new sibling node.
        /// </summary>
        public void EditCommand(String roleId, EEditMode editMode)
        {
            ralraRex.Administration.FormEditUser euf = new ralraRex.Administration.FormEditUser();
            euf.InitForm(roleId, editMode);
            euf.ShowDialog();

            if (euf.DialogResult == DialogResult.OK)
            {
                // In Edit mode the form's EditUser replaces the stored user, and only this node is
                // redrawn.
                if (editMode == EEditMode.Edit)
                {
                    this.user = euf.EditUser;
                    RefreshNode(user);
                }
                else // New or copy;
                {
                    // For Add and Copy the whole list is reloaded through the parent. If the
                    // parent's Tag is not a NodeSecurityUsers, the as-cast yields null and nothing
                    // is refreshed. A reload replaces this node, so this wrapper is no longer in
                    // the tree afterwards.
                    NodeSecurityUsers parentNode = this.TreeNode.Parent.Tag as NodeSecurityUsers;
                    if (parentNode != null)
                        parentNode.RefreshChilds();
                }
            }
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            string promt = String.Format("Удалить пользователя [{0}]?", user.ToString());
            DialogResult result = MessageBox.Show(promt, "Удаление", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // The node is removed only after the provider call returns. If UserDelete throws,
                // the node stays in the tree.
                SecurityContextEx.Context.SecurityProvider.UserDelete(user.Id_user);
                this.thisNode.Remove();
            }
        }

        private void menuDisable_Click(object sender, EventArgs e)
        {
            string promt = String.Format("Заблокировать пользователя [{0}]? Пользователь не сможет войти в программу.", user.ToString());
            DialogResult result = MessageBox.Show(promt, "Блокирование", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                SecurityContextEx.Context.SecurityProvider.UserDisable(user.Id_user);
                // The blocked image is set directly without reloading the user, so the stored user
                // object keeps its old values.
                thisNode.ImageIndex = thisNode.SelectedImageIndex = 4;
            }
        }

        private void menuEnable_Click(object sender, EventArgs e)
        {
            string promt = String.Format("Разблокировать пользователя [{0}]?", user.ToString());
            DialogResult result = MessageBox.Show(promt, "Разблокирование", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                SecurityContextEx.Context.SecurityProvider.UserEnable(user.Id_user);
                // Sets both images back to index 2 without re-reading the user.
                thisNode.ImageIndex = thisNode.SelectedImageIndex = 2;
            }
        }

        private void menuChangePassword_Click(object sender, EventArgs e)
        {
            SecurityContextEx.Context.ChangePassword(user.Id_user);
        }

        private void menuChangePrintBadge_Click(object sender, EventArgs e)
        {
            BadgePrintHelper hlp = new BadgePrintHelper();
            // The printer takes a list of global ids; here the list holds only this user's
            // Id_user_global.
            hlp.Print(new List<Guid>() { this.user.Id_user_global }, true);
        }
    }

    /// <summary>
    /// Root of the users branch. It owns its child nodes and rebuilds them from scratch in
    /// RefreshChilds.
    /// </summary>
    public class NodeSecurityUsers : ITreeNode
    {
        private TreeNode treeNode;
        private MainTree parentForm;
        public NodeSecurityUsers(MainTree parentForm)
        {
            this.parentForm = parentForm;
            // Image 0 is shown normally and image 1 when selected. Children load at once, so
            // constructing this node queries the security provider.
            this.treeNode = new TreeNode(null, 0, 1);
            this.treeNode.Tag = this;
            this.treeNode.Text = "Пользователи";
            this.RefreshChilds();
        }

        public void RefreshChilds()
        {
            // Clearing first keeps users from being listed twice. Every call creates fresh wrapper
            // objects for all users.
            this.treeNode.Nodes.Clear();

            List<User> usersList = SecurityContextEx.Context.SecurityProvider.UserList(true);
            foreach (User user in usersList)
            {
                NodeSecurityUser node = new NodeSecurityUser(user);
                this.treeNode.Nodes.Add(node.TreeNode);
            }
        }

        /// <summary>
        /// Получить узел дерева с соответствующим объектом метаданных
        /// </summary>
        public TreeNode TreeNode
        {
            get
            {
                return this.treeNode;
            }
        }
        /// <summary>
        /// Получить контекстное меню для списка пользователей
        /// </summary>
        public ContextMenu ContextMenu
        {
            get
            {
                ContextMenu menu = new ContextMenu();
                MenuItem menuItem;

                menuItem = new MenuItem("Новый пользователь", menuAdd_Click);
                menu.MenuItems.Add(menuItem);
                menuItem = new MenuItem("-");
                menu.MenuItems.Add(menuItem);
                menuItem = new MenuItem("Печать бейджей", menuChangePrintBadge_Click);
                menu.MenuItems.Add(menuItem);

                return menu;
            }
        }

        public void DoubleClick()
        {
        }

        private void menuAdd_Click(object sender, EventArgs e)
        {
            ralraRex.Administration.FormEditUser euf = new ralraRex.Administration.FormEditUser();
            // A null id with Add mode opens the form for a new user. On OK the list is reloaded so
            // the new user appears.
            euf.InitForm(null, EEditMode.Add);
            euf.ShowDialog();
            if (euf.DialogResult == DialogResult.OK)
            {
                RefreshChilds();
            }
        }

        private void menuChangePrintBadge_Click(object sender, EventArgs e)
        {
            // The selection form is shown modally and disposed by the using block once it closes.
            // Nothing is read back from it here.
            using (Badge.UserSelectForm frm = new Badge.UserSelectForm())
            {
                frm.ShowDialog();
            }
        }
    }
}
