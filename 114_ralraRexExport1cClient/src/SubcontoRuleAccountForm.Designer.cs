namespace ralraRex.Export1c.Client
{
	partial class SubcontoRuleAccountForm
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
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.buttonCancel = new ralraRex.Controls.NewControls.ralraRexButton(this.components);
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.labelField = new System.Windows.Forms.Label();
            this.labelSubconto = new System.Windows.Forms.Label();
            this.textField = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.textSubconto = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(326, 115);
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
            this.buttonCancel.Location = new System.Drawing.Point(407, 115);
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
            this.groupBox.Controls.Add(this.labelField);
            this.groupBox.Controls.Add(this.labelSubconto);
            this.groupBox.Controls.Add(this.textField);
            this.groupBox.Controls.Add(this.textSubconto);
            this.groupBox.Location = new System.Drawing.Point(12, 12);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(470, 90);
            this.groupBox.TabIndex = 23;
            this.groupBox.TabStop = false;
            // 
            // labelField
            // 
            this.labelField.AutoSize = true;
            this.labelField.Location = new System.Drawing.Point(6, 56);
            this.labelField.Name = "labelField";
            this.labelField.Size = new System.Drawing.Size(133, 13);
            this.labelField.TabIndex = 21;
            this.labelField.Text = "Поле товарного отчета : ";
            // 
            // labelSubconto
            // 
            this.labelSubconto.AutoSize = true;
            this.labelSubconto.Location = new System.Drawing.Point(6, 21);
            this.labelSubconto.Name = "labelSubconto";
            this.labelSubconto.Size = new System.Drawing.Size(92, 13);
            this.labelSubconto.TabIndex = 20;
            this.labelSubconto.Text = "Наименование : ";
            // 
            // textField
            // 
            this.textField.BackColor = System.Drawing.SystemColors.Window;
            this.textField.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textField.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textField.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textField.Button.Location = new System.Drawing.Point(286, 0);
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
            this.textField.Location = new System.Drawing.Point(145, 54);
            this.textField.Name = "textField";
            this.textField.NumericOnly = false;
            this.textField.ReadOnly = true;
            this.textField.SetFromTemplate = false;
            this.textField.Size = new System.Drawing.Size(307, 20);
            this.textField.TabIndex = 19;
            this.textField.Value = "";
            // 
            // textSubconto
            // 
            this.textSubconto.BackColor = System.Drawing.SystemColors.Window;
            this.textSubconto.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textSubconto.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.textSubconto.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.textSubconto.Button.Location = new System.Drawing.Point(286, 0);
            this.textSubconto.Button.Name = "internalBtn";
            this.textSubconto.Button.Size = new System.Drawing.Size(17, 16);
            this.textSubconto.Button.TabIndex = 0;
            this.textSubconto.Button.TabStop = false;
            this.textSubconto.Button.Text = "...";
            this.textSubconto.Button.UseCompatibleTextRendering = true;
            this.textSubconto.ButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textSubconto.DataMember = null;
            this.textSubconto.EnterMoveNextControl = true;
            this.textSubconto.LastSearchString = "";
            this.textSubconto.Location = new System.Drawing.Point(145, 19);
            this.textSubconto.Name = "textSubconto";
            this.textSubconto.NumericOnly = false;
            this.textSubconto.ReadOnly = true;
            this.textSubconto.SetFromTemplate = false;
            this.textSubconto.Size = new System.Drawing.Size(307, 20);
            this.textSubconto.TabIndex = 17;
            this.textSubconto.Value = "";
            // 
            // SubcontoRuleAccountForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 150);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubcontoRuleAccountForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Субконто";
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		private ralraRex.Controls.NewControls.ralraRexButton buttonOk;
		private ralraRex.Controls.NewControls.ralraRexButton buttonCancel;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Label labelField;
        private System.Windows.Forms.Label labelSubconto;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textField;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit textSubconto;
	}
}
