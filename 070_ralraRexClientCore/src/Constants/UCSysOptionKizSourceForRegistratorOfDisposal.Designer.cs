namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionKizSourceForRegistratorOfDisposal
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
            this.checkBoxOn = new System.Windows.Forms.CheckBox();
            this.groupBoxStore = new System.Windows.Forms.GroupBox();
            this.ucStores = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.groupBoxStore.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxOn
            // 
            this.checkBoxOn.AutoSize = true;
            this.checkBoxOn.Location = new System.Drawing.Point(15, 16);
            this.checkBoxOn.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxOn.Name = "checkBoxOn";
            this.checkBoxOn.Size = new System.Drawing.Size(76, 17);
            this.checkBoxOn.TabIndex = 0;
            this.checkBoxOn.Text = "Включено";
            this.checkBoxOn.UseVisualStyleBackColor = true;
            this.checkBoxOn.CheckedChanged += new System.EventHandler(this.checkBoxOn_CheckedChanged);
            // 
            // groupBoxStore
            // 
            this.groupBoxStore.Controls.Add(this.ucStores);
            this.groupBoxStore.Enabled = false;
            this.groupBoxStore.Location = new System.Drawing.Point(15, 51);
            this.groupBoxStore.Name = "groupBoxStoreType";
            this.groupBoxStore.Padding = new System.Windows.Forms.Padding(8);
            this.groupBoxStore.Size = new System.Drawing.Size(458, 162);
            this.groupBoxStore.TabIndex = 3;
            this.groupBoxStore.TabStop = false;
            this.groupBoxStore.Text = "Разрешить только для следующих складов (Для всех складов, если список пуст)";
            // 
            // ucStores
            // 
            this.ucStores.AllowSaveState = false;
            this.ucStores.Caption = "";
            this.ucStores.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucStores.Location = new System.Drawing.Point(8, 21);
            this.ucStores.Margin = new System.Windows.Forms.Padding(4);
            this.ucStores.Mnemocode = "STORE";
            this.ucStores.MultiSelect = true;
            this.ucStores.Name = "ucStores";
            this.ucStores.Pinnable = false;
            this.ucStores.Size = new System.Drawing.Size(442, 133);
            this.ucStores.TabIndex = 2;
            // 
            // UCSysOptionKizSourceForRegistratorOfDisposal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxStore);
            this.Controls.Add(this.checkBoxOn);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UCSysOptionKizSourceForRegistratorOfDisposal";
            this.Size = new System.Drawing.Size(488, 232);
            this.groupBoxStore.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.CheckBox checkBoxOn;
        private System.Windows.Forms.GroupBox groupBoxStore;
        private MetaData.Client.UCPluginMultiSelect ucStores;
	}
}
