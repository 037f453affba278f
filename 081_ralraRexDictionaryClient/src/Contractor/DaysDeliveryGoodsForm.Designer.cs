namespace ralraRex.Dictionary.Client.Contractor
{
	partial class DaysDeliveryGoodsForm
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
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(381, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(456, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(306, 3);
            // 
            // pBottom
            // 
            this.pBottom.Size = new System.Drawing.Size(534, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(138, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(222, 3);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(13, 13);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(191, 244);
            this.checkedListBox1.TabIndex = 1;
            // 
            // DaysDeliveryGoodsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 301);
            this.Controls.Add(this.checkedListBox1);
            this.Name = "DaysDeliveryGoodsForm";
            this.Text = "DaysDeliveryGoodsForm";
            this.Controls.SetChildIndex(this.checkedListBox1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox checkedListBox1;
	}
}
