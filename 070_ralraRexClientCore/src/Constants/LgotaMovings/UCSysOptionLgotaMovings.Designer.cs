namespace ralraRex.Client.Core.Constants.LgotaMovings
{
    partial class UCSysOptionLgotaMovings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSysOptionLgotaMovings));
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.bandSender = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colContractorFrom = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colTypeStoreFrom = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStoreFrom = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandTo = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colContractorTo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colTypeStoreTo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStoreTo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandGrants = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colGrants = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnUp = new System.Windows.Forms.ToolStripButton();
            this.btnDown = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 25);
            this.grid.MainView = this.gridView;
            this.grid.Name = "grid";
            this.grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.grid.Size = new System.Drawing.Size(1067, 547);
            this.grid.TabIndex = 1;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bandSender,
            this.bandTo,
            this.bandGrants});
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colTypeStoreFrom,
            this.colContractorFrom,
            this.colStoreFrom,
            this.colContractorTo,
            this.colStoreTo,
            this.colGrants,
            this.colTypeStoreTo});
            this.gridView.GridControl = this.grid;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            // 
            // bandSender
            // 
            this.bandSender.Caption = "Отправитель";
            this.bandSender.Columns.Add(this.colContractorFrom);
            this.bandSender.Columns.Add(this.colTypeStoreFrom);
            this.bandSender.Columns.Add(this.colStoreFrom);
            this.bandSender.Name = "bandSender";
            this.bandSender.VisibleIndex = 0;
            this.bandSender.Width = 445;
            // 
            // colContractorFrom
            // 
            this.colContractorFrom.Caption = "Контрагент";
            this.colContractorFrom.FieldName = "ContractorFrom";
            this.colContractorFrom.Name = "colContractorFrom";
            this.colContractorFrom.OptionsColumn.AllowEdit = false;
            this.colContractorFrom.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colContractorFrom.OptionsColumn.ReadOnly = true;
            this.colContractorFrom.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colContractorFrom.Visible = true;
            this.colContractorFrom.Width = 140;
            // 
            // colTypeStoreFrom
            // 
            this.colTypeStoreFrom.Caption = "Тип склада";
            this.colTypeStoreFrom.FieldName = "TypeStoreFrom";
            this.colTypeStoreFrom.Name = "colTypeStoreFrom";
            this.colTypeStoreFrom.OptionsColumn.AllowEdit = false;
            this.colTypeStoreFrom.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colTypeStoreFrom.OptionsColumn.ReadOnly = true;
            this.colTypeStoreFrom.Visible = true;
            this.colTypeStoreFrom.Width = 96;
            // 
            // colStoreFrom
            // 
            this.colStoreFrom.Caption = "Склад";
            this.colStoreFrom.FieldName = "StoreFrom";
            this.colStoreFrom.Name = "colStoreFrom";
            this.colStoreFrom.OptionsColumn.AllowEdit = false;
            this.colStoreFrom.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colStoreFrom.OptionsColumn.ReadOnly = true;
            this.colStoreFrom.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colStoreFrom.Visible = true;
            this.colStoreFrom.Width = 209;
            // 
            // bandTo
            // 
            this.bandTo.Caption = "Получатель";
            this.bandTo.Columns.Add(this.colContractorTo);
            this.bandTo.Columns.Add(this.colTypeStoreTo);
            this.bandTo.Columns.Add(this.colStoreTo);
            this.bandTo.Name = "bandTo";
            this.bandTo.VisibleIndex = 1;
            this.bandTo.Width = 415;
            // 
            // colContractorTo
            // 
            this.colContractorTo.Caption = "Контрагент";
            this.colContractorTo.FieldName = "ContractorTo";
            this.colContractorTo.Name = "colContractorTo";
            this.colContractorTo.OptionsColumn.AllowEdit = false;
            this.colContractorTo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colContractorTo.OptionsColumn.FixedWidth = true;
            this.colContractorTo.OptionsColumn.ReadOnly = true;
            this.colContractorTo.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colContractorTo.Visible = true;
            this.colContractorTo.Width = 150;
            // 
            // colTypeStoreTo
            // 
            this.colTypeStoreTo.Caption = "Тип склада";
            this.colTypeStoreTo.FieldName = "TypeStoreTo";
            this.colTypeStoreTo.Name = "colTypeStoreTo";
            this.colTypeStoreTo.OptionsColumn.AllowEdit = false;
            this.colTypeStoreTo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colTypeStoreTo.OptionsColumn.ReadOnly = true;
            this.colTypeStoreTo.Visible = true;
            this.colTypeStoreTo.Width = 79;
            // 
            // colStoreTo
            // 
            this.colStoreTo.Caption = "Склад";
            this.colStoreTo.FieldName = "StoreTo";
            this.colStoreTo.Name = "colStoreTo";
            this.colStoreTo.OptionsColumn.AllowEdit = false;
            this.colStoreTo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colStoreTo.OptionsColumn.ReadOnly = true;
            this.colStoreTo.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colStoreTo.Visible = true;
            this.colStoreTo.Width = 186;
            // 
            // bandGrants
            // 
            this.bandGrants.Caption = "Разрешить";
            this.bandGrants.Columns.Add(this.colGrants);
            this.bandGrants.Name = "bandGrants";
            this.bandGrants.VisibleIndex = 2;
            this.bandGrants.Width = 100;
            // 
            // colGrants
            // 
            this.colGrants.FieldName = "Grants";
            this.colGrants.Name = "colGrants";
            this.colGrants.OptionsColumn.AllowEdit = false;
            this.colGrants.OptionsColumn.AllowFocus = false;
            this.colGrants.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colGrants.OptionsColumn.FixedWidth = true;
            this.colGrants.OptionsColumn.ShowCaption = false;
            this.colGrants.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colGrants.Visible = true;
            this.colGrants.Width = 100;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,
            this.btnRemove,
            this.toolStripDropDownButton1,
            this.btnUp,
            this.btnDown});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1067, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(23, 22);
            this.btnAdd.Text = "Добавить правило";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(23, 22);
            this.btnEdit.Text = "Редактировать правило";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnRemove.Image")));
            this.btnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(23, 22);
            this.btnRemove.Text = "Удалить правила";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(138, 22);
            this.toolStripDropDownButton1.Text = "Групповые операции";
            this.toolStripDropDownButton1.Visible = false;
            // 
            // btnUp
            // 
            this.btnUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUp.Image = global::ralraRex.Client.Core.Properties.Resources.Up;
            this.btnUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(23, 22);
            this.btnUp.Text = "Повысить приоритет";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDown.Image = global::ralraRex.Client.Core.Properties.Resources.down;
            this.btnDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(23, 22);
            this.btnDown.Text = "Понизить приоритет";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // UCSysOptionLgotaMovings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.grid);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UCSysOptionLgotaMovings";
            this.Size = new System.Drawing.Size(1067, 572);
            this.Load += new System.EventHandler(this.UCSysOptionLgotaMovings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gridView;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colContractorFrom;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStoreFrom;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colContractorTo;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colGrants;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripButton btnRemove;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStoreTo;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandSender;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTypeStoreFrom;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandTo;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTypeStoreTo;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bandGrants;
        private System.Windows.Forms.ToolStripButton btnUp;
        private System.Windows.Forms.ToolStripButton btnDown;
    }
}
