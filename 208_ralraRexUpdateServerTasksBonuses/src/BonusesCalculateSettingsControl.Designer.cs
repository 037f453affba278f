namespace ralraRex.UpdateServer.Tasks.BonusesCalculate
{
    partial class BonusesCalculateSettingsControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbRestoreType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbRestoreDestination = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.chAutomaticPeriod = new System.Windows.Forms.CheckBox();
            this.tbCodeMM = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbContractor = new System.Windows.Forms.ComboBox();
            this.numPeriodDays = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numPeriodDays)).BeginInit();
            this.SuspendLayout();
            // 
            // cbRestoreType
            // 
            this.cbRestoreType.FormattingEnabled = true;
            this.cbRestoreType.Location = new System.Drawing.Point(12, 132);
            this.cbRestoreType.Name = "cbRestoreType";
            this.cbRestoreType.Size = new System.Drawing.Size(361, 21);
            this.cbRestoreType.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 116);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Тип восстановления:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 164);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Тип объекта восстановления:";
            // 
            // cbRestoreDestination
            // 
            this.cbRestoreDestination.FormattingEnabled = true;
            this.cbRestoreDestination.Location = new System.Drawing.Point(12, 180);
            this.cbRestoreDestination.Name = "cbRestoreDestination";
            this.cbRestoreDestination.Size = new System.Drawing.Size(361, 21);
            this.cbRestoreDestination.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Период:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(152, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "дней";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Контрагент:";
            // 
            // chAutomaticPeriod
            // 
            this.chAutomaticPeriod.AutoSize = true;
            this.chAutomaticPeriod.Location = new System.Drawing.Point(12, 38);
            this.chAutomaticPeriod.Name = "chAutomaticPeriod";
            this.chAutomaticPeriod.Size = new System.Drawing.Size(351, 17);
            this.chAutomaticPeriod.TabIndex = 12;
            this.chAutomaticPeriod.Text = "Автоматическое вычисление периода (при заданных кодах ММ)";
            this.chAutomaticPeriod.UseVisualStyleBackColor = true;
            this.chAutomaticPeriod.CheckedChanged += new System.EventHandler(this.chAutomaticPeriod_CheckedChanged);
            // 
            // tbCodeMM
            // 
            this.tbCodeMM.Location = new System.Drawing.Point(12, 230);
            this.tbCodeMM.Multiline = true;
            this.tbCodeMM.Name = "tbCodeMM";
            this.tbCodeMM.Size = new System.Drawing.Size(361, 46);
            this.tbCodeMM.TabIndex = 13;
            this.tbCodeMM.TextChanged += new System.EventHandler(this.tbCodeMM_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 214);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(179, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Коды ММ (через точку с запятой):";
            // 
            // cbContractor
            // 
            this.cbContractor.FormattingEnabled = true;
            this.cbContractor.Location = new System.Drawing.Point(12, 84);
            this.cbContractor.Name = "cbContractor";
            this.cbContractor.Size = new System.Drawing.Size(361, 21);
            this.cbContractor.TabIndex = 15;
            // 
            // numPeriodDays
            // 
            this.numPeriodDays.Location = new System.Drawing.Point(63, 5);
            this.numPeriodDays.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.numPeriodDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPeriodDays.Name = "numPeriod";
            this.numPeriodDays.Size = new System.Drawing.Size(80, 20);
            this.numPeriodDays.TabIndex = 16;
            this.numPeriodDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // BonusesCalculateSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numPeriodDays);
            this.Controls.Add(this.cbContractor);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbCodeMM);
            this.Controls.Add(this.chAutomaticPeriod);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbRestoreDestination);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbRestoreType);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "BonusesCalculateSettingsControl";
            this.Size = new System.Drawing.Size(391, 286);
            ((System.ComponentModel.ISupportInitialize)(this.numPeriodDays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbRestoreType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbRestoreDestination;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chAutomaticPeriod;
        private System.Windows.Forms.TextBox tbCodeMM;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbContractor;
        private System.Windows.Forms.NumericUpDown numPeriodDays;
    }
}
