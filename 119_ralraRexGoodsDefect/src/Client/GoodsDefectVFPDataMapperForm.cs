/*
 * A field-mapping form that places two extra selectors, F1 and F2, in a goods group inside the
 * base mapping controls. Object2Control lets the base fill its controls first, then binds both
 * selectors to the same data fields and mapping. Control2Object lets the base write its pairs
 * first, then adds the two selected object-field/data-field pairs to Mapper.Mapping.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.GoodsDefect.BaseClasses;

namespace ralraRex.GoodsDefect.Client
{
    public class GoodsDefectVFPDataMapperForm : GoodsDefectDataMapperForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox2;
        private FieldSelectControl fscF2;
        private FieldSelectControl fscF1;

        public GoodsDefectVFPDataMapperForm()
        {
            InitializeComponent();
        }

        public override void Init(DataMapper mapper)
        {
            base.Init(mapper);
        }


        public override void Object2Control()
        {
            base.Object2Control();
            this.fscF1.Init("F1", this.dataFields, Mapper.Mapping);
            this.fscF2.Init("F2", this.dataFields, Mapper.Mapping);
        }

        public override void Control2Object()
        {
            base.Control2Object();
            Mapper.Mapping.Add(this.fscF1.ObjectField, this.fscF1.DataField);
            Mapper.Mapping.Add(this.fscF2.ObjectField, this.fscF2.DataField);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The base goods selector is hidden, and the new goods group takes the top of the group
        /// box above the producer, country and series selectors.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.fscF2 = new FieldSelectControl();
            this.fscF1 = new FieldSelectControl();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Size = new System.Drawing.Size(621, 199);
            this.groupBox1.Controls.SetChildIndex(this.fscGoods, 0);
            this.groupBox1.Controls.SetChildIndex(this.groupBox2, 0);
            this.groupBox1.Controls.SetChildIndex(this.fscSeries, 0);
            this.groupBox1.Controls.SetChildIndex(this.fscCountry, 0);
            this.groupBox1.Controls.SetChildIndex(this.fscProducer, 0);
            this.groupBox1.Controls.SetChildIndex(this.fscSpec, 0);
            this.groupBox1.Controls.SetChildIndex(this.fscLetterNum, 0);
            this.groupBox1.Controls.SetChildIndex(this.fscLetterDate, 0);
            this.groupBox1.Controls.SetChildIndex(this.fscLab, 0);
            // 
            // fscSeries
            // 
            this.fscSeries.Location = new System.Drawing.Point(6, 154);
            // 
            // fscCountry
            // 
            this.fscCountry.Location = new System.Drawing.Point(6, 127);
            // 
            // fscProducer
            // 
            this.fscProducer.Location = new System.Drawing.Point(6, 100);
            // 
            // fscGoods
            // 
            this.fscGoods.Location = new System.Drawing.Point(320, 154);
            this.fscGoods.Visible = false;
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 270);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.fscF2);
            this.groupBox2.Controls.Add(this.fscF1);
            this.groupBox2.Location = new System.Drawing.Point(6, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(291, 75);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Товар";
            // 
            // fscF2
            // 
            this.fscF2.Caption = "Поле 2:";
            this.fscF2.DataField = "";
            this.fscF2.Location = new System.Drawing.Point(20, 46);
            this.fscF2.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscF2.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscF2.Name = "fscF2";
            this.fscF2.ObjectField = null;
            this.fscF2.Size = new System.Drawing.Size(265, 21);
            this.fscF2.TabIndex = 1;
            // 
            // fscF1
            // 
            this.fscF1.Caption = "Поле 1:";
            this.fscF1.DataField = "";
            this.fscF1.Location = new System.Drawing.Point(6, 19);
            this.fscF1.MaximumSize = new System.Drawing.Size(800, 21);
            this.fscF1.MinimumSize = new System.Drawing.Size(236, 21);
            this.fscF1.Name = "fscF1";
            this.fscF1.ObjectField = null;
            this.fscF1.Size = new System.Drawing.Size(279, 21);
            this.fscF1.TabIndex = 0;
            // 
            // GoodsDefectVFPDataMapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(641, 307);
            this.Name = "GoodsDefectVFPDataMapperForm";
            this.Text = "Настройка соотвествия полей";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
