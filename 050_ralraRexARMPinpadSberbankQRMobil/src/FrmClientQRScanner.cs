/*
 * Shows a small fixed-size dialog with one barcode text box for scanning a customer's QR code. It
 * exposes the scanned text through the public QRCode field and closes with OK, while Escape closes
 * it with Cancel.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.ARMPinpad.SberbankQRMobile
{
    public class FrmClientQRScanner : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox textBoxClientQRCode;
        /// <summary>
        /// Filled only in the scanner's DataReceived handler, so it stays null if the dialog closes
        /// any other way.
        /// </summary>
        public string QRCode;

        public FrmClientQRScanner()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Return is marked as handled and sets OK without reading the text box. Escape sets Cancel
        /// and still passes the key on to the base form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return: //Обработка клавиши Enter, для сканирования
                    this.Enter();
                    return true;
                case Keys.Escape:
                    this.DialogResult = DialogResult.Cancel;
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void txtSearch_OnDataReceived()
        {

        }


        private void textBoxClientQRCode_OnDataReceived(ScannerDataReceivedEventArgs e)
        {
            QRCode = textBoxClientQRCode.Text;
            this.Enter();
        }

        /// <summary>
        /// Assigning DialogResult on a form shown with ShowDialog closes it.
        /// </summary>
        private void Enter()
        {
            this.DialogResult = DialogResult.OK;
        }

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
            this.textBoxClientQRCode = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.SuspendLayout();
            // 
            // textBoxClientQRCode
            // 
            this.textBoxClientQRCode.AutoValidating = false;
            this.textBoxClientQRCode.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.Standard;
            this.textBoxClientQRCode.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxClientQRCode.Location = new System.Drawing.Point(12, 12);
            this.textBoxClientQRCode.Name = "textBoxClientQRCode";
            this.textBoxClientQRCode.SendDataRecivedOnEnter = true;
            this.textBoxClientQRCode.Size = new System.Drawing.Size(401, 23);
            this.textBoxClientQRCode.TabIndex = 0;
            this.textBoxClientQRCode.UseBarcodeValidation = false;
            this.textBoxClientQRCode.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.textBoxClientQRCode_OnDataReceived);
            // 
            // FrmClientQRScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 49);
            this.Controls.Add(this.textBoxClientQRCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmClientQRScanner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Сканирование QR кода предоставленного клиентом";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
