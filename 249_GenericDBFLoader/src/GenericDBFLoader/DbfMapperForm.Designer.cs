namespace GenericDBFLoader
{
	using System.Windows.Forms;

	using ralraRex.CommonEx.Controls;

	partial class DbfMapperForm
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.bRefresh = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.bOk = new System.Windows.Forms.Button();
			this.bSave = new System.Windows.Forms.Button();
			this.bLoad = new System.Windows.Forms.Button();
			this.groupBoxRow = new System.Windows.Forms.GroupBox();
			this.fscProducerReleaseDate = new GenericDBFLoader.FieldSelectControl();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.fscMarkDateEnterCirculation = new GenericDBFLoader.FieldSelectControl();
			this.fscMarkIsKiz = new GenericDBFLoader.FieldSelectControl();
			this.fscMarkGTIN = new GenericDBFLoader.FieldSelectControl();
			this.fscAuctionOrderId = new GenericDBFLoader.FieldSelectControl();
			this.fscCost = new GenericDBFLoader.FieldSelectControl();
			this.fscDenominator = new GenericDBFLoader.FieldSelectControl();
			this.groupBoxSupplierMargins = new System.Windows.Forms.GroupBox();
			this.fscSupplierMarginSum = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierMarginPercent = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierMarginPrice = new GenericDBFLoader.FieldSelectControl();
			this.label5 = new System.Windows.Forms.Label();
			this.fscRetailPriceVat = new GenericDBFLoader.FieldSelectControl();
			this.tbZHV = new System.Windows.Forms.TextBox();
			this.fscRegCertName = new GenericDBFLoader.FieldSelectControl();
			this.fscImportant = new GenericDBFLoader.FieldSelectControl();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.fscCertNumber = new GenericDBFLoader.FieldSelectControl();
			this.fscCertOrgan = new GenericDBFLoader.FieldSelectControl();
			this.fscCertEndDate = new GenericDBFLoader.FieldSelectControl();
			this.fscRegCertOrgan = new GenericDBFLoader.FieldSelectControl();
			this.fscCertDate = new GenericDBFLoader.FieldSelectControl();
			this.fscRegCertDate = new GenericDBFLoader.FieldSelectControl();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.fscDateProduction = new GenericDBFLoader.FieldSelectControl();
			this.fscSeriesNumber = new GenericDBFLoader.FieldSelectControl();
			this.fscBestBefore = new GenericDBFLoader.FieldSelectControl();
			this.fscCountry = new GenericDBFLoader.FieldSelectControl();
			this.fscGoodsCode = new GenericDBFLoader.FieldSelectControl();
			this.fscBox = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierAdpriceImported = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierPrice = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierSum = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierSumVat = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierPriceVat = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierVat = new GenericDBFLoader.FieldSelectControl();
			this.fscCdNumber = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierVatSum = new GenericDBFLoader.FieldSelectControl();
			this.fscQty = new GenericDBFLoader.FieldSelectControl();
			this.fscBarcode = new GenericDBFLoader.FieldSelectControl();
			this.fscProducer = new GenericDBFLoader.FieldSelectControl();
			this.fscGoods = new GenericDBFLoader.FieldSelectControl();
			this.fscRegisterPrice = new GenericDBFLoader.FieldSelectControl();
			this.fscProducerPrice = new GenericDBFLoader.FieldSelectControl();
			this.label1 = new System.Windows.Forms.Label();
			this.cbEncoding = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbbFileName = new ralraRex.CommonEx.Controls.TextBoxButton();
			this.cbProvider = new System.Windows.Forms.ComboBox();
			this.tbConnectionString = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.fscOrderNumber = new GenericDBFLoader.FieldSelectControl();
			this.fscBuyerFIO = new GenericDBFLoader.FieldSelectControl();
			this.fscBuyerPhone = new GenericDBFLoader.FieldSelectControl();
			this.groupBoxHead = new System.Windows.Forms.GroupBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.fscMarkKizCodeSup = new GenericDBFLoader.FieldSelectControl();
			this.fscMarkKizAcceptionType = new GenericDBFLoader.FieldSelectControl();
			this.fscMarkKizCode = new GenericDBFLoader.FieldSelectControl();
			this.fscPayDate = new GenericDBFLoader.FieldSelectControl();
			this.fscGovernmentContract = new GenericDBFLoader.FieldSelectControl();
			this.fscLotNum = new GenericDBFLoader.FieldSelectControl();
			this.fscMCode = new GenericDBFLoader.FieldSelectControl();
			this.fscFactura = new GenericDBFLoader.FieldSelectControl();
			this.fscFactura_Date = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplier = new GenericDBFLoader.FieldSelectControl();
			this.fscDocNumber = new GenericDBFLoader.FieldSelectControl();
			this.fscDocDate = new GenericDBFLoader.FieldSelectControl();
			this.fscPayer = new GenericDBFLoader.FieldSelectControl();
			this.fscRecipientCode = new GenericDBFLoader.FieldSelectControl();
			this.fscRecipient = new GenericDBFLoader.FieldSelectControl();
			this.fscDocSumVat = new GenericDBFLoader.FieldSelectControl();
			this.fscPayerCode = new GenericDBFLoader.FieldSelectControl();
			this.fscSupplierCode = new GenericDBFLoader.FieldSelectControl();
			this.fscDocVatSum = new GenericDBFLoader.FieldSelectControl();
			this.fscDocSum = new GenericDBFLoader.FieldSelectControl();
			this.xtraScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
			this.groupBoxFile = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.groupBoxRow.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBoxSupplierMargins.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBoxHead.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.xtraScrollableControl.SuspendLayout();
			this.groupBoxFile.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.bRefresh);
			this.panel1.Controls.Add(this.bCancel);
			this.panel1.Controls.Add(this.bOk);
			this.panel1.Controls.Add(this.bSave);
			this.panel1.Controls.Add(this.bLoad);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 432);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1008, 29);
			this.panel1.TabIndex = 10;
			// 
			// bRefresh
			// 
			this.bRefresh.Location = new System.Drawing.Point(452, 3);
			this.bRefresh.Name = "bRefresh";
			this.bRefresh.Size = new System.Drawing.Size(75, 23);
			this.bRefresh.TabIndex = 2;
			this.bRefresh.Text = "Перечитать";
			this.bRefresh.UseVisualStyleBackColor = true;
			this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bCancel.Location = new System.Drawing.Point(928, 3);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 1;
			this.bCancel.Text = "Отмена";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// bOk
			// 
			this.bOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bOk.Location = new System.Drawing.Point(847, 3);
			this.bOk.Name = "bOk";
			this.bOk.Size = new System.Drawing.Size(75, 23);
			this.bOk.TabIndex = 0;
			this.bOk.Text = "ОК";
			this.bOk.UseVisualStyleBackColor = true;
			this.bOk.Click += new System.EventHandler(this.bOk_Click);
			// 
			// bSave
			// 
			this.bSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bSave.Location = new System.Drawing.Point(766, 3);
			this.bSave.Name = "bSave";
			this.bSave.Size = new System.Drawing.Size(75, 23);
			this.bSave.TabIndex = 4;
			this.bSave.Text = "Сохранить";
			this.bSave.UseVisualStyleBackColor = true;
			this.bSave.Click += new System.EventHandler(this.bSave_Click);
			// 
			// bLoad
			// 
			this.bLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bLoad.Location = new System.Drawing.Point(678, 3);
			this.bLoad.Name = "bLoad";
			this.bLoad.Size = new System.Drawing.Size(82, 23);
			this.bLoad.TabIndex = 3;
			this.bLoad.Text = "Загрузить";
			this.bLoad.UseVisualStyleBackColor = true;
			this.bLoad.Click += new System.EventHandler(this.bLoad_Click);
			// 
			// groupBoxRow
			// 
			this.groupBoxRow.Controls.Add(this.fscProducerReleaseDate);
			this.groupBoxRow.Controls.Add(this.groupBox6);
			this.groupBoxRow.Controls.Add(this.fscAuctionOrderId);
			this.groupBoxRow.Controls.Add(this.fscCost);
			this.groupBoxRow.Controls.Add(this.fscDenominator);
			this.groupBoxRow.Controls.Add(this.groupBoxSupplierMargins);
			this.groupBoxRow.Controls.Add(this.fscRetailPriceVat);
			this.groupBoxRow.Controls.Add(this.tbZHV);
			this.groupBoxRow.Controls.Add(this.fscRegCertName);
			this.groupBoxRow.Controls.Add(this.fscImportant);
			this.groupBoxRow.Controls.Add(this.groupBox4);
			this.groupBoxRow.Controls.Add(this.groupBox3);
			this.groupBoxRow.Controls.Add(this.fscCountry);
			this.groupBoxRow.Controls.Add(this.fscGoodsCode);
			this.groupBoxRow.Controls.Add(this.fscBox);
			this.groupBoxRow.Controls.Add(this.fscSupplierAdpriceImported);
			this.groupBoxRow.Controls.Add(this.fscSupplierPrice);
			this.groupBoxRow.Controls.Add(this.fscSupplierSum);
			this.groupBoxRow.Controls.Add(this.fscSupplierSumVat);
			this.groupBoxRow.Controls.Add(this.fscSupplierPriceVat);
			this.groupBoxRow.Controls.Add(this.fscSupplierVat);
			this.groupBoxRow.Controls.Add(this.fscCdNumber);
			this.groupBoxRow.Controls.Add(this.fscSupplierVatSum);
			this.groupBoxRow.Controls.Add(this.fscQty);
			this.groupBoxRow.Controls.Add(this.fscBarcode);
			this.groupBoxRow.Controls.Add(this.fscProducer);
			this.groupBoxRow.Controls.Add(this.fscGoods);
			this.groupBoxRow.Controls.Add(this.fscRegisterPrice);
			this.groupBoxRow.Controls.Add(this.fscProducerPrice);
			this.groupBoxRow.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxRow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.groupBoxRow.Location = new System.Drawing.Point(0, -218);
			this.groupBoxRow.Name = "groupBoxRow";
			this.groupBoxRow.Size = new System.Drawing.Size(991, 650);
			this.groupBoxRow.TabIndex = 2;
			this.groupBoxRow.TabStop = false;
			this.groupBoxRow.Text = "Строки";
			// 
			// fscProducerReleaseDate
			// 
			this.fscProducerReleaseDate.Caption = "Дата реализации производителем:";
			this.fscProducerReleaseDate.DbfField = "";
			this.fscProducerReleaseDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscProducerReleaseDate.InvoiceField = "PRODUCER_RELEASE_DATE";
			this.fscProducerReleaseDate.Location = new System.Drawing.Point(0, 544);
			this.fscProducerReleaseDate.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscProducerReleaseDate.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscProducerReleaseDate.Name = "fscProducerReleaseDate";
			this.fscProducerReleaseDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscProducerReleaseDate.Size = new System.Drawing.Size(352, 21);
			this.fscProducerReleaseDate.TabIndex = 24;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.fscMarkDateEnterCirculation);
			this.groupBox6.Controls.Add(this.fscMarkIsKiz);
			this.groupBox6.Controls.Add(this.fscMarkGTIN);
			this.groupBox6.Location = new System.Drawing.Point(368, 292);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(412, 102);
			this.groupBox6.TabIndex = 27;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Маркировка";
			// 
			// fscMarkDateEnterCirculation
			// 
			this.fscMarkDateEnterCirculation.Caption = "Дата ввода в гражданский оборот:";
			this.fscMarkDateEnterCirculation.DbfField = "";
			this.fscMarkDateEnterCirculation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscMarkDateEnterCirculation.InvoiceField = "DATE_ENTER_CIRCULATION";
			this.fscMarkDateEnterCirculation.Location = new System.Drawing.Point(8, 68);
			this.fscMarkDateEnterCirculation.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscMarkDateEnterCirculation.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscMarkDateEnterCirculation.Name = "fscMarkDateEnterCirculation";
			this.fscMarkDateEnterCirculation.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscMarkDateEnterCirculation.Size = new System.Drawing.Size(385, 21);
			this.fscMarkDateEnterCirculation.TabIndex = 2;
			// 
			// fscMarkIsKiz
			// 
			this.fscMarkIsKiz.Caption = "Признак марировки:";
			this.fscMarkIsKiz.DbfField = "";
			this.fscMarkIsKiz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscMarkIsKiz.InvoiceField = "IS_KIZ";
			this.fscMarkIsKiz.Location = new System.Drawing.Point(8, 15);
			this.fscMarkIsKiz.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscMarkIsKiz.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscMarkIsKiz.Name = "fscMarkIsKiz";
			this.fscMarkIsKiz.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscMarkIsKiz.Size = new System.Drawing.Size(385, 21);
			this.fscMarkIsKiz.TabIndex = 0;
			// 
			// fscMarkGTIN
			// 
			this.fscMarkGTIN.Caption = "GTIN:";
			this.fscMarkGTIN.DbfField = "";
			this.fscMarkGTIN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscMarkGTIN.InvoiceField = "GTIN";
			this.fscMarkGTIN.Location = new System.Drawing.Point(8, 41);
			this.fscMarkGTIN.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscMarkGTIN.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscMarkGTIN.Name = "fscMarkGTIN";
			this.fscMarkGTIN.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscMarkGTIN.Size = new System.Drawing.Size(385, 21);
			this.fscMarkGTIN.TabIndex = 1;
			// 
			// fscAuctionOrderId
			// 
			this.fscAuctionOrderId.Caption = "Заявка поставщика:";
			this.fscAuctionOrderId.DbfField = "";
			this.fscAuctionOrderId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscAuctionOrderId.InvoiceField = "";
			this.fscAuctionOrderId.Location = new System.Drawing.Point(13, 452);
			this.fscAuctionOrderId.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscAuctionOrderId.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscAuctionOrderId.Name = "fscAuctionOrderId";
			this.fscAuctionOrderId.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscAuctionOrderId.Size = new System.Drawing.Size(339, 21);
			this.fscAuctionOrderId.TabIndex = 20;
			// 
			// fscCost
			// 
			this.fscCost.Caption = "Себестоимость:";
			this.fscCost.DbfField = "";
			this.fscCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscCost.InvoiceField = "COST";
			this.fscCost.Location = new System.Drawing.Point(13, 199);
			this.fscCost.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscCost.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscCost.Name = "fscCost";
			this.fscCost.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscCost.Size = new System.Drawing.Size(339, 21);
			this.fscCost.TabIndex = 8;
			// 
			// fscDenominator
			// 
			this.fscDenominator.Caption = "Знаменатель:";
			this.fscDenominator.DbfField = "";
			this.fscDenominator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscDenominator.InvoiceField = "DENOMINATOR";
			this.fscDenominator.Location = new System.Drawing.Point(13, 498);
			this.fscDenominator.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscDenominator.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscDenominator.Name = "fscDenominator";
			this.fscDenominator.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscDenominator.Size = new System.Drawing.Size(339, 21);
			this.fscDenominator.TabIndex = 22;
			// 
			// groupBoxSupplierMargins
			// 
			this.groupBoxSupplierMargins.Controls.Add(this.fscSupplierMarginSum);
			this.groupBoxSupplierMargins.Controls.Add(this.fscSupplierMarginPercent);
			this.groupBoxSupplierMargins.Controls.Add(this.fscSupplierMarginPrice);
			this.groupBoxSupplierMargins.Controls.Add(this.label5);
			this.groupBoxSupplierMargins.Location = new System.Drawing.Point(368, 400);
			this.groupBoxSupplierMargins.Name = "groupBoxSupplierMargins";
			this.groupBoxSupplierMargins.Size = new System.Drawing.Size(412, 133);
			this.groupBoxSupplierMargins.TabIndex = 28;
			this.groupBoxSupplierMargins.TabStop = false;
			this.groupBoxSupplierMargins.Text = "Цены поставщиков";
			// 
			// fscSupplierMarginSum
			// 
			this.fscSupplierMarginSum.Caption = "Сумма надбавки:";
			this.fscSupplierMarginSum.DbfField = "";
			this.fscSupplierMarginSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierMarginSum.InvoiceField = "";
			this.fscSupplierMarginSum.Location = new System.Drawing.Point(21, 101);
			this.fscSupplierMarginSum.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierMarginSum.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierMarginSum.Name = "fscSupplierMarginSum";
			this.fscSupplierMarginSum.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierMarginSum.Size = new System.Drawing.Size(372, 21);
			this.fscSupplierMarginSum.TabIndex = 2;
			// 
			// fscSupplierMarginPercent
			// 
			this.fscSupplierMarginPercent.Caption = "% надбавки:";
			this.fscSupplierMarginPercent.DbfField = "";
			this.fscSupplierMarginPercent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierMarginPercent.InvoiceField = "";
			this.fscSupplierMarginPercent.Location = new System.Drawing.Point(21, 74);
			this.fscSupplierMarginPercent.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierMarginPercent.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierMarginPercent.Name = "fscSupplierMarginPercent";
			this.fscSupplierMarginPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierMarginPercent.Size = new System.Drawing.Size(372, 21);
			this.fscSupplierMarginPercent.TabIndex = 1;
			// 
			// fscSupplierMarginPrice
			// 
			this.fscSupplierMarginPrice.Caption = "Цена:";
			this.fscSupplierMarginPrice.DbfField = "";
			this.fscSupplierMarginPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierMarginPrice.InvoiceField = "";
			this.fscSupplierMarginPrice.Location = new System.Drawing.Point(21, 47);
			this.fscSupplierMarginPrice.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierMarginPrice.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierMarginPrice.Name = "fscSupplierMarginPrice";
			this.fscSupplierMarginPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierMarginPrice.Size = new System.Drawing.Size(372, 21);
			this.fscSupplierMarginPrice.TabIndex = 0;
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.Color.Blue;
			this.label5.Location = new System.Drawing.Point(6, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(341, 34);
			this.label5.TabIndex = 3;
			this.label5.Text = "(необходимо указать только первые колонки - остальные определятся автоматически)";
			// 
			// fscRetailPriceVat
			// 
			this.fscRetailPriceVat.Caption = "Розничная цена с НДС:";
			this.fscRetailPriceVat.DbfField = "";
			this.fscRetailPriceVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscRetailPriceVat.InvoiceField = "RETAIL_PRICE_VAT";
			this.fscRetailPriceVat.Location = new System.Drawing.Point(13, 337);
			this.fscRetailPriceVat.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscRetailPriceVat.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscRetailPriceVat.Name = "fscRetailPriceVat";
			this.fscRetailPriceVat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscRetailPriceVat.Size = new System.Drawing.Size(339, 21);
			this.fscRetailPriceVat.TabIndex = 14;
			// 
			// tbZHV
			// 
			this.tbZHV.Location = new System.Drawing.Point(315, 361);
			this.tbZHV.Name = "tbZHV";
			this.tbZHV.Size = new System.Drawing.Size(37, 20);
			this.tbZHV.TabIndex = 16;
			// 
			// fscRegCertName
			// 
			this.fscRegCertName.Caption = "Наим. рег.серт. :";
			this.fscRegCertName.DbfField = "";
			this.fscRegCertName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscRegCertName.InvoiceField = "REG_CERT_NAME";
			this.fscRegCertName.Location = new System.Drawing.Point(13, 429);
			this.fscRegCertName.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscRegCertName.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscRegCertName.Name = "fscRegCertName";
			this.fscRegCertName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscRegCertName.Size = new System.Drawing.Size(339, 21);
			this.fscRegCertName.TabIndex = 19;
			// 
			// fscImportant
			// 
			this.fscImportant.Caption = "Признак ЖНВЛП:";
			this.fscImportant.DbfField = "";
			this.fscImportant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscImportant.InvoiceField = "IMPORTANT";
			this.fscImportant.Location = new System.Drawing.Point(13, 360);
			this.fscImportant.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscImportant.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscImportant.Name = "fscImportant";
			this.fscImportant.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscImportant.Size = new System.Drawing.Size(303, 21);
			this.fscImportant.TabIndex = 15;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.fscCertNumber);
			this.groupBox4.Controls.Add(this.fscCertOrgan);
			this.groupBox4.Controls.Add(this.fscCertEndDate);
			this.groupBox4.Controls.Add(this.fscRegCertOrgan);
			this.groupBox4.Controls.Add(this.fscCertDate);
			this.groupBox4.Controls.Add(this.fscRegCertDate);
			this.groupBox4.Location = new System.Drawing.Point(368, 11);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(412, 179);
			this.groupBox4.TabIndex = 25;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Сертификаты";
			// 
			// fscCertNumber
			// 
			this.fscCertNumber.Caption = "Номер:";
			this.fscCertNumber.DbfField = "";
			this.fscCertNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscCertNumber.InvoiceField = "CERT_NUMBER";
			this.fscCertNumber.Location = new System.Drawing.Point(6, 14);
			this.fscCertNumber.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscCertNumber.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscCertNumber.Name = "fscCertNumber";
			this.fscCertNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscCertNumber.Size = new System.Drawing.Size(387, 21);
			this.fscCertNumber.TabIndex = 0;
			// 
			// fscCertOrgan
			// 
			this.fscCertOrgan.Caption = "Орган выдачи:";
			this.fscCertOrgan.DbfField = "";
			this.fscCertOrgan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscCertOrgan.InvoiceField = "CERT_ORGAN";
			this.fscCertOrgan.Location = new System.Drawing.Point(6, 39);
			this.fscCertOrgan.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscCertOrgan.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscCertOrgan.Name = "fscCertOrgan";
			this.fscCertOrgan.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscCertOrgan.Size = new System.Drawing.Size(387, 21);
			this.fscCertOrgan.TabIndex = 1;
			// 
			// fscCertEndDate
			// 
			this.fscCertEndDate.Caption = "Действует до:";
			this.fscCertEndDate.DbfField = "";
			this.fscCertEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscCertEndDate.InvoiceField = "CERT_END_DATE";
			this.fscCertEndDate.Location = new System.Drawing.Point(6, 89);
			this.fscCertEndDate.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscCertEndDate.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscCertEndDate.Name = "fscCertEndDate";
			this.fscCertEndDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscCertEndDate.Size = new System.Drawing.Size(387, 21);
			this.fscCertEndDate.TabIndex = 3;
			// 
			// fscRegCertOrgan
			// 
			this.fscRegCertOrgan.Caption = "Орган выдачи рег. сертификата:";
			this.fscRegCertOrgan.DbfField = "";
			this.fscRegCertOrgan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscRegCertOrgan.InvoiceField = "REG_CERT_ORGAN";
			this.fscRegCertOrgan.Location = new System.Drawing.Point(6, 114);
			this.fscRegCertOrgan.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscRegCertOrgan.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscRegCertOrgan.Name = "fscRegCertOrgan";
			this.fscRegCertOrgan.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscRegCertOrgan.Size = new System.Drawing.Size(387, 21);
			this.fscRegCertOrgan.TabIndex = 4;
			// 
			// fscCertDate
			// 
			this.fscCertDate.Caption = "Дата выдачи:";
			this.fscCertDate.DbfField = "";
			this.fscCertDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscCertDate.InvoiceField = "CERT_DATE";
			this.fscCertDate.Location = new System.Drawing.Point(6, 64);
			this.fscCertDate.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscCertDate.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscCertDate.Name = "fscCertDate";
			this.fscCertDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscCertDate.Size = new System.Drawing.Size(387, 21);
			this.fscCertDate.TabIndex = 2;
			// 
			// fscRegCertDate
			// 
			this.fscRegCertDate.Caption = "Дата рег. серт.:";
			this.fscRegCertDate.DbfField = "";
			this.fscRegCertDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscRegCertDate.InvoiceField = "REG_CERT_DATE";
			this.fscRegCertDate.Location = new System.Drawing.Point(6, 139);
			this.fscRegCertDate.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscRegCertDate.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscRegCertDate.Name = "fscRegCertDate";
			this.fscRegCertDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscRegCertDate.Size = new System.Drawing.Size(387, 21);
			this.fscRegCertDate.TabIndex = 5;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.fscDateProduction);
			this.groupBox3.Controls.Add(this.fscSeriesNumber);
			this.groupBox3.Controls.Add(this.fscBestBefore);
			this.groupBox3.Location = new System.Drawing.Point(368, 196);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(412, 93);
			this.groupBox3.TabIndex = 26;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Серии";
			// 
			// fscDateProduction
			// 
			this.fscDateProduction.Caption = "Дата выпуска:";
			this.fscDateProduction.DbfField = "";
			this.fscDateProduction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscDateProduction.InvoiceField = "DATE_PRODUCTION";
			this.fscDateProduction.Location = new System.Drawing.Point(6, 37);
			this.fscDateProduction.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscDateProduction.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscDateProduction.Name = "fscDateProduction";
			this.fscDateProduction.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscDateProduction.Size = new System.Drawing.Size(387, 21);
			this.fscDateProduction.TabIndex = 1;
			// 
			// fscSeriesNumber
			// 
			this.fscSeriesNumber.Caption = "Номер серии:";
			this.fscSeriesNumber.DbfField = "";
			this.fscSeriesNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSeriesNumber.InvoiceField = "SERIA_NUMBER";
			this.fscSeriesNumber.Location = new System.Drawing.Point(6, 14);
			this.fscSeriesNumber.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSeriesNumber.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSeriesNumber.Name = "fscSeriesNumber";
			this.fscSeriesNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSeriesNumber.Size = new System.Drawing.Size(387, 21);
			this.fscSeriesNumber.TabIndex = 0;
			// 
			// fscBestBefore
			// 
			this.fscBestBefore.Caption = "Срок годности:";
			this.fscBestBefore.DbfField = "";
			this.fscBestBefore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscBestBefore.InvoiceField = "BEST_BEFORE";
			this.fscBestBefore.Location = new System.Drawing.Point(6, 60);
			this.fscBestBefore.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscBestBefore.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscBestBefore.Name = "fscBestBefore";
			this.fscBestBefore.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscBestBefore.Size = new System.Drawing.Size(387, 21);
			this.fscBestBefore.TabIndex = 2;
			// 
			// fscCountry
			// 
			this.fscCountry.Caption = "Страна:";
			this.fscCountry.DbfField = "";
			this.fscCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscCountry.InvoiceField = "COUNTRY";
			this.fscCountry.Location = new System.Drawing.Point(13, 84);
			this.fscCountry.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscCountry.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscCountry.Name = "fscCountry";
			this.fscCountry.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscCountry.Size = new System.Drawing.Size(339, 21);
			this.fscCountry.TabIndex = 3;
			// 
			// fscGoodsCode
			// 
			this.fscGoodsCode.Caption = "Код товара:";
			this.fscGoodsCode.DbfField = "";
			this.fscGoodsCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscGoodsCode.InvoiceField = "GOODS_CODE";
			this.fscGoodsCode.Location = new System.Drawing.Point(13, 15);
			this.fscGoodsCode.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscGoodsCode.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscGoodsCode.Name = "fscGoodsCode";
			this.fscGoodsCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscGoodsCode.Size = new System.Drawing.Size(339, 21);
			this.fscGoodsCode.TabIndex = 0;
			// 
			// fscBox
			// 
			this.fscBox.Caption = "Номер короба:";
			this.fscBox.DbfField = "";
			this.fscBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscBox.InvoiceField = "BOX";
			this.fscBox.Location = new System.Drawing.Point(13, 383);
			this.fscBox.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscBox.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscBox.Name = "fscBox";
			this.fscBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscBox.Size = new System.Drawing.Size(339, 21);
			this.fscBox.TabIndex = 17;
			// 
			// fscSupplierAdpriceImported
			// 
			this.fscSupplierAdpriceImported.Caption = "Наценка оптовая:";
			this.fscSupplierAdpriceImported.DbfField = "";
			this.fscSupplierAdpriceImported.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierAdpriceImported.InvoiceField = "SUPPLIER_ADPRICE";
			this.fscSupplierAdpriceImported.Location = new System.Drawing.Point(13, 176);
			this.fscSupplierAdpriceImported.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierAdpriceImported.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierAdpriceImported.Name = "fscSupplierAdpriceImported";
			this.fscSupplierAdpriceImported.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierAdpriceImported.Size = new System.Drawing.Size(339, 21);
			this.fscSupplierAdpriceImported.TabIndex = 7;
			// 
			// fscSupplierPrice
			// 
			this.fscSupplierPrice.Caption = "Цена поставщика:";
			this.fscSupplierPrice.DbfField = "";
			this.fscSupplierPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierPrice.InvoiceField = "SUPPLIER_PRICE";
			this.fscSupplierPrice.Location = new System.Drawing.Point(13, 153);
			this.fscSupplierPrice.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierPrice.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierPrice.Name = "fscSupplierPrice";
			this.fscSupplierPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierPrice.Size = new System.Drawing.Size(339, 21);
			this.fscSupplierPrice.TabIndex = 6;
			// 
			// fscSupplierSum
			// 
			this.fscSupplierSum.Caption = "Сумма поставщика:";
			this.fscSupplierSum.DbfField = "";
			this.fscSupplierSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierSum.InvoiceField = "SUPPLIER_SUM";
			this.fscSupplierSum.Location = new System.Drawing.Point(13, 268);
			this.fscSupplierSum.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierSum.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierSum.Name = "fscSupplierSum";
			this.fscSupplierSum.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierSum.Size = new System.Drawing.Size(339, 21);
			this.fscSupplierSum.TabIndex = 11;
			// 
			// fscSupplierSumVat
			// 
			this.fscSupplierSumVat.Caption = "Сумма поставщика с НДС:";
			this.fscSupplierSumVat.DbfField = "";
			this.fscSupplierSumVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierSumVat.InvoiceField = "SUPPLIER_SUM_VAT";
			this.fscSupplierSumVat.Location = new System.Drawing.Point(13, 291);
			this.fscSupplierSumVat.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierSumVat.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierSumVat.Name = "fscSupplierSumVat";
			this.fscSupplierSumVat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierSumVat.Size = new System.Drawing.Size(339, 21);
			this.fscSupplierSumVat.TabIndex = 12;
			// 
			// fscSupplierPriceVat
			// 
			this.fscSupplierPriceVat.Caption = "Цена поставщика с НДС:";
			this.fscSupplierPriceVat.DbfField = "";
			this.fscSupplierPriceVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierPriceVat.InvoiceField = "SUPPLIER_PRICE_VAT";
			this.fscSupplierPriceVat.Location = new System.Drawing.Point(13, 222);
			this.fscSupplierPriceVat.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierPriceVat.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierPriceVat.Name = "fscSupplierPriceVat";
			this.fscSupplierPriceVat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierPriceVat.Size = new System.Drawing.Size(339, 21);
			this.fscSupplierPriceVat.TabIndex = 9;
			// 
			// fscSupplierVat
			// 
			this.fscSupplierVat.Caption = "Ставка НДС постащика:";
			this.fscSupplierVat.DbfField = "";
			this.fscSupplierVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierVat.InvoiceField = "SUPPLIER_VAT";
			this.fscSupplierVat.Location = new System.Drawing.Point(13, 245);
			this.fscSupplierVat.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierVat.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierVat.Name = "fscSupplierVat";
			this.fscSupplierVat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierVat.Size = new System.Drawing.Size(339, 21);
			this.fscSupplierVat.TabIndex = 10;
			// 
			// fscCdNumber
			// 
			this.fscCdNumber.Caption = "Номер ГТД:";
			this.fscCdNumber.DbfField = "";
			this.fscCdNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscCdNumber.InvoiceField = "CD_NUMBER";
			this.fscCdNumber.Location = new System.Drawing.Point(13, 475);
			this.fscCdNumber.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscCdNumber.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscCdNumber.Name = "fscCdNumber";
			this.fscCdNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscCdNumber.Size = new System.Drawing.Size(339, 21);
			this.fscCdNumber.TabIndex = 21;
			// 
			// fscSupplierVatSum
			// 
			this.fscSupplierVatSum.Caption = "Сумма НДС постащика:";
			this.fscSupplierVatSum.DbfField = "";
			this.fscSupplierVatSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierVatSum.InvoiceField = "SUPPLIER_VAT_SUM";
			this.fscSupplierVatSum.Location = new System.Drawing.Point(13, 314);
			this.fscSupplierVatSum.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierVatSum.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierVatSum.Name = "fscSupplierVatSum";
			this.fscSupplierVatSum.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierVatSum.Size = new System.Drawing.Size(339, 21);
			this.fscSupplierVatSum.TabIndex = 13;
			// 
			// fscQty
			// 
			this.fscQty.Caption = "Количество:";
			this.fscQty.DbfField = "";
			this.fscQty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscQty.InvoiceField = "QUANTITY";
			this.fscQty.Location = new System.Drawing.Point(13, 107);
			this.fscQty.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscQty.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscQty.Name = "fscQty";
			this.fscQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscQty.Size = new System.Drawing.Size(339, 21);
			this.fscQty.TabIndex = 4;
			// 
			// fscBarcode
			// 
			this.fscBarcode.Caption = "Штрихкод:";
			this.fscBarcode.DbfField = "";
			this.fscBarcode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscBarcode.InvoiceField = "BARCODE";
			this.fscBarcode.Location = new System.Drawing.Point(13, 406);
			this.fscBarcode.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscBarcode.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscBarcode.Name = "fscBarcode";
			this.fscBarcode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscBarcode.Size = new System.Drawing.Size(339, 21);
			this.fscBarcode.TabIndex = 18;
			// 
			// fscProducer
			// 
			this.fscProducer.Caption = "Производитель:";
			this.fscProducer.DbfField = "";
			this.fscProducer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscProducer.InvoiceField = "PRODUCER";
			this.fscProducer.Location = new System.Drawing.Point(13, 61);
			this.fscProducer.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscProducer.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscProducer.Name = "fscProducer";
			this.fscProducer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscProducer.Size = new System.Drawing.Size(339, 21);
			this.fscProducer.TabIndex = 2;
			// 
			// fscGoods
			// 
			this.fscGoods.Caption = "Товар:";
			this.fscGoods.DbfField = "";
			this.fscGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscGoods.InvoiceField = "GOODS_NAME";
			this.fscGoods.Location = new System.Drawing.Point(13, 38);
			this.fscGoods.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscGoods.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscGoods.Name = "fscGoods";
			this.fscGoods.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscGoods.Size = new System.Drawing.Size(339, 21);
			this.fscGoods.TabIndex = 1;
			// 
			// fscRegisterPrice
			// 
			this.fscRegisterPrice.Caption = "Предельная цена производителя:";
			this.fscRegisterPrice.DbfField = "";
			this.fscRegisterPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscRegisterPrice.InvoiceField = "REGISTER_PRICE";
			this.fscRegisterPrice.Location = new System.Drawing.Point(13, 521);
			this.fscRegisterPrice.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscRegisterPrice.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscRegisterPrice.Name = "fscRegisterPrice";
			this.fscRegisterPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscRegisterPrice.Size = new System.Drawing.Size(339, 21);
			this.fscRegisterPrice.TabIndex = 23;
			// 
			// fscProducerPrice
			// 
			this.fscProducerPrice.Caption = "Цена производителя:";
			this.fscProducerPrice.DbfField = "";
			this.fscProducerPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscProducerPrice.InvoiceField = "PRODUCER_PRICE";
			this.fscProducerPrice.Location = new System.Drawing.Point(13, 130);
			this.fscProducerPrice.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscProducerPrice.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscProducerPrice.Name = "fscProducerPrice";
			this.fscProducerPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscProducerPrice.Size = new System.Drawing.Size(339, 21);
			this.fscProducerPrice.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 49);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(75, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Кодировка:";
			// 
			// cbEncoding
			// 
			this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEncoding.FormattingEnabled = true;
			this.cbEncoding.Location = new System.Drawing.Point(94, 46);
			this.cbEncoding.Name = "cbEncoding";
			this.cbEncoding.Size = new System.Drawing.Size(290, 21);
			this.cbEncoding.TabIndex = 1;
			this.cbEncoding.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbEncoding_KeyDown);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(42, 19);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(39, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Путь:";
			// 
			// tbbFileName
			// 
			this.tbbFileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.tbbFileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
			this.tbbFileName.Location = new System.Drawing.Point(94, 16);
			this.tbbFileName.Name = "tbbFileName";
			this.tbbFileName.Size = new System.Drawing.Size(868, 20);
			this.tbbFileName.TabIndex = 0;
			this.tbbFileName.ButtonClick += new System.EventHandler(this.tbbFileName_ButtonClick);
			this.tbbFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbbFileName_KeyDown);
			// 
			// cbProvider
			// 
			this.cbProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProvider.FormattingEnabled = true;
			this.cbProvider.Items.AddRange(new object[] {
            "OLEDB",
            "ODBC"});
			this.cbProvider.Location = new System.Drawing.Point(558, 46);
			this.cbProvider.Name = "cbProvider";
			this.cbProvider.Size = new System.Drawing.Size(274, 21);
			this.cbProvider.TabIndex = 2;
			this.cbProvider.SelectedIndexChanged += new System.EventHandler(this.cbProvider_SelectedIndexChanged);
			this.cbProvider.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbProvider_KeyDown);
			// 
			// tbConnectionString
			// 
			this.tbConnectionString.Location = new System.Drawing.Point(144, 74);
			this.tbConnectionString.Multiline = true;
			this.tbConnectionString.Name = "tbConnectionString";
			this.tbConnectionString.Size = new System.Drawing.Size(818, 79);
			this.tbConnectionString.TabIndex = 3;
			this.tbConnectionString.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbConnectionString_KeyDown);
			this.tbConnectionString.Validated += new System.EventHandler(this.tbConnectionString_Validated);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(427, 49);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(125, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Поставщик данных:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(127, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Строка соединения:";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.fscOrderNumber);
			this.groupBox5.Controls.Add(this.fscBuyerFIO);
			this.groupBox5.Controls.Add(this.fscBuyerPhone);
			this.groupBox5.Location = new System.Drawing.Point(523, 15);
			this.groupBox5.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox5.Size = new System.Drawing.Size(304, 110);
			this.groupBox5.TabIndex = 17;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Внешний заказ";
			// 
			// fscOrderNumber
			// 
			this.fscOrderNumber.Caption = "Номер:";
			this.fscOrderNumber.DbfField = "";
			this.fscOrderNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscOrderNumber.InvoiceField = "ORDER_NUMBER";
			this.fscOrderNumber.Location = new System.Drawing.Point(14, 20);
			this.fscOrderNumber.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscOrderNumber.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscOrderNumber.Name = "fscOrderNumber";
			this.fscOrderNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscOrderNumber.Size = new System.Drawing.Size(286, 21);
			this.fscOrderNumber.TabIndex = 0;
			// 
			// fscBuyerFIO
			// 
			this.fscBuyerFIO.Caption = "ФИО:";
			this.fscBuyerFIO.DbfField = "";
			this.fscBuyerFIO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscBuyerFIO.InvoiceField = "BUYER_FIO";
			this.fscBuyerFIO.Location = new System.Drawing.Point(14, 47);
			this.fscBuyerFIO.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscBuyerFIO.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscBuyerFIO.Name = "fscBuyerFIO";
			this.fscBuyerFIO.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscBuyerFIO.Size = new System.Drawing.Size(286, 21);
			this.fscBuyerFIO.TabIndex = 1;
			// 
			// fscBuyerPhone
			// 
			this.fscBuyerPhone.Caption = "Телефон:";
			this.fscBuyerPhone.DbfField = "";
			this.fscBuyerPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscBuyerPhone.InvoiceField = "BUYER_PHONE";
			this.fscBuyerPhone.Location = new System.Drawing.Point(14, 74);
			this.fscBuyerPhone.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscBuyerPhone.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscBuyerPhone.Name = "fscBuyerPhone";
			this.fscBuyerPhone.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscBuyerPhone.Size = new System.Drawing.Size(286, 21);
			this.fscBuyerPhone.TabIndex = 2;
			// 
			// groupBoxHead
			// 
			this.groupBoxHead.Controls.Add(this.groupBox7);
			this.groupBoxHead.Controls.Add(this.fscPayDate);
			this.groupBoxHead.Controls.Add(this.groupBox5);
			this.groupBoxHead.Controls.Add(this.fscGovernmentContract);
			this.groupBoxHead.Controls.Add(this.fscLotNum);
			this.groupBoxHead.Controls.Add(this.fscMCode);
			this.groupBoxHead.Controls.Add(this.fscFactura);
			this.groupBoxHead.Controls.Add(this.fscFactura_Date);
			this.groupBoxHead.Controls.Add(this.fscSupplier);
			this.groupBoxHead.Controls.Add(this.fscDocNumber);
			this.groupBoxHead.Controls.Add(this.fscDocDate);
			this.groupBoxHead.Controls.Add(this.fscPayer);
			this.groupBoxHead.Controls.Add(this.fscRecipientCode);
			this.groupBoxHead.Controls.Add(this.fscRecipient);
			this.groupBoxHead.Controls.Add(this.fscDocSumVat);
			this.groupBoxHead.Controls.Add(this.fscPayerCode);
			this.groupBoxHead.Controls.Add(this.fscSupplierCode);
			this.groupBoxHead.Controls.Add(this.fscDocVatSum);
			this.groupBoxHead.Controls.Add(this.fscDocSum);
			this.groupBoxHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.groupBoxHead.Location = new System.Drawing.Point(0, -481);
			this.groupBoxHead.Name = "groupBoxHead";
			this.groupBoxHead.Size = new System.Drawing.Size(991, 263);
			this.groupBoxHead.TabIndex = 1;
			this.groupBoxHead.TabStop = false;
			this.groupBoxHead.Text = "Заголовок";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.fscMarkKizCodeSup);
			this.groupBox7.Controls.Add(this.fscMarkKizAcceptionType);
			this.groupBox7.Controls.Add(this.fscMarkKizCode);
			this.groupBox7.Location = new System.Drawing.Point(523, 132);
			this.groupBox7.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox7.Size = new System.Drawing.Size(304, 109);
			this.groupBox7.TabIndex = 18;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Маркировка";
			// 
			// fscMarkKizCodeSup
			// 
			this.fscMarkKizCodeSup.Caption = "Ид. места деят. поставщ.:";
			this.fscMarkKizCodeSup.DbfField = "";
			this.fscMarkKizCodeSup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscMarkKizCodeSup.InvoiceField = "KIZ_CODE_SUP";
			this.fscMarkKizCodeSup.Location = new System.Drawing.Point(9, 46);
			this.fscMarkKizCodeSup.Margin = new System.Windows.Forms.Padding(5);
			this.fscMarkKizCodeSup.MaximumSize = new System.Drawing.Size(1244, 21);
			this.fscMarkKizCodeSup.MinimumSize = new System.Drawing.Size(233, 21);
			this.fscMarkKizCodeSup.Name = "fscMarkKizCodeSup";
			this.fscMarkKizCodeSup.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscMarkKizCodeSup.Size = new System.Drawing.Size(291, 21);
			this.fscMarkKizCodeSup.TabIndex = 1;
			// 
			// fscMarkKizAcceptionType
			// 
			this.fscMarkKizAcceptionType.Caption = "Тип акцепта:";
			this.fscMarkKizAcceptionType.DbfField = "";
			this.fscMarkKizAcceptionType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscMarkKizAcceptionType.InvoiceField = "KIZ_ACCEPTION_TYPE";
			this.fscMarkKizAcceptionType.Location = new System.Drawing.Point(14, 73);
			this.fscMarkKizAcceptionType.Margin = new System.Windows.Forms.Padding(5);
			this.fscMarkKizAcceptionType.MaximumSize = new System.Drawing.Size(1244, 21);
			this.fscMarkKizAcceptionType.MinimumSize = new System.Drawing.Size(233, 21);
			this.fscMarkKizAcceptionType.Name = "fscMarkKizAcceptionType";
			this.fscMarkKizAcceptionType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscMarkKizAcceptionType.Size = new System.Drawing.Size(286, 21);
			this.fscMarkKizAcceptionType.TabIndex = 2;
			// 
			// fscMarkKizCode
			// 
			this.fscMarkKizCode.Caption = "Ид. места деят. получ.:";
			this.fscMarkKizCode.DbfField = "";
			this.fscMarkKizCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscMarkKizCode.InvoiceField = "KIZ_CODE";
			this.fscMarkKizCode.Location = new System.Drawing.Point(14, 19);
			this.fscMarkKizCode.Margin = new System.Windows.Forms.Padding(5);
			this.fscMarkKizCode.MaximumSize = new System.Drawing.Size(1244, 21);
			this.fscMarkKizCode.MinimumSize = new System.Drawing.Size(233, 21);
			this.fscMarkKizCode.Name = "fscMarkKizCode";
			this.fscMarkKizCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscMarkKizCode.Size = new System.Drawing.Size(286, 21);
			this.fscMarkKizCode.TabIndex = 0;
			// 
			// fscPayDate
			// 
			this.fscPayDate.Caption = "Дата оплаты:";
			this.fscPayDate.DbfField = "";
			this.fscPayDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscPayDate.InvoiceField = "PAY_DATE";
			this.fscPayDate.Location = new System.Drawing.Point(29, 231);
			this.fscPayDate.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
			this.fscPayDate.MaximumSize = new System.Drawing.Size(1659, 26);
			this.fscPayDate.MinimumSize = new System.Drawing.Size(175, 26);
			this.fscPayDate.Name = "fscPayDate";
			this.fscPayDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscPayDate.Size = new System.Drawing.Size(226, 26);
			this.fscPayDate.TabIndex = 8;
			// 
			// fscGovernmentContract
			// 
			this.fscGovernmentContract.Caption = "Госконтракт";
			this.fscGovernmentContract.DbfField = "";
			this.fscGovernmentContract.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscGovernmentContract.InvoiceField = "GK";
			this.fscGovernmentContract.Location = new System.Drawing.Point(261, 177);
			this.fscGovernmentContract.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscGovernmentContract.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscGovernmentContract.Name = "fscGovernmentContract";
			this.fscGovernmentContract.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscGovernmentContract.Size = new System.Drawing.Size(255, 21);
			this.fscGovernmentContract.TabIndex = 15;
			// 
			// fscLotNum
			// 
			this.fscLotNum.Caption = "Лот:";
			this.fscLotNum.DbfField = "";
			this.fscLotNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscLotNum.InvoiceField = "LOT_NUM";
			this.fscLotNum.Location = new System.Drawing.Point(261, 204);
			this.fscLotNum.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscLotNum.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscLotNum.Name = "fscLotNum";
			this.fscLotNum.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscLotNum.Size = new System.Drawing.Size(255, 21);
			this.fscLotNum.TabIndex = 16;
			// 
			// fscMCode
			// 
			this.fscMCode.Caption = "Код склада:";
			this.fscMCode.DbfField = "";
			this.fscMCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscMCode.InvoiceField = "MCODE";
			this.fscMCode.Location = new System.Drawing.Point(5, 204);
			this.fscMCode.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscMCode.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscMCode.Name = "fscMCode";
			this.fscMCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscMCode.Size = new System.Drawing.Size(250, 21);
			this.fscMCode.TabIndex = 7;
			// 
			// fscFactura
			// 
			this.fscFactura.Caption = "Cчет фактура :";
			this.fscFactura.DbfField = "";
			this.fscFactura.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscFactura.InvoiceField = "FACTURA";
			this.fscFactura.Location = new System.Drawing.Point(5, 69);
			this.fscFactura.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscFactura.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscFactura.Name = "fscFactura";
			this.fscFactura.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscFactura.Size = new System.Drawing.Size(250, 21);
			this.fscFactura.TabIndex = 2;
			// 
			// fscFactura_Date
			// 
			this.fscFactura_Date.Caption = "Дата сч.фактура :";
			this.fscFactura_Date.DbfField = "";
			this.fscFactura_Date.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscFactura_Date.InvoiceField = "FACTURA_DATE";
			this.fscFactura_Date.Location = new System.Drawing.Point(5, 96);
			this.fscFactura_Date.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscFactura_Date.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscFactura_Date.Name = "fscFactura_Date";
			this.fscFactura_Date.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscFactura_Date.Size = new System.Drawing.Size(250, 21);
			this.fscFactura_Date.TabIndex = 3;
			// 
			// fscSupplier
			// 
			this.fscSupplier.Caption = "Поставщик:";
			this.fscSupplier.DbfField = "";
			this.fscSupplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplier.InvoiceField = "SUPPLER_NAME";
			this.fscSupplier.Location = new System.Drawing.Point(261, 150);
			this.fscSupplier.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplier.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplier.Name = "fscSupplier";
			this.fscSupplier.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplier.Size = new System.Drawing.Size(255, 21);
			this.fscSupplier.TabIndex = 14;
			// 
			// fscDocNumber
			// 
			this.fscDocNumber.Caption = "Номер:";
			this.fscDocNumber.DbfField = "";
			this.fscDocNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscDocNumber.InvoiceField = "DOC_NUMBER";
			this.fscDocNumber.Location = new System.Drawing.Point(5, 15);
			this.fscDocNumber.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscDocNumber.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscDocNumber.Name = "fscDocNumber";
			this.fscDocNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscDocNumber.Size = new System.Drawing.Size(250, 21);
			this.fscDocNumber.TabIndex = 0;
			// 
			// fscDocDate
			// 
			this.fscDocDate.Caption = "Дата:";
			this.fscDocDate.DbfField = "";
			this.fscDocDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscDocDate.InvoiceField = "DOC_DATE";
			this.fscDocDate.Location = new System.Drawing.Point(5, 42);
			this.fscDocDate.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscDocDate.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscDocDate.Name = "fscDocDate";
			this.fscDocDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscDocDate.Size = new System.Drawing.Size(250, 21);
			this.fscDocDate.TabIndex = 1;
			// 
			// fscPayer
			// 
			this.fscPayer.Caption = "Плательщик:";
			this.fscPayer.DbfField = "";
			this.fscPayer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscPayer.InvoiceField = "PAYER_NAME";
			this.fscPayer.Location = new System.Drawing.Point(261, 42);
			this.fscPayer.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscPayer.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscPayer.Name = "fscPayer";
			this.fscPayer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscPayer.Size = new System.Drawing.Size(255, 21);
			this.fscPayer.TabIndex = 10;
			// 
			// fscRecipientCode
			// 
			this.fscRecipientCode.Caption = "Код получателя:";
			this.fscRecipientCode.DbfField = "";
			this.fscRecipientCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscRecipientCode.InvoiceField = "RECIPIENT_CODE";
			this.fscRecipientCode.Location = new System.Drawing.Point(261, 69);
			this.fscRecipientCode.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscRecipientCode.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscRecipientCode.Name = "fscRecipientCode";
			this.fscRecipientCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscRecipientCode.Size = new System.Drawing.Size(255, 21);
			this.fscRecipientCode.TabIndex = 11;
			// 
			// fscRecipient
			// 
			this.fscRecipient.Caption = "Получатель:";
			this.fscRecipient.DbfField = "";
			this.fscRecipient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscRecipient.InvoiceField = "RECIPIENT_NAME";
			this.fscRecipient.Location = new System.Drawing.Point(261, 96);
			this.fscRecipient.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscRecipient.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscRecipient.Name = "fscRecipient";
			this.fscRecipient.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscRecipient.Size = new System.Drawing.Size(255, 21);
			this.fscRecipient.TabIndex = 12;
			// 
			// fscDocSumVat
			// 
			this.fscDocSumVat.Caption = "Сумма с НДС:";
			this.fscDocSumVat.DbfField = "";
			this.fscDocSumVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscDocSumVat.InvoiceField = "DOC_SUM_VAT";
			this.fscDocSumVat.Location = new System.Drawing.Point(5, 150);
			this.fscDocSumVat.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscDocSumVat.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscDocSumVat.Name = "fscDocSumVat";
			this.fscDocSumVat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscDocSumVat.Size = new System.Drawing.Size(250, 21);
			this.fscDocSumVat.TabIndex = 5;
			// 
			// fscPayerCode
			// 
			this.fscPayerCode.Caption = "Код плательщика:";
			this.fscPayerCode.DbfField = "";
			this.fscPayerCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscPayerCode.InvoiceField = "PAYER_CODE";
			this.fscPayerCode.Location = new System.Drawing.Point(261, 15);
			this.fscPayerCode.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscPayerCode.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscPayerCode.Name = "fscPayerCode";
			this.fscPayerCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscPayerCode.Size = new System.Drawing.Size(255, 21);
			this.fscPayerCode.TabIndex = 9;
			// 
			// fscSupplierCode
			// 
			this.fscSupplierCode.Caption = "Код поставщика:";
			this.fscSupplierCode.DbfField = "";
			this.fscSupplierCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscSupplierCode.InvoiceField = "SUPPLER_CODE";
			this.fscSupplierCode.Location = new System.Drawing.Point(261, 123);
			this.fscSupplierCode.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscSupplierCode.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscSupplierCode.Name = "fscSupplierCode";
			this.fscSupplierCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscSupplierCode.Size = new System.Drawing.Size(255, 21);
			this.fscSupplierCode.TabIndex = 13;
			// 
			// fscDocVatSum
			// 
			this.fscDocVatSum.Caption = "Сумма НДС:";
			this.fscDocVatSum.DbfField = "";
			this.fscDocVatSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscDocVatSum.InvoiceField = "DOC_VAT_SUM";
			this.fscDocVatSum.Location = new System.Drawing.Point(5, 177);
			this.fscDocVatSum.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscDocVatSum.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscDocVatSum.Name = "fscDocVatSum";
			this.fscDocVatSum.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscDocVatSum.Size = new System.Drawing.Size(250, 21);
			this.fscDocVatSum.TabIndex = 6;
			// 
			// fscDocSum
			// 
			this.fscDocSum.Caption = "Сумма:";
			this.fscDocSum.DbfField = "";
			this.fscDocSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fscDocSum.InvoiceField = "DOC_SUM";
			this.fscDocSum.Location = new System.Drawing.Point(5, 123);
			this.fscDocSum.MaximumSize = new System.Drawing.Size(933, 21);
			this.fscDocSum.MinimumSize = new System.Drawing.Size(175, 21);
			this.fscDocSum.Name = "fscDocSum";
			this.fscDocSum.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fscDocSum.Size = new System.Drawing.Size(250, 21);
			this.fscDocSum.TabIndex = 4;
			// 
			// xtraScrollableControl
			// 
			this.xtraScrollableControl.AllowTouchScroll = true;
			this.xtraScrollableControl.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.xtraScrollableControl.Appearance.Options.UseBackColor = true;
			this.xtraScrollableControl.Controls.Add(this.groupBoxRow);
			this.xtraScrollableControl.Controls.Add(this.groupBoxHead);
			this.xtraScrollableControl.Controls.Add(this.groupBoxFile);
			this.xtraScrollableControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraScrollableControl.FireScrollEventOnMouseWheel = true;
			this.xtraScrollableControl.Location = new System.Drawing.Point(0, 0);
			this.xtraScrollableControl.Name = "xtraScrollableControl";
			this.xtraScrollableControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.xtraScrollableControl.Size = new System.Drawing.Size(1008, 432);
			this.xtraScrollableControl.TabIndex = 11;
			// 
			// groupBoxFile
			// 
			this.groupBoxFile.Controls.Add(this.tbConnectionString);
			this.groupBoxFile.Controls.Add(this.cbEncoding);
			this.groupBoxFile.Controls.Add(this.label1);
			this.groupBoxFile.Controls.Add(this.label2);
			this.groupBoxFile.Controls.Add(this.cbProvider);
			this.groupBoxFile.Controls.Add(this.label4);
			this.groupBoxFile.Controls.Add(this.label3);
			this.groupBoxFile.Controls.Add(this.tbbFileName);
			this.groupBoxFile.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.groupBoxFile.Location = new System.Drawing.Point(0, 0);
			this.groupBoxFile.Name = "groupBoxFile";
			this.groupBoxFile.Size = new System.Drawing.Size(991, 164);
			this.groupBoxFile.TabIndex = 0;
			this.groupBoxFile.TabStop = false;
			this.groupBoxFile.Text = "Файл";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.xtraScrollableControl);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1008, 432);
			this.panel2.TabIndex = 12;
			// 
			// DbfMapperForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1008, 461);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(1024, 500);
			this.Name = "DbfMapperForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Настройка импорта ПН в формате DBF";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DbfMapperForm_KeyDown);
			this.panel1.ResumeLayout(false);
			this.groupBoxRow.ResumeLayout(false);
			this.groupBoxRow.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBoxSupplierMargins.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBoxHead.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.xtraScrollableControl.ResumeLayout(false);
			this.groupBoxFile.ResumeLayout(false);
			this.groupBoxFile.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Panel panel1;
		private Button bCancel;
		private Button bOk;
		private Button bSave;
		private Button bLoad;
		private FieldSelectControl fscSeriesNumber;
		private FieldSelectControl fscSupplierPrice;
		private FieldSelectControl fscSupplierPriceVat;
		private FieldSelectControl fscCertOrgan;
		private FieldSelectControl fscBestBefore;
		private FieldSelectControl fscCertNumber;
		private FieldSelectControl fscCdNumber;
		private FieldSelectControl fscSupplierSumVat;
		private FieldSelectControl fscBarcode;
		private FieldSelectControl fscGoods;
		private FieldSelectControl fscCertEndDate;
		private FieldSelectControl fscGoodsCode;
		private FieldSelectControl fscProducer;
		private FieldSelectControl fscCertDate;
		private FieldSelectControl fscQty;
		private FieldSelectControl fscSupplierVatSum;
		private FieldSelectControl fscSupplierVat;
		private FieldSelectControl fscSupplierSum;
		private FieldSelectControl fscProducerPrice;
		private FieldSelectControl fscCountry;
		private GroupBox groupBoxRow;
		private GroupBox groupBox4;
		private GroupBox groupBox3;
		private Label label1;
		private ComboBox cbEncoding;
		private Label label2;
		private TextBoxButton tbbFileName;
		private ComboBox cbProvider;
		private TextBox tbConnectionString;
		private Label label3;
		private Label label4;
		private Button bRefresh;
		private FieldSelectControl fscImportant;
		private FieldSelectControl fscRegisterPrice;
		private FieldSelectControl fscRegCertDate;
		private FieldSelectControl fscRegCertName;
		private FieldSelectControl fscSupplierAdpriceImported;
		private FieldSelectControl fscBox;
		private TextBox tbZHV;
		private FieldSelectControl fscRetailPriceVat;
		private GroupBox groupBoxSupplierMargins;
		private FieldSelectControl fscSupplierMarginPrice;
		private FieldSelectControl fscSupplierMarginPercent;
		private FieldSelectControl fscSupplierMarginSum;
		private FieldSelectControl fscRegCertOrgan;
		private FieldSelectControl fscDenominator;
		private FieldSelectControl fscCost;
		private FieldSelectControl fscAuctionOrderId;
		private FieldSelectControl fscDateProduction;
		private FieldSelectControl fscDocSum;
		private FieldSelectControl fscDocVatSum;
		private FieldSelectControl fscSupplierCode;
		private FieldSelectControl fscPayerCode;
		private FieldSelectControl fscDocSumVat;
		private FieldSelectControl fscRecipient;
		private FieldSelectControl fscRecipientCode;
		private FieldSelectControl fscPayer;
		private FieldSelectControl fscDocDate;
		private FieldSelectControl fscDocNumber;
		private FieldSelectControl fscSupplier;
		private FieldSelectControl fscFactura_Date;
		private FieldSelectControl fscFactura;
		private FieldSelectControl fscMCode;
		private FieldSelectControl fscLotNum;
		private FieldSelectControl fscGovernmentContract;
		private GroupBox groupBox5;
		private FieldSelectControl fscOrderNumber;
		private FieldSelectControl fscBuyerFIO;
		private FieldSelectControl fscBuyerPhone;
		private FieldSelectControl fscPayDate;
		private GroupBox groupBoxHead;
		private GroupBox groupBox6;
		private FieldSelectControl fscMarkIsKiz;
		private FieldSelectControl fscMarkGTIN;
		private GroupBox groupBox7;
		private FieldSelectControl fscMarkKizAcceptionType;
		private FieldSelectControl fscMarkKizCode;
		private FieldSelectControl fscProducerReleaseDate;
		private FieldSelectControl fscMarkKizCodeSup;
		private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl;
		private Label label5;
		private Panel panel2;
		private GroupBox groupBoxFile;
		private FieldSelectControl fscMarkDateEnterCirculation;
	}
}
