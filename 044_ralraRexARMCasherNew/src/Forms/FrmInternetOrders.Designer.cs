namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmInternetOrders
    {
        private System.ComponentModel.IContainer components = null;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl gridInternetOrders;
        private System.Windows.Forms.Panel period;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabDetails;
        private System.Windows.Forms.TabPage tabPageRequestItems;
        private System.Windows.Forms.TabPage tabPageItems;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl gridRequestItems;
        private System.Windows.Forms.TabPage tabPageChequeItems;
        private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox txtSearch;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel4_;
        private ralraRex.ARMCommon.Controls.ARMLabel ArmLabel2_;
        private ralraRex.ARMCommon.Controls.ARMButton btnRefresh;
        private ralraRex.Controls.NewControls.ralraRexCheckEdit cbShowAll;
        private ralraRex.Controls.NewControls.ralraRexLabel lbShowAll;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl gridItems;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl gridChequeItems;
        private System.Windows.Forms.ComboBox cbSearchField;
        private ralraRex.MetaData.Client.UCPeriod datePeriod;
        private System.Windows.Forms.TabPage tabPageInvoiceItems;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl gridInvoiceItems;
        private ralraRex.Controls.NewControls.ralraRexCheckEdit cbDelivery;
        private ralraRex.Controls.NewControls.ralraRexLabel lbDelivery;
        private ralraRex.ARMCommon.Controls.ARMButton btnGetWithoutCodeForCourier;
        private ralraRex.ARMCommon.Controls.ARMButton btnGetCodeForCourier;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.period = new System.Windows.Forms.Panel();
            this.btnGetWithoutCodeForCourier = new ralraRex.ARMCommon.Controls.ARMButton();
            this.btnGetCodeForCourier = new ralraRex.ARMCommon.Controls.ARMButton();
            this.cbDelivery = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
            this.lbDelivery = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.datePeriod = new ralraRex.MetaData.Client.UCPeriod();
            this.cbSearchField = new System.Windows.Forms.ComboBox();
            this.cbShowAll = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
            this.lbShowAll = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.armLabel4_ = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.ArmLabel2_ = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.btnRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridInternetOrders = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.tabDetails = new System.Windows.Forms.TabControl();
            this.tabPageRequestItems = new System.Windows.Forms.TabPage();
            this.gridRequestItems = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.tabPageItems = new System.Windows.Forms.TabPage();
            this.gridItems = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.tabPageChequeItems = new System.Windows.Forms.TabPage();
            this.gridChequeItems = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.tabPageInvoiceItems = new System.Windows.Forms.TabPage();
            this.gridInvoiceItems = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.period.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabDetails.SuspendLayout();
            this.tabPageRequestItems.SuspendLayout();
            this.tabPageItems.SuspendLayout();
            this.tabPageChequeItems.SuspendLayout();
            this.tabPageInvoiceItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // period
            // 
            this.period.Controls.Add(this.btnGetWithoutCodeForCourier);
            this.period.Controls.Add(this.btnGetCodeForCourier);
            this.period.Controls.Add(this.cbDelivery);
            this.period.Controls.Add(this.lbDelivery);
            this.period.Controls.Add(this.datePeriod);
            this.period.Controls.Add(this.cbSearchField);
            this.period.Controls.Add(this.cbShowAll);
            this.period.Controls.Add(this.lbShowAll);
            this.period.Controls.Add(this.txtSearch);
            this.period.Controls.Add(this.armLabel4_);
            this.period.Controls.Add(this.ArmLabel2_);
            this.period.Controls.Add(this.btnRefresh);
            this.period.Dock = System.Windows.Forms.DockStyle.Top;
            this.period.Location = new System.Drawing.Point(0, 0);
            this.period.Name = "period";
            this.period.Size = new System.Drawing.Size(1184, 59);
            this.period.TabIndex = 1;
            // 
            // btnGetWithoutCodeForCourier
            // 
            this.btnGetWithoutCodeForCourier.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnGetWithoutCodeForCourier.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGetWithoutCodeForCourier.Location = new System.Drawing.Point(1025, 32);
            this.btnGetWithoutCodeForCourier.Name = "btnGetWithoutCodeForCourier";
            this.btnGetWithoutCodeForCourier.Size = new System.Drawing.Size(152, 24);
            this.btnGetWithoutCodeForCourier.TabIndex = 11;
            this.btnGetWithoutCodeForCourier.Text = "Получить без кода";
            this.btnGetWithoutCodeForCourier.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGetWithoutCodeForCourier.UseVisualStyleBackColor = true;
            // 
            // btnGetCodeForCourier
            // 
            this.btnGetCodeForCourier.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnGetCodeForCourier.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGetCodeForCourier.Location = new System.Drawing.Point(1025, 3);
            this.btnGetCodeForCourier.Name = "btnGetCodeForCourier";
            this.btnGetCodeForCourier.Size = new System.Drawing.Size(152, 24);
            this.btnGetCodeForCourier.TabIndex = 10;
            this.btnGetCodeForCourier.Text = "Код для курьера";
            this.btnGetCodeForCourier.UseVisualStyleBackColor = true;
            // 
            // cbDelivery
            // 
            this.cbDelivery.AutoSize = true;
            this.cbDelivery.DataMember = null;
            this.cbDelivery.Location = new System.Drawing.Point(1004, 38);
            this.cbDelivery.Name = "cbDelivery";
            this.cbDelivery.Size = new System.Drawing.Size(15, 14);
            this.cbDelivery.TabIndex = 9;
            this.cbDelivery.UseVisualStyleBackColor = true;
            this.cbDelivery.Value = false;
            this.cbDelivery.ValueRequired = false;
            // 
            // lbDelivery
            // 
            this.lbDelivery.AutoSize = true;
            this.lbDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbDelivery.Location = new System.Drawing.Point(898, 36);
            this.lbDelivery.Name = "lbDelivery";
            this.lbDelivery.Size = new System.Drawing.Size(100, 16);
            this.lbDelivery.TabIndex = 8;
            this.lbDelivery.Text = "С доставкой";
            // 
            // datePeriod
            // 
            this.datePeriod.DateFrom = new System.DateTime(2022, 1, 27, 15, 59, 50, 94);
            this.datePeriod.DateTo = new System.DateTime(2022, 1, 27, 15, 59, 50, 94);
            this.datePeriod.Location = new System.Drawing.Point(799, 5);
            this.datePeriod.Name = "datePeriod";
            this.datePeriod.Size = new System.Drawing.Size(222, 21);
            this.datePeriod.TabIndex = 7;
            // 
            // cbSearchField
            // 
            this.cbSearchField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSearchField.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbSearchField.FormattingEnabled = true;
            this.cbSearchField.Location = new System.Drawing.Point(60, 17);
            this.cbSearchField.Name = "cbSearchField";
            this.cbSearchField.Size = new System.Drawing.Size(230, 24);
            this.cbSearchField.TabIndex = 1;
            // 
            // cbShowAll
            // 
            this.cbShowAll.AutoSize = true;
            this.cbShowAll.DataMember = null;
            this.cbShowAll.Location = new System.Drawing.Point(867, 38);
            this.cbShowAll.Name = "cbShowAll";
            this.cbShowAll.Size = new System.Drawing.Size(15, 14);
            this.cbShowAll.TabIndex = 6;
            this.cbShowAll.UseVisualStyleBackColor = true;
            this.cbShowAll.Value = false;
            this.cbShowAll.ValueRequired = false;
            // 
            // lbShowAll
            // 
            this.lbShowAll.AutoSize = true;
            this.lbShowAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbShowAll.Location = new System.Drawing.Point(741, 36);
            this.lbShowAll.Name = "lbShowAll";
            this.lbShowAll.Size = new System.Drawing.Size(128, 16);
            this.lbShowAll.TabIndex = 0;
            this.lbShowAll.Text = "Показывать все";
            // 
            // txtSearch
            // 
            this.txtSearch.AutoValidating = true;
            this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.EAN13;
            this.txtSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSearch.Location = new System.Drawing.Point(296, 17);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = true;
            this.txtSearch.Size = new System.Drawing.Size(230, 22);
            this.txtSearch.TabIndex = 2;
            this.txtSearch.UseBarcodeValidation = false;
            // 
            // armLabel4_
            // 
            this.armLabel4_.AutoSize = true;
            this.armLabel4_.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel4_.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel4_.Location = new System.Drawing.Point(3, 20);
            this.armLabel4_.Name = "armLabel4_";
            this.armLabel4_.Size = new System.Drawing.Size(51, 16);
            this.armLabel4_.TabIndex = 0;
            this.armLabel4_.Text = "Поиск:";
            // 
            // ArmLabel2_
            // 
            this.ArmLabel2_.AutoSize = true;
            this.ArmLabel2_.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ArmLabel2_.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ArmLabel2_.Location = new System.Drawing.Point(741, 7);
            this.ArmLabel2_.Name = "ArmLabel2_";
            this.ArmLabel2_.Size = new System.Drawing.Size(61, 16);
            this.ArmLabel2_.TabIndex = 0;
            this.ArmLabel2_.Text = "Период:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnRefresh.Image = global::ralraRex.ARMCasherNew.Properties.Resources.mn16_refresh;
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.Location = new System.Drawing.Point(532, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(130, 47);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "Обновить (F5)";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 59);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.gridInternetOrders);
            this.splitContainer1.Panel2.Controls.Add(this.tabDetails);
            this.splitContainer1.Size = new System.Drawing.Size(1184, 479);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 2;
            // 
            // gridInternetOrders
            // 
            this.gridInternetOrders.ApplyMarginSortByDefault = false;
            this.gridInternetOrders.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridInternetOrders.DataSource = null;
            this.gridInternetOrders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridInternetOrders.DoNotUseCustomRowHeader = true;
            this.gridInternetOrders.Location = new System.Drawing.Point(0, 0);
            this.gridInternetOrders.Mnemocode = "INTERNET_ORDER";
            this.gridInternetOrders.Name = "gridInternetOrders";
            this.gridInternetOrders.ObjectList = null;
            this.gridInternetOrders.SearchingEnabled = false;
            this.gridInternetOrders.Size = new System.Drawing.Size(1184, 250);
            this.gridInternetOrders.SupportsSorting = true;
            this.gridInternetOrders.TabIndex = 7;
            // 
            // tabDetails
            // 
            this.tabDetails.Controls.Add(this.tabPageRequestItems);
            this.tabDetails.Controls.Add(this.tabPageItems);
            this.tabDetails.Controls.Add(this.tabPageChequeItems);
            this.tabDetails.Controls.Add(this.tabPageInvoiceItems);
            this.tabDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tabDetails.Location = new System.Drawing.Point(0, 0);
            this.tabDetails.Name = "tabDetails";
            this.tabDetails.SelectedIndex = 0;
            this.tabDetails.Size = new System.Drawing.Size(1184, 225);
            this.tabDetails.TabIndex = 8;
            // 
            // tabPageRequestItems
            // 
            this.tabPageRequestItems.Controls.Add(this.gridRequestItems);
            this.tabPageRequestItems.Location = new System.Drawing.Point(4, 25);
            this.tabPageRequestItems.Name = "tabPageRequestItems";
            this.tabPageRequestItems.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRequestItems.Size = new System.Drawing.Size(1176, 196);
            this.tabPageRequestItems.TabIndex = 0;
            this.tabPageRequestItems.Text = "Заявка на заказ";
            this.tabPageRequestItems.UseVisualStyleBackColor = true;
            // 
            // gridRequestItems
            // 
            this.gridRequestItems.ApplyMarginSortByDefault = false;
            this.gridRequestItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridRequestItems.DataSource = null;
            this.gridRequestItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRequestItems.DoNotUseCustomRowHeader = true;
            this.gridRequestItems.Location = new System.Drawing.Point(3, 3);
            this.gridRequestItems.Mnemocode = "INTERNET_ORDER_REQUEST_ITEM";
            this.gridRequestItems.Name = "gridRequestItems";
            this.gridRequestItems.ObjectList = null;
            this.gridRequestItems.SearchingEnabled = false;
            this.gridRequestItems.Size = new System.Drawing.Size(1170, 190);
            this.gridRequestItems.SupportsSorting = true;
            this.gridRequestItems.TabIndex = 9;
            // 
            // tabPageItems
            // 
            this.tabPageItems.Controls.Add(this.gridItems);
            this.tabPageItems.Location = new System.Drawing.Point(4, 25);
            this.tabPageItems.Name = "tabPageItems";
            this.tabPageItems.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageItems.Size = new System.Drawing.Size(1176, 196);
            this.tabPageItems.TabIndex = 1;
            this.tabPageItems.Text = "Строки документа";
            this.tabPageItems.UseVisualStyleBackColor = true;
            // 
            // gridItems
            // 
            this.gridItems.ApplyMarginSortByDefault = false;
            this.gridItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridItems.DataSource = null;
            this.gridItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridItems.DoNotUseCustomRowHeader = true;
            this.gridItems.Location = new System.Drawing.Point(3, 3);
            this.gridItems.Mnemocode = "INTERNET_ORDER_ITEM";
            this.gridItems.Name = "gridItems";
            this.gridItems.ObjectList = null;
            this.gridItems.SearchingEnabled = false;
            this.gridItems.Size = new System.Drawing.Size(1170, 190);
            this.gridItems.SupportsSorting = true;
            this.gridItems.TabIndex = 10;
            // 
            // tabPageChequeItems
            // 
            this.tabPageChequeItems.Controls.Add(this.gridChequeItems);
            this.tabPageChequeItems.Location = new System.Drawing.Point(4, 25);
            this.tabPageChequeItems.Name = "tabPageChequeItems";
            this.tabPageChequeItems.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageChequeItems.Size = new System.Drawing.Size(1176, 196);
            this.tabPageChequeItems.TabIndex = 2;
            this.tabPageChequeItems.Text = "Строки чека";
            this.tabPageChequeItems.UseVisualStyleBackColor = true;
            // 
            // gridChequeItems
            // 
            this.gridChequeItems.ApplyMarginSortByDefault = false;
            this.gridChequeItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridChequeItems.DataSource = null;
            this.gridChequeItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChequeItems.DoNotUseCustomRowHeader = true;
            this.gridChequeItems.Location = new System.Drawing.Point(3, 3);
            this.gridChequeItems.Mnemocode = "INTERNET_ORDER_CHEQUE_ITEM";
            this.gridChequeItems.Name = "gridChequeItems";
            this.gridChequeItems.ObjectList = null;
            this.gridChequeItems.SearchingEnabled = false;
            this.gridChequeItems.Size = new System.Drawing.Size(1170, 190);
            this.gridChequeItems.SupportsSorting = true;
            this.gridChequeItems.TabIndex = 11;
            // 
            // tabPageInvoiceItems
            // 
            this.tabPageInvoiceItems.Controls.Add(this.gridInvoiceItems);
            this.tabPageInvoiceItems.Location = new System.Drawing.Point(4, 25);
            this.tabPageInvoiceItems.Name = "tabPageInvoiceItems";
            this.tabPageInvoiceItems.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInvoiceItems.Size = new System.Drawing.Size(1176, 196);
            this.tabPageInvoiceItems.TabIndex = 3;
            this.tabPageInvoiceItems.Text = "Строки ПН";
            this.tabPageInvoiceItems.UseVisualStyleBackColor = true;
            // 
            // gridInvoiceItems
            // 
            this.gridInvoiceItems.ApplyMarginSortByDefault = false;
            this.gridInvoiceItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridInvoiceItems.DataSource = null;
            this.gridInvoiceItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridInvoiceItems.DoNotUseCustomRowHeader = true;
            this.gridInvoiceItems.Location = new System.Drawing.Point(3, 3);
            this.gridInvoiceItems.Margin = new System.Windows.Forms.Padding(4);
            this.gridInvoiceItems.Mnemocode = "INTERNET_ORDER_INVOICE_ITEM";
            this.gridInvoiceItems.Name = "gridInvoiceItems";
            this.gridInvoiceItems.ObjectList = null;
            this.gridInvoiceItems.SearchingEnabled = false;
            this.gridInvoiceItems.Size = new System.Drawing.Size(1170, 190);
            this.gridInvoiceItems.SupportsSorting = true;
            this.gridInvoiceItems.TabIndex = 12;
            // 
            // FrmInternetOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 581);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.period);
            this.Name = "FrmInternetOrders";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Интернет-заказы";
            this.Controls.SetChildIndex(this.period, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.period.ResumeLayout(false);
            this.period.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabDetails.ResumeLayout(false);
            this.tabPageRequestItems.ResumeLayout(false);
            this.tabPageItems.ResumeLayout(false);
            this.tabPageChequeItems.ResumeLayout(false);
            this.tabPageInvoiceItems.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
