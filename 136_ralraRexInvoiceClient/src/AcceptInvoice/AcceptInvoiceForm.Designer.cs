namespace ralraRex.Invoice.Client.AcceptInvoice
{
    partial class AcceptInvoiceForm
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
            if(disposing && (components != null))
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtBarCode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.txtBox = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.chkShowAccepted = new System.Windows.Forms.CheckBox();
            this.storeContractorMain = new ralraRex.CommonEx.Controls.StoreContractor();
            this.btnReject = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpAccept = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtRegCertOrgan = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtRegCertName = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.dtpRegCertDate = new ralraRex.MetaData.Controls.DateControl();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.dtpBestBefore = new ralraRex.MetaData.Controls.DateControl();
            this.gridAccept = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nbQTYInProcess = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nbQTYRejected = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nbQTYSupplier = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gridPretension = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.btnPrint = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.storeContractorDefect = new ralraRex.CommonEx.Controls.StoreContractor();
            this.MainRrrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.cbSeries = new SeriesSelectControl();
            this.pBottom.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpAccept.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainRrrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(688, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(763, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(613, 3);
            this.bSave.Visible = false;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.btnPrint);
            this.pBottom.Controls.Add(this.btnAccept);
            this.pBottom.Controls.Add(this.btnReject);
            this.pBottom.Location = new System.Drawing.Point(0, 491);
            this.pBottom.Size = new System.Drawing.Size(841, 29);
            this.pBottom.Controls.SetChildIndex(this.btnReject, 0);
            this.pBottom.Controls.SetChildIndex(this.btnAccept, 0);
            this.pBottom.Controls.SetChildIndex(this.btnPrint, 0);
            this.pBottom.Controls.SetChildIndex(this.bCancel, 0);
            this.pBottom.Controls.SetChildIndex(this.bOK, 0);
            this.pBottom.Controls.SetChildIndex(this.bSave, 0);
            this.pBottom.Controls.SetChildIndex(this.bPrev, 0);
            this.pBottom.Controls.SetChildIndex(this.bNext, 0);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(529, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(445, 3);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txtBarCode);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(244, 75);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // txtBarCode
            // 
            this.txtBarCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBarCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtBarCode.DataMember = null;
            this.txtBarCode.EnterMoveNextControl = false;
            this.txtBarCode.Location = new System.Drawing.Point(96, 43);
            this.txtBarCode.MaxLength = 40;
            this.txtBarCode.Name = "txtBarCode";
            this.txtBarCode.NumericOnly = false;
            this.txtBarCode.Size = new System.Drawing.Size(139, 20);
            this.txtBarCode.TabIndex = 4;
            this.txtBarCode.Value = "";
            this.txtBarCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarCode_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "ШК товара";
            // 
            // txtBox
            // 
            this.txtBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBox.BackColor = System.Drawing.SystemColors.Window;
            this.txtBox.DataMember = null;
            this.txtBox.EnterMoveNextControl = true;
            this.txtBox.Location = new System.Drawing.Point(96, 17);
            this.txtBox.MaxLength = 40;
            this.txtBox.Name = "txtBox";
            this.txtBox.NumericOnly = false;
            this.txtBox.Size = new System.Drawing.Size(139, 20);
            this.txtBox.TabIndex = 2;
            this.txtBox.Value = "";
            this.txtBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBox_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Номер короба";
            // 
            // chkShowAccepted
            // 
            this.chkShowAccepted.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowAccepted.AutoSize = true;
            this.chkShowAccepted.Location = new System.Drawing.Point(720, 80);
            this.chkShowAccepted.Name = "chkShowAccepted";
            this.chkShowAccepted.Size = new System.Drawing.Size(116, 17);
            this.chkShowAccepted.TabIndex = 5;
            this.chkShowAccepted.Text = "Скрыть принятые";
            this.chkShowAccepted.UseVisualStyleBackColor = true;
            this.chkShowAccepted.CheckedChanged += new System.EventHandler(this.chkShowAccepted_CheckedChanged);
            // 
            // storeContractorMain
            // 
            this.storeContractorMain.ClosePlugin = false;
            this.storeContractorMain.ContractorId = null;
            this.storeContractorMain.DocumentTypeId = 8;
            this.storeContractorMain.Location = new System.Drawing.Point(1, 17);
            this.storeContractorMain.Margin = new System.Windows.Forms.Padding(4);
            this.storeContractorMain.Name = "storeContractorMain";
            this.storeContractorMain.NotContractorId = null;
            this.storeContractorMain.Size = new System.Drawing.Size(265, 50);
            this.storeContractorMain.StoreTypeCheckMode = 1;
            this.storeContractorMain.TabIndex = 14;
            this.storeContractorMain.TabStop = false;
            this.storeContractorMain.ValueChanged += new System.EventHandler(this.storeContractorMain_ValueChanged);
            // 
            // btnReject
            // 
            this.btnReject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReject.Location = new System.Drawing.Point(462, 3);
            this.btnReject.Name = "btnReject";
            this.btnReject.Size = new System.Drawing.Size(75, 23);
            this.btnReject.TabIndex = 2;
            this.btnReject.Text = "Не принять";
            this.btnReject.UseVisualStyleBackColor = true;
            this.btnReject.Click += new System.EventHandler(this.btnReject_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.Location = new System.Drawing.Point(387, 3);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 3;
            this.btnAccept.Text = "Принять";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // tcMain
            // 
            this.tcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcMain.Controls.Add(this.tpAccept);
            this.tcMain.Controls.Add(this.tabPage2);
            this.tcMain.Location = new System.Drawing.Point(3, 95);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(835, 393);
            this.tcMain.TabIndex = 2;
            this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
            // 
            // tpAccept
            // 
            this.tpAccept.Controls.Add(this.groupBox3);
            this.tpAccept.Controls.Add(this.groupBox4);
            this.tpAccept.Controls.Add(this.gridAccept);
            this.tpAccept.Controls.Add(this.groupBox2);
            this.tpAccept.Location = new System.Drawing.Point(4, 22);
            this.tpAccept.Name = "tpAccept";
            this.tpAccept.Padding = new System.Windows.Forms.Padding(3);
            this.tpAccept.Size = new System.Drawing.Size(827, 367);
            this.tpAccept.TabIndex = 0;
            this.tpAccept.Text = "Прием";
            this.tpAccept.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.txtRegCertOrgan);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.txtRegCertName);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.dtpRegCertDate);
            this.groupBox3.Location = new System.Drawing.Point(5, 259);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(235, 100);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Региональный сертификат";
            // 
            // txtRegCertOrgan
            // 
            this.txtRegCertOrgan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRegCertOrgan.BackColor = System.Drawing.SystemColors.Window;
            this.txtRegCertOrgan.DataMember = null;
            this.txtRegCertOrgan.Enabled = false;
            this.txtRegCertOrgan.EnterMoveNextControl = true;
            this.txtRegCertOrgan.Location = new System.Drawing.Point(97, 45);
            this.txtRegCertOrgan.MaxLength = 40;
            this.txtRegCertOrgan.Name = "txtRegCertOrgan";
            this.txtRegCertOrgan.NumericOnly = false;
            this.txtRegCertOrgan.Size = new System.Drawing.Size(129, 20);
            this.txtRegCertOrgan.TabIndex = 13;
            this.txtRegCertOrgan.Value = "";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "Орган выдачи";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 73);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Дата";
            // 
            // txtRegCertName
            // 
            this.txtRegCertName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRegCertName.BackColor = System.Drawing.SystemColors.Window;
            this.txtRegCertName.DataMember = null;
            this.txtRegCertName.Enabled = false;
            this.txtRegCertName.EnterMoveNextControl = true;
            this.txtRegCertName.Location = new System.Drawing.Point(97, 19);
            this.txtRegCertName.MaxLength = 40;
            this.txtRegCertName.Name = "txtRegCertName";
            this.txtRegCertName.NumericOnly = false;
            this.txtRegCertName.Size = new System.Drawing.Size(129, 20);
            this.txtRegCertName.TabIndex = 4;
            this.txtRegCertName.Value = "";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Наименование";
            // 
            // dtpRegCertDate
            // 
            this.dtpRegCertDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpRegCertDate.Checked = true;
            this.dtpRegCertDate.DefaultDay = 8;
            this.dtpRegCertDate.DefaultMonth = 12;
            this.dtpRegCertDate.DefaultYear = 2008;
            this.dtpRegCertDate.Enabled = false;
            this.dtpRegCertDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpRegCertDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpRegCertDate.Location = new System.Drawing.Point(97, 70);
            this.dtpRegCertDate.Margin = new System.Windows.Forms.Padding(2);
            this.dtpRegCertDate.Mask = "00/00/0000";
            this.dtpRegCertDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpRegCertDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpRegCertDate.Name = "dtpRegCertDate";
            this.dtpRegCertDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpRegCertDate.Size = new System.Drawing.Size(129, 20);
            this.dtpRegCertDate.TabIndex = 10;
            this.dtpRegCertDate.Text = "08122008";
            this.dtpRegCertDate.Value = new System.DateTime(2008, 12, 8, 14, 29, 38, 343);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.cbSeries);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.dtpBestBefore);
            this.groupBox4.Location = new System.Drawing.Point(246, 259);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(288, 100);
            this.groupBox4.TabIndex = 13;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Серия";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(74, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Номер серии";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 48);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(81, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "Срок годности";
            // 
            // dtpBestBefore
            // 
            this.dtpBestBefore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpBestBefore.Checked = true;
            this.dtpBestBefore.DefaultDay = 8;
            this.dtpBestBefore.DefaultMonth = 12;
            this.dtpBestBefore.DefaultYear = 2008;
            this.dtpBestBefore.Enabled = false;
            this.dtpBestBefore.ErrorColor = System.Drawing.Color.Red;
            this.dtpBestBefore.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpBestBefore.Location = new System.Drawing.Point(99, 45);
            this.dtpBestBefore.Margin = new System.Windows.Forms.Padding(2);
            this.dtpBestBefore.Mask = "00/00/0000";
            this.dtpBestBefore.MaxDate = new System.DateTime(((long)(0)));
            this.dtpBestBefore.MinDate = new System.DateTime(((long)(0)));
            this.dtpBestBefore.Name = "dtpBestBefore";
            this.dtpBestBefore.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpBestBefore.Size = new System.Drawing.Size(167, 20);
            this.dtpBestBefore.TabIndex = 8;
            this.dtpBestBefore.Text = "08122008";
            this.dtpBestBefore.Value = new System.DateTime(2008, 12, 8, 14, 29, 38, 343);
            // 
            // gridAccept
            // 
            this.gridAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridAccept.DataSource = null;
            this.gridAccept.Location = new System.Drawing.Point(5, 3);
            this.gridAccept.Mnemocode = "ACCEPT_INVOICE_ITEM";
            this.gridAccept.Name = "gridAccept";
            this.gridAccept.ObjectList = null;
            this.gridAccept.SearchingEnabled = true;
            this.gridAccept.Size = new System.Drawing.Size(822, 250);
            this.gridAccept.TabIndex = 6;
            this.gridAccept.Load += new System.EventHandler(this.gridAccept_Load);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.nbQTYInProcess);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.nbQTYRejected);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.nbQTYSupplier);
            this.groupBox2.Location = new System.Drawing.Point(539, 259);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 100);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Данные строки";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(32, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(70, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "В обработке";
            // 
            // nbQTYInProcess
            // 
            this.nbQTYInProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nbQTYInProcess.DecimalPlaces = 0;
            this.nbQTYInProcess.DecimalSeparator = '.';
            this.nbQTYInProcess.Location = new System.Drawing.Point(145, 67);
            this.nbQTYInProcess.Margin = new System.Windows.Forms.Padding(2);
            this.nbQTYInProcess.MaxLength = 17;
            this.nbQTYInProcess.Name = "nbQTYInProcess";
            this.nbQTYInProcess.Positive = true;
            this.nbQTYInProcess.Size = new System.Drawing.Size(111, 20);
            this.nbQTYInProcess.TabIndex = 5;
            this.nbQTYInProcess.Text = "0";
            this.nbQTYInProcess.ThousandSeparator = ' ';
            this.nbQTYInProcess.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.nbQTYInProcess.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nbQTYInProcess.ValueChanged += new System.EventHandler(this.nbQTYInProcess_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(32, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Не принято";
            // 
            // nbQTYRejected
            // 
            this.nbQTYRejected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nbQTYRejected.DecimalPlaces = 0;
            this.nbQTYRejected.DecimalSeparator = '.';
            this.nbQTYRejected.Location = new System.Drawing.Point(145, 43);
            this.nbQTYRejected.Margin = new System.Windows.Forms.Padding(2);
            this.nbQTYRejected.MaxLength = 17;
            this.nbQTYRejected.Name = "nbQTYRejected";
            this.nbQTYRejected.Positive = true;
            this.nbQTYRejected.ReadOnly = true;
            this.nbQTYRejected.Size = new System.Drawing.Size(111, 20);
            this.nbQTYRejected.TabIndex = 3;
            this.nbQTYRejected.Text = "0";
            this.nbQTYRejected.ThousandSeparator = ' ';
            this.nbQTYRejected.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.nbQTYRejected.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(108, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Кол-во Поставщика";
            // 
            // nbQTYSupplier
            // 
            this.nbQTYSupplier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nbQTYSupplier.DecimalPlaces = 0;
            this.nbQTYSupplier.DecimalSeparator = '.';
            this.nbQTYSupplier.Location = new System.Drawing.Point(145, 19);
            this.nbQTYSupplier.Margin = new System.Windows.Forms.Padding(2);
            this.nbQTYSupplier.MaxLength = 17;
            this.nbQTYSupplier.Name = "nbQTYSupplier";
            this.nbQTYSupplier.Positive = true;
            this.nbQTYSupplier.ReadOnly = true;
            this.nbQTYSupplier.Size = new System.Drawing.Size(111, 20);
            this.nbQTYSupplier.TabIndex = 1;
            this.nbQTYSupplier.Text = "0";
            this.nbQTYSupplier.ThousandSeparator = ' ';
            this.nbQTYSupplier.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.nbQTYSupplier.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gridPretension);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(827, 367);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Претензии";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gridPretension
            // 
            this.gridPretension.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPretension.DataSource = null;
            this.gridPretension.Location = new System.Drawing.Point(5, 3);
            this.gridPretension.Mnemocode = "PRETENSION_INVOICE_ITEM";
            this.gridPretension.Name = "gridPretension";
            this.gridPretension.ObjectList = null;
            this.gridPretension.SearchingEnabled = true;
            this.gridPretension.Size = new System.Drawing.Size(838, 341);
            this.gridPretension.TabIndex = 7;
            this.gridPretension.Load += new System.EventHandler(this.gridPretension_Load);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(537, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "Печать";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.storeContractorMain);
            this.groupBox5.Location = new System.Drawing.Point(253, 2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(288, 75);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Основной склад";
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.storeContractorDefect);
            this.groupBox6.Location = new System.Drawing.Point(546, 2);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(288, 75);
            this.groupBox6.TabIndex = 16;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Склад брака";
            // 
            // storeContractorDefect
            // 
            this.storeContractorDefect.ClosePlugin = false;
            this.storeContractorDefect.ContractorId = null;
            this.storeContractorDefect.DocumentTypeId = 8;
            this.storeContractorDefect.Location = new System.Drawing.Point(1, 17);
            this.storeContractorDefect.Margin = new System.Windows.Forms.Padding(4);
            this.storeContractorDefect.Name = "storeContractorDefect";
            this.storeContractorDefect.NotContractorId = null;
            this.storeContractorDefect.Size = new System.Drawing.Size(265, 50);
            this.storeContractorDefect.StoreTypeCheckMode = 2;
            this.storeContractorDefect.TabIndex = 14;
            this.storeContractorDefect.TabStop = false;
            this.storeContractorDefect.ValueChanged += new System.EventHandler(this.storeContractorDefect_ValueChanged);
            // 
            // MainRrrorProvider
            // 
            this.MainRrrorProvider.ContainerControl = this;
            // 
            // cbSeries
            // 
            this.cbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSeries.ClearTextOnValidatingIfValueIsEmpty = true;
            this.cbSeries.ELikeTextOption = default(ralraRex.MetaData.Core.ELikeTextOption);
            this.cbSeries.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.cbSeries.Location = new System.Drawing.Point(99, 19);
            this.cbSeries.Name = "cbSeries";
            this.cbSeries.PluginMnemocode = "SERIES";
            this.cbSeries.SelectNextControlAfterSelectEntity = false;
            this.cbSeries.Size = new System.Drawing.Size(167, 20);
            this.cbSeries.TabIndex = 10;
            this.cbSeries.TabStop = false;
            this.cbSeries.UseEnterToOpenPlugin = true;
            this.cbSeries.UseSpaceToOpenPlugin = true;
            this.cbSeries.ValueChanged += new System.EventHandler(this.cbSeries_ValueChanged);
            // 
            // AcceptInvoiceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(841, 520);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chkShowAccepted);
            this.Controls.Add(this.groupBox5);
            this.Name = "AcceptInvoiceForm";
            this.Text = "AcceptInvoiceForm";
            this.Load += new System.EventHandler(this.AcceptInvoiceForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AcceptInvoiceForm_FormClosing);
            this.Controls.SetChildIndex(this.groupBox5, 0);
            this.Controls.SetChildIndex(this.chkShowAccepted, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox6, 0);
            this.Controls.SetChildIndex(this.tcMain, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tcMain.ResumeLayout(false);
            this.tpAccept.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainRrrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private ralraRex.Controls.NewControls.ralraRexTextEdit txtBarCode;
        private System.Windows.Forms.Label label2;
        private ralraRex.Controls.NewControls.ralraRexTextEdit txtBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkShowAccepted;
        private System.Windows.Forms.Button btnReject;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tpAccept;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnPrint;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl gridAccept;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl gridPretension;
        private System.Windows.Forms.Label label5;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbQTYInProcess;
        private System.Windows.Forms.Label label4;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbQTYRejected;
        private System.Windows.Forms.Label label3;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbQTYSupplier;
        private System.Windows.Forms.Label label11;
        private ralraRex.MetaData.Controls.DateControl dtpBestBefore;
        private SeriesSelectControl cbSeries;
        private System.Windows.Forms.GroupBox groupBox3;
        private ralraRex.Controls.NewControls.ralraRexTextEdit txtRegCertOrgan;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private ralraRex.Controls.NewControls.ralraRexTextEdit txtRegCertName;
        private System.Windows.Forms.Label label6;
        private ralraRex.MetaData.Controls.DateControl dtpRegCertDate;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label9;
        private ralraRex.CommonEx.Controls.StoreContractor storeContractorMain;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private ralraRex.CommonEx.Controls.StoreContractor storeContractorDefect;
        private System.Windows.Forms.ErrorProvider MainRrrorProvider;
    }
}
