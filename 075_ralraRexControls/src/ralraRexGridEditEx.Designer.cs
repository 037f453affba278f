#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid;
#endregion

namespace ralraRex.Controls
{
	/// <summary>
	/// Контрол для отображения GridControl, унаследованый от UserControl
	/// Упрощает использование DevExpress контрола DataGrid
	/// </summary>
	partial class ralraRexGridEditEx
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private AdvBandedGridView bandedView1;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItemAdd;
		private System.Windows.Forms.MenuItem menuItemDel;


		#region Initialize Appearance

		public void InitializeAppearance()
		{
			//
			// gridControl1
			//
			bandedView1 = new AdvBandedGridView(gridControl1);
			bandedView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
			// Regular header appearance
			bandedView1.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			bandedView1.Appearance.HeaderPanel.Options.UseFont = true;

			bandedView1.OptionsView.ShowGroupPanel = false;
            bandedView1.OptionsView.ColumnAutoWidth = false;
			bandedView1.OptionsView.ShowBands = false;
			bandedView1.OptionsBehavior.AllowIncrementalSearch = true;
			bandedView1.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Lavender;
			bandedView1.Appearance.HideSelectionRow.Options.UseBackColor = true;
			bandedView1.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
			bandedView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
			bandedView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.Lavender;
			bandedView1.Appearance.FocusedRow.Options.UseBackColor = true;
			bandedView1.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
			bandedView1.Appearance.FocusedRow.Options.UseForeColor = true;
			bandedView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.WhiteSmoke;
			bandedView1.Appearance.FocusedCell.Options.UseBackColor = true;

			gridControl1.MainView = this.bandedView1;

			this.bandedView1.ShownEditor += new EventHandler(GridView_ShownEditor);
			this.bandedView1.HiddenEditor += new EventHandler(this.GridView_HiddenEditor);
		}		

		#endregion
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				foreach(DevExpress.XtraGrid.Columns.GridColumn col in ((DevExpress.XtraGrid.Views.Grid.GridView)this.Grid.MainView).Columns)
				{
					RepositoryItem ctNext = col.ColumnEdit;
					if (ctNext != null)
					{
						ctNext.KeyDown -= new KeyEventHandler(this.GridEditor_KeyDown);
						ctNext.DoubleClick -= new EventHandler(this.GridEditor_DoubleClick);
						ctNext.KeyPress -= new KeyPressEventHandler(this.ItemTextEdit_KeyPress);
					
						RepositoryItemButtonEdit butEdit = ctNext as RepositoryItemButtonEdit;
						if (butEdit != null)
						{
							butEdit.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GridEditor_Click);
						}
						ctNext.Dispose();
					}
				}

				this.bandedView1.ShownEditor -= new EventHandler(GridView_ShownEditor);
				this.bandedView1.HiddenEditor -= new EventHandler(this.GridView_HiddenEditor);
				this.gridControl1.KeyDown -= new KeyEventHandler(this.gridControl1_KeyDown);


				this.gridControl1.Dispose();
				this.gridView1.Dispose();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemAdd = new System.Windows.Forms.MenuItem();
            this.menuItemDel = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            // 
            // 
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(4, 4);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(324, 120);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.Validating += new System.ComponentModel.CancelEventHandler(this.gridControl1_Validating);
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAdd,
            this.menuItemDel});
            // 
            // menuItemAdd
            // 
            this.menuItemAdd.Index = 0;
            this.menuItemAdd.Shortcut = System.Windows.Forms.Shortcut.Ins;
            this.menuItemAdd.Text = "Добавить";
            this.menuItemAdd.Click += new System.EventHandler(this.menuItemAdd_Click);
            // 
            // menuItemDel
            // 
            this.menuItemDel.Index = 1;
            this.menuItemDel.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.menuItemDel.Text = "Удалить";
            this.menuItemDel.Click += new System.EventHandler(this.menuItemDel_Click);
            // 
            // ralraRexGridEditEx
            // 
            this.ContextMenu = this.contextMenu;
            this.Controls.Add(this.gridControl1);
            this.Name = "ralraRexGridEditEx";
            this.Size = new System.Drawing.Size(348, 132);
            this.Resize += new System.EventHandler(this.ralraRexGridEdit_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
