/*
 * Extends the FrmQuantity quantity dialog with two borderless bold rich text boxes. The one above
 * the quantity field shows a course-dose note, and the one below shows the goods name. The base
 * form does the quantity input, while this subclass only moves txtQuantity and adds the two texts.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    public class FrmQuantityTitled : FrmQuantity
    {
        private System.ComponentModel.IContainer components = null;
        private RichTextBox courseDoseLabel;
        private RichTextBox GoodsNameLabel;
        /// <summary>
        /// All arguments except goodsName and courseDose go straight to FrmQuantity.
        /// </summary>
        public FrmQuantityTitled(Guid idChequeGlobal, Guid idLotGlobal, decimal quantity, decimal accessible, decimal? minQuantity, string goodsName, string courseDose, bool isWeight = false)
            : base(idChequeGlobal, idLotGlobal, quantity, accessible, minQuantity, isWeight)
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates both boxes, and these
            // assignments replace their designer placeholder text.
            GoodsNameLabel.Text = goodsName;
            courseDoseLabel.Text = courseDose;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.courseDoseLabel = new System.Windows.Forms.RichTextBox();
            this.GoodsNameLabel = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // txtQuantity
            // 
            this.txtQuantity.Dock = System.Windows.Forms.DockStyle.None;
            this.txtQuantity.Location = new System.Drawing.Point(7, 66);
            this.txtQuantity.Size = new System.Drawing.Size(536, 34);
            this.txtQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // courseDoseLabel
            // 
            this.courseDoseLabel.BackColor = System.Drawing.SystemColors.Control;
            this.courseDoseLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.courseDoseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.courseDoseLabel.ForeColor = System.Drawing.Color.Blue;
            this.courseDoseLabel.Location = new System.Drawing.Point(7, 9);
            this.courseDoseLabel.Name = "courseDoseLabel";
            this.courseDoseLabel.Size = new System.Drawing.Size(585, 50);
            this.courseDoseLabel.TabIndex = 4;
            this.courseDoseLabel.Text = "Курсовой прием";
            // 
            // GoodsNameLabel
            // 
            this.GoodsNameLabel.BackColor = System.Drawing.SystemColors.Control;
            this.GoodsNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GoodsNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.GoodsNameLabel.Location = new System.Drawing.Point(7, 108);
            this.GoodsNameLabel.Margin = new System.Windows.Forms.Padding(4);
            this.GoodsNameLabel.Name = "GoodsNameLabel";
            this.GoodsNameLabel.ReadOnly = true;
            this.GoodsNameLabel.Size = new System.Drawing.Size(584, 75);
            this.GoodsNameLabel.TabIndex = 9;
            this.GoodsNameLabel.Text = "Наименование товара";
            // 
            // FrmQuantityTitled
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 184);
            this.Controls.Add(this.GoodsNameLabel);
            this.Controls.Add(this.courseDoseLabel);
            this.Name = "FrmQuantityTitled";
            this.Controls.SetChildIndex(this.txtQuantity, 0);
            this.Controls.SetChildIndex(this.courseDoseLabel, 0);
            this.Controls.SetChildIndex(this.GoodsNameLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
