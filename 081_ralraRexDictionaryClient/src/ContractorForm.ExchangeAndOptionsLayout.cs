/*
 * Sets the position, tab order and event handlers for the contractor form's path selectors,
 * license name row and additional settings tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Controls.Windows;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Форма редактирования контрагента
    /// </summary>
    public partial class ContractorForm : DialogBase
    {
        /// <summary>
        /// Each selector wired to selectPath_ButtonClick has a Tag made of a field code and a
        /// caption joined by a semicolon.
        /// </summary>
        private void InitializeComponentPart3()
        {
            this.lblFilePrice.Location = new System.Drawing.Point(330, 99);
            this.lblFilePrice.Name = "lblFilePrice";
            this.lblFilePrice.Size = new System.Drawing.Size(104, 13);
            this.lblFilePrice.TabIndex = 10;
            this.lblFilePrice.Text = "Файл прайс-листа:";
            this.lblFilePrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectFilePrice
            // 
            this.selectFilePrice.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectFilePrice.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectFilePrice.ButtonVisible1 = true;
            this.selectFilePrice.ButtonVisible2 = false;
            this.selectFilePrice.CausesValidation = false;
            this.selectFilePrice.DataMember = "";
            this.selectFilePrice.DataMemberId = null;
            this.selectFilePrice.Location = new System.Drawing.Point(330, 115);
            this.selectFilePrice.Name = "selectFilePrice";
            this.selectFilePrice.ReadOnly = false;
            this.selectFilePrice.ReadOnlyText = false;
            this.selectFilePrice.SelectForSpace = false;
            this.selectFilePrice.Size = new System.Drawing.Size(220, 20);
            this.selectFilePrice.TabIndex = 11;
            this.selectFilePrice.Tag = "FILE_PRICE;прайс-листа";
            this.selectFilePrice.Value = "";
            this.selectFilePrice.ValueId = 0L;
            this.selectFilePrice.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblFileModuleCall
            // 
            this.lblFileModuleCall.AutoSize = true;
            this.lblFileModuleCall.Location = new System.Drawing.Point(330, 59);
            this.lblFileModuleCall.Name = "lblFileModuleCall";
            this.lblFileModuleCall.Size = new System.Drawing.Size(120, 13);
            this.lblFileModuleCall.TabIndex = 6;
            this.lblFileModuleCall.Text = "Файл модуля вызова:";
            this.lblFileModuleCall.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectFileModuleCall
            // 
            this.selectFileModuleCall.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectFileModuleCall.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectFileModuleCall.ButtonVisible1 = true;
            this.selectFileModuleCall.ButtonVisible2 = false;
            this.selectFileModuleCall.CausesValidation = false;
            this.selectFileModuleCall.DataMember = "";
            this.selectFileModuleCall.DataMemberId = null;
            this.selectFileModuleCall.Location = new System.Drawing.Point(330, 75);
            this.selectFileModuleCall.Name = "selectFileModuleCall";
            this.selectFileModuleCall.ReadOnly = false;
            this.selectFileModuleCall.ReadOnlyText = false;
            this.selectFileModuleCall.SelectForSpace = false;
            this.selectFileModuleCall.Size = new System.Drawing.Size(220, 20);
            this.selectFileModuleCall.TabIndex = 7;
            this.selectFileModuleCall.Tag = "FILE_MODULE_CALL;модуля вызова";
            this.selectFileModuleCall.Value = "";
            this.selectFileModuleCall.ValueId = 0L;
            this.selectFileModuleCall.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblFileOrder
            // 
            this.lblFileOrder.AutoSize = true;
            this.lblFileOrder.Location = new System.Drawing.Point(330, 19);
            this.lblFileOrder.Name = "lblFileOrder";
            this.lblFileOrder.Size = new System.Drawing.Size(132, 13);
            this.lblFileOrder.TabIndex = 2;
            this.lblFileOrder.Text = "Файл запуска е-Заказа:";
            this.lblFileOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectFileOrder
            // 
            this.selectFileOrder.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectFileOrder.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectFileOrder.ButtonVisible1 = true;
            this.selectFileOrder.ButtonVisible2 = false;
            this.selectFileOrder.CausesValidation = false;
            this.selectFileOrder.DataMember = "";
            this.selectFileOrder.DataMemberId = null;
            this.selectFileOrder.Location = new System.Drawing.Point(330, 35);
            this.selectFileOrder.Name = "selectFileOrder";
            this.selectFileOrder.ReadOnly = false;
            this.selectFileOrder.ReadOnlyText = false;
            this.selectFileOrder.SelectForSpace = false;
            this.selectFileOrder.Size = new System.Drawing.Size(220, 20);
            this.selectFileOrder.TabIndex = 3;
            this.selectFileOrder.Tag = "FILE_ORDER;запуска е-Заказа";
            this.selectFileOrder.Value = "";
            this.selectFileOrder.ValueId = 0L;
            this.selectFileOrder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblPathImportReport
            // 
            this.lblPathImportReport.AutoSize = true;
            this.lblPathImportReport.Location = new System.Drawing.Point(12, 259);
            this.lblPathImportReport.Name = "lblPathImportReport";
            this.lblPathImportReport.Size = new System.Drawing.Size(133, 13);
            this.lblPathImportReport.TabIndex = 20;
            this.lblPathImportReport.Text = "Каталог импорта отчета:";
            this.lblPathImportReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectPathImportReport
            // 
            this.selectPathImportReport.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectPathImportReport.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectPathImportReport.ButtonVisible1 = true;
            this.selectPathImportReport.ButtonVisible2 = false;
            this.selectPathImportReport.CausesValidation = false;
            this.selectPathImportReport.DataMember = "";
            this.selectPathImportReport.DataMemberId = null;
            this.selectPathImportReport.Location = new System.Drawing.Point(13, 275);
            this.selectPathImportReport.Name = "selectPathImportReport";
            this.selectPathImportReport.ReadOnly = false;
            this.selectPathImportReport.ReadOnlyText = false;
            this.selectPathImportReport.SelectForSpace = false;
            this.selectPathImportReport.Size = new System.Drawing.Size(300, 20);
            this.selectPathImportReport.TabIndex = 21;
            this.selectPathImportReport.Tag = "PATH_IMPORT_REPORT;импорта отчета";
            this.selectPathImportReport.Value = "";
            this.selectPathImportReport.ValueId = 0L;
            this.selectPathImportReport.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblPathExportMedical
            // 
            this.lblPathExportMedical.AutoSize = true;
            this.lblPathExportMedical.Location = new System.Drawing.Point(12, 219);
            this.lblPathExportMedical.Name = "lblPathExportMedical";
            this.lblPathExportMedical.Size = new System.Drawing.Size(169, 13);
            this.lblPathExportMedical.TabIndex = 18;
            this.lblPathExportMedical.Text = "Каталог экспорта справочника:";
            this.lblPathExportMedical.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectPathExportMedical
            // 
            this.selectPathExportMedical.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectPathExportMedical.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectPathExportMedical.ButtonVisible1 = true;
            this.selectPathExportMedical.ButtonVisible2 = false;
            this.selectPathExportMedical.CausesValidation = false;
            this.selectPathExportMedical.DataMember = "";
            this.selectPathExportMedical.DataMemberId = null;
            this.selectPathExportMedical.Location = new System.Drawing.Point(13, 235);
            this.selectPathExportMedical.Name = "selectPathExportMedical";
            this.selectPathExportMedical.ReadOnly = false;
            this.selectPathExportMedical.ReadOnlyText = false;
            this.selectPathExportMedical.SelectForSpace = false;
            this.selectPathExportMedical.Size = new System.Drawing.Size(300, 20);
            this.selectPathExportMedical.TabIndex = 19;
            this.selectPathExportMedical.Tag = "PATH_EXPORT_MEDICAL;экспорта справочника";
            this.selectPathExportMedical.Value = "";
            this.selectPathExportMedical.ValueId = 0L;
            this.selectPathExportMedical.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblPathExportPrice
            // 
            this.lblPathExportPrice.AutoSize = true;
            this.lblPathExportPrice.Location = new System.Drawing.Point(12, 179);
            this.lblPathExportPrice.Name = "lblPathExportPrice";
            this.lblPathExportPrice.Size = new System.Drawing.Size(166, 13);
            this.lblPathExportPrice.TabIndex = 16;
            this.lblPathExportPrice.Text = "Каталог экспорта прайс-листа:";
            this.lblPathExportPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectPathExportPrice
            // 
            this.selectPathExportPrice.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectPathExportPrice.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectPathExportPrice.ButtonVisible1 = true;
            this.selectPathExportPrice.ButtonVisible2 = false;
            this.selectPathExportPrice.CausesValidation = false;
            this.selectPathExportPrice.DataMember = "";
            this.selectPathExportPrice.DataMemberId = null;
            this.selectPathExportPrice.Location = new System.Drawing.Point(13, 195);
            this.selectPathExportPrice.Name = "selectPathExportPrice";
            this.selectPathExportPrice.ReadOnly = false;
            this.selectPathExportPrice.ReadOnlyText = false;
            this.selectPathExportPrice.SelectForSpace = false;
            this.selectPathExportPrice.Size = new System.Drawing.Size(300, 20);
            this.selectPathExportPrice.TabIndex = 17;
            this.selectPathExportPrice.Tag = "PATH_EXPORT_PRICE;экспорта прайс-листа";
            this.selectPathExportPrice.Value = "";
            this.selectPathExportPrice.ValueId = 0L;
            this.selectPathExportPrice.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblPathImportOrder
            // 
            this.lblPathImportOrder.AutoSize = true;
            this.lblPathImportOrder.Location = new System.Drawing.Point(12, 139);
            this.lblPathImportOrder.Name = "lblPathImportOrder";
            this.lblPathImportOrder.Size = new System.Drawing.Size(142, 13);
            this.lblPathImportOrder.TabIndex = 12;
            this.lblPathImportOrder.Text = "Каталог импорта заказов:";
            this.lblPathImportOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectPathImportOrder
            // 
            this.selectPathImportOrder.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectPathImportOrder.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectPathImportOrder.ButtonVisible1 = true;
            this.selectPathImportOrder.ButtonVisible2 = false;
            this.selectPathImportOrder.CausesValidation = false;
            this.selectPathImportOrder.DataMember = "";
            this.selectPathImportOrder.DataMemberId = null;
            this.selectPathImportOrder.Location = new System.Drawing.Point(13, 155);
            this.selectPathImportOrder.Name = "selectPathImportOrder";
            this.selectPathImportOrder.ReadOnly = false;
            this.selectPathImportOrder.ReadOnlyText = false;
            this.selectPathImportOrder.SelectForSpace = false;
            this.selectPathImportOrder.Size = new System.Drawing.Size(300, 20);
            this.selectPathImportOrder.TabIndex = 13;
            this.selectPathImportOrder.Tag = "PATH_IMPORT_ORDER;импорта заказов";
            this.selectPathImportOrder.Value = "";
            this.selectPathImportOrder.ValueId = 0L;
            this.selectPathImportOrder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblPathExportOrder
            // 
            this.lblPathExportOrder.AutoSize = true;
            this.lblPathExportOrder.Location = new System.Drawing.Point(12, 99);
            this.lblPathExportOrder.Name = "lblPathExportOrder";
            this.lblPathExportOrder.Size = new System.Drawing.Size(159, 13);
            this.lblPathExportOrder.TabIndex = 8;
            this.lblPathExportOrder.Text = "Каталог экспорта накладных:";
            this.lblPathExportOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectPathExportOrder
            // 
            this.selectPathExportOrder.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectPathExportOrder.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectPathExportOrder.ButtonVisible1 = true;
            this.selectPathExportOrder.ButtonVisible2 = false;
            this.selectPathExportOrder.CausesValidation = false;
            this.selectPathExportOrder.DataMember = "";
            this.selectPathExportOrder.DataMemberId = null;
            this.selectPathExportOrder.Location = new System.Drawing.Point(13, 115);
            this.selectPathExportOrder.Name = "selectPathExportOrder";
            this.selectPathExportOrder.ReadOnly = false;
            this.selectPathExportOrder.ReadOnlyText = false;
            this.selectPathExportOrder.SelectForSpace = false;
            this.selectPathExportOrder.Size = new System.Drawing.Size(300, 20);
            this.selectPathExportOrder.TabIndex = 9;
            this.selectPathExportOrder.Tag = "PATH_EXPORT_ORDER;экспорта накладных";
            this.selectPathExportOrder.Value = "";
            this.selectPathExportOrder.ValueId = 0L;
            this.selectPathExportOrder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // selectPathOrder
            // 
            this.selectPathOrder.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectPathOrder.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectPathOrder.ButtonVisible1 = true;
            this.selectPathOrder.ButtonVisible2 = false;
            this.selectPathOrder.CausesValidation = false;
            this.selectPathOrder.DataMember = "";
            this.selectPathOrder.DataMemberId = null;
            this.selectPathOrder.Location = new System.Drawing.Point(12, 35);
            this.selectPathOrder.Name = "selectPathOrder";
            this.selectPathOrder.ReadOnly = false;
            this.selectPathOrder.ReadOnlyText = false;
            this.selectPathOrder.SelectForSpace = false;
            this.selectPathOrder.Size = new System.Drawing.Size(301, 20);
            this.selectPathOrder.TabIndex = 1;
            this.selectPathOrder.Tag = "PATH_ORDER;расположения е-Заказа";
            this.selectPathOrder.Value = "";
            this.selectPathOrder.ValueId = 0L;
            this.selectPathOrder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblPathModuleCall
            // 
            this.lblPathModuleCall.AutoSize = true;
            this.lblPathModuleCall.Location = new System.Drawing.Point(12, 59);
            this.lblPathModuleCall.Name = "lblPathModuleCall";
            this.lblPathModuleCall.Size = new System.Drawing.Size(209, 13);
            this.lblPathModuleCall.TabIndex = 4;
            this.lblPathModuleCall.Text = "Каталог расположения модуля вызова:";
            this.lblPathModuleCall.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // selectPathModuleCall
            // 
            this.selectPathModuleCall.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectPathModuleCall.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectPathModuleCall.ButtonVisible1 = true;
            this.selectPathModuleCall.ButtonVisible2 = false;
            this.selectPathModuleCall.CausesValidation = false;
            this.selectPathModuleCall.DataMember = "";
            this.selectPathModuleCall.DataMemberId = null;
            this.selectPathModuleCall.Location = new System.Drawing.Point(12, 75);
            this.selectPathModuleCall.Name = "selectPathModuleCall";
            this.selectPathModuleCall.ReadOnly = false;
            this.selectPathModuleCall.ReadOnlyText = false;
            this.selectPathModuleCall.SelectForSpace = false;
            this.selectPathModuleCall.Size = new System.Drawing.Size(301, 20);
            this.selectPathModuleCall.TabIndex = 5;
            this.selectPathModuleCall.Tag = "PATH_MODULE_CALL;расположения модуля вызова";
            this.selectPathModuleCall.Value = "";
            this.selectPathModuleCall.ValueId = 0L;
            this.selectPathModuleCall.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.selectPath_ButtonClick);
            // 
            // lblPathOrder
            // 
            this.lblPathOrder.AutoSize = true;
            this.lblPathOrder.Location = new System.Drawing.Point(12, 19);
            this.lblPathOrder.Name = "lblPathOrder";
            this.lblPathOrder.Size = new System.Drawing.Size(177, 13);
            this.lblPathOrder.TabIndex = 0;
            this.lblPathOrder.Text = "Каталог расположения е-Заказа:";
            this.lblPathOrder.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tpCorporateLic
            // 
            this.tpCorporateLic.Controls.Add(this.tableLayoutPanel1);
            this.tpCorporateLic.Location = new System.Drawing.Point(4, 28);
            this.tpCorporateLic.Name = "tpCorporateLic";
            this.tpCorporateLic.Padding = new System.Windows.Forms.Padding(3);
            this.tpCorporateLic.Size = new System.Drawing.Size(926, 403);
            this.tpCorporateLic.TabIndex = 23;
            this.tpCorporateLic.Text = "Настройки корпоративной лицензии";
            this.tpCorporateLic.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.tbNamePrefix, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lLicenseName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbNameSuffix, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(920, 25);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // tbNamePrefix
            // 
            this.tbNamePrefix.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbNamePrefix.Location = new System.Drawing.Point(78, 3);
            this.tbNamePrefix.MaxLength = 40;
            this.tbNamePrefix.Name = "tbNamePrefix";
            this.tbNamePrefix.Size = new System.Drawing.Size(150, 20);
            this.tbNamePrefix.TabIndex = 0;
            this.tbNamePrefix.TextChanged += new System.EventHandler(this.tbNamePrefix_TextChanged);
            // 
            // lLicenseName
            // 
            this.lLicenseName.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lLicenseName.AutoSize = true;
            this.lLicenseName.Location = new System.Drawing.Point(422, 6);
            this.lLicenseName.Name = "lLicenseName";
            this.lLicenseName.Size = new System.Drawing.Size(74, 13);
            this.lLicenseName.TabIndex = 2;
            this.lLicenseName.Text = "lLicenseName";
            // 
            // tbNameSuffix
            // 
            this.tbNameSuffix.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbNameSuffix.Location = new System.Drawing.Point(691, 3);
            this.tbNameSuffix.MaxLength = 40;
            this.tbNameSuffix.Name = "tbNameSuffix";
            this.tbNameSuffix.Size = new System.Drawing.Size(150, 20);
            this.tbNameSuffix.TabIndex = 1;
            this.tbNameSuffix.TextChanged += new System.EventHandler(this.tbNameSuffix_TextChanged);
            // 
            // tabPageOption
            // 
            this.tabPageOption.Controls.Add(this.xtraScrollableControlAdditionalSettings);
            this.tabPageOption.Location = new System.Drawing.Point(4, 28);
            this.tabPageOption.Name = "tabPageOption";
            this.tabPageOption.Size = new System.Drawing.Size(926, 403);
            this.tabPageOption.TabIndex = 21;
            this.tabPageOption.Text = "Дополнительно";
            this.tabPageOption.UseVisualStyleBackColor = true;
            // 
            // xtraScrollableControlAdditionalSettings
            // 
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.groupBoxComplaint);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.edmGardeliaGroupBox);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.edmGroupBox);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.groupBoxInformation);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.groupBoxContract);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.gbPricingModel);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.grESFI);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.groupBoxControl);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.grDigitalInvoiceReaderType);
            this.xtraScrollableControlAdditionalSettings.Controls.Add(this.grPathImportExport);
            this.xtraScrollableControlAdditionalSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControlAdditionalSettings.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControlAdditionalSettings.Name = "xtraScrollableControlAdditionalSettings";
            this.xtraScrollableControlAdditionalSettings.Size = new System.Drawing.Size(926, 403);
            this.xtraScrollableControlAdditionalSettings.TabIndex = 76;
            // 
            // groupBoxComplaint
            // 
            this.groupBoxComplaint.Controls.Add(this.checkBoxComplaint);
            this.groupBoxComplaint.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxComplaint.Location = new System.Drawing.Point(0, 704);
            this.groupBoxComplaint.Name = "groupBoxComplaint";
            this.groupBoxComplaint.Size = new System.Drawing.Size(926, 48);
            this.groupBoxComplaint.TabIndex = 20;
            this.groupBoxComplaint.TabStop = false;
            this.groupBoxComplaint.Text = "Автоматическая отправка рекламаций";
            // 
            // checkBoxComplaint
            // 
            this.checkBoxComplaint.AutoSize = true;
            this.checkBoxComplaint.Location = new System.Drawing.Point(15, 19);
            this.checkBoxComplaint.Name = "checkBoxComplaint";
            this.checkBoxComplaint.Size = new System.Drawing.Size(353, 17);
            this.checkBoxComplaint.TabIndex = 0;
            this.checkBoxComplaint.Text = "Не проставлять признак автоматической отправки рекламаций";
            this.checkBoxComplaint.UseVisualStyleBackColor = true;
            // 
            // edmGardeliaGroupBox
            // 
            this.edmGardeliaGroupBox.Controls.Add(this.labelInvisibleGardeliaInfo);
            this.edmGardeliaGroupBox.Controls.Add(this.checkBoxEDMParticipantGardelia);
            this.edmGardeliaGroupBox.Controls.Add(this.textBoxSbisCode);
            this.edmGardeliaGroupBox.Controls.Add(this.labelSbisCode);
            this.edmGardeliaGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.edmGardeliaGroupBox.Location = new System.Drawing.Point(0, 656);
            this.edmGardeliaGroupBox.Name = "edmGardeliaGroupBox";
            this.edmGardeliaGroupBox.Size = new System.Drawing.Size(926, 48);
            this.edmGardeliaGroupBox.TabIndex = 21;
            this.edmGardeliaGroupBox.TabStop = false;
            this.edmGardeliaGroupBox.Text = "Электронный документооборот";
            // 
            // labelInvisibleGardeliaInfo
            // 
            this.labelInvisibleGardeliaInfo.AutoSize = true;
            this.labelInvisibleGardeliaInfo.ForeColor = System.Drawing.Color.Red;
            this.labelInvisibleGardeliaInfo.Location = new System.Drawing.Point(703, 19);
            this.labelInvisibleGardeliaInfo.Name = "labelInvisibleGardeliaInfo";
            this.labelInvisibleGardeliaInfo.Size = new System.Drawing.Size(62, 13);
            this.labelInvisibleGardeliaInfo.TabIndex = 3;
            this.labelInvisibleGardeliaInfo.Text = "Для Примерфарм";
            this.labelInvisibleGardeliaInfo.Visible = false;
            // 
            // checkBoxEDMParticipantGardelia
            // 
            this.checkBoxEDMParticipantGardelia.AutoSize = true;
            this.checkBoxEDMParticipantGardelia.Location = new System.Drawing.Point(15, 19);
            this.checkBoxEDMParticipantGardelia.Name = "checkBoxEDMParticipantGardelia";
            this.checkBoxEDMParticipantGardelia.Size = new System.Drawing.Size(101, 17);
            this.checkBoxEDMParticipantGardelia.TabIndex = 0;
            this.checkBoxEDMParticipantGardelia.Text = "Участник ЭДО";
            this.checkBoxEDMParticipantGardelia.UseVisualStyleBackColor = true;
            // 
            // textBoxSbisCode
            // 
            this.textBoxSbisCode.Enabled = false;
            this.textBoxSbisCode.Location = new System.Drawing.Point(216, 17);
            this.textBoxSbisCode.MaxLength = 5;
            this.textBoxSbisCode.Name = "textBoxSbisCode";
            this.textBoxSbisCode.Size = new System.Drawing.Size(71, 20);
            this.textBoxSbisCode.TabIndex = 2;
            // 
            // labelSbisCode
            // 
            this.labelSbisCode.AutoSize = true;
            this.labelSbisCode.Location = new System.Drawing.Point(140, 20);
            this.labelSbisCode.Name = "labelSbisCode";
            this.labelSbisCode.Size = new System.Drawing.Size(70, 13);
            this.labelSbisCode.TabIndex = 1;
            this.labelSbisCode.Text = "Код в СБИС:";
            // 
            // edmGroupBox
            // 
            this.edmGroupBox.Controls.Add(this.edmDepartmentIdTextBox);
            this.edmGroupBox.Controls.Add(this.edmDepartmentIdLabel);
            this.edmGroupBox.Controls.Add(this.edmBoxIdTextBox);
            this.edmGroupBox.Controls.Add(this.edmBoxIdLabel);
            this.edmGroupBox.Controls.Add(this.edmExternalIdTextBox);
            this.edmGroupBox.Controls.Add(this.edmExternalIdLabel);
            this.edmGroupBox.Controls.Add(this.edmStartDateTimePicker);
            this.edmGroupBox.Controls.Add(this.edmStartDateLabel);
            this.edmGroupBox.Controls.Add(this.edmOperatorLabel);
            this.edmGroupBox.Controls.Add(this.edmOperatorComboBox);
            this.edmGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.edmGroupBox.Location = new System.Drawing.Point(0, 556);
            this.edmGroupBox.Name = "edmGroupBox";
            this.edmGroupBox.Size = new System.Drawing.Size(926, 100);
            this.edmGroupBox.TabIndex = 10;
            this.edmGroupBox.TabStop = false;
            this.edmGroupBox.Text = "Электронный документооборот";
            // 
            // edmDepartmentIdTextBox
            // 
            this.edmDepartmentIdTextBox.Enabled = false;
            this.edmDepartmentIdTextBox.Location = new System.Drawing.Point(216, 68);
            this.edmDepartmentIdTextBox.MaxLength = 300;
            this.edmDepartmentIdTextBox.Name = "edmDepartmentIdTextBox";
            this.edmDepartmentIdTextBox.Size = new System.Drawing.Size(236, 20);
            this.edmDepartmentIdTextBox.TabIndex = 4;
            // 
            // edmDepartmentIdLabel
            // 
            this.edmDepartmentIdLabel.AutoSize = true;
            this.edmDepartmentIdLabel.Location = new System.Drawing.Point(3, 71);
            this.edmDepartmentIdLabel.Name = "edmDepartmentIdLabel";
            this.edmDepartmentIdLabel.Size = new System.Drawing.Size(207, 13);
            this.edmDepartmentIdLabel.TabIndex = 13;
            this.edmDepartmentIdLabel.Text = "Идентификатор подразделения в ЭДО:";
            // 
            // edmBoxIdTextBox
            // 
            this.edmBoxIdTextBox.Enabled = false;
            this.edmBoxIdTextBox.Location = new System.Drawing.Point(571, 45);
            this.edmBoxIdTextBox.MaxLength = 300;
            this.edmBoxIdTextBox.Name = "edmBoxIdTextBox";
            this.edmBoxIdTextBox.Size = new System.Drawing.Size(295, 20);
            this.edmBoxIdTextBox.TabIndex = 3;
            // 
            // edmBoxIdLabel
            // 
            this.edmBoxIdLabel.AutoSize = true;
            this.edmBoxIdLabel.Location = new System.Drawing.Point(403, 48);
            this.edmBoxIdLabel.Name = "edmBoxIdLabel";
            this.edmBoxIdLabel.Size = new System.Drawing.Size(162, 13);
            this.edmBoxIdLabel.TabIndex = 11;
            this.edmBoxIdLabel.Text = "Идентификатор ящика в ЭДО:";
            // 
            // edmExternalIdTextBox
            // 
            this.edmExternalIdTextBox.Enabled = false;
            this.edmExternalIdTextBox.Location = new System.Drawing.Point(153, 45);
            this.edmExternalIdTextBox.MaxLength = 300;
            this.edmExternalIdTextBox.Name = "edmExternalIdTextBox";
            this.edmExternalIdTextBox.Size = new System.Drawing.Size(239, 20);
            this.edmExternalIdTextBox.TabIndex = 2;
            // 
            // edmExternalIdLabel
            // 
            this.edmExternalIdLabel.AutoSize = true;
            this.edmExternalIdLabel.Location = new System.Drawing.Point(3, 45);
            this.edmExternalIdLabel.Name = "edmExternalIdLabel";
            this.edmExternalIdLabel.Size = new System.Drawing.Size(144, 26);
            this.edmExternalIdLabel.TabIndex = 5;
            this.edmExternalIdLabel.Text = "Идентификатор участника \r\nЭДО:";
            // 
            // edmStartDateTimePicker
            // 
            this.edmStartDateTimePicker.Enabled = false;
            this.edmStartDateTimePicker.Location = new System.Drawing.Point(493, 22);
            this.edmStartDateTimePicker.Name = "edmStartDateTimePicker";
            this.edmStartDateTimePicker.Size = new System.Drawing.Size(155, 20);
            this.edmStartDateTimePicker.TabIndex = 1;
            // 
            // edmStartDateLabel
            // 
            this.edmStartDateLabel.AutoSize = true;
            this.edmStartDateLabel.Location = new System.Drawing.Point(337, 24);
            this.edmStartDateLabel.Name = "edmStartDateLabel";
            this.edmStartDateLabel.Size = new System.Drawing.Size(150, 13);
            this.edmStartDateLabel.TabIndex = 3;
            this.edmStartDateLabel.Text = "Дата начала работы с ЭДО:";
            // 
            // edmOperatorLabel
            // 
            this.edmOperatorLabel.AutoSize = true;
            this.edmOperatorLabel.Location = new System.Drawing.Point(6, 24);
            this.edmOperatorLabel.Name = "edmOperatorLabel";
            this.edmOperatorLabel.Size = new System.Drawing.Size(86, 13);
            this.edmOperatorLabel.TabIndex = 2;
            this.edmOperatorLabel.Text = "Оператор ЭДО:";
            // 
            // edmOperatorComboBox
            // 
            this.edmOperatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.edmOperatorComboBox.FormattingEnabled = true;
            this.edmOperatorComboBox.Items.AddRange(new object[] {
            "",
            "Контур.Диадок",
            "СБИС"});
            this.edmOperatorComboBox.Location = new System.Drawing.Point(98, 21);
            this.edmOperatorComboBox.Name = "edmOperatorComboBox";
            this.edmOperatorComboBox.Size = new System.Drawing.Size(233, 21);
            this.edmOperatorComboBox.TabIndex = 0;
            this.edmOperatorComboBox.SelectedIndexChanged += new System.EventHandler(this.edmOperatorComboBox_SelectedIndexChanged);
            // 
            // groupBoxInformation
            // 
            this.groupBoxInformation.Controls.Add(this.label46);
            this.groupBoxInformation.Controls.Add(this.mpsUpdateInformAccessPoint);
            this.groupBoxInformation.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxInformation.Location = new System.Drawing.Point(0, 492);
            this.groupBoxInformation.Name = "groupBoxInformation";
            this.groupBoxInformation.Size = new System.Drawing.Size(926, 64);
            this.groupBoxInformation.TabIndex = 19;
            this.groupBoxInformation.TabStop = false;
            this.groupBoxInformation.Text = "Информирование";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(15, 12);
            this.label46.Name = "label46";
            this.label46.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.label46.Size = new System.Drawing.Size(364, 18);
            this.label46.TabIndex = 9;
            this.label46.Text = "Точка доступа для  информирования об ошибках обновления версии: ";
            // 
            // mpsUpdateInformAccessPoint
            // 
            this.mpsUpdateInformAccessPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.mpsUpdateInformAccessPoint.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.Simple;
            this.mpsUpdateInformAccessPoint.Location = new System.Drawing.Point(15, 34);
            this.mpsUpdateInformAccessPoint.Margin = new System.Windows.Forms.Padding(4);
            this.mpsUpdateInformAccessPoint.Mnemocode = "ACCESS_POINT";
            this.mpsUpdateInformAccessPoint.Name = "mpsUpdateInformAccessPoint";
            this.mpsUpdateInformAccessPoint.Size = new System.Drawing.Size(903, 21);
            this.mpsUpdateInformAccessPoint.TabIndex = 0;
            // 
            // groupBoxContract
            // 
            this.groupBoxContract.Controls.Add(this.labelContractName);
            this.groupBoxContract.Controls.Add(this.label43);
            this.groupBoxContract.Controls.Add(this.textTaxRegCert);
            this.groupBoxContract.Controls.Add(this.textContractName);
            this.groupBoxContract.Controls.Add(this.textDocPrefix);
            this.groupBoxContract.Controls.Add(this.labelTaxRegCert);
            this.groupBoxContract.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxContract.Location = new System.Drawing.Point(0, 401);
            this.groupBoxContract.Name = "groupBoxContract";
            this.groupBoxContract.Size = new System.Drawing.Size(926, 91);
            this.groupBoxContract.TabIndex = 17;
            this.groupBoxContract.TabStop = false;
            // 
            // labelContractName
            // 
            this.labelContractName.AutoSize = true;
            this.labelContractName.Location = new System.Drawing.Point(6, 16);
            this.labelContractName.Name = "labelContractName";
            this.labelContractName.Size = new System.Drawing.Size(136, 13);
            this.labelContractName.TabIndex = 6;
            this.labelContractName.Text = "Наименование договора:";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(6, 62);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(128, 13);
            this.label43.TabIndex = 4;
            this.label43.Text = "Префикс счет-фактуры:";
            // 
            // textTaxRegCert
            // 
            this.textTaxRegCert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textTaxRegCert.Location = new System.Drawing.Point(172, 35);
            this.textTaxRegCert.MaxLength = 300;
            this.textTaxRegCert.Name = "textTaxRegCert";
            this.textTaxRegCert.Size = new System.Drawing.Size(746, 20);
            this.textTaxRegCert.TabIndex = 1;
            this.textTaxRegCert.TextChanged += new System.EventHandler(this.textTaxRegCert_TextChanged);
            // 
            // textContractName
            // 
            this.textContractName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textContractName.Location = new System.Drawing.Point(172, 12);
            this.textContractName.MaxLength = 300;
            this.textContractName.Name = "textContractName";
            this.textContractName.Size = new System.Drawing.Size(746, 20);
            this.textContractName.TabIndex = 0;
            this.textContractName.TextChanged += new System.EventHandler(this.textContractName_TextChanged);
            // 
            // textDocPrefix
            // 
            this.textDocPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textDocPrefix.Location = new System.Drawing.Point(172, 59);
            this.textDocPrefix.MaxLength = 8;
            this.textDocPrefix.Name = "textDocPrefix";
            this.textDocPrefix.Size = new System.Drawing.Size(746, 20);
            this.textDocPrefix.TabIndex = 2;
            this.textDocPrefix.TextChanged += new System.EventHandler(this.textContractName_TextChanged);
            // 
            // labelTaxRegCert
            // 
            this.labelTaxRegCert.AutoSize = true;
            this.labelTaxRegCert.Location = new System.Drawing.Point(6, 39);
            this.labelTaxRegCert.Name = "labelTaxRegCert";
            this.labelTaxRegCert.Size = new System.Drawing.Size(164, 13);
            this.labelTaxRegCert.TabIndex = 8;
            this.labelTaxRegCert.Text = "Свид. пост. на налоговый учет:";
            // 
            // gbPricingModel
            // 
            this.gbPricingModel.Controls.Add(this.chbIsWholesaleMarkupOnly);
            this.gbPricingModel.Controls.Add(this.chkUseVat);
            this.gbPricingModel.Controls.Add(this.label4);
            this.gbPricingModel.Controls.Add(this.mpsPricingModel);
            this.gbPricingModel.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPricingModel.Location = new System.Drawing.Point(0, 346);
            this.gbPricingModel.Name = "gbPricingModel";
            this.gbPricingModel.Size = new System.Drawing.Size(926, 55);
            this.gbPricingModel.TabIndex = 4;
            this.gbPricingModel.TabStop = false;
            this.gbPricingModel.Text = "Модель ценообразования розничных цен";
            // 
            // chbIsWholesaleMarkupOnly
            // 
            this.chbIsWholesaleMarkupOnly.AutoSize = true;
            this.chbIsWholesaleMarkupOnly.Location = new System.Drawing.Point(397, 36);
            this.chbIsWholesaleMarkupOnly.Name = "chbIsWholesaleMarkupOnly";
            this.chbIsWholesaleMarkupOnly.Size = new System.Drawing.Size(152, 17);
            this.chbIsWholesaleMarkupOnly.TabIndex = 2;
            this.chbIsWholesaleMarkupOnly.Text = "Только оптовая наценка";
            this.chbIsWholesaleMarkupOnly.UseVisualStyleBackColor = true;
            // 
            // chkUseVat
            // 
            this.chkUseVat.AutoSize = true;
            this.chkUseVat.Checked = true;
            this.chkUseVat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseVat.Location = new System.Drawing.Point(139, 36);
            this.chkUseVat.Name = "chkUseVat";
            this.chkUseVat.Size = new System.Drawing.Size(240, 17);
            this.chkUseVat.TabIndex = 1;
            this.chkUseVat.Text = "Контрагент является плательщиком НДС";
            this.chkUseVat.UseVisualStyleBackColor = true;
            this.chkUseVat.CheckedChanged += new System.EventHandler(this.chkUseVat_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Наименование:";
            // 
            // mpsPricingModel
            // 
            this.mpsPricingModel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mpsPricingModel.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpsPricingModel.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Right;
            this.mpsPricingModel.FocusAfterSelectEntity = true;
            this.mpsPricingModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpsPricingModel.Location = new System.Drawing.Point(139, 14);
            this.mpsPricingModel.Name = "mpsPricingModel";
            this.mpsPricingModel.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.mpsPricingModel.ReadOnly = false;
            this.mpsPricingModel.SelectNextControlAfterSelectEntity = false;
            this.mpsPricingModel.Size = new System.Drawing.Size(779, 20);
            this.mpsPricingModel.TabIndex = 0;
            this.mpsPricingModel.UseEnterToOpenPlugin = true;
            this.mpsPricingModel.UseSpaceToOpenPlugin = true;
            // 
            // grESFI
            // 
            this.grESFI.Controls.Add(this.selectEsfiCode);
            this.grESFI.Controls.Add(this.lblEsfiCode);
            this.grESFI.Controls.Add(this.storeItems);
            this.grESFI.Controls.Add(this.lblStore);
            this.grESFI.Controls.Add(this.lblEsfiPath);
            this.grESFI.Controls.Add(this.selectEsfiExport);
            this.grESFI.Dock = System.Windows.Forms.DockStyle.Top;
            this.grESFI.Location = new System.Drawing.Point(0, 240);
            this.grESFI.Name = "grESFI";
            this.grESFI.Size = new System.Drawing.Size(926, 106);
            this.grESFI.TabIndex = 3;
            this.grESFI.TabStop = false;
            this.grESFI.Text = "ЕСФИ";
            this.grESFI.Visible = false;
            // 
            // selectEsfiCode
            // 
            this.selectEsfiCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectEsfiCode.DecimalPlaces = 0;
            this.selectEsfiCode.DecimalSeparator = '.';
            this.selectEsfiCode.Location = new System.Drawing.Point(722, 12);
            this.selectEsfiCode.MaxLength = 4;
            this.selectEsfiCode.Name = "selectEsfiCode";
            this.selectEsfiCode.Nullable = false;
            this.selectEsfiCode.Positive = true;
            this.selectEsfiCode.Size = new System.Drawing.Size(201, 20);
            this.selectEsfiCode.TabIndex = 1;
            this.selectEsfiCode.Text = "0";
            this.selectEsfiCode.ThousandSeparator = '\0';
            this.selectEsfiCode.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
            this.selectEsfiCode.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lblEsfiCode
            // 
            this.lblEsfiCode.AutoSize = true;
            this.lblEsfiCode.Location = new System.Drawing.Point(571, 16);
            this.lblEsfiCode.Name = "lblEsfiCode";
            this.lblEsfiCode.Size = new System.Drawing.Size(146, 13);
            this.lblEsfiCode.TabIndex = 2;
            this.lblEsfiCode.Text = "Код контрагента по ЕСФИ:";
            // 
            // storeItems
            // 
            this.storeItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.storeItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.storeItems.DataSource = null;
            this.storeItems.DoNotUseCustomRowHeader = false;
            this.storeItems.Location = new System.Drawing.Point(64, 39);
            this.storeItems.Margin = new System.Windows.Forms.Padding(4);
            this.storeItems.MinimumSize = new System.Drawing.Size(0, 30);
            this.storeItems.Mnemocode = "STORE_ESFI";
            this.storeItems.Name = "storeItems";
            this.storeItems.ObjectList = null;
            this.storeItems.SearchingEnabled = true;
            this.storeItems.Size = new System.Drawing.Size(854, 63);
            this.storeItems.SupportsSorting = true;
            this.storeItems.TabIndex = 2;
            // 
            // lblStore
            // 
            this.lblStore.AutoSize = true;
            this.lblStore.Location = new System.Drawing.Point(8, 36);
            this.lblStore.Name = "lblStore";
            this.lblStore.Size = new System.Drawing.Size(49, 13);
            this.lblStore.TabIndex = 4;
            this.lblStore.Text = "Склады:";
            // 
            // lblEsfiPath
            // 
            this.lblEsfiPath.AutoSize = true;
            this.lblEsfiPath.Location = new System.Drawing.Point(6, 16);
            this.lblEsfiPath.Name = "lblEsfiPath";
            this.lblEsfiPath.Size = new System.Drawing.Size(101, 13);
            this.lblEsfiPath.TabIndex = 0;
            this.lblEsfiPath.Text = "Каталог экспорта:";
            // 
            // selectEsfiExport
            // 
            this.selectEsfiExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectEsfiExport.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectEsfiExport.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Separator;
            this.selectEsfiExport.ButtonVisible1 = true;
            this.selectEsfiExport.ButtonVisible2 = false;
            this.selectEsfiExport.DataMember = "ESFI_EXPORT_PATH";
            this.selectEsfiExport.DataMemberId = null;
            this.selectEsfiExport.Location = new System.Drawing.Point(113, 12);
            this.selectEsfiExport.Name = "selectEsfiExport";
            this.selectEsfiExport.ReadOnly = false;
            this.selectEsfiExport.ReadOnlyText = false;
            this.selectEsfiExport.SelectForSpace = false;
            this.selectEsfiExport.Size = new System.Drawing.Size(469, 20);
            this.selectEsfiExport.TabIndex = 0;
            this.selectEsfiExport.Value = "";
            this.selectEsfiExport.ValueId = 0L;
            // 
            // groupBoxControl
            // 
            this.groupBoxControl.Controls.Add(this.cbIsComittent);
            this.groupBoxControl.Controls.Add(this.txtMcod);
            this.groupBoxControl.Controls.Add(this.ralraRexLabel44);
            this.groupBoxControl.Controls.Add(this.EnableCRCValidCheckBox);
            this.groupBoxControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxControl.Location = new System.Drawing.Point(0, 202);
            this.groupBoxControl.Name = "groupBoxControl";
            this.groupBoxControl.Size = new System.Drawing.Size(926, 38);
            this.groupBoxControl.TabIndex = 2;
            this.groupBoxControl.TabStop = false;
            this.groupBoxControl.Text = "Контроль корректности загрузки эл. накладных";
            // 
            // cbIsComittent
            // 
            this.cbIsComittent.AutoSize = true;
            this.cbIsComittent.Location = new System.Drawing.Point(791, 15);
            this.cbIsComittent.Name = "cbIsComittent";
            this.cbIsComittent.Size = new System.Drawing.Size(75, 17);
            this.cbIsComittent.TabIndex = 16;
            this.cbIsComittent.Text = "Комитент";
            this.cbIsComittent.UseVisualStyleBackColor = true;
            // 
            // txtMcod
            // 
            this.txtMcod.Enabled = false;
            this.txtMcod.Location = new System.Drawing.Point(657, 13);
            this.txtMcod.MaxLength = 100;
            this.txtMcod.Name = "txtMcod";
            this.txtMcod.Size = new System.Drawing.Size(114, 20);
            this.txtMcod.TabIndex = 4;
            // 
            // ralraRexLabel44
            // 
            this.ralraRexLabel44.AutoSize = true;
            this.ralraRexLabel44.Location = new System.Drawing.Point(603, 16);
            this.ralraRexLabel44.Name = "ralraRexLabel44";
            this.ralraRexLabel44.Size = new System.Drawing.Size(48, 13);
            this.ralraRexLabel44.TabIndex = 3;
            this.ralraRexLabel44.Text = "Код ПЦ:";
            // 
            // EnableCRCValidCheckBox
            // 
            this.EnableCRCValidCheckBox.AutoSize = true;
            this.EnableCRCValidCheckBox.Location = new System.Drawing.Point(6, 15);
            this.EnableCRCValidCheckBox.Name = "EnableCRCValidCheckBox";
            this.EnableCRCValidCheckBox.Size = new System.Drawing.Size(443, 17);
            this.EnableCRCValidCheckBox.TabIndex = 0;
            this.EnableCRCValidCheckBox.Text = "Проверять соответствие контрольных сумм при отработке приходных накладных";
            this.EnableCRCValidCheckBox.UseVisualStyleBackColor = true;
            this.EnableCRCValidCheckBox.CheckedChanged += new System.EventHandler(this.EnableCRCValidCheckBox_CheckedChanged);
            // 
            // grDigitalInvoiceReaderType
            // 
            this.grDigitalInvoiceReaderType.Controls.Add(this.bRefresh);
            this.grDigitalInvoiceReaderType.Controls.Add(this.bInvoiceLoaderSetup);
            this.grDigitalInvoiceReaderType.Controls.Add(this.beInvoiceLoaderSettingsFile);
            this.grDigitalInvoiceReaderType.Controls.Add(this.label1);
            this.grDigitalInvoiceReaderType.Controls.Add(this.label3);
            this.grDigitalInvoiceReaderType.Controls.Add(this.cbeDigitalInvoiceReaderName);
            this.grDigitalInvoiceReaderType.Dock = System.Windows.Forms.DockStyle.Top;
            this.grDigitalInvoiceReaderType.Location = new System.Drawing.Point(0, 136);
            this.grDigitalInvoiceReaderType.Name = "grDigitalInvoiceReaderType";
            this.grDigitalInvoiceReaderType.Size = new System.Drawing.Size(926, 66);
            this.grDigitalInvoiceReaderType.TabIndex = 1;
            this.grDigitalInvoiceReaderType.TabStop = false;
            this.grDigitalInvoiceReaderType.Text = "Тип загрузчика эл. накладных";
            // 
            // bRefresh
            // 
            this.bRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bRefresh.Location = new System.Drawing.Point(846, 14);
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Size = new System.Drawing.Size(72, 23);
            this.bRefresh.TabIndex = 2;
            this.bRefresh.Text = "Обновить";
            this.bRefresh.UseVisualStyleBackColor = true;
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // bInvoiceLoaderSetup
            // 
            this.bInvoiceLoaderSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bInvoiceLoaderSetup.Location = new System.Drawing.Point(846, 38);
            this.bInvoiceLoaderSetup.Name = "bInvoiceLoaderSetup";
            this.bInvoiceLoaderSetup.Size = new System.Drawing.Size(72, 22);
            this.bInvoiceLoaderSetup.TabIndex = 5;
            this.bInvoiceLoaderSetup.Text = "Настроить";
            this.bInvoiceLoaderSetup.UseVisualStyleBackColor = true;
            this.bInvoiceLoaderSetup.Click += new System.EventHandler(this.bInvoiceLoaderSetup_Click);
            // 
            // beInvoiceLoaderSettingsFile
            // 
            this.beInvoiceLoaderSettingsFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.beInvoiceLoaderSettingsFile.BackColor = System.Drawing.SystemColors.Window;
            this.beInvoiceLoaderSettingsFile.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.beInvoiceLoaderSettingsFile.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.beInvoiceLoaderSettingsFile.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.beInvoiceLoaderSettingsFile.Button.Location = new System.Drawing.Point(683, 0);
            this.beInvoiceLoaderSettingsFile.Button.Name = "internalBtn";
            this.beInvoiceLoaderSettingsFile.Button.Size = new System.Drawing.Size(17, 16);
            this.beInvoiceLoaderSettingsFile.Button.TabIndex = 0;
            this.beInvoiceLoaderSettingsFile.Button.TabStop = false;
            this.beInvoiceLoaderSettingsFile.Button.Text = "...";
            this.beInvoiceLoaderSettingsFile.Button.UseCompatibleTextRendering = true;
            this.beInvoiceLoaderSettingsFile.ButtonShortcut = System.Windows.Forms.Keys.None;
            this.beInvoiceLoaderSettingsFile.DataMember = null;
            this.beInvoiceLoaderSettingsFile.EnterMoveNextControl = true;
            this.beInvoiceLoaderSettingsFile.LastSearchString = "";
            this.beInvoiceLoaderSettingsFile.Location = new System.Drawing.Point(139, 39);
            this.beInvoiceLoaderSettingsFile.Name = "beInvoiceLoaderSettingsFile";
            this.beInvoiceLoaderSettingsFile.NumericOnly = false;
            this.beInvoiceLoaderSettingsFile.SetFromTemplate = false;
            this.beInvoiceLoaderSettingsFile.Size = new System.Drawing.Size(704, 20);
            this.beInvoiceLoaderSettingsFile.TabIndex = 1;
            this.beInvoiceLoaderSettingsFile.Value = "";
            this.beInvoiceLoaderSettingsFile.ButtonClick += new System.EventHandler(this.beInvoiceLoaderSettingsFile_ButtonClick);
            this.beInvoiceLoaderSettingsFile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.beInvoiceLoaderSettingsFile_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Файл настройки:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Наименование:";
            // 
            // cbeDigitalInvoiceReaderName
            // 
            this.cbeDigitalInvoiceReaderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbeDigitalInvoiceReaderName.DataMember = "NAME";
            this.cbeDigitalInvoiceReaderName.DataMemberId = "KEY";
            this.cbeDigitalInvoiceReaderName.DisplayMember = "NAME";
            this.cbeDigitalInvoiceReaderName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbeDigitalInvoiceReaderName.FormattingEnabled = true;
            this.cbeDigitalInvoiceReaderName.Location = new System.Drawing.Point(139, 15);
            this.cbeDigitalInvoiceReaderName.Name = "cbeDigitalInvoiceReaderName";
            this.cbeDigitalInvoiceReaderName.Size = new System.Drawing.Size(704, 21);
            this.cbeDigitalInvoiceReaderName.TabIndex = 0;
            this.cbeDigitalInvoiceReaderName.ValueMember = "KEY";
            this.cbeDigitalInvoiceReaderName.ValueRequired = false;
            this.cbeDigitalInvoiceReaderName.SelectedIndexChanged += new System.EventHandler(this.cbeDigitalInvoiceReaderName_SelectedIndexChanged);
            // 
            // grPathImportExport
            // 
            this.grPathImportExport.Controls.Add(this.mpsAPExport);
            this.grPathImportExport.Controls.Add(this.label10);
            this.grPathImportExport.Controls.Add(this.mpsInvoiceAccessPoint);
            this.grPathImportExport.Controls.Add(this.label8);
            this.grPathImportExport.Controls.Add(this.label2);
            this.grPathImportExport.Controls.Add(this.lblMnemocod);
            this.grPathImportExport.Controls.Add(this.selectExport);
            this.grPathImportExport.Controls.Add(this.selectImport);
            this.grPathImportExport.Dock = System.Windows.Forms.DockStyle.Top;
            this.grPathImportExport.Location = new System.Drawing.Point(0, 0);
            this.grPathImportExport.Name = "grPathImportExport";
            this.grPathImportExport.Size = new System.Drawing.Size(926, 136);
            this.grPathImportExport.TabIndex = 0;
            this.grPathImportExport.TabStop = false;
            this.grPathImportExport.Text = "Пути экспорта/импорта";
            // 
            // mpsAPExport
            // 
            this.mpsAPExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mpsAPExport.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.Simple;
            this.mpsAPExport.Location = new System.Drawing.Point(139, 100);
            this.mpsAPExport.Margin = new System.Windows.Forms.Padding(4);
            this.mpsAPExport.Mnemocode = "ACCESS_POINT";
            this.mpsAPExport.Name = "mpsAPExport";
            this.mpsAPExport.Size = new System.Drawing.Size(779, 21);
            this.mpsAPExport.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 89);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(126, 42);
            this.label10.TabIndex = 6;
            this.label10.Text = "Точка доступа для экспорта расходной накладной:";
            // 
            // mpsInvoiceAccessPoint
            // 
            this.mpsInvoiceAccessPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mpsInvoiceAccessPoint.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.Simple;
            this.mpsInvoiceAccessPoint.Location = new System.Drawing.Point(139, 67);
            this.mpsInvoiceAccessPoint.Margin = new System.Windows.Forms.Padding(4);
            this.mpsInvoiceAccessPoint.Mnemocode = "ACCESS_POINT";
            this.mpsInvoiceAccessPoint.Name = "mpsInvoiceAccessPoint";
            this.mpsInvoiceAccessPoint.Size = new System.Drawing.Size(779, 21);
        }
    }
}
