namespace ralraRex.EShop.Views
{
    partial class OrderForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderForm));
            this.ucOperator = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label2 = new System.Windows.Forms.Label();
            this.ucPacker = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label1 = new System.Windows.Forms.Label();
            this.cbPrinted = new System.Windows.Forms.CheckBox();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(236, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(311, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(161, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 89);
            this.pBottom.Size = new System.Drawing.Size(389, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(-7, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(77, 3);
            // 
            // ucOperator
            // 
            this.ucOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucOperator.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucOperator.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftStartsWith;
            this.ucOperator.FocusAfterSelectEntity = true;
            this.ucOperator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucOperator.Location = new System.Drawing.Point(87, 12);
            this.ucOperator.Name = "ucOperator";
            this.ucOperator.PluginMnemocode = "EMPLOYEE";
            this.ucOperator.SelectNextControlAfterSelectEntity = false;
            this.ucOperator.Size = new System.Drawing.Size(288, 20);
            this.ucOperator.TabIndex = 15;
            this.ucOperator.UseEnterToOpenPlugin = true;
            this.ucOperator.UseSpaceToOpenPlugin = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Оператор:";
            // 
            // ucPacker
            // 
            this.ucPacker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPacker.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucPacker.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.LeftStartsWith;
            this.ucPacker.FocusAfterSelectEntity = true;
            this.ucPacker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ucPacker.Location = new System.Drawing.Point(87, 38);
            this.ucPacker.Name = "ucPacker";
            this.ucPacker.PluginMnemocode = "EMPLOYEE";
            this.ucPacker.SelectNextControlAfterSelectEntity = false;
            this.ucPacker.Size = new System.Drawing.Size(288, 20);
            this.ucPacker.TabIndex = 17;
            this.ucPacker.UseEnterToOpenPlugin = true;
            this.ucPacker.UseSpaceToOpenPlugin = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Упаковщик:";
            // 
            // cbPrinted
            // 
            this.cbPrinted.AutoSize = true;
            this.cbPrinted.Location = new System.Drawing.Point(15, 64);
            this.cbPrinted.Name = "cbPrinted";
            this.cbPrinted.Size = new System.Drawing.Size(163, 17);
            this.cbPrinted.TabIndex = 18;
            this.cbPrinted.Text = "Форма сборки напечатана";
            this.cbPrinted.UseVisualStyleBackColor = true;
            // 
            // OrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(389, 118);
            this.Controls.Add(this.cbPrinted);
            this.Controls.Add(this.ucPacker);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucOperator);
            this.Controls.Add(this.label2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OrderForm";
            this.ShowInTaskbar = true;
            this.Text = "OrderForm";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.ucOperator, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.ucPacker, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.cbPrinted, 0);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CommonEx.Controls.MetaPluginDictionarySelectControl ucOperator;
        private System.Windows.Forms.Label label2;
        private CommonEx.Controls.MetaPluginDictionarySelectControl ucPacker;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbPrinted;
    }
}
