/*
 * Edits a MetaPlugin in a dialog. InitForm creates or loads the plugin according to the edit mode,
 * then binds its grids and components to the list editors, the plugin itself to the property grid,
 * and the plugin to the header control. Sub-dialogs edit the selected grid's columns, action
 * buttons and events, or the selected component's parameters, and write the results back into the
 * plugin's own objects. OK pulls the header values into the plugin, validates it and saves it
 * through the metadata store. InitForm must run before the form is shown, because the XML tab and
 * saving both use editValue.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Controls;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.Designer
{
    public class PluginFormEdit : Form
    {
        private MetaPlugin editValue;
        private UCButtonsPanel ucButtonsPanel;
        private TabPage tabMain;
        private TabPage tabGrid;
        private TabPage tabXml;
        private TextBox textXmlData;
        private UCListEdit ucMetaGrids;
        private PropertyGrid propertyMain;
        private ImageList imageList1;
        private UcMetaBase ucMetaObject;
        private TabPage tabComp;
        private TabControl tabControl1;
        private UCListEdit listComponents;
        private TabPage tabToolBar;
        private UcListTree toolBarTree;
        private Button buttonGrid;
        private Button buttonContextMenu;
        private Button buttonSettings;
        private Button buttonEvents;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The toolbar tab is built by InitializeComponent and then removed from the tab control,
        /// so it and its tree exist but are never shown.
        /// </summary>
        public PluginFormEdit()
        {
            this.InitializeComponent();
            ucMetaGrids.NewItem += ucMetaGrids_NewItem;
            this.tabControl1.TabPages.Remove(tabToolBar);
        }

        /// <summary>
        /// Names a new grid "Table{count}", where count is the number of items the grid list
        /// reports when the event fires. With two grids reported, the new one becomes "Table2".
        /// Only when that count is 0 is the grid placed at the top.
        /// </summary>
        private void ucMetaGrids_NewItem(Object editItem)
        {
            MetaGrid editGrid = editItem as MetaGrid;
            if (editGrid != null)
            {
                ArrayList grids = ucMetaGrids.GetEditValue();
                int count = grids.Count;
                editGrid.Name = String.Format("Table{0}", count);
                if (count == 0)
                {
                    editGrid.GridPosition = EGridPosition.Top;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PluginFormEdit));
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabMain = new System.Windows.Forms.TabPage();
            this.propertyMain = new System.Windows.Forms.PropertyGrid();
            this.tabToolBar = new System.Windows.Forms.TabPage();
            this.toolBarTree = new ralraRex.MetaData.Core.UcListTree();
            this.tabGrid = new System.Windows.Forms.TabPage();
            this.buttonEvents = new System.Windows.Forms.Button();
            this.buttonContextMenu = new System.Windows.Forms.Button();
            this.buttonGrid = new System.Windows.Forms.Button();
            this.ucMetaGrids = new ralraRex.MetaData.Core.UCListEdit();
            this.tabComp = new System.Windows.Forms.TabPage();
            this.buttonSettings = new System.Windows.Forms.Button();
            this.listComponents = new ralraRex.MetaData.Core.UCListEdit();
            this.tabXml = new System.Windows.Forms.TabPage();
            this.textXmlData = new System.Windows.Forms.TextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ucMetaObject = new ralraRex.MetaData.Core.Controls.UcMetaBase();
            this.tabControl1.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tabToolBar.SuspendLayout();
            this.tabGrid.SuspendLayout();
            this.tabComp.SuspendLayout();
            this.tabXml.SuspendLayout();
            this.SuspendLayout();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucButtonsPanel.Location = new System.Drawing.Point(0, 531);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(884, 30);
            this.ucButtonsPanel.TabIndex = 4;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabMain);
            this.tabControl1.Controls.Add(this.tabToolBar);
            this.tabControl1.Controls.Add(this.tabGrid);
            this.tabControl1.Controls.Add(this.tabComp);
            this.tabControl1.Controls.Add(this.tabXml);
            this.tabControl1.Location = new System.Drawing.Point(4, 84);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(880, 441);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.propertyMain);
            this.tabMain.Location = new System.Drawing.Point(4, 22);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(872, 415);
            this.tabMain.TabIndex = 0;
            this.tabMain.Text = "Настройки формы";
            // 
            // propertyMain
            // 
            this.propertyMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyMain.HelpVisible = false;
            this.propertyMain.Location = new System.Drawing.Point(4, 9);
            this.propertyMain.Name = "propertyMain";
            this.propertyMain.Size = new System.Drawing.Size(860, 397);
            this.propertyMain.TabIndex = 11;
            this.propertyMain.ToolbarVisible = false;
            // 
            // tabToolBar
            // 
            this.tabToolBar.Controls.Add(this.toolBarTree);
            this.tabToolBar.Location = new System.Drawing.Point(4, 22);
            this.tabToolBar.Name = "tabToolBar";
            this.tabToolBar.Size = new System.Drawing.Size(872, 415);
            this.tabToolBar.TabIndex = 6;
            this.tabToolBar.Text = "Панель кнопок";
            // 
            // toolBarTree
            // 
            this.toolBarTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBarTree.Location = new System.Drawing.Point(4, 3);
            this.toolBarTree.Name = "toolBarTree";
            this.toolBarTree.Size = new System.Drawing.Size(863, 409);
            this.toolBarTree.TabIndex = 26;
            // 
            // tabGrid
            // 
            this.tabGrid.Controls.Add(this.buttonEvents);
            this.tabGrid.Controls.Add(this.buttonContextMenu);
            this.tabGrid.Controls.Add(this.buttonGrid);
            this.tabGrid.Controls.Add(this.ucMetaGrids);
            this.tabGrid.Location = new System.Drawing.Point(4, 22);
            this.tabGrid.Name = "tabGrid";
            this.tabGrid.Size = new System.Drawing.Size(872, 415);
            this.tabGrid.TabIndex = 4;
            this.tabGrid.Text = "Таблицы";
            // 
            // buttonEvents
            // 
            this.buttonEvents.Image = ((System.Drawing.Image)(resources.GetObject("buttonEvents.Image")));
            this.buttonEvents.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEvents.Location = new System.Drawing.Point(210, 4);
            this.buttonEvents.Name = "buttonEvents";
            this.buttonEvents.Size = new System.Drawing.Size(87, 23);
            this.buttonEvents.TabIndex = 26;
            this.buttonEvents.Text = "События";
            this.buttonEvents.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonEvents.UseVisualStyleBackColor = true;
            this.buttonEvents.Click += new System.EventHandler(this.buttonEvents_Click);
            // 
            // buttonContextMenu
            // 
            this.buttonContextMenu.Image = ((System.Drawing.Image)(resources.GetObject("buttonContextMenu.Image")));
            this.buttonContextMenu.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonContextMenu.Location = new System.Drawing.Point(88, 4);
            this.buttonContextMenu.Name = "buttonContextMenu";
            this.buttonContextMenu.Size = new System.Drawing.Size(116, 23);
            this.buttonContextMenu.TabIndex = 25;
            this.buttonContextMenu.Text = "Панель кнопок";
            this.buttonContextMenu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonContextMenu.UseVisualStyleBackColor = true;
            this.buttonContextMenu.Click += new System.EventHandler(this.buttonContextMenu_Click);
            // 
            // buttonGrid
            // 
            this.buttonGrid.Image = ((System.Drawing.Image)(resources.GetObject("buttonGrid.Image")));
            this.buttonGrid.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonGrid.Location = new System.Drawing.Point(5, 4);
            this.buttonGrid.Name = "buttonGrid";
            this.buttonGrid.Size = new System.Drawing.Size(77, 23);
            this.buttonGrid.TabIndex = 24;
            this.buttonGrid.Text = "Данные";
            this.buttonGrid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonGrid.UseVisualStyleBackColor = true;
            this.buttonGrid.Click += new System.EventHandler(this.buttonGrid_Click);
            // 
            // ucMetaGrids
            // 
            this.ucMetaGrids.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucMetaGrids.Location = new System.Drawing.Point(4, 33);
            this.ucMetaGrids.Name = "ucMetaGrids";
            this.ucMetaGrids.Size = new System.Drawing.Size(864, 376);
            this.ucMetaGrids.TabIndex = 23;
            this.ucMetaGrids.EditItem += new ralraRex.MetaData.Core.EditItemDelegate(this.ucMetaGrids_EditItem);
            // 
            // tabComp
            // 
            this.tabComp.Controls.Add(this.buttonSettings);
            this.tabComp.Controls.Add(this.listComponents);
            this.tabComp.Location = new System.Drawing.Point(4, 22);
            this.tabComp.Name = "tabComp";
            this.tabComp.Size = new System.Drawing.Size(872, 415);
            this.tabComp.TabIndex = 5;
            this.tabComp.Text = "Компоненты";
            // 
            // buttonSettings
            // 
            this.buttonSettings.Image = ((System.Drawing.Image)(resources.GetObject("buttonSettings.Image")));
            this.buttonSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSettings.Location = new System.Drawing.Point(4, 3);
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Size = new System.Drawing.Size(156, 23);
            this.buttonSettings.TabIndex = 26;
            this.buttonSettings.Text = "Настройки компонента";
            this.buttonSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSettings.UseVisualStyleBackColor = true;
            this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
            // 
            // listComponents
            // 
            this.listComponents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listComponents.Location = new System.Drawing.Point(4, 30);
            this.listComponents.Name = "listComponents";
            this.listComponents.Size = new System.Drawing.Size(864, 379);
            this.listComponents.TabIndex = 24;
            this.listComponents.EditItem += new ralraRex.MetaData.Core.EditItemDelegate(this.listComponents_EditItem);
            // 
            // tabXml
            // 
            this.tabXml.Controls.Add(this.textXmlData);
            this.tabXml.Location = new System.Drawing.Point(4, 22);
            this.tabXml.Name = "tabXml";
            this.tabXml.Size = new System.Drawing.Size(872, 415);
            this.tabXml.TabIndex = 3;
            this.tabXml.Text = "XML";
            // 
            // textXmlData
            // 
            this.textXmlData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textXmlData.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textXmlData.Location = new System.Drawing.Point(4, 4);
            this.textXmlData.Multiline = true;
            this.textXmlData.Name = "textXmlData";
            this.textXmlData.ReadOnly = true;
            this.textXmlData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textXmlData.Size = new System.Drawing.Size(864, 409);
            this.textXmlData.TabIndex = 3;
            this.textXmlData.Text = "textName";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // ucMetaObject
            // 
            this.ucMetaObject.Location = new System.Drawing.Point(4, 4);
            this.ucMetaObject.Name = "ucMetaObject";
            this.ucMetaObject.Size = new System.Drawing.Size(500, 76);
            this.ucMetaObject.TabIndex = 24;
            // 
            // PluginFormEdit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.ucMetaObject);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ucButtonsPanel);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "PluginFormEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройка формы";
            this.tabControl1.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tabToolBar.ResumeLayout(false);
            this.tabGrid.ResumeLayout(false);
            this.tabComp.ResumeLayout(false);
            this.tabXml.ResumeLayout(false);
            this.tabXml.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The setter only replaces the reference and does not rebind any controls, so InitForm is
        /// still the way to load a plugin into the form.
        /// </summary>
        public MetaPlugin EditValue
        {
            get { return editValue; }
            set { editValue = value; }
        }

        /// <summary>
        /// Any mode other than New, Edit or Copy leaves editValue null and ends in the same
        /// exception as a missing item.
        /// </summary>
        public void InitForm(string itemId, EEditMode editMode)
        {
            editValue = null;
            if (editMode == EEditMode.New)
            {
                editValue = new MetaPlugin();
            }
            else if (editMode == EEditMode.Edit)
            {
                editValue = AppManager.MetaStoreBl.Load(itemId, typeof (MetaPlugin)) as MetaPlugin;
            }
            else if (editMode == EEditMode.Copy)
            {
                // A copy is the stored plugin loaded again and given a fresh Guid as its Id, so it
                // no longer carries the source's id.
                editValue = AppManager.MetaStoreBl.Load(itemId, typeof (MetaPlugin)) as MetaPlugin;
                if (editValue != null)
                {
                    editValue.Id = Guid.NewGuid().ToString();
                }
            }

            if (editValue == null)
            {
                throw new Exception(String.Format("Плагин [{0}] не найден, возможно его удалили.", itemId));
            }

            // The window title is just the edit mode's name, for example "Edit".
            Text = String.Format("{0}", editMode);

            ucMetaGrids.Initialize(new Type[] {typeof (MetaGrid)}, editValue.MetaGrids);
            listComponents.Initialize(new Type[] {typeof (MetaComponent)}, editValue.Components);

            propertyMain.SelectedObject = editValue;

            ucMetaObject.Initialize(editValue);
            ucMetaObject.Object2Controls();
        }

        /// <summary>
        /// Controls2Object must run first, or edits made in the header control would not reach
        /// editValue.
        /// </summary>
        public MetaPlugin GetEditValue()
        {
            ucMetaObject.Controls2Object();

            return editValue;
        }

        /// <summary>
        /// CheckValues and Save can throw. In that case the error is shown, DialogResult stays
        /// unset and the dialog stays open for correction.
        /// </summary>
        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            try
            {
                var plugin = GetEditValue();

                plugin.CheckValues();
                AppManager.MetaStoreBl.Save(plugin);

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exc)
            {
                Logger.ShowInfo("Ошибка сохранения", exc);
            }
        }

        /// <summary>
        /// The XML is rebuilt each time the XML tab is selected. Header-control edits are not
        /// pushed into the plugin here, so they appear only after GetEditValue has run.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabXml)
            {
                XmlDocument xmlDoc = new XmlDocument();

                XmlNode node = Utils.AddNode(xmlDoc, "xml", null);
                editValue.Serialize(node);
                textXmlData.Text = Utils.FormatXml(xmlDoc);
            }
        }

        private void ucMetaGrids_EditItem(Object editItem)
        {
            MetaGrid editGrid = editItem as MetaGrid;

            EditGridColumns(editGrid);
        }


        private void buttonGrid_Click(object sender, EventArgs e)
        {
            var editGrid = ucMetaGrids.SelectedObject as MetaGrid;

            EditGridColumns(editGrid);
        }

        /// <summary>
        /// The grid dialog works on a clone, so Cancel leaves the original untouched. On OK only
        /// QueryCommon, Columns and MetaFilterList are copied back, and any other property changed
        /// in the dialog is discarded.
        /// </summary>
        private void EditGridColumns(MetaGrid metaGrid)
        {
            if (metaGrid == null)
                return;

            var frm = new GridFormEdit();
            frm.Initialize((MetaGrid) metaGrid.Clone());
            var dlgRes = frm.ShowDialog();

            if (dlgRes == DialogResult.OK)
            {
                var newMetaGrid = frm.GetEditValue();
                metaGrid.QueryCommon = newMetaGrid.QueryCommon;
                metaGrid.Columns = newMetaGrid.Columns;
                metaGrid.MetaFilterList = newMetaGrid.MetaFilterList;
            }
        }

        /// <summary>
        /// The grid's action collection is turned into an ArrayList for the tree editor, and
        /// FillList writes the edited list back only when the dialog returns OK.
        /// </summary>
        private void buttonContextMenu_Click(object sender, EventArgs e)
        {
            var metaGrid = ucMetaGrids.SelectedObject as MetaGrid;
            if (metaGrid == null)
            {
                return;
            }

            TreeEditForm frm = new TreeEditForm();
            Converter<MetaActionPluginGrid> conv = new Converter<MetaActionPluginGrid>();

            // The tree editor receives the converted list, and its NewItem handler is empty.
            ArrayList arrayList = conv.GetArrayList(metaGrid.MetaActionGrid);
            frm.Initialize(typeof (MetaActionPluginGrid), arrayList);
            frm.UcListItems.NewItem += UcListItems_NewItem;

            if (frm.ShowDialog() == DialogResult.OK)
            {
                arrayList = frm.GetEditValue();
                conv.FillList(metaGrid.MetaActionGrid, arrayList);
            }
        }

        private void UcListItems_NewItem(object editItem)
        {
        }

        /// <summary>
        /// Parameter editing is handed to an instance created from the component's MetaNetType. If
        /// no IPluginComponent can be made, only an info message is shown.
        /// </summary>
        private void listComponents_EditItem(object editItem)
        {
            var component = editItem as MetaComponent;
            if (component == null)
            {
                return;
            }
            var pluginComponent = MetaNetType.CreateInstance(component.MetaNetType) as IPluginComponent;
            if (pluginComponent != null)
            {
                pluginComponent.EditParameters(component);
                return;
            }

            Logger.ShowInfo(String.Format("Не найден тип компонента [{0}]", component.MetaNetType));
        }

        private void buttonSettings_Click(object sender, EventArgs e)
        {
            // A null selection is passed through and stops at the null check in
            // listComponents_EditItem.
            listComponents_EditItem(listComponents.SelectedObject);
        }

        private void buttonEvents_Click(object sender, EventArgs e)
        {
            MetaGrid metaGrid = ucMetaGrids.SelectedObject as MetaGrid;
            if (metaGrid == null)
            {
                return;
            }

            // Only the four listed grid event types can be added. Edited events replace the grid's
            // Events only on OK.
            ListEditForm frm = new ListEditForm();
            Converter<MetaBaseObject> conv = new Converter<MetaBaseObject>();
            ArrayList arrayList = conv.GetArrayList(metaGrid.Events);
            frm.Initialize(new Type[]
                           {
                               typeof (MetaGridRowFocusedChanged),
                               typeof (MetaGridDoubleClick),
                               typeof (MetaGridFolderChange),
                               typeof (MetaGridDrawCell)
                           }, arrayList);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                arrayList = frm.GetEditValue();
                conv.FillList(metaGrid.Events, arrayList);
            }
        }
    }
}
