/*
 * Shows stored table editor metadata objects as Windows Forms tree nodes and wires their menu
 * actions to dialogs and the store behind AppManager.MetaStoreBl. NodeTableEditors controls a
 * category node: Refresh clears it and adds one NodeTableEditor for each object whose Type is
 * TableEditor. Each NodeTableEditor wraps its own TreeNode and sets its Tag to point back to the
 * wrapper. Item actions are edit, preview, delete and export to XML. The category's add and import
 * actions end by calling MainTree.RefreshForm instead of adding nodes themselves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Designer
{
    /// <summary>
    /// Holds a copy of one metadata object, used for the node caption and as the source of the Id
    /// that later store loads and dialogs use.
    /// </summary>
    public class NodeTableEditor : ITreeNode
    {
        private TreeNode thisNode;
        private MetaTypedObject metaTypedObject;

        public NodeTableEditor(MetaTypedObject metaTypedObject)
        {
            // Image index and selected image index are both 1; the text stays null until
            // RefreshNode sets it.
            thisNode = new TreeNode(null, 1, 1);

            // Lets code that only has the TreeNode reach this wrapper's ITreeNode members.
            thisNode.Tag = this;

            RefreshNode(metaTypedObject);
        }

        /// <summary>
        /// Called by the constructor and after a successful edit, so the caption always comes from
        /// the latest object's ToString.
        /// </summary>
        public void RefreshNode(MetaTypedObject typedObject)
        {
			this.metaTypedObject = typedObject;
            this.thisNode.Text = this.metaTypedObject.ToString();
        }

        public TreeNode TreeNode
        {
            get
            {
                return this.thisNode;
            }
        }

        public void DoubleClick()
        {
            TableEditorEdit(EEditMode.Edit);
        }

        ContextMenu contextMenu;
        /// <summary>
        /// Each get builds a new menu with new handlers and overwrites the field; a "-" caption
        /// renders as a separator, and Preview is bound to F5.
        /// </summary>
        public ContextMenu ContextMenu
        {
            get
            {
                contextMenu = new ContextMenu();
                MenuItem item;
                item = new MenuItem("Изменить");
                item.Click += new System.EventHandler(this.menuEdit_Click);
                contextMenu.MenuItems.Add(item);
                
                item = new MenuItem("Удалить");
                item.Click += new System.EventHandler(this.menuDelete_Click);
                contextMenu.MenuItems.Add(item);

                item = new MenuItem("Экспорт в файл");
                item.Click += new System.EventHandler(this.menuExport_Click);
                contextMenu.MenuItems.Add(item);

                contextMenu.MenuItems.Add(new MenuItem("-"));
                item = new MenuItem("Просмотр формы");
                item.Click += new System.EventHandler(this.menuPreview_Click);
                item.Shortcut = Shortcut.F5;
                contextMenu.MenuItems.Add(item);

                return contextMenu;
            }
        }

        private void menuPreview_Click(object sender, EventArgs e)
        {
            // Failures while building or showing the preview are logged rather than thrown.
            try
            {
                TableEditorPreview editor = new TableEditorPreview();
                editor.InitializeForm(this.metaTypedObject.Id);
                editor.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            // The store delete runs before the node is detached, so if Delete throws, the node
            // stays in the tree.
            DialogResult result = MessageBox.Show("Удалить таблицу?", "", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                AppManager.MetaStoreBl.Delete(metaTypedObject.Id);
                this.thisNode.Remove();
            }
        }

        private void menuEdit_Click(object sender, EventArgs e)
        {
            TableEditorEdit(EEditMode.Edit);
        }

        /// <summary>
        /// The designer loads by Id; only an OK result updates the node, so a cancel leaves the old
        /// caption.
        /// </summary>
        public void TableEditorEdit(EEditMode editMode)
        {
            TableEditorDesigner editor = new TableEditorDesigner();
            editor.InitializeForm(metaTypedObject.Id, editMode);
            editor.ShowDialog();
            if (editor.DialogResult == DialogResult.OK)
            {
                RefreshNode(editor.EditValue);
            }
        }

        private void menuExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
            SaveFileDialog1.Filter = "Файлы xml (*.xml)|*.xml";
            // The suggested file name is the trimmed Name plus ".xml", for example " Orders "
            // becomes "Orders.xml".
            SaveFileDialog1.FileName = metaTypedObject.Name.Trim() + ".xml";
            SaveFileDialog1.RestoreDirectory = true;
             
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The full MetaTableEditor is reloaded from the store instead of using the held
                // copy, so the export reflects stored state; the root element is "xml", which is
                // what import searches for.
                MetaTableEditor mtobj = AppManager.MetaStoreBl.Load(metaTypedObject.Id, typeof(MetaTableEditor)) as MetaTableEditor;
                XmlDocument doc = new XmlDocument();
                XmlNode xmlRoot = Utils.AddNode(doc, "xml", null);
                mtobj.Serialize(xmlRoot);
                doc.Save(SaveFileDialog1.FileName);
            }
        }

    }

    /// <summary>
    /// Controls the category node; its menu is built once in the constructor and reused on each
    /// get.
    /// </summary>
    public class NodeTableEditors : ITreeNode
    {
        private MainTree parentForm;
        private TreeNode parentNode;
        private ContextMenu contextMenu = new ContextMenu();
        
        public NodeTableEditors(MainTree parentForm, TreeNode parentNode)
        {
            this.parentForm = parentForm;
            this.parentNode = parentNode;
            
            MenuItem item = new MenuItem("Новый");
            item.Click += new System.EventHandler(this.menuAdd_Click);
            this.contextMenu.MenuItems.Add(item);
            item = new MenuItem("Импорт модуля");
            item.Click += new EventHandler(this.menuImport_Click);
            this.contextMenu.MenuItems.Add(item);
        }

        public void Refresh(List<MetaTypedObject> configData)
        {
            // The children are rebuilt from scratch each time; objects of other types are skipped,
            // and an empty list leaves the node empty.
            this.parentNode.Nodes.Clear();
            foreach (MetaTypedObject metaObject in configData)
                if (metaObject.Type == EMetaType.TableEditor)
                {
                    NodeTableEditor node = new NodeTableEditor(metaObject);
                    this.parentNode.Nodes.Add(node.TreeNode); 
                }
        }

        public void DoubleClick()
        {
        }

        public ContextMenu ContextMenu
        {
            get
            {
                return this.contextMenu;
            }
        }
        private void menuAdd_Click(object sender, EventArgs e)
        {
            TableEditorDesigner editor = new TableEditorDesigner();
            // Add mode passes a null Id; the new entry appears only through the form refresh on
            // OK.
            editor.InitializeForm(null, EEditMode.Add);
            DialogResult result = editor.ShowDialog();
            
            if (result == DialogResult.OK)
            {
                parentForm.RefreshForm();
            }
        }

        private void menuImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Файлы xml (*.xml)|*.xml";
            ofd.Multiselect = true;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in ofd.FileNames)
                {
                    XmlDocument doc = new XmlDocument();
                    // With a null resolver, external DTDs and entities are not fetched while
                    // loading.
                    doc.XmlResolver = null;
                    // Only XmlException is caught: an unparsable file is reported and skipped, the
                    // loop continues, and other exceptions propagate.
                    try
                    {
                        doc.Load(fileName);
                    }
                    catch (XmlException)
                    {
                        Logger.ShowInfo("Не удалось прочитать файл", fileName);
                        continue;
                    }

                    // "//xml" matches the first element named xml anywhere in the document, which
                    // fits the export layout.
                    XmlNode xmlRoot = doc.SelectSingleNode("//xml");
                    if (xmlRoot == null)
                    {
                        Logger.ShowInfo("Не удалось прочитать файл", fileName);
                        continue;
                    }
                    MetaTableEditor metaEditor = new MetaTableEditor();
                    metaEditor.Deserialize(xmlRoot);

                    // The type is checked only after deserializing, so files of other kinds are
                    // reported and skipped.
                    if (metaEditor.Type != EMetaType.TableEditor)
                    {
                        Logger.ShowInfo("Для импорта используется неверный тип: {0}", metaEditor.Type);
                        continue;
                    }
                    // An existing entry is looked up by the same Id as a MetaPlugin; if found, the
                    // user must answer OK or the file is skipped, otherwise Save stores the
                    // imported object.
                    MetaPlugin plugin = AppManager.MetaStoreBl.Load(metaEditor.Id, typeof(MetaPlugin)) as MetaPlugin;

                    if (plugin != null)
                    {
                        DialogResult dlgResult = Logger.Ask("Заменить модуль [{0}]", plugin.Name);
                        if (dlgResult != DialogResult.OK)
                            continue;
                    }
                    AppManager.MetaStoreBl.Save(metaEditor);

                }
                // Runs once after all selected files are processed, even if every one was skipped.
                parentForm.RefreshForm();

            }
        }
    }
}
