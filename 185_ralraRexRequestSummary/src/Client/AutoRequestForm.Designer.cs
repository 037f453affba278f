namespace ralraRex.Request.Summary.Client
{
    partial class AutoRequestForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dicPeriods = new ralraRex.Request.Calculation.Client.Controls.DateIntervalControl();
            this.chkNewRequestSummary = new System.Windows.Forms.CheckBox();
            this.chkNewRequest = new System.Windows.Forms.CheckBox();
            this.chkExportRequestSummary = new System.Windows.Forms.CheckBox();
            this.beStore = new ralraRex.CommonEx.Controls.StoreContractor();
            this.mpsTemplates = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.mpdscExportRequestAccessPoint = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkUseRequestStores = new System.Windows.Forms.CheckBox();
            this.chbGroup = new System.Windows.Forms.CheckBox();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(257, 3);
            this.bOK.TabIndex = 3;
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(332, 3);
            this.bCancel.TabIndex = 4;
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(182, 3);
            this.bSave.TabIndex = 2;
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 402);
            this.pBottom.Size = new System.Drawing.Size(410, 29);
            this.pBottom.TabIndex = 10;
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(14, 3);
            this.bPrev.TabIndex = 0;
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(98, 3);
            this.bNext.TabIndex = 1;
            // 
            // dicPeriods
            // 
            this.dicPeriods.DateFr1 = new System.DateTime(((long)(0)));
            this.dicPeriods.DateFr2 = new System.DateTime(((long)(0)));
            this.dicPeriods.DateFr3 = new System.DateTime(((long)(0)));
            this.dicPeriods.DateTo1 = new System.DateTime(((long)(0)));
            this.dicPeriods.DateTo2 = new System.DateTime(((long)(0)));
            this.dicPeriods.DateTo3 = new System.DateTime(((long)(0)));
            this.dicPeriods.Location = new System.Drawing.Point(12, 141);
            this.dicPeriods.MaximumSize = new System.Drawing.Size(235, 75);
            this.dicPeriods.MinimumSize = new System.Drawing.Size(235, 75);
            this.dicPeriods.Name = "dicPeriods";
            this.dicPeriods.Size = new System.Drawing.Size(235, 75);
            this.dicPeriods.TabIndex = 2;
            // 
            // chkNewRequestSummary
            // 
            this.chkNewRequestSummary.AutoSize = true;
            this.chkNewRequestSummary.Location = new System.Drawing.Point(12, 245);
            this.chkNewRequestSummary.Name = "chkNewRequestSummary";
            this.chkNewRequestSummary.Size = new System.Drawing.Size(186, 17);
            this.chkNewRequestSummary.TabIndex = 4;
            this.chkNewRequestSummary.Text = "Сформировать сводную заявку";
            this.chkNewRequestSummary.UseVisualStyleBackColor = true;
            this.chkNewRequestSummary.CheckedChanged += new System.EventHandler(this.chkNewRequestSummary_CheckedChanged);
            // 
            // chkNewRequest
            // 
            this.chkNewRequest.AutoSize = true;
            this.chkNewRequest.Location = new System.Drawing.Point(12, 222);
            this.chkNewRequest.Name = "chkNewRequest";
            this.chkNewRequest.Size = new System.Drawing.Size(308, 17);
            this.chkNewRequest.TabIndex = 3;
            this.chkNewRequest.Text = "Сформировать заявки по рассчитанным потребностям";
            this.chkNewRequest.UseVisualStyleBackColor = true;
            this.chkNewRequest.CheckedChanged += new System.EventHandler(this.chkNewRequest_CheckedChanged);
            // 
            // chkExportRequestSummary
            // 
            this.chkExportRequestSummary.AutoSize = true;
            this.chkExportRequestSummary.Location = new System.Drawing.Point(12, 344);
            this.chkExportRequestSummary.Name = "chkExportRequestSummary";
            this.chkExportRequestSummary.Size = new System.Drawing.Size(193, 17);
            this.chkExportRequestSummary.TabIndex = 7;
            this.chkExportRequestSummary.Text = "Экспортировать сводную заявку";
            this.chkExportRequestSummary.UseVisualStyleBackColor = true;
            this.chkExportRequestSummary.CheckedChanged += new System.EventHandler(this.chkExportRequestSummary_CheckedChanged);
            // 
            // beStore
            // 
            this.beStore.BackColor = System.Drawing.Color.Transparent;
            this.beStore.ClosePlugin = false;
            this.beStore.ContractorId = null;
            this.beStore.DocumentTypeId = null;
            this.beStore.Location = new System.Drawing.Point(12, 268);
            this.beStore.Name = "beStore";
            this.beStore.NotContractorId = null;
            this.beStore.Size = new System.Drawing.Size(351, 59);
            this.beStore.StoreTypeCheckMode = 1;
            this.beStore.TabIndex = 5;
            // 
            // mpsTemplates
            // 
            this.mpsTemplates.AllowSaveState = false;
            this.mpsTemplates.Caption = "Шаблоны для расчета потребности";
            this.mpsTemplates.Location = new System.Drawing.Point(12, 12);
            this.mpsTemplates.Mnemocode = "REQUEST_CALCULATION_TEMPLATE";
            this.mpsTemplates.Name = "mpsTemplates";
            this.mpsTemplates.Pinnable = false;
            this.mpsTemplates.Size = new System.Drawing.Size(351, 75);
            this.mpsTemplates.TabIndex = 0;
            // 
            // mpdscExportRequestAccessPoint
            // 
            this.mpdscExportRequestAccessPoint.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpdscExportRequestAccessPoint.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.mpdscExportRequestAccessPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpdscExportRequestAccessPoint.Location = new System.Drawing.Point(98, 367);
            this.mpdscExportRequestAccessPoint.Name = "mpdscExportRequestAccessPoint";
            this.mpdscExportRequestAccessPoint.PluginMnemocode = "ACCESS_POINT";
            this.mpdscExportRequestAccessPoint.SelectNextControlAfterSelectEntity = false;
            this.mpdscExportRequestAccessPoint.Size = new System.Drawing.Size(265, 20);
            this.mpdscExportRequestAccessPoint.TabIndex = 9;
            this.mpdscExportRequestAccessPoint.UseEnterToOpenPlugin = true;
            this.mpdscExportRequestAccessPoint.UseSpaceToOpenPlugin = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 370);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Точка доступа:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Периоды для расчета:";
            // 
            // chkUseRequestStores
            // 
            this.chkUseRequestStores.AutoSize = true;
            this.chkUseRequestStores.Location = new System.Drawing.Point(184, 321);
            this.chkUseRequestStores.Name = "chkUseRequestStores";
            this.chkUseRequestStores.Size = new System.Drawing.Size(179, 17);
            this.chkUseRequestStores.TabIndex = 6;
            this.chkUseRequestStores.Text = "Использовать склады заявок";
            this.chkUseRequestStores.UseVisualStyleBackColor = true;
            // 
            // chbGroup
            // 
            this.chbGroup.AutoSize = true;
            this.chbGroup.Location = new System.Drawing.Point(15, 98);
            this.chbGroup.Name = "chbGroup";
            this.chbGroup.Size = new System.Drawing.Size(338, 17);
            this.chbGroup.TabIndex = 11;
            this.chbGroup.Text = "Сворачивать по группам для экспорта и обеспечения заявок";
            this.chbGroup.UseVisualStyleBackColor = true;
            // 
            // AutoRequestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 431);
            this.Controls.Add(this.chbGroup);
            this.Controls.Add(this.chkUseRequestStores);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mpsTemplates);
            this.Controls.Add(this.beStore);
            this.Controls.Add(this.chkExportRequestSummary);
            this.Controls.Add(this.chkNewRequest);
            this.Controls.Add(this.chkNewRequestSummary);
            this.Controls.Add(this.dicPeriods);
            this.Controls.Add(this.mpdscExportRequestAccessPoint);
            this.MinimumSize = new System.Drawing.Size(418, 421);
            this.Name = "AutoRequestForm";
            this.Text = "AutoRequestform";
            this.Controls.SetChildIndex(this.mpdscExportRequestAccessPoint, 0);
            this.Controls.SetChildIndex(this.dicPeriods, 0);
            this.Controls.SetChildIndex(this.chkNewRequestSummary, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.chkNewRequest, 0);
            this.Controls.SetChildIndex(this.chkExportRequestSummary, 0);
            this.Controls.SetChildIndex(this.beStore, 0);
            this.Controls.SetChildIndex(this.mpsTemplates, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.chkUseRequestStores, 0);
            this.Controls.SetChildIndex(this.chbGroup, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ralraRex.Request.Calculation.Client.Controls.DateIntervalControl dicPeriods;
        private System.Windows.Forms.CheckBox chkNewRequestSummary;
        private System.Windows.Forms.CheckBox chkNewRequest;
        private System.Windows.Forms.CheckBox chkExportRequestSummary;
        private ralraRex.CommonEx.Controls.StoreContractor beStore;
        private ralraRex.MetaData.Client.UCPluginMultiSelect mpsTemplates;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl mpdscExportRequestAccessPoint;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkUseRequestStores;
        private System.Windows.Forms.CheckBox chbGroup;
    }
}
