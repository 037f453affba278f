/*
 * Edits the list of EXT_REF_EXPORT records, split by IS_IMPORT into an exports tree and an imports
 * tree. Each record rides in the Tag of a child node under the tree's single root node. Init loads
 * the records through bl.LoadList, and OK sends them back through bl.SaveList. The right pane
 * shows at most one record, currentItem. Selecting a node first copies the pane into the outgoing
 * record (BeforeSelect → SaveItemSettings), then fills the pane from the incoming one (AfterSelect
 * → LoadItemSettings). Picking an exporter type rewrites HANDLER and rebuilds the handler's own
 * settings control through HandlerChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ImportExport.SpravkaExport.BusinessObjects;
using ralraRex.ImportExport.SpravkaExport.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Editor;
using ralraRex.MetaData.ExternReport;

namespace ralraRex.ImportExport.SpravkaExport.Client {
	public partial class ExtSpravkaExportSettingsForm : Form {
		public ExtSpravkaExportSettingsForm() {
			this.InitializeComponent();
            // Runs after InitializeComponent, which creates the dialog this configures.
            fileSearchOpenFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer); 
		}

		#region Поля
		/// <summary>
		/// Record currently shown in the pane; null while the root node is selected, because root
		/// nodes carry no Tag.
		/// </summary>
		private EXT_REF_EXPORT currentItem;
		public EXT_REF_EXPORT CurrentItem {
			get { return this.currentItem; }
		}
		#endregion

		#region Доступ к данным
		private EXT_REF_EXPORT_BL bl = new EXT_REF_EXPORT_BL();
		#endregion

		#region Инициализация
		/// <summary>
		/// selectedExp must be non-null, since its ID is read for every loaded record. Assigning
		/// SelectedNode fires the select events, so the matching record is loaded into the pane
		/// here. ExpandAll is needed because the trees show no plus/minus glyphs.
		/// </summary>
		public void Init(EXT_REF_EXPORT selectedExp) {
			List<EXT_REF_EXPORT> items = this.bl.LoadList();
			TreeNode node;
			foreach (EXT_REF_EXPORT item in items) {
				node = new TreeNode(item.NAME);
				node.Tag = item;
				if (item.IS_IMPORT) {
					this.importsTreeView.Nodes[0].Nodes.Add(node);
					if (item.ID_EXT_REF_EXPORT == selectedExp.ID_EXT_REF_EXPORT) {
						this.importsTreeView.SelectedNode = node;
					}
				} else {
					this.exportsTreeView.Nodes[0].Nodes.Add(node);
					if (item.ID_EXT_REF_EXPORT == selectedExp.ID_EXT_REF_EXPORT) {
						this.exportsTreeView.SelectedNode = node;
					}
				}
			}
			this.exportsTreeView.ExpandAll();
			this.importsTreeView.ExpandAll();
		}
		#endregion

		#region Обработчики событий

		#region exports
		/// <summary>
		/// Saves pane edits into the outgoing record before AfterSelect overwrites the pane;
		/// without this, switching nodes loses edits. Both trees save currentItem, whichever tree
		/// owns it.
		/// </summary>
		private void exportsTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
			if (this.currentItem == null) 
				return;
			SaveItemSettings(this.currentItem);
		}

		private void exportsTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			// The root node yields null here, which clears the pane and disables it.
			LoadItemSettings(e.Node.Tag as EXT_REF_EXPORT);
		}
		#endregion

		#region imports
		private void importsTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
			if (this.currentItem == null)
				return;
			SaveItemSettings(this.currentItem);
		}

		private void importsTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			if (e.Node == null)
				return;
			LoadItemSettings(e.Node.Tag as EXT_REF_EXPORT);
		}
		#endregion

		#region buttons
		/// <summary>
		/// The new record is added unsaved; selecting it saves the previous record and loads this
		/// one through the select handlers.
		/// </summary>
		private void addExportButton_Click(object sender, EventArgs e) {
			EXT_REF_EXPORT item = new EXT_REF_EXPORT();
			item.NAME = "Новая справочная система экспорта";
			item.IS_IMPORT = false;
			TreeNode node = new TreeNode(item.NAME);
			node.Tag = item;
			this.exportsTreeView.Nodes[0].Nodes.Add(node);
			this.exportsTreeView.SelectedNode = node;
		}

		private void addImportButton_Click(object sender, EventArgs e) {
			EXT_REF_EXPORT item = new EXT_REF_EXPORT();
			item.NAME = "Новая справочная система импорта";
			item.IS_IMPORT = true;
			TreeNode node = new TreeNode(item.NAME);
			node.Tag = item;
			this.importsTreeView.Nodes[0].Nodes.Add(node);
			this.importsTreeView.SelectedNode = node;
		}

		private void delExportButton_Click(object sender, EventArgs e) {
			// The root node has no Parent and cannot be deleted.
			if (this.exportsTreeView.SelectedNode == null || this.exportsTreeView.SelectedNode.Parent == null)
				return;
			TreeNode activeNode = this.exportsTreeView.SelectedNode;
			// Selection moves before removal, so the pane lands on a neighbour. Deleting the only
			// child falls back to the root, which disables the pane. The dropped record is simply
			// absent from the list sent to SaveList.
			this.exportsTreeView.SelectedNode = activeNode.NextNode ?? activeNode.PrevNode ?? activeNode.Parent;
			this.exportsTreeView.Nodes[0].Nodes.Remove(activeNode);
		}
		private void delImportButton_Click(object sender, EventArgs e) {
			if (this.importsTreeView.SelectedNode == null || this.importsTreeView.SelectedNode.Parent == null)
				return;
			TreeNode activeNode = this.importsTreeView.SelectedNode;
			this.importsTreeView.SelectedNode = activeNode.NextNode ?? activeNode.PrevNode ?? activeNode.Parent;
			this.importsTreeView.Nodes[0].Nodes.Remove(activeNode);
		}

		private void fileSearchButton_Click(object sender, EventArgs e) {
			if (this.fileSearchOpenFileDialog.ShowDialog() == DialogResult.OK) {
				// Multiselect is on, but FileName holds only the first chosen file.
				this.fileNameTextBox.Text = this.fileSearchOpenFileDialog.FileName;
			}
		}

		private void folderSearchButton_Click(object sender, EventArgs e) {
			if (this.folderSearchFolderBrowserDialog.ShowDialog() == DialogResult.OK) {
				this.folderNameTextBox.Text = this.folderSearchFolderBrowserDialog.SelectedPath;
			}
		}
		#endregion

		#region controls
		/// <summary>
		/// Renames the selected node as the user types. This assumes the selected node in the tree
		/// matching IS_IMPORT is currentItem's node.
		/// </summary>
		private void systemNameTextBox_TextChanged(object sender, EventArgs e) {
			if (this.currentItem == null)
				return;
			if (this.currentItem.IS_IMPORT) {
				this.importsTreeView.SelectedNode.Text = this.systemNameTextBox.Text;
			} else {
				this.exportsTreeView.SelectedNode.Text = this.systemNameTextBox.Text;
			}
		}
		#endregion

		#region dialogform
		/// <summary>
		/// The picker offers only types implementing IExtRefExporter and starts from this assembly.
		/// Cancel changes nothing. A null result only empties the module box, while HANDLER is
		/// replaced only when a type comes back.
		/// </summary>
		private void bExporterSelect_Click(object sender, EventArgs e) {
			if (this.currentItem == null)
				return;
			MetaNetType type = new MetaNetType();
			type.AssemblyName = ReportUtils.GetAssemblyName(this.GetType());
			using (NetTypeForm form = new NetTypeForm()) {

				form.Initialize(type, new Type[] { typeof(IExtRefExporter) });
				if (form.ShowDialog() != DialogResult.OK)
					return;
				type = form.GetValue();
			}
			this.moduleNameTextBox.Text = string.Empty;
			if (type == null)
				return;
			
			this.currentItem.HANDLER = ReportUtils.ClearStrongType(ReportUtils.Concat(type.AssemblyName, type.TypeName));
			this.moduleNameTextBox.Text = this.currentItem.HANDLER;
			// Runs before HandlerChanged reads HandlerInstance for the new HANDLER.
			this.currentItem.ResetHandler();
			HandlerChanged(EventArgs.Empty);
		}
		#endregion

		#region handlers
		/// <summary>
		/// Subscribes to the override events so the folder and file boxes follow the exporter. It
		/// then hands the exporter to the record and hosts its settings control, filling the pane.
		/// If the settings control is not a UserControl, the method returns before
		/// SetControlsState.
		/// </summary>
		private void HandlerChanged(EventArgs e) {
			this.settingsPaneGroupBox.Controls.Clear();
			IExtRefExporter exporter = this.currentItem.HandlerInstance;
			if (exporter == null)
				return;

			exporter.FolderOverrided += OnFolderOverrided;
			exporter.FileNameOverrided += OnFileNameOverrided;
			this.currentItem.InitHandler(exporter);

			UserControl control = exporter.HandlerSettingsControl as UserControl;
			if (control == null)
				return;
			exporter.HandlerSettingsControl.Init(exporter);
			control.Dock = DockStyle.Fill;
			this.settingsPaneGroupBox.Controls.Add(control);
			SetControlsState(this.currentItem);
		}

		private void OnFolderOverrided(object sender, EventArgs e) {
			this.folderNameTextBox.Enabled = !((IExtRefExporter)sender).FolderOverrides;
		}

		private void OnFileNameOverrided(object sender, EventArgs e) {
			this.fileNameTextBox.Enabled = !((IExtRefExporter)sender).FileNameOverrides;
		}
		#endregion

		#region buttonform
		private void bCancel_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
		}

		private void bOK_Click(object sender, EventArgs e) {
			// Flushes the pane first; otherwise the last edits are lost. Exports are collected
			// before imports, each in tree order, and root nodes are never included.
			SaveItemSettings(this.currentItem);
			List<EXT_REF_EXPORT> items = new List<EXT_REF_EXPORT>();
			EXT_REF_EXPORT item;
			foreach (TreeNode node in this.exportsTreeView.Nodes[0].Nodes) {
				item = node.Tag as EXT_REF_EXPORT;
				items.Add(item);
			}
			EXT_REF_EXPORT item2;
			foreach (TreeNode node in this.importsTreeView.Nodes[0].Nodes) {
				item2 = node.Tag as EXT_REF_EXPORT;
				items.Add(item2);
			}
			this.bl.SaveList(items);
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#endregion

		#region Внутренные методы
		private void SaveItemSettings(EXT_REF_EXPORT item) {
			Control2Object(item);
		}

		private void LoadItemSettings(EXT_REF_EXPORT item) {
			// ClearControls nulls currentItem before emptying the name box, so the resulting
			// TextChanged cannot rename the old node. Object2Control then sets currentItem before
			// refilling the boxes.
			ClearControls();
			Object2Control(item);
			SetControlsState(item);
		}

		private void SetControlsState(EXT_REF_EXPORT item) {
			// A null item disables the whole pane. Imports disable the folder, module and settings
			// controls, and only imports get the file search button.
			this.rightPaneGroupBox.Enabled = !(item == null);
			if (item == null)
				return;
			this.folderNameLabel.Enabled = !item.IS_IMPORT;
			this.folderNameTextBox.Enabled = !item.IS_IMPORT;
			this.folderSearchButton.Enabled = !item.IS_IMPORT;
			this.fileSearchButton.Enabled = item.IS_IMPORT;
			this.moduleNameLabel.Enabled = !item.IS_IMPORT;
			this.moduleNameTextBox.Enabled = !item.IS_IMPORT;
			this.selectModuleButton.Enabled = !item.IS_IMPORT;
			this.settingsPaneGroupBox.Enabled = !item.IS_IMPORT && item.HandlerInstance != null;
			// Runs last, so the handler's override flags decide the folder and file boxes over the
			// IS_IMPORT rule.
			if (item != null && item.HandlerInstance != null) {
				this.folderNameTextBox.Enabled = !item.HandlerInstance.FolderOverrides;
				this.fileNameTextBox.Enabled = !item.HandlerInstance.FileNameOverrides;
			}
		}

		private void ClearControls() {
			this.currentItem = null;
			this.systemNameTextBox.Text = string.Empty;
			this.folderNameTextBox.Text = string.Empty;
			this.fileNameTextBox.Text = string.Empty;
			this.moduleNameTextBox.Text = string.Empty;
			this.settingsPaneGroupBox.Controls.Clear();
		}

		/// <summary>
		/// Скидывает значения из контролов на элемент
		/// </summary>
		private void Control2Object(EXT_REF_EXPORT item) {
			if (item == null)
				return;
			item.NAME = this.systemNameTextBox.Text;
			item.FOLDER = this.folderNameTextBox.Text;
			item.FILENAME = this.fileNameTextBox.Text;
			item.HANDLER = this.moduleNameTextBox.Text;
			// Handler settings are stored only when its settings control's Save returns true.
			if (item.HandlerInstance != null && item.HandlerInstance.HandlerSettingsControl.Save()) {
				item.SaveHandler(item.HandlerInstance);
			}
		}

		/// <summary>
		/// Устанавливает элемент в контролы
		/// </summary>
		private void Object2Control(EXT_REF_EXPORT item) {
			// Set even for null, so later saves through Control2Object skip the root.
			this.currentItem = item;
			if (item == null)
				return;
			this.systemNameTextBox.Text = item.NAME;
			this.folderNameTextBox.Text = item.FOLDER;
			this.fileNameTextBox.Text = item.FILENAME;
			this.moduleNameTextBox.Text = item.HANDLER;
			HandlerChanged(EventArgs.Empty);
		}
		#endregion
	}
}
