using System.Windows.Forms;
using System;
namespace ralraRex.GoodsDefect.Client
{
	partial class GoodsDefectDataMapperForm
	{
		#region Windows Form Designer generated code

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.selectFile = new ralraRex.GoodsDefect.Client.ucSelectFile();
            this.label1 = new System.Windows.Forms.Label();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.TabIndex = 4;
            // 
            // fscLab
            // 
            this.fscLab.TabIndex = 7;
            // 
            // fscLetterDate
            // 
            this.fscLetterDate.TabIndex = 6;
            // 
            // fscLetterNum
            // 
            this.fscLetterNum.TabIndex = 5;
            // 
            // fscSpec
            // 
            this.fscSpec.TabIndex = 4;
            // 
            // fscSeries
            // 
            this.fscSeries.TabIndex = 3;
            // 
            // fscCountry
            // 
            this.fscCountry.TabIndex = 2;
            // 
            // fscProducer
            // 
            this.fscProducer.TabIndex = 1;
            // 
            // fscGoods
            // 
            this.fscGoods.TabIndex = 0;
            // 
            // pBottom
            // 
            this.pBottom.TabIndex = 5;
            // 
            // selectFile
            // 
            this.selectFile.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.selectFile.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.selectFile.FileMask = "Все файлы|*.*";
            this.selectFile.Location = new System.Drawing.Point(60, 12);
            this.selectFile.Name = "selectFile";
            this.selectFile.Size = new System.Drawing.Size(573, 20);
            this.selectFile.TabIndex = 1;
            this.selectFile.ValueChanged += new System.EventHandler(this.selectFile_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Файл:";
            // 
            // cbEncoding
            // 
            this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoding.FormattingEnabled = true;
            this.cbEncoding.Location = new System.Drawing.Point(512, 38);
            this.cbEncoding.Name = "cbEncoding";
            this.cbEncoding.Size = new System.Drawing.Size(121, 21);
            this.cbEncoding.TabIndex = 3;
            this.cbEncoding.SelectedIndexChanged += new System.EventHandler(this.cbEncoding_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(441, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Кодировка:";
            // 
            // GoodsDefectDataMapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(641, 240);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbEncoding);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.selectFile);
            this.Name = "GoodsDefectDataMapperForm";
            this.Controls.SetChildIndex(this.selectFile, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cbEncoding, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private ralraRex.GoodsDefect.Client.ucSelectFile selectFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbEncoding;
        private System.Windows.Forms.Label label2;

		#endregion
	}
}
