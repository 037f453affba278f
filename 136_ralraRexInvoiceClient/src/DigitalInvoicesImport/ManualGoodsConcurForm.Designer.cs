namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
	partial class ManualGoodsConcurForm
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualGoodsConcurForm));
			this.lbDigitalInvoiceNumber = new System.Windows.Forms.Label();
			this.lblSupplier = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtDigitalInvoiceNumber = new System.Windows.Forms.TextBox();
			this.txtSupplier = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnAutoSelect = new System.Windows.Forms.Button();
			this.btnAutoCreatedGoods = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnDeleteLink = new System.Windows.Forms.Button();
			this.btnSaveLink = new System.Windows.Forms.Button();
			this.btnClearLink = new System.Windows.Forms.Button();
			this.gridGoods = new ralraRex.Controls.ralraRexGridEditEx();
			this.toolTipController = new System.Windows.Forms.ToolTip(this.components);
			this.btnAutoSelectItem = new System.Windows.Forms.Button();
			this.btnAutoCreateItem = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tsslInfo = new System.Windows.Forms.ToolStripStatusLabel();
			this.checkManuf = new System.Windows.Forms.CheckBox();
			this.lblAproxGoods = new System.Windows.Forms.Label();
			this.btnSetGoodsLink = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lSupplierRegisterPrice = new System.Windows.Forms.Label();
			this.lSupplierImportant = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lGoodsRegisterPrice = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lGoodsImportant = new System.Windows.Forms.Label();
			this.chkTrustSupplierGoodsInfo = new System.Windows.Forms.CheckBox();
			this.grdAproxGoods = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
			this.statusStrip1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbDigitalInvoiceNumber
			// 
			this.lbDigitalInvoiceNumber.AutoSize = true;
			this.lbDigitalInvoiceNumber.Location = new System.Drawing.Point(8, 13);
			this.lbDigitalInvoiceNumber.Name = "lbDigitalInvoiceNumber";
			this.lbDigitalInvoiceNumber.Size = new System.Drawing.Size(63, 13);
			this.lbDigitalInvoiceNumber.TabIndex = 0;
			this.lbDigitalInvoiceNumber.Text = "Накладная";
			// 
			// lblSupplier
			// 
			this.lblSupplier.AutoSize = true;
			this.lblSupplier.Location = new System.Drawing.Point(257, 13);
			this.lblSupplier.Name = "lblSupplier";
			this.lblSupplier.Size = new System.Drawing.Size(65, 13);
			this.lblSupplier.TabIndex = 2;
			this.lblSupplier.Text = "Поставщик";
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(108, 37);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(113, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Данные поставщика";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(462, 37);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(45, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "F3 TAIL";
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(5, 474);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(411, 13);
			this.label5.TabIndex = 13;
			this.label5.Text = "-- наименование товара и производителя не совпадает с данными поставщика";
			// 
			// txtDigitalInvoiceNumber
			// 
			this.txtDigitalInvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.txtDigitalInvoiceNumber.Location = new System.Drawing.Point(74, 8);
			this.txtDigitalInvoiceNumber.Name = "txtDigitalInvoiceNumber";
			this.txtDigitalInvoiceNumber.ReadOnly = true;
			this.txtDigitalInvoiceNumber.Size = new System.Drawing.Size(180, 22);
			this.txtDigitalInvoiceNumber.TabIndex = 1;
			this.txtDigitalInvoiceNumber.TabStop = false;
			// 
			// txtSupplier
			// 
			this.txtSupplier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSupplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.txtSupplier.Location = new System.Drawing.Point(325, 8);
			this.txtSupplier.Name = "txtSupplier";
			this.txtSupplier.ReadOnly = true;
			this.txtSupplier.Size = new System.Drawing.Size(408, 22);
			this.txtSupplier.TabIndex = 3;
			this.txtSupplier.TabStop = false;
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 463);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(396, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "+ наименование товара и производителя совпадает с данными поставщика";
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(5, 486);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(423, 13);
			this.label7.TabIndex = 14;
			this.label7.Text = "v наименование товара или производителя не совпадает с данными поставщика";
			// 
			// btnAutoSelect
			// 
			this.btnAutoSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAutoSelect.Location = new System.Drawing.Point(8, 502);
			this.btnAutoSelect.Name = "btnAutoSelect";
			this.btnAutoSelect.Size = new System.Drawing.Size(158, 23);
			this.btnAutoSelect.TabIndex = 15;
			this.btnAutoSelect.Text = "Автоподбор всех товаров";
			this.toolTipController.SetToolTip(this.btnAutoSelect, "Автоподбор товаров");
			this.btnAutoSelect.UseVisualStyleBackColor = true;
			this.btnAutoSelect.Click += new System.EventHandler(this.OnAutoSelectGoods);
			// 
			// btnAutoCreatedGoods
			// 
			this.btnAutoCreatedGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAutoCreatedGoods.Location = new System.Drawing.Point(172, 502);
			this.btnAutoCreatedGoods.Name = "btnAutoCreatedGoods";
			this.btnAutoCreatedGoods.Size = new System.Drawing.Size(158, 23);
			this.btnAutoCreatedGoods.TabIndex = 16;
			this.btnAutoCreatedGoods.Text = "Автосоздание всех товаров";
			this.btnAutoCreatedGoods.UseVisualStyleBackColor = true;
			this.btnAutoCreatedGoods.Click += new System.EventHandler(this.OnAutoGenerateGoods);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Enabled = false;
			this.btnOk.Location = new System.Drawing.Point(583, 502);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 17;
			this.btnOk.Text = "ОК";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.OnOk);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(669, 502);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Отмена";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnDeleteLink
			// 
			this.btnDeleteLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDeleteLink.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDeleteLink.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_delete;
			this.btnDeleteLink.Location = new System.Drawing.Point(750, 141);
			this.btnDeleteLink.Name = "btnDeleteLink";
			this.btnDeleteLink.Size = new System.Drawing.Size(24, 23);
			this.btnDeleteLink.TabIndex = 10;
			this.btnDeleteLink.Tag = "Удалить";
			this.toolTipController.SetToolTip(this.btnDeleteLink, "Удалить выбранную связь");
			this.btnDeleteLink.UseVisualStyleBackColor = true;
			this.btnDeleteLink.Click += new System.EventHandler(this.OnDeleteLink);
			// 
			// btnSaveLink
			// 
			this.btnSaveLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveLink.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSaveLink.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_save;
			this.btnSaveLink.Location = new System.Drawing.Point(750, 163);
			this.btnSaveLink.Name = "btnSaveLink";
			this.btnSaveLink.Size = new System.Drawing.Size(24, 23);
			this.btnSaveLink.TabIndex = 11;
			this.btnSaveLink.Tag = "Сохранить";
			this.toolTipController.SetToolTip(this.btnSaveLink, "Сохранить выбранные связи");
			this.btnSaveLink.UseVisualStyleBackColor = true;
			this.btnSaveLink.Click += new System.EventHandler(this.OnSaveLink);
			// 
			// btnClearLink
			// 
			this.btnClearLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClearLink.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnClearLink.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_copy;
			this.btnClearLink.Location = new System.Drawing.Point(750, 119);
			this.btnClearLink.Name = "btnClearLink";
			this.btnClearLink.Size = new System.Drawing.Size(24, 23);
			this.btnClearLink.TabIndex = 9;
			this.btnClearLink.Tag = "";
			this.toolTipController.SetToolTip(this.btnClearLink, "Очистить выбранную связь");
			this.btnClearLink.UseVisualStyleBackColor = true;
			this.btnClearLink.Click += new System.EventHandler(this.OnClearLink);
			// 
			// gridGoods
			// 
			this.gridGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gridGoods.DataSource = null;
			this.gridGoods.Location = new System.Drawing.Point(8, 53);
			this.gridGoods.Name = "gridGoods";
			this.gridGoods.Size = new System.Drawing.Size(741, 178);
			this.gridGoods.TabIndex = 6;
			this.gridGoods.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridGoods_FocusedRowChanged);
			this.gridGoods.Enter += new System.EventHandler(this.gridGoods_Enter);
			this.gridGoods.Leave += new System.EventHandler(this.gridGoods_Leave);
			// 
			// toolTipController
			// 
			this.toolTipController.Tag = "Очистить выбранную связь";
			// 
			// btnAutoSelectItem
			// 
			this.btnAutoSelectItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAutoSelectItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAutoSelectItem.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_refresh;
			this.btnAutoSelectItem.Location = new System.Drawing.Point(750, 75);
			this.btnAutoSelectItem.Name = "btnAutoSelectItem";
			this.btnAutoSelectItem.Size = new System.Drawing.Size(24, 23);
			this.btnAutoSelectItem.TabIndex = 7;
			this.btnAutoSelectItem.Tag = "";
			this.toolTipController.SetToolTip(this.btnAutoSelectItem, "Автоподбор текущего товара (Ctrl+Space)");
			this.btnAutoSelectItem.UseVisualStyleBackColor = true;
			this.btnAutoSelectItem.Click += new System.EventHandler(this.btnAutoSelectItem_Click);
			// 
			// btnAutoCreateItem
			// 
			this.btnAutoCreateItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAutoCreateItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAutoCreateItem.Image = global::ralraRex.Invoice.Client.Properties.Resources.mn16_add;
			this.btnAutoCreateItem.Location = new System.Drawing.Point(750, 97);
			this.btnAutoCreateItem.Name = "btnAutoCreateItem";
			this.btnAutoCreateItem.Size = new System.Drawing.Size(24, 23);
			this.btnAutoCreateItem.TabIndex = 8;
			this.btnAutoCreateItem.Tag = "";
			this.toolTipController.SetToolTip(this.btnAutoCreateItem, "Автосоздание текущего товара (Ctrl+Enter)");
			this.btnAutoCreateItem.UseVisualStyleBackColor = true;
			this.btnAutoCreateItem.Click += new System.EventHandler(this.btnAutoCreateItem_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsslInfo});
			this.statusStrip1.Location = new System.Drawing.Point(0, 528);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(775, 22);
			this.statusStrip1.TabIndex = 19;
			this.statusStrip1.Text = "ssMain";
			// 
			// tsslInfo
			// 
			this.tsslInfo.AutoToolTip = true;
			this.tsslInfo.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
			this.tsslInfo.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.tsslInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsslInfo.Name = "tsslInfo";
			this.tsslInfo.Size = new System.Drawing.Size(760, 17);
			this.tsslInfo.Spring = true;
			this.tsslInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsslInfo.ToolTipText = "Наименование товара";
			// 
			// checkManuf
			// 
			this.checkManuf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkManuf.AutoSize = true;
			this.checkManuf.Location = new System.Drawing.Point(480, 466);
			this.checkManuf.Name = "checkManuf";
			this.checkManuf.Size = new System.Drawing.Size(253, 17);
			this.checkManuf.TabIndex = 20;
			this.checkManuf.Text = "Фильтр: \"Наименование\"+\"Производитель\"";
			this.checkManuf.UseVisualStyleBackColor = true;
			// 
			// lblAproxGoods
			// 
			this.lblAproxGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblAproxGoods.AutoSize = true;
			this.lblAproxGoods.Location = new System.Drawing.Point(8, 278);
			this.lblAproxGoods.Name = "lblAproxGoods";
			this.lblAproxGoods.Size = new System.Drawing.Size(143, 13);
			this.lblAproxGoods.TabIndex = 22;
			this.lblAproxGoods.Text = "Возможные соответствия:";
			// 
			// btnSetGoodsLink
			// 
			this.btnSetGoodsLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSetGoodsLink.Location = new System.Drawing.Point(647, 437);
			this.btnSetGoodsLink.Name = "btnSetGoodsLink";
			this.btnSetGoodsLink.Size = new System.Drawing.Size(97, 23);
			this.btnSetGoodsLink.TabIndex = 24;
			this.btnSetGoodsLink.Text = "Привязать (F2)";
			this.btnSetGoodsLink.UseVisualStyleBackColor = true;
			this.btnSetGoodsLink.Click += new System.EventHandler(this.btnSetGoodsLink_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox1.Controls.Add(this.lSupplierRegisterPrice);
			this.groupBox1.Controls.Add(this.lSupplierImportant);
			this.groupBox1.Location = new System.Drawing.Point(11, 237);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(212, 38);
			this.groupBox1.TabIndex = 25;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Данные о товаре у поставщика";
			// 
			// lSupplierRegisterPrice
			// 
			this.lSupplierRegisterPrice.AutoSize = true;
			this.lSupplierRegisterPrice.Location = new System.Drawing.Point(60, 16);
			this.lSupplierRegisterPrice.Name = "lSupplierRegisterPrice";
			this.lSupplierRegisterPrice.Size = new System.Drawing.Size(103, 13);
			this.lSupplierRegisterPrice.TabIndex = 1;
			this.lSupplierRegisterPrice.Text = "Цена гос. реестра:";
			// 
			// lSupplierImportant
			// 
			this.lSupplierImportant.AutoSize = true;
			this.lSupplierImportant.Location = new System.Drawing.Point(6, 16);
			this.lSupplierImportant.Name = "lSupplierImportant";
			this.lSupplierImportant.Size = new System.Drawing.Size(49, 13);
			this.lSupplierImportant.TabIndex = 0;
			this.lSupplierImportant.Text = "ЖНВЛП";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.Add(this.lGoodsRegisterPrice);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.lGoodsImportant);
			this.groupBox2.Location = new System.Drawing.Point(226, 237);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(212, 38);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Данные о товаре в F3 TAIL";
			// 
			// lGoodsRegisterPrice
			// 
			this.lGoodsRegisterPrice.AutoSize = true;
			this.lGoodsRegisterPrice.Location = new System.Drawing.Point(60, 16);
			this.lGoodsRegisterPrice.Name = "lGoodsRegisterPrice";
			this.lGoodsRegisterPrice.Size = new System.Drawing.Size(103, 13);
			this.lGoodsRegisterPrice.TabIndex = 1;
			this.lGoodsRegisterPrice.Text = "Цена гос. реестра:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(60, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(0, 13);
			this.label2.TabIndex = 2;
			// 
			// lGoodsImportant
			// 
			this.lGoodsImportant.AutoSize = true;
			this.lGoodsImportant.Location = new System.Drawing.Point(6, 16);
			this.lGoodsImportant.Name = "lGoodsImportant";
			this.lGoodsImportant.Size = new System.Drawing.Size(49, 13);
			this.lGoodsImportant.TabIndex = 1;
			this.lGoodsImportant.Text = "ЖНВЛП";
			// 
			// chkTrustSupplierGoodsInfo
			// 
			this.chkTrustSupplierGoodsInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.chkTrustSupplierGoodsInfo.AutoSize = true;
			this.chkTrustSupplierGoodsInfo.Location = new System.Drawing.Point(565, 252);
			this.chkTrustSupplierGoodsInfo.Name = "chkTrustSupplierGoodsInfo";
			this.chkTrustSupplierGoodsInfo.Size = new System.Drawing.Size(184, 17);
			this.chkTrustSupplierGoodsInfo.TabIndex = 27;
			this.chkTrustSupplierGoodsInfo.Text = "Доверять данным поставщика";
			this.chkTrustSupplierGoodsInfo.UseVisualStyleBackColor = true;
			this.chkTrustSupplierGoodsInfo.CheckedChanged += new System.EventHandler(this.chkTrustSupplierGoodsInfo_CheckedChanged);
			// 
			// grdAproxGoods
			// 
			this.grdAproxGoods.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.grdAproxGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.grdAproxGoods.DataSource = null;
			this.grdAproxGoods.Location = new System.Drawing.Point(8, 294);
			this.grdAproxGoods.Mnemocode = "GOODS_COMPARISON";
			this.grdAproxGoods.Name = "grdAproxGoods";
			this.grdAproxGoods.ObjectList = null;
			this.grdAproxGoods.SearchingEnabled = true;
			this.grdAproxGoods.Size = new System.Drawing.Size(741, 140);
			this.grdAproxGoods.TabIndex = 23;
			this.grdAproxGoods.DoubleClick += new System.EventHandler(this.grdAproxGoods_DoubleClick);
			this.grdAproxGoods.Enter += new System.EventHandler(this.grdAproxGoods_Enter);
			this.grdAproxGoods.Leave += new System.EventHandler(this.grdAproxGoods_Leave);
			// 
			// ManualGoodsConcurForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(775, 550);
			this.Controls.Add(this.chkTrustSupplierGoodsInfo);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnSetGoodsLink);
			this.Controls.Add(this.grdAproxGoods);
			this.Controls.Add(this.checkManuf);
			this.Controls.Add(this.btnAutoCreateItem);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.btnAutoSelectItem);
			this.Controls.Add(this.btnClearLink);
			this.Controls.Add(this.gridGoods);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnDeleteLink);
			this.Controls.Add(this.btnAutoCreatedGoods);
			this.Controls.Add(this.btnAutoSelect);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.btnSaveLink);
			this.Controls.Add(this.txtSupplier);
			this.Controls.Add(this.txtDigitalInvoiceNumber);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lbDigitalInvoiceNumber);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblAproxGoods);
			this.Controls.Add(this.lblSupplier);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "ManualGoodsConcurForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Сопоставление товара из накладной и номенклатуры";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
			this.Load += new System.EventHandler(this.OnFormLoad);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lbDigitalInvoiceNumber;
		private System.Windows.Forms.Label lblSupplier;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtDigitalInvoiceNumber;
		private System.Windows.Forms.TextBox txtSupplier;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnAutoSelect;
		private System.Windows.Forms.Button btnAutoCreatedGoods;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private ralraRex.Controls.ralraRexGridEditEx gridGoods;
		private System.Windows.Forms.Button btnClearLink;
		private System.Windows.Forms.Button btnSaveLink;
		private System.Windows.Forms.Button btnDeleteLink;
		private System.Windows.Forms.ToolTip toolTipController;
		private System.Windows.Forms.Button btnAutoSelectItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel tsslInfo;
		private System.Windows.Forms.Button btnAutoCreateItem;
		private System.Windows.Forms.CheckBox checkManuf;
		private System.Windows.Forms.Label lblAproxGoods;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl grdAproxGoods;
		private System.Windows.Forms.Button btnSetGoodsLink;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lSupplierImportant;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lGoodsImportant;
		private System.Windows.Forms.CheckBox chkTrustSupplierGoodsInfo;
		private System.Windows.Forms.Label lSupplierRegisterPrice;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lGoodsRegisterPrice;
	}
}
