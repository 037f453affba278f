namespace ralraRex.ImportExport.SpravkaExport.Client {
	partial class ExtSpravkaExportSettingsForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			System.Windows.Forms.TreeNode exportsRootNode = new System.Windows.Forms.TreeNode("Справочные системы экспорта");
			System.Windows.Forms.TreeNode importsRootNode = new System.Windows.Forms.TreeNode("Справочные системы импорта");
			this.delExportButton = new System.Windows.Forms.Button();
			this.addExportButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.rightPaneGroupBox = new System.Windows.Forms.GroupBox();
			this.folderSearchButton = new System.Windows.Forms.Button();
			this.fileSearchButton = new System.Windows.Forms.Button();
			this.settingsPaneGroupBox = new System.Windows.Forms.GroupBox();
			this.selectModuleButton = new System.Windows.Forms.Button();
			this.moduleNameTextBox = new System.Windows.Forms.TextBox();
			this.moduleNameLabel = new System.Windows.Forms.Label();
			this.folderNameLabel = new System.Windows.Forms.Label();
			this.folderNameTextBox = new System.Windows.Forms.TextBox();
			this.fileNameLabel = new System.Windows.Forms.Label();
			this.fileNameTextBox = new System.Windows.Forms.TextBox();
			this.systemNameLabel = new System.Windows.Forms.Label();
			this.systemNameTextBox = new System.Windows.Forms.TextBox();
			this.exportsTreeView = new System.Windows.Forms.TreeView();
			this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.leftSplitContainer = new System.Windows.Forms.SplitContainer();
			this.exportsTreePanel = new System.Windows.Forms.Panel();
			this.exportsButtonsPanel = new System.Windows.Forms.Panel();
			this.importsTreePanel = new System.Windows.Forms.Panel();
			this.importsTreeView = new System.Windows.Forms.TreeView();
			this.importsButtonsPanel = new System.Windows.Forms.Panel();
			this.delImportButton = new System.Windows.Forms.Button();
			this.addImportButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.fileSearchOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.folderSearchFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rightPaneGroupBox.SuspendLayout();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			this.leftSplitContainer.Panel1.SuspendLayout();
			this.leftSplitContainer.Panel2.SuspendLayout();
			this.leftSplitContainer.SuspendLayout();
			this.exportsTreePanel.SuspendLayout();
			this.exportsButtonsPanel.SuspendLayout();
			this.importsTreePanel.SuspendLayout();
			this.importsButtonsPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// delExportButton
			// 
			this.delExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.delExportButton.Location = new System.Drawing.Point(33, 6);
			this.delExportButton.Name = "delExportButton";
			this.delExportButton.Size = new System.Drawing.Size(24, 22);
			this.delExportButton.TabIndex = 1;
			this.delExportButton.Text = "-";
			this.delExportButton.UseVisualStyleBackColor = true;
			this.delExportButton.Click += new System.EventHandler(this.delExportButton_Click);
			// 
			// addExportButton
			// 
			this.addExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.addExportButton.Location = new System.Drawing.Point(3, 6);
			this.addExportButton.Name = "addExportButton";
			this.addExportButton.Size = new System.Drawing.Size(24, 22);
			this.addExportButton.TabIndex = 0;
			this.addExportButton.Text = "+";
			this.addExportButton.UseVisualStyleBackColor = true;
			this.addExportButton.Click += new System.EventHandler(this.addExportButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(428, 5);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.bOK_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(509, 5);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Отмена";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// rightPaneGroupBox
			// 
			this.rightPaneGroupBox.Controls.Add(this.folderSearchButton);
			this.rightPaneGroupBox.Controls.Add(this.fileSearchButton);
			this.rightPaneGroupBox.Controls.Add(this.settingsPaneGroupBox);
			this.rightPaneGroupBox.Controls.Add(this.selectModuleButton);
			this.rightPaneGroupBox.Controls.Add(this.moduleNameTextBox);
			this.rightPaneGroupBox.Controls.Add(this.moduleNameLabel);
			this.rightPaneGroupBox.Controls.Add(this.folderNameLabel);
			this.rightPaneGroupBox.Controls.Add(this.folderNameTextBox);
			this.rightPaneGroupBox.Controls.Add(this.fileNameLabel);
			this.rightPaneGroupBox.Controls.Add(this.fileNameTextBox);
			this.rightPaneGroupBox.Controls.Add(this.systemNameLabel);
			this.rightPaneGroupBox.Controls.Add(this.systemNameTextBox);
			this.rightPaneGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rightPaneGroupBox.Location = new System.Drawing.Point(0, 0);
			this.rightPaneGroupBox.Name = "rightPaneGroupBox";
			this.rightPaneGroupBox.Size = new System.Drawing.Size(596, 540);
			this.rightPaneGroupBox.TabIndex = 0;
			this.rightPaneGroupBox.TabStop = false;
			this.rightPaneGroupBox.Text = "Справочная система";
			// 
			// folderSearchButton
			// 
			this.folderSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.folderSearchButton.Location = new System.Drawing.Point(560, 44);
			this.folderSearchButton.Name = "folderSearchButton";
			this.folderSearchButton.Size = new System.Drawing.Size(24, 22);
			this.folderSearchButton.TabIndex = 0;
			this.folderSearchButton.Text = "...";
			this.folderSearchButton.UseVisualStyleBackColor = true;
			this.folderSearchButton.Click += new System.EventHandler(this.folderSearchButton_Click);
			// 
			// fileSearchButton
			// 
			this.fileSearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fileSearchButton.Location = new System.Drawing.Point(560, 70);
			this.fileSearchButton.Name = "fileSearchButton";
			this.fileSearchButton.Size = new System.Drawing.Size(24, 22);
			this.fileSearchButton.TabIndex = 0;
			this.fileSearchButton.Text = "...";
			this.fileSearchButton.UseVisualStyleBackColor = true;
			this.fileSearchButton.Click += new System.EventHandler(this.fileSearchButton_Click);
			// 
			// settingsPaneGroupBox
			// 
			this.settingsPaneGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.settingsPaneGroupBox.Location = new System.Drawing.Point(9, 136);
			this.settingsPaneGroupBox.Name = "settingsPaneGroupBox";
			this.settingsPaneGroupBox.Size = new System.Drawing.Size(575, 398);
			this.settingsPaneGroupBox.TabIndex = 9;
			this.settingsPaneGroupBox.TabStop = false;
			this.settingsPaneGroupBox.Text = "Настройки";
			// 
			// selectModuleButton
			// 
			this.selectModuleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selectModuleButton.Location = new System.Drawing.Point(560, 96);
			this.selectModuleButton.Name = "selectModuleButton";
			this.selectModuleButton.Size = new System.Drawing.Size(24, 22);
			this.selectModuleButton.TabIndex = 4;
			this.selectModuleButton.Text = "...";
			this.selectModuleButton.UseVisualStyleBackColor = true;
			this.selectModuleButton.Click += new System.EventHandler(this.bExporterSelect_Click);
			// 
			// moduleNameTextBox
			// 
			this.moduleNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.moduleNameTextBox.Location = new System.Drawing.Point(113, 97);
			this.moduleNameTextBox.Name = "moduleNameTextBox";
			this.moduleNameTextBox.ReadOnly = true;
			this.moduleNameTextBox.Size = new System.Drawing.Size(441, 20);
			this.moduleNameTextBox.TabIndex = 3;
			// 
			// moduleNameLabel
			// 
			this.moduleNameLabel.AutoSize = true;
			this.moduleNameLabel.Location = new System.Drawing.Point(6, 100);
			this.moduleNameLabel.Name = "moduleNameLabel";
			this.moduleNameLabel.Size = new System.Drawing.Size(64, 13);
			this.moduleNameLabel.TabIndex = 2;
			this.moduleNameLabel.Text = "Экспортер:";
			// 
			// folderNameLabel
			// 
			this.folderNameLabel.AutoSize = true;
			this.folderNameLabel.Location = new System.Drawing.Point(6, 49);
			this.folderNameLabel.Name = "folderNameLabel";
			this.folderNameLabel.Size = new System.Drawing.Size(101, 13);
			this.folderNameLabel.TabIndex = 5;
			this.folderNameLabel.Text = "Каталог экспорта:";
			// 
			// folderNameTextBox
			// 
			this.folderNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.folderNameTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.folderNameTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			this.folderNameTextBox.Location = new System.Drawing.Point(113, 45);
			this.folderNameTextBox.Name = "folderNameTextBox";
			this.folderNameTextBox.Size = new System.Drawing.Size(441, 20);
			this.folderNameTextBox.TabIndex = 1;
			// 
			// fileNameLabel
			// 
			this.fileNameLabel.AutoSize = true;
			this.fileNameLabel.Location = new System.Drawing.Point(6, 75);
			this.fileNameLabel.Name = "fileNameLabel";
			this.fileNameLabel.Size = new System.Drawing.Size(67, 13);
			this.fileNameLabel.TabIndex = 7;
			this.fileNameLabel.Text = "Имя файла:";
			// 
			// fileNameTextBox
			// 
			this.fileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.fileNameTextBox.Location = new System.Drawing.Point(113, 71);
			this.fileNameTextBox.Name = "fileNameTextBox";
			this.fileNameTextBox.Size = new System.Drawing.Size(441, 20);
			this.fileNameTextBox.TabIndex = 2;
			// 
			// systemNameLabel
			// 
			this.systemNameLabel.AutoSize = true;
			this.systemNameLabel.Location = new System.Drawing.Point(6, 22);
			this.systemNameLabel.Name = "systemNameLabel";
			this.systemNameLabel.Size = new System.Drawing.Size(86, 13);
			this.systemNameLabel.TabIndex = 0;
			this.systemNameLabel.Text = "Наименование:";
			// 
			// systemNameTextBox
			// 
			this.systemNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.systemNameTextBox.Location = new System.Drawing.Point(113, 19);
			this.systemNameTextBox.Name = "systemNameTextBox";
			this.systemNameTextBox.Size = new System.Drawing.Size(441, 20);
			this.systemNameTextBox.TabIndex = 0;
			this.systemNameTextBox.TextChanged += new System.EventHandler(this.systemNameTextBox_TextChanged);
			// 
			// exportsTreeView
			// 
			this.exportsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.exportsTreeView.FullRowSelect = true;
			this.exportsTreeView.HideSelection = false;
			this.exportsTreeView.Location = new System.Drawing.Point(0, 0);
			this.exportsTreeView.Name = "exportsTreeView";
			exportsRootNode.Name = "Node0";
			exportsRootNode.Text = "Справочные системы экспорта";
			this.exportsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			exportsRootNode});
			this.exportsTreeView.ShowLines = false;
			this.exportsTreeView.ShowNodeToolTips = true;
			this.exportsTreeView.ShowPlusMinus = false;
			this.exportsTreeView.ShowRootLines = false;
			this.exportsTreeView.Size = new System.Drawing.Size(192, 237);
			this.exportsTreeView.TabIndex = 0;
			this.exportsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.exportsTreeView_AfterSelect);
			this.exportsTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.exportsTreeView_BeforeSelect);
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainSplitContainer.IsSplitterFixed = true;
			this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.mainSplitContainer.Name = "mainSplitContainer";
			// 
			// mainSplitContainer.Panel1
			// 
			this.mainSplitContainer.Panel1.Controls.Add(this.leftSplitContainer);
			this.mainSplitContainer.Panel1MinSize = 50;
			// 
			// mainSplitContainer.Panel2
			// 
			this.mainSplitContainer.Panel2.Controls.Add(this.panel2);
			this.mainSplitContainer.Panel2.Controls.Add(this.panel1);
			this.mainSplitContainer.Panel2MinSize = 50;
			this.mainSplitContainer.Size = new System.Drawing.Size(792, 573);
			this.mainSplitContainer.SplitterDistance = 192;
			this.mainSplitContainer.TabIndex = 0;
			// 
			// leftSplitContainer
			// 
			this.leftSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.leftSplitContainer.IsSplitterFixed = true;
			this.leftSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.leftSplitContainer.Name = "leftSplitContainer";
			this.leftSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// leftSplitContainer.Panel1
			// 
			this.leftSplitContainer.Panel1.Controls.Add(this.exportsTreePanel);
			this.leftSplitContainer.Panel1.Controls.Add(this.exportsButtonsPanel);
			this.leftSplitContainer.Panel1MinSize = 100;
			// 
			// leftSplitContainer.Panel2
			// 
			this.leftSplitContainer.Panel2.Controls.Add(this.importsTreePanel);
			this.leftSplitContainer.Panel2.Controls.Add(this.importsButtonsPanel);
			this.leftSplitContainer.Panel2MinSize = 100;
			this.leftSplitContainer.Size = new System.Drawing.Size(192, 573);
			this.leftSplitContainer.SplitterDistance = 270;
			this.leftSplitContainer.TabIndex = 1;
			// 
			// exportsTreePanel
			// 
			this.exportsTreePanel.Controls.Add(this.exportsTreeView);
			this.exportsTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.exportsTreePanel.Location = new System.Drawing.Point(0, 0);
			this.exportsTreePanel.Name = "exportsTreePanel";
			this.exportsTreePanel.Size = new System.Drawing.Size(192, 237);
			this.exportsTreePanel.TabIndex = 5;
			// 
			// exportsButtonsPanel
			// 
			this.exportsButtonsPanel.Controls.Add(this.addExportButton);
			this.exportsButtonsPanel.Controls.Add(this.delExportButton);
			this.exportsButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.exportsButtonsPanel.Location = new System.Drawing.Point(0, 237);
			this.exportsButtonsPanel.Name = "exportsButtonsPanel";
			this.exportsButtonsPanel.Size = new System.Drawing.Size(192, 33);
			this.exportsButtonsPanel.TabIndex = 4;
			// 
			// importsTreePanel
			// 
			this.importsTreePanel.Controls.Add(this.importsTreeView);
			this.importsTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.importsTreePanel.Location = new System.Drawing.Point(0, 0);
			this.importsTreePanel.Name = "importsTreePanel";
			this.importsTreePanel.Size = new System.Drawing.Size(192, 266);
			this.importsTreePanel.TabIndex = 2;
			// 
			// importsTreeView
			// 
			this.importsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.importsTreeView.FullRowSelect = true;
			this.importsTreeView.HideSelection = false;
			this.importsTreeView.Location = new System.Drawing.Point(0, 0);
			this.importsTreeView.Name = "importsTreeView";
			importsRootNode.Name = "Node0";
			importsRootNode.Text = "Справочные системы импорта";
			this.importsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			importsRootNode});
			this.importsTreeView.ShowLines = false;
			this.importsTreeView.ShowNodeToolTips = true;
			this.importsTreeView.ShowPlusMinus = false;
			this.importsTreeView.ShowRootLines = false;
			this.importsTreeView.Size = new System.Drawing.Size(192, 266);
			this.importsTreeView.TabIndex = 0;
			this.importsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.importsTreeView_AfterSelect);
			this.importsTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.importsTreeView_BeforeSelect);
			// 
			// importsButtonsPanel
			// 
			this.importsButtonsPanel.Controls.Add(this.delImportButton);
			this.importsButtonsPanel.Controls.Add(this.addImportButton);
			this.importsButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.importsButtonsPanel.Location = new System.Drawing.Point(0, 266);
			this.importsButtonsPanel.Name = "importsButtonsPanel";
			this.importsButtonsPanel.Size = new System.Drawing.Size(192, 33);
			this.importsButtonsPanel.TabIndex = 1;
			// 
			// delImportButton
			// 
			this.delImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.delImportButton.Location = new System.Drawing.Point(33, 5);
			this.delImportButton.Name = "delImportButton";
			this.delImportButton.Size = new System.Drawing.Size(24, 22);
			this.delImportButton.TabIndex = 1;
			this.delImportButton.Text = "-";
			this.delImportButton.UseVisualStyleBackColor = true;
			this.delImportButton.Click += new System.EventHandler(this.delImportButton_Click);
			// 
			// addImportButton
			// 
			this.addImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.addImportButton.Location = new System.Drawing.Point(3, 5);
			this.addImportButton.Name = "addImportButton";
			this.addImportButton.Size = new System.Drawing.Size(24, 22);
			this.addImportButton.TabIndex = 0;
			this.addImportButton.Text = "+";
			this.addImportButton.UseVisualStyleBackColor = true;
			this.addImportButton.Click += new System.EventHandler(this.addImportButton_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.okButton);
			this.panel1.Controls.Add(this.cancelButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 540);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(596, 33);
			this.panel1.TabIndex = 2;
			// 
			// fileSearchOpenFileDialog
			// 
			this.fileSearchOpenFileDialog.Filter = "Все файлы|*.*";
			this.fileSearchOpenFileDialog.Multiselect = true;
			this.fileSearchOpenFileDialog.RestoreDirectory = true;
			this.fileSearchOpenFileDialog.SupportMultiDottedExtensions = true;
			this.fileSearchOpenFileDialog.Title = "Выбор файлов";
			// 
			// folderSearchFolderBrowserDialog
			// 
			this.folderSearchFolderBrowserDialog.Description = "Выбор каталога";
			this.folderSearchFolderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rightPaneGroupBox);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(596, 540);
			this.panel2.TabIndex = 3;
			// 
			// ExtSpravkaExportSettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(792, 573);
			this.Controls.Add(this.mainSplitContainer);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(650, 450);
			this.Name = "ExtSpravkaExportSettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Настройки обмена с внешними справочными системами";
			this.rightPaneGroupBox.ResumeLayout(false);
			this.rightPaneGroupBox.PerformLayout();
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			this.mainSplitContainer.ResumeLayout(false);
			this.leftSplitContainer.Panel1.ResumeLayout(false);
			this.leftSplitContainer.Panel2.ResumeLayout(false);
			this.leftSplitContainer.ResumeLayout(false);
			this.exportsTreePanel.ResumeLayout(false);
			this.exportsButtonsPanel.ResumeLayout(false);
			this.importsTreePanel.ResumeLayout(false);
			this.importsButtonsPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox rightPaneGroupBox;
		private System.Windows.Forms.TreeView exportsTreeView;
		private System.Windows.Forms.Label fileNameLabel;
		private System.Windows.Forms.TextBox fileNameTextBox;
		private System.Windows.Forms.Label systemNameLabel;
		private System.Windows.Forms.TextBox systemNameTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button delExportButton;
		private System.Windows.Forms.Button addExportButton;
		private System.Windows.Forms.Button selectModuleButton;
		private System.Windows.Forms.TextBox moduleNameTextBox;
		private System.Windows.Forms.Label moduleNameLabel;
		private System.Windows.Forms.Label folderNameLabel;
		private System.Windows.Forms.TextBox folderNameTextBox;
		private System.Windows.Forms.GroupBox settingsPaneGroupBox;
		private System.Windows.Forms.SplitContainer mainSplitContainer;
		private System.Windows.Forms.SplitContainer leftSplitContainer;
		private System.Windows.Forms.TreeView importsTreeView;
		private System.Windows.Forms.Panel exportsTreePanel;
		private System.Windows.Forms.Panel exportsButtonsPanel;
		private System.Windows.Forms.Panel importsTreePanel;
		private System.Windows.Forms.Panel importsButtonsPanel;
		private System.Windows.Forms.Button delImportButton;
		private System.Windows.Forms.Button addImportButton;
		private System.Windows.Forms.Button fileSearchButton;
		private System.Windows.Forms.OpenFileDialog fileSearchOpenFileDialog;
		private System.Windows.Forms.Button folderSearchButton;
		private System.Windows.Forms.FolderBrowserDialog folderSearchFolderBrowserDialog;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
	}
}
