using System.Windows.Forms;

namespace ralraRex.GoodsDefect.Client
{
    partial class GoodsDefectBaseDataMapperForm
    {
        #region Windows Form Designer

        private System.ComponentModel.IContainer components = null;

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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.fscLab = new ralraRex.GoodsDefect.BaseClasses.FieldSelectControl();
            this.fscLetterDate = new ralraRex.GoodsDefect.BaseClasses.FieldSelectControl();
            this.fscLetterNum = new ralraRex.GoodsDefect.BaseClasses.FieldSelectControl();
            this.fscSpec = new ralraRex.GoodsDefect.BaseClasses.FieldSelectControl();
            this.fscSeries = new ralraRex.GoodsDefect.BaseClasses.FieldSelectControl();
            this.fscCountry = new ralraRex.GoodsDefect.BaseClasses.FieldSelectControl();
            this.fscProducer = new ralraRex.GoodsDefect.BaseClasses.FieldSelectControl();
            this.fscGoods = new ralraRex.GoodsDefect.BaseClasses.FieldSelectControl();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 203);
            this.pBottom.Size = new System.Drawing.Size(641, 37);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.fscLab);

            this.groupBox1.Controls.Add(this.fscLetterDate);
            this.groupBox1.Controls.Add(this.fscLetterNum);
            this.groupBox1.Controls.Add(this.fscSpec);
            this.groupBox1.Controls.Add(this.fscSeries);
            this.groupBox1.Controls.Add(this.fscCountry);
            this.groupBox1.Controls.Add(this.fscProducer);
            this.groupBox1.Controls.Add(this.fscGoods);
            this.groupBox1.Location = new System.Drawing.Point(12, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(621, 133);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Настройки:";
            // 
            // fscLab
            // 
            this.fscLab.Caption = "Лаборатория:";
            this.fscLab.DataField = "";
            this.fscLab.Location = new System.Drawing.Point(303, 100);
            this.fscLab.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscLab.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscLab.Name = "fscLab";
            this.fscLab.ObjectField = null;
            this.fscLab.Size = new System.Drawing.Size(308, 21);
            this.fscLab.TabIndex = 16;
            // 
            // fscLetterDate
            // 
            this.fscLetterDate.Caption = "Документ (дата):";
            this.fscLetterDate.DataField = "";
            this.fscLetterDate.Location = new System.Drawing.Point(303, 73);
            this.fscLetterDate.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscLetterDate.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscLetterDate.Name = "fscLetterDate";
            this.fscLetterDate.ObjectField = null;
            this.fscLetterDate.Size = new System.Drawing.Size(308, 21);
            this.fscLetterDate.TabIndex = 15;
            // 
            // fscLetterNum
            // 
            this.fscLetterNum.Caption = "Документ (номер):";
            this.fscLetterNum.DataField = "";
            this.fscLetterNum.Location = new System.Drawing.Point(303, 46);
            this.fscLetterNum.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscLetterNum.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscLetterNum.Name = "fscLetterNum";
            this.fscLetterNum.ObjectField = null;
            this.fscLetterNum.Size = new System.Drawing.Size(308, 21);
            this.fscLetterNum.TabIndex = 14;
            // 
            // fscSpec
            // 
            this.fscSpec.Caption = "Основание:";
            this.fscSpec.DataField = "";
            this.fscSpec.Location = new System.Drawing.Point(303, 19);
            this.fscSpec.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSpec.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscSpec.Name = "fscSpec";
            this.fscSpec.ObjectField = null;
            this.fscSpec.Size = new System.Drawing.Size(308, 21);
            this.fscSpec.TabIndex = 13;
            // 
            // fscSeries
            // 
            this.fscSeries.Caption = "Серия:";
            this.fscSeries.DataField = "";
            this.fscSeries.Location = new System.Drawing.Point(6, 100);
            this.fscSeries.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscSeries.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscSeries.Name = "fscSeries";
            this.fscSeries.ObjectField = null;
            this.fscSeries.Size = new System.Drawing.Size(291, 21);
            this.fscSeries.TabIndex = 12;
            // 
            // fscCountry
            // 
            this.fscCountry.Caption = "Страна:";
            this.fscCountry.DataField = "";
            this.fscCountry.Location = new System.Drawing.Point(6, 73);
            this.fscCountry.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscCountry.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscCountry.Name = "fscCountry";
            this.fscCountry.ObjectField = null;
            this.fscCountry.Size = new System.Drawing.Size(291, 21);
            this.fscCountry.TabIndex = 11;
            // 
            // fscProducer
            // 
            this.fscProducer.Caption = "Производитель:";
            this.fscProducer.DataField = "";
            this.fscProducer.Location = new System.Drawing.Point(6, 46);
            this.fscProducer.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscProducer.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscProducer.Name = "fscProducer";
            this.fscProducer.ObjectField = null;
            this.fscProducer.Size = new System.Drawing.Size(291, 21);
            this.fscProducer.TabIndex = 10;
            // 
            // fscGoods
            // 
            this.fscGoods.Caption = "Товар:";
            this.fscGoods.DataField = "";
            this.fscGoods.Location = new System.Drawing.Point(6, 19);
            this.fscGoods.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscGoods.MinimumSize = new System.Drawing.Size(150, 21);
            this.fscGoods.Name = "fscGoods";
            this.fscGoods.ObjectField = null;
            this.fscGoods.Size = new System.Drawing.Size(291, 21);
            this.fscGoods.TabIndex = 9;
            // 
            // GoodsDefectBaseDataMapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(641, 240);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "GoodsDefectBaseDataMapperForm";
            this.Controls.SetChildIndex(this.pBottom, 0);

            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        protected GroupBox groupBox1;
        protected BaseClasses.FieldSelectControl fscLab;
        protected BaseClasses.FieldSelectControl fscLetterDate;
        protected BaseClasses.FieldSelectControl fscLetterNum;
        protected BaseClasses.FieldSelectControl fscSpec;
        protected BaseClasses.FieldSelectControl fscSeries;
        protected BaseClasses.FieldSelectControl fscCountry;
        protected BaseClasses.FieldSelectControl fscProducer;
        protected BaseClasses.FieldSelectControl fscGoods;
    }
}
