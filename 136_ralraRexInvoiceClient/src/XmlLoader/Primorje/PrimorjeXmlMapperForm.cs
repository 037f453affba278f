/*
 * Sets up the import-mapping form for the Primorje SST/TXT format, where the government contract
 * code comes from the invoice rows. The header contract field is hidden, and a row-level field
 * control is added on the detail tab instead.
 */
using System.Windows.Forms;
using ralraRex.Invoice.BusinessObjects;

namespace ralraRex.Invoice.Client.XmlLoader.Primorje
{
    public class PrimorjeXmlMapperForm : XmlMapperForm
    {
        private InvoiceFieldControl fscItemGoscontract;
        private System.Windows.Forms.Label lblItemGoscontract;

        public PrimorjeXmlMapperForm()
        {
            InitializeComponent();
            SetVisible();
        }

        // Госконтракт для этого формата задаётся в строках накладной, поэтому поле заголовка скрыто
        private void SetVisible()
        {
            lblGoscontract.Visible = false;
            fscGoscontract.Visible = false;
        }

        protected override void SetText()
        {
            this.Text = "Настройка импорта ПН в формате 'SST, TXT' (Приморье Льгота)";
        }

        protected override void SetGoscontract()
        {
            // Binds the row control to the GK field of the detail structure.
            fscItemGoscontract.Init("GK", sstStructure.Detail);
        }

        private void InitializeComponent()
        {
            this.fscItemGoscontract = new ralraRex.Invoice.Client.XmlLoader.InvoiceFieldControl();
            this.lblItemGoscontract = new System.Windows.Forms.Label();
            this.tabDetail.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDetail
            // 
            this.tabDetail.Controls.Add(this.fscItemGoscontract);
            this.tabDetail.Controls.Add(this.lblItemGoscontract);
            this.tabDetail.Size = new System.Drawing.Size(731, 314);
            this.tabDetail.Controls.SetChildIndex(this.lblItemGoscontract, 0);
            this.tabDetail.Controls.SetChildIndex(this.fscItemGoscontract, 0);
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(739, 340);
            // 
            // fscItemGoscontract
            // 
            this.fscItemGoscontract.Caption = "Поле:";
            this.fscItemGoscontract.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fscItemGoscontract.Location = new System.Drawing.Point(515, 279);
            this.fscItemGoscontract.Name = "fscItemGoscontract";
            this.fscItemGoscontract.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fscItemGoscontract.Size = new System.Drawing.Size(200, 21);
            this.fscItemGoscontract.TabIndex = 20;
            //
            // lblItemGoscontract
            //
            this.lblItemGoscontract.AutoSize = true;
            this.lblItemGoscontract.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblItemGoscontract.Location = new System.Drawing.Point(328, 279);
            this.lblItemGoscontract.Name = "lblItemGoscontract";
            this.lblItemGoscontract.Size = new System.Drawing.Size(74, 13);
            this.lblItemGoscontract.TabIndex = 36;
            this.lblItemGoscontract.Text = "Госконтракт:";
            // 
            // PrimorjeXmlMapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = this.ClientSize;
            this.Name = "SaratovXmlMapperForm";
            this.Text = "Настройка импорта ПН в формате 'SST, TXT' (Саратов Льгота)";
            this.tabDetail.ResumeLayout(false);
            this.tabDetail.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
