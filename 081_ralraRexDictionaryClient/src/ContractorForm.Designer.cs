using DevExpress.XtraEditors.Repository;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx;


namespace ralraRex.Dictionary.Client
{
	/// <summary>
	/// Диалоговое окно контрагентов.
	/// </summary>
	partial class ContractorForm
    {

        private void InitializeComponentPart4()
        {     
            this.mpsInvoiceAccessPoint.TabIndex = 2;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 63);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(126, 28);
            this.label8.TabIndex = 4;
            this.label8.Text = "Точка доступа для получения накладных:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Каталог экспорта:";
            // 
            // lblMnemocod
            // 
            this.lblMnemocod.AutoSize = true;
            this.lblMnemocod.Location = new System.Drawing.Point(6, 18);
            this.lblMnemocod.Name = "lblMnemocod";
            this.lblMnemocod.Size = new System.Drawing.Size(97, 13);
            this.lblMnemocod.TabIndex = 0;
            this.lblMnemocod.Text = "Каталог импорта:";
            // 
            // selectExport
            // 
            this.selectExport.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.selectExport.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectExport.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Delete;
            this.selectExport.ButtonVisible1 = true;
            this.selectExport.ButtonVisible2 = false;
            this.selectExport.DataMember = "FOLDER_EXPORT_ACT_RETURN_TO_CONTRACTOR";
            this.selectExport.DataMemberId = null;
            this.selectExport.Location = new System.Drawing.Point(139, 40);
            this.selectExport.Name = "selectExport";
            this.selectExport.ReadOnly = false;
            this.selectExport.ReadOnlyText = false;
            this.selectExport.SelectForSpace = false;
            this.selectExport.Size = new System.Drawing.Size(779, 20);
            this.selectExport.TabIndex = 1;
            this.selectExport.Value = "";
            this.selectExport.ValueId = 0;
            this.selectExport.ButtonClick +=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(selectExport_ButtonClick);
            // 
            // selectImport
            // 
            this.selectImport.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.selectImport.ButtonKind1 = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            this.selectImport.ButtonKind2 = DevExpress.XtraEditors.Controls.ButtonPredefines.Delete;
            this.selectImport.ButtonVisible1 = true;
            this.selectImport.ButtonVisible2 = false;
            this.selectImport.DataMember = "FOLDER_INVOICE_IMPORT";
            this.selectImport.DataMemberId = null;
            this.selectImport.Location = new System.Drawing.Point(139, 14);
            this.selectImport.Name = "selectImport";
            this.selectImport.ReadOnly = false;
            this.selectImport.ReadOnlyText = false;
            this.selectImport.SelectForSpace = false;
            this.selectImport.Size = new System.Drawing.Size(779, 20);
            this.selectImport.TabIndex = 0;
            this.selectImport.Value = "";
            this.selectImport.ValueId = 0;
            this.selectImport.ButtonClick +=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(selectImport_ButtonClick);



            tabPageMain.Controls.Add(this.tableLayoutPanelDirBuhMol);
            tabPageMain.Controls.Add(this.tableLayoutPanelParentContractor);
            tabPageMain.Controls.Add(this.tableLayoutPanelContractorGroups);
            tabPageMain.Controls.Add(this.tableLayoutPanelBankAddress);
            tabPageMain.Controls.Add(this.tableLayoutPanelBank);
            tabPageMain.Controls.Add(this.tableLayoutPanelPhoneEmailFilial);
            tabPageMain.Controls.Add(this.tableLayoutPanelLegalPersonNames);
            tabPageMain.Controls.Add(this.tableLayoutPanelAddresses);
            tabPageMain.Controls.Add(this.tableLayoutPanelInnStuff);
            tabPageMain.Controls.Add(this.tableLayoutPanelMainInfo);
            tabPageMain.Location = new System.Drawing.Point(4, 28);
            tabPageMain.Name = "tabPageMain";
            tabPageMain.Size = new System.Drawing.Size(926, 403);
            tabPageMain.TabIndex = 20;
            tabPageMain.Text = "Данные";
            tabPageMain.UseVisualStyleBackColor = true;

