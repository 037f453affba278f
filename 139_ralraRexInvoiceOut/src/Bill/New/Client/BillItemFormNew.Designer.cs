namespace ralraRex.InvoiceOut.Bill.New.Client
{
    partial class BillItemFormNew
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.nbRemain = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tbScaling = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.nbQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.nbRetailSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbRetailVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbSupplierVatSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbSupplierSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbRetailSumVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbSupplierSum = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbSupplier = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbBestBefore = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkImportant = new System.Windows.Forms.CheckBox();
            this.nbRegisterPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nbRetailPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbSupplierVatPerUnit = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbSupplierPriceVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbRealRetailAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbRetailAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbSupplierVat = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbSupplierPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.nbSupplierAdprice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.lGoods = new System.Windows.Forms.Label();
            this.nbProducerPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.tbSeries = new System.Windows.Forms.TextBox();
            this.gbContract = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.nbContractRemain = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label24 = new System.Windows.Forms.Label();
            this.nbContractQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label23 = new System.Windows.Forms.Label();
            this.nbContractMove = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label21 = new System.Windows.Forms.Label();
            this.nbContractPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.gbContract.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(516, -14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(4, 143);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // nbRemain
            // 
            this.nbRemain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRemain.DecimalPlaces = 2;
            this.nbRemain.DecimalSeparator = '.';
            this.nbRemain.Location = new System.Drawing.Point(523, 103);
            this.nbRemain.MaxLength = 18;
            this.nbRemain.Name = "nbRemain";
            this.nbRemain.Positive = true;
            this.nbRemain.ReadOnly = true;
            this.nbRemain.Size = new System.Drawing.Size(99, 20);
            this.nbRemain.TabIndex = 18;
            this.nbRemain.TabStop = false;
            this.nbRemain.Text = "0.00";
            this.nbRemain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRemain.ThousandSeparator = ' ';
            this.nbRemain.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRemain.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(520, 87);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(63, 13);
            this.label19.TabIndex = 17;
            this.label19.Text = "На складе:";
            // 
            // tbScaling
            // 
            this.tbScaling.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbScaling.Location = new System.Drawing.Point(523, 64);
            this.tbScaling.Name = "tbScaling";
            this.tbScaling.ReadOnly = true;
            this.tbScaling.Size = new System.Drawing.Size(99, 20);
            this.tbScaling.TabIndex = 5;
            this.tbScaling.TabStop = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(520, 48);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(112, 13);
            this.label20.TabIndex = 4;
            this.label20.Text = "Единица измерения:";
            // 
            // nbQty
            // 
            this.nbQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbQty.DecimalPlaces = 0;
            this.nbQty.DecimalSeparator = '.';
            this.nbQty.Location = new System.Drawing.Point(523, 25);
            this.nbQty.MaxLength = 18;
            this.nbQty.Name = "nbQty";
            this.nbQty.Positive = true;
            this.nbQty.Size = new System.Drawing.Size(99, 20);
            this.nbQty.TabIndex = 3;
            this.nbQty.Text = "0";
            this.nbQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbQty.ThousandSeparator = ' ';
            this.nbQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nbQty.Validated += new System.EventHandler(this.price_Validated);
            this.nbQty.Enter += new System.EventHandler(this.price_enter);
            this.nbQty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(520, 9);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(69, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "Количество:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(506, 9);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(110, 13);
            this.label17.TabIndex = 10;
            this.label17.Text = "Сумма розн. с НДС:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(405, 9);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(101, 13);
            this.label16.TabIndex = 8;
            this.label16.Text = "Сумма НДС розн.:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(321, 9);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(74, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "Сумма розн.:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(203, 9);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(109, 13);
            this.label14.TabIndex = 4;
            this.label14.Text = "Сумма пост. с НДС:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(100, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Сумма НДС пост.:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(0, 9);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(73, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Сумма пост.:";
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.Location = new System.Drawing.Point(557, 7);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.Location = new System.Drawing.Point(476, 7);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // nbRetailSum
            // 
            this.nbRetailSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRetailSum.DecimalPlaces = 2;
            this.nbRetailSum.DecimalSeparator = '.';
            this.nbRetailSum.Location = new System.Drawing.Point(324, 27);
            this.nbRetailSum.MaxLength = 18;
            this.nbRetailSum.Name = "nbRetailSum";
            this.nbRetailSum.Positive = true;
            this.nbRetailSum.ReadOnly = true;
            this.nbRetailSum.Size = new System.Drawing.Size(78, 20);
            this.nbRetailSum.TabIndex = 7;
            this.nbRetailSum.TabStop = false;
            this.nbRetailSum.Text = "0.00";
            this.nbRetailSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRetailSum.ThousandSeparator = ' ';
            this.nbRetailSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRetailSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbRetailVatSum
            // 
            this.nbRetailVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRetailVatSum.DecimalPlaces = 2;
            this.nbRetailVatSum.DecimalSeparator = '.';
            this.nbRetailVatSum.Location = new System.Drawing.Point(408, 27);
            this.nbRetailVatSum.MaxLength = 18;
            this.nbRetailVatSum.Name = "nbRetailVatSum";
            this.nbRetailVatSum.Positive = true;
            this.nbRetailVatSum.ReadOnly = true;
            this.nbRetailVatSum.Size = new System.Drawing.Size(95, 20);
            this.nbRetailVatSum.TabIndex = 9;
            this.nbRetailVatSum.TabStop = false;
            this.nbRetailVatSum.Text = "0.00";
            this.nbRetailVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRetailVatSum.ThousandSeparator = ' ';
            this.nbRetailVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRetailVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbSupplierVatSum
            // 
            this.nbSupplierVatSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierVatSum.DecimalPlaces = 2;
            this.nbSupplierVatSum.DecimalSeparator = '.';
            this.nbSupplierVatSum.Location = new System.Drawing.Point(103, 27);
            this.nbSupplierVatSum.MaxLength = 18;
            this.nbSupplierVatSum.Name = "nbSupplierVatSum";
            this.nbSupplierVatSum.Positive = true;
            this.nbSupplierVatSum.ReadOnly = true;
            this.nbSupplierVatSum.Size = new System.Drawing.Size(91, 20);
            this.nbSupplierVatSum.TabIndex = 3;
            this.nbSupplierVatSum.TabStop = false;
            this.nbSupplierVatSum.Text = "0.00";
            this.nbSupplierVatSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierVatSum.ThousandSeparator = ' ';
            this.nbSupplierVatSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierVatSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbSupplierSumVat
            // 
            this.nbSupplierSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierSumVat.DecimalPlaces = 2;
            this.nbSupplierSumVat.DecimalSeparator = '.';
            this.nbSupplierSumVat.Location = new System.Drawing.Point(203, 27);
            this.nbSupplierSumVat.MaxLength = 18;
            this.nbSupplierSumVat.Name = "nbSupplierSumVat";
            this.nbSupplierSumVat.Positive = true;
            this.nbSupplierSumVat.ReadOnly = true;
            this.nbSupplierSumVat.Size = new System.Drawing.Size(103, 20);
            this.nbSupplierSumVat.TabIndex = 5;
            this.nbSupplierSumVat.TabStop = false;
            this.nbSupplierSumVat.Text = "0.00";
            this.nbSupplierSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierSumVat.ThousandSeparator = ' ';
            this.nbSupplierSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbRetailSumVat
            // 
            this.nbRetailSumVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRetailSumVat.DecimalPlaces = 2;
            this.nbRetailSumVat.DecimalSeparator = '.';
            this.nbRetailSumVat.Location = new System.Drawing.Point(511, 27);
            this.nbRetailSumVat.MaxLength = 18;
            this.nbRetailSumVat.Name = "nbRetailSumVat";
            this.nbRetailSumVat.Positive = true;
            this.nbRetailSumVat.ReadOnly = true;
            this.nbRetailSumVat.Size = new System.Drawing.Size(111, 20);
            this.nbRetailSumVat.TabIndex = 11;
            this.nbRetailSumVat.TabStop = false;
            this.nbRetailSumVat.Text = "0.00";
            this.nbRetailSumVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRetailSumVat.ThousandSeparator = ' ';
            this.nbRetailSumVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRetailSumVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbSupplierSum
            // 
            this.nbSupplierSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierSum.DecimalPlaces = 2;
            this.nbSupplierSum.DecimalSeparator = '.';
            this.nbSupplierSum.Location = new System.Drawing.Point(3, 27);
            this.nbSupplierSum.MaxLength = 18;
            this.nbSupplierSum.Name = "nbSupplierSum";
            this.nbSupplierSum.Positive = true;
            this.nbSupplierSum.ReadOnly = true;
            this.nbSupplierSum.Size = new System.Drawing.Size(91, 20);
            this.nbSupplierSum.TabIndex = 1;
            this.nbSupplierSum.TabStop = false;
            this.nbSupplierSum.Text = "0.00";
            this.nbSupplierSum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierSum.ThousandSeparator = ' ';
            this.nbSupplierSum.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierSum.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(10, 126);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(622, 9);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            // 
            // tbSupplier
            // 
            this.tbSupplier.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSupplier.Location = new System.Drawing.Point(79, 103);
            this.tbSupplier.Name = "tbSupplier";
            this.tbSupplier.ReadOnly = true;
            this.tbSupplier.Size = new System.Drawing.Size(269, 20);
            this.tbSupplier.TabIndex = 14;
            this.tbSupplier.TabStop = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(5, 105);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(68, 13);
            this.label11.TabIndex = 13;
            this.label11.Text = "Поставщик:";
            // 
            // tbBestBefore
            // 
            this.tbBestBefore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbBestBefore.Location = new System.Drawing.Point(444, 103);
            this.tbBestBefore.Name = "tbBestBefore";
            this.tbBestBefore.ReadOnly = true;
            this.tbBestBefore.Size = new System.Drawing.Size(66, 20);
            this.tbBestBefore.TabIndex = 16;
            this.tbBestBefore.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(354, 105);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Срок годности:";
            // 
            // chkImportant
            // 
            this.chkImportant.AutoSize = true;
            this.chkImportant.Enabled = false;
            this.chkImportant.Location = new System.Drawing.Point(8, 67);
            this.chkImportant.Name = "chkImportant";
            this.chkImportant.Size = new System.Drawing.Size(67, 17);
            this.chkImportant.TabIndex = 6;
            this.chkImportant.TabStop = false;
            this.chkImportant.Text = "ЖНВЛП";
            this.chkImportant.UseVisualStyleBackColor = true;
            // 
            // nbRegisterPrice
            // 
            this.nbRegisterPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRegisterPrice.DecimalPlaces = 2;
            this.nbRegisterPrice.DecimalSeparator = '.';
            this.nbRegisterPrice.Location = new System.Drawing.Point(254, 66);
            this.nbRegisterPrice.MaxLength = 18;
            this.nbRegisterPrice.Name = "nbRegisterPrice";
            this.nbRegisterPrice.Positive = true;
            this.nbRegisterPrice.ReadOnly = true;
            this.nbRegisterPrice.Size = new System.Drawing.Size(94, 20);
            this.nbRegisterPrice.TabIndex = 8;
            this.nbRegisterPrice.TabStop = false;
            this.nbRegisterPrice.Text = "0.00";
            this.nbRegisterPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRegisterPrice.ThousandSeparator = ' ';
            this.nbRegisterPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRegisterPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(92, 68);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(156, 13);
            this.label10.TabIndex = 7;
            this.label10.Text = "Предельная цена произв-ля: ";
            // 
            // nbRetailPriceVat
            // 
            this.nbRetailPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRetailPriceVat.DecimalPlaces = 2;
            this.nbRetailPriceVat.DecimalSeparator = '.';
            this.nbRetailPriceVat.Location = new System.Drawing.Point(511, 204);
            this.nbRetailPriceVat.MaxLength = 18;
            this.nbRetailPriceVat.Name = "nbRetailPriceVat";
            this.nbRetailPriceVat.Positive = true;
            this.nbRetailPriceVat.Size = new System.Drawing.Size(111, 20);
            this.nbRetailPriceVat.TabIndex = 34;
            this.nbRetailPriceVat.Text = "0.00";
            this.nbRetailPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRetailPriceVat.ThousandSeparator = ' ';
            this.nbRetailPriceVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRetailPriceVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.nbRetailPriceVat.Validated += new System.EventHandler(this.price_Validated);
            this.nbRetailPriceVat.Enter += new System.EventHandler(this.price_enter);
            this.nbRetailPriceVat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            // 
            // nbSupplierVatPerUnit
            // 
            this.nbSupplierVatPerUnit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierVatPerUnit.DecimalPlaces = 2;
            this.nbSupplierVatPerUnit.DecimalSeparator = '.';
            this.nbSupplierVatPerUnit.Location = new System.Drawing.Point(103, 204);
            this.nbSupplierVatPerUnit.MaxLength = 18;
            this.nbSupplierVatPerUnit.Name = "nbSupplierVatPerUnit";
            this.nbSupplierVatPerUnit.Positive = true;
            this.nbSupplierVatPerUnit.ReadOnly = true;
            this.nbSupplierVatPerUnit.Size = new System.Drawing.Size(91, 20);
            this.nbSupplierVatPerUnit.TabIndex = 27;
            this.nbSupplierVatPerUnit.TabStop = false;
            this.nbSupplierVatPerUnit.Text = "0.00";
            this.nbSupplierVatPerUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierVatPerUnit.ThousandSeparator = ' ';
            this.nbSupplierVatPerUnit.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierVatPerUnit.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbSupplierPriceVat
            // 
            this.nbSupplierPriceVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierPriceVat.DecimalPlaces = 2;
            this.nbSupplierPriceVat.DecimalSeparator = '.';
            this.nbSupplierPriceVat.Location = new System.Drawing.Point(203, 204);
            this.nbSupplierPriceVat.MaxLength = 18;
            this.nbSupplierPriceVat.Name = "nbSupplierPriceVat";
            this.nbSupplierPriceVat.Positive = true;
            this.nbSupplierPriceVat.ReadOnly = true;
            this.nbSupplierPriceVat.Size = new System.Drawing.Size(103, 20);
            this.nbSupplierPriceVat.TabIndex = 29;
            this.nbSupplierPriceVat.TabStop = false;
            this.nbSupplierPriceVat.Text = "0.00";
            this.nbSupplierPriceVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierPriceVat.ThousandSeparator = ' ';
            this.nbSupplierPriceVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierPriceVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbRealRetailAdprice
            // 
            this.nbRealRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRealRetailAdprice.DecimalPlaces = 2;
            this.nbRealRetailAdprice.DecimalSeparator = '.';
            this.nbRealRetailAdprice.Location = new System.Drawing.Point(408, 204);
            this.nbRealRetailAdprice.MaxLength = 18;
            this.nbRealRetailAdprice.Name = "nbRealRetailAdprice";
            this.nbRealRetailAdprice.Positive = true;
            this.nbRealRetailAdprice.ReadOnly = true;
            this.nbRealRetailAdprice.Size = new System.Drawing.Size(95, 20);
            this.nbRealRetailAdprice.TabIndex = 32;
            this.nbRealRetailAdprice.TabStop = false;
            this.nbRealRetailAdprice.Text = "0.00";
            this.nbRealRetailAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRealRetailAdprice.ThousandSeparator = ' ';
            this.nbRealRetailAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRealRetailAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbRetailAdprice
            // 
            this.nbRetailAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbRetailAdprice.DecimalPlaces = 2;
            this.nbRetailAdprice.DecimalSeparator = '.';
            this.nbRetailAdprice.Location = new System.Drawing.Point(324, 204);
            this.nbRetailAdprice.MaxLength = 18;
            this.nbRetailAdprice.Name = "nbRetailAdprice";
            this.nbRetailAdprice.Positive = false;
            this.nbRetailAdprice.Size = new System.Drawing.Size(78, 20);
            this.nbRetailAdprice.TabIndex = 31;
            this.nbRetailAdprice.Text = "0.00";
            this.nbRetailAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbRetailAdprice.ThousandSeparator = ' ';
            this.nbRetailAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbRetailAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.nbRetailAdprice.Validated += new System.EventHandler(this.price_Validated);
            this.nbRetailAdprice.Enter += new System.EventHandler(this.price_enter);
            this.nbRetailAdprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericBox_KeyPress);
            // 
            // nbSupplierVat
            // 
            this.nbSupplierVat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierVat.DecimalPlaces = 0;
            this.nbSupplierVat.DecimalSeparator = '.';
            this.nbSupplierVat.Location = new System.Drawing.Point(217, 155);
            this.nbSupplierVat.MaxLength = 18;
            this.nbSupplierVat.Name = "nbSupplierVat";
            this.nbSupplierVat.Positive = true;
            this.nbSupplierVat.ReadOnly = true;
            this.nbSupplierVat.Size = new System.Drawing.Size(45, 20);
            this.nbSupplierVat.TabIndex = 10;
            this.nbSupplierVat.TabStop = false;
            this.nbSupplierVat.Text = "0";
            this.nbSupplierVat.ThousandSeparator = ' ';
            this.nbSupplierVat.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierVat.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // nbSupplierPrice
            // 
            this.nbSupplierPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierPrice.DecimalPlaces = 2;
            this.nbSupplierPrice.DecimalSeparator = '.';
            this.nbSupplierPrice.Location = new System.Drawing.Point(3, 204);
            this.nbSupplierPrice.MaxLength = 18;
            this.nbSupplierPrice.Name = "nbSupplierPrice";
            this.nbSupplierPrice.Positive = true;
            this.nbSupplierPrice.ReadOnly = true;
            this.nbSupplierPrice.Size = new System.Drawing.Size(91, 20);
            this.nbSupplierPrice.TabIndex = 25;
            this.nbSupplierPrice.TabStop = false;
            this.nbSupplierPrice.Text = "0.00";
            this.nbSupplierPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierPrice.ThousandSeparator = ' ';
            this.nbSupplierPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // nbSupplierAdprice
            // 
            this.nbSupplierAdprice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbSupplierAdprice.DecimalPlaces = 2;
            this.nbSupplierAdprice.DecimalSeparator = '.';
            this.nbSupplierAdprice.Location = new System.Drawing.Point(103, 155);
            this.nbSupplierAdprice.MaxLength = 18;
            this.nbSupplierAdprice.Name = "nbSupplierAdprice";
            this.nbSupplierAdprice.Positive = true;
            this.nbSupplierAdprice.ReadOnly = true;
            this.nbSupplierAdprice.Size = new System.Drawing.Size(91, 20);
            this.nbSupplierAdprice.TabIndex = 23;
            this.nbSupplierAdprice.TabStop = false;
            this.nbSupplierAdprice.Text = "0.00";
            this.nbSupplierAdprice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbSupplierAdprice.ThousandSeparator = ' ';
            this.nbSupplierAdprice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbSupplierAdprice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // lGoods
            // 
            this.lGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lGoods.Location = new System.Drawing.Point(4, 10);
            this.lGoods.Name = "lGoods";
            this.lGoods.Size = new System.Drawing.Size(499, 51);
            this.lGoods.TabIndex = 0;
            this.lGoods.Text = "Товар\r\n(Производитель)";
            // 
            // nbProducerPrice
            // 
            this.nbProducerPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbProducerPrice.DecimalPlaces = 2;
            this.nbProducerPrice.DecimalSeparator = '.';
            this.nbProducerPrice.Location = new System.Drawing.Point(3, 155);
            this.nbProducerPrice.MaxLength = 18;
            this.nbProducerPrice.Name = "nbProducerPrice";
            this.nbProducerPrice.Positive = true;
            this.nbProducerPrice.ReadOnly = true;
            this.nbProducerPrice.Size = new System.Drawing.Size(91, 20);
            this.nbProducerPrice.TabIndex = 21;
            this.nbProducerPrice.TabStop = false;
            this.nbProducerPrice.Text = "0.00";
            this.nbProducerPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbProducerPrice.ThousandSeparator = ' ';
            this.nbProducerPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbProducerPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(508, 186);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(119, 13);
            this.label7.TabIndex = 33;
            this.label7.Text = "Цена розн. с НДС:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(106, 186);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(91, 13);
            this.label9.TabIndex = 26;
            this.label9.Text = "в т.ч. НДС пост.:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(203, 186);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 13);
            this.label8.TabIndex = 28;
            this.label8.Text = "Цена пост. с НДС:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(321, 186);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(68, 13);
            this.label6.TabIndex = 30;
            this.label6.Text = "Наценка, %:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(214, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "НДС %:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 186);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 13);
            this.label4.TabIndex = 24;
            this.label4.Text = "Цена поставщика:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(100, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Опт. надбавка, %:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Цена произв-ля:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(362, 68);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(41, 13);
            this.label22.TabIndex = 11;
            this.label22.Text = "Серия:";
            // 
            // tbSeries
            // 
            this.tbSeries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSeries.Location = new System.Drawing.Point(408, 66);
            this.tbSeries.Name = "tbSeries";
            this.tbSeries.ReadOnly = true;
            this.tbSeries.Size = new System.Drawing.Size(101, 20);
            this.tbSeries.TabIndex = 12;
            this.tbSeries.TabStop = false;
            // 
            // gbContract
            // 
            this.gbContract.Controls.Add(this.label25);
            this.gbContract.Controls.Add(this.nbContractRemain);
            this.gbContract.Controls.Add(this.label24);
            this.gbContract.Controls.Add(this.nbContractQty);
            this.gbContract.Controls.Add(this.label23);
            this.gbContract.Controls.Add(this.nbContractMove);
            this.gbContract.Controls.Add(this.label21);
            this.gbContract.Controls.Add(this.nbContractPrice);
            this.gbContract.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbContract.Location = new System.Drawing.Point(0, 229);
            this.gbContract.Name = "gbContract";
            this.gbContract.Size = new System.Drawing.Size(636, 39);
            this.gbContract.TabIndex = 1;
            this.gbContract.TabStop = false;
            this.gbContract.Text = "Данные договора";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(326, 17);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(52, 13);
            this.label25.TabIndex = 4;
            this.label25.Text = "Остаток:";
            // 
            // nbContractRemain
            // 
            this.nbContractRemain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbContractRemain.DecimalPlaces = 2;
            this.nbContractRemain.DecimalSeparator = '.';
            this.nbContractRemain.Location = new System.Drawing.Point(384, 15);
            this.nbContractRemain.MaxLength = 18;
            this.nbContractRemain.Name = "nbContractRemain";
            this.nbContractRemain.Positive = true;
            this.nbContractRemain.ReadOnly = true;
            this.nbContractRemain.Size = new System.Drawing.Size(60, 20);
            this.nbContractRemain.TabIndex = 5;
            this.nbContractRemain.TabStop = false;
            this.nbContractRemain.Text = "0.00";
            this.nbContractRemain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbContractRemain.ThousandSeparator = ' ';
            this.nbContractRemain.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbContractRemain.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(7, 17);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(69, 13);
            this.label24.TabIndex = 0;
            this.label24.Text = "Количество:";
            // 
            // nbContractQty
            // 
            this.nbContractQty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbContractQty.DecimalPlaces = 0;
            this.nbContractQty.DecimalSeparator = '.';
            this.nbContractQty.Location = new System.Drawing.Point(82, 15);
            this.nbContractQty.MaxLength = 18;
            this.nbContractQty.Name = "nbContractQty";
            this.nbContractQty.Positive = true;
            this.nbContractQty.ReadOnly = true;
            this.nbContractQty.Size = new System.Drawing.Size(55, 20);
            this.nbContractQty.TabIndex = 1;
            this.nbContractQty.TabStop = false;
            this.nbContractQty.Text = "0";
            this.nbContractQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbContractQty.ThousandSeparator = ' ';
            this.nbContractQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbContractQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(170, 17);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(71, 13);
            this.label23.TabIndex = 2;
            this.label23.Text = "Поставлено:";
            // 
            // nbContractMove
            // 
            this.nbContractMove.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbContractMove.DecimalPlaces = 2;
            this.nbContractMove.DecimalSeparator = '.';
            this.nbContractMove.Location = new System.Drawing.Point(247, 15);
            this.nbContractMove.MaxLength = 18;
            this.nbContractMove.Name = "nbContractMove";
            this.nbContractMove.Positive = true;
            this.nbContractMove.ReadOnly = true;
            this.nbContractMove.Size = new System.Drawing.Size(60, 20);
            this.nbContractMove.TabIndex = 3;
            this.nbContractMove.TabStop = false;
            this.nbContractMove.Text = "0.00";
            this.nbContractMove.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbContractMove.ThousandSeparator = ' ';
            this.nbContractMove.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbContractMove.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(469, 17);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(36, 13);
            this.label21.TabIndex = 7;
            this.label21.Text = "Цена:";
            // 
            // nbContractPrice
            // 
            this.nbContractPrice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbContractPrice.DecimalPlaces = 2;
            this.nbContractPrice.DecimalSeparator = '.';
            this.nbContractPrice.Location = new System.Drawing.Point(511, 15);
            this.nbContractPrice.MaxLength = 18;
            this.nbContractPrice.Name = "nbContractPrice";
            this.nbContractPrice.Positive = true;
            this.nbContractPrice.ReadOnly = true;
            this.nbContractPrice.Size = new System.Drawing.Size(111, 20);
            this.nbContractPrice.TabIndex = 6;
            this.nbContractPrice.TabStop = false;
            this.nbContractPrice.Text = "0.00";
            this.nbContractPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbContractPrice.ThousandSeparator = ' ';
            this.nbContractPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbContractPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label26);
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 321);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(636, 36);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.nbSupplierSum);
            this.panel2.Controls.Add(this.nbRetailSumVat);
            this.panel2.Controls.Add(this.nbSupplierSumVat);
            this.panel2.Controls.Add(this.nbSupplierVatSum);
            this.panel2.Controls.Add(this.nbRetailVatSum);
            this.panel2.Controls.Add(this.nbRetailSum);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 268);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(636, 53);
            this.panel2.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.tbSeries);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label22);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.groupBox2);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.nbRemain);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.label19);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.tbScaling);
            this.panel3.Controls.Add(this.nbProducerPrice);
            this.panel3.Controls.Add(this.label20);
            this.panel3.Controls.Add(this.nbSupplierAdprice);
            this.panel3.Controls.Add(this.nbQty);
            this.panel3.Controls.Add(this.nbSupplierPrice);
            this.panel3.Controls.Add(this.label18);
            this.panel3.Controls.Add(this.nbSupplierVat);
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Controls.Add(this.nbRetailAdprice);
            this.panel3.Controls.Add(this.tbSupplier);
            this.panel3.Controls.Add(this.nbRealRetailAdprice);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.nbSupplierPriceVat);
            this.panel3.Controls.Add(this.tbBestBefore);
            this.panel3.Controls.Add(this.nbSupplierVatPerUnit);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.nbRetailPriceVat);
            this.panel3.Controls.Add(this.chkImportant);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.nbRegisterPrice);
            this.panel3.Controls.Add(this.lGoods);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(636, 229);
            this.panel3.TabIndex = 0;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.ForeColor = System.Drawing.Color.Red;
            this.label26.Location = new System.Drawing.Point(5, 12);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(41, 13);
            this.label26.TabIndex = 2;
            this.label26.Text = "label26";
            // 
            // BillItemFormNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 357);
            this.Controls.Add(this.gbContract);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BillItemFormNew";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Строка счета";
            this.gbContract.ResumeLayout(false);
            this.gbContract.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRemain;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tbScaling;
        private System.Windows.Forms.Label label20;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbQty;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailSum;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailVatSum;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierVatSum;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierSumVat;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailSumVat;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierSum;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbSupplier;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbBestBefore;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkImportant;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRegisterPrice;
        private System.Windows.Forms.Label label10;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailPriceVat;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierVatPerUnit;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierPriceVat;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRealRetailAdprice;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbRetailAdprice;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierVat;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierPrice;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbSupplierAdprice;
        private System.Windows.Forms.Label lGoods;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbProducerPrice;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox tbSeries;
        private System.Windows.Forms.GroupBox gbContract;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label24;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbContractQty;
        private System.Windows.Forms.Label label23;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbContractMove;
        private System.Windows.Forms.Label label21;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbContractPrice;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label25;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbContractRemain;
        private System.Windows.Forms.Label label26;
    }
}
