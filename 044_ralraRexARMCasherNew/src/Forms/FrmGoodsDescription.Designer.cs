namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmGoodsDescription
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
            this.goodsDescription = new System.Windows.Forms.TabControl();
            this.shortDescription = new System.Windows.Forms.TabPage();
            this.labelShortDescription = new System.Windows.Forms.Label();
            this.textBoxShortDescription = new System.Windows.Forms.TextBox();
            this.indicationsAndProcessOfUsage = new System.Windows.Forms.TabPage();
            this.labelProcessOfUsage = new System.Windows.Forms.Label();
            this.textBoxProcessOfUsage = new System.Windows.Forms.TextBox();
            this.labelIndicationsForUsage = new System.Windows.Forms.Label();
            this.textBoxIndicationsForUse = new System.Windows.Forms.TextBox();
            this.interactions = new System.Windows.Forms.TabPage();
            this.labelInteraction = new System.Windows.Forms.Label();
            this.textBoxInteraction = new System.Windows.Forms.TextBox();
            this.conditionsOfKeeping = new System.Windows.Forms.TabPage();
            this.labelConditionsOfKeeping = new System.Windows.Forms.Label();
            this.textBoxConditionsOfKeeping = new System.Windows.Forms.TextBox();
            this.labelFooter = new System.Windows.Forms.Label();
            this.goodsDescription.SuspendLayout();
            this.shortDescription.SuspendLayout();
            this.indicationsAndProcessOfUsage.SuspendLayout();
            this.interactions.SuspendLayout();
            this.conditionsOfKeeping.SuspendLayout();
            this.SuspendLayout();
            // 
            // goodsDescription
            // 
            this.goodsDescription.Controls.Add(this.shortDescription);
            this.goodsDescription.Controls.Add(this.indicationsAndProcessOfUsage);
            this.goodsDescription.Controls.Add(this.interactions);
            this.goodsDescription.Controls.Add(this.conditionsOfKeeping);
            this.goodsDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.goodsDescription.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.goodsDescription.Location = new System.Drawing.Point(0, 0);
            this.goodsDescription.Name = "goodsDescription";
            this.goodsDescription.SelectedIndex = 0;
            this.goodsDescription.Size = new System.Drawing.Size(623, 416);
            this.goodsDescription.TabIndex = 0;
            // 
            // shortDescription
            // 
            this.shortDescription.Controls.Add(this.labelShortDescription);
            this.shortDescription.Controls.Add(this.textBoxShortDescription);
            this.shortDescription.Location = new System.Drawing.Point(4, 25);
            this.shortDescription.Name = "shortDescription";
            this.shortDescription.Padding = new System.Windows.Forms.Padding(3);
            this.shortDescription.Size = new System.Drawing.Size(615, 387);
            this.shortDescription.TabIndex = 0;
            this.shortDescription.Text = "Краткое описание";
            this.shortDescription.UseVisualStyleBackColor = true;
            // 
            // labelShortDescription
            // 
            this.labelShortDescription.AutoSize = true;
            this.labelShortDescription.Location = new System.Drawing.Point(23, 14);
            this.labelShortDescription.Name = "labelShortDescription";
            this.labelShortDescription.Size = new System.Drawing.Size(141, 16);
            this.labelShortDescription.TabIndex = 1;
            this.labelShortDescription.Text = "Краткое описание:";
            // 
            // textBoxShortDescription
            // 
            this.textBoxShortDescription.Location = new System.Drawing.Point(26, 35);
            this.textBoxShortDescription.Multiline = true;
            this.textBoxShortDescription.Name = "textBoxShortDescription";
            this.textBoxShortDescription.Size = new System.Drawing.Size(565, 337);
            this.textBoxShortDescription.TabIndex = 0;
            // 
            // indicationsAndProcessOfUsage
            // 
            this.indicationsAndProcessOfUsage.Controls.Add(this.labelProcessOfUsage);
            this.indicationsAndProcessOfUsage.Controls.Add(this.textBoxProcessOfUsage);
            this.indicationsAndProcessOfUsage.Controls.Add(this.labelIndicationsForUsage);
            this.indicationsAndProcessOfUsage.Controls.Add(this.textBoxIndicationsForUse);
            this.indicationsAndProcessOfUsage.Location = new System.Drawing.Point(4, 25);
            this.indicationsAndProcessOfUsage.Name = "indicationsAndProcessOfUsage";
            this.indicationsAndProcessOfUsage.Padding = new System.Windows.Forms.Padding(3);
            this.indicationsAndProcessOfUsage.Size = new System.Drawing.Size(615, 387);
            this.indicationsAndProcessOfUsage.TabIndex = 1;
            this.indicationsAndProcessOfUsage.Text = "Показания и способ применения";
            this.indicationsAndProcessOfUsage.UseVisualStyleBackColor = true;
            // 
            // labelProcessOfUsage
            // 
            this.labelProcessOfUsage.AutoSize = true;
            this.labelProcessOfUsage.Location = new System.Drawing.Point(23, 195);
            this.labelProcessOfUsage.Name = "labelProcessOfUsage";
            this.labelProcessOfUsage.Size = new System.Drawing.Size(211, 16);
            this.labelProcessOfUsage.TabIndex = 5;
            this.labelProcessOfUsage.Text = "Способ применения и дозы:";
            // 
            // textBoxProcessOfUsage
            // 
            this.textBoxProcessOfUsage.Location = new System.Drawing.Point(26, 215);
            this.textBoxProcessOfUsage.Multiline = true;
            this.textBoxProcessOfUsage.Name = "textBoxProcessOfUsage";
            this.textBoxProcessOfUsage.Size = new System.Drawing.Size(565, 153);
            this.textBoxProcessOfUsage.TabIndex = 4;
            // 
            // labelIndicationsForUsage
            // 
            this.labelIndicationsForUsage.AutoSize = true;
            this.labelIndicationsForUsage.Location = new System.Drawing.Point(23, 14);
            this.labelIndicationsForUsage.Name = "labelIndicationsForUsage";
            this.labelIndicationsForUsage.Size = new System.Drawing.Size(193, 16);
            this.labelIndicationsForUsage.TabIndex = 3;
            this.labelIndicationsForUsage.Text = "Показания к применению:";
            // 
            // textBoxIndicationsForUse
            // 
            this.textBoxIndicationsForUse.Location = new System.Drawing.Point(26, 34);
            this.textBoxIndicationsForUse.Multiline = true;
            this.textBoxIndicationsForUse.Name = "textBoxIndicationsForUse";
            this.textBoxIndicationsForUse.Size = new System.Drawing.Size(565, 153);
            this.textBoxIndicationsForUse.TabIndex = 2;
            // 
            // interactions
            // 
            this.interactions.Controls.Add(this.labelInteraction);
            this.interactions.Controls.Add(this.textBoxInteraction);
            this.interactions.Location = new System.Drawing.Point(4, 25);
            this.interactions.Name = "interactions";
            this.interactions.Padding = new System.Windows.Forms.Padding(3);
            this.interactions.Size = new System.Drawing.Size(615, 387);
            this.interactions.TabIndex = 2;
            this.interactions.Text = "Взаимодействие";
            this.interactions.UseVisualStyleBackColor = true;
            // 
            // labelInteraction
            // 
            this.labelInteraction.AutoSize = true;
            this.labelInteraction.Location = new System.Drawing.Point(23, 14);
            this.labelInteraction.Name = "labelInteraction";
            this.labelInteraction.Size = new System.Drawing.Size(134, 16);
            this.labelInteraction.TabIndex = 3;
            this.labelInteraction.Text = "Взаимодействие:";
            // 
            // textBoxInteraction
            // 
            this.textBoxInteraction.Location = new System.Drawing.Point(26, 35);
            this.textBoxInteraction.Multiline = true;
            this.textBoxInteraction.Name = "textBoxInteraction";
            this.textBoxInteraction.Size = new System.Drawing.Size(565, 337);
            this.textBoxInteraction.TabIndex = 2;
            // 
            // conditionsOfKeeping
            // 
            this.conditionsOfKeeping.Controls.Add(this.labelConditionsOfKeeping);
            this.conditionsOfKeeping.Controls.Add(this.textBoxConditionsOfKeeping);
            this.conditionsOfKeeping.Location = new System.Drawing.Point(4, 25);
            this.conditionsOfKeeping.Name = "conditionsOfKeeping";
            this.conditionsOfKeeping.Padding = new System.Windows.Forms.Padding(3);
            this.conditionsOfKeeping.Size = new System.Drawing.Size(615, 387);
            this.conditionsOfKeeping.TabIndex = 3;
            this.conditionsOfKeeping.Text = "Условия хранения";
            this.conditionsOfKeeping.UseVisualStyleBackColor = true;
            // 
            // labelConditionsOfKeeping
            // 
            this.labelConditionsOfKeeping.AutoSize = true;
            this.labelConditionsOfKeeping.Location = new System.Drawing.Point(23, 14);
            this.labelConditionsOfKeeping.Name = "labelConditionsOfKeeping";
            this.labelConditionsOfKeeping.Size = new System.Drawing.Size(143, 16);
            this.labelConditionsOfKeeping.TabIndex = 5;
            this.labelConditionsOfKeeping.Text = "Условия хранения:";
            // 
            // textBoxConditionsOfKeeping
            // 
            this.textBoxConditionsOfKeeping.Location = new System.Drawing.Point(26, 35);
            this.textBoxConditionsOfKeeping.Multiline = true;
            this.textBoxConditionsOfKeeping.Name = "textBoxConditionsOfKeeping";
            this.textBoxConditionsOfKeeping.Size = new System.Drawing.Size(565, 337);
            this.textBoxConditionsOfKeeping.TabIndex = 4;
            // 
            // labelFooter
            // 
            this.labelFooter.AutoSize = true;
            this.labelFooter.Location = new System.Drawing.Point(26, 420);
            this.labelFooter.Name = "labelFooter";
            this.labelFooter.Size = new System.Drawing.Size(310, 13);
            this.labelFooter.TabIndex = 2;
            this.labelFooter.Text = "Переход на другой раздел \"TAB\". Закрыть описание \"ESC\"";
            // 
            // FrmGoodsDescription
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 438);
            this.Controls.Add(this.labelFooter);
            this.Controls.Add(this.goodsDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmGoodsDescription";
            this.Text = "Полное описание товара";
            this.TopMost = true;
            this.goodsDescription.ResumeLayout(false);
            this.shortDescription.ResumeLayout(false);
            this.shortDescription.PerformLayout();
            this.indicationsAndProcessOfUsage.ResumeLayout(false);
            this.indicationsAndProcessOfUsage.PerformLayout();
            this.interactions.ResumeLayout(false);
            this.interactions.PerformLayout();
            this.conditionsOfKeeping.ResumeLayout(false);
            this.conditionsOfKeeping.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl goodsDescription;
        private System.Windows.Forms.TabPage shortDescription;
        private System.Windows.Forms.Label labelFooter;
        private System.Windows.Forms.Label labelShortDescription;
        private System.Windows.Forms.TextBox textBoxShortDescription;
        private System.Windows.Forms.TabPage indicationsAndProcessOfUsage;
        private System.Windows.Forms.TabPage interactions;
        private System.Windows.Forms.TabPage conditionsOfKeeping;
        private System.Windows.Forms.Label labelProcessOfUsage;
        private System.Windows.Forms.TextBox textBoxProcessOfUsage;
        private System.Windows.Forms.Label labelIndicationsForUsage;
        private System.Windows.Forms.TextBox textBoxIndicationsForUse;
        private System.Windows.Forms.Label labelInteraction;
        private System.Windows.Forms.TextBox textBoxInteraction;
        private System.Windows.Forms.Label labelConditionsOfKeeping;
        private System.Windows.Forms.TextBox textBoxConditionsOfKeeping;
    }
}