            // 
            // tableLayoutPanelDirBuhMol
            // 
            this.tableLayoutPanelDirBuhMol.ColumnCount = 8;
            this.tableLayoutPanelDirBuhMol.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanelDirBuhMol.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelDirBuhMol.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanelDirBuhMol.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelDirBuhMol.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 102F));
            this.tableLayoutPanelDirBuhMol.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelDirBuhMol.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanelDirBuhMol.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelDirBuhMol.Controls.Add(this.tbBuhDoc, 7, 0);
            this.tableLayoutPanelDirBuhMol.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanelDirBuhMol.Controls.Add(this.label41, 6, 0);
            this.tableLayoutPanelDirBuhMol.Controls.Add(this.tbDirectorFIO, 1, 0);
            this.tableLayoutPanelDirBuhMol.Controls.Add(this.tbBuhFIO, 5, 0);
            this.tableLayoutPanelDirBuhMol.Controls.Add(this.label42, 2, 0);
            this.tableLayoutPanelDirBuhMol.Controls.Add(this.label6, 4, 0);
            this.tableLayoutPanelDirBuhMol.Controls.Add(this.tbDirectorDoc, 3, 0);
            this.tableLayoutPanelDirBuhMol.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelDirBuhMol.Location = new System.Drawing.Point(0, 370);
            this.tableLayoutPanelDirBuhMol.Name = "tableLayoutPanelDirBuhMol";
            this.tableLayoutPanelDirBuhMol.RowCount = 1;
            this.tableLayoutPanelDirBuhMol.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDirBuhMol.Size = new System.Drawing.Size(926, 26);
            this.tableLayoutPanelDirBuhMol.TabIndex = 76;
            // 
            // tbBuhDoc
            // 
            this.tbBuhDoc.Location = new System.Drawing.Point(752, 3);
            this.tbBuhDoc.MaxLength = 300;
            this.tbBuhDoc.Name = "tbBuhDoc";
            this.tbBuhDoc.Size = new System.Drawing.Size(130, 20);
            this.tbBuhDoc.TabIndex = 3;
            this.tbBuhDoc.TextChanged += new System.EventHandler(this.tbBuhDoc_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 26);
            this.label5.TabIndex = 49;
            this.label5.Text = "Директор (ФИО):";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(692, 0);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(54, 13);
            this.label41.TabIndex = 55;
            this.label41.Text = "№ довер:";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbDirectorFIO
            // 
            this.tbDirectorFIO.Location = new System.Drawing.Point(85, 3);
            this.tbDirectorFIO.MaxLength = 300;
            this.tbDirectorFIO.Name = "tbDirectorFIO";
            this.tbDirectorFIO.Size = new System.Drawing.Size(150, 20);
            this.tbDirectorFIO.TabIndex = 0;
            this.tbDirectorFIO.TextChanged += new System.EventHandler(this.tbDirectorFIO_TextChanged);
            // 
            // tbBuhFIO
            // 
            this.tbBuhFIO.Location = new System.Drawing.Point(536, 3);
            this.tbBuhFIO.MaxLength = 300;
            this.tbBuhFIO.Name = "tbBuhFIO";
            this.tbBuhFIO.Size = new System.Drawing.Size(150, 20);
            this.tbBuhFIO.TabIndex = 2;
            this.tbBuhFIO.TextChanged += new System.EventHandler(this.tbBuhFIO_TextChanged);
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label42.Location = new System.Drawing.Point(241, 0);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(51, 26);
            this.label42.TabIndex = 51;
            this.label42.Text = "№ довер:";
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(434, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 26);
            this.label6.TabIndex = 53;
            this.label6.Text = "Гл. бухгалтер (ФИО):";
            // 
            // tbDirectorDoc
            // 
            this.tbDirectorDoc.Location = new System.Drawing.Point(298, 3);
            this.tbDirectorDoc.MaxLength = 300;
            this.tbDirectorDoc.Name = "tbDirectorDoc";
            this.tbDirectorDoc.Size = new System.Drawing.Size(130, 20);
            this.tbDirectorDoc.TabIndex = 1;
            this.tbDirectorDoc.TextChanged += new System.EventHandler(this.tbDirectorDoc_TextChanged);
            // 
            // tableLayoutPanelParentContractor
            // 
            this.tableLayoutPanelParentContractor.AutoSize = true;
            this.tableLayoutPanelParentContractor.ColumnCount = 4;
            this.tableLayoutPanelParentContractor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 157F));
            this.tableLayoutPanelParentContractor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelParentContractor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanelParentContractor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 231F));
            this.tableLayoutPanelParentContractor.Controls.Add(this.label45, 0, 0);
            this.tableLayoutPanelParentContractor.Controls.Add(this.mpdscParent, 1, 0);
            this.tableLayoutPanelParentContractor.Controls.Add(this.label9, 2, 0);
            this.tableLayoutPanelParentContractor.Controls.Add(this.mpdscMatOtv, 3, 0);
            this.tableLayoutPanelParentContractor.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelParentContractor.Location = new System.Drawing.Point(0, 344);
            this.tableLayoutPanelParentContractor.Name = "tableLayoutPanelParentContractor";
            this.tableLayoutPanelParentContractor.RowCount = 1;
            this.tableLayoutPanelParentContractor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelParentContractor.Size = new System.Drawing.Size(926, 26);
            this.tableLayoutPanelParentContractor.TabIndex = 0;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label45.Location = new System.Drawing.Point(3, 0);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(151, 26);
            this.label45.TabIndex = 61;
            this.label45.Text = "Родительский контрагент:";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mpdscParent
            // 
            this.mpdscParent.BackColor = System.Drawing.SystemColors.Window;
            this.mpdscParent.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpdscParent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mpdscParent.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartsWith;
            this.mpdscParent.FocusAfterSelectEntity = true;
            this.mpdscParent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpdscParent.Location = new System.Drawing.Point(160, 3);
            this.mpdscParent.Name = "mpdscParent";
            this.mpdscParent.PluginMnemocode = "CONTRACTOR";
            this.mpdscParent.ReadOnly = false;
            this.mpdscParent.SelectNextControlAfterSelectEntity = false;
            this.mpdscParent.Size = new System.Drawing.Size(485, 20);
            this.mpdscParent.TabIndex = 0;
            this.mpdscParent.UseEnterToOpenPlugin = true;
            this.mpdscParent.UseSpaceToOpenPlugin = true;
            this.mpdscParent.BeforePluginShow += new System.ComponentModel.CancelEventHandler(mpdscParent_BeforePluginShow);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(651, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 26);
            this.label9.TabIndex = 57;
            this.label9.Text = "МОЛ:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mpdscMatOtv
            // 
            this.mpdscMatOtv.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpdscMatOtv.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartsWith;
            this.mpdscMatOtv.FocusAfterSelectEntity = true;
            this.mpdscMatOtv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpdscMatOtv.Location = new System.Drawing.Point(698, 3);
            this.mpdscMatOtv.Name = "mpdscMatOtv";
            this.mpdscMatOtv.PluginMnemocode = "EMPLOYEE";
            this.mpdscMatOtv.ReadOnly = false;
            this.mpdscMatOtv.SelectNextControlAfterSelectEntity = false;
            this.mpdscMatOtv.Size = new System.Drawing.Size(225, 20);
            this.mpdscMatOtv.TabIndex = 30;
            this.mpdscMatOtv.UseEnterToOpenPlugin = true;
            this.mpdscMatOtv.UseSpaceToOpenPlugin = true;
            this.mpdscMatOtv.ValueChanged += new System.EventHandler(this.mpdscMatOtv_ValueChanged);
            // 
            // tableLayoutPanelContractorGroups
            // 
            this.tableLayoutPanelContractorGroups.ColumnCount = 6;
            this.tableLayoutPanelContractorGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanelContractorGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 447F));
            this.tableLayoutPanelContractorGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 91F));
            this.tableLayoutPanelContractorGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 71F));
            this.tableLayoutPanelContractorGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.tableLayoutPanelContractorGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 375F));
            this.tableLayoutPanelContractorGroups.Controls.Add(this.lblGroupOfContractor, 0, 0);
            this.tableLayoutPanelContractorGroups.Controls.Add(this.listContractorGroup, 1, 0);
            this.tableLayoutPanelContractorGroups.Controls.Add(this.ralraRexLabel43, 2, 0);
            this.tableLayoutPanelContractorGroups.Controls.Add(this.numDeferredPayment, 3, 0);
            this.tableLayoutPanelContractorGroups.Controls.Add(this.ralraRexLabel42, 4, 0);
            this.tableLayoutPanelContractorGroups.Controls.Add(this.numDelivery, 5, 0);
            this.tableLayoutPanelContractorGroups.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelContractorGroups.Location = new System.Drawing.Point(0, 306);
            this.tableLayoutPanelContractorGroups.Name = "tableLayoutPanelContractorGroups";
            this.tableLayoutPanelContractorGroups.RowCount = 1;
            this.tableLayoutPanelContractorGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelContractorGroups.Size = new System.Drawing.Size(926, 38);
            this.tableLayoutPanelContractorGroups.TabIndex = 72;
            // 
            // lblGroupOfContractor
            // 
            this.lblGroupOfContractor.Location = new System.Drawing.Point(3, 0);
            this.lblGroupOfContractor.Name = "lblGroupOfContractor";
            this.lblGroupOfContractor.Size = new System.Drawing.Size(79, 29);
            this.lblGroupOfContractor.TabIndex = 47;
            this.lblGroupOfContractor.Text = "Группы контрагентов:";
            // 
            // listContractorGroup
            // 
            this.listContractorGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listContractorGroup.Location = new System.Drawing.Point(88, 3);
            this.listContractorGroup.Name = "listContractorGroup";
            this.listContractorGroup.Size = new System.Drawing.Size(441, 44);
            this.listContractorGroup.TabIndex = 0;
            // 
            // ralraRexLabel43
            // 
            this.ralraRexLabel43.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel43.Location = new System.Drawing.Point(535, 0);
            this.ralraRexLabel43.Name = "ralraRexLabel43";
            this.ralraRexLabel43.Size = new System.Drawing.Size(85, 50);
            this.ralraRexLabel43.TabIndex = 65;
            this.ralraRexLabel43.Text = "Отсрочка платежа, дн.:";
            // 
            // numDeferredPayment
            // 
            this.numDeferredPayment.Location = new System.Drawing.Point(626, 3);
            this.numDeferredPayment.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numDeferredPayment.Name = "numDeferredPayment";
            this.numDeferredPayment.Size = new System.Drawing.Size(65, 20);
            this.numDeferredPayment.TabIndex = 1;
            this.numDeferredPayment.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ralraRexLabel42
            // 
            this.ralraRexLabel42.Location = new System.Drawing.Point(697, 0);
            this.ralraRexLabel42.Name = "ralraRexLabel42";
            this.ralraRexLabel42.Size = new System.Drawing.Size(113, 28);
            this.ralraRexLabel42.TabIndex = 67;
            this.ralraRexLabel42.Text = "Срок отгрузки интернет-заказа, дн:";
            // 
            // numDelivery
            // 
            this.numDelivery.Location = new System.Drawing.Point(841, 3);
            this.numDelivery.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numDelivery.Name = "numDelivery";
            this.numDelivery.Size = new System.Drawing.Size(67, 20);
            this.numDelivery.TabIndex = 2;
            this.numDelivery.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tableLayoutPanelBankAddress
            // 
            this.tableLayoutPanelBankAddress.ColumnCount = 2;
            this.tableLayoutPanelBankAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanelBankAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelBankAddress.Controls.Add(this.ralraRexLabel13, 0, 0);
            this.tableLayoutPanelBankAddress.Controls.Add(this.txtAdressOfBank, 1, 0);
            this.tableLayoutPanelBankAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelBankAddress.Location = new System.Drawing.Point(0, 277);
            this.tableLayoutPanelBankAddress.Name = "tableLayoutPanelBankAddress";
            this.tableLayoutPanelBankAddress.RowCount = 1;
            this.tableLayoutPanelBankAddress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelBankAddress.Size = new System.Drawing.Size(926, 29);
            this.tableLayoutPanelBankAddress.TabIndex = 77;
            // 
            // ralraRexLabel13
            // 
            this.ralraRexLabel13.AutoSize = true;
            this.ralraRexLabel13.Location = new System.Drawing.Point(3, 0);
            this.ralraRexLabel13.Name = "ralraRexLabel13";
            this.ralraRexLabel13.Size = new System.Drawing.Size(74, 13);
            this.ralraRexLabel13.TabIndex = 37;
            this.ralraRexLabel13.Text = "Адрес банка:";
            this.ralraRexLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtAdressOfBank
            // 
            this.txtAdressOfBank.DataMember = "BANK_ADDRESS";
            this.txtAdressOfBank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAdressOfBank.Location = new System.Drawing.Point(85, 3);
            this.txtAdressOfBank.Name = "txtAdressOfBank";
            this.txtAdressOfBank.ReadOnly = false;
            this.txtAdressOfBank.Size = new System.Drawing.Size(838, 23);
            this.txtAdressOfBank.TabIndex = 0;
            this.txtAdressOfBank.Value = "";
            // 
            // tableLayoutPanelBank
            // 
            this.tableLayoutPanelBank.ColumnCount = 6;
            this.tableLayoutPanelBank.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 91F));
            this.tableLayoutPanelBank.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 217F));
            this.tableLayoutPanelBank.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tableLayoutPanelBank.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 187F));
            this.tableLayoutPanelBank.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanelBank.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 598F));
            this.tableLayoutPanelBank.Controls.Add(this.ralraRexLabel12, 0, 0);
            this.tableLayoutPanelBank.Controls.Add(this.txtBank, 1, 0);
            this.tableLayoutPanelBank.Controls.Add(this.ralraRexLabel14, 0, 1);
            this.tableLayoutPanelBank.Controls.Add(this.txtKorBank, 1, 1);
            this.tableLayoutPanelBank.Controls.Add(this.txtAccount, 3, 0);
            this.tableLayoutPanelBank.Controls.Add(this.ralraRexLabel11, 2, 0);
            this.tableLayoutPanelBank.Controls.Add(this.ralraRexLabel15, 2, 1);
            this.tableLayoutPanelBank.Controls.Add(this.txtKorAccount, 3, 1);
            this.tableLayoutPanelBank.Controls.Add(this.ralraRexLabel16, 4, 0);
            this.tableLayoutPanelBank.Controls.Add(this.chkCheckContracts, 5, 1);
            this.tableLayoutPanelBank.Controls.Add(this.txtBik, 5, 0);
            this.tableLayoutPanelBank.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelBank.Location = new System.Drawing.Point(0, 223);
            this.tableLayoutPanelBank.Name = "tableLayoutPanelBank";
            this.tableLayoutPanelBank.RowCount = 2;
            this.tableLayoutPanelBank.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelBank.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelBank.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelBank.Size = new System.Drawing.Size(926, 54);
            this.tableLayoutPanelBank.TabIndex = 75;
            // 
            // ralraRexLabel12
            // 
            this.ralraRexLabel12.AutoSize = true;
            this.ralraRexLabel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel12.Location = new System.Drawing.Point(3, 0);
            this.ralraRexLabel12.Name = "ralraRexLabel12";
            this.ralraRexLabel12.Size = new System.Drawing.Size(85, 26);
            this.ralraRexLabel12.TabIndex = 33;
            this.ralraRexLabel12.Text = "Банк:";
            this.ralraRexLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBank
            // 
            this.txtBank.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtBank.DataMember = "BANK";
            this.txtBank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBank.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtBank.Location = new System.Drawing.Point(94, 3);
            this.txtBank.Mask = "";
            this.txtBank.Name = "txtBank";
            this.txtBank.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtBank.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtBank.ReadOnly = false;
            this.txtBank.Size = new System.Drawing.Size(211, 20);
            this.txtBank.TabIndex = 0;
            this.txtBank.Value = "";
            // 
            // ralraRexLabel14
            // 
            this.ralraRexLabel14.AutoSize = true;
            this.ralraRexLabel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel14.Location = new System.Drawing.Point(3, 26);
            this.ralraRexLabel14.Name = "ralraRexLabel14";
            this.ralraRexLabel14.Size = new System.Drawing.Size(85, 28);
            this.ralraRexLabel14.TabIndex = 39;
            this.ralraRexLabel14.Text = "Корр. банк:";
            this.ralraRexLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtKorBank
            // 
            this.txtKorBank.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtKorBank.DataMember = "CORR_BANK";
            this.txtKorBank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtKorBank.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtKorBank.Location = new System.Drawing.Point(94, 29);
            this.txtKorBank.Mask = "";
            this.txtKorBank.Name = "txtKorBank";
            this.txtKorBank.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtKorBank.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtKorBank.ReadOnly = false;
            this.txtKorBank.Size = new System.Drawing.Size(211, 20);
            this.txtKorBank.TabIndex = 3;
            this.txtKorBank.Value = "";
            // 
            // txtAccount
            // 
            this.txtAccount.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtAccount.DataMember = "ACCOUNT";
            this.txtAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAccount.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtAccount.Location = new System.Drawing.Point(388, 3);
            this.txtAccount.Mask = "";
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtAccount.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtAccount.Properties.MaxLength = 20;
            this.txtAccount.ReadOnly = false;
            this.txtAccount.Size = new System.Drawing.Size(181, 20);
            this.txtAccount.TabIndex = 1;
            this.txtAccount.Value = "";
            // 
            // ralraRexLabel11
            // 
            this.ralraRexLabel11.AutoSize = true;
            this.ralraRexLabel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel11.Location = new System.Drawing.Point(311, 0);
            this.ralraRexLabel11.Name = "ralraRexLabel11";
            this.ralraRexLabel11.Size = new System.Drawing.Size(71, 26);
            this.ralraRexLabel11.TabIndex = 35;
            this.ralraRexLabel11.Text = "Счет:";
            this.ralraRexLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ralraRexLabel15
            // 
            this.ralraRexLabel15.AutoSize = true;
            this.ralraRexLabel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel15.Location = new System.Drawing.Point(311, 26);
            this.ralraRexLabel15.Name = "ralraRexLabel15";
            this.ralraRexLabel15.Size = new System.Drawing.Size(71, 28);
            this.ralraRexLabel15.TabIndex = 41;
            this.ralraRexLabel15.Text = "Корр. счет:";
            this.ralraRexLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtKorAccount
            // 
            this.txtKorAccount.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtKorAccount.DataMember = "CORR_ACCOUNT";
            this.txtKorAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtKorAccount.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtKorAccount.Location = new System.Drawing.Point(388, 29);
            this.txtKorAccount.Mask = "";
            this.txtKorAccount.Name = "txtKorAccount";
            this.txtKorAccount.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtKorAccount.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtKorAccount.Properties.MaxLength = 20;
            this.txtKorAccount.ReadOnly = false;
            this.txtKorAccount.Size = new System.Drawing.Size(181, 20);
            this.txtKorAccount.TabIndex = 4;
            this.txtKorAccount.Value = "";
            // 
            // ralraRexLabel16
            // 
            this.ralraRexLabel16.AutoSize = true;
            this.ralraRexLabel16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel16.Location = new System.Drawing.Point(575, 0);
            this.ralraRexLabel16.Name = "ralraRexLabel16";
            this.ralraRexLabel16.Size = new System.Drawing.Size(37, 26);
            this.ralraRexLabel16.TabIndex = 43;
            this.ralraRexLabel16.Text = "БИК:";
            this.ralraRexLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkCheckContracts
            // 
            this.chkCheckContracts.AutoSize = true;
            this.chkCheckContracts.Location = new System.Drawing.Point(618, 29);
            this.chkCheckContracts.Name = "chkCheckContracts";
            this.chkCheckContracts.Size = new System.Drawing.Size(130, 17);
            this.chkCheckContracts.TabIndex = 5;
            this.chkCheckContracts.Text = "Контроль договоров";
            this.chkCheckContracts.UseVisualStyleBackColor = true;
            this.chkCheckContracts.CheckedChanged += new System.EventHandler(this.chkCheckContracts_CheckedChanged);
            // 
            // txtBik
            // 
            this.txtBik.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtBik.DataMember = "BIK";
            this.txtBik.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtBik.Location = new System.Drawing.Point(618, 3);
            this.txtBik.Mask = "";
            this.txtBik.Name = "txtBik";
            this.txtBik.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtBik.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtBik.Properties.MaxLength = 9;
            this.txtBik.ReadOnly = false;
            this.txtBik.Size = new System.Drawing.Size(265, 20);
            this.txtBik.TabIndex = 2;
            this.txtBik.Value = "";
            // 
            // tableLayoutPanelPhoneEmailFilial
            // 
            this.tableLayoutPanelPhoneEmailFilial.ColumnCount = 6;
            this.tableLayoutPanelPhoneEmailFilial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this.tableLayoutPanelPhoneEmailFilial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 182F));
            this.tableLayoutPanelPhoneEmailFilial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelPhoneEmailFilial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 214F));
            this.tableLayoutPanelPhoneEmailFilial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 78F));
            this.tableLayoutPanelPhoneEmailFilial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 626F));
            this.tableLayoutPanelPhoneEmailFilial.Controls.Add(this.txtFilialName, 5, 0);
            this.tableLayoutPanelPhoneEmailFilial.Controls.Add(this.chkIsFilial, 4, 0);
            this.tableLayoutPanelPhoneEmailFilial.Controls.Add(this.txtEMail, 3, 0);
            this.tableLayoutPanelPhoneEmailFilial.Controls.Add(this.ralraRexLabel10, 2, 0);
            this.tableLayoutPanelPhoneEmailFilial.Controls.Add(this.txtPhone, 1, 0);
            this.tableLayoutPanelPhoneEmailFilial.Controls.Add(this.ralraRexLabel9, 0, 0);
            this.tableLayoutPanelPhoneEmailFilial.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelPhoneEmailFilial.Location = new System.Drawing.Point(0, 196);
            this.tableLayoutPanelPhoneEmailFilial.Name = "tableLayoutPanelPhoneEmailFilial";
            this.tableLayoutPanelPhoneEmailFilial.RowCount = 1;
            this.tableLayoutPanelPhoneEmailFilial.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelPhoneEmailFilial.Size = new System.Drawing.Size(926, 27);
            this.tableLayoutPanelPhoneEmailFilial.TabIndex = 73;
            // 
            // txtFilialName
            // 
            this.txtFilialName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtFilialName.DataMember = "FILIAL_NAME";
            this.txtFilialName.Enabled = false;
            this.txtFilialName.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtFilialName.Location = new System.Drawing.Point(590, 3);
            this.txtFilialName.Mask = "";
            this.txtFilialName.Name = "txtFilialName";
            this.txtFilialName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtFilialName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtFilialName.Properties.MaxLength = 255;
            this.txtFilialName.ReadOnly = false;
            this.txtFilialName.Size = new System.Drawing.Size(293, 20);
            this.txtFilialName.TabIndex = 2;
            this.txtFilialName.Value = "";
            // 
            // chkIsFilial
            // 
            this.chkIsFilial.Location = new System.Drawing.Point(512, 3);
            this.chkIsFilial.Name = "chkIsFilial";
            this.chkIsFilial.Size = new System.Drawing.Size(72, 24);
            this.chkIsFilial.TabIndex = 24;
            this.chkIsFilial.Text = "Филиал";
            this.chkIsFilial.UseVisualStyleBackColor = true;
            this.chkIsFilial.CheckedChanged += new System.EventHandler(this.chkIsFilial_CheckedChanged);
            // 
            // txtEMail
            // 
            this.txtEMail.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtEMail.DataMember = "EMAIL";
            this.txtEMail.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtEMail.Location = new System.Drawing.Point(298, 3);
            this.txtEMail.Mask = "";
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtEMail.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtEMail.ReadOnly = false;
            this.txtEMail.Size = new System.Drawing.Size(208, 20);
            this.txtEMail.TabIndex = 1;
            this.txtEMail.Value = "";
            // 
            // ralraRexLabel10
            // 
            this.ralraRexLabel10.AutoSize = true;
            this.ralraRexLabel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel10.Location = new System.Drawing.Point(248, 0);
            this.ralraRexLabel10.Name = "ralraRexLabel10";
            this.ralraRexLabel10.Size = new System.Drawing.Size(44, 30);
            this.ralraRexLabel10.TabIndex = 31;
            this.ralraRexLabel10.Text = "E-mail:";
            this.ralraRexLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPhone
            // 
            this.txtPhone.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtPhone.DataMember = "PHONE";
            this.txtPhone.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtPhone.Location = new System.Drawing.Point(66, 3);
            this.txtPhone.Mask = "";
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtPhone.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtPhone.ReadOnly = false;
            this.txtPhone.Size = new System.Drawing.Size(176, 20);
            this.txtPhone.TabIndex = 0;
            this.txtPhone.Value = "";
            // 
            // ralraRexLabel9
            // 
            this.ralraRexLabel9.Location = new System.Drawing.Point(3, 0);
            this.ralraRexLabel9.Name = "ralraRexLabel9";
            this.ralraRexLabel9.Size = new System.Drawing.Size(57, 30);
            this.ralraRexLabel9.TabIndex = 29;
            this.ralraRexLabel9.Text = "Телефон:";
            this.ralraRexLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanelLegalPersonNames
            // 
            this.tableLayoutPanelLegalPersonNames.ColumnCount = 2;
            this.tableLayoutPanelLegalPersonNames.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 203F));
            this.tableLayoutPanelLegalPersonNames.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelLegalPersonNames.Controls.Add(this.tbLegalPersName, 1, 1);
            this.tableLayoutPanelLegalPersonNames.Controls.Add(this.lLegalPers, 0, 1);
            this.tableLayoutPanelLegalPersonNames.Controls.Add(this.tbLegalPersShortName, 1, 0);
            this.tableLayoutPanelLegalPersonNames.Controls.Add(this.lLegalPersShort, 0, 0);
            this.tableLayoutPanelLegalPersonNames.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelLegalPersonNames.Location = new System.Drawing.Point(0, 143);
            this.tableLayoutPanelLegalPersonNames.Name = "tableLayoutPanelLegalPersonNames";
            this.tableLayoutPanelLegalPersonNames.RowCount = 2;
            this.tableLayoutPanelLegalPersonNames.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelLegalPersonNames.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelLegalPersonNames.Size = new System.Drawing.Size(926, 53);
            this.tableLayoutPanelLegalPersonNames.TabIndex = 76;
            // 
            // tbLegalPersName
            // 
            this.tbLegalPersName.BackColor = System.Drawing.SystemColors.Window;
            this.tbLegalPersName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbLegalPersName.Enabled = false;
            this.tbLegalPersName.Location = new System.Drawing.Point(206, 29);
            this.tbLegalPersName.MaxLength = 0;
            this.tbLegalPersName.Name = "tbLegalPersName";
            this.tbLegalPersName.Size = new System.Drawing.Size(717, 20);
            this.tbLegalPersName.TabIndex = 1;
            // 
            // lLegalPers
            // 
            this.lLegalPers.AutoSize = true;
            this.lLegalPers.Location = new System.Drawing.Point(3, 26);
            this.lLegalPers.Name = "lLegalPers";
            this.lLegalPers.Size = new System.Drawing.Size(174, 13);
            this.lLegalPers.TabIndex = 25;
            this.lLegalPers.Text = "Юр.лицо (полное наименование):";
            this.lLegalPers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLegalPersShortName
            // 
            this.tbLegalPersShortName.BackColor = System.Drawing.SystemColors.Window;
            this.tbLegalPersShortName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbLegalPersShortName.Enabled = false;
            this.tbLegalPersShortName.Location = new System.Drawing.Point(206, 3);
            this.tbLegalPersShortName.MaxLength = 0;
            this.tbLegalPersShortName.Name = "tbLegalPersShortName";
            this.tbLegalPersShortName.Size = new System.Drawing.Size(717, 20);
            this.tbLegalPersShortName.TabIndex = 0;
            // 
            // lLegalPersShort
            // 
            this.lLegalPersShort.AutoSize = true;
            this.lLegalPersShort.Location = new System.Drawing.Point(3, 0);
            this.lLegalPersShort.Name = "lLegalPersShort";
            this.lLegalPersShort.Size = new System.Drawing.Size(179, 13);
            this.lLegalPersShort.TabIndex = 23;
            this.lLegalPersShort.Text = "Юр.лицо (краткое наименование):";
            this.lLegalPersShort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanelAddresses
            // 
            this.tableLayoutPanelAddresses.ColumnCount = 4;
            this.tableLayoutPanelAddresses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelAddresses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelAddresses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tableLayoutPanelAddresses.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 417F));
            this.tableLayoutPanelAddresses.Controls.Add(this.smartUrAddress, 3, 0);
            this.tableLayoutPanelAddresses.Controls.Add(this.labelUrAddress, 2, 0);
            this.tableLayoutPanelAddresses.Controls.Add(this.ralraRexLabel8, 0, 0);
            this.tableLayoutPanelAddresses.Controls.Add(this.txtAdress, 1, 0);
            this.tableLayoutPanelAddresses.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelAddresses.Location = new System.Drawing.Point(0, 108);
            this.tableLayoutPanelAddresses.Name = "tableLayoutPanelAddresses";
            this.tableLayoutPanelAddresses.RowCount = 1;
            this.tableLayoutPanelAddresses.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelAddresses.Size = new System.Drawing.Size(926, 35);
            this.tableLayoutPanelAddresses.TabIndex = 71;
            // 
            // smartUrAddress
            // 
            this.smartUrAddress.DataMember = "UR_ADDRESS";
            this.smartUrAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.smartUrAddress.Location = new System.Drawing.Point(512, 3);
            this.smartUrAddress.Name = "smartUrAddress";
            this.smartUrAddress.ReadOnly = false;
            this.smartUrAddress.Size = new System.Drawing.Size(411, 28);
            this.smartUrAddress.TabIndex = 1;
            this.smartUrAddress.Value = "";
            // 
            // labelUrAddress
            // 
            this.labelUrAddress.AutoSize = true;
            this.labelUrAddress.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelUrAddress.Location = new System.Drawing.Point(428, 0);
            this.labelUrAddress.Name = "labelUrAddress";
            this.labelUrAddress.Size = new System.Drawing.Size(78, 35);
            this.labelUrAddress.TabIndex = 27;
            this.labelUrAddress.Text = "Юридический адрес:";
            // 
            // ralraRexLabel8
            // 
            this.ralraRexLabel8.AutoSize = true;
            this.ralraRexLabel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.ralraRexLabel8.Location = new System.Drawing.Point(3, 0);
            this.ralraRexLabel8.Name = "ralraRexLabel8";
            this.ralraRexLabel8.Size = new System.Drawing.Size(41, 13);
            this.ralraRexLabel8.TabIndex = 21;
            this.ralraRexLabel8.Text = "Адрес:";
            // 
            // txtAdress
            // 
            this.txtAdress.DataMember = "ADDRESS";
            this.txtAdress.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtAdress.Location = new System.Drawing.Point(50, 3);
            this.txtAdress.Name = "txtAdress";
            this.txtAdress.ReadOnly = false;
            this.txtAdress.Size = new System.Drawing.Size(370, 28);
            this.txtAdress.TabIndex = 0;
            this.txtAdress.Value = "";
            // 
            // tableLayoutPanelInnStuff
            // 
            this.tableLayoutPanelInnStuff.AutoSize = true;
            this.tableLayoutPanelInnStuff.ColumnCount = 10;
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanelInnStuff.Controls.Add(this.ralraRexLabel4, 0, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.txtINN, 1, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.ralraRexLabel7, 2, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.txtKPP, 3, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.ralraRexLabel6, 6, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.txtOKPO, 5, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.ralraRexLabel5, 4, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.txtOKOHN, 7, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.lblFO_OGRN, 8, 0);
            this.tableLayoutPanelInnStuff.Controls.Add(this.txtFO_OGRN, 9, 0);
            this.tableLayoutPanelInnStuff.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanelInnStuff.Location = new System.Drawing.Point(0, 82);
            this.tableLayoutPanelInnStuff.Name = "tableLayoutPanelInnStuff";
            this.tableLayoutPanelInnStuff.RowCount = 1;
            this.tableLayoutPanelInnStuff.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelInnStuff.Size = new System.Drawing.Size(926, 26);
            this.tableLayoutPanelInnStuff.TabIndex = 70;
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel4.Location = new System.Drawing.Point(3, 0);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(34, 26);
            this.ralraRexLabel4.TabIndex = 11;
            this.ralraRexLabel4.Text = "ИНН:";
            this.ralraRexLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtINN
            // 
            this.txtINN.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtINN.DataMember = "INN";
            this.txtINN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtINN.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtINN.Location = new System.Drawing.Point(43, 3);
            this.txtINN.Mask = "";
            this.txtINN.Name = "txtINN";
            this.txtINN.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtINN.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtINN.Properties.MaxLength = 12;
            this.txtINN.ReadOnly = false;
            this.txtINN.Size = new System.Drawing.Size(128, 20);
            this.txtINN.TabIndex = 0;
            this.txtINN.Value = "";
            // 
            // ralraRexLabel7
            // 
            this.ralraRexLabel7.AutoSize = true;
            this.ralraRexLabel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel7.Location = new System.Drawing.Point(177, 0);
            this.ralraRexLabel7.Name = "ralraRexLabel7";
            this.ralraRexLabel7.Size = new System.Drawing.Size(33, 26);
            this.ralraRexLabel7.TabIndex = 17;
            this.ralraRexLabel7.Text = "КПП:";
            this.ralraRexLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtKPP
            // 
            this.txtKPP.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtKPP.DataMember = "KPP";
            this.txtKPP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtKPP.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtKPP.Location = new System.Drawing.Point(216, 3);
            this.txtKPP.Mask = "";
            this.txtKPP.Name = "txtKPP";
            this.txtKPP.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtKPP.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtKPP.Properties.MaxLength = 12;
            this.txtKPP.ReadOnly = false;
            this.txtKPP.Size = new System.Drawing.Size(128, 20);
            this.txtKPP.TabIndex = 1;
            this.txtKPP.Value = "";
            // 
            // ralraRexLabel6
            // 
            this.ralraRexLabel6.AutoSize = true;
            this.ralraRexLabel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel6.Location = new System.Drawing.Point(531, 0);
            this.ralraRexLabel6.Name = "ralraRexLabel6";
            this.ralraRexLabel6.Size = new System.Drawing.Size(48, 26);
            this.ralraRexLabel6.TabIndex = 15;
            this.ralraRexLabel6.Text = "ОКОНХ:";
            this.ralraRexLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOKPO
            // 
            this.txtOKPO.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtOKPO.DataMember = "OKPO";
            this.txtOKPO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOKPO.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtOKPO.Location = new System.Drawing.Point(397, 3);
            this.txtOKPO.Mask = "";
            this.txtOKPO.Name = "txtOKPO";
            this.txtOKPO.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtOKPO.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtOKPO.Properties.MaxLength = 10;
            this.txtOKPO.ReadOnly = false;
            this.txtOKPO.Size = new System.Drawing.Size(128, 20);
            this.txtOKPO.TabIndex = 2;
            this.txtOKPO.Value = "";
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ralraRexLabel5.Location = new System.Drawing.Point(350, 0);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(41, 26);
            this.ralraRexLabel5.TabIndex = 13;
            this.ralraRexLabel5.Text = "ОКПО:";
            this.ralraRexLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOKOHN
            // 
            this.txtOKOHN.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtOKOHN.DataMember = "OKONH";
            this.txtOKOHN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOKOHN.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtOKOHN.Location = new System.Drawing.Point(585, 3);
            this.txtOKOHN.Mask = "";
            this.txtOKOHN.Name = "txtOKOHN";
            this.txtOKOHN.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtOKOHN.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtOKOHN.ReadOnly = false;
            this.txtOKOHN.Size = new System.Drawing.Size(128, 20);
            this.txtOKOHN.TabIndex = 3;
            this.txtOKOHN.Value = "";
            // 
            // lblFO_OGRN
            // 
            this.lblFO_OGRN.AutoSize = true;
            this.lblFO_OGRN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFO_OGRN.Location = new System.Drawing.Point(719, 0);
            this.lblFO_OGRN.Name = "lblFO_OGRN";
            this.lblFO_OGRN.Size = new System.Drawing.Size(39, 26);
            this.lblFO_OGRN.TabIndex = 19;
            this.lblFO_OGRN.Text = "ОГРН:";
            this.lblFO_OGRN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFO_OGRN
            // 
            this.txtFO_OGRN.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.txtFO_OGRN.DataMember = "FO_OGRN";
            this.txtFO_OGRN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFO_OGRN.FIELD = ralraRex.Controls.SmartText.TextFormat.None;
            this.txtFO_OGRN.Location = new System.Drawing.Point(764, 3);
            this.txtFO_OGRN.Mask = "";
            this.txtFO_OGRN.Name = "txtFO_OGRN";
            this.txtFO_OGRN.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.txtFO_OGRN.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtFO_OGRN.ReadOnly = false;
            this.txtFO_OGRN.Size = new System.Drawing.Size(159, 20);
            this.txtFO_OGRN.TabIndex = 4;
            this.txtFO_OGRN.Value = "";
            // 
            // tableLayoutPanelMainInfo
            // 
            this.tableLayoutPanelMainInfo.ColumnCount = 6;
            this.tableLayoutPanelMainInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.03341F));
            this.tableLayoutPanelMainInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.15144F));
            this.tableLayoutPanelMainInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.70378F));
            this.tableLayoutPanelMainInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.70378F));
            this.tableLayoutPanelMainInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.70378F));
            this.tableLayoutPanelMainInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.70378F));
            this.tableLayoutPanelMainInfo.Controls.Add(this.tableLayoutPanelCode, 5, 1);
            this.tableLayoutPanelMainInfo.Controls.Add(this.chbIsContractorSelf, 0, 0);
            this.tableLayoutPanelMainInfo.Controls.Add(this.chkMakeSchetFactura, 1, 0);
            this.tableLayoutPanelMainInfo.Controls.Add(this.tableLayoutPanelAPCode, 4, 1);
            this.tableLayoutPanelMainInfo.Controls.Add(this.chkIsEEC, 4, 0);
            this.tableLayoutPanelMainInfo.Controls.Add(this.ralraRexLabel2, 0, 1);
            this.tableLayoutPanelMainInfo.Controls.Add(this.txtName, 1, 1);
            this.tableLayoutPanelMainInfo.Controls.Add(this.ralraRexLabel3, 0, 2);
            this.tableLayoutPanelMainInfo.Controls.Add(this.txtFullName, 1, 2);
            this.tableLayoutPanelMainInfo.Controls.Add(this.checkBoxIsHub, 5, 0);
            this.tableLayoutPanelMainInfo.Dock = System.Windows.Forms.DockStyle.Top;
        }
	}
}
