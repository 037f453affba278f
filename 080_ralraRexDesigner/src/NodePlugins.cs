/*
 * Manages the tree branch that groups plugins: it fills the branch from a list of metadata objects
 * and offers menu actions to create a plugin or import plugins from XML files. Refresh clears the
 * branch and adds a NodePlugin for each object whose type is MetaPlugin, skipping every other
 * type. Both menu actions save through AppManager.MetaStoreBl and then ask the owning MainTree to
 * reload the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Client;
using System.Xml;

namespace ralraRex.Designer
{
    public class NodePlugins : ITreeNode
    {
        /// <summary>
        /// Owner form that is reloaded after a confirmed add and after an import.
        /// </summary>
        private MainTree parentForm;
        /// <summary>
        /// Existing node whose children are replaced on each Refresh.
        /// </summary>
        private TreeNode parentNode;
        /// <summary>
        /// Built once in the constructor and returned on every read, unlike the per-read menus of
        /// the plugin nodes.
        /// </summary>
        private ContextMenu contextMenu = new ContextMenu();

        public NodePlugins(MainTree parentForm, TreeNode parentNode)
        {
            this.parentForm = parentForm;
            this.parentNode = parentNode;

            MenuItem menuItemAdd = new MenuItem(
                    "Новый", new System.EventHandler(menuAdd_Click));
            contextMenu.MenuItems.Add(menuItemAdd);
            MenuItem menuItemImport = new MenuItem(
                "Импорт плагина", new System.EventHandler(menuImport_Click));
            contextMenu.MenuItems.Add(menuItemImport);

        }

        /// <summary>
        /// Clears before adding, so repeated calls with the same list do not duplicate nodes; an
        /// empty list leaves the branch empty.
        /// </summary>
        public void Refresh(List<MetaTypedObject> configData)
        {
            parentNode.Nodes.Clear();

            foreach (MetaTypedObject metaTypedObject in configData)
            {
                if (metaTypedObject.Type == EMetaType.MetaPlugin)
                {
                    NodePlugin nodePlugin = new NodePlugin(metaTypedObject);
                    parentNode.Nodes.Add(nodePlugin.TreeNode);
                }
            }
        }

        #region ITreeNode Members

        /// <summary>
        /// Double-clicking the group node does nothing.
        /// </summary>
        public void DoubleClick()
        {
        }

        public ContextMenu ContextMenu
        {
            get { return contextMenu; }
        }

        #endregion

        /// <summary>
        /// Opens the editor in New mode with no Id; the main form reloads only when the dialog
        /// returns OK.
        /// </summary>
        private void menuAdd_Click(object sender, System.EventArgs e)
        {
            PluginFormEdit editPlugin = new PluginFormEdit();
            editPlugin.InitForm(null, EEditMode.New);
            DialogResult result = editPlugin.ShowDialog();
            if (result == DialogResult.OK)
            {
                parentForm.RefreshForm();
            }
        }

        /// <summary>
        /// Several files can be chosen and each is handled on its own: a file is skipped with a
        /// message when it is not well-formed XML, has no element named xml, or deserializes to a
        /// type other than MetaPlugin. When a plugin with the same Id is already stored, the user
        /// is asked and any answer other than OK skips that file; otherwise the plugin is saved
        /// under its own Id. The main form reloads once after the loop, even if every file was
        /// skipped.
        /// </summary>
        private void menuImport_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.Filter = "Файлы xml (*.xml)|*.xml";
            of.Multiselect = true;
            of.RestoreDirectory = true;
            if (of.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in of.FileNames)
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched while loading.
                    doc.XmlResolver = null;
                    try
                    {
                        doc.Load(fileName);
                    }
                    catch (XmlException)
                    {
                        Logger.ShowInfo("Не удалось прочитать файл", fileName);
                        continue;
                    }
                    // The // path finds the first element named xml anywhere in the document,
                    // matching the root written by plugin export.
                    XmlNode node = doc.SelectSingleNode("//xml");
                    if (node == null)
                    {
                        Logger.ShowInfo("Не удалось прочитать файл", fileName);
                        continue;
                    }
                    MetaPlugin metaPlugin = new MetaPlugin();
                    metaPlugin.Deserialize(node);
                    if (metaPlugin.Type != EMetaType.MetaPlugin)
                    {
                        Logger.ShowInfo("Для импорта используется неверный тип: {0}", metaPlugin.Type);
                        continue;
                    }
                    MetaPlugin oldMetaPlugin = AppManager.MetaStoreBl.Load(metaPlugin.Id,
                      typeof(MetaPlugin)) as MetaPlugin;
                    if (oldMetaPlugin != null)
                    {
                        DialogResult result = Logger.Ask("Заменить плагин [{0}]", oldMetaPlugin.Name);
                        if (result != DialogResult.OK)
                            continue;
                    }
                    AppManager.MetaStoreBl.Save(metaPlugin);
                }
                parentForm.RefreshForm();
            }
        }
    }
}
