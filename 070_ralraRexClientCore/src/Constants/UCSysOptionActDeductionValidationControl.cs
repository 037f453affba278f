/*
 * Builds the designer layout: two nested group boxes fill the control and hold a DevExpress grid.
 * The grid shows one card per row through a single-column card view, with one column per settings
 * flag, and is fed by a binding source. At runtime, loading an option replaces that source with a
 * one-item list.
 */
namespace ralraRex.Client.Core.Constants
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    partial class UCSysOptionActDeductionValidationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxKizZzed;
        private System.Windows.Forms.GroupBox groupBoxDestrucion;
        /// <summary>
        /// The binding source starts typed to ActDeductionValidationSettings so columns resolve by
        /// FieldName, and saving reads its first item.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceActDeductionValidationSettings;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Card.CardView cardView;
        private DevExpress.XtraGrid.Columns.GridColumn colDestrMethod;
        private DevExpress.XtraGrid.Columns.GridColumn colDestrActNum;
        private DevExpress.XtraGrid.Columns.GridColumn colDestrDate;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxKizZzed = new System.Windows.Forms.GroupBox();
            this.groupBoxDestrucion = new System.Windows.Forms.GroupBox();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.bindingSourceActDeductionValidationSettings = new System.Windows.Forms.BindingSource(this.components);
            this.cardView = new DevExpress.XtraGrid.Views.Card.CardView();
            this.colDestrMethod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDestrActNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDestrDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupBoxKizZzed.SuspendLayout();
            this.groupBoxDestrucion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceActDeductionValidationSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxKizZzed
            // 
            this.groupBoxKizZzed.Controls.Add(this.groupBoxDestrucion);
            this.groupBoxKizZzed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxKizZzed.Location = new System.Drawing.Point(0, 0);
            this.groupBoxKizZzed.Name = "groupBoxKizZzed";
            this.groupBoxKizZzed.Size = new System.Drawing.Size(377, 252);
            this.groupBoxKizZzed.TabIndex = 0;
            this.groupBoxKizZzed.TabStop = false;
            this.groupBoxKizZzed.Text = "Проверка маркированного товара";
            // 
            // groupBoxDestrucion
            // 
            this.groupBoxDestrucion.Controls.Add(this.gridControl);
            this.groupBoxDestrucion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDestrucion.Location = new System.Drawing.Point(3, 17);
            this.groupBoxDestrucion.Name = "groupBoxDestrucion";
            this.groupBoxDestrucion.Size = new System.Drawing.Size(371, 232);
            this.groupBoxDestrucion.TabIndex = 0;
            this.groupBoxDestrucion.TabStop = false;
            this.groupBoxDestrucion.Text = "Реквизиты для передачи на уничтожение";
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.bindingSourceActDeductionValidationSettings;
            this.gridControl.Dock = DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(3, 17);
            this.gridControl.MainView = this.cardView;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(365, 212);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardView});
            // 
            // bindingSourceActDeductionValidationSettings
            // 
            this.bindingSourceActDeductionValidationSettings.AllowNew = false;
            this.bindingSourceActDeductionValidationSettings.DataSource = typeof(ActDeductionValidationSettings);
            // 
            // cardView
            // 
            this.cardView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDestrMethod,
            this.colDestrActNum,
            this.colDestrDate});
            this.cardView.FocusedCardTopFieldIndex = 0;
            this.cardView.GridControl = this.gridControl;
            this.cardView.MaximumCardColumns = 1;
            this.cardView.Name = "cardView";
            this.cardView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.cardView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.cardView.OptionsBehavior.AllowExpandCollapse = false;
            this.cardView.OptionsBehavior.FieldAutoHeight = true;
            this.cardView.OptionsView.ShowCardCaption = false;
            this.cardView.OptionsView.ShowCardExpandButton = false;
            this.cardView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.cardView.OptionsView.ShowLines = false;
            this.cardView.OptionsView.ShowQuickCustomizeButton = false;
            this.cardView.PaintStyleName = "Office2003";
            this.cardView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            // 
            // colDestrMethod
            // 
            this.colDestrMethod.Caption = "Способ уничтожения";
            this.colDestrMethod.FieldName = "DestrMethod";
            this.colDestrMethod.Name = "colDestrMethod";
            this.colDestrMethod.Visible = true;
            this.colDestrMethod.VisibleIndex = 0;
            // 
            // colDestrActNum
            // 
            this.colDestrActNum.Caption = "№ акта уничтожения";
            this.colDestrActNum.FieldName = "DestrActNum";
            this.colDestrActNum.Name = "colDestrActNum";
            this.colDestrActNum.Visible = true;
            this.colDestrActNum.VisibleIndex = 1;
            // 
            // colDestrDate
            // 
            this.colDestrDate.Caption = "Дата акта уничтожения";
            this.colDestrDate.FieldName = "DestrDate";
            this.colDestrDate.Name = "colDestrDate";
            this.colDestrDate.Visible = true;
            this.colDestrDate.VisibleIndex = 2;
            // 
            // UCSysOptionActDeductionValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxKizZzed);
            this.Name = "UCSysOptionActDeductionValidationControl";
            this.Size = new System.Drawing.Size(377, 252);
            this.groupBoxKizZzed.ResumeLayout(false);
            this.groupBoxDestrucion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceActDeductionValidationSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
