/*
 * Represents one stored user interface as a tree node, with menu actions to edit, copy, delete,
 * export and run it. It works through the IMetaStore passed to its constructor for every load,
 * delete and edit. After delete and copy it asks the parent group, reached through the parent tree
 * node's Tag, to reload the whole list from the store. Running opens the client main form either
 * under the current security context or under a newly created one that is pushed before the form
 * and popped after it.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.MetaData.Client;

namespace ralraRex.Designer
{
    public class NodeUserInterface : ITreeNode
    {
        private TreeNode thisNode;
        private MetaTypedObject metaTypedObject;
        /// <summary>
        /// Store used for every load, delete and edit in this node, and handed on to the edit form.
        /// </summary>
        private IMetaStore metaStore;

        public NodeUserInterface(MetaTypedObject metaTypedObject, IMetaStore metaStore)
        {
            this.metaStore = metaStore;
            // Same image index for the normal and selected states; the label is set by RefreshNode
            // just below.
            thisNode = new TreeNode(null, 1, 1);
            thisNode.Tag = this;
            RefreshNode(metaTypedObject);
        }

        public TreeNode TreeNode
        {
            get { return thisNode; }
        }

        /// <summary>
        /// The label is the name alone; the object is replaced here after a confirmed edit or copy.
        /// </summary>
        public void RefreshNode(MetaTypedObject metaTypedObject)
        {
            this.metaTypedObject = metaTypedObject;
            thisNode.Text = metaTypedObject.Name;
        }

        public void DoubleClick()
        {
            MenuEdit(EEditMode.Edit);
        }

        /// <summary>
        /// Rebuilt on each read with edit, copy, delete, export, and two run items: F5 runs under
        /// the current user and F6 under a new user.
        /// </summary>
        public ContextMenu ContextMenu
        {
            get
            {
                ContextMenu menu = new ContextMenu();
                MenuItem menuItemEdit = new MenuItem(
                    "Изменить", new System.EventHandler(menuEdit_Click));
                menu.MenuItems.Add(menuItemEdit);
                MenuItem menuItemCopy = new MenuItem(
                    "Копировать", new System.EventHandler(menuCopy_Click));
                menu.MenuItems.Add(menuItemCopy);
                MenuItem menuItemDelete = new MenuItem(
                    "Удалить", new System.EventHandler(menuDelete_Click));
                menu.MenuItems.Add(menuItemDelete);
                menu.MenuItems.Add(new MenuItem("-"));
                MenuItem menuItemExport = new MenuItem(
                    "Экспорт в файл", new System.EventHandler(menuExport_Click));
                menu.MenuItems.Add(menuItemExport);
                menu.MenuItems.Add(new MenuItem("-"));
                MenuItem menuItemExecute = new MenuItem(
                    "Выполнить под текущим пользователем", new System.EventHandler(menuExecuteThis_Click));
                menuItemExecute.Shortcut = Shortcut.F5;
                menu.MenuItems.Add(menuItemExecute);
                MenuItem menuItemExecuteNew = new MenuItem(
                    "Выполнить под новым пользователем", new System.EventHandler(menuExecuteNew_Click));
                menuItemExecuteNew.Shortcut = Shortcut.F6;
                menu.MenuItems.Add(menuItemExecuteNew);
                return menu;
            }
        }

        /// <summary>
        /// After a Yes the interface is deleted from the store and the parent group reloads its
        /// children, which drops this node; the cast requires this node's parent to exist and carry
        /// a NodeUserInterfaces in its Tag, otherwise it throws.
        /// </summary>
        private void menuDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Удалить интерфейс?", "", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                metaStore.Delete(metaTypedObject.Id);
                ((NodeUserInterfaces)thisNode.Parent.Tag).RefreshInterfaces();
            }
        }

        /// <summary>
        /// The group reload runs whether or not the copy dialog was confirmed.
        /// </summary>
        private void menuCopy_Click(object sender, EventArgs e)
        {
            MenuEdit(EEditMode.Copy);
            ((NodeUserInterfaces)thisNode.Parent.Tag).RefreshInterfaces();
        }

        private void menuEdit_Click(object sender, EventArgs e)
        {
            MenuEdit(EEditMode.Edit);
        }

        /// <summary>
        /// The modal form gets the current Id, mode and store; on OK the node takes the form's
        /// EditValue as its object and label.
        /// </summary>
        private void MenuEdit(EEditMode editMode)
        {
            UserInterfaceForm uiForm = new UserInterfaceForm();
            uiForm.Initialize(metaTypedObject.Id, editMode, metaStore);
            uiForm.ShowDialog();
            if (uiForm.DialogResult == DialogResult.OK)
            {
                this.RefreshNode(uiForm.EditValue);
            }
        }

        /// <summary>
        /// Loads the full interface by Id and shows it in the client main form modally, under
        /// whatever security context is current.
        /// </summary>
        private void menuExecuteThis_Click(object sender, EventArgs e)
        {
            MetaUserInterface userInterface = metaStore.Load(metaTypedObject.Id,
                    typeof(MetaUserInterface)) as MetaUserInterface;
            ClientMainForm mainForm = new ClientMainForm();
            mainForm.InitializeForm(userInterface);
            mainForm.ShowDialog();
        }

        /// <summary>
        /// PushContext comes first, then a new context is created and logged in, and the interface
        /// shown comes from that context rather than from this node's object. The finally block
        /// pairs the push with PopContext even when login or the form throws.
        /// </summary>
        private void menuExecuteNew_Click(object sender, EventArgs e)
        {
            try
            {
                SecurityContextEx.PushContext();
                SecurityContextEx.Context = AppStart.InitNewSecurityContext();
                SecurityContextEx.Context.Login();
                // This interface belongs to the freshly logged-in context, not to the node's own
                // Id.
                MetaUserInterface userInterface = SecurityContextEx.UserInterface;
                ClientMainForm mainForm = new ClientMainForm();
                mainForm.InitializeForm(userInterface);
                mainForm.ShowDialog();
            }
            finally
            {
                SecurityContextEx.PopContext();
            }
        }


        /// <summary>
        /// Suggests the trimmed name as the file name; on OK the interface is loaded by Id and
        /// written under a root element named xml, the element that import in NodeUserInterfaces
        /// searches for.
        /// </summary>
        private void menuExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "Файлы xml (*.xml)|*.xml";
            sf.FileName = metaTypedObject.Name.Trim() + ".xml";
            sf.RestoreDirectory = true;
            if (sf.ShowDialog() == DialogResult.OK)
            {
                MetaUserInterface metaUserInterface = metaStore.Load(metaTypedObject.Id, 
                    typeof(MetaUserInterface)) as MetaUserInterface;
                XmlDocument doc = new XmlDocument();
                XmlNode node = Utils.AddNode(doc, "xml");
                metaUserInterface.Serialize(node);
                doc.Save(sf.FileName);
            }

        }
    }
}
