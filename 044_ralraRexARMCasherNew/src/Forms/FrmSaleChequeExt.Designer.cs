namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmSaleChequeExt
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSaleChequeExt));
            this.ReplacementHintLabel = new System.Windows.Forms.Label();
            this.ChequeReplacementIcon = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._alarmInternetOrdersTimer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelDiscountCardInfo.SuspendLayout();
            this.panelDiscount2MarketActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRobotConnected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnloadRobot)).BeginInit();
            this.SuspendLayout();
            // 
            // _alarmInternetOrdersTimer
            // 
            this._alarmInternetOrdersTimer.Enabled = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "подключен.png");
            this.imageList.Images.SetKeyName(1, "не подключен.png");
            this.imageList.Images.SetKeyName(2, "отсоединен.png");
            this.imageList.Images.SetKeyName(3, "локальное_подключение.png");
            this.imageList.Images.SetKeyName(4, "акции.png");
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ReplacementHintLabel);
            this.panel4.Controls.Add(this.ChequeReplacementIcon);
            this.panel4.Controls.SetChildIndex(this.panelPrevChequeInfo, 0);
            this.panel4.Controls.SetChildIndex(this.panelDiscountCardInfo, 0);
            this.panel4.Controls.SetChildIndex(this.lblGoodsNameCount, 0);
            this.panel4.Controls.SetChildIndex(this.lblUnitCount, 0);
            this.panel4.Controls.SetChildIndex(this.lblUnitCountValue, 0);
            this.panel4.Controls.SetChildIndex(this.lblSumDiscount, 0);
            this.panel4.Controls.SetChildIndex(this.lblSumDiscountValue, 0);
            this.panel4.Controls.SetChildIndex(this.lblGoodsNameCountValue, 0);
            this.panel4.Controls.SetChildIndex(this.lblSummary, 0);
            this.panel4.Controls.SetChildIndex(this.ChequeReplacementIcon, 0);
            this.panel4.Controls.SetChildIndex(this.ReplacementHintLabel, 0);
            // 
            // panelDiscount2MarketActions
            // 
            this.panelDiscount2MarketActions.Location = new System.Drawing.Point(10, 424);
            this.panelDiscount2MarketActions.Size = new System.Drawing.Size(933, 70);
            // 
            // label3
            // 
            this.label3.Size = new System.Drawing.Size(933, 17);
            // 
            // ReplacementHintLabel
            // 
            this.ReplacementHintLabel.AutoSize = true;
            this.ReplacementHintLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ReplacementHintLabel.ForeColor = System.Drawing.Color.Red;
            this.ReplacementHintLabel.Location = new System.Drawing.Point(10, 136);
            this.ReplacementHintLabel.Name = "ReplacementHintLabel";
            this.ReplacementHintLabel.Size = new System.Drawing.Size(0, 20);
            this.ReplacementHintLabel.TabIndex = 24;
            // 
            // ChequeReplacementIcon
            // 
            this.ChequeReplacementIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ChequeReplacementIcon.ForeColor = System.Drawing.Color.Red;
            this.ChequeReplacementIcon.Image = global::ralraRex.ARMCasherNew.Properties.Resources.BadItemsChequeIcon;
            this.ChequeReplacementIcon.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ChequeReplacementIcon.Location = new System.Drawing.Point(8, 132);
            this.ChequeReplacementIcon.Name = "ChequeReplacementIcon";
            this.ChequeReplacementIcon.Size = new System.Drawing.Size(600, 24);
            this.ChequeReplacementIcon.TabIndex = 25;
            this.ChequeReplacementIcon.Text = "          В чеке есть товары, которые имеют замену";
            this.ChequeReplacementIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmSaleChequeExt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "FrmSaleChequeExt";
            ((System.ComponentModel.ISupportInitialize)(this._alarmInternetOrdersTimer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelSearch.ResumeLayout(false);
            this.panelSearch.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panelDiscountCardInfo.ResumeLayout(false);
            this.panelDiscount2MarketActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbRobotConnected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnloadRobot)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label ReplacementHintLabel;
        private System.Windows.Forms.Label ChequeReplacementIcon;
    }
}
