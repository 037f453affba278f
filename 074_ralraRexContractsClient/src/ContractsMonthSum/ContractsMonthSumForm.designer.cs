namespace ralraRex.Contracts.Client.ContractsMonthSum
{
    partial class ContractsMonthSumForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEditMonth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericEditYear;
        private ralraRex.Controls.NewControls.ralraRexNumericEdit ralraRexNumericSum;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;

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
            this.ralraRexNumericEditMonth = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ralraRexNumericEditYear = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.ralraRexNumericSum = new ralraRex.Controls.NewControls.ralraRexNumericEdit(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEditMonth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEditYear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericSum)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(246, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(321, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(171, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 138);
            this.pBottom.Size = new System.Drawing.Size(399, 29);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(3, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(87, 3);
            // 
            // ralraRexNumericEditMonth
            // 
            this.ralraRexNumericEditMonth.Location = new System.Drawing.Point(58, 19);
            this.ralraRexNumericEditMonth.Margin = new System.Windows.Forms.Padding(2);
            this.ralraRexNumericEditMonth.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.ralraRexNumericEditMonth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ralraRexNumericEditMonth.Name = "ralraRexNumericEditMonth";
            this.ralraRexNumericEditMonth.Size = new System.Drawing.Size(100, 20);
            this.ralraRexNumericEditMonth.TabIndex = 12;
            this.ralraRexNumericEditMonth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Месяц:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(197, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(28, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Год:";
            // 
            // ralraRexNumericEditYear
            // 
            this.ralraRexNumericEditYear.Location = new System.Drawing.Point(239, 19);
            this.ralraRexNumericEditYear.Margin = new System.Windows.Forms.Padding(2);
            this.ralraRexNumericEditYear.Maximum = new decimal(new int[] {
            2100,
            0,
            0,
            0});
            this.ralraRexNumericEditYear.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.ralraRexNumericEditYear.Name = "ralraRexNumericEditYear";
            this.ralraRexNumericEditYear.Size = new System.Drawing.Size(81, 20);
            this.ralraRexNumericEditYear.TabIndex = 15;
            this.ralraRexNumericEditYear.Value = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            // 
            // ralraRexNumericSum
            // 
            this.ralraRexNumericSum.DecimalPlaces = 2;
            this.ralraRexNumericSum.Location = new System.Drawing.Point(79, 90);
            this.ralraRexNumericSum.Margin = new System.Windows.Forms.Padding(2);
            this.ralraRexNumericSum.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.ralraRexNumericSum.Name = "ralraRexNumericSum";
            this.ralraRexNumericSum.Size = new System.Drawing.Size(261, 20);
            this.ralraRexNumericSum.TabIndex = 16;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ralraRexNumericEditMonth);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ralraRexNumericEditYear);
            this.groupBox1.Location = new System.Drawing.Point(20, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(369, 53);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Период";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Сумма:";
            // 
            // ContractsMonthSumForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 167);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ralraRexNumericSum);
            this.Name = "ContractsMonthSumForm";
            this.Text = "ContractsMonthSumForm";
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.ralraRexNumericSum, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.pBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEditMonth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericEditYear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralraRexNumericSum)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
