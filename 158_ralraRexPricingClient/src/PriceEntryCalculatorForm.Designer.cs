namespace ralraRex.Pricing.Client
{
    partial class PriceEntryCalculatorForm
    {
        private System.ComponentModel.IContainer components;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton1;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton16;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton17;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton18;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton19;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton20;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton21;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private ralraRex.Controls.Controls.ralraRexTextEdit ralraRexTextEdit1;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton2;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton3;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton4;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton5;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton6;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton7;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton8;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton9;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton10;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton11;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton12;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton13;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton14;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton15;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton23;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton24;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton25;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton26;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton27;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton28;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton29;
        private System.Windows.Forms.Label label2;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton30;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton31;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton22;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton32;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton33;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton34;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton35;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton36;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton37;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton38;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton39;
        private ralraRex.Controls.Controls.ralraRexButton ralraRexButton40;
        private ralraRex.Controls.Controls.ralraRexButton btnDenominator;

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
            this.ralraRexButton1 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton16 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton17 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton18 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton19 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton20 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton21 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ralraRexTextEdit1 = new ralraRex.Controls.Controls.ralraRexTextEdit(this.components);
            this.ralraRexButton2 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton3 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton4 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton5 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton6 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton7 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton8 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton9 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton10 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton11 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton12 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton13 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton14 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton15 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton23 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton24 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton25 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton26 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton27 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton28 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton29 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.ralraRexButton30 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton31 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton22 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton32 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton33 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton34 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton35 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton36 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton37 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton38 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton39 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.ralraRexButton40 = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            this.btnDenominator = new ralraRex.Controls.Controls.ralraRexButton(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexTextEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ralraRexButton1
            // 
            this.ralraRexButton1.AllowFocus = false;
            this.ralraRexButton1.Location = new System.Drawing.Point(701, 52);
            this.ralraRexButton1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton1.Name = "ralraRexButton1";
            this.ralraRexButton1.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton1.TabIndex = 1;
            this.ralraRexButton1.Text = "КВ";
            this.ralraRexButton1.ToolTip = "Количество";
            this.ralraRexButton1.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton16
            // 
            this.ralraRexButton16.AllowFocus = false;
            this.ralraRexButton16.Location = new System.Drawing.Point(16, 250);
            this.ralraRexButton16.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton16.Name = "ralraRexButton16";
            this.ralraRexButton16.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton16.TabIndex = 16;
            this.ralraRexButton16.Text = "+";
            this.ralraRexButton16.ToolTip = "Операция сложения";
            this.ralraRexButton16.Click += new System.EventHandler(this.onActionButtonClick);
            // 
            // ralraRexButton17
            // 
            this.ralraRexButton17.AllowFocus = false;
            this.ralraRexButton17.Location = new System.Drawing.Point(115, 250);
            this.ralraRexButton17.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton17.Name = "ralraRexButton17";
            this.ralraRexButton17.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton17.TabIndex = 17;
            this.ralraRexButton17.Text = "-";
            this.ralraRexButton17.ToolTip = "Операция вычитания";
            this.ralraRexButton17.Click += new System.EventHandler(this.onActionButtonClick);
            // 
            // ralraRexButton18
            // 
            this.ralraRexButton18.AllowFocus = false;
            this.ralraRexButton18.Location = new System.Drawing.Point(16, 286);
            this.ralraRexButton18.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton18.Name = "ralraRexButton18";
            this.ralraRexButton18.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton18.TabIndex = 18;
            this.ralraRexButton18.Text = "*";
            this.ralraRexButton18.ToolTip = "Операция умножения";
            this.ralraRexButton18.Click += new System.EventHandler(this.onActionButtonClick);
            // 
            // ralraRexButton19
            // 
            this.ralraRexButton19.AllowFocus = false;
            this.ralraRexButton19.Location = new System.Drawing.Point(115, 286);
            this.ralraRexButton19.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton19.Name = "ralraRexButton19";
            this.ralraRexButton19.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton19.TabIndex = 19;
            this.ralraRexButton19.Text = "/";
            this.ralraRexButton19.ToolTip = "Операция деления";
            this.ralraRexButton19.Click += new System.EventHandler(this.onActionButtonClick);
            // 
            // ralraRexButton20
            // 
            this.ralraRexButton20.AllowFocus = false;
            this.ralraRexButton20.Location = new System.Drawing.Point(213, 250);
            this.ralraRexButton20.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton20.Name = "ralraRexButton20";
            this.ralraRexButton20.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton20.TabIndex = 20;
            this.ralraRexButton20.Text = "(  )";
            this.ralraRexButton20.ToolTip = "Скобки";
            this.ralraRexButton20.Click += new System.EventHandler(this.ralraRexButton20_Click);
            // 
            // ralraRexButton21
            // 
            this.ralraRexButton21.AllowFocus = false;
            this.ralraRexButton21.Location = new System.Drawing.Point(213, 286);
            this.ralraRexButton21.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton21.Name = "ralraRexButton21";
            this.ralraRexButton21.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton21.TabIndex = 21;
            this.ralraRexButton21.Text = "Окр( , )";
            this.ralraRexButton21.ToolTip = "Округление(Параметр, Точность)";
            this.ralraRexButton21.Click += new System.EventHandler(this.ralraRexButton21_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(611, 384);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(91, 28);
            this.btnOK.TabIndex = 23;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(709, 384);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 28);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ralraRexTextEdit1
            // 
            this.ralraRexTextEdit1.Location = new System.Drawing.Point(16, 15);
            this.ralraRexTextEdit1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexTextEdit1.Name = "ralraRexTextEdit1";
            this.ralraRexTextEdit1.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.ralraRexTextEdit1.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.Black;
            this.ralraRexTextEdit1.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.ralraRexTextEdit1.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ralraRexTextEdit1.Size = new System.Drawing.Size(776, 22);
            this.ralraRexTextEdit1.TabIndex = 25;
            // 
            // ralraRexButton2
            // 
            this.ralraRexButton2.AllowFocus = false;
            this.ralraRexButton2.Location = new System.Drawing.Point(16, 87);
            this.ralraRexButton2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton2.Name = "ralraRexButton2";
            this.ralraRexButton2.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton2.TabIndex = 27;
            this.ralraRexButton2.Text = "ЦИ";
            this.ralraRexButton2.ToolTip = "Цена изготовителя";
            this.ralraRexButton2.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton3
            // 
            this.ralraRexButton3.AllowFocus = false;
            this.ralraRexButton3.Location = new System.Drawing.Point(115, 47);
            this.ralraRexButton3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton3.Name = "ralraRexButton3";
            this.ralraRexButton3.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton3.TabIndex = 28;
            this.ralraRexButton3.Text = "ЦРеестр";
            this.ralraRexButton3.ToolTip = "Цена реестровая";
            this.ralraRexButton3.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton4
            // 
            this.ralraRexButton4.AllowFocus = false;
            this.ralraRexButton4.Location = new System.Drawing.Point(115, 87);
            this.ralraRexButton4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton4.Name = "ralraRexButton4";
            this.ralraRexButton4.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton4.TabIndex = 29;
            this.ralraRexButton4.Text = "ПРНацОпт";
            this.ralraRexButton4.ToolTip = "Процент наценки поставщика";
            this.ralraRexButton4.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton5
            // 
            this.ralraRexButton5.AllowFocus = false;
            this.ralraRexButton5.Location = new System.Drawing.Point(603, 87);
            this.ralraRexButton5.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton5.Name = "ralraRexButton5";
            this.ralraRexButton5.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton5.TabIndex = 30;
            this.ralraRexButton5.Text = "СтНДСОпт";
            this.ralraRexButton5.ToolTip = "Ставка НДС поставщика";
            this.ralraRexButton5.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton6
            // 
            this.ralraRexButton6.AllowFocus = false;
            this.ralraRexButton6.Location = new System.Drawing.Point(509, 123);
            this.ralraRexButton6.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton6.Name = "ralraRexButton6";
            this.ralraRexButton6.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton6.TabIndex = 31;
            this.ralraRexButton6.Text = "ПРНац";
            this.ralraRexButton6.ToolTip = "Процент наценки розничный";
            this.ralraRexButton6.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton7
            // 
            this.ralraRexButton7.AllowFocus = false;
            this.ralraRexButton7.Location = new System.Drawing.Point(701, 87);
            this.ralraRexButton7.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton7.Name = "ralraRexButton7";
            this.ralraRexButton7.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton7.TabIndex = 32;
            this.ralraRexButton7.Text = "СтНДСРозн";
            this.ralraRexButton7.ToolTip = "Ставка НДС розничная";
            this.ralraRexButton7.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton8
            // 
            this.ralraRexButton8.AllowFocus = false;
            this.ralraRexButton8.Location = new System.Drawing.Point(16, 123);
            this.ralraRexButton8.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton8.Name = "ralraRexButton8";
            this.ralraRexButton8.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton8.TabIndex = 33;
            this.ralraRexButton8.Text = "ЦПбезНДС";
            this.ralraRexButton8.ToolTip = "Цена поставщика без НДС";
            this.ralraRexButton8.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton9
            // 
            this.ralraRexButton9.AllowFocus = false;
            this.ralraRexButton9.Location = new System.Drawing.Point(115, 123);
            this.ralraRexButton9.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton9.Name = "ralraRexButton9";
            this.ralraRexButton9.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton9.TabIndex = 34;
            this.ralraRexButton9.Text = "НДСОптЕд";
            this.ralraRexButton9.ToolTip = "Сумма НДС поставщика на единицу";
            this.ralraRexButton9.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton10
            // 
            this.ralraRexButton10.AllowFocus = false;
            this.ralraRexButton10.Location = new System.Drawing.Point(213, 123);
            this.ralraRexButton10.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton10.Name = "ralraRexButton10";
            this.ralraRexButton10.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton10.TabIndex = 35;
            this.ralraRexButton10.Text = "ЦПсНДС";
            this.ralraRexButton10.ToolTip = "Цена поставщика с НДС";
            this.ralraRexButton10.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton11
            // 
            this.ralraRexButton11.AllowFocus = false;
            this.ralraRexButton11.Location = new System.Drawing.Point(16, 159);
            this.ralraRexButton11.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton11.Name = "ralraRexButton11";
            this.ralraRexButton11.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton11.TabIndex = 36;
            this.ralraRexButton11.Text = "СПбезНДС";
            this.ralraRexButton11.ToolTip = "Сумма поставщика без НДС";
            this.ralraRexButton11.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton12
            // 
            this.ralraRexButton12.AllowFocus = false;
            this.ralraRexButton12.Location = new System.Drawing.Point(312, 123);
            this.ralraRexButton12.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton12.Name = "ralraRexButton12";
            this.ralraRexButton12.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton12.TabIndex = 37;
            this.ralraRexButton12.Text = "НДСОпт";
            this.ralraRexButton12.ToolTip = "Сумма НДС поставщика";
            this.ralraRexButton12.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton13
            // 
            this.ralraRexButton13.AllowFocus = false;
            this.ralraRexButton13.Location = new System.Drawing.Point(411, 123);
            this.ralraRexButton13.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton13.Name = "ralraRexButton13";
            this.ralraRexButton13.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton13.TabIndex = 38;
            this.ralraRexButton13.Text = "СПсНДС";
            this.ralraRexButton13.ToolTip = "Сумма поставщика с НДС";
            this.ralraRexButton13.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton14
            // 
            this.ralraRexButton14.AllowFocus = false;
            this.ralraRexButton14.Location = new System.Drawing.Point(509, 159);
            this.ralraRexButton14.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton14.Name = "ralraRexButton14";
            this.ralraRexButton14.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton14.TabIndex = 39;
            this.ralraRexButton14.Text = "НацЕдРозн";
            this.ralraRexButton14.ToolTip = "Наценка на единицу розничная";
            this.ralraRexButton14.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton15
            // 
            this.ralraRexButton15.AllowFocus = false;
            this.ralraRexButton15.Location = new System.Drawing.Point(603, 123);
            this.ralraRexButton15.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton15.Name = "ralraRexButton15";
            this.ralraRexButton15.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton15.TabIndex = 40;
            this.ralraRexButton15.Text = "ЦР";
            this.ralraRexButton15.ToolTip = "Цена розничная без НДС";
            this.ralraRexButton15.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton23
            // 
            this.ralraRexButton23.AllowFocus = false;
            this.ralraRexButton23.Location = new System.Drawing.Point(701, 123);
            this.ralraRexButton23.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton23.Name = "ralraRexButton23";
            this.ralraRexButton23.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton23.TabIndex = 41;
            this.ralraRexButton23.Text = "ЦРсНДС";
            this.ralraRexButton23.ToolTip = "Цена розничная с НДС";
            this.ralraRexButton23.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton24
            // 
            this.ralraRexButton24.AllowFocus = false;
            this.ralraRexButton24.Location = new System.Drawing.Point(509, 87);
            this.ralraRexButton24.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton24.Name = "ralraRexButton24";
            this.ralraRexButton24.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton24.TabIndex = 42;
            this.ralraRexButton24.Text = "НДСРозн";
            this.ralraRexButton24.ToolTip = "Сумма НДС розничная";
            this.ralraRexButton24.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton25
            // 
            this.ralraRexButton25.AllowFocus = false;
            this.ralraRexButton25.Location = new System.Drawing.Point(603, 159);
            this.ralraRexButton25.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton25.Name = "ralraRexButton25";
            this.ralraRexButton25.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton25.TabIndex = 43;
            this.ralraRexButton25.Text = "СР";
            this.ralraRexButton25.ToolTip = "Сумма розничая без НДС";
            this.ralraRexButton25.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton26
            // 
            this.ralraRexButton26.AllowFocus = false;
            this.ralraRexButton26.Location = new System.Drawing.Point(701, 159);
            this.ralraRexButton26.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton26.Name = "ralraRexButton26";
            this.ralraRexButton26.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton26.TabIndex = 44;
            this.ralraRexButton26.Text = "СРсНДС";
            this.ralraRexButton26.ToolTip = "Сумма розничая с НДС";
            this.ralraRexButton26.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton27
            // 
            this.ralraRexButton27.AllowFocus = false;
            this.ralraRexButton27.Location = new System.Drawing.Point(16, 321);
            this.ralraRexButton27.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton27.Name = "ralraRexButton27";
            this.ralraRexButton27.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton27.TabIndex = 45;
            this.ralraRexButton27.Text = "Макс( , )";
            this.ralraRexButton27.ToolTip = "Максимальное значение из нескольких";
            this.ralraRexButton27.Click += new System.EventHandler(this.ralraRexButton27_Click);
            // 
            // ralraRexButton28
            // 
            this.ralraRexButton28.AllowFocus = false;
            this.ralraRexButton28.Location = new System.Drawing.Point(115, 321);
            this.ralraRexButton28.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton28.Name = "ralraRexButton28";
            this.ralraRexButton28.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton28.TabIndex = 46;
            this.ralraRexButton28.Text = "Мин( , )";
            this.ralraRexButton28.ToolTip = "Минимальное значение из нескольких";
            this.ralraRexButton28.Click += new System.EventHandler(this.ralraRexButton28_Click);
            // 
            // ralraRexButton29
            // 
            this.ralraRexButton29.AllowFocus = false;
            this.ralraRexButton29.Location = new System.Drawing.Point(213, 321);
            this.ralraRexButton29.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton29.Name = "ralraRexButton29";
            this.ralraRexButton29.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton29.TabIndex = 47;
            this.ralraRexButton29.Text = "( ? : )";
            this.ralraRexButton29.ToolTip = "Тринарный оператор для условий";
            this.ralraRexButton29.Click += new System.EventHandler(this.ralraRexButton29_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(16, 390);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(298, 17);
            this.label2.TabIndex = 48;
            this.label2.Text = "ВНИМАНИЕ: Валидация формул отключена";
            // 
            // ralraRexButton30
            // 
            this.ralraRexButton30.AllowFocus = false;
            this.ralraRexButton30.Location = new System.Drawing.Point(509, 194);
            this.ralraRexButton30.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton30.Name = "ralraRexButton30";
            this.ralraRexButton30.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton30.TabIndex = 49;
            this.ralraRexButton30.Text = "ПРНацМакс";
            this.ralraRexButton30.ToolTip = "Максимальный процент наценки";
            this.ralraRexButton30.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton31
            // 
            this.ralraRexButton31.AllowFocus = false;
            this.ralraRexButton31.Location = new System.Drawing.Point(679, 194);
            this.ralraRexButton31.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton31.Name = "ralraRexButton31";
            this.ralraRexButton31.Size = new System.Drawing.Size(113, 28);
            this.ralraRexButton31.TabIndex = 50;
            this.ralraRexButton31.Text = "ЦРсНДСМакс";
            this.ralraRexButton31.ToolTip = "Максимальная розничная цена";
            this.ralraRexButton31.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton22
            // 
            this.ralraRexButton22.AllowFocus = false;
            this.ralraRexButton22.Location = new System.Drawing.Point(504, 250);
            this.ralraRexButton22.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton22.Name = "ralraRexButton22";
            this.ralraRexButton22.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton22.TabIndex = 51;
            this.ralraRexButton22.Text = "==";
            this.ralraRexButton22.ToolTip = "Равно";
            this.ralraRexButton22.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton32
            // 
            this.ralraRexButton32.AllowFocus = false;
            this.ralraRexButton32.Location = new System.Drawing.Point(504, 286);
            this.ralraRexButton32.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton32.Name = "ralraRexButton32";
            this.ralraRexButton32.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton32.TabIndex = 52;
            this.ralraRexButton32.Text = "!=";
            this.ralraRexButton32.ToolTip = "Не равно";
            this.ralraRexButton32.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton33
            // 
            this.ralraRexButton33.AllowFocus = false;
            this.ralraRexButton33.Location = new System.Drawing.Point(603, 250);
            this.ralraRexButton33.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton33.Name = "ralraRexButton33";
            this.ralraRexButton33.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton33.TabIndex = 53;
            this.ralraRexButton33.Text = ">";
            this.ralraRexButton33.ToolTip = "Больше";
            this.ralraRexButton33.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton34
            // 
            this.ralraRexButton34.AllowFocus = false;
            this.ralraRexButton34.Location = new System.Drawing.Point(603, 286);
            this.ralraRexButton34.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton34.Name = "ralraRexButton34";
            this.ralraRexButton34.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton34.TabIndex = 54;
            this.ralraRexButton34.Text = "<";
            this.ralraRexButton34.ToolTip = "Меньше";
            this.ralraRexButton34.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton35
            // 
            this.ralraRexButton35.AllowFocus = false;
            this.ralraRexButton35.Location = new System.Drawing.Point(701, 250);
            this.ralraRexButton35.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton35.Name = "ralraRexButton35";
            this.ralraRexButton35.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton35.TabIndex = 55;
            this.ralraRexButton35.Text = ">=";
            this.ralraRexButton35.ToolTip = "Больше либо равно";
            this.ralraRexButton35.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton36
            // 
            this.ralraRexButton36.AllowFocus = false;
            this.ralraRexButton36.Location = new System.Drawing.Point(701, 286);
            this.ralraRexButton36.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton36.Name = "ralraRexButton36";
            this.ralraRexButton36.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton36.TabIndex = 56;
            this.ralraRexButton36.Text = "<=";
            this.ralraRexButton36.ToolTip = "Меньше либо равно";
            this.ralraRexButton36.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton37
            // 
            this.ralraRexButton37.AllowFocus = false;
            this.ralraRexButton37.Location = new System.Drawing.Point(504, 321);
            this.ralraRexButton37.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton37.Name = "ralraRexButton37";
            this.ralraRexButton37.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton37.TabIndex = 57;
            this.ralraRexButton37.Text = "&&&&";
            this.ralraRexButton37.ToolTip = "И";
            this.ralraRexButton37.Click += new System.EventHandler(this.ralraRexButton37_Click);
            // 
            // ralraRexButton38
            // 
            this.ralraRexButton38.AllowFocus = false;
            this.ralraRexButton38.Location = new System.Drawing.Point(603, 321);
            this.ralraRexButton38.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton38.Name = "ralraRexButton38";
            this.ralraRexButton38.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton38.TabIndex = 58;
            this.ralraRexButton38.Text = "||";
            this.ralraRexButton38.ToolTip = "ИЛИ";
            this.ralraRexButton38.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton39
            // 
            this.ralraRexButton39.AllowFocus = false;
            this.ralraRexButton39.Location = new System.Drawing.Point(411, 87);
            this.ralraRexButton39.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton39.Name = "ralraRexButton39";
            this.ralraRexButton39.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton39.TabIndex = 59;
            this.ralraRexButton39.Text = "ФактПрНац";
            this.ralraRexButton39.ToolTip = "Фактический Процент Наценки";
            this.ralraRexButton39.Click += new System.EventHandler(this.onButtonItemClick);
            // 
            // ralraRexButton40
            // 
            this.ralraRexButton40.AllowFocus = false;
            this.ralraRexButton40.Location = new System.Drawing.Point(312, 286);
            this.ralraRexButton40.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ralraRexButton40.Name = "ralraRexButton40";
            this.ralraRexButton40.Size = new System.Drawing.Size(91, 28);
            this.ralraRexButton40.TabIndex = 60;
            this.ralraRexButton40.Text = "Усечь( , )";
            this.ralraRexButton40.ToolTip = "Усечь(Параметр, Точность)";
            this.ralraRexButton40.Click += new System.EventHandler(this.ralraRexButton40_Click);
            // 
            // btnDenominator
            // 
            this.btnDenominator.AllowFocus = false;
            this.btnDenominator.Location = new System.Drawing.Point(213, 159);
            this.btnDenominator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnDenominator.Name = "btnDenominator";
            this.btnDenominator.Size = new System.Drawing.Size(91, 28);
            this.btnDenominator.TabIndex = 61;
            this.btnDenominator.Text = "З";
            this.btnDenominator.ToolTip = "Знаменатель";
            this.btnDenominator.Click += new System.EventHandler(this.Denomenator_Click);
            // 
            // PriceEntryCalculatorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(809, 422);
            this.Controls.Add(this.btnDenominator);
            this.Controls.Add(this.ralraRexButton40);
            this.Controls.Add(this.ralraRexButton39);
            this.Controls.Add(this.ralraRexButton38);
            this.Controls.Add(this.ralraRexButton37);
            this.Controls.Add(this.ralraRexButton36);
            this.Controls.Add(this.ralraRexButton35);
            this.Controls.Add(this.ralraRexButton34);
            this.Controls.Add(this.ralraRexButton33);
            this.Controls.Add(this.ralraRexButton32);
            this.Controls.Add(this.ralraRexButton22);
            this.Controls.Add(this.ralraRexButton31);
            this.Controls.Add(this.ralraRexButton30);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ralraRexButton29);
            this.Controls.Add(this.ralraRexButton28);
            this.Controls.Add(this.ralraRexButton27);
            this.Controls.Add(this.ralraRexButton26);
            this.Controls.Add(this.ralraRexButton25);
            this.Controls.Add(this.ralraRexButton24);
            this.Controls.Add(this.ralraRexButton23);
            this.Controls.Add(this.ralraRexButton15);
            this.Controls.Add(this.ralraRexButton14);
            this.Controls.Add(this.ralraRexButton13);
            this.Controls.Add(this.ralraRexButton12);
            this.Controls.Add(this.ralraRexButton11);
            this.Controls.Add(this.ralraRexButton10);
            this.Controls.Add(this.ralraRexButton9);
            this.Controls.Add(this.ralraRexButton8);
            this.Controls.Add(this.ralraRexButton7);
            this.Controls.Add(this.ralraRexButton6);
            this.Controls.Add(this.ralraRexButton5);
            this.Controls.Add(this.ralraRexButton4);
            this.Controls.Add(this.ralraRexButton3);
            this.Controls.Add(this.ralraRexButton2);
            this.Controls.Add(this.ralraRexTextEdit1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ralraRexButton21);
            this.Controls.Add(this.ralraRexButton20);
            this.Controls.Add(this.ralraRexButton19);
            this.Controls.Add(this.ralraRexButton18);
            this.Controls.Add(this.ralraRexButton17);
            this.Controls.Add(this.ralraRexButton16);
            this.Controls.Add(this.ralraRexButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.Name = "PriceEntryCalculatorForm";
            this.Text = "Формула";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PriceEntryCalculatorForm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexTextEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
