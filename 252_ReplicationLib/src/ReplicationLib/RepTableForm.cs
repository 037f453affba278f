/*
 * Edits one RepTable in a dialog. InitForm stores the item, wires the child controls to it and
 * fills the name, description and transform grid through Object2Controls. Controls2Object writes
 * the text fields, the reference list and the grid rows back onto that same instance. The
 * export-tree and import-transform tabs share one Enter/Leave pair: entering either saves the
 * controls into the item and rebuilds the tree, and leaving either stores the tree's objects in
 * ExportTables. InitForm must run before the form is shown, because every handler reads editItem.
 */
namespace ReplicationLib
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using ralraRex.MetaData.Core;
	using ralraRex.MetaData.Client;
	using System.ComponentModel;
	using ralraRex.CommonEx;

	public class RepTableForm : BaseDialogForm
	{
		/// <summary>
		/// The instance being edited; the property grid and Controls2Object both write into it
		/// directly.
		/// </summary>
		private RepTable editItem;
		private System.ComponentModel.IContainer components;
		public UCButtonsPanel ucButtonsPanel;
		private TextBox textName;
		private Label label3;
		private TextBox textDescription;
		private Label label1;
		private UCTableFields ucExportFields;
		private TabControl tabControl1;
		private TabPage tabMain;
		private PropertyGrid propertyMain;
		private TabPage tabDocument;
		private TabPage tabMapping;
		private UCListEdit ucMetaGridColumns;
		private TabPage tabExportTree;
		private UCConfigTableTree documentTree;
		private TabPage tabImportTransform;
		private Label label2;
		private DataGridView dataGridViewTransformProc;
		private DataGridViewTextBoxColumn dgvColumnVersion;
		private DataGridViewTextBoxColumn dgvColumnProcName;

		public RepTableForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		}

		//=============================================================================================
		public RepTable EditItem
		{
			get {return editItem;}
		}
		//=================================================================================
		public void Controls2Object() 
		{
			editItem.Name = textName.Text.Trim();
			editItem.Description = textDescription.Text.Trim();
			// TableRefs is cleared and refilled from the list control, so references removed there
			// vanish from the item.
			editItem.TableRefs.Clear();
			ArrayList list = ucMetaGridColumns.GetEditValue();
			foreach	(RepTableRef rec in list) 
			{
				editItem.TableRefs.Add(rec);
			}
			// трансформация процедуры
			editItem.TableTransform.Clear();
			RepTableTransform transToAdd = new RepTableTransform(editItem);
			foreach	(DataGridViewRow row in dataGridViewTransformProc.Rows) 
			{
				// Skips the grid's placeholder row and any row missing a cell; a row with version
				// "2" but no procedure name is dropped.
				if (!row.IsNewRow && row.Cells[0].Value != null && row.Cells[1].Value != null)
				{
					transToAdd = new RepTableTransform(editItem);
					transToAdd.ReplVersion = row.Cells[0].Value.ToString();
					transToAdd.TransformProcName = row.Cells[1].Value.ToString();
					editItem.TableTransform.Add(transToAdd);
				}
			}
		}
		//================================================================================
		public void Object2Controls() 
		{
			textName.Text = editItem.Name;
			textDescription.Text = editItem.Description;
			
			// Rows are appended to whatever the grid holds; InitForm calls this once on the
			// freshly built grid.
			foreach	(RepTableTransform transToAdd in editItem.TableTransform) 
			{
				DataGridViewRow rowToAdd = new DataGridViewRow();
				DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();

				cell.Value = transToAdd.ReplVersion;
				rowToAdd.Cells.Add(cell);
				cell = new DataGridViewTextBoxCell();
				cell.Value = transToAdd.TransformProcName;
				rowToAdd.Cells.Add(cell);
				dataGridViewTransformProc.Rows.Add(rowToAdd);
			}
		}

		//=============================================================================================
		public void InitForm(RepTable editItem) 
		{
			this.editItem = editItem;
			ucExportFields.InitForm(editItem, AppConfig.ConnectionString);
			ucExportFields.TableNameEventHandler += ucExportFields_TableNameEventHandler;
			// The list control gets its own ArrayList; its edits come back through GetEditValue in
			// Controls2Object.
			ArrayList listEdit = new ArrayList();
			foreach (RepTableRef rec in editItem.TableRefs) {
				listEdit.Add(rec);
			}
            ucMetaGridColumns.Initialize(new Type[] { typeof(RepTableRef)}, listEdit);
			ucMetaGridColumns.CreateItem+= ucMetaGridColumns_CreateItem;
			documentTree.CreateItem+= documentTree_CreateItem;
			propertyMain.SelectedObject = editItem;
			Object2Controls();
		}

		private object ucMetaGridColumns_CreateItem(object source)
		{
			return new RepTableRef(editItem);
		}

		private string ucExportFields_TableNameEventHandler()
		{
			return editItem.TableName;
		}

		/// <summary>
		/// With nothing selected, the new node becomes a root tied to this table by its global
		/// primary key. Otherwise it copies the selected node's ParentId and parent keys, so it
		/// becomes a sibling of that node, not its child.
		/// </summary>
		object documentTree_CreateItem(object source)
		{
			RepTableExportStructure node = documentTree.SelectesItem;
			RepTableExportStructure newItem = new RepTableExportStructure(editItem.Parent);
			if (node == null)
			{
				newItem.ParentId = Guid.Empty;
				newItem.TableNameParent = editItem.TableName;
				newItem.KeyFieldParent = editItem.PrimaryKeyGlobal;
			}
			else
			{
				newItem.ParentId = node.ParentId;
				newItem.KeyFieldParent = node.KeyFieldParent;
				newItem.TableNameParent = node.TableNameParent;
			}
			return newItem;
		}

		private void tabExportTree_Enter(object sender, EventArgs e)
		{
			// Saving the other tabs first keeps the item current before the tree is rebuilt from
			// ExportTables.
			Controls2Object();
			documentTree.Initialize(editItem.Parent, editItem.TableName, editItem.ExportTables);
		}

		private void tabExportTree_Leave(object sender, EventArgs e)
		{
			// The tree commits its pending edits before its list replaces ExportTables.
			documentTree.Control2Objects();
			editItem.ExportTables = documentTree.ObjectsList;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			DataGridViewCellStyle cellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle cellStyle2 = new DataGridViewCellStyle();
			this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
			this.textName = new TextBox();
			this.label3 = new Label();
			this.textDescription = new TextBox();
			this.label1 = new Label();
			this.tabControl1 = new TabControl();
			this.tabMain = new TabPage();
			this.propertyMain = new PropertyGrid();
			this.tabDocument = new TabPage();
			this.ucExportFields = new UCTableFields();
			this.tabMapping = new TabPage();
			this.ucMetaGridColumns = new UCListEdit();
			this.tabExportTree = new TabPage();
			this.documentTree = new UCConfigTableTree();
			this.tabImportTransform = new TabPage();
			this.label2 = new Label();
			this.dataGridViewTransformProc = new DataGridView();
			this.dgvColumnVersion = new DataGridViewTextBoxColumn();
			this.dgvColumnProcName = new DataGridViewTextBoxColumn();
			this.tabControl1.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.tabDocument.SuspendLayout();
			this.tabMapping.SuspendLayout();
			this.tabExportTree.SuspendLayout();
			this.tabImportTransform.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTransformProc)).BeginInit();
			this.SuspendLayout();
			// 
			// ucButtonsPanel
			// 
			this.ucButtonsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.ucButtonsPanel.Location = new Point(5, 554);
			this.ucButtonsPanel.Name = "ucButtonsPanel";
			this.ucButtonsPanel.Size = new Size(184, 26);
			this.ucButtonsPanel.TabIndex = 3;
			this.ucButtonsPanel.TextButton1 = "&Сохранить";
			this.ucButtonsPanel.TextButton2 = "&Отменить";
			// 
			// textName
			// 
			this.textName.Location = new Point(117, 8);
			this.textName.Name = "textName";
			this.textName.Size = new Size(383, 20);
			this.textName.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.Location = new Point(11, 11);
			this.label3.Name = "label3";
			this.label3.Size = new Size(100, 16);
			this.label3.TabIndex = 12;
			this.label3.Text = "Наименование";
			// 
			// textDescription
			// 
			this.textDescription.Location = new Point(117, 34);
			this.textDescription.Multiline = true;
			this.textDescription.Name = "textDescription";
			this.textDescription.Size = new Size(383, 49);
			this.textDescription.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new Point(12, 39);
			this.label1.Name = "label1";
			this.label1.Size = new Size(100, 16);
			this.label1.TabIndex = 14;
			this.label1.Text = "Описание";
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
			this.tabControl1.Controls.Add(this.tabMain);
			this.tabControl1.Controls.Add(this.tabDocument);
			this.tabControl1.Controls.Add(this.tabMapping);
			this.tabControl1.Controls.Add(this.tabExportTree);
			this.tabControl1.Controls.Add(this.tabImportTransform);
			this.tabControl1.Location = new Point(6, 89);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(817, 462);
			this.tabControl1.TabIndex = 2;
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.propertyMain);
			this.tabMain.Location = new Point(4, 22);
			this.tabMain.Name = "tabMain";
			this.tabMain.Padding = new Padding(3);
			this.tabMain.Size = new Size(809, 436);
			this.tabMain.TabIndex = 0;
			this.tabMain.Text = "Основные настройки";
			this.tabMain.UseVisualStyleBackColor = true;
			// 
			// propertyMain
			// 
			this.propertyMain.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
			this.propertyMain.Location = new Point(4, 4);
			this.propertyMain.Name = "propertyMain";
			this.propertyMain.Size = new Size(799, 425);
			this.propertyMain.TabIndex = 12;
			this.propertyMain.ToolbarVisible = false;
			// 
			// tabDocument
			// 
			this.tabDocument.Controls.Add(this.ucExportFields);
			this.tabDocument.Location = new Point(4, 22);
			this.tabDocument.Name = "tabDocument";
			this.tabDocument.Padding = new Padding(3);
			this.tabDocument.Size = new Size(809, 436);
			this.tabDocument.TabIndex = 1;
			this.tabDocument.Text = "Столбцы таблицы";
			this.tabDocument.UseVisualStyleBackColor = true;
			// 
			// ucExportFields
			// 
			this.ucExportFields.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
			this.ucExportFields.Location = new Point(3, 6);
			this.ucExportFields.Name = "ucExportFields";
			this.ucExportFields.Size = new Size(800, 424);
			this.ucExportFields.TabIndex = 0;
			// 
			// tabMapping
			// 
			this.tabMapping.Controls.Add(this.ucMetaGridColumns);
			this.tabMapping.Location = new Point(4, 22);
			this.tabMapping.Name = "tabMapping";
			this.tabMapping.Size = new Size(809, 436);
			this.tabMapping.TabIndex = 2;
			this.tabMapping.Text = "Замена ссылок на столбцы Identity";
			this.tabMapping.UseVisualStyleBackColor = true;
			// 
			// ucMetaGridColumns
			// 
			this.ucMetaGridColumns.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
			this.ucMetaGridColumns.Location = new Point(5, 3);
			this.ucMetaGridColumns.Name = "ucMetaGridColumns";
			this.ucMetaGridColumns.Size = new Size(800, 430);
			this.ucMetaGridColumns.TabIndex = 16;
			// 
			// tabExportTree
			// 
			this.tabExportTree.Controls.Add(this.documentTree);
			this.tabExportTree.Location = new Point(4, 22);
			this.tabExportTree.Name = "tabExportTree";
			this.tabExportTree.Size = new Size(809, 436);
			this.tabExportTree.TabIndex = 3;
			this.tabExportTree.Text = "Дерево для экспорта";
			this.tabExportTree.UseVisualStyleBackColor = true;
			this.tabExportTree.Enter += this.tabExportTree_Enter;
			this.tabExportTree.Leave += this.tabExportTree_Leave;
			// 
			// documentTree
			// 
			this.documentTree.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
			this.documentTree.Location = new Point(3, 3);
			this.documentTree.Name = "documentTree";
			this.documentTree.Size = new Size(802, 430);
			this.documentTree.TabIndex = 29;
			// 
			// tabImportTransform
			// 
			this.tabImportTransform.Controls.Add(this.dataGridViewTransformProc);
			this.tabImportTransform.Controls.Add(this.label2);
			this.tabImportTransform.Location = new Point(4, 22);
			this.tabImportTransform.Name = "tabImportTransform";
			this.tabImportTransform.Padding = new Padding(3);
			this.tabImportTransform.Size = new Size(809, 436);
			this.tabImportTransform.TabIndex = 4;
			this.tabImportTransform.Text = "Трансформация при импорте";
			this.tabImportTransform.UseVisualStyleBackColor = true;
			this.tabImportTransform.Enter += this.tabExportTree_Enter;
			this.tabImportTransform.Leave += this.tabExportTree_Leave;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(25, 10);
			this.label2.Name = "label2";
			this.label2.Size = new Size(344, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "Процедуры трансформации для совместимых версий репликации";
			// 
			// dataGridViewTransformProc
			// 
			this.dataGridViewTransformProc.BackgroundColor = SystemColors.ControlLightLight;
			cellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			cellStyle1.BackColor = SystemColors.Control;
			cellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			cellStyle1.ForeColor = SystemColors.WindowText;
			cellStyle1.SelectionBackColor = SystemColors.Highlight;
			cellStyle1.SelectionForeColor = SystemColors.HighlightText;
			cellStyle1.WrapMode = DataGridViewTriState.False;
			this.dataGridViewTransformProc.ColumnHeadersDefaultCellStyle = cellStyle1;
			this.dataGridViewTransformProc.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewTransformProc.Columns.AddRange(this.dgvColumnVersion, this.dgvColumnProcName);
			this.dataGridViewTransformProc.Location = new Point(28, 32);
			this.dataGridViewTransformProc.Name = "dataGridViewTransformProc";
			cellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			cellStyle2.BackColor = SystemColors.Control;
			cellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			cellStyle2.ForeColor = SystemColors.WindowText;
			cellStyle2.SelectionBackColor = SystemColors.Highlight;
			cellStyle2.SelectionForeColor = SystemColors.HighlightText;
			cellStyle2.WrapMode = DataGridViewTriState.False;
			this.dataGridViewTransformProc.RowHeadersDefaultCellStyle = cellStyle2;
			this.dataGridViewTransformProc.RowHeadersWidth = 20;
			this.dataGridViewTransformProc.RowTemplate.Height = 16;
			this.dataGridViewTransformProc.Size = new Size(491, 260);
			this.dataGridViewTransformProc.TabIndex = 5;
			// 
			// dgvColumnVersion
			// 
			this.dgvColumnVersion.HeaderText = "Номер версии";
			this.dgvColumnVersion.Name = "dgvColumnVersion";
			// 
			// dgvColumnProcName
			// 
			this.dgvColumnProcName.HeaderText = "Процедура";
			this.dgvColumnProcName.Name = "dgvColumnProcName";
			this.dgvColumnProcName.Width = 300;
			// 
			// RepTableForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(827, 585);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.textDescription);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.ucButtonsPanel);
			this.MaximizeBox = true;
			this.MinimumSize = new Size(520, 420);
			this.Name = "RepTableForm";
			this.Text = "Настройка репликации таблицы";
			this.tabControl1.ResumeLayout(false);
			this.tabMain.ResumeLayout(false);
			this.tabDocument.ResumeLayout(false);
			this.tabMapping.ResumeLayout(false);
			this.tabExportTree.ResumeLayout(false);
			this.tabImportTransform.ResumeLayout(false);
			this.tabImportTransform.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTransformProc)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
