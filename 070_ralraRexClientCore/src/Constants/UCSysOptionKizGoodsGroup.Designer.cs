namespace ralraRex.Client.Core.Constants
{
	partial class UCSysOptionKizGoodsGroup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCSysOptionKizGoodsGroup));
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.listBox = new System.Windows.Forms.CheckedListBox();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.buttonDown);
            this.groupBox.Controls.Add(this.buttonUp);
            this.groupBox.Controls.Add(this.listBox);
            this.groupBox.Location = new System.Drawing.Point(20, 20);
            this.groupBox.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
            this.groupBox.Size = new System.Drawing.Size(560, 260);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Установите порядок применения способов определения товарных групп";
            // 
            // listBox
            // 
            this.listBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.listBox.FormattingEnabled = true;
            this.listBox.Location = new System.Drawing.Point(15, 25);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(490, 220);
            this.listBox.TabIndex = 0;
            // 
            // buttonUp
            // 
            this.buttonUp.Image = StrToImg(ArrowUp);
            this.buttonUp.Location = new System.Drawing.Point(512, 25);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(40, 40);
            this.buttonUp.TabIndex = 1;
            this.buttonUp.UseVisualStyleBackColor = true;
            // 
            // buttonDown
            // 
            this.buttonDown.Image = StrToImg(ArrowDown);
            this.buttonDown.Location = new System.Drawing.Point(512, 70);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(40, 40);
            this.buttonDown.TabIndex = 2;
            this.buttonDown.UseVisualStyleBackColor = true;
            // 
            // UCSysOptionKizGoodsGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCSysOptionKizGoodsGroup";
            this.Size = new System.Drawing.Size(600, 300);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.CheckedListBox listBox;

	}
}
