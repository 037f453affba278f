using System;
using System.Windows.Forms;
using ralraRex.Controls.NewControls;
using ralraRex.MetaData;
using TabOrder = ralraRex.MetaData.TabOrder;

namespace ralraRex.ImportRemains.Client
{
	partial class FrmImportRemainsItem
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel ralraRexLabel3;
        [TabOrder.ControlName("Текст 'Количество'")]
        private CommonEx.Controls.ralraRexNumericBox neQty;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblQty;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel ralraRexLabel7;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblReestrPrice;
        [TabOrder.ControlName("Текст 'Цена реестра'", false)]
        private CommonEx.Controls.ralraRexNumericBox teReestrPrice;
        private ralraRexLabel lblProducerPrice;
        [TabOrder.ControlName("Текст 'Цена производителя'")]
        private CommonEx.Controls.ralraRexNumericBox neProducerPrice;
        private ralraRexLabel lblContractorAdprice;
        [TabOrder.ControlName("Текст 'Наценка поставщика'")]
        private CommonEx.Controls.ralraRexNumericBox neSupplierAdprice;
        private ralraRexLabel lblContractorPrice;
        [TabOrder.ControlName("Текст 'Цена поставщика'")]
        private CommonEx.Controls.ralraRexNumericBox neSupplierPrice;
        private ralraRexLabel ralraRexLabel14;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblContractorVatSum;
        [TabOrder.ControlName("Текст 'Сумма НДС поставщика'")]
        private CommonEx.Controls.ralraRexNumericBox neSupplierVatSum;
        [TabOrder.ControlName("Текст 'Наценка розничная'")]
        private CommonEx.Controls.ralraRexNumericBox neRetailAdprice;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblAdprice;
        [TabOrder.ControlName("Текст 'Цена розничная с НДС'")]
        private CommonEx.Controls.ralraRexNumericBox neRetailPriceVat;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblRetailPriceWithVat;
        [TabOrder.ControlName("Гр. панель 'Расчет розничной цены'")]
        private GroupBox groupBox2;
        private ralraRexLabel lblVATSum;
        [TabOrder.ControlName("Кнопка 'Серии'")]
        private ralraRexButton bSeries;
        [TabOrder.ControlName("", false)]
        private ToolTip ttRealValue;
        [TabOrder.ControlName("Текст 'Наценка розн. окр.'", false)]
        private CommonEx.Controls.ralraRexNumericBox neRetailRoundAdprice;
        [TabOrder.ControlName("Кнопка 'Выбор товара'")]
        private Button btnGoods;
        [TabOrder.ControlName("", false)]
        private Label lblGoods;
        [TabOrder.ControlName("", false)]
        private Label lblRetailVatSum;
        [TabOrder.ControlName("", false)]
        private Label lblContractorVatPerUnit;
        [TabOrder.ControlName("Текст 'Цена поставщика с НДС'")]
        private CommonEx.Controls.ralraRexNumericBox neSupplierPriceVat;
        [TabOrder.ControlName("Текст 'Сумма поставщика с НДС'")]
        private CommonEx.Controls.ralraRexNumericBox neSupplierSumVat;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblContractorSumWithVat;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblContractorPriceWithVat;
        [TabOrder.ControlName("Текст 'НДС поставщика на единицу'")]
        private CommonEx.Controls.ralraRexNumericBox neSupplierVatPerUnit;
        [TabOrder.ControlName("Текст 'Сумма НДС розн.'")]
        private CommonEx.Controls.ralraRexNumericBox neRetailVatSum;
        [TabOrder.ControlName("Кнопка 'Предыдущий.'")]
        private Button bPrev;
        [TabOrder.ControlName("Кнопка 'Следующий'")]
        private Button bNext;
        [TabOrder.ControlName("Кнопка 'OK'")]
        private Button bOK;
        [TabOrder.ControlName("Кнопка 'Отмена'")]
        private Button bCancel;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblSum;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel lblContractorSum;
        [TabOrder.ControlName("Гр. панель", false)]
        private GroupBox groupBox3;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel ralraRexLabel1;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel ralraRexLabel2;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel ralraRexLabel6;
        [TabOrder.ControlName("Текст 'Сумма поставщика'", false)]
        private CommonEx.Controls.ralraRexNumericBox teSupplierSum;
        [TabOrder.ControlName("Текст 'Сумма НДС поставщика'", false)]
        private CommonEx.Controls.ralraRexNumericBox teSupplierVatSum;
        [TabOrder.ControlName("Текст 'Сумма поставщика с НДС'", false)]
        private CommonEx.Controls.ralraRexNumericBox teSupplierSumVat;
        [TabOrder.ControlName("Текст 'Сумма розн.'", false)]
        private CommonEx.Controls.ralraRexNumericBox teRetailSum;
        [TabOrder.ControlName("Текст 'Сумма НДС розн.'", false)]
        private CommonEx.Controls.ralraRexNumericBox teRetailVatSum;
        [TabOrder.ControlName("Текст 'Сумма розн. с НДС'", false)]
        private CommonEx.Controls.ralraRexNumericBox teRetailSumVat;
		[TabOrder.ControlName("", false)]
		private Label label5;
		[TabOrder.ControlName("Текст 'Присвоение ШК товару'")]
	    private Dictionary.Client.Controls.ralraRexBarCodeGoodsSelectTextBox tbBarCodeSelect;
		[TabOrder.ControlName("Выбор 'Место хранения'")]
		private Dictionary.Client.StorePlace.ucStorePlaceView storePlaceSelect;
        [TabOrder.ControlName("", false)]
        private ralraRexLabel ralraRexLabel8;
        [TabOrder.ControlName("Кнопка 'Задать региональный сертификат'", false)]
        private ralraRexButton bRegCert;
        private TabPage tabPage1;
        [TabOrder.ControlName("Сопроводительные документы", false)]
        private GroupBox gbDocs;
        [TabOrder.ControlName("Номер счет-фактуры", false)]
        private ralraRexTextEdit tbIncomingBill;
        [TabOrder.ControlName("Номер приходной накладной", false)]
        private ralraRexTextEdit tbIncomingDocNumber;
        [TabOrder.ControlName("", false)]
        private System.Windows.Forms.Label labelIncomingBill;
        [TabOrder.ControlName("", false)]
        private System.Windows.Forms.Label labelIncomingDoc;
        [TabOrder.ControlName("Дата приходной накладной", false)]
        private ralraRexDateTimePicker dtpIncomingDocDate;
        [TabOrder.ControlName("Дата счет-фактуры", false)]
        private ralraRexDateTimePicker dtpIncomingBillDate;
        [TabOrder.ControlName("", false)]
        private GroupBox groupBox1;
        [TabOrder.ControlName("Поставщик")]
        private Dictionary.Client.DictionaryControl.ucContractorSelect ucContractorSelect1;
        [TabOrder.ControlName("", false)]
        private System.Windows.Forms.Label label1;
        [TabOrder.ControlName("", false)]
        private GroupBox groupBox4;
        [TabOrder.ControlName("Выбор единицы измерения")]
        private Dictionary.Client.ScalingRatio.ucScalingRatioSelect cmbUnit;
        [TabOrder.ControlName("НДС поставщика")]
        private Dictionary.Client.DictionaryControl.ucTaxTypeSelect cmbSupplierVat;
        [TabOrder.ControlName("", false)]
        private ImageList imageList1;
        [TabOrder.ControlName("Контракт/Договор")]
        private Contracts.Client.ucContract ucContract;
        private Label label2;
        private ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox tbGTD;
        private ralraRex.Dictionary.Client.StorePlace.New.StorePlaceSelect storePlaceSelectNew;
        private Label label3;
        private Label label4;
        private ralraRex.Contracts.Client.GosContract.Client.ucGosContractService ucGoscontractForService;
        private ralraRex.Contracts.Client.GosContract.Client.ucGosContract ucGoscontractForSupply;
        private CheckBox chbAllowKizEntry;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
            _registerPriceSelectBehavior.Dispose();
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportRemainsItem));
			ralraRex.Client.Core.Controls.SKValusIndicatorEmpty sKValusIndicatorEmpty1 = new ralraRex.Client.Core.Controls.SKValusIndicatorEmpty();
			groupBox2 = new System.Windows.Forms.GroupBox();
			this.neSupplierPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neSupplierSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.lblContractorSumWithVat = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.neSupplierVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.lblContractorVatSum = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.lblContractorPriceWithVat = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.neSupplierVatPerUnit = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.lblContractorVatPerUnit = new System.Windows.Forms.Label();
			this.neRetailRoundAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neSupplierPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.lblContractorPrice = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.lblAdprice = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.neRetailAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.lblRetailPriceWithVat = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.neRetailPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.ttRealValue = new System.Windows.Forms.ToolTip(this.components);
			this.bPrev = new System.Windows.Forms.Button();
			this.bNext = new System.Windows.Forms.Button();
			this.btnGoods = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lblGoods = new System.Windows.Forms.Label();
			this.lblRetailVatSum = new System.Windows.Forms.Label();
			this.bOK = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.ralraRexLabel8 = new ralraRexLabel(this.components);
			this.teRetailSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teRetailVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teRetailSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teSupplierSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teSupplierVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.teSupplierSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.ralraRexLabel1 = new ralraRexLabel(this.components);
			this.ralraRexLabel2 = new ralraRexLabel(this.components);
			this.ralraRexLabel6 = new ralraRexLabel(this.components);
			this.lblContractorSum = new ralraRexLabel(this.components);
			this.lblSum = new ralraRexLabel(this.components);
			this.neRetailVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.neSupplierAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.lblContractorAdprice = new ralraRexLabel(this.components);
			this.neProducerPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.lblProducerPrice = new ralraRexLabel(this.components);
			this.lblQty = new ralraRexLabel(this.components);
			this.lblVATSum = new ralraRexLabel(this.components);
			this.ralraRexLabel14 = new ralraRexLabel(this.components);
			this.neQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.bSeries = new ralraRexButton(this.components);
			this.lblReestrPrice = new ralraRexLabel(this.components);
			this.teReestrPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
			this.ralraRexLabel7 = new ralraRexLabel(this.components);
			this.ralraRexLabel3 = new ralraRexLabel(this.components);
			this.bRegCert = new ralraRexButton(this.components);
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.gbDocs = new System.Windows.Forms.GroupBox();
			this.tbIncomingBill = new ralraRexTextEdit(this.components);
			this.tbIncomingDocNumber = new ralraRexTextEdit(this.components);
			this.labelIncomingBill = new System.Windows.Forms.Label();
			this.labelIncomingDoc = new System.Windows.Forms.Label();
			this.dtpIncomingDocDate = new ralraRexDateTimePicker();
			this.dtpIncomingBillDate = new ralraRexDateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cmbUnit = new ralraRex.Dictionary.Client.ScalingRatio.ucScalingRatioSelect();
			this.cmbSupplierVat = new ralraRex.Dictionary.Client.DictionaryControl.ucTaxTypeSelect();
			this.ucContractorSelect1 = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
			this.storePlaceSelect = new ralraRex.Dictionary.Client.StorePlace.ucStorePlaceView();
			this.tbBarCodeSelect = new Dictionary.Client.Controls.ralraRexBarCodeGoodsSelectTextBox();
			this.ucContract = new ralraRex.Contracts.Client.ucContract();
			this.label2 = new System.Windows.Forms.Label();
			this.tbGTD = new ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox();
			this.storePlaceSelectNew = new ralraRex.Dictionary.Client.StorePlace.New.StorePlaceSelect();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.ucGoscontractForService = new ralraRex.Contracts.Client.GosContract.Client.ucGosContractService();
			this.ucGoscontractForSupply = new ralraRex.Contracts.Client.GosContract.Client.ucGosContract();
			this.chbAllowKizEntry = new System.Windows.Forms.CheckBox();
			groupBox2.SuspendLayout();
			this.gbDocs.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.neSupplierPriceVat);
			groupBox2.Controls.Add(this.neSupplierSumVat);
			groupBox2.Controls.Add(this.lblContractorSumWithVat);
			groupBox2.Controls.Add(this.neSupplierVatSum);
			groupBox2.Controls.Add(this.lblContractorVatSum);
			groupBox2.Controls.Add(this.lblContractorPriceWithVat);
			groupBox2.Controls.Add(this.neSupplierVatPerUnit);
			groupBox2.Controls.Add(this.lblContractorVatPerUnit);
			groupBox2.Controls.Add(this.neRetailRoundAdprice);
			groupBox2.Controls.Add(this.neSupplierPrice);
			groupBox2.Controls.Add(this.lblContractorPrice);
			groupBox2.Controls.Add(this.lblAdprice);
			groupBox2.Controls.Add(this.neRetailAdprice);
			groupBox2.Controls.Add(this.lblRetailPriceWithVat);
			groupBox2.Controls.Add(this.neRetailPriceVat);
			groupBox2.Location = new System.Drawing.Point(7, 194);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(722, 61);
			groupBox2.TabIndex = 23;
			groupBox2.TabStop = false;
			groupBox2.Text = "Расчет отпускной цены";
			// 
			// neSupplierPriceVat
			// 
			this.neSupplierPriceVat.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierPriceVat.DecimalPlaces = 4;
			this.neSupplierPriceVat.DecimalSeparator = ',';
			this.neSupplierPriceVat.Location = new System.Drawing.Point(198, 32);
			this.neSupplierPriceVat.MaxLength = 18;
			this.neSupplierPriceVat.Name = "neSupplierPriceVat";
			this.neSupplierPriceVat.Nullable = false;
			this.neSupplierPriceVat.Positive = true;
			this.neSupplierPriceVat.Size = new System.Drawing.Size(98, 20);
			this.neSupplierPriceVat.TabIndex = 9;
			this.neSupplierPriceVat.Text = "0,0000";
			this.neSupplierPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierPriceVat.ThousandSeparator = ' ';
			this.neSupplierPriceVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neSupplierPriceVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			this.neSupplierPriceVat.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neSupplierPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neSupplierPriceVat.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // neSupplierSumVat
            // 
            this.neSupplierSumVat.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierSumVat.DecimalPlaces = 2;
			this.neSupplierSumVat.DecimalSeparator = ',';
			this.neSupplierSumVat.Location = new System.Drawing.Point(384, 32);
			this.neSupplierSumVat.MaxLength = 16;
			this.neSupplierSumVat.Name = "neSupplierSumVat";
			this.neSupplierSumVat.Nullable = false;
			this.neSupplierSumVat.Positive = true;
			this.neSupplierSumVat.Size = new System.Drawing.Size(76, 20);
			this.neSupplierSumVat.TabIndex = 11;
			this.neSupplierSumVat.TabStop = false;
			this.neSupplierSumVat.Text = "0,00";
			this.neSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierSumVat.ThousandSeparator = ' ';
			this.neSupplierSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neSupplierSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.neSupplierSumVat.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neSupplierSumVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neSupplierSumVat.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // lblContractorSumWithVat
            // 
            this.lblContractorSumWithVat.AutoSize = true;
			this.lblContractorSumWithVat.Location = new System.Drawing.Point(384, 16);
			this.lblContractorSumWithVat.Name = "lblContractorSumWithVat";
			this.lblContractorSumWithVat.Size = new System.Drawing.Size(80, 13);
			this.lblContractorSumWithVat.TabIndex = 4;
			this.lblContractorSumWithVat.Text = "Сумма с НДС:";
            // 
            // neSupplierVatSum
            // 
            this.neSupplierVatSum.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierVatSum.DecimalPlaces = 2;
			this.neSupplierVatSum.DecimalSeparator = ',';
			this.neSupplierVatSum.Location = new System.Drawing.Point(302, 32);
			this.neSupplierVatSum.MaxLength = 16;
			this.neSupplierVatSum.Name = "neSupplierVatSum";
			this.neSupplierVatSum.Nullable = false;
			this.neSupplierVatSum.Positive = true;
			this.neSupplierVatSum.Size = new System.Drawing.Size(76, 20);
			this.neSupplierVatSum.TabIndex = 10;
			this.neSupplierVatSum.TabStop = false;
			this.neSupplierVatSum.Text = "0,00";
			this.neSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierVatSum.ThousandSeparator = ' ';
			this.neSupplierVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neSupplierVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.neSupplierVatSum.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neSupplierVatSum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neSupplierVatSum.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // lblContractorVatSum
            // 
            this.lblContractorVatSum.AutoSize = true;
			this.lblContractorVatSum.Location = new System.Drawing.Point(302, 16);
			this.lblContractorVatSum.Name = "lblContractorVatSum";
			this.lblContractorVatSum.Size = new System.Drawing.Size(71, 13);
			this.lblContractorVatSum.TabIndex = 3;
			this.lblContractorVatSum.Text = "Сумма НДС:";
            // 
            // lblContractorPriceWithVat
            // 
            this.lblContractorPriceWithVat.AutoSize = true;
			this.lblContractorPriceWithVat.Location = new System.Drawing.Point(198, 16);
			this.lblContractorPriceWithVat.Name = "lblContractorPriceWithVat";
			this.lblContractorPriceWithVat.Size = new System.Drawing.Size(101, 13);
			this.lblContractorPriceWithVat.TabIndex = 2;
			this.lblContractorPriceWithVat.Text = "Цена пост. с НДС:";
            // 
            // neSupplierVatPerUnit
            // 
            this.neSupplierVatPerUnit.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierVatPerUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierVatPerUnit.DecimalPlaces = 4;
			this.neSupplierVatPerUnit.DecimalSeparator = ',';
			this.neSupplierVatPerUnit.Location = new System.Drawing.Point(113, 32);
			this.neSupplierVatPerUnit.MaxLength = 18;
			this.neSupplierVatPerUnit.Name = "neSupplierVatPerUnit";
			this.neSupplierVatPerUnit.Nullable = false;
			this.neSupplierVatPerUnit.Positive = true;
			this.neSupplierVatPerUnit.Size = new System.Drawing.Size(79, 20);
			this.neSupplierVatPerUnit.TabIndex = 8;
			this.neSupplierVatPerUnit.TabStop = false;
			this.neSupplierVatPerUnit.Text = "0,0000";
			this.neSupplierVatPerUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierVatPerUnit.ThousandSeparator = ' ';
			this.neSupplierVatPerUnit.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neSupplierVatPerUnit.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			this.neSupplierVatPerUnit.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neSupplierVatPerUnit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neSupplierVatPerUnit.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // lblContractorVatPerUnit
            // 
            this.lblContractorVatPerUnit.AutoSize = true;
			this.lblContractorVatPerUnit.Location = new System.Drawing.Point(113, 16);
			this.lblContractorVatPerUnit.Name = "lblContractorVatPerUnit";
			this.lblContractorVatPerUnit.Size = new System.Drawing.Size(63, 13);
			this.lblContractorVatPerUnit.TabIndex = 1;
			this.lblContractorVatPerUnit.Text = "НДС пост.:";
			this.lblContractorVatPerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // neRetailRoundAdprice
            // 
            this.neRetailRoundAdprice.BackColor = System.Drawing.SystemColors.Window;
			this.neRetailRoundAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neRetailRoundAdprice.DecimalPlaces = 2;
			this.neRetailRoundAdprice.DecimalSeparator = ',';
			this.neRetailRoundAdprice.Enabled = false;
			this.neRetailRoundAdprice.Location = new System.Drawing.Point(554, 32);
			this.neRetailRoundAdprice.MaxLength = 16;
			this.neRetailRoundAdprice.Name = "neRetailRoundAdprice";
			this.neRetailRoundAdprice.Nullable = false;
			this.neRetailRoundAdprice.Positive = true;
			this.neRetailRoundAdprice.Size = new System.Drawing.Size(53, 20);
			this.neRetailRoundAdprice.TabIndex = 13;
			this.neRetailRoundAdprice.TabStop = false;
			this.neRetailRoundAdprice.Text = "0,00";
			this.neRetailRoundAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neRetailRoundAdprice.ThousandSeparator = ' ';
			this.neRetailRoundAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neRetailRoundAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.neRetailRoundAdprice.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neRetailRoundAdprice.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // neSupplierPrice
            // 
            this.neSupplierPrice.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierPrice.DecimalPlaces = 4;
			this.neSupplierPrice.DecimalSeparator = ',';
			this.neSupplierPrice.Location = new System.Drawing.Point(8, 32);
			this.neSupplierPrice.MaxLength = 18;
			this.neSupplierPrice.Name = "neSupplierPrice";
			this.neSupplierPrice.Nullable = false;
			this.neSupplierPrice.Positive = true;
			this.neSupplierPrice.Size = new System.Drawing.Size(99, 20);
			this.neSupplierPrice.TabIndex = 7;
			this.neSupplierPrice.Text = "0,0000";
			this.neSupplierPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierPrice.ThousandSeparator = ' ';
			this.neSupplierPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neSupplierPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            262144});
			this.neSupplierPrice.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neSupplierPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neSupplierPrice.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // lblContractorPrice
            // 
            this.lblContractorPrice.AutoSize = true;
			this.lblContractorPrice.Location = new System.Drawing.Point(8, 16);
			this.lblContractorPrice.Name = "lblContractorPrice";
			this.lblContractorPrice.Size = new System.Drawing.Size(101, 13);
			this.lblContractorPrice.TabIndex = 0;
			this.lblContractorPrice.Text = "Цена поставщика:";
            // 
            // lblAdprice
            // 
            this.lblAdprice.AutoSize = true;
			this.lblAdprice.Location = new System.Drawing.Point(480, 16);
			this.lblAdprice.Name = "lblAdprice";
			this.lblAdprice.Size = new System.Drawing.Size(68, 13);
			this.lblAdprice.TabIndex = 5;
			this.lblAdprice.Text = "Наценка, %:";
            // 
            // neRetailAdprice
            // 
            this.neRetailAdprice.BackColor = System.Drawing.SystemColors.Window;
			this.neRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neRetailAdprice.DecimalPlaces = 2;
			this.neRetailAdprice.DecimalSeparator = ',';
			this.neRetailAdprice.Location = new System.Drawing.Point(480, 32);
			this.neRetailAdprice.MaxLength = 16;
			this.neRetailAdprice.Name = "neRetailAdprice";
			this.neRetailAdprice.Nullable = false;
			this.neRetailAdprice.Positive = true;
			this.neRetailAdprice.Size = new System.Drawing.Size(68, 20);
			this.neRetailAdprice.TabIndex = 12;
			this.neRetailAdprice.Text = "0,00";
			this.neRetailAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neRetailAdprice.ThousandSeparator = ' ';
			this.neRetailAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neRetailAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.neRetailAdprice.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neRetailAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neRetailAdprice.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // lblRetailPriceWithVat
            // 
            this.lblRetailPriceWithVat.AutoSize = true;
			this.lblRetailPriceWithVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblRetailPriceWithVat.Location = new System.Drawing.Point(613, 16);
			this.lblRetailPriceWithVat.Name = "lblRetailPriceWithVat";
			this.lblRetailPriceWithVat.Size = new System.Drawing.Size(106, 13);
			this.lblRetailPriceWithVat.TabIndex = 6;
			this.lblRetailPriceWithVat.Text = "Цена отпускная:";
            // 
            // neRetailPriceVat
            // 
            this.neRetailPriceVat.BackColor = System.Drawing.SystemColors.Window;
			this.neRetailPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neRetailPriceVat.DecimalPlaces = 2;
			this.neRetailPriceVat.DecimalSeparator = ',';
			this.neRetailPriceVat.Location = new System.Drawing.Point(613, 32);
			this.neRetailPriceVat.MaxLength = 16;
			this.neRetailPriceVat.Name = "neRetailPriceVat";
			this.neRetailPriceVat.Nullable = false;
			this.neRetailPriceVat.Positive = true;
			this.neRetailPriceVat.Size = new System.Drawing.Size(102, 20);
			this.neRetailPriceVat.TabIndex = 14;
			this.neRetailPriceVat.Text = "0,00";
			this.neRetailPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neRetailPriceVat.ThousandSeparator = ' ';
			this.neRetailPriceVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neRetailPriceVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.neRetailPriceVat.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neRetailPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neRetailPriceVat.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // bPrev
            // 
            this.bPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bPrev.Enabled = false;
			this.bPrev.Location = new System.Drawing.Point(372, 400);
			this.bPrev.Name = "bPrev";
			this.bPrev.Size = new System.Drawing.Size(85, 23);
			this.bPrev.TabIndex = 40;
			this.bPrev.TabStop = false;
			this.bPrev.Text = "Предыдущий";
			this.ttRealValue.SetToolTip(this.bPrev, "Ctrl+Влево");
			this.bPrev.UseVisualStyleBackColor = true;
			this.bPrev.Visible = false;
            // 
            // bNext
            // 
            this.bNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bNext.Enabled = false;
			this.bNext.Location = new System.Drawing.Point(463, 400);
			this.bNext.Name = "bNext";
			this.bNext.Size = new System.Drawing.Size(87, 23);
			this.bNext.TabIndex = 41;
			this.bNext.TabStop = false;
			this.bNext.Text = "Следующий";
			this.ttRealValue.SetToolTip(this.bNext, "Ctrl+Вправо");
			this.bNext.UseVisualStyleBackColor = true;
			this.bNext.Visible = false;
            // 
            // btnGoods
            // 
            this.btnGoods.ImageIndex = 0;
			this.btnGoods.ImageList = this.imageList1;
			this.btnGoods.Location = new System.Drawing.Point(483, 5);
			this.btnGoods.Name = "btnGoods";
			this.btnGoods.Size = new System.Drawing.Size(29, 23);
			this.btnGoods.TabIndex = 1;
			this.btnGoods.TabStop = false;
			this.ttRealValue.SetToolTip(this.btnGoods, "Выбрать товар(F4)");
			this.btnGoods.UseVisualStyleBackColor = true;
			this.btnGoods.Click += new System.EventHandler(this.btnGoods_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "p6-lbo.ico");
            // 
            // lblGoods
            // 
            this.lblGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblGoods.Location = new System.Drawing.Point(3, 4);
			this.lblGoods.Name = "lblGoods";
			this.lblGoods.Size = new System.Drawing.Size(474, 52);
			this.lblGoods.TabIndex = 0;
			this.lblGoods.Text = "Анальгин фторурацил 50 мг №28 (Нижфарм)";
            // 
            // lblRetailVatSum
            // 
            this.lblRetailVatSum.AutoSize = true;
			this.lblRetailVatSum.Location = new System.Drawing.Point(463, 158);
			this.lblRetailVatSum.Name = "lblRetailVatSum";
			this.lblRetailVatSum.Size = new System.Drawing.Size(64, 13);
			this.lblRetailVatSum.TabIndex = 15;
			this.lblRetailVatSum.Text = "НДС розн.:";
			this.lblRetailVatSum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bOK.Location = new System.Drawing.Point(563, 400);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(87, 23);
			this.bOK.TabIndex = 42;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(656, 400);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 43;
			this.bCancel.Text = "Отмена";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(7, 147);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(722, 10);
			this.groupBox3.TabIndex = 12;
			this.groupBox3.TabStop = false;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(282, 380);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(32, 13);
			this.label5.TabIndex = 38;
			this.label5.Text = "ГТД:";
            // 
            // ralraRexLabel8
            // 
            this.ralraRexLabel8.AutoSize = true;
			this.ralraRexLabel8.Location = new System.Drawing.Point(217, 157);
			this.ralraRexLabel8.Name = "ralraRexLabel8";
			this.ralraRexLabel8.Size = new System.Drawing.Size(89, 13);
			this.ralraRexLabel8.TabIndex = 48;
			this.ralraRexLabel8.Text = "Место хранения";
            // 
            // teRetailSumVat
            // 
            this.teRetailSumVat.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teRetailSumVat.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teRetailSumVat.DecimalPlaces = 2;
			this.teRetailSumVat.DecimalSeparator = '-';
			this.teRetailSumVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.teRetailSumVat.ForeColor = System.Drawing.Color.DarkGreen;
			this.teRetailSumVat.Location = new System.Drawing.Point(621, 274);
			this.teRetailSumVat.MaxLength = 18;
			this.teRetailSumVat.Name = "teRetailSumVat";
			this.teRetailSumVat.Nullable = false;
			this.teRetailSumVat.Positive = true;
			this.teRetailSumVat.ReadOnly = true;
			this.teRetailSumVat.Size = new System.Drawing.Size(98, 13);
			this.teRetailSumVat.TabIndex = 36;
			this.teRetailSumVat.TabStop = false;
			this.teRetailSumVat.Text = "0-00";
			this.teRetailSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teRetailSumVat.ThousandSeparator = ' ';
			this.teRetailSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.teRetailSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // teRetailVatSum
            // 
            this.teRetailVatSum.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teRetailVatSum.DecimalPlaces = 2;
			this.teRetailVatSum.DecimalSeparator = '-';
			this.teRetailVatSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.teRetailVatSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.teRetailVatSum.Location = new System.Drawing.Point(520, 274);
			this.teRetailVatSum.MaxLength = 18;
			this.teRetailVatSum.Name = "teRetailVatSum";
			this.teRetailVatSum.Nullable = false;
			this.teRetailVatSum.Positive = true;
			this.teRetailVatSum.ReadOnly = true;
			this.teRetailVatSum.Size = new System.Drawing.Size(57, 13);
			this.teRetailVatSum.TabIndex = 35;
			this.teRetailVatSum.TabStop = false;
			this.teRetailVatSum.Text = "0-00";
			this.teRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teRetailVatSum.ThousandSeparator = ' ';
			this.teRetailVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.teRetailVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // teRetailSum
            // 
            this.teRetailSum.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teRetailSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teRetailSum.DecimalPlaces = 2;
			this.teRetailSum.DecimalSeparator = '-';
			this.teRetailSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.teRetailSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.teRetailSum.Location = new System.Drawing.Point(369, 274);
			this.teRetailSum.MaxLength = 18;
			this.teRetailSum.Name = "teRetailSum";
			this.teRetailSum.Nullable = false;
			this.teRetailSum.Positive = true;
			this.teRetailSum.ReadOnly = true;
			this.teRetailSum.Size = new System.Drawing.Size(105, 13);
			this.teRetailSum.TabIndex = 34;
			this.teRetailSum.TabStop = false;
			this.teRetailSum.Text = "0-00";
			this.teRetailSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teRetailSum.ThousandSeparator = ' ';
			this.teRetailSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.teRetailSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // teSupplierSumVat
            // 
            this.teSupplierSumVat.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teSupplierSumVat.DecimalPlaces = 2;
			this.teSupplierSumVat.DecimalSeparator = '-';
			this.teSupplierSumVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.teSupplierSumVat.ForeColor = System.Drawing.Color.DarkGreen;
			this.teSupplierSumVat.Location = new System.Drawing.Point(224, 274);
			this.teSupplierSumVat.MaxLength = 18;
			this.teSupplierSumVat.Name = "teSupplierSumVat";
			this.teSupplierSumVat.Nullable = false;
			this.teSupplierSumVat.Positive = true;
			this.teSupplierSumVat.ReadOnly = true;
			this.teSupplierSumVat.Size = new System.Drawing.Size(93, 13);
			this.teSupplierSumVat.TabIndex = 33;
			this.teSupplierSumVat.TabStop = false;
			this.teSupplierSumVat.Text = "0-00";
			this.teSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teSupplierSumVat.ThousandSeparator = ' ';
			this.teSupplierSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.teSupplierSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // teSupplierVatSum
            // 
            this.teSupplierVatSum.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teSupplierVatSum.DecimalPlaces = 2;
			this.teSupplierVatSum.DecimalSeparator = '-';
			this.teSupplierVatSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.teSupplierVatSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.teSupplierVatSum.Location = new System.Drawing.Point(134, 274);
			this.teSupplierVatSum.MaxLength = 18;
			this.teSupplierVatSum.Name = "teSupplierVatSum";
			this.teSupplierVatSum.Nullable = false;
			this.teSupplierVatSum.Positive = true;
			this.teSupplierVatSum.ReadOnly = true;
			this.teSupplierVatSum.Size = new System.Drawing.Size(59, 13);
			this.teSupplierVatSum.TabIndex = 32;
			this.teSupplierVatSum.TabStop = false;
			this.teSupplierVatSum.Text = "0-00";
			this.teSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teSupplierVatSum.ThousandSeparator = ' ';
			this.teSupplierVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.teSupplierVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // teSupplierSum
            // 
            this.teSupplierSum.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.teSupplierSum.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.teSupplierSum.DecimalPlaces = 2;
			this.teSupplierSum.DecimalSeparator = '-';
			this.teSupplierSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.teSupplierSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.teSupplierSum.Location = new System.Drawing.Point(17, 274);
			this.teSupplierSum.MaxLength = 18;
			this.teSupplierSum.Name = "teSupplierSum";
			this.teSupplierSum.Nullable = false;
			this.teSupplierSum.Positive = true;
			this.teSupplierSum.ReadOnly = true;
			this.teSupplierSum.Size = new System.Drawing.Size(99, 13);
			this.teSupplierSum.TabIndex = 31;
			this.teSupplierSum.TabStop = false;
			this.teSupplierSum.Text = "0-00";
			this.teSupplierSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teSupplierSum.ThousandSeparator = ' ';
			this.teSupplierSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.teSupplierSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.AutoSize = true;
			this.ralraRexLabel1.ForeColor = System.Drawing.Color.DarkGreen;
			this.ralraRexLabel1.Location = new System.Drawing.Point(369, 258);
			this.ralraRexLabel1.Name = "ralraRexLabel1";
			this.ralraRexLabel1.Size = new System.Drawing.Size(112, 13);
			this.ralraRexLabel1.TabIndex = 28;
			this.ralraRexLabel1.Text = "Сумма розн. б/НДС:";
            // 
            // ralraRexLabel2
            // 
            this.ralraRexLabel2.AutoSize = true;
			this.ralraRexLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.ralraRexLabel2.ForeColor = System.Drawing.Color.DarkGreen;
			this.ralraRexLabel2.Location = new System.Drawing.Point(621, 258);
			this.ralraRexLabel2.Name = "ralraRexLabel2";
			this.ralraRexLabel2.Size = new System.Drawing.Size(105, 13);
			this.ralraRexLabel2.TabIndex = 30;
			this.ralraRexLabel2.Text = "Всего на сумму:";
            // 
            // ralraRexLabel6
            // 
            this.ralraRexLabel6.AutoSize = true;
			this.ralraRexLabel6.ForeColor = System.Drawing.Color.DarkGreen;
			this.ralraRexLabel6.Location = new System.Drawing.Point(513, 258);
			this.ralraRexLabel6.Name = "ralraRexLabel6";
			this.ralraRexLabel6.Size = new System.Drawing.Size(71, 13);
			this.ralraRexLabel6.TabIndex = 29;
			this.ralraRexLabel6.Text = "Сумма НДС:";
            // 
            // lblContractorSum
            // 
            this.lblContractorSum.AutoSize = true;
			this.lblContractorSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.lblContractorSum.Location = new System.Drawing.Point(12, 258);
			this.lblContractorSum.Name = "lblContractorSum";
			this.lblContractorSum.Size = new System.Drawing.Size(111, 13);
			this.lblContractorSum.TabIndex = 25;
			this.lblContractorSum.Text = "Сумма пост. б/НДС:";
            // 
            // lblSum
            // 
            this.lblSum.AutoSize = true;
			this.lblSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.lblSum.Location = new System.Drawing.Point(219, 258);
			this.lblSum.Name = "lblSum";
			this.lblSum.Size = new System.Drawing.Size(105, 13);
			this.lblSum.TabIndex = 27;
			this.lblSum.Text = "Всего на сумму:";
            // 
            // neRetailVatSum
            // 
            this.neRetailVatSum.BackColor = System.Drawing.SystemColors.Window;
			this.neRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neRetailVatSum.DecimalPlaces = 2;
			this.neRetailVatSum.DecimalSeparator = ',';
			this.neRetailVatSum.Location = new System.Drawing.Point(466, 173);
			this.neRetailVatSum.MaxLength = 16;
			this.neRetailVatSum.Name = "neRetailVatSum";
			this.neRetailVatSum.Nullable = false;
			this.neRetailVatSum.Positive = true;
			this.neRetailVatSum.Size = new System.Drawing.Size(63, 20);
			this.neRetailVatSum.TabIndex = 20;
			this.neRetailVatSum.TabStop = false;
			this.neRetailVatSum.Text = "0,00";
			this.neRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neRetailVatSum.ThousandSeparator = ' ';
			this.neRetailVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neRetailVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.neRetailVatSum.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neRetailVatSum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neRetailVatSum.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // neSupplierAdprice
            // 
            this.neSupplierAdprice.BackColor = System.Drawing.SystemColors.Window;
			this.neSupplierAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neSupplierAdprice.DecimalPlaces = 2;
			this.neSupplierAdprice.DecimalSeparator = ',';
			this.neSupplierAdprice.Location = new System.Drawing.Point(114, 173);
			this.neSupplierAdprice.MaxLength = 16;
			this.neSupplierAdprice.Name = "neSupplierAdprice";
			this.neSupplierAdprice.Nullable = false;
			this.neSupplierAdprice.Positive = true;
			this.neSupplierAdprice.Size = new System.Drawing.Size(90, 20);
			this.neSupplierAdprice.TabIndex = 19;
			this.neSupplierAdprice.TabStop = false;
			this.neSupplierAdprice.Text = "0,00";
			this.neSupplierAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neSupplierAdprice.ThousandSeparator = ' ';
			this.neSupplierAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neSupplierAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.neSupplierAdprice.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neSupplierAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neSupplierAdprice.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // lblContractorAdprice
            // 
            this.lblContractorAdprice.AutoSize = true;
			this.lblContractorAdprice.Location = new System.Drawing.Point(111, 157);
			this.lblContractorAdprice.Name = "lblContractorAdprice";
			this.lblContractorAdprice.Size = new System.Drawing.Size(94, 13);
			this.lblContractorAdprice.TabIndex = 14;
			this.lblContractorAdprice.Text = "Опт. надбавка, %";
            // 
            // neProducerPrice
            // 
            this.neProducerPrice.BackColor = System.Drawing.SystemColors.Window;
			this.neProducerPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neProducerPrice.DecimalPlaces = 2;
			this.neProducerPrice.DecimalSeparator = ',';
			this.neProducerPrice.Location = new System.Drawing.Point(16, 173);
			this.neProducerPrice.MaxLength = 16;
			this.neProducerPrice.Name = "neProducerPrice";
			this.neProducerPrice.Nullable = false;
			this.neProducerPrice.Positive = true;
			this.neProducerPrice.Size = new System.Drawing.Size(96, 20);
			this.neProducerPrice.TabIndex = 18;
			this.neProducerPrice.TabStop = false;
			this.neProducerPrice.Text = "0,00";
			this.neProducerPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neProducerPrice.ThousandSeparator = ' ';
			this.neProducerPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neProducerPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.neProducerPrice.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neProducerPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neProducerPrice.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // lblProducerPrice
            // 
            this.lblProducerPrice.AutoSize = true;
			this.lblProducerPrice.Location = new System.Drawing.Point(13, 157);
			this.lblProducerPrice.Name = "lblProducerPrice";
			this.lblProducerPrice.Size = new System.Drawing.Size(81, 13);
			this.lblProducerPrice.TabIndex = 13;
			this.lblProducerPrice.Text = "Цена произ-ля";
            // 
            // lblQty
            // 
            this.lblQty.AutoSize = true;
			this.lblQty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblQty.Location = new System.Drawing.Point(526, 11);
			this.lblQty.Name = "lblQty";
			this.lblQty.Size = new System.Drawing.Size(51, 13);
			this.lblQty.TabIndex = 2;
			this.lblQty.Text = "Кол-во:";
            // 
            // lblVATSum
            // 
            this.lblVATSum.AutoSize = true;
			this.lblVATSum.ForeColor = System.Drawing.Color.DarkGreen;
			this.lblVATSum.Location = new System.Drawing.Point(129, 258);
			this.lblVATSum.Name = "lblVATSum";
			this.lblVATSum.Size = new System.Drawing.Size(71, 13);
			this.lblVATSum.TabIndex = 26;
			this.lblVATSum.Text = "Сумма НДС:";
            // 
            // ralraRexLabel14
            // 
            this.ralraRexLabel14.AutoSize = true;
			this.ralraRexLabel14.Location = new System.Drawing.Point(532, 157);
			this.ralraRexLabel14.Name = "ralraRexLabel14";
			this.ralraRexLabel14.Size = new System.Drawing.Size(84, 13);
			this.ralraRexLabel14.TabIndex = 16;
			this.ralraRexLabel14.Text = "Ставка НДС, %";
            // 
            // neQty
            // 
            this.neQty.BackColor = System.Drawing.SystemColors.Window;
			this.neQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.neQty.DecimalPlaces = 0;
			this.neQty.DecimalSeparator = ',';
			this.neQty.Location = new System.Drawing.Point(576, 7);
			this.neQty.MaxLength = 11;
			this.neQty.Name = "neQty";
			this.neQty.Nullable = false;
			this.neQty.Positive = true;
			this.neQty.Size = new System.Drawing.Size(107, 20);
			this.neQty.TabIndex = 3;
			this.neQty.Text = "0";
			this.neQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.neQty.ThousandSeparator = ' ';
			this.neQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.neQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.neQty.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.neQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.neQty.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // bSeries
            // 
            this.bSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bSeries.Location = new System.Drawing.Point(7, 374);
			this.bSeries.Name = "bSeries";
			this.bSeries.Size = new System.Drawing.Size(152, 24);
			this.bSeries.TabIndex = 37;
			this.bSeries.TabStop = false;
			this.bSeries.Text = "Серии и сертификаты";
			this.bSeries.UseCompatibleTextRendering = true;
			this.bSeries.Click += new System.EventHandler(this.bSeries_Click);
            // 
            // lblReestrPrice
            // 
            this.lblReestrPrice.AutoSize = true;
			this.lblReestrPrice.Location = new System.Drawing.Point(116, 130);
			this.lblReestrPrice.Name = "lblReestrPrice";
			this.lblReestrPrice.Size = new System.Drawing.Size(153, 13);
			this.lblReestrPrice.TabIndex = 8;
			this.lblReestrPrice.Text = "Предельная цена произв-ля:";
            // 
            // teReestrPrice
            // 
            this.teReestrPrice.DecimalPlaces = 2;
			this.teReestrPrice.DecimalSeparator = ',';
			this.teReestrPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.teReestrPrice.Location = new System.Drawing.Point(275, 127);
			this.teReestrPrice.MaxLength = 18;
			this.teReestrPrice.Name = "teReestrPrice";
			this.teReestrPrice.Nullable = false;
			this.teReestrPrice.Positive = true;
			this.teReestrPrice.Size = new System.Drawing.Size(105, 20);
			this.teReestrPrice.TabIndex = 9;
			this.teReestrPrice.Text = "0,00";
			this.teReestrPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.teReestrPrice.ThousandSeparator = ' ';
			this.teReestrPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numeric;
			this.teReestrPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.teReestrPrice.ValueChanged += new System.EventHandler(this.teReestrPrice_ValueChanged);
			this.teReestrPrice.Enter += new System.EventHandler(this.NumericBoxEnter);
			this.teReestrPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
			this.teReestrPrice.Validated += new System.EventHandler(this.NumericBoxValidated);
            // 
            // ralraRexLabel7
            // 
            this.ralraRexLabel7.AutoSize = true;
			this.ralraRexLabel7.Location = new System.Drawing.Point(455, 130);
			this.ralraRexLabel7.Name = "ralraRexLabel7";
			this.ralraRexLabel7.Size = new System.Drawing.Size(123, 13);
			this.ralraRexLabel7.TabIndex = 10;
			this.ralraRexLabel7.Text = "Внутренний штрих-код:";
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
			this.ralraRexLabel3.Location = new System.Drawing.Point(526, 43);
			this.ralraRexLabel3.Name = "ralraRexLabel3";
			this.ralraRexLabel3.Size = new System.Drawing.Size(52, 13);
			this.ralraRexLabel3.TabIndex = 4;
			this.ralraRexLabel3.Text = "Ед. изм.:";
            // 
            // bRegCert
            // 
            this.bRegCert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bRegCert.Location = new System.Drawing.Point(165, 374);
			this.bRegCert.Name = "bRegCert";
			this.bRegCert.Size = new System.Drawing.Size(112, 24);
			this.bRegCert.TabIndex = 49;
			this.bRegCert.TabStop = false;
			this.bRegCert.Text = "Рег. сертификаты";
			this.bRegCert.UseCompatibleTextRendering = true;
			this.bRegCert.Click += new System.EventHandler(this.bRegCert_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(716, 66);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gbDocs
            // 
            this.gbDocs.Controls.Add(this.tbIncomingBill);
			this.gbDocs.Controls.Add(this.tbIncomingDocNumber);
			this.gbDocs.Controls.Add(this.labelIncomingBill);
			this.gbDocs.Controls.Add(this.labelIncomingDoc);
			this.gbDocs.Controls.Add(this.dtpIncomingDocDate);
			this.gbDocs.Controls.Add(this.dtpIncomingBillDate);
			this.gbDocs.Location = new System.Drawing.Point(7, 293);
			this.gbDocs.Name = "gbDocs";
			this.gbDocs.Size = new System.Drawing.Size(454, 75);
			this.gbDocs.TabIndex = 50;
			this.gbDocs.TabStop = false;
			this.gbDocs.Text = "Сопроводительные документы";
            // 
            // tbIncomingBill
            // 
            this.tbIncomingBill.BackColor = System.Drawing.SystemColors.Window;
			this.tbIncomingBill.DataMember = null;
			this.tbIncomingBill.EnterMoveNextControl = true;
			this.tbIncomingBill.Location = new System.Drawing.Point(90, 47);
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
			this.tbIncomingDocNumber.Location = new System.Drawing.Point(90, 19);
			this.tbIncomingDocNumber.MaxLength = 40;
			this.tbIncomingDocNumber.Name = "tbIncomingDocNumber";
			this.tbIncomingDocNumber.NumericOnly = false;
			this.tbIncomingDocNumber.Size = new System.Drawing.Size(118, 20);
			this.tbIncomingDocNumber.TabIndex = 1;
			this.tbIncomingDocNumber.Value = "";
            // 
            // labelIncomingBill
            // 
            this.labelIncomingBill.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelIncomingBill.Location = new System.Drawing.Point(6, 50);
			this.labelIncomingBill.Name = "labelIncomingBill";
			this.labelIncomingBill.Size = new System.Drawing.Size(76, 16);
			this.labelIncomingBill.TabIndex = 3;
			this.labelIncomingBill.Text = "Cчет-фактура:";
            // 
            // labelIncomingDoc
            // 
            this.labelIncomingDoc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelIncomingDoc.Location = new System.Drawing.Point(6, 22);
			this.labelIncomingDoc.Name = "labelIncomingDoc";
			this.labelIncomingDoc.Size = new System.Drawing.Size(64, 16);
			this.labelIncomingDoc.TabIndex = 0;
			this.labelIncomingDoc.Text = "Накладная:";
            // 
            // dtpIncomingDocDate
            // 
            this.dtpIncomingDocDate.Checked = false;
			this.dtpIncomingDocDate.DataMember = null;
			this.dtpIncomingDocDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpIncomingDocDate.Location = new System.Drawing.Point(227, 19);
			this.dtpIncomingDocDate.Name = "dtpIncomingDocDate";
			this.dtpIncomingDocDate.ShowCheckBox = true;
			this.dtpIncomingDocDate.Size = new System.Drawing.Size(126, 20);
			this.dtpIncomingDocDate.TabIndex = 2;
			this.dtpIncomingDocDate.Value = null;
			this.dtpIncomingDocDate.ValueIsNull = true;
			this.dtpIncomingDocDate.ValueRequired = false;
            // 
            // dtpIncomingBillDate
            // 
            this.dtpIncomingBillDate.Checked = false;
			this.dtpIncomingBillDate.DataMember = null;
			this.dtpIncomingBillDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpIncomingBillDate.Location = new System.Drawing.Point(227, 46);
			this.dtpIncomingBillDate.Name = "dtpIncomingBillDate";
			this.dtpIncomingBillDate.ShowCheckBox = true;
			this.dtpIncomingBillDate.Size = new System.Drawing.Size(126, 20);
			this.dtpIncomingBillDate.TabIndex = 5;
			this.dtpIncomingBillDate.Value = null;
			this.dtpIncomingBillDate.ValueIsNull = true;
			this.dtpIncomingBillDate.ValueRequired = false;
			this.dtpIncomingBillDate.ValueChanged += new System.EventHandler(this.dtpIncomingBillDate_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(9, 62);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(722, 10);
			this.groupBox1.TabIndex = 51;
			this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 76);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 13);
			this.label1.TabIndex = 53;
			this.label1.Text = "Поставщик:";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(9, 116);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(722, 10);
			this.groupBox4.TabIndex = 51;
			this.groupBox4.TabStop = false;
            // 
            // cmbUnit
            // 
            this.cmbUnit.ClearTextOnValidatingIfValueIsEmpty = true;

			this.cmbUnit.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Both;
			this.cmbUnit.FocusAfterSelectEntity = true;
			this.cmbUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.cmbUnit.Location = new System.Drawing.Point(576, 38);
			this.cmbUnit.Name = "cmbUnit";
			this.cmbUnit.PluginMnemocode = "SCALING_RATIO";
			this.cmbUnit.SelectNextControlAfterSelectEntity = false;
			this.cmbUnit.Size = new System.Drawing.Size(155, 20);
			this.cmbUnit.TabIndex = 54;
			this.cmbUnit.UseEnterToOpenPlugin = true;
			this.cmbUnit.UseSpaceToOpenPlugin = true;
			this.cmbUnit.ValueChanged += new System.EventHandler(this.cmbUnit_ValueChanged);
            // 
            // cmbSupplierVat
            // 
            this.cmbSupplierVat.ClearTextOnValidatingIfValueIsEmpty = true;

			this.cmbSupplierVat.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Both;
			this.cmbSupplierVat.FocusAfterSelectEntity = true;
			this.cmbSupplierVat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.cmbSupplierVat.Location = new System.Drawing.Point(533, 173);
			this.cmbSupplierVat.Name = "cmbSupplierVat";
			this.cmbSupplierVat.PluginMnemocode = "TAX_TYPE";
			this.cmbSupplierVat.SelectNextControlAfterSelectEntity = false;
			this.cmbSupplierVat.Size = new System.Drawing.Size(98, 20);
			this.cmbSupplierVat.TabIndex = 54;
			this.cmbSupplierVat.UseEnterToOpenPlugin = true;
			this.cmbSupplierVat.UseSpaceToOpenPlugin = true;
            // 
            // ucContractorSelect1
            // 
            this.ucContractorSelect1.ContractDate = new System.DateTime(((long)(0)));
			this.ucContractorSelect1.ContractorName = "";
			this.ucContractorSelect1.ContractType = null;

			this.ucContractorSelect1.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Both;
			this.ucContractorSelect1.FocusAfterSelectEntity = true;
			this.ucContractorSelect1.IdContractor = ((long)(0));
			this.ucContractorSelect1.IdContractorGroup = ((long)(0));
			this.ucContractorSelect1.Location = new System.Drawing.Point(83, 73);
			this.ucContractorSelect1.Name = "ucContractorSelect1";
			this.ucContractorSelect1.Size = new System.Drawing.Size(384, 20);
			this.ucContractorSelect1.TabIndex = 52;
			this.ucContractorSelect1.UseEnterToOpenPlugin = true;
			this.ucContractorSelect1.UseSpaceToOpenPlugin = true;
			this.ucContractorSelect1.OnValueChanged += new System.EventHandler(this.ucContractorSelect1_OnValueChanged);
            // 
            // storePlaceSelect
            // 
            this.storePlaceSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.storePlaceSelect.Location = new System.Drawing.Point(216, 173);
			this.storePlaceSelect.Name = "storePlaceSelect";
			this.storePlaceSelect.ReadOnly = true;
			this.storePlaceSelect.Size = new System.Drawing.Size(243, 20);
			this.storePlaceSelect.TabIndex = 0;
			this.storePlaceSelect.TabStop = false;
            // 
            // tbBarCodeSelect
            // 
            this.tbBarCodeSelect.AutoValidating = false;

			this.tbBarCodeSelect.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.None;
			this.tbBarCodeSelect.DocumentId = null;
			this.tbBarCodeSelect.ExcludeGoodsNotForSale = false;
			this.tbBarCodeSelect.IdTable = null;
			this.tbBarCodeSelect.IsScanned = false;
			this.tbBarCodeSelect.KizSpecialValidation = false;
			this.tbBarCodeSelect.Location = new System.Drawing.Point(583, 127);
			this.tbBarCodeSelect.Name = "tbBarCodeSelect";
			this.tbBarCodeSelect.NoCheckLotRemains = false;
			this.tbBarCodeSelect.SendDataRecivedOnEnter = true;
			this.tbBarCodeSelect.Size = new System.Drawing.Size(133, 20);
			this.tbBarCodeSelect.SKValusIndicator = sKValusIndicatorEmpty1;
			this.tbBarCodeSelect.TabIndex = 44;

			this.tbBarCodeSelect.UseBarcodeValidation = false;
			this.tbBarCodeSelect.GoodsChanged += new System.EventHandler<ralraRex.Dictionary.Client.Controls.GoodsChangedEventArgs>(this.tbBarCodeSelect_OnGoodsChanged);
            // 
            // ucContract
            // 
            this.ucContract.ClearTextOnValidatingIfValueIsEmpty = true;
			this.ucContract.DocumentType = ralraRex.Contracts.Client.ContractsDocumentType.Incoming;

			this.ucContract.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Both;
			this.ucContract.FocusAfterSelectEntity = true;
			this.ucContract.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.ucContract.Location = new System.Drawing.Point(123, 99);
			this.ucContract.Name = "ucContract";
			this.ucContract.PluginMnemocode = "CONTRACTS";
			this.ucContract.SelectNextControlAfterSelectEntity = false;
			this.ucContract.Size = new System.Drawing.Size(344, 20);
			this.ucContract.TabIndex = 55;
			this.ucContract.UseEnterToOpenPlugin = true;
			this.ucContract.UseSpaceToOpenPlugin = true;
			this.ucContract.BeforePluginShow += new ralraRex.Contracts.Client.ContractsBeforePluginShowCancelEventHandler(this.ucContract_BeforePluginShow);
			this.ucContract.ValueChanged += new System.EventHandler(this.ucContract_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 102);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(105, 13);
			this.label2.TabIndex = 56;
			this.label2.Text = "Договор/контракт:";
            // 
            // tbGTD
            // 
            this.tbGTD.Location = new System.Drawing.Point(320, 377);
			this.tbGTD.Name = "tbGTD";
			this.tbGTD.Size = new System.Drawing.Size(166, 20);
			this.tbGTD.TabIndex = 145;
			this.tbGTD.Search += new ralraRex.MetaData.Client.Controls.CustomAutoComplete.SearchByKeyDelegate(this.OnSearchCert);
            // 
            // storePlaceSelectNew
            // 
            this.storePlaceSelectNew.ClearTextOnValidatingIfValueIsEmpty = true;

			this.storePlaceSelectNew.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Both;
			this.storePlaceSelectNew.FocusAfterSelectEntity = true;
			this.storePlaceSelectNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.storePlaceSelectNew.Location = new System.Drawing.Point(216, 174);
			this.storePlaceSelectNew.Name = "storePlaceSelectNew";
			this.storePlaceSelectNew.PluginMnemocode = "STORE_PLACE_NEW";
			this.storePlaceSelectNew.SelectNextControlAfterSelectEntity = false;
			this.storePlaceSelectNew.Size = new System.Drawing.Size(243, 20);
			this.storePlaceSelectNew.TabIndex = 20;
			this.storePlaceSelectNew.TabStop = false;
			this.storePlaceSelectNew.UseEnterToOpenPlugin = true;
			this.storePlaceSelectNew.UseSpaceToOpenPlugin = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(473, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(124, 13);
			this.label3.TabIndex = 146;
			this.label3.Text = "Госконтракт на услугу:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(473, 102);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(138, 13);
			this.label4.TabIndex = 147;
			this.label4.Text = "Госконтракт на поставку:";
            // 
            // ucGosContractForService
            // 
            this.ucGoscontractForService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucGoscontractForService.ClearTextOnValidatingIfValueIsEmpty = true;

			this.ucGoscontractForService.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Both;
			this.ucGoscontractForService.Enabled = false;
			this.ucGoscontractForService.FocusAfterSelectEntity = true;
			this.ucGoscontractForService.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.ucGoscontractForService.Location = new System.Drawing.Point(617, 73);
			this.ucGoscontractForService.Name = "ucGoscontractForService";
			this.ucGoscontractForService.PluginMnemocode = "GOS_CONTRACT_SERVICE";
			this.ucGoscontractForService.SelectNextControlAfterSelectEntity = false;
			this.ucGoscontractForService.Size = new System.Drawing.Size(114, 20);
			this.ucGoscontractForService.TabIndex = 153;
			this.ucGoscontractForService.UseEnterToOpenPlugin = true;
			this.ucGoscontractForService.UseSpaceToOpenPlugin = true;
			this.ucGoscontractForService.BeforePluginShow += new ralraRex.Contracts.Client.GosContract.Client.GosContractsServiceBeforePluginShowCancelEventHandler(this.ucGosContractForService_BeforePluginShow);
            // 
            // ucGoscontractForSupply
            // 
            this.ucGoscontractForSupply.ClearTextOnValidatingIfValueIsEmpty = true;

			this.ucGoscontractForSupply.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Both;
			this.ucGoscontractForSupply.FocusAfterSelectEntity = true;
			this.ucGoscontractForSupply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.ucGoscontractForSupply.Location = new System.Drawing.Point(617, 99);
			this.ucGoscontractForSupply.Name = "ucGoscontractForSupply";
			this.ucGoscontractForSupply.PluginMnemocode = "GOS_CONTRACT";
			this.ucGoscontractForSupply.SelectNextControlAfterSelectEntity = false;
			this.ucGoscontractForSupply.Size = new System.Drawing.Size(114, 20);
			this.ucGoscontractForSupply.TabIndex = 159;
			this.ucGoscontractForSupply.UseEnterToOpenPlugin = true;
			this.ucGoscontractForSupply.UseSpaceToOpenPlugin = true;
			this.ucGoscontractForSupply.BeforePluginShow += new ralraRex.Contracts.Client.GosContract.Client.GosContractsBeforePluginShowCancelEventHandler(this.ucGoscontractForSupply_BeforePluginShow);
			this.ucGoscontractForSupply.ValueChanged += new System.EventHandler(this.ucGoscontractForSupply_ValueChanged);
            // 
            // chbAllowKizEntry
            // 
            this.chbAllowKizEntry.AutoSize = true;
			this.chbAllowKizEntry.Location = new System.Drawing.Point(16, 129);
			this.chbAllowKizEntry.Name = "chbAllowKizEntry";
			this.chbAllowKizEntry.Size = new System.Drawing.Size(76, 17);
			this.chbAllowKizEntry.TabIndex = 160;
			this.chbAllowKizEntry.Text = "Ввод КИЗ";
			this.chbAllowKizEntry.UseVisualStyleBackColor = true;
            // 
            // FrmImportRemainsItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(734, 429);
			this.Controls.Add(this.chbAllowKizEntry);
			this.Controls.Add(this.ucGoscontractForSupply);
			this.Controls.Add(this.ucGoscontractForService);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.storePlaceSelectNew);
			this.Controls.Add(this.tbGTD);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbSupplierVat);
			this.Controls.Add(this.cmbUnit);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ucContractorSelect1);
			this.Controls.Add(this.ucContract);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbDocs);
			this.Controls.Add(this.bRegCert);
			this.Controls.Add(this.ralraRexLabel8);
			this.Controls.Add(this.storePlaceSelect);
			this.Controls.Add(this.tbBarCodeSelect);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.teRetailSumVat);
			this.Controls.Add(this.teRetailVatSum);
			this.Controls.Add(this.teRetailSum);
			this.Controls.Add(this.teSupplierSumVat);
			this.Controls.Add(this.teSupplierVatSum);
			this.Controls.Add(this.teSupplierSum);
			this.Controls.Add(this.ralraRexLabel1);
			this.Controls.Add(this.ralraRexLabel2);
			this.Controls.Add(this.ralraRexLabel6);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.lblContractorSum);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.lblSum);
			this.Controls.Add(this.bNext);
			this.Controls.Add(this.bPrev);
			this.Controls.Add(this.neRetailVatSum);
			this.Controls.Add(this.lblRetailVatSum);
			this.Controls.Add(this.lblGoods);
			this.Controls.Add(this.neSupplierAdprice);
			this.Controls.Add(this.lblContractorAdprice);
			this.Controls.Add(this.neProducerPrice);
			this.Controls.Add(this.lblProducerPrice);
			this.Controls.Add(this.btnGoods);
			this.Controls.Add(this.lblVATSum);
			this.Controls.Add(this.ralraRexLabel14);
			this.Controls.Add(this.neQty);
			this.Controls.Add(this.bSeries);
			this.Controls.Add(groupBox2);
			this.Controls.Add(this.lblReestrPrice);
			this.Controls.Add(this.teReestrPrice);
			this.Controls.Add(this.ralraRexLabel7);
			this.Controls.Add(this.ralraRexLabel3);
			this.Controls.Add(this.lblQty);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "FrmImportRemainsItem";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Строка ввода остатков";
			this.Load += new System.EventHandler(this.FrmImportRemainsItem_Load);
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			this.gbDocs.ResumeLayout(false);
			this.gbDocs.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
