
namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    partial class InventoryVedForm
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
            this.bAction = new System.Windows.Forms.Button();
            this.tcMaster = new System.Windows.Forms.TabControl();
            this.tpDocument = new System.Windows.Forms.TabPage();
            this.dtDocDate = new ralraRex.MetaData.Controls.DateControl();
            this.tbDocNum = new System.Windows.Forms.TextBox();
            this.checkKizScan = new System.Windows.Forms.CheckBox();
            this.mpEmployer = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.labelEmployee = new System.Windows.Forms.Label();
            this.groupStore = new System.Windows.Forms.GroupBox();
            this.ralraRexLabel8 = new System.Windows.Forms.Label();
            this.store = new ralraRex.CommonEx.Controls.StoreContractor();
            this.mpStorePlace = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.groupDefault = new System.Windows.Forms.GroupBox();
            this.textPtcVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.textPtcSup = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.textPtcProd = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.labelPtcSup = new System.Windows.Forms.Label();
            this.labelPtcVat = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.chkRemainsOnly = new System.Windows.Forms.CheckBox();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.checkSearch = new System.Windows.Forms.CheckBox();
            this.checkEs = new System.Windows.Forms.CheckBox();
            this.tbCustom = new System.Windows.Forms.TabPage();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelRetSum = new System.Windows.Forms.Label();
            this.textRetSum = new System.Windows.Forms.TextBox();
            this.labelRetVatSum = new System.Windows.Forms.Label();
            this.textRetVatSum = new System.Windows.Forms.TextBox();
            this.labelVatRetSum = new System.Windows.Forms.Label();
            this.textVatRetSum = new System.Windows.Forms.TextBox();
            this.labelSupSum = new System.Windows.Forms.Label();
            this.textSupSum = new System.Windows.Forms.TextBox();
            this.labelVatSupSum = new System.Windows.Forms.Label();
            this.labelSupVatSum = new System.Windows.Forms.Label();
            this.textVatSupSum = new System.Windows.Forms.TextBox();
            this.textSupVatSum = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbDel = new System.Windows.Forms.ToolStripButton();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.pBottom.SuspendLayout();
            this.tcMaster.SuspendLayout();
            this.tpDocument.SuspendLayout();
            this.groupStore.SuspendLayout();
            this.groupDefault.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.tbCustom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(771, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(846, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(696, 3);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bAction);
            this.pBottom.Location = new System.Drawing.Point(0, 532);
            this.pBottom.Size = new System.Drawing.Size(1008, 29);
            this.pBottom.Controls.SetChildIndex(this.bPrev, 0);
            this.pBottom.Controls.SetChildIndex(this.bCancel, 0);
            this.pBottom.Controls.SetChildIndex(this.bOK, 0);
            this.pBottom.Controls.SetChildIndex(this.bSave, 0);
            this.pBottom.Controls.SetChildIndex(this.bNext, 0);
            this.pBottom.Controls.SetChildIndex(this.bAction, 0);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(921, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(612, 3);
            // 
            // bAction
            // 
            this.bAction.Dock = System.Windows.Forms.DockStyle.Right;
            this.bAction.Location = new System.Drawing.Point(543, 3);
            this.bAction.Name = "bAction";
            this.bAction.Size = new System.Drawing.Size(69, 23);
            this.bAction.TabIndex = 5;
            this.bAction.Text = "Действия";
            this.bAction.UseVisualStyleBackColor = true;
            this.bAction.Click += new System.EventHandler(this.bAction_Click);
            // 
            // tcMaster
            // 
            this.tcMaster.Controls.Add(this.tpDocument);
            this.tcMaster.Controls.Add(this.tbCustom);
            this.tcMaster.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcMaster.Location = new System.Drawing.Point(0, 0);
            this.tcMaster.Name = "tcMaster";
            this.tcMaster.SelectedIndex = 0;
            this.tcMaster.Size = new System.Drawing.Size(1008, 187);
            this.tcMaster.TabIndex = 13;
            // 
            // tpDocument
            // 
            this.tpDocument.Controls.Add(this.dtDocDate);
            this.tpDocument.Controls.Add(this.tbDocNum);
            this.tpDocument.Controls.Add(this.checkKizScan);
            this.tpDocument.Controls.Add(this.mpEmployer);
            this.tpDocument.Controls.Add(this.labelEmployee);
            this.tpDocument.Controls.Add(this.groupStore);
            this.tpDocument.Controls.Add(this.groupDefault);
            this.tpDocument.Controls.Add(this.label4);
            this.tpDocument.Controls.Add(this.label3);
            this.tpDocument.Controls.Add(this.panelSearch);
            this.tpDocument.Location = new System.Drawing.Point(4, 22);
            this.tpDocument.Name = "tpDocument";
            this.tpDocument.Padding = new System.Windows.Forms.Padding(3);
            this.tpDocument.Size = new System.Drawing.Size(1000, 161);
            this.tpDocument.TabIndex = 0;
            this.tpDocument.Text = "Документ";
            this.tpDocument.UseVisualStyleBackColor = true;
            // 
            // dtDocDate
            // 
            this.dtDocDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtDocDate.Checked = true;
            this.dtDocDate.DefaultDay = 14;
            this.dtDocDate.DefaultMonth = 1;
            this.dtDocDate.DefaultYear = 2010;
            this.dtDocDate.ErrorColor = System.Drawing.Color.Red;
            this.dtDocDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtDocDate.Location = new System.Drawing.Point(235, 7);
            this.dtDocDate.Mask = "00/00/0000";
            this.dtDocDate.MaxDate = new System.DateTime(0L);
            this.dtDocDate.MinDate = new System.DateTime(0L);
            this.dtDocDate.Name = "dtDocDate";
            this.dtDocDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtDocDate.Size = new System.Drawing.Size(104, 20);
            this.dtDocDate.TabIndex = 24;
            this.dtDocDate.Text = "14012010";
            this.dtDocDate.Value = new System.DateTime(2010, 1, 14, 14, 29, 4, 687);
            this.dtDocDate.ValueChanged += new System.EventHandler(this.dtDocDate_ValueChanged);
            // 
            // tbDocNum
            // 
            this.tbDocNum.Location = new System.Drawing.Point(56, 7);
            this.tbDocNum.Name = "tbDocNum";
            this.tbDocNum.ReadOnly = true;
            this.tbDocNum.Size = new System.Drawing.Size(131, 20);
            this.tbDocNum.TabIndex = 22;
            this.tbDocNum.TabStop = false;
            // 
            // checkKizScan
            // 
            this.checkKizScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkKizScan.AutoSize = true;
            this.checkKizScan.Location = new System.Drawing.Point(796, 7);
            this.checkKizScan.Margin = new System.Windows.Forms.Padding(4);
            this.checkKizScan.Name = "checkKizScan";
            this.checkKizScan.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkKizScan.Size = new System.Drawing.Size(199, 17);
            this.checkKizScan.TabIndex = 26;
            this.checkKizScan.Text = "Обязательное сканирование КИЗ";
            this.checkKizScan.UseVisualStyleBackColor = true;
            // 
            // mpEmployer
            // 
            this.mpEmployer.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpEmployer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.BeginsWith;
            this.mpEmployer.FocusAfterSelectEntity = true;
            this.mpEmployer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpEmployer.Location = new System.Drawing.Point(418, 7);
            this.mpEmployer.Name = "mpEmployer";
            this.mpEmployer.PluginMnemocode = "EMPLOYEE";
            this.mpEmployer.SelectNextControlAfterSelectEntity = false;
            this.mpEmployer.Size = new System.Drawing.Size(245, 20);
            this.mpEmployer.TabIndex = 25;
            this.mpEmployer.UseEnterToOpenPlugin = true;
            this.mpEmployer.UseSpaceToOpenPlugin = true;
            // 
            // labelEmployee
            // 
            this.labelEmployee.AutoSize = true;
            this.labelEmployee.Location = new System.Drawing.Point(355, 11);
            this.labelEmployee.Name = "labelEmployee";
            this.labelEmployee.Size = new System.Drawing.Size(60, 13);
            this.labelEmployee.TabIndex = 18;
            this.labelEmployee.Text = "Сотрудник";
            // 
            // groupStore
            // 
            this.groupStore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupStore.Controls.Add(this.ralraRexLabel8);
            this.groupStore.Controls.Add(this.store);
            this.groupStore.Controls.Add(this.mpStorePlace);
            this.groupStore.Location = new System.Drawing.Point(6, 34);
            this.groupStore.Name = "groupStore";
            this.groupStore.Size = new System.Drawing.Size(677, 92);
            this.groupStore.TabIndex = 10;
            this.groupStore.TabStop = false;
            this.groupStore.Text = "Объект инвентаризации";
            // 
            // ralraRexLabel8
            // 
            this.ralraRexLabel8.AutoSize = true;
            this.ralraRexLabel8.Location = new System.Drawing.Point(9, 72);
            this.ralraRexLabel8.Name = "ralraRexLabel8";
            this.ralraRexLabel8.Size = new System.Drawing.Size(89, 13);
            this.ralraRexLabel8.TabIndex = 1;
            this.ralraRexLabel8.Text = "Место хранения";
            // 
            // store
            // 
            this.store.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.store.ClosePlugin = false;
            this.store.ContractorId = null;
            this.store.DocumentTypeId = ((System.Nullable<int>)(23));
            this.store.Location = new System.Drawing.Point(6, 16);
            this.store.Name = "store";
            this.store.NotContractorId = null;
            this.store.Size = new System.Drawing.Size(665, 51);
            this.store.StoreTypeCheckMode = 1;
            this.store.TabIndex = 0;
            this.store.UsingOnlyMyStores = false;
            this.store.ValueChanged += new System.EventHandler(this.store_ValueChanged);
            // 
            // mpStorePlace
            // 
            this.mpStorePlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mpStorePlace.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpStorePlace.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.BeginsWith;
            this.mpStorePlace.FocusAfterSelectEntity = true;
            this.mpStorePlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpStorePlace.Location = new System.Drawing.Point(109, 69);
            this.mpStorePlace.Name = "mpStorePlace";
            this.mpStorePlace.PluginMnemocode = "STORE_PLACE";
            this.mpStorePlace.SelectNextControlAfterSelectEntity = false;
            this.mpStorePlace.Size = new System.Drawing.Size(559, 20);
            this.mpStorePlace.TabIndex = 0;
            this.mpStorePlace.UseEnterToOpenPlugin = true;
            this.mpStorePlace.UseSpaceToOpenPlugin = true;
            this.mpStorePlace.ValueChanged += new System.EventHandler(this.mpStorePlace_ValueChanged);
            // 
            // groupDefault
            // 
            this.groupDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDefault.Controls.Add(this.textPtcVat);
            this.groupDefault.Controls.Add(this.textPtcSup);
            this.groupDefault.Controls.Add(this.textPtcProd);
            this.groupDefault.Controls.Add(this.labelPtcSup);
            this.groupDefault.Controls.Add(this.labelPtcVat);
            this.groupDefault.Location = new System.Drawing.Point(687, 34);
            this.groupDefault.Name = "groupDefault";
            this.groupDefault.Size = new System.Drawing.Size(302, 92);
            this.groupDefault.TabIndex = 14;
            this.groupDefault.TabStop = false;
            this.groupDefault.Text = "При расчете цены использовать";
            this.groupDefault.Visible = false;
            // 
            // textPtcVat
            // 
            this.textPtcVat.BackColor = System.Drawing.SystemColors.Window;
            this.textPtcVat.DecimalPlaces = 0;
            this.textPtcVat.DecimalSeparator = ',';
            this.textPtcVat.Location = new System.Drawing.Point(20, 40);
            this.textPtcVat.MaxLength = 3;
            this.textPtcVat.Name = "textPtcVat";
            this.textPtcVat.Nullable = false;
            this.textPtcVat.Positive = true;
            this.textPtcVat.Size = new System.Drawing.Size(118, 20);
            this.textPtcVat.TabIndex = 0;
            this.textPtcVat.Text = "0";
            this.textPtcVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPtcVat.ThousandSeparator = ' ';
            this.textPtcVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
            this.textPtcVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // textPtcSup
            // 
            this.textPtcSup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPtcSup.BackColor = System.Drawing.SystemColors.Window;
            this.textPtcSup.DecimalPlaces = 0;
            this.textPtcSup.DecimalSeparator = ',';
            this.textPtcSup.Location = new System.Drawing.Point(153, 40);
            this.textPtcSup.MaxLength = 3;
            this.textPtcSup.Name = "textPtcSup";
            this.textPtcSup.Nullable = false;
            this.textPtcSup.Positive = true;
            this.textPtcSup.Size = new System.Drawing.Size(133, 20);
            this.textPtcSup.TabIndex = 1;
            this.textPtcSup.Text = "0";
            this.textPtcSup.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPtcSup.ThousandSeparator = ' ';
            this.textPtcSup.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
            this.textPtcSup.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // textPtcProd
            // 
            this.textPtcProd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textPtcProd.BackColor = System.Drawing.SystemColors.Window;
            this.textPtcProd.DecimalPlaces = 0;
            this.textPtcProd.DecimalSeparator = ',';
            this.textPtcProd.Location = new System.Drawing.Point(186, 40);
            this.textPtcProd.MaxLength = 3;
            this.textPtcProd.Name = "textPtcProd";
            this.textPtcProd.Nullable = false;
            this.textPtcProd.Positive = true;
            this.textPtcProd.Size = new System.Drawing.Size(100, 20);
            this.textPtcProd.TabIndex = 2;
            this.textPtcProd.TabStop = false;
            this.textPtcProd.Text = "0";
            this.textPtcProd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPtcProd.ThousandSeparator = ' ';
            this.textPtcProd.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
            this.textPtcProd.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.textPtcProd.Visible = false;
            // 
            // labelPtcSup
            // 
            this.labelPtcSup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPtcSup.AutoSize = true;
            this.labelPtcSup.Location = new System.Drawing.Point(153, 20);
            this.labelPtcSup.Name = "labelPtcSup";
            this.labelPtcSup.Size = new System.Drawing.Size(98, 13);
            this.labelPtcSup.TabIndex = 4;
            this.labelPtcSup.Text = "Наценка розн., %:";
            // 
            // labelPtcVat
            // 
            this.labelPtcVat.AutoSize = true;
            this.labelPtcVat.Location = new System.Drawing.Point(20, 20);
            this.labelPtcVat.Name = "labelPtcVat";
            this.labelPtcVat.Size = new System.Drawing.Size(48, 13);
            this.labelPtcVat.TabIndex = 3;
            this.labelPtcVat.Text = "НДС, %:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 21;
            this.label4.Text = "Номер:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(193, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 23;
            this.label3.Text = "Дата:";
            // 
            // panelSearch
            // 
            this.panelSearch.Controls.Add(this.chkRemainsOnly);
            this.panelSearch.Controls.Add(this.searchPanel);
            this.panelSearch.Controls.Add(this.checkSearch);
            this.panelSearch.Controls.Add(this.checkEs);
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSearch.Location = new System.Drawing.Point(3, 129);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(994, 29);
            this.panelSearch.TabIndex = 15;
            // 
            // chkRemainsOnly
            // 
            this.chkRemainsOnly.AutoSize = true;
            this.chkRemainsOnly.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkRemainsOnly.Location = new System.Drawing.Point(154, 0);
            this.chkRemainsOnly.Name = "chkRemainsOnly";
            this.chkRemainsOnly.Size = new System.Drawing.Size(106, 29);
            this.chkRemainsOnly.TabIndex = 22;
            this.chkRemainsOnly.Text = "Только остатки";
            this.chkRemainsOnly.UseVisualStyleBackColor = true;
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchPanel.DocumentId = null;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.IdTable = null;
            this.searchPanel.IsScanned = false;
            this.searchPanel.KizEnabled = true;
            this.searchPanel.KizPresenter = null;
            this.searchPanel.KizSpecialValidation = false;
            this.searchPanel.Location = new System.Drawing.Point(154, 0);
            this.searchPanel.Margin = new System.Windows.Forms.Padding(0);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.MinimumSize = new System.Drawing.Size(400, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.NoCheckLotRemains = false;
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.ByDictionary;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new System.Drawing.Size(840, 26);
            this.searchPanel.TabIndex = 21;
            // 
            // checkSearch
            // 
            this.checkSearch.AutoSize = true;
            this.checkSearch.Checked = true;
            this.checkSearch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkSearch.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkSearch.Location = new System.Drawing.Point(40, 0);
            this.checkSearch.Name = "checkSearch";
            this.checkSearch.Size = new System.Drawing.Size(114, 29);
            this.checkSearch.TabIndex = 18;
            this.checkSearch.Text = "Подбирать из ТО";
            this.checkSearch.UseVisualStyleBackColor = true;
            this.checkSearch.CheckedChanged += new System.EventHandler(this.chkStock_CheckedChanged);
            // 
            // checkEs
            // 
            this.checkEs.AutoSize = true;
            this.checkEs.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkEs.Enabled = false;
            this.checkEs.Location = new System.Drawing.Point(0, 0);
            this.checkEs.Name = "checkEs";
            this.checkEs.Size = new System.Drawing.Size(40, 29);
            this.checkEs.TabIndex = 20;
            this.checkEs.Text = "ЕС";
            this.checkEs.UseVisualStyleBackColor = true;
            this.checkEs.Visible = false;
            // 
            // tbCustom
            // 
            this.tbCustom.Controls.Add(this.tbComment);
            this.tbCustom.Controls.Add(this.label1);
            this.tbCustom.Location = new System.Drawing.Point(4, 22);
            this.tbCustom.Name = "tbCustom";
            this.tbCustom.Padding = new System.Windows.Forms.Padding(3);
            this.tbCustom.Size = new System.Drawing.Size(1000, 161);
            this.tbCustom.TabIndex = 1;
            this.tbCustom.Text = "Дополнительно";
            this.tbCustom.UseVisualStyleBackColor = true;
            // 
            // tbComment
            // 
            this.tbComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbComment.Location = new System.Drawing.Point(3, 16);
            this.tbComment.MaxLength = 256;
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(994, 142);
            this.tbComment.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Комментарий:";
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.DoNotUseCustomRowHeader = false;
            this.tecItems.Location = new System.Drawing.Point(0, 212);
            this.tecItems.Mnemocode = "INVENTORY_VED_ITEM_NEW";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(1008, 247);
            this.tecItems.SupportsSorting = true;
            this.tecItems.TabIndex = 14;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelRetSum);
            this.panel1.Controls.Add(this.textRetSum);
            this.panel1.Controls.Add(this.labelRetVatSum);
            this.panel1.Controls.Add(this.textRetVatSum);
            this.panel1.Controls.Add(this.labelVatRetSum);
            this.panel1.Controls.Add(this.textVatRetSum);
            this.panel1.Controls.Add(this.labelSupSum);
            this.panel1.Controls.Add(this.textSupSum);
            this.panel1.Controls.Add(this.labelVatSupSum);
            this.panel1.Controls.Add(this.labelSupVatSum);
            this.panel1.Controls.Add(this.textVatSupSum);
            this.panel1.Controls.Add(this.textSupVatSum);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 459);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1008, 73);
            this.panel1.TabIndex = 15;
            // 
            // labelRetSum
            // 
            this.labelRetSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelRetSum.AutoSize = true;
            this.labelRetSum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelRetSum.Location = new System.Drawing.Point(368, 4);
            this.labelRetSum.Name = "labelRetSum";
            this.labelRetSum.Size = new System.Drawing.Size(148, 13);
            this.labelRetSum.TabIndex = 21;
            this.labelRetSum.Text = "Сумма розничная без НДС:";
            // 
            // textRetSum
            // 
            this.textRetSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textRetSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textRetSum.Location = new System.Drawing.Point(528, 4);
            this.textRetSum.Name = "textRetSum";
            this.textRetSum.ReadOnly = true;
            this.textRetSum.Size = new System.Drawing.Size(200, 20);
            this.textRetSum.TabIndex = 15;
            this.textRetSum.TabStop = false;
            // 
            // labelRetVatSum
            // 
            this.labelRetVatSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelRetVatSum.AutoSize = true;
            this.labelRetVatSum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelRetVatSum.Location = new System.Drawing.Point(368, 50);
            this.labelRetVatSum.Name = "labelRetVatSum";
            this.labelRetVatSum.Size = new System.Drawing.Size(100, 13);
            this.labelRetVatSum.TabIndex = 23;
            this.labelRetVatSum.Text = "Сумма розничная:";
            // 
            // textRetVatSum
            // 
            this.textRetVatSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textRetVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textRetVatSum.Location = new System.Drawing.Point(528, 50);
            this.textRetVatSum.Name = "textRetVatSum";
            this.textRetVatSum.ReadOnly = true;
            this.textRetVatSum.Size = new System.Drawing.Size(200, 20);
            this.textRetVatSum.TabIndex = 17;
            this.textRetVatSum.TabStop = false;
            // 
            // labelVatRetSum
            // 
            this.labelVatRetSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelVatRetSum.AutoSize = true;
            this.labelVatRetSum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelVatRetSum.Location = new System.Drawing.Point(368, 27);
            this.labelVatRetSum.Name = "labelVatRetSum";
            this.labelVatRetSum.Size = new System.Drawing.Size(127, 13);
            this.labelVatRetSum.TabIndex = 22;
            this.labelVatRetSum.Text = "Сумма НДС розничная:";
            // 
            // textVatRetSum
            // 
            this.textVatRetSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textVatRetSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textVatRetSum.Location = new System.Drawing.Point(528, 27);
            this.textVatRetSum.Name = "textVatRetSum";
            this.textVatRetSum.ReadOnly = true;
            this.textVatRetSum.Size = new System.Drawing.Size(200, 20);
            this.textVatRetSum.TabIndex = 16;
            this.textVatRetSum.TabStop = false;
            // 
            // labelSupSum
            // 
            this.labelSupSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSupSum.AutoSize = true;
            this.labelSupSum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelSupSum.Location = new System.Drawing.Point(5, 4);
            this.labelSupSum.Name = "labelSupSum";
            this.labelSupSum.Size = new System.Drawing.Size(136, 13);
            this.labelSupSum.TabIndex = 18;
            this.labelSupSum.Text = "Сумма оптовая без НДС:";
            // 
            // textSupSum
            // 
            this.textSupSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textSupSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textSupSum.Location = new System.Drawing.Point(145, 4);
            this.textSupSum.Name = "textSupSum";
            this.textSupSum.ReadOnly = true;
            this.textSupSum.Size = new System.Drawing.Size(200, 20);
            this.textSupSum.TabIndex = 12;
            this.textSupSum.TabStop = false;
            // 
            // labelVatSupSum
            // 
            this.labelVatSupSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelVatSupSum.AutoSize = true;
            this.labelVatSupSum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelVatSupSum.Location = new System.Drawing.Point(5, 27);
            this.labelVatSupSum.Name = "labelVatSupSum";
            this.labelVatSupSum.Size = new System.Drawing.Size(115, 13);
            this.labelVatSupSum.TabIndex = 19;
            this.labelVatSupSum.Text = "Сумма НДС оптовая:";
            // 
            // labelSupVatSum
            // 
            this.labelSupVatSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSupVatSum.AutoSize = true;
            this.labelSupVatSum.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelSupVatSum.Location = new System.Drawing.Point(5, 50);
            this.labelSupVatSum.Name = "labelSupVatSum";
            this.labelSupVatSum.Size = new System.Drawing.Size(88, 13);
            this.labelSupVatSum.TabIndex = 20;
            this.labelSupVatSum.Text = "Сумма оптовая:";
            // 
            // textVatSupSum
            // 
            this.textVatSupSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textVatSupSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textVatSupSum.Location = new System.Drawing.Point(145, 27);
            this.textVatSupSum.Name = "textVatSupSum";
            this.textVatSupSum.ReadOnly = true;
            this.textVatSupSum.Size = new System.Drawing.Size(200, 20);
            this.textVatSupSum.TabIndex = 13;
            this.textVatSupSum.TabStop = false;
            // 
            // textSupVatSum
            // 
            this.textSupVatSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textSupVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textSupVatSum.Location = new System.Drawing.Point(145, 50);
            this.textSupVatSum.Name = "textSupVatSum";
            this.textSupVatSum.ReadOnly = true;
            this.textSupVatSum.Size = new System.Drawing.Size(200, 20);
            this.textSupVatSum.TabIndex = 14;
            this.textSupVatSum.TabStop = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbEdit,
            this.tsbDel,
            this.tsbCopy});
            this.toolStrip1.Location = new System.Drawing.Point(0, 187);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1008, 25);
            this.toolStrip1.TabIndex = 16;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = global::ralraRex.Inventory.Client.Properties.Resources.Добавить_16x16;
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(23, 22);
            this.tsbAdd.Text = "Добавить";
            this.tsbAdd.Click += new System.EventHandler(this.OnAddItems);
            // 
            // tsbEdit
            // 
            this.tsbEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEdit.Image = global::ralraRex.Inventory.Client.Properties.Resources.Редактировать_16x16;
            this.tsbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new System.Drawing.Size(23, 22);
            this.tsbEdit.Text = "Изменить";
            this.tsbEdit.Click += new System.EventHandler(this.OnEditItem);
            // 
            // tsbDel
            // 
            this.tsbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDel.Image = global::ralraRex.Inventory.Client.Properties.Resources.Удалить_16x16;
            this.tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Size = new System.Drawing.Size(23, 22);
            this.tsbDel.Text = "Удалить";
            this.tsbDel.Click += new System.EventHandler(this.OnDelItems);
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopy.Image = global::ralraRex.Inventory.Client.Properties.Resources.Копировать_16x16;
            this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(23, 22);
            this.tsbCopy.Text = "Копировать";
            this.tsbCopy.ToolTipText = "Копировать";
            this.tsbCopy.Click += new System.EventHandler(this.OnCopyItem);
            // 
            // InventoryVedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 561);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tcMaster);
            this.MinimumSize = new System.Drawing.Size(740, 520);
            this.Name = "InventoryVedForm";
            this.Text = "InventoryVedForm";
            this.Load += new System.EventHandler(this.InventoryFormNew_Load);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.tcMaster, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.tecItems, 0);
            this.pBottom.ResumeLayout(false);
            this.tcMaster.ResumeLayout(false);
            this.tpDocument.ResumeLayout(false);
            this.tpDocument.PerformLayout();
            this.groupStore.ResumeLayout(false);
            this.groupStore.PerformLayout();
            this.groupDefault.ResumeLayout(false);
            this.groupDefault.PerformLayout();
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.tbCustom.ResumeLayout(false);
            this.tbCustom.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private System.Windows.Forms.Button bAction;
        private System.Windows.Forms.TabControl tcMaster;
        private System.Windows.Forms.TabPage tpDocument;
        private System.Windows.Forms.Label labelEmployee;
        private System.Windows.Forms.Panel panelSearch;
        private System.Windows.Forms.CheckBox checkSearch;
        private System.Windows.Forms.CheckBox checkEs;
        private System.Windows.Forms.GroupBox groupStore;
        private System.Windows.Forms.Label ralraRexLabel8;
        private CommonEx.Controls.StoreContractor store;
        private System.Windows.Forms.GroupBox groupDefault;
        private System.Windows.Forms.Label labelPtcSup;
        private System.Windows.Forms.Label labelPtcVat;
        private CommonEx.Controls.ralraRexNumericBox textPtcVat;
        private CommonEx.Controls.ralraRexNumericBox textPtcSup;
        private CommonEx.Controls.ralraRexNumericBox textPtcProd;
        private System.Windows.Forms.TabPage tbCustom;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.Label label1;
        private MetaData.Core.MetaGe.TableEditorControl tecItems;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelRetSum;
        private System.Windows.Forms.TextBox textRetSum;
        private System.Windows.Forms.Label labelRetVatSum;
        private System.Windows.Forms.TextBox textRetVatSum;
        private System.Windows.Forms.Label labelVatRetSum;
        private System.Windows.Forms.TextBox textVatRetSum;
        private System.Windows.Forms.Label labelSupSum;
        private System.Windows.Forms.TextBox textSupSum;
        private System.Windows.Forms.Label labelVatSupSum;
        private System.Windows.Forms.Label labelSupVatSum;
        private System.Windows.Forms.TextBox textVatSupSum;
        private System.Windows.Forms.TextBox textSupVatSum;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel searchPanel;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAdd;
        private System.Windows.Forms.ToolStripButton tsbEdit;
        private System.Windows.Forms.ToolStripButton tsbDel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private MetaData.Controls.DateControl dtDocDate;
        private System.Windows.Forms.TextBox tbDocNum;
        private CommonEx.Controls.MetaPluginDictionarySelectControl mpEmployer;
        private CommonEx.Controls.MetaPluginDictionarySelectControl mpStorePlace;
        private System.Windows.Forms.ToolStripButton tsbCopy;
        private System.Windows.Forms.CheckBox checkKizScan;
        private System.Windows.Forms.CheckBox chkRemainsOnly;
    }
}
