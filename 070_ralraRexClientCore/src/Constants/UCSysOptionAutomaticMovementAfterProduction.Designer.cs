using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionAutomaticMovementAfterProduction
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
			this.ucStoreType = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
			this.chkEnabled = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// ucStoreType
			// 
			this.ucStoreType.ClearTextOnValidatingIfValueIsEmpty = true;
			this.ucStoreType.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Contains;
			this.ucStoreType.FocusAfterSelectEntity = true;
			this.ucStoreType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
			this.ucStoreType.Location = new System.Drawing.Point(1, 26);
			this.ucStoreType.Name = "ucStoreType";
			this.ucStoreType.PluginMnemocode = "STORE_TYPES";
			this.ucStoreType.SelectNextControlAfterSelectEntity = false;
			this.ucStoreType.Size = new System.Drawing.Size(394, 20);
			this.ucStoreType.TabIndex = 3;
			this.ucStoreType.Text = "Выберите тип склада";
			this.ucStoreType.UseEnterToOpenPlugin = true;
			this.ucStoreType.UseSpaceToOpenPlugin = true;
			this.ucStoreType.ValueChanged += new System.EventHandler(this.ucStoreType_ValueChanged);
			// 
			// chkEnabled
			// 
			this.chkEnabled.AutoSize = true;
			this.chkEnabled.Location = new System.Drawing.Point(3, 3);
			this.chkEnabled.Name = "chkEnabled";
			this.chkEnabled.Size = new System.Drawing.Size(291, 17);
			this.chkEnabled.TabIndex = 4;
			this.chkEnabled.Text = "Автоматическое перемещение после производства";
			this.chkEnabled.UseVisualStyleBackColor = true;
			this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
			// 
			// UCSysOptionAutomaticMovementAfterProduction
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkEnabled);
			this.Controls.Add(this.ucStoreType);
			this.Name = "UCSysOptionAutomaticMovementAfterProduction";
			this.Size = new System.Drawing.Size(397, 49);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl ucStoreType;
		private CheckBox chkEnabled;
	}
}
