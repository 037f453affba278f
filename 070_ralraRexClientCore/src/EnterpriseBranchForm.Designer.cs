namespace ralraRex.Client.Core
{
	partial class EnterpriseBranchForm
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
			this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.txtCode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
			this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.сheckSelf = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
			this.checkActive = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
			this.pluginContractor = new ralraRex.MetaData.Client.UCMetaPluginSelect();
			this.txtDBCode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
			this.lblDBCode = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
			this.SuspendLayout();
			// 
			// ralraRexLabel1
			// 
			this.ralraRexLabel1.Location = new System.Drawing.Point(12, 38);
			this.ralraRexLabel1.Name = "ralraRexLabel1";
			this.ralraRexLabel1.Size = new System.Drawing.Size(103, 16);
			this.ralraRexLabel1.TabIndex = 12;
			this.ralraRexLabel1.Text = "Код:";
			// 
			// txtCode
			// 
			this.txtCode.BackColor = System.Drawing.SystemColors.Window;
			this.txtCode.DataMember = "NAME";
			this.txtCode.EnterMoveNextControl = true;
			this.txtCode.Location = new System.Drawing.Point(119, 35);
			this.txtCode.Name = "txtCode";
			this.txtCode.NumericOnly = false;
			this.txtCode.Size = new System.Drawing.Size(153, 20);
			this.txtCode.TabIndex = 1;
			this.txtCode.Value = "";
			// 
			// ralraRexLabel2
			// 
			this.ralraRexLabel2.Location = new System.Drawing.Point(12, 13);
			this.ralraRexLabel2.Name = "ralraRexLabel2";
			this.ralraRexLabel2.Size = new System.Drawing.Size(103, 16);
			this.ralraRexLabel2.TabIndex = 13;
			this.ralraRexLabel2.Text = "Контрагент:";
			// 
			// сheckSelf
			// 
			this.сheckSelf.AutoSize = true;
			this.сheckSelf.DataMember = null;
			this.сheckSelf.Location = new System.Drawing.Point(306, 38);
			this.сheckSelf.Name = "сheckSelf";
			this.сheckSelf.Size = new System.Drawing.Size(43, 17);
			this.сheckSelf.TabIndex = 2;
			this.сheckSelf.Text = "Мы";
			this.сheckSelf.UseVisualStyleBackColor = true;
			this.сheckSelf.Value = false;
			this.сheckSelf.ValueRequired = false;
			// 
			// checkActive
			// 
			this.checkActive.AutoSize = true;
			this.checkActive.DataMember = null;
			this.checkActive.Location = new System.Drawing.Point(380, 38);
			this.checkActive.Name = "checkActive";
			this.checkActive.Size = new System.Drawing.Size(68, 17);
			this.checkActive.TabIndex = 2;
			this.checkActive.Text = "Активно";
			this.checkActive.UseVisualStyleBackColor = true;
			this.checkActive.Value = false;
			this.checkActive.ValueRequired = false;
			// 
			// pluginContractor
			// 
			this.pluginContractor.ButtonStyle = ralraRex.MetaData.Client.EButtonStyle.ELLIPSIS;
			this.pluginContractor.Location = new System.Drawing.Point(119, 8);
			this.pluginContractor.Mnemocode = "CONTRACTOR";
			this.pluginContractor.Name = "pluginContractor";
			this.pluginContractor.Size = new System.Drawing.Size(329, 21);
			this.pluginContractor.TabIndex = 0;
			// 
			// txtDBCode
			// 
			this.txtDBCode.BackColor = System.Drawing.SystemColors.Window;
			this.txtDBCode.DataMember = "";
			this.txtDBCode.EnterMoveNextControl = true;
			this.txtDBCode.Location = new System.Drawing.Point(119, 61);
			this.txtDBCode.Name = "txtDBCode";
			this.txtDBCode.NumericOnly = true;
			this.txtDBCode.Size = new System.Drawing.Size(153, 20);
			this.txtDBCode.TabIndex = 1;
			this.txtDBCode.Value = "";
			// 
			// lblDBCode
			// 
			this.lblDBCode.Location = new System.Drawing.Point(12, 64);
			this.lblDBCode.Name = "lblDBCode";
			this.lblDBCode.Size = new System.Drawing.Size(103, 16);
			this.lblDBCode.TabIndex = 12;
			this.lblDBCode.Text = "Код базы данных:";
			// 
			// EnterpriseBranchForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(456, 138);
			this.Controls.Add(this.checkActive);
			this.Controls.Add(this.сheckSelf);
			this.Controls.Add(this.pluginContractor);
			this.Controls.Add(this.ralraRexLabel2);
			this.Controls.Add(this.lblDBCode);
			this.Controls.Add(this.ralraRexLabel1);
			this.Controls.Add(this.txtDBCode);
			this.Controls.Add(this.txtCode);
			this.Name = "EnterpriseBranchForm";
			this.Controls.SetChildIndex(this.txtCode, 0);
			this.Controls.SetChildIndex(this.txtDBCode, 0);
			this.Controls.SetChildIndex(this.ralraRexLabel1, 0);
			this.Controls.SetChildIndex(this.lblDBCode, 0);
			this.Controls.SetChildIndex(this.ralraRexLabel2, 0);
			this.Controls.SetChildIndex(this.pluginContractor, 0);
			this.Controls.SetChildIndex(this.сheckSelf, 0);
			this.Controls.SetChildIndex(this.checkActive, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel1;
		private ralraRex.Controls.NewControls.ralraRexTextEdit txtCode;
		private ralraRex.Controls.NewControls.ralraRexLabel ralraRexLabel2;
		private MetaData.Client.UCMetaPluginSelect pluginContractor;
        private ralraRex.Controls.NewControls.ralraRexCheckEdit сheckSelf;
        private ralraRex.Controls.NewControls.ralraRexCheckEdit checkActive;
        private ralraRex.Controls.NewControls.ralraRexTextEdit txtDBCode;
        private ralraRex.Controls.NewControls.ralraRexLabel lblDBCode;
    }
}
