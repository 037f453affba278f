using System.Windows.Forms;

namespace ralraRex.ActReturn.Client
{
    partial class ActReturnEdit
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
            this.ralraRexTabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.tbIncomingNumber = new System.Windows.Forms.TextBox();
            this.TargetProgramText = new System.Windows.Forms.TextBox();
            this.TargetProgramLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.ucGosContract = new ralraRex.Contracts.Client.GosContract.Client.ucGosContract();
            this.label12 = new System.Windows.Forms.Label();
            this.cbReason = new System.Windows.Forms.ComboBox();
            this.txtDocumentNumber = new System.Windows.Forms.TextBox();
            this.contractSelector = new ralraRex.Contracts.Client.ucContract();
            this.ctrlContractorTo = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.label2 = new System.Windows.Forms.Label();
            this.txtNameDocumentBase = new ralraRex.CommonEx.Controls.BaseDocumentSelect();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ctrlContractorFrom = new ralraRex.CommonEx.Controls.StoreContractor();
            this.dateCreated = new ralraRex.MetaData.Controls.DateControl();
            this.ralraRexLabel5 = new System.Windows.Forms.Label();
            this.ralraRexLabel1 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.ralraRexLabel4 = new System.Windows.Forms.Label();
            this.ralraRexLabel2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ucPayer = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.memComment = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.txtFixOfFixInvoiceNum = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dateFixOfFixInvoiceDate = new ralraRex.MetaData.Controls.DateControl();
            this.label7 = new System.Windows.Forms.Label();
            this.txtFixInvoiceNum = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dateFixInvoiceDate = new ralraRex.MetaData.Controls.DateControl();
            this.label5 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ralraRexGroupControl4 = new System.Windows.Forms.GroupBox();
            this.txtPriceVatSum = new System.Windows.Forms.TextBox();
            this.ralraRexLabel13 = new System.Windows.Forms.Label();
            this.txtVatSum = new System.Windows.Forms.TextBox();
            this.ralraRexLabel12 = new System.Windows.Forms.Label();
            this.txtPriceSum = new System.Windows.Forms.TextBox();
            this.ralraRexLabel3 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonPrint = new ralraRex.CommonEx.Controls.ActionsButton();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.ralraRexTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.ralraRexGroupControl4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ralraRexTabControl1
            // 
            this.ralraRexTabControl1.Controls.Add(this.tabPage1);
            this.ralraRexTabControl1.Controls.Add(this.tabPage2);
            this.ralraRexTabControl1.Controls.Add(this.tabPage3);
            this.ralraRexTabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ralraRexTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ralraRexTabControl1.Name = "ralraRexTabControl1";
            this.ralraRexTabControl1.SelectedIndex = 0;
            this.ralraRexTabControl1.Size = new System.Drawing.Size(1058, 172);
            this.ralraRexTabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.txtDescription);
            this.tabPage1.Controls.Add(this.lblDescription);
            this.tabPage1.Controls.Add(this.tbIncomingNumber);
            this.tabPage1.Controls.Add(this.TargetProgramText);
            this.tabPage1.Controls.Add(this.TargetProgramLabel);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.ucGosContract);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.cbReason);
            this.tabPage1.Controls.Add(this.txtDocumentNumber);
            this.tabPage1.Controls.Add(this.contractSelector);
            this.tabPage1.Controls.Add(this.ctrlContractorTo);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.txtNameDocumentBase);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.dateCreated);
            this.tabPage1.Controls.Add(this.ralraRexLabel5);
            this.tabPage1.Controls.Add(this.ralraRexLabel1);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.ralraRexLabel4);
            this.tabPage1.Controls.Add(this.ralraRexLabel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1050, 146);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Документ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(801, 91);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(243, 20);
            this.txtDescription.TabIndex = 33;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(801, 77);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(127, 13);
            this.lblDescription.TabIndex = 32;
            this.lblDescription.Text = "Расшифровка причины:";
            // 
            // tbIncomingNumber
            // 
            this.tbIncomingNumber.Location = new System.Drawing.Point(583, 56);
            this.tbIncomingNumber.Name = "tbIncomingNumber";
            this.tbIncomingNumber.Size = new System.Drawing.Size(212, 20);
            this.tbIncomingNumber.TabIndex = 30;
            // 
            // TargetProgramText
            // 
            this.TargetProgramText.Location = new System.Drawing.Point(513, 118);
            this.TargetProgramText.Name = "TargetProgramText";
            this.TargetProgramText.ReadOnly = true;
            this.TargetProgramText.Size = new System.Drawing.Size(282, 20);
            this.TargetProgramText.TabIndex = 29;
            // 
            // TargetProgramLabel
            // 
            this.TargetProgramLabel.AutoSize = true;
            this.TargetProgramLabel.Location = new System.Drawing.Point(391, 122);
            this.TargetProgramLabel.Name = "TargetProgramLabel";
            this.TargetProgramLabel.Size = new System.Drawing.Size(114, 13);
            this.TargetProgramLabel.TabIndex = 28;
            this.TargetProgramLabel.Text = "Целевая программа:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 121);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 13);
            this.label10.TabIndex = 26;
            this.label10.Text = "Гос контракт:";
            // 
            // ucGosContract
            // 
            this.ucGosContract.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucGosContract.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartWith;
            this.ucGosContract.FocusAfterSelectEntity = true;
            this.ucGosContract.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucGosContract.Location = new System.Drawing.Point(133, 118);
            this.ucGosContract.Name = "ucGosContract";
            this.ucGosContract.PluginMnemocode = "GOS_CONTRACT";
            this.ucGosContract.SelectNextControlAfterSelectEntity = false;
            this.ucGosContract.Size = new System.Drawing.Size(241, 20);
            this.ucGosContract.TabIndex = 27;
            this.ucGosContract.UseEnterToOpenPlugin = true;
            this.ucGosContract.UseSpaceToOpenPlugin = true;
            this.ucGosContract.BeforePluginShow += new ralraRex.Contracts.Client.GosContract.Client.GosContractsBeforePluginShowCancelEventHandler(this.ucGosContract_BeforePluginShow);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(391, 95);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(103, 13);
            this.label12.TabIndex = 25;
            this.label12.Text = "Причина возврата:";
            // 
            // cbReason
            // 
            this.cbReason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReason.FormattingEnabled = true;
            this.cbReason.Location = new System.Drawing.Point(513, 91);
            this.cbReason.Name = "cbReason";
            this.cbReason.Size = new System.Drawing.Size(282, 21);
            this.cbReason.TabIndex = 24;
            this.cbReason.SelectedValueChanged += new System.EventHandler(this.cbReason_SelectedValueChanged);
            // 
            // txtDocumentNumber
            // 
            this.txtDocumentNumber.BackColor = System.Drawing.SystemColors.Window;
            this.txtDocumentNumber.Location = new System.Drawing.Point(432, 12);
            this.txtDocumentNumber.Name = "txtDocumentNumber";
            this.txtDocumentNumber.ReadOnly = true;
            this.txtDocumentNumber.Size = new System.Drawing.Size(153, 20);
            this.txtDocumentNumber.TabIndex = 6;
            this.txtDocumentNumber.EnabledChanged += new System.EventHandler(this.txtDocumentNumber_EnabledChanged);
            // 
            // contractSelector
            // 
            this.contractSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.contractSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.contractSelector.DocumentType = ralraRex.Contracts.Client.ContractsDocumentType.None;
            this.contractSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartWith;
            this.contractSelector.FocusAfterSelectEntity = true;
            this.contractSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.contractSelector.Location = new System.Drawing.Point(801, 56);
            this.contractSelector.Name = "contractSelector";
            this.contractSelector.PluginMnemocode = "CONTRACTS";
            this.contractSelector.SelectNextControlAfterSelectEntity = false;
            this.contractSelector.Size = new System.Drawing.Size(243, 20);
            this.contractSelector.TabIndex = 4;
            this.contractSelector.UseEnterToOpenPlugin = true;
            this.contractSelector.UseSpaceToOpenPlugin = true;
            // 
            // ctrlContractorTo
            // 
            this.ctrlContractorTo.BackColor = System.Drawing.Color.Yellow;
            this.ctrlContractorTo.ContractDate = new System.DateTime(((long)(0)));
            this.ctrlContractorTo.ContractorName = "";
            this.ctrlContractorTo.ContractType = null;
            this.ctrlContractorTo.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartWith;
            this.ctrlContractorTo.FocusAfterSelectEntity = true;
            this.ctrlContractorTo.IdContractor = ((long)(0));
            this.ctrlContractorTo.IdContractorGroup = ((long)(0));
            this.ctrlContractorTo.Location = new System.Drawing.Point(380, 56);
            this.ctrlContractorTo.Name = "ctrlContractorTo";
            this.ctrlContractorTo.Size = new System.Drawing.Size(196, 20);
            this.ctrlContractorTo.TabIndex = 0;
            this.ctrlContractorTo.UseEnterToOpenPlugin = true;
            this.ctrlContractorTo.UseSpaceToOpenPlugin = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Документ-основание:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNameDocumentBase
            // 
            this.txtNameDocumentBase.BackColor = System.Drawing.SystemColors.Window;
            this.txtNameDocumentBase.ClearTextOnValidatingIfValueIsEmpty = true;
            this.txtNameDocumentBase.DocumentTypes = null;
            this.txtNameDocumentBase.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartWith;
            this.txtNameDocumentBase.FocusAfterSelectEntity = true;
            this.txtNameDocumentBase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.txtNameDocumentBase.Location = new System.Drawing.Point(133, 92);
            this.txtNameDocumentBase.Name = "txtNameDocumentBase";
            this.txtNameDocumentBase.PluginMnemocode = null;
            this.txtNameDocumentBase.ReadOnly = true;
            this.txtNameDocumentBase.SelectNextControlAfterSelectEntity = false;
            this.txtNameDocumentBase.Size = new System.Drawing.Size(241, 20);
            this.txtNameDocumentBase.TabIndex = 1;
            this.txtNameDocumentBase.TabStop = false;
            this.txtNameDocumentBase.UseEnterToOpenPlugin = true;
            this.txtNameDocumentBase.UseSpaceToOpenPlugin = true;
            this.txtNameDocumentBase.BeforePluginShow += new System.EventHandler<ralraRex.CommonEx.Controls.BaseDocumentSelectBeforePluginShowCancelEventArgs>(this.txtNameDocumentBase_BeforePluginShow);
            this.txtNameDocumentBase.ValueChanged += new System.EventHandler<ralraRex.CommonEx.Controls.BaseDocumentSelectValuesChangedEventArgs>(this.txtNameDocumentBase_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ctrlContractorFrom);
            this.groupBox2.Location = new System.Drawing.Point(8, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(366, 80);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "От кого";
            // 
            // ctrlContractorFrom
            // 
            this.ctrlContractorFrom.ClosePlugin = false;
            this.ctrlContractorFrom.ContractorId = null;
            this.ctrlContractorFrom.DocumentTypeId = 3;
            this.ctrlContractorFrom.Location = new System.Drawing.Point(6, 20);
            this.ctrlContractorFrom.Name = "ctrlContractorFrom";
            this.ctrlContractorFrom.NotContractorId = null;
            this.ctrlContractorFrom.Size = new System.Drawing.Size(354, 51);
            this.ctrlContractorFrom.StoreTypeCheckMode = 1;
            this.ctrlContractorFrom.TabIndex = 0;
            this.ctrlContractorFrom.TabStop = false;
            this.ctrlContractorFrom.UsingOnlyMyStores = false;
            // 
            // dateCreated
            // 
            this.dateCreated.BackColor = System.Drawing.SystemColors.Window;
            this.dateCreated.Checked = false;
            this.dateCreated.DefaultDay = 19;
            this.dateCreated.DefaultMonth = 6;
            this.dateCreated.DefaultYear = 2008;
            this.dateCreated.ErrorColor = System.Drawing.Color.Red;
            this.dateCreated.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dateCreated.Location = new System.Drawing.Point(637, 12);
            this.dateCreated.Mask = "00/00/0000";
            this.dateCreated.MaxDate = new System.DateTime(((long)(0)));
            this.dateCreated.MinDate = new System.DateTime(((long)(0)));
            this.dateCreated.Name = "dateCreated";
            this.dateCreated.NormalColor = System.Drawing.SystemColors.Window;
            this.dateCreated.Size = new System.Drawing.Size(87, 20);
            this.dateCreated.TabIndex = 1;
            this.dateCreated.Value = new System.DateTime(((long)(0)));
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.Location = new System.Drawing.Point(596, 16);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(36, 13);
            this.ralraRexLabel5.TabIndex = 2;
            this.ralraRexLabel5.Text = "Дата:";
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.AutoSize = true;
            this.ralraRexLabel1.Location = new System.Drawing.Point(384, 16);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new System.Drawing.Size(44, 13);
            this.ralraRexLabel1.TabIndex = 0;
            this.ralraRexLabel1.Text = "Номер:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(583, 41);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(166, 13);
            this.label11.TabIndex = 31;
            this.label11.Text = "Номер накладной поставщика:";
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new System.Drawing.Point(801, 41);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(106, 13);
            this.ralraRexLabel4.TabIndex = 5;
            this.ralraRexLabel4.Text = "Договор/Контракт:";
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.AutoSize = true;
            this.ralraRexLabel2.Location = new System.Drawing.Point(380, 41);
            this.ralraRexLabel2.Name = "ralraRexLabel2";
            this.ralraRexLabel2.Size = new System.Drawing.Size(36, 13);
            this.ralraRexLabel2.TabIndex = 3;
            this.ralraRexLabel2.Text = "Кому:";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.ucPayer);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.memComment);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1050, 146);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Дополнительно";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ucPayer
            // 
            this.ucPayer.BackColor = System.Drawing.Color.Yellow;
            this.ucPayer.ContractDate = new System.DateTime(((long)(0)));
            this.ucPayer.ContractorName = "";
            this.ucPayer.ContractType = null;
            this.ucPayer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartWith;
            this.ucPayer.FocusAfterSelectEntity = true;
            this.ucPayer.IdContractor = ((long)(0));
            this.ucPayer.IdContractorGroup = ((long)(0));
            this.ucPayer.Location = new System.Drawing.Point(79, 16);
            this.ucPayer.Name = "ucPayer";
            this.ucPayer.Size = new System.Drawing.Size(322, 20);
            this.ucPayer.TabIndex = 1;
            this.ucPayer.UseEnterToOpenPlugin = true;
            this.ucPayer.UseSpaceToOpenPlugin = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(-1, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Плательщик:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label3.Location = new System.Drawing.Point(3, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Примечание:";
            // 
            // memComment
            // 
            this.memComment.BackColor = System.Drawing.Color.White;
            this.memComment.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.memComment.Location = new System.Drawing.Point(3, 98);
            this.memComment.Multiline = true;
            this.memComment.Name = "memComment";
            this.memComment.Size = new System.Drawing.Size(1044, 45);
            this.memComment.TabIndex = 3;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.txtFixOfFixInvoiceNum);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.dateFixOfFixInvoiceDate);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.txtFixInvoiceNum);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.dateFixInvoiceDate);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.label9);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(1050, 146);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Корректировка";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // txtFixOfFixInvoiceNum
            // 
            this.txtFixOfFixInvoiceNum.BackColor = System.Drawing.SystemColors.Window;
            this.txtFixOfFixInvoiceNum.Location = new System.Drawing.Point(92, 79);
            this.txtFixOfFixInvoiceNum.Name = "txtFixOfFixInvoiceNum";
            this.txtFixOfFixInvoiceNum.Size = new System.Drawing.Size(153, 20);
            this.txtFixOfFixInvoiceNum.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(248, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Дата:";
            // 
            // dateFixOfFixInvoiceDate
            // 
            this.dateFixOfFixInvoiceDate.BackColor = System.Drawing.SystemColors.Window;
            this.dateFixOfFixInvoiceDate.Checked = false;
            this.dateFixOfFixInvoiceDate.DefaultDay = 19;
            this.dateFixOfFixInvoiceDate.DefaultMonth = 6;
            this.dateFixOfFixInvoiceDate.DefaultYear = 2008;
            this.dateFixOfFixInvoiceDate.ErrorColor = System.Drawing.Color.Red;
            this.dateFixOfFixInvoiceDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dateFixOfFixInvoiceDate.Location = new System.Drawing.Point(286, 79);
            this.dateFixOfFixInvoiceDate.Mask = "00/00/0000";
            this.dateFixOfFixInvoiceDate.MaxDate = new System.DateTime(((long)(0)));
            this.dateFixOfFixInvoiceDate.MinDate = new System.DateTime(((long)(0)));
            this.dateFixOfFixInvoiceDate.Name = "dateFixOfFixInvoiceDate";
            this.dateFixOfFixInvoiceDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dateFixOfFixInvoiceDate.Size = new System.Drawing.Size(96, 20);
            this.dateFixOfFixInvoiceDate.TabIndex = 14;
            this.dateFixOfFixInvoiceDate.Value = new System.DateTime(((long)(0)));
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(46, 83);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Номер:";
            // 
            // txtFixInvoiceNum
            // 
            this.txtFixInvoiceNum.BackColor = System.Drawing.SystemColors.Window;
            this.txtFixInvoiceNum.Location = new System.Drawing.Point(92, 28);
            this.txtFixInvoiceNum.Name = "txtFixInvoiceNum";
            this.txtFixInvoiceNum.Size = new System.Drawing.Size(153, 20);
            this.txtFixInvoiceNum.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(248, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Дата:";
            // 
            // dateFixInvoiceDate
            // 
            this.dateFixInvoiceDate.BackColor = System.Drawing.SystemColors.Window;
            this.dateFixInvoiceDate.Checked = false;
            this.dateFixInvoiceDate.DefaultDay = 19;
            this.dateFixInvoiceDate.DefaultMonth = 6;
            this.dateFixInvoiceDate.DefaultYear = 2008;
            this.dateFixInvoiceDate.ErrorColor = System.Drawing.Color.Red;
            this.dateFixInvoiceDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dateFixInvoiceDate.Location = new System.Drawing.Point(286, 28);
            this.dateFixInvoiceDate.Mask = "00/00/0000";
            this.dateFixInvoiceDate.MaxDate = new System.DateTime(((long)(0)));
            this.dateFixInvoiceDate.MinDate = new System.DateTime(((long)(0)));
            this.dateFixInvoiceDate.Name = "dateFixInvoiceDate";
            this.dateFixInvoiceDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dateFixInvoiceDate.Size = new System.Drawing.Size(96, 20);
            this.dateFixInvoiceDate.TabIndex = 10;
            this.dateFixInvoiceDate.Value = new System.DateTime(((long)(0)));
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(46, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Номер:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 63);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(252, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = "Исправления корректировочного счет-фактуры:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(177, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Корректировочный счет-фактура:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ralraRexGroupControl4
            // 
            this.ralraRexGroupControl4.Controls.Add(this.txtPriceVatSum);
            this.ralraRexGroupControl4.Controls.Add(this.ralraRexLabel13);
            this.ralraRexGroupControl4.Controls.Add(this.txtVatSum);
            this.ralraRexGroupControl4.Controls.Add(this.ralraRexLabel12);
            this.ralraRexGroupControl4.Controls.Add(this.txtPriceSum);
            this.ralraRexGroupControl4.Controls.Add(this.ralraRexLabel3);
            this.ralraRexGroupControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.ralraRexGroupControl4.Location = new System.Drawing.Point(438, 0);
            this.ralraRexGroupControl4.Name = "ralraRexGroupControl4";
            this.ralraRexGroupControl4.Size = new System.Drawing.Size(620, 47);
            this.ralraRexGroupControl4.TabIndex = 8;
            this.ralraRexGroupControl4.TabStop = false;
            this.ralraRexGroupControl4.Text = "Суммы по документу";
            // 
            // txtPriceVatSum
            // 
            this.txtPriceVatSum.BackColor = System.Drawing.SystemColors.Window;
            this.txtPriceVatSum.Enabled = false;
            this.txtPriceVatSum.Location = new System.Drawing.Point(520, 20);
            this.txtPriceVatSum.Name = "txtPriceVatSum";
            this.txtPriceVatSum.Size = new System.Drawing.Size(96, 20);
            this.txtPriceVatSum.TabIndex = 5;
            this.txtPriceVatSum.TabStop = false;
            // 
            // ralraRexLabel13
            // 
            this.ralraRexLabel13.AutoSize = true;
            this.ralraRexLabel13.Location = new System.Drawing.Point(417, 23);
            this.ralraRexLabel13.Name = "ralraRexLabel13";
            this.ralraRexLabel13.Size = new System.Drawing.Size(99, 13);
            this.ralraRexLabel13.TabIndex = 4;
            this.ralraRexLabel13.Text = "С учетом налогов:";
            // 
            // txtVatSum
            // 
            this.txtVatSum.BackColor = System.Drawing.SystemColors.Window;
            this.txtVatSum.Enabled = false;
            this.txtVatSum.Location = new System.Drawing.Point(294, 20);
            this.txtVatSum.Name = "txtVatSum";
            this.txtVatSum.Size = new System.Drawing.Size(96, 20);
            this.txtVatSum.TabIndex = 3;
            this.txtVatSum.TabStop = false;
            // 
            // ralraRexLabel12
            // 
            this.ralraRexLabel12.AutoSize = true;
            this.ralraRexLabel12.Location = new System.Drawing.Point(243, 23);
            this.ralraRexLabel12.Name = "ralraRexLabel12";
            this.ralraRexLabel12.Size = new System.Drawing.Size(47, 13);
            this.ralraRexLabel12.TabIndex = 2;
            this.ralraRexLabel12.Text = "Налоги:";
            // 
            // txtPriceSum
            // 
            this.txtPriceSum.BackColor = System.Drawing.SystemColors.Window;
            this.txtPriceSum.Enabled = false;
            this.txtPriceSum.Location = new System.Drawing.Point(118, 20);
            this.txtPriceSum.Name = "txtPriceSum";
            this.txtPriceSum.Size = new System.Drawing.Size(96, 20);
            this.txtPriceSum.TabIndex = 1;
            this.txtPriceSum.TabStop = false;
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Location = new System.Drawing.Point(11, 23);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(103, 13);
            this.ralraRexLabel3.TabIndex = 0;
            this.ralraRexLabel3.Text = "Без учета налогов:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.buttonPrint);
            this.panel3.Controls.Add(this.buttonPrev);
            this.panel3.Controls.Add(this.buttonNext);
            this.panel3.Controls.Add(this.buttonSave);
            this.panel3.Controls.Add(this.buttonOK);
            this.panel3.Controls.Add(this.buttonCancel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(517, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(541, 33);
            this.panel3.TabIndex = 0;
            // 
            // buttonPrint
            // 
            this.buttonPrint.ActionsMnemocode = "ACTIONS";
            this.buttonPrint.Location = new System.Drawing.Point(31, 6);
            this.buttonPrint.Mnemocode = null;
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(75, 23);
            this.buttonPrint.TabIndex = 0;
            this.buttonPrint.TabStop = false;
            this.buttonPrint.Text = "Печать";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.ActionExcecuting += new ralraRex.CommonEx.Controls.CancelActionEventHandler(this.buttonPrint_ActionExcecuting);
            // 
            // buttonPrev
            // 
            this.buttonPrev.Location = new System.Drawing.Point(110, 6);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(84, 23);
            this.buttonPrev.TabIndex = 1;
            this.buttonPrev.TabStop = false;
            this.buttonPrev.Text = "Предыдущий";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.recordsNavigation_PreviousClick);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(198, 6);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(90, 23);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TabStop = false;
            this.buttonNext.Text = "Следующий";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.recordsNavigation_NextClick);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(292, 6);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.TabStop = false;
            this.buttonSave.Text = "Сохранить";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.recordsNavigation_SaveClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(371, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.recordsNavigation_OKClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(450, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.recordsNavigation_CancelClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 561);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1058, 33);
            this.panel1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.ralraRexGroupControl4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 514);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1058, 47);
            this.panel2.TabIndex = 3;
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.DoNotUseCustomRowHeader = false;
            this.tecItems.Location = new System.Drawing.Point(0, 198);
            this.tecItems.Mnemocode = "ACT_RETURN_TO_CONTRACTOR_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(1058, 316);
            this.tecItems.SupportsSorting = true;
            this.tecItems.TabIndex = 5;
            this.tecItems.GridCellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.tecItems_GridCellBeginEdit);
            this.tecItems.GridCellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.tecItems_GridCellEndEdit);
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.KizEnabled = false;
            this.searchPanel.KizPresenter = null;
            this.searchPanel.KizSpecialValidation = false;
            this.searchPanel.Location = new System.Drawing.Point(0, 172);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.MinimumSize = new System.Drawing.Size(400, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.StockListFilter;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new System.Drawing.Size(1058, 26);
            this.searchPanel.TabIndex = 0;
            // 
            // ActReturnEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1058, 594);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.searchPanel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ralraRexTabControl1);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimumSize = new System.Drawing.Size(628, 535);
            this.Name = "ActReturnEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Возврат поставщику";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActReturnEdit_FormClosing);
            this.Load += new System.EventHandler(this.ActReturnEdit_Load);
            this.ralraRexTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ralraRexGroupControl4.ResumeLayout(false);
            this.ralraRexGroupControl4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TabControl ralraRexTabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox memComment;
        private Label ralraRexLabel5;
        private ralraRex.MetaData.Controls.DateControl dateCreated;
        private Label ralraRexLabel1;
        private GroupBox ralraRexGroupControl4;
        private TextBox txtPriceVatSum;
        private Label ralraRexLabel13;
        private TextBox txtVatSum;
        private Label ralraRexLabel12;
        private TextBox txtPriceSum;
        private Label ralraRexLabel3;
        private ralraRex.CommonEx.Controls.BaseDocumentSelect txtNameDocumentBase;
        private GroupBox groupBox2;
        private ralraRex.CommonEx.Controls.StoreContractor ctrlContractorFrom;
        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect ctrlContractorTo;
        private Panel panel3;
        private Button buttonNext;
        private Button buttonSave;
        private Button buttonOK;
        private Button buttonCancel;
        private ralraRex.CommonEx.Controls.ActionsButton buttonPrint;
        private Button buttonPrev;
        private Panel panel1;
        private Panel panel2;
        private Label label2;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect ucPayer;
        private Label label4;
        private Label label3;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel searchPanel;
        private Label ralraRexLabel4;
        private ralraRex.Contracts.Client.ucContract contractSelector;
        private Label ralraRexLabel2;
        private TextBox txtDocumentNumber;
        private Label label12;
        private ComboBox cbReason;
        private TabPage tabPage3;
        private Label label9;
        private Label label8;
        private TextBox txtFixOfFixInvoiceNum;
        private Label label6;
        private MetaData.Controls.DateControl dateFixOfFixInvoiceDate;
        private Label label7;
        private TextBox txtFixInvoiceNum;
        private Label label1;
        private MetaData.Controls.DateControl dateFixInvoiceDate;
        private Label label5;
        private Label label10;
        private Contracts.Client.GosContract.Client.ucGosContract ucGosContract;
        private TextBox TargetProgramText;
        private Label TargetProgramLabel;
        private Label label11;
        private TextBox tbIncomingNumber;
        private Label lblDescription;
        private TextBox txtDescription;
    }
}
