/*
 * Previews a table editor. It loads the editor's metadata, fills the grid with 100 new instances
 * of the editor's item type, and applies the editor's mnemocode. While the form is open, grid data
 * errors are suppressed, and the handler is removed again when the form closes. Escape or the
 * close button ends the preview.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Designer {
	public class TableEditorPreview : Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;
		private TableEditorControl gridEditorControl1;
		private Button buttonClose;

        #pragma warning disable 1591
		public TableEditorPreview() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#pragma warning restore

		/// <summary>
		/// The 100 blank items give the grid rows to show, so the layout can be seen. The DataError
		/// handler is attached before the DataSource is assigned, so errors raised while binding
		/// are already caught.
		/// </summary>
		public void InitializeForm(string metaId) {
			var tableEditor = AppManager.MetaStoreBl.Load(metaId, typeof (MetaTableEditor)) as MetaTableEditor;

			var list = new List<object>();
			for (int i = 0; i < 100; i++) {
				var item = MetaNetType.CreateInstance(tableEditor.ItemType);
				list.Add(item);
			}

			gridEditorControl1.DataGridView.DataError += DataGridView_DataError;
			gridEditorControl1.DataSource = list;
			gridEditorControl1.Mnemocode = tableEditor.Mnemocode;
		}

		private void DataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e) {
			// Sets Cancel on each data error. Any attached handler also stops the grid's default
			// error dialog.
			e.Cancel = true;
		}

		/// <summary>
		/// This receives keys even when the grid has focus, because KeyPreview is set to true.
		/// </summary>
		private void TableEditorPreview_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Escape)
				Close();
		}

		private void buttonClose_Click(object sender, EventArgs e) {
			Close();
		}

		private void TableEditorPreview_FormClosed(object sender, FormClosedEventArgs e) {
			// Removes the handler that InitializeForm attached.
			gridEditorControl1.DataGridView.DataError -= DataGridView_DataError;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			buttonClose = new Button();
			gridEditorControl1 = new TableEditorControl();
			SuspendLayout();

			buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonClose.Location = new System.Drawing.Point(792, 531);
			buttonClose.Name = "buttonClose";
			buttonClose.Size = new System.Drawing.Size(83, 23);
			buttonClose.TabIndex = 2;
			buttonClose.Text = "Закрыть";
			buttonClose.UseVisualStyleBackColor = true;
			buttonClose.Click += new EventHandler(buttonClose_Click);

			gridEditorControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gridEditorControl1.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
			gridEditorControl1.DataSource = null;
			gridEditorControl1.DoNotUseCustomRowHeader = false;
			gridEditorControl1.Location = new System.Drawing.Point(1, 3);
			gridEditorControl1.Mnemocode = "table1";
			gridEditorControl1.Name = "gridEditorControl1";
			gridEditorControl1.ObjectList = null;
			gridEditorControl1.SearchingEnabled = true;
			gridEditorControl1.Size = new System.Drawing.Size(880, 526);
			gridEditorControl1.SupportsSorting = true;
			gridEditorControl1.TabIndex = 1;

			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(884, 561);
			Controls.Add(buttonClose);
			Controls.Add(gridEditorControl1);
			KeyPreview = true;
			MinimizeBox = false;
			Name = "TableEditorPreview";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "TableEditorPreview";
			FormClosed += new FormClosedEventHandler(TableEditorPreview_FormClosed);
			KeyDown += new KeyEventHandler(TableEditorPreview_KeyDown);
			ResumeLayout(false);

		}
		#endregion
	}
}
