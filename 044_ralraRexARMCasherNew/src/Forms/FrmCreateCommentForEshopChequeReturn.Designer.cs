namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmCreateCommentForEshopChequeReturn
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCreateCommentForEshopChequeReturn));
            this.bOk = new ralraRex.ARMCommon.Controls.ARMButton();
            this.bCancel = new ralraRex.ARMCommon.Controls.ARMButton();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.textBox = new ralraRex.ARMCommon.Controls.ARMTextBox();
            this.SuspendLayout();
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bOk.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bOk.Location = new System.Drawing.Point(202, 104);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 3;
            this.bOk.Text = "ОК";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bCancel.Location = new System.Drawing.Point(283, 104);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 4;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(13, 9);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(260, 16);
            this.armLabel1.TabIndex = 6;
            this.armLabel1.Text = "Причина возврата интернет-заказа:";
            // 
            // textBox
            // 
            this.textBox.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBox.Location = new System.Drawing.Point(16, 29);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.Size = new System.Drawing.Size(342, 69);
            this.textBox.TabIndex = 2;
            // 
            // FrmCreateCommentForEshopChequeReturn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(370, 133);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.armLabel1);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCreateCommentForEshopChequeReturn";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Причина возврата";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private ralraRex.ARMCommon.Controls.ARMButton bOk;
        private ralraRex.ARMCommon.Controls.ARMButton bCancel;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel1;
        private ralraRex.ARMCommon.Controls.ARMTextBox textBox;
    }
}
