/*
 * Manages the tree branch that groups user interfaces: it rebuilds the branch from the store and
 * offers menu actions to create an interface and to import one from an XML file, either over the
 * stored one or as a new one. Every change is saved through the IMetaStore given to the
 * constructor, and the branch is then reloaded by RefreshInterfaces, which NodeUserInterface
 * children also call after delete and copy. The same store is passed on to each child node that
 * Refresh creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using System.Xml;

namespace ralraRex.Designer
{
    public class NodeUserInterfaces : ITreeNode
    {
        private MainTree parentForm;
        private TreeNode parentNode;
        private ContextMenu contextMenu = new ContextMenu();
        /// <summary>
        /// Shared with every child node and with the edit form.
        /// </summary>
        private IMetaStore metaStore;

        public NodeUserInterfaces(MainTree parentForm, TreeNode parentNode, IMetaStore metaStore)
        {
            this.metaStore = metaStore;
            this.parentForm = parentForm;
            this.parentNode = parentNode;

            MenuItem menuItemAdd = new MenuItem(
                    "Новый интерфейс", new System.EventHandler(menuAdd_Click));
            contextMenu.MenuItems.Add(menuItemAdd);
            MenuItem menuItemImport = new MenuItem(
                "Импорт интерфейса", new System.EventHandler(menuImport_Click));
            contextMenu.MenuItems.Add(menuItemImport);
            MenuItem menuItemImportNew = new MenuItem(
                "Импорт нового интерфейса", new System.EventHandler(menuImportNew_Click));
            contextMenu.MenuItems.Add(menuItemImportNew);
        }

        #region ITreeNode Members

        public void DoubleClick()
        {
        }

        public ContextMenu ContextMenu
        {
            get { return contextMenu; }
        }

        /// <summary>
        /// Clears the children first, so repeated calls do not duplicate nodes; only objects of
        /// type MetaUserInterface become nodes.
        /// </summary>
        public void Refresh(List<MetaTypedObject> configData)
        {
            parentNode.Nodes.Clear();

            foreach (MetaTypedObject metaTypedObject in configData)
            {
                if (metaTypedObject.Type == EMetaType.MetaUserInterface)
                {
                    NodeUserInterface node = new NodeUserInterface(metaTypedObject, metaStore);
                    parentNode.Nodes.Add(node.TreeNode);
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates an interface in New mode with no Id and reloads the branch only on OK; the
        /// reload reads the store directly and does not touch the main form.
        /// </summary>
        private void menuAdd_Click(object sender, System.EventArgs e)
        {
            UserInterfaceForm uiForm = new UserInterfaceForm();
            uiForm.Initialize(null, EEditMode.New, metaStore);
            uiForm.ShowDialog();
            if (uiForm.DialogResult == DialogResult.OK)
            {
                RefreshInterfaces();
            }
        }

        /// <summary>
        /// Reloads only this branch from the store, not the whole main form.
        /// </summary>
        public void RefreshInterfaces()
        {
            Refresh(metaStore.LoadList(EMetaType.MetaUserInterface));
        }

        /// <summary>
        /// Handles both import items for one chosen file. With isNew false and an interface of the
        /// same Id already stored, the answer No switches to saving as a new interface and any
        /// other answer ends the import without saving; with no stored match the file is saved
        /// under its own Id, replacing nothing.
        /// </summary>
        private void Import(bool isNew)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "Файлы xml (*.xml)|*.xml";
            of.Multiselect = false;
            of.RestoreDirectory = true;
            if (of.ShowDialog() != DialogResult.OK)
                return;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            // A file that is not well-formed XML makes Load throw, and nothing in this method
            // catches it.
            doc.Load(of.FileName);
            XmlNode node = doc.SelectSingleNode("//xml");
            MetaUserInterface metaUserInterface = new MetaUserInterface();
            metaUserInterface.Deserialize(node);

            if (metaUserInterface.Type != EMetaType.MetaUserInterface)
            {
                Logger.ShowInfo("Для импорта используется неверный тип: {0}", metaUserInterface.Type);
                return;
            }

            if (!isNew)
            {
                //Если сохранять  на место старого, то продолжаем загрузку нового
                MetaUserInterface oldUserInterface = metaStore.Load(metaUserInterface.Id,
                        typeof(MetaUserInterface)) as MetaUserInterface;
                if (oldUserInterface != null)
                {
                    DialogResult result = MessageBox.Show(
                        "Заменить существующий интерфейс?\r\n" +
                        "Да-Заменить интерфейс\r\n" +
                        "Нет-Создать новый интерфейс", "Вопрос", MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.No)
                    {
                        isNew = true;
                    }
                    else
                        return;
                }
            }

            //Если сохраняем нового, то нужно переделать Id и описание
            if (isNew)
            {
                // A fresh Guid keeps the copy from overwriting the stored interface, and the
                // suffixes mark it, e.g. Mnemocode "MAIN" becomes "MAIN_NEW" and Name "Main"
                // becomes "Main (Новый)".
                metaUserInterface.Id = Guid.NewGuid().ToString();
                metaUserInterface.Description = metaUserInterface.Description + " (Новый)";
                metaUserInterface.Mnemocode = metaUserInterface.Mnemocode + "_NEW";
                metaUserInterface.Name = metaUserInterface.Name + " (Новый)";
            }
            // Saves, then reloads the branch so the new or replaced interface appears.
            metaStore.Save(metaUserInterface);
            RefreshInterfaces();
        }
        private void menuImportNew_Click(object sender, System.EventArgs e)
        {
            Import(true);
        }

        private void menuImport_Click(object sender, System.EventArgs e)
        {
            Import(false);
        }
    }
}
