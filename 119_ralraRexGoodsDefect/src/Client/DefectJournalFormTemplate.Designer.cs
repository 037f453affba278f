namespace ralraRex.GoodsDefect.Client
{
    partial class DefectJournalFormTemplate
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
            this.dateCreate = new ralraRex.MetaData.Controls.DateControl();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbPageDefectSettings = new System.Windows.Forms.TabPage();
            this.cbCheckRemains = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbLengthSeries = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbLengthDrug = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageNote = new System.Windows.Forms.TabPage();
            this.rtbNote = new System.Windows.Forms.RichTextBox();
            this.txtBoxUser = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ucMultiSelect = new ralraRex.CommonEx.Controls.ucStoreContractorMultiSelect();
            this.pBottom.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tbPageDefectSettings.SuspendLayout();
            this.tabPageNote.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(333, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(408, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(258, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 382);
            this.pBottom.Size = new System.Drawing.Size(486, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(90, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(174, 3);
            // 
            // dateCreate
            // 
            this.dateCreate.Checked = true;
            this.dateCreate.DefaultDay = 24;
            this.dateCreate.DefaultMonth = 3;
            this.dateCreate.DefaultYear = 2010;
            this.dateCreate.ErrorColor = System.Drawing.Color.Red;
            this.dateCreate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dateCreate.Location = new System.Drawing.Point(54, 2);
            this.dateCreate.Mask = "00/00/0000";
            this.dateCreate.MaxDate = new System.DateTime(((long)(0)));
            this.dateCreate.MinDate = new System.DateTime(((long)(0)));
            this.dateCreate.Name = "dateCreate";
            this.dateCreate.NormalColor = System.Drawing.SystemColors.Window;
            this.dateCreate.Size = new System.Drawing.Size(94, 20);
            this.dateCreate.TabIndex = 2;
            this.dateCreate.Text = "24032010";
            this.dateCreate.Value = new System.DateTime(2010, 3, 24, 10, 9, 21, 796);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Дата:";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tbPageDefectSettings);
            this.tabControl1.Controls.Add(this.tabPageNote);
            this.tabControl1.Location = new System.Drawing.Point(0, 252);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(483, 128);
            this.tabControl1.TabIndex = 12;
            // 
            // tbPageDefectSettings
            // 
            this.tbPageDefectSettings.Controls.Add(this.cbCheckRemains);
            this.tbPageDefectSettings.Controls.Add(this.label5);
            this.tbPageDefectSettings.Controls.Add(this.tbLengthSeries);
            this.tbPageDefectSettings.Controls.Add(this.label6);
            this.tbPageDefectSettings.Controls.Add(this.tbLengthDrug);
            this.tbPageDefectSettings.Controls.Add(this.label7);
            this.tbPageDefectSettings.Location = new System.Drawing.Point(4, 22);
            this.tbPageDefectSettings.Name = "tbPageDefectSettings";
            this.tbPageDefectSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tbPageDefectSettings.Size = new System.Drawing.Size(475, 102);
            this.tbPageDefectSettings.TabIndex = 0;
            this.tbPageDefectSettings.Text = "Настройки поиска фальсификатов";
            this.tbPageDefectSettings.UseVisualStyleBackColor = true;
            // 
            // cbCheckRemains
            // 
            this.cbCheckRemains.FormattingEnabled = true;
            this.cbCheckRemains.Items.AddRange(new object[] {
            "Да",
            "Нет"});
            this.cbCheckRemains.Location = new System.Drawing.Point(208, 61);
            this.cbCheckRemains.Name = "cbCheckRemains";
            this.cbCheckRemains.Size = new System.Drawing.Size(59, 21);
            this.cbCheckRemains.TabIndex = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(59, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(143, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Проверять только остатки";
            // 
            // tbLengthSeries
            // 
            this.tbLengthSeries.Location = new System.Drawing.Point(208, 35);
            this.tbLengthSeries.Name = "tbLengthSeries";
            this.tbLengthSeries.Size = new System.Drawing.Size(59, 20);
            this.tbLengthSeries.TabIndex = 16;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(50, 38);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(152, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Количество символов серии";
            // 
            // tbLengthDrug
            // 
            this.tbLengthDrug.Location = new System.Drawing.Point(208, 9);
            this.tbLengthDrug.Name = "tbLengthDrug";
            this.tbLengthDrug.Size = new System.Drawing.Size(59, 20);
            this.tbLengthDrug.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(196, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Количество символов наименования";
            // 
            // tabPageNote
            // 
            this.tabPageNote.Controls.Add(this.rtbNote);
            this.tabPageNote.Location = new System.Drawing.Point(4, 22);
            this.tabPageNote.Name = "tabPageNote";
            this.tabPageNote.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNote.Size = new System.Drawing.Size(475, 102);
            this.tabPageNote.TabIndex = 1;
            this.tabPageNote.Text = "Примечание";
            this.tabPageNote.UseVisualStyleBackColor = true;
            // 
            // rtbNote
            // 
            this.rtbNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbNote.Location = new System.Drawing.Point(3, 3);
            this.rtbNote.Name = "rtbNote";
            this.rtbNote.Size = new System.Drawing.Size(469, 96);
            this.rtbNote.TabIndex = 11;
            this.rtbNote.Text = "";
            // 
            // txtBoxUser
            // 
            this.txtBoxUser.Location = new System.Drawing.Point(93, 224);
            this.txtBoxUser.Name = "txtBoxUser";
            this.txtBoxUser.ReadOnly = true;
            this.txtBoxUser.Size = new System.Drawing.Size(178, 20);
            this.txtBoxUser.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 227);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Ответственный";
            // 
            // ucMultiSelect
            // 
            this.ucMultiSelect.Location = new System.Drawing.Point(0, 24);
            this.ucMultiSelect.Name = "ucMultiSelect";
            this.ucMultiSelect.Size = new System.Drawing.Size(419, 194);
            this.ucMultiSelect.TabIndex = 15;
            // 
            // DefectJournalFormTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 411);
            this.Controls.Add(this.txtBoxUser);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateCreate);
            this.Controls.Add(this.ucMultiSelect);
            this.Controls.Add(this.label3);
            this.MinimumSize = new System.Drawing.Size(16, 410);
            this.Name = "DefectJournalFormTemplate";
            this.Text = "DefectJournalFormTemplate";
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.ucMultiSelect, 0);
            this.Controls.SetChildIndex(this.dateCreate, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.txtBoxUser, 0);
            this.pBottom.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tbPageDefectSettings.ResumeLayout(false);
            this.tbPageDefectSettings.PerformLayout();
            this.tabPageNote.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ralraRex.MetaData.Controls.DateControl dateCreate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tbPageDefectSettings;
        private System.Windows.Forms.ComboBox cbCheckRemains;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbLengthSeries;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbLengthDrug;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabPage tabPageNote;
        private System.Windows.Forms.RichTextBox rtbNote;
        private System.Windows.Forms.TextBox txtBoxUser;
        private System.Windows.Forms.Label label3;
        private ralraRex.CommonEx.Controls.ucStoreContractorMultiSelect ucMultiSelect;
    }
}
