namespace ralraRex.Export1c.Client
{
    partial class RuleAccountConditionForm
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
            // Disposes the designer container, which owns the custom buttons and edit boxes
            // created with it.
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
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.buttonCancel = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.textField = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.textValue = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.labelField = new System.Windows.Forms.Label();
            this.labelOperator = new System.Windows.Forms.Label();
            this.labelValue = new System.Windows.Forms.Label();
            this.comboOperator = new System.Windows.Forms.ComboBox();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(324, 152);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 21;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseCompatibleTextRendering = true;
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(405, 152);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 22;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseCompatibleTextRendering = true;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.comboOperator);
            this.groupBox.Controls.Add(this.labelValue);
            this.groupBox.Controls.Add(this.labelOperator);
            this.groupBox.Controls.Add(this.labelField);
            this.groupBox.Controls.Add(this.textValue);
            this.groupBox.Controls.Add(this.textField);
            this.groupBox.Location = new System.Drawing.Point(12, 12);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(468, 127);
            this.groupBox.TabIndex = 23;
            this.groupBox.TabStop = false;
            // 
            // textField
            // 
            this.textField.BackColor = System.Drawing.SystemColors.Window;
            this.textField.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textField.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textField.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textField.Button.Location = new System.Drawing.Point(287, 0);
            this.textField.Button.Name = "internalBtn";
            this.textField.Button.Size = new System.Drawing.Size(17, 16);
            this.textField.Button.TabIndex = 0;
            this.textField.Button.TabStop = false;
            this.textField.Button.Text = "...";
            this.textField.Button.UseCompatibleTextRendering = true;
            this.textField.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textField.DataMember = null;
            this.textField.EnterMoveNextControl = true;
            this.textField.LastSearchString = "";
            this.textField.Location = new System.Drawing.Point(145, 19);
            this.textField.Name = "textField";
            this.textField.NumericOnly = false;
            this.textField.ReadOnly = true;
            this.textField.SetFromTemplate = false;
            this.textField.Size = new System.Drawing.Size(308, 20);
            this.textField.TabIndex = 17;
            this.textField.Value = "";
            // 
            // textValue
            // 
            this.textValue.BackColor = System.Drawing.SystemColors.Window;
            this.textValue.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textValue.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textValue.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textValue.Button.Location = new System.Drawing.Point(79, 0);
            this.textValue.Button.Name = "internalBtn";
            this.textValue.Button.Size = new System.Drawing.Size(17, 16);
            this.textValue.Button.TabIndex = 0;
            this.textValue.Button.TabStop = false;
            this.textValue.Button.Text = "...";
            this.textValue.Button.UseCompatibleTextRendering = true;
            this.textValue.Button.Visible = false;
            this.textValue.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textValue.DataMember = null;
            this.textValue.EnterMoveNextControl = true;
            this.textValue.LastSearchString = "";
            this.textValue.Location = new System.Drawing.Point(145, 91);
            this.textValue.Name = "textValue";
            this.textValue.NumericOnly = false;
            this.textValue.SetFromTemplate = false;
            this.textValue.Size = new System.Drawing.Size(308, 20);
            this.textValue.TabIndex = 19;
            this.textValue.Value = "";
            // 
            // labelField
            // 
            this.labelField.AutoSize = true;
            this.labelField.Location = new System.Drawing.Point(6, 22);
            this.labelField.Name = "labelField";
            this.labelField.Size = new System.Drawing.Size(133, 13);
            this.labelField.TabIndex = 20;
            this.labelField.Text = "Поле товарного отчета : ";
            // 
            // labelOperator
            // 
            this.labelOperator.AutoSize = true;
            this.labelOperator.Location = new System.Drawing.Point(6, 56);
            this.labelOperator.Name = "labelOperator";
            this.labelOperator.Size = new System.Drawing.Size(92, 13);
            this.labelOperator.TabIndex = 21;
            this.labelOperator.Text = "Вид сравнения : ";
            // 
            // labelValue
            // 
            this.labelValue.AutoSize = true;
            this.labelValue.Location = new System.Drawing.Point(6, 91);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(64, 13);
            this.labelValue.TabIndex = 22;
            this.labelValue.Text = "Значение : ";
            // 
            // comboOperator
            // 
            this.comboOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOperator.FormattingEnabled = true;
            this.comboOperator.Items.AddRange(new object[] {
            "=",
            "<>",
            ">",
            "<"});
            this.comboOperator.Location = new System.Drawing.Point(145, 53);
            this.comboOperator.Name = "comboOperator";
            this.comboOperator.Size = new System.Drawing.Size(308, 21);
            this.comboOperator.TabIndex = 23;
            // 
            // RuleAccountConditionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 187);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleAccountConditionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Условие возникновения проводки";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ralraRex.Controls.NewControls.ralraRexButton buttonOk;
        private ralraRex.Controls.NewControls.ralraRexButton buttonCancel;
        private System.Windows.Forms.GroupBox groupBox;
        /// <summary>
        /// Its items "=", "&lt;&gt;", "&gt;" and "&lt;" are the only operator values the dialog can
        /// save.
        /// </summary>
        private System.Windows.Forms.ComboBox comboOperator;
        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.Label labelOperator;
        private System.Windows.Forms.Label labelField;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textValue;
        /// <summary>
        /// Read-only; filled only through the goods-report selector opened by its button.
        /// </summary>
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textField;
    }
}
