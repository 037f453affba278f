namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmLgotaRecipe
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbLPUOgrn = new System.Windows.Forms.TextBox();
            this.tbLPUFoms = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDoctorCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPrivilegeCode = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbMKBCode = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbPayPercent = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbValidPeriodCode = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbSeries = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.label10 = new System.Windows.Forms.Label();
            this.mtbSNILS = new System.Windows.Forms.MaskedTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nbQuantity = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label12 = new System.Windows.Forms.Label();
            this.chkIsVK = new System.Windows.Forms.CheckBox();
            this.cbFundingSource = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cbReserve = new ralraRex.CommonEx.Controls.EnumComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbTN = new System.Windows.Forms.TextBox();
            this.tbMNN = new System.Windows.Forms.TextBox();
            this.tbDosage = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tbLekForm = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.mpsGoods = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.rbTN = new System.Windows.Forms.RadioButton();
            this.rbMNN = new System.Windows.Forms.RadioButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 376);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(511, 31);
            this.panel1.TabIndex = 40;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.Location = new System.Drawing.Point(341, 3);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.Location = new System.Drawing.Point(422, 3);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "ОГРН ЛПУ:";
            // 
            // tbLPUOgrn
            // 
            this.tbLPUOgrn.Location = new System.Drawing.Point(15, 103);
            this.tbLPUOgrn.Name = "tbLPUOgrn";
            this.tbLPUOgrn.Size = new System.Drawing.Size(238, 20);
            this.tbLPUOgrn.TabIndex = 13;
            // 
            // tbLPUFoms
            // 
            this.tbLPUFoms.Location = new System.Drawing.Point(259, 103);
            this.tbLPUFoms.Name = "tbLPUFoms";
            this.tbLPUFoms.Size = new System.Drawing.Size(238, 20);
            this.tbLPUFoms.TabIndex = 15;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(256, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Код ЛПУ:";
            // 
            // tbDoctorCode
            // 
            this.tbDoctorCode.Location = new System.Drawing.Point(15, 142);
            this.tbDoctorCode.Name = "tbDoctorCode";
            this.tbDoctorCode.Size = new System.Drawing.Size(360, 20);
            this.tbDoctorCode.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 126);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Код врача:";
            // 
            // tbPrivilegeCode
            // 
            this.tbPrivilegeCode.Location = new System.Drawing.Point(259, 181);
            this.tbPrivilegeCode.Name = "tbPrivilegeCode";
            this.tbPrivilegeCode.Size = new System.Drawing.Size(238, 20);
            this.tbPrivilegeCode.TabIndex = 23;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(256, 165);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Код категории льготы:";
            // 
            // tbMKBCode
            // 
            this.tbMKBCode.Location = new System.Drawing.Point(259, 221);
            this.tbMKBCode.Name = "tbMKBCode";
            this.tbMKBCode.Size = new System.Drawing.Size(238, 20);
            this.tbMKBCode.TabIndex = 27;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(256, 204);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Код МКБ:";
            // 
            // cbPayPercent
            // 
            this.cbPayPercent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPayPercent.Location = new System.Drawing.Point(259, 64);
            this.cbPayPercent.Name = "cbPayPercent";
            this.cbPayPercent.Size = new System.Drawing.Size(238, 21);
            this.cbPayPercent.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(256, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(93, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Процент оплаты:";
            // 
            // cbValidPeriodCode
            // 
            this.cbValidPeriodCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValidPeriodCode.Location = new System.Drawing.Point(381, 25);
            this.cbValidPeriodCode.Name = "cbValidPeriodCode";
            this.cbValidPeriodCode.Size = new System.Drawing.Size(116, 21);
            this.cbValidPeriodCode.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(378, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(85, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Срок действия:";
            // 
            // tbSeries
            // 
            this.tbSeries.Location = new System.Drawing.Point(15, 25);
            this.tbSeries.Name = "tbSeries";
            this.tbSeries.Size = new System.Drawing.Size(116, 20);
            this.tbSeries.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Серия:";
            // 
            // tbNumber
            // 
            this.tbNumber.Location = new System.Drawing.Point(137, 25);
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.Size = new System.Drawing.Size(116, 20);
            this.tbNumber.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(134, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(44, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Номер:";
            // 
            // dtpDate
            // 
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 20;
            this.dtpDate.DefaultMonth = 1;
            this.dtpDate.DefaultYear = 2016;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(259, 25);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(((long)(0)));
            this.dtpDate.MinDate = new System.DateTime(((long)(0)));
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(116, 20);
            this.dtpDate.TabIndex = 5;
            this.dtpDate.Text = "20012016";
            this.dtpDate.Value = new System.DateTime(2016, 1, 20, 1, 14, 19, 74);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(256, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Дата выписки:";
            // 
            // mtbSNILS
            // 
            this.mtbSNILS.Location = new System.Drawing.Point(15, 181);
            this.mtbSNILS.Mask = "000-000-000 00";
            this.mtbSNILS.Name = "mtbSNILS";
            this.mtbSNILS.Size = new System.Drawing.Size(238, 20);
            this.mtbSNILS.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 165);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 13);
            this.label11.TabIndex = 20;
            this.label11.Text = "СНИЛС:";
            // 
            // nbQuantity
            // 
            this.nbQuantity.DecimalPlaces = 0;
            this.nbQuantity.DecimalSeparator = ',';
            this.nbQuantity.Location = new System.Drawing.Point(381, 260);
            this.nbQuantity.MaxLength = 19;
            this.nbQuantity.Name = "nbQuantity";
            this.nbQuantity.Positive = true;
            this.nbQuantity.Size = new System.Drawing.Size(116, 20);
            this.nbQuantity.TabIndex = 31;
            this.nbQuantity.Text = "0";
            this.nbQuantity.ThousandSeparator = ' ';
            this.nbQuantity.TypingMode = default(ralraRex.CommonEx.Controls.TypingMode);
            this.nbQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(378, 244);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(69, 13);
            this.label12.TabIndex = 30;
            this.label12.Text = "Количество:";
            // 
            // chkIsVK
            // 
            this.chkIsVK.AutoSize = true;
            this.chkIsVK.Location = new System.Drawing.Point(381, 144);
            this.chkIsVK.Name = "chkIsVK";
            this.chkIsVK.Size = new System.Drawing.Size(87, 17);
            this.chkIsVK.TabIndex = 19;
            this.chkIsVK.Text = "Признак ВК";
            // 
            // cbFundingSource
            // 
            this.cbFundingSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFundingSource.Location = new System.Drawing.Point(15, 64);
            this.cbFundingSource.Name = "cbFundingSource";
            this.cbFundingSource.Size = new System.Drawing.Size(238, 21);
            this.cbFundingSource.TabIndex = 9;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 48);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(147, 13);
            this.label14.TabIndex = 8;
            this.label14.Text = "Источник финансирования:";
            // 
            // cbReserve
            // 
            this.cbReserve.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReserve.Location = new System.Drawing.Point(16, 221);
            this.cbReserve.Name = "cbReserve";
            this.cbReserve.Size = new System.Drawing.Size(237, 21);
            this.cbReserve.TabIndex = 25;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(13, 204);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 13);
            this.label15.TabIndex = 24;
            this.label15.Text = "Нозология:";
            // 
            // tbTN
            // 
            this.tbTN.Location = new System.Drawing.Point(92, 285);
            this.tbTN.Name = "tbTN";
            this.tbTN.ReadOnly = true;
            this.tbTN.Size = new System.Drawing.Size(405, 20);
            this.tbTN.TabIndex = 33;
            // 
            // tbMNN
            // 
            this.tbMNN.Location = new System.Drawing.Point(92, 312);
            this.tbMNN.Name = "tbMNN";
            this.tbMNN.ReadOnly = true;
            this.tbMNN.Size = new System.Drawing.Size(405, 20);
            this.tbMNN.TabIndex = 35;
            // 
            // tbDosage
            // 
            this.tbDosage.Location = new System.Drawing.Point(292, 349);
            this.tbDosage.Name = "tbDosage";
            this.tbDosage.ReadOnly = true;
            this.tbDosage.Size = new System.Drawing.Size(205, 20);
            this.tbDosage.TabIndex = 39;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(289, 333);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(67, 13);
            this.label18.TabIndex = 38;
            this.label18.Text = "Дозировка:";
            // 
            // tbLekForm
            // 
            this.tbLekForm.Location = new System.Drawing.Point(16, 349);
            this.tbLekForm.Name = "tbLekForm";
            this.tbLekForm.ReadOnly = true;
            this.tbLekForm.Size = new System.Drawing.Size(270, 20);
            this.tbLekForm.TabIndex = 37;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(13, 333);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(70, 13);
            this.label19.TabIndex = 36;
            this.label19.Text = "Лек. форма:";
            // 
            // mpsGoods
            // 
            this.mpsGoods.Location = new System.Drawing.Point(15, 260);
            this.mpsGoods.Name = "mpsGoods";
            this.mpsGoods.Size = new System.Drawing.Size(360, 20);
            this.mpsGoods.TabIndex = 29;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 244);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(41, 13);
            this.label20.TabIndex = 28;
            this.label20.Text = "Товар:";
            // 
            // rbTN
            // 
            this.rbTN.AutoSize = true;
            this.rbTN.Location = new System.Drawing.Point(16, 286);
            this.rbTN.Name = "rbTN";
            this.rbTN.Size = new System.Drawing.Size(57, 17);
            this.rbTN.TabIndex = 32;
            this.rbTN.TabStop = true;
            this.rbTN.Text = "По ТН";
            this.rbTN.UseVisualStyleBackColor = true;
            this.rbTN.CheckedChanged += new System.EventHandler(this.rbTN_CheckedChanged);
            // 
            // rbMNN
            // 
            this.rbMNN.AutoSize = true;
            this.rbMNN.Checked = true;
            this.rbMNN.Location = new System.Drawing.Point(15, 313);
            this.rbMNN.Name = "rbMNN";
            this.rbMNN.Size = new System.Drawing.Size(67, 17);
            this.rbMNN.TabIndex = 34;
            this.rbMNN.TabStop = true;
            this.rbMNN.Text = "По МНН";
            this.rbMNN.UseVisualStyleBackColor = true;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // FrmLgotaRecipe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 407);
            this.Controls.Add(this.rbMNN);
            this.Controls.Add(this.rbTN);
            this.Controls.Add(this.mpsGoods);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.tbLekForm);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.tbDosage);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.tbMNN);
            this.Controls.Add(this.tbTN);
            this.Controls.Add(this.cbReserve);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.cbFundingSource);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.chkIsVK);
            this.Controls.Add(this.nbQuantity);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.mtbSNILS);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.dtpDate);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbNumber);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbSeries);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbValidPeriodCode);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbPayPercent);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbMKBCode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbPrivilegeCode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbDoctorCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbLPUFoms);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbLPUOgrn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "FrmLgotaRecipe";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Льготный рецепт";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmLgotaRecipe_KeyDown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbLPUOgrn;
        private System.Windows.Forms.TextBox tbLPUFoms;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbDoctorCode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbPrivilegeCode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbMKBCode;
        private System.Windows.Forms.Label label5;
        private ralraRex.CommonEx.Controls.EnumComboBox cbPayPercent;
        private System.Windows.Forms.Label label6;
        private ralraRex.CommonEx.Controls.EnumComboBox cbValidPeriodCode;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbSeries;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbNumber;
        private System.Windows.Forms.Label label9;
        private ralraRex.MetaData.Controls.DateControl dtpDate;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.MaskedTextBox mtbSNILS;
        private System.Windows.Forms.Label label11;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbQuantity;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox chkIsVK;
        private ralraRex.CommonEx.Controls.EnumComboBox cbFundingSource;
        private System.Windows.Forms.Label label14;
        private ralraRex.CommonEx.Controls.EnumComboBox cbReserve;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox tbTN;
        private System.Windows.Forms.TextBox tbMNN;
        private System.Windows.Forms.TextBox tbDosage;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox tbLekForm;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox mpsGoods;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.RadioButton rbTN;
        private System.Windows.Forms.RadioButton rbMNN;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
