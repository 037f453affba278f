namespace ralraRex.Client.Core.SysMessages
{
    partial class SysMessagesForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.pLinqInstantFeedbackSource1 = new DevExpress.Data.PLinq.PLinqInstantFeedbackSource();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSortOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.xtraScrollableControlValues = new DevExpress.XtraEditors.XtraScrollableControl();
            this.groupBox2 = new DevExpress.XtraEditors.GroupControl();
            this.memoEditDescription = new DevExpress.XtraEditors.MemoEdit();
            this.checkForReplication = new DevExpress.XtraEditors.CheckEdit();
            this.spVerticalMain = new System.Windows.Forms.SplitContainer();
            this.panelControlCheckForReplication = new DevExpress.XtraEditors.PanelControl();
            this.bDefaultValue = new DevExpress.XtraEditors.SimpleButton();
            this.bShowMessage = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkForReplication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spVerticalMain)).BeginInit();
            this.spVerticalMain.Panel1.SuspendLayout();
            this.spVerticalMain.Panel2.SuspendLayout();
            this.spVerticalMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCheckForReplication)).BeginInit();
            this.panelControlCheckForReplication.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.pLinqInstantFeedbackSource1;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
            this.gridControl.Size = new System.Drawing.Size(272, 537);
            this.gridControl.TabIndex = 4;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // pLinqInstantFeedbackSource1
            // 
            this.pLinqInstantFeedbackSource1.DefaultSorting = "NAME ASC";
            this.pLinqInstantFeedbackSource1.DesignTimeElementType = typeof(ralraRex.Client.Core.Constants.Constant);
            // 
            // gridView
            // 
            this.gridView.Appearance.GroupRow.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.gridView.Appearance.GroupRow.Options.UseFont = true;
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSortOrder,
            this.colNAME});
            this.gridView.GridControl = this.gridControl;
            this.gridView.GroupCount = 1;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowColumnResizing = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsEditForm.ShowOnF2Key = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsEditForm.ShowUpdateCancelPanel = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsFind.AlwaysVisible = true;
            this.gridView.OptionsFind.FindFilterColumns = "NAME";
            this.gridView.OptionsFind.ShowCloseButton = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridView.OptionsMenu.ShowSplitItem = false;
            this.gridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridView.OptionsSelection.InvertSelection = true;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView.OptionsView.RowAutoHeight = true;
            this.gridView.OptionsView.ShowColumnHeaders = false;
            this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSortOrder, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colNAME, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridView_RowClick);
            this.gridView.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridView_CustomDrawGroupRow);
            this.gridView.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gridView_FocusedRowObjectChanged);
            this.gridView.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gridView_BeforeLeaveRow);
            this.gridView.ColumnFilterChanged += new System.EventHandler(this.gridView_ColumnFilterChanged);
            // 
            // colSortOrder
            // 
            this.colSortOrder.FieldName = "SORT_ORDER";
            this.colSortOrder.Name = "colSortOrder";
            this.colSortOrder.OptionsFilter.AllowAutoFilter = false;
            this.colSortOrder.OptionsFilter.AllowFilter = false;
            this.colSortOrder.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colSortOrder.Visible = true;
            this.colSortOrder.VisibleIndex = 0;
            // 
            // colNAME
            // 
            this.colNAME.AppearanceCell.Options.UseTextOptions = true;
            this.colNAME.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colNAME.Caption = "Наименование";
            this.colNAME.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colNAME.FieldName = "NAME";
            this.colNAME.Name = "colNAME";
            this.colNAME.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colNAME.Visible = true;
            this.colNAME.VisibleIndex = 0;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.AcceptsReturn = false;
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            this.repositoryItemMemoEdit1.ReadOnly = true;
            this.repositoryItemMemoEdit1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.xtraScrollableControlValues);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 142);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(483, 395);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.Text = "Значение:";
            // 
            // xtraScrollableControlValues
            // 
            this.xtraScrollableControlValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControlValues.Location = new System.Drawing.Point(2, 20);
            this.xtraScrollableControlValues.Name = "xtraScrollableControlValues";
            this.xtraScrollableControlValues.Size = new System.Drawing.Size(479, 373);
            this.xtraScrollableControlValues.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.memoEditDescription);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(483, 111);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.Text = "Описание:";
            // 
            // memoEditDescription
            // 
            this.memoEditDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEditDescription.Location = new System.Drawing.Point(2, 20);
            this.memoEditDescription.Name = "memoEditDescription";
            this.memoEditDescription.Properties.AcceptsReturn = false;
            this.memoEditDescription.Properties.ReadOnly = true;
            this.memoEditDescription.Size = new System.Drawing.Size(479, 89);
            this.memoEditDescription.TabIndex = 2;
            // 
            // checkForReplication
            // 
            this.checkForReplication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkForReplication.Location = new System.Drawing.Point(14, 6);
            this.checkForReplication.Name = "checkForReplication";
            this.checkForReplication.Properties.Caption = "Участвует в репликации";
            this.checkForReplication.Size = new System.Drawing.Size(152, 19);
            this.checkForReplication.TabIndex = 1;
            // 
            // spVerticalMain
            // 
            this.spVerticalMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spVerticalMain.Location = new System.Drawing.Point(0, 0);
            this.spVerticalMain.Name = "spVerticalMain";
            // 
            // spVerticalMain.Panel1
            // 
            this.spVerticalMain.Panel1.Controls.Add(this.gridControl);
            // 
            // spVerticalMain.Panel2
            // 
            this.spVerticalMain.Panel2.Controls.Add(this.groupBox1);
            this.spVerticalMain.Panel2.Controls.Add(this.panelControlCheckForReplication);
            this.spVerticalMain.Panel2.Controls.Add(this.groupBox2);
            this.spVerticalMain.Size = new System.Drawing.Size(759, 537);
            this.spVerticalMain.SplitterDistance = 272;
            this.spVerticalMain.TabIndex = 4;
            // 
            // panelControlCheckForReplication
            // 
            this.panelControlCheckForReplication.Controls.Add(this.bShowMessage);
            this.panelControlCheckForReplication.Controls.Add(this.bDefaultValue);
            this.panelControlCheckForReplication.Controls.Add(this.checkForReplication);
            this.panelControlCheckForReplication.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlCheckForReplication.Location = new System.Drawing.Point(0, 111);
            this.panelControlCheckForReplication.Name = "panelControlCheckForReplication";
            this.panelControlCheckForReplication.Size = new System.Drawing.Size(483, 31);
            this.panelControlCheckForReplication.TabIndex = 4;
            // 
            // bDefaultValue
            // 
            this.bDefaultValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDefaultValue.AutoSize = true;
            this.bDefaultValue.Location = new System.Drawing.Point(330, 5);
            this.bDefaultValue.Name = "bDefaultValue";
            this.bDefaultValue.Size = new System.Drawing.Size(141, 22);
            this.bDefaultValue.TabIndex = 2;
            this.bDefaultValue.Text = "Значение \"По умолчанию\"";
            this.bDefaultValue.Click += new System.EventHandler(this.bDefaultValue_Click);
            // 
            // bShowMessage
            // 
            this.bShowMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bShowMessage.AutoSize = true;
            this.bShowMessage.Location = new System.Drawing.Point(267, 5);
            this.bShowMessage.Name = "bShowMessage";
            this.bShowMessage.Size = new System.Drawing.Size(57, 22);
            this.bShowMessage.TabIndex = 3;
            this.bShowMessage.Text = "Показать";
            this.bShowMessage.Click += new System.EventHandler(this.bShowMessage_Click);
            // 
            // SysMessagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(759, 537);
            this.Controls.Add(this.spVerticalMain);
            this.MinimumSize = new System.Drawing.Size(556, 456);
            this.Name = "SysMessagesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Системные сообщения";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SysMessagesForm_FormClosing);
            this.Load += new System.EventHandler(this.SysMessagesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkForReplication.Properties)).EndInit();
            this.spVerticalMain.Panel1.ResumeLayout(false);
            this.spVerticalMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spVerticalMain)).EndInit();
            this.spVerticalMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCheckForReplication)).EndInit();
            this.panelControlCheckForReplication.ResumeLayout(false);
            this.panelControlCheckForReplication.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colSortOrder;
        private DevExpress.XtraGrid.Columns.GridColumn colNAME;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        private DevExpress.XtraEditors.GroupControl groupBox2;
        private DevExpress.XtraEditors.CheckEdit checkForReplication;
        private System.Windows.Forms.SplitContainer spVerticalMain;
        private DevExpress.XtraEditors.MemoEdit memoEditDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.Data.PLinq.PLinqInstantFeedbackSource pLinqInstantFeedbackSource1;
        private DevExpress.XtraEditors.PanelControl panelControlCheckForReplication;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlValues;
        private DevExpress.XtraEditors.SimpleButton bDefaultValue;
        private DevExpress.XtraEditors.SimpleButton bShowMessage;
    }
}
