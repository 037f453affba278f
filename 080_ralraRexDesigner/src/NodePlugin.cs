/*
 * Represents one stored plugin as a tree node whose Tag points back to this wrapper, so code
 * holding the node can reach its menu and double-click handler. The wrapper keeps the
 * MetaTypedObject it was built with or last refreshed from, and uses its Id for every store call:
 * loading for preview and export, deleting, and opening the edit and access-rights forms. Editing
 * and copying both go through PluginEdit, which shows the edit form modally and, on OK, takes the
 * returned object and relabels the node. Delete detaches only this node from the tree, while copy
 * asks the enclosing MainTree to reload the whole form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Xml;

namespace ralraRex.Designer
{
    public class NodePlugin : ITreeNode
    {
        /// <summary>
        /// The WinForms node shown in the tree; its Tag is set to this wrapper in the constructor.
        /// </summary>
        private TreeNode thisNode;
        /// <summary>
        /// Last known summary of the plugin; only its Id, Name and Mnemocode are read here, and
        /// RefreshNode replaces it.
        /// </summary>
        private MetaTypedObject metaTypedObject;

        public NodePlugin(MetaTypedObject metaTypedObject)
        {
            // Image index 1 is used for both the normal and selected image; the text stays empty
            // until RefreshNode runs on the next lines.
            thisNode = new TreeNode(null, 1, 1);
            thisNode.Tag = this;
            RefreshNode(metaTypedObject);
        }

        /// <summary>
        /// Stores the object and rebuilds the label as the name followed by the mnemocode in
        /// brackets, e.g. Name "Report" and Mnemocode "RPT" give "Report, [RPT]"; called from the
        /// constructor and after a confirmed edit or copy.
        /// </summary>
        public void RefreshNode(MetaTypedObject metaTypedObject)
        {
            this.metaTypedObject = metaTypedObject;
            thisNode.Text = string.Format("{0}, [{1}]", metaTypedObject.Name, metaTypedObject.Mnemocode);
        }

        public TreeNode TreeNode
        {
            get { return thisNode; }
        }

        #region ITreeNode Members


        public void DoubleClick()
        {
            PluginEdit(EEditMode.Edit);
        }

        /// <summary>
        /// A new menu is built on every read, so the handlers always act on the object held at that
        /// moment; items are edit, copy, delete, export, a separator, access rights, a separator,
        /// and form preview bound to F5.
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
                MenuItem menuItemExport = new MenuItem(
                    "Экспорт в файл", new System.EventHandler(menuExport_Click));
                menu.MenuItems.Add(menuItemExport);
                menu.MenuItems.Add(new MenuItem("-"));
                MenuItem menuItemSecury = new MenuItem(
                    "Настройка прав доступа", new System.EventHandler(menuSecurity_Click));
                menu.MenuItems.Add(menuItemSecury);
                menu.MenuItems.Add(new MenuItem("-"));
                MenuItem menuItemPreview = new MenuItem(
                    "Просмотр формы", new System.EventHandler(menuPreview_Click));
                menuItemPreview.Shortcut = Shortcut.F5;
                menu.MenuItems.Add(menuItemPreview);
                return menu;
            }
        }

        /// <summary>
        /// Loads the full plugin by Id and shows it in a modal preview form; any exception, from
        /// loading or from the form, is only logged and never leaves the handler.
        /// </summary>
        private void menuPreview_Click(object sender, EventArgs e)
        {
            try
            {
                MetaPlugin metaPlugin = AppManager.MetaStoreBl.Load(metaTypedObject.Id,
                    typeof(MetaPlugin)) as MetaPlugin;
                PluginFormView view = new PluginFormView(metaPlugin);
                view.StartPosition = FormStartPosition.CenterScreen;
                view.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Only after a Yes answer is the plugin removed from the store and this node detached from
        /// its parent; sibling nodes are not reloaded.
        /// </summary>
        private void menuDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Удалить плагин?", "", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                AppManager.MetaStoreBl.Delete(metaTypedObject.Id);
                thisNode.Remove();
            }
        }

        /// <summary>
        /// Opens the editor in copy mode, then reloads the whole main form so a new entry can
        /// appear; the reload is skipped when the tree view's parent is not a MainTree.
        /// </summary>
        private void menuCopy_Click(object sender, EventArgs e)
        {
            PluginEdit(EEditMode.Copy);
            // This reload runs whether or not the copy dialog was confirmed.
            MainTree parentMainTree = thisNode.TreeView.Parent as MainTree;
            if (parentMainTree != null)
            {
                parentMainTree.RefreshForm();
            }
        }

        private void menuEdit_Click(object sender, EventArgs e)
        {
            PluginEdit(EEditMode.Edit);
        }

        /// <summary>
        /// Shared by edit, copy and double-click: the modal form is initialized with the current Id
        /// and mode, and only an OK result replaces this node's object with the form's EditValue
        /// and relabels it.
        /// </summary>
        private void PluginEdit(EEditMode editMode)
        {
            PluginFormEdit editPlugin = new PluginFormEdit();
            editPlugin.InitForm(metaTypedObject.Id, editMode);
            editPlugin.ShowDialog();
            if (editPlugin.DialogResult == DialogResult.OK)
            {
                this.RefreshNode(editPlugin.EditValue);
            }
        }

        /// <summary>
        /// Suggests the trimmed plugin name as the file name; on OK the full plugin is loaded by Id
        /// and serialized under a root element named xml, the element that plugin import in
        /// NodePlugins searches for.
        /// </summary>
        private void menuExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "Файлы xml (*.xml)|*.xml";
            sf.FileName = metaTypedObject.Name.Trim() + ".xml";
            sf.RestoreDirectory = true;
            if (sf.ShowDialog() == DialogResult.OK)
            {
                MetaPlugin metaPlugin = AppManager.MetaStoreBl.Load(metaTypedObject.Id,
                    typeof(MetaPlugin)) as MetaPlugin;
                XmlDocument doc = new XmlDocument();
                XmlNode node = Utils.AddNode(doc, "xml");
                metaPlugin.Serialize(node);
                doc.Save(sf.FileName);
            }

        }

        /// <summary>
        /// Opens the access-rights form for this plugin's Id; its dialog result is not checked and
        /// the node is not refreshed afterwards.
        /// </summary>
        private void menuSecurity_Click(object sender, EventArgs e)
        {
            PluginPermissionForm form = new PluginPermissionForm();
            form.Initialize(metaTypedObject.Id);
            form.ShowDialog();
        }

        #endregion
    }
}
