/*
 * A one-field dialog that reads a card barcode typed or scanned into the text box. The owner reads
 * Barcode after OK. Enter and Esc act through AcceptButton and CancelButton.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Ввод штрихкода карты (сканером или с клавиатуры). Enter — принять (Barcode), Esc — отказ.
    /// </summary>
    public class FrmScanBarcode : Form
    {
        private readonly TextBox _txtBarcode;

        public FrmScanBarcode()
        {
            Text = "Отсканируйте штрихкод карты";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new Size(360, 80);

            _txtBarcode = new TextBox { Location = new Point(12, 14), Width = 336 };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(182, 44), Width = 80 };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(268, 44), Width = 80 };
            Controls.AddRange(new Control[] { _txtBarcode, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>Введённый штрихкод (без пробелов по краям).</summary>
        public string Barcode
        {
            // Trim removes surrounding spaces, so input made only of spaces comes back as an empty
            // string; the setter stores the value unchanged.
            get { return _txtBarcode.Text.Trim(); }
            set { _txtBarcode.Text = value; }
        }
    }
}
