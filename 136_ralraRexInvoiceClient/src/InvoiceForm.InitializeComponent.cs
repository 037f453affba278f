namespace ralraRex.Invoice.Client
{
    partial class InvoiceForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceForm));
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpMain = new System.Windows.Forms.TabPage();
            this.lastSupplyComboBox = new ralraRex.Invoice.Client.Controls.LastSupplyComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.storeContractor = new ralraRex.CommonEx.Controls.StoreContractor();
            this.beContractorFrom = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.ralraRexLabel3 = new System.Windows.Forms.Label();
            this.ucRequest = new ralraRex.Request.Client.RequestSelect();
            this.ucGosContract = new ralraRex.Contracts.Client.GosContract.Client.ucGosContract();
            this.chkWatchRequest = new System.Windows.Forms.CheckBox();
            this.chkOnTheWay = new System.Windows.Forms.CheckBox();
            this.contractsSelector = new ralraRex.Contracts.Client.ucContract();
            this.label9 = new System.Windows.Forms.Label();
            this.pricingModelSelect = new ralraRex.Pricing.Client.UCPricingModelSelect();
            this.bAssign = new System.Windows.Forms.Button();
            this.bRecalc = new System.Windows.Forms.Button();
            this.ralraRexLabel4 = new System.Windows.Forms.Label();
            this.beNumber = new System.Windows.Forms.TextBox();
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.ralraRexLabel11 = new System.Windows.Forms.Label();
            this.labelNumber = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tpCustom = new System.Windows.Forms.TabPage();
            this.cbAgentContract = new System.Windows.Forms.CheckBox();
            this.TargetProgramText = new System.Windows.Forms.TextBox();
            this.gbDocs = new System.Windows.Forms.GroupBox();
            this.tbIncomingContrNum = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.dtpIncomingContrDate = new ralraRex.Controls.NewControls.ralraRexDateTimePicker();
            this.label12 = new System.Windows.Forms.Label();
            this.tbIncomingBill = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.tbIncomingDocNumber = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.labelIncomingBill = new System.Windows.Forms.Label();
            this.labelIncomingDoc = new System.Windows.Forms.Label();
            this.dtpIncomingDocDate = new ralraRex.Controls.NewControls.ralraRexDateTimePicker();
            this.dtpIncomingBillDate = new ralraRex.Controls.NewControls.ralraRexDateTimePicker();
            this.bePayer = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.TargetProgramLabel = new System.Windows.Forms.Label();
            this.lblDatePayment = new System.Windows.Forms.Label();
            this.tbActN = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.dtpDatePaymentFact = new ralraRex.Controls.NewControls.ralraRexDateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpDatePayment = new ralraRex.Controls.NewControls.ralraRexDateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.gbComment = new System.Windows.Forms.GroupBox();
            this.teComment = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.tpSettings = new System.Windows.Forms.TabPage();
            this.gbHighlight = new System.Windows.Forms.GroupBox();
            this.chkHLZnvls = new System.Windows.Forms.CheckBox();
            this.tisHLSettings = new ralraRex.CommonEx.Controls.TextItemSettings();
            this.chkHLRegPriceGZ = new System.Windows.Forms.CheckBox();
            this.chkHLSupPriceGRegPrice = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nePaperSumSupplier = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.tpOutsideOrder = new System.Windows.Forms.TabPage();
            this.label17 = new System.Windows.Forms.Label();
            this.dtpDeliveryMax = new System.Windows.Forms.DateTimePicker();
            this.tbBuyerPhone = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.tbBuyerFio = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.tbOrderNumber = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.pButtons = new System.Windows.Forms.Panel();
            this.bStartControl = new System.Windows.Forms.Button();
            this.bPrint = new ralraRex.CommonEx.Controls.ActionsButton();
            this.actions = new ralraRex.CommonEx.Controls.ActionsButton();
            this.bPrev = new System.Windows.Forms.Button();
            this.bNext = new System.Windows.Forms.Button();
            this.bSave = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.pTotal = new System.Windows.Forms.Panel();
            this.tbSumVatSal = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbSumSal = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbSumVatSup = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbAvgRetailAdprice = new System.Windows.Forms.TextBox();
            this.tbSumSupVat = new System.Windows.Forms.TextBox();
            this.tbSumSalVat = new System.Windows.Forms.TextBox();
            this.tbSumSupByVatRate = new System.Windows.Forms.TextBox();
            this.tbSumSup = new System.Windows.Forms.TextBox();
            this.ralraRexLabel5 = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelVat = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.searchPanelContainer = new System.Windows.Forms.Panel();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.buttonKiz = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkHubAgent = new System.Windows.Forms.CheckBox();
            this.tcMain.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.tpCustom.SuspendLayout();
            this.gbDocs.SuspendLayout();
            this.gbComment.SuspendLayout();
            this.tpSettings.SuspendLayout();
            this.gbHighlight.SuspendLayout();
            this.tpOutsideOrder.SuspendLayout();
            this.pButtons.SuspendLayout();
            this.pTotal.SuspendLayout();
            this.searchPanelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpMain);
            this.tcMain.Controls.Add(this.tpCustom);
            this.tcMain.Controls.Add(this.tpSettings);
            this.tcMain.Controls.Add(this.tpOutsideOrder);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(1008, 185);
            this.tcMain.TabIndex = 0;
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.Color.Transparent;
            this.tpMain.Controls.Add(this.chkHubAgent);
            this.tpMain.Controls.Add(this.lastSupplyComboBox);
            this.tpMain.Controls.Add(this.label10);
            this.tpMain.Controls.Add(this.storeContractor);
            this.tpMain.Controls.Add(this.beContractorFrom);
            this.tpMain.Controls.Add(this.ralraRexLabel3);
            this.tpMain.Controls.Add(this.ucRequest);
            this.tpMain.Controls.Add(this.ucGosContract);
            this.tpMain.Controls.Add(this.chkWatchRequest);
            this.tpMain.Controls.Add(this.chkOnTheWay);
            this.tpMain.Controls.Add(this.contractsSelector);
            this.tpMain.Controls.Add(this.label9);
            this.tpMain.Controls.Add(this.pricingModelSelect);
            this.tpMain.Controls.Add(this.bAssign);
            this.tpMain.Controls.Add(this.bRecalc);
            this.tpMain.Controls.Add(this.ralraRexLabel4);
            this.tpMain.Controls.Add(this.beNumber);
            this.tpMain.Controls.Add(this.dtpDate);
            this.tpMain.Controls.Add(this.ralraRexLabel11);
            this.tpMain.Controls.Add(this.labelNumber);
            this.tpMain.Controls.Add(this.label8);
            this.tpMain.Location = new System.Drawing.Point(4, 22);
            this.tpMain.Name = "tpMain";
            this.tpMain.Padding = new System.Windows.Forms.Padding(3);
            this.tpMain.Size = new System.Drawing.Size(1000, 159);
            this.tpMain.TabIndex = 0;
            this.tpMain.Text = "Документ";
            this.tpMain.UseVisualStyleBackColor = true;
            // 
            // lastSupplyComboBox
            // 
            this.lastSupplyComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lastSupplyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lastSupplyComboBox.FormattingEnabled = true;
            this.lastSupplyComboBox.ItemHeight = 35;
            this.lastSupplyComboBox.Location = new System.Drawing.Point(548, 83);
            this.lastSupplyComboBox.Name = "lastSupplyComboBox";
            this.lastSupplyComboBox.Size = new System.Drawing.Size(314, 41);
            this.lastSupplyComboBox.TabIndex = 15;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(-1, 33);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "Гос контракт:";
            // 
            // storeContractor
            // 
            this.storeContractor.ClosePlugin = false;
            this.storeContractor.ContractorId = ((int?)(null));
            this.storeContractor.DocumentTypeId = ((int?)(2));
            this.storeContractor.Location = new System.Drawing.Point(-3, 80);
            this.storeContractor.Margin = new System.Windows.Forms.Padding(4);
            this.storeContractor.Name = "storeContractor";
            this.storeContractor.NotContractorId = ((int?)(null));
            this.storeContractor.RelationName2CO = null;
            this.storeContractor.Size = new System.Drawing.Size(533, 50);
            this.storeContractor.StoreTypeCheckMode = 1;
            this.storeContractor.TabIndex = 13;
            this.storeContractor.TabStop = false;
            this.storeContractor.UsingOnlyMyStores = false;
            // 
            // beContractorFrom
            // 
            this.beContractorFrom.BackColor = System.Drawing.Color.Yellow;
            this.beContractorFrom.ContractDate = new System.DateTime(0L);
            this.beContractorFrom.ContractorName = "";
            this.beContractorFrom.ContractType = null;
            this.beContractorFrom.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Contains;
            this.beContractorFrom.FocusAfterSelectEntity = true;
            this.beContractorFrom.IdContractor = ((long)(0));
            this.beContractorFrom.IdContractorGroup = ((long)(0));
            this.beContractorFrom.Location = new System.Drawing.Point(82, 4);
            this.beContractorFrom.Name = "beContractorFrom";
            this.beContractorFrom.Size = new System.Drawing.Size(448, 20);
            this.beContractorFrom.TabIndex = 1;
            this.beContractorFrom.UseEnterToOpenPlugin = true;
            this.beContractorFrom.UseSpaceToOpenPlugin = true;
            this.beContractorFrom.OnValueChanged += new System.EventHandler(this.beContractorFrom_OnValueChanged);
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Location = new System.Drawing.Point(-1, 7);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(68, 13);
            this.ralraRexLabel3.TabIndex = 0;
            this.ralraRexLabel3.Text = "Поставщик:";
            // 
            // ucRequest
            // 
            this.ucRequest.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucRequest.DocumentType = ralraRex.Request.Client.RequestDocumentType.TORG2;
            this.ucRequest.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartsWith;
            this.ucRequest.FocusAfterSelectEntity = true;
            this.ucRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucRequest.Location = new System.Drawing.Point(342, 134);
            this.ucRequest.Name = "ucRequest";
            this.ucRequest.PluginMnemocode = "REQUEST";
            this.ucRequest.SelectNextControlAfterSelectEntity = false;
            this.ucRequest.Size = new System.Drawing.Size(375, 20);
            this.ucRequest.TabIndex = 19;
            this.ucRequest.UseEnterToOpenPlugin = true;
            this.ucRequest.UseSpaceToOpenPlugin = true;
            this.ucRequest.RequestFilterNeeded += new ralraRex.Request.Client.RequestFilterNeededEventHandler(this.ucRequest_RequestFilterNeeded);
            this.ucRequest.ValueChanged += new System.EventHandler(this.ucRequest_ValueChanged);
            // 
            // ucGosContract
            // 
            this.ucGosContract.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucGosContract.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartsWith;
            this.ucGosContract.FocusAfterSelectEntity = true;
            this.ucGosContract.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucGosContract.Location = new System.Drawing.Point(82, 30);
            this.ucGosContract.Name = "ucGosContract";
            this.ucGosContract.PluginMnemocode = "GOS_CONTRACT";
            this.ucGosContract.SelectNextControlAfterSelectEntity = false;
            this.ucGosContract.Size = new System.Drawing.Size(448, 20);
            this.ucGosContract.TabIndex = 7;
            this.ucGosContract.UseEnterToOpenPlugin = true;
            this.ucGosContract.UseSpaceToOpenPlugin = true;
            this.ucGosContract.BeforePluginShow += new ralraRex.Contracts.Client.GosContract.Client.GosContractsBeforePluginShowCancelEventHandler(this.ucGosContract_BeforePluginShow);
            // 
            // chkWatchRequest
            // 
            this.chkWatchRequest.AutoSize = true;
            this.chkWatchRequest.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWatchRequest.Location = new System.Drawing.Point(114, 137);
            this.chkWatchRequest.Name = "chkWatchRequest";
            this.chkWatchRequest.Size = new System.Drawing.Size(133, 17);
            this.chkWatchRequest.TabIndex = 18;
            this.chkWatchRequest.Text = "Отслеживать заявки";
            this.chkWatchRequest.UseVisualStyleBackColor = true;
            // 
            // chkOnTheWay
            // 
            this.chkOnTheWay.AutoSize = true;
            this.chkOnTheWay.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkOnTheWay.Location = new System.Drawing.Point(2, 137);
            this.chkOnTheWay.Name = "chkOnTheWay";
            this.chkOnTheWay.Size = new System.Drawing.Size(91, 17);
            this.chkOnTheWay.TabIndex = 17;
            this.chkOnTheWay.Text = "Товар в пути";
            this.chkOnTheWay.UseVisualStyleBackColor = true;
            this.chkOnTheWay.Click += new System.EventHandler(this.chkOnTheWay_Click);
            // 
            // contractsSelector
            // 
            this.contractsSelector.ClearTextOnValidatingIfValueIsEmpty = true;
            this.contractsSelector.DocumentType = ralraRex.Contracts.Client.ContractsDocumentType.PIVNEU;
            this.contractsSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartsWith;
            this.contractsSelector.FocusAfterSelectEntity = true;
            this.contractsSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.contractsSelector.Location = new System.Drawing.Point(114, 56);
            this.contractsSelector.Margin = new System.Windows.Forms.Padding(4);
            this.contractsSelector.Name = "contractsSelector";
            this.contractsSelector.PluginMnemocode = "CONTRACTS";
            this.contractsSelector.SelectNextControlAfterSelectEntity = false;
            this.contractsSelector.Size = new System.Drawing.Size(416, 20);
            this.contractsSelector.TabIndex = 9;
            this.contractsSelector.UseEnterToOpenPlugin = true;
            this.contractsSelector.UseSpaceToOpenPlugin = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(-1, 59);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(106, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Договор/Контракт:";
            // 
            // pricingModelSelect
            // 
            this.pricingModelSelect.ClearTextOnValidatingIfValueIsEmpty = true;
            this.pricingModelSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartsWith;
            this.pricingModelSelect.FocusAfterSelectEntity = true;
            this.pricingModelSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.pricingModelSelect.Location = new System.Drawing.Point(548, 45);
            this.pricingModelSelect.Name = "pricingModelSelect";
            this.pricingModelSelect.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.pricingModelSelect.SelectNextControlAfterSelectEntity = false;
            this.pricingModelSelect.Size = new System.Drawing.Size(314, 20);
            this.pricingModelSelect.TabIndex = 11;
            this.pricingModelSelect.UseEnterToOpenPlugin = true;
            this.pricingModelSelect.UseSpaceToOpenPlugin = true;
            this.pricingModelSelect.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.pricingModelSelect_BeforePluginShow);
            this.pricingModelSelect.ValueChanged += new System.EventHandler(this.pricingModelSelect_ValueChanged);
            // 
            // bAssign
            // 
            this.bAssign.Enabled = false;
            this.bAssign.Image = global::ralraRex.Invoice.Client.Properties.Resources.f0_accept;
            this.bAssign.Location = new System.Drawing.Point(868, 83);
            this.bAssign.Name = "bAssign";
            this.bAssign.Size = new System.Drawing.Size(121, 41);
            this.bAssign.TabIndex = 16;
            this.bAssign.TabStop = false;
            this.bAssign.Text = "Применить выбранную цену";
            this.bAssign.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.bAssign, "Подставить цену в текущую позицию (Ctrl+F5, F1, F3, F4)");
            this.bAssign.UseVisualStyleBackColor = true;
            this.bAssign.Click += new System.EventHandler(this.bAssign_Click);
            // 
            // bRecalc
            // 
            this.bRecalc.Location = new System.Drawing.Point(868, 46);
            this.bRecalc.Name = "bRecalc";
            this.bRecalc.Size = new System.Drawing.Size(121, 21);
            this.bRecalc.TabIndex = 12;
            this.bRecalc.TabStop = false;
            this.bRecalc.Text = "Пересчитать(F5)";
            this.bRecalc.UseVisualStyleBackColor = true;
            this.bRecalc.Click += new System.EventHandler(this.bRecalc_Click);
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new System.Drawing.Point(545, 29);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(142, 13);
            this.ralraRexLabel4.TabIndex = 10;
            this.ralraRexLabel4.Text = "Модель ценообразования:";
            // 
            // beNumber
            // 
            this.beNumber.BackColor = System.Drawing.SystemColors.Window;
            this.beNumber.Location = new System.Drawing.Point(594, 4);
            this.beNumber.Name = "beNumber";
            this.beNumber.ReadOnly = true;
            this.beNumber.Size = new System.Drawing.Size(190, 20);
            this.beNumber.TabIndex = 3;
            this.beNumber.TabStop = false;
            // 
            // dtpDate
            // 
            this.dtpDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 10;
            this.dtpDate.DefaultMonth = 1;
            this.dtpDate.DefaultYear = 2008;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            ((System.Windows.Forms.MaskedTextBox)(this.dtpDate)).InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(831, 4);
            ((System.Windows.Forms.MaskedTextBox)(this.dtpDate)).Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(0L);
            this.dtpDate.MinDate = new System.DateTime(0L);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(110, 20);
            this.dtpDate.TabIndex = 5;
            this.dtpDate.Text = "05072006";
            this.dtpDate.Value = new System.DateTime(2006, 7, 5, 0, 0, 0, 0);
            // 
            // ralraRexLabel11
            // 
            this.ralraRexLabel11.AutoSize = true;
            this.ralraRexLabel11.Location = new System.Drawing.Point(793, 7);
            this.ralraRexLabel11.Name = "ralraRexLabel11";
            this.ralraRexLabel11.Size = new System.Drawing.Size(36, 13);
            this.ralraRexLabel11.TabIndex = 4;
            this.ralraRexLabel11.Text = "Дата:";
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new System.Drawing.Point(544, 7);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(44, 13);
            this.labelNumber.TabIndex = 2;
            this.labelNumber.Text = "Номер:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(548, 69);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(216, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Последние цены для выбранной строки: ";
            // 
            // tpCustom
            // 
            this.tpCustom.Controls.Add(this.cbAgentContract);
            this.tpCustom.Controls.Add(this.TargetProgramText);
            this.tpCustom.Controls.Add(this.gbDocs);
            this.tpCustom.Controls.Add(this.bePayer);
            this.tpCustom.Controls.Add(this.TargetProgramLabel);
            this.tpCustom.Controls.Add(this.lblDatePayment);
            this.tpCustom.Controls.Add(this.tbActN);
            this.tpCustom.Controls.Add(this.label11);
            this.tpCustom.Controls.Add(this.dtpDatePaymentFact);
            this.tpCustom.Controls.Add(this.label3);
            this.tpCustom.Controls.Add(this.dtpDatePayment);
            this.tpCustom.Controls.Add(this.label16);
            this.tpCustom.Controls.Add(this.gbComment);
            this.tpCustom.Location = new System.Drawing.Point(4, 22);
            this.tpCustom.Name = "tpCustom";
            this.tpCustom.Padding = new System.Windows.Forms.Padding(3);
            this.tpCustom.Size = new System.Drawing.Size(1000, 159);
            this.tpCustom.TabIndex = 1;
            this.tpCustom.Text = "Дополнительно";
            this.tpCustom.UseVisualStyleBackColor = true;
            // 
            // cbAgentContract
            // 
            this.cbAgentContract.AutoSize = true;
            this.cbAgentContract.Location = new System.Drawing.Point(858, 35);
            this.cbAgentContract.Name = "cbAgentContract";
            this.cbAgentContract.Size = new System.Drawing.Size(123, 17);
            this.cbAgentContract.TabIndex = 10;
            this.cbAgentContract.Text = "Агентский договор";
            this.cbAgentContract.UseVisualStyleBackColor = true;
            // 
            // TargetProgramText
            // 
            this.TargetProgramText.Location = new System.Drawing.Point(481, 82);
            this.TargetProgramText.Name = "TargetProgramText";
            this.TargetProgramText.ReadOnly = true;
            this.TargetProgramText.Size = new System.Drawing.Size(511, 20);
            this.TargetProgramText.TabIndex = 3;
            // 
            // gbDocs
            // 
            this.gbDocs.Controls.Add(this.tbIncomingContrNum);
            this.gbDocs.Controls.Add(this.dtpIncomingContrDate);
            this.gbDocs.Controls.Add(this.label12);
            this.gbDocs.Controls.Add(this.tbIncomingBill);
            this.gbDocs.Controls.Add(this.tbIncomingDocNumber);
            this.gbDocs.Controls.Add(this.labelIncomingBill);
            this.gbDocs.Controls.Add(this.labelIncomingDoc);
            this.gbDocs.Controls.Add(this.dtpIncomingDocDate);
            this.gbDocs.Controls.Add(this.dtpIncomingBillDate);
            this.gbDocs.Location = new System.Drawing.Point(0, 0);
            this.gbDocs.Name = "gbDocs";
            this.gbDocs.Size = new System.Drawing.Size(340, 95);
            this.gbDocs.TabIndex = 0;
            this.gbDocs.TabStop = false;
            this.gbDocs.Text = "Сопроводительные документы";
            // 
            // tbIncomingContrNum
            // 
            this.tbIncomingContrNum.BackColor = System.Drawing.SystemColors.Window;
            this.tbIncomingContrNum.DataMember = null;
            this.tbIncomingContrNum.EnterMoveNextControl = true;
            this.tbIncomingContrNum.Location = new System.Drawing.Point(80, 63);
            this.tbIncomingContrNum.MaxLength = 40;
            this.tbIncomingContrNum.Name = "tbIncomingContrNum";
            this.tbIncomingContrNum.NumericOnly = false;
            this.tbIncomingContrNum.Size = new System.Drawing.Size(118, 20);
            this.tbIncomingContrNum.TabIndex = 7;
            this.tbIncomingContrNum.Value = "";
            // 
            // dtpIncomingContrDate
            // 
            this.dtpIncomingContrDate.Checked = false;
            this.dtpIncomingContrDate.DataMember = null;
            this.dtpIncomingContrDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIncomingContrDate.Location = new System.Drawing.Point(204, 64);
            this.dtpIncomingContrDate.Name = "dtpIncomingContrDate";
            this.dtpIncomingContrDate.ShowCheckBox = true;
            this.dtpIncomingContrDate.Size = new System.Drawing.Size(126, 20);
            this.dtpIncomingContrDate.TabIndex = 8;
            this.dtpIncomingContrDate.Value = null;
            this.dtpIncomingContrDate.ValueIsNull = true;
            this.dtpIncomingContrDate.ValueRequired = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(1, 66);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(54, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Договор:";
            // 
            // tbIncomingBill
            // 
            this.tbIncomingBill.BackColor = System.Drawing.SystemColors.Window;
            this.tbIncomingBill.DataMember = null;
            this.tbIncomingBill.EnterMoveNextControl = true;
            this.tbIncomingBill.Location = new System.Drawing.Point(80, 39);
            this.tbIncomingBill.MaxLength = 40;
            this.tbIncomingBill.Name = "tbIncomingBill";
            this.tbIncomingBill.NumericOnly = false;
            this.tbIncomingBill.Size = new System.Drawing.Size(118, 20);
            this.tbIncomingBill.TabIndex = 4;
            this.tbIncomingBill.Value = "";
            // 
            // tbIncomingDocNumber
            // 
            this.tbIncomingDocNumber.BackColor = System.Drawing.SystemColors.Window;
            this.tbIncomingDocNumber.DataMember = null;
            this.tbIncomingDocNumber.EnterMoveNextControl = true;
            this.tbIncomingDocNumber.Location = new System.Drawing.Point(80, 15);
            this.tbIncomingDocNumber.MaxLength = 40;
            this.tbIncomingDocNumber.Name = "tbIncomingDocNumber";
            this.tbIncomingDocNumber.NumericOnly = false;
            this.tbIncomingDocNumber.Size = new System.Drawing.Size(118, 20);
            this.tbIncomingDocNumber.TabIndex = 1;
            this.tbIncomingDocNumber.Value = "";
            // 
            // labelIncomingBill
            // 
            this.labelIncomingBill.Location = new System.Drawing.Point(1, 42);
            this.labelIncomingBill.Name = "labelIncomingBill";
            this.labelIncomingBill.Size = new System.Drawing.Size(78, 16);
            this.labelIncomingBill.TabIndex = 3;
            this.labelIncomingBill.Text = "Cчет-фактура:";
            // 
            // labelIncomingDoc
            // 
            this.labelIncomingDoc.Location = new System.Drawing.Point(1, 18);
            this.labelIncomingDoc.Name = "labelIncomingDoc";
            this.labelIncomingDoc.Size = new System.Drawing.Size(78, 16);
            this.labelIncomingDoc.TabIndex = 0;
            this.labelIncomingDoc.Text = "Накладная:";
            // 
            // dtpIncomingDocDate
            // 
            this.dtpIncomingDocDate.Checked = false;
            this.dtpIncomingDocDate.DataMember = null;
            this.dtpIncomingDocDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIncomingDocDate.Location = new System.Drawing.Point(204, 16);
            this.dtpIncomingDocDate.Name = "dtpIncomingDocDate";
            this.dtpIncomingDocDate.ShowCheckBox = true;
            this.dtpIncomingDocDate.Size = new System.Drawing.Size(126, 20);
            this.dtpIncomingDocDate.TabIndex = 2;
            this.dtpIncomingDocDate.Value = null;
            this.dtpIncomingDocDate.ValueIsNull = true;
            this.dtpIncomingDocDate.ValueRequired = false;
            this.dtpIncomingDocDate.ValueChanged += new System.EventHandler(this.dtpIncomingDocDate_ValueChanged);
            // 
            // dtpIncomingBillDate
            // 
            this.dtpIncomingBillDate.Checked = false;
            this.dtpIncomingBillDate.DataMember = null;
            this.dtpIncomingBillDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIncomingBillDate.Location = new System.Drawing.Point(204, 40);
            this.dtpIncomingBillDate.Name = "dtpIncomingBillDate";
            this.dtpIncomingBillDate.ShowCheckBox = true;
            this.dtpIncomingBillDate.Size = new System.Drawing.Size(126, 20);
            this.dtpIncomingBillDate.TabIndex = 5;
            this.dtpIncomingBillDate.Value = null;
            this.dtpIncomingBillDate.ValueIsNull = true;
            this.dtpIncomingBillDate.ValueRequired = false;
            // 
            // bePayer
            // 
            this.bePayer.BackColor = System.Drawing.Color.Yellow;
            this.bePayer.ContractDate = new System.DateTime(0L);
            this.bePayer.ContractorName = "";
            this.bePayer.ContractType = null;
            this.bePayer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Contains;
            this.bePayer.FocusAfterSelectEntity = true;
            this.bePayer.IdContractor = ((long)(0));
            this.bePayer.IdContractorGroup = ((long)(0));
            this.bePayer.Location = new System.Drawing.Point(424, 6);
            this.bePayer.Name = "bePayer";
            this.bePayer.Size = new System.Drawing.Size(568, 20);
            this.bePayer.TabIndex = 1;
            this.bePayer.UseEnterToOpenPlugin = true;
            this.bePayer.UseSpaceToOpenPlugin = true;
            // 
            // TargetProgramLabel
            // 
            this.TargetProgramLabel.AutoSize = true;
            this.TargetProgramLabel.Location = new System.Drawing.Point(349, 85);
            this.TargetProgramLabel.Name = "TargetProgramLabel";
            this.TargetProgramLabel.Size = new System.Drawing.Size(114, 13);
            this.TargetProgramLabel.TabIndex = 2;
            this.TargetProgramLabel.Text = "Целевая программа:";
            // 
            // lblDatePayment
            // 
            this.lblDatePayment.AutoSize = true;
            this.lblDatePayment.Location = new System.Drawing.Point(348, 36);
            this.lblDatePayment.Name = "lblDatePayment";
            this.lblDatePayment.Size = new System.Drawing.Size(76, 13);
            this.lblDatePayment.TabIndex = 0;
            this.lblDatePayment.Text = "Дата оплаты:";
            // 
            // tbActN
            // 
            this.tbActN.Location = new System.Drawing.Point(481, 59);
            this.tbActN.MaxLength = 500;
            this.tbActN.Name = "tbActN";
            this.tbActN.Size = new System.Drawing.Size(511, 20);
            this.tbActN.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(349, 62);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(128, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Номер приемного акта:";
            // 
            // dtpDatePaymentFact
            // 
            this.dtpDatePaymentFact.Checked = false;
            this.dtpDatePaymentFact.DataMember = null;
            this.dtpDatePaymentFact.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDatePaymentFact.Location = new System.Drawing.Point(713, 33);
            this.dtpDatePaymentFact.Name = "dtpDatePaymentFact";
            this.dtpDatePaymentFact.ShowCheckBox = true;
            this.dtpDatePaymentFact.Size = new System.Drawing.Size(126, 20);
            this.dtpDatePaymentFact.TabIndex = 8;
            this.dtpDatePaymentFact.Value = null;
            this.dtpDatePaymentFact.ValueIsNull = true;
            this.dtpDatePaymentFact.ValueRequired = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(348, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Плательщик:";
            // 
            // dtpDatePayment
            // 
            this.dtpDatePayment.Checked = false;
            this.dtpDatePayment.DataMember = null;
            this.dtpDatePayment.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDatePayment.Location = new System.Drawing.Point(424, 33);
            this.dtpDatePayment.Name = "dtpDatePayment";
            this.dtpDatePayment.ShowCheckBox = true;
            this.dtpDatePayment.Size = new System.Drawing.Size(126, 20);
            this.dtpDatePayment.TabIndex = 6;
            this.dtpDatePayment.Value = null;
            this.dtpDatePayment.ValueIsNull = true;
            this.dtpDatePayment.ValueRequired = false;
            this.dtpDatePayment.CheckedChanged += new System.EventHandler(this.dtpDatePayment_CheckedChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(565, 36);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(145, 13);
            this.label16.TabIndex = 7;
            this.label16.Text = "Дата фактической оплаты:";
            // 
            // gbComment
            // 
            this.gbComment.Controls.Add(this.teComment);
            this.gbComment.Location = new System.Drawing.Point(0, 101);
            this.gbComment.Name = "gbComment";
            this.gbComment.Size = new System.Drawing.Size(1000, 58);
            this.gbComment.TabIndex = 1;
            this.gbComment.TabStop = false;
            this.gbComment.Text = "Примечание";
            // 
            // teComment
            // 
            this.teComment.BackColor = System.Drawing.SystemColors.Window;
            this.teComment.DataMember = null;
            this.teComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.teComment.EnterMoveNextControl = true;
            this.teComment.Location = new System.Drawing.Point(3, 16);
            this.teComment.Multiline = true;
            this.teComment.Name = "teComment";
            this.teComment.NumericOnly = false;
            this.teComment.Size = new System.Drawing.Size(994, 39);
            this.teComment.TabIndex = 0;
            this.teComment.Value = "";
            // 
            // tpSettings
            // 
            this.tpSettings.Controls.Add(this.gbHighlight);
            this.tpSettings.Controls.Add(this.label2);
            this.tpSettings.Controls.Add(this.nePaperSumSupplier);
            this.tpSettings.Location = new System.Drawing.Point(4, 22);
            this.tpSettings.Name = "tpSettings";
            this.tpSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpSettings.Size = new System.Drawing.Size(1000, 159);
            this.tpSettings.TabIndex = 2;
            this.tpSettings.Text = "Параметры";
            this.tpSettings.UseVisualStyleBackColor = true;
            // 
            // gbHighlight
            // 
            this.gbHighlight.Controls.Add(this.chkHLZnvls);
            this.gbHighlight.Controls.Add(this.tisHLSettings);
            this.gbHighlight.Controls.Add(this.chkHLRegPriceGZ);
            this.gbHighlight.Controls.Add(this.chkHLSupPriceGRegPrice);
            this.gbHighlight.Location = new System.Drawing.Point(6, 8);
            this.gbHighlight.Name = "gbHighlight";
            this.gbHighlight.Size = new System.Drawing.Size(578, 82);
            this.gbHighlight.TabIndex = 7;
            this.gbHighlight.TabStop = false;
            this.gbHighlight.Text = "Подстветка строк";
            // 
            // chkHLZnvls
            // 
            this.chkHLZnvls.AutoSize = true;
            this.chkHLZnvls.Location = new System.Drawing.Point(6, 38);
            this.chkHLZnvls.Name = "chkHLZnvls";
            this.chkHLZnvls.Size = new System.Drawing.Size(328, 17);
            this.chkHLZnvls.TabIndex = 3;
            this.chkHLZnvls.Text = "Выделять строки с товарами, имеющими признак ЖНВЛП";
            this.chkHLZnvls.UseVisualStyleBackColor = true;
            this.chkHLZnvls.CheckedChanged += new System.EventHandler(this.OnHLCheckedChanged);
            // 
            // tisHLSettings
            // 
            this.tisHLSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tisHLSettings.Location = new System.Drawing.Point(408, 45);
            this.tisHLSettings.Name = "tisHLSettings";
            this.tisHLSettings.Size = new System.Drawing.Size(164, 31);
            this.tisHLSettings.TabIndex = 6;
            this.tisHLSettings.SettingsChanged += new System.EventHandler(this.tisHLSettings_SettingsChanged);
            // 
            // chkHLRegPriceGZ
            // 
            this.chkHLRegPriceGZ.AutoSize = true;
            this.chkHLRegPriceGZ.Location = new System.Drawing.Point(6, 61);
            this.chkHLRegPriceGZ.Name = "chkHLRegPriceGZ";
            this.chkHLRegPriceGZ.Size = new System.Drawing.Size(358, 17);
            this.chkHLRegPriceGZ.TabIndex = 5;
            this.chkHLRegPriceGZ.Text = "Выделять строки с товарами, имеющими цену реестра больше 0";
            this.chkHLRegPriceGZ.UseVisualStyleBackColor = true;
            this.chkHLRegPriceGZ.CheckedChanged += new System.EventHandler(this.OnHLCheckedChanged);
            // 
            // chkHLSupPriceGRegPrice
            // 
            this.chkHLSupPriceGRegPrice.AutoSize = true;
            this.chkHLSupPriceGRegPrice.Location = new System.Drawing.Point(6, 15);
            this.chkHLSupPriceGRegPrice.Name = "chkHLSupPriceGRegPrice";
            this.chkHLSupPriceGRegPrice.Size = new System.Drawing.Size(400, 17);
            this.chkHLSupPriceGRegPrice.TabIndex = 0;
            this.chkHLSupPriceGRegPrice.Text = "Выделять строки в которых цена поставщика БОЛЬШЕ реестровой цены";
            this.chkHLSupPriceGRegPrice.UseVisualStyleBackColor = true;
            this.chkHLSupPriceGRegPrice.CheckedChanged += new System.EventHandler(this.OnHLCheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(265, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Сумма поставщика с НДС в бумажной накладной:";
            // 
            // nePaperSumSupplier
            // 
            this.nePaperSumSupplier.BackColor = System.Drawing.SystemColors.Window;
            this.nePaperSumSupplier.DecimalPlaces = 2;
            this.nePaperSumSupplier.DecimalSeparator = ',';
            this.nePaperSumSupplier.Location = new System.Drawing.Point(277, 90);
            this.nePaperSumSupplier.MaxLength = 16;
            this.nePaperSumSupplier.Name = "nePaperSumSupplier";
            this.nePaperSumSupplier.Nullable = false;
            this.nePaperSumSupplier.Positive = true;
            this.nePaperSumSupplier.Size = new System.Drawing.Size(102, 20);
            this.nePaperSumSupplier.TabIndex = 2;
            this.nePaperSumSupplier.TabStop = false;
            this.nePaperSumSupplier.Text = "0,00";
            this.nePaperSumSupplier.ThousandSeparator = ' ';
            this.nePaperSumSupplier.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nePaperSumSupplier.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tpOutsideOrder
            // 
            this.tpOutsideOrder.Controls.Add(this.label17);
            this.tpOutsideOrder.Controls.Add(this.dtpDeliveryMax);
            this.tpOutsideOrder.Controls.Add(this.tbBuyerPhone);
            this.tpOutsideOrder.Controls.Add(this.tbBuyerFio);
            this.tpOutsideOrder.Controls.Add(this.tbOrderNumber);
            this.tpOutsideOrder.Controls.Add(this.label15);
            this.tpOutsideOrder.Controls.Add(this.label14);
            this.tpOutsideOrder.Controls.Add(this.label13);
            this.tpOutsideOrder.Location = new System.Drawing.Point(4, 22);
            this.tpOutsideOrder.Name = "tpOutsideOrder";
            this.tpOutsideOrder.Padding = new System.Windows.Forms.Padding(3);
            this.tpOutsideOrder.Size = new System.Drawing.Size(1000, 159);
            this.tpOutsideOrder.TabIndex = 3;
            this.tpOutsideOrder.Text = "Внешний заказ";
            this.tpOutsideOrder.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(14, 104);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(146, 13);
            this.label17.TabIndex = 4;
            this.label17.Text = "Предельная дата отгрузки:";
            // 
            // dtpDeliveryMax
            // 
            this.dtpDeliveryMax.Enabled = false;
            this.dtpDeliveryMax.Location = new System.Drawing.Point(166, 101);
            this.dtpDeliveryMax.Name = "dtpDeliveryMax";
            this.dtpDeliveryMax.Size = new System.Drawing.Size(186, 20);
            this.dtpDeliveryMax.TabIndex = 3;
            // 
            // tbBuyerPhone
            // 
            this.tbBuyerPhone.BackColor = System.Drawing.Color.Yellow;
            this.tbBuyerPhone.DataMember = null;
            this.tbBuyerPhone.EnterMoveNextControl = true;
            this.tbBuyerPhone.Location = new System.Drawing.Point(166, 72);
            this.tbBuyerPhone.MaxLength = 40;
            this.tbBuyerPhone.Name = "tbBuyerPhone";
            this.tbBuyerPhone.NumericOnly = false;
            this.tbBuyerPhone.Size = new System.Drawing.Size(186, 20);
            this.tbBuyerPhone.TabIndex = 2;
            this.tbBuyerPhone.Value = "";
            // 
            // tbBuyerFio
            // 
            this.tbBuyerFio.BackColor = System.Drawing.SystemColors.Window;
            this.tbBuyerFio.DataMember = null;
            this.tbBuyerFio.EnterMoveNextControl = true;
            this.tbBuyerFio.Location = new System.Drawing.Point(166, 43);
            this.tbBuyerFio.MaxLength = 40;
            this.tbBuyerFio.Name = "tbBuyerFio";
            this.tbBuyerFio.NumericOnly = false;
            this.tbBuyerFio.Size = new System.Drawing.Size(401, 20);
            this.tbBuyerFio.TabIndex = 2;
            this.tbBuyerFio.Value = "";
            // 
            // tbOrderNumber
            // 
            this.tbOrderNumber.BackColor = System.Drawing.SystemColors.Window;
            this.tbOrderNumber.DataMember = null;
            this.tbOrderNumber.EnterMoveNextControl = true;
            this.tbOrderNumber.Location = new System.Drawing.Point(166, 14);
            this.tbOrderNumber.MaxLength = 40;
            this.tbOrderNumber.Name = "tbOrderNumber";
            this.tbOrderNumber.NumericOnly = false;
            this.tbOrderNumber.Size = new System.Drawing.Size(186, 20);
            this.tbOrderNumber.TabIndex = 2;
            this.tbOrderNumber.Value = "";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(44, 75);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(116, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Телефон покупателя:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(66, 46);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(94, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "Фио покупателя:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(77, 17);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(83, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Номер заказа:";
            // 
            // pButtons
            // 
            this.pButtons.Controls.Add(this.bStartControl);
            this.pButtons.Controls.Add(this.bPrint);
            this.pButtons.Controls.Add(this.actions);
            this.pButtons.Controls.Add(this.bPrev);
            this.pButtons.Controls.Add(this.bNext);
            this.pButtons.Controls.Add(this.bSave);
            this.pButtons.Controls.Add(this.bOK);
            this.pButtons.Controls.Add(this.bCancel);
            this.pButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pButtons.Location = new System.Drawing.Point(0, 589);
            this.pButtons.Name = "pButtons";
            this.pButtons.Padding = new System.Windows.Forms.Padding(4);
            this.pButtons.Size = new System.Drawing.Size(1008, 34);
            this.pButtons.TabIndex = 4;
            // 
            // bStartControl
            // 
            this.bStartControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.bStartControl.Location = new System.Drawing.Point(356, 4);
            this.bStartControl.Name = "bStartControl";
            this.bStartControl.Size = new System.Drawing.Size(103, 26);
            this.bStartControl.TabIndex = 6;
            this.bStartControl.Text = "Начать контроль";
            this.bStartControl.UseVisualStyleBackColor = true;
            this.bStartControl.Visible = false;
            this.bStartControl.Click += new System.EventHandler(this.bStartControl_Click);
            // 
            // bPrint
            // 
            this.bPrint.ActionsMnemocode = "ACTIONS";
            this.bPrint.Dock = System.Windows.Forms.DockStyle.Right;
            this.bPrint.Location = new System.Drawing.Point(459, 4);
            this.bPrint.Mnemocode = null;
            this.bPrint.Name = "bPrint";
            this.bPrint.Size = new System.Drawing.Size(75, 26);
            this.bPrint.TabIndex = 0;
            this.bPrint.Text = "Печать";
            this.bPrint.UseVisualStyleBackColor = true;
            this.bPrint.ActionExcecuting += new ralraRex.CommonEx.Controls.CancelActionEventHandler(this.bPrint_ActionExcecuting);
            // 
            // actions
            // 
            this.actions.ActionsMnemocode = "ACTIONS";
            this.actions.Dock = System.Windows.Forms.DockStyle.Right;
            this.actions.Location = new System.Drawing.Point(534, 4);
            this.actions.Mnemocode = null;
            this.actions.Name = "actions";
            this.actions.Size = new System.Drawing.Size(75, 26);
            this.actions.TabIndex = 0;
            this.actions.Text = "Действия";
            this.actions.ActionExcecuting += new ralraRex.CommonEx.Controls.CancelActionEventHandler(this.actions_ActionExcecuting);
            // 
            // bPrev
            // 
            this.bPrev.Dock = System.Windows.Forms.DockStyle.Right;
            this.bPrev.Location = new System.Drawing.Point(609, 4);
            this.bPrev.Name = "bPrev";
            this.bPrev.Size = new System.Drawing.Size(85, 26);
            this.bPrev.TabIndex = 1;
            this.bPrev.Text = "Предыдущий";
            this.bPrev.UseVisualStyleBackColor = true;
            this.bPrev.Click += new System.EventHandler(this.bPrev_Click);
            // 
            // bNext
            // 
            this.bNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.bNext.Location = new System.Drawing.Point(694, 4);
            this.bNext.Name = "bNext";
            this.bNext.Size = new System.Drawing.Size(85, 26);
            this.bNext.TabIndex = 2;
            this.bNext.Text = "Следующий";
            this.bNext.UseVisualStyleBackColor = true;
            this.bNext.Click += new System.EventHandler(this.bNext_Click);
            // 
            // bSave
            // 
            this.bSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.bSave.Location = new System.Drawing.Point(779, 4);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(75, 26);
            this.bSave.TabIndex = 3;
            this.bSave.Text = "Сохранить";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // bOK
            // 
            this.bOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.bOK.Location = new System.Drawing.Point(854, 4);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 26);
            this.bOK.TabIndex = 4;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.bCancel.Location = new System.Drawing.Point(929, 4);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 26);
            this.bCancel.TabIndex = 5;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // pTotal
            // 
            this.pTotal.Controls.Add(this.tbSumVatSal);
            this.pTotal.Controls.Add(this.label6);
            this.pTotal.Controls.Add(this.tbSumSal);
            this.pTotal.Controls.Add(this.label5);
            this.pTotal.Controls.Add(this.tbSumVatSup);
            this.pTotal.Controls.Add(this.label4);
            this.pTotal.Controls.Add(this.tbAvgRetailAdprice);
            this.pTotal.Controls.Add(this.tbSumSupVat);
            this.pTotal.Controls.Add(this.tbSumSalVat);
            this.pTotal.Controls.Add(this.tbSumSupByVatRate);
            this.pTotal.Controls.Add(this.tbSumSup);
            this.pTotal.Controls.Add(this.ralraRexLabel5);
            this.pTotal.Controls.Add(this.labelTotal);
            this.pTotal.Controls.Add(this.label7);
            this.pTotal.Controls.Add(this.labelVat);
            this.pTotal.Controls.Add(this.label1);
            this.pTotal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pTotal.Location = new System.Drawing.Point(0, 534);
            this.pTotal.Name = "pTotal";
            this.pTotal.Size = new System.Drawing.Size(1008, 55);
            this.pTotal.TabIndex = 3;
            // 
            // tbSumVatSal
            // 
            this.tbSumVatSal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSumVatSal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumVatSal.Location = new System.Drawing.Point(748, 30);
            this.tbSumVatSal.Name = "tbSumVatSal";
            this.tbSumVatSal.ReadOnly = true;
            this.tbSumVatSal.Size = new System.Drawing.Size(85, 20);
            this.tbSumVatSal.TabIndex = 15;
            this.tbSumVatSal.TabStop = false;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(641, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Сумма НДС розн.:";
            // 
            // tbSumSal
            // 
            this.tbSumSal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSumSal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSal.Location = new System.Drawing.Point(554, 30);
            this.tbSumSal.Name = "tbSumSal";
            this.tbSumSal.ReadOnly = true;
            this.tbSumSal.Size = new System.Drawing.Size(85, 20);
            this.tbSumSal.TabIndex = 13;
            this.tbSumSal.TabStop = false;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(436, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Сумма розн. б/НДС:";
            // 
            // tbSumVatSup
            // 
            this.tbSumVatSup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSumVatSup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumVatSup.Location = new System.Drawing.Point(748, 4);
            this.tbSumVatSup.Name = "tbSumVatSup";
            this.tbSumVatSup.ReadOnly = true;
            this.tbSumVatSup.Size = new System.Drawing.Size(85, 20);
            this.tbSumVatSup.TabIndex = 11;
            this.tbSumVatSup.TabStop = false;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(643, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Сумма НДС пост.:";
            // 
            // tbAvgRetailAdprice
            // 
            this.tbAvgRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAvgRetailAdprice.Location = new System.Drawing.Point(107, 30);
            this.tbAvgRetailAdprice.Name = "tbAvgRetailAdprice";
            this.tbAvgRetailAdprice.ReadOnly = true;
            this.tbAvgRetailAdprice.Size = new System.Drawing.Size(90, 20);
            this.tbAvgRetailAdprice.TabIndex = 9;
            this.tbAvgRetailAdprice.TabStop = false;
            // 
            // tbSumSupVat
            // 
            this.tbSumSupVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSumSupVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSupVat.Location = new System.Drawing.Point(917, 4);
            this.tbSumSupVat.Name = "tbSumSupVat";
            this.tbSumSupVat.ReadOnly = true;
            this.tbSumSupVat.Size = new System.Drawing.Size(85, 20);
            this.tbSumSupVat.TabIndex = 3;
            this.tbSumSupVat.TabStop = false;
            // 
            // tbSumSalVat
            // 
            this.tbSumSalVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSumSalVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSalVat.Location = new System.Drawing.Point(917, 30);
            this.tbSumSalVat.Name = "tbSumSalVat";
            this.tbSumSalVat.ReadOnly = true;
            this.tbSumSalVat.Size = new System.Drawing.Size(85, 20);
            this.tbSumSalVat.TabIndex = 5;
            this.tbSumSalVat.TabStop = false;
            // 
            // tbSumSupByVatRate
            // 
            this.tbSumSupByVatRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSupByVatRate.Location = new System.Drawing.Point(107, 4);
            this.tbSumSupByVatRate.Name = "tbSumSupByVatRate";
            this.tbSumSupByVatRate.ReadOnly = true;
            this.tbSumSupByVatRate.Size = new System.Drawing.Size(324, 20);
            this.tbSumSupByVatRate.TabIndex = 7;
            this.tbSumSupByVatRate.TabStop = false;
            // 
            // tbSumSup
            // 
            this.tbSumSup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSumSup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSumSup.Location = new System.Drawing.Point(554, 4);
            this.tbSumSup.Name = "tbSumSup";
            this.tbSumSup.ReadOnly = true;
            this.tbSumSup.Size = new System.Drawing.Size(85, 20);
            this.tbSumSup.TabIndex = 1;
            this.tbSumSup.TabStop = false;
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ralraRexLabel5.Location = new System.Drawing.Point(437, 6);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(111, 13);
            this.ralraRexLabel5.TabIndex = 0;
            this.ralraRexLabel5.Text = "Сумма пост. б/НДС:";
            // 
            // labelTotal
            // 
            this.labelTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTotal.AutoSize = true;
            this.labelTotal.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelTotal.Location = new System.Drawing.Point(839, 8);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(73, 13);
            this.labelTotal.TabIndex = 2;
            this.labelTotal.Text = "Сумма пост.:";
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(839, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "Сумма розн.:";
            // 
            // labelVat
            // 
            this.labelVat.AutoSize = true;
            this.labelVat.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelVat.Location = new System.Drawing.Point(3, 8);
            this.labelVat.Name = "labelVat";
            this.labelVat.Size = new System.Drawing.Size(102, 13);
            this.labelVat.TabIndex = 6;
            this.labelVat.Text = "Суммы НДС пост.:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(7, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Средняя наценка:";
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.DoNotUseCustomRowHeader = false;
            this.tecItems.Location = new System.Drawing.Point(0, 211);
            this.tecItems.Margin = new System.Windows.Forms.Padding(4);
            this.tecItems.Mnemocode = "INVOICE_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(1008, 323);
            this.tecItems.SupportsSorting = true;
            this.tecItems.TabIndex = 2;
            // 
            // timer
            // 
            this.timer.Interval = 300;
            this.timer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // searchPanelContainer
            // 
            this.searchPanelContainer.AutoSize = true;
            this.searchPanelContainer.Controls.Add(this.searchPanel);
            this.searchPanelContainer.Controls.Add(this.buttonKiz);
            this.searchPanelContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanelContainer.Location = new System.Drawing.Point(0, 185);
            this.searchPanelContainer.Margin = new System.Windows.Forms.Padding(4);
            this.searchPanelContainer.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanelContainer.MinimumSize = new System.Drawing.Size(0, 26);
            this.searchPanelContainer.Name = "searchPanelContainer";
            this.searchPanelContainer.Size = new System.Drawing.Size(1008, 26);
            this.searchPanelContainer.TabIndex = 1;
            // 
            // searchPanel
            // 
            this.searchPanel.AutoSize = true;
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchPanel.DocumentId = null;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.IdTable = null;
            this.searchPanel.IsScanned = false;
            this.searchPanel.KizEnabled = false;
            this.searchPanel.KizPresenter = null;
            this.searchPanel.KizSpecialValidation = false;
            this.searchPanel.Location = new System.Drawing.Point(40, 0);
            this.searchPanel.Margin = new System.Windows.Forms.Padding(4);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.MinimumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.NoCheckLotRemains = false;
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.DocumentItems;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new System.Drawing.Size(968, 26);
            this.searchPanel.TabIndex = 1;
            // 
            // buttonKiz
            // 
            this.buttonKiz.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonKiz.Image = ((System.Drawing.Image)(resources.GetObject("buttonKiz.Image")));
            this.buttonKiz.Location = new System.Drawing.Point(0, 0);
            this.buttonKiz.Name = "buttonKiz";
            this.buttonKiz.Size = new System.Drawing.Size(40, 26);
            this.buttonKiz.TabIndex = 2;
            this.toolTip1.SetToolTip(this.buttonKiz, "Ввод КИЗ(F6)");
            this.buttonKiz.UseVisualStyleBackColor = true;
            this.buttonKiz.Click += new System.EventHandler(this.ButtonKizClick);
            // 
            // chkHubAgent
            // 
            this.chkHubAgent.AutoSize = true;
            this.chkHubAgent.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkHubAgent.Location = new System.Drawing.Point(253, 137);
            this.chkHubAgent.Name = "chkHubAgent";
            this.chkHubAgent.Size = new System.Drawing.Size(76, 17);
            this.chkHubAgent.TabIndex = 20;
            this.chkHubAgent.Text = "Хаб-агент";
            this.chkHubAgent.UseVisualStyleBackColor = true;
            // 
            // InvoiceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 623);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.searchPanelContainer);
            this.Controls.Add(this.pTotal);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.tcMain);
            this.MinimumSize = new System.Drawing.Size(752, 551);
            this.Name = "InvoiceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InvoiceForm2";
            this.tcMain.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.tpCustom.ResumeLayout(false);
            this.tpCustom.PerformLayout();
            this.gbDocs.ResumeLayout(false);
            this.gbDocs.PerformLayout();
            this.gbComment.ResumeLayout(false);
            this.gbComment.PerformLayout();
            this.tpSettings.ResumeLayout(false);
            this.tpSettings.PerformLayout();
            this.gbHighlight.ResumeLayout(false);
            this.gbHighlight.PerformLayout();
            this.tpOutsideOrder.ResumeLayout(false);
            this.tpOutsideOrder.PerformLayout();
            this.pButtons.ResumeLayout(false);
            this.pTotal.ResumeLayout(false);
            this.pTotal.PerformLayout();
            this.searchPanelContainer.ResumeLayout(false);
            this.searchPanelContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
