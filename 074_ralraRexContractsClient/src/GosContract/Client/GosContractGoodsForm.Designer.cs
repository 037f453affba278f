using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    partial class GosContractGoodsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.bCancel = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSpecName = new System.Windows.Forms.TextBox();
            this.nbQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nbPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.chkImportant = new System.Windows.Forms.CheckBox();
            this.dtpDateRegPrice = new ralraRex.MetaData.Controls.DateControl();
            this.lDateRegPrice = new System.Windows.Forms.Label();
            this.nbRegPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.lRegPrice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbLgota = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbGoods = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.tbProducer = new System.Windows.Forms.TextBox();
            this.tbMnn = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbUnit = new System.Windows.Forms.TextBox();
            this.chkSupAgreement = new System.Windows.Forms.CheckBox();
            this.nbSupAgreementQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label8 = new System.Windows.Forms.Label();
            this.chkOverSupply = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nbAddQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.cbControlType = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbSpecProducer = new System.Windows.Forms.TextBox();
            this.tbSpecUnit = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 325);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(618, 29);
            this.panel1.TabIndex = 31;
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(540, 3);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 1;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            this.bOK.Location = new System.Drawing.Point(459, 3);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 127);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 26);
            this.label2.TabIndex = 13;
            this.label2.Text = "Наименование\r\nпо контракту:";
            // 
            // tbSpecName
            // 
            this.tbSpecName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.tbSpecName.Location = new System.Drawing.Point(104, 133);
            this.tbSpecName.MaxLength = 255;
            this.tbSpecName.Name = "tbSpecName";
            this.tbSpecName.Size = new System.Drawing.Size(338, 20);
            this.tbSpecName.TabIndex = 14;
            // 
            // nbQty
            // 
            this.nbQty.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.nbQty.DecimalPlaces = 0;
            this.nbQty.DecimalSeparator = '.';
            this.nbQty.Location = new System.Drawing.Point(513, 185);
            this.nbQty.Margin = new System.Windows.Forms.Padding(2);
            this.nbQty.MaxLength = 17;
            this.nbQty.Name = "nbQty";
            this.nbQty.Positive = true;
            this.nbQty.Size = new System.Drawing.Size(95, 20);
            this.nbQty.TabIndex = 22;
            this.nbQty.Text = "0";
            this.nbQty.ThousandSeparator = ' ';
            this.nbQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numbers;
            this.nbQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(433, 188);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Количество:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(245, 188);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Цена:";
            // 
            // nbPrice
            // 
            this.nbPrice.DecimalPlaces = 2;
            this.nbPrice.DecimalSeparator = '.';
            this.nbPrice.Location = new System.Drawing.Point(286, 185);
            this.nbPrice.Margin = new System.Windows.Forms.Padding(2);
            this.nbPrice.MaxLength = 17;
            this.nbPrice.Name = "nbPrice";
            this.nbPrice.Positive = true;
            this.nbPrice.Size = new System.Drawing.Size(71, 20);
            this.nbPrice.TabIndex = 20;
            this.nbPrice.Text = "0.00";
            this.nbPrice.ThousandSeparator = ' ';
            this.nbPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numbers;
            this.nbPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // chkImportant
            // 
            this.chkImportant.AutoSize = true;
            this.chkImportant.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkImportant.Enabled = false;
            this.chkImportant.Location = new System.Drawing.Point(104, 106);
            this.chkImportant.Name = "chkImportant";
            this.chkImportant.Size = new System.Drawing.Size(67, 17);
            this.chkImportant.TabIndex = 8;
            this.chkImportant.TabStop = false;
            this.chkImportant.Text = "ЖНВЛП";
            this.chkImportant.UseVisualStyleBackColor = true;
            // 
            // dtpDateRegPrice
            // 
            this.dtpDateRegPrice.BackColor = SystemColors.Control;
            this.dtpDateRegPrice.Checked = true;
            this.dtpDateRegPrice.DefaultDay = 8;
            this.dtpDateRegPrice.DefaultMonth = 12;
            this.dtpDateRegPrice.DefaultYear = 2008;
            this.dtpDateRegPrice.ErrorColor = System.Drawing.Color.Red;
            this.dtpDateRegPrice.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDateRegPrice.Location = new System.Drawing.Point(512, 104);
            this.dtpDateRegPrice.Margin = new System.Windows.Forms.Padding(2);
            this.dtpDateRegPrice.Mask = "00/00/0000";
            this.dtpDateRegPrice.MaxDate = new System.DateTime(0L);
            this.dtpDateRegPrice.MinDate = new System.DateTime(0L);
            this.dtpDateRegPrice.Name = "dtpDateRegPrice";
            this.dtpDateRegPrice.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDateRegPrice.ReadOnly = true;
            this.dtpDateRegPrice.Size = new System.Drawing.Size(95, 20);
            this.dtpDateRegPrice.TabIndex = 12;
            this.dtpDateRegPrice.TabStop = false;
            this.dtpDateRegPrice.Text = "08122008";
            this.dtpDateRegPrice.Value = new System.DateTime(2008, 12, 8, 14, 29, 38, 343);
            this.dtpDateRegPrice.Visible = false;
            // 
            // lDateRegPrice
            // 
            this.lDateRegPrice.AutoSize = true;
            this.lDateRegPrice.Enabled = false;
            this.lDateRegPrice.Location = new System.Drawing.Point(376, 107);
            this.lDateRegPrice.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lDateRegPrice.Name = "lDateRegPrice";
            this.lDateRegPrice.Size = new System.Drawing.Size(132, 13);
            this.lDateRegPrice.TabIndex = 11;
            this.lDateRegPrice.Text = "Дата регистрации цены:";
            this.lDateRegPrice.Visible = false;
            // 
            // nbRegPrice
            // 
            this.nbRegPrice.DecimalPlaces = 2;
            this.nbRegPrice.DecimalSeparator = '.';
            this.nbRegPrice.Location = new System.Drawing.Point(285, 104);
            this.nbRegPrice.Margin = new System.Windows.Forms.Padding(2);
            this.nbRegPrice.MaxLength = 17;
            this.nbRegPrice.Name = "nbRegPrice";
            this.nbRegPrice.Positive = true;
            this.nbRegPrice.ReadOnly = true;
            this.nbRegPrice.Size = new System.Drawing.Size(71, 20);
            this.nbRegPrice.TabIndex = 10;
            this.nbRegPrice.TabStop = false;
            this.nbRegPrice.Text = "0.00";
            this.nbRegPrice.ThousandSeparator = ' ';
            this.nbRegPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numbers;
            this.nbRegPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.nbRegPrice.Visible = false;
            // 
            // lRegPrice
            // 
            this.lRegPrice.AutoSize = true;
            this.lRegPrice.Enabled = false;
            this.lRegPrice.Location = new System.Drawing.Point(180, 107);
            this.lRegPrice.Name = "lRegPrice";
            this.lRegPrice.Size = new System.Drawing.Size(100, 13);
            this.lRegPrice.TabIndex = 9;
            this.lRegPrice.Text = "Цена гос реестра:";
            this.lRegPrice.Visible = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(455, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Льгота:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(63, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "МНН:";
            // 
            // tbLgota
            // 
            this.tbLgota.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.tbLgota.Location = new System.Drawing.Point(507, 2);
            this.tbLgota.Name = "tbLgota";
            this.tbLgota.ReadOnly = true;
            this.tbLgota.Size = new System.Drawing.Size(100, 20);
            this.tbLgota.TabIndex = 1;
            this.tbLgota.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(57, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Товар:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Производитель:";
            // 
            // tbGoods
            // 
            this.tbGoods.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.tbGoods.ClearTextOnValidatingIfValueIsEmpty = true;
            this.tbGoods.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.tbGoods.FocusAfterSelectEntity = true;
            this.tbGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.tbGoods.Location = new System.Drawing.Point(104, 28);
            this.tbGoods.Name = "tbGoods";
            this.tbGoods.PluginMnemocode = "GOODS2";
            this.tbGoods.SelectNextControlAfterSelectEntity = false;
            this.tbGoods.Size = new System.Drawing.Size(504, 20);
            this.tbGoods.TabIndex = 1;
            this.tbGoods.TabStop = false;
            this.tbGoods.UseEnterToOpenPlugin = true;
            this.tbGoods.UseSpaceToOpenPlugin = true;
            this.tbGoods.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.GoodsSelector_BeforePluginShow);
            this.tbGoods.ValueChanged += new System.EventHandler(this.GoodsSelector_ValueChanged);
            // 
            // tbProducer
            // 
            this.tbProducer.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.tbProducer.Location = new System.Drawing.Point(104, 54);
            this.tbProducer.Name = "tbProducer";
            this.tbProducer.ReadOnly = true;
            this.tbProducer.Size = new System.Drawing.Size(503, 20);
            this.tbProducer.TabIndex = 5;
            this.tbProducer.TabStop = false;
            // 
            // tbMnn
            // 
            this.tbMnn.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.tbMnn.Location = new System.Drawing.Point(104, 80);
            this.tbMnn.Name = "tbMnn";
            this.tbMnn.ReadOnly = true;
            this.tbMnn.Size = new System.Drawing.Size(503, 20);
            this.tbMnn.TabIndex = 7;
            this.tbMnn.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(47, 188);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Ед. изм.:";
            // 
            // tbUnit
            // 
            this.tbUnit.Location = new System.Drawing.Point(105, 185);
            this.tbUnit.MaxLength = 40;
            this.tbUnit.Name = "tbUnit";
            this.tbUnit.Size = new System.Drawing.Size(106, 20);
            this.tbUnit.TabIndex = 18;
            // 
            // chkSupAgreement
            // 
            this.chkSupAgreement.AutoSize = true;
            this.chkSupAgreement.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSupAgreement.Location = new System.Drawing.Point(243, 211);
            this.chkSupAgreement.Name = "chkSupAgreement";
            this.chkSupAgreement.Size = new System.Drawing.Size(114, 17);
            this.chkSupAgreement.TabIndex = 24;
            this.chkSupAgreement.Text = "Доп. соглашение";
            this.chkSupAgreement.UseVisualStyleBackColor = true;
            this.chkSupAgreement.CheckedChanged += new System.EventHandler(this.chkSupAgreement_CheckedChanged);
            // 
            // nbSupAgreementQty
            // 
            this.nbSupAgreementQty.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.nbSupAgreementQty.DecimalPlaces = 0;
            this.nbSupAgreementQty.DecimalSeparator = '.';
            this.nbSupAgreementQty.Enabled = false;
            this.nbSupAgreementQty.Location = new System.Drawing.Point(513, 209);
            this.nbSupAgreementQty.Margin = new System.Windows.Forms.Padding(2);
            this.nbSupAgreementQty.MaxLength = 17;
            this.nbSupAgreementQty.Name = "nbSupAgreementQty";
            this.nbSupAgreementQty.Positive = true;
            this.nbSupAgreementQty.Size = new System.Drawing.Size(95, 20);
            this.nbSupAgreementQty.TabIndex = 26;
            this.nbSupAgreementQty.Text = "0";
            this.nbSupAgreementQty.ThousandSeparator = ' ';
            this.nbSupAgreementQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numbers;
            this.nbSupAgreementQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(363, 212);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(146, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "Кол-во по доп соглашению:";
            // 
            // chkOverSupply
            // 
            this.chkOverSupply.AutoSize = true;
            this.chkOverSupply.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkOverSupply.Location = new System.Drawing.Point(108, 211);
            this.chkOverSupply.Name = "chkOverSupply";
            this.chkOverSupply.Size = new System.Drawing.Size(103, 17);
            this.chkOverSupply.TabIndex = 23;
            this.chkOverSupply.Text = "Сверхпоставка";
            this.chkOverSupply.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(22, 261);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 13);
            this.label10.TabIndex = 29;
            this.label10.Text = "Комментарий:";
            // 
            // tbComment
            // 
            this.tbComment.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.tbComment.Location = new System.Drawing.Point(108, 258);
            this.tbComment.MaxLength = 300;
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(503, 53);
            this.tbComment.TabIndex = 30;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(442, 236);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 13);
            this.label11.TabIndex = 27;
            this.label11.Text = "Выполнено:";
            // 
            // nbAddQty
            // 
            this.nbAddQty.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.nbAddQty.BackColor = SystemColors.Control;
            this.nbAddQty.DecimalPlaces = 0;
            this.nbAddQty.DecimalSeparator = '.';
            this.nbAddQty.Enabled = false;
            this.nbAddQty.Location = new System.Drawing.Point(513, 233);
            this.nbAddQty.Margin = new System.Windows.Forms.Padding(2);
            this.nbAddQty.MaxLength = 17;
            this.nbAddQty.Name = "nbAddQty";
            this.nbAddQty.Positive = true;
            this.nbAddQty.ReadOnly = true;
            this.nbAddQty.Size = new System.Drawing.Size(95, 20);
            this.nbAddQty.TabIndex = 28;
            this.nbAddQty.TabStop = false;
            this.nbAddQty.Text = "0";
            this.nbAddQty.ThousandSeparator = ' ';
            this.nbAddQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Numbers;
            this.nbAddQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // cbControlType
            // 
            this.cbControlType.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.cbControlType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbControlType.FormattingEnabled = true;
            this.cbControlType.Location = new System.Drawing.Point(512, 133);
            this.cbControlType.Name = "cbControlType";
            this.cbControlType.Size = new System.Drawing.Size(95, 21);
            this.cbControlType.TabIndex = 16;
            // 
            // label12
            // 
            this.label12.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(448, 136);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 13);
            this.label12.TabIndex = 15;
            this.label12.Text = "Контроль:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 153);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(86, 26);
            this.label13.TabIndex = 32;
            this.label13.Text = "Производитель\r\nпо контракту:";
            // 
            // tbSpecProducer
            // 
            this.tbSpecProducer.Location = new System.Drawing.Point(104, 157);
            this.tbSpecProducer.Name = "tbSpecProducer";
            this.tbSpecProducer.Size = new System.Drawing.Size(314, 20);
            this.tbSpecProducer.TabIndex = 33;
            // 
            // tbSpecUnit
            // 
            this.tbSpecUnit.Location = new System.Drawing.Point(513, 159);
            this.tbSpecUnit.Name = "tbSpecUnit";
            this.tbSpecUnit.Size = new System.Drawing.Size(94, 20);
            this.tbSpecUnit.TabIndex = 34;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(424, 156);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(82, 26);
            this.label14.TabIndex = 35;
            this.label14.Text = "Ед. измерения\r\nпо контракту:";
            // 
            // GosContractGoodsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(618, 354);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.tbSpecUnit);
            this.Controls.Add(this.tbSpecProducer);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cbControlType);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.nbAddQty);
            this.Controls.Add(this.tbComment);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.chkOverSupply);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nbSupAgreementQty);
            this.Controls.Add(this.chkSupAgreement);
            this.Controls.Add(this.tbUnit);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbMnn);
            this.Controls.Add(this.tbProducer);
            this.Controls.Add(this.tbGoods);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbLgota);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nbRegPrice);
            this.Controls.Add(this.lRegPrice);
            this.Controls.Add(this.dtpDateRegPrice);
            this.Controls.Add(this.lDateRegPrice);
            this.Controls.Add(this.chkImportant);
            this.Controls.Add(this.nbPrice);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nbQty);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbSpecName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(626, 358);
            this.Name = "GosContractGoodsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Товар гос контракта";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSpecName;
        private ralraRexNumericBox nbQty;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label3;
        private ralraRexNumericBox nbPrice;
        private System.Windows.Forms.CheckBox chkImportant;
        private DateControl dtpDateRegPrice;
        private System.Windows.Forms.Label lDateRegPrice;
        private ralraRexNumericBox nbRegPrice;
        private System.Windows.Forms.Label lRegPrice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbLgota;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private MetaPluginDictionarySelectControl tbGoods;
        private System.Windows.Forms.TextBox tbProducer;
        private System.Windows.Forms.TextBox tbMnn;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbUnit;
        private System.Windows.Forms.CheckBox chkSupAgreement;
        private ralraRexNumericBox nbSupAgreementQty;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chkOverSupply;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.Label label11;
        private ralraRexNumericBox nbAddQty;
        private System.Windows.Forms.ComboBox cbControlType;
        private System.Windows.Forms.Label label12;
        private Label label13;
        private TextBox tbSpecProducer;
        private TextBox tbSpecUnit;
        private Label label14;
    }
}
