namespace ralraRex.ActDisassembling.Client
{
    partial class FrmDisassemblingNew
    {
        private System.Windows.Forms.Label lblDocDate;
        private ralraRex.Controls.NewControls.ralraRexTextEdit txtMnemocode;
        private System.Windows.Forms.Label lblMnemocode;
        private ralraRex.Controls.NewControls.ralraRexTextEdit memoComment;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.Label lblItems;
        private ralraRex.Controls.NewControls.ralraRexSelectEdit txtDocumentBase;
        private System.Windows.Forms.Label lblDocumentBase;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public System.Collections.Hashtable hashUnitName;
        private ralraRex.MetaData.Controls.DateControl dtpDocDate;
        private System.Windows.Forms.GroupBox groupBox;
        private ralraRex.CommonEx.Controls.StoreContractor ctrlStore;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panelOuter1;
        private System.Windows.Forms.Panel panelInner1;
        private ralraRex.CommonEx.Controls.ActionsButton buttonPrint;
        private System.Windows.Forms.Button buttonPrev;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelOuter2;
        private System.Windows.Forms.TextBox txtSupVatSum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSalVatSumAfter;
        private System.Windows.Forms.TextBox txtSalVatSumBefore;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkNewBarcode;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ralraRexTabControl1 = new ralraRex.Controls.NewControls.ralraRexTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panelView = new System.Windows.Forms.Panel();
            this.radioButtonBoxes = new System.Windows.Forms.RadioButton();
            this.radioButtonItems = new System.Windows.Forms.RadioButton();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.chkKizUnpack = new System.Windows.Forms.CheckBox();
            this.lblDocumentBase = new System.Windows.Forms.Label();
            this.GCGroupBox = new System.Windows.Forms.GroupBox();
            this.TargetProgramText = new System.Windows.Forms.TextBox();
            this.TargetProgramLabel = new System.Windows.Forms.Label();
            this.ucGosContract = new ralraRex.Contracts.Client.GosContract.Client.ucGosContract();
            this.label10 = new System.Windows.Forms.Label();
            this.txtDocumentBase = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
            this.chkNewBarcode = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtMnemocode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.dtpDocDate = new ralraRex.MetaData.Controls.DateControl();
            this.lblDocDate = new System.Windows.Forms.Label();
            this.lblMnemocode = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.ctrlStore = new ralraRex.CommonEx.Controls.StoreContractor();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.memoComment = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.lblComment = new System.Windows.Forms.Label();
            this.lblItems = new System.Windows.Forms.Label();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.panelOuter1 = new System.Windows.Forms.Panel();
            this.panelInner1 = new System.Windows.Forms.Panel();
            this.buttonPrint = new ralraRex.CommonEx.Controls.ActionsButton();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelOuter2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtSalVatSumAfter = new System.Windows.Forms.TextBox();
            this.txtSalVatSumBefore = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSupVatSum = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.pBottom.SuspendLayout();
            this.ralraRexTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panelView.SuspendLayout();
            this.GCGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panelOuter1.SuspendLayout();
            this.panelInner1.SuspendLayout();
            this.panelOuter2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pBottom
            // 
            this.pBottom.Dock = System.Windows.Forms.DockStyle.None;
            this.pBottom.Visible = false;
            // 
            // ralraRexTabControl1
            // 
            this.ralraRexTabControl1.Controls.Add(this.tabPage1);
            this.ralraRexTabControl1.Controls.Add(this.tabPage2);
            this.ralraRexTabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ralraRexTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ralraRexTabControl1.Name = "ralraRexTabControl1";
            this.ralraRexTabControl1.SelectedIndex = 0;
            this.ralraRexTabControl1.Size = new System.Drawing.Size(866, 175);
            this.ralraRexTabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.panelView);
            this.tabPage1.Controls.Add(this.chkKizUnpack);
            this.tabPage1.Controls.Add(this.lblDocumentBase);
            this.tabPage1.Controls.Add(this.GCGroupBox);
            this.tabPage1.Controls.Add(this.txtDocumentBase);
            this.tabPage1.Controls.Add(this.chkNewBarcode);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(858, 149);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Документ";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panelView
            // 
            this.panelView.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelView.Controls.Add(this.radioButtonBoxes);
            this.panelView.Controls.Add(this.radioButtonItems);
            this.panelView.Controls.Add(this.radioButtonAll);
            this.panelView.Location = new System.Drawing.Point(676, 122);
            this.panelView.Margin = new System.Windows.Forms.Padding(2);
            this.panelView.Name = "panelView";
            this.panelView.Size = new System.Drawing.Size(172, 17);
            this.panelView.TabIndex = 7;
            // 
            // radioButtonBoxes
            // 
            this.radioButtonBoxes.AutoSize = true;
            this.radioButtonBoxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonBoxes.Location = new System.Drawing.Point(69, 0);
            this.radioButtonBoxes.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonBoxes.Name = "radioButtonBoxes";
            this.radioButtonBoxes.Size = new System.Drawing.Size(59, 17);
            this.radioButtonBoxes.TabIndex = 7;
            this.radioButtonBoxes.Text = "Короба";
            this.radioButtonBoxes.UseVisualStyleBackColor = true;
            this.radioButtonBoxes.CheckedChanged += new System.EventHandler(this.RadioButtonViewCheckedChanged);
            // 
            // radioButtonItems
            // 
            this.radioButtonItems.AutoSize = true;
            this.radioButtonItems.Checked = true;
            this.radioButtonItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.radioButtonItems.Location = new System.Drawing.Point(0, 0);
            this.radioButtonItems.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonItems.Name = "radioButtonItems";
            this.radioButtonItems.Size = new System.Drawing.Size(69, 17);
            this.radioButtonItems.TabIndex = 0;
            this.radioButtonItems.TabStop = true;
            this.radioButtonItems.Text = "Позиции";
            this.radioButtonItems.UseVisualStyleBackColor = true;
            this.radioButtonItems.CheckedChanged += new System.EventHandler(this.RadioButtonViewCheckedChanged);
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Dock = System.Windows.Forms.DockStyle.Right;
            this.radioButtonAll.Location = new System.Drawing.Point(128, 0);
            this.radioButtonAll.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new System.Drawing.Size(44, 17);
            this.radioButtonAll.TabIndex = 6;
            this.radioButtonAll.Text = "Все";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.CheckedChanged += new System.EventHandler(this.RadioButtonViewCheckedChanged);
            // 
            // chkKizUnpack
            // 
            this.chkKizUnpack.Location = new System.Drawing.Point(673, 45);
            this.chkKizUnpack.Name = "chkKizUnpack";
            this.chkKizUnpack.Size = new System.Drawing.Size(152, 45);
            this.chkKizUnpack.TabIndex = 4;
            this.chkKizUnpack.Text = "Разагрегировать короб КИЗ полностью";
            this.chkKizUnpack.UseVisualStyleBackColor = true;
            this.chkKizUnpack.Visible = false;
            this.chkKizUnpack.CheckedChanged += new System.EventHandler(this.CheckButtonKizUnpackCheckedChanged);
            // 
            // lblDocumentBase
            // 
            this.lblDocumentBase.Location = new System.Drawing.Point(6, 119);
            this.lblDocumentBase.Name = "lblDocumentBase";
            this.lblDocumentBase.Size = new System.Drawing.Size(124, 26);
            this.lblDocumentBase.TabIndex = 1;
            this.lblDocumentBase.Text = "Документ основание:";
            this.lblDocumentBase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GCGroupBox
            // 
            this.GCGroupBox.Controls.Add(this.TargetProgramText);
            this.GCGroupBox.Controls.Add(this.TargetProgramLabel);
            this.GCGroupBox.Controls.Add(this.ucGosContract);
            this.GCGroupBox.Controls.Add(this.label10);
            this.GCGroupBox.Location = new System.Drawing.Point(3, 78);
            this.GCGroupBox.Name = "GCGroupBox";
            this.GCGroupBox.Size = new System.Drawing.Size(664, 40);
            this.GCGroupBox.TabIndex = 3;
            this.GCGroupBox.TabStop = false;
            this.GCGroupBox.Text = "Госконтракт";
            // 
            // TargetProgramText
            // 
            this.TargetProgramText.Location = new System.Drawing.Point(459, 13);
            this.TargetProgramText.Name = "TargetProgramText";
            this.TargetProgramText.ReadOnly = true;
            this.TargetProgramText.Size = new System.Drawing.Size(194, 20);
            this.TargetProgramText.TabIndex = 31;
            // 
            // TargetProgramLabel
            // 
            this.TargetProgramLabel.AutoSize = true;
            this.TargetProgramLabel.Location = new System.Drawing.Point(337, 16);
            this.TargetProgramLabel.Name = "TargetProgramLabel";
            this.TargetProgramLabel.Size = new System.Drawing.Size(111, 13);
            this.TargetProgramLabel.TabIndex = 30;
            this.TargetProgramLabel.Text = "Целевая программа";
            // 
            // ucGosContract
            // 
            this.ucGosContract.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucGosContract.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.SelectAll;
            this.ucGosContract.FocusAfterSelectEntity = true;
            this.ucGosContract.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucGosContract.Location = new System.Drawing.Point(88, 13);
            this.ucGosContract.Name = "ucGosContract";
            this.ucGosContract.PluginMnemocode = "GOS_CONTRACT";
            this.ucGosContract.SelectNextControlAfterSelectEntity = false;
            this.ucGosContract.Size = new System.Drawing.Size(241, 20);
            this.ucGosContract.TabIndex = 28;
            this.ucGosContract.UseEnterToOpenPlugin = true;
            this.ucGosContract.UseSpaceToOpenPlugin = true;
            this.ucGosContract.BeforePluginShow += new ralraRex.Contracts.Client.GosContract.Client.GosContractsBeforePluginShowCancelEventHandler(this.ucGosContract_BeforePluginShow);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(5, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "Гос контракт:";
            // 
            // txtDocumentBase
            // 
            this.txtDocumentBase.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocumentBase.BackColor = System.Drawing.SystemColors.Window;
            this.txtDocumentBase.CloseButtonShortcut = System.Windows.Forms.Keys.None;
            this.txtDocumentBase.DataMember = null;
            this.txtDocumentBase.DataMemberId = null;
            this.txtDocumentBase.EnterMoveNextControl = true;
            this.txtDocumentBase.Location = new System.Drawing.Point(136, 122);
            this.txtDocumentBase.Name = "txtDocumentBase";
            this.txtDocumentBase.NumericOnly = false;
            this.txtDocumentBase.ReadOnly = true;
            this.txtDocumentBase.SelectButtonShortcut = System.Windows.Forms.Keys.Space;
            this.txtDocumentBase.Size = new System.Drawing.Size(532, 20);
            this.txtDocumentBase.TabIndex = 1;
            this.txtDocumentBase.TabStop = false;
            this.txtDocumentBase.Value = "";
            this.txtDocumentBase.ValueId = 0;
            this.txtDocumentBase.SelectButtonClick += new System.EventHandler(this.txtDocumentBase_SelectButtonClick);
            this.txtDocumentBase.CloseButtonClick += new System.EventHandler(this.txtDocumentBase_CloseButtonClick);
            this.txtDocumentBase.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDocumentBase_KeyDown);
            // 
            // chkNewBarcode
            // 
            this.chkNewBarcode.AutoSize = true;
            this.chkNewBarcode.Location = new System.Drawing.Point(673, 16);
            this.chkNewBarcode.Name = "chkNewBarcode";
            this.chkNewBarcode.Size = new System.Drawing.Size(152, 17);
            this.chkNewBarcode.TabIndex = 2;
            this.chkNewBarcode.Text = "Формировать новый ШК";
            this.chkNewBarcode.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtMnemocode);
            this.groupBox1.Controls.Add(this.dtpDocDate);
            this.groupBox1.Controls.Add(this.lblDocDate);
            this.groupBox1.Controls.Add(this.lblMnemocode);
            this.groupBox1.Location = new System.Drawing.Point(366, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(301, 66);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // txtMnemocode
            // 
            this.txtMnemocode.BackColor = System.Drawing.SystemColors.Window;
            this.txtMnemocode.DataMember = null;
            this.txtMnemocode.EnterMoveNextControl = true;
            this.txtMnemocode.Location = new System.Drawing.Point(112, 13);
            this.txtMnemocode.Name = "txtMnemocode";
            this.txtMnemocode.NumericOnly = false;
            this.txtMnemocode.ReadOnly = true;
            this.txtMnemocode.Size = new System.Drawing.Size(178, 20);
            this.txtMnemocode.TabIndex = 0;
            this.txtMnemocode.TabStop = false;
            this.txtMnemocode.Value = "";
            this.txtMnemocode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMnemocode_KeyDown);
            // 
            // dtpDocDate
            // 
            this.dtpDocDate.Checked = false;
            this.dtpDocDate.DefaultDay = 10;
            this.dtpDocDate.DefaultMonth = 7;
            this.dtpDocDate.DefaultYear = 2008;
            this.dtpDocDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDocDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDocDate.Location = new System.Drawing.Point(112, 39);
            this.dtpDocDate.Mask = "00/00/0000";
            this.dtpDocDate.MaxDate = new System.DateTime(((long) (0)));
            this.dtpDocDate.MinDate = new System.DateTime(((long) (0)));
            this.dtpDocDate.Name = "dtpDocDate";
            this.dtpDocDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDocDate.Size = new System.Drawing.Size(105, 20);
            this.dtpDocDate.TabIndex = 1;
            this.dtpDocDate.Value = new System.DateTime(((long) (0)));
            this.dtpDocDate.ValueChanged += new System.EventHandler(this.dtpDocDate_ValueChanged);
            // 
            // lblDocDate
            // 
            this.lblDocDate.Location = new System.Drawing.Point(8, 42);
            this.lblDocDate.Name = "lblDocDate";
            this.lblDocDate.Size = new System.Drawing.Size(98, 14);
            this.lblDocDate.TabIndex = 1;
            this.lblDocDate.Text = "Дата документа:";
            // 
            // lblMnemocode
            // 
            this.lblMnemocode.Location = new System.Drawing.Point(8, 16);
            this.lblMnemocode.Name = "lblMnemocode";
            this.lblMnemocode.Size = new System.Drawing.Size(112, 12);
            this.lblMnemocode.TabIndex = 1;
            this.lblMnemocode.Text = "Номер документа:";
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.ctrlStore);
            this.groupBox.Location = new System.Drawing.Point(8, 6);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(352, 66);
            this.groupBox.TabIndex = 1;
            this.groupBox.TabStop = false;
            // 
            // ctrlStore
            // 
            this.ctrlStore.ClosePlugin = false;
            this.ctrlStore.ContractorId = default(int?);
            this.ctrlStore.DocumentTypeId = new int?(6);
            this.ctrlStore.Location = new System.Drawing.Point(3, 10);
            this.ctrlStore.Margin = new System.Windows.Forms.Padding(4);
            this.ctrlStore.Name = "ctrlStore";
            this.ctrlStore.NotContractorId = default(int?);
            this.ctrlStore.Size = new System.Drawing.Size(342, 51);
            this.ctrlStore.StoreTypeCheckMode = 1;
            this.ctrlStore.TabIndex = 0;
            this.ctrlStore.TabStop = false;
            this.ctrlStore.UsingOnlyMyStores = false;
            this.ctrlStore.ValueChanged += new System.EventHandler(this.ctrlStore_idStoreChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.memoComment);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(858, 149);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Примечание";
            // 
            // memoComment
            // 
            this.memoComment.BackColor = System.Drawing.SystemColors.Window;
            this.memoComment.DataMember = null;
            this.memoComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoComment.EnterMoveNextControl = false;
            this.memoComment.Location = new System.Drawing.Point(3, 3);
            this.memoComment.Multiline = true;
            this.memoComment.Name = "memoComment";
            this.memoComment.NumericOnly = false;
            this.memoComment.Size = new System.Drawing.Size(852, 143);
            this.memoComment.TabIndex = 1;
            this.memoComment.Value = "";
            // 
            // lblComment
            // 
            this.lblComment.Location = new System.Drawing.Point(192, 50);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(120, 19);
            this.lblComment.TabIndex = 0;
            this.lblComment.Text = "Комментарий:";
            // 
            // lblItems
            // 
            this.lblItems.Location = new System.Drawing.Point(10, 172);
            this.lblItems.Name = "lblItems";
            this.lblItems.Size = new System.Drawing.Size(220, 19);
            this.lblItems.TabIndex = 0;
            this.lblItems.Text = "Позиции акта разукомплектации:";
            // 
            // panelOuter1
            // 
            this.panelOuter1.Controls.Add(this.panelInner1);
            this.panelOuter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOuter1.Location = new System.Drawing.Point(0, 464);
            this.panelOuter1.Name = "panelOuter1";
            this.panelOuter1.Size = new System.Drawing.Size(866, 29);
            this.panelOuter1.TabIndex = 3;
            // 
            // panelInner1
            // 
            this.panelInner1.Controls.Add(this.buttonPrint);
            this.panelInner1.Controls.Add(this.buttonPrev);
            this.panelInner1.Controls.Add(this.buttonNext);
            this.panelInner1.Controls.Add(this.buttonSave);
            this.panelInner1.Controls.Add(this.buttonOK);
            this.panelInner1.Controls.Add(this.buttonCancel);
            this.panelInner1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelInner1.Location = new System.Drawing.Point(328, 0);
            this.panelInner1.Name = "panelInner1";
            this.panelInner1.Padding = new System.Windows.Forms.Padding(3);
            this.panelInner1.Size = new System.Drawing.Size(538, 29);
            this.panelInner1.TabIndex = 0;
            // 
            // buttonPrint
            // 
            this.buttonPrint.ActionsMnemocode = "ACTIONS";
            this.buttonPrint.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPrint.Location = new System.Drawing.Point(62, 3);
            this.buttonPrint.Mnemocode = null;
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(75, 23);
            this.buttonPrint.TabIndex = 0;
            this.buttonPrint.TabStop = false;
            this.buttonPrint.Text = "Печать";
            this.buttonPrint.UseVisualStyleBackColor = true;
            // 
            // buttonPrev
            // 
            this.buttonPrev.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPrev.Location = new System.Drawing.Point(137, 3);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(90, 23);
            this.buttonPrev.TabIndex = 1;
            this.buttonPrev.TabStop = false;
            this.buttonPrev.Text = "Предыдущий";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.OnPreviousClick);
            // 
            // buttonNext
            // 
            this.buttonNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonNext.Location = new System.Drawing.Point(227, 3);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(83, 23);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.TabStop = false;
            this.buttonNext.Text = "Следующий";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.OnNextClick);
            // 
            // buttonSave
            // 
            this.buttonSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonSave.Location = new System.Drawing.Point(310, 3);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.TabStop = false;
            this.buttonSave.Text = "Сохранить";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOK.Location = new System.Drawing.Point(385, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnOKClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(460, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // panelOuter2
            // 
            this.panelOuter2.Controls.Add(this.panel1);
            this.panelOuter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOuter2.Location = new System.Drawing.Point(0, 434);
            this.panelOuter2.Name = "panelOuter2";
            this.panelOuter2.Size = new System.Drawing.Size(866, 30);
            this.panelOuter2.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtSalVatSumAfter);
            this.panel1.Controls.Add(this.txtSalVatSumBefore);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtSupVatSum);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(14, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(852, 30);
            this.panel1.TabIndex = 0;
            // 
            // txtSalVatSumAfter
            // 
            this.txtSalVatSumAfter.BackColor = System.Drawing.SystemColors.Control;
            this.txtSalVatSumAfter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSalVatSumAfter.Location = new System.Drawing.Point(740, 7);
            this.txtSalVatSumAfter.Name = "txtSalVatSumAfter";
            this.txtSalVatSumAfter.Size = new System.Drawing.Size(99, 20);
            this.txtSalVatSumAfter.TabIndex = 5;
            // 
            // txtSalVatSumBefore
            // 
            this.txtSalVatSumBefore.BackColor = System.Drawing.SystemColors.Control;
            this.txtSalVatSumBefore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSalVatSumBefore.Location = new System.Drawing.Point(416, 6);
            this.txtSalVatSumBefore.Name = "txtSalVatSumBefore";
            this.txtSalVatSumBefore.Size = new System.Drawing.Size(96, 20);
            this.txtSalVatSumBefore.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(221, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(189, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Сумма розн. с НДС (до разукомпл.)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Сумма опт. с НДС";
            // 
            // txtSupVatSum
            // 
            this.txtSupVatSum.BackColor = System.Drawing.SystemColors.Control;
            this.txtSupVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSupVatSum.Location = new System.Drawing.Point(116, 6);
            this.txtSupVatSum.Name = "txtSupVatSum";
            this.txtSupVatSum.Size = new System.Drawing.Size(88, 20);
            this.txtSupVatSum.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(527, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(207, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Сумма розн. с НДС (после разукомпл.)";
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.KizEnabled = true;
            this.searchPanel.KizPresenter = null;
            this.searchPanel.Location = new System.Drawing.Point(0, 175);
            this.searchPanel.Margin = new System.Windows.Forms.Padding(4);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.MinimumSize = new System.Drawing.Size(400, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.UnitsWrapper;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new System.Drawing.Size(866, 26);
            this.searchPanel.TabIndex = 6;
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.DoNotUseCustomRowHeader = false;
            this.tecItems.Location = new System.Drawing.Point(0, 201);
            this.tecItems.Margin = new System.Windows.Forms.Padding(4);
            this.tecItems.Mnemocode = "ACT_DISASSEMBLING_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(866, 233);
            this.tecItems.SupportsSorting = false;
            this.tecItems.TabIndex = 7;
            // 
            // FrmDisassemblingNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(866, 493);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.panelOuter2);
            this.Controls.Add(this.panelOuter1);
            this.Controls.Add(this.searchPanel);
            this.Controls.Add(this.ralraRexTabControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FrmDisassemblingNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Акт разукомлектации";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDisassemblingNew_FormClosing);
            this.Load += new System.EventHandler(this.FrmDisassemblingNew_Load);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.ralraRexTabControl1, 0);
            this.Controls.SetChildIndex(this.searchPanel, 0);
            this.Controls.SetChildIndex(this.panelOuter1, 0);
            this.Controls.SetChildIndex(this.panelOuter2, 0);
            this.Controls.SetChildIndex(this.tecItems, 0);
            this.pBottom.ResumeLayout(false);
            this.ralraRexTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panelView.ResumeLayout(false);
            this.panelView.PerformLayout();
            this.GCGroupBox.ResumeLayout(false);
            this.GCGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panelOuter1.ResumeLayout(false);
            this.panelInner1.ResumeLayout(false);
            this.panelOuter2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private ralraRex.Controls.NewControls.ralraRexTabControl ralraRexTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.GroupBox GCGroupBox;
        private System.Windows.Forms.TextBox TargetProgramText;
        private System.Windows.Forms.Label TargetProgramLabel;
        private Contracts.Client.GosContract.Client.ucGosContract ucGosContract;
        private System.Windows.Forms.Label label10;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel searchPanel;
        private System.Windows.Forms.CheckBox chkKizUnpack;
        private System.Windows.Forms.RadioButton radioButtonItems;
        private System.Windows.Forms.RadioButton radioButtonAll;
        private System.Windows.Forms.Panel panelView;
        private System.Windows.Forms.RadioButton radioButtonBoxes;
    }
}
