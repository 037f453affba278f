namespace ralraRex.GlobalRests
{
    partial class FormOptions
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
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxByLot = new System.Windows.Forms.CheckBox();
            this.groupBoxBarcode = new System.Windows.Forms.GroupBox();
            this.radioButtonExternal = new System.Windows.Forms.RadioButton();
            this.radioButtonInternal = new System.Windows.Forms.RadioButton();
            this.textItemSettingsOnTheEdge = new ralraRex.CommonEx.Controls.TextItemSettings();
            this.textItemSettingsImportant = new ralraRex.CommonEx.Controls.TextItemSettings();
            this.checkBoxHightlightImportant = new System.Windows.Forms.CheckBox();
            this.checkBoxHighligtOnTheEdge = new System.Windows.Forms.CheckBox();
            this.numericUpDownDaysBeforeTrash = new System.Windows.Forms.NumericUpDown();
            this.groupBoxByLotOptions = new System.Windows.Forms.GroupBox();
            this.groupBoxHighlightPriority = new System.Windows.Forms.GroupBox();
            this.radioButtonPriorityOnEdge = new System.Windows.Forms.RadioButton();
            this.radioButtonPriorityImportant = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxBarcode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDaysBeforeTrash)).BeginInit();
            this.groupBoxByLotOptions.SuspendLayout();
            this.groupBoxHighlightPriority.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(197, 364);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(278, 364);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxByLot
            // 
            this.checkBoxByLot.AutoSize = true;
            this.checkBoxByLot.Checked = true;
            this.checkBoxByLot.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxByLot.Location = new System.Drawing.Point(12, 12);
            this.checkBoxByLot.Name = "checkBoxByLot";
            this.checkBoxByLot.Size = new System.Drawing.Size(137, 17);
            this.checkBoxByLot.TabIndex = 1;
            this.checkBoxByLot.Text = "Выводить по партиям";
            this.checkBoxByLot.UseVisualStyleBackColor = true;
            this.checkBoxByLot.CheckedChanged += new System.EventHandler(this.checkBoxByLot_CheckedChanged);
            // 
            // groupBoxBarcode
            // 
            this.groupBoxBarcode.Controls.Add(this.radioButtonExternal);
            this.groupBoxBarcode.Controls.Add(this.radioButtonInternal);
            this.groupBoxBarcode.Location = new System.Drawing.Point(15, 249);
            this.groupBoxBarcode.Name = "groupBoxBarcode";
            this.groupBoxBarcode.Size = new System.Drawing.Size(200, 65);
            this.groupBoxBarcode.TabIndex = 2;
            this.groupBoxBarcode.TabStop = false;
            this.groupBoxBarcode.Text = "Штрих-код";
            // 
            // radioButtonExternal
            // 
            this.radioButtonExternal.AutoSize = true;
            this.radioButtonExternal.Location = new System.Drawing.Point(13, 42);
            this.radioButtonExternal.Name = "radioButtonExternal";
            this.radioButtonExternal.Size = new System.Drawing.Size(70, 17);
            this.radioButtonExternal.TabIndex = 0;
            this.radioButtonExternal.Text = "Внешний";
            this.radioButtonExternal.UseVisualStyleBackColor = true;
            // 
            // radioButtonInternal
            // 
            this.radioButtonInternal.AutoSize = true;
            this.radioButtonInternal.Checked = true;
            this.radioButtonInternal.Location = new System.Drawing.Point(13, 19);
            this.radioButtonInternal.Name = "radioButtonInternal";
            this.radioButtonInternal.Size = new System.Drawing.Size(84, 17);
            this.radioButtonInternal.TabIndex = 0;
            this.radioButtonInternal.TabStop = true;
            this.radioButtonInternal.Text = "Внутренний";
            this.radioButtonInternal.UseVisualStyleBackColor = true;
            // 
            // textItemSettingsOnTheEdge
            // 
            this.textItemSettingsOnTheEdge.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textItemSettingsOnTheEdge.Enabled = false;
            this.textItemSettingsOnTheEdge.Location = new System.Drawing.Point(51, 99);
            this.textItemSettingsOnTheEdge.Name = "textItemSettingsOnTheEdge";
            this.textItemSettingsOnTheEdge.Size = new System.Drawing.Size(164, 31);
            this.textItemSettingsOnTheEdge.TabIndex = 7;
            // 
            // textItemSettingsImportant
            // 
            this.textItemSettingsImportant.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textItemSettingsImportant.Enabled = false;
            this.textItemSettingsImportant.Location = new System.Drawing.Point(51, 39);
            this.textItemSettingsImportant.Name = "textItemSettingsImportant";
            this.textItemSettingsImportant.Size = new System.Drawing.Size(164, 31);
            this.textItemSettingsImportant.TabIndex = 8;
            // 
            // checkBoxHightlightImportant
            // 
            this.checkBoxHightlightImportant.AutoSize = true;
            this.checkBoxHightlightImportant.Location = new System.Drawing.Point(15, 19);
            this.checkBoxHightlightImportant.Name = "checkBoxHightlightImportant";
            this.checkBoxHightlightImportant.Size = new System.Drawing.Size(327, 17);
            this.checkBoxHightlightImportant.TabIndex = 9;
            this.checkBoxHightlightImportant.Text = "Выделять строки с товарами, имеющими признак ЖНВЛП";
            this.checkBoxHightlightImportant.UseVisualStyleBackColor = true;
            this.checkBoxHightlightImportant.CheckedChanged += new System.EventHandler(this.checkBoxHightlightImportant_CheckedChanged);
            // 
            // checkBoxHighligtOnTheEdge
            // 
            this.checkBoxHighligtOnTheEdge.AutoSize = true;
            this.checkBoxHighligtOnTheEdge.Location = new System.Drawing.Point(15, 76);
            this.checkBoxHighligtOnTheEdge.Name = "checkBoxHighligtOnTheEdge";
            this.checkBoxHighligtOnTheEdge.Size = new System.Drawing.Size(456, 17);
            this.checkBoxHighligtOnTheEdge.TabIndex = 10;
            this.checkBoxHighligtOnTheEdge.Text = "Выделять строки с товарами, до окончания срока годности которых осталось, дней";
            this.checkBoxHighligtOnTheEdge.UseVisualStyleBackColor = true;
            this.checkBoxHighligtOnTheEdge.CheckedChanged += new System.EventHandler(this.checkBoxHighligtOnTheEdge_CheckedChanged);
            // 
            // numericUpDownDaysBeforeTrash
            // 
            this.numericUpDownDaysBeforeTrash.Enabled = false;
            this.numericUpDownDaysBeforeTrash.Location = new System.Drawing.Point(468, 75);
            this.numericUpDownDaysBeforeTrash.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownDaysBeforeTrash.Name = "numericUpDownDaysBeforeTrash";
            this.numericUpDownDaysBeforeTrash.Size = new System.Drawing.Size(44, 20);
            this.numericUpDownDaysBeforeTrash.TabIndex = 11;
            // 
            // groupBoxByLotOptions
            // 
            this.groupBoxByLotOptions.Controls.Add(this.checkBoxHightlightImportant);
            this.groupBoxByLotOptions.Controls.Add(this.numericUpDownDaysBeforeTrash);
            this.groupBoxByLotOptions.Controls.Add(this.groupBoxHighlightPriority);
            this.groupBoxByLotOptions.Controls.Add(this.groupBoxBarcode);
            this.groupBoxByLotOptions.Controls.Add(this.textItemSettingsOnTheEdge);
            this.groupBoxByLotOptions.Controls.Add(this.checkBoxHighligtOnTheEdge);
            this.groupBoxByLotOptions.Controls.Add(this.textItemSettingsImportant);
            this.groupBoxByLotOptions.Location = new System.Drawing.Point(12, 35);
            this.groupBoxByLotOptions.Name = "groupBoxByLotOptions";
            this.groupBoxByLotOptions.Size = new System.Drawing.Size(525, 323);
            this.groupBoxByLotOptions.TabIndex = 12;
            this.groupBoxByLotOptions.TabStop = false;
            this.groupBoxByLotOptions.Text = "Настройки вывода по партиям";
            // 
            // groupBoxHighlightPriority
            // 
            this.groupBoxHighlightPriority.Controls.Add(this.label1);
            this.groupBoxHighlightPriority.Controls.Add(this.radioButtonPriorityOnEdge);
            this.groupBoxHighlightPriority.Controls.Add(this.radioButtonPriorityImportant);
            this.groupBoxHighlightPriority.Location = new System.Drawing.Point(15, 136);
            this.groupBoxHighlightPriority.Name = "groupBoxHighlightPriority";
            this.groupBoxHighlightPriority.Size = new System.Drawing.Size(338, 107);
            this.groupBoxHighlightPriority.TabIndex = 2;
            this.groupBoxHighlightPriority.TabStop = false;
            this.groupBoxHighlightPriority.Text = "Выделение строк";
            // 
            // radioButtonPriorityOnEdge
            // 
            this.radioButtonPriorityOnEdge.AutoSize = true;
            this.radioButtonPriorityOnEdge.Location = new System.Drawing.Point(38, 81);
            this.radioButtonPriorityOnEdge.Name = "radioButtonPriorityOnEdge";
            this.radioButtonPriorityOnEdge.Size = new System.Drawing.Size(224, 17);
            this.radioButtonPriorityOnEdge.TabIndex = 0;
            this.radioButtonPriorityOnEdge.Text = "Товар с истекающим сроком годности";
            this.radioButtonPriorityOnEdge.UseVisualStyleBackColor = true;
            // 
            // radioButtonPriorityImportant
            // 
            this.radioButtonPriorityImportant.AutoSize = true;
            this.radioButtonPriorityImportant.Checked = true;
            this.radioButtonPriorityImportant.Location = new System.Drawing.Point(38, 58);
            this.radioButtonPriorityImportant.Name = "radioButtonPriorityImportant";
            this.radioButtonPriorityImportant.Size = new System.Drawing.Size(66, 17);
            this.radioButtonPriorityImportant.TabIndex = 0;
            this.radioButtonPriorityImportant.TabStop = true;
            this.radioButtonPriorityImportant.Text = "ЖНВЛП";
            this.radioButtonPriorityImportant.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(316, 39);
            this.label1.TabIndex = 1;
            this.label1.Text = "Если позиция одновременно относится\r\nк ЖНВЛП и к товарам, с оканчивающимся сроком годности\r\nподсвечивать её в первую очередь как:";
            // 
            // FormOptions
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(550, 392);
            this.Controls.Add(this.groupBoxByLotOptions);
            this.Controls.Add(this.checkBoxByLot);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.ShowIcon = false;
            this.Text = "Настройки списка товаров";
            this.groupBoxBarcode.ResumeLayout(false);
            this.groupBoxBarcode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDaysBeforeTrash)).EndInit();
            this.groupBoxByLotOptions.ResumeLayout(false);
            this.groupBoxByLotOptions.PerformLayout();
            this.groupBoxHighlightPriority.ResumeLayout(false);
            this.groupBoxHighlightPriority.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxByLot;
        private System.Windows.Forms.GroupBox groupBoxBarcode;
        private System.Windows.Forms.RadioButton radioButtonExternal;
        private System.Windows.Forms.RadioButton radioButtonInternal;
        private ralraRex.CommonEx.Controls.TextItemSettings textItemSettingsOnTheEdge;
        private ralraRex.CommonEx.Controls.TextItemSettings textItemSettingsImportant;
        private System.Windows.Forms.CheckBox checkBoxHightlightImportant;
        private System.Windows.Forms.CheckBox checkBoxHighligtOnTheEdge;
        private System.Windows.Forms.NumericUpDown numericUpDownDaysBeforeTrash;
        private System.Windows.Forms.GroupBox groupBoxByLotOptions;
        private System.Windows.Forms.GroupBox groupBoxHighlightPriority;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonPriorityOnEdge;
        private System.Windows.Forms.RadioButton radioButtonPriorityImportant;
    }
}
