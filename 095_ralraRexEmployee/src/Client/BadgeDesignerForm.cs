/*
 * Extends the card designer form by adding a hidden barcode image, loaded from this form's
 * resources, to the inherited card preview panel.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CardDesigner;

namespace ralraRex.Employee.Client
{
    /// <summary>
    /// 工牌制作
    /// </summary>
    public class BadgeDesignerForm : CardDesignerForm
    {
        private IContainer components;

        public BadgeDesignerForm()
        {
            this.InitializeComponent();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Suspends the inherited group and panel layouts before adding the barcode, then resumes
        /// them so layout runs once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BadgeDesignerForm));
            this.BAR_CODE = new System.Windows.Forms.PictureBox();
            this.groupBg.SuspendLayout();
            this.groupPreview.SuspendLayout();
            this.panelCardPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BAR_CODE)).BeginInit();
            this.SuspendLayout();
            // 
            // panelCardPreview
            // 
            this.panelCardPreview.Controls.Add(this.BAR_CODE);
            // 
            // BAR_CODE
            // 
            this.BAR_CODE.Image = ((System.Drawing.Image)(resources.GetObject("BAR_CODE.Image")));
            this.BAR_CODE.Location = new System.Drawing.Point(9, 130);
            this.BAR_CODE.Name = "BAR_CODE";
            this.BAR_CODE.Size = new System.Drawing.Size(320, 58);
            this.BAR_CODE.TabIndex = 1;
            this.BAR_CODE.TabStop = false;
            this.BAR_CODE.Visible = false;
            // 
            // BadgeDesignerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(839, 430);
            this.Name = "BadgeDesignerForm";
            this.groupBg.ResumeLayout(false);
            this.groupBg.PerformLayout();
            this.groupPreview.ResumeLayout(false);
            this.panelCardPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BAR_CODE)).EndInit();
            this.ResumeLayout(false);


        }
        /// <summary>
        /// Starts invisible, so it appears only once Visible is set to true.
        /// </summary>
        private PictureBox BAR_CODE;

    }
}
