/*
 * A WinForms dialog for editing external reference systems. It lists the systems under one fixed
 * root node in a tree, and for the selected one edits its name, exporter, exporter-specific
 * settings, export filters, binds and per-dictionary import settings. Init fills the tree from
 * EXT_REF_SYSTEM_BL. Selecting a node runs Object2Control, which reloads the record and rebuilds
 * the editors. Leaving a node, Save, Close or starting an import runs Control2Object, which writes
 * the editors back into the object and saves it. Each tree node's Tag is the same instance held in
 * the systems list, so edits reach both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ext = ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Server;

namespace ExtRefSystemExport.Client
{
    public class ExtRefSystemSettings : Form
    {
        /// <summary>
        /// Business-layer object used to list, load, save and delete systems.
        /// </summary>
        private EXT_REF_SYSTEM_BL bl = new EXT_REF_SYSTEM_BL();
        /// <summary>
        /// Возвращает выбранную запись
        /// </summary>
        public Ext.EXT_REF_SYSTEM SelectedSystem
        {
            get
            {
                // Returns null when nothing is selected and also for the root node, whose Tag is
                // never set, because the "as" cast yields null.
                if (this.tvExtRefSystem.SelectedNode == null)
                {
                    return null;
                }
                return this.tvExtRefSystem.SelectedNode.Tag as Ext.EXT_REF_SYSTEM;
            }
        }
        /// <summary>
        /// Mirrors the children of rootNode: Init replaces it, bAdd appends to it and bRemove
        /// removes from it.
        /// </summary>
        private List<Ext.EXT_REF_SYSTEM> systems = new List<Ext.EXT_REF_SYSTEM>();
        /// <summary>
        /// Корневой элемент
        /// </summary>
        private TreeNode rootNode;

        public ExtRefSystemSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        public void Init(Ext.EXT_REF_SYSTEM item)
        {
            // The root is the single node created in InitializeComponent, and every system node is
            // added beneath it.
            rootNode = tvExtRefSystem.Nodes[0];
            if (rootNode == null)
            {
                return;
            }
            // Clearing first means a repeated Init rebuilds the list instead of duplicating it.
            rootNode.Nodes.Clear();

            systems = bl.GetList();
            TreeNode select = null;
            TreeNode node;
            foreach (Ext.EXT_REF_SYSTEM sys in systems)
            {
                node = AppendSystem(sys);
                // Only a system equal to item is remembered for selection. If none matches, no
                // node gets selected and the editors stay unchanged.
                if (sys.Equals(item))
                {
                    select = node;
                }
            }

            // Together with the cancelled BeforeCollapse, this keeps the tree permanently
            // expanded.
            this.tvExtRefSystem.ExpandAll();

            if (select != null)
            {
                // Assigning SelectedNode raises BeforeSelect and then AfterSelect, so the chosen
                // system is loaded into the editors.
                this.tvExtRefSystem.SelectedNode = select;
            }
        }

        /// <summary>
        /// Adds sys under rootNode with the object itself as Tag. rootNode must already have been
        /// set by Init.
        /// </summary>
        private TreeNode AppendSystem(Ext.EXT_REF_SYSTEM sys)
        {
            TreeNode node = new TreeNode(sys.NAME);
            node.Tag = sys;
            rootNode.Nodes.Add(node);
            return node;
        }

        private void tvExtRefSystem_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Every collapse is cancelled, so the root always shows its children.
            e.Cancel = true;
        }

        private void tvExtRefSystem_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // BeforeSelect fires while SelectedNode is still the node being left, so the system
            // being left is saved here. This is skipped when that node is null (the first
            // selection) or the root.
            if (!CanProcessNode(tvExtRefSystem.SelectedNode))
            {
                return;
            }
            Control2Object(tvExtRefSystem.SelectedNode.Tag as Ext.EXT_REF_SYSTEM);
        }

        private void SetControlsState()
        {
            // The name box and both settings tabs are enabled only when a real system node is
            // selected.
            bool enable = CanProcessNode(tvExtRefSystem.SelectedNode);
            this.tbName.Enabled = enable;
            
            this.tpExportSettings.Enabled = enable;
            this.tpImportSettings.Enabled = enable;
        }

        private void tvExtRefSystem_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // For the root or no node, the editors are cleared. Otherwise they are filled from the
            // node's system.
            if (!CanProcessNode(e.Node))
            {
                Object2Control(null);
            }
            else
            {
                Object2Control(e.Node.Tag as Ext.EXT_REF_SYSTEM);
            }

            SetControlsState();
        }

        private bool CanProcessNode(TreeNode node)
        {
            // True only for a non-root node whose Tag is an EXT_REF_SYSTEM. Every save, load and
            // remove path checks this.
            return node != null && node != rootNode && node.Tag != null &&
                node.Tag is Ext.EXT_REF_SYSTEM;
        }

        private void Control2Object(Ext.EXT_REF_SYSTEM system)
        {
            if (system == null)
            {
                return;
            }

            // Filters and binds are emptied and rebuilt from the editors, so entries removed in
            // the UI disappear from the object too.
            system.Settings.ExportSettings.Filters.Clear();
            system.Settings.ExportSettings.Binds.Clear();
            
            system.NAME = this.tbName.Text;
            // Writes the name to the selected node's text, so this must run while the node for
            // system is selected.
            tvExtRefSystem.SelectedNode.Text = system.NAME;

            // The exporter code falls back to ExporterCode.Empty when the box is empty or its Tag
            // holds no ExporterCode.
            if (string.IsNullOrEmpty(this.tbExporter.Text) || 
                    this.tbExporter.Tag == null || !(this.tbExporter.Tag is ExporterCode))
            {
                system.Settings.ExportSettings.ExporterCode = ExporterCode.Empty;
            }
            else
            {
                system.Settings.ExportSettings.ExporterCode = (ExporterCode)this.tbExporter.Tag;
            }

            // pSettings holds at most the one control added by InitExportSettings. When it is
            // empty, exporter-specific settings are not written back.
            if (pSettings.Controls.Count == 1 && pSettings.Controls[0] is IExportSettingsControl && system.Settings.ExportSettings.Exporter.Settings != null)
            {
                ((IExportSettingsControl)(pSettings.Controls[0])).SaveSettings(system.Settings.ExportSettings.Exporter.Settings);
            }

            system.Settings.ExportSettings.Filters.AddRange(this.ucFilters.Filters);

            Ext.ExportBindSetting setting;
            // tpBinds contains only ucBindsSelect controls added by InitBinds. Binds with no
            // selection (null) are dropped.
            foreach (ucBindsSelect ucbind in tpBinds.Controls)
            {
                setting = ucbind.SelectedSetting;
                if (setting != null)
                {
                    system.Settings.ExportSettings.Binds.Add(setting);
                }
            }

            // Import settings are recreated: one per import control, tied to this system's ID,
            // copying only its Importer.
            system.Settings.ImportSettings.Clear();
            ImportSettings impSet;
            foreach (ucImportSettings set in this.pImports.Controls)
            {
                impSet = new ImportSettings(system.ID_EXT_REF_SYSTEM);
                impSet.Importer = set.Settings.Importer;
                system.Settings.ImportSettings.Add(impSet);
            }

            // Persists the object only after every editor has been copied into it.
            bl.Save(system);
        }

        private void Object2Control(Ext.EXT_REF_SYSTEM system)
        {
            // All editors are cleared before the null check, so passing null leaves a blank
            // editor.
            this.tbName.Text = string.Empty;
            this.tbExporter.Text = string.Empty;
            pSettings.Controls.Clear();
            pImports.Controls.Clear();
            tpBinds.Controls.Clear();
            ExporterCodeDescription desc;

            this.ucFilters.Clear();

            if (system == null)
            {
                return;
            }
            // Stored data is copied onto the existing instance rather than replacing it, so the
            // node's Tag and the systems list keep pointing at the shown object. If Load returns
            // null, the in-memory object is shown as it is.
            Ext.EXT_REF_SYSTEM adr = bl.Load(system.ID_EXT_REF_SYSTEM);
            if (adr != null)
            {
                adr.CopyTo(system);
            }

            this.tbName.Text = system.NAME;

            desc = new ExporterCodeDescription(system.Settings.ExportSettings.ExporterCode);
            this.tbExporter.Text = desc.Description;
            this.tbExporter.Tag = system.Settings.ExportSettings.ExporterCode;

            // Creates an exporter from the stored code when none is attached, so the settings,
            // filters and binds steps below have one to read.
            if (system.Settings.ExportSettings.Exporter == null)
            {
                system.Settings.ExportSettings.Exporter = desc.CreateExporter();
            }

            InitExportSettings(system.Settings.ExportSettings.Exporter.Settings);
            
            this.ucFilters.Init( system.Settings.ExportSettings.Filters, system.Settings.ExportSettings);
            InitBinds(system.Settings.ExportSettings);
            InitImportSettings(system.Settings);
        }

        /// <summary>
        /// The settings object supplies its own editor control, which is loaded and docked to fill
        /// pSettings. A null settings object or control leaves the panel empty.
        /// </summary>
        private void InitExportSettings(IExportSettings settings )
        {
            pSettings.Controls.Clear();
            if (settings == null)
            {
                return;
            }

            IExportSettingsControl ctrl = settings.SettingsControl;
            if (ctrl == null)
            {
                return;
            }
            ctrl.LoadSettings(settings);
            ctrl.Control.Dock = DockStyle.Fill;
            pSettings.Controls.Add(ctrl.Control);
        }

        private void InitImportSettings(SettingsLoader settings)
        {
            // Adds one import control per DictType value. A stored setting is matched by its
            // importer's Type; otherwise a blank setting for the selected system is used, so
            // SelectedSystem must be non-null here.
            Array dicts = Enum.GetValues(typeof(Ext.DictType));
            ucImportSettings ctrl;
            ImportSettings setting;
            foreach (Ext.DictType type in dicts)
            {
                ctrl = new ucImportSettings();
                setting = settings.ImportSettings.Find(set => set != null && set.Importer != null && set.Importer.Type == type);
                if (setting == null)
                {
                    setting = new ImportSettings(this.SelectedSystem.ID_EXT_REF_SYSTEM);
                }
                ctrl.Init(type, setting);
                ctrl.Dock = DockStyle.Top;
                // Hooked so that current edits are saved before any import begins.
                ctrl.ImportStarting += new System.ComponentModel.CancelEventHandler(OnImportStarting);
                ctrl.ImportComplete += OnImportComplete;
                this.pImports.Controls.Add(ctrl);
            }
        }

        private void OnImportComplete(object sender, EventArgs e)
        {
        }

        private void OnImportStarting(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // e.Cancel is never set, so the import always proceeds after saving.
            Control2Object(this.SelectedSystem);
        }

        /// <summary>
        /// Shows one bind selector per bind the exporter supports. For example, with supported
        /// binds (A, X) and (A, Y) and only (A, X) stored, the first selector shows the stored
        /// setting and the second the exporter's default.
        /// </summary>
        private void InitBinds(ExportSettings settings)
        {
            tpBinds.Controls.Clear();
            if (settings == null || settings.Exporter == null)
            {
                return;
            }

            ucBindsSelect ucbind;
            Ext.ExportBindSetting set;
            foreach (Ext.ExportBindSetting bind in settings.Exporter.SupportedBinds)
            {
                ucbind = new ucBindsSelect();
                set = settings.Binds.Find(s => s.BindCode == bind.BindCode && s.DictType == bind.DictType);
                if (set == null)
                {
                    set = bind;
                }
                ucbind.Init(set);
                ucbind.Dock = DockStyle.Top;
                this.tpBinds.Controls.Add(ucbind);
            }
        }

        private void bAdd_Click(object sender, EventArgs e)
        {
            // The new system exists only in memory and in the tree until Control2Object saves it.
            // Selecting its node first saves the previously selected system through BeforeSelect.
            Ext.EXT_REF_SYSTEM system = new Ext.EXT_REF_SYSTEM();
            system.NAME = "Новая справочная система";
            systems.Add(system);

            TreeNode node = AppendSystem(system);
            tvExtRefSystem.SelectedNode = node;
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            if (!CanProcessNode(tvExtRefSystem.SelectedNode))
            {
                return;
            }

            Ext.EXT_REF_SYSTEM system = tvExtRefSystem.SelectedNode.Tag as Ext.EXT_REF_SYSTEM;
            // Removes the system from the list, the tree and storage, in that order, using the
            // object taken from the selected node.
            systems.Remove(system);
            rootNode.Nodes.Remove(tvExtRefSystem.SelectedNode);
            bl.Delete(system.ID_EXT_REF_SYSTEM);
        }

        private void bSelectExporter_Click(object sender, EventArgs e)
        {
            using (SelectExporterForm form = new SelectExporterForm())
            {
                // The dialog opens on the current code held in the exporter box's Tag.
                form.Init((ExporterCode)this.tbExporter.Tag);
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                // For the root node the Tag is null, so the chosen exporter is not applied.
                Ext.EXT_REF_SYSTEM system = tvExtRefSystem.SelectedNode.Tag as Ext.EXT_REF_SYSTEM;
                if (system == null)
                {
                    return;
                }
                
                ExporterCodeDescription desc = new ExporterCodeDescription(form.Code);
                system.Settings.ExportSettings.ExporterCode = desc.ExporterCode;
                // A fresh exporter replaces the old one, and the settings panel, filters and binds
                // are rebuilt for it. Nothing is stored until Control2Object runs.
                system.Settings.ExportSettings.Exporter = desc.CreateExporter();
                this.tbExporter.Text = desc.Description;
                this.tbExporter.Tag = desc.ExporterCode;
                InitExportSettings(system.Settings.ExportSettings.Exporter.Settings);
                this.ucFilters.Init(system.Settings.ExportSettings.Filters, system.Settings.ExportSettings);
                InitBinds(system.Settings.ExportSettings);
            }
        }


        private void bCancel_Click(object sender, EventArgs e)
        {
            // Closing saves the selected system's edits first rather than discarding them.
            if (CanProcessNode(tvExtRefSystem.SelectedNode))
            {
                Control2Object(tvExtRefSystem.SelectedNode.Tag as Ext.EXT_REF_SYSTEM);
            }
            this.Close();
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            // With no system selected, SelectedSystem is null and Control2Object returns at once.
            Control2Object(this.SelectedSystem);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The root node created here is the one Init uses and the only node with
        /// no Tag.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode treeNode1 = new TreeNode("Внешние справочные системы");
            this.tvExtRefSystem = new TreeView();
            this.panel1 = new Panel();
            this.bSave = new Button();
            this.bCancel = new Button();
            this.panel2 = new Panel();
            this.bRemove = new Button();
            this.bAdd = new Button();
            this.tcSettings = new TabControl();
            this.tpExportSettings = new TabPage();
            this.tabControl1 = new TabControl();
            this.tpExportFilterSettings = new TabPage();
            this.ucFilters = new ucExportFilters();
            this.tpBinds = new TabPage();
            this.panel4 = new Panel();
            this.pSettings = new Panel();
            this.panel5 = new Panel();
            this.bSelectExporter = new Button();
            this.tbExporter = new TextBox();
            this.label4 = new Label();
            this.tpImportSettings = new TabPage();
            this.pImports = new Panel();
            this.groupBox1 = new GroupBox();
            this.panel3 = new Panel();
            this.label1 = new Label();
            this.tbName = new TextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tcSettings.SuspendLayout();
            this.tpExportSettings.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpExportFilterSettings.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tpImportSettings.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvExtRefSystem
            // 
            this.tvExtRefSystem.Dock = DockStyle.Left;
            this.tvExtRefSystem.FullRowSelect = true;
            this.tvExtRefSystem.HideSelection = false;
            this.tvExtRefSystem.Location = new Point(0, 0);
            this.tvExtRefSystem.Name = "tvExtRefSystem";
            treeNode1.Name = "Node0";
            treeNode1.Text = "Внешние справочные системы";
            this.tvExtRefSystem.Nodes.AddRange(new TreeNode[] { treeNode1 });
            this.tvExtRefSystem.Size = new Size(188, 472);
            this.tvExtRefSystem.TabIndex = 0;
            this.tvExtRefSystem.BeforeCollapse += new TreeViewCancelEventHandler(this.tvExtRefSystem_BeforeCollapse);
            this.tvExtRefSystem.BeforeSelect += new TreeViewCancelEventHandler(this.tvExtRefSystem_BeforeSelect);
            this.tvExtRefSystem.AfterSelect += new TreeViewEventHandler(this.tvExtRefSystem_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bSave);
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 472);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(779, 33);
            this.panel1.TabIndex = 1;
            // 
            // bSave
            // 
            this.bSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bSave.Location = new Point(619, 3);
            this.bSave.Name = "bSave";
            this.bSave.Size = new Size(75, 23);
            this.bSave.TabIndex = 3;
            this.bSave.Text = "Сохранить";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new EventHandler(this.bSave_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.Location = new Point(700, 3);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Закрыть";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new EventHandler(this.bCancel_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.bRemove);
            this.panel2.Controls.Add(this.bAdd);
            this.panel2.Dock = DockStyle.Left;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(188, 33);
            this.panel2.TabIndex = 0;
            // 
            // bRemove
            // 
            this.bRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bRemove.Location = new Point(117, 3);
            this.bRemove.Name = "bRemove";
            this.bRemove.Size = new Size(68, 23);
            this.bRemove.TabIndex = 5;
            this.bRemove.Text = "Удалить";
            this.bRemove.UseVisualStyleBackColor = true;
            this.bRemove.Click += new EventHandler(this.bRemove_Click);
            // 
            // bAdd
            // 
            this.bAdd.Location = new Point(3, 3);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new Size(68, 23);
            this.bAdd.TabIndex = 4;
            this.bAdd.Text = "Добавить";
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new EventHandler(this.bAdd_Click);
            // 
            // tcSettings
            // 
            this.tcSettings.Controls.Add(this.tpExportSettings);
            this.tcSettings.Controls.Add(this.tpImportSettings);
            this.tcSettings.Dock = DockStyle.Fill;
            this.tcSettings.Location = new Point(3, 41);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new Size(585, 428);
            this.tcSettings.TabIndex = 2;
            // 
            // tpExportSettings
            // 
            this.tpExportSettings.Controls.Add(this.tabControl1);
            this.tpExportSettings.Controls.Add(this.panel4);
            this.tpExportSettings.Location = new Point(4, 22);
            this.tpExportSettings.Name = "tpExportSettings";
            this.tpExportSettings.Padding = new Padding(3);
            this.tpExportSettings.Size = new Size(577, 402);
            this.tpExportSettings.TabIndex = 0;
            this.tpExportSettings.Text = "Настройки экспорта";
            this.tpExportSettings.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpExportFilterSettings);
            this.tabControl1.Controls.Add(this.tpBinds);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(3, 122);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(571, 277);
            this.tabControl1.TabIndex = 10;
            // 
            // tpExportFilterSettings
            // 
            this.tpExportFilterSettings.Controls.Add(this.ucFilters);
            this.tpExportFilterSettings.Location = new Point(4, 22);
            this.tpExportFilterSettings.Name = "tpExportFilterSettings";
            this.tpExportFilterSettings.Padding = new Padding(3);
            this.tpExportFilterSettings.Size = new Size(563, 251);
            this.tpExportFilterSettings.TabIndex = 0;
            this.tpExportFilterSettings.Text = "Настройка фильтров для экспорта";
            this.tpExportFilterSettings.UseVisualStyleBackColor = true;
            // 
            // ucFilters
            // 
            this.ucFilters.Dock = DockStyle.Fill;
            this.ucFilters.Location = new Point(3, 3);
            this.ucFilters.Name = "ucFilters";
            this.ucFilters.Size = new Size(557, 245);
            this.ucFilters.TabIndex = 0;
            // 
            // tpBinds
            // 
            this.tpBinds.AutoScroll = true;
            this.tpBinds.Location = new Point(4, 22);
            this.tpBinds.Name = "tpBinds";
            this.tpBinds.Padding = new Padding(3);
            this.tpBinds.Size = new Size(563, 251);
            this.tpBinds.TabIndex = 1;
            this.tpBinds.Text = "Сопоставления";
            this.tpBinds.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pSettings);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Location = new Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(571, 119);
            this.panel4.TabIndex = 8;
            // 
            // pSettings
            // 
            this.pSettings.Dock = DockStyle.Fill;
            this.pSettings.Location = new Point(0, 38);
            this.pSettings.Name = "pSettings";
            this.pSettings.Size = new Size(571, 81);
            this.pSettings.TabIndex = 9;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.bSelectExporter);
            this.panel5.Controls.Add(this.tbExporter);
            this.panel5.Controls.Add(this.label4);
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Location = new Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(571, 38);
            this.panel5.TabIndex = 8;
            // 
            // bSelectExporter
            // 
            this.bSelectExporter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bSelectExporter.Location = new Point(544, 16);
            this.bSelectExporter.Name = "bSelectExporter";
            this.bSelectExporter.Size = new Size(24, 20);
            this.bSelectExporter.TabIndex = 10;
            this.bSelectExporter.Text = "...";
            this.bSelectExporter.UseVisualStyleBackColor = true;
            this.bSelectExporter.Click += new EventHandler(this.bSelectExporter_Click);
            // 
            // tbExporter
            // 
            this.tbExporter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbExporter.Location = new Point(2, 16);
            this.tbExporter.Name = "tbExporter";
            this.tbExporter.ReadOnly = true;
            this.tbExporter.Size = new Size(541, 20);
            this.tbExporter.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(-1, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(102, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Формат экспорта:";
            // 
            // tpImportSettings
            // 
            this.tpImportSettings.Controls.Add(this.pImports);
            this.tpImportSettings.Location = new Point(4, 22);
            this.tpImportSettings.Name = "tpImportSettings";
            this.tpImportSettings.Padding = new Padding(3);
            this.tpImportSettings.Size = new Size(577, 402);
            this.tpImportSettings.TabIndex = 1;
            this.tpImportSettings.Text = "Импорт";
            this.tpImportSettings.UseVisualStyleBackColor = true;
            // 
            // pImports
            // 
            this.pImports.AutoScroll = true;
            this.pImports.Dock = DockStyle.Fill;
            this.pImports.Location = new Point(3, 3);
            this.pImports.Name = "pImports";
            this.pImports.Size = new Size(571, 396);
            this.pImports.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tcSettings);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(188, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(591, 472);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Внешняя справочная система";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.tbName);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(3, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(585, 25);
            this.panel3.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Название:";
            // 
            // tbName
            // 
            this.tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbName.Location = new Point(69, 2);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(507, 20);
            this.tbName.TabIndex = 0;
            // 
            // ExtRefSystemSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(779, 505);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tvExtRefSystem);
            this.Controls.Add(this.panel1);
            this.Name = "ExtRefSystemSettings";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Настройка обмена с внешними справочными системами";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tcSettings.ResumeLayout(false);
            this.tpExportSettings.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpExportFilterSettings.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.tpImportSettings.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Its first node is the fixed root, and every child node's Tag is an EXT_REF_SYSTEM.
        /// </summary>
        private TreeView tvExtRefSystem;
        private Panel panel1;
        private Panel panel2;
        private TabControl tcSettings;
        private TabPage tpExportSettings;
        private TabPage tpImportSettings;
        private Button bCancel;
        private GroupBox groupBox1;
        private Panel panel3;
        private Label label1;
        private TextBox tbName;
        private Button bRemove;
        private Button bAdd;
        private Panel panel4;
        private TabControl tabControl1;
        private TabPage tpExportFilterSettings;
        private TabPage tpBinds;
        private ucExportFilters ucFilters;
        private Panel pImports;
        private Button bSave;
        private Panel pSettings;
        private Panel panel5;
        private Button bSelectExporter;
        /// <summary>
        /// Read-only. Its Tag carries the current ExporterCode, which Control2Object and the
        /// exporter dialog read.
        /// </summary>
        private TextBox tbExporter;
        private Label label4;
    }
}
