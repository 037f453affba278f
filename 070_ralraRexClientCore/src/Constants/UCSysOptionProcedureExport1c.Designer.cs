using ralraRex.MetaData.ExternReport;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionProcedureExport1c
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GridLookUpEdit gridLookUpEditReports;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewReports;
        private BindingSource metaExternReportSettingsBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colFriendlyName;
        private DevExpress.XtraGrid.Columns.GridColumn colVersion;
        private DevExpress.XtraGrid.Columns.GridColumn colDateModified;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDefault;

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
            this.gridLookUpEditReports = new DevExpress.XtraEditors.GridLookUpEdit();
            this.metaExternReportSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewReports = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFriendlyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateModified = new DevExpress.XtraGrid.Columns.GridColumn();
            this.simpleButtonDefault = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEditReports.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.metaExternReportSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewReports)).BeginInit();
            this.SuspendLayout();
            // 
            // gridLookUpEditReports
            // 
            this.gridLookUpEditReports.Location = new System.Drawing.Point(0, 3);
            this.gridLookUpEditReports.Name = "gridLookUpEditReports";
            this.gridLookUpEditReports.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.gridLookUpEditReports.Properties.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this.gridLookUpEditReports.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.gridLookUpEditReports.Properties.DataSource = this.metaExternReportSettingsBindingSource;
            this.gridLookUpEditReports.Properties.DisplayMember = "FriendlyName";
            this.gridLookUpEditReports.Properties.KeyMember = "IdMetaReportGlobal";
            this.gridLookUpEditReports.Properties.PopupView = this.gridViewReports;
            this.gridLookUpEditReports.Properties.ValueMember = "IdMetaReportGlobal";
            this.gridLookUpEditReports.Size = new System.Drawing.Size(485, 20);
            this.gridLookUpEditReports.TabIndex = 1;
            this.gridLookUpEditReports.BeforePopup += new System.EventHandler(this.gridLookUpEditReports_BeforePopup);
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
            this.colVersion.VisibleIndex = 1;
            // 
            // colDateModified
            // 
            this.colDateModified.Caption = "Дата обновления";
            this.colDateModified.FieldName = "DateModified";
            this.colDateModified.Name = "colDateModified";
            this.colDateModified.OptionsColumn.ReadOnly = true;
            this.colDateModified.Visible = true;
            this.colDateModified.VisibleIndex = 2;
            // 
            // simpleButtonDefault
            // 
            this.simpleButtonDefault.Location = new System.Drawing.Point(3, 29);
            this.simpleButtonDefault.Name = "simpleButtonDefault";
            this.simpleButtonDefault.Size = new System.Drawing.Size(151, 23);
            this.simpleButtonDefault.TabIndex = 2;
            this.simpleButtonDefault.Text = "Процедура по-умолчанию";
            this.simpleButtonDefault.Click += new System.EventHandler(this.simpleButtonDefault_Click);
            // 
            // UCSysOptionProcedureExport1c
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.simpleButtonDefault);
            this.Controls.Add(this.gridLookUpEditReports);
            this.Name = "UCSysOptionProcedureExport1c";
            this.Size = new System.Drawing.Size(488, 106);
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEditReports.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.metaExternReportSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewReports)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
