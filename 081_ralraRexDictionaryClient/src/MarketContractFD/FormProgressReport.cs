/*
 * A fixed tool window whose public progress bar and label are updated directly by the caller while
 * a report is saved. Closing is blocked in FormClosing until the caller sets letClose to true, so
 * the close button does nothing before then.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.MarketContractFD
{
    public class FormProgressReport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Defaults to false; a caller must set it to true before calling Close, or the FormClosing
        /// handler cancels the close.
        /// </summary>
        public bool letClose = false;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.Label labelReportContractor;

        public FormProgressReport()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Setting e.Cancel keeps the form open on a close request from the user or from code while
        /// letClose is false.
        /// </summary>
        private void FormProgressReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!letClose)
            { e.Cancel = true; }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelReportContractor = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(42, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(462, 17);
            this.progressBar.TabIndex = 0;
            // 
            // labelReportContractor
            // 
            this.labelReportContractor.AutoSize = true;
            this.labelReportContractor.Location = new System.Drawing.Point(39, 59);
            this.labelReportContractor.Name = "labelReportContractor";
            this.labelReportContractor.Size = new System.Drawing.Size(0, 13);
            this.labelReportContractor.TabIndex = 1;
            // 
            // FormProgressReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 81);
            this.Controls.Add(this.labelReportContractor);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormProgressReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Сохранение отчета";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormProgressReport_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
