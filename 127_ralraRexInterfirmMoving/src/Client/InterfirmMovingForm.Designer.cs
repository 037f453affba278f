namespace ralraRex.InterfirmMoving.Client
{
    partial class InterfirmMovingForm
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
			this.components = new System.ComponentModel.Container();
			this.groupBoxSender = new System.Windows.Forms.GroupBox();
			this.transitStoreSelectorFrom = new ralraRex.InterfirmMoving.Client.TransitStoreSelector();
			this.transitStoreSelectorTo = new ralraRex.InterfirmMoving.Client.TransitStoreSelector();
			this.groupBoxReceiver = new System.Windows.Forms.GroupBox();
			this.ContractorSelector = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
			this.lblContractorTo = new System.Windows.Forms.Label();
			this.tabControlHeader = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.label7 = new System.Windows.Forms.Label();
			this.mpsMovementRequest = new ralraRex.InterfirmMoving.Client.MovementRequestSelectControl();
			this.baseDocumentSelect = new ralraRex.CommonEx.Controls.BaseDocumentSelect();
			this.label5 = new System.Windows.Forms.Label();
			this.checkBoxGoodsSent = new System.Windows.Forms.CheckBox();
			this.labelDate = new System.Windows.Forms.Label();
			this.labelNumber = new System.Windows.Forms.Label();
			this.textBoxNumber = new System.Windows.Forms.TextBox();
			this.dateControlDocDate = new ralraRex.MetaData.Controls.DateControl();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.UserSelector = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.label9 = new System.Windows.Forms.Label();
			this.textAuthValidPeriod = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
			this.label4 = new System.Windows.Forms.Label();
			this.dateAuth = new ralraRex.Controls.NewControls.ralraRexDateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.maskAuthNum = new System.Windows.Forms.MaskedTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxComment = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tabPageOptions = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.labelDays = new System.Windows.Forms.Label();
			this.numericUpDownHighlightByBestBeforePeriod = new System.Windows.Forms.NumericUpDown();
			this.checkBoxHighlightByBestBefore = new System.Windows.Forms.CheckBox();
			this.tisHLSettings = new ralraRex.CommonEx.Controls.TextItemSettings();
			this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
			this.panelSummary = new System.Windows.Forms.Panel();
			this.tbSumSupWoVat = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tbSumVatSal = new System.Windows.Forms.TextBox();
			this.labelTotalRetailVat = new System.Windows.Forms.Label();
			this.tbSumVatSup = new System.Windows.Forms.TextBox();
			this.labelTotalSupplierVat = new System.Windows.Forms.Label();
			this.tbSumSupVat = new System.Windows.Forms.TextBox();
			this.tbSumSalVat = new System.Windows.Forms.TextBox();
			this.labelTotalSupplier = new System.Windows.Forms.Label();
			this.labelTotalRetail = new System.Windows.Forms.Label();
			this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.buttonActions = new System.Windows.Forms.Button();
			this.actionStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.получитьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.добавитьИзТСДфайлаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pBottom.SuspendLayout();
			this.groupBoxSender.SuspendLayout();
			this.groupBoxReceiver.SuspendLayout();
			this.tabControlHeader.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPageOptions.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHighlightByBestBeforePeriod)).BeginInit();
			this.panelSummary.SuspendLayout();
			this.actionStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// bOK
			// 
			this.bOK.Location = new System.Drawing.Point(839, 3);
			// 
			// bCancel
			// 
			this.bCancel.Location = new System.Drawing.Point(914, 3);
			// 
			// bSave
			// 
			this.bSave.Location = new System.Drawing.Point(764, 3);
			// 
			// pBottom
			// 
			this.pBottom.Controls.Add(this.buttonActions);
			this.pBottom.Location = new System.Drawing.Point(0, 566);
			this.pBottom.Size = new System.Drawing.Size(992, 29);
			this.pBottom.Controls.SetChildIndex(this.bCancel, 0);
			this.pBottom.Controls.SetChildIndex(this.bOK, 0);
			this.pBottom.Controls.SetChildIndex(this.bSave, 0);
			this.pBottom.Controls.SetChildIndex(this.bNext, 0);
			this.pBottom.Controls.SetChildIndex(this.bPrev, 0);
			this.pBottom.Controls.SetChildIndex(this.buttonActions, 0);
			// 
			// bPrev
			// 
			this.bPrev.Location = new System.Drawing.Point(596, 3);
			// 
			// bNext
			// 
			this.bNext.Location = new System.Drawing.Point(680, 3);
			// 
			// groupBoxSender
			// 
			this.groupBoxSender.Controls.Add(this.transitStoreSelectorFrom);
			this.groupBoxSender.Location = new System.Drawing.Point(8, 34);
			this.groupBoxSender.Name = "groupBoxSender";
			this.groupBoxSender.Size = new System.Drawing.Size(385, 111);
			this.groupBoxSender.TabIndex = 3;
			this.groupBoxSender.TabStop = false;
			this.groupBoxSender.Text = "Аптека-отправитель";
			// 
			// transitStoreSelectorFrom
			// 
			this.transitStoreSelectorFrom.DocumentTypeId = ((int?)(37));
			this.transitStoreSelectorFrom.IsSender = ((bool?)(true));
			this.transitStoreSelectorFrom.Location = new System.Drawing.Point(6, 19);
			this.transitStoreSelectorFrom.Name = "transitStoreSelectorFrom";
			this.transitStoreSelectorFrom.Size = new System.Drawing.Size(374, 81);
			this.transitStoreSelectorFrom.TabIndex = 1;
			this.transitStoreSelectorFrom.UseContractorFilter = false;
			// 
			// transitStoreSelectorTo
			// 
			this.transitStoreSelectorTo.DocumentTypeId = ((int?)(37));
			this.transitStoreSelectorTo.IsSender = ((bool?)(false));
			this.transitStoreSelectorTo.Location = new System.Drawing.Point(10, 19);
			this.transitStoreSelectorTo.Name = "transitStoreSelectorTo";
			this.transitStoreSelectorTo.Size = new System.Drawing.Size(374, 81);
			this.transitStoreSelectorTo.TabIndex = 2;
			this.transitStoreSelectorTo.UseContractorFilter = false;
			// 
			// groupBoxReceiver
			// 
			this.groupBoxReceiver.Controls.Add(this.ContractorSelector);
			this.groupBoxReceiver.Controls.Add(this.lblContractorTo);
			this.groupBoxReceiver.Controls.Add(this.transitStoreSelectorTo);
			this.groupBoxReceiver.Location = new System.Drawing.Point(399, 34);
			this.groupBoxReceiver.Name = "groupBoxReceiver";
			this.groupBoxReceiver.Size = new System.Drawing.Size(385, 111);
			this.groupBoxReceiver.TabIndex = 3;
			this.groupBoxReceiver.TabStop = false;
			this.groupBoxReceiver.Text = "Аптека-получатель";
			// 
			// ContractorSelector
			// 
			this.ContractorSelector.BackColor = System.Drawing.Color.White;
			this.ContractorSelector.ContractorName = "";
			this.ContractorSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.BEGIN;
			this.ContractorSelector.FocusAfterSelectEntity = true;
			this.ContractorSelector.IdContractor = ((long)(0));
			this.ContractorSelector.IdContractorGroup = ((long)(0));
			this.ContractorSelector.Location = new System.Drawing.Point(84, 22);
			this.ContractorSelector.Name = "ContractorSelector";
			this.ContractorSelector.Size = new System.Drawing.Size(294, 20);
			this.ContractorSelector.TabIndex = 29;
			this.ContractorSelector.UseEnterToOpenPlugin = true;
			this.ContractorSelector.UseSpaceToOpenPlugin = true;
			// 
			// lblContractorTo
			// 
			this.lblContractorTo.AutoSize = true;
			this.lblContractorTo.Location = new System.Drawing.Point(12, 26);
			this.lblContractorTo.Name = "lblContractorTo";
			this.lblContractorTo.Size = new System.Drawing.Size(46, 13);
			this.lblContractorTo.TabIndex = 3;
			this.lblContractorTo.Text = "Аптека:";
			// 
			// tabControlHeader
			// 
			this.tabControlHeader.Controls.Add(this.tabPage3);
			this.tabControlHeader.Controls.Add(this.tabPage4);
			this.tabControlHeader.Controls.Add(this.tabPageOptions);
			this.tabControlHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControlHeader.Location = new System.Drawing.Point(0, 0);
			this.tabControlHeader.Name = "tabControlHeader";
			this.tabControlHeader.SelectedIndex = 0;
			this.tabControlHeader.Size = new System.Drawing.Size(992, 203);
			this.tabControlHeader.TabIndex = 4;
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.Color.Transparent;
			this.tabPage3.Controls.Add(this.label7);
			this.tabPage3.Controls.Add(this.mpsMovementRequest);
			this.tabPage3.Controls.Add(this.baseDocumentSelect);
			this.tabPage3.Controls.Add(this.label5);
			this.tabPage3.Controls.Add(this.checkBoxGoodsSent);
			this.tabPage3.Controls.Add(this.labelDate);
			this.tabPage3.Controls.Add(this.labelNumber);
			this.tabPage3.Controls.Add(this.textBoxNumber);
			this.tabPage3.Controls.Add(this.dateControlDocDate);
			this.tabPage3.Controls.Add(this.groupBoxReceiver);
			this.tabPage3.Controls.Add(this.groupBoxSender);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(984, 177);
			this.tabPage3.TabIndex = 3;
			this.tabPage3.Text = "Документ";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(12, 10);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(44, 13);
			this.label7.TabIndex = 27;
			this.label7.Text = "Заявка";
			// 
			// mpsMovementRequest
			// 
			this.mpsMovementRequest.ClearTextOnValidatingIfValueIsEmpty = true;
			this.mpsMovementRequest.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NONE;
			this.mpsMovementRequest.FocusAfterSelectEntity = true;
			this.mpsMovementRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.mpsMovementRequest.Location = new System.Drawing.Point(67, 8);
			this.mpsMovementRequest.Margin = new System.Windows.Forms.Padding(4);
			this.mpsMovementRequest.Name = "mpsMovementRequest";
			this.mpsMovementRequest.PluginMnemocode = "MOVEMENT_REQUEST";
			this.mpsMovementRequest.SelectNextControlAfterSelectEntity = false;
			this.mpsMovementRequest.Size = new System.Drawing.Size(170, 20);
			this.mpsMovementRequest.TabIndex = 26;
			this.mpsMovementRequest.UseEnterToOpenPlugin = true;
			this.mpsMovementRequest.UseSpaceToOpenPlugin = true;
			this.mpsMovementRequest.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.mpsMovementRequest_BeforePluginShow);
			// 
			// baseDocumentSelect
			// 
			this.baseDocumentSelect.ClearTextOnValidatingIfValueIsEmpty = true;
			this.baseDocumentSelect.DocumentTypes = null;
			this.baseDocumentSelect.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NONE;
			this.baseDocumentSelect.FocusAfterSelectEntity = true;
			this.baseDocumentSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.baseDocumentSelect.Location = new System.Drawing.Point(133, 151);
			this.baseDocumentSelect.Name = "baseDocumentSelect";
			this.baseDocumentSelect.PluginMnemocode = null;
			this.baseDocumentSelect.SelectNextControlAfterSelectEntity = false;
			this.baseDocumentSelect.Size = new System.Drawing.Size(490, 20);
			this.baseDocumentSelect.TabIndex = 24;
			this.baseDocumentSelect.UseEnterToOpenPlugin = true;
			this.baseDocumentSelect.UseSpaceToOpenPlugin = true;
			this.baseDocumentSelect.BeforePluginShow += new System.EventHandler<ralraRex.CommonEx.Controls.BaseDocumentSelectBeforePluginShowCancelEventArgs>(this.baseDocumentSelect_BeforePluginShow);
			this.baseDocumentSelect.ValueChanged += new System.EventHandler<ralraRex.CommonEx.Controls.BaseDocumentSelectValuesChangedEventArgs>(this.baseDocumentSelect_ValueChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(9, 154);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(118, 13);
			this.label5.TabIndex = 22;
			this.label5.Text = "Документ основание:";
			// 
			// checkBoxGoodsSent
			// 
			this.checkBoxGoodsSent.AutoSize = true;
			this.checkBoxGoodsSent.Enabled = false;
			this.checkBoxGoodsSent.Location = new System.Drawing.Point(641, 10);
			this.checkBoxGoodsSent.Name = "checkBoxGoodsSent";
			this.checkBoxGoodsSent.Size = new System.Drawing.Size(107, 17);
			this.checkBoxGoodsSent.TabIndex = 11;
			this.checkBoxGoodsSent.Text = "Товар отгружен";
			this.checkBoxGoodsSent.UseVisualStyleBackColor = true;
			// 
			// labelDate
			// 
			this.labelDate.AutoSize = true;
			this.labelDate.Location = new System.Drawing.Point(459, 11);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(33, 13);
			this.labelDate.TabIndex = 10;
			this.labelDate.Text = "Дата";
			// 
			// labelNumber
			// 
			this.labelNumber.AutoSize = true;
			this.labelNumber.Location = new System.Drawing.Point(244, 11);
			this.labelNumber.Name = "labelNumber";
			this.labelNumber.Size = new System.Drawing.Size(41, 13);
			this.labelNumber.TabIndex = 10;
			this.labelNumber.Text = "Номер";
			// 
			// textBoxNumber
			// 
			this.textBoxNumber.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxNumber.Location = new System.Drawing.Point(298, 8);
			this.textBoxNumber.Name = "textBoxNumber";
			this.textBoxNumber.ReadOnly = true;
			this.textBoxNumber.Size = new System.Drawing.Size(159, 20);
			this.textBoxNumber.TabIndex = 9;
			// 
			// dateControlDocDate
			// 
			this.dateControlDocDate.BackColor = System.Drawing.SystemColors.Window;
			this.dateControlDocDate.Checked = true;
			this.dateControlDocDate.DefaultDay = 31;
			this.dateControlDocDate.DefaultMonth = 1;
			this.dateControlDocDate.DefaultYear = 2008;
			this.dateControlDocDate.ErrorColor = System.Drawing.Color.Red;
			this.dateControlDocDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
			this.dateControlDocDate.Location = new System.Drawing.Point(502, 8);
			this.dateControlDocDate.Mask = "00/00/0000";
			this.dateControlDocDate.MaxDate = new System.DateTime(0L);
			this.dateControlDocDate.MinDate = new System.DateTime(0L);
			this.dateControlDocDate.Name = "dateControlDocDate";
			this.dateControlDocDate.NormalColor = System.Drawing.SystemColors.Window;
			this.dateControlDocDate.Size = new System.Drawing.Size(96, 20);
			this.dateControlDocDate.TabIndex = 3;
			this.dateControlDocDate.TabStop = false;
			this.dateControlDocDate.Text = "05072007";
			this.dateControlDocDate.Value = new System.DateTime(2007, 7, 5, 0, 0, 0, 0);
			this.dateControlDocDate.ValueChanged += new System.EventHandler(this.dateControlDocDate_ValueChanged);
			// 
			// tabPage4
			// 
			this.tabPage4.BackColor = System.Drawing.Color.Transparent;
			this.tabPage4.Controls.Add(this.UserSelector);
			this.tabPage4.Controls.Add(this.label9);
			this.tabPage4.Controls.Add(this.textAuthValidPeriod);
			this.tabPage4.Controls.Add(this.label4);
			this.tabPage4.Controls.Add(this.dateAuth);
			this.tabPage4.Controls.Add(this.label3);
			this.tabPage4.Controls.Add(this.maskAuthNum);
			this.tabPage4.Controls.Add(this.label2);
			this.tabPage4.Controls.Add(this.label1);
			this.tabPage4.Controls.Add(this.textBoxComment);
			this.tabPage4.Controls.Add(this.label6);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(984, 177);
			this.tabPage4.TabIndex = 4;
			this.tabPage4.Text = "Дополнительно";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// UserSelector
			// 
			this.UserSelector.ClearTextOnValidatingIfValueIsEmpty = true;
			this.UserSelector.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.NONE;
			this.UserSelector.FocusAfterSelectEntity = true;
			this.UserSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.UserSelector.Location = new System.Drawing.Point(95, 39);
			this.UserSelector.Name = "UserSelector";
			this.UserSelector.PluginMnemocode = "META_USER";
			this.UserSelector.SelectNextControlAfterSelectEntity = false;
			this.UserSelector.Size = new System.Drawing.Size(286, 20);
			this.UserSelector.TabIndex = 5;
			this.UserSelector.UseEnterToOpenPlugin = true;
			this.UserSelector.UseSpaceToOpenPlugin = true;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 43);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(89, 13);
			this.label9.TabIndex = 4;
			this.label9.Text = "Ответственный:";
			// 
			// textAuthValidPeriod
			// 
			this.textAuthValidPeriod.AcceptsReturn = true;
			this.textAuthValidPeriod.BackColor = System.Drawing.SystemColors.Window;
			this.textAuthValidPeriod.DataMember = null;
			this.textAuthValidPeriod.EnterMoveNextControl = true;
			this.textAuthValidPeriod.Location = new System.Drawing.Point(454, 12);
			this.textAuthValidPeriod.MaxLength = 100;
			this.textAuthValidPeriod.Name = "textAuthValidPeriod";
			this.textAuthValidPeriod.NumericOnly = false;
			this.textAuthValidPeriod.Size = new System.Drawing.Size(198, 20);
			this.textAuthValidPeriod.TabIndex = 3;
			this.textAuthValidPeriod.Value = "";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(388, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "выдана на";
			// 
			// dateAuth
			// 
			this.dateAuth.Checked = false;
			this.dateAuth.DataMember = null;
			this.dateAuth.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateAuth.Location = new System.Drawing.Point(249, 12);
			this.dateAuth.Name = "dateAuth";
			this.dateAuth.ShowCheckBox = true;
			this.dateAuth.Size = new System.Drawing.Size(132, 20);
			this.dateAuth.TabIndex = 2;
			this.dateAuth.Value = null;
			this.dateAuth.ValueIsNull = true;
			this.dateAuth.ValueRequired = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(210, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(30, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "дата";
			// 
			// maskAuthNum
			// 
			this.maskAuthNum.Location = new System.Drawing.Point(149, 12);
			this.maskAuthNum.Mask = "00000000";
			this.maskAuthNum.Name = "maskAuthNum";
			this.maskAuthNum.Size = new System.Drawing.Size(57, 20);
			this.maskAuthNum.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(102, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(39, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "номер";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(87, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Доверенность: ";
			// 
			// textBoxComment
			// 
			this.textBoxComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxComment.Location = new System.Drawing.Point(9, 83);
			this.textBoxComment.Multiline = true;
			this.textBoxComment.Name = "textBoxComment";
			this.textBoxComment.Size = new System.Drawing.Size(785, 79);
			this.textBoxComment.TabIndex = 7;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 67);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(73, 13);
			this.label6.TabIndex = 6;
			this.label6.Text = "Примечание:";
			// 
			// tabPageOptions
			// 
			this.tabPageOptions.Controls.Add(this.groupBox3);
			this.tabPageOptions.Location = new System.Drawing.Point(4, 22);
			this.tabPageOptions.Name = "tabPageOptions";
			this.tabPageOptions.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageOptions.Size = new System.Drawing.Size(984, 177);
			this.tabPageOptions.TabIndex = 5;
			this.tabPageOptions.Text = "Параметры";
			this.tabPageOptions.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.labelDays);
			this.groupBox3.Controls.Add(this.numericUpDownHighlightByBestBeforePeriod);
			this.groupBox3.Controls.Add(this.checkBoxHighlightByBestBefore);
			this.groupBox3.Controls.Add(this.tisHLSettings);
			this.groupBox3.Location = new System.Drawing.Point(8, 6);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(561, 80);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Подсветка строк";
			// 
			// labelDays
			// 
			this.labelDays.AutoSize = true;
			this.labelDays.Location = new System.Drawing.Point(329, 20);
			this.labelDays.Name = "labelDays";
			this.labelDays.Size = new System.Drawing.Size(45, 13);
			this.labelDays.TabIndex = 10;
			this.labelDays.Text = "месяца";
			// 
			// numericUpDownHighlightByBestBeforePeriod
			// 
			this.numericUpDownHighlightByBestBeforePeriod.Location = new System.Drawing.Point(281, 18);
			this.numericUpDownHighlightByBestBeforePeriod.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.numericUpDownHighlightByBestBeforePeriod.Name = "numericUpDownHighlightByBestBeforePeriod";
			this.numericUpDownHighlightByBestBeforePeriod.Size = new System.Drawing.Size(42, 20);
			this.numericUpDownHighlightByBestBeforePeriod.TabIndex = 9;
			this.numericUpDownHighlightByBestBeforePeriod.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numericUpDownHighlightByBestBeforePeriod.ValueChanged += new System.EventHandler(this.numericUpDownHighlightByBestBeforePeriod_ValueChanged);
			// 
			// checkBoxHighlightByBestBefore
			// 
			this.checkBoxHighlightByBestBefore.AutoSize = true;
			this.checkBoxHighlightByBestBefore.Location = new System.Drawing.Point(6, 19);
			this.checkBoxHighlightByBestBefore.Name = "checkBoxHighlightByBestBefore";
			this.checkBoxHighlightByBestBefore.Size = new System.Drawing.Size(269, 17);
			this.checkBoxHighlightByBestBefore.TabIndex = 8;
			this.checkBoxHighlightByBestBefore.Text = "Срок годности товара истечет менее чем через";
			this.checkBoxHighlightByBestBefore.UseVisualStyleBackColor = true;
			this.checkBoxHighlightByBestBefore.CheckedChanged += new System.EventHandler(this.OnHLCheckedChanged);
			// 
			// tisHLSettings
			// 
			this.tisHLSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tisHLSettings.Location = new System.Drawing.Point(35, 42);
			this.tisHLSettings.Name = "tisHLSettings";
			this.tisHLSettings.Size = new System.Drawing.Size(164, 31);
			this.tisHLSettings.TabIndex = 7;
			this.tisHLSettings.SettingsChanged += new System.EventHandler(this.tisHLSettings_SettingsChanged);
			// 
			// searchPanel
			// 
			this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.searchPanel.ExcludeGoodsNotForSale = false;
			this.searchPanel.Location = new System.Drawing.Point(0, 203);
			this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
			this.searchPanel.MinimumSize = new System.Drawing.Size(400, 26);
			this.searchPanel.Name = "searchPanel";
			this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.FACT_INVOICE;
			this.searchPanel.ShowNotFound = true;
			this.searchPanel.Size = new System.Drawing.Size(992, 26);
			this.searchPanel.TabIndex = 5;
			// 
			// panelSummary
			// 
			this.panelSummary.Controls.Add(this.tbSumSupWoVat);
			this.panelSummary.Controls.Add(this.label8);
			this.panelSummary.Controls.Add(this.tbSumVatSal);
			this.panelSummary.Controls.Add(this.labelTotalRetailVat);
			this.panelSummary.Controls.Add(this.tbSumVatSup);
			this.panelSummary.Controls.Add(this.labelTotalSupplierVat);
			this.panelSummary.Controls.Add(this.tbSumSupVat);
			this.panelSummary.Controls.Add(this.tbSumSalVat);
			this.panelSummary.Controls.Add(this.labelTotalSupplier);
			this.panelSummary.Controls.Add(this.labelTotalRetail);
			this.panelSummary.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelSummary.Location = new System.Drawing.Point(0, 521);
			this.panelSummary.Name = "panelSummary";
			this.panelSummary.Size = new System.Drawing.Size(992, 45);
			this.panelSummary.TabIndex = 6;
			// 
			// tbSumSupWoVat
			// 
			this.tbSumSupWoVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSumSupWoVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbSumSupWoVat.Location = new System.Drawing.Point(362, 19);
			this.tbSumSupWoVat.Name = "tbSumSupWoVat";
			this.tbSumSupWoVat.ReadOnly = true;
			this.tbSumSupWoVat.Size = new System.Drawing.Size(111, 20);
			this.tbSumSupWoVat.TabIndex = 26;
			this.tbSumSupWoVat.TabStop = false;
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label8.AutoSize = true;
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(359, 3);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(73, 13);
			this.label8.TabIndex = 25;
			this.label8.Text = "Сумма пост.:";
			// 
			// tbSumVatSal
			// 
			this.tbSumVatSal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSumVatSal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbSumVatSal.Location = new System.Drawing.Point(743, 19);
			this.tbSumVatSal.Name = "tbSumVatSal";
			this.tbSumVatSal.ReadOnly = true;
			this.tbSumVatSal.Size = new System.Drawing.Size(111, 20);
			this.tbSumVatSal.TabIndex = 23;
			this.tbSumVatSal.TabStop = false;
			// 
			// labelTotalRetailVat
			// 
			this.labelTotalRetailVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelTotalRetailVat.AutoSize = true;
			this.labelTotalRetailVat.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelTotalRetailVat.Location = new System.Drawing.Point(740, 3);
			this.labelTotalRetailVat.Name = "labelTotalRetailVat";
			this.labelTotalRetailVat.Size = new System.Drawing.Size(101, 13);
			this.labelTotalRetailVat.TabIndex = 22;
			this.labelTotalRetailVat.Text = "Сумма НДС розн.:";
			// 
			// tbSumVatSup
			// 
			this.tbSumVatSup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSumVatSup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbSumVatSup.Location = new System.Drawing.Point(482, 19);
			this.tbSumVatSup.Name = "tbSumVatSup";
			this.tbSumVatSup.ReadOnly = true;
			this.tbSumVatSup.Size = new System.Drawing.Size(111, 20);
			this.tbSumVatSup.TabIndex = 21;
			this.tbSumVatSup.TabStop = false;
			// 
			// labelTotalSupplierVat
			// 
			this.labelTotalSupplierVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelTotalSupplierVat.AutoSize = true;
			this.labelTotalSupplierVat.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelTotalSupplierVat.Location = new System.Drawing.Point(479, 3);
			this.labelTotalSupplierVat.Name = "labelTotalSupplierVat";
			this.labelTotalSupplierVat.Size = new System.Drawing.Size(100, 13);
			this.labelTotalSupplierVat.TabIndex = 20;
			this.labelTotalSupplierVat.Text = "Сумма НДС пост.:";
			// 
			// tbSumSupVat
			// 
			this.tbSumSupVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSumSupVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbSumSupVat.Location = new System.Drawing.Point(612, 19);
			this.tbSumSupVat.Name = "tbSumSupVat";
			this.tbSumSupVat.ReadOnly = true;
			this.tbSumSupVat.Size = new System.Drawing.Size(111, 20);
			this.tbSumSupVat.TabIndex = 18;
			this.tbSumSupVat.TabStop = false;
			// 
			// tbSumSalVat
			// 
			this.tbSumSalVat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSumSalVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbSumSalVat.Location = new System.Drawing.Point(873, 19);
			this.tbSumSalVat.Name = "tbSumSalVat";
			this.tbSumSalVat.ReadOnly = true;
			this.tbSumSalVat.Size = new System.Drawing.Size(111, 20);
			this.tbSumSalVat.TabIndex = 19;
			this.tbSumSalVat.TabStop = false;
			// 
			// labelTotalSupplier
			// 
			this.labelTotalSupplier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelTotalSupplier.AutoSize = true;
			this.labelTotalSupplier.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelTotalSupplier.Location = new System.Drawing.Point(609, 3);
			this.labelTotalSupplier.Name = "labelTotalSupplier";
			this.labelTotalSupplier.Size = new System.Drawing.Size(109, 13);
			this.labelTotalSupplier.TabIndex = 17;
			this.labelTotalSupplier.Text = "Сумма пост. с НДС:";
			// 
			// labelTotalRetail
			// 
			this.labelTotalRetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.labelTotalRetail.AutoSize = true;
			this.labelTotalRetail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelTotalRetail.Location = new System.Drawing.Point(870, 3);
			this.labelTotalRetail.Name = "labelTotalRetail";
			this.labelTotalRetail.Size = new System.Drawing.Size(110, 13);
			this.labelTotalRetail.TabIndex = 24;
			this.labelTotalRetail.Text = "Сумма розн. с НДС:";
			// 
			// tecItems
			// 
			this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.tecItems.DataSource = null;
			this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tecItems.Location = new System.Drawing.Point(0, 229);
			this.tecItems.Mnemocode = "INTERFIRM_MOVING_ITEM";
			this.tecItems.Name = "tecItems";
			this.tecItems.ObjectList = null;
			this.tecItems.SearchingEnabled = true;
			this.tecItems.Size = new System.Drawing.Size(992, 292);
			this.tecItems.TabIndex = 7;
			// 
			// buttonActions
			// 
			this.buttonActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonActions.Location = new System.Drawing.Point(521, 3);
			this.buttonActions.Name = "buttonActions";
			this.buttonActions.Size = new System.Drawing.Size(75, 23);
			this.buttonActions.TabIndex = 7;
			this.buttonActions.Text = "Действия";
			this.buttonActions.UseVisualStyleBackColor = true;
			this.buttonActions.Click += new System.EventHandler(this.buttonActions_Click);
			// 
			// actionStrip
			// 
			this.actionStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.получитьToolStripMenuItem,
            this.добавитьИзТСДфайлаToolStripMenuItem});
			this.actionStrip.Name = "actionStrip";
			this.actionStrip.Size = new System.Drawing.Size(211, 48);
			// 
			// получитьToolStripMenuItem
			// 
			this.получитьToolStripMenuItem.Name = "получитьToolStripMenuItem";
			this.получитьToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.получитьToolStripMenuItem.Text = "Добавить из ТСД";
			this.получитьToolStripMenuItem.Click += new System.EventHandler(this.OnAddFromPDA);
			// 
			// добавитьИзТСДфайлаToolStripMenuItem
			// 
			this.добавитьИзТСДфайлаToolStripMenuItem.Name = "добавитьИзТСДфайлаToolStripMenuItem";
			this.добавитьИзТСДфайлаToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
			this.добавитьИзТСДфайлаToolStripMenuItem.Text = "Добавить из ТСД(файла)";
			this.добавитьИзТСДфайлаToolStripMenuItem.Click += new System.EventHandler(this.OnAddFromPDAFile);
			// 
			// InterfirmMovingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(992, 595);
			this.Controls.Add(this.tecItems);
			this.Controls.Add(this.panelSummary);
			this.Controls.Add(this.searchPanel);
			this.Controls.Add(this.tabControlHeader);
			this.Name = "InterfirmMovingForm";
			this.Text = "InterfirmMovingForm";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InterfirmMovingForm_FormClosed);
			this.Load += new System.EventHandler(this.InterfirmMovingForm_Load);
			this.Controls.SetChildIndex(this.tabControlHeader, 0);
			this.Controls.SetChildIndex(this.pBottom, 0);
			this.Controls.SetChildIndex(this.searchPanel, 0);
			this.Controls.SetChildIndex(this.panelSummary, 0);
			this.Controls.SetChildIndex(this.tecItems, 0);
			this.pBottom.ResumeLayout(false);
			this.groupBoxSender.ResumeLayout(false);
			this.groupBoxReceiver.ResumeLayout(false);
			this.groupBoxReceiver.PerformLayout();
			this.tabControlHeader.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.tabPageOptions.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownHighlightByBestBeforePeriod)).EndInit();
			this.panelSummary.ResumeLayout(false);
			this.panelSummary.PerformLayout();
			this.actionStrip.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        private TransitStoreSelector transitStoreSelectorFrom;
        private TransitStoreSelector transitStoreSelectorTo;
        private System.Windows.Forms.GroupBox groupBoxSender;
        private System.Windows.Forms.GroupBox groupBoxReceiver;
        private System.Windows.Forms.TabControl tabControlHeader;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelNumber;
        private System.Windows.Forms.TextBox textBoxNumber;
        private ralraRex.MetaData.Controls.DateControl dateControlDocDate;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxComment;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel searchPanel;
        private System.Windows.Forms.Panel panelSummary;
        private System.Windows.Forms.CheckBox checkBoxGoodsSent;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private System.Windows.Forms.TextBox tbSumVatSal;
        private System.Windows.Forms.Label labelTotalRetailVat;
        private System.Windows.Forms.TextBox tbSumVatSup;
        private System.Windows.Forms.Label labelTotalSupplierVat;
        private System.Windows.Forms.TextBox tbSumSupVat;
        private System.Windows.Forms.TextBox tbSumSalVat;
        private System.Windows.Forms.Label labelTotalSupplier;
        private System.Windows.Forms.Label labelTotalRetail;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage tabPageOptions;
        private System.Windows.Forms.GroupBox groupBox3;
        private ralraRex.CommonEx.Controls.TextItemSettings tisHLSettings;
        private System.Windows.Forms.Label labelDays;
        private System.Windows.Forms.NumericUpDown numericUpDownHighlightByBestBeforePeriod;
        private System.Windows.Forms.CheckBox checkBoxHighlightByBestBefore;
        private ralraRex.CommonEx.Controls.BaseDocumentSelect baseDocumentSelect;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox maskAuthNum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private ralraRex.Controls.NewControls.ralraRexDateTimePicker dateAuth;
        private ralraRex.Controls.NewControls.ralraRexTextEdit textAuthValidPeriod;
	    private MovementRequestSelectControl mpsMovementRequest;
	    private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button buttonActions;
        private System.Windows.Forms.ContextMenuStrip actionStrip;
        private System.Windows.Forms.ToolStripMenuItem получитьToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem добавитьИзТСДфайлаToolStripMenuItem;

        private System.Windows.Forms.TextBox tbSumSupWoVat;
        private System.Windows.Forms.Label label8;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl UserSelector;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblContractorTo;
        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect ContractorSelector;
    }
}
