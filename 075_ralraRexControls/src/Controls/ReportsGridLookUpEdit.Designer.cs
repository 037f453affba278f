namespace ralraRex.Controls.Controls
{
    partial class ReportsGridLookUpEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.gridLookUpEditReports = new DevExpress.XtraEditors.GridLookUpEdit();
            this.metaExternReportSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewReports = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFriendlyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateModified = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSource = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEditReports.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.metaExternReportSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewReports)).BeginInit();
            this.SuspendLayout();
            // 
            // gridLookUpEditReports
            // 
            this.gridLookUpEditReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLookUpEditReports.Location = new System.Drawing.Point(0, 0);
            this.gridLookUpEditReports.Name = "gridLookUpEditReports";
            this.gridLookUpEditReports.Properties.ActionButtonIndex = 1;
            this.gridLookUpEditReports.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.gridLookUpEditReports.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this.gridLookUpEditReports.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "Очистить", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Очистить", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.OpenHyperlink)});
            this.gridLookUpEditReports.Properties.DataSource = this.metaExternReportSettingsBindingSource;
            this.gridLookUpEditReports.Properties.DisplayMember = "FriendlyName";
            this.gridLookUpEditReports.Properties.KeyMember = "IdMetaReport";
            this.gridLookUpEditReports.Properties.PopupView = this.gridViewReports;
            this.gridLookUpEditReports.Properties.PopupWidthMode = DevExpress.XtraEditors.PopupWidthMode.ContentWidth;
            this.gridLookUpEditReports.Properties.ShowPopupShadow = false;
            this.gridLookUpEditReports.Properties.ValueMember = "IdMetaReport";
            this.gridLookUpEditReports.Size = new System.Drawing.Size(270, 20);
            this.gridLookUpEditReports.TabIndex = 1;
            this.gridLookUpEditReports.BeforePopup += new System.EventHandler(this.gridLookUpEditReports_BeforePopup);
            this.gridLookUpEditReports.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.gridLookUpEditReports_ButtonClick);
            // 
            // metaExternReportSettingsBindingSource
            // 
            this.metaExternReportSettingsBindingSource.AllowNew = false;
            this.metaExternReportSettingsBindingSource.DataSource = typeof(ralraRex.MetaData.MetaExternReportSettings);
            // 
            // gridViewReports
            // 
            this.gridViewReports.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFriendlyName,
            this.colSource,
            this.colVersion,
            this.colDateModified});
            this.gridViewReports.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewReports.Name = "gridViewReports";
            this.gridViewReports.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewReports.OptionsView.ShowGroupPanel = false;
            // 
            // colFriendlyName
            // 
            this.colFriendlyName.Caption = "Название";
            this.colFriendlyName.FieldName = "FriendlyName";
            this.colFriendlyName.Name = "colFriendlyName";
            this.colFriendlyName.OptionsColumn.ReadOnly = true;
            this.colFriendlyName.Visible = true;
            this.colFriendlyName.VisibleIndex = 0;
            // 
            // colVersion
            // 
            this.colVersion.Caption = "Версия";
            this.colVersion.FieldName = "Version";
            this.colVersion.Name = "colVersion";
            this.colVersion.OptionsColumn.ReadOnly = true;
            this.colVersion.Visible = true;
            this.colVersion.VisibleIndex = 2;
            // 
            // colDateModified
            // 
            this.colDateModified.Caption = "Дата обновления";
            this.colDateModified.FieldName = "DateModified";
            this.colDateModified.Name = "colDateModified";
            this.colDateModified.OptionsColumn.ReadOnly = true;
            this.colDateModified.Visible = true;
            this.colDateModified.VisibleIndex = 3;
            // 
            // colSource
            // 
            this.colSource.Caption = "Название библиотеки";
            this.colSource.FieldName = "Source";
            this.colSource.Name = "colSource";
            this.colSource.Visible = true;
            this.colSource.VisibleIndex = 1;
            // 
            // ReportsGridLookUpEdit
            // 
            this.Controls.Add(this.gridLookUpEditReports);
            this.Name = "ReportsGridLookUpEdit";
            this.Size = new System.Drawing.Size(270, 20);
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEditReports.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.metaExternReportSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewReports)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GridLookUpEdit gridLookUpEditReports;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewReports;
        private System.Windows.Forms.BindingSource metaExternReportSettingsBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colFriendlyName;
        private DevExpress.XtraGrid.Columns.GridColumn colVersion;
        private DevExpress.XtraGrid.Columns.GridColumn colDateModified;
        private DevExpress.XtraGrid.Columns.GridColumn colSource;
    }
}
