/*
 * Handles the designer's main-tree nodes for button groups. NodeButtons is the folder node:
 * Refresh rebuilds its children, creating one NodeButtonGroup for each config item of type
 * ButtonGroup, and its menu adds a new group, imports one from XML or opens the image-copy form.
 * Each NodeButtonGroup keeps its current MetaTypedObject and offers edit, copy, delete and XML
 * export through ButtonsForm and AppManager.MetaStoreBl. After add, copy or import,
 * MainTree.RefreshForm is called; after an edit only the node's own text is updated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.Enums;
using System.Xml;

namespace ralraRex.Designer
{
    /// <summary>
    /// Tree node for one stored button group, holding the Id used by every menu action.
    /// </summary>
    public class NodeButtonGroup : ITreeNode
    {
        private TreeNode thisNode = null;

        MetaTypedObject metaTypedObject = null;

        public NodeButtonGroup(MetaTypedObject metaTypedObject)
        {
            // Null text with image and selected-image index 1; Tag points back to this object so
            // tree code can get the ITreeNode handler from a TreeNode.
            thisNode = new TreeNode(null, 1, 1);
            thisNode.Tag = this;
            RefreshNode(metaTypedObject);

        }

        public TreeNode TreeNode
        {
            get { return thisNode; }
        }

        /// <summary>
        /// Replaces the cached object, so later edit, delete and export actions use the Id and Name
        /// it returns.
        /// </summary>
        public void RefreshNode(MetaTypedObject metaTypedObject)
        {
            this.metaTypedObject = metaTypedObject;
            this.thisNode.Text = metaTypedObject.Name;
        }

        /// <summary>
        /// A new menu is built every time this property is read.
        /// </summary>
        public ContextMenu ContextMenu
        {
            get
            {
                ContextMenu menu = new ContextMenu();

                MenuItem itemEdit = new MenuItem("Изменить", this.menuEdit_Click);
                menu.MenuItems.Add(itemEdit);

                MenuItem itemCopy = new MenuItem("Копировать", this.menuCopy_Click);
                menu.MenuItems.Add(itemCopy);

                MenuItem itemDelete = new MenuItem("Удалить", this.menuDelete_Click);
                menu.MenuItems.Add(itemDelete);

                MenuItem itemExport = new MenuItem("Экспорт в файл", new EventHandler(menuExport_Click));
                menu.MenuItems.Add(itemExport);

                return menu;
            }
        }

        public void DoubleClick()
        {
             // Double-clicking behaves the same as the edit menu item.
             MapperEdit(EEditMode.EditValue);
             
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show("Удалить группу кнопок?", string.Empty, MessageBoxButtons.YesNo);
            if (res == DialogResult.Yes)
            {
                // The record is deleted from the store before the node is removed, so if Delete
                // throws, the node stays in the tree.
                AppManager.MetaStoreBl.Delete(metaTypedObject.Id);
                thisNode.Remove();
            }
        }

        private void menuCopy_Click(object sender, EventArgs e)
        {
            MapperEdit(EEditMode.CopyValue);
            // The refresh runs only when the tree view is hosted directly in a MainTree; otherwise
            // the call is skipped.
            MainTree tree = thisNode.TreeView.Parent as MainTree;
            if (tree != null)
            {
                tree.RefreshForm();
            }
        }

        private void menuEdit_Click(object sender, EventArgs e)
        {
            MapperEdit(EEditMode.EditValue);
        }

        private void MapperEdit(EEditMode editMode)
        {
            // The using block disposes the dialog after it closes; the node is refreshed only if
            // the dialog returns OK.
            using (ButtonsForm form = new ButtonsForm())
            {
                form.InitForm(this.metaTypedObject.Id, editMode);
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    RefreshNode(form.EditValue);
                }
            }
        }

        private void menuExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();

            dlgSave.Filter = "Файлы xml (*.xml)|*.xml";
            // The suggested file name is the trimmed group name, for example " Main " becomes
            // "Main.xml".
            dlgSave.FileName = metaTypedObject.Name.Trim() + ".xml";
            dlgSave.RestoreDirectory = true;

            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                // The full group is loaded from the store by Id and serialized under an "xml" root
                // element, which is the element import looks for.
                MetaButtonGroup btn = AppManager.MetaStoreBl.Load(metaTypedObject.Id, typeof(MetaButtonGroup)) as MetaButtonGroup;
                XmlDocument doc = new XmlDocument();
                XmlNode xmlEl = Utils.AddNode(doc, "xml", null);
                btn.Serialize(xmlEl);
                doc.Save(dlgSave.FileName);
            }
        }
    }

    public class NodeButtons : ITreeNode
    {
        private MainTree parentForm = null;
        private TreeNode parentNode = null;
        private ContextMenu contextMenu = new ContextMenu();

        public NodeButtons(MainTree parentForm, TreeNode parentNode)
        {
            this.parentForm = parentForm;
            this.parentNode = parentNode;

            MenuItem itemAdd = new MenuItem("Новый", this.menuAdd_Click);
            this.contextMenu.MenuItems.Add(itemAdd);

            MenuItem itemImport = new MenuItem("Импорт кнопок", this.menuImport_Click);
            this.contextMenu.MenuItems.Add(itemImport);

            MenuItem itemCopyFile = new MenuItem("Копирование файлов картинок", new EventHandler(menuExportImage_Click));
            this.contextMenu.MenuItems.Add(itemCopyFile);
        }

        private void menuExportImage_Click(object sender, EventArgs e)
        {
            ExportImageForm form = new ExportImageForm();
            form.ShowDialog();
        }

        public void DoubleClick()
        {
        }
        /// <summary>
        /// Clears all existing children first; items of other types are skipped, so an empty or
        /// non-matching list leaves the folder empty.
        /// </summary>
        public void Refresh(List<MetaTypedObject> configData)
        {
            this.parentNode.Nodes.Clear();
            foreach (var item in configData)
            {
                if (item.Type == EMetaType.ButtonGroup)
                {
                    NodeButtonGroup node = new NodeButtonGroup(item);
                    this.parentNode.Nodes.Add(node.TreeNode);
                }
            }
        }

        public ContextMenu ContextMenu
        {
            get { return contextMenu; }
        }

        private void menuAdd_Click(object sender, EventArgs e)
        {
            // Add mode passes a null Id because no record exists yet.
            ButtonsForm form = new ButtonsForm();
            form.InitForm(null, EEditMode.AddValue);
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                parentForm.RefreshForm();
            }
        }
        private void menuImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();

            dlgOpen.Filter = "Файлы xml (*.xml)|*.xml";
            dlgOpen.Multiselect = false;
            dlgOpen.RestoreDirectory = true;

            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(dlgOpen.FileName);
                // Takes the first "xml" element anywhere in the document, matching the root
                // element written by export.
                XmlNode el = doc.SelectSingleNode("//xml");

                MetaButtonGroup button = new MetaButtonGroup();
                button.Deserialize(el);

                // Files holding another metadata type are rejected after deserialization and
                // nothing is saved.
                if (button.Type != EMetaType.ButtonGroup)
                {
                    Logger.ShowInfo("Для импорта используется неверный тип: {0}", button.Type);
                    return;
                }
                // The imported Id is looked up in the store; if a record with that Id exists, the
                // user must confirm, because Save writes the imported group under the same Id.
                MetaButtonGroup currentButton = AppManager.MetaStoreBl.Load(button.Id, typeof(MetaButtonGroup)) as MetaButtonGroup;
                if (currentButton != null)
                {
                    DialogResult res = Logger.Ask("Заменить плагин [{0}]", currentButton.Name);
                    if (res != DialogResult.OK)
                    {
                        return;
                    }
                }
                AppManager.MetaStoreBl.Save(button);
                parentForm.RefreshForm();
            }

        }
    }
}
