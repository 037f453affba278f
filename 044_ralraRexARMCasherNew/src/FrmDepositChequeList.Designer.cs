namespace ralraRex.ARMCasherNew
{
    partial class FrmDepositChequeList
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.armLabel4_ = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.ArmLabel2_ = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.btnRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
            this.topPanel = new System.Windows.Forms.Panel();
            this.checkBoxInfiniteReserve = new System.Windows.Forms.CheckBox();
            this.ucSmartPeriod = new ralraRex.MetaData.Controls.UCSmartPeriod();
            this.FilterTypeBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.armGroupBox1 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grdMaster = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.grdDetail = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.armLabel2 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.topPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.armGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.AutoValidating = true;
            this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.Code128;
            this.txtSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSearch.Location = new System.Drawing.Point(79, 12);
            this.txtSearch.Margin = new System.Windows.Forms.Padding(4);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = true;
            this.txtSearch.Size = new System.Drawing.Size(294, 26);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.UseBarcodeValidation = false;
            // 
            // armLabel4_
            // 
            this.armLabel4_.AutoSize = true;
            this.armLabel4_.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel4_.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel4_.Location = new System.Drawing.Point(8, 15);
            this.armLabel4_.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.armLabel4_.Name = "armLabel4_";
            this.armLabel4_.Size = new System.Drawing.Size(65, 19);
            this.armLabel4_.TabIndex = 23;
            this.armLabel4_.Text = "Поиск:";
            // 
            // ArmLabel2_
            // 
            this.ArmLabel2_.AutoSize = true;
            this.ArmLabel2_.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ArmLabel2_.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ArmLabel2_.Location = new System.Drawing.Point(753, 16);
            this.ArmLabel2_.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ArmLabel2_.Name = "ArmLabel2_";
            this.ArmLabel2_.Size = new System.Drawing.Size(65, 19);
            this.ArmLabel2_.TabIndex = 24;
            this.ArmLabel2_.Text = "Поиск:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnRefresh.Image = global::ralraRex.ARMCasherNew.Properties.Resources.mn16_refresh;
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.Location = new System.Drawing.Point(585, 11);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(164, 30);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Обновить (F5)";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.UseVisualStyleBackColor = true;
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.checkBoxInfiniteReserve);
            this.topPanel.Controls.Add(this.ucSmartPeriod);
            this.topPanel.Controls.Add(this.FilterTypeBox);
            this.topPanel.Controls.Add(this.txtSearch);
            this.topPanel.Controls.Add(this.armLabel4_);
            this.topPanel.Controls.Add(this.ArmLabel2_);
            this.topPanel.Controls.Add(this.btnRefresh);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Margin = new System.Windows.Forms.Padding(4);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(1189, 48);
            this.topPanel.TabIndex = 28;
            // 
            // checkBoxInfiniteReserve
            // 
            this.checkBoxInfiniteReserve.Location = new System.Drawing.Point(1091, 5);
            this.checkBoxInfiniteReserve.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxInfiniteReserve.Name = "checkBoxInfiniteReserve";
            this.checkBoxInfiniteReserve.Size = new System.Drawing.Size(95, 43);
            this.checkBoxInfiniteReserve.TabIndex = 4;
            this.checkBoxInfiniteReserve.Text = "Неогр.\r\nрезерв";
            this.checkBoxInfiniteReserve.UseVisualStyleBackColor = true;
            this.checkBoxInfiniteReserve.CheckedChanged += new System.EventHandler(this.Filter_ValueChanged);
            // 
            // ucSmartPeriod
            // 
            this.ucSmartPeriod.Bold = true;
            this.ucSmartPeriod.Location = new System.Drawing.Point(823, 14);
            this.ucSmartPeriod.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ucSmartPeriod.MaxDateToIsDateTimeNowDisabled = false;
            this.ucSmartPeriod.Name = "ucSmartPeriod";
            this.ucSmartPeriod.SettingsDisabled = true;
            this.ucSmartPeriod.Size = new System.Drawing.Size(263, 26);
            this.ucSmartPeriod.TabIndex = 3;
            // 
            // FilterTypeBox
            // 
            this.FilterTypeBox.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FilterTypeBox.FormattingEnabled = true;
            this.FilterTypeBox.Location = new System.Drawing.Point(377, 12);
            this.FilterTypeBox.Margin = new System.Windows.Forms.Padding(4);
            this.FilterTypeBox.Name = "FilterTypeBox";
            this.FilterTypeBox.Size = new System.Drawing.Size(203, 27);
            this.FilterTypeBox.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.armGroupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1189, 597);
            this.panel1.TabIndex = 20;
            // 
            // armGroupBox1
            // 
            this.armGroupBox1.Controls.Add(this.splitContainer1);
            this.armGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.armGroupBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.armGroupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.armGroupBox1.Name = "armGroupBox1";
            this.armGroupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.armGroupBox1.Size = new System.Drawing.Size(1189, 597);
            this.armGroupBox1.TabIndex = 7;
            this.armGroupBox1.TabStop = false;
            this.armGroupBox1.Text = "Отложенные чеки";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(4, 23);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grdMaster);
            this.splitContainer1.Panel1.Controls.Add(this.armLabel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grdDetail);
            this.splitContainer1.Panel2.Controls.Add(this.armLabel2);
            this.splitContainer1.Size = new System.Drawing.Size(1181, 570);
            this.splitContainer1.SplitterDistance = 299;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 2;
            this.splitContainer1.TabStop = false;
            // 
            // grdMaster
            // 
            this.grdMaster.ApplyMarginSortByDefault = false;
            this.grdMaster.BackColor = System.Drawing.SystemColors.Control;
            this.grdMaster.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdMaster.DataSource = null;
            this.grdMaster.Disabled = false;
            this.grdMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMaster.DoNotUseCustomRowHeader = true;
            this.grdMaster.Location = new System.Drawing.Point(0, 19);
            this.grdMaster.Margin = new System.Windows.Forms.Padding(5);
            this.grdMaster.Mnemocode = "CHEQUE_DEPOSITED";
            this.grdMaster.Name = "grdMaster";
            this.grdMaster.ObjectList = null;
            this.grdMaster.SearchingEnabled = false;
            this.grdMaster.Size = new System.Drawing.Size(1181, 280);
            this.grdMaster.SupportsSorting = true;
            this.grdMaster.TabIndex = 0;
            this.grdMaster.TabStop = false;
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(0, 0);
            this.armLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(55, 19);
            this.armLabel1.TabIndex = 0;
            this.armLabel1.Text = "Чеки:";
            // 
            // grdDetail
            // 
            this.grdDetail.ApplyMarginSortByDefault = false;
            this.grdDetail.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.grdDetail.DataSource = null;
            this.grdDetail.Disabled = false;
            this.grdDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDetail.DoNotUseCustomRowHeader = true;
            this.grdDetail.Location = new System.Drawing.Point(0, 19);
            this.grdDetail.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.grdDetail.Mnemocode = "CHEQUE_ITEM";
            this.grdDetail.Name = "grdDetail";
            this.grdDetail.ObjectList = null;
            this.grdDetail.SearchingEnabled = false;
            this.grdDetail.Size = new System.Drawing.Size(1181, 246);
            this.grdDetail.SupportsSorting = true;
            this.grdDetail.TabIndex = 0;
            this.grdDetail.TabStop = false;
            // 
            // armLabel2
            // 
            this.armLabel2.AutoSize = true;
            this.armLabel2.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.armLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel2.Location = new System.Drawing.Point(0, 0);
            this.armLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.armLabel2.Name = "armLabel2";
            this.armLabel2.Size = new System.Drawing.Size(127, 19);
            this.armLabel2.TabIndex = 0;
            this.armLabel2.Text = "Позиции чека:";
            // 
            // FrmDepositChequeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1189, 705);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.topPanel);
            this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(847, 580);
            this.Name = "FrmDepositChequeList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Отложенные чеки";
            this.Controls.SetChildIndex(this.topPanel, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.armGroupBox1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox txtSearch;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel4_;
        private ralraRex.ARMCommon.Controls.ARMLabel ArmLabel2_;
        private ralraRex.ARMCommon.Controls.ARMButton btnRefresh;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        protected ralraRex.ARMCommon.Controls.ARMLabel armLabel1;
        protected ralraRex.ARMCommon.Controls.ARMLabel armLabel2;
        public ralraRex.ARMCommon.Controls.ARMGroupBox armGroupBox1;
        private Controls.ARMTableEditorControl grdMaster;
        private Controls.ARMTableEditorControl grdDetail;
        private System.Windows.Forms.ComboBox FilterTypeBox;
        private MetaData.Controls.UCSmartPeriod ucSmartPeriod;
        private System.Windows.Forms.CheckBox checkBoxInfiniteReserve;
    }
}
